using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using BELMETO.Export;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Services;
using BELMETO.Settings;
using Xunit;

namespace PrileLin.Tests
{
    /// <summary>
    /// Sections through a synthetic tunnel: a straight alignment due north from 1000, 5000 at
    /// level 50, and round it a tunnel of radius 3 about an axis 2 m above the alignment, with
    /// two bulges of 0.3 sin 3a (a the angle from the right, over 0 to 60 and 180 to 240 degrees)
    /// and two dents of 0.2 sin 3a (over 90 to 150 and 270 to 330 degrees), scanned in rings
    /// every 0.05 m of chainage with a point every half degree.
    /// </summary>
    public class CrossSectionTests : IDisposable
    {
        /// <summary>The tunnel settings the calculations read, as the program's options give them.</summary>
        private class TunnelOptions : ITunnelSettings
        {
            public int BestFitMethod { get; set; }
            public bool HoldVerticalAlignment { get; set; }
            public bool ApplyCurveFitting { get; set; }
            public double StepSize { get; set; }
            public double ExcludeClearences { get; set; } = 1e20;
            public double Gauge { get; set; }
        }

        private readonly string folder = Path.Combine(Path.GetTempPath(), "crosssection-" + Guid.NewGuid().ToString("N"));

        public CrossSectionTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static double TunnelRadius(double angle)
        {
            double a = angle % Math.PI;
            if (a <= Math.PI / 3)
            {
                return 3 + 0.3 * Math.Sin(3 * a);
            }
            if (a >= Math.PI / 2 && a <= 5 * Math.PI / 6)
            {
                return 3 - 0.2 * Math.Sin(3 * (a - Math.PI / 2));
            }
            return 3;
        }

        private static Alignment Alignment()
        {
            Alignment alignment = new Alignment();
            alignment.Horizontal.Elements.Add(new HorizontalElement { Chainage = 0, X = 1000, Y = 5000, Bearing = 0 });
            alignment.Horizontal.Elements.Add(new HorizontalElement { Chainage = 100, X = 1000, Y = 5100, Bearing = 0 });
            alignment.Vertical.Elements.Add(new VerticalElement { Chainage = 0, Level = 50 });
            alignment.Vertical.Elements.Add(new VerticalElement { Chainage = 100, Level = 50 });
            return alignment;
        }

        /// <summary>
        /// A shape control with one circular design shape of radius 3 about an axis 2 m above the
        /// alignment and axisX across.
        /// </summary>
        private static ShapeControl Control(double axisX)
        {
            Shape circle = new Shape();
            circle.Elements.Add(new ShapeElement { StartX = -3, StartY = 2, EndX = 3, EndY = 2, Radius = 3 });
            circle.Elements.Add(new ShapeElement { StartX = 3, StartY = 2, EndX = -3, EndY = 2, Radius = 3 });
            circle.config.CenterOffsetX = axisX;
            circle.config.CenterOffsetY = 2;
            return new ShapeControl
            {
                Shapes = new Dictionary<string, Shape> { { "circle.shp", circle } },
                ShapeItems = new List<ShapeControlItem> { new ShapeControlItem { Chainage = 0, Design = "circle.shp" } }
            };
        }

        /// <summary>
        /// The tunnel rings from chainage 39.5 to 40.5 and two stray points at chainage 80, made
        /// into an octree project.
        /// </summary>
        private Octree Tunnel()
        {
            string bin = Path.Combine(folder, "tunnel.bin");
            BinPointWriter writer = new BinPointWriter(bin);
            Bounds bounds = new Bounds();
            void Write(double x, double y, double z)
            {
                writer.Write(x, y, z, 10, 20, 30, 40);
                bounds.Update(x, y, z);
            }
            for (int ring = -10; ring <= 10; ring++)
            {
                for (int step = 0; step < 720; step++)
                {
                    double angle = step * Math.PI / 360;
                    double radius = TunnelRadius(angle);
                    Write(1000 + radius * Math.Cos(angle), 5040 + ring * 0.05, 52 + radius * Math.Sin(angle));
                }
            }
            Write(1003, 5080, 52);
            Write(1000, 5080, 55);
            writer.WriteBounds(bounds);
            writer.Close();

            string project = Path.Combine(folder, "tunnel.nrgpc");
            Converter converter = new Converter(Path.Combine(folder, "tunnel") + Path.DirectorySeparatorChar, "tunnel.nrgpc", project, new List<string> { bin });
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            DoWorkEventArgs e = new DoWorkEventArgs(null);
            converter.Convert(worker, ref e);
            Octree octree = new Octree(project);
            octree.LoadStateFromDisk();
            return octree;
        }

