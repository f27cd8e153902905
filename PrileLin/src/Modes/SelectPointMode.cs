/*
 * Lets the user pick points with left clicks, which the parent point cloud view handles, and
 * remove the latest pick with Z. A right click or Escape ends the mode. Mouse moves are handled,
 * by the base class, only while the middle button is held.
 */
using System;
using System.Windows.Forms;
using PrileLin.Controls;
using BELMETO.Models;
using BELMETO.Maths;

namespace PrileLin.Modes
{
    public class SelectPointMode : InterfaceMode
    {
        #region Construction
        public SelectPointMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.SelectPoint;
            HelpText = Program.Language["MD_0019"];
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
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                CloseMode();
            }
            else if (e.Button == MouseButtons.Left)
            {
                (Scene.ParentView as IPointCloudView)?.SelectPoint(e);

                // The press position is recorded after the view has handled the selection.
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // Moves made without the middle button held do nothing in this mode.
            if ((Control.MouseButtons & MouseButtons.Middle) != MouseButtons.None)
            {
                base.DoMouseMove(e);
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
                    // The direct cast requires the scene to be a PCScene, and the null-conditional
                    // only guards a null scene. Z removes the most recently selected point.
                    if (((PCScene)Scene)?.SelectedPoints.Count >= 1)
                    {
                        ((PCScene)Scene)?.SelectedPoints.RemoveAt(((PCScene)Scene).SelectedPoints.Count - 1);
                    }
                    break;
            }
        }

        public override void DoKeyUp(KeyEventArgs e)
        {
            base.DoKeyUp(e);
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Unlike the other modes, CloseMode does not redraw the scene.
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }
        #endregion
    }
}
