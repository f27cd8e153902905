using BELMETO.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PrileLin.Modes
{
    /// <summary>
    /// Builds the scene's selection polygon. Left click adds a vertex, moving draws a rubber-band
    /// edge to the cursor, right click finalizes, Z undoes a vertex and Escape discards.
    /// </summary>
    public class SelectPolygonMode : InterfaceMode
    {
        public SelectPolygonMode(PrileLin.Controls.BELMETOScene scene)
        {
            this.Mode = InterfaceModes.SelectByPolygon;
            this.HelpText = Program.Language["MD_0020"];
            Program.MainForm.UpdateHelpText(this.HelpText);

            this.Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }
        // Handles creation of a polygon when the left mouse button has been pressed and is being
        // released. If right-clicked, finishes or closes the polygon.
        public override void DoMouseDown(MouseEventArgs e)
        {

            // Sets the mouse start positions
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;

            // If right-clicked, closes the current polygon
            if (e.Button == MouseButtons.Right)
            {
                // Finalizing needs at least two points. With fewer, or with no polygon, right
                // click discards and closes the mode.
                if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points != null && Scene.SelectionPolygon.Points.Count >= 2)
                {                    
                    Scene.FinalizePolygonSelection();
                }
                else
                {
                    CloseMode();
                }
            }

            // If left-clicked, add another edge segment to the current polygon
            else if (e.Button == MouseButtons.Left)
            {
                // The screen position is turned into a scene point before it becomes a vertex.
                Scene.AddPolygonPoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {

            // If middle mouse button is currently being pressed, rotate
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
            }
            // Otherwise paint the 'rubber band' edge for the polygon where the mouse is
            else
            {
                // Runs on every move that is not a middle drag, whether or not a button is down.
                Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        // Allows for backspacing on a polygon that is being made or exiting polygon mode via esc
        public override void DoKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Abort polygon
                case Keys.Escape:
                    CloseMode();
                    break;

                // Undo last polygon edge
                case Keys.Z:

                    // Each Z removes one vertex. Removing the last one unloads the render item and
                    // redraws instead of drawing a rubber band.
                    if (Scene.SelectionPolygon != null && Scene.SelectionPolygon.Points.Count >=1 )
                    {
                        // Undo last point                            
                        Scene.SelectionPolygon.Points.Remove(Scene.SelectionPolygon.Points.Last());

                        // That was the last point, delete the rendered item
                        if (Scene.SelectionPolygon.Points.Count < 1)
                        {
                            Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.SelectionPolygon);
                            Scene.DoRender();
                        }
                        // Update the last edge
                        else
                        {
                            // A key event carries no cursor position, so it is read from the main
                            // form and turned into scene client coordinates.
                            System.Drawing.Point p1 = Program.MainForm.GetMousePos();
                            System.Drawing.Point mousePos = Scene.PointToClient(p1);


                            Scene.AddPolygonRubberBand(Scene.GetPointFromScreenPoint(mousePos.X, mousePos.Y));
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // The polygon ends up null and its render item is unloaded, even when updateButton is
            // false.
            Scene.SelectionPolygon = new ZonePolygon();
            Scene.SelectionPolygon = null;
            Scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.SelectionPolygon);

            if (updateButton)
            {
                // The view is told which interface mode closed, so it can update its own state.
                if (this.Scene.ParentView is IInterfaceMode viewParent)
                    viewParent.CloseCurrentInterfaceMode(this.Scene.Type, this.Mode);
            }
        } // End of CloseMode
    }
}
