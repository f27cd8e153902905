using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using BELMETO.Models;
using Microsoft.Win32;
using PrileLin.Forms;
using PrileLin.Views;
using Xunit;

namespace PrileLin.Tests
{
    /// <summary>
    /// The TBM guidance screen's jobs through its own handlers, behind the TBM licence, with the
    /// dialogs they open answered from a timer. The alignment runs north from (1000, 5000) at
    /// chainage 0, falling 1 in 100 from level 20. Each survey has the machine's cutter head at a
    /// chainage ch, 0.080 right of the alignment and 0.020 above its tunnel axis (0.15 up), with
    /// the five template points pitched by -0.012, rolled by 0.004 and scaled by 1.0002.
    /// </summary>
    public class TBMJobTests : IDisposable
    {
        private const double Omega = -0.012, Phi = 0.004, Scale = 1.0002;
        private const string Key = @"Software\PrileLin\TBM Control";
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private static readonly string[] Ids = { "P1", "P2", "P3", "P4", "P5" };
        private static readonly double[][] Template =
        {
            new[] { -1.25, -2.0, 2.3 }, new[] { 1.25, -2.0, 2.3 }, new[] { 0.0, -6.5, 2.9 },
            new[] { -2.1, -7.0, 0.4 }, new[] { 2.0, -3.5, -0.8 },
        };

        private readonly string folder = Path.Combine(Path.GetTempPath(), "TBMJobTests" + Guid.NewGuid().ToString("N"));
        private readonly Dictionary<string, object> registry;
        private readonly TBMControl form;
        private readonly Queue<string> files = new Queue<string>();
        private readonly List<string> messages = new List<string>();
        private string answer = "OK";

