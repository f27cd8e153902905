/*
 * Computes the per-section result and data tables, recomputes shapes, best fits and scale-to-fit
 * bounds, and drives the report, results and CSV export dialogs for the cross-section view. Each
 * CrossSection in CrossSectionList, plus the optional LiveSection, goes through the same pipeline:
 * shapes or best fit are recalculated on the section, CalculateSectionResults (and sometimes
 * CalculateSectionData) rebuilds its tables, and DrawSection redraws the scene's current section.
 * Bounds come from the SectionScene.ScaleToFit flags, which ReScale copies from a list box, just
 * as Redraw copies the draw list box into SectionScene.DisplayData. Sections whose Chainage equals
 * 1e20 are skipped by most of the loops and exports.
 */
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Services;
using BELMETO.Maths;
using BELMETO.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PrileLin.Views
{
    public partial class CrossSectionView : View, ISetup
    {
        /// <summary>
        /// Rebuilds section shapes from the given alignment and the parent view's shape control for
        /// every listed section and the live section, recomputes their results, then redraws the
        /// current section and reruns SetupMode. Only the alignment argument is read here.
        /// </summary>
        public void RedrawShapes(Alignment alignment, Shape calculationShape, List<Shape> displayShapes)
        {
            foreach (CrossSection section in this.CrossSectionList)
            {
                // Shapes must be rebuilt before CalculateSectionResults, which reads DesignShape,
                // clearances and offsets from the section.
                section.GetSectionShapes(alignment, SectionScene.ParentView.Geometry.ShapeControl, ApplicationSettings.Tunnel);
                CalculateSectionResults(section);
            }
            if (LiveSection != null)
            {
                LiveSection.GetSectionShapes(alignment, SectionScene.ParentView.Geometry.ShapeControl, ApplicationSettings.Tunnel);
                CalculateSectionResults(LiveSection);
            }

            DrawSection(SectionScene.CurrentSection);
            SetupMode();
        }

        /// <summary>
        /// Recomputes the best fit and fitted shapes for every listed section and the live section,
        /// then their results, and redraws. Unlike UpdateSectionBestFit, it neither skips sections
        /// whose chainage is 1e20 nor refreshes the Data table.
        /// </summary>
        public void RedrawBestFit()
        {
            // Every later call needs the current alignment, so nothing is recalculated when it is
            // null.
            if (Program.FileController.CurrentAlignment == null) return;
            foreach (CrossSection section in this.CrossSectionList)
            {
                //Calculate Best fit now
                section.CalculateBestFit(ApplicationSettings.Tunnel);
                // Fitted shapes are built from the best fit just calculated, so this call has to
                // follow CalculateBestFit.
                section.CalculateFittedShapes(Program.FileController.CurrentAlignment, SectionScene.ParentView.Geometry.ShapeControl, ApplicationSettings.Tunnel);
                CalculateSectionResults(section);
            }
            if (LiveSection != null)
            {
                //Calculate Best fit now
                LiveSection.CalculateBestFit(ApplicationSettings.Tunnel);
                LiveSection.CalculateFittedShapes(Program.FileController.CurrentAlignment, SectionScene.ParentView.Geometry.ShapeControl, ApplicationSettings.Tunnel);
                CalculateSectionResults(LiveSection);
            }
            DrawSection(SectionScene.CurrentSection);
        }

        /// <summary>
        /// Recomputes the scale-to-fit bounds for every listed section and the live section, then
        /// redraws the current section so the new bounds take effect. ReScale calls it whenever a
        /// ScaleToFit flag changes.
        /// </summary>
        public void UpdateScaleTo()
        {
            foreach (CrossSection section in this.CrossSectionList)
            {
                UpdateSectionScaleTo(section);
            }
            if (LiveSection != null)
            {
                UpdateSectionScaleTo(LiveSection);
            }
            DrawSection(SectionScene.CurrentSection);
        }

        /// <summary>
        /// Resets the section's bounds and widens them with the point set of each ScaleToFit key
        /// whose flag is true. The keys are compared with the datum, underOverBreak, bestFit,
        /// design, designFitted, dynamicProfile, dynamicProfileFitted, rails and railsFitted
        /// fields. For example, with only design and rails on, the bounds span the design points
        /// plus whichever rail lists are non-null.
        /// </summary>
        public void UpdateSectionScaleTo(CrossSection section)
        {
            // The bounds start from double.MaxValue and double.MinValue so that points passed to
            // Update can widen them. If no flag is set or the chosen sets hold no points, these
            // seed values remain.
            section.SectionBounds = new Bounds(double.MaxValue, double.MaxValue, 0, double.MinValue, double.MinValue, 0);
            foreach (string key in SectionScene.ScaleToFit.Keys)
            {
                if (SectionScene.ScaleToFit[key])
                {
                    if (key == datum)
                    {
                        // The datum key uses the section's calculation points, not a drawn
                        // outline.
                        foreach (SectionPoint point in section.CalculationPoints)
                        {
                            section.SectionBounds.Update(point);
                        }
                    }
                    else if (key == underOverBreak)
                    {
                        // Under and overbreak bounds take in the vertices of every clearance
                        // polygon, whichever kind it is.
                        foreach (ClearancePolygon clearance in section.Clearances)
                        {
                            foreach (Point2D point in clearance.Points)
                            {
                                section.SectionBounds.Update(point);
                            }
                        }
                    }
                    else if (key == bestFit)
                    {
                        foreach (Point2D point in section.BestFitCircle)
                        {
                            section.SectionBounds.Update(point);
                        }
                    }
                    else if (key == design)
                    {
                        foreach (Point2D point in section.DesignPoints)
                        {
                            section.SectionBounds.Update(point);
                        }
                    }
                    else if (key == designFitted)
                    {
                        foreach (Point2D point in section.FittedDesignPoints)
                        {
                            section.SectionBounds.Update(point);
                        }
                    }
                    else if (key == dynamicProfile)
                    {
                        foreach (Point2D point in section.DynamicPoints)
                        {
                            section.SectionBounds.Update(point);
                        }
                    }
                    else if (key == dynamicProfileFitted)
                    {
                        foreach (Point2D point in section.FittedDynamicPoints)
                        {
                            section.SectionBounds.Update(point);
                        }
                    }
                    else if (key == bestFit)
                    {
                        foreach (Point2D point in section.BestFitCircle)
                        {
                            section.SectionBounds.Update(point);
                        }
                    }
                    else if (key == rails)
                    {
                        // Each rail list is checked for null separately, so a section with one
                        // rail still adds that rail to the bounds.
                        if (section.LeftRail != null)
                        {
                            foreach (Point2D point in section.LeftRail)
                            {
                                section.SectionBounds.Update(point);
                            }
                        }
                        if (section.RightRail != null)
                        {
                            foreach (Point2D point in section.RightRail)
                            {
                                section.SectionBounds.Update(point);
                            }
                        }
                    }
                    else if (key == railsFitted)
                    {
                        // The fitted rails get the same separate null checks as the unfitted
                        // rails.
                        if (section.FittedLeftRail != null)
                        {
                            foreach (Point2D point in section.FittedLeftRail)
                            {
                                section.SectionBounds.Update(point);
                            }
                        }
                        if (section.FittedRightRail != null)
                        {
                            foreach (Point2D point in section.FittedRightRail)
                            {
                                section.SectionBounds.Update(point);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds section.Results, keyed by the tuple fields used below, from the section's
        /// centres, best fit, clearances and offsets. Values are formatted by GetDecimalString, or
        /// set to Program.Language.NA. Passing bestFitMethod as -1 (the default) uses the tunnel
        /// settings' method, and the method decides which circle-fit or best-fit-shape entries are
        /// added.
        /// </summary>
        public void CalculateSectionResults(CrossSection section, int bestFitMethod = -1)
        {
            try
            {
                // A fresh dictionary is assigned before the guard clause, so an early return
                // leaves an empty table rather than stale results.
                section.Results = new Dictionary<(string key, string value), string>();
                // Results need geometry, a current alignment and at least one shape item.
                // Otherwise the table stays empty.
                if (geometry == null || Program.FileController.CurrentAlignment == null || geometry.ShapeControl == null || geometry.ShapeControl.ShapeItems == null || geometry.ShapeControl.ShapeItems.Count <= 0)
                {
                    return;
                }
                if (bestFitMethod == -1)
                {
                    bestFitMethod = ApplicationSettings.Tunnel.BestFitMethod;
                }
                double east = 0;
                double north = 0;

                // The cant and tunnel-centre entries appear only for the CircularAxisStation
                // method.
                if (bestFitMethod == (int)TunnelingBestFitMethod.CircularAxisStation)
                {
                    // Cant is looked up on the alignment only for a real chainage. A chainage of
                    // 1e20 gets NA.
                    if (geometry != null && Program.FileController.CurrentAlignment != null && section.Chainage != 1e20)
                    {
                        double cant = Program.FileController.CurrentAlignment.GetCantAtChainage(section.Chainage);
                        section.Results.Add(Cant, ApplicationSettings.Window.GetDecimalString(cant));
                    }
                    else
                    {
                        section.Results.Add(Cant, Program.Language.NA);
                    }

                    east = 0;
                    north = 0;
                    // Trig.PRC takes the section centre, the bearing and a cross offset, here
                    // StringCenter.X plus the design tunnel axis X, and writes east and north
                    // through its ref arguments. The tunnel-centre L value adds the axis Y to
                    // StringCenter.Y in the same way.
                    Trig.PRC(section.SectionCenter.X, section.SectionCenter.Y, section.Bearing, section.StringCenter.X + section.DesignShape.TunnelAxis.X, ref east, ref north, 1);
                    section.Results.Add(TunnelCentreL, ApplicationSettings.Window.GetDecimalString(section.StringCenter.Y + section.DesignShape.TunnelAxis.Y));
                    section.Results.Add(TunnelCentreN, ApplicationSettings.Window.GetDecimalString(north));
                    section.Results.Add(TunnelCentreE, ApplicationSettings.Window.GetDecimalString(east));
                    // The axis offsets are the best-fit centre minus the design tunnel axis. For
                    // example, a centre X of 0.030 and an axis X of 0.010 give 0.020.
                    section.Results.Add(CircleFitAxisOffsetY, ApplicationSettings.Window.GetDecimalString(section.BestFitCenter.Y - section.DesignShape.TunnelAxis.Y));
                    section.Results.Add(CircleFitAxisOffsetX, ApplicationSettings.Window.GetDecimalString(section.BestFitCenter.X - section.DesignShape.TunnelAxis.X));
                }

                // East and north are overwritten through ref here, so values left over from the
                // circular branch above do not leak into the alignment entries.
                Trig.PRC(section.SectionCenter.X, section.SectionCenter.Y, section.Bearing,
                    section.StringCenter.X, ref east, ref north, 1);
                section.Results.Add(AlignmentL, ApplicationSettings.Window.GetDecimalString(section.StringCenter.Y));
                section.Results.Add(AlignmentN, ApplicationSettings.Window.GetDecimalString(north));
                section.Results.Add(AlignmentE, ApplicationSettings.Window.GetDecimalString(east));

                double overbreak = 0.0;
                double underbreak = 0.0;

                // Each clearance polygon's area is added to the overbreak or the underbreak total
                // according to its IsOverBreak flag. For example, over areas 0.4 and 0.2 and an
                // under area 0.1 give 0.6 overbreak and 0.1 underbreak. With no clearances, both
                // totals are 0.
                foreach (ClearancePolygon clearance in section.Clearances)
                {
                    double clearanceArea = BELMETO.Maths.Geometry.CalcAreaOfAPolygon(clearance.Points);
                    if (clearance.IsOverBreak)
                    {
                        overbreak += clearanceArea;
                    }
                    else
                    {
                        underbreak += clearanceArea;
                    }

                }
                section.Results.Add(Overbreak, ApplicationSettings.Window.GetDecimalString(overbreak));
                section.Results.Add(Underbreak, ApplicationSettings.Window.GetDecimalString(underbreak));

                // With no fitted design offsets, both clearance-after-shift entries are NA instead
                // of the seed values.
                if (section.FittedDesignOffsets.Count <= 0)
                {
                    section.Results.Add(MaxClearanceAfterShift, Program.Language.NA);
                    section.Results.Add(MinClearanceAfterShift, Program.Language.NA);
                }
                else
                {
                    // A single pass keeps the smallest and largest offset. For example, {0.12,
                    // -0.05, 0.30} gives min -0.05 and max 0.30.
                    double minVal = double.MaxValue;
                    double maxVal = double.MinValue;
                    foreach (double off in section.FittedDesignOffsets)
                    {
                        if (minVal > off)
                        {
                            minVal = off;
                        }
                        if (maxVal < off)
                        {
                            maxVal = off;
                        }
                    }
                    section.Results.Add(MaxClearanceAfterShift, ApplicationSettings.Window.GetDecimalString(maxVal));
                    section.Results.Add(MinClearanceAfterShift, ApplicationSettings.Window.GetDecimalString(minVal));

                }
                if (bestFitMethod == (int)TunnelingBestFitMethod.CircularAxisStation)
                {
                    east = 0;
                    north = 0;
                    // For the circular method, the circle-fit centre is placed by feeding
                    // BestFitCenter.X as the cross offset, and its L value is BestFitCenter.Y
                    // added to StringCenter.Y.
                    Trig.PRC(section.SectionCenter.X, section.SectionCenter.Y, section.Bearing, section.BestFitCenter.X, ref east, ref north, 1);
                    section.Results.Add(CircleFitL, ApplicationSettings.Window.GetDecimalString(section.BestFitCenter.Y + section.StringCenter.Y));
                    section.Results.Add(CircleFitN, ApplicationSettings.Window.GetDecimalString(north));
                    section.Results.Add(CircleFitE, ApplicationSettings.Window.GetDecimalString(east));
                    section.Results.Add(Radius, ApplicationSettings.Window.GetDecimalString(section.BestFitRadius));
                    section.Results.Add(CircleFitCentreY, ApplicationSettings.Window.GetDecimalString(section.BestFitCenter.Y));
                    section.Results.Add(CircleFitCentreX, ApplicationSettings.Window.GetDecimalString(section.BestFitCenter.X));
                }
                if (bestFitMethod == (int)TunnelingBestFitMethod.BestFitShape)
                {
                    east = 0;
                    north = 0;
                    Trig.PRC(section.SectionCenter.X, section.SectionCenter.Y, section.Bearing, section.BestFitCenter.X, ref east, ref north, 1);
                    section.Results.Add(BestFitL, ApplicationSettings.Window.GetDecimalString(section.BestFitCenter.Y + section.StringCenter.Y));
                    section.Results.Add(BestFitN, ApplicationSettings.Window.GetDecimalString(north));
                    section.Results.Add(BestFitE, ApplicationSettings.Window.GetDecimalString(east));
                    // When the vertical alignment is held, the vertical best-fit shift is reported
                    // as 0 regardless of BestFitCenter.Y.
                    if (ApplicationSettings.Tunnel.HoldVerticalAlignment)
                    {
                        section.Results.Add(BestFitDY, ApplicationSettings.Window.GetDecimalString(0));
                    }
                    else
                    {
                        section.Results.Add(BestFitDY, ApplicationSettings.Window.GetDecimalString(section.BestFitCenter.Y));
                    }
                    section.Results.Add(BestFitDX, ApplicationSettings.Window.GetDecimalString(section.BestFitCenter.X));
                }

                // Clearances against the unshifted design use DesignOffsets. These get the same NA
                // handling and min/max pass as the fitted offsets above.
                if (section.DesignOffsets.Count <= 0)
                {
                    section.Results.Add(MinClearance, Program.Language.NA);
                    section.Results.Add(MaxClearance, Program.Language.NA);
                }
                else
                {
                    double minVal = double.MaxValue;
                    double maxVal = double.MinValue;
                    foreach (double off in section.DesignOffsets)
                    {
                        if (minVal > off)
                        {
                            minVal = off;
                        }
                        if (maxVal < off)
                        {
                            maxVal = off;
                        }
                    }
                    section.Results.Add(MaxClearance, ApplicationSettings.Window.GetDecimalString(maxVal));
                    section.Results.Add(MinClearance, ApplicationSettings.Window.GetDecimalString(minVal));

                }
            }
            catch
            {
            }

        }

        /// <summary>
        /// Rebuilds section.Data, a label-to-text table whose keys are texts looked up from
        /// Program.Language. It holds the design layer and file name, the section name and file,
        /// the design file's last write time, the hold-vertical and curve-fitting settings, and the
        /// best-fit method. A bestFitMethod of -1 means the tunnel settings' method.
        /// </summary>
        public void CalculateSectionData(CrossSection section, int bestFitMethod = -1)
        {
            section.Data = new Dictionary<string, string>();

            if (bestFitMethod == -1)
            {
                bestFitMethod = ApplicationSettings.Tunnel.BestFitMethod;
            }
            // A null or empty layer name is shown as NA rather than as an empty value.
            if (geometry != null && section.DesignShape != null && section.DesignShape.LayerName != null && section.DesignShape.LayerName != "")
            {
                section.Data.Add(Program.Language["RP_0009"], section.DesignShape.LayerName);
            }
            else
            {
                section.Data.Add(Program.Language["RP_0009"], Program.Language.NA);
            }
            if (geometry != null && section.DesignShape != null)
            {
                // Only the file name part of the design shape's path is shown.
                section.Data.Add(Program.Language["SR_0104"], Path.GetFileName(section.DesignShape.FileName));
            }
            else
            {
                section.Data.Add(Program.Language["SR_0104"], Program.Language.NA);
            }

            section.Data.Add(Program.Language["SR_0103"], section.Name);
            section.Data.Add(Program.Language["SR_0102"], section.File);


            if (geometry != null && section.DesignShape != null)
            {
                // The timestamp is the UTC last write time of the design file, and NA is used when
                // that file no longer exists on disk.
                if (File.Exists(section.DesignShape.FileName))
                {
                    FileInfo info = new FileInfo(section.DesignShape.FileName);
                    section.Data.Add(Program.Language["SR_0101"], info.LastWriteTimeUtc.ToString());
                }
                else
                {
                    section.Data.Add(Program.Language["SR_0101"], Program.Language.NA);
                }
            }
            else
            {
                section.Data.Add(Program.Language["SR_0101"], Program.Language.NA);
            }

            if (ApplicationSettings.Tunnel.HoldVerticalAlignment)
            {
                // The label joins two looked-up texts with " - ", and its value depends on
                // HoldVerticalAlignment.
                section.Data.Add(Program.Language["PC_0016"] + " - " + Program.Language["SR_0098"], Program.Language["SR_0099"]);
            }
            else
            {
                section.Data.Add(Program.Language["PC_0016"] + " - " + Program.Language["SR_0098"], Program.Language["SR_0100"]);
            }

            if (ApplicationSettings.Tunnel.ApplyCurveFitting)
            {
                section.Data.Add(Program.Language["SR_0095"], Program.Language["SR_0096"]);
            }
            else
            {
                section.Data.Add(Program.Language["SR_0095"], Program.Language["SR_0097"]);
            }

            // The method is stored under a label that depends on whether it matches
            // CircularAxisStation, BestFitShape or neither.
            if (bestFitMethod == (int)TunnelingBestFitMethod.CircularAxisStation)
            {
                section.Data.Add(Program.Language["PC_0016"], Program.Language["PC_0017"]);
            }
            else if (bestFitMethod == (int)TunnelingBestFitMethod.BestFitShape)
            {
                section.Data.Add(Program.Language["PC_0016"], Program.Language["MW_0022"]);
            }
            else
            {
                section.Data.Add(Program.Language["PC_0017"], Program.Language.NA);
            }
        }


        /// <summary>
        /// Opens the section report after checking the cross-section licence. It sets each
        /// section's scale first: all listed sections when there are any, otherwise the live
        /// section alone, and if neither exists it shows a warning.
        /// </summary>
        public void PrintReport()
        {
            if (!Program.GetCrossection())
            {
                BELMETOMessageBox.Show(Program.Language.SectionsLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (this.CrossSectionList.Count >= 1)
            {
                double largestScaleX = double.MinValue;
                double largestScaleY = double.MinValue;

                foreach (CrossSection section in CrossSectionList)
                {
                    double scaleX = 0, scaleY = 0;

                    // GetScaleForSection derives X and Y scales from the section's bounds, so
                    // UpdateSectionScaleTo must have set those bounds. Both the scale and the
                    // current scale are set to these values.
                    ApplicationSettings.Report.GetScaleForSection(section.SectionBounds, ref scaleX, ref scaleY);
                    section.ScaleX = scaleX;
                    section.ScaleY = scaleY;
                    section.CurScaleX = scaleX;
                    section.CurScaleY = scaleY;

                    if (section.ScaleX > largestScaleX)
                    {
                        largestScaleX = section.ScaleX;
                    }
                    if (section.ScaleY > largestScaleY)
                    {
                        largestScaleY = section.ScaleY;
                    }
                }
                // When ScaleMode equals 1, every section gets the largest X and Y scales found.
                // For example, X scales of 200 and 500 make both sections 500.
                if (ApplicationSettings.Report.ScaleMode == 1)
                {
                    for (int i = 0; i < CrossSectionList.Count; i++)
                    {
                        this.CrossSectionList[i].ScaleX = largestScaleX;
                        this.CrossSectionList[i].ScaleY = largestScaleY;
                        this.CrossSectionList[i].CurScaleX = largestScaleX;
                        this.CrossSectionList[i].CurScaleY = largestScaleY;
                    }
                }

                if (SectionScene.CurrentSection != null)
                {
                    SectionScene.CurrentSection.Print = true;
                }
                // The report runs modally, and RedrawScale runs after it closes so the view
                // redraws with its own scale.
                using (SectionReport view = new SectionReport(this, this.CrossSectionList))
                {
                    view.ShowDialog();
                    RedrawScale();
                }
            }
            else
            {
                if (LiveSection != null)
                {
                    double scaleX = 0, scaleY = 0;

                    ApplicationSettings.Report.GetScaleForSection(LiveSection.SectionBounds, ref scaleX, ref scaleY);
                    LiveSection.ScaleX = scaleX;
                    LiveSection.ScaleY = scaleY;
                    LiveSection.CurScaleX = scaleX;
                    LiveSection.CurScaleY = scaleY;
                    // The live section is marked for printing and passed to the report as a
                    // one-item list.
                    LiveSection.Print = true;
                    using (SectionReport view = new SectionReport(this, new List<CrossSection>() { LiveSection }))
                    {
                        view.ShowDialog();
                        RedrawScale();
                    }
                }
                else
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0146"], Program.Language["MB_0147"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

            }
        }

        /// <summary>
        /// Moves the live section into the chainage list. The order of steps matters: the chainage
        /// is selected in the combo box using LiveSection before LiveSection is set to null, and
        /// SetupMode then runs with no live section.
        /// </summary>
        public void AddToChainage()
        {
            this.AddToChainages(LiveSection);
            //Remove from Bottom of Chainages List
            comboChainage.Items.Remove(liveSection);
            //show Chainage in actual list
            comboChainage.SelectedItem = ApplicationSettings.Window.GetDecimalString(LiveSection.Chainage);
            LiveSection = null;
            SetupMode();

        }

        /// <summary>
        /// Selects the given row in the section points grid, but only when the current section has
        /// a design or dynamic shape. An index outside the rows is absorbed by the empty catch,
        /// which can leave the grid with its selection cleared.
        /// </summary>
        public void SelectPointInGrid(int index)
        {
            if (SectionScene.CurrentSection.DesignShape != null || SectionScene.CurrentSection.DynamicShape != null)
            {
                try
                {
                    dataGridSectionPoints.ClearSelection();
                    dataGridSectionPoints.Rows[index].Selected = true;
                    dataGridSectionPoints.CurrentCell = dataGridSectionPoints.Rows[index].Cells[0];
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Rebuilds shapes for the live section and every listed section whose chainage is not
        /// 1e20, recomputes results for those that end up with a design shape, and redraws. It
        /// needs an alignment, at least one shape item and the tunnel licence.
        /// </summary>
        public void UpdateSectionShapes()
        {
            // The wait cursor covers the whole recalculation and is reset to the default cursor at
            // the end, whether or not the guard passed.
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            ViewData data = SectionScene.ParentView.Geometry;

            if (Program.FileController.CurrentAlignment != null && data.ShapeControl != null && data.ShapeControl.ShapeItems != null && data.ShapeControl.ShapeItems.Count >= 1 && Program.GetTunnel())
            {
                if (LiveSection != null && LiveSection.Chainage != 1e20)
                {
                    LiveSection.GetSectionShapes(Program.FileController.CurrentAlignment, data.ShapeControl, ApplicationSettings.Tunnel);
                    if (LiveSection.DesignShape != null)
                    {
                        CalculateSectionResults(LiveSection);
                    }
                }
                foreach (CrossSection section in this.CrossSectionList)
                {
                    if (section.Chainage != 1e20)
                    {
                        section.GetSectionShapes(Program.FileController.CurrentAlignment, data.ShapeControl, ApplicationSettings.Tunnel);
                        if (section.DesignShape != null)
                        {
                            CalculateSectionResults(section);
                        }
                    }
                }
                DrawSection(SectionScene.CurrentSection);
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Reruns the best fit and fitted shapes for the live section and the eligible listed
        /// sections, then refreshes both their Data and Results tables and redraws. The guard
        /// conditions match UpdateSectionShapes.
        /// </summary>
        public void UpdateSectionBestFit()
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            ViewData data = SectionScene.ParentView.Geometry;

            if (Program.FileController.CurrentAlignment != null && data.ShapeControl != null && data.ShapeControl.ShapeItems != null && data.ShapeControl.ShapeItems.Count >= 1 && Program.GetTunnel())
            {
                if (LiveSection != null && LiveSection.Chainage != 1e20)
                {

                    // The order is fixed: the fit, then the fitted shapes built from it, then the
                    // tables that read both.
                    LiveSection.CalculateBestFit(ApplicationSettings.Tunnel);
                    LiveSection.CalculateFittedShapes(Program.FileController.CurrentAlignment, data.ShapeControl, ApplicationSettings.Tunnel);
                    CalculateSectionData(LiveSection);
                    CalculateSectionResults(LiveSection);
                }
                foreach (CrossSection section in this.CrossSectionList)
                {
                    if (section.Chainage != 1e20)
                    {
                        section.CalculateBestFit(ApplicationSettings.Tunnel);
                        section.CalculateFittedShapes(Program.FileController.CurrentAlignment, data.ShapeControl, ApplicationSettings.Tunnel);
                        CalculateSectionData(section);
                        CalculateSectionResults(section);
                    }
                }
                DrawSection(SectionScene.CurrentSection);
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Writes the chainages of all listed sections, except those equal to 1e20, to a
        /// user-chosen file as one comma-separated line. For example, 100 and 125.5 give
        /// "100,125.5". After a save, it marks the parent view's SavedChainages when that view
        /// implements ICrossSection.
        /// </summary>
        public void SaveChainages()
        {
            List<double> chainages = new List<double>();
            foreach (CrossSection section in CrossSectionList)
            {
                if (section.Chainage != 1e20)
                {
                    chainages.Add(section.Chainage);
                }
            }
            // A warning is shown and nothing is written when no eligible chainage exists.
            if (chainages.Count <= 0)
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0170"], Program.Language["CO_CHAINAGES"]), Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = Program.Language["MB_0049"];
            dlg.Filter = string.Format(Program.Language["MB_0167"], Program.Language["CO_CHAINAGE"]) + "(*.csv; *.txt;) | *.csv;*.txt";
            if (ApplicationSettings.Window.ProjectPath != null)
            {
                // The dialog starts in the current alignment's folder under "Alignment Strings"
                // when that folder exists, otherwise in the project path. This lookup reads
                // CurrentAlignment.StringName.
                if (Directory.Exists(ApplicationSettings.Window.ProjectPath + "\\Alignment Strings\\" + Program.FileController.CurrentAlignment.StringName))
                {
                    dlg.InitialDirectory = ApplicationSettings.Window.ProjectPath + "\\Alignment Strings\\" + Program.FileController.CurrentAlignment.StringName;
                }
                else
                {
                    dlg.InitialDirectory = ApplicationSettings.Window.ProjectPath;
                }
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string fileName = dlg.FileName;
                string text = "";
                // A comma goes before every value except the first, so there is no leading or
                // trailing separator.
                for (int i = 0; i < chainages.Count; i++)
                {
                    if (i == 0)
                    {
                        text += chainages[i];
                    }
                    else
                    {
                        text += "," + chainages[i];
                    }
                }

                File.WriteAllText(fileName, text);
                BELMETOMessageBox.Show(Program.Language["MB_0033"], Program.Language.Success, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (this.SectionScene.ParentView is ICrossSection crossSection)
                {
                    crossSection.SavedChainages = true;
                }
            }
        }

        /// <summary>
        /// This view takes no toolbar actions. The override does nothing.
        /// </summary>
        public override void DoToolBarAction(PrileLin.Services.Action action)
        {
        }

        /// <summary>
        /// Takes down the view's scene state: it undocks the scene, clears the temporary line,
        /// unloads the "tLine" and "scale" buffers, resets and renders. It then detaches the OpenGL
        /// and mouse handlers and asks the parent view to return via ReturnCrossSection.
        /// </summary>
        private void Exit()
        {
            SectionScene.Dock = DockStyle.None;
            SectionScene.TempLine = new Line();
            Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.LineToolBuffers, "tLine");
            Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.OneTimeBuffers, "scale");
            SectionScene.Reset();
            SectionScene.DoRender();
            // The handlers are detached so the scene stops calling into this view once it has been
            // left.
            SectionScene.OpenGLInitialized -= CrossSection_OpenGLInitialized;
            SectionScene.MouseMove -= CrossSection_MouseMove;
            SectionScene.MouseUp -= CrossSection_MouseUp;
            SectionScene.MouseDown -= CrossSection_MouseDown;
            SectionScene.MouseWheel -= CrossSection_MouseWheel;
            (this.SectionScene.ParentView as ICrossSection)?.ReturnCrossSection();
        }

        /// <summary>
        /// Copies each draw list box selection into SectionScene.DisplayData and re-renders only if
        /// at least one flag changed.
        /// </summary>
        private void Redraw()
        {
            bool redraw = false;
            if (listBoxDraw.Items != null && listBoxDraw.Items.Count >= 1)
            {
                if (SectionScene.DisplayData != null)
                {
                    for (int i = 0; i < listBoxDraw.Items.Count; i++)
                    {
                        string key = listBoxDraw.Items[i].ToString();
                        // The list item showing the current section's name stands for the datum
                        // entry, so its flag is stored under the datum key.
                        if (key == SectionScene.CurrentSection.Name)
                        {
                            key = datum;
                        }
                        // Items with no matching DisplayData key are ignored.
                        if (SectionScene.DisplayData.ContainsKey(key))
                        {
                            if (SectionScene.DisplayData[key] != listBoxDraw.GetSelected(i))
                            {
                                redraw = true;
                            }
                            SectionScene.DisplayData[key] = listBoxDraw.GetSelected(i);
                        }
                    }
                }
            }
            if (redraw)
            {
                SectionScene.DoRender();
            }
        }

        /// <summary>
        /// Copies each scale-to-fit list box selection into SectionScene.ScaleToFit, mapping the
        /// current section's name to the datum key. UpdateScaleTo runs only when a flag actually
        /// changed.
        /// </summary>
        private void ReScale()
        {
            bool rescale = false;
            if (listBoxScaleToFit.Items != null && listBoxScaleToFit.Items.Count >= 1)
            {
                if (SectionScene.ScaleToFit != null)
                {
                    for (int i = 0; i < listBoxScaleToFit.Items.Count; i++)
                    {
                        string key = listBoxScaleToFit.Items[i].ToString();
                        if (key == SectionScene.CurrentSection.Name)
                        {
                            key = datum;
                        }
                        if (SectionScene.ScaleToFit.ContainsKey(key))
                        {
                            if (SectionScene.ScaleToFit[key] != listBoxScaleToFit.GetSelected(i))
                            {
                                rescale = true;
                            }
                            SectionScene.ScaleToFit[key] = listBoxScaleToFit.GetSelected(i);
                        }
                    }
                }
            }
            if (rescale)
            {
                UpdateScaleTo();
            }
        }

        /// <summary>
        /// Opens the results dialog for the wriggle result type with the selected wriggle results.
        /// It first checks the tunnel licence and that at least one chainage is listed.
        /// </summary>
        public void PrintWriggleResults()
        {
            if (!Program.GetTunnel())
            {
                BELMETOMessageBox.Show(Program.Language.TunnelingLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (CrossSectionList.Count <= 0)
            {

                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0191"], Program.Language["CO_CHAINAGE"]),
                                string.Format(Program.Language["MB_0192"], Program.Language["CO_CHAINAGE"]),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The result type enum is passed to SectionResults as an int.
            using (SectionResults view = new SectionResults(this, ApplicationSettings.Report.SelectedWriggleResults, (int)BELMETO.Maths.Geometry.GeometryResultType.PillarWiggleResults))
            {
                view.ShowDialog();
            }
        }

        /// <summary>
        /// Follows the same licence and empty-list checks as PrintWriggleResults, but opens the
        /// dialog with the selected overbreak results and the overbreak result type.
        /// </summary>
        public void PrintOverbreakResults()
        {
            if (!Program.GetTunnel())
            {
                BELMETOMessageBox.Show(Program.Language.TunnelingLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (CrossSectionList.Count <= 0)
            {

                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0191"], Program.Language["CO_CHAINAGE"]),
                                string.Format(Program.Language["MB_0192"], Program.Language["CO_CHAINAGE"]),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            using (SectionResults view = new SectionResults(this, ApplicationSettings.Report.SelectedOverbreakResults, (int)BELMETO.Maths.Geometry.GeometryResultType.OverbreakResults))
            {
                view.ShowDialog();
            }
        }

        /// <summary>
        /// Exports one CSV line per listed section whose chainage is not 1e20. Each line holds east
        /// and north from Trig.PRC at the best-fit centre X offset, then BestFitCenter.Y plus
        /// StringCenter.Y.
        /// </summary>
        public void PrintTunnelDepartures()
        {
            //Output all Crosssections Bestfit Centers, adjusted to Alignment Center
            if (!Program.GetTunnel())
            {
                BELMETOMessageBox.Show(Program.Language.TunnelingLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (CrossSectionList.Count <= 0)
            {

                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0191"], Program.Language["CO_CHAINAGE"]),
                                string.Format(Program.Language["MB_0192"], Program.Language["CO_CHAINAGE"]),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Title = Program.Language["MB_0193"];
            dlg.Filter = "Comma Seperated Values (*.csv;) | *.csv";
            // ExportPath takes precedence over ProjectPath for the dialog's starting folder.
            if (ApplicationSettings.Window.ExportPath != null)
            {
                dlg.InitialDirectory = ApplicationSettings.Window.ExportPath;
            }
            else if (ApplicationSettings.Window.ProjectPath != null)
            {
                dlg.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string fileName = dlg.FileName;
            string text = "";

            foreach (CrossSection section in this.CrossSectionList)
            {
                if (section.Chainage != 1e20)
                {
                    double east = 0;
                    double north = 0;
                    Trig.PRC(section.SectionCenter.X, section.SectionCenter.Y, section.Bearing, section.BestFitCenter.X, ref east, ref north, 1);
                    // Each row ends with "\r\n", and values use the default ToString formatting of
                    // double.
                    text += east.ToString() + "," + north.ToString() + "," + (section.BestFitCenter.Y + section.StringCenter.Y).ToString() + "\r\n";
                }
            }


            File.WriteAllText(fileName, text);
            BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK);

        }

        /// <summary>
        /// Disposes the component container when disposing is true, then passes on to the base
        /// class. When called from a finalizer, only the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
