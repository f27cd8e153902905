using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BELMETO.Maths;
using BELMETO.Models;
using Xunit;

namespace PrileLin.Tests
{
    public class ShapeTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ShapeTests" + Guid.NewGuid().ToString("N"));

        public ShapeTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A horseshoe 4 wide: floor, right wall 2 high, a half circle of radius 2 over the top
        /// (anticlockwise, centre 0, 2), left wall. Its length is 4 + 2 + 2 pi + 2.
        /// </summary>
        private const string Horseshoe = ";BELMETO Shape File\n[shape]\nlayer=Design\ncenteroffsetx=0.5\ncenteroffsety=2\napplycant=1\n"
            + "[elements]\n;startx,starty,endx,endy,radius\n-2,0,2,0,0\n2,0,2,2,0\n2,2,-2,2,-2\n-2,2,-2,0,0\n";

        private const string Square = "[shape]\n[elements]\n0,0,4,0,0\n4,0,4,4,0\n4,4,0,4,0\n0,4,0,0,0\n";

        private string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static List<Point2D> Polygon(params double[] xy)
        {
            List<Point2D> points = new List<Point2D>();
            for (int i = 0; i + 1 < xy.Length; i += 2)
            {
                points.Add(new Point2D(xy[i], xy[i + 1]));
            }
            return points;
        }

        private static void Near(double x, double y, double actualX, double actualY)
        {
            Assert.Equal(x, actualX, 6);
            Assert.Equal(y, actualY, 6);
        }

        [Fact]
        public void ShapeOnAlignmentWithAndWithoutCant()
        {
            Shape shape = new Shape(Write("H.SHP", Horseshoe), 1.507);
            // North from 1000, 2000; levels 100 at ch 0 and 102 at ch 200 (1%).
            Alignment alignment = new Alignment();
            alignment.Horizontal.Elements.Add(new HorizontalElement { Chainage = 0, X = 1000, Y = 2000, Bearing = 0 });
            alignment.Horizontal.Elements.Add(new HorizontalElement { Chainage = 200, X = 1000, Y = 2200, Bearing = 0 });
            alignment.Vertical.Elements.Add(new VerticalElement { Chainage = 0, Level = 100 });
            alignment.Vertical.Elements.Add(new VerticalElement { Chainage = 200, Level = 102 });

            // At ch 50 (level 100.5) the shape moves 0.5 right and up onto the level.
            Shape placed = shape.GetTansformedShape(alignment, 50);
            Near(-1.5, 100.5, placed.Elements[0].StartX, placed.Elements[0].StartY);
            Near(2.5, 102.5, placed.Elements[2].StartX, placed.Elements[2].StartY);
            Near(-1.5, 102.5, placed.Elements[2].EndX, placed.Elements[2].EndY);
            Assert.Equal(-2, placed.Elements[2].Radius);
            Near(-1.5, 100.5, placed.ShapeBounds.Min.X, placed.ShapeBounds.Min.Y);
            Near(2.5, 104.5, placed.ShapeBounds.Max.X, placed.ShapeBounds.Max.Y);
            Near(0.5, 2, placed.TunnelAxis.X, placed.TunnelAxis.Y);
            // The section plane is square to the alignment: offset -1.5 is 1.5 west.
            Point2D corner = alignment.Horizontal.CoordsAtChAndOffset(50, placed.Elements[0].StartX);
            Near(998.5, 2050, corner.X, corner.Y);

            // Cant 0.1507 on gauge 1.507: sin a = 0.1, cos a = sqrt(0.99); the shape turns
            // clockwise about the axis (0.5, 102.5), raising its left side.
            alignment.CantStations.Add(new CantStation { Chainage = 0, Cant = 0.1507 });
            alignment.CantStations.Add(new CantStation { Chainage = 200, Cant = 0.1507 });
            double cos = Math.Sqrt(0.99);
            Shape canted = shape.GetTansformedShape(alignment, 50);
            // Floor left corner: (-2, -2) from the axis goes to (-2 cos - 0.2, 0.2 - 2 cos).
            Near(0.5 - 2 * cos - 0.2, 102.5 + 0.2 - 2 * cos, canted.Elements[0].StartX, canted.Elements[0].StartY);
            // Arc start: (2, 0) from the axis goes to (2 cos, -0.2).
            Near(0.5 + 2 * cos, 102.3, canted.Elements[2].StartX, canted.Elements[2].StartY);
            // The arc still reaches 2 above the axis; the floor's right corner is now lowest.
            Assert.Equal(104.5, canted.ShapeBounds.Max.Y, 6);
            Assert.Equal(102.5 - 0.2 - 2 * cos, canted.ShapeBounds.Min.Y, 6);
        }

