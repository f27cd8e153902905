using System.Collections.Generic;
using System.Windows.Forms;
using PrileLin.Controls;

namespace PrileLin.Modes
{
    /// <summary>
    /// Base of the camera control modes (drive-through, street view). While one is active the view
    /// gives it every mouse and key event together with the active interface mode, which gets
    /// whatever the control mode leaves to it, and refuses the modes in the ban lists.
    /// </summary>
    public abstract class ControlMode
    {
        protected BELMETOScene scene;

        public ControlModes Mode { get; protected set; }

        /// <summary>
        /// Shown in the main window's status bar while the mode is active.
        /// </summary>
        public string HelpText { get; set; }

        public List<InterfaceModes> BannedInterfaceModes { get; set; } = new List<InterfaceModes>();

        public List<MovementModes> BannedMovementModes { get; set; } = new List<MovementModes>();

        public virtual void DoMouseDown(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            interfaceMode?.DoMouseDown(e);
        }

        public virtual void DoMouseUp(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            interfaceMode?.DoMouseUp(e);
        }

        public virtual void DoMouseMove(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            interfaceMode?.DoMouseMove(e);
        }

        public virtual void DoMouseWheel(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            interfaceMode?.DoMouseWheel(e);
        }

        public virtual void DoKeyDown(KeyEventArgs e, InterfaceMode interfaceMode = null)
        {
            interfaceMode?.DoKeyDown(e);
        }

        public virtual void DoKeyUp(KeyEventArgs e, InterfaceMode interfaceMode = null)
        {
            interfaceMode?.DoKeyUp(e);
        }

        /// <summary>
        /// Leaves the mode; with updateButton the view is told, so that it unchecks the mode's
        /// button.
        /// </summary>
        public virtual void CloseMode(InterfaceMode interfaceMode = null, bool updateButton = true)
        {
        }
    }
}
