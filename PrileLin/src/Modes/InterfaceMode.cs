using System.Windows.Forms;
using PrileLin.Controls;

namespace PrileLin.Modes
{
    /// <summary>
    /// Base of the picking, selecting and editing modes of a view. The view hands its scene's
    /// mouse and key events to the active mode. Unless a mode does otherwise, a middle drag rotates
    /// the camera and the wheel zooms.
    /// </summary>
    public abstract class InterfaceMode
    {
        protected InterfaceMode()
        {
        }

        public InterfaceModes Mode { get; protected set; }

        /// <summary>
        /// Shown in the main window's status bar while the mode is active.
        /// </summary>
        public string HelpText { get; set; }

        /// <summary>
        /// Panel the view shows beside the scene while the mode is active; null for none.
        /// </summary>
        public Control HelpPanel { get; set; }

        public BELMETOScene Scene { get; set; }

        public virtual void DoMouseDown(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Releasing the middle button ends a rotation: the view's point clouds are loaded.
        /// </summary>
        public virtual void DoMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                Scene?.UpdatePointClouds();
            }
        }

        /// <summary>
        /// A middle drag rotates the camera from the last press.
        /// </summary>
        public virtual void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                Scene?.Rotate(e);
            }
        }

        /// <summary>
        /// The wheel zooms about the mouse.
        /// </summary>
        public virtual void DoMouseWheel(MouseEventArgs e)
        {
            Scene?.Zoom(e);
        }

        public virtual void DoKeyDown(KeyEventArgs e)
        {
        }

        public virtual void DoKeyUp(KeyEventArgs e)
        {
        }

        /// <summary>
        /// Leaves the mode; with updateButton the view is told, so that it unchecks the mode's
        /// button.
        /// </summary>
        public virtual void CloseMode(bool updateButton = true)
        {
        }

        /// <summary>
        /// Refreshes the help panel after the settings changed.
        /// </summary>
        public virtual void UpdatePanel()
        {
        }
    }
}