        [Fact]
        public void DistanceAndOffsetFromShape()
        {
            Shape shape = new Shape();
            shape.Elements.Add(new ShapeElement { StartX = -2, StartY = 0, EndX = 2, EndY = 0 });
            shape.Elements.Add(new ShapeElement { StartX = 2, StartY = 0, EndX = 2, EndY = 2 });
            shape.Elements.Add(new ShapeElement { StartX = 2, StartY = 2, EndX = -2, EndY = 2, Radius = -2 });
            shape.Elements.Add(new ShapeElement { StartX = -2, StartY = 2, EndX = -2, EndY = 0 });
            List<Point2D> outline = shape.ExplodeShape(0, 0, 0.1);
            double distance = 0, offset = 0;

            // Inside, 1 above the middle of the floor.
            shape.DistanceAndOffsetFromShape(0, 1, ref distance, ref offset);
            Assert.Equal(2, distance, 9);
            Assert.Equal(1, offset, 9);
            Assert.True(Geometry.InPoly2D(outline, 0, 1));

            // Outside, 1 right of the right wall.
            shape.DistanceAndOffsetFromShape(3, 1, ref distance, ref offset);
            Assert.Equal(5, distance, 9);
            Assert.Equal(1, offset, 9);
            Assert.False(Geometry.InPoly2D(outline, 3, 1));

            // 1 above the top of the arc: half way round it.
            shape.DistanceAndOffsetFromShape(0, 5, ref distance, ref offset);
            Assert.Equal(6 + Math.PI, distance, 9);
            Assert.Equal(1, offset, 9);

            // On the arc, 45 degrees round.
            shape.DistanceAndOffsetFromShape(Math.Sqrt(2), 2 + Math.Sqrt(2), ref distance, ref offset);
            Assert.Equal(6 + Math.PI / 2, distance, 9);
            Assert.Equal(0, offset, 9);
        }

        [Fact]
        public void OverAndUnderbreakAgainstDesignShape()
        {
            Shape design = new Shape(Write("S.SHP", Square), 1.507);

            // A strip 1..3 wide from -1 to 5 across the 4 x 4 design: overbreak 2 x 1 below and
            // above, underbreak 1 x 4 left and right. The design is cut every 0.5, so the strip's
            // sides run through design points.
            List<ClearancePolygon> strip = design.CalcClearances(Polygon(1, -1, 3, -1, 3, 5, 1, 5), 0.5);
            List<double> over = strip.Where(c => c.IsOverBreak).Select(c => Geometry.CalcAreaOfAPolygon(c.Points)).ToList();
            List<double> under = strip.Where(c => !c.IsOverBreak).Select(c => Geometry.CalcAreaOfAPolygon(c.Points)).ToList();
            Assert.Equal(2, over.Count);
            Assert.All(over, a => Assert.Equal(2, a, 5));
            Assert.Equal(2, under.Count);
            Assert.All(under, a => Assert.Equal(4, a, 5));

            // An outline inside the design, apart from it: one ring of underbreak, 16 - 4.
            List<ClearancePolygon> inside = design.CalcClearances(Polygon(1, 1, 3, 1, 3, 3, 1, 3), 0);
            ClearancePolygon ring = Assert.Single(inside);
            Assert.False(ring.IsOverBreak);
            Assert.Equal(12, Geometry.CalcAreaOfAPolygon(ring.Points), 9);
            List<Point2D> triangles = ring.CalcSolidFillTriangles();
            double filled = 0;
            for (int i = 0; i + 2 < triangles.Count; i += 3)
            {
                filled += Geometry.CalcAreaOfAPolygon(triangles.GetRange(i, 3));
            }
            Assert.Equal(12, filled, 9);
            // A hatch line across the middle keeps 0..1 and 3..4.
            List<Point2D> hatch = ring.CalcIntersectLines(Polygon(-10, 2, 10, 2));
            Assert.Equal(4, hatch.Count);
            Assert.Equal(2, hatch[1].X - hatch[0].X + hatch[3].X - hatch[2].X, 9);

            // An outline on the design's floor and sides, 1 higher: only the 4 x 1 overbreak.
            List<ClearancePolygon> floor = design.CalcClearances(Polygon(0, 0, 4, 0, 4, 5, 0, 5), 0);
            ClearancePolygon top = Assert.Single(floor);
            Assert.True(top.IsOverBreak);
            Assert.Equal(4, Geometry.CalcAreaOfAPolygon(top.Points), 5);
        }

