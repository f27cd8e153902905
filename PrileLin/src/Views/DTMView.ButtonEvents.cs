/*
 * Handles the mouse, button, list and paint events of the DTM view, and turns user actions into
 * calls on the scene control dtmScene and on Program.FileController. Right-click menus on the
 * model tree move a datasource between the foreground slot, the scene's background list and the
 * file controller. Right-click menus on the feature-code list add points to the scene's selected
 * set. Selecting codes in that list rebuilds the scene's highlighted set, and the list's line
 * "Select" entry later moves that set into the selected set, so the two handlers share state.
 * Typing in the search box refills the code list and its companion table stringList2, and the
 * "Copy" entry reads that table's columns back.
 */
using PrileLin.Controls;
using BELMETO;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static System.Windows.Forms.DataGridView;
using PrileLin.Modes;

namespace PrileLin.Views
{
    public partial class DTMView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IDTMView, IDatasource, IFileControl
    {
        /// <summary>
        /// Builds a new context menu on each right-click over a tree node. Its entries depend on
        /// whether the node's datasource is the scene's foreground model, one of its background
        /// models, or neither. A left click only changes the tree selection.
        /// </summary>
        private void ModelsTreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The clicked node is selected first, so a right-click also moves the tree selection
            // and the Tag read below belongs to the node under the pointer.
            ModelsTreeView.SelectedNode = e.Node;
            if (e.Button == MouseButtons.Right)
            {
                var model = ModelsTreeView.SelectedNode.Tag as Datasource;
                // Nodes whose Tag is not a Datasource get no menu at all.
                if (model == null)
                {
                    return;
                }

                var menu = new ContextMenuStrip();
                menu.Renderer = new BELMETOToolStripRenderer();
                if (model == this.dtmScene.ForegroundModel)
                {
                    // The first foreground entry calls this view's UnloadModel and refreshes the
                    // tree, without going through the file controller.
                    var closeDataMenu = new ToolStripMenuItem(Program.Language["DM_0024"]);
                    closeDataMenu.Click += (s, args) =>
                    {
                        this.UnloadModel(model);
                        this.UpdateModelTree();
                    };
                    menu.Items.Add(closeDataMenu);

                    closeDataMenu = new ToolStripMenuItem(Program.Language["DM_0025"]);
                    // The second entry unloads the file through the file controller and then tears
                    // the view down. A view hosted in its own container window is always
                    // deregistered and its window closed. A view inside the main form is removed
                    // only while the form holds more than one view, so the main form keeps at
                    // least one view.
                    closeDataMenu.Click += (s, args) =>
                    {
                        Program.FileController.UnloadFile(model);
                        if (this.ViewContainer != Program.MainForm)
                        {
                            // The file and the view are deregistered from the file controller
                            // before the scene is closed, and the container is told it has no
                            // current view before it is closed.
                            Program.FileController.RemoveFile(dtmScene.ForegroundModel);
                            Program.FileController.RemoveView(this);
                            dtmScene.CloseScene();
                            
                            if (this.ViewContainer != null)
                            {
                                this.ViewContainer.CurrentView = null;
                                this.ViewContainer.Close();
                            }
                            
                        }
                        else
                        {
                            if (Program.MainForm.NumberOfViews > 1)
                            {
                                Program.FileController.RemoveFile(dtmScene.ForegroundModel);
                                Program.FileController.RemoveView(this);
                                dtmScene.CloseScene();
                                Program.MainForm.RemoveView(this);
                            }
                        }
                    };
                    menu.Items.Add(closeDataMenu);
                }
                else
                {
                    bool isBackgroundModel = false;

                    (Datasource, ShowSettings) backgroundData = (null, new ShowSettings());
                    if (dtmScene.BackgroundModels != null)
                    {
                        // The background list is scanned with == and the first match wins. The
                        // whole (datasource, settings) pair is kept because the removals below
                        // need that exact tuple.
                        foreach (var (modelData, showSettings) in dtmScene.BackgroundModels)
                        {
                            if (modelData == model)
                            {
                                isBackgroundModel = true;
                                backgroundData = (modelData, showSettings);
                                break;
                            }
                        }
                    }

                    if (isBackgroundModel)
                    {
                        var closeDataMenu = new ToolStripMenuItem(Program.Language["DM_0026"]);

                        closeDataMenu.Click += (s, args) =>
                        {
                            // Contains is checked again at click time because the background list
                            // may have changed while the menu was open. Removal uses tuple
                            // equality, which compares both the datasource and its ShowSettings.
                            if (dtmScene.BackgroundModels.Contains(backgroundData))
                            {
                                dtmScene.BackgroundModels.Remove(backgroundData);
                                dtmScene.UnloadModelFromScene(backgroundData.Item1);
                                this.dtmScene.DoRender();
                                this.UpdateModelTree();
                            }
                        };
                        menu.Items.Add(closeDataMenu);

                        // The swap entry is offered only when the background datasource is a DTM.
                        if (model is DTM)
                        {
                            closeDataMenu = new ToolStripMenuItem(Program.Language["DM_0027"]);
                            closeDataMenu.Click += (s, args) =>
                            {
                                // The current foreground is captured before UnloadModel so it can
                                // be handled after the swap. An empty one is dropped from the file
                                // controller and any other one becomes a background model, so the
                                // two models trade places.
                                DTM oldDTM = this.dtmScene.ForegroundModel;

                                this.UnloadModel(this.dtmScene.ForegroundModel);
                                if (dtmScene.BackgroundModels.Contains(backgroundData))
                                {
                                    dtmScene.BackgroundModels.Remove(backgroundData);
                                }

                                this.LoadForegroundModel(backgroundData.Item1);
                                if (oldDTM.IsEmpty)
                                {
                                    Program.FileController.RemoveFile(oldDTM);
                                }
                                else
                                {
                                    this.LoadBackgroundModel(oldDTM);
                                }
                                
                                this.UpdateModelTree();
                            };
                            menu.Items.Add(closeDataMenu);
                        }

                        closeDataMenu = new ToolStripMenuItem(Program.Language["DM_0025"]);
                        closeDataMenu.Click += (s, args) =>
                        {
                            // This entry only unloads the background file through the file
                            // controller; this handler does not re-render or refresh the tree
                            // itself.
                            Program.FileController.UnloadFile(backgroundData.Item1);
                        };
                        menu.Items.Add(closeDataMenu);
                    }
                    else
                    {
                        // A model that is in neither slot can be added as a background model, made
                        // the foreground, or unloaded.
                        var openDataMenu = new ToolStripMenuItem(Program.Language["DM_0028"]);
                        openDataMenu.Click += (s, args) =>
                        {
                            this.LoadBackgroundModel(model);
                        };
                        menu.Items.Add(openDataMenu);

                        openDataMenu = new ToolStripMenuItem(Program.Language["DM_0027"]);
                        openDataMenu.Click += (s, args) =>
                        {
                            // Here the current foreground is unloaded and not moved to the
                            // background list, unlike the swap entry above.
                            this.UnloadModel(this.dtmScene.ForegroundModel);
                            this.LoadForegroundModel(model);
                            this.UpdateModelTree();
                        };
                        menu.Items.Add(openDataMenu);

                        openDataMenu = new ToolStripMenuItem(Program.Language["DM_0025"]);
                        openDataMenu.Click += (s, args) =>
                        {
                            Program.FileController.UnloadFile(model);
                        };
                        menu.Items.Add(openDataMenu);
                    }
                }

                menu.Items.Add(new ToolStripSeparator());

                // The folder entry appears only when the datasource has a non-empty file path.
                if (model.FilePath != null && model.FilePath != "")
                {
                    var fileDirectoryMenu = new ToolStripMenuItem(Program.Language["DM_0029"]);
                    fileDirectoryMenu.Click += (s, args) =>
                    {
                        // Only the containing directory is opened, and only while it still exists;
                        // otherwise the click does nothing.
                        var dir = Path.GetDirectoryName(model.FilePath);
                        if (Directory.Exists(dir))
                        {
                            // Passing the directory as the argument opens Explorer at that folder.
                            // Where Explorer cannot be started (it is Windows only), the reason is
                            // shown.
                            try { Process.Start("Explorer.exe", dir); }
                            catch (System.ComponentModel.Win32Exception ex) { BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }
                        }
                    };
                    menu.Items.Add(fileDirectoryMenu);
                }

                // Cursor.Position is in screen coordinates, which ContextMenuStrip.Show(Point)
                // expects.
                menu.Show(Cursor.Position);
            }
        }

