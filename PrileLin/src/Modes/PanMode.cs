using System;
using System.Windows.Forms;

namespace PrileLin.Modes
{
    /// <summary>
    /// Movement mode: left drag pans, middle drag rotates through the base class, and right click
    /// or Escape leaves.
    /// </summary>
    public class PanMode : MovementMode
    {
        public PanMode(PrileLin.Controls.BELMETOScene scene)
        {
            this.Mode = MovementModes.Pan;
            this.HelpText = Program.Language["MD_0021"];
            Program.MainForm.UpdateHelpText(this.HelpText);
            this.Scene = scene;           
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            // If user lets go of left- or middle-click, stop panning
            if ((e.Button == MouseButtons.Left) || (e.Button == MouseButtons.Middle))
            {
                // Called on middle release as well, even though a middle drag rotates.
                this.Scene.PanFinal();
            }
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // Sets the new mouse start position
            Scene.MouseStartX = e.Location.X;
            // Stored for every button, so the next pan or rotate drag measures from this click.
            Scene.MouseStartY = e.Location.Y;

            // If right-click, stops panning
            if (e.Button == MouseButtons.Right)
            {
                CloseMode();
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // If middle mouse button is currently being pressed, rotate
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                // Middle is checked first with the live button state, so holding both buttons
                // rotates rather than pans.
                base.DoMouseMove(e);
            }
            // If left mouse button is being pressed, pan camera
            else if (e.Button == MouseButtons.Left)
            {
                Scene.Pan(e);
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
                // End panning mode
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
    }
}