        [Fact]
        public void ShapeControlExportThenImport()
        {
            Write("A.SHP", Horseshoe);
            Write("B.NRGSHP", Square);
            Write("notes.txt", "not a shape");
            ShapeControl control = new ShapeControl { X = 0, Y = 2, Angle = 10, LayerName = "Tunnel 1" };
            control.SetupShapes(folder, 1.507);
            Assert.Equal(new[] { "A.SHP", "B.NRGSHP" }, control.Shapes.Keys.OrderBy(k => k));
            // A shape made in code has no file to read back.
            control.Shapes.Add("C", new Shape());
            control.ShapeItems.Add(new ShapeControlItem { Chainage = 0, Design = "A.SHP", DynamicProfile = "None", MorphShape = true });
            control.ShapeItems.Add(new ShapeControlItem { Chainage = 100.25, Design = "B.NRGSHP", DynamicProfile = "C", MorphShape = false });
            control.ShapeItems.Add(new ShapeControlItem { Chainage = 1e20, Design = "None", DynamicProfile = "A.SHP", MorphShape = false });
            string file = Path.Combine(folder, "control.SHC");
            control.Export(file);

            ShapeControl read = new ShapeControl();
            read.Import(file, 1.435);
            Assert.Equal(2, read.Y);
            Assert.Equal(10, read.Angle);
            Assert.Equal("Tunnel 1", read.LayerName);
            Assert.Equal(new[] { "A.SHP", "B.NRGSHP" }, read.Shapes.Keys.OrderBy(k => k));
            Assert.Equal(4, read.Shapes["A.SHP"].Elements.Count);
            Assert.Equal(new[] { 0, 100.25, 1e20 }, read.ShapeItems.Select(i => i.Chainage));
            Assert.Equal(new[] { "A.SHP", "B.NRGSHP", "None" }, read.ShapeItems.Select(i => i.Design));
            // The row naming the shape that could not be read gets "None".
            Assert.Equal(new[] { "None", "None", "A.SHP" }, read.ShapeItems.Select(i => i.DynamicProfile));
            Assert.Equal(new[] { true, false, false }, read.ShapeItems.Select(i => i.MorphShape));
            Assert.NotNull(read.DesignShapeSegments);
        }

        [Fact]
        public void ScaledAndUnscaledCoordinatesAreInverse()
        {
            // A 20 x 10 box in 800 x 600 less 200: 30 pixels a unit (the height would allow 40),
            // centred on the picture.
            Bounds bounds = new Bounds(new Point3D(10, 100, 0), new Point3D(30, 110, 0));
            double sx = 0, sy = 0, x = 0, y = 0;
            Vector.CalcScaledCoords(800, 600, 20, 105, bounds, ref sx, ref sy, 200);
            Near(400, 300, sx, sy);
            Vector.CalcScaledCoords(800, 600, 30, 110, bounds, ref sx, ref sy, 200);
            Near(700, 150, sx, sy);

            Vector.CalcScaledCoords(800, 600, 12.3, 101.7, bounds, ref sx, ref sy, 200);
            Vector.CalcUnscaledCoords(800, 600, sx, sy, bounds, ref x, ref y, 200);
            Near(12.3, 101.7, x, y);
            Vector.CalcUnscaledCoords(800, 600, 123, 456, bounds, ref x, ref y, 200);
            Vector.CalcScaledCoords(800, 600, x, y, bounds, ref sx, ref sy, 200);
            Near(123, 456, sx, sy);
        }
    }
}