        private void MenuOpenFile_Click(object sender, EventArgs e)
        {
            // The file controller loads background models into this view, and the scene is then
            // redrawn so they appear at once.
            Program.FileController.LoadBackgroundModels(this);
            dtmScene.DoRender();
        }

        private void buttonZoomExtents_Click(object sender, EventArgs e)
        {
            this.ZoomExtents();
        }

        private void buttonSelectByPolygon_Click(object sender, EventArgs e)
        {
            // Checked is read as the button's state after the click. Checked starts polygon
            // selection, and unchecked closes that interface mode on the original scene.
            if (SelectPolyButton.Checked)
            {
                SelectByPolygon();
            }
            else
            {
                this.CloseCurrentInterfaceMode(BELMETO.Models.SceneType.ORIGINAL, InterfaceModes.SelectByPolygon);
            }
        }

        private void buttonDeselectAll_Click(object sender, EventArgs e)
        {
            this.DeselectAll();
        }

        private void buttonExportSelected_Click(object sender, EventArgs e)
        {
            this.ExportSelected();
        }

        private void buttonTriangulate_Click(object sender, EventArgs e)
        {
            this.Triangulate();
        }

        private void buttonZoomWindow_Click(object sender, EventArgs e)
        {
            // Movement modes follow the same toggle pattern. Unchecking closes whatever movement
            // mode is current on the original scene, so zoom window and rotate share one close
            // call.
            if (buttonZoomWindow.Checked)
            {
                this.ZoomWindow();
            }
            else
            {
                this.CloseCurrentMovementMode(SceneType.ORIGINAL, false);
            }
        }

