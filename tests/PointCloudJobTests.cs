/*
 * Runs the point-cloud view end to end inside a live main window. Each test builds a temporary
 * project folder holding a synthetic tunnel scan and an alignment, calls Start, and then drives
 * the view through its methods, menu items and simulated mouse events on the two scenes. A
 * WinForms timer and the Wait loop both call AnswerDialogs, which answers each newly shown modal
 * form once: message boxes take results from answers, and other dialogs take file names or form
 * actions from dialogs in queue order. Every queued item must therefore be enqueued before the
 * call that opens its form. Settle blocks until workers, progress windows and modal forms are
 * gone, so assertions see finished work, while At, Chainage and the LAS and E57 writers supply the
 * expected values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Services;
using PrileLin.Controls;
using PrileLin.Views;
using Xunit;

namespace PrileLin.Tests
{
    /// <summary>
    /// The point-cloud view's jobs as the main window runs them: a project opened through the
    /// file controller, the view's own methods and button handlers, mouse input through the
    /// scenes' events. Message boxes are answered from a queue (OK when it is empty), dialogs by
    /// queued file names or actions.
    /// </summary>
    public class PointCloudJobTests : IDisposable
    {
        /// <summary>
        /// Axis origin at chainage 0 and its level; Bearing is measured from +Y toward +X, so
        /// At(10, 0) lies about 7.071 m east and 7.071 m north of (X0, Y0).
        /// </summary>
        private const double X0 = 500100, Y0 = 6000100, Z0 = 50, Bearing = Math.PI / 4;
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own folder, which
        /// Dispose deletes.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pcjobs-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Text of every message box AnswerDialogs answered, plus the text of any exception thrown
        /// by a queued form action.
        /// </summary>
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// "TypeName: caption" of every visible form AnswerDialogs saw, modal or not, in the order
        /// they appeared.
        /// </summary>
        private readonly List<string> forms = new List<string>();
        /// <summary>
        /// Results for message boxes, taken in order; an empty queue answers OK.
        /// </summary>
        private readonly Queue<DialogResult> answers = new Queue<DialogResult>();
        /// <summary>
        /// Strings are file names for file dialogs and Action&lt;Form&gt; items drive other modal
        /// forms; anything else, or an empty queue, cancels the form.
        /// </summary>
        private readonly Queue<object> dialogs = new Queue<object>();
        /// <summary>
        /// AnswerDialogs runs from both the timer and Wait, and this set makes sure each form is
        /// handled only on the first pass that sees it.
        /// </summary>
        private readonly HashSet<Form> handled = new HashSet<Form>();
        private Timer timer;
        private PointCloudView view;
        private PCScene original, selected;

        public PointCloudJobTests()
        {
            // The alignment must sit in a folder named after itself below "Alignment Strings",
            // where LineToString also writes EDGE.
            Directory.CreateDirectory(Path.Combine(folder, "Alignment Strings", "TUNNEL"));
            // 2000 points between chainage 0 and 100; Start imports this file and LasImport
            // expects exactly that count.
            WriteLas(Path.Combine(folder, "tunnel.las"), Tunnel(2000, 0, 100, 5));
            // Two horizontal rows at chainage 0 and 130 on the same bearing and a level vertical
            // at 50, so the alignment follows the scan's axis exactly.
            File.WriteAllText(Path.Combine(folder, "Alignment Strings", "TUNNEL", "TUNNEL.nst"), string.Format(CultureInfo.InvariantCulture,
                "[horizontal]\n0,{0},{1},{2},0,0\n130,{3},{4},{2},0,0\n[vertical]\n0,50,0\n130,50,0\n", X0, Y0, Bearing, At(130, 0)[0], At(130, 0)[1]));
        }

        public void Dispose()
        {
            // The window is closed and its close messages pumped before the folder holding its
            // open project files is deleted.
            if (Program.MainForm != null && !Program.MainForm.IsClosed)
            {
                Program.MainForm.Close();
                Application.DoEvents();
            }
            timer?.Dispose();
            // Program.Permissions is read through the type, so it is shared by all tests; export
            // and section tests switch entries on, and this puts all five back off.
            Program.Permissions = new List<bool> { false, false, false, false, false };
            Directory.Delete(folder, true);
        }

        /// <summary>Plan point at a chainage and offset (right positive) of the tunnel's axis.</summary>
        private static double[] At(double ch, double off)
        {
            // The axis direction is (sin B, cos B) and the right normal is (cos B, −sin B); for
            // example At(0, 1) gives X0 + 0.707, Y0 − 0.707, one metre to the right.
            return new[] { X0 + Math.Sin(Bearing) * ch + Math.Cos(Bearing) * off, Y0 + Math.Cos(Bearing) * ch - Math.Sin(Bearing) * off };
        }

        private static double Chainage(CloudPoint p)
        {
            // Dot product of the point's offset from the origin with the axis direction, so the
            // offset is dropped; Chainage of At(20, 3) is 20.
            return (p.X - X0) * Math.Sin(Bearing) + (p.Y - Y0) * Math.Cos(Bearing);
        }

        /// <summary>Points on a 3 m ring round the axis between two chainages, on a millimetre grid.</summary>
        private static List<CloudPoint> Tunnel(int count, double ch0, double ch1, int seed)
        {
            // A fixed seed gives the same cloud on every run, so counts such as the 2000 or 2500
            // points stay stable.
            Random random = new Random(seed);
            List<CloudPoint> points = new List<CloudPoint>();
            for (int i = 0; i < count; i++)
            {
                // The angle a runs from the crown through ±0.8π, leaving the lowest 0.4π of the
                // ring without points; the ring's height runs from Z0 + 3 down to about Z0 − 2.43.
                double ch = ch0 + random.NextDouble() * (ch1 - ch0), a = (random.NextDouble() - 0.5) * 1.6 * Math.PI;
                double[] p = At(ch, 3 * Math.Sin(a));
                // Coordinates are rounded to the millimetre so that the LAS writer's 0.001 scale
                // reproduces them exactly. Red and green follow the angle, blue is 2.5 × chainage
                // (250 at chainage 100) and intensity runs from 1000 to 41000, so tests can check
                // that attributes survive an import.
                points.Add(new CloudPoint(Math.Round(p[0], 3), Math.Round(p[1], 3), Math.Round(Z0 + 3 * Math.Cos(a), 3),
                    (byte)(128 + 127 * Math.Cos(a)), (byte)(128 + 127 * Math.Sin(a)), (byte)(2.5 * ch), (ushort)(1000 + 20000 * (1 + Math.Cos(a)))));
            }
            return points;
        }

        /// <summary>LAS 1.2, point format 2, millimetre scale.</summary>
        private static void WriteLas(string path, List<CloudPoint> points)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // A 227-byte LAS 1.2 header with no variable-length records, so point data starts
                // directly after it.
                byte[] header = new byte[227];
                Encoding.ASCII.GetBytes("LASF").CopyTo(header, 0);
                header[24] = 1;
                header[25] = 2;
                // Header size and offset to point data are both 227.
                BitConverter.GetBytes((ushort)227).CopyTo(header, 94);
                BitConverter.GetBytes(227u).CopyTo(header, 96);
                // Point format 2 records are 26 bytes: three int32 coordinates, a ushort
                // intensity, six bytes left zero here, then three ushort colours.
                header[104] = 2;
                BitConverter.GetBytes((ushort)26).CopyTo(header, 105);
                BitConverter.GetBytes((uint)points.Count).CopyTo(header, 107);
                // X0 and Y0 are subtracted so the scaled integers stay small; Z keeps a zero
                // offset and is stored as raw millimetres.
                double[] offset = { X0, Y0, 0 };
                for (int i = 0; i < 3; i++)
                {
                    BitConverter.GetBytes(0.001).CopyTo(header, 131 + 8 * i);
                    BitConverter.GetBytes(offset[i]).CopyTo(header, 155 + 8 * i);
                    // The selector captures the loop variable, but Max and Min evaluate it within
                    // the same pass, so each pass reads its own axis.
                    Func<CloudPoint, double> axis = p => i == 0 ? p.X : i == 1 ? p.Y : p.Z;
                    // Maximum and minimum are interleaved per axis, 16 bytes apart for each axis.
                    BitConverter.GetBytes(points.Max(axis)).CopyTo(header, 179 + 16 * i);
                    BitConverter.GetBytes(points.Min(axis)).CopyTo(header, 187 + 16 * i);
                }
                w.Write(header);
                foreach (CloudPoint p in points)
                {
                    // For example, X = X0 + 7.071 is written as 7071.
                    w.Write((int)Math.Round((p.X - X0) * 1000));
                    w.Write((int)Math.Round((p.Y - Y0) * 1000));
                    w.Write((int)Math.Round(p.Z * 1000));
                    w.Write(p.Intensity);
                    w.Write(new byte[6]);
                    // 8-bit colours are widened to the 16-bit range by ×256, so 255 is stored as
                    // 65280.
                    w.Write((ushort)(p.R * 256));
                    w.Write((ushort)(p.G * 256));
                    w.Write((ushort)(p.B * 256));
                }
            }
        }

        /// <summary>
        /// Starts the main window as Main builds it, in the project folder, with its terrain view,
        /// and imports the tunnel scan from that view's File > Import > Point Cloud: it is
        /// converted to tunnel.nrgpc and opens in a new point-cloud view.
        /// </summary>
        private void Start()
        {
            // The same setup sequence as the program's entry, with the temporary folder as the
            // project path and the backup file kept inside it.
            Program.Language.Setup();
            ApplicationSettings.Setup(new[] { folder }, typeof(Program).Assembly.Location);
            ApplicationSettings.Window.BackupPath = Path.Combine(folder, "backup", "PrileLinBkp.backup");
            Directory.CreateDirectory(Path.GetDirectoryName(ApplicationSettings.Window.BackupPath));
            WorkerPool.SetupWorkers();
            Program.FileController = new FileController();
            Program.MainForm = new MainWindow();
            Program.MainForm.Show();
            // A modal ShowDialog blocks the test inside the call that opened it, but this timer
            // still ticks in the modal loop, so AnswerDialogs can answer from there.
            timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => AnswerDialogs();
            timer.Start();

            // Queued first, because the menu's open-file dialog is the first modal form the import
            // shows.
            dialogs.Enqueue(Path.Combine(folder, "tunnel.las"));
            Field<ToolStripMenuItem>(Program.MainForm, "MenuDTMImportPointCloud").PerformClick();
            // The converted project opens in a new point-cloud view, which becomes CurrentView
            // once its octree is set.
            Wait(() => Program.MainForm.CurrentView is PointCloudView v && v.CurrentOctree != null);
            Settle();
            // Start's own messages are dropped, so tests that check messages in order see only
            // their own.
            messages.Clear();
            view = (PointCloudView)Program.MainForm.CurrentView;
            original = Field<PCScene>(view, "originalDataControl");
            selected = Field<PCScene>(view, "selectedDataControl");
        }

        private void AnswerDialogs()
        {
            // ToList takes a copy first, because answering a form can close it and change
            // OpenForms while the loop runs; handled.Add returns false for forms already seen.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is MainWindow) && handled.Add(f)).ToList())
            {
                forms.Add(f.GetType().Name + ": " + f.Text);
                // Non-modal forms such as the point info window are only recorded.
                if (!f.Modal)
                {
                    continue;
                }
                // The shown text is read from the form's private field; a queued answer is used if
                // one exists, otherwise OK.
                if (f.GetType().Name == "MessageBoxForm")
                {
                    messages.Add(Field<string>(f, "msgbox_text"));
                    f.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                    continue;
                }
                // Any other modal form consumes the next queued item even when its kind does not
                // match, so a misordered queue cancels the dialog.
                object next = dialogs.Count > 0 ? dialogs.Dequeue() : null;
                if (f.GetType().Name == "DialogForm")
                {
                    // File dialogs are hosted by a DialogForm whose owner field holds the dialog
                    // object with the name box and buttons.
                    object fileDialog = Field<object>(f, "owner");
                    if (next is string path)
                    {
                        Field<ComboBox>(fileDialog, "fileNameComboBox").Text = path;
                    }
                    Button button = Field<Button>(fileDialog, next is string ? "openSaveButton" : "cancelButton");
                    // Posted with BeginInvoke, so the click runs from the message loop after this
                    // pass has returned.
                    f.BeginInvoke((MethodInvoker)(() => button.PerformClick()));
                }
                else if (next is Action<Form> act)
                {
                    try
                    {
                        act(f);
                    }
                    catch (Exception e)
                    {
                        // A throwing action is recorded and the form cancelled, so the blocked
                        // call returns instead of waiting forever.
                        messages.Add(e.ToString());
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
                else
                {
                    f.DialogResult = DialogResult.Cancel;
                }
            }
        }

        /// <summary>Queues a dialog action that sets text boxes and check boxes, then clicks a button.</summary>
        private void Dialog(string button, params (string Field, object Value)[] values)
        {
            // Bool values set Checked and all other values set Text; the button click is posted
            // after every value is in place.
            dialogs.Enqueue((Action<Form>)(f =>
            {
                foreach ((string name, object value) in values)
                {
                    object control = Field<object>(f, name);
                    control.GetType().GetProperty(value is bool ? "Checked" : "Text").SetValue(control, value);
                }
                f.BeginInvoke((MethodInvoker)(() => Field<Button>(f, button).PerformClick()));
            }));
        }

        private void Wait(Func<bool> done, int seconds = 30)
        {
            // The do-while pumps and answers at least once even when done() is already true. On
            // timeout it returns without throwing, so the assertions that follow report the
            // outcome.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            do
            {
                Application.DoEvents();
                AnswerDialogs();
                System.Threading.Thread.Sleep(10);
            }
            while (!done() && DateTime.Now < end);
        }

        /// <summary>Waits until no worker, progress window or modal dialog is left.</summary>
        private void Settle()
        {
            // The five pool workers must all be idle, and no visible modal form or progress window
            // may remain.
            Wait(() => !new[] { WorkerPool.ProjectWorker, WorkerPool.RenderWorker, WorkerPool.FilterWorker, WorkerPool.SectionWorker, WorkerPool.ExportWorker }.Any(w => w.IsBusy)
                && !Application.OpenForms.Cast<Form>().Any(f => f.Visible && (f.Modal || f is BELMETOProgressBar)));
        }

        private static T Field<T>(object o, string name)
        {
            // Each type in the chain is searched with DeclaredOnly, which finds private fields
            // declared on base classes; those are not returned when searching the derived type. A
            // name found nowhere throws MissingFieldException.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(o);
                }
            }
            throw new MissingFieldException(name);
        }

        /// <summary>Runs a private method of the view, as its button or menu does.</summary>
        private object Run(string method, params object[] args)
        {
            // Matches by name and argument count only, taking the first such overload; exceptions
            // from the method arrive wrapped in TargetInvocationException.
            object result = typeof(PointCloudView).GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(view, args);
            Settle();
            return result;
        }

        private static void Mouse(Control scene, string kind, MouseButtons button, int x, int y, int delta = 0)
        {
            // Calls the protected OnMouse handler directly with a click count of 1, so the scene's
            // own handlers run without Windows input; delta carries the wheel step.
            typeof(Control).GetMethod("OnMouse" + kind, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(scene, new object[] { new MouseEventArgs(button, 1, x, y, delta) });
        }

        /// <summary>The pixel of a plan point in a scene that looks straight down.</summary>
        private static System.Drawing.Point Pixel(BELMETOScene scene, double x, double y)
        {
            // Maps screen (0,0), (100,0) and (0,100) to world to get the per-pixel linear map,
            // then inverts that 2×2 matrix. For example, with a = 0.05, d = −0.05 and b = c = 0,
            // det is −0.0025, and a point 1 m east of o lands at pixel (20, 0). This holds only
            // while the scene shows plan straight down.
            CloudPoint o = scene.GetPointFromScreenPoint(0, 0), px = scene.GetPointFromScreenPoint(100, 0), py = scene.GetPointFromScreenPoint(0, 100);
            double a = (px.X - o.X) / 100, b = (py.X - o.X) / 100, c = (px.Y - o.Y) / 100, d = (py.Y - o.Y) / 100, det = a * d - b * c;
            return new System.Drawing.Point((int)Math.Round((d * (x - o.X) - b * (y - o.Y)) / det), (int)Math.Round((a * (y - o.Y) - c * (x - o.X)) / det));
        }

        /// <summary>A press and release at a chainage and offset of the tunnel.</summary>
        private void Click(BELMETOScene scene, MouseButtons button, double ch, double off)
        {
            // The move comes before the press so the scene's hover position is already at the
            // point when the button goes down.
            System.Drawing.Point p = Pixel(scene, At(ch, off)[0], At(ch, off)[1]);
            Mouse(scene, "Move", MouseButtons.None, p.X, p.Y);
            Mouse(scene, "Down", button, p.X, p.Y);
            Mouse(scene, "Up", button, p.X, p.Y);
            Settle();
        }

        /// <summary>Draws a polygon across the tunnel between two chainages, closed with a right click.</summary>
        private ZonePolygon Polygon(BELMETOScene scene, double ch0, double ch1)
        {
            // Offsets of ±5 m reach beyond the 3 m ring, so the polygon covers the tunnel's full
            // width between the two chainages.
            foreach ((double ch, double off) in new[] { (ch0, -5.0), (ch1, -5.0), (ch1, 5.0), (ch0, 5.0) })
            {
                Click(scene, MouseButtons.Left, ch, off);
            }
            // The right click closes the polygon at its first corner.
            Click(scene, MouseButtons.Right, ch0, -5);
            // The last entry of selection zones followed by deselection zones, which for a
            // deselection polygon is found in the second list.
            return view.Geometry.SelectionZones.Concat(view.Geometry.DeselectionZones).Last();
        }

        private static List<CloudPoint> Points(Octree octree)
        {
            List<OctreeNode> nodes = new List<OctreeNode>();
            // Collects every node of the tree and loads each node's points, giving the whole cloud
            // regardless of what the scenes show.
            octree.Root.GetAllNodes(ref nodes);
            return nodes.SelectMany(n => n.LoadIntoStore()).ToList();
        }

        private static void Near(IEnumerable<double> expected, IEnumerable<double> actual, double tolerance = 1e-3)
        {
            // Zip stops at the shorter sequence, so a two-value expected list checks only x and y
            // of a longer actual one.
            Assert.All(expected.Zip(actual, (e, a) => Math.Abs(e - a)), d => Assert.InRange(d, 0, tolerance));
        }

        private List<OctreeNode> Loaded(PCScene scene)
        {
            // A scene with no entry counts as having loaded no nodes.
            return view.CurrentOctree.SceneNodes.TryGetValue(scene, out List<OctreeNode> nodes) ? nodes : new List<OctreeNode>();
        }

        [Fact]
        public void LasImportConvertsIntoAProjectThatBothScenesShow()
        {
            Start();
            // The start-up import converted all 2000 points into a project named after the scan.
            Assert.Equal((2000, "tunnel.nrgpc"), (view.CurrentOctree.NumAccepted, view.CurrentOctree.Name));
            // 500 points between chainage 100 and 120; this import replaces the open project.
            WriteLas(Path.Combine(folder, "second.las"), Tunnel(500, 100, 120, 6));
            dialogs.Enqueue(Path.Combine(folder, "second.las"));
            Field<ToolStripMenuItem>(Program.MainForm, "MenuPCImportPointCloud").PerformClick();
            // Checked right after the click, with no wait: the conversion runs behind a progress
            // window.
            Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is BELMETOProgressBar && f.Visible);
            Wait(() => view.CurrentOctree.Name == "second.nrgpc");
            Settle();

            Assert.Equal(500, view.CurrentOctree.NumAccepted);
            Assert.True(File.Exists(Path.Combine(folder, "second.nrgpc")));
            // After the switch, both scenes show the new tree and the plan scene has loaded at
            // least its root.
            Assert.Same(view.CurrentOctree, original.ForegroundModel);
            Assert.Same(view.CurrentOctree, selected.ForegroundModel);
            Assert.Contains(view.CurrentOctree.Root, Loaded(original));
        }

        /// <summary>Sets grid columns of the ASCII import dialog through its header menu, then imports.</summary>
        private void AsciiColumns(params (int Column, string MenuItem)[] columns)
        {
            dialogs.Enqueue((Action<Form>)(f =>
            {
                foreach ((int column, string item) in columns)
                {
                    // The header menu's handler reads the private colIndex field, so it is set
                    // before each handler is invoked directly.
                    f.GetType().GetField("colIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, column);
                    f.GetType().GetMethod(item + "ToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
                }
                // Columns left unset keep the layout the dialog guessed, here x, y and z in the
                // first three columns.
                f.BeginInvoke((MethodInvoker)(() => Field<Button>(f, "buttonImport").PerformClick()));
            }));
        }

        [Fact]
        public void AsciiImportReadsTheColumnsSetInTheDialog()
        {
            Start();
            // In a folder of its own name, which the temporary binary file must leave as it is.
            List<CloudPoint> portal = Tunnel(300, 100, 110, 7);
            Directory.CreateDirectory(Path.Combine(folder, "portal"));
            // Seven columns in the same order as the tuple compared below; columns 3 to 6 are
            // assigned in the dialog.
            File.WriteAllLines(Path.Combine(folder, "portal", "portal.xyz"), portal.Select(p => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2} {3} {4} {5} {6}", p.X, p.Y, p.Z, p.R, p.G, p.B, p.Intensity)));
            dialogs.Enqueue(Path.Combine(folder, "portal", "portal.xyz"));
            AsciiColumns((3, "r"), (4, "g"), (5, "b"), (6, "intensity"));
            view.ImportPointCloud(PointCloudFileFormat.ASCII);
            Wait(() => view.CurrentOctree.Name == "portal.nrgpc");
            Settle();

            Assert.Contains(forms, f => f.StartsWith("AsciiImportDialog"));
            // Both sides are sorted by full tuple; octree coordinates are rounded to millimetres,
            // as the written values were.
            Assert.Equal(portal.Select(p => (p.X, p.Y, p.Z, p.R, p.G, p.B, p.Intensity)).OrderBy(p => p),
                Points(view.CurrentOctree).Select(p => (Math.Round(p.X, 3), Math.Round(p.Y, 3), Math.Round(p.Z, 3), p.R, p.G, p.B, p.Intensity)).OrderBy(p => p));
            // Searched through all subfolders, including "portal".
            Assert.Empty(Directory.GetFiles(folder, "*temp*", SearchOption.AllDirectories));

            // .pts files hold intensities from -2048 to 2047, spread over 0 to 65535.
            File.WriteAllLines(Path.Combine(folder, "scan.pts"), new[] { "2", "500110 6000110 50 -2048", "500111 6000111 51 2047" });
            dialogs.Enqueue(Path.Combine(folder, "scan.pts"));
            AsciiColumns((3, "intensity"));
            view.ImportPointCloud(PointCloudFileFormat.ASCII);
            Wait(() => view.CurrentOctree.Name == "scan.nrgpc");
            Settle();

            // Sorted by X, the row at −2048 becomes 0 and the row at 2047 becomes 65535.
            Assert.Equal(new ushort[] { 0, 65535 }, Points(view.CurrentOctree).OrderBy(p => p.X).Select(p => p.Intensity));

            // A delimiter typed under "Other" and then left for the comma splits on commas again.
            File.WriteAllLines(Path.Combine(folder, "rows.xyz"), new[] { "500110,6000110,60", "500111,6000111,61" });
            dialogs.Enqueue(Path.Combine(folder, "rows.xyz"));
            // Queue order is file name, this action, then the column action added by AsciiColumns;
            // this action dequeues that column action itself and runs it on the same dialog.
            dialogs.Enqueue((Action<Form>)(f =>
            {
                Field<ComboBox>(f, "comboSeperator").SelectedIndex = 3;
                Field<TextBox>(f, "entrySeperator").Text = ";";
                Field<ComboBox>(f, "comboSeperator").SelectedIndex = 0;
                ((Action<Form>)dialogs.Dequeue())(f);
            }));
            // Columns 1 and 2 become y and z, so the Z checked below comes from the third comma
            // field.
            AsciiColumns((1, "y"), (2, "z"));
            view.ImportPointCloud(PointCloudFileFormat.ASCII);
            Wait(() => view.CurrentOctree.Name == "rows.nrgpc");
            Assert.Equal(new[] { 60.0, 61.0 }, Points(view.CurrentOctree).Select(p => Math.Round(p.Z, 3)).OrderBy(z => z));

            // Tab splits the import on tabs, as it splits the preview.
            File.WriteAllLines(Path.Combine(folder, "tabs.xyz"), new[] { "500110\t6000110\t70", "500111\t6000111\t71" });
            dialogs.Enqueue(Path.Combine(folder, "tabs.xyz"));
            // The same pattern: the separator is set, then the queued column action runs on this
            // dialog.
            dialogs.Enqueue((Action<Form>)(f =>
            {
                Field<ComboBox>(f, "comboSeperator").SelectedIndex = 2;
                ((Action<Form>)dialogs.Dequeue())(f);
            }));
            AsciiColumns((0, "x"), (1, "y"), (2, "z"));
            view.ImportPointCloud(PointCloudFileFormat.ASCII);
            Wait(() => view.CurrentOctree.Name == "tabs.nrgpc");
            Assert.Equal(new[] { 70.0, 71.0 }, Points(view.CurrentOctree).Select(p => Math.Round(p.Z, 3)).OrderBy(z => z));

            // Columns aligned with repeated spaces are guessed as the preview shows them.
            File.WriteAllLines(Path.Combine(folder, "aligned.xyz"), new[] { "500110  6000110  80", "500111  6000111  81" });
            dialogs.Enqueue(Path.Combine(folder, "aligned.xyz"));
            // No column changes: the dialog's own guess for the aligned columns is what gets
            // imported.
            AsciiColumns();
            view.ImportPointCloud(PointCloudFileFormat.ASCII);
            Wait(() => view.CurrentOctree.Name == "aligned.nrgpc");
            Assert.Equal(new[] { 80.0, 81.0 }, Points(view.CurrentOctree).Select(p => Math.Round(p.Z, 3)).OrderBy(z => z));

            // Of two files, the one shown at Import keeps the columns set for it.
            File.WriteAllLines(Path.Combine(folder, "first.xyz"), new[] { "500110 6000110 90 7", "500111 6000111 91 7" });
            File.WriteAllLines(Path.Combine(folder, "second.xyz"), new[] { "500112 6000112 92 0" });
            // Both names, each quoted, in one file name box select two files.
            dialogs.Enqueue("\"" + Path.Combine(folder, "first.xyz") + "\" \"" + Path.Combine(folder, "second.xyz") + "\"");
            // The second modal form asks for the project's name; "both" gives both.nrgpc.
            Dialog("buttonOK", ("entryValue", "both"));
            AsciiColumns((3, "intensity"));
            view.ImportPointCloud(PointCloudFileFormat.ASCII);
            Wait(() => view.CurrentOctree.Name == "both.nrgpc");
            // Sorted by X, the first file's two rows keep intensity 7 and the second file's row
            // reads 0.
            Assert.Equal(new ushort[] { 7, 7, 0 }, Points(view.CurrentOctree).OrderBy(p => p.X).Select(p => p.Intensity));

            // An empty file opens the dialog with no layout to guess.
            File.WriteAllText(Path.Combine(folder, "empty.pts"), "");
            dialogs.Enqueue(Path.Combine(folder, "empty.pts"));
            // The forms list spans the whole test, so the count before this import is taken as the
            // baseline.
            int opened = forms.Count(f => f.StartsWith("AsciiImportDialog"));
            // No action is queued for this dialog, so AnswerDialogs cancels it once it has been
            // recorded.
            view.ImportPointCloud(PointCloudFileFormat.ASCII);
            Assert.Equal(opened + 1, forms.Count(f => f.StartsWith("AsciiImportDialog")));
        }

        /// <summary>
        /// An E57 file (ASTM E2807) of one scan: single-precision cartesian coordinates relative to
        /// the scan's pose translation, 8-bit colours and intensities from 0 to 1, in one data
        /// packet; 1024-byte pages ending in their CRC-32C.
        /// </summary>
        private static void WriteE57(string path, List<CloudPoint> points, double[] pose)
        {
            // Each 1024-byte page carries 1020 logical bytes followed by a 4-byte CRC, so logical
            // offset 1500 maps to 1·1024 + 480 = 1504.
            Func<long, long> physical = at => at / 1020 * 1024 + at % 1020;
            byte[][] streams =
            {
                points.SelectMany(p => BitConverter.GetBytes((float)(p.X - pose[0]))).ToArray(),
                points.SelectMany(p => BitConverter.GetBytes((float)(p.Y - pose[1]))).ToArray(),
                points.SelectMany(p => BitConverter.GetBytes((float)(p.Z - pose[2]))).ToArray(),
                points.Select(p => p.R).ToArray(), points.Select(p => p.G).ToArray(), points.Select(p => p.B).ToArray(),
                points.SelectMany(p => BitConverter.GetBytes(p.Intensity / 65535f)).ToArray()
            };
            // Packet length is 6 header bytes, a 2-byte length per stream and the stream bytes,
            // rounded up to a multiple of 4. With 300 points this is 6 + 14 + 5700 = 5720.
            int packet = (6 + 2 * streams.Length + streams.Sum(b => b.Length) + 3) / 4 * 4;
            MemoryStream logical = new MemoryStream();
            BinaryWriter w = new BinaryWriter(logical);
            // Room for the 48-byte file header, which is filled in after the total size and XML
            // position are known.
            w.Write(new byte[48]);
            // Compressed-vector section header: section id, 7 reserved bytes, section length, the
            // physical offset of its data packet right after this 32-byte header, and no index.
            w.Write((byte)1);
            w.Write(new byte[7]);
            w.Write(32L + packet);
            w.Write(physical(48 + 32));
            w.Write(0L);
            // Data packet header: type, flags, length minus one, and the number of byte streams.
            w.Write((byte)1);
            w.Write((byte)0);
            w.Write((ushort)(packet - 1));
            w.Write((ushort)streams.Length);
            // Every stream length must fit a ushort; with 300 points the largest is 1200 bytes.
            Array.ForEach(streams, b => w.Write((ushort)b.Length));
            Array.ForEach(streams, b => w.Write(b));
            // Pads the packet to its rounded length, so the XML starts right after the section.
            w.Write(new byte[48 + 32 + packet - logical.Length]);
            string field = "<{0} type=\"{1}\" {2}/>";
            // The prototype lists the seven fields in the same order as the streams written above.
            string prototype = string.Concat(new[] { "cartesianX", "cartesianY", "cartesianZ" }.Select(n => string.Format(field, n, "Float", "precision=\"single\"")))
                + string.Concat(new[] { "colorRed", "colorGreen", "colorBlue" }.Select(n => string.Format(field, n, "Integer", "minimum=\"0\" maximum=\"255\"")))
                + string.Format(field, "intensity", "Float", "precision=\"single\" minimum=\"0\" maximum=\"1\"");
            // Invariant culture keeps the pose's decimal point a dot; fileOffset 48 is below 1020,
            // so logical and physical offsets agree there.
            byte[] xml = Encoding.UTF8.GetBytes(string.Format(CultureInfo.InvariantCulture,
                "<?xml version=\"1.0\"?><e57Root type=\"Structure\" xmlns=\"http://www.astm.org/COMMITTEES/E57/E57.04/e57-1.0.xsd\"><data3D type=\"Vector\"><vectorChild type=\"Structure\">"
                + "<pose type=\"Structure\"><translation type=\"Structure\"><x type=\"Float\">{0}</x><y type=\"Float\">{1}</y><z type=\"Float\">{2}</z></translation></pose>"
                + "<points type=\"CompressedVector\" fileOffset=\"48\" recordCount=\"{3}\"><prototype type=\"Structure\">{4}</prototype><codecs type=\"Vector\"/></points>"
                + "</vectorChild></data3D></e57Root>", pose[0], pose[1], pose[2], points.Count, prototype));
            long xmlAt = logical.Length;
            w.Write(xml);
            // Pages are rounded up and the last one zero-padded; for example a logical length of
            // 7000 needs 7 pages and 7168 physical bytes.
            long pages = (logical.Length + 1019) / 1020;
            w.Write(new byte[pages * 1020 - logical.Length]);
            // Rewinds to fill the header: signature, version 1.0, physical file length, XML
            // physical offset and length, and page size.
            w.Seek(0, SeekOrigin.Begin);
            w.Write(Encoding.ASCII.GetBytes("ASTM-E57"));
            w.Write(1u);
            w.Write(0u);
            w.Write(pages * 1024);
            w.Write(physical(xmlAt));
            w.Write((long)xml.Length);
            w.Write(1024L);
            using (FileStream file = File.Create(path))
            {
                byte[] all = logical.ToArray();
                for (long page = 0; page < pages; page++)
                {
                    // Bitwise reflected CRC-32C over the page's 1020 bytes, written big-endian
                    // after them.
                    uint crc = 0xFFFFFFFF;
                    for (long i = page * 1020; i < (page + 1) * 1020; i++)
                    {
                        crc ^= all[i];
                        for (int k = 0; k < 8; k++)
                        {
                            crc = (crc & 1) != 0 ? (crc >> 1) ^ 0x82F63B78 : crc >> 1;
                        }
                    }
                    crc = ~crc;
                    file.Write(all, (int)(page * 1020), 1020);
                    file.Write(new[] { (byte)(crc >> 24), (byte)(crc >> 16), (byte)(crc >> 8), (byte)crc }, 0, 4);
                }
            }
        }

        [Fact]
        public void E57ImportRunsThePluginConverter()
        {
            Start();
            List<CloudPoint> scan = Tunnel(300, 110, 120, 8);
            // The scan's pose is the axis point at chainage 115 at level Z0, so the stored floats
            // are small offsets from it.
            WriteE57(Path.Combine(folder, "scan.e57"), scan, At(115, 0).Concat(new[] { Z0 }).ToArray());

            // Without Plugins\e572las.exe beside the program the run is given up.
            ApplicationSettings.Window.InstallationPath = folder;
            dialogs.Enqueue(Path.Combine(folder, "scan.e57"));
            view.ImportPointCloud(PointCloudFileFormat.E57);
            Settle();
            // With the converter missing, the open project stays as it was and no project file is
            // made.
            Assert.Equal("tunnel.nrgpc", view.CurrentOctree.Name);
            Assert.False(File.Exists(Path.Combine(folder, "scan.nrgpc")));

            string program = Path.GetDirectoryName(typeof(Program).Assembly.Location);
            // Walks up from the test assembly's folder to the first one containing a PrileLin
            // directory, where the converter stub is built.
            while (!Directory.Exists(Path.Combine(program, "PrileLin")))
            {
                program = Path.GetDirectoryName(program);
            }
            Directory.CreateDirectory(Path.Combine(folder, "Plugins"));
            File.Copy(Directory.GetFiles(Path.Combine(program, "stubs", "e572las", "bin"), "e572las.exe", SearchOption.AllDirectories).First(), Path.Combine(folder, "Plugins", "e572las.exe"));
            dialogs.Enqueue(Path.Combine(folder, "scan.e57"));
            view.ImportPointCloud(PointCloudFileFormat.E57);
            Wait(() => view.CurrentOctree.Name == "scan.nrgpc");
            Settle();

            List<CloudPoint> read = Points(view.CurrentOctree);
            Assert.Equal(300, read.Count);
            // The 2 mm tolerance allows for the single-precision coordinates; red must match
            // exactly.
            Assert.All(read, p => Assert.Contains(scan, q => Math.Abs(q.X - p.X) < 0.002 && Math.Abs(q.Y - p.Y) < 0.002 && Math.Abs(q.Z - p.Z) < 0.002 && q.R == p.R));
            // The intermediate LAS file from the conversion is removed.
            Assert.False(File.Exists(Path.Combine(folder, "scan.las")));
        }

        [Fact]
        public void OlderProjectOpensFromItsCloudFileAndMergeAddsFilesToTheOpenProject()
        {
            // An older project: the cloud file, the root's hierarchy file (child mask, point
            // count per node) and the node files of 18-byte records below data\r.
            Directory.CreateDirectory(Path.Combine(folder, "old", "data", "r"));
            // Coordinates are millimetre integers from the box's lower corner (500100, 6000100,
            // 40).
            File.WriteAllText(Path.Combine(folder, "old", "cloud.js"), "{\"octreeDir\":\"data\",\"points\":3,\"boundingBox\":{\"lx\":500100,\"ly\":6000100,\"lz\":40,\"ux\":500132,\"uy\":6000132,\"uz\":72},"
                + "\"spacing\":0.25,\"scale\":0.001,\"hierarchyStepSize\":5,\"pointAttributes\":[\"POSITION_CARTESIAN\",\"COLOR_PACKED\",\"INTENSITY\"]}");
            // An 18-byte record: three int32 coordinates, colour bytes 10, 20, 30 and 255, then
            // intensity 7 as a ushort.
            Func<int, int, int, byte[]> record = (x, y, z) => new[] { BitConverter.GetBytes(x), BitConverter.GetBytes(y), BitConverter.GetBytes(z), new byte[] { 10, 20, 30, 255, 7, 0 } }.SelectMany(b => b).ToArray();
            File.WriteAllBytes(Path.Combine(folder, "old", "data", "r", "r.bin"), record(1000, 2000, 10000).Concat(record(2000, 1000, 11000)).ToArray());
            // Traced: (30000, 31000, 30000) × 0.001 plus the box corner gives (500130, 6000131,
            // 70), the point checked below.
            File.WriteAllBytes(Path.Combine(folder, "old", "data", "r", "r7.bin"), record(30000, 31000, 30000));
            // The root's entry has mask 0x80, one child r7, and holds 2 points; r7's entry has no
            // children and holds 1 point, 3 in all.
            File.WriteAllBytes(Path.Combine(folder, "old", "data", "r", "r.hrc"), new byte[] { 0x80, 2, 0, 0, 0, 0, 1, 0, 0, 0 });
            Start();
            // Yes answers the first message box the open raises.
            answers.Enqueue(DialogResult.Yes);
            Program.FileController.FileOpen(view, FileTypes.PointCloud, Path.Combine(folder, "old", "cloud.js"));
            Wait(() => view.CurrentOctree.Name == "cloud");
            Settle();

            Assert.Equal(3, view.CurrentOctree.NumAccepted);
            Assert.Contains(Points(view.CurrentOctree), p => Math.Abs(p.X - 500130) < 1e-6 && Math.Abs(p.Y - 6000131) < 1e-6 && Math.Abs(p.Z - 70) < 1e-6 && p.B == 30 && p.Intensity == 7);

            // Merging builds tunneltemp, keeps it under the open project's name and deletes the rest.
            answers.Enqueue(DialogResult.Yes);
            // Reopens the start-up project; the merge below adds to it.
            Program.FileController.FileOpen(view, FileTypes.PointCloud, Path.Combine(folder, "tunnel.nrgpc"));
            Wait(() => view.CurrentOctree.Name == "tunnel.nrgpc");
            WriteLas(Path.Combine(folder, "second.las"), Tunnel(500, 100, 120, 6));
            dialogs.Enqueue(Path.Combine(folder, "second.las"));
            Field<ToolStripMenuItem>(Program.MainForm, "MenuPCMergePointCloud").PerformClick();
            // 2000 points of tunnel.nrgpc plus 500 of second.las.
            Wait(() => view.CurrentOctree.NumAccepted == 2500);
            Settle();

            // The file dialog is recorded under its caption key.
            Assert.Contains("DialogForm: MB_0117", forms);
            Assert.Equal(2500, Points(view.CurrentOctree).Count);
            // After the merge the work folder is the open project's own folder, not one of the
            // temporary ones.
            Assert.Equal(Path.Combine(folder, "tunnel") + Path.DirectorySeparatorChar, view.CurrentOctree.WorkDir);
            Assert.Empty(Directory.GetFileSystemEntries(folder, "tunneltemp*").Concat(Directory.GetFileSystemEntries(folder, "tunnelold*")));
            Assert.Same(view.CurrentOctree, original.ForegroundModel);
            Assert.False(Field<ToolStripProgressBar>(Program.MainForm, "StatusProgressBar").Visible);

            // After three projects one right click still reaches the scene's mode once: it ends
            // the polygon mode and picks no point.
            Run("SelectByPolygon");
            // The selection polygon mode is active when the right click arrives.
            Click(original, MouseButtons.Right, 50, 0);
            Assert.Equal(PrileLin.Modes.InterfaceModes.PickPoint, view.CurrentInterfaceMode.Mode);
            Assert.Empty(Application.OpenForms.OfType<PrileLin.Forms.PointInfoForm>());
        }

        [Fact]
        public void DeletedAreaIsSavedAndCloseAsksAboutUnsavedData()
        {
            Start();
            Run("DeleteArea");
            double[] a = At(50, 0);
            List<CloudPoint> before = Points(view.CurrentOctree);
            // Corners 4 m either side of the axis point at chainage 50, in plan.
            System.Drawing.Point p0 = Pixel(original, a[0] - 4, a[1] - 4), p1 = Pixel(original, a[0] + 4, a[1] + 4);
            // The rounded pixels are mapped back to world so the expected count uses the same
            // rectangle the scene receives.
            CloudPoint c0 = original.GetPointFromScreenPoint(p0.X, p0.Y), c1 = original.GetPointFromScreenPoint(p1.X, p1.Y);
            int inside = before.Count(p => p.X >= c0.X && p.X <= c1.X && p.Y >= c0.Y && p.Y <= c1.Y);
            // In DeleteArea mode two presses give opposite corners of the area.
            Mouse(original, "Down", MouseButtons.Left, p0.X, p0.Y);
            Mouse(original, "Down", MouseButtons.Left, p1.X, p1.Y);
            Settle();

            // A sanity range for the sample, so the check below removes a real number of points.
            Assert.InRange(inside, 100, 400);
            Assert.Equal(before.Count - inside, Points(view.CurrentOctree).Count);
            // Every node the plan scene shows has a render count matching its stored points after
            // the deletion.
            Assert.All(Loaded(original), n => Assert.Equal(n.LoadIntoStore().Count, n.RenderItem.Count[0]));
            string name = "";
            Assert.True(view.CanSave(ref name));
            answers.Enqueue(DialogResult.Yes);
            view.SaveModel();
            // The saved project file records the reduced point count.
            Assert.Contains("NumAccepted=" + (before.Count - inside), File.ReadAllLines(Path.Combine(folder, "tunnel.nrgpc")));

            // Unsaved user data: Cancel keeps the project open, No closes it without saving.
            Run("AddPoint");
            Click(original, MouseButtons.Left, 10, 0);
            answers.Enqueue(DialogResult.Cancel);
            Assert.False(view.CloseFile());
            answers.Enqueue(DialogResult.No);
            Assert.True(view.CloseFile());
            Assert.Null(view.CurrentOctree);
            Assert.Empty(view.Geometry.Points);
            // Only these two message keys are kept, and they must appear in exactly this order and
            // number.
            Assert.Equal(new[] { "MB_0220", "MB_0179", "MB_0179" }, messages.Where(m => m == "MB_0220" || m == "MB_0179"));
        }

        /// <summary>Adds a coded point at ch 10, a closed line and a selection zone from ch 20 to 40.</summary>
        private void AddUserData()
        {
            // The coded point is picked on the cloud at chainage 10, on the axis.
            Run("AddPoint");
            Click(original, MouseButtons.Left, 10, 0);
            Run("AddLine");
            // Three vertices at (5, −2), (15, −2) and (15, 2) in chainage and offset.
            Click(original, MouseButtons.Left, 5, -2);
            Click(original, MouseButtons.Left, 15, -2);
            Click(original, MouseButtons.Left, 15, 2);
            // Queued before the right click because that click opens the line dialog modally;
            // closing it there makes the line a polygon.
            Dialog("buttonAccept", ("radioClosePoly", true));
            Click(original, MouseButtons.Right, 15, 2);
            Run("SelectByPolygon");
            // The polygon leaves SelectByPolygon with a zone from chainage 20 to 40.
            Polygon(original, 20, 40);
        }

        [Fact]
        public void UserDataIsSavedClearedLoadedAndBackedUp()
        {
            Start();
            AddUserData();
            // Queued before AddFilter opens its dialog: a 3D filter of 2 m on the zone.
            Dialog("buttonOk", ("checkBox3DDistance", true), ("entry3DDistance", "2"));
            Run("AddFilter");
            int filtered = selected.FilteredPoints.Count;
            string file = Path.Combine(folder, "user.pcdat");
            // SaveUserData(true) asks for a file name, which this queued path answers.
            dialogs.Enqueue(file);
            view.SaveUserData(true);
            answers.Enqueue(DialogResult.Yes);
            view.ClearUserData();
            Settle();
            // Lines, points and zones are all gone and the selection scene holds no points.
            Assert.True(view.Geometry.Lines.Count + view.Geometry.Points.Count + view.Geometry.SelectionZones.Count == 0 && selected.PointsCount == 0);

            answers.Enqueue(DialogResult.Yes);
            dialogs.Enqueue(file);
            view.LoadUserData();
            Settle();
            // One point, one closed line of three vertices and one zone come back from the file.
            Assert.Equal((1, 1, 1, 3, true), (view.Geometry.Points.Count, view.Geometry.Lines.Count, view.Geometry.SelectionZones.Count, view.Geometry.Lines[0].Points.Count, view.Geometry.Lines[0].IsPoly));
            // The filter is stored with the data, so the filtered count comes back too.
            Assert.Equal(filtered, selected.FilteredPoints.Count);
            Assert.Equal(filtered, selected.PointsCount);

            // A plain Save writes the file last loaded or saved, keeping the old one as .backup.
            forms.Clear();
            view.SaveUserData(false);
            Assert.DoesNotContain(forms, f => f.StartsWith("DialogForm"));
            Assert.True(File.Exists(Path.Combine(folder, "user.backup")));

            // The autosave writes the backup; a new view offers it and restores the project and data.
            typeof(PointCloudView).GetMethod("RunBackup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { null });
            Assert.True(File.Exists(ApplicationSettings.Window.BackupPath));
            answers.Enqueue(DialogResult.Yes);
            // Yes accepts the backup the new view offers when it opens.
            PointCloudView restored = (PointCloudView)Program.MainForm.CreateNewPointCloudView();
            Wait(() => restored.CurrentOctree != null);
            Settle();
            Assert.Contains("MB_0064", messages);
            // The restored view holds the same user data and selection count as the original.
            Assert.Equal((1, 1, 1, selected.PointsCount), (restored.Geometry.Points.Count, restored.Geometry.Lines.Count, restored.Geometry.SelectionZones.Count, Field<PCScene>(restored, "selectedDataControl").PointsCount));
            Assert.Same(restored.CurrentOctree, Field<PCScene>(restored, "originalDataControl").ForegroundModel);
            answers.Enqueue(DialogResult.No);
            restored.CloseFile();
            // Closing the restored view without saving removes the backup file.
            Assert.False(File.Exists(ApplicationSettings.Window.BackupPath));
        }

        [Fact]
        public void ExportWritesGpfAndPresentationFilesAndThePngGetsAWorldFile()
        {
            Start();
            AddUserData();
            string gpf = Path.Combine(folder, "export.gpf");
            view.Export(OutPutFormat.GPF);
            // Permissions[0] is still off, so the export stops at a message without opening a
            // dialog.
            Assert.Equal("PrileLinLicence", messages.Last());

            Program.Permissions[0] = true;
            ApplicationSettings.Window.FeaturesPath = Path.Combine(folder, "features.ini");
            // The export options dialog opens before the save dialog, so its action is queued
            // ahead of the file name.
            Dialog("buttonExport", ("checkExportLines", true), ("checkExportSelectedPoints", true), ("checkExportPoints", true));
            dialogs.Enqueue(gpf);
            view.Export(OutPutFormat.GPF);
            Settle();

            // Line vertices, the zone's cloud points labelled with their colour, the coded point;
            // no Dtm_map.exe beside the program, so its offer is replaced by a message.
            string[] lines = File.ReadAllLines(gpf);
            int zonePoints = Points(view.CurrentOctree).Count(p => view.Geometry.SelectionZones[0].InPoly2D(p.X, p.Y));
            // One first line, three line vertices, one line per cloud point in the zone, and the
            // coded point.
            Assert.Equal(1 + 3 + zonePoints + 1, lines.Length);
            // The second comma field of the vertex lines holds their codes.
            Assert.Equal(new[] { "/ST", "", "/CLOSE" }, lines.Skip(1).Take(3).Select(l => l.Split(',')[1]));
            // Zone points are labelled with their colour as six upper-case hex digits.
            Assert.All(lines.Skip(4).Take(zonePoints), l => Assert.Matches("^#[0-9A-F]{6}$", l.Split(',')[1]));
            // The presentation file sits beside the export with the same base name.
            Assert.Contains("Features File=" + ApplicationSettings.Window.FeaturesPath, File.ReadAllText(Path.Combine(folder, "export.prs")));
            Assert.Equal("MB_0054", messages.Last());
            // The survey file reader returns every line except the first as a point.
            Assert.Equal(lines.Length - 1, BELMETO.Import.SurveyFileReader.ImportNRGGPF(gpf).Points.Count);

            // A binary export keeps its points: the presentation file goes beside it.
            string bin = Path.Combine(folder, "export.bin");
            Dialog("buttonExport", ("checkExportLines", true), ("checkExportSelectedPoints", true), ("checkExportPoints", true));
            dialogs.Enqueue(bin);
            view.Export(OutPutFormat.BINARY);
            Settle();
            // The binary export begins with its ASCII signature.
            Assert.StartsWith("NRGPOINT", Encoding.ASCII.GetString(File.ReadAllBytes(bin)));

            dialogs.Enqueue(Path.Combine(folder, "view.png"));
            // The main window's private handler is invoked directly; the PNG's name comes from the
            // queued path.
            typeof(ViewContainer).GetMethod("MenuPCExportGeoRefImage_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Program.MainForm, new object[] { null, EventArgs.Empty });
            // Six lines, parsed with the current culture.
            double[] world = File.ReadAllLines(Path.Combine(folder, "view.wld")).Select(double.Parse).ToArray();
            CloudPoint corner = original.GetPointFromScreenPoint(0, 0);
            // ProjectedZoom taken as the view's width in ground units and divided by the width in
            // pixels.
            double pixel = original.ProjectedZoom / original.ClientSize.Width;
            Assert.True(File.Exists(Path.Combine(folder, "view.png")));
            // Pixel width, no rotation, negative pixel height, then the world position of the
            // top-left pixel.
            Near(new[] { pixel, 0, 0, -pixel, corner.X, corner.Y }, world, 1e-6);
        }


        [Fact]
        public void LevelOfDetailLoadsTheNodesFinerThanAPixelInViewAndByDistanceIn3D()
        {
            Start();
            List<OctreeNode> all = new List<OctreeNode>();
            // All nodes of the tree, whether or not any scene has loaded them.
            view.CurrentOctree.Root.GetAllNodes(ref all);

            // In plan a node loads while its spacing is wider than a pixel and its box is in view
            // (and its parent loaded); zooming into a window loads finer nodes there only.
            foreach (double zoomTo in new[] { 0.0, 6.0 })
            {
                // The first pass checks the start-up view; the second zooms to a 12 m window round
                // chainage 30.
                if (zoomTo > 0)
                {
                    Run("ZoomWindow");
                    System.Drawing.Point p0 = Pixel(original, At(30, 0)[0] - zoomTo, At(30, 0)[1] - zoomTo), p1 = Pixel(original, At(30, 0)[0] + zoomTo, At(30, 0)[1] + zoomTo);
                    Mouse(original, "Down", MouseButtons.Left, p0.X, p0.Y);
                    Mouse(original, "Down", MouseButtons.Left, p1.X, p1.Y);
                    Settle();
                }
                double pixel = original.ProjectedZoom / original.Width;
                // Bottom-left and top-right screen corners in world, giving the shown area; the Z
                // range only keeps the box non-empty.
                CloudPoint c0 = original.GetPointFromScreenPoint(0, original.Height), c1 = original.GetPointFromScreenPoint(original.Width, 0);
                Bounds shown = new Bounds(new Point3D(c0.X, c0.Y, 0), new Point3D(c1.X, c1.Y, 100));
                Func<OctreeNode, bool> wanted = n => n.Spacing > pixel && shown.Intersects2D(n.Bounds);
                // A node is expected when it is wanted and so is every node that lists it as a
                // child; the root has no parent, so it only has to be wanted itself.
                Assert.Equal(all.Where(n => wanted(n) && all.Where(q => q.Children.Contains(n)).All(wanted)).Select(n => n.Name).OrderBy(n => n), Loaded(original).Select(n => n.Name).OrderBy(n => n));
            }
            // The zoomed window must reach at least level 2, so the test does check finer nodes.
            Assert.Contains(Loaded(original), n => n.Level >= 2);

            // In 3D a node loads while the width a pixel covers at its nearest point is below its
            // spacing: near the camera finer nodes load than far from it.
            Run("ZoomExtents");
            Run("Rotate");
            // Dragging down in Rotate mode tilts the view out of plan.
            Mouse(original, "Down", MouseButtons.Left, 100, 100);
            Mouse(original, "Move", MouseButtons.Left, 100, 180);
            Mouse(original, "Up", MouseButtons.Middle, 100, 180);
            Settle();
            Assert.False(original.Is2D);
            // The camera position is taken relative to the model's plan centre, so the centre's X
            // and Y are added back.
            Point3D eye = new Point3D(original.CameraPosition.x + original.ModelBounds.Center.X, original.CameraPosition.y + original.ModelBounds.Center.Y, original.CameraPosition.z);
            Assert.NotEmpty(Loaded(original));
            // Every loaded node's spacing is wider than the ground width a pixel covers at its
            // nearest point.
            Assert.All(Loaded(original), n => Assert.True(n.Bounds.CalcSpacingFromDistance(1, original.Width, eye) < n.Spacing));
            // Every node not loaded whose parent is loaded (or the root) fails that test, so
            // loading stops exactly at the threshold.
            Assert.All(all.Where(n => !Loaded(original).Contains(n) && (n.Level == 0 || Loaded(original).Any(q => q.Children.Contains(n)))),
                n => Assert.True(n.Bounds.CalcSpacingFromDistance(1, original.Width, eye) >= n.Spacing));
        }

        [Fact]
        public void PolygonsSelectAndDeselectAndSelectAllAndNoneCountThePoints()
        {
            Start();
            List<CloudPoint> cloud = Points(view.CurrentOctree);
            Run("SelectByPolygon");
            ZonePolygon zone = Polygon(original, 20, 40);
            // The expected count comes from the zone's own point-in-polygon test over the whole
            // cloud.
            int inZone = cloud.Count(p => zone.InPoly2D(p.X, p.Y));
            Assert.Equal(inZone, selected.PointsCount);
            Assert.Equal(inZone, view.settings.selectedPoints);
            // The selection scene's top is the highest zone point, to 4 decimals.
            Assert.Equal(cloud.Where(p => zone.InPoly2D(p.X, p.Y)).Max(p => p.Z), selected.ModelBounds.Max.Z, 4);

            // The selection scene shows the zone's points of the nodes it loads.
            List<(OctreeNode, BELMETO.Models.Rendering.RenderItem)> items = view.CurrentOctree.SelectedSceneNodes[selected];
            // For each node the selection scene loads, its render item holds just that node's
            // points inside the zone.
            Assert.Equal(items.Sum(i => i.Item1.LoadIntoStore().Count(p => zone.InPoly2D(p.X, p.Y))), items.Sum(i => i.Item2.Count));

            // Switches the main tab so the deselection polygon is drawn on the selection scene.
            Field<TabControl>(view, "tabControlMain").SelectedIndex = 1;
            Run("DeselectByPolygon");
            ZonePolygon out1 = Polygon(selected, 25, 30);
            Assert.True(out1.IsDeselectionZone);
            // Points inside the zone and outside the deselection zone remain.
            Assert.Equal(cloud.Count(p => zone.InPoly2D(p.X, p.Y) && !out1.InPoly2D(p.X, p.Y)), selected.PointsCount);

            Field<TabControl>(view, "tabControlMain").SelectedIndex = 0;
            // Yes answers the message box that SelectAll raises.
            answers.Enqueue(DialogResult.Yes);
            Run("SelectAll");
            Assert.Equal(cloud.Count, selected.PointsCount);
            answers.Enqueue(DialogResult.Yes);
            Run("DeselectAll");
            // Deselecting all also removes both kinds of zone.
            Assert.Equal((0L, 0, 0), (selected.PointsCount, view.Geometry.SelectionZones.Count, view.Geometry.DeselectionZones.Count));

            Run("SelectByPolygon");
            zone = Polygon(original, 60, 70);
            // A new polygon after DeselectAll selects from scratch.
            Assert.Equal(cloud.Count(p => zone.InPoly2D(p.X, p.Y)), selected.PointsCount);
        }

        [Fact]
        public void FilterKeepsOnePointACellAndClearFilterBringsTheZoneBack()
        {
            Start();
            Run("SelectByPolygon");
            ZonePolygon zone = Polygon(original, 20, 40);
            long inZone = selected.PointsCount;
            // A 3D distance of 1 m is set in the filter dialog before AddFilter opens it.
            Dialog("buttonOk", ("checkBox3DDistance", true), ("entry3DDistance", "1"));
            Run("AddFilter");

            // The filter thins the zone: fewer points than before, yet at least 10.
            Assert.InRange(selected.FilteredPoints.Count, 10, inZone - 1);
            Assert.Equal(selected.FilteredPoints.Count, selected.PointsCount);
            Assert.True(zone.Filtered);
            Assert.All(selected.FilteredPoints, p => Assert.True(zone.InPoly2D(p.X, p.Y)));

            // Distances that are not numbers are refused in each mode; Cancel then keeps the filter.
            dialogs.Enqueue((Action<Form>)(f => f.BeginInvoke((MethodInvoker)(() =>
            {
                foreach ((string mode, string entry) in new[] { ("checkBox2DDistance", "entry2DDistance"), ("checkBoxCustom", "entryCustomX"), ("checkBox3DDistance", "entry3DDistance") })
                {
                    Field<RadioButton>(f, mode).Checked = true;
                    Field<TextBox>(f, entry).Text = "x";
                    Field<Button>(f, "buttonOk").PerformClick();
                }
                Field<Button>(f, "buttonCancel").PerformClick();
            }))));
            Run("AddFilter");
            // The refused entries did not change the stored filter type or its 1 m argument.
            Assert.Equal(FilterType.FILTER3D, ApplicationSettings.PointCloud.FilterType);
            Assert.Equal(new[] { 1.0 }, ApplicationSettings.PointCloud.FilterArguments);

            answers.Enqueue(DialogResult.Yes);
            Run("RemoveFilter");
            Assert.Empty(selected.FilteredPoints);
            Assert.False(zone.Filtered);
            Assert.Equal(inZone, selected.PointsCount);

            // Select all's zone lies on the extent of a grid at survey coordinates, which a float
            // would round inside it: after the filter is cleared, the points on its edges count too.
            WriteLas(Path.Combine(folder, "grid.las"), Enumerable.Range(0, 100).Select(i => new CloudPoint(X0 + 0.3 + 0.5 * (i % 10), Y0 + 0.3 + 0.5 * (i / 10), Z0, 0, 0, 0, 0)).ToList());
            dialogs.Enqueue(Path.Combine(folder, "grid.las"));
            // No answers the message box raised on the way to importing the grid.
            answers.Enqueue(DialogResult.No);
            Field<ToolStripMenuItem>(Program.MainForm, "MenuPCImportPointCloud").PerformClick();
            Wait(() => view.CurrentOctree?.Name == "grid.nrgpc");
            Settle();
            Run("SelectAll");
            Dialog("buttonOk", ("checkBox3DDistance", true), ("entry3DDistance", "1"));
            Run("AddFilter");
            answers.Enqueue(DialogResult.Yes);
            Run("RemoveFilter");
            // All 100 grid points count once the filter is removed.
            Assert.Equal(100, selected.PointsCount);
        }

        [Fact]
        public void PointsAndLinesAreAddedDraggedInsertedDeletedAndSavedAsAString()
        {
            Start();
            AddUserData();
            CodedPoint coded = view.Geometry.Points[0];
            Line line = view.Geometry.Lines[0];
            Assert.False(view.SavedUserData);
            // The point lies at chainage 10 to the nearest metre.
            Assert.Equal(10, Chainage(new CloudPoint(coded.X, coded.Y, coded.Z)), 0);
            // Its height is within 0.1 of the ring's crown at Z0 + 3.
            Assert.Equal(Z0 + 3, coded.Z, 1);

            // Drag: the first click takes the vertex nearest the ray, the second puts it on the
            // cloud point under the mouse.
            Run("DragPoint");
            Click(original, MouseButtons.Left, 15, -2);
            // The second click is 0.8 m further to the left of the first.
            Click(original, MouseButtons.Left, 15, -2.8);
            // The moved vertex is snapped exactly onto a point of the cloud.
            Assert.Contains(Points(view.CurrentOctree), p => p.X == line.Points[1].X && p.Y == line.Points[1].Y && p.Z == line.Points[1].Z);

            Run("InsertPointOnLine");
            Click(original, MouseButtons.Left, 10, -2);
            // The inserted vertex makes four on the three-vertex line.
            Assert.Equal(4, line.Points.Count);

            Run("DeletePoint");
            // Queued before the click, whose deletion asks for confirmation.
            answers.Enqueue(DialogResult.Yes);
            Click(original, MouseButtons.Left, 10, 0);
            Assert.DoesNotContain(coded, view.Geometry.Points);

            Run("LineToString");
            // The name dialog opens when the line is clicked, so it is queued first.
            Dialog("buttonOK", ("entryValue", "EDGE"));
            Click(original, MouseButtons.Left, 5, -2);
            Assert.Equal("EDGE", Program.FileController.CurrentAlignment.StringName);
            // The string gets one horizontal element per vertex of the line.
            Assert.Equal(line.Points.Count, Program.FileController.CurrentAlignment.Horizontal.Elements.Count);
            Assert.True(File.Exists(Path.Combine(folder, "Alignment Strings", "EDGE", "EDGE.nst")));

            // A right click on the line's last vertex extends it; a line drawn after that is a
            // new line of its own.
            int count = line.Points.Count;
            Run("AddLine");
            // The right click lands on the line's last vertex at (15, 2).
            Click(original, MouseButtons.Right, 15, 2);
            Click(original, MouseButtons.Left, 20, 2);
            Dialog("buttonAccept");
            Click(original, MouseButtons.Right, 20, 2);
            // A new line, started after the previous one was closed by the right click.
            Click(original, MouseButtons.Left, 5, 4);
            Click(original, MouseButtons.Left, 10, 4);
            Dialog("buttonAccept");
            Click(original, MouseButtons.Right, 10, 4);
            // The first line gained one vertex and the new line has two.
            Assert.Equal((count + 1, 2), (line.Points.Count, view.Geometry.Lines.Last().Points.Count));
            Assert.Equal(2, view.Geometry.Lines.Count);
        }

        [Fact]
        public void PointToPointMeasuresAndPickPointShowsThePoint()
        {
            Start();
            Run("PointToPoint");
            Click(original, MouseButtons.Left, 10, 0);
            Click(original, MouseButtons.Left, 30, 0);
            // The temporary measuring line holds the two picked points.
            Point3D a = original.TempLine.Points[0], b = original.TempLine.Points[1];
            double plan = Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));
            // 20 m of plan distance between chainage 10 and 30, to the nearest metre.
            Assert.Equal(20, plan, 0);
            // The COGO result shows three decimals and the distance box two.
            Assert.Contains(plan.ToString("0.000"), Field<TextBox>(view, "entryCogoResult").Text);
            Assert.Equal(plan.ToString("0.00"), Field<TextBox>(view, "entryDistance").Text);

            Run("PickPoint");
            Click(original, MouseButtons.Left, 50, 0);
            Form info = Application.OpenForms.OfType<PrileLin.Forms.PointInfoForm>().Single();
            // The highest cloud point within 0.5 m of chainage 50, which the plan pick is expected
            // to find.
            CloudPoint top = Points(view.CurrentOctree).Where(p => Math.Abs(Chainage(p) - 50) < 0.5).OrderByDescending(p => p.Z).First();
            Assert.Equal(50, Chainage(new CloudPoint(view.settings.lastPointX, view.settings.lastPointY, 0)), 0);
            Assert.Equal(top.Z, view.settings.lastPointZ, 1);
            // A single indicator marks the picked point.
            Assert.Equal(1, original.RenderItems[BELMETO.Models.Rendering.RenderItemType.PointIndicator].Count);
            info.Close();
        }

        [Fact]
        public void ToolbarButtonsStartZoomPanAndRotate()
        {
            Start();
            // Each toolbar entry wraps a toggle control, and the mouse press is sent to that
            // control.
            Func<string, BELMETOToggleButton> button = name => Field<BELMETOToolStripToggleButton>(view, name).BELMETOToggleButtonControl;
            Action<string> press = name => { Mouse(button(name), "Down", MouseButtons.Left, 5, 5); Settle(); };
            float extents = original.ProjectedZoom;

            press("buttonZoomWindow");
            Assert.True(button("buttonZoomWindow").Checked);
            Assert.Equal(PrileLin.Modes.MovementModes.ZoomWindow, view.CurrentMovementMode.Mode);
            // A 10 m square around chainage 40.
            System.Drawing.Point p0 = Pixel(original, At(40, 0)[0] - 5, At(40, 0)[1] - 5), p1 = Pixel(original, At(40, 0)[0] + 5, At(40, 0)[1] + 5);
            Mouse(original, "Down", MouseButtons.Left, p0.X, p0.Y);
            Mouse(original, "Down", MouseButtons.Left, p1.X, p1.Y);
            CloudPoint centre = original.GetPointFromScreenPoint(original.Width / 2, original.Height / 2);
            // The view then shows about 10 m across.
            Assert.InRange(original.ProjectedZoom, 9, 11);
            Assert.Equal(40, Chainage(centre), 0);
            // The window zoom ends after one use.
            Assert.Null(view.CurrentMovementMode);

            press("buttonZoomExtents");
            Assert.Equal(extents, original.ProjectedZoom);
            press("buttonZoomRealTime");
            Mouse(original, "Wheel", MouseButtons.None, 120, 150, 120);
            // One wheel notch of 120 divides ProjectedZoom by 1.2.
            Assert.Equal(extents / 1.2, original.ProjectedZoom, 3);

            press("buttonPan");
            // Starting Pan unchecks the real-time zoom button.
            Assert.False(button("buttonZoomRealTime").Checked);
            CloudPoint under = original.GetPointFromScreenPoint(100, 100);
            Mouse(original, "Down", MouseButtons.Left, 100, 100);
            Mouse(original, "Move", MouseButtons.Left, 140, 120);
            Mouse(original, "Up", MouseButtons.Left, 140, 120);
            CloudPoint moved = original.GetPointFromScreenPoint(140, 120);
            // The world point under (100, 100) before the drag is under (140, 120) after it.
            Near(new[] { under.X, under.Y }, new[] { moved.X, moved.Y });

            press("buttonRotate");
            Mouse(original, "Down", MouseButtons.Left, 100, 100);
            Mouse(original, "Move", MouseButtons.Left, 100, 150);
            Assert.False(original.Is2D);
            // Pressing Rotate again ends it and goes back to picking points.
            press("buttonRotate");
            Assert.Null(view.CurrentMovementMode);
            Assert.Equal(PrileLin.Modes.InterfaceModes.PickPoint, view.CurrentInterfaceMode.Mode);
        }


        private void LoadTunnelAlignment()
        {
            Alignment alignment = new Alignment();
            // The NST file written by the constructor becomes the file controller's current
            // alignment.
            alignment.LoadNST(Path.Combine(folder, "Alignment Strings", "TUNNEL", "TUNNEL.nst"));
            Program.FileController.UpdateAlignment(alignment);
        }

        private void GoTo(double ch, double off)
        {
            // Values are written in the current culture's number format, the form a user would
            // type.
            Dialog("buttonOk", ("entryChainage", ch.ToString(CultureInfo.CurrentCulture)), ("entryOffset", off.ToString(CultureInfo.CurrentCulture)));
            view.ChOffClick();
            Settle();
        }

        [Fact]
        public void DriveThroughStreetViewAndGoToChainageFollowTheAlignment()
        {
            Start();
            LoadTunnelAlignment();
            // The camera position in world coordinates, as in the level-of-detail test.
            Func<double[]> eye = () => new[] { original.CameraPosition.x + original.ModelBounds.Center.X, original.CameraPosition.y + original.ModelBounds.Center.Y, original.CameraPosition.z };

            Run("DriveThrough");
            Assert.Equal(PrileLin.Modes.ControlModes.DriveThrough, view.CurrentControlMode.Mode);
            // Pan is disabled while DriveThrough is running.
            Assert.False(Field<BELMETOToolStripToggleButton>(view, "buttonPan").Enabled);
            // One wheel notch moves the drive-through on to chainage 1.
            Mouse(original, "Wheel", MouseButtons.None, 100, 100, 120);
            Settle();
            Assert.Equal(1, original.CurCH);
            GoTo(60, 0);
            Assert.Equal(60, original.CurCH);
            // Only x and y are compared: the eye is set off horizontally from the axis at chainage
            // 60.
            Near(At(60, ApplicationSettings.PointCloud.DriveThroughHorizontalOffset), eye());
            Assert.Contains(Loaded(original), n => n.Level >= 2 && n.Bounds.CalcSpacingFromDistance(1, original.Width, new Point3D(eye()[0], eye()[1], eye()[2])) == 0);
            Run("UncheckLastControlMode");
            // Ending the control mode returns to plan and enables Pan again.
            Assert.True(original.Is2D);
            Assert.True(Field<BELMETOToolStripToggleButton>(view, "buttonPan").Enabled);

            Run("StreetView");
            GoTo(30, 1);
            // In StreetView the eye's height is Z0 plus the vertical offset as well.
            Near(At(30, 1).Concat(new[] { Z0 + ApplicationSettings.PointCloud.DriveThroughVerticalOffset }), eye());
            Run("UncheckLastControlMode");

            // With no control mode running, going to a chainage centres the plan view on it.
            GoTo(80, 0);
            CloudPoint centre = original.GetPointFromScreenPoint(original.Width / 2, original.Height / 2);
            Near(At(80, 0), new[] { centre.X, centre.Y });
        }

        [Fact]
        public void LiveSectionCutsTheCloudAlongTheDrawnLine()
        {
            Start();
            Run("CrossSection");
            // A line across the tunnel at chainage 50, from 6 m left to 6 m right.
            Click(original, MouseButtons.Left, 50, -6);
            Click(original, MouseButtons.Left, 50, 6);
            Settle();

            CrossSection live = view.SectionView.LiveSection;
            double half = ApplicationSettings.Section.SweepDistance / 2, along = 0, offset = 0;
            double length = Math.Sqrt(Math.Pow(live.SectionCenterLeft.X - live.SectionCenterRight.X, 2) + Math.Pow(live.SectionCenterLeft.Y - live.SectionCenterRight.Y, 2));
            int inBox = Points(view.CurrentOctree).Count(p =>
            {
                // Along and offset are measured from the section's centre on its bearing, through
                // ref arguments.
                BELMETO.Maths.Trig.DistanceAndOffsetFromLine(live.SectionCenter.X, live.SectionCenter.Y, live.Bearing, p.X, p.Y, ref along, ref offset);
                // A point is inside when it lies within half the sweep distance of the line and
                // within half the line's length along it.
                return Math.Abs(offset) <= half && Math.Abs(along) <= length / 2;
            });
            // A sanity range, so the comparison below is not between two empty sets.
            Assert.InRange(inBox, 5, 100);
            Assert.Equal(inBox, live.CalculationPoints.Count);
        }

        [Fact]
        public void TakeSectionsNeedsTheLicenceAndCutsOneSectionAChainage()
        {
            Start();
            LoadTunnelAlignment();
            // Permissions[2] is still off, so the dialog is refused with a message.
            view.ManageSectionChainages();
            Assert.Equal("SectionsLicence", messages.Last());

            Program.Permissions[2] = true;
            string[] offered = null;
            // The action records the alignments offered, then generates sections from 20 to 60
            // every 20 m and confirms.
            dialogs.Enqueue((Action<Form>)(f =>
            {
                offered = Field<ComboBox>(f, "comboAlignment").Items.Cast<string>().ToArray();
                Field<TextBox>(f, "entryStart").Text = "20";
                Field<TextBox>(f, "entryEnd").Text = "60";
                Field<TextBox>(f, "entryInterval").Text = "20";
                f.BeginInvoke((MethodInvoker)(() => { Field<Button>(f, "buttonGenerate").PerformClick(); Field<Button>(f, "buttonOk").PerformClick(); }));
            }));
            view.ManageSectionChainages();
            Settle();

            // Only the loaded TUNNEL alignment is offered.
            Assert.Equal(new[] { "TUNNEL" }, offered);
            List<CloudPoint> cloud = Points(view.CurrentOctree);
            Assert.Equal(new[] { 20.0, 40.0, 60.0 }, view.SectionView.CrossSectionList.Select(x => x.Chainage));
            // Each section takes the cloud points within the sweep distance of its chainage.
            Assert.All(view.SectionView.CrossSectionList, x => Assert.Equal(cloud.Count(p => Math.Abs(Chainage(p) - x.Chainage) <= ApplicationSettings.Section.SweepDistance), x.CalculationPoints.Count));
        }

        [Fact]
        public void MistakesAreRefusedWithAMessage()
        {
            Start();
            // No selection zone is drawn and no alignment loaded in this test.
            Run("AddFilter");
            Run("DriveThrough");
            view.ChOffClick();
            view.Export(OutPutFormat.GPF);
            // Each refused action raises exactly one message, in this order.
            Assert.Equal(new[] { "MB_0057", "MB_0063", "MB_0144", "PrileLinLicence" }, messages);

            // A LAZ file and an ASCII file without points leave the open project as it is.
            File.WriteAllBytes(Path.Combine(folder, "scan.laz"), File.ReadAllBytes(Path.Combine(folder, "tunnel.las")));
            dialogs.Enqueue(Path.Combine(folder, "scan.laz"));
            view.ImportPointCloud(PointCloudFileFormat.ALL);
            Settle();
            Assert.Contains("LAZ", messages.Last());
            File.WriteAllText(Path.Combine(folder, "empty.xyz"), "");
            dialogs.Enqueue(Path.Combine(folder, "empty.xyz"));
            // The first click imports a file that yields no points; the second, posted after it,
            // cancels the dialog.
            dialogs.Enqueue((Action<Form>)(f => f.BeginInvoke((MethodInvoker)(() =>
            {
                Field<Button>(f, "buttonImport").PerformClick();
                f.BeginInvoke((MethodInvoker)(() => Field<Button>(f, "buttonCancel").PerformClick()));
            }))));
            view.ImportPointCloud(PointCloudFileFormat.ASCII);
            Settle();
            Assert.Equal("MB_0066", messages.Last());
            Assert.Equal("tunnel.nrgpc", view.CurrentOctree.Name);
            // None of the refused imports left a project file behind.
            Assert.Empty(Directory.GetFiles(folder, "*.nrgpc").Where(f => !f.EndsWith("tunnel.nrgpc")));
        }
    }
}
