/*
 * Converts point cloud files into a new octree project, merges extra files into the open octree,
 * and rebuilds the render buffers for points, lines, the alignment and shape details. Conversion
 * and merge each run on a BackgroundWorker. It first turns every E57 input into a temporary LAS
 * file with an external tool, then passes the file list to Converter, which reports
 * ConversionProgress stages that the UI thread shows in a progress dialog. Each completion handler
 * works under the main form's CloseLock. It deletes the temporary files and then opens the new
 * project or, for a merge, swaps directories so the open project path holds the merged data. The
 * two UpdateNodeVisibility methods walk the octree recursively and collect nodes that still need
 * rendering for a scene.
 */
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Services;
using PrileLin.Views;
using Microsoft.Win32;
using BELMETO.Models;
using BELMETO.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SharpGL;
using System.Collections.Concurrent;
using System.IO;

namespace PrileLin.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {
        #region Member Functions

        /// <summary>
        /// Checks disk space, shows the target project path, resolves input formats and then
        /// converts on a worker thread. The caller's files list is changed in place: each E57 entry
        /// is replaced by the path of its temporary LAS file.
        /// </summary>
        public void ConvertPointCloud(List<string> files, string projectName, string outputDirectory, string projectPath)
        {
            BackgroundWorker convertWorker = new BackgroundWorker();
            convertWorker.WorkerReportsProgress = true;
            convertWorker.WorkerSupportsCancellation = true;
            Cursor = Cursors.WaitCursor;
            List<string> cleanUp = new List<string>();
            
            // Adds up the on-disk length of every input file as the space the output needs.
            long totalSpace = 0;
            foreach (string f in files)
            {
                if (f.ToUpper().EndsWith(".E57"))
                {
                    totalSpace += (new FileInfo(f).Length);
                }
                else
                {
                    totalSpace += (new FileInfo(f).Length);
                }               
            }

            // Free space is read from the drive of the first input file, and First() throws on an
            // empty list. An equal amount of free space also counts as too little, and the method
            // returns before any worker is started.
            if (files.First().GetFreeSpaceOnDrive() <= totalSpace)
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0013"], Conversions.GetFileSizeFromLong(totalSpace)), Program.Language["MB_0012"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Shows the project path before any work begins; the user can only acknowledge it.
            BELMETOMessageBox.Show(string.Format(Program.Language["MB_0014"], projectPath), Program.Language["MB_0015"], MessageBoxButtons.OK, MessageBoxIcon.Information);

            //Get the extensions for all the files from teh E57 and PTS file types
            if (!GetFormatsFromFiles(files, cleanUp)) { return; }
            
            // Built before the handlers are attached so both the ProgressChanged and
            // RunWorkerCompleted closures can capture the same dialog.
            BELMETOProgressBar progressDialog = new BELMETOProgressBar(Program.Language["MB_0194"], convertWorker);

            // Runs on a worker thread and reports PreparingFiles first, so the dialog shows text
            // before the first E57 extraction starts.
            convertWorker.DoWork += new DoWorkEventHandler((s, e) =>
            {
                var progress = new ConversionProgress { PrimaryPercentage = 0, SecondaryPercentrage = 0, Stage = ConversionStage.PreparingFiles };
                convertWorker.ReportProgress(0, progress);

                for (int i = 0; i < files.Count; i++)
                {
                    string file = files[i];

                    // E57 inputs go through the external tool first. Other formats stay in the
                    // list unchanged for Converter.
                    if (file.ToUpper().EndsWith(".E57"))
                    {
                        int count = 0;
                        // Picks an unused LAS name next to the source. For scan.e57, it tries
                        // scan.las, then scan1.las, scan2.las and so on until one does not exist.
                        string lasPath = Path.GetDirectoryName(file) + "\\" + Path.GetFileNameWithoutExtension(file) + ".las";
                        while (File.Exists(lasPath))
                        {
                            // Cancellation is checked on every name probe, so a long run of taken
                            // names can still be stopped.
                            if (convertWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            count++;
                            lasPath = Path.GetDirectoryName(file) + "\\" + Path.GetFileNameWithoutExtension(file) + count + ".las";
                        }

                        ProcessStartInfo startInfo = new ProcessStartInfo();
                        // If the tool is missing, the worker ends as cancelled, and the completion
                        // handler then deletes the output directory and project file.
                        var toolPath = ApplicationSettings.Window.InstallationPath + "\\Plugins\\e572las.exe";
                        if (!File.Exists(toolPath))
                        {
                            e.Cancel = true;
                            return;
                        }
                        startInfo.FileName = toolPath;
                        // Both paths are wrapped in double quotes so paths containing spaces reach
                        // the tool as single arguments.
                        startInfo.Arguments = "-i " + '"' + file + '"' + " -o " + '"' + lasPath + '"';
                        startInfo.UseShellExecute = false;
                        startInfo.CreateNoWindow = true;

                        var processFile = new Process();
                        processFile.StartInfo = startInfo;
                        processFile.Start();
                        // Polls the running tool instead of blocking. On cancellation it kills the
                        // process and deletes the partial LAS file so nothing half-written is left
                        // next to the source.
                        while (!processFile.HasExited)
                        {
                            if (processFile.HasExited) { break; }
                            if (convertWorker.CancellationPending)
                            {
                                processFile.Kill();
                                processFile.Dispose();
                                if (File.Exists(lasPath))
                                {
                                    File.Delete(lasPath);
                                }
                                e.Cancel = true;
                                return;
                            }

                            System.Windows.Forms.Application.DoEvents();
                        }

                        // Checked again after the tool exits, so a cancel that arrives just as
                        // extraction finishes still stops before Converter starts.
                        if (convertWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // The list entry now points at the LAS file Converter will read, and the
                        // path is recorded so the completion handler deletes it.
                        files[i] = lasPath;
                        cleanUp.Add(lasPath);
                    }
                }

                // The project file name is the last path segment of projectName with ".nrgpc"
                // appended. Convert gets the worker and the event args by reference so it can
                // report progress and mark cancellation.
                Converter c = new Converter(outputDirectory, Path.GetFileName(projectName) + ".nrgpc", projectPath, files);
                c.Convert(convertWorker, ref e);

            });

            // Raised on the thread that called RunWorkerAsync, so the dialog can be updated
            // directly. Progress without a ConversionProgress payload, and any stage not listed,
            // leaves the dialog unchanged.
            convertWorker.ProgressChanged += new ProgressChangedEventHandler((s, e) =>
            {

                if (e.UserState is ConversionProgress progress)
                {
                    switch (progress.Stage)
                    {
                        case ConversionStage.PreparingFiles:
                            progressDialog.UpdatePrimaryProgress(Program.Language["MB_0195"]);
                            progressDialog.EnableSecondaryProgress(false);
                            break;
                        case ConversionStage.GetBounds:
                            progressDialog.UpdatePrimaryProgress(Program.Language["MB_0196"]);
                            progressDialog.EnableSecondaryProgress(false);
                            break;
                        case ConversionStage.BuildingOctree:
                            progressDialog.UpdatePrimaryProgress(Program.Language["MB_0197"], progress.PrimaryPercentage);
                            // The secondary line is formatted with the stage's message and the
                            // current and total point counts of the file being processed.
                            progressDialog.UpdateSecondaryProgress(string.Format(Program.Language["MB_0199"], progress.SecondaryMessage, progress.currentFilePoints, progress.TotalFilePoints), progress.SecondaryPercentrage);
                            progressDialog.EnableSecondaryProgress(true);
                            break;
                        case ConversionStage.FlushingOctree:
                            progressDialog.UpdatePrimaryProgress(Program.Language["MB_0197"], progress.PrimaryPercentage);
                            progressDialog.UpdateSecondaryProgress(Program.Language["MB_0198"], progress.SecondaryPercentrage);
                            progressDialog.EnableSecondaryProgress(true);
                            break;
                        case ConversionStage.FinalizingOctree:
                            // Finalizing always sets the primary bar to 100, whatever percentage
                            // the payload carries.
                            progressDialog.UpdatePrimaryProgress(Program.Language["MB_0200"], 100);
                            progressDialog.EnableSecondaryProgress(false);
                            break;
                    }
                }
            });

            convertWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, e) =>
            {
                // Explicitly collect the garbage to allow all octreHandlers to complete.
                GC.Collect();

                // The dialog closes before cleanup, so it is gone on every outcome, cancelled,
                // failed or successful.
                progressDialog.Close();

                // Holding CloseLock keeps this cleanup from running at the same time as other code
                // that takes the lock. The temporary LAS files are deleted even when the main form
                // has already closed.
                lock (Program.MainForm.CloseLock)
                {
                    foreach (string f in cleanUp)
                    {
                        if (File.Exists(f)) { File.Delete(f); }
                    }

                    // Once the main form is closed, nothing further runs: the temporary directory,
                    // the cancelled output and the project opening are all skipped.
                    if (Program.MainForm.IsClosed) { return; }

                    // The temporary path is plain string concatenation. An outputDirectory ending
                    // in a separator gives a "temp" subfolder inside it; without the separator it
                    // names a sibling folder ending in "temp".
                    if (Directory.Exists(outputDirectory + "temp")) { Directory.Delete(outputDirectory + "temp", true); }
                    if (e.Cancelled)
                    {
                        // A cancelled run removes the partly built output directory and project
                        // file, so no unusable project is left behind.
                        if (Directory.Exists(outputDirectory)) { Directory.Delete(outputDirectory, true); }
                        if (File.Exists(projectPath)) { File.Delete(projectPath); }
                        Cursor = Cursors.Default;
                    }
                    else if (e.Error != null)
                    {
                        Cursor = Cursors.Default;
                        //open a dialogue to say something went wrong.
                        BELMETOMessageBox.Show(e.Error.Message, Program.Language["MB_0012"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // On success the newly written project file is opened before the cursor is
                        // restored.
                        OpenProjectFile(projectPath, false);
                        Cursor = Cursors.Default;
                    }
                }
            });

            // The dialog is shown without blocking, then the worker starts. Control returns to the
            // caller at once and the handlers finish the job.
            progressDialog.Show();
            convertWorker.RunWorkerAsync();          
        }
        
        /// <summary>
        /// Merges the chosen files into the open octree. It builds a temporary project next to the
        /// current one, runs Converter.MergePointCloud on a worker, and on success swaps the merged
        /// data into the current project's path and directory.
        /// </summary>
        public void MergePointCloud(PointCloudFileFormat fileFormat)
        {
            string workDir = "";
            // A merge needs an open octree; without one the user is warned and nothing else
            // happens.
            if (CurrentOctree == null)
            {
                //Let the user know there is no open file to merge with
                BELMETOMessageBox.Show(Program.Language["MB_0173"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Let the user select files to use
            var open = new System.Windows.Forms.OpenFileDialog { Multiselect = true, Title = Program.Language["MB_0117"] };
            // The file dialog filter depends on the requested format. The LAZ case offers every
            // supported extension, and any other value leaves the filter unset.
            switch (fileFormat)
            {
                case PointCloudFileFormat.ASCII:
                    {
                        open.Filter = "Point Cloud Files (*.xyz; *.txt; *.csv; *.gpf; *.pts) | *.xyz; *.txt; *.csv; *.gpf; *.pts;";
                        break;
                    }
                case PointCloudFileFormat.E57:
                    {
                        open.Filter = "Point Cloud Files (*.e57;) | *.e57";
                        break;
                    }
                case PointCloudFileFormat.LAS:
                    {
                        open.Filter = "Point Cloud Files (*las;) | *.las";
                        break;
                    }
                case PointCloudFileFormat.LAZ:
                    {
                        open.Filter = "Point Cloud Files (*.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf; *.pts) | *.las; *.laz; *.e57; *.xyz; *.txt; *.csv; *.gpf; *.pts";
                        break;
                    }
            }

            //In case a project is open, then start working in the same directory
            if (ApplicationSettings.Window.ProjectPath != null && Directory.Exists(ApplicationSettings.Window.ProjectPath))
            {
                // The dialog opens in the project folder only when that folder still exists on
                // disk.
                open.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }


            //The the user has chosen a set of valid files
            if (open.ShowDialog() == DialogResult.OK)
            {
                // Only selections that still exist are kept. If none remain, files.First() below
                // throws on the empty list.
                var files = new List<string>();
                foreach (string file in open.FileNames)
                {
                    if (File.Exists(file)) { files.Add(file); }
                }

                //Sort out the paths
                string projectName = CurrentOctree.Name.Replace(".nrgpc", "") + "temp";
                // Temporary names come from the current octree. For Name "site.nrgpc", projectName
                // becomes "sitetemp", the project file becomes "sitetemp.nrgpc" and the work
                // directory becomes "sitetemp\" beside the current project file.
                string projectPath = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + projectName + ".nrgpc";
                workDir = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + projectName + "\\";

                BackgroundWorker convertWorker = new BackgroundWorker();
                convertWorker.WorkerReportsProgress = true;
                convertWorker.WorkerSupportsCancellation = true;

                //if the two paths exist, then create a new name
                if (File.Exists(projectPath) || Directory.Exists(workDir))
                {
                    // Suffixes are retried until neither the project file nor the work directory
                    // exists. NextDouble() * 9999 + 1 truncated to int gives a number from 1 to
                    // 9999, such as "sitetemp4821".
                    Random rand = new Random();
                    while (File.Exists(projectPath) || Directory.Exists(workDir))
                    {
                        projectName = CurrentOctree.Name.Replace(".nrgpc", "") + "temp" + ((int)(rand.NextDouble() * 9999 + 1)).ToString();
                        projectPath = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + projectName + ".nrgpc";
                        workDir = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + projectName + "\\";
                    }
                }

                // Starts the main form's status-bar progress, which the completion handler ends
                // only while the main form is still open.
                Program.MainForm.StartProgressBar(Program.Language["MB_0114"], true);

                //Change the cursor
                Cursor = Cursors.WaitCursor;

                var cleanUpFiles = new List<string>();

                //check that there is enough available disk space to hancdle the output file 
                long totalSpace = 0;
                foreach (string f in files)
                {
                    if (f.ToUpper().EndsWith(".E57"))
                    {
                        totalSpace += (new FileInfo(f).Length);
                    }
                    else
                    {
                        totalSpace += (new FileInfo(f).Length);
                    }
                }

                var numOldPts = CurrentOctree.NumPoints;
                // The L suffix keeps the product in long arithmetic even when the point count is
                // an int. For example, 10,000,000 existing points add 180,000,000 bytes to the
                // requirement.
                totalSpace += numOldPts * 18L; //This is the space required for the LOD. We assume that there is no more than the origianl point count so as to ensure proper and safe space. Also 1 LOD.

                if (files.First().GetFreeSpaceOnDrive() <= totalSpace)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0013"], Conversions.GetFileSizeFromLong(totalSpace)), Program.Language["MB_0012"], MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Shows the path of the project that will receive the merged points.
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0175"], CurrentOctree.FilePath), Program.Language["MB_0176"], MessageBoxButtons.OK, MessageBoxIcon.Information);

                //Get the extensions for all the files
                if (!GetFormatsFromFiles(files, cleanUpFiles)) { return; }

                //create the progressdialog
                BELMETOProgressBar progressDialog = new BELMETOProgressBar(Program.Language["MB_0194"], convertWorker);

                // Same E57 preparation as the conversion, except there is no cancellation check
                // during extraction: each tool run goes to completion.
                convertWorker.DoWork += new DoWorkEventHandler((s, e) =>
                {
                    var progress = new ConversionProgress { Stage = ConversionStage.PreparingFiles, PrimaryPercentage = 0, SecondaryPercentrage = 0 };
                    convertWorker.ReportProgress(0, progress);

                    //Convert the E57 files to temporary LAS files if needed
                    for (int i = 0; i < files.Count; i++)
                    {
                        string file = files[i];

                        if (file.ToUpper().EndsWith(".E57"))
                        {
                            // Same naming rule as the conversion: scan.las, then scan1.las,
                            // scan2.las and so on until a free name is found.
                            int count = 0;
                            string lasPath = Path.GetDirectoryName(file) + "\\" + Path.GetFileNameWithoutExtension(file) + ".las";
                            while (File.Exists(lasPath))
                            {
                                count++;
                                lasPath = Path.GetDirectoryName(file) + "\\" + Path.GetFileNameWithoutExtension(file) + count + ".las";
                            }

                            ProcessStartInfo startInfo = new ProcessStartInfo();
                            var toolPath = ApplicationSettings.Window.InstallationPath + "\\Plugins\\e572las.exe";
                            if (!File.Exists(toolPath))
                            {
                                e.Cancel = true;
                                return;
                            }
                            startInfo.FileName = toolPath;
                            startInfo.Arguments = "-i " + '"' + file + '"' + " -o " + '"' + lasPath + '"';
                            startInfo.UseShellExecute = false;
                            startInfo.CreateNoWindow = true;
                            var processFile = new Process { StartInfo = startInfo };
                            processFile.Start();
                            // Blocks the worker thread until the tool exits before its output path
                            // replaces the E57 entry.
                            processFile.WaitForExit();

                            files[i] = lasPath;
                            cleanUpFiles.Add(lasPath);
                        }
                    }

                    //Call the Merge function with the list of files and the current octree.

                    //Create a converter
                    Converter c = new Converter(workDir, Path.GetFileName(projectName) + ".nrgpc", projectPath, files);
                    // CurrentOctree is read on the worker thread and handed to the converter
                    // together with the worker and event args, so the merge can report progress
                    // and set cancellation.
                    c.MergePointCloud(convertWorker, CurrentOctree, ref e);

                });

                // Maps merge stages to dialog text and percentages in the same way as the
                // conversion.
                convertWorker.ProgressChanged += new ProgressChangedEventHandler((s, e) =>
                {
                    if (e.UserState is ConversionProgress progress)
                    {
                        switch (progress.Stage)
                        {
                            case ConversionStage.PreparingFiles:
                                progressDialog.UpdatePrimaryProgress(Program.Language["MB_0195"]);
                                progressDialog.EnableSecondaryProgress(false);
                                break;
                            case ConversionStage.GetBounds:
                                progressDialog.UpdatePrimaryProgress(Program.Language["MB_0196"]);
                                progressDialog.EnableSecondaryProgress(false);
                                break;
                            case ConversionStage.BuildingOctree:
                                progressDialog.UpdatePrimaryProgress(Program.Language["MB_0197"], progress.PrimaryPercentage);
                                progressDialog.UpdateSecondaryProgress(string.Format(Program.Language["MB_0199"], progress.SecondaryMessage, progress.currentFilePoints, progress.TotalFilePoints), progress.SecondaryPercentrage);
                                progressDialog.EnableSecondaryProgress(true);
                                break;
                            case ConversionStage.FlushingOctree:
                                progressDialog.UpdatePrimaryProgress(Program.Language["MB_0197"], progress.PrimaryPercentage);
                                progressDialog.UpdateSecondaryProgress(Program.Language["MB_0198"], progress.SecondaryPercentrage);
                                progressDialog.EnableSecondaryProgress(true);
                                break;
                            case ConversionStage.FinalizingOctree:
                                progressDialog.UpdatePrimaryProgress(Program.Language["MB_0200"], 100);
                                progressDialog.EnableSecondaryProgress(false);
                                break;
                        }
                    }
                });

                convertWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler((s, e) =>
                {
                    // Runs a full garbage collection before the dialog is closed and any files are
                    // deleted.
                    GC.Collect();
                    progressDialog.Close();

                    // File cleanup runs under CloseLock whether or not the main form has closed.
                    lock (Program.MainForm.CloseLock)
                    {
                        foreach (string f in cleanUpFiles)
                        {
                            if (File.Exists(f)) { File.Delete(f); }
                        }

                        // workDir ends with a separator, so this removes a "temp" folder inside
                        // the temporary work directory.
                        if (Directory.Exists(workDir + "temp")) { Directory.Delete(workDir + "temp", true); }

                        // After the main form has closed, only file cleanup runs; the open project
                        // is left as it is. Otherwise the merge's status-bar progress ends here.
                        if (Program.MainForm.IsClosed) { return; }
                        Program.MainForm.EndProgressBar();

                        // A cancelled merge deletes the whole temporary project; the open octree
                        // and its files are untouched.
                        if (e.Cancelled)
                        {
                            if (Directory.Exists(workDir)) { Directory.Delete(workDir, true); }
                            if (File.Exists(projectPath)) { File.Delete(projectPath); }
                            Cursor = Cursors.Default;
                        }
                        else if (e.Error != null)
                        {
                            Cursor = Cursors.Default;
                            //open a dialogue to say something went wrong.
                            BELMETOMessageBox.Show(e.Error.Message, Program.Language["MB_0012"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            //replace the refernece to the pointer.
                            Octree newOctree = null;
                            //Massive lock performed as the octree's are deleted, created, moved, and replaced
                            string currentProjectName = CurrentOctree.Name.ToString();
                            string oldProjectPath = CurrentOctree.FilePath.ToString();
                            string oldWorkDir = CurrentOctree.WorkDir.ToString();

                            // The current project is renamed aside with an "old" suffix. For
                            // "site.nrgpc" this gives "siteold.nrgpc" and a "siteold\" directory.
                            string oldProjectName = CurrentOctree.Name.Replace(".nrgpc", "") + "old";
                            string oldPath = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + oldProjectName + ".nrgpc";
                            string oldWorkDirName = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + oldProjectName + "\\";

                            if (File.Exists(oldPath) || Directory.Exists(oldWorkDirName))
                            {
                                // Random suffixes from 1 to 9999 are tried until neither the
                                // old-name file nor the old-name directory exists.
                                Random rand = new Random();
                                while (File.Exists(oldPath) || Directory.Exists(oldWorkDirName))
                                {
                                    oldProjectName = CurrentOctree.Name + "old" + ((int)(rand.NextDouble() * 9999 + 1)).ToString();
                                    oldPath = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + oldProjectName + ".nrgpc";
                                    oldWorkDirName = Path.GetDirectoryName(CurrentOctree.FilePath) + "\\" + oldProjectName + "\\";
                                }
                            }


                            // The current octree is given the aside name, path and work directory
                            // and saved before its directory moves, so its saved state matches
                            // where its data will be.
                            CurrentOctree.Name = oldProjectName;
                            CurrentOctree.FilePath = oldPath;
                            CurrentOctree.WorkDir = oldWorkDirName;
                            CurrentOctree.SaveFile();

                            // The original work directory must be vacated first, because
                            // Directory.Move throws when the destination already exists, and the
                            // merged directory moves into that exact path next.
                            Directory.Move(oldWorkDir, oldWorkDirName);

                            //Build and move the new Octree
                            newOctree = new Octree(projectPath);
                            // The intensity converter is set before the state is loaded from the
                            // temporary project file.
                            newOctree.IntensityConverter = ApplicationSettings.PointCloud.IntensityConverter;
                            newOctree.LoadStateFromDisk();
                            // The merged octree takes over the original name, path and work
                            // directory and is saved, so the original project path now describes
                            // the merged data.
                            newOctree.Name = currentProjectName;
                            newOctree.FilePath = oldProjectPath;
                            newOctree.WorkDir = oldWorkDir;
                            newOctree.SaveFile();

                            Directory.Move(workDir, oldWorkDir);

                            // CurrentOctree is only replaced once both directories are in place.
                            // Everything from here on, the scenes included, works against the
                            // merged data.
                            CurrentOctree = newOctree;
                            // Both scenes are pointed at the merged octree so neither keeps
                            // drawing from the renamed one.
                            originalDataControl.ForegroundModel = CurrentOctree;
                            selectedDataControl.ForegroundModel = CurrentOctree;


                            //Update the bounds and redraw the main window
                            B = CurrentOctree.TightBounds;
                            originalDataControl.InitializeBounds(B);
                            originalDataControl.DoRender();
                            selectedDataControl.DoRender();

                            // Deletes the temporary project file and the renamed old project. A
                            // failure here is ignored, because the swap has already succeeded and
                            // the merged data is in place.
                            try
                            {
                                if (File.Exists(projectPath)) { File.Delete(projectPath); }
                                if (Directory.Exists(oldWorkDirName)) { Directory.Delete(oldWorkDirName, true); }
                                if (File.Exists(oldPath)) { File.Delete(oldPath); }
                            }
                            catch { }

                            //Change the cursor back to default
                            Cursor = Cursors.Default;
                        }
                    }
                });

                progressDialog.Show();
                convertWorker.RunWorkerAsync();

            }
        }

        /// <summary>
        /// Re-adds every line from Geometry. Each line's buffers are keyed by its ID, so existing
        /// entries are updated rather than duplicated.
        /// </summary>
        private void RedrawLines(PointCloudScene scene)
        {
            foreach (var l in Geometry.Lines) { AddLineToScene(l, scene); }
        }

        /// <summary>
        /// Re-adds every coded point from Geometry, keyed by point ID in the scene's coded point
        /// buffers.
        /// </summary>
        private void RedrawPoints(PointCloudScene scene)
        {
            foreach (var p in Geometry.Points) { AddPointToScene(p, scene); }
        }

        /// <summary>
        /// Recolours an existing one-time buffer to a single colour without resending its
        /// positions. It needs a current alignment, a shape control, the key in the scene, and a
        /// buffer with at least four entries. Otherwise the buffer is unloaded and the scene
        /// re-rendered.
        /// </summary>
        private void UpdateShapeDetailColors(PointCloudScene scene, float r, float g, float b, string key)
        {
            if (Program.FileController.CurrentAlignment is null || Geometry.ShapeControl is null || !scene.OneTimeBuffers.ContainsKey(key) || scene.OneTimeBuffers[key].Count < 4)
            {
                Program.MainForm.UnloadBufferFromDictionary(scene, scene.OneTimeBuffers, key);
                scene.DoRender();
                return;
            }

            // Element 3 of the stored buffer is used as the vertex count and truncated to int.
            int numPts = (int)scene.OneTimeBuffers[key][3];

            var i = 0;

            // One RGB triple per vertex. With two vertices the array is r,g,b,r,g,b.
            var pCol = new float[numPts * 3];
            for (var j = 0; j < numPts; j++)
            {
                pCol[i++] = r;
                pCol[i++] = g;
                pCol[i++] = b;
            }

            // The positions argument is null, so only the colour array is supplied for the
            // existing buffer.
            Program.MainForm.UpdateBufferInDictionary(scene, scene.OneTimeBuffers, key, null, false, pCol, true, false);

            scene.DoRender();
        }

        /// <summary>
        /// Maps the selected tab to a scene: index 0 gives the selected-data control and index 1
        /// the original-data control. Any other index returns a newly created empty PCScene.
        /// </summary>
        private PCScene GetLastScene()
        {
            var scene = new PCScene();

            if (tabControlMain.SelectedIndex == 0) { scene = selectedDataControl; }
            else if (tabControlMain.SelectedIndex == 1) { scene = originalDataControl; }

            return scene;
        }

        /// <summary>
        /// Does nothing while no section view exists. With addToSections, the live section is
        /// cleared and the section is appended to the chainages; otherwise it becomes the live
        /// section and is drawn.
        /// </summary>
        private void UpdateCrossSection(BELMETO.Models.CrossSection section, bool addToSections = false)
        {
            if (SectionView is null) { return; }

            if (addToSections)
            {
                SectionView.LiveSection = null;
                SectionView.AddToChainages(section);
            }
            else
            {
                // Both mouse-move handlers are detached while the section is scaled and drawn,
                // then attached again. After this branch each handler is subscribed once through
                // this path, even if it was not attached before.
                originalDataControl.MouseMove -= OriginalData_MouseMove;
                selectedDataControl.MouseMove -= SelectedData_MouseMove;

                SectionView.LiveSection = section;
                // The section scene's display data is built from this section only while it is
                // still empty.
                if(SectionView.SectionScene.DisplayData.Keys.Count <= 0) { SectionView.SectionScene.UpdateDisplayData(section); }
                SectionView.UpdateSectionScaleTo(section);
                SectionView.DrawSection(section);

                originalDataControl.MouseMove += OriginalData_MouseMove;
                selectedDataControl.MouseMove += SelectedData_MouseMove;
            }
        }

        /// <summary>
        /// Recursively collects nodes to render for a 2D view. A node is added when the requested
        /// spacing is finer than its own spacing and it is not yet rendered for this scene type:
        /// BASIC checks IsRendered and SELECTION checks IsSelectedRendered.
        /// </summary>
        private void UpdateNodeVisibility(double spacing, BELMETO.Models.Bounds visibleArea, OctreeNode node, PointCloudScene s, DoWorkEventArgs e, ref List<OctreeNode> nodesToAdd)
        {
            // On cancellation, each call sets e.Cancel and returns. The parent loop still visits
            // the remaining children, but each of them returns at once.
            if (WorkerPool.RenderWorker.CancellationPending) { e.Cancel = true; return; }

            //Continue traversing down the tree until 2 answers: not visible, then stop; or visible but differing spacing, then stop
            if (!visibleArea.Intersects2D(node.Bounds)) { return; }

            //Check if the node needs to be drawn
            if (spacing < node.Spacing)
            {
                //Node is not rendered so it shouldbe, so flag it as needing to do so
                if (!node.IsRendered && s.Type is SceneType.BASIC ||
                   !node.IsSelectedRendered && s.Type is SceneType.SELECTION)
                {
                    nodesToAdd.Add(node);
                }
            }

            // Children are visited whether or not this node was added, so finer levels inside the
            // visible area are also collected.
            if (node.Children is null) { return; }

            //Traverse the branches down to update any finer lods             
            foreach (var c in node.Children)
            {
                if (c is null) { continue; } //No children so move on

                UpdateNodeVisibility(spacing, visibleArea, c, s, e, ref nodesToAdd);
            }
        }

        /// <summary>
        /// 3D variant of the traversal with no area test. Every node's spacing is computed from the
        /// camera position and the original distance and width, so the whole tree is visited unless
        /// the work is cancelled.
        /// </summary>
        private void UpdateNodeVisiblilty3D(double originalDist, int originalWidth, BELMETO.Models.Point3D cameraPos, OctreeNode node, PointCloudScene s, DoWorkEventArgs e, ref List<OctreeNode> nodesToAdd)
        {
            if (WorkerPool.RenderWorker.CancellationPending) { e.Cancel = true; return; }
            node.Bounds.CalcSpacingFromDistance(originalDist, originalWidth, cameraPos);

            //Check if the node needs to be drawn
            if (node.Bounds.CalcSpacingFromDistance(originalDist, originalWidth, cameraPos) < node.Spacing)
            {
                //Node is not rendered so it shouldbe, so flag it as needing to do so
                if (!node.IsRendered && s.Type is SceneType.BASIC ||
                   !node.IsSelectedRendered && s.Type is SceneType.SELECTION)
                {
                    nodesToAdd.Add(node);
                }
            }

            if (node.Children is null) { return; }

            //Traverse the branches down to update any finer lods             
            foreach (var c in node.Children)
            {
                if (c is null) { continue; } //No children so move on

                UpdateNodeVisiblilty3D(originalDist, originalWidth, cameraPos, c, s, e, ref nodesToAdd);
            }
        }

        /// <summary>
        /// Writes one coded point into the scene's coded point buffers under its ID, so re-adding
        /// the same ID replaces it.
        /// </summary>
        private void AddPointToScene(BELMETO.Models.CodedPoint p, PointCloudScene scene)
        {
            //check that the point is valid
            if (p.X == 0 && p.Y == 0 && p.Z == 0) { return; }

            //if the scene invaid, get out of here    
            var v = scene.ModelBounds.Center;
            var c0 = v.X;
            var c1 = v.Y;
            var dif = scene.MaxBounds.Max.Z;

            var pArr = new float[3];
            var pCol = new float[3];
            // X and Y are shifted by the model bounds centre while Z is kept. With centre (1000,
            // 2000), the point (1005, 2010, 50) becomes (5, 10, 50).
            pArr[0] = (float)(p.X - c0); //centre the elevation so that we can see it clearly.
            pArr[1] = (float)(p.Y - c1); //centre the elevation so that we can see it clearly.
            pArr[2] = (float)(p.Z);
            // Colour comes from the point's own feature colour or from the point colour setting,
            // scaled from 0 to 255 down to 0 to 1.
            if (ApplicationSettings.Point.UseFeatureColor is true)
            {
                pCol[0] = p.Color.R / 255f;
                pCol[1] = p.Color.G / 255f;
                pCol[2] = p.Color.B / 255f;
            }
            else
            {
                pCol[0] = (ApplicationSettings.Point.PointColor.R / 255f);
                pCol[1] = (ApplicationSettings.Point.PointColor.G / 255f);
                pCol[2] = (ApplicationSettings.Point.PointColor.B / 255f);
            }

            Program.MainForm.UpdateBufferInDictionary(scene, scene.CodedPointBuffers, p.ID.ToString(), pArr, true, pCol, true, false);
        }

        /// <summary>
        /// Builds two buffers per line that share the same vertices: one keyed by the line ID with
        /// the line colour, and one keyed "p" plus the ID with the point colour.
        /// </summary>
        private void AddLineToScene(BELMETO.Models.Line l, PointCloudScene scene)
        {
            //Get out of here if the scene or the line vertices is invalid
            if (l.Points is null | l.Points.Count <= 0) { return; }

            //Move the point
            var v = scene.ModelBounds.Center;
            var c0 = v.X;
            var c1 = v.Y;
            var dif = scene.MaxBounds.Max.Z;

            var numVerts = l.Points.Count;

            // Three floats per vertex, so a two-vertex line fills six positions and six colour
            // entries in each array.
            var lArr = new float[numVerts * 3];
            var lCol = new float[numVerts * 3];
            var pCol = new float[numVerts * 3];
            var lR = l.Color.R / 255f;
            var lG = l.Color.G / 255f;
            var lB = l.Color.B / 255f;
            var pR = lR;
            var pG = lG;
            var pB = lB;

            // Vertex markers use the line's own colour unless line colouring is turned off, in
            // which case the line point colour setting is used.
            if (!ApplicationSettings.Line.UseLineColor)
            {
                pR = ApplicationSettings.Line.PointColor.R / 255f;
                pG = ApplicationSettings.Line.PointColor.G / 255f;
                pB = ApplicationSettings.Line.PointColor.B / 255f;
            }

            var i = 0;
            for (var j = 0; j < l.Points.Count; j++)
            {
                var p = l.Points[j];

                // The same index fills positions, line colours and point colours, and is advanced
                // once per component so all three arrays stay aligned.
                lArr[i] = (float)(p.X - c0); //centre the elevation so that we can see it clearly.
                lCol[i] = lR;
                pCol[i++] = pR;
                lArr[i] = (float)(p.Y - c1); //centre the elevation so that we can see it clearly.
                lCol[i] = lG;
                pCol[i++] = pG;
                lArr[i] = (float)(p.Z);
                lCol[i] = lB;
                pCol[i++] = pB;
            }

            Program.MainForm.UpdateBufferInDictionary(scene, scene.LineToolBuffers, l.ID.ToString(), lArr, true, lCol, true, false);
            Program.MainForm.UpdateBufferInDictionary(scene, scene.LineToolBuffers, "p" + l.ID.ToString(), lArr, true, pCol, true, false);
        }

        /// <summary>
        /// Uploads the current alignment as one buffer keyed "alignment". Without an alignment,
        /// coordinates or bounds B, that buffer is unloaded and the scene re-rendered instead.
        /// </summary>
        private void RedrawAlignment(PointCloudScene scene)
        {
            if (Program.FileController.CurrentAlignment is null || Program.FileController.CurrentAlignment.Coords is null || Program.FileController.CurrentAlignment.Coords.Count <= 0|| B is null)
            {
                Program.MainForm.UnloadBufferFromDictionary(scene, scene.OneTimeBuffers, "alignment");
                scene.DoRender();
                return;
            }

            var numPoints = Program.FileController.CurrentAlignment.Coords.Count;

            var nArr = new float[numPoints * 3];
            var nCol = new float[numPoints * 3];

            var r = (ApplicationSettings.PointCloud.StringColor.R / 255f);
            var g = (ApplicationSettings.PointCloud.StringColor.G / 255f);
            var b = (ApplicationSettings.PointCloud.StringColor.B / 255f);

            var i = 0;

            for (var j = 0; j < numPoints; j++)
            {
                var p = Program.FileController.CurrentAlignment.Coords[j];

                // Alignment coordinates are centred on the shared bounds B rather than on the
                // scene's model bounds; Z is left as it is.
                nArr[i] = (float)(p.X - B.Center.X);
                nCol[i++] = r;
                nArr[i] = (float)(p.Y - B.Center.Y);
                nCol[i++] = g;
                nArr[i] = (float)(p.Z);
                nCol[i++] = b;
            }

            // Every vertex gets the same string colour, and the buffer is replaced on each redraw
            // before the scene renders.
            Program.MainForm.UpdateBufferInDictionary(scene, scene.OneTimeBuffers, "alignment", nArr, true, nCol, true, false);

            scene.DoRender();

        }
        #endregion
    }
}
