/*
 * Draws a polygon on a BELMETOScene for the DeselectByPolygon mode. Left clicks add vertices,
 * converted from screen to scene coordinates, and mouse moves draw a rubber-band segment to the
 * cursor. A right click either finalizes the polygon or leaves the mode. Z removes the last vertex
 * and Escape leaves the mode. Middle-button drags and wheel events go to the base class. All
 * polygon state lives on the scene's SelectionPolygon, which CloseMode clears and unloads from
 * rendering.
 */
using PrileLin.Controls;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using System.Linq;
using System.Windows.Forms;

namespace PrileLin.Modes
{
    public class DeselectPolygonMode : InterfaceMode
    {
        public DeselectPolygonMode(BELMETOScene scene)
            : base()
        {

            // Mode and help text are set first so the main form shows this mode's prompt as soon
            // as it is created.
            Mode = InterfaceModes.DeselectByPolygon;
            HelpText = Program.Language["MD_0009"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;

        }

        public override void DoMouseUp(MouseEventArgs e)
        {

            base.DoMouseUp(e);

        }

        public override void DoMouseDown(MouseEventArgs e)
        {

            // The press position is stored for every button, including ones the switch below
            // ignores.
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;

            switch (e.Button)
            {
                case MouseButtons.Right:
                    {

                        // The polygon is finalized only when it has at least two vertices; with
                        // none or one vertex, a right click leaves the mode instead.
                        if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null &&
                            Scene.SelectionPolygon.Points.Count >= 2)
                        {
                            Scene.FinalizePolygonSelection();
                        }
                        else
                        {
                            CloseMode();
                        }

                        break;
                    }
                case MouseButtons.Left:
                    {
                        // Each left click appends one vertex in scene coordinates; nothing here
                        // closes or checks the shape.
                        Scene.AddPolygonPoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
                        break;
                    }
            }

        }

        public override void DoMouseMove(MouseEventArgs e)
        {

            // While the middle button is held, the move goes to the base handler and the rubber
            // band is not redrawn.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
                return;
            }

            Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {

            base.DoMouseWheel(e);

        }

        public override void DoKeyDown(KeyEventArgs e)
        {

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    CloseMode();
                    break;
                case Keys.Z:
                    // Z undoes the last vertex, one per key press.
                    if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points.Count >= 1)
                    {
                        Scene.SelectionPolygon.Points.Remove(Scene.SelectionPolygon.Points.Last());

                        // Once the last vertex is gone, the polygon render item is unloaded and
                        // the scene re-rendered, and the method returns so no rubber band is drawn
                        // from an empty polygon.
                        if (Scene.SelectionPolygon.Points.Count < 1)
                        {
                            Scene.UnloadRenderItem(RenderItemType.SelectionPolygon);
                            Scene.DoRender();
                            return;
                        }

                        // The cursor is read from the main form and converted into scene client
                        // coordinates, so the rubber band snaps to the new last vertex without
                        // waiting for a mouse move.
                        var mousePos = Program.MainForm.GetMousePos();
                        var screenPoint = Scene.PointToClient(mousePos);

                        Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(screenPoint.X, screenPoint.Y));
                    }
                    break;
            }
        }

        /// <summary>
        /// Passing false skips telling the parent view that the mode closed; the polygon is
        /// unloaded either way.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            Scene.SelectionPolygon = new ZonePolygon();
            Scene.SelectionPolygon = null;
            Scene.UnloadRenderItem(RenderItemType.SelectionPolygon);
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode).CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }



    }
}
