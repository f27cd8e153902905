using System;
using System.Windows.Forms;

namespace PrileLin.Modes
{
    // Mode for rotating camera around point of view while retaining a fixed angle and distance
    public class RotateMode : MovementMode
    {
        public RotateMode(PrileLin.Controls.BELMETOScene scene)
        {
            Mode = MovementModes.Rotate;
            this.HelpText = Program.Language["MD_0022"];
            Program.MainForm.UpdateHelpText(this.HelpText);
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

            // If right click, close Rotate Mode
            if (e.Button == MouseButtons.Right)
            {
                CloseMode();
            }

            // Do nothing if left click, let MouseMove do the work
        }
        /// <summary>
        /// Left drag goes through DoRotate and middle drag through the base class; only the
        /// left-drag path calls Exit2DModes.
        /// </summary>
        public override void DoMouseMove(MouseEventArgs e)
        {
            
            // If middle mouse button is currently being pressed, rotate
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
            }
            // If left mouse button is being pressed, rotate
            else if (e.Button == MouseButtons.Left)
            {
                DoRotate(e);
            }
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        // If user presses esc, close rotation mode
        public override void DoKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // End rotation mode
                case Keys.Escape:                    
                    CloseMode();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Only the view is notified; the camera keeps the heading the rotation left it at.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            if (updateButton)
            {
                if (this.Scene.ParentView is IMovementMode viewParent)
                    viewParent.CloseCurrentMovementMode(this.Scene.Type, false);
            }
        } // End of CloseMode

        /// <summary>
        /// After each rotation step, views implementing IPointCloudView leave their 2D modes. Other
        /// views only get the rotation.
        /// </summary>
        private void DoRotate(MouseEventArgs e)
        {
            Scene.Rotate(e);

            // The heading has changed.
            if (Scene.ParentView is IPointCloudView viewToClose)
                viewToClose.Exit2DModes();
        }
    }
}
