/*
 * Checks the survey-to-machine fit, the machine template reader and the per-point table that the
 * TBM check builds. The fit tests make survey coordinates by rotating, scaling and shifting the
 * template points by the known constants below. They then fit those coordinates against the
 * template and check that the same constants come back, with near-zero residuals. A second fit
 * moves one surveyed point so the residual behaviour can be checked. The other tests read a
 * machine file under a comma-decimal culture and fill a point table twice to check that its rows
 * are updated in place rather than added.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using BELMETO.Models;
using Xunit;

namespace PrileLin.Tests
{
    public class TBMTests
    {
        /// <summary>
        /// The known answer: Omega is the inclination, Phi the roll about the axis and Kappa the
        /// turn in plan, all in radians. Shift is a translation with survey-sized coordinates.
        /// </summary>
        private const double Omega = 0.012;
        private const double Phi = -0.021;
        private const double Kappa = 2.3;
        private const double Scale = 1.00035;
        private static readonly double[] Shift = { 512345.678, 178234.567, 45.321 };

        /// <summary>Control points in the machine frame: X lateral, Y forward, Z up.</summary>
        private static readonly double[][] Template =
        {
            new[] { -1.25, -2.0, 2.3 },
            new[] { 1.25, -2.0, 2.3 },
            new[] { 0.0, -6.5, 2.9 },
            new[] { -2.1, -7.0, 0.4 },
            new[] { 2.0, -3.5, -0.8 },
        };

        /// <summary>
        /// The machine point in survey coordinates: Shift + Scale * Rz(kappa) Rx(omega) Ry(phi) p.
        /// </summary>
        private static double[] Survey(double[] p)
        {
            // Ry(phi): roll about the axis.
            double x1 = Math.Cos(Phi) * p[0] + Math.Sin(Phi) * p[2];
            double y1 = p[1];
            double z1 = -Math.Sin(Phi) * p[0] + Math.Cos(Phi) * p[2];
            // Rx(omega): inclination.
            double x2 = x1;
            double y2 = Math.Cos(Omega) * y1 - Math.Sin(Omega) * z1;
            double z2 = Math.Sin(Omega) * y1 + Math.Cos(Omega) * z1;
            // Rz(kappa): turn in plan.
            double x3 = Math.Cos(Kappa) * x2 - Math.Sin(Kappa) * y2;
            double y3 = Math.Sin(Kappa) * x2 + Math.Cos(Kappa) * y2;
            // Rz turns only in plan, so the level comes from z2 unchanged.
            return new[] { Shift[0] + Scale * x3, Shift[1] + Scale * y3, Shift[2] + Scale * z2 };
        }

        /// <summary>
        /// Fits the first count template points against their surveyed positions. If disturbed is a
        /// valid index, that surveyed point is moved by disturbance first. The default of -1 never
        /// equals a loop index, so disturbance may then stay null.
        /// </summary>
        private static BursaWolfTransformation Fit(int count, double[] disturbance = null, int disturbed = -1)
        {
            BursaWolfTransformation transformation = new BursaWolfTransformation();
            for (int i = 0; i < count; i++)
            {
                double[] s = Survey(Template[i]);
                if (i == disturbed)
                {
                    s = new[] { s[0] + disturbance[0], s[1] + disturbance[1], s[2] + disturbance[2] };
                }
                // As the TBM check adds them: survey first, template second.
                transformation.AddControlPoint(s[0], s[1], s[2], Template[i][0], Template[i][1], Template[i][2]);
            }
            // The fit is run only after every control pair has been added, and all results are
            // read from it afterwards.
            transformation.InitialiseTransformation();
            return transformation;
        }

        [Fact]
        public void TransformationRecoversRotationScaleAndTranslationAndReportsResiduals()
        {
            // Angles and scale are checked to 10 places, but the translation only to 7, since
            // coordinates near 512345 carry fewer significant decimals.
            BursaWolfTransformation exact = Fit(5);
            Assert.Equal(Omega, exact.ResultOmega(), 10);
            Assert.Equal(Phi, exact.ResultPhi(), 10);
            Assert.Equal(Kappa, exact.ResultKappa(), 10);
            // ResultRoll is expected to report the same angle as ResultPhi.
            Assert.Equal(Phi, exact.ResultRoll, 10);
            Assert.Equal(Scale, exact.ResultScale(), 10);
            Assert.Equal(Shift[0], exact.ResultTranslationX(), 7);
            Assert.Equal(Shift[1], exact.ResultTranslationY(), 7);
            Assert.Equal(Shift[2], exact.ResultTranslationZ(), 7);

            // The cutter head (machine origin) and the rear, 9.5 back along the axis.
            double e = 0, n = 0, l = 0;
            // The transformation maps machine-frame points to survey coordinates, so the machine
            // origin lands exactly on Shift.
            exact.TransformCoordinate(0, 0, 0, ref e, ref n, ref l);
            Assert.Equal(Shift[0], e, 7);
            Assert.Equal(Shift[1], n, 7);
            Assert.Equal(Shift[2], l, 7);
            // The expected rear is built by the same rotation as the survey points, from (0, -9.5,
            // 0).
            double[] rear = Survey(new[] { 0.0, -9.5, 0.0 });
            exact.TransformCoordinate(0, -9.5, 0, ref e, ref n, ref l);
            Assert.Equal(rear[0], e, 7);
            Assert.Equal(rear[1], n, 7);
            Assert.Equal(rear[2], l, 7);

            for (int i = 0; i < 5; i++)
            {
                DTMPoint r = exact.GetControlResidual(i);
                Assert.True(Math.Abs(r.X) < 1e-8 && Math.Abs(r.Y) < 1e-8 && Math.Abs(r.Z) < 1e-8);
            }
            // With five points, indices 0 to 4 have residuals, and index 5 returns null.
            Assert.Null(exact.GetControlResidual(5));

            // One surveyed point off by a few millimetres: it carries the largest residual, in the
            // direction it was moved, and the residuals sum to zero.
            double[] d = { 0.010, -0.006, 0.008 };
            BursaWolfTransformation disturbed = Fit(5, d, 2);
            double[] sum = new double[3];
            double largest = 0;
            int largestIndex = -1;
            for (int i = 0; i < 5; i++)
            {
                DTMPoint r = disturbed.GetControlResidual(i);
                sum[0] += r.X;
                sum[1] += r.Y;
                sum[2] += r.Z;
                double size = Math.Sqrt(r.X * r.X + r.Y * r.Y + r.Z * r.Z);
                if (size > largest)
                {
                    largest = size;
                    largestIndex = i;
                }
            }
            DTMPoint moved = disturbed.GetControlResidual(2);
            Assert.Equal(2, largestIndex);
            // A positive dot product means the residual points the same way the point was moved.
            Assert.True(moved.X * d[0] + moved.Y * d[1] + moved.Z * d[2] > 0);
            Assert.True(largest > 0.005 && largest < 0.0142);
            // With the translation free in the fit, the residuals are expected to sum to zero on
            // each axis.
            Assert.All(sum, s => Assert.True(Math.Abs(s) < 1e-9));
            // The disturbed fit only recovers kappa to 2 places.
            Assert.Equal(Kappa, disturbed.ResultKappa(), 2);
        }

        [Fact]
        public void TransformationNeedsThreePoints()
        {
            // Two pairs: no fit, no residuals, and the head keeps the zeros it was given.
            BursaWolfTransformation two = Fit(2);
            Assert.Null(two.GetControlResidual(0));
            // Without a fit, the scale and angles are reported as 0.
            Assert.Equal(0, two.ResultScale());
            Assert.Equal(0, two.ResultOmega());
            double e = 0, n = 0, l = 0;
            // The outputs are passed in as zeros and are expected to stay zero when no fit exists.
            two.TransformCoordinate(0, 0, 0, ref e, ref n, ref l);
            Assert.Equal(new[] { 0.0, 0.0, 0.0 }, new[] { e, n, l });

            // Three are enough.
            BursaWolfTransformation three = Fit(3);
            Assert.NotNull(three.GetControlResidual(2));
            // Three exact points recover the parameters to the same 10 places as five do.
            Assert.Equal(Scale, three.ResultScale(), 10);
            Assert.Equal(Kappa, three.ResultKappa(), 10);
        }

        [Fact]
        public void TemplateFileGivesMachinesAndCurrentMachine()
        {
            // A unique folder per run keeps parallel or leftover runs apart, and it is removed in
            // finally.
            string folder = Path.Combine(Path.GetTempPath(), "TBMTests" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The thread culture is changed below, so it is saved here and restored in finally.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                string file = Path.Combine(folder, "machines.txt");
                File.WriteAllLines(file, new[]
                {
                    "CurrentMachine=S-2",
                    "[S-1]",
                    "CentreOffsetX=0.05",
                    "CentreOffsetY=0.15",
                    "ShieldRadius=3.1",
                    "StartChainage=1250.5",
                    "TBMLength=9.5",
                    "P1,-1.25,-2,2.3",
                    "P2,1.25,-2,2.3",
                    "",
                    "[S-2]",
                    "ShieldRadius=2.4",
                    "A,0,-1.5,2.1",
                });

                // Numbers are read with a point whatever the culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                TunnelMachines machines = new TunnelMachines();
                machines.ReadFile(file);
                // Reading the same file twice must still give two machines, not four.
                machines.ReadFile(file);

                // The blank line and the next header end S-1's section, so point A belongs to S-2
                // only.
                Assert.Equal(new[] { "S-1", "S-2" }, machines.MachineCoordinateSets.ConvertAll(m => m.TBMID));
                Assert.Equal("S-2", machines.CurrentMachine);
                TBMControlPoints first = machines.GetCurrentMachine("S-1");
                Assert.Equal(0.05, first.CentreOffsetX);
                Assert.Equal(0.15, first.CentreOffsetY);
                Assert.Equal(3.1, first.ShieldRadius);
                Assert.Equal(1250.5, first.StartChainage);
                Assert.Equal(9.5, first.TBMLength);
                Assert.Equal(2, first.Points.Count);
                Assert.Equal(-1.25, first.GetPoint("P1").X);
                Assert.Equal(2.3, first.GetPoint("P2").Z);
                Assert.Null(first.GetPoint("A"));
                // An ID the file does not hold gives null rather than a default machine.
                Assert.Null(machines.GetCurrentMachine("S-3"));

                // A current machine that the file does not hold is dropped; asking with "" then
                // makes the first machine current.
                File.WriteAllLines(file, new[] { "CurrentMachine=gone", "[S-9]", "A,0,-1.5,2.1" });
                machines.ReadFile(file);
                Assert.Equal("", machines.CurrentMachine);
                Assert.Equal("S-9", machines.GetCurrentMachine("").TBMID);
                Assert.Equal("S-9", machines.CurrentMachine);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TBMDTMKeepsOneRowPerPointID()
        {
            DTM survey = new DTM();
            survey.Points.Add(new DTMPoint(10, 20, 30) { PointID = "P1" });
            survey.Points.Add(new DTMPoint(11, 21, 31) { PointID = "P2" });
            survey.Points.Add(new DTMPoint(12, 22, 32) { PointID = "X" });
            TBMDTM data = new TBMDTM(survey);
            DataTable table = data.TransformationData;
            // One row per surveyed point, in the order the points were added.
            Assert.Equal(3, table.Rows.Count);
            Assert.Equal(18, table.Columns.Count);

            // Matching runs again on every change: the second pass updates the same rows.
            for (int pass = 1; pass <= 2; pass++)
            {
                data.AddControl("P2", pass, 2, 3);
                data.AddResidual("P2", 0.001 * pass, 0, 0);
                data.AddTunnelData("P2", 100 * pass, 0.1, 0.2, -1);
                // X takes control values even though it is not a template ID. Only its chainage is
                // checked below.
                data.AddControl("X", -999, -999, -999);
                data.AddTunnelData("X", 300 * pass, 0.3, 0.4, 2);
            }
            Assert.Equal(3, table.Rows.Count);
            Assert.Equal("P2", table.Rows[1]["PointID"]);
            Assert.Equal(21.0, table.Rows[1]["SurveyY"]);
            Assert.Equal(2.0, table.Rows[1]["ControlX"]);
            // These values come from the second pass: 0.001 * 2 = 0.002, and below 100 * 2 = 200
            // and 300 * 2 = 600.
            Assert.Equal(0.002, table.Rows[1]["ResidualX"]);
            Assert.Equal(200.0, table.Rows[1]["Chainage"]);
            Assert.Equal(600.0, table.Rows[2]["Chainage"]);
            // P1 was never given control values, so its ControlX cell stays DBNull.
            Assert.Equal(DBNull.Value, table.Rows[0]["ControlX"]);

            // An ID with no row gets one row, once.
            data.AddControl("new", 1, 1, 1);
            data.AddResidual("new", 0, 0, 0);
            // Three rows plus one for "new" gives four, so the residual for "new" reused the row
            // that AddControl made.
            Assert.Equal(4, table.Rows.Count);

            // Bound to a grid, the model shows its table.
            Assert.Equal(4, ((IListSource)data).GetList().Count);
        }
    }
}
