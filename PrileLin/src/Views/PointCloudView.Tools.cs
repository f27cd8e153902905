/*
 * Holds the point cloud view's tool commands and the event handlers for its data controls. Most
 * tool methods turn off the previous movement and interface modes, then either start a new mode
 * object bound to the current scene or show a warning that names the requested mode and the
 * current control mode. Drive-through and street view replace the control mode instead and disable
 * the buttons of every mode that control mode bans. Mouse events on the original and selected data
 * controls go to the control mode if one is set, otherwise to the movement mode, otherwise to the
 * interface mode. A click on the locked cross-section becomes a world point for the active
 * add-line, add-point or insert-point mode.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Cryptography;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Forms;
using SharpGL;

namespace PrileLin.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        #region Methods
        /// <summary>
        /// Drops the current filter from the selected data. A running filter worker is asked to
        /// cancel first, and the method then carries on with the removal. It stops without asking
        /// when there is no octree or no filtered point, and it also stops if the user does not
        /// answer Yes.
        /// </summary>
        private void RemoveFilter()
        {
            // CancelAsync only requests cancellation. The loop pumps window messages until the
            // worker reports it is no longer busy, so the UI stays live while the filtered list is
            // still owned by the worker.
            if (WorkerPool.FilterWorker.IsBusy)
            {
                WorkerPool.FilterWorker.CancelAsync();
                while (WorkerPool.FilterWorker.IsBusy)
                {
                    Application.DoEvents();
                }
                BELMETOMessageBox.Show(Program.Language["MB_0150"], Program.Language["MW_0019"], MessageBoxButtons.OK, MessageBoxIcon.Warning);                
            }

            if (CurrentOctree == null)
            {
                return;
            }

            if (selectedDataControl.FilteredPoints == null || selectedDataControl.FilteredPoints.Count <= 0)
            {
                return;
            }

            if (BELMETOMessageBox.Show(Program.Language["MB_0059"], Program.Language.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }

            // The filtered list is replaced and its render item unloaded. Every selection zone is
            // marked unfiltered, and the model is unloaded before the selection is redrawn, so the
            // zones' points are loaded and counted again without the filter. The workspace is
            // flagged as unsaved.
            selectedDataControl.FilteredPoints = new List<BELMETO.Models.CloudPoint>();
            selectedDataControl.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.FilteredPoints);
            // The zone bounds start empty and are updated with each selection zone's bounds. The
            // result is the area handed to RedrawSelection.
            BELMETO.Models.Bounds zoneBounds = new BELMETO.Models.Bounds();
            foreach (var zone in Geometry.SelectionZones)
            {
                zone.Filtered = false;
                zoneBounds.Update(zone.Bounds);
            }

            selectedDataControl.UnloadModelFromScene(CurrentOctree);
            this.SavedUserData = false;
            RedrawSelection(zoneBounds);
        }
        /// <summary>
        /// Enters point-adding mode. Unlike AddLine, it also pushes the new mode's help text to the
        /// main form.
        /// </summary>
        private void AddPoint()
        {
            // Both earlier modes are turned off before the activation check. If activation is
            // refused, the user is left with no movement or interface mode.
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (CanActivateMode(Modes.InterfaceModes.AddPoint))
            {
                this.CheckModeButton(Modes.InterfaceModes.AddPoint, true);
                this.CurrentInterfaceMode = new Modes.AddPointMode(GetCurrentScene());
                // The mode's help panel goes into cell column 0, row 1 of the layout panel.
                this.tableLayoutPanel1.Controls.Add(this.CurrentInterfaceMode.HelpPanel, 0, 1);
                Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
            }
            else
            {
                // The warning text is formatted with the refused mode's name and the name of the
                // control mode that is active.
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.AddPoint.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Enters line-adding mode and shows its help panel. The main form's help text is not
        /// updated here.
        /// </summary>
        private void AddLine()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (CanActivateMode(Modes.InterfaceModes.AddLine))
            {
                this.CheckModeButton(Modes.InterfaceModes.AddLine, true);
                this.CurrentInterfaceMode = new Modes.AddLineMode(GetCurrentScene());
                this.tableLayoutPanel1.Controls.Add(this.CurrentInterfaceMode.HelpPanel, 0, 1);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.AddLine.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Clears every user point after an optional confirmation. A null or empty list returns
        /// before any prompt. Passing false skips the Yes/No question.
        /// </summary>
        private void RemovePoints(bool showWarning = true)
        {
            if (Geometry.Points == null)
            {
                return;
            }

            if (Geometry.Points.Count <= 0)
            {
                return;
            }

            if(showWarning)
            {
                if (BELMETOMessageBox.Show(Program.Language["MB_0061"], Program.Language.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
            }

            
            // The shared Geometry.Points list is emptied in place rather than replaced. Any code
            // holding the same list sees it empty, and the scene then renders without the points.
            Geometry.Points.Clear();

            GetCurrentScene().DoRender();
        }
        /// <summary>
        /// Does for Geometry.Lines what RemovePoints does for points: no prompt on a null or empty
        /// list, optional confirmation, then an in-place clear and a re-render.
        /// </summary>
        private void RemoveLines(bool showWarning = true)
        {
            if (Geometry.Lines == null)
            {
                return;
            }

            if (Geometry.Lines.Count <= 0)
            {
                return;
            }

            if (showWarning)
            {
                if (BELMETOMessageBox.Show(Program.Language["MB_0062"], Program.Language.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
            }

            Geometry.Lines.Clear();

            GetCurrentScene().DoRender();
        }
        /// <summary>
        /// Switches to the drive-through control mode, which needs an alignment. Without one, the
        /// button is unchecked, the help text falls back to the movement mode's or else the
        /// interface mode's, and a warning is shown. With an alignment, nothing changes unless the
        /// scene's StartDriveThrough returns true.
        /// </summary>
        private void DriveThrough()
        {
            if (Program.FileController.CurrentAlignment == null)
            {
                CheckModeButton(Modes.ControlModes.DriveThrough, false);

                if (CurrentMovementMode != null)
                {
                    Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
                }
                else
                {
                    if (CurrentInterfaceMode != null)
                    {
                        Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
                    }
                }

                BELMETOMessageBox.Show(Program.Language["MB_0063"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Clearing ActiveControl takes keyboard focus away from any child control before
            // drive-through starts.
            this.ActiveControl = null;
            if (GetCurrentScene().StartDriveThrough())
            {
                UncheckLastControlMode();
                CheckModeButton(Modes.ControlModes.DriveThrough, true);
                this.CurrentControlMode = new Modes.DriveThroughMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(this.CurrentControlMode.HelpText);

                // An active movement or interface mode is turned off only when the new control
                // mode bans it. Modes it allows keep running.
                if (this.CurrentMovementMode != null && this.CurrentControlMode.BannedMovementModes.Contains(this.CurrentMovementMode.Mode))
                {
                    UncheckLastMovementMode(false);
                }

                if (this.CurrentInterfaceMode != null && this.CurrentControlMode.BannedInterfaceModes.Contains(this.CurrentInterfaceMode.Mode))
                {
                    UncheckLastInterfaceMode();
                }

                // Every banned mode's button is disabled, whether or not that mode was active.
                foreach (var mode in CurrentControlMode.BannedInterfaceModes)
                {
                    EnableDisableButton(mode, false);
                }
                foreach (var mode in CurrentControlMode.BannedMovementModes)
                {
                    EnableDisableButton(mode, false);
                }
            }
        }
        /// <summary>
        /// Follows the same switch as a successful drive-through, but with no alignment check and
        /// no start call. Focus is cleared at the end rather than before the switch.
        /// </summary>
        private void StreetView()
        {
            UncheckLastControlMode();
            CheckModeButton(Modes.ControlModes.StreetView, true);
            this.CurrentControlMode = new Modes.StreetViewMode(GetCurrentScene());
            Program.MainForm.UpdateHelpText(this.CurrentControlMode.HelpText);

            if (this.CurrentMovementMode != null && this.CurrentControlMode.BannedMovementModes.Contains(this.CurrentMovementMode.Mode))
            {
                UncheckLastMovementMode(false);
            }

            if (this.CurrentInterfaceMode != null && this.CurrentControlMode.BannedInterfaceModes.Contains(this.CurrentInterfaceMode.Mode))
            {
                UncheckLastInterfaceMode();
            }

            foreach (var mode in CurrentControlMode.BannedInterfaceModes)
            {
                EnableDisableButton(mode, false);
            }
            foreach (var mode in CurrentControlMode.BannedMovementModes)
            {
                EnableDisableButton(mode, false);
            }

            this.ActiveControl = null;
        }
        /// <summary>
        /// Enters line-to-string mode, which needs a project path. The path check runs after the
        /// earlier modes are turned off, so a missing path also leaves no interface mode active.
        /// </summary>
        private void LineToString()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (ApplicationSettings.Window.ProjectPath == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0207"], Program.Language["MB_0208"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (CanActivateMode(Modes.InterfaceModes.LineToString))
            {
                CheckModeButton(Modes.InterfaceModes.LineToString, true);
                this.CurrentInterfaceMode = new Modes.LineToStringMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.LineToString.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Enters point-to-point mode. It stores the display tab index in tabDisplayStartIndex and
        /// then selects tab 1, the second tab.
        /// </summary>
        private void PointToPoint()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (CanActivateMode(Modes.InterfaceModes.PointToPoint))
            {
                CheckModeButton(Modes.InterfaceModes.PointToPoint, true);
                this.CurrentInterfaceMode = new Modes.PointToPointMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
                tabDisplayStartIndex = tabDisplay.SelectedIndex;
                tabDisplay.SelectedIndex = 1;
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.PointToPoint.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Starts the live section interface mode and adds its help panel to the layout. The help
        /// text is not updated.
        /// </summary>
        private void CrossSection()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (CanActivateMode(Modes.InterfaceModes.LiveSection))
            {
                CheckModeButton(Modes.InterfaceModes.LiveSection, true);
                this.CurrentInterfaceMode = new Modes.LiveSectionMode(GetCurrentScene());
                this.tableLayoutPanel1.Controls.Add(this.CurrentInterfaceMode.HelpPanel, 0, 1);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.LiveSection.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Enters break-line mode with the usual pattern: earlier modes off, an activation check,
        /// then the new mode and its help text.
        /// </summary>
        private void BreakLines()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (CanActivateMode(Modes.InterfaceModes.BreakLine))
            {
                this.CheckModeButton(Modes.InterfaceModes.BreakLine, true);
                this.CurrentInterfaceMode = new Modes.BreakLineMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.BreakLine.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Enters point-selection mode on the current scene, or shows the refusal warning.
        /// </summary>
        private void SelectPoint()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (CanActivateMode(Modes.InterfaceModes.SelectPoint))
            {
                this.CheckModeButton(Modes.InterfaceModes.SelectPoint, true);
                this.CurrentInterfaceMode = new Modes.SelectPointMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.SelectPoint.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Enters point-dragging mode. The scene is fetched once before the activation check and
        /// passed to the new mode.
        /// </summary>
        private void DragPoint()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            PCScene scene = GetCurrentScene();

            if (CanActivateMode(Modes.InterfaceModes.DragPoint))
            {
                this.CheckModeButton(Modes.InterfaceModes.DragPoint, true);
                this.CurrentInterfaceMode = new Modes.DragPointMode(scene);
                Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.DragPoint.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Enters insert-point-on-line mode. SectionClick can also feed this mode points picked in
        /// the cross-section.
        /// </summary>
        private void InsertPointOnLine()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (CanActivateMode(Modes.InterfaceModes.InsertPointOnLine))
            {
                this.CheckModeButton(Modes.InterfaceModes.InsertPointOnLine, true);
                this.CurrentInterfaceMode = new Modes.InsertPointOnLineMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.InsertPointOnLine.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Enters point-deletion mode on the current scene, or shows the refusal warning.
        /// </summary>
        private void DeletePoint()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (CanActivateMode(Modes.InterfaceModes.DeletePoint))
            {
                this.CheckModeButton(Modes.InterfaceModes.DeletePoint, true);
                this.CurrentInterfaceMode = new Modes.DeletePointMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.DeletePoint.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Moves the cross-section out of its docked panel into SectionView. The click handlers are
        /// detached first, so the control stops sending SectionClick and pop-out events. Removing a
        /// handler that is not attached does nothing, so a second call is harmless on that point.
        /// </summary>
        private void PopoutSection()
        {
            this.crossSectionDataControl.MouseClick -= SectionClick;
            this.crossSectionDataControl.MouseDoubleClick -= crossSectionDataControl_MouseDoubleClick;

            this.splitContainer1.Panel2.Controls.Remove(crossSectionDataControl);
            this.splitContainer1.Panel2.Controls.Remove(sectionMenuStrip);
            this.splitContainer1.Panel2Collapsed = true;

            // After the docked panel is collapsed, the section view gets its scene and scale, and
            // splitContainer3's second panel is shown to hold it.
            SectionView.AddScene();
            SectionView.RedrawScale();
            this.splitContainer3.Panel2Collapsed = false;
        }
        /// <summary>
        /// Enters line-deletion mode on the current scene, or shows the refusal warning.
        /// </summary>
        private void DeleteLine()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (CanActivateMode(Modes.InterfaceModes.DeleteLine))
            {
                this.CheckModeButton(Modes.InterfaceModes.DeleteLine, true);
                this.CurrentInterfaceMode = new Modes.DeleteLineMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.DeleteLine.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Enters area-deletion mode, which is only allowed in a 2D scene.
        /// </summary>
        private void DeleteArea()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            PCScene scene = GetCurrentScene();

            // In a 3D scene, the method warns, unchecks the button and returns before the
            // activation check. The earlier modes are already off at this point.
            if (!scene.Is2D)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.CheckModeButton(Modes.InterfaceModes.DeleteArea, false);

                return;
            }

            if (CanActivateMode(Modes.InterfaceModes.DeleteArea))
            {
                this.CheckModeButton(Modes.InterfaceModes.DeleteArea, true);
                this.CurrentInterfaceMode = new Modes.DeleteAreaMode(scene);
                Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], Modes.InterfaceModes.DeleteArea.ToString(), this.CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Redraws the original data control whenever its GL surface asks to draw.
        /// </summary>
        private void OriginalData_OpenGLDraw(object sender, RenderEventArgs e)
        {
            this.originalDataControl.Draw();
        }
        /// <summary>
        /// Each mouse move reaches one handler only, chosen in this order: control mode, then
        /// movement mode, then interface mode. A control mode gets the current interface mode as an
        /// argument, and in that case the coordinate readout is not updated.
        /// </summary>
        private void OriginalData_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoMouseMove(e, CurrentInterfaceMode);
            }
            else
            {
                UpdateMouseCoords(this.originalDataControl, e);

                if (this.CurrentMovementMode != null)
                {
                    this.CurrentMovementMode.DoMouseMove(e);
                }
                else
                {
                    if (this.CurrentInterfaceMode != null)
                    {
                        this.CurrentInterfaceMode.DoMouseMove(e);
                    }
                }
            }
        }
        /// <summary>
        /// Focusing the control first makes it the target of later wheel messages. The wheel event
        /// is then routed with the same priority as mouse moves.
        /// </summary>
        private void OriginalData_MouseWheel(object sender, MouseEventArgs e)
        {
            this.originalDataControl.Focus();

            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoMouseWheel(e, CurrentInterfaceMode);
            }
            else
            {
                if (this.CurrentMovementMode != null)
                {
                    this.CurrentMovementMode.DoMouseWheel(e);
                }
                else
                {
                    if (this.CurrentInterfaceMode != null)
                    {
                        this.CurrentInterfaceMode.DoMouseWheel(e);
                    }
                }
            }
        }
        /// <summary>
        /// Mouse-up on the original data follows the same priority: control mode, then movement
        /// mode, then interface mode.
        /// </summary>
        private void OriginalData_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoMouseUp(e, CurrentInterfaceMode);
            }
            else
            {
                if (this.CurrentMovementMode != null)
                {
                    this.CurrentMovementMode.DoMouseUp(e);
                }
                else
                {
                    if (this.CurrentInterfaceMode != null)
                    {
                        this.CurrentInterfaceMode.DoMouseUp(e);
                    }
                }
            }
        }
        /// <summary>
        /// Mouse-down on the original data follows the same priority as the other mouse events.
        /// </summary>
        private void OriginalData_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoMouseDown(e, CurrentInterfaceMode);
            }
            else
            {
                if (this.CurrentMovementMode != null)
                {
                    this.CurrentMovementMode.DoMouseDown(e);
                }
                else
                {
                    if (this.CurrentInterfaceMode != null)
                    {
                        this.CurrentInterfaceMode.DoMouseDown(e);
                    }
                }
            }
        }        
        private void OriginalData_Resized(object sender, EventArgs e)
        {

        }        
        /// <summary>
        /// Redraws the selected data control whenever its GL surface asks to draw.
        /// </summary>
        private void SelectedData_OpenGLDraw(object sender, RenderEventArgs e)
        {
            this.selectedDataControl.Draw();
        }
        /// <summary>
        /// Mirrors the original data's mouse-move routing, but updates the coordinate readout from
        /// the selected data control.
        /// </summary>
        private void SelectedData_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoMouseMove(e, CurrentInterfaceMode);
            }
            else
            {
                UpdateMouseCoords(this.selectedDataControl, e);

                if (this.CurrentMovementMode != null)
                {
                    this.CurrentMovementMode.DoMouseMove(e);
                }
                else
                {
                    if (this.CurrentInterfaceMode != null)
                    {
                        this.CurrentInterfaceMode.DoMouseMove(e);
                    }
                }
            }
        }
        /// <summary>
        /// Takes focus for wheel input, then routes the wheel event like the other handlers on this
        /// control.
        /// </summary>
        private void SelectedData_MouseWheel(object sender, MouseEventArgs e)
        {
            this.selectedDataControl.Focus();
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoMouseWheel(e, CurrentInterfaceMode);
            }
            else
            {
                if (this.CurrentMovementMode != null)
                {
                    this.CurrentMovementMode.DoMouseWheel(e);
                }
                else
                {
                    if (this.CurrentInterfaceMode != null)
                    {
                        this.CurrentInterfaceMode.DoMouseWheel(e);
                    }
                }
            }
        }
        /// <summary>
        /// Mouse-up on the selected data: control mode first, then movement mode, then interface
        /// mode.
        /// </summary>
        private void SelectedData_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoMouseUp(e, CurrentInterfaceMode);
            }
            else
            {
                if (this.CurrentMovementMode != null)
                {
                    this.CurrentMovementMode.DoMouseUp(e);
                }
                else
                {
                    if (this.CurrentInterfaceMode != null)
                    {
                        this.CurrentInterfaceMode.DoMouseUp(e);
                    }
                }
            }
        }
        /// <summary>
        /// Mouse-down on the selected data, routed with the same priority.
        /// </summary>
        private void SelectedData_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoMouseDown(e, CurrentInterfaceMode);
            }
            else
            {
                if (this.CurrentMovementMode != null)
                {
                    this.CurrentMovementMode.DoMouseDown(e);
                }
                else
                {
                    if (this.CurrentInterfaceMode != null)
                    {
                        this.CurrentInterfaceMode.DoMouseDown(e);
                    }
                }
            }
        }
        private void SelectedData_Resized(object sender, EventArgs e)
        {

        }              
        /// <summary>
        /// Resets modes when the main tab changes. Any control, movement or interface mode is
        /// closed, and pick-point becomes the interface mode for the newly current scene. It is set
        /// without an activation check, since no control mode is left by then.
        /// </summary>
        private void tabControlMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            PCScene scene = GetCurrentScene();
            PCScene lastScene = GetLastScene();

            if (this.CurrentControlMode != null)
            {
                UncheckLastControlMode();
            }
            if (this.CurrentMovementMode != null)
            {
                UncheckLastMovementMode(false);
            }
            if (this.CurrentInterfaceMode != null)
            {
                UncheckLastInterfaceMode();
            }

            CurrentInterfaceMode = new Modes.PickPointMode(scene);
            CheckModeButton(Modes.InterfaceModes.PickPoint, true);

            this.propertyMainScene.SelectedObject = this.settings;

            // The original scene allows select-by-polygon, and the selection scene allows
            // deselect-by-polygon. Scene types that match neither case leave both buttons as they
            // were.
            switch (scene.Type)
            {
                case BELMETO.Models.SceneType.ORIGINAL:
                    EnableDisableButton(Modes.InterfaceModes.SelectByPolygon, true);
                    EnableDisableButton(Modes.InterfaceModes.DeselectByPolygon, false);
                    break;

                case BELMETO.Models.SceneType.SELECTION:
                    EnableDisableButton(Modes.InterfaceModes.SelectByPolygon, false);
                    EnableDisableButton(Modes.InterfaceModes.DeselectByPolygon, true);

                    // The selection scene is redrawn over the selected control's model bounds only
                    // while redrawSelectedScene is set.
                    if (redrawSelectedScene)
                    {
                        this.RedrawSelection(this.selectedDataControl.ModelBounds, false, false);
                    }
                    break;
            }


            scene.DoRender();
        }
        private void menuPanel_SizeChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Each splitter move saves the new distance into the point cloud settings.
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            ApplicationSettings.PointCloud.SplitDist1 = splitContainer1.SplitterDistance;
        }
        /// <summary>
        /// Saves splitContainer2's distance the same way.
        /// </summary>
        private void splitContainer2_SplitterMoved(object sender, SplitterEventArgs e)
        {
            ApplicationSettings.PointCloud.SplitDist2 = splitContainer2.SplitterDistance;
        }
        /// <summary>
        /// Asks the main form to update its default display settings in tunnel mode.
        /// </summary>
        private void buttonModifyShape_Click(object sender, EventArgs e)
        {
            Program.MainForm.UpdateDefaultDisplaySettings(Services.SettingsMode.Tunnel);
        }
        /// <summary>
        /// Draws the tooltip manually. The tooltip's back colour fills its bounds, and the brush is
        /// disposed by the using block. The text starts 3 px right and 2 px down from the corner,
        /// wraps at word breaks and ends in an ellipsis if it still does not fit.
        /// </summary>
        private void viewTooltip_Draw(object sender, DrawToolTipEventArgs e)
        {
            using (var backBrush = new SolidBrush(viewTooltip.BackColor))
            {
                e.Graphics.FillRectangle(backBrush, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new System.Drawing.Point(e.Bounds.X + 3, e.Bounds.Y + 2), viewTooltip.ForeColor, TextFormatFlags.Top | TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl | TextFormatFlags.EndEllipsis);
        }
        /// <summary>
        /// A double click on the docked cross-section pops it out.
        /// </summary>
        private void crossSectionDataControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            PopoutSection();                  
        }
        /// <summary>
        /// A draw request from another thread is re-sent to the UI thread with Invoke, which blocks
        /// until it finishes. So Draw only runs on the thread that owns the control.
        /// </summary>
        private void CrossSectionDataControl_OpenGLDraw(object sender, RenderEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate { CrossSectionDataControl_OpenGLDraw(sender, e); }));
                return;
            }
            this.crossSectionDataControl.Draw();
        }
        /// <summary>
        /// Turns a click on the cross-section into a world point. It acts only while the section is
        /// locked and the interface mode is add-line, add-point or insert-point-on-line. For
        /// insert-point-on-line, the point and its colour go to that mode's InsertPoint.
        /// </summary>
        public void SectionClick(object sender, MouseEventArgs e)
        {
            if (!ApplicationSettings.Section.SectionLocked)
            {
                return;
            }

            if (this.CurrentInterfaceMode == null)
            {
                return;
            }

            if (this.CurrentInterfaceMode.Mode != Modes.InterfaceModes.AddLine &&
                this.CurrentInterfaceMode.Mode != Modes.InterfaceModes.AddPoint &&
                this.CurrentInterfaceMode.Mode != Modes.InterfaceModes.InsertPointOnLine)
            {
                return;
            }

            double realX = 0, realY = 0, realZ = 0;
            byte colorR = 0, colorG = 0, colorB = 0;
            PCScene scene = GetCurrentScene();

            // A vertical ray is cast through the clicked section position, from the top of the
            // section's bounds to the bottom. Its direction is End minus Origin, so it points
            // down.
            var p = this.crossSectionDataControl.GetPointFromScreenPoint(e.X, e.Y);

            BELMETO.Models.Ray Ray = new BELMETO.Models.Ray();
            Ray.Origin = new BELMETO.Models.Point3D(p.X, p.Y, crossSectionDataControl.ModelBounds.Max.Z);
            Ray.End = new BELMETO.Models.Point3D(p.X, p.Y, crossSectionDataControl.ModelBounds.Min.Z);
            Ray.Direction = Ray.End - Ray.Origin;

            // A miss returns before the marker is touched, so a click on empty space leaves the
            // previous marker and the geometry unchanged.
            if (!crossSectionDataControl.CurrentSection.FindClosestPointOnRay(Ray, ref realX, ref realY, ref realZ,
                ref colorR, ref colorG, ref colorB))
            {
                return;
            }

            double startX = 0, startY = 0;
            double sectionX = 0, sectionY = 0;
            // PRC is applied from the section centre along the bearing with realX. It is applied
            // again from that result along the bearing plus a right angle with realZ. The two
            // outputs become the world X and Y.
            BELMETO.Maths.Trig.PRC(crossSectionDataControl.CurrentSection.SectionCenter.X,
                crossSectionDataControl.CurrentSection.SectionCenter.Y, crossSectionDataControl.CurrentSection.Bearing, realX,
                ref startX, ref startY);
            BELMETO.Maths.Trig.PRC(startX, startY, (crossSectionDataControl.CurrentSection.Bearing + Math.PI/2), realZ,
                ref sectionX, ref sectionY);

            realX = sectionX;
            // realY must move into realZ before realY is overwritten. The height would otherwise
            // be lost.
            realZ = realY;
            realY = sectionY;

            // Any earlier marker is unloaded under the same key before the new one is loaded, so
            // the section shows only the latest picked point.
            Program.MainForm.UnloadBufferFromDictionary(crossSectionDataControl, crossSectionDataControl.OneTimeBuffers, "cPoint");
            float[] cPointVertex = new float[3];
            float[] cPointColor = new float[3];

            BELMETO.Models.Point3D modelCenter = crossSectionDataControl.ModelBounds.Center;
            // DistanceAndOffsetFromLine reuses startX and startY as its outputs. Only startX is
            // used, as the marker's horizontal coordinate, with realZ as its vertical one. Both
            // are offset by the section model's centre, and Z is 0.
            BELMETO.Maths.Trig.DistanceAndOffsetFromLine(crossSectionDataControl.CurrentSection.SectionCenter.X,
                crossSectionDataControl.CurrentSection.SectionCenter.Y, crossSectionDataControl.CurrentSection.Bearing,
                realX, realY, ref startX, ref startY);
            cPointVertex[0] = (float)(startX - modelCenter.X);
            cPointVertex[1] = (float)(realZ - modelCenter.Y);
            cPointVertex[2] = 0;

            // Colour bytes are scaled from 0 to 255 down to the 0 to 1 range GL expects. For
            // example, 255 gives 1.0 and 128 gives about 0.502. The sampled point's colour is used
            // if the setting asks for it, otherwise the configured marker colour.
            if (ApplicationSettings.Section.UseClosestPointColor)
            {
                cPointColor[0] = colorR / 255.0f;
                cPointColor[1] = colorG / 255.0f;
                cPointColor[2] = colorB / 255.0f;
            }
            else
            {
                cPointColor[0] = ApplicationSettings.Section.ClosestPointColor.R / 255.0f;
                cPointColor[1] = ApplicationSettings.Section.ClosestPointColor.G / 255.0f;
                cPointColor[2] = ApplicationSettings.Section.ClosestPointColor.B / 255.0f;
            }

            Program.MainForm.LoadBufferToDictionary(crossSectionDataControl, crossSectionDataControl.OneTimeBuffers, "cPoint", cPointVertex, cPointColor);

            crossSectionDataControl.DoRender();

            if (this.CurrentInterfaceMode.Mode == Modes.InterfaceModes.AddLine)
            {
                // The whole temp line buffer is rebuilt from every stored point, not just the new
                // one. Three floats are written per point, so 4 points give 12 floats and a count
                // of 12 / 3 = 4. Each vertex is shifted by modelCenter's X and Y and given the
                // scene's top Z.
                scene.TempLine.Points.Add(new BELMETO.Models.Point3D(realX, realY, realZ));
                // The old render item is unloaded before LoadRenderItem adds the rebuilt one.
                scene.UnloadRenderItem(BELMETO.Models.Rendering.RenderItemType.TempLine);

                double cX = modelCenter.X;
                double cY = modelCenter.Y;

                cPointVertex = new float[(scene.TempLine.Points.Count * 3)];                

                int c = 0;
                for (int i = 0; i < scene.TempLine.Points.Count; i++)
                {
                    var point = scene.TempLine.Points[i];

                    cPointVertex[c++] = (float)(point.X - cX);
                    cPointVertex[c++] = (float)(point.Y - cY);
                    cPointVertex[c++] = (float)scene.ModelBounds.Max.Z;
                }

                scene.LoadRenderItem(BELMETO.Models.Rendering.RenderItemType.TempLine, cPointVertex.Length / 3, cPointVertex);
            }
            else if (this.CurrentInterfaceMode.Mode == Modes.InterfaceModes.AddPoint)
            {
                // The new point starts with zero colour, an empty code and width 0.2. The last
                // used feature's colour and code override these when set, and the width is then
                // replaced by the current point width setting. The ID is the list count before the
                // add, so with 5 points the new one gets ID 5.
                UpdateCurrentPoint(realX, realY, realZ, colorR, colorG, colorB);

                BELMETO.Models.Feature f = ApplicationSettings.Feature.LastPointFeature;

                var codedPt = new BELMETO.Models.CodedPoint(realX, realY, realZ, 0, 0, 0, "", 0.2f);

                if (f != null)
                {
                    codedPt.Color = Color.FromArgb(f.R, f.G, f.B);
                    codedPt.Code = f.Code;
                }

                codedPt.Thickness = (float)ApplicationSettings.Feature.CurrentPointWidth;
                codedPt.SetID(Geometry.Points.Count);
                Geometry.Points.Add(codedPt);

                GetCurrentScene().DoRender();
            }
            else if (this.CurrentInterfaceMode.Mode == Modes.InterfaceModes.InsertPointOnLine)
            {
                (this.CurrentInterfaceMode as Modes.InsertPointOnLineMode)?.InsertPoint(realX, realY, realZ, colorR, colorG, colorB);                
            }
        }
        /// <summary>
        /// The pop-out button moves the section into SectionView.
        /// </summary>
        private void buttonPopoutSection_Click(object sender, EventArgs e)
        {
            PopoutSection();
        }
        /// <summary>
        /// The expand menu item does the same pop-out as the button.
        /// </summary>
        private void expandToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PopoutSection();
        }
        /// <summary>
        /// Printing does nothing when there is no section view.
        /// </summary>
        private void buttonPrintSection_Click(object sender, MouseEventArgs e)
        {
            if (this.SectionView != null)
            {
                this.SectionView.PrintReport();
            }
        }
        /// <summary>
        /// The pick-point button starts pick-point mode.
        /// </summary>
        private void buttonPickPoint_Click(object sender, MouseEventArgs e)
        {
            PickPoint();
        }
        /// <summary>
        /// The sender must be the toggle button. Checked starts the zoom window. Unchecked closes
        /// the movement mode for the original scene, passing false.
        /// </summary>
        private void buttonZoomWindow_Click(object sender, MouseEventArgs e)
        {
            if (((Controls.BELMETOToolStripToggleButton)sender).BELMETOToggleButtonControl.Checked)
            {
                ZoomWindow();
            }
            else
            {
                CloseCurrentMovementMode(BELMETO.Models.SceneType.ORIGINAL, false);
            }                   
        }
        #endregion
    }
}