        public TBMJobTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "Alignment Strings", "Drive"));
            File.WriteAllLines(In("machines.tbm"), new[] { "CurrentMachine=TBM1", "[TBM1]", "CentreOffsetX=0.05", "CentreOffsetY=0.15",
                "ShieldRadius=3", "StartChainage=50", "TBMLength=9.5" }.Concat(Ids.Select((id, i) => id + "," + string.Join(",", Template[i]))));
            string[] alignment = { "[horizontal]", "0,1000,5000,0,0,0", "200,1000,5200,0,0,0", "[vertical]", "0,20,0", "200,18,0" };
            File.WriteAllLines(In("Drive.nst"), alignment);
            File.WriteAllLines(In(Path.Combine("Alignment Strings", "Drive", "Drive.nst")), alignment);
            File.WriteAllLines(In("survey.gpf"), new[] { "PointID,Label,X,Y,Z" }.Concat(Points(100).Select(p => p.Key + ",TBM," + Xyz(p.Value, ","))));
            File.WriteAllLines(In("twomatch.gpf"), new[] { "PointID,Label,X,Y,Z" }.Concat(Points(100).Select((p, i) => (i < 2 ? p.Key : "Q" + i) + ",TBM," + Xyz(p.Value, ","))));
            File.WriteAllLines(In("broken.gpf"), new[] { "PointID,Label,X,Y,Z", "P1,TBM,abc,1,2" });
            File.WriteAllLines(In("survey.yxz"), Points(110).Select(p => p.Key + " " + Xyz(p.Value, " ")));
            File.WriteAllLines(In("survey.csv"), new[] { "ID,E,N,Z" }.Concat(Points(120).Select(p => p.Key + "," + Xyz(p.Value, ","))));
            File.WriteAllLines(In("survey.txt"), new[] { "ID,E,N,Z" }.Concat(Points(130).Select(p => p.Key + "," + Xyz(p.Value, ","))));
            // Polar: the station at (995, 5080, 20), instrument height 1.5, oriented on a reference
            // station due south (circle reading 180 there, so circle readings are bearings).
            File.WriteAllLines(In("survey.pdf"), new[] { "OS,ST1,,995,5080,20,1.5", "RS,RS1,,995,5000,20,0", "RO,RS1,,180.0000,90.0000,80,0" }
                .Concat(Points(140).Select(p => Polar(p.Key, p.Value[0] - 995, p.Value[1] - 5080, p.Value[2] - 21.5))));

            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
            {
                registry = key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
                key.SetValue("template file", In("machines.tbm"));
                // The file dialogs start in the remembered folders, which must exist.
                foreach (string path in new[] { "coord path", "string path", "data path", "pdf path" })
                {
                    key.SetValue(path, folder);
                }
            }

            // As Main builds the program, with the project folder, then the screen behind the licence.
            Program.Language.Setup();
            ApplicationSettings.Setup(new[] { folder }, typeof(Program).Assembly.Location);
            WorkerPool.SetupWorkers();
            Program.MainForm = new MainWindow();
            Program.MainForm.Show();
            Program.Permissions[(int)Permission.TBM_Control] = true;
            form = new TBMControl();
            form.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            form.Close();
            Program.FileController.UpdateAlignment(null);
            Program.MainForm.Close();
            Program.Permissions[(int)Permission.TBM_Control] = false;
            Registry.CurrentUser.DeleteSubKeyTree(Key, false);
            if (registry.Count > 0)
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
                {
                    foreach (KeyValuePair<string, object> pair in registry)
                    {
                        key.SetValue(pair.Key, pair.Value);
                    }
                }
            }
            Directory.Delete(folder, true);
        }

        private string In(string name)
        {
            return Path.Combine(folder, name);
        }

        /// <summary>The template points surveyed with the head at chainage ch.</summary>
        private static Dictionary<string, double[]> Points(double ch)
        {
            double[] head = { 1000.08, 5000 + ch, 20 - 0.01 * ch + 0.15 + 0.02 };
            Dictionary<string, double[]> points = new Dictionary<string, double[]>();
            for (int i = 0; i < 5; i++)
            {
                double[] p = Template[i];
                // Roll about the axis (Y), then pitch about X; the axis points north.
                double x = Math.Cos(Phi) * p[0] + Math.Sin(Phi) * p[2];
                double z = -Math.Sin(Phi) * p[0] + Math.Cos(Phi) * p[2];
                points[Ids[i]] = new[] { head[0] + Scale * x, head[1] + Scale * (Math.Cos(Omega) * p[1] - Math.Sin(Omega) * z),
                    head[2] + Scale * (Math.Sin(Omega) * p[1] + Math.Cos(Omega) * z) };
            }
            return points;
        }

        private static string Xyz(double[] p, string separator)
        {
            return string.Join(separator, p.Select(v => v.ToString("R", Inv)));
        }

        /// <summary>An observation record to a point dx, dy, dz from the instrument, angles ddd.mmss.</summary>
        private static string Polar(string id, double dx, double dy, double dz)
        {
            double h = Math.Sqrt(dx * dx + dy * dy);
            Func<double, string> dms = radians =>
            {
                long us = (long)Math.Round((radians * 180 / Math.PI + 360) % 360 * 3600e6);
                return (us / 3600000000) + "." + (us / 60000000 % 60).ToString("00") + (us % 60000000).ToString("00000000");
            };
            return "OB," + id + ",TBM," + dms(Math.Atan2(dx, dy)) + "," + dms(Math.Atan2(h, dz)) + "," + Math.Sqrt(h * h + dz * dz).ToString("R", Inv) + ",0";
        }

        private T Field<T>(string name)
        {
            return (T)typeof(TBMControl).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Runs a handler as a click would, answering the dialogs it opens: a file dialog with the
        /// next of the files, a message box (its text kept) with the answer, the others with their
        /// OK or import button.
        /// </summary>
        private void Run(string handler, params string[] paths)
        {
            foreach (string path in paths)
            {
                files.Enqueue(path);
            }
            HashSet<Form> answered = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (dialog == null || !answered.Add(dialog))
                {
                    return;
                }
                List<Control> controls = dialog.Controls.Cast<Control>().ToList();
                for (int i = 0; i < controls.Count; i++)
                {
                    controls.AddRange(controls[i].Controls.Cast<Control>());
                }
                string text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog) as string;
                if (text != null)
                {
                    messages.Add(text);
                }
                ComboBox name = controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (name != null)
                {
                    name.Text = files.Dequeue();
                }
                string[] buttons = { text != null ? answer : "OK", "Open", "Save", Program.Language["MW_0006"] };
                Button button = controls.OfType<Button>().First(b => buttons.Contains(b.Text));
                // Clicked after this tick, so that a message box the click opens is answered too.
                dialog.BeginInvoke(new Action(button.PerformClick));
            };
            timer.Start();
            try
            {
                typeof(TBMControl).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
            }
            finally
            {
                timer.Dispose();
            }
            Application.DoEvents();
        }

        /// <summary>Pairs of a label's field name and the number it shows (before any unit).</summary>
        private void AssertLabels(string pairs)
        {
            string[] parts = pairs.Split(' ');
            for (int i = 0; i < parts.Length; i += 2)
            {
                Assert.Equal(parts[i] + " " + parts[i + 1], parts[i] + " " + Field<Label>(parts[i]).Text.Split(' ')[0]);
            }
        }

        [Fact]
        public void SurveyGivesTheShiftAndTheHandComputedHeadAndRear()
        {
            Run("stringButton_Click", In("Drive.nst"));
            Run("AddSurveyButton_Click", In("survey.gpf"));
            Assert.Equal("Drive", Program.FileController.CurrentAlignment.StringName);

            // The head is the shift: chainage 100, tunnel chainage 100 - 50, Hz -(0.080 - 0.05),
            // Vert 19.170 - (19.000 + 0.15).
            AssertLabels("HeadEastLabel 1000.080 HeadNorthLabel 5100.000 HeadLevelLabel 19.170 HeadCHLabel 100.000 HeadOffsetLabel 0.080 "
                + "HeadTunnelCHLabel 50.000 FrontHzLabel -0.030 FrontVertLabel 0.020");
            // The rear is 9.5 back along the axis: N = 5100 - 9.5 * 1.0002 * cos 0.012 = 5090.499,
            // L = 19.170 + 9.5 * 1.0002 * sin 0.012 = 19.284; Vert 19.284 - (20 - 0.905 + 0.15).
            AssertLabels("RearEastLabel 1000.080 RearNorthLabel 5090.499 RearLevelLabel 19.284 RearChLabel 90.499 RearOffsetLabel 0.080 "
                + "RearTunnelChainageLabel 40.499 RearHzLabel -0.030 RearVertLabel 0.039");
            AssertLabels("RollResultLabel 4.0 PitchResultLabel -12.0 ScaleResultLabel 1.000200 OmegaResultLabel -0.012000 PhiResultLabel 0.004000");

            // The grid shows the points' table: survey and template coordinates by point ID.
            DataGridView grid = Field<DataGridView>("grid");
            Assert.Equal(new object[] { "P4", -2.1, -7.0, 0.4 }, new[] { 0, 9, 10, 11 }.Select(c => grid.Rows[3].Cells[c].Value));

            // The same drive 40 below datum gives the same deviations.
            File.WriteAllLines(In("Deep.nst"), new[] { "[horizontal]", "0,1000,5000,0,0,0", "200,1000,5200,0,0,0", "[vertical]", "0,-20,0", "200,-22,0" });
            File.WriteAllLines(In("deep.gpf"), new[] { "PointID,Label,X,Y,Z" }.Concat(Points(100).Select(p => p.Key + ",TBM," + Xyz(new[] { p.Value[0], p.Value[1], p.Value[2] - 40 }, ","))));
            Run("stringButton_Click", In("Deep.nst"));
            Run("AddSurveyButton_Click", In("deep.gpf"));
            AssertLabels("HeadLevelLabel -20.830 FrontVertLabel 0.020 RearLevelLabel -20.716 RearVertLabel 0.039");
        }

        [Fact]
        public void EachSurveyFormatGivesItsPosition()
        {
            Run("stringButton_Click", In("Drive.nst"));
            string[] names = { "survey.gpf", "survey.yxz", "survey.csv", "survey.txt", "survey.pdf" };
            for (int i = 0; i < names.Length; i++)
            {
                Run("AddSurveyButton_Click", In(names[i]));
                double ch = 100 + 10 * i;
                AssertLabels("HeadCHLabel " + ch.ToString("0.000") + " HeadLevelLabel " + (20 - 0.01 * ch + 0.17).ToString("0.000")
                    + " HeadEastLabel 1000.080 ScaleResultLabel 1.000200");
            }
            Assert.Equal(5, Field<ComboBox>("SurveyList").Items.Count);
            Assert.Empty(messages);
        }

        [Fact]
        public void SavedReadingsOpenAgainWithTheirAlignment()
        {
            Run("stringButton_Click", In("Drive.nst"));
            Run("AddSurveyButton_Click", In("survey.gpf"));
            Run("AddSurveyButton_Click", In("survey.yxz"));
            Run("saveAsToolStripMenuItem_Click", In("drive.tmd"));
            string[] lines = File.ReadAllLines(In("drive.tmd"));
            Assert.Equal("Alignment:" + In("Drive.nst"), lines[0]);
            Assert.Equal(2, lines.Count(l => l.StartsWith("[")));
            Assert.Contains("Source File: " + In("survey.yxz"), lines);

            // New asks to save the changed readings; No drops them.
            answer = "No";
            Run("Menu_New_Click");
            Assert.Contains(messages, m => m.EndsWith("has changed. Do you want to save it?"));
            Assert.Empty(Field<ComboBox>("SurveyList").Items);
            Program.FileController.UpdateAlignment(null);

            Run("Menu_Open_Click", In("drive.tmd"));
            Assert.Equal(2, Field<ComboBox>("SurveyList").Items.Count);
            Assert.Equal(In("Drive.nst"), Program.FileController.CurrentAlignment.StringFile);
            AssertLabels("HeadCHLabel 100.000 RearVertLabel 0.039");

            // The heading of readings opened from a file stays in it when New saves them.
            File.AppendAllLines(In("drive.tmd"), new[] { "Header:Drive North" });
            Run("Menu_New_Click");
            Run("Menu_Open_Click", In("drive.tmd"));
            Run("AddSurveyButton_Click", In("survey.csv"));
            answer = "Yes";
            Run("Menu_New_Click");
            Assert.Contains("Header:Drive North", File.ReadAllLines(In("drive.tmd")));
        }

        [Fact]
        public void ReportIsWrittenAsAPdf()
        {
            Run("stringButton_Click", In("Drive.nst"));
            Run("AddSurveyButton_Click", In("survey.gpf"));
            Run("belmetoButton1_Click", In("report.pdf"));
            string pdf = Encoding.ASCII.GetString(File.ReadAllBytes(In("report.pdf")));
            Assert.StartsWith("%PDF-", pdf);
            // The check sheet is drawn into it as an image.
            Assert.Contains("/Subtype /Image", pdf);
        }

        [Fact]
        public void FewerThanThreeMatchingPointsAreReportedAndNotFitted()
        {
            Run("stringButton_Click", In("Drive.nst"));
            Run("AddSurveyButton_Click", In("twomatch.gpf"));
            Assert.Contains(messages, m => m.StartsWith("Less than 3 matches were found"));
            AssertLabels("ScaleResultLabel 0.000000 HeadEastLabel 0.000");
        }

        [Fact]
        public void WithoutAnAlignmentNothingIsComputedAndChoosingNoneClearsIt()
        {
            Run("AddSurveyButton_Click", In("survey.gpf"));
            AssertLabels("HeadCHLabel 0.000 ScaleResultLabel 0.000000");

            // The project's alignment list: the placeholder first, then the project's alignments.
            ComboBox alignments = Field<ComboBox>("stringList");
            typeof(TBMControl).GetMethod("stringList_DropDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { alignments, EventArgs.Empty });
            alignments.SelectedItem = "Drive";
            Assert.Equal("Drive", Program.FileController.CurrentAlignment.StringName);
            AssertLabels("HeadCHLabel 100.000 ScaleResultLabel 1.000200");
            alignments.SelectedIndex = 0;
            Assert.Null(Program.FileController.CurrentAlignment);
            Assert.Empty(messages);
        }

        [Fact]
        public void UnreadableSurveyFileAddsNoReading()
        {
            Run("AddSurveyButton_Click", In("broken.gpf"));
            Assert.Empty(Field<ComboBox>("SurveyList").Items);
        }
    }
}
