/*
 * Manages the models in the view's scene: one editable foreground model and a list of background
 * models, which are rendered and listed in a tree. Loading, unloading, replacing and closing a
 * model change the scene's model fields, keep the program's file controller in step, re-render the
 * scene and rebuild the tree. When the foreground is unloaded or closed, a new model takes its
 * place, named with the first unused number and seeded with four false points. The rest builds the
 * feature string list, with optional statistics, and edits the points grid by inserting, deleting
 * and pasting points. After each grid edit, the model updates the features and surfaces that the
 * change touched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Services;
using BELMETO;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using Action = PrileLin.Services.Action;
using SharpGL;

namespace PrileLin.Views
{
    public partial class DTMView : IDTMView
    {
        /// <summary>
        /// Adds a model as a background layer, drawn in black with both lines and points shown. A
        /// null model is ignored. Nothing checks for the same model already being loaded, so each
        /// call adds another entry.
        /// </summary>
        public void LoadBackgroundModel(Datasource model)
        {
            if (model == null)
            {
                return;
            }

            // The list is created on first use, because other members treat a null list as having
            // no background models.
            if (dtmScene.BackgroundModels == null)
            {
                dtmScene.BackgroundModels = new List<(Datasource, ShowSettings)>();
            }

            dtmScene.BackgroundModels.Add((model,
                new ShowSettings {
                    ShowColor = Color.Black,
                    ShowLines = true, ShowPoints = true
                }));

            // The scene is rendered before the tree is rebuilt, so the new layer appears even if
            // the tree update is slow.
            dtmScene.DoRender();

            UpdateModelTree();
        }

        /// <summary>
        /// Matches by reference. If the model is the foreground, the scene drops it and a new
        /// placeholder model takes its place. Otherwise every background entry holding that model
        /// is removed. A model that matches neither leaves everything unchanged.
        /// </summary>
        public void UnloadModel(Datasource model)
        {
            if (model == null)
            {
                return;
            }

            if (dtmScene.ForegroundModel == model)
            {

                // The scene releases the model while it is still the foreground, before the field
                // is cleared.
                dtmScene.UnloadModelFromScene(dtmScene.ForegroundModel);

                var modelBeingRemoved = dtmScene.ForegroundModel;
                dtmScene.ForegroundModel = null;

                if (modelBeingRemoved != null)
                {
                    // Only an empty model is removed from the file controller. A model that holds
                    // data stays among its current files.
                    if (modelBeingRemoved.IsEmpty)
                    {
                        Program.FileController.RemoveFile(modelBeingRemoved);
                    }
                }

                // Finds the first free name made of the localized prefix and a number. Each match
                // bumps the number and restarts the scan from the first file. For example, with
                // files ending in 1 and 2, the first pass hits 1, the second hits 2, and the third
                // finds nothing, so the name ends in 3.
                int newIndex = 1;
                string newName = Program.Language["DM_0030"] + @" " + newIndex;

                bool validName = false;
                while (!validName)
                {
                    // With no file list there is nothing to clash with, so the first candidate
                    // name is taken.
                    if (Program.FileController.CurrentFiles == null)
                    {
                        validName = true;
                        break;
                    }

                    validName = true;

                    foreach (var f in Program.FileController.CurrentFiles)
                    {
                        if (f.Name == newName)
                        {
                            validName = false;
                            newIndex++;
                            newName = Program.Language["DM_0030"] + @" " + newIndex;
                            break;
                        }
                    }
                }

                // The new model gets its feature definitions from the application settings before
                // any points are added.
                dtmScene.ForegroundModel = new DTM {Name = newName};
                dtmScene.ForegroundModel.SetupFeatures(ApplicationSettings.Feature.FeaturesDictionary,
                    ApplicationSettings.Window.FeaturesPath);

                // Seeds four points of type FalsePoint, the same seed CloseFile uses, so the grid
                // opens with four rows.
                dtmScene.ForegroundModel.Points.AddRange(new List<DTMPoint>(4)
                {
                    new DTMPoint {Type = PointType.FalsePoint},
                    new DTMPoint {Type = PointType.FalsePoint},
                    new DTMPoint {Type = PointType.FalsePoint},
                    new DTMPoint {Type = PointType.FalsePoint}
                });

                // Registers the new model so the file controller's list and the window title name
                // it.
                Program.FileController.AddFile(dtmScene.ForegroundModel);
                Parent.Text = dtmScene.ForegroundModel.Name;
                // The cached triangle came from the model just dropped, so it is cleared.
                lastTriFound = null;

                // Setting the row count to zero first makes the grid rebuild its rows even when
                // the new count matches the old one.
                dataGridPoints.RowCount = 0;
                dataGridPoints.RowCount = dtmScene.ForegroundModel.Points.Count;

                dtmScene.DoRender();

                System.GC.Collect();
            }
            else
            {
                if (dtmScene.BackgroundModels != null)
                {
                    // Tuple removal matches on both the model and its settings, which is the entry
                    // at index i, because earlier matches have already been removed. The scene is
                    // rendered and the tree rebuilt after each removal.
                    for (int i = 0; i < dtmScene.BackgroundModels.Count; i++)
                    {
                        var bmodel = dtmScene.BackgroundModels[i];
                        if (bmodel.Item1 == model)
                        {
                            dtmScene.BackgroundModels.Remove(bmodel);
                            dtmScene.UnloadModelFromScene(bmodel.Item1);
                            dtmScene.DoRender();
                            UpdateModelTree();
                            // Removal shifts the next entry into slot i, so the index steps back
                            // and that entry is checked too.
                            i--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// With a null argument, reports whether the foreground holds anything worth keeping:
        /// unsaved changes give true, an empty model gives false, and any other model gives true.
        /// With an argument, tests it with IsTheSameAs against the foreground and then against each
        /// background model.
        /// </summary>
        public bool ContainsFile(Datasource file)
        {
            if (file == null)
            {
                if (dtmScene.ForegroundModel == null)
                {
                    return false;
                }

                if (dtmScene.ForegroundModel.SaveRequired)
                {
                    return true;
                }

                if (dtmScene.ForegroundModel.IsEmpty)
                {
                    return false;
                }

                return true;
            }

            if (dtmScene.ForegroundModel != null &&
                dtmScene.ForegroundModel.IsTheSameAs(file))
            {
                return true;
            }

            if (dtmScene.BackgroundModels != null)
            {
                foreach (var m in dtmScene.BackgroundModels)
                {
                    if (m.Item1 != null && m.Item1.IsTheSameAs(file))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces a loaded model with another. If the old model is the foreground, the new one
        /// goes to LoadForegroundModel. Otherwise the first matching background entry is swapped in
        /// place and keeps its display settings. Null arguments are ignored. The tree is not
        /// rebuilt here.
        /// </summary>
        public void UpdateModel(Datasource oldModel, Datasource newModel)
        {
            if ((oldModel == null) || (newModel == null))
            {
                return;
            }

            if (oldModel.IsTheSameAs(dtmScene.ForegroundModel))
            {
                LoadForegroundModel(newModel);
                return;
            }

            if (dtmScene.BackgroundModels != null)
            {
                for (int i = 0; i < dtmScene.BackgroundModels.Count; i++)
                {
                    var m = dtmScene.BackgroundModels[i];
                    if (m.Item1.IsTheSameAs(oldModel))
                    {
                        // RemoveAt followed by Insert at the same index keeps the layer's drawing
                        // order.
                        dtmScene.BackgroundModels.RemoveAt(i);
                        dtmScene.BackgroundModels.Insert(i, (newModel, m.Item2));

                        dtmScene.DoRender();

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the tree from scratch, on the UI thread. Invoke blocks the calling thread until
        /// the rebuild has run. The foreground group appears only when the foreground has a name.
        /// The background group appears only when at least one entry has a named model. Every
        /// node's Tag holds its Datasource.
        /// </summary>
        public void UpdateModelTree()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdateModelTree(); }));
                return;
            }

            PopulateBackgroundList(0);

            ModelsTreeView.Nodes.Clear();

            var foregroundModelNodes = new TreeNode(Program.Language["DM_0019"]);
            if (dtmScene.ForegroundModel != null &&
                dtmScene.ForegroundModel.Name != null)
            {
                var model = new TreeNode(dtmScene.ForegroundModel.Name) { Tag = dtmScene.ForegroundModel };
                foregroundModelNodes.Nodes.Add(model);
                ModelsTreeView.Nodes.Add(foregroundModelNodes);
            }

            var backgroundModelNodes = new TreeNode(Program.Language["DM_0020"]);
            if (dtmScene.BackgroundModels != null)
            {
                foreach (var m in dtmScene.BackgroundModels)
                {
                    if (m.Item1 != null &&
                        m.Item1.Name != null)
                    {
                        var model = new TreeNode(m.Item1.Name) { Tag = m.Item1 };
                        backgroundModelNodes.Nodes.Add(model);
                    }
                }

                if (backgroundModelNodes.Nodes.Count > 0)
                {
                    ModelsTreeView.Nodes.Add(backgroundModelNodes);
                }
            }

            // Lists the other open files that have a non-empty name and are neither the foreground
            // nor a background model, compared by reference. The group is added only if it has at
            // least one file.
            var otherNodes = new TreeNode(Program.Language["DM_0023"]);
            foreach (var f in Program.FileController.CurrentFiles)
            {
                if (f != null &&
                    f.Name != null && f.Name != "" &&
                    f != dtmScene.ForegroundModel)
                {
                    if (dtmScene.BackgroundModels != null)
                    {
                        bool inBackground = false;
                        foreach (var backgroundModel in dtmScene.BackgroundModels)
                        {
                            if (backgroundModel.Item1 == f)
                            {
                                inBackground = true;
                                break;
                            }
                        }

                        if (inBackground)
                        {
                            continue;
                        }
                    }

                    var model = new TreeNode(f.Name) { Tag = f };
                    otherNodes.Nodes.Add(model);

                }
            }

            if (otherNodes.Nodes.Count > 0)
            {
                ModelsTreeView.Nodes.Add(otherNodes);
            }

            ModelsTreeView.ExpandAll();
            ModelsTreeView.Invalidate();
        }

        public void UpdateView()
        {
            UpdateModelTree();
            dtmScene.DoRender();
        }

        /// <summary>
        /// Reports whether the foreground has unsaved content. fileName is set to the model's name
        /// only when the result is true; otherwise the caller's value is left as it was.
        /// </summary>
        public bool CanSave(ref string fileName)
        {
            if (dtmScene.ForegroundModel == null ||
                dtmScene.ForegroundModel.IsEmpty ||
                !dtmScene.ForegroundModel.SaveRequired)
            {
                return false;
            }

            fileName = dtmScene.ForegroundModel.Name;
            return true;
        }

        /// <summary>
        /// The file controller is told about the model only when the model's own save succeeds. A
        /// failed save returns false and leaves the controller untouched.
        /// </summary>
        public bool SaveModel()
        {
            if (dtmScene.ForegroundModel == null)
            {
                return false;
            }

            if (dtmScene.ForegroundModel.SaveModel())
            {
                Program.FileController.UpdateModel(dtmScene.ForegroundModel);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same as SaveModel, but writes through ExportToGPF, and the file controller is updated
        /// only after that export succeeds.
        /// </summary>
        public bool SaveModelAs()
        {

            if (dtmScene.ForegroundModel == null)
            {
                return false;
            }

            if (dtmScene.ForegroundModel.ExportToGPF())
            {
                Program.FileController.UpdateModel(dtmScene.ForegroundModel);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true once the foreground is replaced by a new empty model, and false when
        /// closing is abandoned. Unlike UnloadModel, the old model is removed from the file
        /// controller even when it holds data.
        /// </summary>
        public bool CloseFile()
        {
            // Closing stops when the model stays loaded: its unsaved changes were kept (Cancel,
            // or a save that did not happen).
            DTM closing = dtmScene.ForegroundModel;
            dtmScene.CloseScene();
            if (closing != null && dtmScene.ForegroundModel == closing)
            {
                return false;
            }

            // Uses the view's own BackgroundModels. When there are none, the combo list and its
            // text are cleared.
            if (((BackgroundModels == null) || (BackgroundModels.Count <= 0)))
            {
                backgroundModelList.Items.Clear();
                backgroundModelList.Text = "";
            }

            DeselectAll();
            

            var modelBeingRemoved = dtmScene.ForegroundModel;
            dtmScene.ForegroundModel = null;
            Program.FileController.RemoveFile(modelBeingRemoved);
            modelBeingRemoved = null;

            int newIndex = 1;
            // The same first-free-name search as in UnloadModel: the number rises until no open
            // file has that name.
            string newName = Program.Language["DM_0030"] + @" " + newIndex;

            bool validName = false;
            while (!validName)
            {
                if (Program.FileController.CurrentFiles == null)
                {
                    validName = true;
                    break;
                }

                validName = true;

                foreach (var f in Program.FileController.CurrentFiles)
                {
                    if (f.Name == newName)
                    {
                        validName = false;
                        newIndex++;
                        newName = Program.Language["DM_0030"] + @" " + newIndex;
                        break;
                    }
                }
            }

            Parent.Text = newName;
            dtmScene.ForegroundModel = new DTM {Name = newName};
            dtmScene.ForegroundModel.SetupFeatures(ApplicationSettings.Feature.FeaturesDictionary,
                ApplicationSettings.Window.FeaturesPath);

            dtmScene.ForegroundModel.Points.AddRange(new List<DTMPoint>(4)
            {
                new DTMPoint {Type = PointType.FalsePoint},
                new DTMPoint {Type = PointType.FalsePoint},
                new DTMPoint {Type = PointType.FalsePoint},
                new DTMPoint {Type = PointType.FalsePoint}
            });

            // The cached triangle belonged to the closed model.
            lastTriFound = null;

            // Zeroing first makes the grid rebuild its rows for the four seed points.
            dataGridPoints.RowCount = 0;
            dataGridPoints.RowCount = dtmScene.ForegroundModel.Points.Count;

            Program.FileController.AddFile(dtmScene.ForegroundModel);

            // Clears the feature lists, since the new model has no features of its own yet.
            UpdateStringList();

            dtmScene.DoRender();

            System.GC.Collect();

            return true;
        }

        /// <summary>
        /// Only the five listed actions do anything; any other action is ignored.
        /// </summary>
        public override void DoToolBarAction(Action action)
        {
            switch (action)
            {
                case Action.SelectAll:
                    SelectAll();
                    break;
                case Action.DeselectAll:
                    DeselectAll();
                    break;
                case Action.SelectByPolygon:
                    SelectByPolygon();
                    break;
                case Action.ZoomExtents:
                    ZoomExtents();
                    break;
                case Action.Redraw:
                    dtmScene.DoRender();
                    break;
            }
        }

        /// <summary>
        /// Shows the world position under the cursor. X and Y are always given when no movement
        /// mode is active. Z stays N/A unless the cursor is over a triangle whose surface has
        /// Contour set and CalcLevelInTri returns something other than -999. While a movement mode
        /// is active, all three read NA.
        /// </summary>
        private void UpdateMouseCoords(MouseEventArgs e)
        {
            Point3D point = dtmScene.GetPointFromScreenPoint(e.X, e.Y);
            string irregularPoint = @"N/A";
            string strCoords = "";

            if (CurrentMovementMode == null)
            {
                if (dtmScene.ForegroundModel.Triangles?.Count > 0)
                {
                    var tri = dtmScene.ForegroundModel.FindTriangle(point.X, point.Y);

                    if (tri != null)
                    {
                        // Remembers the hovered triangle, which UnloadModel and CloseFile later
                        // clear.
                        lastTriFound = tri;

                        if (tri.Surface.Contour)
                        {
                            var level = tri.CalcLevelInTri(point.X, point.Y);
                            if (level != -999)
                            {
                                // Beside the level, shows the surface's index in the model's
                                // Surfaces list and its name.
                                irregularPoint = ApplicationSettings.Window.GetDecimalString(level) + ", Surface: " +
                                                 dtmScene.ForegroundModel.Surfaces.IndexOf(tri.Surface) + ", " +
                                                 tri.Surface.Name;
                            }
                        }
                    }
                }

                strCoords = "X: " + ApplicationSettings.Window.GetDecimalString(point.X) + ", Y: " +
                            ApplicationSettings.Window.GetDecimalString(point.Y)
                            + ", Z: " + irregularPoint;
            }
            else
            {
                strCoords = "X: NA, Y: NA, Z: NA";
            }

            ViewContainer?.UpdateCoords(strCoords);

            // The infinity checks also skip NaN, since NaN compares false with both bounds. When
            // chainage and offset cannot be found, 1e20 is sent for both.
            if (Program.FileController.CurrentAlignment != null && point.X < double.PositiveInfinity && point.X > double.NegativeInfinity)
            {
                var chainageOffset = new AlignmentVector5();
                if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(point, ref chainageOffset))
                {
                    ViewContainer?.UpdateChOffset(chainageOffset.chainage, chainageOffset.offset, "");
                }
                else
                {
                    ViewContainer?.UpdateChOffset(1e20, 1e20, "");
                }
            }
        }

        private void DisplayShowMenu(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds three parallel collections: stringList, the list box and stringList2. Row index
        /// i refers to the same feature in all three. With CalcStats false, line rows show "-" in
        /// both statistic columns.
        /// </summary>
        private void UpdateStringList(bool CalcStats = false)
        {
            if (stringList != null)
            {
                stringList.Clear();
            }

            stringList = new List<object>();

            listBoxStringList.Items.Clear();
            stringList2.Items.Clear();

            // Returns early only when both the point and line feature collections are empty,
            // leaving the three lists cleared.
            if ((dtmScene.ForegroundModel.PointFeatures?.Count <= 0) &&
                (dtmScene.ForegroundModel.LineFeatures.Count <= 0))
            {
                return;
            }

            var featureDict = new Dictionary<string, object>();

            foreach (string key in dtmScene.ForegroundModel.PointFeatures.Keys)
            {
                var featureCollection = dtmScene.ForegroundModel.PointFeatures[key];
                if (!featureDict.ContainsKey(key))
                {
                    featureDict.Add(featureCollection.ToString(), featureCollection);
                }
            }

            // Line feature names come from FeatureItems and then CADFeatureItems. The first entry
            // stored under a name wins, and it stands for the first line string with that name.
            // Empty lists are skipped.
            foreach (string key in dtmScene.ForegroundModel.LineFeatures.Keys)
            {
                var featureCollection = dtmScene.ForegroundModel.LineFeatures[key];

                if (featureCollection.FeatureItems != null)
                {
                    foreach (string fkey in featureCollection.FeatureItems.Keys)
                    {
                        if (featureDict.ContainsKey(fkey))
                        {
                            continue;
                        }

                        var lineString = featureCollection.FeatureItems[fkey];
                        if (lineString?.Count <= 0)
                        {
                            continue;
                        }

                        featureDict.Add(fkey, lineString.First());
                    }
                }

                if (featureCollection.CADFeatureItems != null)
                {
                    foreach (string fkey in featureCollection.CADFeatureItems.Keys)
                    {
                        if (featureDict.ContainsKey(fkey))
                        {
                            continue;
                        }

                        var lineString = featureCollection.CADFeatureItems[fkey];
                        if (lineString?.Count <= 0)
                        {
                            continue;
                        }

                        featureDict.Add(fkey, lineString.First());
                    }
                }
            }

            // Names are sorted, then "Undefined Feature" is moved to the top if it is present.
            var featureNameList = featureDict.Keys.ToList();
            featureNameList.Sort();

            if (featureNameList.Contains("Undefined Feature"))
            {
                featureNameList.Remove("Undefined Feature");
                featureNameList.Insert(0, "Undefined Feature");
            }

            listBoxStringList.BeginUpdate();
            int index = -1;

            foreach (string featureName in featureNameList)
            {
                index++;
                object featureType = featureDict[featureName];

                stringList.Add(featureType);
                listBoxStringList.Items.Add(featureType);
                stringList2.Items.Add(featureType.ToString());

                if (featureType is LineFeatureItem)
                {
                    var item = (LineFeatureItem)featureType;
                    var featureCollection = item.FeatureCollection;

                    if (featureCollection != null && featureCollection.FeatureItems != null)
                    {
                        int totalPoints = 0;
                        double totalLength = 0;
                        int fnames = 0;

                        // Counts the line strings with this name, their total points, and their
                        // length along consecutive points. For example, strings of 3 and 2 points
                        // give a count of 2, 5 points, and the length of 2 + 1 segments.
                        if (CalcStats)
                        {
                            List<LineFeatureItem> items = new List<LineFeatureItem>();
                            if (featureCollection.FeatureItems.TryGetValue(featureName, out items))
                            {
                                foreach (var lineString in items)
                                {
                                    fnames++;
                                    totalPoints += lineString.Points.Count;
                                    for (int i = 0; i < lineString.Points.Count - 1; i++)
                                    {
                                        var pt1 = lineString.Points.ElementAt(i);
                                        var pt2 = lineString.Points.ElementAt(i + 1);
                                        totalLength += pt1.DistanceTo(pt2);
                                    }
                                }
                            }
                        }

                        // A count is appended to the name only when more than one line string
                        // shares it.
                        if (fnames > 1)
                        {
                            stringList2.Items[index].Text += " (" + fnames.ToString() + ")";
                        }

                        if (totalPoints > 0)
                        {
                            stringList2.Items[index].SubItems.Add(totalPoints.ToString());
                        }
                        else
                        {
                            stringList2.Items[index].SubItems.Add(@"-");
                        }

                        if (totalLength > 0)
                        {
                            stringList2.Items[index].SubItems.Add(ApplicationSettings.Window.GetDecimalString(totalLength));
                        }
                        else
                        {
                            stringList2.Items[index].SubItems.Add(@"-");
                        }
                    }
                }
                else if (featureType is CADLineFeatureItem)
                {
                    var item = (CADLineFeatureItem)featureType;
                    var featureCollection = item.FeatureCollection;

                    if (featureCollection != null && featureCollection.FeatureItems != null)
                    {
                        int fnames = 0;
                        double totalLength = 0;

                        // For CAD lines, the length is the straight distance from each item's
                        // start to its end, and the count gets its own column.
                        if (CalcStats)
                        {
                            List<CADLineFeatureItem> items = new List<CADLineFeatureItem>();
                            if (featureCollection.CADFeatureItems.TryGetValue(featureName, out items))
                            {
                                foreach (var lineString in items)
                                {
                                    fnames++;
                                    var pt1 = lineString.StartLine;
                                    var pt2 = lineString.EndLine;
                                    totalLength += pt1.DistanceTo(pt2);
                                }
                            }
                        }

                        if (fnames > 0)
                        {
                            stringList2.Items[index].SubItems.Add(fnames.ToString());
                        }
                        else
                        {
                            stringList2.Items[index].SubItems.Add(@"-");
                        }

                        if (totalLength > 0)
                        {
                            stringList2.Items[index].SubItems.Add(ApplicationSettings.Window.GetDecimalString(totalLength));
                        }
                        else
                        {
                            stringList2.Items[index].SubItems.Add(@"-");
                        }
                    }
                }
                else if (featureType is PointFeatureCollection)
                {
                    var item = (PointFeatureCollection)featureType;
                    stringList2.Items[index].SubItems.Add(item.Points.Count.ToString());
                }
            }

            listBoxStringList.EndUpdate();

            // The handler is detached while the search box is cleared, so clearing it does not
            // trigger a search on the new list.
            EntryStringListSearch.TextChanged -= EntryStringListSearch_TextChanged;
            EntryStringListSearch.Text = "";
            EntryStringListSearch.TextChanged += EntryStringListSearch_TextChanged;

            listBoxStringList.Invalidate();
        }

        /// <summary>
        /// Inserts a FalsePoint before the current row, or appends it when there is no current cell
        /// or the row lies past the last point. For example, with five points and row 2 current,
        /// the new point takes index 2 and the old point at 2 moves to 3. The model is marked as
        /// needing a save.
        /// </summary>
        private void InsertPointIntoGrid()
        {
            if ((dtmScene.ForegroundModel == null) ||
                (dtmScene.ForegroundModel.Points == null))
            {
                return;
            }

            var newPoint = new DTMPoint { Type = PointType.FalsePoint };

            if (dataGridPoints.CurrentCell != null)
            {
                int index = dataGridPoints.CurrentCell.RowIndex;

                if (dtmScene.ForegroundModel.Points.Count <= index)
                {
                    dtmScene.ForegroundModel.Points.Add(newPoint);
                    dtmScene.ForegroundModel.SaveRequired = true;
                }
                else
                {
                    dtmScene.ForegroundModel.Points.Insert(index, newPoint);
                    dtmScene.ForegroundModel.SaveRequired = true;
                }
            }
            else
            {
                dtmScene.ForegroundModel.Points.Add(newPoint);
                dtmScene.ForegroundModel.SaveRequired = true;
            }

            dataGridPoints.RowCount = dtmScene.ForegroundModel.Points.Count;
            dataGridPoints.Invalidate();
        }

        /// <summary>
        /// Deletes the points in the rows that hold any selected cell. Each row is counted once,
        /// however many of its cells are selected. Point references are taken before any removal,
        /// so removing one point does not shift which points the other row indices pick.
        /// </summary>
        private void DeletePointsFromGrid()
        {
            if ((dtmScene.ForegroundModel == null) ||
                (dtmScene.ForegroundModel.Points?.Count <= 0))
            {
                return;
            }

            if (dataGridPoints.SelectedCells != null)
            {
                var rowsSelected = new List<int>();

                foreach (DataGridViewCell cell in dataGridPoints.SelectedCells)
                {
                    if (!rowsSelected.Contains(cell.RowIndex))
                    {
                        rowsSelected.Add(cell.RowIndex);
                    }
                }

                if (rowsSelected.Count <= 0)
                {
                    return;
                }

                var pointFeaturesList = new List<PointFeatureCollection>();
                var featuresList = new List<LineFeatureCollection>();
                var surfacesList = new List<TriangleSurface>();
                var ptIndexList = new List<DTMPoint>();

                foreach (int i in rowsSelected)
                {
                    if (dtmScene.ForegroundModel.Points.Count > i)
                    {
                        ptIndexList.Add(dtmScene.ForegroundModel.Points[i]);
                    }
                }

                // Collects the point features, line and CAD collections and surfaces each point
                // belongs to before RemovePoint runs, so that UpdateModel can rebuild them
                // afterwards.
                foreach (var pt in ptIndexList)
                {
                    if (pt.PointFeatures != null)
                    {
                        foreach (var pfc in pt.PointFeatures)
                        {
                            if (!pointFeaturesList.Contains(pfc))
                            {
                                pointFeaturesList.Add(pfc);
                            }
                        }
                    }

                    if (pt.LineFeatures != null)
                    {
                        foreach (var lf in pt.LineFeatures)
                        {
                            if (!featuresList.Contains(lf.FeatureCollection))
                            {
                                featuresList.Add(lf.FeatureCollection);
                            }
                        }
                    }

                    if (pt.CADFeatures != null)
                    {
                        foreach (var lf in pt.CADFeatures)
                        {
                            if (!featuresList.Contains(lf.FeatureCollection))
                            {
                                featuresList.Add(lf.FeatureCollection);
                            }
                        }
                    }

                    if (pt.Triangles != null)
                    {
                        foreach (var tri in pt.Triangles)
                        {
                            if ((tri != null) &&
                                (tri.Surface != null) &&
                                (!surfacesList.Contains(tri.Surface)))
                            {
                                surfacesList.Add(tri.Surface);
                            }
                        }
                    }

                    dtmScene.ForegroundModel.RemovePoint(pt);
                }

                // Points that the model has queued in PointsToUpdate also add their features and
                // surfaces. The queue is cleared once it has been read.
                if (dtmScene.ForegroundModel.PointsToUpdate != null)
                {
                    foreach (var pt in dtmScene.ForegroundModel.PointsToUpdate)
                    {
                        pt.GetPointFeatures(ref pointFeaturesList);
                        pt.GetLineFeatures(ref featuresList);
                        pt.GetSurfaces(ref surfacesList);
                    }
                }

                dtmScene.ForegroundModel.PointsToUpdate = null;

                dtmScene.ForegroundModel.UpdateModel(pointFeaturesList, featuresList, surfacesList);

                dtmScene.DoRender();

                // When every point has been deleted, one false point is added so the grid keeps a
                // row.
                if (dtmScene.ForegroundModel.Points.Count <= 0)
                {
                    dtmScene.ForegroundModel.Points.Add(new DTMPoint { Type = PointType.FalsePoint });
                }

                dataGridPoints.ClearSelection();
                dataGridPoints.RowCount = dtmScene.ForegroundModel.Points.Count;
                dataGridPoints.Invalidate();

                // Selection goes back to the current column, on the last row in the collected
                // list, which follows the order of SelectedCells. It is moved back to the last row
                // when that row is now past the end.
                int currCellIndex = dataGridPoints.CurrentCell.ColumnIndex;
                int currCellIndexY = rowsSelected.Last();

                if (dataGridPoints.RowCount <= currCellIndexY)
                {
                    currCellIndexY = dataGridPoints.RowCount - 1;
                }

                if (currCellIndexY < 0)
                {
                    return;
                }

                // Failures while moving the current cell or scrolling are ignored; the deletion
                // itself has already happened.
                try
                {
                    dataGridPoints.CurrentCell = dataGridPoints[currCellIndex, currCellIndexY];
                    dataGridPoints.FirstDisplayedScrollingRowIndex = currCellIndexY;
                    dataGridPoints[currCellIndex, currCellIndexY].Selected = true;
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Pastes tab-separated clipboard text from the current cell onward. Line j goes to point
        /// startY + j, and false points are appended when the text runs past the last point. Values
        /// fill visible columns from startX, with hidden columns skipped. For example, with startX
        /// 1 and column 2 hidden, "a" and "b" land in columns 1 and 3. Values past the last column
        /// are dropped.
        /// </summary>
        private void PasteDataIntoGrid()
        {
            if ((dataGridPoints.CurrentCell == null) ||
                (dtmScene.ForegroundModel == null))
            {
                return;
            }

            int startY = dataGridPoints.CurrentCell.RowIndex;
            int startX = dataGridPoints.CurrentCell.ColumnIndex;

            if (!Clipboard.ContainsText())
            {
                return;
            }

            string clipboardText = Clipboard.GetText();
            // Lines are split on CRLF or LF (the grid's own copy ends its lines with the
            // platform's newline). The empty piece after a final newline is dropped below, but an
            // empty line in the middle still writes one empty value.
            var lines = clipboardText.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);

            var pointFeaturesList = new List<PointFeatureCollection>();
            var featuresList = new List<LineFeatureCollection>();
            var surfacesList = new List<TriangleSurface>();

            for (int j = 0; j < lines.Length; j++)
            {
                string line = lines[j];
                if (j == lines.Length - 1 && line == "")
                {
                    break;
                }

                string[] values = line.Split(new string[] { "\t" }, StringSplitOptions.None);

                DTMPoint currentPoint = null;

                if (dtmScene.ForegroundModel.Points.Count <= startY + j)
                {
                    currentPoint = new DTMPoint { Type = PointType.FalsePoint };
                    dtmScene.ForegroundModel.Points.Add(currentPoint);
                }
                else
                {
                    currentPoint = dtmScene.ForegroundModel.Points[startY + j];
                }

                // Counts visible columns skipped as well as values, so each value goes to the next
                // visible column.
                int displacementIndexForValue = -1;
                for (int i = 0; i < values.Length; i++)
                {
                    displacementIndexForValue++;
                    var value = values[i];

                    if (dataGridPoints.Columns.Count > startX + displacementIndexForValue)
                    {
                        DataGridViewColumn column = dataGridPoints.Columns[startX + displacementIndexForValue];
                        while (!column.Visible)
                        {
                            displacementIndexForValue++;
                            if (dataGridPoints.Columns.Count <= startX + displacementIndexForValue)
                            {
                                column = null;
                                break;
                            }

                            column = dataGridPoints.Columns[startX + displacementIndexForValue];
                        }

                        if (column != null)
                        {
                            object tag = column.Tag;
                            // Only columns whose Tag is a PointProperties value take a pasted
                            // value; other columns get nothing.
                            if (tag is PointProperties pointProperties)
                            {
                                var propType = pointProperties;
                                // When the label changes, the features the point belongs to are
                                // gathered before the update, so the collections it leaves are
                                // rebuilt as well.
                                if ((propType == PointProperties.Label) &&
                                    (value != currentPoint.PointLabel))
                                {
                                    currentPoint.GetPointFeatures(ref pointFeaturesList);
                                    currentPoint.GetLineFeatures(ref featuresList);
                                }

                                // Only when UpdatePointFromGrid reports a change are the point's
                                // current features and surfaces added to the update lists.
                                if (dtmScene.ForegroundModel.UpdatePointFromGrid(
                                    dtmScene.ForegroundModel.Points.IndexOf(currentPoint), value,
                                    propType))
                                {
                                    currentPoint.GetPointFeatures(ref pointFeaturesList);
                                    currentPoint.GetLineFeatures(ref featuresList);
                                    currentPoint.GetSurfaces(ref surfacesList);
                                }
                            }
                        }
                    }
                }
            }

            // Points the model has queued in PointsToUpdate join the update lists. The queue is
            // then cleared, so the next edit starts empty.
            if (dtmScene.ForegroundModel.PointsToUpdate != null)
            {
                foreach (var pt in dtmScene.ForegroundModel.PointsToUpdate)
                {
                    pt.GetPointFeatures(ref pointFeaturesList);
                    pt.GetLineFeatures(ref featuresList);
                    pt.GetSurfaces(ref surfacesList);
                }
            }

            dtmScene.ForegroundModel.PointsToUpdate = null;

            dtmScene.ForegroundModel.UpdateModel(pointFeaturesList, featuresList, surfacesList);

            dtmScene.DoRender();

            // The grid grows to cover any points appended by the paste.
            dataGridPoints.RowCount = dtmScene.ForegroundModel.Points.Count;
            dataGridPoints.Invalidate();
        }
    }
}
