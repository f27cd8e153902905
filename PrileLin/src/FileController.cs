/*
 * Keeps the shared lists of open data sources and open views, and passes file changes on to every
 * view that implements IFileControl so each can rebuild its model tree, unload a model or redraw.
 * Files are opened through FileOpen or LoadBackgroundModels. GetFilesToLoad first asks about paths
 * that are already open. The shared project background worker then runs LoadFile for each path off
 * the UI thread. Its completion handler, under the main form's close lock, picks a target view,
 * offers to save, and registers the results through AddFile, UpdateFile and the view's load
 * methods. UpdatePointCloudColor rebuilds octree node colours scene by scene, and UpdateAlignment
 * swaps the single current alignment and redraws every view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;

using BELMETO.Models;
using BELMETO.Services.OldFileVersions;

using PrileLin.Views;
using PrileLin.Services;

using ModelImport = BELMETO.Import.LandXMLImport.ModelImport;
using PrileLin.Controls;
using PrileLin.Forms;
using View = PrileLin.Views.View;

#pragma warning disable CA1031 // General exceptions are caught on purpose
#pragma warning disable CA1806 // Return values from some methods are ignored on purpose

namespace PrileLin
{
    /// <summary>
    /// Used as a liaison between views to store point cloud files and currently open views
    /// </summary>
    public class FileController
    {
        /// <summary>
        /// Every data source the controller knows of, shared by all views. AddFile never adds a
        /// reference that Contains already finds, and UpdateFile puts a replacement at the same
        /// index as the entry it replaces.
        /// </summary>
        public List<Datasource> CurrentFiles { get; private set; }
        /// <summary>
        /// Views registered through AddView and removed through RemoveView. Most notification loops
        /// act only on entries that implement IFileControl, but UpdateAlignment redraws every entry
        /// and reads each entry's ViewContainer.
        /// </summary>
        public List<View> CurrentViews { get; private set; }
        /// <summary>
        /// The one alignment shown across all views. Only UpdateAlignment sets it, and it is null
        /// until an alignment is passed in or after a null one is passed.
        /// </summary>
        public Alignment CurrentAlignment { get; private set; }

        /// <summary>
        /// Both lists start empty rather than null. The null checks in the methods below are
        /// guards, and AddFile and AddView create a fresh list if theirs is null.
        /// </summary>
        public FileController()
        {
            CurrentFiles = new List<Datasource>();
            CurrentViews = new List<View>();
        }

        /// <summary>
        /// Adds a new file
        /// </summary>
        /// <param name="datasource"></param>
        public void AddFile(Datasource datasource)
        {
            CurrentFiles ??= new List<Datasource>();

            // Duplicates are found by List.Contains, which uses the type's Equals. A source that
            // is already listed is not added again, but the recent-file entry and the tree refresh
            // below still run for it.
            if (!CurrentFiles.Contains(datasource))
            {
                CurrentFiles.Add(datasource);
            }

            // The path goes into the recent-files setting; a source whose FilePath is null is not
            // recorded there.
            if (datasource.FilePath != null)
            {
                ApplicationSettings.Window.AddRecentFile(datasource.FilePath);
            }

            if (CurrentViews == null)
            {
                return;
            }

            // Every file-aware view rebuilds its model tree, whether or not it holds this source.
            foreach (View view in CurrentViews)
            {
                if (view is IFileControl fileControl)
                {
                    fileControl.UpdateModelTree();
                }
            }
        }

        /// <summary>
        /// Removes a file from the file tree
        /// </summary>
        /// <param name="datasource"></param>
        public void RemoveFile(Datasource datasource)
        {
            // A null source, a source that is not listed, or a null file list makes the call do
            // nothing.
            if (CurrentFiles == null || datasource == null || !CurrentFiles.Contains(datasource))
            {
                return;
            }

            // Set when any file-aware view still holds the source. While one does, the source
            // stays listed and its model is not deleted, so RemoveFile only drops sources that no
            // view shows.
            bool isPreset = false;
            foreach (View view in CurrentViews)
            {
                if (view is IFileControl fileControl && fileControl.ContainsFile(datasource))
                {
                    isPreset = true;
                    break;
                }
            }

            if (CurrentViews == null)
            {
                return;
            }

            // The Contains check repeats the guard at the top. The list has not changed in
            // between, so removal happens exactly when no view holds the source.
            if (!isPreset && CurrentFiles.Contains(datasource))
            {
                CurrentFiles.Remove(datasource);

                // Only a DTM has its model deleted here. Other sources, such as an Octree, are
                // only taken off the list before the trees refresh.
                if (datasource is DTM dtm)
                {
                    dtm?.DeleteModel();
                }

                // The tree refresh runs only when the source was actually removed, and views that
                // are not file-aware are passed over by the null-conditional call.
                foreach (View view in CurrentViews)
                {
                    (view as IFileControl)?.UpdateModelTree();
                }
            }
        }

        /// <summary>
        /// Add a new view to the tracking list
        /// </summary>
        /// <param name="viewToAdd"></param>
        public void AddView(View viewToAdd)
        {
            CurrentViews ??= new List<View>();

            // Nothing stops the same view from being added twice, and every notification loop
            // would then reach it twice. A newly added file-aware view rebuilds its model tree at
            // once.
            CurrentViews.Add(viewToAdd);
            (viewToAdd as IFileControl)?.UpdateModelTree();
        }

        /// <summary>
        /// Remove a view from the tracking list
        /// </summary>
        /// <param name="viewToRemove"></param>
        public void RemoveView(View viewToRemove)
        {
            if (CurrentViews == null)
            {
                return;
            }

            // List.Remove takes out only the first matching entry. The view's files stay in
            // CurrentFiles.
            if (CurrentViews.Contains(viewToRemove))
            {
                CurrentViews.Remove(viewToRemove);
            }
        }

        /// <summary>
        /// Unload a file from point cloud data store
        /// </summary>
        /// <param name="datasource"></param>
        public bool UnloadFile(Datasource datasource)
        {
            // Returns false when nothing was unloaded: for a null source, a cancelled prompt or a
            // failed DTM save. True means the source is off the list and every file-aware view
            // holding it has been told to unload it.
            if (datasource == null)
            {
                return false;
            }

            // The save prompt appears only for a source that is not empty and has unsaved changes.
            // No goes on without saving, Yes saves first, and Cancel or any other result aborts
            // the unload.
            if (!datasource.IsEmpty && datasource.SaveRequired)
            {
                var choice = BELMETOMessageBox.Show(string.Format(Program.Language["MB_0229"], datasource.Name), Program.Language["MB_0227"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                switch (choice)
                {
                    case DialogResult.No:
                        break;
                    case DialogResult.Yes:
                        // Only a DTM can be saved here. For other source types, Yes goes straight
                        // on to unloading without a save.
                        if (datasource is DTM dtm)
                        {
                            if (!dtm.SaveModel())
                            {
                                return false;
                            }
                        }
                        break;
                    default:
                        return false;
                }
            }

            // Unlike RemoveFile, this drops the source even while views still show it, and those
            // views are then told to unload it.
            if (CurrentFiles != null && CurrentFiles.Contains(datasource))
            {
                CurrentFiles.Remove(datasource);
            }

            if (CurrentViews != null)
            {
                foreach (View view in CurrentViews)
                {
                    // Each file-aware view rebuilds its tree, but only views holding the source
                    // unload its model.
                    if (view is IFileControl fileControl)
                    {
                        if (fileControl.ContainsFile(datasource))
                        {
                            fileControl.UnloadModel(datasource);
                        }
                        fileControl.UpdateModelTree();
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Updates the view based on a new model coming in
        /// </summary>
        /// <param name="model"></param>
        public void UpdateModel(Datasource model)
        {
            // Only a listed source triggers redraws, and only in views that hold it. A source that
            // is not in CurrentFiles is ignored.
            if (CurrentFiles != null && CurrentFiles.Contains(model))
            {
                if (CurrentViews != null)
                {
                    foreach (View view in CurrentViews)
                    {
                        if (view is IFileControl fileControl && fileControl.ContainsFile(model))
                        {
                            fileControl.UpdateView();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Updates the views based on a new color scene
        /// </summary>
        /// <param name="type"></param>
        public void UpdatePointCloudColor(SceneType type)
        {
            // With no files there is nothing to recolour, and the cursor is left as it was.
            if (CurrentFiles == null || CurrentFiles.Count <= 0)
            {
                return;
            }

            // The recolouring runs on the calling thread under a wait cursor. The cursor goes back
            // to default after the last octree has been handled.
            Program.MainForm.Cursor = Cursors.WaitCursor;

            // One colour type is resolved for the requested scene type and used for every octree.
            ColorType colorType = ApplicationSettings.PointCloud.GetColorType(type);

            foreach (Datasource datasource in CurrentFiles)
            {
                // Sources that are not octrees, such as DTMs, are skipped.
                if (datasource is Octree octree)
                {
                    // For the selection scene, each scene's selected nodes are rebuilt with the
                    // selection and deselection zones of that scene's parent view. Any other scene
                    // type reloads the octree's scene nodes, each node once.
                    if (type == SceneType.SELECTION)
                    {
                        if (octree.SelectedSceneNodes != null)
                        {
                            // The keys are typed as object, so any key that is not a scene is
                            // skipped.
                            foreach (object sceneKey in octree.SelectedSceneNodes.Keys)
                            {
                                if (!(sceneKey is BELMETOScene scene))
                                {
                                    continue;
                                }

                                // The entries are value tuples, so the copy taken in the loop
                                // below must be written back by index for the new render item to
                                // stay in the list.
                                List<(OctreeNode Node, BELMETO.Models.Rendering.RenderItem RenderItem)> node_array = octree.SelectedSceneNodes[scene];
                                // A scene without a parent view or geometry keeps its old render
                                // items and is not rendered again.
                                if (scene.ParentView?.Geometry != null)
                                {
                                    List<ZonePolygon> selectionZones = scene.ParentView.Geometry.SelectionZones;
                                    List<ZonePolygon> deselectionZones = scene.ParentView.Geometry.DeselectionZones;

                                    for (int i = 0; i < node_array.Count; i++)
                                    {
                                        (OctreeNode Node, BELMETO.Models.Rendering.RenderItem RenderItem) node = node_array[i];
                                        // The old render item is removed from the scene before the
                                        // node reloads, so the scene never holds both the old and
                                        // the new item for one node.
                                        scene?.DeleteRenderItem(node.RenderItem);
                                        node.RenderItem = null;

                                        // Reloads the node's vertices and colours using the colour
                                        // type and both zone lists.
                                        node.Node.LoadSelectedVertices(colorType, selectionZones, deselectionZones);
                                        // If loading leaves the vertices or colours null, the node
                                        // gets no render item and its entry is written back with a
                                        // null item.
                                        if (node.Node.Vertices != null && node.Node.Colors != null)
                                        {
                                            node.RenderItem = new BELMETO.Models.Rendering.RenderItem();
                                            // The count passed is the vertex array length divided
                                            // by three. For example, an array of 300 values gives
                                            // a count of 100.
                                            scene?.CreateRenderItem(node.RenderItem, node.Node.Vertices.Length / 3, node.Node.Vertices, node.Node.Colors);
                                        }

                                        // Writing the modified tuple back is what keeps the new
                                        // render item. Without this line the list would still hold
                                        // the deleted item.
                                        node_array[i] = node;
                                    }

                                    // Each scene renders once, after all of its nodes are rebuilt.
                                    scene?.DoRender();
                                }
                            }
                        }
                    }
                    else
                    {
                        if (octree.SceneNodes != null)
                        {
                            // A node can appear in several scenes. The set means each node is
                            // reloaded only once, however many scenes share it.
                            HashSet<OctreeNode> nodesList = new HashSet<OctreeNode>();
                            // Scenes are collected so that each can render once after every node
                            // has been reloaded.
                            List<BELMETOScene> scenes = new List<BELMETOScene>();

                            foreach (object sceneKey in octree.SceneNodes.Keys)
                            {
                                if (!(sceneKey is BELMETOScene scene))
                                {
                                    continue;
                                }

                                scenes.Add(scene);

                                // Indexing with the object key returns the nodes listed for that
                                // scene.
                                foreach (OctreeNode node in octree.SceneNodes[sceneKey])
                                {
                                    if (!nodesList.Contains(node))
                                    {
                                        nodesList.Add(node);
                                    }
                                }
                            }

                            foreach (OctreeNode node in nodesList)
                            {
                                // Each node is unloaded, reloaded with the new colour type and
                                // then rendered again, so what it held before is replaced.
                                node.UnloadNode();

                                node.LoadVertices(colorType);
                                node.RenderNode();
                            }

                            // Rendering waits until every node is reloaded, so no scene draws a
                            // mix of old and new colours.
                            foreach (BELMETOScene scene in scenes)
                            {
                                scene?.DoRender();
                            }
                        }
                    }
                }
            }

            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Updating an already loaded file
        /// </summary>
        /// <param name="oldFile"></param>
        /// <param name="newFile"></param>
        public void UpdateFile(Datasource oldFile, Datasource newFile)
        {
            // An old file that is not listed does nothing: no view is told and no recent-file
            // entry is made.
            if (CurrentFiles == null || !CurrentFiles.Contains(oldFile))
            {
                return;
            }

            // The new source takes the old one's index, so its place in the list is kept. For
            // example, replacing B in [A, B, C] with B2 gives [A, B2, C].
            int indexOf = CurrentFiles.IndexOf(oldFile);
            CurrentFiles.RemoveAt(indexOf);
            CurrentFiles.Insert(indexOf, newFile);

            if (CurrentViews == null)
            {
                return;
            }

            foreach (View view in CurrentViews)
            {
                // Only views holding the old source are told to swap it for the new one. Other
                // views keep their models.
                if (view is IFileControl fileControl && fileControl.ContainsFile(oldFile))
                {
                    fileControl.UpdateModel(oldFile, newFile);
                }
            }

            // The new source's path goes into the recent-files setting, as in AddFile.
            if (newFile.FilePath != null)
            {
                ApplicationSettings.Window.AddRecentFile(newFile.FilePath);
            }
        }

        /// <summary>
        /// Updates the views based on a new alignment
        /// </summary>
        /// <param name="newAlignment"></param>
        public void UpdateAlignment(Alignment newAlignment)
        {
            // Only one alignment is shown at a time: the previous model is deleted before the new
            // one is rendered. A null alignment clears the current one, and the views show none.
            if (CurrentAlignment != null)
            {
                CurrentAlignment.DeleteModel();
            }

            CurrentAlignment = newAlignment;
            CurrentAlignment?.RenderModel();

            // Several views can share one container. The list gives each container one label
            // update.
            List<ViewContainer> parentsQueued = new List<ViewContainer>();

            foreach (View view in CurrentViews)
            {
                if (view.ViewContainer != null && !parentsQueued.Contains(view.ViewContainer))
                {
                    parentsQueued.Add(view.ViewContainer);
                }
            }

            foreach (ViewContainer viewContainer in parentsQueued)
            {
                // A null alignment sets each container's label to the localized none text;
                // otherwise the label shows the alignment's StringName.
                if (newAlignment == null)
                {
                    viewContainer.UpdateAlignmentString(Program.Language.NONE);
                }
                else
                {
                    viewContainer.UpdateAlignmentString(newAlignment.StringName);
                }
            }

            // Every view redraws, whether or not it is file-aware, so the alignment change shows
            // everywhere.
            foreach (View view in CurrentViews)
            {
                view.DoToolBarAction(Services.Action.Redraw);
            }
        }

        /// <summary>
        /// Get a file path from the file menu specified. Opens the file in the specified view.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="filetype"></param>
        /// <param name="filePath"></param>
        public void FileOpen(View view, FileTypes filetype, string filePath = null)
        {
            string fileName = null;

            // Only one load runs at a time on the shared project worker. A request made while it
            // is busy gets a warning and is dropped.
            if (WorkerPool.ProjectWorker.IsBusy)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0034"], "PrileLin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // With no path given, the user picks a single file in a dialog whose filter depends on
            // the requested file type.
            if (filePath == null)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog
                {
                    Multiselect = false,
                    Title = Program.Language["MB_0117"]
                };

                // The DTM type offers the coordinate file patterns and PointCloud offers the
                // converted point cloud patterns. Any other value offers both groups as two
                // entries in the filter list.
                switch (filetype)
                {
                    case FileTypes.DTM:
                        openFileDialog.Filter = "Coordinate Files (*.gpf; *.pdf;) | *.gpf; *.pdf;";
                        break;
                    case FileTypes.PointCloud:
                        openFileDialog.Filter = "Converted Point Cloud (*.pc; *.js; *.nrgpc;) | *.pc; *.js; *.nrgpc;";
                        break;
                    default:
                        openFileDialog.Filter = "Coordinate Files (*.gpf; *.pdf;) | *.gpf; *.pdf; | Converted Point Cloud (*.pc; *.js; *.nrgpc;) | *.pc; *.js; *.nrgpc;";
                        break;
                }

#pragma warning disable IDE0071 // Interpolation quotes
                // The dialog starts in the export folder if it exists, otherwise in the project
                // folder. If neither exists, the dialog keeps its own default folder.
                if (ApplicationSettings.Window.ExportPath != null && Directory.Exists(ApplicationSettings.Window.ExportPath))
                {
                    openFileDialog.InitialDirectory = ApplicationSettings.Window.ExportPath;
                }
                else if (ApplicationSettings.Window.ProjectPath != null && Directory.Exists(ApplicationSettings.Window.ProjectPath))
                {
                    openFileDialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
                }
#pragma warning restore IDE0071

                // Cancelling the dialog ends the call without any message.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = openFileDialog.FileName;
                }
                else
                {
                    return;
                }
            }
            else
            {
                fileName = filePath;
            }

            if (fileName == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A missing file ends the call with a warning before the cursor or the worker is
            // touched.
            if (!File.Exists(fileName))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0039"], Program.Language["MB_0040"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                Program.MainForm.Cursor = Cursors.WaitCursor;

                // A one-item array, so the single file goes through the same GetFilesToLoad path
                // as a load of several files.
                string[] files = new string[] { fileName };

                // Filled from two places. GetFilesToLoad adds open sources that the user chose not
                // to reload, and the worker adds newly loaded ones. The completion handler then
                // uses only the first entry.
                List<List<Datasource>> modelsToLoad = new List<List<Datasource>>();
                List<string> filesToLoad = GetFilesToLoad(files, ref modelsToLoad);

                // Nothing is queued when the user declined or cancelled the reload of an open
                // file. The call then ends, and any source GetFilesToLoad put into modelsToLoad
                // goes unused.
                if (filesToLoad.Count <= 0)
                {
                    Program.MainForm.Cursor = Cursors.Default;
                    return;
                }

                // Runs on the worker thread. Each file goes through LoadFile, and only non-empty
                // results are kept, in file order.
                WorkerPool.ProjectWorkerDoWork = (s, e) =>
                {
                    Program.MainForm.StartProgressBar(Program.Language["MB_0153"], true);

                    foreach (string file in filesToLoad)
                    {
                        List<Datasource> models = LoadFile(file);
                        if (models.Count > 0)
                        {
                            modelsToLoad.Add(models);
                        }
                    }
                };

                // Runs when the worker finishes. Both handlers are detached first, so the next
                // load on the shared worker does not run this one again.
                WorkerPool.ProjectWorkerCompleted = (s, e) =>
                {
                    WorkerPool.ProjectWorker.DoWork -= WorkerPool.ProjectWorkerDoWork;
                    WorkerPool.ProjectWorker.RunWorkerCompleted -= WorkerPool.ProjectWorkerCompleted;

                    // The lock and the IsClosed check stop the handler from working on a main form
                    // that is closing or has closed.
                    lock (Program.MainForm.CloseLock)
                    {
                        if (Program.MainForm.IsClosed)
                        {
                            return;
                        }

                        Program.MainForm.Cursor = Cursors.Default;
                        Program.MainForm.EndProgressBar();

                        // Fails with a warning if no file produced a model.
                        if (modelsToLoad.Count <= 0 || modelsToLoad[0].Count <= 0)
                        {
                            BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        List<Datasource> datasourcesToAdd = modelsToLoad[0];
                        Datasource datasourceToSetAsCurrent = datasourcesToAdd[0];

                        // Leading null entries are removed. If every entry is null, the load is
                        // reported as failed. For [null, d1, d2], d1 becomes the current source
                        // and [d1, d2] remains.
                        while (datasourceToSetAsCurrent == null)
                        {
                            datasourcesToAdd.RemoveAt(0);

                            if (datasourcesToAdd.Count <= 0)
                            {
                                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            datasourceToSetAsCurrent = datasourcesToAdd[0];
                        }

                        View viewSetAsCurrent = null;
                        // Set when the requested view is not used directly: when it is not
                        // file-aware, when ContainsFile(null) returns true for it, or when a DTM
                        // view is given a source that is not a DTM. A view of the source's kind is
                        // then searched for below.
                        bool currentWasFound = false;

                        if (CurrentFiles != null)
                        {
                            bool alreadyContainsFile = false;

                            // A listed entry matches by reference, or by an equal non-null path
                            // together with an equal name. A path-and-name match swaps the listed
                            // source for the new one in the list and in the views holding it. The
                            // loop goes on after a match, so every matching entry is swapped.
                            for (int i = 0; i < CurrentFiles.Count; i++)
                            {
                                Datasource currentDatasource = CurrentFiles[i];

                                if (currentDatasource == datasourceToSetAsCurrent)
                                {
                                    alreadyContainsFile = true;
                                }
                                else if (currentDatasource.FilePath != null && currentDatasource.FilePath == datasourceToSetAsCurrent.FilePath && currentDatasource.Name == datasourceToSetAsCurrent.Name)
                                {
                                    alreadyContainsFile = true;
                                    UpdateFile(currentDatasource, datasourceToSetAsCurrent);
                                }
                            }

                            // For a file that is already open, the requested view is reused if its
                            // foreground model is the same source. Otherwise the first other DTM
                            // or point cloud view whose foreground model matches is used.
                            if (alreadyContainsFile)
                            {
                                if (view is DTMView dtmView)
                                {
                                    if (dtmView.ForegroundModel.IsTheSameAs(datasourceToSetAsCurrent))
                                    {
                                        viewSetAsCurrent = view;
                                    }
                                }
                                else if (view is PointCloudView pointCloudView)
                                {
                                    if (pointCloudView.CurrentOctree.IsTheSameAs(datasourceToSetAsCurrent))
                                    {
                                        viewSetAsCurrent = view;
                                    }
                                }

                                if (viewSetAsCurrent == null && CurrentViews != null)
                                {
                                    foreach (View viewItem in CurrentViews)
                                    {
                                        if (viewItem != view)
                                        {
                                            if (viewItem is DTMView dtmViewItem)
                                            {
                                                if (!dtmViewItem.ForegroundModel.IsTheSameAs(datasourceToSetAsCurrent))
                                                {
                                                    continue;
                                                }
                                                viewSetAsCurrent = viewItem;
                                                break;
                                            }
                                            else if (viewItem is PointCloudView pointCloudViewItem)
                                            {
                                                if (pointCloudViewItem.CurrentOctree.IsTheSameAs(datasourceToSetAsCurrent))
                                                {
                                                    viewSetAsCurrent = viewItem;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // No view was found for an open source, or the source is new, so the
                        // target is chosen from the requested view's type and the source's type.
                        if (viewSetAsCurrent == null)
                        {
                            // With ?? true, a view that is null or not file-aware is treated the
                            // same as one for which ContainsFile(null) returns true.
                            if ((view as IFileControl)?.ContainsFile(null) ?? true)
                            {
                                currentWasFound = true;
                            }
                            else if (view is DTMView)
                            {
                                if (datasourceToSetAsCurrent is DTM)
                                {
                                    viewSetAsCurrent = view;
                                }
                                else
                                {
                                    currentWasFound = true;
                                }
                            }
                            else if (view is PointCloudView)
                            {
                                // A point cloud view takes an octree directly. A DTM goes to the
                                // first other DTM view for which ContainsFile(null) is not true,
                                // or else to a new DTM view.
                                if (datasourceToSetAsCurrent is Octree)
                                {
                                    viewSetAsCurrent = view;
                                }
                                else if (datasourceToSetAsCurrent is DTM)
                                {
                                    foreach (View viewItem in CurrentViews)
                                    {
                                        if (viewItem != view && viewItem is DTMView)
                                        {
                                            // The != true test also accepts a DTM view that is not
                                            // file-aware, because the null-conditional call then
                                            // gives null.
                                            if ((viewItem as IFileControl)?.ContainsFile(null) != true)
                                            {
                                                viewSetAsCurrent = viewItem;
                                                break;
                                            }
                                        }
                                    }

                                    if (viewSetAsCurrent == null)
                                    {
                                        viewSetAsCurrent = Program.MainForm.CreateNewDTMView();
                                    }
                                }
                            }

                            // Looks for another view of the source's kind. If none fits and the
                            // requested view is of that kind, the user is asked whether to use it,
                            // and No creates a new view. A source that is neither a DTM nor an
                            // Octree gets no view, and the handler stops below.
                            if (currentWasFound)
                            {
                                if (datasourceToSetAsCurrent is DTM)
                                {
                                    foreach (View viewItem in CurrentViews)
                                    {
                                        if (viewItem != view && viewItem is DTMView)
                                        {
                                            if ((viewItem as IFileControl)?.ContainsFile(null) != true)
                                            {
                                                viewSetAsCurrent = viewItem;
                                                break;
                                            }
                                        }
                                    }

                                    if (viewSetAsCurrent == null)
                                    {
                                        if (view is DTMView)
                                        {
                                            if (BELMETOMessageBox.Show(Program.Language["MB_0235"], Program.Language["MB_0236"], MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                            {
                                                viewSetAsCurrent = view;
                                            }
                                            else
                                            {
                                                viewSetAsCurrent = Program.MainForm.CreateNewDTMView();
                                            }
                                        }
                                        else
                                        {
                                            viewSetAsCurrent = Program.MainForm.CreateNewDTMView();
                                        }
                                    }
                                }
                                else if (datasourceToSetAsCurrent is Octree)
                                {
                                    foreach (View viewItem in CurrentViews)
                                    {
                                        if (viewItem != view && viewItem is PointCloudView)
                                        {
                                            if ((viewItem as IFileControl)?.ContainsFile(null) != true)
                                            {
                                                viewSetAsCurrent = viewItem;
                                                break;
                                            }
                                        }
                                    }

                                    if (viewSetAsCurrent == null)
                                    {
                                        if (view is PointCloudView)
                                        {
                                            if (BELMETOMessageBox.Show(Program.Language["MB_0235"], Program.Language["MB_0236"], MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                            {
                                                viewSetAsCurrent = view;
                                            }
                                            else
                                            {
                                                viewSetAsCurrent = Program.MainForm.CreateNewPointCloudView();
                                            }
                                        }
                                        else
                                        {
                                            viewSetAsCurrent = Program.MainForm.CreateNewPointCloudView();
                                        }
                                    }
                                }
                            }
                        }

                        // Without a file-aware target the handler ends here, and none of the
                        // loaded sources are registered.
                        if (!(viewSetAsCurrent is IFileControl iFileControl))
                        {
                            return;
                        }

                        string currentFilesName = "";
                        // When CanSave returns true, the name it writes into currentFilesName is
                        // shown in the prompt. Yes saves, No goes on without saving, and Cancel
                        // stops the load with none of the new sources registered.
                        if (iFileControl.CanSave(ref currentFilesName))
                        {
                            DialogResult dialogResult = BELMETOMessageBox.Show(string.Format(Program.Language["MB_0229"], currentFilesName), Program.Language["MB_0227"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                            if (dialogResult == DialogResult.Yes)
                            {
                                iFileControl.SaveModel();
                            }
                            else if (dialogResult == DialogResult.Cancel)
                            {
                                return;
                            }
                        }

                        // The current source is registered first and then becomes the target
                        // view's foreground model.
                        AddFile(datasourceToSetAsCurrent);
                        iFileControl.LoadForegroundModel(datasourceToSetAsCurrent);

                        // The remaining sources become background models. Any source already
                        // listed by reference or by IsTheSameAs is skipped, and an IsTheSameAs
                        // match is swapped in through UpdateFile. The current source is also in
                        // this list, but AddFile has just listed it, so the reference match skips
                        // it.
                        if (CurrentFiles != null)
                        {
                            foreach (Datasource datasource in datasourcesToAdd)
                            {
                                if (datasource != null)
                                {
                                    bool alreadyContainsFile = false;

                                    for (int i = 0; i < CurrentFiles.Count; i++)
                                    {
                                        Datasource currentDatasource = CurrentFiles[i];

                                        if (currentDatasource == datasource)
                                        {
                                            alreadyContainsFile = true;
                                        }
                                        else if (currentDatasource.IsTheSameAs(datasource))
                                        {
                                            alreadyContainsFile = true;
                                            UpdateFile(currentDatasource, datasource);
                                        }
                                    }

                                    if (!alreadyContainsFile)
                                    {
                                        AddFile(datasource);
                                        iFileControl.LoadBackgroundModel(datasource);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Here the first entry is the current source loaded above, so the loop
                            // starts at index 1.
                            for (int i = 1; i < datasourcesToAdd.Count; i++)
                            {
                                Datasource datasource = datasourcesToAdd[i];

                                if (datasource != null)
                                {
                                    AddFile(datasource);
                                    iFileControl.LoadBackgroundModel(datasource);
                                }
                            }
                        }

                        // The target view becomes active only after every source is loaded into
                        // it.
                        Program.MainForm.MakeViewActive(viewSetAsCurrent);
                        Program.MainForm.EndProgressBar();
                    }
                };

                // The handlers are attached just before the worker starts, and each completion
                // handler detaches both.
                WorkerPool.ProjectWorker.DoWork += WorkerPool.ProjectWorkerDoWork;
                WorkerPool.ProjectWorker.RunWorkerCompleted += WorkerPool.ProjectWorkerCompleted;
                WorkerPool.ProjectWorker.RunWorkerAsync();
            }
            catch (Exception)
            {
                // Shows the general failure warning for an exception thrown while preparing or
                // starting the load. The handlers run after this call has returned, so their
                // exceptions never reach this catch.
                BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Allows users to select additional files to load as background models into the active view
        /// </summary>
        /// <param name="view"></param>
        public void LoadBackgroundModels(View view)
        {
            // The same busy check as in FileOpen, since both methods share one worker and its
            // handler fields.
            if (WorkerPool.ProjectWorker.IsBusy)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0034"], "PrileLin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The first filter entry covers every background format, followed by the coordinate
            // group and the point cloud group.
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Multiselect = false,
                Title = Program.Language["MB_0117"],
                Filter = "Background Files (*.gpf; *.pdf; *.nrgpc; *.js; *.pc;) | *.gpf; *.pdf; *.nrgpc; *.js; *.pc; | Coordinate Files (*.gpf; *.pdf;) | *.gpf; *.pdf; | Converted Point Cloud (*.pc; *.js; *.nrgpc;) | *.pc *.js; *.nrgpc;"
            };

#pragma warning disable IDE0071 // Interpolation quotes
            if (ApplicationSettings.Window.ExportPath != null && Directory.Exists(ApplicationSettings.Window.ExportPath))
            {
                openFileDialog.InitialDirectory = ApplicationSettings.Window.ExportPath;
            }
            else if (ApplicationSettings.Window.ProjectPath != null && Directory.Exists(ApplicationSettings.Window.ProjectPath))
            {
                openFileDialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }
#pragma warning restore IDE0071

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // FileNames is read, so each chosen path goes through GetFilesToLoad.
                string[] files = openFileDialog.FileNames;

                List<List<Datasource>> modelsToLoad = new List<List<Datasource>>();

                Program.MainForm.Cursor = Cursors.WaitCursor;
                // Unlike FileOpen, an empty result still starts the worker. The completion handler
                // then works through whatever GetFilesToLoad put into modelsToLoad.
                List<string> filesToLoad = GetFilesToLoad(files, ref modelsToLoad);

                WorkerPool.ProjectWorkerDoWork = (s, e) =>
                {
                    Program.MainForm.StartProgressBar(Program.Language["MB_0153"], true);

                    foreach (string file in filesToLoad)
                    {
                        List<Datasource> models = LoadFile(file);
                        if (models.Count > 0)
                        {
                            modelsToLoad.Add(models);
                        }
                    }
                };

                // Every loaded source becomes a background model of the given view. None becomes a
                // foreground model, and the view is not made active.
                WorkerPool.ProjectWorkerCompleted = (s, e) =>
                {
                    WorkerPool.ProjectWorker.DoWork -= WorkerPool.ProjectWorkerDoWork;
                    WorkerPool.ProjectWorker.RunWorkerCompleted -= WorkerPool.ProjectWorkerCompleted;

                    lock (Program.MainForm.CloseLock)
                    {
                        if (Program.MainForm.IsClosed)
                        {
                            return;
                        }

                        Program.MainForm.Cursor = Cursors.Default;
                        Program.MainForm.EndProgressBar();

                        // When nothing was loaded, only the cursor and the progress bar are reset.
                        if (modelsToLoad.Count <= 0)
                        {
                            return;
                        }

                        if (CurrentFiles != null)
                        {
                            foreach (List<Datasource> datasourceList in modelsToLoad)
                            {
                                foreach (Datasource datasource in datasourceList)
                                {
                                    bool alreadyContainsFile = false;

                                    // Same matching as in FileOpen: an identical reference is
                                    // skipped and an IsTheSameAs match is swapped through
                                    // UpdateFile, so only new sources are added and loaded.
                                    for (int i = 0; i < CurrentFiles.Count; i++)
                                    {
                                        Datasource currentDatasource = CurrentFiles[i];

                                        if (currentDatasource == datasource)
                                        {
                                            alreadyContainsFile = true;
                                        }
                                        else if (currentDatasource.IsTheSameAs(datasource))
                                        {
                                            alreadyContainsFile = true;
                                            UpdateFile(currentDatasource, datasource);
                                        }
                                    }

                                    if (!alreadyContainsFile)
                                    {
                                        AddFile(datasource);
                                        (view as IFileControl)?.LoadBackgroundModel(datasource);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a list, each source is loaded into the view before it is
                            // registered.
                            foreach (List<Datasource> datasourceList in modelsToLoad)
                            {
                                foreach (Datasource datasource in datasourceList)
                                {
                                    (view as IFileControl)?.LoadBackgroundModel(datasource);
                                    AddFile(datasource);
                                }
                            }
                        }
                    }
                };

                WorkerPool.ProjectWorker.DoWork += WorkerPool.ProjectWorkerDoWork;
                WorkerPool.ProjectWorker.RunWorkerCompleted += WorkerPool.ProjectWorkerCompleted;
                WorkerPool.ProjectWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Returns the paths that still need LoadFile. A path that matches no open source's
        /// FilePath is always returned. For an open path that still exists, the user chooses: Yes
        /// reloads it, after a save prompt when it has unsaved changes; No keeps the open source
        /// and adds it to modelsToLoad as a one-item list; Cancel drops the path.
        /// </summary>
        private List<string> GetFilesToLoad(string[] files, ref List<List<Datasource>> modelsToLoad)
        {
            List<string> filesToLoad = new List<string>();

            foreach (string file in files)
            {
                // With nothing open, every path is loaded.
                if (CurrentFiles != null && CurrentFiles.Count > 0)
                {
                    bool alreadyContainsFile = false;

                    foreach (Datasource currentDatasource in CurrentFiles)
                    {
                        // Paths are compared as exact strings, so the same file reached through a
                        // differently spelled path is not treated as open. A path that matches
                        // several open sources is asked about once for each match.
                        if (currentDatasource != null && currentDatasource.FilePath != null && file == currentDatasource.FilePath && File.Exists(file))
                        {
                            alreadyContainsFile = true;

                            DialogResult reload = BELMETOMessageBox.Show(
                                    string.Format(Program.Language["MB_0226"], Path.GetFileName(file)),
                                    Program.Language["MB_0225"],
                                    MessageBoxButtons.YesNoCancel,
                                    MessageBoxIcon.Warning);

                            switch (reload)
                            {
                                case DialogResult.Cancel:
                                    break;
                                case DialogResult.Yes:

                                    // Inside the reload branch, Yes saves a DTM and reloads only
                                    // if the save succeeded. No reloads and drops the unsaved
                                    // changes. Cancel keeps the path out of the list.
                                    if (!currentDatasource.IsEmpty && currentDatasource.SaveRequired)
                                    {
                                        var choice = BELMETOMessageBox.Show(string.Format(Program.Language["MB_0229"], Path.GetFileName(file)), Program.Language["MB_0225"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                                        switch (choice)
                                        {
                                            case DialogResult.Cancel:
                                                break;
                                            case DialogResult.Yes:
                                                if (currentDatasource is DTM dtm)
                                                {
                                                    if (!dtm.SaveModel())
                                                    {
                                                        // This break leaves only the inner switch, so the
                                                        // path is not queued after a failed save.
                                                        break;
                                                    }
                                                }
                                                filesToLoad.Add(file);
                                                break;
                                            case DialogResult.No:
                                                filesToLoad.Add(file);
                                                break;
                                        }
                                    }
                                    else
                                    {
                                        filesToLoad.Add(file);
                                    }
                                    break;
                                case DialogResult.No:
                                    modelsToLoad.Add(new List<Datasource>() { currentDatasource });
                                    break;
                            }
                        }
                    }

                    // alreadyContainsFile is set whenever a match was found, so a path the user
                    // cancelled or kept is not queued here.
                    if (!alreadyContainsFile)
                    {
                        filesToLoad.Add(file);
                    }
                }
                else
                {
                    filesToLoad.Add(file);
                }
            }

            return filesToLoad;
        }

        /// <summary>
        /// loads a file and return the found model
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static List<Datasource> LoadFile(string filePath)
        {
            // Returns every model read from the path. FileOpen and LoadBackgroundModels keep only
            // results that are not empty.
            List<Datasource> models = new List<Datasource>();

            // The extension upper-cased: Tunnel.pc gives .PC. A path without a recognised
            // extension matches no branch and returns an empty list.
            string fileExtension = Path.GetExtension(filePath).ToUpper();
            // Holds the DTMs from the XML or text import, so that they can be handed to the
            // alignment selector.
            List<DTM> importedDtms = new List<DTM>();

            // Each DTM branch calls InitModel before the model is added to the result.
            if (fileExtension == ".GPF")
            {
                DTM dtm = BELMETO.Import.SurveyFileReader.ImportNRGGPF(filePath);
                if (dtm != null)
                {
                    dtm.InitModel();
                    models.Add(dtm);
                }
            }
            else if (fileExtension == ".PDF")
            {
                DTM dtm = BELMETO.Import.SurveyFileReader.ImportNRGPDF(filePath);
                if (dtm != null)
                {
                    dtm.InitModel();
                    models.Add(dtm);
                }
            }
            else if (fileExtension == ".SHP")
            {
                BELMETO.Import.ESRIReader reader = new BELMETO.Import.ESRIReader();
                DTM dtm = reader.ReadFile(filePath);
                dtm.InitModel();
                models.Add(dtm);
            }
            else if (fileExtension == ".XML")
            {
                // Every non-null DTM from the import is kept. If the import also holds geometry,
                // the alignment selector is shown as a modal dialog with that geometry and the
                // imported DTMs.
                BELMETO.Import.LandXMLImport import = new BELMETO.Import.LandXMLImport();
                ModelImport modelImport = import.Import(filePath);

                if (modelImport != null && modelImport.Models.Count > 0)
                {
                    foreach (DTM dtm in modelImport.Models)
                    {
                        if (dtm != null)
                        {
                            dtm.InitModel();
                            models.Add(dtm);
                            importedDtms.Add(dtm);
                        }
                    }
                }

                if (modelImport != null && modelImport.Geometry != null && modelImport.Geometry.Count > 0 && modelImport.Geometry.Count > 0)
                {
                    AlignmentSelector form = new AlignmentSelector();
                    form.PassInAlignments(modelImport.Geometry);
                    form.PassInModels(importedDtms);
                    form.ShowDialog();
                }
            }
            else if (fileExtension == ".TXT")
            {
                BELMETO.Import.MXGENIOImporter importer = new BELMETO.Import.MXGENIOImporter();
                ModelImport modelImport = importer.ImportGENIO(filePath);

                foreach (DTM dtm in modelImport.Models)
                {
                    if (dtm != null)
                    {
                        // Here the file path is set on each DTM before InitModel.
                        dtm.FilePath = filePath;
                        dtm.InitModel();
                        models.Add(dtm);
                        importedDtms.Add(dtm);
                    }
                }

                // Here the selector receives only the alignments, not the imported DTMs.
                if (modelImport.Geometry.Count > 0)
                {
                    AlignmentSelector form = new AlignmentSelector();
                    form.PassInAlignments(modelImport.Geometry);
                    form.ShowDialog();
                }
            }
            else if ((fileExtension == ".PC" || fileExtension == ".JS"))
            {
#pragma warning disable CA2000 // Object is returned so will be disposed when caller is done

                // The point cloud file is read and converted, and its octree path is used. The
                // model name is the file name without its extension, so site.pc gives site, while
                // the original path is kept as the file path.
                string octreePath = ((PointCloudFile)Helpers.ReadPointCloudFile(filePath)).ToNewPointCloudFile().OctreePath;
                string name = Path.GetFileNameWithoutExtension(filePath);
                Octree octree = new Octree(octreePath, name, filePath);
                // The intensity converter from the settings is set before the saved state is
                // loaded from disk.
                octree.IntensityConverter = ApplicationSettings.PointCloud.IntensityConverter;
                octree.LoadStateFromDisk();
                models.Add(octree);

#pragma warning restore CA2000
            }
            else if (fileExtension == ".NRGPC")
            {
#pragma warning disable CA2000 // Object is returned so will be disposed when caller is done

                // A .nrgpc path goes straight to the Octree constructor, with no conversion step.
                Octree octree = new Octree(filePath);
                octree.IntensityConverter = ApplicationSettings.PointCloud.IntensityConverter;
                octree.LoadStateFromDisk();
                models.Add(octree);

#pragma warning restore CA2000
            }

            return models;
        }
    }
}
