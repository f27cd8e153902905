/*
 * Zooms to a rectangle picked with two left clicks. The zooming flag shows whether the first
 * corner is set. The first click stores the corner in the scene's MouseStart and changes the help
 * text; mouse moves then update the zoom-window outline. The second click zooms to the rectangle
 * between the stored corner and the click, renders, and closes. A right click or Escape closes
 * early. CloseMode resets the flag, unloads the zoom-window render item and re-renders, so a later
 * use starts from the first click again.
 */
using BELMETO.Models;
using BELMETO.Models.Rendering;
using System;
using System.Windows.Forms;

namespace PrileLin.Modes
{
    public class ZoomWindowMode : MovementMode
    {
        /// <summary>
        /// False until the first left click; true while the mode waits for the second corner.
        /// </summary>
        private bool zooming = false;

        public ZoomWindowMode(PrileLin.Controls.BELMETOScene scene)
        {
            Mode = MovementModes.ZoomWindow;
            this.HelpText = Program.Language["MD_0024"];
            Program.MainForm.UpdateHelpText(this.HelpText);
            this.Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }
        public override void DoMouseDown(MouseEventArgs e)
        {
            // Right-click closes zoom mode
            if (e.Button == MouseButtons.Right)
            {
                this.Scene.MouseStartX = e.Location.X;
                this.Scene.MouseStartY = e.Location.Y;
                CloseMode();
            }
            else if (e.Button == MouseButtons.Left)
            {
                // End zoom if this is the second click of a pair
                if (zooming)
                {
                    zooming = false;
                    // The opposite corner is the MouseStart saved on the first click. Clicks at
                    // (100,50) and then (300,200) zoom to that rectangle.
                    Scene.ZoomToWindow(Scene.MouseStartX, Scene.MouseStartY, e.X, e.Y);
                    Scene.DoRender();
                    CloseMode();
                }
                // Enable zooming if this is the first click of a pair
                else
                {
                    zooming = true;
                    this.HelpText = Program.Language["MD_0025"];
                    Program.MainForm.UpdateHelpText(this.HelpText);
                }

                // Runs after both clicks; after the first, it stores the corner that the second
                // click reads.
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // A middle press also overwrites MouseStart. A middle-drag rotation between the
                // two left clicks therefore moves the first corner that ZoomToWindow uses.
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // If middle mouse button is currently being pressed, rotate
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
            }
            else if (zooming)
            {
                // The outline is drawn only once a first corner exists, and a middle drag takes
                // precedence over it.
                Scene.UpdateZoomWindow(e);
            }
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        // If user presses esc, close zoom mode
        public override void DoKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // End zoom mode
                case Keys.Escape:                    
                    CloseMode();
                    break;

                default:
                    break;
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Clean up
            zooming = false;

            // Close mode
            this.Scene.UnloadRenderItem(RenderItemType.ZoomWindow);
            // Re-renders so the unloaded zoom-window outline disappears at once, including when
            // the mode closes before a zoom.
            Scene.DoRender();

            if (updateButton)
            {
                if (this.Scene.ParentView is IMovementMode viewParent)
                    viewParent.CloseCurrentMovementMode(this.Scene.Type, false);
            }
        } // End of CloseMode
    }
}