        /// <summary>
        /// A section square to the alignment at the chainage, 20 m wide and 0.12 m thick, cut as
        /// the program cuts its chainage sections: the right end first.
        /// </summary>
        private static CrossSection Section(Alignment alignment, double chainage)
        {
            CrossSection section = new CrossSection();
            section.GenerateBoundsFromLineAndSweepDistance(alignment.Horizontal.CoordsAtChAndOffset(chainage, 10), alignment.Horizontal.CoordsAtChAndOffset(chainage, -10), 0.12);
            section.Chainage = chainage;
            return section;
        }

        [Fact]
        public void TunnelSectionGivesClosestPointBestFitAndClearances()
        {
            Octree octree = Tunnel();
            Alignment alignment = Alignment();
            CrossSection section = Section(alignment, 40);
            Assert.Equal(Math.PI / 2, section.Bearing, 1e-9);

            // A ray from the tunnel axis, up 30 degrees to the right: it meets the wall at the top
            // of the first bulge, 3.3 from the axis.
            Ray ray = new Ray { Origin = new Point3D(1000, 5040, 52), End = new Point3D(1000 + Math.Cos(Math.PI / 6), 5040, 52 + Math.Sin(Math.PI / 6)) };
            ray.Direction = ray.End - ray.Origin;
            double distance = double.MaxValue;
            BackgroundWorker worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            Assert.True(octree.Root.GetSectionWithClosest(ray, ref section, ref distance, ref worker, new DoWorkEventArgs(null)));
            Assert.Equal(1000 + 3.3 * Math.Cos(Math.PI / 6), section.ClosestPoint.X, 1e-3);
            Assert.Equal(5040, section.ClosestPoint.Y, 1e-3);
            Assert.Equal(53.65, section.ClosestPoint.Z, 1e-3);

            // Three rings lie in the section, in section coordinates: X east from the centre, Y
            // the level, Z the offset across, towards the south.
            Assert.Equal(3 * 720, section.OriginalPoints.Count);
            Assert.All(section.OriginalPoints, p => Assert.True(Math.Abs(p.Z) < 0.06));
            Assert.Equal(49, section.SectionBounds.Min.Y, 1e-3);
            Assert.Equal(55, section.SectionBounds.Max.Y, 1e-3);

            // The same point picked on the section, with a ray into its plane.
            section.CalculationPoints = section.OriginalPoints;
            Ray pick = new Ray { Origin = new Point3D(2.858, 53.65, 1), End = new Point3D(2.858, 53.65, -1) };
            pick.Direction = pick.End - pick.Origin;
            double x = 0, y = 0, z = 0;
            byte r = 0, g = 0, b = 0;
            int index = -1;
            Assert.True(section.FindClosestPointOnRay(pick, ref x, ref y, ref z, ref r, ref g, ref b, ref index));
            Assert.Equal(3.3 * Math.Cos(Math.PI / 6), x, 1e-3);
            Assert.Equal(53.65, y, 1e-3);
            Assert.Equal(30, b);
            Assert.Equal(section.CalculationPoints[index].Z, z);

            // Circle fit: by the half-turn symmetry the centre stays on the axis, 2 m above the
            // alignment; the radius is the mean distance, 3 + (2 x 0.3 - 2 x 0.2) x (2/3) / 2 pi.
            TunnelOptions settings = new TunnelOptions { BestFitMethod = BestFitMethod.Circle, StepSize = 0.01, ApplyCurveFitting = true, Gauge = 1.5 };
            section.GetSectionShapes(alignment, Control(0), settings);
            Assert.NotNull(section.DesignShape);
            Assert.Equal(0, section.StringCenter.X, 1e-9);
            Assert.Equal(50, section.StringCenter.Y, 1e-9);
            Assert.Equal(0, section.BestFitCenter.X, 1e-3);
            Assert.Equal(2, section.BestFitCenter.Y, 1e-3);
            Assert.Equal(3 + 0.2 * (2.0 / 3) / (2 * Math.PI), section.BestFitRadius, 1e-3);

            // Over- and underbreak: two bulges of (1/2) integral of ((3 + 0.3 sin 3a)^2 - 9) over
            // 0 to pi/3, each 0.6 + 0.09 pi / 12; two dents of 0.4 - 0.04 pi / 12.
            double overbreak = section.Clearances.Where(c => c.IsOverBreak).Sum(c => Geometry.CalcAreaOfAPolygon(c.Points));
            double underbreak = section.Clearances.Where(c => !c.IsOverBreak).Sum(c => Geometry.CalcAreaOfAPolygon(c.Points));
            Assert.Equal(2 * (0.6 + 0.09 * Math.PI / 12), overbreak, 2e-3);
            Assert.Equal(2 * (0.4 - 0.04 * Math.PI / 12), underbreak, 2e-3);

            // Offsets from the design: the bulge top lies 0.3 outside, the dent bottom 0.2 inside.
            Assert.Equal(section.CalculationPoints.Count, section.DesignOffsets.Count);
            Assert.Equal(0.3, section.DesignOffsets.Max(), 1e-3);
            Assert.Equal(-0.2, section.DesignOffsets.Min(), 1e-3);

            // A design shape 0.1 to the left of the tunnel: fitted onto the points, it moves back
            // by 0.1, and the fitted offsets are those of the tunnel again.
            section.GetSectionShapes(alignment, Control(-0.1), settings);
            section.CalculateBestFit(settings, true, BestFitMethod.Points);
            section.CalculateFittedShapes(alignment, Control(-0.1), settings);
            Assert.Equal(0.1, section.BestFitCenter.X, 1e-3);
            Assert.Equal(0, section.BestFitCenter.Y, 1e-3);
            Assert.Equal(0.3, section.FittedDesignOffsets.Max(), 1e-3);
            Assert.Equal(-0.2, section.FittedDesignOffsets.Min(), 1e-3);

            // No fit: nothing fitted.
            section.CalculateBestFit(settings, true, BestFitMethod.None);
            section.CalculateFittedShapes(alignment, Control(-0.1), settings);
            Assert.Empty(section.FittedDesignPoints);
            Assert.Empty(section.FittedDesignOffsets);
            Assert.Empty(section.BestFitCircle);
        }

