/*
 * Handles shape bookkeeping, cross-section extraction, workspace entry points and point picking
 * for the point cloud view. Shape updates keep Geometry.ShapeControl's Shapes dictionary, which is
 * keyed by bare file name, in step with the shape items and segments that refer to those names,
 * and raise UpdateShape when a referenced shape changes. Cross sections are cut from CurrentOctree
 * on the single shared WorkerPool.SectionWorker. Each request assigns SectionWorkerDoWork and
 * SectionWorkerCompleted, subscribes both and starts the worker, and the completion handler
 * unsubscribes them before passing the result on under MainForm.CloseLock. The mouse-driven
 * requests share the sectionEvents list, so a newer mouse event supersedes older ones still
 * waiting.
 */
using System;
using System.Windows.Forms;
using PrileLin.Forms;
using PrileLin.Controls;
using PrileLin.Modes;
using System.IO;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Maths;
using BELMETO.Services;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;
using System.Security.Principal;
using System.IO.MemoryMappedFiles;
using System.Drawing;

namespace PrileLin.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        #region Shape

        /// <summary>
        /// Stores newShape under its file name without the directory, so files with the same name
        /// in different folders share one entry. An existing entry is replaced and may raise
        /// UpdateShape. A name not yet present is added and leaves UpdateShape unchanged.
        /// </summary>
        public void UpdateShapeFile(Shape newShape)
        {
            var filename = Path.GetFileName(newShape.FileName);

            if (Geometry.ShapeControl.Shapes.ContainsKey(filename))
            {
                Geometry.ShapeControl.Shapes[filename] = newShape;

                // Once UpdateShape is set, the item scan is skipped. This method only ever sets
                // the flag to true and never clears it.
                if (UpdateShape)
                    return;

                // The flag is raised only when some shape item uses the replaced file as its
                // design or its dynamic profile. The first match is enough, so the loop breaks
                // there.
                foreach (var item in Geometry.ShapeControl.ShapeItems)
                {
                    //If design or dynamic is the same as the value has no significance to the usefulness of the shape control as it simply contains info about the shape
                    if (item.Design == filename || item.DynamicProfile == filename)
                    {
                        UpdateShape = true;
                        break;
                    }
                }
            }
            else
            {
                // A new name is only added, with no scan of the items.
                Geometry.ShapeControl.Shapes.Add(filename, newShape);
            }
        }

        /// <summary>
        /// Renames a shape reference in four steps. The new shape is stored under its bare file
        /// name, every shape item and segment that names the old file is pointed at the new one,
        /// and the old key is removed last. For example, replacing "A" with "B" changes an item
        /// whose Design is "A" to "B" and raises UpdateShape.
        /// </summary>
        public void UpdateShapeReference(string oldShapeFile, Shape newShape)
        {
            // Both names have their directories stripped so that they match the keys used in
            // Shapes and the strings held by items and segments.
            var oldFileName = Path.GetFileName(oldShapeFile);
            var newFileName = Path.GetFileName(newShape.FileName);

            // When the new name is already a key, UpdateShapeFile replaces that entry and may
            // raise UpdateShape on its own.
            if (Geometry.ShapeControl.Shapes.ContainsKey(newFileName))
            {
                UpdateShapeFile(newShape);
            }
            else
                Geometry.ShapeControl.Shapes.Add(newFileName, newShape);

            // Design and DynamicProfile are checked separately, so a single item can have both
            // fields rewritten and the flag is raised for each one.
            foreach (var item in Geometry.ShapeControl.ShapeItems)
            {
                if (item.Design == oldFileName)
                {
                    item.Design = newFileName;
                    UpdateShape = true;
                }
                if (item.DynamicProfile == oldFileName)
                {
                    item.DynamicProfile = newFileName;
                    UpdateShape = true;
                }
            }

            // Each segment list is walked only when it is non-null. Start and end shapes are
            // renamed independently, in the same way as the items above.
            if (Geometry.ShapeControl.DesignShapeSegments != null)
            {
                foreach (var item in Geometry.ShapeControl.DesignShapeSegments)
                {
                    if (item.StartShape == oldFileName)
                    {
                        item.StartShape = newFileName;
                        UpdateShape = true;
                    }
                    if (item.EndShape == oldFileName)
                    {
                        item.EndShape = newFileName;
                        UpdateShape = true;
                    }
                }
            }
            if (Geometry.ShapeControl.DynamicShapeSegments != null)
            {
                foreach (var item in Geometry.ShapeControl.DynamicShapeSegments)
                {
                    if (item.StartShape == oldFileName)
                    {
                        item.StartShape = newFileName;
                        UpdateShape = true;
                    }
                    if (item.EndShape == oldFileName)
                    {
                        item.EndShape = newFileName;
                        UpdateShape = true;
                    }
                }
            }

            // The old key is removed only after every reference has been moved to the new name.
            if (Geometry.ShapeControl.Shapes.ContainsKey(oldFileName))
                Geometry.ShapeControl.Shapes.Remove(oldFileName);

        }


        #endregion

        #region Cross Section

        /// <summary>
        /// Cuts a cross section at the mouse position. A 3D scene is handed to Get3DSection. A 2D
        /// scene first waits until this mouse event is the oldest one queued. It then builds the
        /// section bounds on the UI thread, queries the octree on SectionWorker, and passes the
        /// result to UpdateCrossSection when the worker finishes without cancellation.
        /// </summary>
        public void GetCrossSection(BELMETOScene s, MouseEventArgs e)
        {
            try
            {

                // Nothing is cut when there is no interface mode or when sections are locked in
                // the settings.
                if (CurrentInterfaceMode == null || ApplicationSettings.Section.SectionLocked)
                    return;

                // Only a PCScene provides the Is2D flag and the FilteredPoints used below. Any
                // other scene is ignored.
                if (!(s is PCScene scene))
                    return;

                if (!scene.Is2D)
                {
                    // numSections is counted on both paths before any work starts.
                    numSections++;
                    Get3DSection(scene, e, numSections);
                    return;

                }

                numSections++;

                // Debounces rapid mouse events. The call appends its event, then loops while its
                // event is not first in the list. In each pass it cancels the worker and pumps
                // messages. If the worker is idle and its event is the newest, everything older is
                // dropped and the call proceeds.
                if (CurrentInterfaceMode != null)
                {
                    sectionEvents.Add(e);
                    // Example for a call holding e3 in [e1, e2, e3]. If the worker is already
                    // idle, RemoveRange leaves [e3]. Otherwise e2 is removed while waiting, giving
                    // [e1, e3], and [e3] remains once the worker stops.
                    while (sectionEvents.First() != e)
                    {
                        WorkerPool.SectionWorker.CancelAsync();
                        if (!WorkerPool.SectionWorker.IsBusy && sectionEvents.Last() == e)
                        {
                            sectionEvents.RemoveRange(0, sectionEvents.Count - 1);
                            break;
                        }
                        // DoEvents lets the worker's completion handler and newer mouse events run
                        // during the wait. Those nested calls can change sectionEvents underneath
                        // this loop.
                        Application.DoEvents();
                        if (sectionEvents.Count > 2 && sectionEvents.IndexOf(e) > 1)
                            sectionEvents.RemoveAt(1);
                        // A newer call's RemoveRange or RemoveAt can drop this event. In that case
                        // this request is abandoned.
                        if (!sectionEvents.Contains(e))
                            return;
                    }
                }

                // The loop body does not run when the event is already first, so presence is
                // checked once more here.
                if (!sectionEvents.Contains(e))
                    return;

                // The section is named after the loaded octree file: Name without the extension,
                // File with it.
                CrossSection section = new CrossSection
                {
                    Name = Path.GetFileNameWithoutExtension(CurrentOctree.FilePath),
                    File = Path.GetFileName(CurrentOctree.FilePath)
                };

                // distance is passed by ref to the closest-point queries in the worker, starting
                // from double.MaxValue.
                var distance = double.MaxValue;

                // The cursor position is mapped into model coordinates. It serves as the section
                // centre in the default case.
                Point3D centerScreen = s.GetPointFromScreenPoint(e.X, e.Y);
                section.SectionBounds = new Bounds();
                switch (CurrentInterfaceMode?.Mode)
                {
                    case InterfaceModes.LiveSection:


                        // The wait cursor is set back to Default in the completion handler.
                        this.Cursor = Cursors.WaitCursor;
                        // A live section is built from the scene's temporary line, from its second
                        // point to its first, and widened by the sweep distance. The line must
                        // have at least two points here.
                        section.GenerateBoundsFromLineAndSweepDistance(s.TempLine.Points[1], s.TempLine.Points[0], ApplicationSettings.Section.SweepDistance);
                        // When locked to the alignment or in tunnel mode, the section centre is
                        // projected onto the current alignment. Alignment and Chainage are
                        // recorded only if that projection succeeds.
                        if (ApplicationSettings.Section.LockToAlignment || TunnelMode)
                        {

                            if (Program.FileController.CurrentAlignment != null)
                            {
                                AlignmentVector5 v5 = new AlignmentVector5(); //Dummy Point to give chainage

                                if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(section.SectionCenter, ref v5))
                                {
                                    section.Alignment = Program.FileController.CurrentAlignment.StringName;
                                    section.Chainage = v5.chainage;
                                }
                            }
                        }
                        break;

                    default:
                        // With perpendicular sections enabled and at least one point in the
                        // temporary line, the angle from Trig.RPC, taken from the line's last
                        // point to the cursor, is turned by π/2. The section therefore lies across
                        // the direction drawn.
                        if (ApplicationSettings.Section.UsePerpendicularSection && s.TempLine.Points.Count >= 1)
                        {
                            var lastPoint = s.TempLine.Points.Last();
                            centerScreen = s.GetPointFromScreenPoint(e.X, e.Y);
                            var bearing = Trig.RPC(lastPoint.X, lastPoint.Y, centerScreen.X, centerScreen.Y) + (Math.PI / 2);
                            section.GenerateBoundsFromPoints(centerScreen.X, centerScreen.Y, ApplicationSettings.Section.Length, ApplicationSettings.Section.SweepDistance, bearing);
                        }
                        else
                        {
                            // Otherwise the fixed bearing from the settings is converted with
                            // DegToRad and used for every section.
                            section.GenerateBoundsFromPoints(centerScreen.X, centerScreen.Y, ApplicationSettings.Section.Length, ApplicationSettings.Section.SweepDistance, Trig.DegToRad(ApplicationSettings.Section.Bearing));
                        }
                        break;
                }

                // The clipping box is limited to the scene's model bounds.
                section.ClippingBox.UpdateBounds(s.ModelBounds);
                double B = 0;
                double L = 0;
                // The section bearing is recomputed from the left and right centre points, however
                // the bounds were built. B receives the value stored in Bearing.
                Trig.RPC(section.SectionCenterLeft.X, section.SectionCenterLeft.Y, section.SectionCenterRight.X, section.SectionCenterRight.Y, ref B, ref L);
                section.Bearing = B;

                var m = s.ModelBounds.Center;
                double h = m.X;
                double k = m.Y;

                // When bounds display is on, the clipping box border geometry is generated offset
                // by the model centre, with a fixed colour.
                if (ApplicationSettings.Section.ShowBounds)
                {
                    float[] vertices = new float[] { };
	                float[] colours = new float[] { };

                    section.ClippingBox.SetBoundsBorders(out vertices, out colours, m.X, m.Y, 0, 1F, 0.953F, 0.0588F);
                }

                // A render is requested only while the render worker is idle.
                if (!WorkerPool.RenderWorker.IsBusy)
                    s.DoRender();

                List<List<Point3D>> pointsOfIntersection = new List<List<Point3D>>();
                List<ClearancePolygon> intersectionPolygons = new List<ClearancePolygon>();

                // The shared SectionWorker must be idle before its handlers are replaced, because
                // BackgroundWorker.RunWorkerAsync throws on a busy worker. Cancellation is
                // requested repeatedly while DoEvents lets its completion handler run.
                if (WorkerPool.SectionWorker.IsBusy)
                    WorkerPool.SectionWorker.CancelAsync();

                while (WorkerPool.SectionWorker.IsBusy)
                {
                    Application.DoEvents();
                    WorkerPool.SectionWorker.CancelAsync();
                }


                // Runs on the worker thread and captures section and distance. Reassigning section
                // here, for example to an empty CrossSection, changes what the completion handler
                // passes on.
                WorkerPool.SectionWorkerDoWork = (object sender, DoWorkEventArgs args) =>
                {
                    try
                    {
                        // A cancel requested before the first query ends the run at once.
                        if (WorkerPool.SectionWorker.CancellationPending)
                        {
                            args.Cancel = true;
                            return;
                        }

                        // In the selection scene, only selection zones that are not filtered are
                        // used, together with the deselection zones, to limit the points.
                        if (s.Type == SceneType.SELECTION)
                        {
                            var selectionPolygons = Geometry.SelectionZones.Where(p => !p.Filtered).ToList();
                            // Live sections take every point within the bounds. Otherwise the
                            // query uses the pick ray and the running distance.
                            if (CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == InterfaceModes.LiveSection)
                            {
                                if (!CurrentOctree.Root.GetSectionFromSelectionWithoutClosest(ref section, selectionPolygons, Geometry.DeselectionZones, ref WorkerPool.SectionWorker, args))
                                    return;
                            }
                            else
                            {
                                if (!CurrentOctree.Root.GetSectionFromSelectionWithClosest(s.GetRayFromScreenPoint(e.X, e.Y), ref section, selectionPolygons, Geometry.DeselectionZones, ref distance, ref WorkerPool.SectionWorker, args))
                                    return;
                            }

                            // Points held in the scene's filter are added to the section when a
                            // filter exists.
                            if (scene.FilteredPoints != null)
                            {
                                OctreeInterop.GetPointsFromFilter(scene.FilteredPoints, ref section);
                            }

                            // Without any points the section becomes a fresh CrossSection,
                            // dropping the bounds and name set above.
                            if (section.OriginalPoints.Count > 0)
                            {
                                section.CalculationPoints = section.OriginalPoints;
                            }
                            else
                            {
                                section = new CrossSection();
                            }
                        }
                        else if (CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == InterfaceModes.LiveSection)
                        {
                            // In live mode the current alignment is passed only when the section
                            // is locked to the alignment and Chainage differs from 1e20. Otherwise
                            // null is passed.
                            if (!CurrentOctree.Root.GetSectionWithoutClosest(ref section, ref WorkerPool.SectionWorker, args, (ApplicationSettings.Section.LockToAlignment && section.Chainage != 1e20) ? Program.FileController.CurrentAlignment : null))
                                return;
                        }
                        else
                        {
                            // When a query returns false, DoWork returns without setting Cancel.
                            // The completion handler then still passes section on.
                            if (!CurrentOctree.Root.GetSectionWithClosest(s.GetRayFromScreenPoint(e.X, e.Y), ref section, ref distance, ref WorkerPool.SectionWorker, args))
                                return;
                        }

                        // Design shapes are matched only for live sections with alignment lock or
                        // tunnel mode, a current alignment, at least one shape item and
                        // Program.GetTunnel() returning true. Results are calculated only when a
                        // design shape was found. Every other branch copies OriginalPoints into
                        // CalculationPoints.
                        if (ApplicationSettings.Section.LockToAlignment || TunnelMode)
                        {
                            if (CurrentInterfaceMode.Mode == InterfaceModes.LiveSection)
                            {
                                if (Program.FileController.CurrentAlignment != null && Geometry.ShapeControl != null && Geometry.ShapeControl.ShapeItems != null && Geometry.ShapeControl.ShapeItems.Count >= 1 && Program.GetTunnel())
                                {
                                    section.GetSectionShapes(Program.FileController.CurrentAlignment, Geometry.ShapeControl, ApplicationSettings.Tunnel, ref WorkerPool.SectionWorker);
                                    if (section.DesignShape != null)
                                        SectionView.CalculateSectionResults(section);
                                }
                                else
                                    section.CalculationPoints = section.OriginalPoints;
                            }
                            else
                                section.CalculationPoints = section.OriginalPoints;
                        }
                        else
                            section.CalculationPoints = section.OriginalPoints;

                        // A section with no calculation points is replaced by an empty
                        // CrossSection.
                        if (section.CalculationPoints.Count <= 0)
                        {
                            section = new CrossSection();
                        }

                        // Colour type and the source Z range come from the scene, so they are
                        // stored on whichever section object is current at this point.
                        section.SectionColor = ApplicationSettings.PointCloud.GetColorType(s.Type);

                        section.SourceMinZ = s.ModelBounds.Min.Z;
                        section.SourceMaxZ = s.ModelBounds.Max.Z;

                        // The clipping box is narrowed to the Y range of the section bounds.
                        section.ClippingBox.UpdateBounds(section.SectionBounds.Min.Y, section.SectionBounds.Max.Y);

                        // Cancellation is checked again after the long queries, so a newer request
                        // can stop this one before it completes.
                        if (WorkerPool.SectionWorker.CancellationPending)
                        {
                            args.Cancel = true;
                            return;
                        }

                        var scalex = new float[] { };
                        var scaley = new float[] { };

                        if (WorkerPool.SectionWorker.CancellationPending)
                        {
                            args.Cancel = true;
                            return;
                        }
                    }
                    catch {
                        // Any exception during the queries is reported as a cancellation, so the
                        // completion handler shows nothing.
                        args.Cancel = true;
                    }
                };

                // Runs on the thread that started the worker. Both handlers are unsubscribed
                // first, so the next request can attach its own without this pair running again.
                WorkerPool.SectionWorkerCompleted = (object sender, RunWorkerCompletedEventArgs args) =>
                {
                    WorkerPool.SectionWorker.DoWork -= WorkerPool.SectionWorkerDoWork;
                    WorkerPool.SectionWorker.RunWorkerCompleted -= WorkerPool.SectionWorkerCompleted;

                    // CloseLock and IsClosed stop UI updates once the main form has closed. If the
                    // worker has been restarted in the meantime, this result is dropped.
                    lock (Program.MainForm.CloseLock)
                    {
                        // The cursor is reset before the early returns, so it never stays on the
                        // wait cursor.
                        Cursor = Cursors.Default;

                        if (Program.MainForm.IsClosed || (WorkerPool.SectionWorker.IsBusy))
                            return;

                        if (args.Cancelled )
                            return;

                        if (!WorkerPool.RenderWorker.IsBusy)
                            s.DoRender();

                        // The finished section, possibly an empty one, is handed to
                        // UpdateCrossSection with false.
                        UpdateCrossSection(section, false);
                    }
                };

                WorkerPool.SectionWorker.DoWork += WorkerPool.SectionWorkerDoWork;
                WorkerPool.SectionWorker.RunWorkerCompleted += WorkerPool.SectionWorkerCompleted;

                WorkerPool.SectionWorker.RunWorkerAsync();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Docks the section control and its menu strip back into splitContainer1's second panel.
        /// It reattaches the click handlers, collapses splitContainer3's second panel and shows
        /// splitContainer1's.
        /// </summary>
        public void ReturnCrossSection()
        {
            crossSectionDataControl.Visible = true;
            crossSectionDataControl.Enabled = true;
            crossSectionDataControl.MouseClick += SectionClick;
            crossSectionDataControl.MouseDoubleClick += crossSectionDataControl_MouseDoubleClick;
            splitContainer1.Panel2.Controls.Add(crossSectionDataControl);
            splitContainer1.Panel2.Controls.Add(sectionMenuStrip);
            sectionMenuStrip.Dock = DockStyle.Top;
            crossSectionDataControl.Dock = DockStyle.Fill;
            splitContainer3.Panel2Collapsed = true;
            splitContainer1.Panel2Collapsed = false;

            //Clean up one time data
            Program.MainForm.UnloadBufferFromDictionary(crossSectionDataControl, crossSectionDataControl.OneTimeBuffers, "selPoint");
            // The "selPoint" one-time buffer is unloaded before Reset. Then the section, original
            // and selected views are all re-rendered.
            crossSectionDataControl.Reset();
            crossSectionDataControl.DoRender();
            originalDataControl.DoRender();
            selectedDataControl.DoRender();
        }

        public void ResetCrossSection()
        {
            // Without a section view there is nothing to clear.
            if (SectionView == null)
                return;
            SectionView.RemoveAllSections();
        }

        /// <summary>
        /// Blocks the UI thread until SectionWorker stops, pumping messages so its completion
        /// handler can run. It returns at once when the worker is idle.
        /// </summary>
        public void CancelSection()
        {
            while (WorkerPool.SectionWorker.IsBusy)
            {
                WorkerPool.SectionWorker.CancelAsync();
                Application.DoEvents();
            }
        }

        public void UpdateSection()
        {
            // Re-renders the section control only. The section data itself is not recomputed.
            crossSectionDataControl.DoRender();
        }

        public void DrawSectionScale()
        {
            // Only the scale is redrawn, and only when a section view exists.
            if (SectionView != null)
            {
                SectionView.RedrawScale();
            }
        }

        public void RedrawSection()
        {
            // Redraws the current section when both the view and a current section exist.
            if (SectionView != null && SectionView.SectionScene.CurrentSection != null)
            {
                SectionView.DrawSection(SectionView.SectionScene.CurrentSection);
            }
        }

        /// <summary>
        /// Takes sections at chainages chosen in the TakeSections dialog. After the licence,
        /// alignment and octree checks, the existing chainages are offered in the dialog. On OK
        /// with a changed alignment or chainage set, all sections are removed and the worker cuts
        /// one section per chainage, reporting progress. The completion handler then shows the
        /// first section.
        /// </summary>
        public void ManageSectionChainages ()
        {

            // Program.GetCrossection() returning false shows the sections licence message and
            // stops.
            if (Program.GetCrossection() == false)
            {
                BELMETOMessageBox.Show(Program.Language.SectionsLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (Program.FileController.CurrentAlignment == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0063"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (CurrentOctree == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0037"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            List<double> chainages = new List<double>();
            // The list holds the alignment names only, every one offered in the dialog.
            List<string> alignmentList = Helpers.GetAlignmentList(ApplicationSettings.Window.ProjectPath + "/Alignment Strings/");

            // Existing sections whose Chainage differs from 1e20 supply the chainages shown in the
            // dialog.
            if (SectionView != null && SectionView.CrossSectionList != null  && SectionView.CrossSectionList.Count >= 1)
                foreach (CrossSection section in SectionView.CrossSectionList)
                    if (section.Chainage != 1e20 )
                        chainages.Add(section.Chainage);

            // The dialog is disposed when the using block ends. Its Chainages list is read from
            // the worker thread before that happens only because the block waits on ShowDialog and
            // the later code.
            using (TakeSections takeSectionsDialog = new TakeSections(this, alignmentList, Program.FileController.CurrentAlignment, chainages, CurrentOctree.NumAccepted))
            {
                if (takeSectionsDialog.ShowDialog() == DialogResult.OK)
                {

                    // The alignment is updated before any section is cut, so the worker uses the
                    // new alignment.
                    if (takeSectionsDialog.UpdateAlignment)
                    {
                        Program.FileController.UpdateAlignment(takeSectionsDialog.Alignment);
                    }

                    if (takeSectionsDialog.UpdateAlignment || takeSectionsDialog.UpdateChainages)
                    {
                        SectionView.RemoveAllSections();

                        // With no chainages, the old sections stay removed and no worker is
                        // started.
                        if (takeSectionsDialog.Chainages.Count <= 0)
                            return;

                        // The worker must be idle before its handlers are replaced and it is
                        // restarted.
                        CancelSection();

                        BELMETOProgressBar progressDialog = new BELMETOProgressBar(Program.Language["MB_0203"], WorkerPool.SectionWorker);
                        progressDialog.EnableSecondaryProgress(false);

                        PCScene scene = GetCurrentScene();
                        //Cache scene properties, we don't want to use the scene on another thread
                        ColorType tempType = ApplicationSettings.PointCloud.GetColorType(scene.Type);
                        // The scene's Z range is captured here and written to every section the
                        // worker produces.
                        var minZ = scene.ModelBounds.Min.Z;
                        var maxZ = scene.ModelBounds.Max.Z;

                        WorkerPool.SectionWorkerDoWork = (object s, DoWorkEventArgs args) =>
                        {
                            // The list is cleared again on the worker thread before sections are
                            // added to it.
                            SectionView.CrossSectionList.Clear();

                            int count = 0;
                            foreach (double ch in takeSectionsDialog.Chainages)
                            {
                                if (WorkerPool.SectionWorker.CancellationPending)
                                {
                                    args.Cancel = true;
                                    return;
                                }

                                // Progress is reported before count is increased. With four
                                // chainages the percentages are 0, 25, 50 and 75.
                                progressDialog.UpdatePrimaryProgress(string.Format(Program.Language["MB_0202"], count, takeSectionsDialog.Chainages.Count), (int)(100.0 * ((double)count / (double)takeSectionsDialog.Chainages.Count)));
                                count++;

                                // The section line runs across the alignment at chainage ch, from
                                // the point at MaxOffset to the point at MinOffset.
                                Point2D startPoint = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(ch, ApplicationSettings.Report.MaxOffset);
                                Point2D endPoint = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(ch, ApplicationSettings.Report.MinOffset);

                                CrossSection section = new CrossSection
                                {
                                    Name = System.IO.Path.GetFileNameWithoutExtension(CurrentOctree.FilePath),
                                    File = System.IO.Path.GetFileName(CurrentOctree.FilePath)
                                };

                                // Sections taken here use twice the sweep distance set in the
                                // settings.
                                section.GenerateBoundsFromLineAndSweepDistance(startPoint, endPoint, ApplicationSettings.Section.SweepDistance * 2);
                                section.Chainage = ch;

                                section.Bearing = Trig.RPC(section.SectionCenterLeft.X, section.SectionCenterLeft.Y, section.SectionCenterRight.X, section.SectionCenterRight.Y);

                                // A chainage whose query fails is skipped without cancelling the
                                // rest of the run.
                                if (CurrentOctree.Root.GetSectionWithoutClosest(ref section, ref WorkerPool.SectionWorker, args, Program.FileController.CurrentAlignment))
                                {
                                    section.ClippingBox.UpdateBounds(section.SectionBounds.Min.Y, section.SectionBounds.Max.Y);

                                    if (WorkerPool.SectionWorker.CancellationPending)
                                    {
                                        args.Cancel = true;
                                        return;
                                    }


                                    section.CalculationPoints = section.OriginalPoints;


                                    double scaleX = 0;
                                    double scaleY = 0;
                                    // The scale is first computed per section from its own bounds.
                                    ApplicationSettings.Report.GetScaleForSection(section.SectionBounds, ref scaleX, ref scaleY);

                                    // When Program.GetTunnel() returns true, design shapes are
                                    // matched along the alignment. Results are calculated only if
                                    // a design shape was found.
                                    if (Program.GetTunnel())
                                    {
                                        section.GetSectionShapes(Program.FileController.CurrentAlignment, Geometry.ShapeControl, ApplicationSettings.Tunnel, ref WorkerPool.SectionWorker);
                                        if (section.DesignShape != null)
                                            SectionView.CalculateSectionResults(section);
                                    }


                                    section.ScaleX = scaleX;
                                    section.ScaleY = scaleY;
                                    section.Alignment = takeSectionsDialog.String;
                                    section.SectionColor = tempType;
                                    section.SourceMinZ = minZ;
                                    section.SourceMaxZ = maxZ;

                                    // Only sections with at least one calculation point are listed
                                    // and get their bounds built by AddSectionBounds.
                                    if (section.CalculationPoints.Count >= 1)
                                    {
                                        SectionView.CrossSectionList.Add(section);

                                        AddSectionBounds(section);
                                    }
                                }
                            }

                            // In scale mode 1, every section gets the largest ScaleX and the
                            // largest ScaleY found. For example, (100, 50) and (200, 20) both
                            // become (200, 50). With no sections kept, both loops do nothing.
                            if (ApplicationSettings.Report.ScaleMode == 1)
                            {
                                var tempX = new double();
                                var tempY = new double();

                                tempX = double.MinValue;
                                tempY = double.MinValue;

                                foreach (CrossSection section in SectionView.CrossSectionList)
                                {
                                    if (section.ScaleX > tempX)
                                        tempX = section.ScaleX;
                                    if (section.ScaleY > tempY)
                                        tempY = section.ScaleY;
                                }

                                for (int j = 0; j < SectionView.CrossSectionList.Count; j++)
                                {
                                    SectionView.CrossSectionList[j].ScaleX = tempX;
                                    SectionView.CrossSectionList[j].ScaleY = tempY;
                                }
                                
                            }

                        };

                        // The progress dialog is closed and the handlers are unsubscribed before
                        // the closed-form check, so this cleanup also happens after the main form
                        // has closed.
                        WorkerPool.SectionWorkerCompleted = (object s, RunWorkerCompletedEventArgs args) =>
                        {
                            GC.Collect();
                            progressDialog.Close();
                            WorkerPool.SectionWorker.DoWork -= WorkerPool.SectionWorkerDoWork;
                            WorkerPool.SectionWorker.RunWorkerCompleted -= WorkerPool.SectionWorkerCompleted;

                            lock (Program.MainForm.CloseLock)
                            {
                                if (Program.MainForm.IsClosed)
                                    return;

                                Cursor = Cursors.Default;

                                // On cancel, the chainage sections are removed and nothing is
                                // shown.
                                if (args.Cancelled)
                                {
                                    SectionView.RemoveAllChainageSections();
                                    return;
                                }

                                // An empty result still sets an empty CrossSection as current, so
                                // the section scene always has a section to display.
                                if (SectionView.CrossSectionList.Count <= 0)
                                {
                                    SectionView.SectionScene.CurrentSection = new CrossSection();
                                }
                                else
                                {
                                    SectionView.SectionScene.CurrentSection = SectionView.CrossSectionList.First();
                                }
                                SectionView.SectionScene.UpdateDisplayData(SectionView.SectionScene.CurrentSection);

                                SectionView.UpdateScaleTo();

                                // A hidden section view is popped out. A visible one has its mode
                                // set up again.
                                if (!SectionView.Visible)
                                    PopoutSection();
                                else
                                    SectionView.SetupMode();

                                originalDataControl.DoRender();
                                
                            }
                        };
                     
                        Cursor = Cursors.WaitCursor;

                        WorkerPool.SectionWorker.DoWork += WorkerPool.SectionWorkerDoWork;
                        WorkerPool.SectionWorker.RunWorkerCompleted += WorkerPool.SectionWorkerCompleted;

                        progressDialog.Show();

                        WorkerPool.SectionWorker.RunWorkerAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the border geometry of the section's clipping box, offset by the original view's
        /// model centre. Sections whose Chainage equals 1e20 are skipped.
        /// </summary>
        public void AddSectionBounds(CrossSection section)
        {
            if (section.Chainage == 1e20)
                return;

            var objectname = 'c' + section.Chainage.ToString();
            float[] vertices = new float[] { };
            float[] colours = new float[] { };
            Point3D center = originalDataControl.ModelBounds.Center;
            section.ClippingBox.SetBoundsBorders(out vertices, out colours, center.X, center.Y, 0, 1F, 0.953F, 0.0588F);
        }

        public void ClearSectionBounds()
        {
        }

        public void UpdateSectionBoundsColor(CrossSection section)
        {
            // Same skip rule as AddSectionBounds. Afterwards the original view is re-rendered.
            if (section.Chainage == 1e20)
                return;

            float[] vertices = new float[] { };
            float[] colours = new float[] { };
            Point3D center = originalDataControl.ModelBounds.Center;
            section.ClippingBox.SetBoundsBorders(out vertices, out colours, center.X, center.Y, 0, 1F, 0.953F, 0.0588F);
            originalDataControl.DoRender();

        }


        /// <summary>
        /// Recomputes a section after its clipping box has been edited. The box is copied into a
        /// new CrossSection, the centre line is rebuilt from the box corners and the points are
        /// queried again on SectionWorker. The new section reaches UpdateCrossSection unless the
        /// run was cancelled.
        /// </summary>
        public void UpdateSectionClippingBox(CrossSection section, BELMETOScene scene, MouseEventArgs e)
        {
            if (section == null || section.ClippingBox == null)
                return;

            if (!(scene is PCScene pointCloudScene))
                return;

            // Panel info is generated on the edited box before it is copied.
            section.ClippingBox.GeneratePanelInfo();

            // Uses the same event queue as GetCrossSection, so only the newest pending mouse event
            // goes on to recompute.
            sectionEvents.Add(e);
            while (sectionEvents.First() != e)
            {
                WorkerPool.SectionWorker.CancelAsync();
                if (!WorkerPool.SectionWorker.IsBusy && sectionEvents.Last() == e)
                {
                    sectionEvents.RemoveRange(0, sectionEvents.Count - 1);
                    break;
                }
                Application.DoEvents();
                if (sectionEvents.Count > 2 && sectionEvents.IndexOf(e) > 1)
                    sectionEvents.RemoveAt(1);
                if (!sectionEvents.Contains(e))
                    return;
            }

            if (!sectionEvents.Contains(e))
                return;

            // Waits for any remaining worker run to stop before the handlers are replaced.
            CancelSection();

            CrossSection newSection = new CrossSection();
            newSection.ClippingBox = section.ClippingBox.Copy();
            // Left centre is the midpoint of corners 3 and 2, right centre the midpoint of corners
            // 0 and 1, and the section centre the midpoint of those two. For example, corners
            // (10,0), (10,4), (0,4), (0,0) give left (0,2), right (10,2) and centre (5,2).
            newSection.SectionCenterLeft = (newSection.ClippingBox.Points[3] + newSection.ClippingBox.Points[2]) / 2;
            newSection.SectionCenterRight = (newSection.ClippingBox.Points[0] + newSection.ClippingBox.Points[1]) / 2;
            newSection.SectionCenter = (newSection.SectionCenterLeft + newSection.SectionCenterRight) / 2;

            newSection.Bearing = Trig.RPC(newSection.SectionCenterLeft.X, newSection.SectionCenterLeft.Y, newSection.SectionCenterRight.X, newSection.SectionCenterRight.Y);

            WorkerPool.SectionWorkerDoWork = (object sender, DoWorkEventArgs args) =>
            {
                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }
                // The scene's temporary line is unloaded at the start of every run.
                pointCloudScene.UnloadRenderItem(RenderItemType.TempLine);
                // Selection scenes use the unfiltered selection zones and add filtered points only
                // when some exist. Other scenes take every point within the box.
                if (scene.Type == SceneType.SELECTION)
                {
                    var selectionPolygons = Geometry.SelectionZones.Where(p => !p.Filtered).ToList();

                    if (!CurrentOctree.Root.GetSectionFromSelectionWithoutClosest(ref newSection, selectionPolygons, Geometry.DeselectionZones, ref WorkerPool.SectionWorker, args))
                        return;

                    if (pointCloudScene.FilteredPoints?.Count > 0)
                    {
                        OctreeInterop.GetPointsFromFilter(pointCloudScene.FilteredPoints, ref newSection);
                    }
                }
                else
                    if (!CurrentOctree.Root.GetSectionPoints(ref newSection, ref WorkerPool.SectionWorker, args))
                    return;

                // With no points, DoWork returns without cancelling, so the completion handler
                // still passes the empty section on.
                if (newSection.OriginalPoints.Count <= 0)
                    return;


                newSection.CalculationPoints = newSection.OriginalPoints;

                if (WorkerPool.SectionWorker.CancellationPending)
                {
                    args.Cancel = true;
                    return;
                }

                return;
            };

            WorkerPool.SectionWorkerCompleted = (object sender, RunWorkerCompletedEventArgs args) =>
            {
                WorkerPool.SectionWorker.DoWork -= WorkerPool.SectionWorkerDoWork;
                WorkerPool.SectionWorker.RunWorkerCompleted -= WorkerPool.SectionWorkerCompleted;

                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed)
                        return;

                    // numSections is decremented for every completion that runs while the form is
                    // open, whether cancelled or not.
                    numSections--;
                    // A cancelled run only removes its event and shows nothing.
                    if( args.Cancelled)
                    {
                        sectionEvents.Remove(e);
                        return;
                    }

                     scene.DoRender();

                    newSection.SectionColor = ApplicationSettings.PointCloud.GetColorType(scene.Type);

                    UpdateCrossSection(newSection, false);

                    // Removing the event lets the next queued mouse event reach the front and stop
                    // waiting.
                    sectionEvents.Remove(e);


                }
            };

            WorkerPool.SectionWorker.DoWork += WorkerPool.SectionWorkerDoWork;
            WorkerPool.SectionWorker.RunWorkerCompleted += WorkerPool.SectionWorkerCompleted;

            WorkerPool.SectionWorker.RunWorkerAsync();
        }

        #endregion

        #region Workspace

        public bool LoadWorkspace(string fileName)
        {
            BELMETOMessageBox.Show("Not implemented yet", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }

        public bool SaveWorkspace(string fileName)
        {
            BELMETOMessageBox.Show("Not implemented yet", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return true;
        }

        #endregion

        #region SelectPoint

        /// <summary>
        /// Pick point: the cloud point nearest the pick ray (in the selection scene, among the
        /// selected points) goes to the data tab and the point information window.
        /// </summary>
        public void SelectClosestPoint(MouseEventArgs e)
        {
            // There is nothing to pick without a loaded octree.
            if (CurrentOctree == null)
                return;

            // The outputs start at zero and are filled by ref only when the search finds a point.
            double x = 0, y = 0, z = 0;
            byte red = 0, green = 0, blue = 0;
            ushort intensity = 0;
            PCScene scene = GetCurrentScene();
            Ray ray = scene.GetRayFromScreenPoint(e.X, e.Y);

            // Selection scenes search the filtered and selected points within the selection zones.
            // Any other scene searches the whole octree.
            bool found = scene.Type == SceneType.SELECTION
                ? OctreeInterop.FindClosePointFromSelection(ray, scene.FilteredPoints, scene.SelectedPoints, Geometry.SelectionZones, Geometry.DeselectionZones, CurrentOctree, ref x, ref y, ref z, ref red, ref green, ref blue, ref intensity)
                : OctreeInterop.FindClosestPoint(ray, CurrentOctree, ref x, ref y, ref z, ref red, ref green, ref blue, ref intensity);

            // The current point changes only when a point was found. Otherwise nothing is updated.
            if (found)
                UpdateCurrentPoint(x, y, z, red, green, blue, false, "", true);
        }

        #endregion
    }
}
