namespace PrileLin.Views
{
    using PrileLin.Controls;
    using PrileLin.Modes;
    using BELMETO.Models;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Point cloud view.
    /// </summary>
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        #region Movement Mode Events

        /// <summary>
        /// Handles the zoom real time button click event in the main interface UI.
        /// </summary>
        private void buttonZoomRealTime_Click(object sender, MouseEventArgs e)
        {
            // Toggle handlers read Checked after the click has flipped it. Checked means start the
            // tool, unchecked means close it. Wiring one of these handlers to a sender that is not
            // an BELMETOToolStripToggleButton throws InvalidCastException, and a null sender throws
            // NullReferenceException.
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.ZoomRealTime();
            }
            else
            {
                // Movement modes are closed without naming a mode, unlike interface and control
                // modes, so whichever movement mode is current is ended.
                this.CloseCurrentMovementMode(SceneType.ORIGINAL, false);
            }
        }

        /// <summary>
        /// Handles the zoom extents button click event in the main interface UI.
        /// </summary>
        private void buttonZoomExtents_Click(object sender, MouseEventArgs e)
        {
            // Zoom extents is a one-shot action and never reads the sender, so it has no on/off
            // state to keep in step with the button.
            this.ZoomExtents();
        }

        /// <summary>
        /// Handles the Rotate button click event in the main interface UI.
        /// </summary>
        private void buttonRotate_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.Rotate();
            }
            else
            {
                this.CloseCurrentMovementMode(SceneType.ORIGINAL, false);
            }
        }

        /// <summary>
        /// Handles the Pan button click event in the main interface UI.
        /// </summary>
        private void buttonPan_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.Pan();
            }
            else
            {
                this.CloseCurrentMovementMode(SceneType.ORIGINAL, false);
            }
        }

        #endregion Movement Mode Events

        #region Interface Mode Events

        /// <summary>
        /// Handles the select by polygon button click event.
        /// </summary>
        private void buttonSelectByPolygon_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.SelectByPolygon();
            }
            else
            {
                // Interface modes are closed by passing the mode the button owns, so the close
                // call is tied to the mode being switched off.
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.SelectByPolygon);
            }
        }

        /// <summary>
        /// Handles the deselect by polygon button click event.
        /// </summary>
        private void buttonDeselectByPolygon_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.DeselectByPolygon();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.DeselectByPolygon);
            }
        }

        /// <summary>
        /// Handles the select within closed line button click event.
        /// </summary>
        private void buttonSelectWithinClosedLine_Click(object sender, MouseEventArgs e)
        {
            // This is a one-shot selection with no toggle state, so repeated clicks each run it
            // again.
            this.SelectWithinClosedLine();
        }

        /// <summary>
        /// Handles the select all button click event.
        /// </summary>
        private void buttonSelectAll_Click(object sender, MouseEventArgs e)
        {
            this.SelectAll();
        }

        /// <summary>
        /// Handles the deselect all button click event.
        /// </summary>
        private void buttonDeselectAll_Click(object sender, MouseEventArgs e)
        {
            this.DeselectAll();
        }

        /// <summary>
        /// Handles the filter button click event.
        /// </summary>
        private void buttonFilter_Click(object sender, MouseEventArgs e)
        {
            this.AddFilter();
        }

        /// <summary>
        /// Handles the remove filter button click event.
        /// </summary>
        private void buttonRemoveFilter_Click(object sender, MouseEventArgs e)
        {
            this.RemoveFilter();
        }

        /// <summary>
        /// Handles the add point button click event.
        /// </summary>
        private void buttonAddPoint_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.AddPoint();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.AddPoint);
            }
        }

        /// <summary>
        /// Handles the add line button click event.
        /// </summary>
        private void buttonAddLine_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.AddLine();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.AddLine);
            }
        }

        /// <summary>
        /// Handles the remove point button click event.
        /// </summary>
        private void buttonRemovePoint_Click(object sender, MouseEventArgs e)
        {
            this.RemovePoints(true);
        }

        /// <summary>
        /// Handles the remove line button click event.
        /// </summary>
        private void buttonRemoveLine_Click(object sender, MouseEventArgs e)
        {
            this.RemoveLines(true);
        }

        /// <summary>
        /// Handles the drive through button click event.
        /// </summary>
        private void buttonDriveThrough_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.DriveThrough();
            }
            else
            {
                // Drive through and street view are control modes and go through
                // CloseCurrentControlMode, not the interface mode close.
                this.CloseCurrentControlMode(SceneType.ORIGINAL, ControlModes.DriveThrough);
            }
        }

        /// <summary>
        /// Handles the street view button click event.
        /// </summary>
        private void buttonStreetView_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.StreetView();
            }
            else
            {
                this.CloseCurrentControlMode(SceneType.ORIGINAL, ControlModes.StreetView);
            }
        }

        /// <summary>
        /// Handles the line to string button click event.
        /// </summary>
        private void buttonLineToString_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.LineToString();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.LineToString);
            }
        }

        /// <summary>
        /// Handles the point to point button click event.
        /// </summary>
        private void buttonPointToPoint_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.PointToPoint();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.PointToPoint);
            }
        }

        /// <summary>
        /// Handles the cross section view button click event.
        /// </summary>
        private void buttonCrossSection_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.CrossSection();
            }
            else
            {
                // Turning the cross section button off closes InterfaceModes.LiveSection, which is
                // the mode identifier this button is paired with.
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.LiveSection);
            }
        }

        /// <summary>
        /// Handles the take sections button click event.
        /// </summary>
        private void buttonTakeSections_Click(object sender, EventArgs e)
        {
            // This handler takes EventArgs rather than MouseEventArgs, so it can be attached to a
            // plain Click event. It reads no toggle state.
            this.ManageSectionChainages();
        }

        /// <summary>
        /// Handles the select point button click event.
        /// </summary>
        private void buttonSelectPoint_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.SelectPoint();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.SelectPoint);
            }
        }

        /// <summary>
        /// Handles the drag point button click event.
        /// </summary>
        private void buttonDragPoint_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.DragPoint();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.DragPoint);
            }
        }

        /// <summary>
        /// Handles the insert point on line button click event.
        /// </summary>
        private void buttonInsertPointOnLine_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.InsertPointOnLine();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.InsertPointOnLine);
            }
        }

        /// <summary>
        /// Handles the delete point button click event.
        /// </summary>
        private void buttonDeletePoint_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.DeletePoint();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.DeletePoint);
            }
        }

        /// <summary>
        /// Handles the break line button click event.
        /// </summary>
        private void buttonBreakLines_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.BreakLines();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.BreakLine);
            }
        }

        /// <summary>
        /// Handles the delete line button click event.
        /// </summary>
        private void buttonDeleteLine_Click(object sender, MouseEventArgs e)
        {
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.DeleteLine();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.DeleteLine);
            }
        }

        /// <summary>
        /// Handles the select tab event when it is changed.
        /// </summary>
        private void tabDisplay_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedTab is null when the control has no pages or nothing is selected, so those
            // cases count as leaving tunnel mode. The tunnel page is matched by its Name string,
            // so renaming that page without updating this literal keeps tunnel mode off on every
            // tab.
            if (this.tabDisplay == null || this.tabDisplay.SelectedTab == null || this.tabDisplay.SelectedTab.Name != "TabTunnelPage")
            {
                this.TunnelMode = false;
            }
            else
            {
                this.TunnelMode = true;
            }

            // This must run after TunnelMode is assigned so the open interface mode rebuilds its
            // panel for the new mode. When no interface mode is open, the null-conditional call
            // does nothing.
            this.CurrentInterfaceMode?.UpdatePanel();
        }

        /// <summary>
        /// Handles the delete area button click event.
        /// </summary>
        private void buttonDeleteArea_Click(object sender, EventArgs e)
        {
            // This handler also takes EventArgs, but it still casts the sender, so it needs an
            // BELMETOToolStripToggleButton like the other toggle handlers.
            if (((BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                this.DeleteArea();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.DeleteArea);
            }
        }

        #endregion Interface Mode Events

        #region File Control Events

        /// <summary>
        /// Handles the on load event.
        /// </summary>
        private void originalDataControl_Load(object sender, EventArgs e)
        {
        }

        #endregion File Control Events

        #region Dispose

        /// <summary>
        /// Releaases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is null when the designer placed no components that need
            // it. Managed objects are released only when disposing is true, because on the
            // finalizer path they may already have been collected.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            // This always runs, even when components is null or disposing is false, so the base
            // View still releases its own resources.
            base.Dispose(disposing);
        }

        #endregion Dispose
    }
}