        [Fact]
        public void SectionsWithTooFewPointsGiveNoFitAndNoPick()
        {
            Octree octree = Tunnel();
            Alignment alignment = Alignment();
            TunnelOptions settings = new TunnelOptions { BestFitMethod = BestFitMethod.Circle, StepSize = 0.01 };
            BackgroundWorker worker = new BackgroundWorker { WorkerSupportsCancellation = true };

            // Two stray points: on the design circle, but too few for a circle or an outline.
            CrossSection two = Section(alignment, 80);
            Assert.True(octree.Root.GetSectionWithoutClosest(ref two, ref worker, new DoWorkEventArgs(null), alignment));
            Assert.Equal(2, two.OriginalPoints.Count);
            two.GetSectionShapes(alignment, Control(0), settings);
            Assert.NotNull(two.DesignShape);
            Assert.Equal(2, two.CalculationPoints.Count);
            Assert.All(two.DesignOffsets, offset => Assert.Equal(0, offset, 3));
            Assert.Empty(two.Clearances);
            Assert.Empty(two.BestFitCircle);
            Assert.Equal(0, two.BestFitRadius);
            Assert.Empty(two.FittedDesignOffsets);

            // No points at all: no pick, no fit, empty results.
            CrossSection empty = Section(alignment, 60);
            Assert.True(octree.Root.GetSectionWithoutClosest(ref empty, ref worker, new DoWorkEventArgs(null), alignment));
            empty.CalculationPoints = empty.OriginalPoints;
            double x = 0, y = 0, z = 0;
            byte r = 0, g = 0, b = 0;
            Assert.False(empty.FindClosestPointOnRay(new Ray { Origin = new Point3D(0, 50, 1), Direction = new Point3D(0, 0, -1) }, ref x, ref y, ref z, ref r, ref g, ref b));
            empty.GetSectionShapes(alignment, Control(0), settings);
            empty.CalculateBestFit(settings, true, BestFitMethod.Points);
            Assert.Empty(empty.CalculationPoints);
            Assert.Empty(empty.DesignOffsets);
            Assert.Empty(empty.Clearances);
            Assert.Equal(0, empty.BestFitCenter.X);
            Assert.False(empty.SectionBounds.IsValid);

            // A section off the alignment's chainages gets no shapes.
            CrossSection loose = new CrossSection();
            loose.GenerateBoundsFromPoints(1000, 5040, 20, 0.12, Math.PI / 2);
            loose.GetSectionShapes(alignment, Control(0), settings);
            Assert.Null(loose.DesignShape);
            Assert.False(Geometry.FitCircle(new List<Point2D> { new Point2D(0, 0), new Point2D(1, 1), new Point2D(2, 2) }, out double cx, out double cy, out double radius));
        }
    }
}
