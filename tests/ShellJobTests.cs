/*
 * Runs the program shell end to end under xUnit. Each test builds a project folder under a fresh
 * temp root, starts the program the way Main does, and drives menus, combos and dialogs through
 * their private fields and handlers by reflection. Modal windows block the calling thread, so a
 * WinForms timer on the same message loop finds the newest visible modal form on each tick. It
 * answers that form once and records its caption for the asserts. The constructor installs the
 * context, starts the timer and resets the language and file controller; Dispose answers No,
 * closes the main window, restores the context and deletes the temp root.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BELMETO.Export;
using BELMETO.Models;
using BELMETO.Services;
using PrileLin.Forms;
using PrileLin.Services;
using PrileLin.Views;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace PrileLin.Tests
{
    /// <summary>
    /// The jobs of the program shell as the program joins them: the start with a project folder,
    /// the main window's menus, FileController.FileOpen, the alignment combo and the options
    /// dialog. Modal windows are answered from a timer, after they have opened: a message box by
    /// its button that reply names, other dialogs by respond; the caption of each one is kept.
    /// </summary>
    public class ShellJobTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" form (32 hex digits, no dashes) gives each test instance its own folder;
        /// Dispose deletes it with everything in it.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "shell-" + Guid.NewGuid().ToString("N"));
        private readonly string project;
        /// <summary>
        /// Captured before the constructor replaces the thread's context, so that Dispose can put
        /// the old one back.
        /// </summary>
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread's message loop, so it still fires while
        /// ShowDialog or a message box pumps messages on that thread, and blocking dialogs get
        /// answered.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 50 };
        /// <summary>
        /// A form stays in Application.OpenForms until it closes, so without this list every 50 ms
        /// tick would answer the same dialog again and record its caption twice.
        /// </summary>
        private readonly List<Form> answered = new List<Form>();
        /// <summary>
        /// Captions in the order the dialogs were first seen; tests check the last one, its
        /// presence or the whole list.
        /// </summary>
        private readonly List<string> captions = new List<string>();
        /// <summary>
        /// Read when the invoked answer runs, not when the dialog opens, so a test sets it before
        /// the call that opens the box. For a message box its name, such as "Yes", is matched
        /// against button text; for other dialogs it becomes the DialogResult unless respond is
        /// set.
        /// </summary>
        private DialogResult reply = DialogResult.OK;
        /// <summary>
        /// Once set it stays set for the rest of the test, so every later non-message-box dialog
        /// gets the same action.
        /// </summary>
        private Action<Form> respond;

        public ShellJobTests()
        {
            project = Path.Combine(root, "Tunnel1");
            Directory.CreateDirectory(Path.Combine(project, "Models"));
            Directory.CreateDirectory(Path.Combine(project, "Alignment Strings", "Main"));
            Directory.CreateDirectory(Path.Combine(project, "Alignment Strings", "Broken"));
            // The ini names Models as the default coordinate folder and points to the features
            // file by absolute path; the start test reads the gauge back as 1.435.
            File.WriteAllText(Path.Combine(project, "Tunnel1.ini"), "[settings]\nDef Coord=Models\nFeatures File=" + Path.Combine(project, "codes.ini") + "\n[rail]\ngauge=1.435\n");
            // The two features files differ only in the TP description, which is how a test sees
            // which one was read, through the entry under 'T'.
            File.WriteAllText(Path.Combine(project, "codes.ini"), "[Point Features]\nTP=Traverse point,255,0,0\n");
            File.WriteAllText(Path.Combine(project, "codes2.ini"), "[Point Features]\nTP=Control point,0,0,255\n");
            // The combo test expects chainage 10 and offset 2 on this alignment to give E 1002, N
            // 5010: 10 along from the first row's 1000, 5000 towards the second row's 1000, 5200,
            // and 2 to the east.
            File.WriteAllText(Path.Combine(project, "Alignment Strings", "Main", "Main.nst"), "[horizontal]\n0,1000,5000,0,0,0\n200,1000,5200,0,0,0\n");
            // Content that is not an alignment, used to drive the combo's load-error path.
            File.WriteAllText(Path.Combine(project, "Alignment Strings", "Broken", "Broken.nst"), "not an alignment\n");
            // A one-letter name that its own extension holds.
            File.WriteAllText(Path.Combine(project, "Models", "g.gpf"), "PointID,Label,X,Y,Z\n1,TP,990,5000,100\n2,TP,1010,5000,101\n3,TP,1000,5020,102\n4,TP,990,5030,100.5\n");

            // WindowsFormsSynchronizationContext posts callbacks to this thread's message loop.
            // The DoEvents calls in Start and Open then run callbacks that are marshalled through
            // the current context.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            timer.Tick += (s, e) =>
            {
                // The last visible modal form is the newest, so a box opened by a dialog is
                // answered before the dialog under it; forms not yet shown are skipped.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (top == null || answered.Contains(top))
                {
                    return;
                }
                answered.Add(top);
                captions.Add(top.Text);
                // Answered from the window's own loop, so that a box it opens is answered too.
                top.BeginInvoke(new MethodInvoker(() =>
                {
                    // Message boxes are told apart only by type name, so any form class whose name
                    // contains MessageBox gets the button handling.
                    if (top.GetType().Name.Contains("MessageBox"))
                    {
                        // The button the reply names; a box without it is closed unanswered.
                        Button button = top.Controls.OfType<Button>().FirstOrDefault(b => b.Text == reply.ToString());
                        // A match needs button text equal to the enum name, for example "Cancel"
                        // for DialogResult.Cancel; otherwise the box is closed with no button
                        // pressed.
                        if (button != null)
                        {
                            button.PerformClick();
                        }
                        else
                        {
                            top.Close();
                        }
                    }
                    else if (respond != null)
                    {
                        // The action owns the dialog from here and must set a result or close it
                        // itself.
                        respond(top);
                    }
                    else
                    {
                        // Setting DialogResult on a modal form closes it and ends its ShowDialog
                        // with that value.
                        top.DialogResult = reply;
                    }
                }));
            };
            timer.Start();
            // Called both here and in Dispose, around the language file a test may read.
            Program.Language.Setup();
            // A new controller per test, so open files and the alignment held by an earlier test
            // do not carry over.
            Program.FileController = new FileController();
        }

        public void Dispose()
        {
            // The unsaved-model test shows that No lets the window close without writing the
            // model, so a close prompt here neither blocks nor saves.
            reply = DialogResult.No;
            // A test may already have closed the window itself.
            if (Program.MainForm != null && !Program.MainForm.IsClosed)
            {
                Program.MainForm.Close();
            }
            timer.Dispose();
            Program.Language.Setup();
            SynchronizationContext.SetSynchronizationContext(context);
            Directory.Delete(root, true);
        }

        /// <summary>
        /// As Main starts the program: settings with the project folder as argument, the
        /// workers, then the main window.
        /// </summary>
        private MainWindow Start()
        {
            // The project folder is the only start argument; the assembly location is passed as
            // the program's own path.
            ApplicationSettings.Setup(new[] { project }, typeof(Program).Assembly.Location);
            WorkerPool.SetupWorkers();
            Program.MainForm = new MainWindow();
            Program.MainForm.Show();
            // Processes the messages queued by Show before the test reads the window's state.
            Application.DoEvents();
            return Program.MainForm;
        }

        /// <summary>
        /// File > Open as the menu calls it, with the file's path, until the worker has handed the
        /// models to a view.
        /// </summary>
        private void Open(FileTypes type, string path)
        {
            // FileOpen returns before the models arrive. Polling IsBusy while pumping messages
            // lets the worker's callbacks run on this thread and lets the timer answer any dialog
            // the open raises.
            Program.FileController.FileOpen(Program.MainForm.CurrentView, type, path);
            while (WorkerPool.ProjectWorker.IsBusy)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // One more pass for messages posted while the worker finished.
            Application.DoEvents();
        }

        /// <summary>
        /// Writes 50 points to a bin file and converts it to a point-cloud file. X cycles from 997
        /// to 1003, Y runs from 5000 to 5049 and Z cycles from 99 to 103; the remaining values are
        /// the same for every point. The open test expects all 50 points in the view's octree.
        /// </summary>
        private string PointCloud()
        {
            string bin = Path.Combine(root, "scan.bin");
            BinPointWriter writer = new BinPointWriter(bin);
            for (int i = 0; i < 50; i++)
            {
                writer.Write(997 + i % 7, 5000 + i, 99 + i % 5, 10, 20, 30, 1000);
            }
            // The writer is closed before the converter reads the bin file.
            writer.Close();
            string cloud = Path.Combine(root, "ring.nrgpc");
            DoWorkEventArgs e = new DoWorkEventArgs(null);
            // Convert runs synchronously on this thread, with a fresh worker that reports progress
            // and a DoWorkEventArgs passed by ref, the way a DoWork handler would call it. Its
            // first argument is a folder path ending in a separator.
            new Converter(Path.Combine(root, "ring") + Path.DirectorySeparatorChar, "ring.nrgpc", cloud, new List<string> { bin }).Convert(new BackgroundWorker { WorkerReportsProgress = true }, ref e);
            return cloud;
        }

        /// <summary>
        /// Walks up the base types because a nonpublic GetField lookup does not return private
        /// fields declared on base classes.
        /// </summary>
        private static object Field(object target, string name)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null)
                {
                    return field.GetValue(target);
                }
            }
            throw new MissingFieldException(name);
        }

        /// <summary>
        /// Calls a private handler or an internal method as the program's click would.
        /// </summary>
        private static void Call(object target, string name, params object[] args)
        {
            // Each type in the chain is searched with DeclaredOnly, so a private method on a base
            // class is still found. Parameters are matched against the runtime types of the
            // arguments, so every argument must be non-null.
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args.Select(a => a.GetType()).ToArray(), null);
                if (method != null)
                {
                    method.Invoke(target, args);
                    return;
                }
            }
            throw new MissingMethodException(name);
        }

        private static void Click(object target, string handler)
        {
            // The target itself is the sender and EventArgs.Empty the arguments, which fits
            // handlers taking object and EventArgs.
            Call(target, handler, target, EventArgs.Empty);
        }

        [Fact]
        public void StartReadsTheProjectIniTheFeaturesFileAndALanguageFile()
        {
            // Read before Start, so the main window is built with these texts, as the menu asserts
            // show.
            string language = Path.Combine(root, "Deutsch.ini");
            File.WriteAllText(language, "; a few texts\nMN_FILE=Datei\nMW_0056=keine\n");
            Assert.True(Program.Language.ReadLanguageFile(language));
            MainWindow window = Start();

            Assert.Equal(project, ApplicationSettings.Window.ProjectPath);
            Assert.True(Directory.Exists(ApplicationSettings.Window.ExportPath));
            Assert.Equal(Path.Combine(project, "codes.ini"), ApplicationSettings.Window.FeaturesPath);
            Assert.Equal("Traverse point", ApplicationSettings.Feature.FeaturesDictionary['T'][0].FieldCode);
            Assert.Equal(1.435, ApplicationSettings.Tunnel.Gauge);
            Assert.Equal("PrileLin (MB_0234) - " + project, window.Text);
            // The File menu shows the text read from the language file; the terrain strip is shown
            // and the point-cloud strip hidden.
            Assert.Equal("Datei", ((ToolStripMenuItem)Field(window, "MenuDTMFile")).Text);
            Assert.True(((MenuStrip)Field(window, "MenuDTM")).Visible);
            Assert.False(((MenuStrip)Field(window, "MenuPC")).Visible);
        }

        [Fact]
        public void OptionsAreKeptThroughOkSaveSettingsAndARestart()
        {
            MainWindow window = Start();
            string languages = ApplicationSettings.Window.SupportPath + "//PrileLin//Languages//";
            // A unique name with a non-ASCII letter, written to the shared languages folder and
            // deleted in finally.
            string language = "shelltestü" + Guid.NewGuid().ToString("N");
            string settings = ApplicationSettings.Window.SettingsPath;
            // The user's settings file lies outside the temp root, so its contents are kept here
            // and written back in finally.
            string kept = File.Exists(settings) ? File.ReadAllText(settings) : null;
            Directory.CreateDirectory(languages);
            File.WriteAllText(languages + language + ".ini", "MN_FILE=Datei\n");
            try
            {
                respond = form =>
                {
                    ((NumericUpDown)Field(form, "numericDecimal")).Value = 3;
                    ((TextBox)Field(form, "entryIndicator3DSize")).Text = "0.75";
                    ((ComboBox)Field(form, "comboLanguage")).SelectedItem = language;
                    // OK applies the three entries; the menu assert that follows shows the chosen
                    // language taking effect at once.
                    Click(form, "buttonOk_Click");
                };
                window.UpdateDefaultDisplaySettings(SettingsMode.All);
                Assert.Equal("Datei", ((ToolStripMenuItem)Field(window, "MenuDTMFile")).Text);

                // Save Settings writes the settings held, so it comes on a second visit, even past
                // the backup that an interrupted save left beside the settings file.
                ApplicationSettings.Window.BackupPath = Path.Combine(root, "PrileLinBkp.backup");
                // Both the settings file and a backup beside it are emptied before Save Settings
                // runs.
                File.WriteAllText(settings, "");
                File.WriteAllText(Path.ChangeExtension(settings, ".backup"), "");
                respond = form =>
                {
                    Click(form, "buttonSaveSettings_Click");
                    Click(form, "buttonCancel_Click");
                };
                window.UpdateDefaultDisplaySettings(SettingsMode.All);
                // The box shown by Save Settings is answered by the timer, and the test checks
                // that it appeared.
                Assert.Contains("MB_0043", captions);
                window.Close();

                // The restart reads the saved settings back; all three values chosen in the first
                // visit must survive it.
                Start();
                Assert.Equal(3, ApplicationSettings.Window.DecimalPlaces);
                Assert.Equal(0.75, ApplicationSettings.PointCloud.Indicator3DSize);
                Assert.Equal(language, ApplicationSettings.Window.LanguageFile);
            }
            finally
            {
                File.Delete(languages + language + ".ini");
                File.Delete(settings);
                File.Delete(Path.ChangeExtension(settings, ".backup"));
                if (kept != null)
                {
                    File.WriteAllText(settings, kept);
                }
            }
        }

        [Fact]
        public void OptionsValidationOpensThePageOfTheBadEntryInEveryMode()
        {
            MainWindow window = Start();
            // Permissions is shared program state, so it is set only for the loop and cleared in
            // finally.
            Program.Permissions[3] = true;
            try
            {
                // Each case names a settings mode, a text box on it and the tree node of the page
                // holding that box.
                foreach (var (mode, entry, page) in new[] { (SettingsMode.All, "entryMinimumIntensity", "pointCloudIntensity"), (SettingsMode.Section, "entrySectionLength", "sectionBounds"), (SettingsMode.Tunnel, "entryTolerance", "tunnelBestFit") })
                {
                    using (DefaultDisplaySettings dialog = new DefaultDisplaySettings(mode, window.CurrentView))
                    {
                        // Shown modeless so the test can click OK itself; the validation box it
                        // raises is modal and is answered by the timer.
                        dialog.Show();
                        ((TextBox)Field(dialog, entry)).Text = "1x";
                        Click(dialog, "buttonOk_Click");
                        Assert.Equal("InvalidInput", captions.Last());
                        // A result of None after OK means the dialog stayed open after the bad
                        // entry.
                        Assert.Equal(DialogResult.None, dialog.DialogResult);
                        Assert.Equal(page, ((TreeView)Field(dialog, "treeViewPages")).SelectedNode.Name);
                    }
                }
            }
            finally
            {
                Program.Permissions[3] = false;
            }

            // The interpolation dialog of the shape-control page shows the sweep in degrees.
            using (ShapeInterpolationSettings interpolation = new ShapeInterpolationSettings(0, 0, new ShapeControl().Angle))
            {
                Assert.Equal("5", ((TextBox)Field(interpolation, "entrySweepAngle")).Text);
            }

            // Reset takes the defaults into the page after a Yes; Cancel keeps the settings held.
            ApplicationSettings.PointCloud.IntensityConverter.MinIntensity = 5;
            using (DefaultDisplaySettings dialog = new DefaultDisplaySettings(SettingsMode.All, window.CurrentView))
            {
                dialog.Show();
                Assert.Equal("5", ((TextBox)Field(dialog, "entryMinimumIntensity")).Text);
                // Yes answers the confirmation that Reset asks; the entry then shows the default
                // of 0.
                reply = DialogResult.Yes;
                Click(dialog, "buttonReset_Click");
                Assert.Equal("0", ((TextBox)Field(dialog, "entryMinimumIntensity")).Text);
                Click(dialog, "buttonCancel_Click");
                Assert.Equal(DialogResult.Cancel, dialog.DialogResult);
            }
            // Cancel left the held setting at 5, although the page had been reset.
            Assert.Equal(5, ApplicationSettings.PointCloud.IntensityConverter.MinIntensity);
        }

        [Fact]
        public void FileOpenPutsAGpfInTheEmptyTerrainViewAndAPointCloudInANewView()
        {
            MainWindow window = Start();
            string gpf = Path.Combine(project, "Models", "g.gpf");
            Open(FileTypes.DTM, gpf);
            // The GPF went into the empty terrain view the window starts with, so no view was
            // added.
            Assert.Equal(1, window.NumberOfViews);
            Assert.Equal("g.gpf", ((DTMView)window.CurrentView).ForegroundModel.Name);
            Assert.Equal(gpf, ApplicationSettings.Window.RecentFiles[0]);

            // A point cloud opens a second view and switches the window to its menu strip.
            Open(FileTypes.PointCloud, PointCloud());
            Assert.Equal(2, window.NumberOfViews);
            Assert.Equal(50, ((PointCloudView)window.CurrentView).CurrentOctree.NumPoints);
            Assert.True(((MenuStrip)Field(window, "MenuPC")).Visible && ((MenuStrip)Field(window, "MenuPC")).Enabled);

            // View > Original scene: the menu shows the settings, a click writes them back.
            Click(window, "MenuPCOriginalScene_DropDownOpening");
            ((ToolStripMenuItem)Field(window, "MenuPCOriPointCloud")).PerformClick();
            Assert.False(ApplicationSettings.PointCloud.OriShowPointCloud);
            Assert.True(ApplicationSettings.PointCloud.OriShowLines);

            // Import > LandXML on the point-cloud strip asks for the file for a terrain view.
            respond = form => form.DialogResult = DialogResult.Cancel;
            Call(window, "FileImportLandXML");
            Assert.Equal("MB_0117", captions.Last());

            // Opening the GPF again asks to reload it; Yes reads it anew into the view showing it.
            reply = DialogResult.Yes;
            Open(FileTypes.All, gpf);
            Assert.Equal("MB_0225", captions.Last());
            Assert.IsType<DTMView>(window.CurrentView);
            Assert.True(((MenuStrip)Field(window, "MenuDTM")).Visible);
        }

        [Fact]
        public void MissingUnknownAndStaleRecentFilesAreRefused()
        {
            MainWindow window = Start();
            // A missing path is refused with a box before any worker starts.
            Open(FileTypes.DTM, Path.Combine(project, "missing.gpf"));
            Assert.Equal("MB_0040", captions.Last());
            File.WriteAllText(Path.Combine(project, "notes.abc"), "text");
            Open(FileTypes.All, Path.Combine(project, "notes.abc"));
            Assert.Equal("MB_0036", captions.Last());
            Assert.Single(Program.FileController.CurrentFiles);

            // A recent file that no longer exists: Yes takes it off the list.
            string gone = Path.Combine(project, "gone.gpf");
            // The recent list is replaced and the menu rebuilt, so the first drop-down item is the
            // missing file.
            ApplicationSettings.Window.RecentFiles = new List<string> { gone };
            ToolStripMenuItem recent = (ToolStripMenuItem)Field(window, "MenuDTMRecent");
            Call(window, "SetupRecents", recent);
            // Yes answers the not-found box, which empties the recent list.
            reply = DialogResult.Yes;
            recent.DropDownItems[0].PerformClick();
            Assert.Equal("FileNotFound", captions.Last());
            Assert.Empty(ApplicationSettings.Window.RecentFiles);
        }

        [Fact]
        public void TheAlignmentComboLoadsRendersAndClearsTheAlignment()
        {
            MainWindow window = Start();
            ToolStripComboBox combo = (ToolStripComboBox)Field(window, "MenuDTMComboString");
            Call(window, "GetAlignments", combo);
            // Two fixed entries come first, then one entry per alignment folder, here in
            // alphabetical order.
            Assert.Equal(new object[] { "<MW_0056>", "NONE", "Broken", "Main" }, combo.Items.Cast<object>().ToArray());

            // Selecting an item in the combo loads that alignment at once.
            combo.SelectedItem = "Main";
            Assert.Equal("Main", Program.FileController.CurrentAlignment.StringName);
            window.UpdateCoordsFromChOffset(10, 2);
            Assert.Equal("E: " + ApplicationSettings.Window.GetDecimalString(1002) + ", N: " + ApplicationSettings.Window.GetDecimalString(5010), ((ToolStripStatusLabel)Field(window, "StatusEastNorth")).Text);

            // A file that does not load says so and leaves no alignment.
            combo.SelectedItem = "Broken";
            Assert.Equal("Error", captions.Last());
            Assert.Null(Program.FileController.CurrentAlignment);
            Assert.Equal("NONE", combo.SelectedItem);

            combo.SelectedItem = "Main";
            combo.SelectedItem = "<MW_0056>";
            Assert.Null(Program.FileController.CurrentAlignment);
            Assert.Equal("Error", captions.Last());
            // Only the broken load raised a box; reselecting Main and choosing the first entry
            // raised none.
            Assert.Single(captions);
        }

        [Fact]
        public void TheFeaturesFileChosenIsKeptAndRead()
        {
            MainWindow window = Start();
            string codes = Path.Combine(project, "codes2.ini");
            // The dialog is closed with its path set and Cancelled cleared, which the window takes
            // as a choice.
            respond = form =>
            {
                FeaturesDialog dialog = (FeaturesDialog)form;
                dialog.FeaturesPath = codes;
                dialog.Cancelled = false;
                dialog.Close();
            };
            window.OpenFeaturesFile();
            Assert.Equal(codes, ApplicationSettings.Window.FeaturesPath);
            Assert.Equal("Control point", ApplicationSettings.Feature.FeaturesDictionary['T'][0].FieldCode);
        }

        [Fact]
        public void ClosingWithAnUnsavedModelAsksFirst()
        {
            MainWindow window = Start();
            Open(FileTypes.DTM, Path.Combine(project, "Models", "g.gpf"));
            DTM dtm = (DTM)((DTMView)window.CurrentView).ForegroundModel;
            // Renaming a point through the grid leaves the model with unsaved changes.
            dtm.UpdatePointFromGrid(0, "P1", PointProperties.PtNum);

            // Cancel on the question keeps the window open.
            reply = DialogResult.Cancel;
            window.Close();
            Assert.Equal("MB_0227", captions.Last());
            Assert.False(window.IsClosed);

            // No closes the window without writing the model, so the file still starts with its
            // original header and first row.
            reply = DialogResult.No;
            window.Close();
            Assert.True(window.IsClosed);
            Assert.StartsWith("PointID,Label,X,Y,Z\n1,TP,", File.ReadAllText(Path.Combine(project, "Models", "g.gpf")));
        }

        [Fact]
        public void ViewAndHelpItemsReachTheirTargets()
        {
            MainWindow window = Start();
            DTMView view = (DTMView)window.CurrentView;
            // Each click is preceded by the drop-down handler, so the item's check state reflects
            // the view before it is toggled.
            Click(window, "MenuDTMView_DropDownOpening");
            ((ToolStripMenuItem)Field(window, "MenuDTMEditingTable")).PerformClick();
            Assert.False(view.ShowEditingTable);
            Click(window, "MenuDTMView_DropDownOpening");
            ((ToolStripMenuItem)Field(window, "MenuDTMEditingTable")).PerformClick();
            Assert.True(view.ShowEditingTable);

            // No help file beside the program, and a project folder that is gone: each says so
            // before any outside program is started.
            Click(window, "MenuDTMContents_Click");
            ApplicationSettings.Window.ProjectPath = Path.Combine(root, "gone");
            Click(window, "MenuDTMProjectFolder_Click");
            Click(window, "MenuDTMAbout_Click");
            Assert.Equal(new[] { "Error", "Error", "About PrileLin" }, captions);
        }
    }
}
