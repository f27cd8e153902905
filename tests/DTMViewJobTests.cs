using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using PrileLin.Controls;
using PrileLin.Modes;
using PrileLin.Views;
using Xunit;
using Action = PrileLin.Services.Action;

namespace PrileLin.Tests
{
    /// <summary>
    /// The jobs of the terrain model view, run from the main window as Main builds it, on a project
    /// folder of survey files: a 50 x 40 m grid of 30 points on the plane z = 50 + 0.02 dx + 0.01 dy
    /// with a kerb string (a break line) on its second row, a fence on its fourth and a tree; and the
    /// same grid a metre lower.
    /// </summary>
    public class DTMViewJobTests : IDisposable
    {
        private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        private const double X0 = 512000, Y0 = 184000;
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dtmview-" + Guid.NewGuid().ToString("N"));
        private readonly DTMView view;
        private readonly DTMScene scene;
        private readonly BELMETODataGridView grid;

        public DTMViewJobTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "models"));
            File.WriteAllText(Path.Combine(folder, Path.GetFileName(folder) + ".ini"), "[settings]\nFeatures File=" + Path.Combine(folder, "features.ini") + "\nDef Coord=models\n");
            File.WriteAllText(Path.Combine(folder, "features.ini"), "[Point Features]\nTR*=Tree,0,128,0\n[Line Features]\nFN*=Fence,255,0,0,0.2,0\nKB*=Kerb,255,255,0,0.2,1\n");
            File.WriteAllText(Models("survey.gpf"), Gpf(0, (i, j) => j == 1 ? (i == 0 ? "KB1/ST" : "KB1") : j == 3 ? (i == 0 ? "FN/ST" : "FN") : i == 2 && j == 2 ? "TR" : "GS"));
            File.WriteAllText(Models("base.gpf"), Gpf(-1, (i, j) => "GS"));

            Program.Language.Setup();
            ApplicationSettings.Setup(new[] { folder }, typeof(Program).Assembly.Location);
            WorkerPool.SetupWorkers();
            Program.FileController = new FileController();
            Program.MainForm = new MainWindow();
            Program.MainForm.Show();
            Application.DoEvents();
            view = (DTMView)Program.MainForm.CurrentView;
            scene = Get<DTMScene>(view, "dtmScene");
            grid = Get<BELMETODataGridView>(view, "dataGridPoints");
        }

        public void Dispose()
        {
            // The edits are dropped: closing would otherwise ask to save them.
            Program.FileController.CurrentFiles.ForEach(file => file.SaveRequired = false);
            Program.MainForm.Close();
            Directory.Delete(folder, true);
        }

        private DTM Model => scene.ForegroundModel;

        private string Models(string name) => Path.Combine(folder, "models", name);

        private static string Gpf(double dz, Func<int, int, string> label)
        {
            var lines = new List<string> { "PointID,Label,X,Y,Z" };
            for (int j = 0; j < 5; j++)
                for (int i = 0; i < 6; i++)
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4}", lines.Count, label(i, j), X0 + 10 * i, Y0 + 10 * j, 50 + 0.2 * i + 0.1 * j + dz));
            return string.Join("\r\n", lines);
        }

        private static double Plane(double x, double y) => 50 + 0.02 * (x - X0) + 0.01 * (y - Y0);

        private DTMPoint Point(int i, int j) => Model.Points.Single(p => p.X == X0 + 10 * i && p.Y == Y0 + 10 * j);

        private static T Get<T>(object target, string name)
        {
            Type type = target.GetType();
            while (type.GetField(name, Any) == null)
                type = type.BaseType;
            return (T)type.GetField(name, Any).GetValue(target);
        }

        /// <summary>Calls a private handler of the view (or another object) as its event would.</summary>
        private object Call(string name, params object[] args) => Call(view, name, args);

        private static object Call(object target, string name, params object[] args)
        {
            Type type = target.GetType();
            while (!type.GetMethods(Any).Any(m => m.Name == name))
                type = type.BaseType;
            return type.GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        /// <summary>Clicks a control of the view: a toggle button changes state, then its Click runs.</summary>
        /// <summary>A left click: the press (a toggle button turns over on it), then the click.</summary>
        private void Press(string control)
        {
            Call(Get<Control>(view, control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Call(Get<Control>(view, control), "OnClick", EventArgs.Empty);
        }

        private ToolStripMenuItem MenuItem(string name) => Get<ToolStripMenuItem>(Program.MainForm, name);

        private static string[] Texts(IEnumerable<object> items) => items.Select(o => o is ListViewItem.ListViewSubItem s ? s.Text : o.ToString()).ToArray();

        /// <summary>
        /// Runs an action, answering each modal window it opens: message boxes with the next answer
        /// (the last repeats), file dialogs with the file (cancelled without one), other forms through
        /// the handler. Returns what showed: "caption|text" of a message box, "file", a form's type.
        /// </summary>
        private static List<string> Modal(System.Action action, string file = null, Action<Form> other = null, params DialogResult[] answers)
        {
            var shown = new List<string>();
            var handled = new HashSet<Form>();
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && handled.Add(f)).ToList())
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", Any);
                    List<Control> controls = All(form).ToList();
                    if (text != null)
                    {
                        shown.Add(form.Text + "|" + text.GetValue(form));
                        form.DialogResult = answers.Length == 0 ? DialogResult.OK : answers[Math.Min(shown.Count, answers.Length) - 1];
                    }
                    else if (form.GetType().Name == "DialogForm" && controls.OfType<ComboBox>().Any())
                    {
                        shown.Add("file");
                        if (file != null)
                            controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                        string button = file != null ? "OpenSave" : "Cancel";
                        controls.OfType<Button>().First(b => b.Text.Length > 0 && button.Contains(b.Text.Replace("&", ""))).PerformClick();
                    }
                    else
                    {
                        shown.Add(form.GetType().Name);
                        other?.Invoke(form);
                        form.DialogResult = DialogResult.OK;
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return shown;
        }

        private static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Lets the file worker finish and its completion run on this thread.</summary>
        private static void Pump()
        {
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            while (WorkerPool.ProjectWorker.IsBusy);
            for (int i = 0; i < 10; i++)
                Application.DoEvents();
        }

        /// <summary>Opens a file into the view (answering Yes to reuse it), as File > Open does.</summary>
        private List<string> Open(string name) => Modal(() => { Program.FileController.FileOpen(view, FileTypes.All, Models(name)); Pump(); }, null, null, DialogResult.Yes);

        private void LoadBackground(string name) => Modal(() => { Press("openBackgroundButtton"); Pump(); }, Models(name));

        private void Triangulate() => Assert.Equal("MB_0231|MB_0230", Modal(() => Press("buttonTriangulate")).Single());

        /// <summary>Clicks an item of the context menu that the view has just shown.</summary>
        private static void Menu(string item)
        {
            var strips = (List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", Any).GetValue(null);
            ContextMenuStrip menu = strips.Select(w => w.Target).OfType<ContextMenuStrip>().Last(m => m.Visible);
            menu.Items.Cast<ToolStripItem>().First(i => i.Text == item).PerformClick();
            menu.Close();
        }

        /// <summary>The pixel of the scene where a plan position shows (in the plan view).</summary>
        private System.Drawing.Point Pixel(double x, double y)
        {
            var a = scene.GetPointFromScreenPoint(0, 0);
            var b = scene.GetPointFromScreenPoint(100, 100);
            return new System.Drawing.Point((int)Math.Round((x - a.X) * 100 / (b.X - a.X)), (int)Math.Round((y - a.Y) * 100 / (b.Y - a.Y)));
        }

        /// <summary>A mouse event of the scene (Down, Up, Move, Wheel) at a pixel, as the view gets it.</summary>
        private void MouseAt(string handler, MouseButtons button, int x, int y, int delta = 0) => Call("DTMScene_Mouse" + handler, scene, new MouseEventArgs(button, 1, x, y, delta));

        private void Mouse(string handler, MouseButtons button, double x, double y) => MouseAt(handler, button, Pixel(x, y).X, Pixel(x, y).Y);

        private void Key(Keys key) => view.DoKeyDown(view, new KeyEventArgs(key));

        /// <summary>Left clicks at the corners of a polygon, then a right click.</summary>
        private void Polygon(params double[] corners)
        {
            for (int k = 0; k < corners.Length; k += 2)
            {
                Mouse("Move", MouseButtons.None, corners[k], corners[k + 1]);
                Mouse("Down", MouseButtons.Left, corners[k], corners[k + 1]);
            }
            Mouse("Down", MouseButtons.Right, corners[0], corners[1]);
        }

        private int Column(string name) => Get<DataGridViewColumn>(view, name).Index;

        private string Cell(int row, string column) => grid[Column(column), row].Value?.ToString();

        /// <summary>Types a value into a cell of the grid and leaves it, as the user does.</summary>
        private void Edit(int row, string column, string value)
        {
            grid.CurrentCell = grid[Column(column), row];
            grid.BeginEdit(true);
            grid.EditingControl.Text = value;
            Call("dataGridPoints_CellLeave", grid, new DataGridViewCellEventArgs(Column(column), row));
            grid.EndEdit();
        }

        /// <summary>Selects cells of a column, right-clicks the first and picks a cell menu item.</summary>
        private void CellMenu(string item, string column, params int[] rows)
        {
            grid.ClearSelection();
            grid.CurrentCell = grid[Column(column), rows[0]];
            foreach (int row in rows)
                grid[Column(column), row].Selected = true;
            Call("dataGridPoints_CellMouseDown", grid, new DataGridViewCellMouseEventArgs(Column(column), rows[0], 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
            Menu(item);
        }

        private string Tree() => string.Join("; ", Get<TreeView>(view, "ModelsTreeView").Nodes.Cast<TreeNode>().Select(n => n.Text + ": " + string.Join(", ", n.Nodes.Cast<TreeNode>().Select(c => c.Text))));

        /// <summary>Right-clicks a model in the models tree and picks an item of its menu.</summary>
        private void TreeMenu(string model, string item)
        {
            TreeView tree = Get<TreeView>(view, "ModelsTreeView");
            TreeNode node = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == model);
            Call("ModelsTreeView_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0));
            Menu(item);
        }

        /// <summary>Picks the alignment of the project: along the middle row from 5 m west of the grid, 50 m rising to 52 m over 60 m.</summary>
        private void LoadAlignment()
        {
            string path = Path.Combine(folder, "A1.nst");
            File.WriteAllText(path, "[horizontal]\n0,511995,184020,1.5707963267948966,0,0\n60,512055,184020,1.5707963267948966,0,0\n[vertical]\n0,50,0\n60,52,0\n");
            Alignment alignment = new Alignment();
            alignment.LoadNST(path);
            Program.FileController.UpdateAlignment(alignment);
        }

        [Fact]
        public void OpenAndImportsLoadTheirModelsIntoTheView()
        {
            Open("survey.gpf");
            Assert.Equal(30, grid.RowCount);
            Assert.Equal(new[] { "FN", "KB1", "Tree" }, Texts(Get<ListBox>(view, "listBoxStringList").Items.Cast<object>()));
            Assert.False(Get<DataGridViewColumn>(view, "colHCR").Visible);

            // A polar survey shows its observation columns; the shot is reduced from its station.
            File.WriteAllText(Models("polar.pdf"), "OS,S1,STN,512000,184000,50,1.5\r\nRS,R1,RS,512000,184100,51,0\r\nRO,R1,BS,0.0000,90.0000,100.000,0\r\nOB,101,GS,90.3000,90.0000,20.000,1.5\r\n");
            Open("polar.pdf");
            Assert.True(Get<DataGridViewColumn>(view, "colHCR").Visible);
            Assert.Equal("90°30'00\"", Cell(3, "colHCR"));
            Assert.Equal(512020, Model.Points[3].X, 2);

            // LandXML, MX GENIO and ESRI shapefiles come in through their own file dialogs.
            File.WriteAllText(Models("formation.xml"), "<LandXML version=\"1.2\"><Surfaces><Surface name=\"Formation\"><Definition><Pnts>"
                + "<P id=\"1\">184000 512000 48</P><P id=\"2\">184000 512050 48</P><P id=\"3\">184040 512050 48</P><P id=\"4\">184040 512000 48</P>"
                + "</Pnts><Faces><F>1 2 3</F><F>1 3 4</F></Faces></Definition></Surface></Surfaces></LandXML>");
            Modal(() => { view.ImportLandXML(); Pump(); }, Models("formation.xml"), null, DialogResult.Yes);
            Assert.Equal("Formation", Model.Name);
            Assert.Equal(48, Model.CalcLevelFromTriangles(X0 + 25, Y0 + 20), 9);

            File.WriteAllText(Models("strings.txt"), "GENIO\r\n001FORMAT(3D23.17)\r\n080,FN02,,\r\n512005 184005 50.5\r\n512015 184005 50.6\r\n0 0 0\r\n999\r\nFINISH\r\n");
            Modal(() => { view.ImportGENIO(); Pump(); }, Models("strings.txt"), null, DialogResult.Yes);
            Assert.Equal(new[] { "FN02/ST", "FN02" }, Model.Points.Select(p => p.PointLabel));

            var line = new NetTopologySuite.Geometries.LineString(new[] { new NetTopologySuite.Geometries.CoordinateZ(X0, Y0, 50), new NetTopologySuite.Geometries.CoordinateZ(X0 + 50, Y0, 51) });
            NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures(new[] { new NetTopologySuite.Features.Feature(line, new NetTopologySuite.Features.AttributesTable { { "ID", 1 } }) }, Models("KB road.shp"));
            Modal(() => { view.ImportSHP(); Pump(); }, Models("KB road.shp"), null, DialogResult.Yes);
            Assert.Equal(new[] { "KB_road/ST", "KB_road" }, Model.Points.Select(p => p.PointLabel));
            Assert.Equal(51, Model.Points[1].Z);
        }

        [Fact]
        public void UnreadableFilesAreReportedAndLeaveTheModel()
        {
            Open("survey.gpf");
            File.WriteAllText(Models("empty.gpf"), "");
            File.WriteAllText(Models("bad.gpf"), "PointID,Label,X,Y,Z\r\n1,GS,east,north,1\r\n");
            File.WriteAllText(Models("bad.shp"), "not a shapefile");
            foreach (string name in new[] { "empty.gpf", "bad.gpf", "bad.shp" })
            {
                Assert.Equal("MB_0036|MB_0035", Open(name).Last());
                Assert.Equal("survey.gpf", Model.Name);
            }
        }

        [Fact]
        public void BackgroundModelsComeFromTheOpenButtonAndFeedTheGridColumns()
        {
            Open("survey.gpf");
            LoadBackground("base.gpf");
            Assert.Equal("base.gpf", view.BackgroundModels.Single().model.Name);
            Assert.Equal("base.gpf", Get<ComboBox>(view, "backgroundModelList").Text);
            Assert.Equal("DM_0019: survey.gpf; DM_0020: base.gpf", Tree());

            // Each point against the nearest background point, a metre below it.
            Assert.Equal(new[] { "0.00", "1.00", "1.00", "512020.00", "49.50" }, new[] { "ColHzDist", "ColHtDiff", "Col3DVectorDist", "ColBMEast", "ColBMLevel" }.Select(c => Cell(8, c)));
        }

        [Fact]
        public void ZoomExtentsZoomWindowPanAndRotateMoveTheCamera()
        {
            Open("survey.gpf");
            view.DoToolBarAction(Action.ZoomExtents);
            float aspect = (float)scene.Width / scene.Height;
            Assert.Equal(Math.Max(50, 40 * aspect), scene.ProjectedZoom, 3);
            var centre = scene.GetPointFromScreenPoint(scene.Width / 2, scene.Height / 2);
            Assert.Equal(X0 + 25, centre.X, 0);
            Assert.Equal(Y0 + 20, centre.Y, 0);

            // Zoom window: a click, a rubber band, a second click; then the mode ends.
            Press("buttonZoomWindow");
            Mouse("Down", MouseButtons.Left, X0 + 10, Y0 + 10);
            Mouse("Move", MouseButtons.None, X0 + 20, Y0 + 20);
            Assert.True(scene.RenderItems.ContainsKey(RenderItemType.ZoomWindow));
            Mouse("Down", MouseButtons.Left, X0 + 20, Y0 + 20);
            Assert.Equal(Math.Max(10, 10 * aspect), scene.ProjectedZoom, 0);
            Assert.Equal(X0 + 15, scene.GetPointFromScreenPoint(scene.Width / 2, scene.Height / 2).X, 0);
            Assert.Null(view.CurrentMovementMode);
            Assert.False(Get<CheckBox>(view, "buttonZoomWindow").Checked);
            Assert.False(scene.RenderItems.ContainsKey(RenderItemType.ZoomWindow));

            // Pan: the plan follows a left drag.
            view.CurrentMovementMode = new PanMode(scene);
            var start = scene.GetPointFromScreenPoint(100, 100);
            MouseAt("Down", MouseButtons.Left, 100, 100);
            MouseAt("Move", MouseButtons.Left, 130, 110);
            MouseAt("Up", MouseButtons.Left, 130, 110);
            Assert.Equal(start.X, scene.GetPointFromScreenPoint(130, 110).X, 6);
            Key(Keys.Escape);
            Assert.Null(view.CurrentMovementMode);

            // Rotate: a left drag tilts the camera, where zoom window is refused; zoom extents
            // brings the plan back.
            Press("buttonRotate");
            MouseAt("Down", MouseButtons.Left, 100, 100);
            MouseAt("Move", MouseButtons.Left, 140, 160);
            Assert.False(scene.Is2D);
            Assert.Equal("MB_0056|MB_0204", Modal(() => Press("buttonZoomWindow")).Single());
            Assert.False(Get<CheckBox>(view, "buttonZoomWindow").Checked);
            MouseAt("Down", MouseButtons.Right, 100, 100);
            Assert.Null(view.CurrentMovementMode);
            view.DoToolBarAction(Action.ZoomExtents);
            Assert.True(scene.Is2D);
        }

        [Fact]
        public void StreetViewWalksAtEyeHeightUntilEscape()
        {
            Open("survey.gpf");
            Press("buttonStreetView");
            StreetViewMode walker = Assert.IsType<StreetViewMode>(view.CurrentControlMode);
            Assert.False(scene.Is2D);
            Assert.False(Get<Control>(view, "SelectPolyButton").Enabled);
            Assert.Equal(X0 + 25, walker.X, 0);
            Assert.Equal(walker.Z + ApplicationSettings.PointCloud.DriveThroughVerticalOffset, scene.CameraPosition.z, 3);

            // W walks a metre the way the camera looks (north), D a metre to its right (east).
            double x = walker.X, y = walker.Y;
            Key(Keys.W);
            Key(Keys.D);
            Assert.Equal(y + 1, walker.Y, 4);
            Assert.Equal(x + 1, walker.X, 4);

            Key(Keys.Escape);
            Assert.Null(view.CurrentControlMode);
            Assert.True(scene.Is2D);
            Assert.True(Get<Control>(view, "SelectPolyButton").Enabled);
            Assert.False(Get<CheckBox>(view, "buttonStreetView").Checked);
        }

        [Fact]
        public void DriveThroughNeedsAnAlignmentAndStepsAlongIt()
        {
            Open("survey.gpf");
            Assert.Equal("Warning|MB_0063", Modal(() => Press("buttonDriveThrough")).Single());
            Assert.Null(view.CurrentControlMode);
            Assert.False(Get<CheckBox>(view, "buttonDriveThrough").Checked);

            LoadAlignment();
            Press("buttonDriveThrough");
            Assert.IsType<DriveThroughMode>(view.CurrentControlMode);
            Assert.False(scene.Is2D);
            Assert.Equal(0, scene.CurCH);

            // The wheel steps a metre (the camera at eye height over the vertical alignment); W
            // and S step by the chainage step size.
            MouseAt("Wheel", MouseButtons.None, 0, 0, 120);
            Assert.Equal(1, scene.CurCH);
            Assert.Equal(50 + 2.0 / 60 + ApplicationSettings.PointCloud.DriveThroughVerticalOffset, scene.CameraPosition.z, 3);
            Key(Keys.W);
            Assert.Equal(1 + ApplicationSettings.PointCloud.ChainageStepSize, scene.CurCH, 6);

            Key(Keys.Escape);
            Assert.Null(view.CurrentControlMode);
            Assert.True(scene.Is2D);
        }

        [Fact]
        public void SelectionByPolygonCrossingLineRangeAllAndNone()
        {
            Open("survey.gpf");

            // A polygon round the tree: left clicks, Z takes the last corner back, right click closes.
            Press("SelectPolyButton");
            Assert.IsType<SelectPolygonMode>(view.CurrentInterfaceMode);
            foreach (double[] corner in new[] { new[] { 15.0, 15 }, new[] { 25.0, 15 }, new[] { 25.0, 25 }, new[] { 40.0, 40 } })
                Mouse("Down", MouseButtons.Left, X0 + corner[0], Y0 + corner[1]);
            Key(Keys.Z);
            Polygon(X0 + 15, Y0 + 25);
            Assert.Equal(new[] { Point(2, 2) }, scene.SelectedPointsList);
            Assert.Equal(1, scene.RenderItems[RenderItemType.SelectedPoints].Count);
            Key(Keys.Escape);
            Assert.IsType<PickPointMode>(view.CurrentInterfaceMode);
            Assert.False(Get<CheckBox>(view, "SelectPolyButton").Checked);

            // A crossing line over the fence selects every point of the string.
            Press("buttonCrossingLine");
            Mouse("Down", MouseButtons.Left, X0 + 5, Y0 + 25);
            Mouse("Move", MouseButtons.None, X0 + 5, Y0 + 30);
            Mouse("Down", MouseButtons.Left, X0 + 5, Y0 + 35);
            Assert.Equal(7, scene.SelectedPointsList.Count);
            Assert.Contains(Point(5, 3), scene.SelectedPointsList);
            Mouse("Down", MouseButtons.Right, X0, Y0);
            Assert.IsType<PickPointMode>(view.CurrentInterfaceMode);

            // A range of levels adds the four points at 51.05 m and above not yet selected.
            Modal(() => Press("SelectRangeButton"), null, f => ((SelectByRangeDlg)f).MinLevel = 51.05);
            Assert.Equal(11, scene.SelectedPointsList.Count);

            view.DoToolBarAction(Action.SelectAll);
            Assert.Equal(30, scene.SelectedPointsList.Count);
            Press("SelectClearButton");
            Assert.Empty(scene.SelectedPointsList);
            Assert.False(scene.RenderItems.ContainsKey(RenderItemType.SelectedPoints));

            // An open fence bent back to its start is not crossed between its first and last points.
            File.WriteAllText(Models("bend.gpf"), Gpf(0, (i, j) => j == 0 && i == 0 ? "FN/ST" : (j == 0 && i == 5) || (j == 1 && i == 0) ? "FN" : "GS"));
            Open("bend.gpf");
            Press("buttonCrossingLine");
            Mouse("Down", MouseButtons.Left, X0 - 5, Y0 + 5);
            Mouse("Down", MouseButtons.Left, X0 + 5, Y0 + 5);
            Assert.Empty(scene.SelectedPointsList);
        }

        [Fact]
        public void DeletingSelectedPointsRebuildsTheModel()
        {
            Open("survey.gpf");
            // Nothing selected yet: the model stays as it is.
            Press("buttonDeleteSelected");
            Assert.Equal(30, Model.Points.Count);

            Triangulate();
            DTMPoint tree = Point(2, 2);
            Press("SelectPolyButton");
            Polygon(X0 + 15, Y0 + 15, X0 + 25, Y0 + 15, X0 + 25, Y0 + 25, X0 + 15, Y0 + 25);
            Press("buttonDeleteSelected");
            Assert.Equal(29, Model.Points.Count);
            Assert.Equal(29, grid.RowCount);
            Assert.DoesNotContain(Model.Triangles, t => t.Point1 == tree || t.Point2 == tree || t.Point3 == tree);
            Assert.Equal(Plane(X0 + 21, Y0 + 19), Model.CalcLevelFromTriangles(X0 + 21, Y0 + 19), 9);
            Assert.Empty(scene.SelectedPointsList);
        }

        [Fact]
        public void TriangulateAsksBeforeReplacingTheTrianglesAndNeedsThreePoints()
        {
            Open("survey.gpf");
            Triangulate();
            Assert.Equal(40, Model.Triangles.Count);
            Assert.Equal(Plane(X0 + 33.3, Y0 + 7.1), Model.CalcLevelFromTriangles(X0 + 33.3, Y0 + 7.1), 9);
            // The kerb is a break line: no triangle crosses it.
            Assert.All(Model.Triangles, t => Assert.True(new[] { t.Point1, t.Point2, t.Point3 }.All(p => p.Y <= Y0 + 10) || new[] { t.Point1, t.Point2, t.Point3 }.All(p => p.Y >= Y0 + 10)));
            Assert.False(Get<CheckBox>(view, "buttonTriangulate").Checked);

            Assert.Equal("Warning|MB_0223\r\nMB_0224", Modal(() => Press("buttonTriangulate"), null, null, DialogResult.No).Single());
            Assert.Equal(2, Modal(() => Press("buttonTriangulate"), null, null, DialogResult.Yes).Count);
            Assert.Equal(40, Model.Triangles.Count);

            // Two points make no triangle: nothing is asked or built.
            File.WriteAllText(Models("two.gpf"), "PointID,Label,X,Y,Z\r\n1,GS,512000,184000,50\r\n2,GS,512010,184000,50\r\n");
            Open("two.gpf");
            Assert.Empty(Modal(() => Press("buttonTriangulate")));
            Assert.Empty(Model.Triangles);
        }

        [Fact]
        public void VolumesQuickWithinAPolygonAndOfAPileAreShown()
        {
            // The base surface, a metre below the survey, becomes the background.
            Open("base.gpf");
            Triangulate();
            LoadBackground("survey.gpf");
            TreeMenu("survey.gpf", "DM_0027");
            Triangulate();

            // 50 x 40 m, a metre apart.
            Assert.Equal("|Cut: 2000.00\nFill:  0.00", Modal(() => Press("QVolButton")).Single());

            // The 12 triangles whose centres lie inside the polygon: 12 x 50 m2 x 1 m.
            Press("PolyVolButton");
            Assert.Equal("|Cut: 600.00\nFill:  0.00", Modal(() => Polygon(X0 + 12, Y0 + 12, X0 + 38, Y0 + 12, X0 + 38, Y0 + 28, X0 + 12, Y0 + 28)).Single());
            Mouse("Down", MouseButtons.Right, X0, Y0);
            Assert.False(Get<CheckBox>(view, "PolyVolButton").Checked);

            // A 10 m square with its centre 3 m up: a pyramid of 100 m3 over its own base.
            File.WriteAllText(Models("pile.gpf"), "PointID,Label,X,Y,Z\r\n1,GS,512000,184000,50\r\n2,GS,512010,184000,50\r\n3,GS,512010,184010,50\r\n4,GS,512000,184010,50\r\n5,GS,512005,184005,53\r\n");
            Open("pile.gpf");
            Triangulate();
            Assert.Equal("|Cut: 100.00\nFill:  0.00", Modal(() => Press("PileButton")).Single());
        }

        [Fact]
        public void AlignmentAndTBMButtonsOpenTheirDialogs()
        {
            Assert.Empty(Modal(() => Press("AlignmentButton")));
            LoadAlignment();
            Assert.Equal(new[] { "AlignmentEditor" }, Modal(() => Press("AlignmentButton")));
            Assert.Equal("TBMControl", Modal(() => Press("TBMButton")).First());
        }

        [Fact]
        public void ExportSelectedIsRefusedWithoutTheLicenceAndWritesTheSelectionBehindIt()
        {
            Open("survey.gpf");
            view.DoToolBarAction(Action.SelectAll);
            Assert.Equal("LicenceError|DTMLicence", Modal(() => Press("buttonExportSelected")).Single());

            Program.Permissions[1] = true;
            try
            {
                Press("SelectClearButton");
                Assert.Equal("|", Modal(() => Press("buttonExportSelected")).Single());

                // The fence as it is, and a triangulated copy of it.
                Press("buttonCrossingLine");
                Mouse("Down", MouseButtons.Left, X0 + 5, Y0 + 25);
                Mouse("Down", MouseButtons.Left, X0 + 5, Y0 + 35);
                Modal(() => Press("buttonExportSelected"), Models("fence.gpf"), null, DialogResult.No);
                string[] fence = File.ReadAllLines(Models("fence.gpf"));
                Assert.Equal(7, fence.Length);
                Assert.Contains("24,FN,512050,184030,51.3", fence);
                Modal(() => Press("buttonExportSelected"), Models("fence2.gpf"), null, DialogResult.Yes);
                Assert.Equal(7, File.ReadAllLines(Models("fence2.gpf")).Length);
                Assert.Empty(Model.Triangles);
            }
            finally
            {
                Program.Permissions[1] = false;
            }
        }

        [Fact]
        public void GridShowsThePointsAndTheirPlaceOnTheAlignment()
        {
            Open("survey.gpf");
            Assert.Equal(new[] { "8", "KB1", "512010.00", "50.30", null }, new[] { "colPtNum", "colLabel", "colX", "colZ", "ColChainage" }.Select(c => Cell(7, c)));

            // Point 8 lies 15 m along the alignment and 10 m to its right (south).
            LoadAlignment();
            Assert.Equal(new[] { "15.00", "10.00", "0.00", "50.50" }, new[] { "ColChainage", "ColOffset", "HzRadius", "ColVertAlignLevel" }.Select(c => Cell(7, c)));

            // Sorted by label, the rows show the points in label order, and an edit changes the
            // point its row shows.
            view.SortGrid(PointProperties.Label);
            Assert.Equal(new[] { "FN", "512010.00" }, new[] { "colLabel", "colX" }.Select(c => Cell(0, c)));
            Edit(0, "colZ", "60");
            Assert.Equal("60.00", Cell(0, "colZ"));
            Assert.Equal(60, Point(1, 3).Z);
        }

        [Fact]
        public void GridEditsRebuildTheModel()
        {
            Open("survey.gpf");
            Triangulate();
            // The tree 3 m up: the surface rises to it.
            Edit(14, "colZ", "53.6");
            Assert.Equal(53.6, Point(2, 2).Z);
            Assert.Equal(53.6, Model.CalcLevelFromTriangles(X0 + 20, Y0 + 20), 9);
            Assert.True(Model.SaveRequired);

            // Copy two levels, paste them two rows down; fill the top level of two cells down.
            CellMenu("MB_COPY", "colZ", 0, 1);
            Assert.Equal(new[] { "50.00", "50.20" }, Clipboard.GetText().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries));
            CellMenu("MB_PASTE", "colZ", 2);
            Assert.Equal(new[] { 50.0, 50.2 }, new[] { Point(2, 0).Z, Point(3, 0).Z });
            CellMenu("DS_0058", "colZ", 4, 5);
            Assert.Equal(50.8, Point(5, 0).Z);

            // Insert (menu or Ctrl+I) puts a blank row before the current one; Ctrl+D deletes it.
            CellMenu("DS_0048", "colZ", 3);
            Assert.Equal(31, grid.RowCount);
            Assert.Equal(PointType.FalsePoint, Model.Points[3].Type);
            Assert.Equal("", Cell(3, "colZ"));
            Call("dataGridPoints_KeyUp", grid, new KeyEventArgs(Keys.Control | Keys.D));
            Assert.Equal(30, grid.RowCount);
            Assert.Equal(X0 + 30, Model.Points[3].X);

            // Down on the last row adds a blank row, which takes a point typed into it.
            grid.CurrentCell = grid[Column("colZ"), 29];
            Call("dataGridPoints_KeyDown", grid, new KeyEventArgs(Keys.Down));
            Assert.Equal(31, grid.RowCount);
            Edit(30, "colX", "512060");
            Edit(30, "colY", "184020");
            Edit(30, "colZ", "51.4");
            Assert.Equal(PointType.Coordinate, Model.Points[30].Type);

            // Centre on point moves the view to the row's point.
            CellMenu("DS_0059", "colZ", 8);
            var centre = scene.GetPointFromScreenPoint(scene.Width / 2, scene.Height / 2);
            Assert.Equal(X0 + 20, centre.X, 0);
            Assert.Equal(Y0 + 10, centre.Y, 0);

            // The column menu of the header hides a column.
            Call("dataGridPoints_ColumnHeaderMouseClick", grid, new DataGridViewCellMouseEventArgs(Column("colZ"), -1, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)));
            Menu("AI_0003");
            Assert.False(grid.Columns[Column("colZ")].Visible);
        }

        [Fact]
        public void PickingMarksThePointAndTheStatusBarReadsTheSurface()
        {
            Open("survey.gpf");
            Triangulate();
            // A click near the tree picks it: the indicator goes there and the grid selects its row.
            Mouse("Down", MouseButtons.Left, X0 + 20.6, Y0 + 19.7);
            Assert.True(scene.RenderItems.ContainsKey(RenderItemType.PointIndicator));
            Assert.True(grid.Rows[14].Selected);

            // The mouse reads the plan position, the level of the surface under it, and with an
            // alignment the chainage and offset.
            LoadAlignment();
            Mouse("Move", MouseButtons.None, X0 + 33, Y0 + 7);
            var at = scene.GetPointFromScreenPoint(Pixel(X0 + 33, Y0 + 7).X, Pixel(X0 + 33, Y0 + 7).Y);
            string F(double v) => v.ToString("0.00", CultureInfo.InvariantCulture);
            Assert.Equal("X: " + F(at.X) + ", Y: " + F(at.Y) + ", Z: " + F(Plane(at.X, at.Y)) + ", Surface: 1, ", Get<ToolStripItem>(Program.MainForm, "StatusEastNorth").Text);
            Assert.Equal("CO_CH: " + F(at.X - X0 + 5) + ", CO_OFF: " + F(Y0 + 20 - at.Y), Get<ToolStripItem>(Program.MainForm, "StatusChOff").Text.Trim());

            // Tilted, a click picks the point nearest its line of sight.
            Press("buttonRotate");
            MouseAt("Down", MouseButtons.Left, 100, 100);
            MouseAt("Move", MouseButtons.Left, 130, 140);
            MouseAt("Down", MouseButtons.Right, 130, 140);
            Ray sight = scene.GetRayFromScreenPoint(scene.Width / 2, scene.Height / 2);
            DTMPoint nearest = Model.Points.OrderBy(p => Vector.ClosestDistanceOnALine(sight.Origin.X, sight.Origin.Y, sight.Origin.Z, sight.End.X, sight.End.Y, sight.End.Z, p.X, p.Y, p.Z)).First();
            MouseAt("Down", MouseButtons.Left, scene.Width / 2, scene.Height / 2);
            Assert.False(scene.Is2D);
            Assert.True(grid.Rows[Model.Points.IndexOf(nearest)].Selected);

            // Selecting a row of the grid also moves the indicator.
            scene.UnloadRenderItem(RenderItemType.PointIndicator);
            grid.CurrentCell = grid[0, 3];
            Assert.True(scene.RenderItems.ContainsKey(RenderItemType.PointIndicator));
        }

        [Fact]
        public void ModelsTreeMenuSwapsRemovesUnloadsAndClosesModels()
        {
            Open("survey.gpf");
            LoadBackground("base.gpf");
            TreeMenu("base.gpf", "DM_0027");
            Assert.Equal("DM_0019: base.gpf; DM_0020: survey.gpf", Tree());
            TreeMenu("survey.gpf", "DM_0026");
            Assert.Equal("DM_0019: base.gpf; DM_0023: survey.gpf", Tree());
            TreeMenu("survey.gpf", "DM_0028");
            Assert.Equal("DM_0019: base.gpf; DM_0020: survey.gpf", Tree());
            TreeMenu("base.gpf", "DM_0024");
            Assert.Equal("DM_0019: DM_0030 1; DM_0020: survey.gpf; DM_0023: base.gpf", Tree());
            Assert.Equal(4, grid.RowCount);
            TreeMenu("survey.gpf", "DM_0025");
            Assert.Equal("DM_0019: DM_0030 1; DM_0023: base.gpf", Tree());
            Assert.Empty(view.BackgroundModels);
            TreeMenu("base.gpf", "DM_0027");
            Assert.Equal("DM_0019: base.gpf", Tree());
            Assert.Equal(30, grid.RowCount);

            // The Foreground button swaps with the background model picked in its list.
            LoadBackground("survey.gpf");
            Modal(() => Press("moveToForegroundButton"), null, null, DialogResult.Yes);
            Assert.Equal("DM_0019: survey.gpf; DM_0020: base.gpf", Tree());
        }

        [Fact]
        public void DisplaySettingsFollowTheirListsAndTheViewMenu()
        {
            // The View menu shows the model panel and hides the string list and the table.
            Assert.False(view.ShowModelInfoWindow);
            foreach (string item in new[] { "MenuDTMModelInfoWindow", "MenuDTMStringList", "MenuDTMEditingTable" })
            {
                Call(Program.MainForm, "MenuDTMView_DropDownOpening", null, EventArgs.Empty);
                MenuItem(item).PerformClick();
            }
            Assert.True(view.ShowModelInfoWindow);
            Assert.False(view.ShowStringList || view.ShowEditingTable);

            // The foreground list shows the settings (surfaces on, the alignment string off) and
            // sets them.
            CheckedListBox show = Get<CheckedListBox>(view, "showList");
            Assert.True(show.GetItemChecked(5) && ApplicationSettings.DTM.ShowSurfaces);
            Assert.False(show.GetItemChecked(6));
            show.SetItemChecked(6, true);
            show.SetItemChecked(2, false);
            Assert.True(ApplicationSettings.DTM.ShowString);
            Assert.False(ApplicationSettings.DTM.ShowPoints);

            // A background model's flags and colour come from its own list, swatch and table.
            Open("survey.gpf");
            LoadBackground("base.gpf");
            CheckedListBox background = Get<CheckedListBox>(view, "backgroundShowList");
            background.SetItemChecked(2, true);
            Call("backgroundShowList_MouseUp", background, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(view.BackgroundModels[0].settings.ShowTriangles && view.BackgroundModels[0].settings.ShowLines);
            Modal(() => Press("BMColourPanel"));
            Assert.Equal(Get<Control>(view, "BMColourPanel").BackColor.ToArgb(), view.BackgroundModels[0].settings.ShowColor.ToArgb());
            Press("backgroundModelSettings");
            ListView table = Get<ListView>(view, "BMListView");
            Assert.True(Get<Control>(view, "BMPanel").Visible);
            Assert.Equal(new[] { "base.gpf", "Yes", "Yes", "Yes", "No" }, Texts(table.Items[0].SubItems.Cast<object>().Take(5)));
            System.Drawing.Rectangle surfaces = table.Items[0].SubItems[4].Bounds;
            Call("BMListView_MouseDown", table, new MouseEventArgs(MouseButtons.Left, 1, surfaces.X + 2, surfaces.Y + 2, 0));
            Assert.True(view.BackgroundModels[0].settings.ShowSurfaces);
        }

        [Fact]
        public void StringListSearchesCountsAndSelects()
        {
            Open("survey.gpf");
            ListBox list = Get<ListBox>(view, "listBoxStringList");
            ListView table = Get<ListView>(view, "stringList2");
            Press("calcButton");
            Assert.Equal(new[] { "FN", "6", "50.01" }, Texts(table.Items[0].SubItems.Cast<object>()));
            Assert.Equal(new[] { "Tree", "1" }, Texts(table.Items[2].SubItems.Cast<object>()));

            // Any match by default, a prefix with Exact match.
            TextBox search = Get<TextBox>(view, "EntryStringListSearch");
            search.Text = "b";
            Assert.Equal(new[] { "KB1" }, Texts(list.Items.Cast<object>()));
            Press("ExactMatchCheck");
            Assert.Empty(list.Items);
            search.Text = "k";
            Assert.Equal(new[] { "KB1" }, Texts(list.Items.Cast<object>()));

            // Picking a string highlights its points; its menu selects and copies.
            list.SelectedIndex = 0;
            Assert.Equal(6, scene.HighlightedPointsList.Count);
            System.Drawing.Rectangle item = list.GetItemRectangle(0);
            var rightClick = new MouseEventArgs(MouseButtons.Right, 1, item.X + 2, item.Y + 2, 0);
            Call("listBoxStringList_MouseUp", list, rightClick);
            Menu("Select");
            Assert.Equal(6, scene.SelectedPointsList.Count);
            Assert.All(scene.SelectedPointsList, p => Assert.Equal(Y0 + 10, p.Y));
            Call("listBoxStringList_MouseUp", list, rightClick);
            Menu("Copy");
            Assert.Equal("KB1\t-\t-", Clipboard.GetText());

            // With a search, the menu also selects the points of every string found.
            Press("SelectClearButton");
            Press("ExactMatchCheck");
            search.Text = "n";
            Call("listBoxStringList_MouseUp", list, rightClick);
            Menu("DM_0036");
            Assert.Equal(6, scene.SelectedPointsList.Count);
            Assert.All(scene.SelectedPointsList, p => Assert.Equal(Y0 + 30, p.Y));

            search.Text = "";
            Assert.Equal(3, list.Items.Count);
        }

        [Fact]
        public void SaveAndSaveAsWriteGpfBehindTheLicenceAndCloseStartsANewModel()
        {
            Open("survey.gpf");
            Edit(14, "colZ", "53.6");
            Call(Program.MainForm, "MenuDTMFile_DropDownOpening", null, EventArgs.Empty);
            Assert.False(MenuItem("MenuDTMSave").Enabled || MenuItem("MenuDTMSaveAs").Enabled);

            Program.Permissions[1] = true;
            try
            {
                Call(Program.MainForm, "MenuDTMFile_DropDownOpening", null, EventArgs.Empty);
                Assert.True(MenuItem("MenuDTMSave").Enabled && MenuItem("MenuDTMSaveAs").Enabled);
                // Save writes the file in place.
                Assert.Equal("MB_0044|MB_0043", Modal(() => MenuItem("MenuDTMSave").PerformClick()).Single());
                Assert.Contains("15,TR,512020,184020,53.6", File.ReadAllLines(Models("survey.gpf")));
                Assert.False(Model.SaveRequired);

                // Save As writes another file, which the next Save writes again without asking.
                Edit(15, "colZ", "55");
                Assert.Equal(new[] { "file", "MB_0044|MB_0043" }, Modal(() => MenuItem("MenuDTMSaveAs").PerformClick(), Models("copy.gpf")));
                Assert.Equal("copy.gpf", Model.Name);
                Edit(16, "colZ", "56");
                Assert.Equal(new[] { "MB_0044|MB_0043" }, Modal(() => MenuItem("MenuDTMSave").PerformClick()));
                Assert.Contains("17,GS,512040,184020,56", File.ReadAllLines(Models("copy.gpf")));
                Assert.DoesNotContain("17,GS,512040,184020,56", File.ReadAllLines(Models("survey.gpf")));

                // Close starts a new empty model; the copy opens again as it was saved.
                MenuItem("MenuDTMClose").PerformClick();
                Assert.Equal("DM_0030 1", Model.Name);
                Assert.Equal(4, grid.RowCount);
                Open("copy.gpf");
                Assert.Equal(new[] { 53.6, 55, 56 }, new[] { Point(2, 2).Z, Point(3, 2).Z, Point(4, 2).Z });

                // The IDTMView export writes the model to a file of its own.
                Modal(() => view.ExportGPF(), Models("export.gpf"));
                Assert.Equal(31, File.ReadAllLines(Models("export.gpf")).Length);

                // Closing a new model with a point typed in asks to save it: Cancel, or a Save As
                // that is cancelled, keeps it open.
                MenuItem("MenuDTMClose").PerformClick();
                Edit(0, "colX", "512000");
                Edit(0, "colY", "184000");
                Edit(0, "colZ", "50");
                Modal(() => MenuItem("MenuDTMClose").PerformClick(), null, null, DialogResult.Cancel);
                Assert.Equal(PointType.Coordinate, Model.Points[0].Type);
                Assert.Equal(new[] { "MB_0227|MB_0229", "file" }, Modal(() => MenuItem("MenuDTMClose").PerformClick(), null, null, DialogResult.Yes));
                Assert.Equal(PointType.Coordinate, Model.Points[0].Type);
            }
            finally
            {
                Program.Permissions[1] = false;
            }
        }
    }
}
