/*
 * Lets the user draw a polygon with left clicks, shown with a rubber band to the cursor, and have
 * the scene finalize a volume within it on a right click. Z removes the last vertex. A right click
 * with fewer than two vertices, or Escape, ends the mode and discards the polygon.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;

namespace PrileLin.Modes
{
    public class VolumeWithinPolygonMode : InterfaceMode
    {
        #region Construction
        public VolumeWithinPolygonMode(PrileLin.Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.VolumeByPolygon;
            HelpText = Program.Language["MD_0020"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }
        #endregion

        #region Methods

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // Every press records its position before the button is checked.
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;
            if (e.Button == MouseButtons.Right)
            {
                // Two vertices are the minimum for finalizing, and this branch does not end the
                // mode itself.
                if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count >= 2)
                {
                    Scene.FinalizePolygonVolume();
                }
                else
                {
                    CloseMode();
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Each left click appends the clicked world point to the scene's selection
                // polygon.
                Scene.AddPolygonPoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // Moves made while the middle button is held go to the base handler; other moves
            // update the rubber band to the cursor's world point.
            if ((Control.MouseButtons & MouseButtons.Middle) != MouseButtons.None)
            {
                base.DoMouseMove(e);
            }
            else
            {
                Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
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
                    // Z removes the newest vertex. With none left, the polygon's rendering is
                    // dropped and the method returns.
                    if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points.Count >= 1)
                    {
                        Scene.SelectionPolygon.Points.Remove(Scene.SelectionPolygon.Points.Last());
                        if (Scene.SelectionPolygon.Points.Count < 1)
                        {
                            Scene.UnloadRenderItem(RenderItemType.SelectionPolygon);
                            Scene.DoRender();
                            return;
                        }
                        else
                        {
                            // With vertices left, the cursor is read from the main form to redraw
                            // the rubber band from the new last vertex.
                            var pos = Program.MainForm.GetMousePos();
                            var clientPos = Scene.PointToClient(pos);
                            Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(clientPos.X, clientPos.Y));
                        }
                    }
                    break;
            }
        }
        public override void CloseMode(bool updateButton = true)
        {
            Scene.SelectionPolygon = new ZonePolygon();
            Scene.SelectionPolygon = null;
            // The polygon's rendering is removed, and no DoRender call follows here.
            Scene.UnloadRenderItem(RenderItemType.SelectionPolygon);
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }
        #endregion
    }
}
