/*
 * Turns DTM content (point features, line features and triangle surfaces), alignments and
 * point-cloud octree nodes into render items on the main form or a scene, and saves a DTM as a GPF
 * file through a save dialog. Before the cast to float, X and Y are shifted by an offset: the DTM
 * or alignment ModelOffset, or the octree TightBounds centre. Z is left as it is. Each rebuild
 * method deletes the object's previous render item before creating a new one. For point clouds, a
 * background render worker first collects octree nodes with FindNodesToLoad.
 * UpdateOriginalRenderItems or UpdateSelectedRenderItems then decode the node files in parallel,
 * level by level, and hand the vertices to the UI thread through Invoke to create render items.
 * Node files are runs of 18-byte records, and WorkerPool.RenderWorker.CancellationPending is
 * checked throughout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Views;
using BELMETO;
using BELMETO.Export;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Services;

namespace PrileLin.Services
{
    /// <summary>
    /// Extension methods that create render items for model geometry (DTM features, surfaces and alignments)
    /// and load point cloud octree nodes for rendering.
    /// </summary>
    public static class GeometryExtensionMethods
    {
        #region RenderFunctions

        /// <summary>
        /// Updates the model skeleton for given point features.
        /// </summary>
        /// <param name="dtm">The DTM.</param>
        /// <param name="pointFeature">Point features.</param>
        public static void UpdateModel(this DTM dtm, PointFeatureCollection pointFeature)
        {
            // A null collection returns at once, so nothing is deleted and nothing is created.
            if (pointFeature == null) return;

            // The old shared render item is deleted before RenderItem is cleared, so calling this
            // repeatedly replaces the item instead of adding another one.
            if (pointFeature.RenderItem != null)
            {
                Program.MainForm.DeleteSharedRenderItem(pointFeature.RenderItem);
            }
                

            pointFeature.RenderItem = null;

            // When there are no points, the feature is left with RenderItem null.
            if (pointFeature.Points.Count <= 0) return;

            pointFeature.RenderItem = new SharedRenderItem();
            // length counts vertices, not floats, and the array holds three floats per vertex; for
            // example, 4 points give length 4 and 12 floats.
            var length = pointFeature.Points.Count;
            var vertices = new float[length * 3];

            int k = 0;
            for (int i = 0; i < pointFeature.Points.Count; ++i)
            {
                var p = pointFeature.Points[i];
                // X and Y are taken relative to the DTM's ModelOffset while Z stays absolute,
                // which keeps the values small before the float cast; for example, with offset
                // (1000, 2000) the point (1005.5, 1998, 312) becomes (5.5, -2, 312).
                vertices[k++] = (float)(p.X - dtm.ModelOffset.X);
                vertices[k++] = (float)(p.Y - dtm.ModelOffset.Y);
                vertices[k++] = (float)p.Z;
            }

            // The lengths list has a single entry, so all points of the collection go to the
            // render item as one run of vertices.
            Program.MainForm.CreateSharedRenderItem(pointFeature.RenderItem, new List<int>() { length }, vertices);
        }
        
        /// <summary>
        /// Updates the model skeleton for given point features.
        /// </summary>
        /// <param name="dtm">The DTM.</param>
        /// <param name="pointFeatures">List of point features.</param>
        public static void UpdateModel(this DTM dtm, List<PointFeatureCollection> pointFeatures)
        {
            // A null list is ignored; null elements are handled by the single-collection overload,
            // which returns early for them.
            if (pointFeatures != null)
            {
                foreach (var pf in pointFeatures)
                {
                    dtm.UpdateModel(pf);
                }
            }
        }

        /// <summary>
        /// Updates the model skeleton for given line features.
        /// </summary>
        /// <param name="dtm">The DTM.</param>
        /// <param name="lineFeature">Line features.</param>
        public static void UpdateModel(this DTM dtm, LineFeatureCollection lineFeature)
        {
            // A null collection returns without touching any render item.
            if (lineFeature == null) return;

            // The previous item is removed first, as in the point overload, so repeated calls do
            // not leave stale items behind.
            if (lineFeature.RenderItem != null)
            {
                Program.MainForm.DeleteSharedRenderItem(lineFeature.RenderItem);
            }

            lineFeature.RenderItem = null;

            // lengths gets one vertex count per polyline or CAD segment, and vertices is one flat
            // x,y,z list for all of them in the same order, so entry n of lengths describes the
            // n-th consecutive block of vertices.
            var lengths = new List<int>();
            var vertices = new List<float>();

            foreach (var layer in lineFeature.FeatureItems.Keys)
            {
                foreach (var lfi in lineFeature.FeatureItems[layer])
                {
                    // Items without points are skipped entirely and add no lengths entry, which
                    // keeps lengths and vertices in step.
                    if (lfi.Points == null || lfi.Points.Count <= 0) continue;
                    // The render item is created lazily when the first item contributes; if no
                    // feature or CAD item contributes, RenderItem stays null and the lengths and
                    // vertex arrays passed at the end are empty.
                    if (lineFeature.RenderItem == null)
                        lineFeature.RenderItem = new SharedRenderItem();

                    for (int i = 0; i < lfi.Points.Count; ++i)
                    {
                        var p = lfi.Points[i];
                        vertices.Add((float) (p.X - dtm.ModelOffset.X));
                        vertices.Add((float) (p.Y - dtm.ModelOffset.Y));
                        vertices.Add((float) p.Z);
                    }

                    // A closed polyline repeats its first point at the end, so its run has one
                    // extra vertex; for example, 4 points closed give a run of 5 vertices and a
                    // lengths entry of 5.
                    if (lfi.Closed)
                    {
                        var p = lfi.Points[0];
                        vertices.Add((float) (p.X - dtm.ModelOffset.X));
                        vertices.Add((float) (p.Y - dtm.ModelOffset.Y));
                        vertices.Add((float) p.Z);
                        lengths.Add(lfi.Points.Count + 1);
                    }
                    else
                        lengths.Add(lfi.Points.Count);
                }
            }

            // CAD items each add one two-vertex run from StartLine to EndLine; an item missing
            // either end is skipped and adds no lengths entry.
            foreach (var layer in lineFeature.CADFeatureItems.Keys)
            {
                foreach (var lfi in lineFeature.CADFeatureItems[layer])
                {
                    if (lfi.StartLine == null || lfi.EndLine == null) continue;
                    if (lineFeature.RenderItem == null)
                        lineFeature.RenderItem = new SharedRenderItem();

                    vertices.Add((float)(lfi.StartLine.X - dtm.ModelOffset.X));
                    vertices.Add((float)(lfi.StartLine.Y - dtm.ModelOffset.Y));
                    vertices.Add((float)lfi.StartLine.Z);
                    vertices.Add((float)(lfi.EndLine.X - dtm.ModelOffset.X));
                    vertices.Add((float)(lfi.EndLine.Y - dtm.ModelOffset.Y));
                    vertices.Add((float)lfi.EndLine.Z);
                    lengths.Add(2);
                }
            }

            // Polylines come first, in FeatureItems key order, then CAD segments, in
            // CADFeatureItems key order, and the lengths list follows the same order.
            Program.MainForm.CreateSharedRenderItem(lineFeature.RenderItem, lengths, vertices.ToArray());
        }

        /// <summary>
        /// Updates the model skeleton for given line features.
        /// </summary>
        /// <param name="dtm">The DTM.</param>
        /// <param name="lineFeatures">List of line features.</param>
        public static void UpdateModel(this DTM dtm, List<LineFeatureCollection> lineFeatures)
        {
            // A null list is ignored; each collection is rebuilt independently by the
            // single-collection overload.
            if (lineFeatures != null)
            {
                foreach (var lf in lineFeatures)
                {
                    dtm.UpdateModel(lf);
                }
            }
        }

        /// <summary>
        /// Updates the model for specific triangle surface.
        /// </summary>
        /// <param name="dtm">The DTM.</param>
        /// <param name="surface">Triangle surface.</param>
        public static void UpdateModel(this DTM dtm, TriangleSurface surface)
        {
            // A null surface returns without deleting or creating anything.
            if (surface == null) return;

            // Any existing item is deleted so the rebuilt surface replaces it.
            if (surface.RenderItem != null)
            {
                Program.MainForm.DeleteSharedRenderItem(surface.RenderItem);
            }
            

            surface.RenderItem = null;

            // A null or empty triangle list leaves the surface with RenderItem null.
            if (surface.Triangles == null || surface.Triangles.Count <= 0) return;

            surface.RenderItem = new SharedRenderItem();
            // length is the vertex count, three corners per triangle; for example, 2 triangles
            // give length 6 and an array of 18 floats.
            var length = surface.Triangles.Count * 3;
            var vertices = new float[length * 3];

            int k = 0;
            for (int i = 0; i < surface.Triangles.Count; ++i)
            {
                var t = surface.Triangles[i];
                // Corners are written in the order Point1, Point2, Point3 for each triangle, with
                // the same X/Y offset as the feature geometry, so surfaces and features line up.
                vertices[k++] = (float)(t.Point1.X - dtm.ModelOffset.X);
                vertices[k++] = (float)(t.Point1.Y - dtm.ModelOffset.Y);
                vertices[k++] = (float)t.Point1.Z;
                vertices[k++] = (float)(t.Point2.X - dtm.ModelOffset.X);
                vertices[k++] = (float)(t.Point2.Y - dtm.ModelOffset.Y);
                vertices[k++] = (float)t.Point2.Z;
                vertices[k++] = (float)(t.Point3.X - dtm.ModelOffset.X);
                vertices[k++] = (float)(t.Point3.Y - dtm.ModelOffset.Y);
                vertices[k++] = (float)t.Point3.Z;
            }

            // All triangles form one run of length vertices, each consecutive three making a
            // triangle.
            Program.MainForm.CreateSharedRenderItem(surface.RenderItem, new List<int>() { length }, vertices);
        }

        /// <summary>
        /// Updates the model for list of surfaces.
        /// </summary>
        /// <param name="dtm">The DTM.</param>
        /// <param name="surfaces">List of triangle surfaces.</param>
        public static void UpdateModel(this DTM dtm, List<TriangleSurface> surfaces)
        {
            // A null list is skipped; each surface is rebuilt on its own.
            if (surfaces != null)
            {
                foreach (var surface in surfaces)
                {
                    dtm.UpdateModel(surface);
                }
            }
        }

        /// <summary>
        /// Updates the model renderItems for point-, line-features and base surface,
        /// if they are received.
        /// </summary>
        /// <param name="dtm">The DTM.</param>
        /// <param name="pointFeatures">Point features.</param>
        /// <param name="lineFeatures">Line features.</param>
        /// <param name="surfaces">List of triangle surfaces.</param>
        public static void UpdateModel(this DTM dtm,
            List<PointFeatureCollection> pointFeatures = null,
            List<LineFeatureCollection> lineFeatures = null,
            List<TriangleSurface> surfaces = null)
        {
            // Each of the three calls ignores a null list, so only the collections passed in are
            // rebuilt, in the order points, lines, surfaces.
            dtm.UpdateModel(pointFeatures);
            dtm.UpdateModel(lineFeatures);
            dtm.UpdateModel(surfaces);
            // FileController.UpdateModel runs after the rebuilds, and it runs whether or not any
            // list was given.
            Program.FileController.UpdateModel(dtm);

        }

        /// <summary>
        /// Renders the model and all features.
        /// </summary>
        /// <param name="dtm">The model.</param>
        public static void RenderModel(this DTM dtm)
        {
            // Rebuilds every surface and feature held by the DTM itself; because each UpdateModel
            // deletes the previous item first, RenderModel can be called again after edits.
            if (dtm.Surfaces != null)
            {
                foreach (var s in dtm.Surfaces)
                {
                    dtm.UpdateModel(s);
                }
            }

            if (dtm.PointFeatures != null)
            {
                // PointFeatures is enumerated as key/value pairs and only the values are rebuilt.
                foreach (var pfKV in dtm.PointFeatures)
                {
                    var pf = pfKV.Value;

                    dtm.UpdateModel(pf);
                }
            }

            if (dtm.LineFeatures != null)
            {
                // LineFeatures is handled the same way: each value is rebuilt, and the key is not
                // used.
                foreach (var lfKv in dtm.LineFeatures)
                {
                    var lf = lfKv.Value;

                    dtm.UpdateModel(lf);
                }
            }
        }
        #endregion

        #region DeleteFunction
        /// <summary>
        /// Deletes all render items.
        /// </summary>
        /// <param name="dtm"></param>
        public static void DeleteModel(this DTM dtm)
        {
            // Setting RenderItem through the dictionary indexer changes a property of the stored
            // value, not the dictionary itself, so the enumeration keeps running.
            foreach (var lfKv in dtm.LineFeatures)
            {
                Program.MainForm.DeleteSharedRenderItem(lfKv.Value.RenderItem);
                dtm.LineFeatures[lfKv.Key].RenderItem = null;
            }
            // Point features are cleared in the same way as line features.
            foreach (var pfKv in dtm.PointFeatures)
            {
                Program.MainForm.DeleteSharedRenderItem(pfKv.Value.RenderItem);
                dtm.PointFeatures[pfKv.Key].RenderItem = null;
            }

            // Surfaces are cleared last, so every DTM render item has been deleted once this loop
            // ends.
            foreach (var surface in dtm.Surfaces)
            {
                Program.MainForm.DeleteSharedRenderItem(surface.RenderItem);
                surface.RenderItem = null;
            }
        }
        #endregion

        #region SaveFunctions
        /// <summary>
        /// Asks for a target file with a Save As dialog, writes the DTM there as GPF and, on
        /// success, points the DTM at the new file; it returns true only when the export succeeds.
        /// </summary>
        public static bool ExportToGPF(this DTM dtm)
        {
            // The dialog title is a localized string, and the filter offers only .gpf files.
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Title = Program.Language["MB_SAVEAS"],
                Filter = @"Ground Plot File (*.gpf;) | *.gpf",
            };

            // The starting folder is chosen in priority order: the folder of an existing
            // FeaturesPath file, then the configured export path, then the project path; otherwise
            // the dialog's own default is used.
            if (dtm.FeaturesPath != null && File.Exists(dtm.FeaturesPath))
            {
                var dir = Path.GetDirectoryName(dtm.FeaturesPath);
                saveFileDialog.InitialDirectory = dir;
            }
            else if (ApplicationSettings.Window.ExportPath != null)
            {
                saveFileDialog.InitialDirectory = ApplicationSettings.Window.ExportPath;
            }
            else if (ApplicationSettings.Window.ProjectPath != null)
            {
                saveFileDialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }

            // The dialog suggests the DTM's current name as the file name when it has one.
            if (dtm.Name != null)
            {
                saveFileDialog.FileName = dtm.Name;
            }

            // Cancelling returns false and leaves the DTM's name, path and SaveRequired as they
            // were.
            if (saveFileDialog.ShowDialog() != DialogResult.OK) return false;

            var fileFull = saveFileDialog.FileName;
            var dirName = Path.GetDirectoryName(fileFull);
            var fileName = Path.GetFileNameWithoutExtension(fileFull);
            // The extension is removed before export, so ExportDtmToGPF receives the folder plus
            // the bare name; for example, choosing site.gpf in folder out gives out\site.
            var newFileName = dirName + "\\" + fileName;

            // On a failed export a warning box is shown and false is returned before any DTM
            // property is changed.
            if (!DTMExports.ExportDtmToGPF(dtm, newFileName))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0045"], Program.Language["MB_0049"], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // The DTM takes the chosen file name, with extension, as its Name and the full path as
            // FilePath only after a successful write; SaveRequired is cleared at the same time.
            dtm.Name = Path.GetFileName(fileFull);
            dtm.FilePath = fileFull;
            dtm.SaveRequired = false;

            // The success message is shown before true is returned.
            BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;

        }
        /// <summary>
        /// Saves the DTM, either in place or through ExportToGPF; a null DTM returns false with no
        /// dialog and no message.
        /// </summary>
        public static bool SaveModel(this DTM dtm)
        {
            if (dtm == null) return false;

            // The save dialog is shown when FilePath is null, does not end in .gpf in any letter
            // case, or its folder no longer exists, and the result is that of the Save As (false
            // when it is cancelled); otherwise the file is written in place.
            if(dtm.FilePath == null || !dtm.FilePath.ToUpper().EndsWith(".GPF") || !Directory.Exists(Path.GetDirectoryName(dtm.FilePath)))
            {
                return dtm.ExportToGPF();
            }
            else
            {
                // The base path is built the same way as in ExportToGPF: the folder joined with
                // the bare file name, without the extension.
                var dirName = Path.GetDirectoryName(dtm.FilePath);
                var fileName = Path.GetFileNameWithoutExtension(dtm.FilePath);
                var newFileName = dirName + "\\" + fileName;


                // A failed in-place write shows the same warning and returns false, leaving
                // SaveRequired set.
                if (!DTMExports.ExportDtmToGPF(dtm, newFileName))
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0045"], Program.Language["MB_0049"], MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                // In-place saving keeps Name and FilePath, and only clears SaveRequired.
                dtm.SaveRequired = false;

                BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Reached after a successful in-place write; the Save As branch returns its own result
            // earlier.
            return true;
        }
        #endregion

        #region InitFunctions
        /// <summary>
        /// Initializes the DTM and calculates Bounds and ModelOffset based on points. Loads features and renders the model.
        /// </summary>
        /// <param name="dtm">The DTM.</param>
        public static void InitModel(this DTM dtm)
        {
            // With no points, four points of type FalsePoint are added and the method returns
            // before bounds, offset, features or rendering are set up; a later call then sees four
            // points and runs the full path.
            if (dtm.Points.Count <= 0)
            {
                dtm.Points.Add(new DTMPoint(){Type = PointType.FalsePoint});
                dtm.Points.Add(new DTMPoint() { Type = PointType.FalsePoint });
                dtm.Points.Add(new DTMPoint() { Type = PointType.FalsePoint });
                dtm.Points.Add(new DTMPoint() { Type = PointType.FalsePoint });
                return;
            }

            // A fresh Bounds is built on every call, so extents from earlier point sets are
            // discarded.
            dtm.Bounds = new Bounds();

            foreach (var p in dtm.Points)
            {
                dtm.Bounds.Update(p);
            }

            // ModelOffset becomes the centre of all point bounds; it has to be set before
            // RenderModel, because every vertex built there subtracts it.
            dtm.ModelOffset = dtm.Bounds.Center;

            // Feature definitions are set up from the application settings only when the DTM has
            // none, so an existing FeaturesDictionary is kept.
            if (dtm.FeaturesDictionary == null)
                dtm.SetupFeatures(ApplicationSettings.Feature.FeaturesDictionary,
                    ApplicationSettings.Window.FeaturesPath);

            // Features are interpreted before rendering so that the point and line feature
            // collections exist when RenderModel walks them.
            dtm.InterpretFeatures();
            dtm.RenderModel();
        }
        #endregion

        #region AlignmentRender
        /// <summary>
        /// Renders the alignment.
        /// </summary>
        /// <param name="alignment">The alignment.</param>
        public static void RenderModel(this Alignment alignment)
        {
            // A null alignment returns without changes.
            if (alignment == null) return;

            // The previous alignment item is removed first so the new one replaces it.
            if (alignment.RenderItem != null)
            {
                Program.MainForm.DeleteSharedRenderItem(alignment.RenderItem);
            }

            alignment.RenderItem = null;

            var totalBounds = new Bounds();
            var points = new List<Point3D>();
            // CalcDrawCoords fills the list with the alignment's drawing points, using the 0.1
            // argument as given.
            alignment.CalcDrawCoords(points, 0.1);

            // With no drawing points the alignment keeps RenderItem null and its previous
            // ModelOffset.
            if (points.Count <= 0) return;

            foreach (var p in points)
            {
                totalBounds.Update(p);
            }

            // The alignment uses its own offset, the centre of its drawn points, not the DTM's;
            // for example, points spanning X 100 to 300 give an offset X of 200.
            alignment.ModelOffset = totalBounds.Center;

            var length = points.Count;
            // Three floats per drawing point, filled in order from the points list.
            var vertices = new float[length * 3];

            int j = 0;
            for (int i = 0; i < points.Count; ++i)
            {
                var p = points[i];
                // X and Y are taken relative to the alignment's own offset and Z stays absolute,
                // as in the DTM methods.
                vertices[j++] = (float)(p.X - alignment.ModelOffset.X);
                vertices[j++] = (float)(p.Y - alignment.ModelOffset.Y);
                vertices[j++] = (float)p.Z;
            }

            // Unlike the DTM overloads, the render item is created only after the vertices are
            // built.
            alignment.RenderItem = new SharedRenderItem();

            // All drawing points go in as one run of length vertices.
            Program.MainForm.CreateSharedRenderItem(alignment.RenderItem, new List<int>() {length}, vertices);
        }

        /// <summary>
        /// Deletes the RenderItem.
        /// </summary>
        /// <param name="alignment">The alignment.</param>
        public static void DeleteModel(this Alignment alignment)
        {
            // Deletes the shared item only if one exists; RenderItem is null afterwards in every
            // case.
            if (alignment.RenderItem != null)
            {
                Program.MainForm.DeleteSharedRenderItem(alignment.RenderItem);
            }
            alignment.RenderItem = null;
        }
        #endregion
        #region OctreeRenderFucntions

        /// <summary>
        /// Finds the nodes that has to be loaded, with given spacing.
        /// Recursive.
        /// </summary>
        /// <param name="node">The node that need to be checked.</param>
        /// <param name="spacing">The spacing.</param>
        /// <param name="visibleArea">The visible area.</param>
        /// <param name="e">DoWorkEventArgs, used to check CancellationPending.</param>
        /// <param name="nodesToLoad">The nodes to load.</param>
        public static void FindNodesToLoad(this OctreeNode node, double spacing, Bounds visibleArea, DoWorkEventArgs e,
            ref List<OctreeNode> nodesToLoad)
        {
            //Stop if cancel is pending
            if (WorkerPool.RenderWorker.CancellationPending)
            {
                // On cancellation e.Cancel is set and the recursion unwinds; nodes already added
                // stay in nodesToLoad.
                e.Cancel = true;
                return;
            }

            //if node Bounds doesn't intersects visibleArea then it should not be visible => no sub nodes
            if (!visibleArea.Intersects2D(node.Bounds)) return;

            // A node is added only when the requested spacing is smaller than its own Spacing, and
            // its children are visited only then, so each branch stops at the first node that
            // fails the test; for example, with spacing 0.5 a root of Spacing 2 and children of
            // Spacing 1 are added, but grandchildren of Spacing 0.5 are not, because 0.5 < 0.5 is
            // false.
            if (spacing < node.Spacing)
            {
                nodesToLoad.Add(node);

                // A node without children ends this branch after being added.
                if (node.Children == null) return;

                //Add all child nodes of this node if they match spacing condition too.
                foreach (var child in node.Children)
                {
                    // Null child slots are skipped; every other child is tested with the same
                    // spacing and visible area.
                    if (child != null)
                        FindNodesToLoad(child, spacing, visibleArea, e, ref nodesToLoad);
                }
            }
        }

        /// <summary>
        /// Finds the nodes to load.
        /// Recursive.
        /// </summary>
        /// <param name="node">The node To check.</param>
        /// <param name="originalDist">The original distance.</param>
        /// <param name="originalWidth">Width of the original.(1920 for example) </param>
        /// <param name="cameraPos">The camera position.</param>
        /// <param name="e">DoWorkEventArgs, used to check CancellationPending.</param>
        /// <param name="nodesToLoad">The nodes to load.</param>
        public static void FindNodesToLoad(this OctreeNode node, double originalDist, int originalWidth, Point3D cameraPos,
            DoWorkEventArgs e, ref List<OctreeNode> nodesToLoad)
        {
            //Stop if cancel is pending
            if (WorkerPool.RenderWorker.CancellationPending)
            {
                // Cancellation is handled as in the other overload: e.Cancel is set and nodes
                // already collected remain in the list.
                e.Cancel = true;
                return;
            }

            // The spacing to compare against is computed from this node's bounds, the camera
            // position, the reference distance and the reference width, so nearer nodes can pass
            // while farther ones stop the descent; there is no visible-area test in this overload.
            if (node.Bounds.CalcSpacingFromDistance(originalDist, originalWidth, cameraPos) < node.Spacing)
            {
                nodesToLoad.Add(node);

                // Leaves end the branch after being added.
                if (node.Children == null) return;

                //Add all child nodes of this node if they match spacing condition too.
                foreach (var child in node.Children)
                {
                    // Null child slots are skipped; each remaining child repeats the test with the
                    // same camera values.
                    if (child != null)
                        FindNodesToLoad(child, originalDist, originalWidth, cameraPos, e, ref nodesToLoad);
                }
            }
        }

        /// <summary>
        /// Loads the vertices for ORIGINAL scene.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="colorType"></param>
        public static void LoadVertices(this OctreeNode node, ColorType colorType)
        {
            // Any exception while reading or decoding leaves the node with Vertices and Colors set
            // to null.
            try
            {
                var fullPath = node.GetFullPath();
                if (File.Exists(fullPath))
                {
                    // The whole node file is opened read-only with read sharing, so other readers
                    // can open it at the same time.
                    var br = new BinaryReader(
                        File.Open(
                            fullPath,
                            FileMode.Open,
                            FileAccess.Read,
                            FileShare.Read));
                    if (br == null) return;
                    // The file is read into memory in one call, and all decoding below works on
                    // this byte array.
                    var data = br.ReadBytes((int) br.BaseStream.Length);
                    br.Close();
                    br.Dispose();
                    // An empty file returns early and leaves the node's existing Vertices and
                    // Colors unchanged.
                    if (data.Length == 0) return;

                    // X and Y are later shifted by the centre of the octree's TightBounds, and Z
                    // is not shifted.
                    var shift = node.Octree.TightBounds.Center;

                    var shiftX = shift.X;
                    var shiftY = shift.Y;

                    //current node offset origin
                    var origX = node.Octree.OffsetBounds.Min.X;
                    var origY = node.Octree.OffsetBounds.Min.Y;
                    var origZ = node.Octree.OffsetBounds.Min.Z;

                    // Each coordinate decodes as raw int × Scale + OffsetBounds.Min, then X and Y
                    // minus the shift; for example, with Scale 0.001, raw X 12345, min X 500 and
                    // centre X 510, the result is 12.345 + 500 − 510 = 2.345.
                    var scale = node.Octree.Scale;

                    //Calculate number of points in data
                    var numPts = (uint) (data.Length / 18);
                    // numPts is the file length divided by the 18-byte record size with integer
                    // division, so trailing bytes are ignored (40 bytes give 2 records); offset
                    // counts the records processed.
                    uint offset = 0;

                    //data Index
                    int dataIdx = 0;
                    int dataCIdx = 0;

                    //vertice index
                    int verticeIdx = 0;
                    int colorIdx = 0;

                    // Multiplying by this maps a byte from 0–255 to 0–1; 255 becomes 1.0 and 128
                    // becomes about 0.502.
                    var toUnsigned = 1 / 255.0f;

                    //Hole Farbe
                    int newR = 0;
                    int newG = 0;
                    int newB = 0;

                    //GrayScaleFarbe
                    byte gray = 0;
                    // RGB and any unlisted ColorType share the first branch, so they decode as
                    // RGB.
                    switch (colorType)
                    {
                        case ColorType.RGB:
                        default:
                        {
                            // set vertices to xyz+rgb data length
                            node.Vertices = new float[numPts * 3];
                            // Both arrays are sized exactly, with one xyz triple and one rgb
                            // triple for each record.
                            node.Colors = new float[numPts * 3];

                            // read each point
                            while (offset < numPts)
                            {
                                //vertices
                                node.Vertices[verticeIdx++] =
                                    (float) (BitConverter.ToInt32(data, dataIdx) * scale + origX - shiftX);
                                // Bytes 0–11 of a record hold the three Int32 coordinates, read
                                // one after another as dataIdx advances by 4.
                                dataIdx += 4;
                                node.Vertices[verticeIdx++] =
                                    (float) (BitConverter.ToInt32(data, dataIdx) * scale + origY - shiftY);
                                dataIdx += 4;
                                node.Vertices[verticeIdx++] = (float) (BitConverter.ToInt32(data, dataIdx) * scale + origZ);
                                dataIdx += 4;

                                //color
                                node.Colors[colorIdx++] = data[dataIdx++] * toUnsigned;
                                // Bytes 12–14 of the record are the red, green and blue bytes,
                                // each scaled to 0–1.
                                node.Colors[colorIdx++] = data[dataIdx++] * toUnsigned;
                                node.Colors[colorIdx++] = data[dataIdx++] * toUnsigned;
                                // Skipping bytes 15–17 brings dataIdx to the start of the next
                                // record, 18 bytes after the previous one.
                                dataIdx = dataIdx + 3;

                                offset++;
                            }
                        }
                            break;
                        case ColorType.HeightMap:
                        {
                            node.Vertices = new float[numPts * 3];
                            node.Colors = new float[numPts * 3]; // set vertices to xyz+rgb data length

                            // The height colour range is the Z span of the octree's TightBounds,
                            // the same for every node.
                            var minZ = node.Octree.TightBounds.Min.Z;
                            var maxZ = node.Octree.TightBounds.Max.Z;

                            // read each point
                            while (offset < numPts)
                            {
                                //vertices
                                node.Vertices[verticeIdx++] =
                                    (float) (BitConverter.ToInt32(data, dataIdx) * scale + origX - shiftX);
                                dataIdx += 4;
                                node.Vertices[verticeIdx++] =
                                    (float) (BitConverter.ToInt32(data, dataIdx) * scale + origY - shiftY);
                                dataIdx += 4;
                                // Z is kept as a double for the colour lookup and stored as a
                                // float.
                                var newZ = (BitConverter.ToInt32(data, dataIdx) * scale + origZ);
                                node.Vertices[verticeIdx++] = (float) newZ;
                                dataIdx += 4;

                                // The height-map colour is computed from this point's absolute Z
                                // within minZ..maxZ, and the stored colour bytes are not used.
                                Conversions.GetHeightMapFromPoint(minZ, maxZ, newZ, ref newR, ref newG, ref newB);

                                //color
                                node.Colors[colorIdx++] = newR * toUnsigned;
                                node.Colors[colorIdx++] = newG * toUnsigned;
                                node.Colors[colorIdx++] = newB * toUnsigned;
                                // The six bytes after the coordinates are skipped, which completes
                                // the 18-byte record.
                                dataIdx += 6;

                                offset++;
                            }
                        }
                            break;
                        case ColorType.GrayScale:
                        {
                            node.Vertices = new float[numPts * 3];
                            node.Colors = new float[numPts * 3];

                            while (offset < numPts)
                            {
                                //vertices
                                node.Vertices[verticeIdx++] =
                                    (float) (BitConverter.ToInt32(data, dataIdx) * scale + origX - shiftX);
                                dataIdx += 4;
                                node.Vertices[verticeIdx++] =
                                    (float) (BitConverter.ToInt32(data, dataIdx) * scale + origY - shiftY);
                                dataIdx += 4;
                                node.Vertices[verticeIdx++] = (float) (BitConverter.ToInt32(data, dataIdx) * scale + origZ);
                                dataIdx += 4;

                                // C# evaluates the arguments left to right, so bytes 12, 13 and 14
                                // are passed in that order while dataIdx advances by three.
                                gray = Conversions.GetGrayScaleFromColor(data[dataIdx++], data[dataIdx++], data[dataIdx++]);

                                //color

                                node.Colors[colorIdx++] = gray * toUnsigned;
                                // The same gray value is written to all three channels.
                                node.Colors[colorIdx++] = gray * toUnsigned;
                                node.Colors[colorIdx++] = gray * toUnsigned;
                                // Bytes 15–17 are skipped to reach the next record.
                                dataIdx += 3;

                                offset++;
                            }
                        }
                            break;
                        case ColorType.Intensity:
                        {
                            // Lists are used because discard mode can drop records, so the final
                            // count is not known in advance; the capacity assumes every record is
                            // kept.
                            List<float> vertices = new List<float>((int)numPts*3);
                            List<float> colors = new List<float>((int)numPts * 3);

                            // Intensity range, out-of-range mode and colour list all come from the
                            // shared point-cloud settings.
                            var ic = ApplicationSettings.PointCloud.IntensityConverter;
                            ushort intensity = 0;

                            int minIntensity = ic.MinIntensity;
                            int maxIntensity = ic.MaxIntensity;

                            int outOfRange = ic.OutOfRangeMode;
                            // The clamp colours are Item1 of the first colour-list entry and Item2
                            // of the last; with an empty list First() throws, and the catch below
                            // then clears the node's data.
                            System.Drawing.Color lowest = ic.IntensityColorList.First().Item1;
                            System.Drawing.Color highest = ic.IntensityColorList.Last().Item2;

                            while (offset < numPts)
                            {
                                // Intensity is read before dataIdx moves, as an unsigned 16-bit
                                // value at record offset 16.
                                intensity = BitConverter.ToUInt16(data, dataIdx + 16);
                                // Intensities inside the inclusive range get their colour from the
                                // converter.
                                if (intensity >= minIntensity && intensity <= maxIntensity)
                                {
                                    ic.GetIntensityColor(intensity, ref newR, ref newG, ref newB);
                                }
                                else if (outOfRange == 0)
                                {
                                    // Mode 0 falls back to the stored RGB bytes at record offsets
                                    // 12–14.
                                    newR = data[dataIdx + 12];
                                    newG = data[dataIdx + 13];
                                    newB = data[dataIdx + 14];
                                }
                                else if (outOfRange == 1)
                                {
                                    // Mode 1 clamps: values below the range take the lowest
                                    // colour, and values above it take the highest.
                                    if (intensity < minIntensity)
                                    {
                                        newR = lowest.R;
                                        newG = lowest.G;
                                        newB = lowest.B;
                                    }
                                    else
                                    {
                                        newR = highest.R;
                                        newG = highest.G;
                                        newB = highest.B;
                                    }
                                }
                                else if (outOfRange == 2)//Discard
                                {
                                    // Mode 2 skips the whole record, so the point is left out of
                                    // both lists.
                                    dataIdx += 18;
                                    offset++;
                                    continue;
                                }
     
                                //vertices
                                vertices.Add((float)(BitConverter.ToInt32(data, dataIdx) * scale + origX - shiftX));
                                dataIdx += 4;
                                vertices.Add((float)(BitConverter.ToInt32(data, dataIdx) * scale + origY - shiftY));
                                dataIdx += 4;
                                vertices.Add((float)(BitConverter.ToInt32(data, dataIdx) * scale + origZ));
                                // Adding 10 covers Z's four bytes plus the six bytes that follow,
                                // ending at the next record.
                                dataIdx += 10;

                                //color
                                colors.Add(newR * toUnsigned);
                                colors.Add(newG * toUnsigned);
                                colors.Add(newB * toUnsigned);

                                offset++;
                            }

                            // The lists are copied into the node's arrays, and the lists are then
                            // cleared.
                            node.Vertices = vertices.ToArray();
                            vertices.Clear();
                            node.Colors = colors.ToArray();
                            colors.Clear();
                        }
                            break;
                    }
                }
                else
                {
                    // A missing node file leaves the node with no vertex or colour data.
                    node.Vertices = null;
                    node.Colors = null;
                }
            }
            catch
            {
                // Any failure while reading or decoding ends with both arrays null, so the
                // renderer treats the node as empty.
                node.Vertices = null;
                node.Colors = null;
            }
        }

        /// <summary>
        /// Loads the vertices for given node for a SELECTION scene.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="colorType"></param>
        /// <param name="selectionZones">The selection zones.</param>
        /// <param name="deselectionZones">The deselection zones.</param>
        public static void LoadSelectedVertices(this OctreeNode node,
            ColorType colorType,
            List<ZonePolygon> selectionZones,
            List<ZonePolygon> deselectionZones)
        {
            // Any exception, including one from a zone test, ends with the node's Vertices and
            // Colors set to null.
            try
            {
                var validSelectionZones = new List<ZonePolygon>();
                var validDeselectionZones = new List<ZonePolygon>();

                // Only selection zones whose bounds intersect the node in 3D and that are not
                // marked Filtered are tested against points.
                foreach (var z in selectionZones)
                {
                    if (node.Bounds.Intersects3D(z.Bounds) && !z.Filtered)
                        validSelectionZones.Add(z);
                }

                // If no selection zone touches the node, its data is cleared and the file is not
                // read.
                if (validSelectionZones.Count <= 0)
                {
                    node.Vertices = null;
                    node.Colors = null;
                    return;
                }

                // Deselection zones are filtered by the bounds test only; the Filtered flag is not
                // checked for them.
                foreach (var z in deselectionZones)
                {
                    if (node.Bounds.Intersects3D(z.Bounds))
                        validDeselectionZones.Add(z);
                }

                // The file is read exactly as in LoadVertices.
                var fullPath = node.GetFullPath();
                if (File.Exists(fullPath))
                {
                    var br = new BinaryReader(
                        File.Open(
                            fullPath,
                            FileMode.Open,
                            FileAccess.Read,
                            FileShare.Read));
                    if (br == null) return;
                    var data = br.ReadBytes((int) br.BaseStream.Length);
                    br.Close();
                    br.Dispose();
                    // An empty file returns with the node's previous data unchanged.
                    if (data.Length == 0) return;

                    // The shift is applied only to points that are kept; the zone tests use
                    // unshifted coordinates.
                    var shift = node.Octree.TightBounds.Center;

                    var shiftX = shift.X;
                    var shiftY = shift.Y;

                    //current node offset origin
                    var origX = node.Octree.OffsetBounds.Min.X;
                    var origY = node.Octree.OffsetBounds.Min.Y;
                    var origZ = node.Octree.OffsetBounds.Min.Z;

                    var scale = node.Octree.Scale;

                    //Calculate number of points in data
                    var numPts = (uint) (data.Length / 18);
                    // The record count uses integer division by 18 as in LoadVertices; offset
                    // counts the records processed.
                    uint offset = 0;

                    //data Index
                    var dataIdx = 0;
                    const float toUnsigned = 1 / 255.0f;

                    //Verticesliste
                    var vertices = new List<float>();
                    var colors = new List<float>();

                    //Hole Farbe
                    int newR = 0;
                    int newG = 0;
                    int newB = 0;

                    //Hole Punktdaten
                    double pointX, pointY, pointZ;
                    var inside = false;

                    // Unlisted colour types fall through to the RGB branch.
                    switch (colorType)
                    {
                        case ColorType.RGB:
                        default:
                        {
                            while (offset < numPts)
                            {
                                inside = false;
                                // The coordinates are built as raw int × Scale + OffsetBounds.Min
                                // without the shift, so the zone polygons are tested in that same
                                // coordinate space.
                                pointX = BitConverter.ToInt32(data, dataIdx) * scale + origX;
                                dataIdx += 4;
                                pointY = BitConverter.ToInt32(data, dataIdx) * scale + origY;
                                dataIdx += 4;
                                pointZ = BitConverter.ToInt32(data, dataIdx) * scale + origZ;
                                dataIdx += 4;

                                // The first selection zone that contains the point decides the
                                // result, and the point is then rejected if any nearby deselection
                                // zone also contains it; a point inside selection zones A and B
                                // and deselection zone D is rejected.
                                foreach (var z in validSelectionZones)
                                {
                                    if (z.IsInside(pointX, pointY, pointZ))
                                    {
                                        inside = true;
                                        foreach (var zDesel in validDeselectionZones)
                                        {
                                            if (zDesel.IsInside(pointX, pointY, pointZ))
                                            {
                                                inside = false;
                                                break;
                                            }
                                        }

                                        break;
                                    }
                                }

                                // The record counter advances before the keep-or-skip branch, so
                                // every record is counted exactly once.
                                offset++;
                                if (inside)
                                {
                                    vertices.Add((float) (pointX - shiftX));
                                    vertices.Add((float) (pointY - shiftY));
                                    vertices.Add((float) pointZ);

                                    // Kept points take the stored RGB bytes at offsets 12–14, and
                                    // bytes 15–17 are then skipped.
                                    colors.Add(data[dataIdx++] * toUnsigned);
                                    colors.Add(data[dataIdx++] * toUnsigned);
                                    colors.Add(data[dataIdx++] * toUnsigned);
                                    dataIdx += 3;
                                }
                                else
                                    dataIdx += 6;
                            }
                        }
                            break;
                        case ColorType.HeightMap:
                        {
                            // Height colours use the octree's TightBounds Z range, as in
                            // LoadVertices.
                            var minZ = node.Octree.TightBounds.Min.Z;
                            var maxZ = node.Octree.TightBounds.Max.Z;
                            while (offset < numPts)
                            {
                                inside = false;
                                pointX = BitConverter.ToInt32(data, dataIdx) * scale + origX;
                                dataIdx += 4;
                                pointY = BitConverter.ToInt32(data, dataIdx) * scale + origY;
                                dataIdx += 4;
                                pointZ = BitConverter.ToInt32(data, dataIdx) * scale + origZ;
                                dataIdx += 4;

                                foreach (var z in validSelectionZones)
                                {
                                    if (z.IsInside(pointX, pointY, pointZ))
                                    {
                                        inside = true;
                                        foreach (var zDesel in validDeselectionZones)
                                        {
                                            if (zDesel.IsInside(pointX, pointY, pointZ))
                                            {
                                                inside = false;
                                                break;
                                            }
                                        }

                                        break;
                                    }
                                }

                                offset++;
                                if (inside)
                                {
                                    vertices.Add((float) (pointX - shiftX));
                                    vertices.Add((float) (pointY - shiftY));
                                    vertices.Add((float) pointZ);

                                    // The colour is computed from the point's absolute Z.
                                    Conversions.GetHeightMapFromPoint(minZ, maxZ, pointZ, ref newR, ref newG, ref newB);

                                    //Color Heightmap
                                    colors.Add(newR * toUnsigned);
                                    colors.Add(newG * toUnsigned);
                                    colors.Add(newB * toUnsigned);
                                }

                                // The six bytes after the coordinates are skipped for both kept
                                // and rejected points, since no stored colour is read.
                                dataIdx += 6;
                            }
                        }
                            break;
                        case ColorType.GrayScale:
                        {
                            while (offset < numPts)
                            {
                                inside = false;
                                pointX = BitConverter.ToInt32(data, dataIdx) * scale + origX;
                                dataIdx += 4;
                                pointY = BitConverter.ToInt32(data, dataIdx) * scale + origY;
                                dataIdx += 4;
                                pointZ = BitConverter.ToInt32(data, dataIdx) * scale + origZ;
                                dataIdx += 4;

                                foreach (var z in validSelectionZones)
                                {
                                    if (z.IsInside(pointX, pointY, pointZ))
                                    {
                                        inside = true;
                                        foreach (var zDesel in validDeselectionZones)
                                        {
                                            if (zDesel.IsInside(pointX, pointY, pointZ))
                                            {
                                                inside = false;
                                                break;
                                            }
                                        }

                                        break;
                                    }
                                }

                                offset++;
                                if (inside)
                                {
                                    vertices.Add((float) (pointX - shiftX));
                                    vertices.Add((float) (pointY - shiftY));
                                    vertices.Add((float) pointZ);

                                    // The arguments are read left to right from offsets 12, 13 and
                                    // 14.
                                    byte gray = Conversions.GetGrayScaleFromColor(
                                        data[dataIdx++],
                                        data[dataIdx++],
                                        data[dataIdx++]);

                                    //Color GrayScale
                                    colors.Add(gray * toUnsigned);
                                    colors.Add(gray * toUnsigned);
                                    colors.Add(gray * toUnsigned);
                                    // Bytes 15–17 are skipped to complete the record.
                                    dataIdx += 3;
                                }
                                else
                                    dataIdx += 6;
                            }
                        }
                            break;
                        case ColorType.Intensity:
                        {
                            // The settings object supplies the intensity range, the out-of-range
                            // mode and the clamp colours.
                            var uintBore = ApplicationSettings.PointCloud.IntensityConverter;

                            ushort intensity = 0;

                            int minIntensity = uintBore.MinIntensity;
                            int maxIntensity = uintBore.MaxIntensity;

                            int outOfRange = uintBore.OutOfRangeMode;
                            System.Drawing.Color lowest = uintBore.IntensityColorList.First().Item1;
                            System.Drawing.Color highest = uintBore.IntensityColorList.Last().Item2;
                            while (offset < numPts)
                            {
                                inside = false;
                                pointX = BitConverter.ToInt32(data, dataIdx) * scale + origX;
                                dataIdx += 4;
                                pointY = BitConverter.ToInt32(data, dataIdx) * scale + origY;
                                dataIdx += 4;
                                pointZ = BitConverter.ToInt32(data, dataIdx) * scale + origZ;
                                dataIdx += 4;

                                foreach (var z in validSelectionZones)
                                {
                                    if (z.IsInside(pointX, pointY, pointZ))
                                    {
                                        inside = true;
                                        foreach (var zDesel in validDeselectionZones)
                                        {
                                            if (zDesel.IsInside(pointX, pointY, pointZ))
                                            {
                                                inside = false;
                                                break;
                                            }
                                        }

                                        break;
                                    }
                                }

                                offset++;
                                if (inside)
                                {
                                    // dataIdx already points past the coordinates, so dataIdx + 4
                                    // is record offset 16, where the 16-bit intensity sits.
                                    intensity = BitConverter.ToUInt16(data, dataIdx + 4);
                                    if (intensity >= minIntensity && intensity <= maxIntensity)
                                    {
                                        uintBore.GetIntensityColor(intensity, ref newR, ref newG, ref newB);
                                    }
                                    else if (outOfRange == 0)
                                    {
                                        // Mode 0 uses the stored RGB bytes at record offsets
                                        // 12–14.
                                        newR = data[dataIdx];
                                        newG = data[dataIdx + 1];
                                        newB = data[dataIdx + 2];
                                    }
                                    else if (outOfRange == 1)
                                    {
                                        // Mode 1 clamps to the first and last colours of the
                                        // converter's list.
                                        if (intensity < minIntensity)
                                        {
                                            newR = lowest.R;
                                            newG = lowest.G;
                                            newB = lowest.B;
                                        }
                                        else
                                        {
                                            newR = highest.R;
                                            newG = highest.G;
                                            newB = highest.B;
                                        }
                                    }
                                    else if (outOfRange == 2)//Discard
                                    {
                                        // In discard mode the record is skipped; offset has
                                        // already advanced, so only the six remaining bytes are
                                        // passed over.
                                        dataIdx += 6;
                                        continue;
                                    }

                                    vertices.Add((float)(pointX - shiftX));
                                    vertices.Add((float)(pointY - shiftY));
                                    vertices.Add((float)pointZ);

                                    //Color Intensity
                                    colors.Add(newR * toUnsigned);
                                    colors.Add(newG * toUnsigned);
                                    colors.Add(newB * toUnsigned);

                                    // The six bytes after the coordinates are passed over to reach
                                    // the next record.
                                    dataIdx += 6;
                                }
                                else
                                    dataIdx += 6;
                            }
                        }
                            break;
                    }

                    // The node gets arrays only if at least one point was kept; otherwise both are
                    // null and no render item is made for it.
                    if (vertices.Count > 0 && colors.Count > 0)
                    {
                        node.Vertices = vertices.ToArray();
                        vertices.Clear();
                        node.Colors = colors.ToArray();
                        colors.Clear();
                    }
                    else
                    {
                        node.Vertices = null;
                        node.Colors = null;
                    }
                }
                else
                {
                    // A missing file clears the node's data.
                    node.Vertices = null;
                    node.Colors = null;
                }
            }
            catch
            {
                // Any failure leaves the node with no vertex or colour data.
                node.Vertices = null;
                node.Colors = null;
            }
        }

        /// <summary>
        /// Renders the given node to the legacy scene.
        /// </summary>
        /// <param name="node">The node.</param>
        public static void RenderNode(this OctreeNode node)
        {
            // Any existing render item is deleted first, so the node shows only the newly loaded
            // data.
            node.UnloadNode();

            // With no loaded vertices the node ends up without a render item.
            if (node.Vertices == null || node.Vertices.Length == 0) return;
            
            node.RenderItem = new SharedRenderItem();
            // All points form one run of Vertices.Length / 3 vertices, coloured by the parallel
            // Colors array.
            Program.MainForm.CreateSharedRenderItem(node.RenderItem, new List<int>() { node.Vertices.Length / 3 }, node.Vertices, node.Colors);

            // The node drops its array references once the render item exists, so only the render
            // item represents it afterwards.
            node.Vertices = null;
            node.Colors = null;
        }
        
        /// <summary>
        /// Unloads the node.
        /// </summary>
        /// <param name="node">The node.</param>
        public static void UnloadNode(this OctreeNode node)
        {
            if (node.RenderItem != null)
            {
                Program.MainForm.DeleteSharedRenderItem(node.RenderItem);
                node.RenderItem = null;
            }
        }

        /// <summary>
        /// Updates the original render Items.
        /// Deletes not needed RenderItems by checking if RenderItem is visible. 
        /// Loads vertices from file. 
        /// Renders and unloads RenderItems with given nodesToLoad collection.
        /// </summary>
        /// <param name="octree">The octree.</param>
        /// <param name="scene">The scene.</param>
        /// <param name="nodesToLoad">The nodes to load for this scene.</param>
        /// <param name="e">DoWorkEventsArgs to check cancellation</param>
        public static void UpdateOriginalRenderItems(
            this Octree octree,
            BELMETOScene scene,
            List<OctreeNode> nodesToLoad,
            DoWorkEventArgs e)
        {
            // SceneNodes maps each scene to the list of nodes it currently shows; an existing
            // entry for this scene is compared with the new list.
            var currentNodes = new List<OctreeNode>();
            if (octree.SceneNodes?.TryGetValue(scene, out currentNodes) ?? false)
            {
                foreach (var c in currentNodes)
                {
                    // A node that is no longer wanted here is unloaded only if no other scene's
                    // list still contains it, because a node has a single RenderItem that several
                    // scenes may rely on.
                    if (!nodesToLoad.Contains(c))
                    {
                        var wasNotRemoved = true;
                        foreach (var sName in octree.SceneNodes.Keys)
                        {
                            if (sName != scene && octree.SceneNodes[sName].Contains(c))
                            {
                                wasNotRemoved = false;
                                break;
                            }
                        }

                        if (wasNotRemoved) c.UnloadNode();
                    }
                }
            }

            // The caller's list becomes this scene's entry as it is, by reference.
            if (octree.SceneNodes.ContainsKey(scene)) octree.SceneNodes[scene] = nodesToLoad;
            else octree.SceneNodes.Add(scene, nodesToLoad);

            var nodesWithSameLevel = new Dictionary<int, List<OctreeNode>>();

            int highestA = 0;
            foreach (var node in nodesToLoad)
            {
                // Only nodes without a render item are grouped for loading; nodes that are already
                // rendered are kept as they are.
                if (node.RenderItem == null)


                    if (nodesWithSameLevel.ContainsKey(node.Level)) nodesWithSameLevel[node.Level].Add(node);
                    else nodesWithSameLevel.Add(node.Level, new List<OctreeNode>() { node });
            }

            // highestA becomes the largest level that has nodes to load.
            foreach (var level in nodesWithSameLevel.Keys) if (level > highestA) highestA = level;

            // The colour mode is read once for the ORIGINAL scene and applied to every node loaded
            // below.
            var colorType = ApplicationSettings.PointCloud.GetColorType(SceneType.ORIGINAL);

            // Levels are processed in ascending order, so lower-level nodes are loaded and
            // rendered before higher-level ones; levels with no nodes are skipped.
            for(int i = 0; i <= highestA; i++)
            {
                //Load related nodes of same level parallel
                if (nodesWithSameLevel.TryGetValue(i, out var nodes))
                {
                    // Up to four nodes are decoded at once; each task writes only its own node's
                    // arrays.
                    System.Threading.Tasks.Parallel.ForEach(nodes,
                        new ParallelOptions
                        {
                            MaxDegreeOfParallelism = 4
                        },
                        (node) =>
                        {
                            // A cancelled task leaves its node unloaded and flags the worker
                            // result as cancelled.
                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            node.LoadVertices(colorType);

                            // If cancellation arrives during loading, the freshly decoded data is
                            // dropped.
                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                node.Vertices = null;
                                node.Colors = null;
                                return;
                            }
                        }
                    );

                    // After a level finishes, cancellation clears the data of every node in that
                    // level and returns before rendering it; levels rendered earlier stay on
                    // screen.
                    if (WorkerPool.RenderWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        foreach (var node in nodes)
                        {
                            node.Vertices = null;
                            node.Colors = null;
                        }

                        return;
                    }

                    // Invoke runs the render-item creation on the view's UI thread and blocks the
                    // worker until it completes.
                    scene.ParentView.Invoke((MethodInvoker) delegate
                    {
                        foreach (var node in nodes)
                        {
                            node.RenderNode();
                        }

                        // An explicit redraw is requested only when a level contained at least 30
                        // nodes.
                        if (nodes.Count >= 30)
                        {
                            scene.DoRender();
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Updates the selected render items.
        /// Deletes not needed RenderItems.
        /// Loads Vertices with selected Zones for each node.
        /// Renders each node of the nodesToLoad collection to the SELECTION scene.
        /// </summary>
        /// <param name="octree">The octree.</param>
        /// <param name="scene">The scene.</param>
        /// <param name="nodesToLoad">The nodes to load.</param>
        /// <param name="selectionZones">The selection zones.</param>
        /// <param name="deselectionZones">The deselection zones.</param>
        /// <param name="e"></param>
        public static void UpdateSelectedRenderItems(
            this Octree octree,
            BELMETOScene scene,
            List<OctreeNode> nodesToLoad,
            List<ZonePolygon> selectionZones,
            List<ZonePolygon> deselectionZones,
            DoWorkEventArgs e)
        {
            // SelectedSceneNodes pairs each node with a RenderItem owned by the scene, not with
            // the node's own shared RenderItem.
            List<(OctreeNode, RenderItem)> currentNodes = new List<(OctreeNode, RenderItem)>();

            // The dictionary is created on first use.
            if (octree.SelectedSceneNodes == null)
                octree.SelectedSceneNodes = new Dictionary<Object, List<(OctreeNode, RenderItem)>>();

            // currentNodes is the very list stored in the dictionary, so the pairs added later
            // inside Invoke update the stored state directly.
            if (octree.SelectedSceneNodes.ContainsKey(scene)) currentNodes = octree.SelectedSceneNodes[scene];
            else octree.SelectedSceneNodes.Add(scene, currentNodes);

            //Delete not needed render Items
            var i = 0;
            // i advances only when a pair is kept, because removing a pair shifts the later ones
            // down into slot i.
            while (i < currentNodes.Count)
            {
                var n = currentNodes[i];

                if (!nodesToLoad.Contains(n.Item1))
                {
                    // Pairs whose node is no longer wanted have their scene render item deleted
                    // and are removed from the list.
                    scene.DeleteRenderItem(n.Item2);
                    currentNodes.Remove(n);
                }
                else
                {
                    // A node that is already rendered is removed from the caller's nodesToLoad
                    // list so it is not loaded again; this changes the list the caller passed in.
                    nodesToLoad.Remove(n.Item1);
                    i++;
                }
            }

            var nodesWithSameLevel = new Dictionary<int, List<OctreeNode>>();

            int highestA = 0;
            foreach (var node in nodesToLoad)
            {
                // Every remaining node is grouped by level; the node's shared RenderItem plays no
                // part here.
                if (nodesWithSameLevel.ContainsKey(node.Level)) nodesWithSameLevel[node.Level].Add(node);
                else nodesWithSameLevel.Add(node.Level, new List<OctreeNode>() {node});
            }

            // The highest level bounds the loop below.
            foreach (var level in nodesWithSameLevel.Keys) if (level > highestA) highestA = level;

            //Load selected vertices to local nodes
            var colorType = ApplicationSettings.PointCloud.GetColorType(SceneType.SELECTION);

            // Levels are loaded in ascending order with the SELECTION colour mode, at most four
            // nodes in parallel.
            for (int j = 0; j <= highestA; j++)
            {
                //Load related nodes of same level parallel
                if (nodesWithSameLevel.TryGetValue(j, out var nodes))
                {
                    System.Threading.Tasks.Parallel.ForEach(nodes,
                        new ParallelOptions
                        {
                            MaxDegreeOfParallelism = 4
                        },
                        (node) =>
                        {
                            // A cancelled task skips its node; unlike the ORIGINAL path, there is
                            // no check after the level, so decoded nodes are still rendered below.
                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            // Each node is decoded with only the points that fall inside the
                            // selection zones and outside the deselection zones.
                            node.LoadSelectedVertices(colorType, selectionZones, deselectionZones);

                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                // Data decoded after cancellation is discarded, so that node is
                                // not rendered.
                                e.Cancel = true;
                                node.Vertices = null;
                                node.Colors = null;
                                return;
                            }
                        }
                    );

                    // Render items are created on the UI thread; Invoke waits for this to finish.
                    scene.ParentView.Invoke((MethodInvoker) delegate
                    {
                        foreach (var node in nodes)
                        {
                            // Nodes with no kept points get no pair, so they are not in
                            // currentNodes and will be considered again on the next call.
                            if (node.Vertices != null && node.Colors != null)
                            {
                                var newR = new RenderItem();
                                // A new scene render item holds Vertices.Length / 3 points, and
                                // the node's arrays are then released.
                                scene.CreateRenderItem(newR, node.Vertices.Length / 3, node.Vertices, node.Colors);
                                node.Vertices = null;
                                node.Colors = null;
                                currentNodes.Add((node, newR));
                            }
                        }

                        // The scene is redrawn explicitly only after a level with at least 30
                        // nodes.
                        if (nodes.Count >= 30) scene.DoRender();
                    });
                }
            }
        }
        #endregion
    }
}