        private void buttonRotate_Click(object sender, EventArgs e)
        {
            if (buttonRotate.Checked)
            {
                this.Rotate();
            }
            else
            {
                this.CloseCurrentMovementMode(SceneType.ORIGINAL, false);
            }
        }

        private void buttonStreetView_Click(object sender, EventArgs e)
        {
            // Control modes are closed by naming the mode, as interface modes are.
            if (buttonStreetView.Checked)
            {
                this.StreetView();
            }
            else
            {
                this.CloseCurrentControlMode(SceneType.ORIGINAL, ControlModes.StreetView);
            }
        }

        private void buttonDriveThrough_Click(object sender, EventArgs e)
        {
            if (buttonDriveThrough.Checked)
            {
                this.DriveThrough();
            }
            else
            {
                this.CloseCurrentControlMode(SceneType.ORIGINAL, ControlModes.DriveThrough);
            }
        }

        private void buttonCrossingLine_Click(object sender, EventArgs e)
        {
            if (buttonCrossingLine.Checked)
            {
                SelectByCrossingLine();
            }
            else
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, InterfaceModes.CrossingLine);
            }
        }

        private void buttonDeleteSelected_Click(object sender, EventArgs e)
        {
            this.DeleteSelectedPoints();
        }

        /// <summary>
        /// Right-click handler for the feature-code list. It selects the item under the pointer,
        /// then offers entries that add that item's points to the scene selection, copy the
        /// statistics table, and, while a search is active, select the points of every listed item.
        /// </summary>
        private void listBoxStringList_MouseUp(object sender, MouseEventArgs e)
        {
            if(e.Button != MouseButtons.Right)
            {
                return;
            }

            // Get item of the listbox to be right clicked
            int index = this.listBoxStringList.IndexFromPoint(e.X, e.Y);
            // IndexFromPoint returns -1 when no item lies under the point, so a click on empty
            // space shows no menu.
            if (index > -1)
            {
                if (index >= this.listBoxStringList.Items.Count)
                {
                    return;
                }

                // Setting SelectedItem raises SelectedIndexChanged when the selection changes, and
                // that handler rebuilds HighlightedPointsList from the selected items. The line
                // "Select" entry below relies on this highlight.
                this.listBoxStringList.SelectedItem = this.listBoxStringList.Items[index];

                var menu = new ContextMenuStrip();
                menu.Renderer = new BELMETOToolStripRenderer();
                // For a point collection, "Select" adds the collection's own points directly;
                // adding to the HashSet ignores points that are already selected.
                if (this.listBoxStringList.SelectedItem is PointFeatureCollection pointCollection)
                {
                    var selectMenu = new ToolStripMenuItem("Select");
                    selectMenu.Click += (s, args) =>
                    {
                        if (dtmScene.SelectedPointsList == null)
                        {
                            dtmScene.SelectedPointsList = new HashSet<DTMPoint>();
                        }

                        if (pointCollection.Points != null)
                        {
                            foreach (var pnt in pointCollection.Points)
                            {
                                if (!dtmScene.SelectedPointsList.Contains(pnt))
                                {
                                    dtmScene.SelectedPointsList.Add(pnt);
                                }
                            }
                        }

                        dtmScene.RedrawSelectedPoints();
                    };
                    menu.Items.Add(selectMenu);
                }
                else
                {
                    // For line items, the code and its collection are taken from either item type.
                    // Any other item type leaves them null.
                    LineFeatureCollection colMap = null;
                    string key = null;
                    if (this.listBoxStringList.SelectedItem is LineFeatureItem groundString)
                    {
                        colMap = groundString.FeatureCollection;
                        key = groundString.Code;
                    }
                    else if (this.listBoxStringList.SelectedItem is CADLineFeatureItem breakline)
                    {
                        colMap = breakline.FeatureCollection;
                        key = breakline.Code;
                    }

                    if (colMap == null || key == null)
                    {
                        // Without a collection and a code, no menu is shown, including the
                        // search-wide entry.
                        return;
                    }
    
                    var selectMenu = new ToolStripMenuItem("Select");
                    // This "Select" does not look points up. It moves whatever
                    // HighlightedPointsList holds into the selected set, empties the highlight,
                    // and redraws both layers. When the highlight set is null, nothing is selected
                    // or redrawn.
                    selectMenu.Click += (s, args) =>
                    {
                        if (dtmScene.SelectedPointsList == null)
                        {
                            dtmScene.SelectedPointsList = new HashSet<DTMPoint>();
                        }

                        if (dtmScene.HighlightedPointsList == null)
                        {
                            return;
                        }

                        foreach (DTMPoint pnt in dtmScene.HighlightedPointsList)
                        {
                            dtmScene.SelectedPointsList.Add(pnt);
                        }
                        dtmScene.HighlightedPointsList.Clear();
                        dtmScene.RedrawHighlightedPoints();

                        dtmScene.RedrawSelectedPoints();
                    };

                    var copyMenu = new ToolStripMenuItem("Copy");
                    // "Copy" writes the rows of stringList2 as tab-separated text: the name, the
                    // count column and the length column, with rows joined by "\n". Rows with
                    // fewer than three columns add no text of their own. The columns come from
                    // UpdateStringListSearch, where rows of point collections get none.
                    copyMenu.Click += (s, args) =>
                    {
                        System.Console.WriteLine("Copy");

                        System.Windows.Forms.Clipboard.Clear();

                        var line = "";
                        for(var i = 0; i < stringList2.Items.Count; ++i)
                        {
                            if(line != "")
                            {
                                line += "\n";
                            }

                            if (stringList2.Items[i].SubItems.Count > 2)
                            {
                                line += stringList2.Items[i].Text + "\t" +
                                        stringList2.Items[i].SubItems[1].Text + "\t" +
                                        stringList2.Items[i].SubItems[2].Text;
                            }
                                
                        }
                        System.Windows.Forms.Clipboard.SetText(line);
                    };

                    menu.Items.Add(selectMenu);
                    menu.Items.Add(copyMenu);
                }
                
                // The search-wide select entry is offered only while the search text still holds
                // something after spaces are removed.
                if(this.EntryStringListSearch.Text != null && this.EntryStringListSearch.Text.Replace(" ", "") != "")
                {
                    var selectMenu = new ToolStripMenuItem(Program.Language["DM_0036"]);
                    // Walks every item now in the list, which is the filtered result, and reads
                    // the feature collections directly rather than the highlight. A point
                    // collection adds its points, a line code adds all points of each line filed
                    // under it, and a CAD code adds the start and end point of each segment.
                    selectMenu.Click += (s, args) =>
                    {
                        if (dtmScene.SelectedPointsList == null)
                        {
                            dtmScene.SelectedPointsList = new HashSet<DTMPoint>();
                        }

                        foreach(var obj in this.listBoxStringList.Items)
                        {
                            if (obj is PointFeatureCollection pointCollection)
                            {
                                if (!(pointCollection.Points?.Count <= 0))
                                {
                                    foreach (var pnt in pointCollection.Points)
                                    {
                                        if (!dtmScene.SelectedPointsList.Contains(pnt))
                                        {
                                            dtmScene.SelectedPointsList.Add(pnt);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                LineFeatureCollection colMap = null;
                                string key = null;
                                if (obj is LineFeatureItem groundString)
                                {
                                    colMap = groundString.FeatureCollection;
                                    key = groundString.Code;
                                }
                                else if (obj is CADLineFeatureItem breakline)
                                {
                                    colMap = breakline.FeatureCollection;
                                    key = breakline.Code;
                                }

                                if (colMap != null && key != null && colMap != null)
                                {
                                    if (colMap.FeatureItems != null)
                                    {
                                        List<LineFeatureItem> value = new List<LineFeatureItem>();
                                        // TryGetValue replaces the initial list; a code missing
                                        // from the dictionary adds nothing.
                                        if (colMap.FeatureItems.TryGetValue(key, out value))
                                        {
                                            foreach (var line in value)
                                            {
                                                if (!(line.Points?.Count <= 0))
                                                {
                                                    foreach (var pnt in line.Points)
                                                    {
                                                        if (!dtmScene.SelectedPointsList.Contains(pnt))
                                                        {
                                                            dtmScene.SelectedPointsList.Add(pnt);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (colMap.CADFeatureItems != null)
                                    {
                                        List<CADLineFeatureItem> value = new List<CADLineFeatureItem>();
                                        if (colMap.CADFeatureItems.TryGetValue(key, out value))
                                        {
                                            // CAD segments add only their two end points,
                                            // StartLine and EndLine.
                                            foreach (var line in value)
                                            {
                                                if (!dtmScene.SelectedPointsList.Contains(line.StartLine))
                                                {
                                                    dtmScene.SelectedPointsList.Add(line.StartLine);
                                                }

                                                if (!dtmScene.SelectedPointsList.Contains(line.EndLine))
                                                {
                                                    dtmScene.SelectedPointsList.Add(line.EndLine);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        dtmScene.RedrawSelectedPoints();
                    };

                    menu.Items.Add(selectMenu);
                }

                menu.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Clears the list selection when focus moves anywhere except the scene; through
        /// SelectedIndexChanged this also clears the highlight. Moving into the scene keeps the
        /// highlight visible.
        /// </summary>
        private void listBoxStringList_Leave(object sender, EventArgs e)
        {
            if (!this.dtmScene.Focused)
            {
                this.listBoxStringList.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Rebuilds the scene's highlighted set from every selected list item and redraws it. While
        /// DontChange is true, the set is left untouched.
        /// </summary>
        private void listBoxStringList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DontChange == true)
            {
                return;
            }

            if (this.listBoxStringList.SelectedItem == null)
            {
                // With nothing selected, the highlight is emptied (or stays null) and redrawn, so
                // previous highlights vanish.
                if(this.dtmScene.HighlightedPointsList != null)
                {
                    this.dtmScene.HighlightedPointsList.Clear();
                }
                this.dtmScene.RedrawHighlightedPoints();
                return;
            }

            if(this.dtmScene.HighlightedPointsList == null)
            {
                this.dtmScene.HighlightedPointsList = new HashSet<DTMPoint>();
            }
            // The set is cleared rather than merged, so points of items that were deselected
            // disappear.
            this.dtmScene.HighlightedPointsList.Clear();

            foreach (var item in this.listBoxStringList.SelectedItems)
            {
                if (item is PointFeatureCollection pointCollection)
                {
                    if (pointCollection.Points != null)
                    {
                        foreach (var pnt in pointCollection.Points)
                        {
                            if (!this.dtmScene.HighlightedPointsList.Contains(pnt))
                            {
                                this.dtmScene.HighlightedPointsList.Add(pnt);
                            }
                        }
                    }
                }
                else
                {
                    LineFeatureCollection colMap = null;
                    string key = null;
                    if (item is LineFeatureItem groundString)
                    {
                        colMap = groundString.FeatureCollection;
                        key = groundString.Code;
                    }
                    else if (item is CADLineFeatureItem breakline)
                    {
                        colMap = breakline.FeatureCollection;
                        key = breakline.Code;
                    }

                    if (colMap != null && key != null)
                    {
                        if (colMap.FeatureItems != null)
                        {
                            List<LineFeatureItem> value = new List<LineFeatureItem>();
                            // Lines are looked up by the item's code in the shared collection.
                            // Every line filed under the same code is highlighted, not only the
                            // clicked one.
                            if (colMap.FeatureItems.TryGetValue(key, out value))
                            {
                                foreach (var line in value)
                                {
                                    if(line.Points != null)
                                    {
                                        foreach (var pnt in line.Points)
                                        {
                                            if (!this.dtmScene.HighlightedPointsList.Contains(pnt))
                                            {
                                                this.dtmScene.HighlightedPointsList.Add(pnt);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        if (colMap.CADFeatureItems != null)
                        {
                            List<CADLineFeatureItem> value = new List<CADLineFeatureItem>();
                            if (colMap.CADFeatureItems.TryGetValue(key, out value))
                            {
                                foreach (var line in value)
                                {
                                    if (!this.dtmScene.HighlightedPointsList.Contains(line.StartLine))
                                    {
                                        this.dtmScene.HighlightedPointsList.Add(line.StartLine);
                                    }

                                    if (!this.dtmScene.HighlightedPointsList.Contains(line.EndLine))
                                    {
                                        this.dtmScene.HighlightedPointsList.Add(line.EndLine);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            this.dtmScene.RedrawHighlightedPoints();
        }

        private void EntryStringListSearch_TextChanged(object sender, EventArgs e)
        {
            // Typing refilters the list without computing statistics.
            UpdateStringListSearch(false);
        }

        /// <summary>
        /// Refills listBoxStringList and stringList2 in step from stringList, filtered by the
        /// search text. With calcStats true, line and CAD rows get a count column and a length
        /// column; otherwise both columns show "-". Blank search text hands the work to
        /// UpdateStringList.
        /// </summary>
        private void UpdateStringListSearch(bool calcStats = false)
        {
            // Returns early when the source list has no items.
            if (this.stringList?.Count <= 0)
            {
                return;
            }

            if (this.EntryStringListSearch.Text == null || this.EntryStringListSearch.Text == "" || this.EntryStringListSearch.Text.Replace(" ", "") == "")
            {
                this.UpdateStringList(calcStats);
                return;
            }

            // Both sides are upper-cased, so matching ignores case. For example, "oa" matches an
            // item shown as "ROAD1" as a substring.
            var searchText = this.EntryStringListSearch.Text.ToUpper();
            var filteredStringList = this.stringList.Where(p => p.ToString().ToUpper().Contains(searchText));
            // When checked, the substring filter is replaced by a prefix filter, so "RO" still
            // matches "ROAD1" but "OA" does not. The query is deferred, so only the chosen filter
            // runs.
            if (this.ExactMatchCheck.Checked)
            {
                filteredStringList = this.stringList.Where(p => p.ToString().ToUpper().StartsWith(searchText));
            }
            
            listBoxStringList.Items.Clear();
            this.stringList2.Items.Clear();

            this.listBoxStringList.BeginUpdate();
            this.stringList2.BeginUpdate();
            
            // j is the row index shared by both lists. It is incremented before use, so the first
            // row is 0, and it lets the statistics be written into the stringList2 row just added.
            int j = -1;
            foreach (var rank in filteredStringList)
            {
                j++;
                this.listBoxStringList.Items.Add(rank);
                this.stringList2.Items.Add(rank.ToString());

                string val = rank.ToString();

                if (rank is LineFeatureItem groundString)
                {
                    var lines = groundString.FeatureCollection;
                    if (rank is LineFeatureItem && lines != null && lines.FeatureItems != null)
                    {
                        int totalPoints = 0;
                        double totalDistance = 0;
                        int count = 0;
                        var values = new List<LineFeatureItem>();
                        if (calcStats)
                        {
                            // The lookup key is the item's ToString text, the same text shown in
                            // the row.
                            if (lines.FeatureItems.TryGetValue(val, out values))
                            {
                                foreach (var line in values)
                                {
                                    count++;
                                    totalPoints += line.Points.Count;
                                    // A line of n points has n - 1 segments. Lines of 3 and 2
                                    // points give count 2, totalPoints 5, and 2 + 1 = 3 segment
                                    // lengths summed into totalDistance.
                                    for (int i = 0; i < line.Points.Count - 1; i++)
                                    {
                                        DTMPoint start = line.Points.ElementAt(i);
                                        DTMPoint end = line.Points.ElementAt(i + 1);
                                        totalDistance += start.DistanceTo(end);
                                    }
                                }
                            }

                            // The count suffix is added only when more than one line shares the
                            // code; with two lines the row reads "ROAD1 (2)".
                            if(count > 1)
                            {
                                this.stringList2.Items[j].Text = this.stringList2.Items[j].Text + " (" + count.ToString() + ")";
                            }
                            
                            this.stringList2.Items[j].SubItems.Add(totalPoints.ToString());
                            this.stringList2.Items[j].SubItems.Add(ApplicationSettings.Window.GetDecimalString(totalDistance));
                        }
                        else
                        {
                            this.stringList2.Items[j].SubItems.Add("-");
                            this.stringList2.Items[j].SubItems.Add("-");
                        }
                    }
                }
                else if (rank is CADLineFeatureItem breakline)
                {
                    var lines = breakline.FeatureCollection;
                    if (lines != null && lines.FeatureItems != null)
                    {
                        if (calcStats)
                        {
                            double totalDistance = 0;
                            int count = 0;
                            var values = new List<CADLineFeatureItem>();
                            // Each CAD entry is a single segment from StartLine to EndLine, so the
                            // count column shows segments here rather than points, and the length
                            // is the sum of their end-to-end distances.
                            if (lines.CADFeatureItems.TryGetValue(val, out values))
                            {
                                foreach (var line in values)
                                {
                                    count++;
                                    DTMPoint start = line.StartLine;
                                    DTMPoint end = line.EndLine;
                                    totalDistance += start.DistanceTo(end);
                                }
                            }

                            this.stringList2.Items[j].SubItems.Add(count.ToString());
                            this.stringList2.Items[j].SubItems.Add(ApplicationSettings.Window.GetDecimalString(totalDistance));
                        }
                        else
                        {
                            this.stringList2.Items[j].SubItems.Add("-");
                            this.stringList2.Items[j].SubItems.Add("-");
                        }
                    }
                }
            }

            this.listBoxStringList.EndUpdate();
            this.stringList2.EndUpdate();
        }

        private void viewTooltip_Draw(object sender, DrawToolTipEventArgs e)
        {
            // Owner-draws the tooltip. The bounds are filled with the tooltip's BackColor, then
            // the text is drawn inset 3 px right and 2 px down, with word wrap, side padding and
            // an ellipsis when it does not fit.
            using (var brush = new SolidBrush(viewTooltip.BackColor))
                e.Graphics.FillRectangle(brush, e.Bounds);

            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font,
                new System.Drawing.Point(e.Bounds.X + 3, e.Bounds.Y + 2),
                viewTooltip.ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.LeftAndRightPadding | TextFormatFlags.EndEllipsis);
        }

        private void splitContainer3_SplitterMoved(object sender, SplitterEventArgs e)
        {
            
        }

        private void splitContainer3_Panel2_Paint(object sender, PaintEventArgs e)
        {

        }
        private void ExactOption_CheckedChanged(object sender, EventArgs e)
        {
            // Changing the match option reruns the search through the text-changed handler, so the
            // list follows the new mode at once, without statistics.
            this.EntryStringListSearch_TextChanged(sender, e);
        }

        private void anyMatchOption_CheckedChanged(object sender, EventArgs e)
        {
            this.EntryStringListSearch_TextChanged(sender, e);
        }

        private void selectOption_CheckedChanged(object sender, EventArgs e)
        {
            this.EntryStringListSearch_TextChanged(sender, e);
        }

        private void panelToolBar_Paint(object sender, PaintEventArgs e)
        {
            // Draws a one-pixel solid border around the toolbar panel in a fixed RGB colour; the
            // split-container panels below use the same colour.
            ControlPaint.DrawBorder(e.Graphics, panelToolBar.ClientRectangle,
                                Color.FromArgb(99, 185, 77), ButtonBorderStyle.Solid);
        }

        private void splitContainer3_Panel1_Paint(object sender, PaintEventArgs e)
        {
            
        }

        private void dataGridPoints_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void dtmScene_Load(object sender, EventArgs e)
        {
            
        }

        private void splitContainer4_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        private void splitContainer4_Panel1_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.splitContainer4.Panel1.ClientRectangle,
                    Color.FromArgb(99, 185, 77), ButtonBorderStyle.Solid);
        }

        private void splitContainer4_SplitterMoved_1(object sender, SplitterEventArgs e)
        {

        }

        private void splitContainer4_Panel2_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.splitContainer4.Panel2.ClientRectangle,
                    Color.FromArgb(99, 185, 77), ButtonBorderStyle.Solid);
        }

        private void foregroundModelLabel_Click(object sender, EventArgs e)
        {

        }

        private void foregroundModelLabel_Paint(object sender, PaintEventArgs e)
        {
            // The foreground model label gets a white one-pixel border.
            ControlPaint.DrawBorder(e.Graphics, foregroundModelLabel.ClientRectangle,
                                Color.White, ButtonBorderStyle.Solid);
        }

        private void splitContainer4_Panel1_Resize(object sender, EventArgs e)
        {
            // Keeps the foreground label, both show lists, the background list and the colour
            // panel at one width, 13 pixels narrower than splitContainer4.
            this.foregroundModelLabel.Width = this.splitContainer4.Width - 13;
            this.showList.Width = this.foregroundModelLabel.Width;
            this.backgroundModelList.Width = this.foregroundModelLabel.Width;
            this.backgroundShowList.Width = this.foregroundModelLabel.Width;
            this.BMColourPanel.Width = this.backgroundShowList.Width;
        }

        private void showList_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rebuilds the background list with model names, in BackgroundModels order, and selects
        /// index clamped to the last row. With 3 models, index 5 becomes 2; with none, it becomes
        /// -1, which clears the selection. The label shows the foreground model's name, or
        /// "Untitled" when there is none.
        /// </summary>
        private void PopulateBackgroundList(int index = 0)
        {
            backgroundModelList.Items.Clear();
            if (BackgroundModels != null)
            {
                foreach ((Datasource modelData, ShowSettings showSettings) in BackgroundModels)
                {
                    backgroundModelList.Items.Add(modelData.Name);
                }

                if (index >= backgroundModelList.Items.Count)
                {
                    index = backgroundModelList.Items.Count - 1;
                }
                backgroundModelList.SelectedIndex = index;
            }

            if (ForegroundModel == null)
            {
                foregroundModelLabel.Text = "Untitled";
            }
            else
            {
                foregroundModelLabel.Text = ForegroundModel.Name;
            }
        }

        /// <summary>
        /// Maps showList rows by position to DTM display settings, rows 0 to 6. Other indexes
        /// change no setting but still re-render. ItemCheck fires before the item's check state
        /// changes, so e.NewValue is read instead of the list.
        /// </summary>
        private void showList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            var newValue = e.NewValue == CheckState.Checked;
            if (e.Index == 0)
            {
                ApplicationSettings.DTM.ShowLineFeatures = newValue;
            }
            else if (e.Index == 1)
            {
                ApplicationSettings.DTM.ShowBreakLines = newValue;
            }
            else if (e.Index == 2)
            {
                ApplicationSettings.DTM.ShowPoints = newValue;
            }
            else if (e.Index == 3)
            {
                ApplicationSettings.DTM.ShowContourableTriangles = newValue;
            }
            else if (e.Index == 4)
            {
                ApplicationSettings.DTM.ShowNonContourableTriangles = newValue;
            }
            else if (e.Index == 5)
            {
                ApplicationSettings.DTM.ShowSurfaces = newValue;
            }
            else if (e.Index == 6)
            {
                ApplicationSettings.DTM.ShowString = newValue;
            }
            // Re-renders after each toggle so the changed setting shows at once.
            dtmScene.DoRender();
        }
    }
}
