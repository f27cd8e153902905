/*
 * Interface mode for picking a point. A left or right press records the press position and asks
 * the parent view to select the point closest to the cursor. A middle drag rotates and the wheel
 * zooms through the base class. Key presses and CloseMode do nothing here.
 */
using System.Windows.Forms;

namespace PrileLin.Modes
{
    public class PickPointMode : InterfaceMode
    {
        public PickPointMode(PrileLin.Controls.BELMETOScene scene)
        {
            this.Mode = InterfaceModes.PickPoint;
            this.HelpText = Program.Language["MD_0016"];
            Program.MainForm.UpdateHelpText(this.HelpText);

            this.Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }
        public override void DoMouseDown(MouseEventArgs e)
        {
            // Sets the mouse start positions
            Scene.MouseStartX = e.Location.X;
            Scene.MouseStartY = e.Location.Y;

            // Right- or Left-Click, find the point under the cursor
            if (e.Button == MouseButtons.Right || e.Button == MouseButtons.Left)
            {
                // Selection happens only when the scene's parent view implements IDatasource;
                // otherwise the click is ignored.
                if (this.Scene.ParentView is IDatasource view)
                    view.SelectClosestPoint(e);
            }            
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // If middle mouse button is currently being pressed, rotate
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
            }            
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        /// <summary>
        /// Escape is not handled here. DriveThroughMode closes itself on Escape rather than
        /// forwarding it when PickPoint is active.
        /// </summary>
        public override void DoKeyDown(KeyEventArgs e)
        {
            // Override in subclasses
        }

        /// <summary>
        /// No parent view is told the mode closed, unlike CloseMode in the movement modes.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            // Override in subclasses
        }
    }
}
