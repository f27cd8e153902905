/*
 * Keeps the user's own geometry (lines, coded points, selection and deselection zones, filtered
 * points) in step with the loaded point-cloud octree and its two scenes. Geometry comes in from a
 * backup file or a chosen .pcdat file and goes out through a writer that first moves the previous
 * file aside as a .backup copy. After each load, object IDs are reset to their list positions and
 * zone bounds are rebuilt against the cloud's bounds B. The union of selection-zone bounds then
 * goes to RedrawSelection, which recounts the selected scene on the shared filter worker. Loading,
 * saving and picking require CurrentOctree to be set first, and SavedUserData records whether the
 * geometry differs from the file last read or written.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Services;
using BELMETO.Services;
using Action = PrileLin.Services.Action;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using PrileLin.Modes;
using PrileLin.Forms;
using BELMETO.Export;
using BELMETO.Import;

namespace PrileLin.Views
{
    /// <summary>
    /// View for base point cloud operations
    /// </summary>
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode,
        IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        /// <summary>
        /// Redraws the temporary line.
        /// </summary>
        public void RedrawTempLine()
        {
            // The old temp-line vertex array is unloaded before the early return, so a null or
            // empty temp line leaves nothing on screen.
            var currentScene = GetCurrentScene();

            // remove the existing vertex array
            currentScene.UnloadRenderItem(RenderItemType.TempLine);

            if (currentScene.TempLine == null || currentScene.TempLine.Points.Count <= 0)
            {
                return;
            }

            // create new vertex array
            int len = currentScene.TempLine.Points.Count * 3;
            // Three floats per point: for example, 4 points give arrays of length 12.
            float[] vertices = new float[len];
            float[] colors = new float[len];
            float[] selectColors = new float[len];
            float red = 0;
            float green = 0;
            float blue = 0;
            float selectRed = 0;
            float selectGreen = 0;
            float selectBlue = 0;

            // Vertices are stored relative to the model's XY centre and are all raised to the top
            // of the model bounds, so the line is drawn flat above the cloud.
            var center = currentScene.ModelBounds.Center;
            double worldX = center.X;
            double worldY = center.Y;
            double worldZ = currentScene.ModelBounds.Max.Z;

            // With no last line feature the colour stays 0,0,0.
            var lastFeature = ApplicationSettings.Feature.LastLineFeature;
            if (lastFeature != null)
            {
                red = lastFeature.R / 255.0f;
                green = lastFeature.G / 255.0f;
                blue = lastFeature.B / 255.0f;
            }

            // The line width comes from the current feature setting on each redraw, so a width
            // change takes effect on the next call.
            currentScene.TempLine.Thickness = ApplicationSettings.Feature.CurrentLineWidth;

            if (ApplicationSettings.Line.UseLineColor)
            {
                selectRed = red;
                selectGreen = green;
                selectBlue = blue;
            }
            else
            {
                selectRed = ApplicationSettings.Line.PointColor.R / 255.0f;
                selectGreen = ApplicationSettings.Line.PointColor.G / 255.0f;
                selectBlue = ApplicationSettings.Line.PointColor.B / 255.0f;
            }

            // set temp points
            for (int a = 0; a < currentScene.TempLine.Points.Count; a++)
            {
                // Index of this point's X component; Y and Z follow it.
                int aa = a * 3;

                Point3D point = currentScene.TempLine.Points[a];

                // Worked example: centre (100, 200), max Z 50 and point (103, 198, 7) give the
                // vertex (3, -2, 50); the point's own Z is dropped.
                vertices[aa + 0] = (float)(point.X - worldX);
                vertices[aa + 1] = (float)(point.Y - worldY);
                vertices[aa + 2] = (float)worldZ;

                // Every vertex gets the same colour, so the whole line shows in one colour.
                colors[aa + 0] = red;
                colors[aa + 1] = green;
                colors[aa + 2] = blue;

                selectColors[aa + 0] = selectRed;
                selectColors[aa + 1] = selectGreen;
                selectColors[aa + 2] = selectBlue;
            }

            // load vertex array
            currentScene.LoadRenderItem(RenderItemType.TempLine, vertices.Length / 3, vertices, colors);

            // redraw dialog
            currentScene.DoRender();
        }

        /// <summary>
        /// Redraws the lines.
        /// </summary>
        public void RedrawLines()
        {
            PCScene scene = GetCurrentScene();

            scene.DoRender();
        }

        /// <summary>
        /// Redraws the points.
        /// </summary>
        public void RedrawPoints()
        {
            GetCurrentScene().DoRender();
        }

        /// <summary>
        /// Updates the decimals.
        /// </summary>
        public void UpdateDecimals()
        {
            // Re-assigns the settings object and refreshes so the property grid redraws its
            // values, including decimal formatting, from the current settings.
            propertyMainScene.SelectedObject = settings;
            propertyMainScene.Refresh();
        }

        /// <summary>
        /// Gets the closest point.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <param name="showPopup">whether to show popup.</param>
        public void GetClosestPoint(Point3D point, bool showPopup = false)
        {
            // If no coded point or line vertex exists, these zeros and the empty code are what
            // reach UpdateCurrentPoint.
            double x = 0, y = 0, z = 0;
            byte red = 0, green = 0, blue = 0;
            // minZ holds the smallest squared XY distance found so far, not a height.
            double minZ = double.MaxValue;
            string code = "";

            // look at coded points first
            foreach (CodedPoint codePoint in Geometry.Points)
            {
                // Squared distance in the XY plane only, so Z plays no part and no square root is
                // needed to compare.
                double mag = ((codePoint.X - point.X) * (codePoint.X - point.X) +
                              (codePoint.Y - point.Y) * (codePoint.Y - point.Y)
                             );

                // The strict comparison keeps the first candidate on a tie, so a coded point wins
                // over a line vertex at the same distance.
                if (mag < minZ)
                {
                    x = codePoint.X;
                    y = codePoint.Y;
                    z = codePoint.Z;
                    red = codePoint.Color.R;
                    green = codePoint.Color.G;
                    blue = codePoint.Color.B;
                    minZ = mag;
                    code = codePoint.Code;
                }
            }

            // Example: for a query at (0,0), a coded point at (3,4) scores 25, and a line vertex
            // at (1,1) scores 2 and replaces it.
            foreach (Line line in Geometry.Lines)
            {
                if (line.Points != null)
                {
                    foreach (Point3D linePoint in line.Points)
                    {
                        // A line vertex takes its colour and code from the line it belongs to.
                        double mag = ((linePoint.X - point.X) * (linePoint.X - point.X) +
                                      (linePoint.Y - point.Y) * (linePoint.Y - point.Y)
                                     );

                        if (mag < minZ)
                        {
                            x = linePoint.X;
                            y = linePoint.Y;
                            z = linePoint.Z;
                            red = line.Color.R;
                            green = line.Color.G;
                            blue = line.Color.B;
                            minZ = mag;
                            code = line.Code;
                        }
                    }
                }
            }

            // The nearest point of either kind is passed on with its colour and code.
            UpdateCurrentPoint(x, y, z, red, green, blue, true, code, showPopup);
        }

        /// <summary>
        /// Does the branch lines
        /// </summary>
        /// <param name="breakLine">The break line.</param>
        public void DoBreakLines(Line breakLine)
        {
        }

        /// <summary>
        /// Loads from a backup.
        /// </summary>
        public void LoadFromBackup()
        {
            // The finally block marks user data and chainages as saved on every path out of this
            // method, including the early returns and the catch.
            try
            {
                Cursor = Cursors.WaitCursor;

                var path = ApplicationSettings.Window.BackupPath;
                // If no backup file exists, no load starts.
                if (File.Exists(ApplicationSettings.Window.BackupPath))
                {
                    BinReader reader = new BinReader(ApplicationSettings.Window.BackupPath);
                    // A failed read is reported and ends the restore before any octree is created.
                    if (!reader.ReadFile())
                    {
                        BELMETOMessageBox.Show(Program.Language["MB_0041"], Program.Language["MB_0036"],
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        return;
                    }

                    // The project worker is shared, so a restore is refused while another project
                    // job is running.
                    if (WorkerPool.ProjectWorker.IsBusy)
                    {
                        BELMETOMessageBox.Show(Program.Language["MB_0034"], "PrileLin", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return;
                    }

                    string name = Path.GetFileNameWithoutExtension(reader.PointCloudFile);
                    Program.MainForm.StartProgressBar(Program.Language["MB_0153"], true);

                    // create octree
                    CurrentOctree = new Octree(reader.PointCloudFile);
                    CurrentOctree.IntensityConverter = ApplicationSettings.PointCloud.IntensityConverter;

                    WorkerPool.ProjectWorkerDoWork = (s, e) =>
                    {
                        // Reading the octree state from disk runs off the UI thread.
                        CurrentOctree.LoadStateFromDisk();
                    };

                    WorkerPool.ProjectWorkerCompleted = (s, e) =>
                    {
                        // The handlers unhook themselves, so a later run on the same shared worker
                        // does not fire this restore again.
                        WorkerPool.ProjectWorker.DoWork -= WorkerPool.ProjectWorkerDoWork;
                        WorkerPool.ProjectWorker.RunWorkerCompleted -= WorkerPool.ProjectWorkerCompleted;

                        // CloseLock and IsClosed keep this completion from touching controls after
                        // the main form has closed.
                        lock (Program.MainForm.CloseLock)
                        {
                            if (Program.MainForm.IsClosed)
                            {
                                return;
                            }

                            // Both scenes show the restored octree, as LoadForegroundModel sets them.
                            originalDataControl.ForegroundModel = CurrentOctree;
                            selectedDataControl.ForegroundModel = CurrentOctree;

                            // On a worker error the cloud path is cleared so no stale path is kept
                            // for the failed cloud.
                            if (e.Error != null)
                            {
                                Cursor = Cursors.Default;
                                Program.MainForm.EndProgressBar();

                                ApplicationSettings.Window.CloudPath = null;
                                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"],
                                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                            // set overall clipping box
                            B = CurrentOctree.TightBounds;

                            // set number of points in original scene
                            originalDataControl.PointsCount = CurrentOctree.NumAccepted;
                            // The original point count is copied into the settings shown in the
                            // property grid.
                            settings.originalPoints = originalDataControl.PointsCount;
                            propertyMainScene.SelectedObject = settings;

                            SetUpOriginalDataScene();

                            // CloudPath records the octree's work directory, which the open and
                            // save dialogs use as their starting folder.
                            ApplicationSettings.Window.CloudPath = CurrentOctree.WorkDir;
                            if (CurrentOctree != null)
                            {
                                Program.MainForm.SetupTitle(CurrentOctree.Name);
                            }

                            // Each list is replaced wholesale by the reader's list, and every
                            // item's ID is reset to its index.
                            Geometry.Lines = reader.Lines;

                            for (int a = 0; a < Geometry.Lines.Count; a++)
                            {
                                Geometry.Lines[a].SetID(a);
                            }

                            Geometry.Points = reader.Points;

                            for (int a = 0; a < Geometry.Points.Count; a++)
                            {
                                Geometry.Points[a].SetID(a);
                            }

                            Geometry.SelectionZones = reader.SelectionZones;

                            for (int a = 0; a < Geometry.SelectionZones.Count; a++)
                            {
                                Geometry.SelectionZones[a].SetID(a);
                            }

                            Geometry.DeselectionZones = reader.DeselectionZones;

                            for (int a = 0; a < Geometry.DeselectionZones.Count; a++)
                            {
                                Geometry.DeselectionZones[a].SetID(a);
                            }

                            // set filtered points
                            selectedDataControl.FilteredPoints = reader.FilteredPoints;

                            // update stray zones
                            foreach (ZonePolygon zone in Geometry.SelectionZones)
                            {
                                // Zones whose bounds are not valid are bounded against the cloud
                                // box B.
                                if (!zone.Bounds.IsValid)
                                {
                                    zone.CalculateBounds(B);
                                }
                            }

                            foreach (ZonePolygon zone in Geometry.DeselectionZones)
                            {
                                if (!zone.Bounds.IsValid)
                                {
                                    zone.CalculateBounds(B);
                                }
                            }

                            // Only selection zones widen the redraw bounds; deselection zones are
                            // not included.
                            Bounds zoneBounds = new Bounds();
                            foreach (ZonePolygon zone in Geometry.SelectionZones)
                            {
                                zoneBounds.Update(zone.Bounds);
                            }

                            // RedrawSelection recounts the selected scene on the filter worker.
                            // The count copied just below is the value at this moment, before that
                            // worker finishes.
                            RedrawSelection(zoneBounds);

                            settings.selectedPoints = selectedDataControl.PointsCount;
                            propertyMainScene.Refresh();

                            // The loaded point clouds are rebuilt before both scenes render.
                            originalDataControl.UpdatePointClouds();

                            originalDataControl.DoRender();
                            selectedDataControl.DoRender();

                            Cursor = Cursors.Default;

                            Program.MainForm.EndProgressBar();

                            // Periodic backups start only after a successful restore: the first
                            // runs two minutes in and then every five minutes.
                            backupTimer = new System.Threading.Timer(
                                RunBackup,
                                null,
                                TimeSpan.FromMinutes(2), // let everything load first
                                TimeSpan.FromMinutes(5) // time between backups
                            );
                        }
                    };

                    // Hooking both handlers before RunWorkerAsync ensures the completion handler
                    // is in place when the worker ends.
                    WorkerPool.ProjectWorker.DoWork += WorkerPool.ProjectWorkerDoWork;
                    WorkerPool.ProjectWorker.RunWorkerCompleted += WorkerPool.ProjectWorkerCompleted;
                    WorkerPool.ProjectWorker.RunWorkerAsync();
                }
            }
            catch
            {
                // Any exception thrown before the worker starts resets the cursor and progress
                // bar, clears the cloud path and shows the load error.
                Cursor = Cursors.Default;
                Program.MainForm.EndProgressBar();

                ApplicationSettings.Window.CloudPath = null;
                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"],
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                Cursor = Cursors.Default;
                Program.MainForm.EndProgressBar();
                SavedUserData = true;
                SavedChainages = true;
            }
        }

        /// <summary>
        /// Loads in the user data.
        /// </summary>
        public void LoadUserData()
        {
            try
            {
                // User data depends on the loaded cloud: zone bounds fall back to its box and
                // saves record its path, so loading is refused without an octree.
                if (CurrentOctree == null)
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0037"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                OpenFileDialog dialog = new OpenFileDialog();
                // The dialog starts in the cloud folder if one is known, otherwise in the project
                // folder.
                if (ApplicationSettings.Window.CloudPath != null)
                {
                    dialog.InitialDirectory = ApplicationSettings.Window.CloudPath;
                }
                else if (ApplicationSettings.Window.ProjectPath != null)
                {
                    dialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
                }
                dialog.Title = Program.Language["MB_0038"];
                dialog.Filter = "Point Cloud Data (*.pcdat;) | *.pcdat;";
                dialog.Multiselect = false;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The chosen file is checked again here because it could have been removed
                    // after the dialog closed.
                    if (!File.Exists(dialog.FileName))
                    {
                        BELMETOMessageBox.Show(Program.Language["MB_0039"], Program.Language["MB_0040"],
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Existing geometry is replaced, not merged, so the user must confirm. Both No
                    // and Cancel abort.
                    if (Geometry.Points.Count > 0 || Geometry.Lines.Count > 0 || Geometry.SelectionZones.Count > 0 || Geometry.DeselectionZones.Count > 0)
                    {
                        var result = BELMETOMessageBox.Show(Program.Language["MB_0185"], Program.Language["MB_0186"],
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        if (result != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    BinReader reader = new BinReader(dialog.FileName);
                    // A failed read leaves the current geometry untouched, since nothing is
                    // assigned before this check.
                    if (!reader.ReadFile())
                    {
                        BELMETOMessageBox.Show(Program.Language["MB_0041"], Program.Language["MB_0036"],
                            MessageBoxButtons.OK, MessageBoxIcon.Hand);

                        return;
                    }

                    // As in the backup restore, each list is swapped in and its IDs are reset to
                    // the list index.
                    Geometry.Lines = reader.Lines;

                    for (int a = 0; a < Geometry.Lines.Count; a++)
                    {
                        Geometry.Lines[a].SetID(a);
                    }

                    Geometry.Points = reader.Points;

                    for (int a = 0; a < Geometry.Points.Count; a++)
                    {
                        Geometry.Points[a].SetID(a);
                    }

                    Geometry.SelectionZones = reader.SelectionZones;

                    for (int a = 0; a < Geometry.SelectionZones.Count; a++)
                    {
                        Geometry.SelectionZones[a].SetID(a);
                    }

                    Geometry.DeselectionZones = reader.DeselectionZones;

                    for (int a = 0; a < Geometry.DeselectionZones.Count; a++)
                    {
                        Geometry.DeselectionZones[a].SetID(a);
                    }

                    // set filtered points
                    selectedDataControl.FilteredPoints = reader.FilteredPoints;

                    // update stray zones
                    foreach (ZonePolygon zone in Geometry.SelectionZones)
                    {
                        // Zones read without valid bounds take bounds computed against the current
                        // cloud box B.
                        if (!zone.Bounds.IsValid)
                        {
                            zone.CalculateBounds(B);
                        }
                    }

                    foreach (ZonePolygon zone in Geometry.DeselectionZones)
                    {
                        if (!zone.Bounds.IsValid)
                        {
                            zone.CalculateBounds(B);
                        }
                    }

                    // The union of selection-zone bounds limits the area that RedrawSelection
                    // recounts.
                    Bounds zoneBounds = new Bounds();
                    foreach (ZonePolygon zone in Geometry.SelectionZones)
                    {
                        zoneBounds.Update(zone.Bounds);
                    }

                    RedrawSelection(zoneBounds);

                    originalDataControl.DoRender();
                    selectedDataControl.DoRender();

                    // The in-memory data now matches the file just read, which a plain Save then
                    // writes to.
                    SavedUserData = true;
                    // Later plain saves (saveAs false) write back to this file.
                    ApplicationSettings.Window.UserDataFile = dialog.FileName;
                }
            }
            catch (Exception)
            {
                // Any exception during reading or applying is reported with the general load-error
                // message.
                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"],
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Saves the user data.
        /// </summary>
        /// <param name="saveAs">Whether or not we need to save as</param>
        public void SaveUserData(bool saveAs)
        {
            try
            {
                // A save needs the octree because the written file records the cloud's file path.
                if (CurrentOctree == null)
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0042"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return;
                }

                string path = "";
                string backupP = "";
                // A plain save with a known file keeps one previous copy. For example,
                // C:\data\site.pcdat is moved to C:\data\site.backup.
                if (ApplicationSettings.Window.UserDataFile != "" && !saveAs)
                {
                    //pop the backup
                    path = ApplicationSettings.Window.UserDataFile;
                    backupP = Path.GetDirectoryName(path) + "\\" + Path.GetFileNameWithoutExtension(path) + ".backup";

                    if (File.Exists(path))
                    {
                        // File.Move throws if the destination exists, so an older .backup is
                        // deleted first.
                        if (File.Exists(backupP))
                        {
                            File.Delete(backupP);
                        }

                        File.Move(path, backupP);
                    }
                }
                else
                {
                    // Save As, or a plain save with no current file, asks for a path; cancelling
                    // returns with nothing written or changed.
                    SaveFileDialog dialog = new SaveFileDialog();
                    if (ApplicationSettings.Window.CloudPath != null)
                    {
                        dialog.InitialDirectory = ApplicationSettings.Window.CloudPath;
                    }
                    else if (ApplicationSettings.Window.ProjectPath != null)
                    {
                        dialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
                    }
                    dialog.Filter = "Point Cloud Data (*.pcdat;) | *.pcdat;";
                    dialog.Title = "Save As";

                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        path = dialog.FileName;
                    }
                    else
                    {
                        return;
                    }
                }

                // remove real time file
                if (File.Exists(path))
                {
                    File.Delete(path);
                }

                // write out file
                BinWriter writer = new BinWriter(path, CurrentOctree.FilePath);
                // Each section is written only when it has content. The bool on WriteZones
                // separates selection zones (true) from deselection zones (false).
                if (Geometry.Lines.Count > 0)
                {
                    writer.WriteLines(Geometry.Lines);
                }

                if (Geometry.Points.Count > 0)
                {
                    writer.WritePoints(Geometry.Points);
                }

                if (Geometry.SelectionZones.Count > 0)
                {
                    writer.WriteZones(Geometry.SelectionZones, true);
                }

                if (Geometry.DeselectionZones.Count > 0)
                {
                    writer.WriteZones(Geometry.DeselectionZones, false);
                }

                if (selectedDataControl.FilteredPoints != null && selectedDataControl.FilteredPoints.Count > 0)
                {
                    writer.WriteFilteredPoints(selectedDataControl.FilteredPoints);
                }

                writer.Close();
                // This is set only after Close succeeds. Any failure lands in the catch and leaves
                // the data marked unsaved. The file becomes the one a plain Save writes to.
                SavedUserData = true;
                ApplicationSettings.Window.UserDataFile = path;

                // The success message is shown only after the file is closed and the flags are
                // set.
                BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"],
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                // Any IO or writer failure shows the save-error message, and SavedUserData keeps
                // its previous value.
                BELMETOMessageBox.Show(Program.Language["MB_0045"], Program.Language["MB_0046"],
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Loads the image to scene.
        /// </summary>
        public void LoadImageToScene()
        {
        }

        /// <summary>
        /// Saves the octree.
        /// </summary>
        public void SaveOctree()
        {
            if (CurrentOctree != null)
            {
                // Without an octree this does nothing.
                CurrentOctree.SaveFile();
            }
        }

        /// <summary>
        /// Selects the point.
        /// </summary>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        public void SelectPoint(MouseEventArgs e)
        {
            double x = 0, y = 0, z = 0;
            byte red = 0, green = 0, blue = 0;
            ushort intensity = 0;

            // The ray is cast from the mouse position through the original scene's camera.
            Ray ray = originalDataControl.GetRayFromScreenPoint(e.X, e.Y);

            // The native search fills the coordinates, colour and intensity through the ref
            // arguments and reports whether it found a point.
            bool success = OctreeInterop.FindClosestPoint(ray, CurrentOctree,
                    ref x, ref y, ref z, ref red, ref green, ref blue, ref intensity);

            if (!success)
            {
                return;
            }

            // The picked point is shown as the current point with no code and no popup.
            UpdateCurrentPoint(x, y, z, red, green, blue, false, "", false);

            CloudPoint sPoint = new CloudPoint(x, y, z, red, green, blue, intensity);
            // The list is created lazily on the first pick.
            if (selectedDataControl.SelectedPoints == null)
            {
                selectedDataControl.SelectedPoints = new List<CloudPoint>();
            }

            // A point already in the list, as judged by CloudPoint's equality, is not added or
            // counted twice.
            if (selectedDataControl.SelectedPoints.Contains(sPoint))
            {
                return;
            }

            selectedDataControl.SelectedPoints.Add(sPoint);

            // With no valid bounds yet, the selected scene is set up from the bounds of every
            // picked point.
            if (!selectedDataControl.ModelBounds.IsValid)
            {
                Bounds b = new Bounds();
                foreach (var point in selectedDataControl.SelectedPoints)
                {
                    b.Update(point.X, point.Y, point.Z);
                }
                SetUpSelectedData(b);
            }
            else
            {
                // Otherwise the existing bounds grow to take in the new point and are pushed back
                // into the scene, and redrawSelectedScene flags that a redraw is pending.
                selectedDataControl.ModelBounds.Update(sPoint.X, sPoint.Y, sPoint.Z);

                selectedDataControl.InitializeBounds(selectedDataControl.ModelBounds);

                redrawSelectedScene = true;
            }

            // The count goes up by one per new pick; RedrawSelection adds these points to its zone
            // count later.
            selectedDataControl.PointsCount++;
            selectedDataControl.RedrawSelectedPoints(false);

            // A pick changes the user data, so it is marked unsaved.
            SavedUserData = false;

            selectedDataControl.DoRender();
        }

        /// <summary>
        /// Handles the tool bar action.
        /// </summary>
        /// <param name="action">The action.</param>
        public override void DoToolBarAction(Action action)
        {
            // Each toolbar action maps to one mode or command. Redraw just renders the current
            // scene, and any action not listed does nothing.
            switch (action)
            {
                case Action.AddLine:
                    AddLine();
                    break;
                case Action.AddPoint:
                    AddPoint();
                    break;
                case Action.ClearFilter:
                    RemoveFilter();
                    break;
                case Action.ClearLines:
                    RemoveLines(true);
                    break;
                case Action.ClearPoints:
                    RemovePoints(true);
                    break;
                case Action.DeselectAll:
                    DeselectAll();
                    break;
                case Action.DeselectByPolygon:
                    DeselectByPolygon();
                    break;
                case Action.DriveThrough:
                    DriveThrough();
                    break;
                case Action.Filter:
                    AddFilter();
                    break;
                case Action.LiveSection:
                    CrossSection();
                    break;
                case Action.Pan:
                    Pan();
                    break;
                case Action.PickPoint:
                    PickPoint();
                    break;
                case Action.PointToPoint:
                    PointToPoint();
                    break;
                case Action.Rotate:
                    Rotate();
                    break;
                case Action.SelectAll:
                    SelectAll();
                    break;
                case Action.SelectByPolygon:
                    SelectByPolygon();
                    break;
                case Action.SelectWithinClosedLine:
                    SelectWithinClosedLine();
                    break;
                case Action.SelectPoint:
                    SelectPoint();
                    break;
                case Action.StreetView:
                    StreetView();
                    break;
                case Action.LineToString:
                    LineToString();
                    break;
                case Action.TakeSections:
                    ManageSectionChainages();
                    break;
                case Action.ZoomExtents:
                    ZoomExtents();
                    break;
                case Action.ZoomRealTime:
                    ZoomRealTime();
                    break;
                case Action.ZoomWindow:
                    ZoomWindow();
                    break;
                case Action.Redraw:
                    GetCurrentScene().DoRender();
                    break;
                case Action.DragPoint:
                    DragPoint();
                    break;
                case Action.InsertPointOnLine:
                    InsertPointOnLine();
                    break;
                case Action.DeletePoint:
                    DeletePoint();
                    break;
                case Action.BreakLines:
                    BreakLines();
                    break;
                case Action.DeleteLine:
                    DeleteLine();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Redraws the drive through.
        /// </summary>
        public void RedrawDriveThrough()
        {
            // This only applies in drive-through control mode.
            if (CurrentControlMode != null && CurrentControlMode.Mode == ControlModes.DriveThrough)
            {
                // The view moves to the scene's current CurCH, and the displayed coordinates use
                // the configured horizontal offset.
                PCScene current = GetCurrentScene();
                current.UpdateDriveThrough(current.CurCH);

                ViewContainer.UpdateCoordsFromChOffset(current.CurCH, ApplicationSettings.PointCloud.DriveThroughHorizontalOffset);
            }
        }

        /// <summary>
        /// Redraws the zones.
        /// </summary>
        /// <param name="zones">The zones.</param>
        /// <param name="scene">The scene.</param>
        public void RedrawZones(List<ZonePolygon> zones, PointCloudScene scene)
        {
            // The scene redraws its own zone borders.
            scene.RedrawZoneBorders();
        }

        /// <summary>
        /// Updates the help panel.
        /// </summary>
        public void UpdateHelpPanel()
        {
            // The help panel must implement ISetup, because the cast here has no fallback.
            if (CurrentInterfaceMode != null && CurrentInterfaceMode.HelpPanel != null)
            {
                ((ISetup)CurrentInterfaceMode.HelpPanel).SetupMenu();
            }
        }

        /// <summary>
        /// Adds the line to scene.
        /// </summary>
        /// <param name="line">The line.</param>
        public void AddLineToScene(Line line)
        {
            // Marks the user data unsaved and renders the current scene.
            SavedUserData = false;
            GetCurrentScene().DoRender();
        }

        /// <summary>
        /// Adds the point to scene.
        /// </summary>
        /// <param name="point">The point.</param>
        public void AddPointToScene(CodedPoint point)
        {
            // Marks the user data unsaved and renders the current scene.
            SavedUserData = false;
            GetCurrentScene().DoRender();
        }

        /// <summary>
        /// Redraws the selection.
        /// </summary>
        /// <param name="selectedBounds">The selected bounds.</param>
        /// <param name="isDeselection">Whether or not it's a deselection</param>
        /// <param name="isSelectAll">whether the selction is for select all</param>
        public void RedrawSelection(Bounds selectedBounds, bool isDeselection = false, bool isSelectAll = false)
        {
            // The pending-redraw flag set by SelectPoint is cleared, since this call rebuilds the
            // selected scene.
            redrawSelectedScene = false;
            if (CurrentOctree == null)
            {
                return;
            }

            try
            {
                // load selected view
                SetDownSelectedData();
                // The count restarts at zero. The filter worker's completion adds the zone points,
                // so points counted during set-up are added to it.
                selectedDataControl.PointsCount = 0;
                SetUpSelectedData(selectedBounds, isDeselection);

                // close the current 3d interface
                if (CurrentControlMode != null && GetCurrentScene().Type == SceneType.SELECTION)
                {
                    CurrentControlMode.CloseMode(null, true);
                }

                // The selected scene's GL context is made current so the following redraws build
                // their buffers in the right context.
                selectedDataControl.OpenGL.MakeCurrent();

                selectedDataControl.RedrawFilteredPoints(true);
                selectedDataControl.RedrawSelectedPoints(true);
                selectedDataControl.DoRender();

                selectedDataControl.DoRender();

                // These sentinels show the worker found no point; the completion handler then
                // leaves the matching Z bound unchanged.
                float minZ = float.MaxValue;
                float maxZ = float.MinValue;
                long numPoints = 0;

                // kill the old worker
                if (WorkerPool.FilterWorker.IsBusy)
                {
                    WorkerPool.FilterWorker.CancelAsync();
                }

                // The old run's completion handler runs on the UI thread. Pumping messages lets it
                // run and unhook its handlers before new ones are added, and a cancelled run skips
                // its updates.
                while (WorkerPool.FilterWorker.IsBusy)
                {
                    Application.DoEvents();
                    WorkerPool.FilterWorker.CancelAsync();
                }

                Program.MainForm.StartProgressBar(Program.Language["MB_0152"], true);

                // The lambdas capture minZ, maxZ and numPoints, so the values the worker writes
                // are read by the completion handler.
                WorkerPool.FilterWorkerDoWork = (sender, args) =>
                {
                    // For select-all, every accepted point counts, and the Z range is taken from
                    // the scene bounds without walking the tree.
                    if (isSelectAll)
                    {
                        selectedDataControl.PointsCount = CurrentOctree.NumAccepted;
                        minZ = (float)selectedDataControl.ModelBounds.Min.Z;
                        maxZ = (float)selectedDataControl.ModelBounds.Max.Z;
                        return;
                    }

                    // The octree is walked from its root, gathering the Z range and point count
                    // inside the bounds; passing the worker and its args lets the walk see
                    // cancellation.
                    FindSelectedPoints(selectedBounds, CurrentOctree.Root, ref minZ, ref maxZ, ref numPoints, ref WorkerPool.FilterWorker, ref args, null, true);
                };

                WorkerPool.FilterWorkerCompleted = (sender, args) =>
                {
                    // The handlers unhook themselves so the shared filter worker does not carry
                    // them into the next run.
                    WorkerPool.FilterWorker.DoWork -= WorkerPool.FilterWorkerDoWork;
                    WorkerPool.FilterWorker.RunWorkerCompleted -= WorkerPool.FilterWorkerCompleted;

                    lock (Program.MainForm.CloseLock)
                    {
                        if (Program.MainForm.IsClosed)
                        {
                            return;
                        }

                        // A cancelled run changes no bounds or counts, but the progress bar still
                        // ends below.
                        if (!args.Cancelled)
                        {
                            if (minZ != float.MaxValue)
                            {
                                selectedDataControl.ModelBounds.Min.Z = minZ;
                            }

                            if (maxZ != float.MinValue)
                            {
                                selectedDataControl.ModelBounds.Max.Z = maxZ;
                            }

                            // Example: a range of 12.5 to 40 gives Size.Z = 27.5.
                            selectedDataControl.ModelBounds.Size.Z = selectedDataControl.ModelBounds.Max.Z -
                                                                     selectedDataControl.ModelBounds.Min.Z;

                            // A height map colours points by Z, so after the Z range changes, the
                            // loaded nodes are unloaded and drawn again with the new range.
                            if (ApplicationSettings.PointCloud.GetColorType(selectedDataControl.Type) ==
                                ColorType.HeightMap)
                            {
                                foreach (OctreeNode node in CurrentOctree.SelectedLoadedNodes)
                                {
                                    node.IsSelectedRendered = false;
                                }

                                CurrentOctree.SelectedLoadedNodes.Clear();
                                selectedDataControl.UnloadModelFromScene(CurrentOctree);
                                selectedDataControl.UpdatePointClouds();

                                selectedDataControl.RedrawFilteredPoints(false);
                                selectedDataControl.RedrawSelectedPoints(false);
                            }

                            // The zones' points join the filtered and picked points counted before
                            // the worker started.
                            selectedDataControl.PointsCount += numPoints;
                            settings.selectedPoints = selectedDataControl.PointsCount;
                            propertyMainScene.Refresh();

                            selectedDataControl.DoRender();
                        }

                        // Ends the progress bar started before this run, whether or not it was
                        // cancelled.
                        Program.MainForm.EndProgressBar();
                    }
                };

                WorkerPool.FilterWorker.DoWork += WorkerPool.FilterWorkerDoWork;
                WorkerPool.FilterWorker.RunWorkerCompleted += WorkerPool.FilterWorkerCompleted;
                WorkerPool.FilterWorker.RunWorkerAsync();
            }
            catch (Exception e)
            {
                // Exceptions in set-up or in starting the worker are only written to the console.
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Adds the zone to scene.
        /// </summary>
        /// <param name="poly">The poly.</param>
        public void AddZoneToScene(ZonePolygon poly)
        {
            // The new zone's ID is the list count before adding, so IDs keep matching list
            // indices.
            if (poly.IsDeselectionZone)
            {
                poly.SetID(Geometry.DeselectionZones.Count);
                Geometry.DeselectionZones.Add(poly);
            }
            else
            {
                poly.SetID(Geometry.SelectionZones.Count);
                Geometry.SelectionZones.Add(poly);
            }

            // The redraw area starts from the new zone's own bounds, so a deselection zone, not in
            // the selection list, still marks the area to recount. Example: a new zone spanning 0
            // to 10 in X and an existing zone spanning 20 to 30 give 0 to 30.
            Bounds zoneBounds = new Bounds(poly.Bounds.Min, poly.Bounds.Max);
            foreach (ZonePolygon zone in Geometry.SelectionZones)
            {
                zoneBounds.Update(zone.Bounds);
            }

            SavedUserData = false;
            RedrawSelection(zoneBounds, poly.IsDeselectionZone);
        }

        /// <summary>
        /// Clears the user data.
        /// </summary>
        public void ClearUserData()
        {
            // Lines, points and all selection are removed. Nothing is left to lose, so the data
            // counts as saved.
            RemoveLines(false);
            RemovePoints(false);
            DeselectAll();

            SavedUserData = true;
        }

        /// <summary>
        /// Gets the current scene.
        /// </summary>
        /// <returns>scene</returns>
        public PCScene GetCurrentScene()
        {
            // Tab 0 gives the original scene and tab 1 the selected scene; any other index returns
            // this new PCScene, not tied to either control.
            PCScene scene = new PCScene();

            if (tabControlMain.SelectedIndex == 0)
            {
                scene = originalDataControl;
            }
            else if (tabControlMain.SelectedIndex == 1)
            {
                scene = selectedDataControl;
            }

            return scene;
        }

        /// <summary>
        /// Gets all points from original scene or octree.
        /// </summary>
        /// <returns>points</returns>
        public List<CloudPoint> GetAllPoints()
        {
            // Both a missing octree and one with more than 50,000 points give an empty list, so
            // callers cannot tell these cases from a cloud with no points.
            if (CurrentOctree == null)
            {
                return new List<CloudPoint>();
            }

            if (CurrentOctree.NumPoints > 50000)
            {
                return new List<CloudPoint>();
            }

            List<CloudPoint> points = new List<CloudPoint>();
            List<OctreeNode> nodes = new List<OctreeNode>();

            // Every node is gathered and its points loaded from its store, so the whole cloud is
            // read into memory.
            CurrentOctree.Root.GetAllNodes(ref nodes);

            foreach (OctreeNode node in nodes)
            {
                points.AddRange(node.LoadIntoStore());
            }

            return points;
        }

        /// <summary>
        /// Deletes the points from octree.
        /// </summary>
        /// <param name="deleteArea">The delete area.</param>
        public void DeletePointsFromOctree(ClippingBox deleteArea)
        {
            // CurrentOctree is used without a null check, so it must be loaded before this call.
            Cursor = Cursors.WaitCursor;

            // get all relevant nodes
            List<OctreeNode> nodes = new List<OctreeNode>();
            // Only nodes whose bounds meet the delete area are touched.
            CurrentOctree.Root.GetNodesForBounds(deleteArea.Bounds, ref nodes);

            // Deletion runs on up to four nodes at once; each node removes only its own points.
            Parallel.ForEach(nodes, new ParallelOptions { MaxDegreeOfParallelism = 4 }, node =>
            {
                // delete the points
                node.DeletePoints(deleteArea);
            });

            // Rebuilt nodes use the original scene's colour setting.
            ColorType colorType = ApplicationSettings.PointCloud.GetColorType(SceneType.ORIGINAL);
            ColorType colorType2 = ApplicationSettings.PointCloud.GetColorType(SceneType.SELECTION);

            foreach (OctreeNode node in nodes)
            {
                // load again
                if (node.RenderItem != null)
                {
                    Program.MainForm.DeleteSharedRenderItem(node.RenderItem);
                    node.RenderItem = null;

                    node.RenderItem = new SharedRenderItem();
                    node.LoadVertices(colorType);

                    // If loading gave no vertices or colours, the new render item is left without
                    // GPU data.
                    if (node.Vertices != null && node.Colors != null)
                    {
                        // The vertex count is the float count divided by three.
                        Program.MainForm.CreateSharedRenderItem(node.RenderItem, new List<int> { node.Vertices.Length / 3 }, node.Vertices, node.Colors);
                    }
                }
            }

            GetCurrentScene().UpdatePointClouds();

            // The null-conditional comparison is false when there is no current section, so the
            // section clipping box is refreshed only for a section with calculation points, using
            // a synthetic left click.
            if (crossSectionDataControl.CurrentSection?.CalculationPoints.Count > 0)
            {
                UpdateSectionClippingBox(crossSectionDataControl.CurrentSection, GetCurrentScene(), new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 1));
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Exits the 2 d modes.
        /// </summary>
        public void Exit2DModes()
        {
            // Nothing happens when the current scene is 2D or no interface mode is active.
            if (GetCurrentScene().Is2D || CurrentInterfaceMode == null)
            {
                return;
            }

            // right now, we only have the 2d delete area mode
            if (CurrentInterfaceMode.Mode == InterfaceModes.DeleteArea)
            {
                // DeleteArea is the only mode closed here; any other mode stays open.
                CurrentInterfaceMode.CloseMode(true);
            }
        }

        /// <summary>
        /// Redraws the shape.
        /// </summary>
        public void RedrawShape()
        {
        }

        /// <summary>
        /// Updates the shape color.
        /// </summary>
        public void UpdateShapeColor()
        {
            RedrawShape();
        }

        /// <summary>
        /// Updates the shape triangles.
        /// </summary>
        public void UpdateShapeTriangles()
        {
        }

        /// <summary>
        /// Updates the interval.
        /// </summary>
        public void UpdateShapeInterval()
        {
        }
    }
}
