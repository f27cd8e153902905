/*
 * Drives what the point cloud view shows and exports. It saves the scene as a PNG with a world
 * file, and builds the coordinate geometry (COGO) text for two picked points. It shows and hides
 * the COGO tab, and streams octree nodes in and out of scene buffers on a background worker. It
 * also marks the picked point, jumps to a chainage and offset, and tracks the mouse. Shared state
 * is CurrentOctree's node lists, the single WorkerPool.RenderWorker whose handlers are swapped on
 * each call, the settings object and tabDisplayStartIndex. OpenCogoOutput must run before
 * CloseCogoOutput for the saved tab index to mean anything.
 */
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Modes;
using PrileLin.Services;
using BELMETO.Maths;
using BELMETO.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PrileLin.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        /// <summary>
        /// Saves the current scene as a PNG and writes a .wld world file beside it so GIS tools can
        /// place the image. The world file has six lines: pixel width, two rotation terms written
        /// as zero (north up), pixel height, then the world X and Y of the top-left pixel. Without
        /// an octree it shows an error and returns.
        /// </summary>
        public void TakeGeoReferencedPng()
        {
            // Check to see if data has been loaded
            if (CurrentOctree == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0028"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The wait cursor is set before the dialog opens, so every early return below must put
            // the cursor back to Default.
            Cursor = Cursors.WaitCursor;

            PCScene currentScene = GetCurrentScene();

            // Next, open a file dialog to save the data as a picture
            // Get file/directory
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.Title = Program.Language["MB_0029"];
            saveDialog.Filter = "PNG Files (*.png) | *.png";
            if (ApplicationSettings.Window.ProjectPath != null)
                saveDialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;

            DialogResult results = saveDialog.ShowDialog();
            if (results != DialogResult.OK)
            {
                Cursor = Cursors.Default;
                return;
            }

            // An empty or null file name is treated the same as a cancelled dialog.
            if (saveDialog.FileName == null)
            {
                Cursor = Cursors.Default;
                return;
            }

            if (saveDialog.FileName == "")
            {
                Cursor = Cursors.Default;
                return;
            }

            // If the file exists, the user must answer Yes to overwrite it; any other answer
            // aborts.
            if (System.IO.File.Exists(saveDialog.FileName) && BELMETOMessageBox.Show(Program.Language["MB_0030"], Program.Language["MB_0031"], MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                Cursor = Cursors.Default;
                return;
            }

            // Now we take the screen-shot and export a world file to the directory
            Bitmap oScreenShot = new Bitmap(currentScene.ClientSize.Width, currentScene.ClientSize.Height);
            Rectangle oBounds = new Rectangle(0, 0, currentScene.ClientSize.Width, currentScene.ClientSize.Height);
            currentScene.DrawToBitmap(oScreenShot, oBounds);
            oScreenShot.Save(saveDialog.FileName, ImageFormat.Png);

            // Next, generate the world file (assuming north up):
            Point3D pointTopLeft = currentScene.GetPointFromScreenPoint(0, 0);
            Point3D pointBottomLeft = currentScene.GetPointFromScreenPoint(0, currentScene.ClientSize.Height);
            // Example: a client area 800 wide whose right edge lies 100 world units east of its
            // left edge gives 100 / 800 = 0.125 units per pixel.
            double widthPerPixel = currentScene.GetPointFromScreenPoint(currentScene.ClientSize.Width, 0).X - pointTopLeft.X;
            // If the bottom edge maps to a smaller Y than the top, this value is negative, as
            // north-up world files expect. Example: top Y 500, bottom Y 440, height 600 gives -60
            // / 600 = -0.1.
            double heightPerPixel = pointBottomLeft.Y - pointTopLeft.Y;
            widthPerPixel = widthPerPixel / currentScene.ClientSize.Width;
            heightPerPixel = heightPerPixel / currentScene.ClientSize.Height;
            // The world file uses the PNG's folder and base name with a .wld extension. For
            // example, C:\out\site.png gives C:\out\site.wld.
            string dirName = Path.GetDirectoryName(saveDialog.FileName) + "\\" + Path.GetFileNameWithoutExtension(saveDialog.FileName) + ".wld";

            // If the World file already exists, delete it
            if (File.Exists(dirName))
            {
                File.Delete(dirName);
            }

            // Lines are written in world file order. Rotation is fixed at zero because the export
            // assumes north up.
            StreamWriter worldFile = new StreamWriter(dirName);
            // The invariant culture keeps a dot as the decimal separator on every system locale,
            // so readers parse the numbers the same way.
            worldFile.WriteLine(widthPerPixel.ToString(System.Globalization.CultureInfo.InvariantCulture));
            worldFile.WriteLine("0");
            worldFile.WriteLine("0");
            worldFile.WriteLine(heightPerPixel.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // The origin is the world position of screen pixel (0,0), which is the image's
            // top-left corner.
            worldFile.WriteLine(pointTopLeft.X.ToString(System.Globalization.CultureInfo.InvariantCulture));
            worldFile.WriteLine(pointTopLeft.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
            worldFile.Close();
            Cursor = Cursors.Default;

            BELMETOMessageBox.Show(Program.Language["MB_0032"], Program.Language["MB_0033"], MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Computes COGO values between the first two points of scene.TempLine. These are bearing,
        /// plan distance, 3D distance, height difference and slope ratio. It fills the bearing and
        /// distance boxes and a text block with aligned columns. It does nothing unless the line
        /// exists and has at least two points; further points are ignored.
        /// </summary>
        public void UpdatePointToPointInfo(Scene scene)
        {
            if (scene.TempLine == null)
                return;

            if (scene.TempLine.Points.Count < 2)
                return;

            // Get cogo values
            double brg = 0;
            double dist = 0;
            Point3D v1 = scene.TempLine.Points[0];
            Point3D v2 = scene.TempLine.Points[1];
            // Trig.RPC fills the bearing and plan distance from the X/Y coordinates. The bearing
            // is treated as radians below, since it goes through RadToDeg and RadToGrad.
            Trig.RPC(v1.X, v1.Y, v2.X, v2.Y, ref brg, ref dist);
            string brgStr = "";
            int padding = 0;
            int maxCharLength = 0;
            int horizCharLength = 0;
            int diagonalCharLength = 0;
            int diffCharLength = 0;
            int slopeCharLength = 0;

            // The bearing format setting picks the bearing text. maxCharLength starts as the width
            // of the bearing's integer part and is used for column alignment. An unrecognised
            // format leaves brgStr empty and the width at 0.
            switch (ApplicationSettings.Window.BrgFormat)
            {
                case "Degrees":
                    brgStr = Trig.DegToDMS(Trig.RadToDeg(brg));
                    // DMS text is counted as a fixed 9 characters rather than measured.
                    maxCharLength = 9;
                    break;
                case "Rads":
                    brgStr = brg.ToString("0.000");
                    // Example: a bearing of 2.5 rad floors to 2, which is one character.
                    maxCharLength = Math.Floor(brg).ToString().Count();
                    break;
                case "Grads":
                    brgStr = Trig.RadToGrad(brg).ToString("0.000");
                    maxCharLength = Math.Floor(Trig.RadToGrad(brg)).ToString().Count();
                    break;
            }

            // padding keeps the bearing's own width, so the bearing line's leading spaces become
            // maxCharLength - padding once maxCharLength has grown to the widest value.
            padding = maxCharLength;

            // Update Bearing and Distance Text Boxes
            UpdateBearingDistance(brgStr, dist);

            // Get additional CogO values in 3D
            double horizDist = Math.Sqrt((v1.X - v2.X) * (v1.X - v2.X) + (v1.Y - v2.Y) * (v1.Y - v2.Y));
            // diff is v1.Z minus v2.Z, so it is positive when the first point is higher.
            double distanceIn3D = Math.Sqrt((v1.X - v2.X) * (v1.X - v2.X) + (v1.Y - v2.Y) * (v1.Y - v2.Y) + (v1.Z - v2.Z) * (v1.Z - v2.Z));
            double diff = v1.Z - v2.Z;
            // Horizontal run per unit of height difference, shown as 1:n. A zero diff gives an
            // infinite or NaN ratio, because double division does not throw.
            double slopeRatio = horizDist / diff;

            // These count integer-part characters for alignment, and a minus sign counts. Example:
            // diff -3.2 floors to -4, giving "-4", which is 2 characters.
            horizCharLength = Math.Floor(horizDist).ToString().Count();
            diagonalCharLength = Math.Floor(distanceIn3D).ToString().Count();
            diffCharLength = Math.Floor(diff).ToString().Count();
            slopeCharLength = Math.Floor(slopeRatio).ToString().Count();

            List<int> characterCounts = new List<int>();
            characterCounts.Add(horizCharLength);
            characterCounts.Add(diagonalCharLength);
            characterCounts.Add(diffCharLength);
            characterCounts.Add(slopeCharLength);

            // After this pass maxCharLength is the widest integer part among the bearing and the
            // four values.
            characterCounts.ForEach(n => {
                if (n > maxCharLength)
                {
                    maxCharLength = n;
                }
            });

            string vertAngLabel = Program.Language["PC_0006"] + ":   ";
            string horizDistLabel = Program.Language["PC_0008"] + ":   ";
            string diagonalLabel = Program.Language["PC_0009"] + ":   ";
            string diffLabel = Program.Language["PC_0010"] + ":   ";
            // The slope label carries the "1:" prefix, so the ratio that follows reads as 1:n.
            string slopeLabel = Program.Language["PC_0011"] + " 1:    ";

            // Labels are padded with spaces to the longest label, so every value starts in the
            // same column.
            int maxLabelCount = 0;

            if (vertAngLabel.Length > maxLabelCount)
                maxLabelCount = vertAngLabel.Length;
            if (horizDistLabel.Length > maxLabelCount)
                maxLabelCount = horizDistLabel.Length;
            if (diagonalLabel.Length > maxLabelCount)
                maxLabelCount = diagonalLabel.Length;
            if (diffLabel.Length > maxLabelCount)
                maxLabelCount = diffLabel.Length;
            if (slopeLabel.Length > maxLabelCount)
                maxLabelCount = slopeLabel.Length;


            while (vertAngLabel.Length < maxLabelCount)
            {
                vertAngLabel += " ";
            }
            while (horizDistLabel.Length < maxLabelCount)
            {
                horizDistLabel += " ";
            }
            while (diagonalLabel.Length < maxLabelCount)
            {
                diagonalLabel += " ";
            }
            while (diffLabel.Length < maxLabelCount)
            {
                diffLabel += " ";
            }
            while (slopeLabel.Length < maxLabelCount)
            {
                slopeLabel += " ";
            }

            string cogoResult = "";
            // Each line is a label, then enough spaces to right-align integer parts, then the
            // value. Example: with maxCharLength 3 and a horizontal distance of 12.345 (width 2),
            // one space is inserted before 12.345.
            cogoResult += vertAngLabel + new string(' ', maxCharLength - padding) + brgStr + "\r\n";
            cogoResult += horizDistLabel + new string(' ', maxCharLength - horizCharLength) + horizDist.ToString("0.000") + "\r\n";
            cogoResult += diagonalLabel + new string(' ', maxCharLength - diagonalCharLength) + distanceIn3D.ToString("0.000") + "\r\n";
            cogoResult += diffLabel + new string(' ', maxCharLength - diffCharLength) + diff.ToString("0.000") + "\r\n";
            cogoResult += slopeLabel + new string(' ', maxCharLength - slopeCharLength) + slopeRatio.ToString("0.000");

            // Update results
            UpdateCogoOutput(cogoResult);
        }

        /// <summary>
        /// Saves the current tab so CloseCogoOutput can return to it, then switches to tab index 1,
        /// where the COGO output sits.
        /// </summary>
        public void OpenCogoOutput()
        {
            tabDisplayStartIndex = tabDisplay.SelectedIndex;
            tabDisplay.SelectedIndex = 1;
        }

        public void UpdateCogoOutput(string newOutput)
        {
            entryCogoResult.Visible = true;
            entryCogoResult.Text = newOutput;
        }

        /// <summary>
        /// Clears and hides the result box. It restores the saved tab only if the display is still
        /// on tab 1, so a tab the user picked since then is kept.
        /// </summary>
        public void CloseCogoOutput()
        {
            entryCogoResult.Text = "";
            entryCogoResult.Visible = false;

            if (tabDisplay.SelectedIndex == 1)
                tabDisplay.SelectedIndex = tabDisplayStartIndex;
        }

        /// <summary>
        /// The distance box shows two decimals, while the COGO block uses three.
        /// </summary>
        public void UpdateBearingDistance(string brg, double dist)
        {
            entryBearing.Text = brg;
            entryDistance.Text = dist.ToString("0.00");
        }

        /// <summary>
        /// Rebuilds which octree nodes are loaded for a scene, based on the visible 2D area and the
        /// requested point spacing. Any running render job is stopped first. New DoWork and
        /// Completed handlers are then attached to the shared RenderWorker, and it is started. The
        /// job unloads nodes that are no longer needed, collects visible nodes, and loads them
        /// level by level on worker threads. Each level's results go to the scene on the UI thread.
        /// </summary>
        public void UpdateVisibleBounds(PointCloudScene s, double spacing, Bounds visibleArea)
        {
            #region Release Resources
            // Requests cancellation and pumps messages until the previous job ends. The pumping
            // lets that job's pending Invoke calls run on the UI thread; without it, a worker
            // blocked in Invoke would never finish and this loop would not exit.
            while (WorkerPool.RenderWorker.IsBusy)
            {
                WorkerPool.RenderWorker.CancelAsync();
                Application.DoEvents();
            }
            #endregion

            // This check comes after the cancel loop, so an old job is still stopped even when no
            // octree is loaded.
            if (CurrentOctree == null)
                return;

            WorkerPool.RenderWorker.WorkerSupportsCancellation = true;
            
            // The handler is stored in WorkerPool so the Completed handler can detach exactly this
            // delegate. It captures s, spacing and visibleArea.
            WorkerPool.RenderWorkerDoWork = delegate (object sender, DoWorkEventArgs e)
            {
                PointCloudScene eventScene = s;

                #region Release visible resources

                switch (eventScene.Type)
                {
                    case SceneType.ORIGINAL:
                        // n only advances when a node is kept. RemoveAt shifts later items down,
                        // so after a removal the same index holds the next node.
                        for (int n = 0; n < CurrentOctree.LoadedNodes.Count;)
                        {
                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            if (CurrentOctree.LoadedNodes[n] == null)
                            {
                                n++;
                                continue;
                            }

                            // Nodes at level 3 or coarser are never unloaded here, so the coarse
                            // overview stays in memory.
                            if (CurrentOctree.LoadedNodes[n].Level <= 3)
                            {
                                n++;
                                continue;
                            }
                            if (n >= CurrentOctree.LoadedNodes.Count)
                            {
                                break;
                            }
                            // A node is released when it is outside the visible area in plan, or
                            // when its spacing is finer than requested. Example: with a requested
                            // spacing of 0.5, a node with spacing 0.2 is dropped because 0.5 >
                            // 0.2.
                            if (!visibleArea.Intersects2D(CurrentOctree.LoadedNodes[n].Bounds) || spacing > CurrentOctree.LoadedNodes[n].Spacing)
                            {
                                // No longer visible data

                                OctreeNode node = CurrentOctree.LoadedNodes[n];

                                // Original-scene nodes free their own data through UnloadNode.
                                // Selection-scene nodes free a scene buffer instead, as in the
                                // branch below.
                                node.UnloadNode();

                                CurrentOctree.LoadedNodes[n].IsRendered = false;
                                CurrentOctree.LoadedNodes.RemoveAt(n);
                            }
                            else
                            {
                                n++;
                            }
                        }
                        break;
                    case SceneType.SELECTION:
                        for (int n = 0; n < CurrentOctree.SelectedLoadedNodes.Count;)
                        {
                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            if (CurrentOctree.SelectedLoadedNodes[n] == null)
                            {
                                n++;
                                continue;
                            }

                            if (n >= CurrentOctree.SelectedLoadedNodes.Count)
                            {
                                break;
                            }
                            if (CurrentOctree.SelectedLoadedNodes[n].Level <= 3)
                            {
                                n++;
                            }
                            else if (!visibleArea.Intersects2D(CurrentOctree.SelectedLoadedNodes[n].Bounds) || spacing > CurrentOctree.SelectedLoadedNodes[n].Spacing)
                            {
                                // The node's FilePath is the key of its selection buffer, matching
                                // the key used by LoadBufferToDictionary further down.
                                string path = CurrentOctree.SelectedLoadedNodes[n].FilePath;
                                Program.MainForm.UnloadBufferFromDictionary(s, s.PointBuffers, path);
                                CurrentOctree.SelectedLoadedNodes[n].IsSelectedRendered = false;
                                CurrentOctree.SelectedLoadedNodes.RemoveAt(n);
                            }
                            else
                            {
                                n++;
                            }
                        }
                        break;
                }

                #endregion

                #region Load Visible Nodes

                // UpdateNodeVisibility walks the tree from Root and fills visibleNodes. The colour
                // type is read once and shared by all loads in this job.
                List<OctreeNode> visibleNodes = new List<OctreeNode>();
                ColorType ct = ApplicationSettings.PointCloud.GetColorType(s.Type);
                UpdateNodeVisibility(spacing, visibleArea, CurrentOctree.Root, s, e, ref visibleNodes);

                #region sort nodes by level so we can get the smaller ones loaded in first
                // Nodes are grouped by level. Levels 0 to maxLevels are then visited in order, and
                // any level with no entry is skipped.
                Dictionary<int, List<OctreeNode>> sortedNodesByLevel = new Dictionary<int, List<OctreeNode>>();
                int maxLevels = 0;
                foreach (OctreeNode node in visibleNodes)
                {
                    if (node.Level > maxLevels)
                        maxLevels = node.Level;
                    if (sortedNodesByLevel.ContainsKey(node.Level))
                    {
                        sortedNodesByLevel[node.Level].Add(node);
                    }
                    else
                    {
                        sortedNodesByLevel.Add(node.Level, new List<OctreeNode>() { node });
                    }
                }
                #endregion

                if (s.Type == SceneType.ORIGINAL)
                {
                    for (int i = 0; i <= maxLevels; i++)
                    {
                        if (sortedNodesByLevel.ContainsKey(i))
                        {
                            var currLevelNodes = sortedNodesByLevel[i];
                            // Up to four nodes of one level load at once. Each level finishes
                            // before the next starts, so lower-numbered levels reach the scene
                            // first.
                            ParallelOptions opts = new ParallelOptions() { MaxDegreeOfParallelism = 4 };
                            Parallel.ForEach(currLevelNodes, opts, node =>
                            {
                                // If cancellation arrives while a node loads, its arrays are
                                // dropped so partial data is not kept.
                                node.LoadVertices(ct);

                                if (WorkerPool.RenderWorker.CancellationPending)
                                {
                                    node.Vertices = null;
                                    node.Colors = null;
                                    return;
                                }
                            });

                            // Cancellation is checked between levels. Setting e.Cancel makes the
                            // Completed handler skip the final render.
                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            // Push to GPU:
                            Invoke((MethodInvoker)(() => {

                                // This block runs on the UI thread via Invoke, and the worker
                                // waits until it returns. SceneNodes is created on first use.
                                // Nodes are appended only when originalDataControl already has a
                                // list, otherwise this level is not recorded.
                                if (CurrentOctree.SceneNodes == null)
                                    CurrentOctree.SceneNodes = new Dictionary<Object, List<OctreeNode>>();

                                if (CurrentOctree.SceneNodes.TryGetValue(originalDataControl, out List<OctreeNode> scNodes))
                                {
                                    foreach (OctreeNode node in currLevelNodes)
                                    {
                                        scNodes.Add(node);
                                    }
                                }

                                // Levels with at least 30 nodes trigger a redraw mid-load. Smaller
                                // levels wait for the render in the Completed handler.
                                if (currLevelNodes.Count >= 30)
                                    s.DoRender();
                            }));
                        }
                    }
                }
                else if (s.Type == SceneType.SELECTION)
                {
                    for (int i = 0; i <= maxLevels; i++)
                    {
                        if (sortedNodesByLevel.ContainsKey(i))
                        {
                            var currLevelNodes = sortedNodesByLevel[i];
                            ParallelOptions opts = new ParallelOptions() { MaxDegreeOfParallelism = 4 };
                            Parallel.ForEach(currLevelNodes, opts, (node) =>
                            {
                                // CancellationPending is passed as a bool, so its value is read
                                // once when the call starts. The worker itself, the model bounds
                                // and the selection and deselection zones go with it.
                                node.LoadVertexData(ct, s.ModelBounds, WorkerPool.RenderWorker.CancellationPending, WorkerPool.RenderWorker, Geometry.SelectionZones, Geometry.DeselectionZones);

                                if (WorkerPool.RenderWorker.CancellationPending)
                                {
                                    node.Vertices = null;
                                    node.Colors = null;
                                    return;
                                }
                            });

                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }

                            // Push to GPU:
                            Invoke((MethodInvoker)(() => 
                            {
                                // Only nodes with both arrays loaded are uploaded, keyed by
                                // FilePath. They are added to SelectedLoadedNodes, which the
                                // release pass reads on the next call. The node's arrays are
                                // cleared after upload, so the scene buffer holds the data.
                                foreach (OctreeNode node in currLevelNodes)
                                {
                                    if (node.Vertices != null && node.Colors != null)
                                    {
                                        Program.MainForm.LoadBufferToDictionary(s, s.PointBuffers,
                                                           node.FilePath, node.Vertices, node.Colors, false);
                                        CurrentOctree.SelectedLoadedNodes.Add(node);
                                        node.IsSelectedRendered = true;
                                        node.Vertices = null;
                                        node.Colors = null;
                                    }
                                }

                                if (currLevelNodes.Count >= 30)
                                    s.DoRender();
                            }));
                        }
                    }
                }

                #endregion
            };

            // Detaches both handlers so the next call's handlers do not stack on the shared
            // worker. It collects garbage to reclaim released arrays, then renders once. Rendering
            // happens under CloseLock and is skipped if the main form has closed or the job was
            // cancelled.
            WorkerPool.RenderWorkerCompleted = delegate (object sender, RunWorkerCompletedEventArgs e)
            {
                WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
                WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;

                GC.Collect();

                // Don't render once the main form has closed
                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed || e.Cancelled)
                        return;

                    s.DoRender();
                }
            };

            // Handlers are attached just before the worker starts, after any previous job has
            // fully stopped.
            WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
            WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;
            WorkerPool.RenderWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Stops any running render job in the same way as UpdateVisibleBounds, including message
        /// pumping. If an octree is loaded, it sets WorkerSupportsCancellation; it starts no new
        /// job.
        /// </summary>
        public void UpdateVisibleBounds3D(PointCloudScene s, Point3D cameraPos, double originalDist, int originalWidth)
        {
            #region Release Resources
            while (WorkerPool.RenderWorker.IsBusy)
            {
                WorkerPool.RenderWorker.CancelAsync();
                Application.DoEvents();
            }
            #endregion

            if (CurrentOctree == null)
                return;

            WorkerPool.RenderWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Records a picked point in settings and works out its chainage, offset and signed
        /// distance to the design shape. It optionally opens a point info popup and refreshes the
        /// property grid, then marks the point in the scene. In a 2D scene it loads a point
        /// indicator and renders; otherwise it builds gizmo geometry and renders.
        /// </summary>
        public void UpdateCurrentPoint(double x, double y, double z, byte r, byte g, byte b, bool hascode = false, string code = "", bool showPopup = false)
        {
            // The colour is stored fully opaque whatever the source alpha was.
            settings.lastPointColor = Color.FromArgb(255, r, g, b);

            settings.lastPointX = x;
            settings.lastPointY = y;
            settings.lastPointZ = z;

            settings.lastCode = code;

            if (hascode) { settings.EnableCodeSetting(); } else { settings.DisableCodeSetting(); }

            // 1e20 marks chainage and offset as unavailable. Both keep this value when there is no
            // alignment or the point cannot be projected onto it.
            double chFT = 1e20, offFT = 1e20;

            if (Program.FileController.CurrentAlignment != null)
            {
                AlignmentVector5 alignmentVector = new AlignmentVector5();
                // GetChainageAndOffset returns false when the point cannot be placed on the
                // horizontal alignment. Every branch that cannot compute a shape offset stores
                // 1e20 and disables the offset setting.
                if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(new Point2D(settings.lastPointX, settings.lastPointY), ref alignmentVector))
                {
                    chFT = alignmentVector.chainage;
                    offFT = alignmentVector.offset;

                    if (Geometry.ShapeControl != null && Geometry.ShapeControl.ShapeItems != null && Geometry.ShapeControl.ShapeItems.Count >= 1)
                    {
                        // The grade level and tunnel radius at the chainage, along with the cant
                        // there, give the design shape at that section.
                        double grLvl = Program.FileController.CurrentAlignment.Vertical.GradeLevel(alignmentVector.chainage, out double matchTunnelRadius);
                        Shape shape = Geometry.ShapeControl.GetShape(alignmentVector.chainage, Program.FileController.CurrentAlignment, grLvl,
                            Program.FileController.CurrentAlignment.GetCantAtChainage(alignmentVector.chainage), matchTunnelRadius, ShapeType.Design);
                        
                        double intersectPoint = 0;
                        double distFromPoly = 0;

                        if (shape != null)
                        {
                            // Measures the point against the shape in the section plane, using
                            // offset as horizontal and Z as vertical.
                            shape.DistanceAndOffsetFromShape(alignmentVector.offset, settings.lastPointZ, ref intersectPoint, ref distFromPoly);
                            // Points inside the exploded shape polygon get a negative distance.
                            // Example: a point 0.3 inside the wall gives -0.3, and 0.3 outside
                            // gives 0.3.
                            if (BELMETO.Maths.Geometry.InPoly2D(shape.ExplodeShape(0, 0, ApplicationSettings.Tunnel.StepSize), alignmentVector.offset, settings.lastPointZ))
                            {
                                distFromPoly = -distFromPoly;
                            }

                            settings.lastPointOffset = distFromPoly;

                            settings.EnableOffsetSetting();
                        }
                        else
                        {
                            settings.lastPointOffset = 1e20;

                            settings.DisableOffsetSetting();
                        }
                    }
                    else
                    {
                        settings.lastPointOffset = 1e20;

                        settings.DisableOffsetSetting();
                    }
                }
                else
                {
                    settings.lastPointOffset = 1e20;

                    settings.DisableOffsetSetting();
                }
            }
            else
            {
                settings.lastPointOffset = 1e20;

                settings.DisableOffsetSetting();
            }

            PCScene currentScene = GetCurrentScene();

            if (showPopup)
            {
                // The popup opens at the mouse position, owned by this view, and is modeless.
                PointInfoForm pif = new PointInfoForm(x, y, z,
                    r, g, b, code, settings.lastPointOffset, chFT, offFT
                    )
                {
                    Location = Program.MainForm.GetMousePos()
                };
                pif.Show(this);
            }

            // Reassigning SelectedObject makes the property grid show the values just written.
            propertyMainScene.SelectedObject = settings;

            // Vertex coordinates below are written relative to the model bounds centre. Despite
            // their names, minX and maxY hold the centre X and Y.
            Point3D bCenter = currentScene.ModelBounds.Center;
            double minX = bCenter.X;
            double maxY = bCenter.Y;

            // Indicator
            if (currentScene.Is2D)
            {
                // Example: a width of 1000 over a bounds width of 500 gives 2, and a height of 800
                // over 200 gives 4. The minimum is 2; with CurrentZoom equal to StartZoom the
                // factor stays 2, so the radius is 14 / 2 = 7 world units.
                double zoomFactor = Math.Min(currentScene.Width / currentScene.ModelBounds.Size.X,
                    currentScene.Height / currentScene.ModelBounds.Size.Y) / (currentScene.CurrentZoom / currentScene.StartZoom);

                double radius = 14 / zoomFactor;
                // The z argument is replaced by the top of the model bounds for the 2D indicator.
                z = currentScene.ModelBounds.Max.Z;
                int inc = 0;
                // A 60-segment circle with three floats per vertex needs 180 slots, filled as
                // interleaved x, y, z with matching r, g, b.
                float[] v = new float[(int)Math.Round(60 * 3.0)];
                float[] cols = new float[(int)Math.Round(60 * 3.0)];

                Color clr = ApplicationSettings.PointCloud.Indicator2DColor;
                // Colour bytes are scaled to the 0 to 1 float range.
                float red = (float)(clr.R / 255.0);
                clr = ApplicationSettings.PointCloud.Indicator2DColor;
                float green = (float)(clr.G / 255.0);
                clr = ApplicationSettings.PointCloud.Indicator2DColor;
                float blue = (float)(clr.B / 255.0);

                foreach (Point3D p in BELMETO.Maths.Geometry.GenerateCircle(x, y, z, radius, 60))
                {
                    v[inc] = (float)(p.X - minX);
                    cols[inc++] = red;
                    v[inc] = (float)(p.Y - maxY);
                    cols[inc++] = green;
                    v[inc] = (float)(p.Z);
                    cols[inc++] = blue;
                }

                // The scene draws the circle round one vertex at the picked point.
                currentScene.LoadRenderItem(BELMETO.Models.Rendering.RenderItemType.PointIndicator, 1, new float[] { (float)(x - minX), (float)(y - maxY), (float)z });
                currentScene.DoRender();
                return;
            }

            float[] points = new float[0];
            float[] color = new float[0];
            double maxSmallSpan = ApplicationSettings.PointCloud.Indicator3DSize;
            Color indicatorColor = ApplicationSettings.PointCloud.Indicator3DColor;
            float red3D = (float)(indicatorColor.R / 255.0);
            indicatorColor = ApplicationSettings.PointCloud.Indicator3DColor;
            float green3D = (float)(indicatorColor.G / 255.0);
            indicatorColor = ApplicationSettings.PointCloud.Indicator3DColor;
            float blue3D = (float)(indicatorColor.B / 255.0);
            // Each opacity step lowers alpha by 0.25. Example: a setting value of 2 gives 1 - 0.5
            // = 0.5.
            float alpha = (float)(1.0 - 0.25 * (int)ApplicationSettings.PointCloud.Indicator3DOpacity);

            //generate point gizmo
            BELMETO.Maths.Geometry.CalcShadedTransparentTriangles(BELMETO.Maths.Geometry.GenerateSphereMap(x, y, z, maxSmallSpan, 30), ref points, ref color, red3D, green3D, blue3D,
                alpha, minX, maxY, false);

            //easier to do it this way since we need to test culling
            List<Point3D> pts = new List<Point3D>();
            // Six points at plus and minus maxSmallSpan along each axis around the picked point.
            pts.Add(new BELMETO.Models.Point3D(x, y, z + maxSmallSpan));
            pts.Add(new BELMETO.Models.Point3D(x, y, z - maxSmallSpan));
            pts.Add(new BELMETO.Models.Point3D(x + maxSmallSpan, y, z));
            pts.Add(new BELMETO.Models.Point3D(x - maxSmallSpan, y, z));
            pts.Add(new BELMETO.Models.Point3D(x, y + maxSmallSpan, z));
            pts.Add(new BELMETO.Models.Point3D(x, y - maxSmallSpan, z));
            int pointIndex = 0;
            points = new float[pts.Count * 3];
            color = new float[pts.Count * 3];
            for (int i = 0; i < pts.Count; i++)
            {
                Point3D pt = pts[i];
                points[pointIndex++] = (float)(pt.X - minX);
                points[pointIndex++] = (float)(pt.Y - maxY);
                points[pointIndex++] = (float)(pt.Z);
            }
            currentScene.DoRender();
        }

        /// <summary>
        /// Asks for a chainage and offset and moves the view there. Drive-through mode sets its
        /// chainage, street view mode places the player at the alignment coordinates and grade
        /// level, and with no control mode the scene pans. It needs an alignment and a loaded
        /// octree. Other control modes do nothing after the dialog.
        /// </summary>
        public void ChOffClick()
        {
            if (Program.FileController.CurrentAlignment == null)
            {
                // Make sure an alignment is given as a reference
                BELMETOMessageBox.Show(Program.Language["MB_0144"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (CurrentOctree == null)
            {
                // Point cloud data is needed
                BELMETOMessageBox.Show(Program.Language["MB_0145"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            PCScene currentScene = GetCurrentScene();

            // Set up the window
            GoToChainageDialog dialog = new GoToChainageDialog(Program.FileController.CurrentAlignment);
            // Only Cancel aborts; any other dialog result goes ahead.
            if (dialog.ShowDialog() == DialogResult.Cancel)
                return;

            double chainage = dialog.Chainage;
            double offset = dialog.Offset;

            if (CurrentControlMode != null)
            {
                switch (CurrentControlMode.Mode)
                {
                    case ControlModes.DriveThrough:
                        {
                            // If the mode object is not the expected type, nothing moves.
                            if (!(CurrentControlMode is DriveThroughMode dtm))
                                return;
                            // Go to Station
                            dtm.driveThroughCh = chainage;

                            currentScene.UpdateDriveThrough(chainage);
                            // Drive-through follows the alignment centreline, so offset 0 is
                            // passed and the entered offset is not used.
                            ViewContainer.UpdateCoordsFromChOffset(chainage, 0, Geometry.ShapeControl);
                        }
                        break;
                    case ControlModes.StreetView:
                        {
                            if (!(CurrentControlMode is StreetViewMode smd))
                                return;
                            Point2D pt = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chainage, offset);
                            // Height comes from the vertical alignment's grade level at the
                            // chainage, so the entered offset does not change it.
                            double z = Program.FileController.CurrentAlignment.Vertical.GradeLevel(chainage);

                            // Set player's position:
                            smd.X = pt.X;
                            smd.Y = pt.Y;
                            smd.Z = z;

                            // Update scene:
                            currentScene.UpdateStreetView(smd.X, smd.Y, smd.Z);
                            ViewContainer.UpdateCoordsFromChOffset(chainage, offset);
                        }
                        break;
                }
            }
            // Default behavior
            else
            {
                Point2D pt = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(chainage, offset);
                // Pans the view so the computed plan position is in view, then updates the
                // readouts and redraws.
                currentScene.MoveToLocation(pt.X, pt.Y);
                ViewContainer.UpdateCoordsFromChOffset(chainage, offset, Geometry.ShapeControl);
                currentScene.DoRender();
            }
        }

        /// <summary>
        /// Updates the coordinate and chainage readouts as the mouse moves, and places a marker
        /// line in the cross-section view. It does nothing while a control mode is active.
        /// </summary>
        public void UpdateMouseCoords(PCScene scene, MouseEventArgs e)
        {
            if (CurrentControlMode != null)
                return;

            // Converts the mouse position to world coordinates through the scene's projection.
            Point3D coords = scene.GetPointFromScreenPoint(e.X, e.Y);
            
            // Screen update
            ViewContainer?.UpdateCoords(coords.X, coords.Y, -999);

            // Chainage updates:
            if (Program.FileController.CurrentAlignment != null)
            {
                Point2D pivotPoint = new Point2D(coords.X, coords.Y);
                AlignmentVector5 alignmentVector = new AlignmentVector5();
                if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(pivotPoint, ref alignmentVector))
                {
                    if (Geometry.ShapeControl != null && Geometry.ShapeControl.ShapeItems != null && Geometry.ShapeControl.ShapeItems.Count >= 1)
                    {
                        // When design shapes exist, the readout also gets the shape description at
                        // this chainage.
                        ViewContainer?.UpdateChOffset(alignmentVector.chainage, alignmentVector.offset, Geometry.ShapeControl.GetShapeString(alignmentVector.chainage,
                            Program.FileController.CurrentAlignment));
                    }
                    else
                    {
                        ViewContainer?.UpdateChOffset(alignmentVector.chainage, alignmentVector.offset);
                    }
                }
                else
                {
                    // The same 1e20 sentinel as in UpdateCurrentPoint tells the readout there is
                    // no valid chainage or offset.
                    ViewContainer?.UpdateChOffset(1e20, 1e20);
                }
            }

            // Cross Section Updates
            if (WorkerPool.SectionWorker.IsBusy || WorkerPool.RenderWorker.IsBusy)
                return;

            if (crossSectionDataControl.CurrentSection.CalculationPoints != null && crossSectionDataControl.CurrentSection.CalculationPoints.Count > 0)
            {
                double distanceFromShape = 0;
                double offsetFromShape = 0;
                // Projects the mouse point onto the current section line from its centre and
                // bearing. distanceFromShape becomes the horizontal position within the section
                // view.
                Trig.DistanceAndOffsetFromLine(crossSectionDataControl.CurrentSection.SectionCenter.X,
                                                          crossSectionDataControl.CurrentSection.SectionCenter.Y,
                                                          crossSectionDataControl.CurrentSection.Bearing,
                                                          coords.X, coords.Y, ref distanceFromShape, ref offsetFromShape);


                // The Y passed is the middle of the bounds, so in effect only the horizontal
                // position is tested against the section's extent.
                if (crossSectionDataControl.ModelBounds.IsInside2D(distanceFromShape, crossSectionDataControl.ModelBounds.Min.Y + crossSectionDataControl.ModelBounds.Size.Y / 2, 0))
                {
                    // Positions are relative to the bounds centre X. The line spans the larger
                    // half-size of the bounds above and below the centre at the top Z. cols stays
                    // zero-filled.
                    double minX = crossSectionDataControl.ModelBounds.Min.X + crossSectionDataControl.ModelBounds.Size.X / 2;
                    double maxNegSpan = Math.Max(crossSectionDataControl.ModelBounds.Size.Y / 2, crossSectionDataControl.ModelBounds.Size.X / 2);

                    double maxZ = crossSectionDataControl.ModelBounds.Max.Z;

                    var v = new float[6];
                    var cols = new float[6];

                    v[0] = (float)(distanceFromShape - minX);
                    v[1] = (float)(-maxNegSpan);
                    v[2] = (float)maxZ;

                    v[3] = (float)(distanceFromShape - minX);
                    v[4] = (float)(maxNegSpan);
                    v[5] = (float)maxZ;

                    // The marker is stored under the fixed key "mMarker", the same key the else
                    // branch unloads when the mouse leaves the section's extent.
                    Program.MainForm.LoadBufferToDictionary(crossSectionDataControl, crossSectionDataControl.OneTimeBuffers,
                                                       "mMarker", v, cols, false);
                }
                else
                {
                    Program.MainForm.UnloadBufferFromDictionary(crossSectionDataControl, crossSectionDataControl.OneTimeBuffers,
                                                       "mMarker");
                }
                crossSectionDataControl.DoRender();
            }
        }

        /// <summary>
        /// Renders both the original and the selection data controls.
        /// </summary>
        public void Redraw()
        {
            originalDataControl.DoRender();
            selectedDataControl.DoRender();
        }
    }
}
