/*
 * Drives the cross-section view and the section report of a point-cloud view through their own
 * event handlers. The constructor builds a new main window, alignment, design shape and two
 * scanned sections for each test, and Dispose tears them down. Get and Call reach private fields
 * and handlers by reflection, and Click raises a handler with a null sender, as a control would.
 * Answer must be called before the handler that opens modal windows: its timer ticks inside their
 * modal loop, gives each new window to the next step, and keeps the window's caption in messages.
 * Exports are read back from a temporary folder, and PDF output is checked by page count or byte
 * size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BELMETO.Models;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Modes;
using PrileLin.Settings;
using PrileLin.Views;
using Xunit;

namespace PrileLin.Tests
{
    /// <summary>
    /// The jobs of the cross-section view and the section report, as the point-cloud view hands
    /// them its sections: a straight alignment due north from 500000, 6000000 at level 100, a
    /// circular design shape of radius 3 on it, and two sections (chainage 10 and 20) of a
    /// scanned ring of radius 3.10 above the axis and 2.95 below, a point every degree. The
    /// point at angle 0 lies 0.15 behind the section (section Z is positive back along the
    /// alignment). The cross-section and tunnel licences are set by the tests themselves.
    /// </summary>
    public class SectionJobTests : IDisposable
    {
        /// <summary>
        /// Public and non-public instance members, so private fields and handlers are found; static
        /// members are left out.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// A new GUID in "N" form (32 hex digits, no hyphens) for each test instance, so no two
        /// runs share exported files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "sectionjobs-" + Guid.NewGuid().ToString("N"));
        private readonly PointCloudView view;
        private readonly CrossSectionView sections;
        private readonly Alignment alignment = new Alignment();
        /// <summary>
        /// Captions of every window Answer has handled, in the order they opened, file dialogs
        /// included.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Kept so Dispose can stop timers whose steps were never all used.
        /// </summary>
        private readonly List<Timer> timers = new List<Timer>();

        /// <summary>
        /// The order matters: licences, language, settings and workers come before the main window,
        /// and the alignment and shape must be set up before Section is called, since it reads
        /// both.
        /// </summary>
        public SectionJobTests()
        {
            Directory.CreateDirectory(folder);
            // Both flags stay on for every test; Dispose clears them again, and the refusal test
            // turns them off itself.
            Program.Permissions[2] = Program.Permissions[3] = true;
            Program.Language.Setup();
            ApplicationSettings.Setup(new string[0], typeof(Program).Assembly.Location);
            WorkerPool.SetupWorkers();
            Program.MainForm = new MainWindow();
            Program.MainForm.Show();
            // The window size sets the scene's w and h, which At and the zoom asserts use.
            Program.MainForm.Size = new Size(1400, 880);
            view = (PointCloudView)Program.MainForm.CreateNewPointCloudView();
            view.CurrentOctree = new Octree(Path.Combine(folder, "tunnel.nrgpc"));

            string nst = Path.Combine(folder, "Tun.nst");
            // Chainage 10 therefore lies at 500000, 6000010, level 100, the values the results and
            // departures tests expect.
            File.WriteAllText(nst, "[horizontal]\n0,500000,6000000,0,0,0\n60,500000,6000060,0,0,0\n[vertical]\n0,100,0\n60,100,0\n");
            alignment.LoadNST(nst);
            Program.FileController.UpdateAlignment(alignment);
            // Four elements through (0,3), (3,0), (0,-3) and (-3,0) and back to the top, each with
            // 3 as its last value.
            File.WriteAllText(Path.Combine(folder, "Circle.SHP"), "[elements]\n0,3,3,0,3\n3,0,0,-3,3\n0,-3,-3,0,3\n-3,0,0,3,3\n");
            // The trailing slash is added because the folder path has none.
            view.Geometry.ShapeControl.SetupShapes(folder + "/", ApplicationSettings.Tunnel.Gauge);
            // One item from chainage 0 is enough for both sections at 10 and 20 to get the circle.
            view.Geometry.ShapeControl.ShapeItems = new List<ShapeControlItem> { new ShapeControlItem { Chainage = 0, Design = "Circle.SHP" } };

            sections = view.SectionView;
            sections.CrossSectionList.AddRange(new[] { Section(10), Section(20) });
            // Chainage 10 is made current, its layers are set and the scale is fitted before the
            // view pops out, so each test starts from the first section.
            sections.SectionScene.CurrentSection = sections.CrossSectionList[0];
            sections.SectionScene.UpdateDisplayData(sections.CrossSectionList[0]);
            sections.UpdateScaleTo();
            // As the report is opened for the section on screen.
            sections.CrossSectionList[0].Print = true;
            Call(view, "PopoutSection");
            // Lets the window messages queued by the popout run before a test begins.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Program.Permissions is static and outlives this instance, so it is reset here.
            Program.Permissions[2] = Program.Permissions[3] = false;
            // A timer still running could tick into the next test's windows.
            timers.ForEach(t => t.Dispose());
            Program.MainForm.Close();
            // Recursive, so the octree, shape and export files all go with the folder.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Builds one scanned section at the given chainage, with its bounds, points, scales,
        /// design shapes and results, as the view keeps them in its list.
        /// </summary>
        private CrossSection Section(double chainage)
        {
            CrossSection section = new CrossSection { Name = "tunnel", File = "tunnel.nrgpc", Chainage = chainage, Alignment = "Tun" };
            // The line runs from 10 on one side of the alignment to 10 on the other, and the sweep
            // width is 0.4.
            section.GenerateBoundsFromLineAndSweepDistance(alignment.Horizontal.CoordsAtChAndOffset(chainage, 10), alignment.Horizontal.CoordsAtChAndOffset(chainage, -10), 0.4);
            for (int i = 0; i < 360; i++)
            {
                // At i = 0 the sine is 0, and at i = 180 it is only about 1.2e-16, so both take
                // 2.95. That gives 179 points at 3.10 and 181 at 2.95.
                double angle = i * Math.PI / 180, radius = Math.Sin(angle) > 1e-9 ? 3.1 : 2.95;
                // Section X, level 100 plus the vertical part, and Z; only point 0 sits 0.15 off
                // the section.
                SectionPoint point = new SectionPoint(radius * Math.Cos(angle), 100 + radius * Math.Sin(angle), i == 0 ? 0.15 : 0, 200, 120, 100, 1000);
                section.OriginalPoints.Add(point);
                // The bounds grow with each point, so scale-to-fit and zoom extents have an extent
                // to work from.
                section.SectionBounds.Update(point);
            }
            // Both names refer to the same list, so a change to one shows in the other.
            section.CalculationPoints = section.OriginalPoints;
            // Printed at 1:40 across and up, as the report's automatic scale gives them.
            section.ScaleX = section.ScaleY = section.CurScaleX = section.CurScaleY = 40;
            // Shapes come before results, since the clearances and breaks are measured against the
            // circle.
            section.GetSectionShapes(alignment, view.Geometry.ShapeControl, ApplicationSettings.Tunnel);
            sections?.CalculateSectionResults(section);
            return section;
        }

        private static object Get(object owner, string name)
        {
            // Fields only; a wrong name gives a null FieldInfo and so a NullReferenceException.
            return owner.GetType().GetField(name, Members).GetValue(owner);
        }

        private static object Call(object owner, string name, params object[] args)
        {
            // Takes the first method with this name and parameter count; overloads with the same
            // count are not told apart.
            return owner.GetType().GetMethods(Members).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(owner, args);
        }

        /// <summary>Raises a click handler, as the button or menu item would.</summary>
        private static void Click(object owner, string handler)
        {
            // A null sender and EventArgs.Empty, so the handler must not rely on its sender.
            Call(owner, handler, null, EventArgs.Empty);
        }

        /// <summary>The mouse at a point of the section scene (section X across, Y up).</summary>
        private MouseEventArgs At(double x, double y, MouseButtons button = MouseButtons.Left)
        {
            SimpleSection scene = sections.SectionScene;
            // Section units per pixel, since projZoomLevel is negative. With projZoomLevel -8 and
            // w 800, a pixel is 0.01, so x one unit right of the centre (LastX 0) lands at 400 +
            // 100 = pixel 500.
            double units = -scene.projZoomLevel / scene.w;
            Point3D centre = scene.ModelBounds.Center;
            // The y term is subtracted because screen rows grow downward while section Y grows
            // upward.
            return new MouseEventArgs(button, 1, (int)Math.Round(scene.w / 2 + (x - centre.X - scene.LastX) / units), (int)Math.Round(scene.h / 2 - (y - centre.Y - scene.LastY) / units), 0);
        }

        private static IEnumerable<Control> Controls(Control parent)
        {
            // Depth first, with each control listed before its children, so Find sees nested
            // panels too.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // First control with that Name anywhere in the form; it throws if there is none or if
            // the type differs.
            return (T)Controls(form).First(c => c.Name == name);
        }

        /// <summary>
        /// Answers, in turn, the modal windows the next call opens: each step gets the newest
        /// window from a timer and closes it. Message box captions are kept in messages.
        /// </summary>
        private void Answer(params Action<Form>[] steps)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            // Windows already open, such as the main window or the report, are never answered.
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Timer timer = new Timer { Interval = 50 };
            timers.Add(timer);
            timer.Tick += (s, e) =>
            {
                // The newest visible new window; until the handler opens one, the tick does
                // nothing.
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !seen.Contains(f));
                if (top == null)
                {
                    return;
                }
                seen.Add(top);
                messages.Add(top.Text);
                (queue.Count > 0 ? queue.Dequeue() : f => f.Close())(top);
                // The timer stops once the steps run out, so any later window is left to the test.
                if (queue.Count == 0)
                {
                    timer.Stop();
                }
            };
            timer.Start();
        }

        private static Action<Form> Press(DialogResult result)
        {
            // On a modal form, setting DialogResult ends its loop with that result.
            return form => form.DialogResult = result;
        }

        private static Action<Form> Button(string name)
        {
            // PerformClick runs the button's own click code, including any DialogResult the button
            // carries.
            return form => Find<Button>(form, name).PerformClick();
        }

        /// <summary>Chooses the file in an open or save dialog and confirms it.</summary>
        private static Action<Form> FileName(string path)
        {
            return form =>
            {
                // The dialog window keeps its FileDialog in the field owner; the path is set
                // there.
                FileDialog dialog = (FileDialog)Get(form, "owner");
                dialog.FileName = path;
                // The flag is set on the dialog before the window closes with OK, so that closing
                // does not run the dialog's closed-event handling.
                typeof(FileDialog).GetField("disable_form_closed_event", Members).SetValue(dialog, true);
                form.DialogResult = DialogResult.OK;
            };
        }

        [Fact]
        public void StepButtonsAndChainageComboDrawTheChosenSection()
        {
            // Stepping forward from chainage 10 reaches the last section, so the next button is
            // disabled.
            Click(sections, "buttonNextSection_Click");
            Assert.Equal(20, sections.SectionScene.CurrentSection.Chainage);
            Assert.False(((Control)Get(sections, "buttonNextSection")).Enabled);

            Click(sections, "buttonPrevSection_Click");
            Assert.Equal(10, sections.SectionScene.CurrentSection.Chainage);
            Assert.False(((Control)Get(sections, "buttonPrevSection")).Enabled);

            ((ComboBox)Get(sections, "comboChainage")).SelectedItem = "20.00";
            Assert.Equal(20, sections.SectionScene.CurrentSection.Chainage);
        }

        [Fact]
        public void AddToChainagesPutsTheLiveSectionInChainageOrder()
        {
            // Section(15) already runs the view's result calculation, so it can be drawn as the
            // live section.
            CrossSection live = Section(15);
            sections.LiveSection = live;
            sections.DrawSection(live);
            // The live section's entry comes before the stored chainages until it is added.
            Assert.Equal(new[] { "CS_0019", "10.00", "20.00" }, ((ComboBox)Get(sections, "comboChainage")).Items.Cast<string>());

            Click(sections, "buttonAddToChainages_Click");

            // Adding clears the live section and sorts it between 10 and 20.
            Assert.Null(sections.LiveSection);
            Assert.Equal(new double[] { 10, 15, 20 }, sections.CrossSectionList.Select(s => s.Chainage));
            Assert.Equal(new[] { "10.00", "15.00", "20.00" }, ((ComboBox)Get(sections, "comboChainage")).Items.Cast<string>());
        }

        [Fact]
        public void WheelZoomsAndZoomExtentsFitsTheSectionAgain()
        {
            SimpleSection scene = sections.SectionScene;
            float start = scene.StartZoom;

            // One wheel notch of 120 is expected to scale the zoom by 0.99 four times, checked to
            // 4 decimals.
            Call(sections, "CrossSection_MouseWheel", scene, new MouseEventArgs(MouseButtons.None, 0, 10, 10, 120));
            Assert.Equal(start * Math.Pow(0.99f, 4), scene.projZoomLevel, 4);

            Click(sections, "buttonZoomExtents_Click");
            Assert.Equal(start, scene.projZoomLevel, 4);
        }

        [Fact]
        public void ToolButtonsCreateTheirModes()
        {
            SimpleSection scene = sections.SectionScene;
            object Mode(string field) => Get(sections, field);
            // The toggle is checked first, as a user's press leaves it, before its click handler
            // runs.
            void Press(string button)
            {
                ((BELMETOToggleButton)Get(sections, button)).Checked = true;
                Click(sections, button + "_Click");
            }

            Assert.IsType<SectionPickPointMode>(Mode("CurrentInterfaceMode"));
            foreach (string button in new[] { "buttonDeleteArea", "buttonSelectArea", "buttonDeselectArea" })
            {
                Press(button);
                Assert.IsType<SectionAreaMode>(Mode("CurrentInterfaceMode"));
                // A drag from (-1, 101) to (1, 99) shows the zoom window buffer; the second press
                // ends the area and removes it, for each of the three area tools.
                Call(sections, "CrossSection_MouseDown", scene, At(-1, 101));
                Call(sections, "CrossSection_MouseMove", scene, At(1, 99));
                Assert.True(scene.OneTimeBuffers.ContainsKey("zoomW"));
                Call(sections, "CrossSection_MouseDown", scene, At(1, 99));
                Assert.False(scene.OneTimeBuffers.ContainsKey("zoomW"));
            }

            // The zoom window shows the two corners' window and ends.
            Press("buttonZoomWindow");
            Call(sections, "CrossSection_MouseDown", scene, At(0, 100));
            // Corners (0, 100) and (2, 101) give a window 2 wide and 1 high centred on x = 1, so
            // the zoom settles near the larger of 2 and the scene's aspect.
            Call(sections, "CrossSection_MouseDown", scene, At(2, 101));
            // The zoom window ends itself after the second corner.
            Assert.Null(Mode("CurrentMovementMode"));
            Assert.Equal(1, scene.GetPointFromScreenPoint((int)(scene.w / 2), (int)(scene.h / 2)).X, 1);
            Assert.InRange(scene.projZoomLevel, -Math.Max(2, scene.aspect) - 0.1, -Math.Max(2, scene.aspect) + 0.1);

            // Pan moves the section with a left drag.
            Press("buttonPan");
            Assert.IsType<SectionPanMode>(Mode("CurrentMovementMode"));
            CloudPoint before = scene.GetPointFromScreenPoint(50, 50);
            // A 40-pixel drag to the right from where the pan started.
            Call(sections, "CrossSection_MouseMove", scene, new MouseEventArgs(MouseButtons.Left, 0, (int)scene.mouseStartX + 40, (int)scene.mouseStartY, 0));
            Call(sections, "CrossSection_MouseUp", scene, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            // The point under pixel (50, 50) shifts by 40 pixels' worth of section units,
            // -projZoomLevel / w each.
            Assert.Equal(before.X - 40 * -scene.projZoomLevel / scene.w, scene.GetPointFromScreenPoint(50, 50).X, 3);
        }

        [Fact]
        public void PickedPointSelectsItsGridRowAndGivesTheWorldPoint()
        {
            DataGridView grid = (DataGridView)Get(sections, "dataGridSectionPoints");

            // (2.95, 100) is point 0, so it is the first grid row.
            Call(sections, "CrossSection_MouseDown", sections.SectionScene, At(2.95, 100));

            Assert.Equal(0, grid.CurrentCell.RowIndex);
            Assert.True(sections.SectionScene.OneTimeBuffers.ContainsKey("selPoint"));
            // The alignment runs north, so section X adds to the easting (500000 + 2.95), and Z is
            // taken back from chainage 10, giving northing 6000010 - 0.15.
            Assert.Equal(500002.95, view.settings.lastPointX, 3);
            Assert.Equal(6000009.85, view.settings.lastPointY, 3);
            // The actual chainage column gives the point's own chainage, 0.15 back.
            Assert.Equal("9.85", grid.Rows[0].Cells[3].Value);
            // Clearance of the point: 2.95 - 3 = -0.05.
            Assert.Equal("-0.05", grid.Rows[0].Cells[2].Value);
        }

        [Fact]
        public void PointToPointMeasuresBetweenTwoPickedPointsUntilRightClick()
        {
            SimpleSection scene = sections.SectionScene;
            ((BELMETOToggleButton)Get(sections, "buttonPointToPoint")).Checked = true;
            Click(sections, "buttonPointToPoint_Click");

            // Both ends are at level 100.05 across the ring, 6.2 apart.
            Call(sections, "CrossSection_MouseDown", scene, At(-3.1, 100.05));
            Call(sections, "CrossSection_MouseMove", scene, At(3.1, 100.05));
            Call(sections, "CrossSection_MouseDown", scene, At(3.1, 100.05));
            Assert.Equal(2, scene.TempLine.Points.Count);
            // The view's distance box shows the two picks' separation, checked to one decimal.
            Assert.Equal(6.2, double.Parse(((TextBox)Get(view, "entryDistance")).Text), 1);

            // A right click ends the tool, returns to point picking and drops the temporary line.
            Call(sections, "CrossSection_MouseDown", scene, At(0, 100, MouseButtons.Right));
            Assert.IsType<SectionPickPointMode>(Get(sections, "CurrentInterfaceMode"));
            Assert.False(scene.LineToolBuffers.ContainsKey("tLine"));
        }

        [Fact]
        public void DrawAndScaleToFitListsSwitchTheLayers()
        {
            SimpleSection scene = sections.SectionScene;
            ListBox draw = (ListBox)Get(sections, "listBoxDraw");
            // Selecting an item switches on its layer in the scene's display data.
            draw.SetSelected(draw.Items.IndexOf("CS_0008"), true);
            Assert.True(scene.DisplayData["CS_0008"]);

            Click(sections, "buttonScaleToFitNone_Click");
            // With no layer to fit, the extent is left invalid.
            Assert.False(scene.CurrentSection.SectionBounds.IsValid);
            Click(sections, "buttonScaleToFitAll_Click");
            // The best-fit circle (radius about 3.02 about the axis) is now in the extent too.
            Assert.Equal(96.98, scene.CurrentSection.SectionBounds.Min.Y, 2);
        }

        [Fact]
        public void ResultsGridShowsClearancesAndBreakAreas()
        {
            CrossSection section = sections.CrossSectionList[0];
            // Results are keyed by the second part of their key.
            Dictionary<string, string> results = section.Results.ToDictionary(r => r.Key.Item2, r => r.Value);

            // 2.95 - 3 below the axis and 3.10 - 3 above.
            Assert.Equal("-0.05", results["Min Clearance"]);
            Assert.Equal("0.10", results["Max Clearance"]);
            Assert.Equal("500000.00", results["Alignment E"]);
            Assert.Equal("6000010.00", results["Alignment N"]);
            // Half rings between radius 3.10 and 3 above, 3 and 2.95 below.
            Assert.Equal(Math.PI / 2 * (3.1 * 3.1 - 9), double.Parse(results["Overbreak"]), 1);
            Assert.Equal(Math.PI / 2 * (9 - 2.95 * 2.95), double.Parse(results["Underbreak"]), 1);

            // Only the selected results are drawn in the grid, in the order of the values in their
            // first cell.
            ApplicationSettings.Report.SelectedReportResults = new List<string> { "Overbreak", "Underbreak" };
            sections.DrawSection(section);
            DataGridView grid = (DataGridView)Get(sections, "dataGridResults");
            Assert.Equal(new[] { "SR_0080", "SR_0079" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
        }

        [Fact]
        public void LongSectionExportWritesTheSectionPoints()
        {
            string file = Path.Combine(folder, "long.lsc");
            // Three windows open in turn: an options window confirmed with buttonOk, the save
            // dialog, then a message.
            Answer(Button("buttonOk"), FileName(file), Press(DialogResult.OK));
            Click(sections, "menuExportLongSection_Click");

            string[] lines = File.ReadAllLines(file);
            // Three lines come before the [points] header, and one line follows for each of the
            // 360 points of the section on screen.
            Assert.Equal("[points]", lines[3]);
            Assert.Equal(4 + 360, lines.Length);
        }

        [Fact]
        public void SectionFileExportGivesEachPointItsChainage()
        {
            string file = Path.Combine(folder, "tunnel.SEC");
            // The save dialog comes first, then a value window whose entry gives the layer name
            // TUN, then a closing message.
            Answer(FileName(file), form => { Find<TextBox>(form, "entryValue").Text = "TUN"; Button("buttonOK")(form); }, Press(DialogResult.OK));
            Click(sections, "MenuSectionFile_Click");

            string[] lines = File.ReadAllLines(file);
            Assert.Equal(new[] { ";BELMETO Section File Version 2", "[layers]", "TUN =", "[points]" }, lines.Take(4));
            // 360 points for each of the two sections.
            Assert.Equal(4 + 720, lines.Length);
            // Point 0 of chainage 10: level 100, offset 2.95 and its own chainage 9.85.
            Assert.Equal("\"TUN\",100,2.95,\"\",9.85", lines[4]);
        }

        [Fact]
        public void TunnelAndOverbreakResultsListEverySection()
        {
            // Only the easting is chosen, so it fills column 1 after the chainage.
            ApplicationSettings.Report.SelectedWriggleResults = new List<string> { "Alignment E" };
            Answer(form =>
            {
                DataGridView grid = Find<DataGridView>(form, "gridResults");
                // The asserts run inside the timer tick while the results window is open, and then
                // it is closed.
                Assert.Equal(new[] { "10.00", "20.00" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                Assert.Equal("500000.00", grid.Rows[0].Cells[1].Value);
                form.Close();
            });
            sections.PrintWriggleResults();

            Answer(form =>
            {
                // The total overbreak of both sections is 2 × 0.958 ≈ 1.92, so the label starts
                // with 1.9.
                Assert.StartsWith("SR_0107: 1.9", Find<Label>(form, "labelTotals").Text);
                form.Close();
            });
            sections.PrintOverbreakResults();
            // Each results window was handled once.
            Assert.Equal(2, messages.Count);
        }

        [Fact]
        public void DeparturesAndChainagesAreSavedAsText()
        {
            string departures = Path.Combine(folder, "departures.csv");
            // The save dialog, then the closing message.
            Answer(FileName(departures), Press(DialogResult.OK));
            sections.PrintTunnelDepartures();
            string[] lines = File.ReadAllLines(departures);
            Assert.Equal(2, lines.Length);
            // Chainage 10 on the alignment: easting, northing and level, rounded to 2 decimals.
            Assert.Equal(new[] { 500000.0, 6000010, 100 }, lines[0].Split(',').Select(v => Math.Round(double.Parse(v), 2)));

            string chainages = Path.Combine(folder, "chainages.csv");
            Answer(FileName(chainages), Press(DialogResult.OK));
            sections.SaveChainages();
            Assert.Equal("10,20", File.ReadAllText(chainages));
            // Saving also sets the view's flag that chainages have been saved.
            Assert.True(view.SavedChainages);
        }

        [Fact]
        public void SectionSettingsAndPrintSetupOpenTheirDialogs()
        {
            Answer(form => { Assert.IsType<DefaultDisplaySettings>(form); form.Close(); });
            Click(sections, "sectionSettingsToolStripMenuItem_Click");
            // Choosing manual scaling and confirming stores scale mode 2.
            Answer(form => { Assert.IsType<SectionReportSetup>(form); Find<RadioButton>(form, "radioManual").Checked = true; Button("buttonOk")(form); });
            Click(sections, "printSetupToolStripMenuItem_Click");
            Assert.Equal(2, ApplicationSettings.Report.ScaleMode);
        }

        [Fact]
        public void ReportOfTwoSectionsIsSavedAsPdf()
        {
            // The report takes the view and its section list; all chainages are chosen before
            // printing.
            using (SectionReport report = new SectionReport(sections, sections.CrossSectionList))
            {
                report.Show();
                Click(report, "buttonChainageAll_Click");
                string file = Path.Combine(folder, "report.pdf");
                // After the save dialog, the question that follows is answered No.
                Answer(FileName(file), Press(DialogResult.No));
                Click(report, "buttonPrint_Click");

                // One page for each of the two sections.
                Assert.Equal(2, PdfSharpCore.Pdf.IO.PdfReader.Open(file, PdfSharpCore.Pdf.IO.PdfDocumentOpenMode.Import).PageCount);
            }
        }

        /// <summary>
        /// Each report type draws the section: its page differs when the section's points are
        /// shown and when they are not.
        /// </summary>
        [Fact]
        public void EveryReportTypeDrawsTheSection()
        {
            using (SectionReport report = new SectionReport(sections, sections.CrossSectionList))
            {
                report.Show();
                Click(report, "buttonChainageAll_Click");
                // Draws one page with the given report method into a new PDF and returns its saved
                // size in bytes.
                long Page(string draw)
                {
                    PdfDocument document = new PdfDocument();
                    using (XGraphics gfx = XGraphics.FromPdfPage(document.AddPage()))
                    {
                        Call(report, draw, gfx);
                    }
                    using (MemoryStream stream = new MemoryStream())
                    {
                        document.Save(stream);
                        return stream.Length;
                    }
                }
                foreach (string draw in new[] { "DrawSectionDocument", "DrawPointCloudSectionDocument", "DrawTunnelSectionDocument", "DrawPointCloudTunnelSectionDocument" })
                {
                    sections.SectionScene.DisplayData["CS_0006"] = true;
                    long shown = Page(draw);
                    sections.SectionScene.DisplayData["CS_0006"] = false;
                    // Showing the layer must add more than 1000 bytes to the page for every
                    // drawing method; the method name is the failure message.
                    Assert.True(shown > Page(draw) + 1000, draw);
                }
            }
        }

        [Fact]
        public void ReportControlsSetTheReportSettings()
        {
            using (SectionReport report = new SectionReport(sections, sections.CrossSectionList))
            {
                report.Show();
                SectionReportSettings settings = (SectionReportSettings)Get(report, "settings");

                ((ComboBox)Get(report, "comboPaperSize")).SelectedIndex = 3;
                ((RadioButton)Get(report, "radioLandscape")).Checked = true;
                ((NumericUpDown)Get(report, "numericPlotsAcross")).Value = 2;
                Assert.Equal(PrileLin.Services.PaperSize.A3, settings.PaperSize);
                Assert.Equal(PrileLin.Services.ReportOrientation.Landscape, settings.Orientation);
                Assert.Equal(2, settings.PlotsAcross);
                ((RadioButton)Get(report, "radioShowTables")).Checked = true;
                ((RadioButton)Get(report, "radioNoTables")).Checked = true;
                Assert.Equal(PrileLin.Services.ShowReportType.NoTables, settings.ShowReportType);

                // A margin given in points.
                ((ComboBox)Get(report, "comboMarginTop")).SelectedItem = "points";
                ((TextBox)Get(report, "entryMarginTop")).Text = "72";
                Click(report, "entryMarginTop_Leave");
                // 72 points is one inch, or 25.4 mm, checked to 6 decimals.
                Assert.Equal(25.4, settings.TopMargin.Millimeter, 6);

                // The chainage range dialog picks the sections to print.
                Click(report, "buttonChainageNone_Click");
                // From 15 leaves only chainage 20; its Print flag is set.
                Answer(form => { Find<TextBox>(form, "entryFrom").Text = "15"; Button("buttonOk")(form); });
                Click(report, "buttonChainageRange_Click");
                Assert.Equal(new[] { "20.00" }, ((ComboBox)Get(report, "comboChainage")).Items.Cast<string>());
                Assert.True(sections.CrossSectionList[1].Print);
                // A range that holds no section keeps the chosen one.
                Answer(form => { Find<TextBox>(form, "entryFrom").Text = Find<TextBox>(form, "entryTo").Text = "30"; Button("buttonOk")(form); });
                Click(report, "buttonChainageRange_Click");
                Assert.Equal("20.00", ((ComboBox)Get(report, "comboChainage")).SelectedItem);

                // Fonts, footer, plot labels and the scale setup each come from their dialog.
                Answer(Button("buttonOk"));
                // The font window is confirmed unchanged.
                Click(report, "buttonFont_Click");
                Answer(form => { Find<TextBox>(form, "entryDrawingNumber").Text = "D-7"; Button("buttonOk")(form); });
                Click(report, "buttonChangeFooter_Click");
                Assert.Equal("D-7", Get(report, "drawingNumber"));
                Answer(form => { Find<TextBox>(form, "entryTitle").Text = "Trial"; Button("buttonOk")(form); });
                Click(report, "buttonPictureBox_Click");
                Assert.Contains("Trial", (List<string>)Get(report, "PictureBoxNotes"));
                // A place that shows the tunnel chainage opens again.
                Answer(form => { Find<ComboBox>(form, "comboTitle").SelectedIndex = 5; Button("buttonOk")(form); });
                Click(report, "buttonPictureBox_Click");
                Answer(Button("buttonOk"));
                Click(report, "buttonPictureBox_Click");
                Assert.Equal(PrileLin.Services.NoteType.TunnelChainage, ((List<PrileLin.Services.NoteType>)Get(report, "PictureBoxNoteTypes"))[4]);
                // Manual scaling at 50 across reaches both the report's entry and the section's
                // current scale.
                Answer(form => { Find<RadioButton>(form, "radioManual").Checked = true; Find<TextBox>(form, "entryHorizontal").Text = "50"; Button("buttonOk")(form); });
                Click(report, "scaleToolStripMenuItem_Click");
                Assert.Equal("50", ((TextBox)Get(report, "entryHScale")).Text);
                Assert.Equal(50, sections.CrossSectionList[1].CurScaleX);

                // No best fit is kept on OK.
                ((RadioButton)Get(report, "radioNoBestFit")).Checked = true;
                // OK stores the best-fit choice in the tunnel settings.
                Click(report, "buttonOk_Click");
                Assert.Equal(BestFitMethod.None, ApplicationSettings.Tunnel.BestFitMethod);
            }
        }

        /// <summary>
        /// The printer path draws each page for the PrintDocument's page event, one after another.
        /// </summary>
        [Fact]
        public void PrintPagesFollowOneAnother()
        {
            using (SectionReport report = new SectionReport(sections, sections.CrossSectionList))
            using (Bitmap bitmap = new Bitmap(850, 1100))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                report.Show();
                Click(report, "buttonChainageAll_Click");
                // A page the size of the 850 × 1100 bitmap, drawn into by its Graphics.
                PrintPageEventArgs page = new PrintPageEventArgs(graphics, new Rectangle(0, 0, 850, 1100), new Rectangle(0, 0, 850, 1100), new PageSettings());
                // The first page of two asks for another; the second is the last.
                Call(report, "PrintPageEvent", null, page);
                Assert.True(page.HasMorePages);
                Call(report, "PrintPageEvent", null, page);
                Assert.False(page.HasMorePages);
            }
        }

        [Fact]
        public void RefusedLicencesAndMissingSectionsStopWithAMessage()
        {
            // With both licences off, each of the three calls stops at a message before doing its
            // work.
            Program.Permissions[2] = Program.Permissions[3] = false;
            Answer(Press(DialogResult.OK), Press(DialogResult.OK), Press(DialogResult.OK));
            sections.PrintReport();
            Click(sections, "menuExportLongSection_Click");
            sections.PrintWriggleResults();
            Assert.Equal(new[] { "InvalidLicence", "InvalidLicence", "InvalidLicence" }, messages);

            Program.Permissions[2] = Program.Permissions[3] = true;
            // With the licences back but no sections, printing and saving chainages each show
            // their own message.
            sections.CrossSectionList.Clear();
            Answer(Press(DialogResult.OK), Press(DialogResult.OK));
            sections.PrintReport();
            sections.SaveChainages();
            // The first three captions are from the licence messages above.
            Assert.Equal(new[] { "MB_0147", "Error" }, messages.Skip(3));
        }

        [Fact]
        public void ReportWarnsOfAMarginThatIsNotANumberAndOfNoSectionChosen()
        {
            using (SectionReport report = new SectionReport(sections, sections.CrossSectionList))
            {
                report.Show();
                SectionReportSettings settings = (SectionReportSettings)Get(report, "settings");
                // The margin before the bad entry, which must be kept.
                double left = settings.LeftMargin.Point;
                ((TextBox)Get(report, "entryMarginLeft")).Text = "abc";
                Answer(Press(DialogResult.OK));
                // Text that is not a number raises a warning, and the margin is not changed.
                Click(report, "entryMarginLeft_Leave");
                Assert.Equal(left, settings.LeftMargin.Point);

                Click(report, "buttonChainageNone_Click");
                string file = Path.Combine(folder, "none.pdf");
                // With no section chosen, the save dialog is answered and then two messages
                // follow; all four captions are recorded, the dialog's among them.
                Answer(FileName(file), Press(DialogResult.OK), Press(DialogResult.OK));
                Click(report, "buttonPrint_Click");
                Assert.Equal(new[] { "InvalidInput", "Save As", "System.InvalidOperationException", "Error" }, messages);
            }
        }

        [Fact]
        public void NoteTypesAreReadBackAsTheyWereWritten()
        {
            SectionReportSettings settings = ApplicationSettings.Report;
            settings.NoteTypes = new List<PrileLin.Services.NoteType> { PrileLin.Services.NoteType.Note, PrileLin.Services.NoteType.OriginEast, PrileLin.Services.NoteType.ViewDirection };
            // The settings are written to file keys and read back into new settings.
            SectionReportSettings read = new SectionReportSettings(settings.CreateSectionForFile().Keys);

            // The three note types come back in the same order.
            Assert.Equal(settings.NoteTypes, read.NoteTypes);
        }
    }
}
