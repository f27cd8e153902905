/*
 * Handles the tool commands of the DTM view, working on the shared dtmScene, its foreground model
 * and the virtual points grid dataGridPoints. Edits and deletions all use the same redraw path:
 * the point feature collections, line features and surfaces that touch the changed points go into
 * three lists, the model rebuilds only those through UpdateModel, and then the scene is rendered.
 * Tool buttons switch the view between three tiers of modes (control, movement and interface), and
 * the mouse handlers pass each event to the first active tier in that order. Zoom extents reads
 * the foreground model's bounds, or the background DTMs' bounds when the foreground has none, and
 * fits the view to them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using PrileLin.Modes;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using PrileLin.Services;
using PrileLin.Controls;
using PrileLin.Forms;
using System.Runtime.CompilerServices;
using static System.Collections.Specialized.BitVector32;

namespace PrileLin.Views
{
    public partial class DTMView : View, IDTMView
    {

        #region Methods


        /// <summary>
        /// Copies the value of the topmost selected cell in each property column down into every
        /// lower selected cell of that column. For example, if rows 2, 5 and 7 are selected in one
        /// column, row 2's value is written into rows 5 and 7.
        /// </summary>
        private void FillDownOnGrid()
        {
            // There is nothing to edit unless a foreground model with points exists.
            if (dtmScene.ForegroundModel == null || dtmScene.ForegroundModel?.Points?.Count <= 0)
            {
                return;
            }
            // Maps each column's property to the text of the first selected cell found in that
            // column. Once a property is a key here, every later cell in that column is a target
            // rather than a source.
            Dictionary<PointProperties, string> pointsChanged = new Dictionary<PointProperties, string>();

            if (dataGridPoints.SelectedCells == null || dataGridPoints.SelectedCells.Count <= 0)
            {
                return;
            }

            // These lists are filled by reference through the DTMPoint getters and passed to one
            // UpdateModel call at the end, so only the parts touched by the edited points are
            // rebuilt.
            List<PointFeatureCollection> pointsToRedraw = new List<PointFeatureCollection>();
            List<LineFeatureCollection> linesToRedraw = new List<LineFeatureCollection>();
            List<TriangleSurface> surfacesToRedraw = new List<TriangleSurface>();

            // Cells are visited from the top row down (the order of SelectedCells differs between
            // platforms). The first cell met in each column supplies the value, and every later
            // selected cell in that column is overwritten with it. Two selected rows in one column
            // give one source and one target.
            foreach (DataGridViewCell cell in dataGridPoints.SelectedCells.Cast<DataGridViewCell>().OrderBy(c => c.RowIndex))
            {
                // Header cells report an index of -1 and hold no point value.
                if (cell.ColumnIndex == -1 || cell.RowIndex == -1)
                {
                    continue;
                }

                // The column's Tag says which point property the column edits. Columns whose Tag
                // is not a PointProperties value are skipped.
                object pointProperty = dataGridPoints.Columns[cell.ColumnIndex].Tag;

                if (!(pointProperty is PointProperties property))
                {
                    continue;
                }

                if (pointsChanged.ContainsKey(property))
                {
                    // Grid rows past the end of the model's point list are skipped, so indexing
                    // Points cannot go out of range.
                    if (dtmScene.ForegroundModel.Points.Count <= cell.RowIndex)
                    {
                        continue;
                    }

                    DTMPoint point = dtmScene.ForegroundModel.Points[cell.RowIndex];
                    // Features are gathered before the update so that the collections the point
                    // belonged to before the change are rebuilt as well.
                    point.GetPointFeatures(ref pointsToRedraw);
                    point.GetLineFeatures(ref linesToRedraw);
                    point.GetSurfaces(ref surfacesToRedraw);
                    
                    string value = pointsChanged[property];
                    // UpdatePointFromGrid parses the source text into the given property of the
                    // row's point. Its result decides whether features are gathered a second time.
                    if (dtmScene.ForegroundModel.UpdatePointFromGrid(cell.RowIndex, value, property))
                    {
                        // Gathering again after a successful change also picks up the collections
                        // the point belongs to now.
                        point.GetPointFeatures(ref pointsToRedraw);
                        point.GetLineFeatures(ref linesToRedraw);
                        point.GetSurfaces(ref surfacesToRedraw);
                    }
                }
                else
                {
                    // The source cell is only recorded. A null cell value becomes an empty string,
                    // and that empty string is then written into the later cells of the column.
                    pointsChanged.Add(property, cell.Value?.ToString() ?? string.Empty);
                }
            }

            // One rebuild covers every collected part. The scene render and grid invalidate then
            // show the new values.
            dtmScene.ForegroundModel.UpdateModel(pointsToRedraw, linesToRedraw, surfacesToRedraw);

            dtmScene.DoRender();
            dataGridPoints.Invalidate();
        }

        /// <summary>
        /// Moves the scene view to the X and Y of the point in the grid's current row.
        /// </summary>
        private void CenterOnGridPoint()
        {
            if (dtmScene.ForegroundModel == null || dtmScene.ForegroundModel?.Points?.Count <= 0)
            {
                return;
            }

            if (dataGridPoints.CurrentCell == null)
            {
                return;
            }

            int row = dataGridPoints.CurrentCell.RowIndex;

            // The current row may lie past the point list, so it is checked against Points before
            // indexing.
            if (dtmScene.ForegroundModel.Points.Count <= row)
            {
                return;
            }

            DTMPoint point = dtmScene.ForegroundModel.Points[row];

            // FalsePoint entries are not centred on. ZoomExtents leaves them out of the bounds in
            // the same way.
            if (point.Type == PointType.FalsePoint)
            {
                return;
            }

            dtmScene.MoveToLocation(point.X, point.Y);
        }

        /// <summary>
        /// Removes a set of points from the foreground model and rebuilds the geometry they and any
        /// affected neighbours belong to, then resizes the grid.
        /// </summary>
        private void DeletePointsFromModel(HashSet<DTMPoint> pointsToRemove)
        {
            DTM model = dtmScene.ForegroundModel;

            if (model?.Points?.Count <= 0 || pointsToRemove?.Count <= 0)
            {
                return;
            }

            // The wait cursor stays on until the grid has been resized at the end of the method.
            Program.MainForm.Cursor = Cursors.WaitCursor;

            List<PointFeatureCollection> pointsToRedraw = new List<PointFeatureCollection>();
            List<LineFeatureCollection> linesToRedraw = new List<LineFeatureCollection>();
            List<TriangleSurface> surfacesToRedraw = new List<TriangleSurface>();
            // Features are gathered before RemovePoints, while the removed points still refer to
            // their collections and surfaces.
            foreach (DTMPoint point in pointsToRemove)
            {
                point.GetPointFeatures(ref pointsToRedraw);
                point.GetLineFeatures(ref linesToRedraw);
                point.GetSurfaces(ref surfacesToRedraw);
            }

            dtmScene.ForegroundModel.RemovePoints(pointsToRemove);

            // PointsToUpdate, when set, lists further points whose geometry must also be rebuilt.
            // It is set to null afterwards so that a later call does not rebuild the same points
            // again.
            if (dtmScene.ForegroundModel.PointsToUpdate != null)
            {
                foreach (DTMPoint point in dtmScene.ForegroundModel.PointsToUpdate)
                {
                    point.GetPointFeatures(ref pointsToRedraw);
                    point.GetLineFeatures(ref linesToRedraw);
                    point.GetSurfaces(ref surfacesToRedraw);

                }
            }
            dtmScene.ForegroundModel.PointsToUpdate = null;

            // Features are interpreted both before and after the collected parts are rebuilt.
            dtmScene.ForegroundModel.InterpretFeatures();
            dtmScene.ForegroundModel.UpdateModel(pointsToRedraw, linesToRedraw, surfacesToRedraw);
            dtmScene.ForegroundModel.InterpretFeatures();
            dtmScene.DoRender();

            // When every point has been removed, a FalsePoint is added, so the model and the grid
            // row count taken from it keep one row.
            if (dtmScene.ForegroundModel.Points.Count <= 0)
            {
                dtmScene.ForegroundModel.Points.Add(new DTMPoint() { Type = PointType.FalsePoint });
            }

            dataGridPoints.ClearSelection();
            // The virtual grid shows one row per model point, so RowCount must follow the new
            // point count.
            dataGridPoints.RowCount = dtmScene.ForegroundModel.Points.Count;
            dataGridPoints.Invalidate();
            Program.MainForm.Cursor = Cursors.Default;
        }

        #region Control Methods

        /// <summary>
        /// Fits the view to the foreground model's bounds. If the foreground has no points or its
        /// cached bounds are invalid, it uses the combined bounds of the background DTMs, and if no
        /// model supplies bounds it resets the zoom.
        /// </summary>
        private void ZoomExtents()
        {

            // Becomes true once some model has supplied bounds. Otherwise the method ends in
            // ResetZoom.
            bool isValid = false;

            // Set when the foreground model cannot supply bounds, which sends the search on to the
            // background models.
            bool saveMode = false;

            Bounds aggregateBounds = null;

            if (dtmScene.ForegroundModel != null)
            {
                // UpdateBounds marks the cached bounds as stale. They are then rebuilt from every
                // point except FalsePoint entries, stored together with the offset at their
                // centre, and the flag is cleared so the next call uses the cache.
                if (dtmScene.ForegroundModel.UpdateBounds == true)
                {
                    if (dtmScene.ForegroundModel.Points.Count > 0)
                    {

                        aggregateBounds = new Bounds();

                        foreach (DTMPoint point in dtmScene.ForegroundModel.Points)
                        {

                            if (point.Type != PointType.FalsePoint)
                            {
                                aggregateBounds.Update(point);
                            }

                        }

                        isValid = true;

                        dtmScene.ForegroundModel.Bounds = aggregateBounds;
                        dtmScene.ForegroundModel.ModelOffset = aggregateBounds.Center;
                        dtmScene.ForegroundModel.UpdateBounds = false;

                        dtmScene.ForegroundModel.RenderModel();

                    }
                    else
                    {
                        saveMode = true;
                    }

                }
                else
                {
                    // When the cached foreground bounds are valid, neither flag is set here, so
                    // the method goes on to ResetZoom rather than InitializeBounds.
                    if (dtmScene.ForegroundModel.Bounds.IsValid == false)
                    {
                        saveMode = true;
                    }

                }

            }

            // Background bounds are collected into a fresh aggregate. A background DTM contributes
            // either freshly computed bounds or, if it is not stale, its cached bounds when they
            // are valid.
            if ((saveMode == true) && (dtmScene.BackgroundModels != null))
            {

                aggregateBounds = new Bounds();

                // Background entries pair a datasource with its show settings, and only DTM
                // datasources have bounds to use.
                foreach ((Datasource, ShowSettings) backgroundFile in dtmScene.BackgroundModels)
                {

                    // Check if this is a DTM.
                    if (!(backgroundFile.Item1 is DTM currentDTM))
                    {
                        continue;
                    }

                    if (currentDTM.UpdateBounds == true)
                    {

                        // A stale background DTM with no points contributes nothing and keeps its
                        // UpdateBounds flag.
                        if (currentDTM.Points.Count > 0)
                        {

                            Bounds bounds = new Bounds();

                            foreach (DTMPoint point in currentDTM.Points)
                            {

                                if (point.Type != PointType.FalsePoint)
                                {
                                    bounds.Update(point);
                                }

                            }

                            isValid = true;

                            // Each DTM's bounds are merged into the aggregate, so the view covers
                            // all of them together.
                            aggregateBounds.Update(bounds);

                            currentDTM.Bounds = bounds;
                            currentDTM.ModelOffset = bounds.Center;
                            currentDTM.UpdateBounds = false;

                            currentDTM.RenderModel();

                        }

                    }
                    else
                    {

                        if (currentDTM.Bounds.IsValid == true)
                        {
                            aggregateBounds.Update(currentDTM.Bounds);
                            isValid = true;
                        }

                    }

                }

            }

            if (isValid == true)
            {
                if (aggregateBounds == null)
                {
                    aggregateBounds = new Bounds();
                }
                // The view is fitted to the aggregate, and the point indicator is unloaded from
                // the scene.
                dtmScene.InitializeBounds(aggregateBounds);
                dtmScene.UnloadRenderItem(RenderItemType.PointIndicator);
            }
            else
            {
                // No model supplied bounds, so the zoom is reset.
                dtmScene.ResetZoom(true, false);
            }


            dtmScene.DoRender();

        }

        /// <summary>
        /// Starts polygon selection. The current movement and interface modes are ended first, so a
        /// refusal leaves neither one active.
        /// </summary>
        private void SelectByPolygon()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            // This tool works only in the 2D view. In any other view a warning is shown and the
            // button is unchecked.
            if (dtmScene.Is2D == false)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.SelectByPolygon, false);
                return;
            }

            // CanActivateMode decides whether the active control mode allows this interface mode.
            // If it does not, the message names both the requested mode and the blocking one.
            if (CanActivateMode(InterfaceModes.SelectByPolygon))
            {
                CheckModeButton(InterfaceModes.SelectByPolygon, true);
                CurrentInterfaceMode = new SelectPolygonMode(dtmScene);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.SelectByPolygon.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.SelectByPolygon, false);
            }

        }

        /// <summary>
        /// Starts volume-within-polygon mode, with the same 2D and control-mode checks as polygon
        /// selection.
        /// </summary>
        private void VolumeByPolygon()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (dtmScene.Is2D == false)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.VolumeByPolygon, false);
                return;
            }

            if (CanActivateMode(InterfaceModes.VolumeByPolygon))
            {
                CheckModeButton(InterfaceModes.VolumeByPolygon, true);
                CurrentInterfaceMode = new VolumeWithinPolygonMode(dtmScene);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.VolumeByPolygon.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.VolumeByPolygon, false);
            }

        }

        /// <summary>
        /// Puts every foreground point, FalsePoint entries included, into the scene's selection,
        /// starting from an empty selection.
        /// </summary>
        private void SelectAll()
        {

            DeselectAll();
            dtmScene.DoRender();

            if (dtmScene.ForegroundModel == null || dtmScene.ForegroundModel.Points.Count <= 0)
            {
                return;
            }

            foreach (DTMPoint point in dtmScene.ForegroundModel.Points)
            {
                dtmScene.SelectedPointsList.Add(point);
            }

            // The selection render item is rebuilt from SelectedPointsList after all points have
            // been added.
            dtmScene.RedrawSelectedPoints();

        }

        /// <summary>
        /// Replaces the selection with a new empty set rather than clearing the old one, so any
        /// reference still held to the old set keeps its contents.
        /// </summary>
        private void DeselectAll()
        {

            dtmScene.SelectedPointsList = new HashSet<DTMPoint>();
            dtmScene.UnloadRenderItem(RenderItemType.SelectedPoints);
            dtmScene.DoRender();
            // Sets the grid's first flag and invalidates the grid so it repaints against the empty
            // selection.
            dataGridPoints.first = true;
            dataGridPoints.Invalidate();

        }

        /// <summary>
        /// Exports the selected points to GPF, either as they are or after they have been
        /// triangulated.
        /// </summary>
        private void ExportSelected()
        {
            // Export requires the DTM licence that Program.GetDTM checks.
            if (!Program.GetDTM())
            {
                BELMETOMessageBox.Show(Program.Language.DTMLicence, Program.Language.LicenceError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (dtmScene.SelectedPointsList == null || dtmScene.SelectedPointsList.Count <= 0)
            {
                BELMETOMessageBox.Show(Program.Language[""], Program.Language[""], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The temporary model holds the selected point objects themselves, in the set's
            // enumeration order.
            DTM model = new DTM();
            model.Points = dtmScene.SelectedPointsList.ToList();

            DialogResult dialogResult = BELMETOMessageBox.Show(
                    "Do you want to triangulate the selected points before exporting?",
                    "DTM Map",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Information
                );

            if (dialogResult == DialogResult.Yes)
            {
                // Triangulation runs on a second model built from each point's DeepCopy result,
                // not on the selected point objects.
                DTM modelCopy = new DTM();
                foreach (DTMPoint point in model.Points)
                {
                    modelCopy.Points.Add(point.DeepCopy());
                }

                // The features dictionary is set up from the application settings only when the
                // copy does not have one yet, because InterpretFeatures runs next.
                if (modelCopy.FeaturesDictionary == null)
                {
                    modelCopy.SetupFeatures(ApplicationSettings.Feature.FeaturesDictionary, ApplicationSettings.Window.FeaturesPath);
                }

                modelCopy.InterpretFeatures();
                modelCopy.TriangulateModel(false);
                modelCopy.ExportToGPF();
                return;
            }

            model.ExportToGPF();
        }


        /// <summary>
        /// Rebuilds the foreground model's triangulation, clears the render items of the old
        /// surfaces, and then reloads the new surfaces and the grid.
        /// </summary>
        private void Triangulate()
        {
            if (dtmScene.ForegroundModel == null || dtmScene.ForegroundModel.IsEmpty)
            {
                return;
            }

            // When more than one triangle already exists, the user must confirm before they are
            // replaced. This prompt comes before the point-count check, so a confirmed run with
            // fewer than three points still does nothing.
            if (dtmScene.ForegroundModel.Triangles != null && dtmScene.ForegroundModel.Triangles.Count > 1)
            {
                DialogResult retry = BELMETOMessageBox.Show(Program.Language["MB_0223"] + "\r\n" + Program.Language["MB_0224"], Program.Language.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                if (retry != DialogResult.Yes)
                {
                    return;
                }
            }

            // A triangle needs at least three points.
            if (dtmScene.ForegroundModel.Points.Count < 3)
            {
                return;
            }

            // The render items of the old surfaces are deleted through the main form before the
            // model is triangulated again.
            if (dtmScene.ForegroundModel.Surfaces != null)
            {
                foreach (TriangleSurface surface in dtmScene.ForegroundModel.Surfaces)
                {
                    if (surface.RenderItem != null)
                    {
                        Program.MainForm.DeleteSharedRenderItem(surface.RenderItem);
                    }
                }
            }

            Program.MainForm.Cursor = Cursors.WaitCursor;

            (bool, string) result = dtmScene.ForegroundModel.TriangulateModel(false);

            // TriangulateModel returns a success flag and a message. The message is shown only on
            // failure, inserted into the error text.
            if (result.Item1 == true)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0230"], Program.Language["MB_0231"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0232"], result.Item2), Program.Language["MB_0233"], MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            GC.Collect();

            if (dtmScene.ForegroundModel.Surfaces != null)
            {
                // Each surface is passed to UpdateModel after triangulation.
                foreach (TriangleSurface surface in dtmScene.ForegroundModel.Surfaces)
                {
                    dtmScene.ForegroundModel.UpdateModel(surface);
                }
            }

            Program.FileController.UpdateModel(dtmScene.ForegroundModel);

            // Setting RowCount to zero first drops every existing grid row before the count is
            // restored, so all rows are created again for the new model.
            dataGridPoints.RowCount = 0;
            dataGridPoints.RowCount = dtmScene.ForegroundModel.Points.Count();

            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Starts zoom-window mode, which needs the 2D view and no active control mode.
        /// </summary>
        private void ZoomWindow()
        {
            if (dtmScene.Is2D == false)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(MovementModes.ZoomWindow, false);
                return;
            }

            if (CurrentControlMode == null)
            {
                // The previous movement mode is ended before the new one is checked and assigned.
                UncheckLastMovementMode(true);
                CheckModeButton(MovementModes.ZoomWindow, true);
                CurrentMovementMode = new ZoomWindowMode(dtmScene);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], MovementModes.ZoomWindow.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Starts rotate mode when no control mode is active. An active polygon selection is ended
        /// first and the scene re-rendered, while any other interface mode stays active.
        /// </summary>
        private void Rotate()
        {
            if (CurrentControlMode == null)
            {

                if (CurrentInterfaceMode != null)
                {
                    if (CurrentInterfaceMode.Mode == InterfaceModes.SelectByPolygon)
                    {
                        UncheckLastInterfaceMode();
                        dtmScene.DoRender();
                    }

                }


                UncheckLastMovementMode(true);
                CheckModeButton(MovementModes.Rotate, true);
                CurrentMovementMode = new RotateMode(dtmScene);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], MovementModes.Rotate.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Switches the control mode to street view, ending the current movement or interface mode
        /// if the new control mode bans it.
        /// </summary>
        private void StreetView()
        {
            UncheckLastControlMode();
            CheckModeButton(ControlModes.StreetView, true);
            CurrentControlMode = new StreetViewMode(dtmScene);

            if (CurrentMovementMode != null && CurrentControlMode.BannedMovementModes.Contains(CurrentMovementMode.Mode))
            {
                UncheckLastMovementMode(false);
            }

            if (CurrentInterfaceMode != null && CurrentControlMode.BannedInterfaceModes.Contains(CurrentInterfaceMode.Mode))
            {
                UncheckLastInterfaceMode();
            }

            // The buttons of every mode the control mode bans are disabled, not only those of the
            // modes that were active.
            foreach (InterfaceModes mode in CurrentControlMode.BannedInterfaceModes)
            {
                EnableDisableButton(mode, false);
            }

            foreach (MovementModes mode in CurrentControlMode.BannedMovementModes)
            {
                EnableDisableButton(mode, false);
            }

            // Clearing ActiveControl takes keyboard focus away from the view's child controls.
            ActiveControl = null;
        }

        /// <summary>
        /// Starts drive-through mode, which needs a current alignment and a successful
        /// StartDriveThrough.
        /// </summary>
        private void DriveThrough()
        {
            if (Program.FileController.CurrentAlignment == null)
            {
                CheckModeButton(ControlModes.DriveThrough, false);

                // Without an alignment the button is unchecked, and the help text returns to that
                // of the movement mode, or failing that the interface mode, that is still active.
                if (CurrentMovementMode != null)
                {
                    Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
                }
                else if (CurrentInterfaceMode != null)
                {
                    Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
                }

                BELMETOMessageBox.Show(Program.Language["MB_0063"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // If StartDriveThrough fails, the modes already active stay unchanged.
            if (dtmScene.StartDriveThrough() == false)
            {
                return;
            }

            UncheckLastControlMode();
            CheckModeButton(ControlModes.DriveThrough, true);
            CurrentControlMode = new DriveThroughMode(dtmScene);

            if (CurrentMovementMode != null && CurrentControlMode.BannedMovementModes.Contains(CurrentMovementMode.Mode))
            {
                UncheckLastMovementMode(false);
            }

            if (CurrentInterfaceMode != null && CurrentControlMode.BannedInterfaceModes.Contains(CurrentInterfaceMode.Mode))
            {
                UncheckLastInterfaceMode();
            }

            foreach (MovementModes mode in CurrentControlMode.BannedMovementModes)
            {
                EnableDisableButton(mode, false);
            }

            foreach (InterfaceModes mode in CurrentControlMode.BannedInterfaceModes)
            {
                EnableDisableButton(mode, false);
            }
        }

        #endregion

        #region Selected Points

        /// <summary>
        /// Deletes the selected points by passing the live selection set to DeletePointsFromModel,
        /// then empties that same set and redraws the selection.
        /// </summary>
        private void DeleteSelectedPoints()
        {
            DeletePointsFromModel(dtmScene.SelectedPointsList);

            dtmScene.ForegroundModel.InterpretFeatures();
            dtmScene.SelectedPointsList.Clear();
            dtmScene.RedrawSelectedPoints();

            dtmScene.DoRender();
        }

        #endregion

        /// <summary>
        /// Starts crossing-line selection, with the same 2D and control-mode checks as polygon
        /// selection.
        /// </summary>
        private void SelectByCrossingLine()
        {
            UncheckLastMovementMode(false);
            UncheckLastInterfaceMode();

            if (dtmScene.Is2D == false)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0204"], Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.CrossingLine, false);
                return;
            }

            if (CanActivateMode(InterfaceModes.CrossingLine))
            {
                CheckModeButton(InterfaceModes.CrossingLine, true);
                CurrentInterfaceMode = new CrossingLineMode(dtmScene);
            }
            else
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0055"], InterfaceModes.CrossingLine.ToString(), CurrentControlMode.Mode.ToString()), Program.Language["MB_0056"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                CheckModeButton(InterfaceModes.CrossingLine, false);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Every OpenGL draw is delegated to the scene.
        /// </summary>
        private void DTMScene_OpenGLDraw(object sender, SharpGL.RenderEventArgs e)
        {
            dtmScene.Draw();
        }

        /// <summary>
        /// An active control mode takes the move together with the interface mode. Mouse
        /// coordinates are updated only when no control mode is active, and a movement mode takes
        /// precedence over an interface mode.
        /// </summary>
        private void DTMScene_MouseMove(object sender, MouseEventArgs e)
        {
            if (CurrentControlMode != null)
            {
                CurrentControlMode.DoMouseMove(e, CurrentInterfaceMode);
                return;
            }

            UpdateMouseCoords(e);

            if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoMouseMove(e);
                return;
            }

            if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoMouseMove(e);
            }
        }

        /// <summary>
        /// The wheel goes to the control mode, then the movement mode, then the interface mode, and
        /// only the first one that is active receives it.
        /// </summary>
        private void DTMScene_MouseWheel(object sender, MouseEventArgs e)
        {

            if (CurrentControlMode != null)
            {
                CurrentControlMode.DoMouseWheel(e, CurrentInterfaceMode);
                return;
            }

            if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoMouseWheel(e);
                return;
            }

            if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoMouseWheel(e);
            }
        }

        /// <summary>
        /// Mouse-up follows the same order as the wheel: control mode, then movement mode, then
        /// interface mode.
        /// </summary>
        private void DTMScene_MouseUp(object sender, MouseEventArgs e)
        {
            if (CurrentControlMode != null)
            {
                CurrentControlMode.DoMouseUp(e, CurrentInterfaceMode);
                return;
            }

            if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoMouseUp(e);
                return;
            }

            if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoMouseUp(e);
            }
        }

        /// <summary>
        /// Under a control mode, a right click opens the show menu when there is no interface mode
        /// or when it is PickPoint. Any other press goes to the control mode.
        /// </summary>
        private void DTMScene_MouseDown(object sender, MouseEventArgs e)
        {

            if (CurrentControlMode != null)
            {

                if (e.Button == MouseButtons.Right)
                {
                    if (CurrentInterfaceMode == null)
                    {
                        DisplayShowMenu(e);
                        return;
                    }

                    if (CurrentInterfaceMode.Mode == InterfaceModes.PickPoint)
                    {
                        DisplayShowMenu(e);
                        return;
                    }
                }

                CurrentControlMode.DoMouseDown(e, CurrentInterfaceMode);
                return;
            } 

            // A movement mode receives every press, right clicks included, so the menu is not
            // offered while one is active.
            if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoMouseDown(e);
                return;
            }

            if (CurrentInterfaceMode != null)
            {

                // In PickPoint mode a right click opens the show menu instead of reaching the
                // mode.
                if ((CurrentInterfaceMode.Mode == InterfaceModes.PickPoint) && (MouseButtons.Right == e.Button))
                {
                    DisplayShowMenu(e);
                    return;
                }

                CurrentInterfaceMode.DoMouseDown(e);
            }
        }

        private void dtmScene_Leave(object sender, EventArgs e)
        {
        }

        #endregion

    }
}
