/*
 * Drives the point cloud view's cross-section cutting, the wiring of scene events, mode switching,
 * and zone-based selection and filtering. Get3DSection queues each mouse event in sectionEvents
 * and waits for older runs on the shared section worker to be cancelled. A background job then
 * picks the cloud point under the cursor, builds section bounds and gathers points, and its
 * completion handler renders the scene and passes the result to UpdateCrossSection. The selection
 * commands keep Geometry.SelectionZones and DeselectionZones in step with the selected-data scene,
 * and AddFilter runs a GridFilter whose result marks zones as Filtered, which the section cut then
 * treats differently. Both background paths store their handlers in WorkerPool fields, subscribe
 * them just before starting and unsubscribe them on completion under the main form's close lock.
 */
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Modes;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.OctreeStructures;
using BELMETO.Models.Rendering;
using BELMETO.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PrileLin.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        #region Cross Section

        /// <summary>
        /// Starts one section computation for a mouse event so that only the newest of several
        /// quickly repeated calls survives. The list's first entry is the run in progress, so a
        /// newer call cancels the worker and pumps messages until it can go ahead. Because
        /// Application.DoEvents can re-enter this method, later calls append to the same list and
        /// drop the older ones still waiting.
        /// </summary>
        private void Get3DSection(PCScene s, MouseEventArgs e, int sectionNum)
        {
            // Every call is appended here, and entry 0 stays until its own completion handler or a
            // newer call removes it.
            sectionEvents.Add(e);
            // Loops until this event heads the queue. Example: with [A running, B waiting], a call
            // for C makes [A, B, C]. C's loop removes B at index 1, and B's loop, resuming after
            // C's call returns, finds itself gone and returns.
            while (sectionEvents.First() != e)
            {
                WorkerPool.SectionWorker.CancelAsync();

                // Once the worker has stopped and no newer event has arrived, every entry before
                // this one is discarded, including the finished run's entry, so this event is left
                // alone at the head.
                if (!WorkerPool.SectionWorker.IsBusy && sectionEvents.Last() == e)
                {
                    sectionEvents.RemoveRange(0, sectionEvents.Count - 1);
                    break;
                }
                // Lets the worker's completion handler and new mouse events run. New events may
                // re-enter this method and change the list before the checks below.
                Application.DoEvents();

                // With three or more entries and this event behind index 1, the entry at index 1
                // is an older waiting request and is dropped.
                if (sectionEvents.Count > 2 && sectionEvents.IndexOf(e) > 1)
                    sectionEvents.RemoveAt(1);

                // A newer call has removed this event, so this call gives up without starting a
                // run.
                if (!sectionEvents.Contains(e))
                    return;
            }

            if (!sectionEvents.Contains(e))
                return;

            // Named after the current octree's file. It is created here, filled by the worker and
            // read by the completion handler through the closure.
            var section = new CrossSection { Name = Path.GetFileNameWithoutExtension(CurrentOctree.FilePath), File = Path.GetFileName(CurrentOctree.FilePath) };

            // Written by the worker inside the closure; only the bearing is copied onto the
            // section.
            double bearing = 0;
            double lineDist = 0;

            if (WorkerPool.SectionWorker.IsBusy)
                WorkerPool.SectionWorker.CancelAsync();

            if (CurrentInterfaceMode?.Mode == InterfaceModes.LiveSection)
            {
                s.UnloadRenderItem(RenderItemType.TempLine);
                s.UnloadRenderItem(RenderItemType.PointIndicator);
                s.UnloadRenderItem(RenderItemType.PointIndicatorAxis);
            }

            // Runs on the worker thread and polls cancellation between the costly steps. A bare
            // return without setting args.Cancel still counts as a finished run, so the completion
            // handler renders and passes the partly built section to UpdateCrossSection.
            WorkerPool.SectionWorkerDoWork = (sender, args) =>
            {
                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }

                // Filled by the point search through ref parameters; only x, y and z are used
                // afterwards.
                double x = 0;
                double y = 0;
                double z = 0;
                byte red = 0;
                byte green = 0;
                byte blue = 0;
                ushort intensity = 0;

                #region Determine position to cut section from
                // Original scenes search the whole octree along the screen ray, while selection
                // scenes search within the filtered points and the selection and deselection
                // zones. Any other scene type, or a search that finds nothing, cancels the run.
                switch (s.Type)
                {
                    case SceneType.ORIGINAL:
                        if (!OctreeInterop.FindClosestPoint(s.GetRayFromScreenPoint(e.X, e.Y), CurrentOctree, ref x, ref y, ref z, ref red, ref green, ref blue, ref intensity, ref WorkerPool.SectionWorker, args))
                        {
                            args.Cancel = true;
                            return;
                        }
                        break;
                    case SceneType.SELECTION:
                        if (!OctreeInterop.FindClosePointFromSelection(s.GetRayFromScreenPoint(e.X, e.Y), s.FilteredPoints, Geometry.SelectionZones, Geometry.DeselectionZones, CurrentOctree, ref x, ref y, ref z, ref red, ref green, ref blue, ref intensity, ref WorkerPool.SectionWorker, args))
                        {
                            args.Cancel = true;
                            return;
                        }
                        break;
                    default:
                        args.Cancel = true;
                        return;
                }
                #endregion

                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }

                #region Get directional bearing, and distance or sweep distance from locked line
                // Live section mode cuts along the first two points of the temporary line, passed
                // in reverse order, and needs at least two of them. The other branches place a
                // section of the configured length and sweep at the picked x, y.
                if (CurrentInterfaceMode?.Mode == InterfaceModes.LiveSection)
                {
                    if (s.TempLine.Points.Count < 2)
                        return;
                    section.GenerateBoundsFromLineAndSweepDistance(s.TempLine.Points[1], s.TempLine.Points[0], ApplicationSettings.Section.SweepDistance);
                }
                else if (ApplicationSettings.Section.UsePerpendicularSection && s.TempLine.Points.Count >= 1)
                {
                    var p = s.TempLine.Points.Last();
                    // Takes the bearing from the last point of the temporary line to the picked
                    // point. The same fixed offset is subtracted here and in the camera branch
                    // before the bounds are built.
                    var b = Trig.RPC(p.X, p.Y, x, y, 1);
                    section.GenerateBoundsFromPoints(x, y, ApplicationSettings.Section.Length, ApplicationSettings.Section.SweepDistance, b - 4.71238898038469);
                }
                else
                {
                    var camPos = s.CameraPosition;
                    // Without a line to follow, the bearing runs from the camera position, offset
                    // by the model bounds centre, to the picked point.
                    var b = Trig.RPC(camPos.x + s.ModelBounds.Center.X, camPos.y + s.ModelBounds.Center.Y, x, y, 1);
                    section.GenerateBoundsFromPoints(x, y, ApplicationSettings.Section.Length, ApplicationSettings.Section.SweepDistance, b - 4.71238898038469);
                }
                // Recomputes the bearing between the section's left and right centre points, and
                // that value, not b, is stored on the section.
                Trig.RPC(section.SectionCenterLeft.X, section.SectionCenterLeft.Y, section.SectionCenterRight.X, section.SectionCenterRight.Y, ref bearing, ref lineDist);
                #endregion

                section.ClippingBox.UpdateBounds(s.ModelBounds);

                section.Bearing = bearing;

                // Check if section bounds are locked
                if (ApplicationSettings.Section.SectionLocked)
                    return;

                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }

                // Selection scenes collect points only inside zones not yet marked Filtered and
                // then add points from the filtered list. A result with no points ends the run
                // without cancelling it.
                if (s.Type == SceneType.SELECTION)
                {
                    // A false result ends the run without cancelling it, so the completion handler
                    // still shows the section.
                    if (!CurrentOctree.Root.GetSectionFromSelectionWithoutClosest(ref section, Geometry.SelectionZones.Where(a => !a.Filtered).ToList(), Geometry.DeselectionZones, ref WorkerPool.SectionWorker, args))
                        return;

                    // update cursor screen position if in drawing modes
                    if (CurrentInterfaceMode != null && (CurrentInterfaceMode.Mode == InterfaceModes.AddLine || 
                                                         CurrentInterfaceMode.Mode == InterfaceModes.AddPoint))
                        section.ClosestPoint = new CloudPoint(x, y, z);

                    if (s.FilteredPoints != null)
                        OctreeInterop.GetPointsFromFilter(s.FilteredPoints, ref section);

                    if (section.OriginalPoints.Count <= 0)
                        return;

                    // CalculationPoints takes the same OriginalPoints value, and the closest point
                    // is set whatever the interface mode.
                    section.CalculationPoints = section.OriginalPoints;
                    section.ClosestPoint = new CloudPoint(x, y, z);
                }
                else
                {
                    // Original scenes cut straight from the octree root. In this branch,
                    // InsertPointOnLine mode also records the picked point.
                    if (!CurrentOctree.Root.GetSectionWithoutClosest(ref section, ref WorkerPool.SectionWorker, args))
                        return;
                    section.CalculationPoints = section.OriginalPoints;

                    // update cursor screen position if in drawing modes
                    if (CurrentInterfaceMode != null && (CurrentInterfaceMode.Mode == InterfaceModes.AddLine || 
                                                         CurrentInterfaceMode.Mode == InterfaceModes.AddPoint ||
                                                         CurrentInterfaceMode.Mode == InterfaceModes.InsertPointOnLine))
                        section.ClosestPoint = new CloudPoint(x, y, z);
                }

                // The section's Y extent becomes the clipping box's Z range, replacing the Z
                // values that UpdateBounds set from the model bounds.
                section.ClippingBox.Bounds.Max.Z = section.SectionBounds.Max.Y;
                section.ClippingBox.Bounds.Min.Z = section.SectionBounds.Min.Y;

                // Show section cutting bounds
                if (ApplicationSettings.Section.ShowBounds)
                {
                    var camPos = s.ModelBounds.Center;
                    var quad = new float[] { };
                    var edges = new float[] { };
                    // Builds border geometry around the model bounds centre, then checks
                    // cancellation before the alignment step.
                    section.ClippingBox.SetBoundsBorders(out quad, out edges, camPos.X, camPos.Y, 0, 1.0f, 0.953f, 0.0588f);

                    if (WorkerPool.SectionWorker.CancellationPending)
                    {
                        args.Cancel = true;
                        return;
                    }
                }

                // Lock to alignment
                if (ApplicationSettings.Section.LockToAlignment || TunnelMode)
                {
                    #region Lock section to alignment
                    // Shapes are attached only in live section mode with a current alignment, at
                    // least one shape item and Program.GetTunnel() returning true. Section results
                    // are calculated only when a design shape was found.
                    if (CurrentInterfaceMode.Mode == InterfaceModes.LiveSection && 
                        Program.FileController.CurrentAlignment != null &&
                        Geometry.ShapeControl != null &&
                        Geometry.ShapeControl.ShapeItems != null &&
                        Geometry.ShapeControl.ShapeItems.Count >= 1 && 
                        Program.GetTunnel())
                    {
                        section.GetSectionShapes(Program.FileController.CurrentAlignment, 
                                                 Geometry.ShapeControl, 
                                                 ApplicationSettings.Tunnel,
                                                 ref WorkerPool.SectionWorker);

                        if (section.DesignShape != null)
                            SectionView.CalculateSectionResults(section);
                    }
                    #endregion
                }

                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }

            };

            // Runs after the worker finishes, whether or not it was cancelled. The handlers are
            // detached first so the next call's new delegates are not stacked on the shared worker
            // and run twice.
            WorkerPool.SectionWorkerCompleted = (sender, args) =>
            {
                // Remove event handler
                WorkerPool.SectionWorker.DoWork -= WorkerPool.SectionWorkerDoWork;
                WorkerPool.SectionWorker.RunWorkerCompleted -= WorkerPool.SectionWorkerCompleted;

                // The close lock and IsClosed check stop the handler from touching controls after
                // the main form has closed. In that case the event stays in sectionEvents and
                // numSections is not decremented.
                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed)
                        return;
                    // Decremented once for each run that completes while the form is open, whether
                    // cancelled or not.
                    numSections--;
                    if (args.Cancelled)
                    {
                        // A cancelled run removes its entry so a waiting call can reach the head
                        // of the queue, and leaves the displayed cross section unchanged.
                        sectionEvents.Remove(e);
                        return;
                    }

                    s.DoRender();

                    // Show section control, and update current section
                    UpdateCrossSection(section, false);

                    // In line-drawing mode the readout shows the bearing from the last line point
                    // to the picked point, in the configured format, and a 3D distance that
                    // replaces RPC's distance. Example: from (0,0,0) to (3,4,12) the distance
                    // shown is 13.
                    if (CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == InterfaceModes.AddLine)
                    {
                        if (s.TempLine != null && s.TempLine.Points.Count >= 1 && section != null && section.ClosestPoint != null)
                        {
                            var p0 = s.TempLine.Points.Last();
                            var p1 = section.ClosestPoint;
                            double a = 0, d = 0;
                            Trig.RPC(p0.X, p0.Y, p1.X, p1.Y, ref a, ref d);
                            d = Vector.Fn3DDistance(p0.X, p0.Y, p0.Z, p1.X, p1.Y, p1.Z);
                            UpdateBearingDistance(Conversions.GetBrgFromFormat(ApplicationSettings.Window.BrgFormat, a), d);
                        }
                        else UpdateBearingDistance("", 0);
                    }

                    // The entry is removed last, only after the section has been shown.
                    sectionEvents.Remove(e);
                }
            };

            // Set event handlers
            WorkerPool.SectionWorker.DoWork += WorkerPool.SectionWorkerDoWork;
            WorkerPool.SectionWorker.RunWorkerCompleted += WorkerPool.SectionWorkerCompleted;

            WorkerPool.SectionWorker.RunWorkerAsync();
        }

        #endregion

        #region Scene Data

        /// <summary>
        /// Binds the original-data control to bounds B and attaches its five mouse and resize
        /// handlers. Pair every call with SetDownOriginalDataScene, or handlers are attached twice
        /// and fire twice per event. Rendering is marshalled to the UI thread when the call comes
        /// from another thread.
        /// </summary>
        private void SetUpOriginalDataScene()
        {
            originalDataControl.InitializeBounds(B);
            originalDataControl.MouseMove += OriginalData_MouseMove;
            originalDataControl.MouseWheel += OriginalData_MouseWheel;
            originalDataControl.MouseUp += OriginalData_MouseUp;
            originalDataControl.MouseDown += OriginalData_MouseDown;
            originalDataControl.Resized += OriginalData_Resized;

            if (InvokeRequired)
                Invoke(new MethodInvoker(() => { originalDataControl.DoRender(); }));
            else
                originalDataControl.DoRender();
        }

        /// <summary>
        /// Detaches exactly the handlers that SetUpOriginalDataScene attaches.
        /// </summary>
        private void SetDownOriginalDataScene()
        {
            originalDataControl.MouseMove -= OriginalData_MouseMove;
            originalDataControl.MouseWheel -= OriginalData_MouseWheel;
            originalDataControl.MouseUp -= OriginalData_MouseUp;
            originalDataControl.MouseDown -= OriginalData_MouseDown;
            originalDataControl.Resized -= OriginalData_Resized;
        }

        /// <summary>
        /// Works like the original-data setup but for the selected-data control and bounds b, and
        /// renders directly without Invoke. SelectAll calls SetDownSelectedData first so the
        /// handlers are not doubled.
        /// </summary>
        private void SetUpSelectedData(Bounds b, bool isDeselect = false)
        {
            selectedDataControl.InitializeBounds(b);
            selectedDataControl.MouseMove += SelectedData_MouseMove;
            selectedDataControl.MouseWheel += SelectedData_MouseWheel;
            selectedDataControl.MouseUp += SelectedData_MouseUp;
            selectedDataControl.MouseDown += SelectedData_MouseDown;
            selectedDataControl.Resized += SelectedData_Resized;

            selectedDataControl.DoRender();
        }

        /// <summary>
        /// Must mirror the subscriptions in SetUpSelectedData one for one.
        /// </summary>
        private void SetDownSelectedData()
        {
            selectedDataControl.MouseMove -= SelectedData_MouseMove;
            selectedDataControl.MouseWheel -= SelectedData_MouseWheel;
            selectedDataControl.MouseUp -= SelectedData_MouseUp;
            selectedDataControl.MouseDown -= SelectedData_MouseDown;
            selectedDataControl.Resized -= SelectedData_Resized;
        }

        #endregion

        #region Interface Mode

        /// <summary>
        /// Clears the active movement and interface modes first, so a refusal leaves neither
        /// active. The warning names the control mode that blocks the change.
        /// </summary>
        private void PickPoint()
        {
            UncheckLastMovementMode(); UncheckLastInterfaceMode();
            if (CanActivateMode(InterfaceModes.PickPoint))
            {
                CheckModeButton(InterfaceModes.PickPoint, true);
                CurrentInterfaceMode = new PickPointMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language[nameof(Strings.MB_0055)], InterfaceModes.PickPoint, CurrentControlMode.Mode), Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Movement Mode

        /// <summary>
        /// Works only in 2D scenes, and in 3D its button is unchecked again. The mode is refused
        /// while any control mode is set.
        /// </summary>
        private void ZoomWindow()
        {
            if (!GetCurrentScene().Is2D)
            {
                BELMETOMessageBox.Show(Program.Language[nameof(Strings.MB_0204)], Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(MovementModes.ZoomWindow, false);
                return;
            }

            if (CurrentControlMode == null)
            {
                UncheckLastMovementMode(true);
                CheckModeButton(MovementModes.ZoomWindow, true);
                CurrentMovementMode = new ZoomWindowMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language[nameof(Strings.MB_0055)], MovementModes.ZoomWindow, CurrentControlMode.Mode), Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Follows the same control-mode rule as ZoomWindow but is also allowed in 3D scenes.
        /// </summary>
        private void ZoomRealTime()
        {
            if (CurrentControlMode == null)
            {
                UncheckLastMovementMode(true);
                CheckModeButton(MovementModes.ZoomRealTime, true);
                CurrentMovementMode = new ZoomRealTimeMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language[nameof(Strings.MB_0055)], MovementModes.ZoomRealTime, CurrentControlMode.Mode), Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Zooms into the extents or max bounds of the surface or view.
        /// </summary>
        private void ZoomExtents()
        {
            #region Zoom Extents
            GetCurrentScene().ResetZoom(true, false);
            #endregion
        }

        /// <summary>
        /// Before rotating, polygon selection, polygon deselection and point dragging are ended and
        /// the scene is redrawn. Other interface modes stay active alongside the rotation.
        /// </summary>
        private void Rotate()
        {
            if (CurrentControlMode == null)
            {
                if (CurrentInterfaceMode != null)
                {
                    if (CurrentInterfaceMode.Mode == InterfaceModes.SelectByPolygon ||
                        CurrentInterfaceMode.Mode == InterfaceModes.DeselectByPolygon ||
                        CurrentInterfaceMode.Mode == InterfaceModes.DragPoint)
                    {
                        UncheckLastInterfaceMode();
                        GetCurrentScene().DoRender();
                    }
                }

                UncheckLastMovementMode(true);
                CheckModeButton(MovementModes.Rotate, true);
                CurrentMovementMode = new RotateMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language[nameof(Strings.MB_0055)], MovementModes.Rotate, CurrentControlMode.Mode), Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Refused while any control mode is set, as with the other movement modes.
        /// </summary>
        private void Pan()
        {
            if (CurrentControlMode == null)
            {
                UncheckLastMovementMode(true);
                CheckModeButton(MovementModes.Pan, true);
                CurrentMovementMode = new PanMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language[nameof(Strings.MB_0055)], MovementModes.Pan, CurrentControlMode.Mode), Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Control Mode

        /// <summary>
        /// The previous modes are unchecked before the 2D test, so in a 3D scene the call ends with
        /// no interface or movement mode active. The scene is fetched once and reused for the new
        /// mode.
        /// </summary>
        private void SelectByPolygon()
        {
            UncheckLastMovementMode(); UncheckLastInterfaceMode();

            var scene = GetCurrentScene();

            if (!scene.Is2D)
            {
                BELMETOMessageBox.Show(Program.Language[nameof(Strings.MB_0204)], Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.SelectByPolygon, false);
                return;
            }

            if (CanActivateMode(InterfaceModes.SelectByPolygon))
            {
                CheckModeButton(InterfaceModes.SelectByPolygon, true);
                CurrentInterfaceMode = new SelectPolygonMode(scene);
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language[nameof(Strings.MB_0055)], InterfaceModes.SelectByPolygon, CurrentControlMode.Mode), Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.SelectByPolygon, false);
            }
        }

        /// <summary>
        /// Mirrors SelectByPolygon for deselection, and unchecks its button on either kind of
        /// refusal.
        /// </summary>
        private void DeselectByPolygon()
        {
            UncheckLastMovementMode(); UncheckLastInterfaceMode();

            if (!GetCurrentScene().Is2D)
            {
                BELMETOMessageBox.Show(Program.Language[nameof(Strings.MB_0204)], Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.DeselectByPolygon, false);
                return;
            }

            if (CanActivateMode(InterfaceModes.DeselectByPolygon))
            {
                CheckModeButton(InterfaceModes.DeselectByPolygon, true);
                CurrentInterfaceMode = new DeselectPolygonMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language[nameof(Strings.MB_0055)], InterfaceModes.DeselectByPolygon, CurrentControlMode.Mode), Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.DeselectByPolygon, false);
            }
        }

        /// <summary>
        /// Unlike the polygon modes, this has no 2D requirement and leaves its button as it is when
        /// refused.
        /// </summary>
        private void SelectWithinClosedLine()
        {
            UncheckLastMovementMode(); UncheckLastInterfaceMode();
            if (CanActivateMode(InterfaceModes.SelectWithinClosedLine))
            {
                CheckModeButton(InterfaceModes.SelectWithinClosedLine, true);
                CurrentInterfaceMode = new SelectWithinClosedLineMode(GetCurrentScene());
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language[nameof(Strings.MB_0055)], InterfaceModes.SelectWithinClosedLine, CurrentControlMode.Mode), Program.Language[nameof(Strings.MB_0056)], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Adds a rectangle covering the full model bounds B as a new selection zone, keeps the
        /// existing zones, then rebuilds the selected-data scene from it. Confirmation is asked
        /// only when deselection zones exist, and any answer but Yes changes nothing. Any exception
        /// ends the method silently and keeps the steps already done.
        /// </summary>
        private void SelectAll()
        {
            if (CurrentOctree == null)
                return;

            try
            {
                if (Geometry.DeselectionZones != null && Geometry.DeselectionZones.Count > 0)
                {
                    if (BELMETOMessageBox.Show(Program.Language[nameof(Strings.MB_0209)], Program.Language[nameof(Strings.TT_0017)], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        return;
                }

                // The corners run (minX,minY), (minX,maxY), (maxX,maxY), (maxX,minY) at zero
                // elevation. For B from (0,0) to (10,5) that gives (0,0), (0,5), (10,5), (10,0).
                ZonePolygon zp = new ZonePolygon();
                zp.Points.Add(new Point3D(B.Min.X, B.Min.Y, 0));
                zp.Points.Add(new Point3D(B.Min.X, B.Max.Y, 0));
                zp.Points.Add(new Point3D(B.Max.X, B.Max.Y, 0));
                zp.Points.Add(new Point3D(B.Max.X, B.Min.Y, 0));
                zp.CalculateBounds(B);
                zp.SetID(0);

                Geometry.SelectionZones.Add(zp);
                SavedUserData = false;

                // Both lists stay null until a point is picked or a filter has run.
                selectedDataControl.UnloadRenderItem(RenderItemType.SelectedPoints);
                selectedDataControl.SelectedPoints?.Clear();
                selectedDataControl.UnloadRenderItem(RenderItemType.FilteredPoints);
                selectedDataControl.FilteredPoints?.Clear();

                // The scene is torn down before being set up with the zone's bounds, so its
                // handlers stay attached only once.
                SetDownSelectedData();
                SetUpSelectedData(zp.Bounds);

                // The count is the octree's NumAccepted, not a count of the points inside the new
                // zone. It is copied into the settings, and the property grid is refreshed to show
                // it.
                selectedDataControl.PointsCount = CurrentOctree.NumAccepted;
                settings.selectedPoints = selectedDataControl.PointsCount;
                propertyMainScene.Refresh();
                GetCurrentScene().DoRender();
                selectedDataControl.DoRender();
            }
            catch { }
        }

        /// <summary>
        /// Clears the selection completely: render items, point lists, the model in the
        /// selected-data scene, counts, both zone lists and the selection polygon. It asks first
        /// when any zone exists.
        /// </summary>
        private void DeselectAll()
        {
            if (CurrentOctree == null)
                return;

            try
            {
                if (Geometry.SelectionZones != null && Geometry.SelectionZones.Count > 0 || Geometry.DeselectionZones != null && Geometry.DeselectionZones.Count > 0)
                {
                    if (BELMETOMessageBox.Show(Program.Language[nameof(Strings.MB_0209)], Program.Language[nameof(Strings.TT_0018)], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        return;
                }

                selectedDataControl.UnloadRenderItem(RenderItemType.SelectedPoints);
                selectedDataControl.SelectedPoints?.Clear();
                selectedDataControl.UnloadRenderItem(RenderItemType.FilteredPoints);
                selectedDataControl.FilteredPoints?.Clear();
                selectedDataControl.UnloadModelFromScene(CurrentOctree);

                selectedDataControl.PointsCount = 0;
                settings.selectedPoints = 0;
                propertyMainScene.Refresh();

                // The zones go too, or the next redraw and the export would select their points
                // again.
                Geometry.SelectionZones.Clear();
                Geometry.DeselectionZones.Clear();
                selectedDataControl.SelectionPolygon = new ZonePolygon();

                // Called after the zones and polygon are reset, so it works from the emptied
                // state.
                selectedDataControl.UpdatePointClouds();

                SavedUserData = false;
                GetCurrentScene().DoRender();
            }
            catch { }
        }

        /// <summary>
        /// Needs at least one selection zone. After the coordinate filter dialog returns OK, a
        /// GridFilter runs on the filter worker, built from the filter type and arguments in
        /// ApplicationSettings.PointCloud and from both zone lists. Its result replaces the
        /// selected-data control's filtered points.
        /// </summary>
        private void AddFilter()
        {
            if (Geometry.SelectionZones.Count <= 0)
            {
                BELMETOMessageBox.Show(Program.Language[nameof(Strings.MB_0057)], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            using (FilterByCoordinate p = new FilterByCoordinate())
            {
                if (p.ShowDialog() != DialogResult.OK)
                    return;
            }

            GridFilter gridFilter = new GridFilter(ApplicationSettings.PointCloud.FilterType, CurrentOctree, ApplicationSettings.PointCloud.FilterArguments.ToArray(), Geometry.SelectionZones, Geometry.DeselectionZones);
            // Filled by DoFilter through ref and handed to the control by the completion handler.
            List<CloudPoint> pointsList = new List<CloudPoint>();

            // Any earlier filter run is cancelled and waited out by pumping messages, because a
            // busy BackgroundWorker cannot be started again and its handlers are about to be
            // replaced.
            if (WorkerPool.FilterWorker.IsBusy)
                WorkerPool.FilterWorker.CancelAsync();
            while (WorkerPool.FilterWorker.IsBusy)
                Application.DoEvents();

            WorkerPool.FilterWorkerDoWork = (s, args) =>
            {
                Program.MainForm.StartProgressBar(Program.Language[nameof(Strings.MB_0151)], true);

                gridFilter.DoFilter(ref pointsList, ref WorkerPool.FilterWorker, ref args);
            };

            // Detaches its handlers first. Unless the form has closed, it then ends the progress
            // bar and restores the cursor, whichever way the run ended.
            WorkerPool.FilterWorkerCompleted = (s, args) =>
            {
                // Remove event handler
                WorkerPool.FilterWorker.DoWork -= WorkerPool.FilterWorkerDoWork;
                WorkerPool.FilterWorker.RunWorkerCompleted -= WorkerPool.FilterWorkerCompleted;

                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed)
                        return;
                    Program.MainForm.EndProgressBar();
                    Cursor = Cursors.Default;

                    // Check if task was cancelled
                    if (args.Cancelled)
                    {
                        // A cancelled run marks every zone unfiltered, so section cuts keep
                        // collecting points inside them directly.
                        foreach (ZonePolygon p in Geometry.SelectionZones)
                            p.Filtered = false;

                        return;
                    }

                    // Zones marked here are skipped by the selection cut in Get3DSection, which
                    // takes their points from FilteredPoints instead.
                    foreach (ZonePolygon p in Geometry.SelectionZones)
                        p.Filtered = true;

                    selectedDataControl.FilteredPoints = pointsList;
                    // Zeroed before the redraw and read back after it, so settings.selectedPoints
                    // gets whatever count the redraw leaves.
                    selectedDataControl.PointsCount = 0;

                    BELMETOMessageBox.Show(Program.Language[nameof(Strings.MB_0058)], Program.Language[nameof(Strings.MB_0053)]);
                    selectedDataControl.RedrawFilteredPoints(true);

                    settings.selectedPoints = selectedDataControl.PointsCount;

                    SavedUserData = false;
                    propertyMainScene.Refresh();
                    selectedDataControl.DoRender();
                }
            };

            // Set event handlers
            Cursor = Cursors.WaitCursor;
            // The wait cursor set just above stays until the completion handler restores it.
            WorkerPool.FilterWorker.DoWork += WorkerPool.FilterWorkerDoWork;
            WorkerPool.FilterWorker.RunWorkerCompleted += WorkerPool.FilterWorkerCompleted;

            WorkerPool.FilterWorker.RunWorkerAsync();
        }

        #endregion
    }
}
