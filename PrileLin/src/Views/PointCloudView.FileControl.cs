/*
 * Loads, opens, imports, saves and closes point-cloud projects for the point cloud view, and
 * exports or counts points that fall inside selection zones. Opening goes through OpenPointCloud
 * or ImportPointCloud. Both pick files and derive a project path beside the first file, then
 * either reopen an existing project through OpenProjectFile or hand the files to
 * ConvertPointCloud. OpenProjectFile builds CurrentOctree on the UI thread and loads its state on
 * the project worker. When loading completes, it wires both data controls, the settings grid and a
 * periodic backup timer. GetFormatsFromFiles rewrites ASCII inputs into temporary binary files
 * before conversion, and the recursive octree walkers feed ExportSelectedPointsFromNode, which
 * filters points by the selection and deselection zones held in Geometry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Forms;
using BELMETO;
using BELMETO.Export;
using BELMETO.Import;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Services.OldFileVersions;
using System.Threading;
using PrileLin.Settings;

namespace PrileLin.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        // For foreground and background model.
        public void LoadForegroundModel(Datasource model)
        {
            // A null model leaves the view unchanged.
            if (model == null)
                return;

            // Only an Octree is accepted; any other Datasource is ignored before the current
            // project is closed.
            if (!(model is Octree octree))
                return;

            // The current project must close first; if CloseCurrentProject returns false, the new
            // model is not loaded and the old one stays.
            if (!CloseCurrentProject())
                return;

            // The same octree becomes the foreground model of both the original and the selected
            // data controls, so both scenes draw from one tree.
            CurrentOctree = octree;
            originalDataControl.ForegroundModel = CurrentOctree;
            selectedDataControl.ForegroundModel = CurrentOctree;

            // B receives the octree's tight bounds; the original control's count comes from
            // NumAccepted, while the selected count keeps whatever selectedDataControl already
            // holds.
            B = CurrentOctree.TightBounds;
            originalDataControl.PointsCount = CurrentOctree.NumAccepted;

            // The counts are copied into settings before the property grid's SelectedObject is
            // assigned, so the grid is given the updated values.
            settings.originalPoints = originalDataControl.PointsCount;
            settings.selectedPoints = selectedDataControl.PointsCount;

            propertyMainScene.SelectedObject = settings;

            SetUpOriginalDataScene();

            // The octree's work directory is remembered in the application settings as the cloud
            // path.
            ApplicationSettings.Window.CloudPath = CurrentOctree.WorkDir;

            if (CurrentOctree != null)
                Program.MainForm.SetupTitle(CurrentOctree.Name);

            // The hosting parent's caption shows the octree name.
            Parent.Text = CurrentOctree.Name;
        }

        public void LoadBackgroundModel(Datasource model)
        {

        }

        public void UnloadModel(Datasource model)
        {

        }

        public bool ContainsFile(Datasource file)
        {
            // With a null argument this answers whether any octree is loaded; otherwise whether
            // the loaded octree IsTheSameAs the given file. Example: no project open and file null
            // gives false; a project open and file null gives true.
            if (file == null)
            {
                if (CurrentOctree == null)
                    return false;
                else
                    return true;
            }

            else if (CurrentOctree != null && CurrentOctree.IsTheSameAs(file))
                return true;
            else
                return false;
        }

        public void UpdateModel(Datasource oldModel, Datasource newModel)
        {

        }

        public void UpdateModelTree()
        {

        }

        public void UpdateView()
        {
            // Both the original and the selected data scenes are redrawn.
            originalDataControl.DoRender();
            selectedDataControl.DoRender();
        }

        public bool CanSave(ref string fileName)
        {
            if (CurrentOctree == null)
                return false;

            // Saving is offered only when points were deleted from the loaded octree; then
            // fileName is set to the octree name and true is returned. With no octree or no
            // deletions, fileName is left as passed and false is returned.
            if (CurrentOctree.PointsDeleted)
            {
                fileName = CurrentOctree.Name;
                return true;
            }

            return false;
        }

        public bool SaveModel()
        {
            // SaveModel and SaveModelAs both call SaveCurrentProject and return true; SaveModelAs
            // asks for no new name here.
            SaveCurrentProject();
            return true;
        }

        public bool SaveModelAs()
        {
            SaveCurrentProject();
            return true;
        }

        public bool CloseFile()
        {
            // When the project closes, the parent caption is reset to the localized text keyed
            // MW_0057; if closing is refused, false is returned and the caption stays.
            if (CloseCurrentProject())
            {
                Parent.Text = Program.Language["MW_0057"];
                return true;
            }
            return false;
        }
        public void OpenPointCloud()
        {
            // Several files can be picked at once so that multiple raw clouds can be converted
            // into one project.
            OpenFileDialog dialog = new OpenFileDialog
            {
                Multiselect = true
            };

            // The dialog starts in the last project folder only if that setting is set and the
            // folder still exists.
            if (ApplicationSettings.Window.ProjectPath != null && Directory.Exists(ApplicationSettings.Window.ProjectPath))
                dialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;

            dialog.Filter = "Converted Point Cloud (*.pc; *.js; *.nrgpc;) | *.pc; *.js; *.nrgpc; | " +
                "Point Cloud Files (*.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf;) | *.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf;";

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                List<string> filepaths = new List<string>();

                // Any picked path that no longer exists stops the whole open with a message naming
                // that path; no file is processed.
                foreach (string filepath in dialog.FileNames)
                {
                    if (!File.Exists(filepath))
                    {
                        BELMETOMessageBox.Show(string.Format(Program.Language["MB_0005"], filepath), Program.Language["MB_0004"]);
                        return;
                    }

                    else
                        filepaths.Add(filepath);
                }

                // The first file's extension alone decides the route: .js, .pc or .nrgpc, compared
                // case-insensitively through ToUpper, means an already converted project.
                if (filepaths[0].ToUpper().EndsWith(".JS") || filepaths[0].ToUpper().EndsWith(".PC") || filepaths[0].ToUpper().EndsWith(".NRGPC"))
                {
                    // A converted project opens on its own, so picking two or more files in that
                    // case is refused with a message.
                    if (filepaths.Count >= 2)
                    {
                        BELMETOMessageBox.Show(Program.Language["MB_0006"], Program.Language["MB_0004"]);

                        return;
                    }

                    OpenProjectFile(filepaths[0]);
                }

                else
                {
                    string filename = "";

                    // With several raw files the user names the combined project, defaulting to
                    // the first file's name without extension, and cancelling the prompt ends the
                    // open; a single file takes its own name.
                    if (filepaths.Count > 1)
                    {
                        UserPrompt userPrompt = new UserPrompt(Program.Language["UP_0001"], Program.Language["UP_0002"], Path.GetFileNameWithoutExtension(filepaths[0]), false);

                        if (userPrompt.ShowDialog() != DialogResult.OK)
                            return;

                        else
                            filename = userPrompt.Value;
                    }

                    else
                        filename = Path.GetFileNameWithoutExtension(filepaths[0]);

                    // Both paths sit beside the first file. Example: C:\d\scan.las named scan
                    // gives project C:\d\scan.nrgpc and output folder C:\d\scan\.
                    string finalProject = Path.GetDirectoryName(filepaths[0]) + "\\" + filename + ".nrgpc";
                    string outputFolder = Path.GetDirectoryName(filepaths[0]) + "\\" + filename + "\\";

                    // An existing project of that name triggers a three-way choice: Yes opens it
                    // as is, Cancel stops, and No leads to a second question about replacing it.
                    if (File.Exists(finalProject))
                    {
                        DialogResult result = BELMETOMessageBox.Show(string.Format(Program.Language["MB_0007"], finalProject), Program.Language["MB_0008"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        switch (result)
                        {
                            case DialogResult.Yes:
                                OpenProjectFile(finalProject);
                                return;
                            
                            case DialogResult.No:
                                DialogResult result2 = BELMETOMessageBox.Show(Program.Language["MB_0009"], Program.Language["MB_0010"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                                switch (result2)
                                {
                                    // Replacing deletes the old project file and the data
                                    // subfolder of the output folder before converting again; the
                                    // second question's No matches no case and ends without
                                    // converting.
                                    case DialogResult.Yes:
                                        File.Delete(finalProject);

                                        if (Directory.Exists(outputFolder + "data"))
                                            Directory.Delete(outputFolder + "data", true);

                                        ConvertPointCloud(filepaths, filename, outputFolder, finalProject);
                                        break;

                                    case DialogResult.Cancel:
                                        return;
                                }
                                break;

                            case DialogResult.Cancel:
                                return;
                        }
                    }

                    else
                        ConvertPointCloud(filepaths, filename, outputFolder, finalProject);                        
                }
            }
        }

        public void OpenProjectFile(string filepath, bool isRecent = false)
        {
            try
            {
                // The wait cursor is set first; the completion handler restores it after a load,
                // and the catch block restores it on failure.
                Cursor = Cursors.WaitCursor;

                // The current project has to close before a new one opens; a refusal leaves
                // everything as it was.
                if (!CloseCurrentProject())
                    return;

                // The project worker runs one task at a time, so while it is busy the open is
                // refused with a warning.
                if (WorkerPool.ProjectWorker.IsBusy)
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0034"], "PrileLin", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // For .pc and .js files, the file is read as a PointCloudFile and converted with
                // ToNewPointCloudFile to get its octree path; the octree is then built from that
                // path, the file's base name and the original path.
                if (filepath.ToUpper().EndsWith(".PC") || filepath.ToUpper().EndsWith(".JS"))
                {
                    string octreePath = ((PointCloudFile)Helpers.ReadPointCloudFile(filepath)).ToNewPointCloudFile().OctreePath;
                    string name = Path.GetFileNameWithoutExtension(filepath);

                    Program.MainForm.StartProgressBar(Program.Language["MB_0153"], true);
                    CurrentOctree = new Octree(octreePath, name, filepath);
                    // The intensity converter from the point-cloud settings is attached in both
                    // branches before any state is loaded.
                    CurrentOctree.IntensityConverter = ApplicationSettings.PointCloud.IntensityConverter;
                }

                else
                {
                    // Every other path, .nrgpc included, is passed straight to the Octree
                    // constructor.
                    Program.MainForm.StartProgressBar(Program.Language["MB_0153"], true);
                    CurrentOctree = new Octree(filepath);
                    CurrentOctree.IntensityConverter = ApplicationSettings.PointCloud.IntensityConverter;
                }

                // The handlers are stored in WorkerPool fields so the completion handler can
                // unsubscribe exactly these delegates; without that, a later RunWorkerAsync on the
                // same worker would run this load again.
                WorkerPool.ProjectWorkerDoWork = delegate (object s, DoWorkEventArgs e)
                {
                    // LoadStateFromDisk runs on the worker thread; everything that touches
                    // controls waits for the completion handler.
                    CurrentOctree.LoadStateFromDisk();
                };

                WorkerPool.ProjectWorkerCompleted = delegate (object s, RunWorkerCompletedEventArgs e)
                {
                    // Unsubscribing comes first, so the worker is left without these handlers even
                    // when the form has closed and the rest is skipped.
                    WorkerPool.ProjectWorker.DoWork -= WorkerPool.ProjectWorkerDoWork;
                    WorkerPool.ProjectWorker.RunWorkerCompleted -= WorkerPool.ProjectWorkerCompleted;

                    // CloseLock and IsClosed keep the handler from touching controls of a main
                    // form that has already closed.
                    lock (Program.MainForm.CloseLock)
                    {
                        if (Program.MainForm.IsClosed)
                            return;

                        // Both scenes show the opened octree, as LoadForegroundModel sets them.
                        originalDataControl.ForegroundModel = CurrentOctree;
                        selectedDataControl.ForegroundModel = CurrentOctree;
                        B = CurrentOctree.TightBounds;
                        originalDataControl.PointsCount = CurrentOctree.NumAccepted;

                        settings.originalPoints = originalDataControl.PointsCount;
                        settings.selectedPoints = selectedDataControl.PointsCount;

                        propertyMainScene.SelectedObject = settings;

                        SetUpOriginalDataScene();

                        ApplicationSettings.Window.CloudPath = CurrentOctree.WorkDir;

                        if (CurrentOctree != null)
                            Program.MainForm.SetupTitle(CurrentOctree.Name);
                        // Unlike LoadForegroundModel, this path also registers the octree with the
                        // file controller and ends the progress bar started before loading.
                        Cursor = Cursors.Default;
                        Program.FileController.AddFile(CurrentOctree);
                        Program.MainForm.EndProgressBar();


                        // backupTimer is assigned a new timer that calls RunBackup on a
                        // thread-pool thread, first two minutes after loading and then every five
                        // minutes.
                        backupTimer = new System.Threading.Timer(RunBackup, null, TimeSpan.FromMinutes(2), TimeSpan.FromMinutes(5));
                    }
                };

                // The handlers are attached just before RunWorkerAsync, so the worker starts with
                // this load's DoWork and completion delegates.
                WorkerPool.ProjectWorker.DoWork += WorkerPool.ProjectWorkerDoWork;
                WorkerPool.ProjectWorker.RunWorkerCompleted += WorkerPool.ProjectWorkerCompleted;
                WorkerPool.ProjectWorker.RunWorkerAsync();
            }

            catch
            {
                // The catch covers the synchronous steps here: closing, reading the file, building
                // the octree and starting the worker; an exception thrown inside DoWork is handed
                // by BackgroundWorker to the completion handler instead.
                Cursor = Cursors.Default;
                Program.MainForm.EndProgressBar();
                // On failure the cursor, the progress bar and the remembered cloud path are reset.
                ApplicationSettings.Window.CloudPath = null;
                // A failed recent-file open asks whether to drop that path from the recent list
                // and removes it only on Yes when it is present; any other failure shows a plain
                // warning.
                if (isRecent)
                {
                    if (BELMETOMessageBox.Show(Program.Language["MB_0025"], Program.Language["MB_0036"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    {
                        if (ApplicationSettings.Window.RecentFiles.Contains(filepath))
                            ApplicationSettings.Window.RecentFiles.Remove(filepath);
                    }
                }
                else
                    BELMETOMessageBox.Show(Program.Language["MB_0035"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void ClearScene(PCScene s)
        {
            // For ORIGINAL the original control renders and SetDownOriginalDataScene runs; for
            // SELECTION the selected control renders and SetDownSelectedData runs; any other scene
            // type is only closed.
            s.CloseScene();
            switch (s.Type)
            {
                case SceneType.ORIGINAL:
                    originalDataControl.DoRender();
                    SetDownOriginalDataScene();
                    s.CloseScene();
                    break;

                case SceneType.SELECTION:
                    selectedDataControl.DoRender();
                    SetDownSelectedData();
                    s.CloseScene();
                    break;
            }
        }

        public void ClearSection(SimpleSection s)
        {
            // Buffers are unloaded one at a time by taking the first remaining key, so the loop
            // ends only if each UnloadBufferFromDictionary call removes that key from
            // PointBuffers.
            while (s.PointBuffers.Count > 0)
            {
                Program.MainForm.UnloadBufferFromDictionary(s, s.PointBuffers, s.PointBuffers.Keys.First());
            }
            // Only the one-time buffer under the key cPoint is unloaded; both dictionaries are
            // then cleared, the scene is closed and the section view, if any, is emptied.
            Program.MainForm.UnloadBufferFromDictionary(s, s.OneTimeBuffers, "cPoint");
            s.PointBuffers.Clear();
            s.OneTimeBuffers.Clear();
            s.CloseScene();
            SectionView?.RemoveAllSections();
        }

        public void ImportPointCloud(PointCloudFileFormat fileFormat)
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Multiselect = true,
                Title = Program.Language["MB_0117"]
            };

            // The filter follows the requested format, and any other format offers every supported
            // raw type; unlike OpenPointCloud, these lists include .pts.
            switch (fileFormat)
            {
                case PointCloudFileFormat.ASCII:
                    dialog.Filter = "Point Cloud Files (*.xyz; *.txt; *.csv; *.gpf; *.pts) | *.xyz; *.txt; *.csv; *.gpf; *.pts";
                    break;

                case PointCloudFileFormat.E57:
                    dialog.Filter = "Point Cloud Files (*.e57;) | *.e57;";
                    break;

                case PointCloudFileFormat.LAS:
                    dialog.Filter = "Point Cloud Files (*.las;) | *.las";
                    break;

                default:
                    dialog.Filter = "Point Cloud Files (*.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf; *.pts) | *.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf; *.pts";
                    break;
            }

            if (ApplicationSettings.Window.ProjectPath != null && Directory.Exists(ApplicationSettings.Window.ProjectPath))
                dialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;


            if (dialog.ShowDialog() == DialogResult.OK)
            {
                List<string> filepaths = new List<string>();

                // Picked paths that no longer exist are skipped silently here, unlike
                // OpenPointCloud, which stops on the first missing file.
                foreach (string filepath in dialog.FileNames)
                {
                    if (File.Exists(filepath))
                        filepaths.Add(filepath);
                }

                string filename = "";

                // Naming follows OpenPointCloud: several files prompt for a project name
                // defaulting to the first file's base name, and a single file keeps its own.
                if (filepaths.Count > 1)
                {
                    UserPrompt userPrompt = new UserPrompt(Program.Language["UP_0001"], Program.Language["UP_0002"], Path.GetFileNameWithoutExtension(filepaths[0]), false);

                    if (userPrompt.ShowDialog() == DialogResult.OK)
                        filename = userPrompt.Value;
                    else
                        return;
                }

                else
                    filename = Path.GetFileNameWithoutExtension(filepaths[0]);

                // Project and output folder sit beside the first kept file. Example: D:\raw\a.e57
                // gives D:\raw\a.nrgpc and D:\raw\a\.
                string finalProject = Path.GetDirectoryName(filepaths[0]) + "\\" + filename + ".nrgpc";
                string outputFolder = Path.GetDirectoryName(filepaths[0]) + "\\" + filename + "\\";

                // An existing project leads to the same Yes/No/Cancel flow as in OpenPointCloud,
                // with different messages and a warning icon on the second question.
                if (File.Exists(finalProject))
                {
                    DialogResult result = BELMETOMessageBox.Show(string.Format(Program.Language["MB_0016"], filename), Program.Language["MB_0017"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    switch (result)
                    {
                        case DialogResult.Yes:
                            OpenProjectFile(finalProject);
                            return;

                        case DialogResult.No:
                            DialogResult result2 = BELMETOMessageBox.Show(Program.Language["MB_0171"], Program.Language["MB_0172"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

                            switch (result2)
                            {
                                // Replacing deletes the project file and the data subfolder of the
                                // output folder, then converts again; the second question's No
                                // matches no case and ends without converting.
                                case DialogResult.Yes:
                                    File.Delete(finalProject);

                                    if (Directory.Exists(outputFolder + "data"))
                                        Directory.Delete(outputFolder + "data", true);

                                    ConvertPointCloud(filepaths, filename, outputFolder, finalProject);
                                    break;

                                case DialogResult.Cancel:
                                    return;
                            }
                            break;

                        case DialogResult.Cancel:
                            return;
                    }
                }


                else
                    ConvertPointCloud(filepaths, filename, outputFolder, finalProject);
            }
        }

        public bool GetFormatsFromFiles(List<string> files, List<string> cleanUp)
        {
            // Every ASCII file in files is rewritten, in place in the list, into a temporary
            // binary file whose path is recorded in cleanUp. The method returns false only when
            // the ASCII import dialog is cancelled, and true when there was nothing to convert or
            // all ASCII files were rewritten.
            List<AsciiFormat> formats = new List<AsciiFormat>();
            List<string> asciiFiles = new List<string>();

            foreach (string filepath in files)
            {
                string fileUpper = filepath.ToUpper();

                // ASCII files are recognised by extension alone: .xyz, .csv, .gpf, .txt and .pts,
                // in any letter case.
                if (fileUpper.EndsWith(".XYZ") || fileUpper.EndsWith(".CSV") || fileUpper.EndsWith(".GPF") || fileUpper.EndsWith(".TXT") || fileUpper.EndsWith(".PTS"))
                    asciiFiles.Add(filepath);
            }

            if (asciiFiles.Count >= 1)
            {
                // One dialog covers all ASCII files at once, and its offset mode and alignment
                // settings apply to every one of them.
                AsciiImportDialog asciiImportDialog = new AsciiImportDialog(asciiFiles);

                if (asciiImportDialog.ShowDialog() != DialogResult.OK)
                    return false;

                formats = asciiImportDialog.Formats;

                // Formats are taken from the front of the dialog's list in the order ASCII files
                // appear in files, so the list must hold one entry per ASCII file in that same
                // order.
                for (int i = 0; i < files.Count; i++)
                {
                    string filepath = files[i];
                    if (asciiFiles.Contains(filepath))
                    {
                        AsciiFormat format = formats.First();
                        formats.RemoveAt(0);

                        List<double> offset = new List<double>();
                        List<double> scale = new List<double>();

                        // Offsets stay empty for every file; only .pts files get a scale list, the
                        // two values -2048 and 2047, which is passed to AsciiReader with the
                        // format.
                        if (filepath.ToUpper().EndsWith(".PTS"))
                        {
                            scale.Add(-2048);
                            scale.Add(2047);
                        }

                        string noExtension = Path.GetFileNameWithoutExtension(filepath);
                        // For "scan.txt", noExtension is "scan": C:\d\scan.txt becomes
                        // C:\d\scantemp.bin. Only the file name changes, so a folder of the same
                        // name (C:\scan\scan.txt) stays as it is.
                        string folder = Path.GetDirectoryName(filepath);

                        string noConfSrcFile = Path.Combine(folder, noExtension + "temp.bin");

                        // If the temporary name is taken, random suffixes from 1 to 9999 are tried
                        // until a free one turns up. Example: when scantemp.bin exists,
                        // scantemp4821.bin might be used instead.
                        if (File.Exists(noConfSrcFile))
                        {
                            Random rnd = new Random();

                            while (File.Exists(noConfSrcFile))
                                noConfSrcFile = Path.Combine(folder, noExtension + "temp" + ((int)((rnd.NextDouble() * 9999) + 1)).ToString() + ".bin");
                        }

                        // The temporary path is recorded before any writing starts, so it is
                        // already in cleanUp if writing this file throws.
                        cleanUp.Add(noConfSrcFile);

                        AsciiReader reader = new AsciiReader(files[i], format, offset, scale);
                        BinPointWriter writer = new BinPointWriter(noConfSrcFile);

                        double xreader = 0;
                        double yreader = 0;
                        double zreader = 0;
                        byte rgbRRead = 0;
                        byte rgbGRead = 0;
                        byte rgbBRead = 0;
                        ushort intensity = 0;

                        // Bounds grow with each written point using the written coordinates, so in
                        // the alignment branch they follow the transformed points.
                        Bounds bounds = new Bounds();

                        // Offset mode 0 copies points unchanged; mode 1 applies the alignment
                        // offset when the alignment file exists and otherwise copies unchanged.
                        if (asciiImportDialog.OffsetMode == 0)
                        {
                            while (reader.ReadNextPoint(ref xreader, ref yreader, ref zreader, ref rgbRRead, ref rgbGRead, ref rgbBRead, ref intensity))
                            {
                                writer.Write(xreader, yreader, zreader, rgbRRead, rgbGRead, rgbBRead, intensity);
                                bounds.Update(xreader, yreader, zreader);
                            }
                        }

                        else if (asciiImportDialog.OffsetMode == 1)
                        {
                            if (!File.Exists(asciiImportDialog.AlignmentPath))
                            {
                                while (reader.ReadNextPoint(ref xreader, ref yreader, ref zreader, ref rgbRRead, ref rgbGRead, ref rgbBRead, ref intensity))
                                {
                                    writer.Write(xreader, yreader, zreader, rgbRRead, rgbGRead, rgbBRead, intensity);
                                    bounds.Update(xreader, yreader, zreader);
                                }
                            }

                            else
                            {
                                try
                                {
                                    Alignment alignment = new Alignment();
                                    // LoadNST sits inside the try, so an alignment that fails to
                                    // load sends every point to the plain copy in the catch.
                                    alignment.LoadNST(asciiImportDialog.AlignmentPath);

                                    while (reader.ReadNextPoint(ref xreader, ref yreader, ref zreader, ref rgbRRead, ref rgbGRead, ref rgbBRead, ref intensity))
                                    {
                                        AlignmentVector5 av = new AlignmentVector5();
                                        // If point is properly inside of alignment.
                                        if (alignment.Horizontal.GetChainageAndOffset(new Point2D(xreader, yreader), ref av))
                                        {
                                            // For a point inside the alignment, the centreline
                                            // position at its chainage with zero offset becomes
                                            // the base, and pointDir is computed with Trig.RPC
                                            // from that base and the point.
                                            Point2D point = alignment.Horizontal.CoordsAtChAndOffset(av.chainage, 0.0D);
                                            double pointDir = Trig.RPC(xreader, yreader, point.X, point.Y, 1.0D);


                                            // The grade level of the vertical alignment at this
                                            // chainage is added to StringOffsetY, so the dialog's
                                            // vertical offset counts from that grade.
                                            double verticalCH = alignment.Vertical.GradeLevel(av.chainage);


                                            double returnChainage = 0.0D;
                                            double returnOffset = 0.0D;
                                            Trig.DistanceAndOffsetFromLine(point.X, point.Y, pointDir, xreader, yreader, ref returnChainage, ref returnOffset);

                                            double offsetStartX = Trig.RPC(returnChainage, zreader, asciiImportDialog.StringOffsetX, verticalCH + asciiImportDialog.StringOffsetY, 1.0D);
                                            double offsetPoint2X = 0.0D, offsetPoint2Y = 0.0D;
                                            Trig.PRC(returnChainage, zreader, offsetStartX, asciiImportDialog.OffsetLength, ref offsetPoint2X, ref offsetPoint2Y, 1.0D);

                                            double newX = 0.0D;
                                            double newY = 0.0D;
                                            // The final plan position is taken from the centreline
                                            // base along pointDir using offsetPoint2X, and
                                            // offsetPoint2Y replaces the point's Z; colour and
                                            // intensity are copied unchanged.
                                            Trig.PRC(point.X, point.Y, pointDir, offsetPoint2X, ref newX, ref newY, 1.0D);

                                            writer.Write(newX, newY, offsetPoint2Y, rgbRRead, rgbGRead, rgbBRead, intensity);
                                            bounds.Update(newX, newY, offsetPoint2Y);
                                        }

                                        // Point is outside of alignment.
                                        else
                                        {
                                            writer.Write(xreader, yreader, zreader, rgbRRead, rgbGRead, rgbBRead, intensity);
                                            bounds.Update(xreader, yreader, zreader);
                                        }
                                    }
                                }

                                // No alignment.
                                catch
                                {
                                    // The same reader continues here, so points read before an
                                    // exception keep their transformed form and the rest are
                                    // copied unchanged.
                                    while (reader.ReadNextPoint(ref xreader, ref yreader, ref zreader, ref rgbRRead, ref rgbGRead, ref rgbBRead, ref intensity))
                                    {
                                        writer.Write(xreader, yreader, zreader, rgbRRead, rgbGRead, rgbBRead, intensity);
                                        bounds.Update(xreader, yreader, zreader);
                                    }
                                }
                            }
                        }
                        // Bounds are written once every point has been read; the temporary file
                        // then replaces the ASCII path in files, so the caller converts it
                        // instead.
                        reader.Close();
                        writer.WriteBounds(bounds);
                        writer.Close();

                        files[i] = noConfSrcFile;
                    }
                }
            }

            return true;
        }

        private void FindSelectedPoints(Bounds visibleArea, OctreeNode node, ref float minZ, ref float maxZ, ref long pointsCount, ref BackgroundWorker worker, ref DoWorkEventArgs args, PointWriter writer = null, bool isCount = false)
        {
            // The octree is walked depth first; a pending cancellation sets args.Cancel and stops
            // the branch, and a node whose bounds miss the visible area in plan is skipped with
            // all its children.
            if (worker.CancellationPending)
            {
                args.Cancel = true;
                return;
            }

            if (!visibleArea.Intersects2D(node.Bounds))
                return;

            // Each intersecting node is processed before its children, and minZ, maxZ and
            // pointsCount are passed by reference so one walk accumulates totals over all nodes.
            // With isCount true nothing is written, so writer may stay null.
            ExportSelectedPointsFromNode(node, writer, isCount, ref minZ, ref maxZ, ref pointsCount, ref worker, ref args);

            if (node.Children != null)
            {
                foreach (OctreeNode child in node.Children)
                {
                    // Null entries in Children are skipped, so a node may have fewer than a full
                    // set of children.
                    if (child != null)
                        FindSelectedPoints(visibleArea, child, ref minZ, ref maxZ, ref pointsCount, ref worker, ref args, writer, isCount);
                }
            }
        }

        private void FindExportNodes(Bounds visibleArea, OctreeNode node, ref List<OctreeNode> exportNodes)
        {
            // Every node whose bounds intersect the visible area in plan is collected, parent
            // before children; a node that misses is pruned with its whole subtree.
            if (!visibleArea.Intersects2D(node.Bounds))
                return;

            exportNodes.Add(node);

            if (node.Children != null)
            {
                foreach (OctreeNode child in node.Children)
                {
                    if (child != null)
                        FindExportNodes(visibleArea, child, ref exportNodes);
                }
            }
        }

        private void ExportSelectedPointsFromNode(OctreeNode node, PointWriter writer, bool isCount, ref float minZ, ref float maxZ, ref long pointsCount, ref BackgroundWorker worker, ref DoWorkEventArgs args)
        {
            try
            {
                // A null node, a node without its data file, or a node touched by no unfiltered
                // selection zone yields no points. Example: a node whose FilePath is abc needs
                // WorkDir\data\r\abc.bin.
                if (node == null)
                    return;

                if (File.Exists(CurrentOctree.WorkDir + "\\data\\r\\" + node.FilePath + ".bin"))
                {
                    if (worker.CancellationPending)
                    {
                        args.Cancel = true;
                        return;
                    }

                    List<ZonePolygon> selectionZones = new List<ZonePolygon>();
                    List<ZonePolygon> deselectionZones = new List<ZonePolygon>();

                    // Zones are matched against the node's 3D bounds first, so the per-point loop
                    // tests only zones that can hold its points; filtered selection zones are left
                    // out, while deselection zones are taken whatever their Filtered state.
                    foreach (ZonePolygon zone in Geometry.SelectionZones)
                    {
                        if (!zone.Filtered && node.Bounds.Intersects3D(zone.Bounds))
                            selectionZones.Add(zone);
                    }

                    if (selectionZones.Count == 0)
                        return;

                    foreach (ZonePolygon zone in Geometry.DeselectionZones)
                    {
                        if (node.Bounds.Intersects3D(zone.Bounds))
                            deselectionZones.Add(zone);
                    }

                    // A point is kept when a selection zone holds it, by 3D bounds and 2D polygon,
                    // and no gathered deselection zone does. Only the first selection zone that
                    // holds it is tried, even when a deselection zone drops the point.
                    foreach (CloudPoint p in node.LoadIntoStore())
                    {
                        bool isAdded = false;

                        foreach (ZonePolygon zone in selectionZones)
                        {
                            if (zone.Bounds.IsInside(p.X, p.Y, p.Z) && zone.InPoly2D(p.X, p.Y))
                            {
                                isAdded = true;

                                foreach (ZonePolygon zoneD in deselectionZones)
                                {
                                    if (zoneD.Bounds.IsInside(p.X, p.Y, p.Z) && zoneD.InPoly2D(p.X, p.Y))
                                    {
                                        isAdded = false;
                                        break;
                                    }
                                }


                                break;
                            }
                        }

                        if (isAdded)
                        {
                            // Counting mode tallies the point and widens the Z range, narrowing Z
                            // to float; otherwise the point goes to the writer.
                            if (isCount)
                            {
                                pointsCount++;

                                if (p.Z < minZ)
                                    minZ = (float)p.Z;

                                if (p.Z > maxZ)
                                    maxZ = (float)p.Z;
                            }

                            else
                                writer.Write(p);
                        }
                    }
                }
            }

            catch
            {
                // Any exception is swallowed for this node; if the octree has been unloaded
                // meanwhile, the worker is asked to cancel so the walk stops.
                if (CurrentOctree == null)
                    worker.CancelAsync();
            }
        }

        private void ExportLines(PointWriter writer)
        {
            foreach (Line line in Geometry.Lines)
            {
                foreach (Point3D point in line.Points)
                {
                    // A line's first point carries StartLineCode with /ST, the last point of a
                    // line with IsPoly set carries Code with /CLOSE, and all others carry Code.
                    // Example: a three-point IsPoly line with Code K and StartLineCode S gives
                    // S/ST, K, K/CLOSE; the first-point test wins, so a one-point line gets only
                    // /ST.
                    if (point == line.Points.First())
                        writer.WriteLinePoint(point.X, point.Y, point.Z, line.StartLineCode + "/ST");

                    else if (point == line.Points.Last() && line.IsPoly)
                        writer.WriteLinePoint(point.X, point.Y, point.Z, line.Code + "/CLOSE");

                    else
                        writer.WriteLinePoint(point.X, point.Y, point.Z, line.Code);
                }
            }
        }

        private void RunBackup(object state)
        {
            // Every exception is caught, so a failing backup does not escape the timer callback
            // and the next tick runs again.
            try
            {
                // Nothing is backed up while no octree is loaded.
                if (CurrentOctree == null)
                    return;

                // When the geometry holds no lines, points or zones, an existing backup file is
                // deleted first.
                if (Geometry.Lines.Count <= 0 && Geometry.Points.Count <= 0 && Geometry.SelectionZones.Count <= 0 && Geometry.DeselectionZones.Count <= 0 && File.Exists(ApplicationSettings.Window.BackupPath))
                    File.Delete(ApplicationSettings.Window.BackupPath);
                
                // The backup is written to a temporary file beside it first, so BackupPath never
                // holds a half-written backup.
                string tempPath = Path.ChangeExtension(ApplicationSettings.Window.BackupPath, ".temp");
                // The backup is tied to the octree's file path, and each section, filtered points
                // included, is written only when it has entries.
                BinWriter writer = new BinWriter(tempPath, CurrentOctree.FilePath);

                if (Geometry.Lines.Count > 0)
                    writer.WriteLines(Geometry.Lines);

                if (Geometry.Points.Count > 0)
                    writer.WritePoints(Geometry.Points);

                if (Geometry.SelectionZones.Count > 0)
                    writer.WriteZones(Geometry.SelectionZones, true);

                if (Geometry.DeselectionZones.Count > 0)
                    writer.WriteZones(Geometry.DeselectionZones, false);

                if (selectedDataControl.FilteredPoints != null && selectedDataControl.FilteredPoints.Count > 0)
                    writer.WriteFilteredPoints(selectedDataControl.FilteredPoints);

                writer.Close();

                // File.Move does not overwrite an existing file, so the old backup is removed just
                // before the temporary file takes its name.
                if (File.Exists(ApplicationSettings.Window.BackupPath))
                    File.Delete(ApplicationSettings.Window.BackupPath);

                File.Move(tempPath, ApplicationSettings.Window.BackupPath);
            }
            catch
            {

            }
        }
    }
}
