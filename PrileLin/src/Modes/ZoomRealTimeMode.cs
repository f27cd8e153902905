using System;
using System.Windows.Forms;

namespace PrileLin.Modes
{
    /// <summary>
    /// Movement mode where left drag calls DoRealTimeZoom, middle drag rotates through the base
    /// class, and right click or Escape leaves. Its help text is set but not sent to the main form.
    /// </summary>
    public class ZoomRealTimeMode : MovementMode
    {
        public ZoomRealTimeMode(PrileLin.Controls.BELMETOScene scene)
        {
            Mode = MovementModes.ZoomRealTime;
            this.HelpText = Program.Language["MD_0023"];
            this.Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }
        // If user presses left- or middle-click, save the mouse start position
        public override void DoMouseDown(MouseEventArgs e)
        {
            // Sets the new mouse start position
            Scene.MouseStartX = e.Location.X;
            // Stored for every button, right click included, before the mode closes.
            Scene.MouseStartY = e.Location.Y;

            // If right click, close Zoom Mode
            if (e.Button == MouseButtons.Right)
            {
                CloseMode();
            }

            // Do nothing if left click, let MouseMove do the work
        }
        public override void DoMouseMove(MouseEventArgs e)
        {
            // If middle mouse button is currently being pressed, rotate
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                // Middle is checked first with the live button state, so holding both buttons
                // rotates.
                base.DoMouseMove(e);
            }
            // If left mouse button is being pressed, zoom
            else if (e.Button == MouseButtons.Left)
            {
                DoRealTimeZoom(e);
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

        /// <summary>
        /// Only the view is notified; nothing in the scene is reset here.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            if (updateButton)
            {
                if (this.Scene.ParentView is IMovementMode viewParent)
                    viewParent.CloseCurrentMovementMode(this.Scene.Type, false);
            }
        } // End of CloseMode

        private void DoRealTimeZoom(MouseEventArgs e)
        {
        }
    }
}
