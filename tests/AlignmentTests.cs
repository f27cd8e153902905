/*
 * Tests for horizontal alignment geometry, vertical profiles, cant, NST file round trips, LandXML
 * import and error handling, built from small hand-made alignments whose expected values can be
 * worked out by hand. The helpers Element and Locate build a single-element horizontal alignment
 * and look up chainage and offset, failing the test if the lookup is refused. Clothoid gives
 * independent coordinates on a clothoid from its series, so spiral results are checked against a
 * separate calculation rather than against the code under test. Each test gets a fresh temporary
 * folder from the constructor, and Dispose deletes it with everything in it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BELMETO.Export;
using BELMETO.Import;
using BELMETO.Models;
using Xunit;

namespace PrileLin.Tests
{
    public class AlignmentTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" format makes each folder name unique; xUnit creates a new instance for
        /// every test, so tests never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "AlignmentTests" + Guid.NewGuid().ToString("N"));

        public AlignmentTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>One element from x, y on the bearing, ending at the length.</summary>
        private static Alignment Element(double x, double y, double bearing, double radius, double endRadius, double length)
        {
            // The geometry (start point, bearing, start and end radius) sits on the first entry,
            // and the second entry only marks, by its Chainage, where that element ends; radius 0
            // stands for a straight, as the straight test's radius assertion shows.
            Alignment alignment = new Alignment();
            alignment.Horizontal.Elements.Add(new HorizontalElement { X = x, Y = y, Bearing = bearing, Radius = radius, EndRadius = endRadius });
            alignment.Horizontal.Elements.Add(new HorizontalElement { Chainage = length });
            return alignment;
        }

        /// <summary>
        /// A clothoid from straight to the radius at its length, turning right from north at the
        /// origin, by its series: the point at l and the offset distance to the right there.
        /// </summary>
        private static Point2D Clothoid(double radius, double length, double l, double offset)
        {
            // a2 is the clothoid parameter squared, R times L; with R = 100 and L = 50 it is 5000,
            // and the radius at distance l is a2 / l, so 200 at l = 25.
            double a2 = radius * length;
            // along and across are the first terms of the Fresnel series for the distance forward
            // and the distance to the right after a run l along the curve.
            double along = l - Math.Pow(l, 5) / (40 * a2 * a2) + Math.Pow(l, 9) / (3456 * Math.Pow(a2, 4)) - Math.Pow(l, 13) / (599040 * Math.Pow(a2, 6));
            double across = Math.Pow(l, 3) / (6 * a2) - Math.Pow(l, 7) / (336 * Math.Pow(a2, 3)) + Math.Pow(l, 11) / (42240 * Math.Pow(a2, 5));
            // At l = 50 the tangent has turned 2500 / 10000 = 0.25 rad, which is why the NST test
            // gives the following arc a bearing of 0.25.
            double bearing = l * l / (2 * a2);
            // Heading north, X is east and Y is north; the offset is applied along the right-hand
            // normal of the turned tangent, (cos b, -sin b).
            return new Point2D(across + offset * Math.Cos(bearing), along - offset * Math.Sin(bearing));
        }

        private static AlignmentVector5 Locate(Alignment alignment, double x, double y)
        {
            AlignmentVector5 result = new AlignmentVector5();
            // Asserting the boolean makes a point the alignment refuses fail here, rather than
            // letting the test read a default vector.
            Assert.True(alignment.Horizontal.GetChainageAndOffset(new Point2D(x, y), ref result));
            return result;
        }

        [Fact]
        public void ChainageAndOffsetOnStraightArcAndSpiral()
        {
            // Straight east: south of it is right.
            Alignment straight = Element(1000, 2000, Math.PI / 2, 0, 0, 100);
            // A bearing of pi/2 is east, so bearings run clockwise from north; (1030, 1996) is 30
            // along and 4 south, that is 4 to the right, giving a positive offset.
            AlignmentVector5 v = Locate(straight, 1030, 1996);
            Assert.Equal(30, v.chainage, 9);
            Assert.Equal(4, v.offset, 9);
            Assert.Equal(0, v.radius);
            // A negative offset is to the left, so -4 moves north to Y = 2004.
            Point2D p = straight.Horizontal.CoordsAtChAndOffset(30, -4);
            Assert.Equal(1030, p.X, 9);
            Assert.Equal(2004, p.Y, 9);

            // Arc of radius 50 to the right, heading east from (0, 0): its centre is (0, -50).
            Alignment arc = Element(0, 0, Math.PI / 2, 50, 50, 50 * Math.PI / 2);
            double angle = Math.PI / 4;
            // The point lies 45 from the centre, 5 inside a right-hand curve, so its offset is +5
            // and its chainage is the arc 50 * pi/4, about 39.27.
            v = Locate(arc, 45 * Math.Sin(angle), -50 + 45 * Math.Cos(angle));
            Assert.Equal(50 * angle, v.chainage, 9);
            Assert.Equal(5, v.offset, 9);
            Assert.Equal(50, v.radius, 9);
            // A quarter turn of radius 50 ends due east of the centre at (50, -50).
            p = arc.Horizontal.CoordsAtChAndOffset(50 * Math.PI / 2, 0);
            Assert.Equal(50, p.X, 9);
            Assert.Equal(-50, p.Y, 9);

            // Clothoid from straight to radius 100 over 50, turning right from north.
            Alignment spiral = Element(0, 0, 0, 0, 100, 50);
            // At l = 25 the radius is 5000 / 25 = 200; the tolerance is six places because the
            // series is truncated.
            Point2D q = Clothoid(100, 50, 25, -3);
            v = Locate(spiral, q.X, q.Y);
            Assert.Equal(25, v.chainage, 6);
            Assert.Equal(-3, v.offset, 6);
            Assert.Equal(200, v.radius, 6);
            p = spiral.Horizontal.CoordsAtChAndOffset(50, 2);
            q = Clothoid(100, 50, 50, 2);
            Assert.Equal(q.X, p.X, 6);
            Assert.Equal(q.Y, p.Y, 6);
        }

        [Fact]
        public void OffTheEndsThereIsNoChainage()
        {
            // East 100 then north 100: outside the corner the corner itself is nearest.
            Alignment alignment = new Alignment();
            // The point (103, -4) is past the end of the first leg but before the start of the
            // second, so the corner (100, 0) is nearest: 3 across and 4 down make a distance of 5
            // at chainage 100.
            alignment.LineToString(new List<Point3D> { new Point3D(0, 0, 0), new Point3D(100, 0, 0), new Point3D(100, 100, 0) }, "L.nst");
            AlignmentVector5 v = Locate(alignment, 103, -4);
            Assert.Equal(100, v.chainage, 9);
            Assert.Equal(5, v.offset, 9);

            // The points before the start and beyond the end give false and must leave the passed
            // vector's chainage of 7 as it was; an alignment with no elements gives false too.
            AlignmentVector5 unchanged = new AlignmentVector5 { chainage = 7 };
            Assert.False(alignment.Horizontal.GetChainageAndOffset(new Point2D(-5, -1), ref unchanged));
            Assert.False(alignment.Horizontal.GetChainageAndOffset(100.5, 105, ref unchanged));
            Assert.Equal(7, unchanged.chainage);
            Assert.False(new Alignment().Horizontal.GetChainageAndOffset(0, 0, ref unchanged));
        }

        [Fact]
        public void LevelAndGradeOnAVerticalCurve()
        {
            Vertical vertical = new Alignment().Vertical;
            // With no vertical elements, -999 is returned to mean that there is no level.
            Assert.Equal(-999, vertical.GradeLevel(10));
            vertical.Elements.Add(new VerticalElement { Chainage = 0, Level = 100 });
            vertical.Elements.Add(new VerticalElement { Chainage = 100, Level = 102, Length = 40 });
            vertical.Elements.Add(new VerticalElement { Chainage = 200, Level = 99 });

            // Grades +2% and -3%; the curve runs from 80 to 120.
            Assert.Equal(101.75, vertical.GradeLevel(100, out double grade), 9);
            Assert.Equal(-0.005, grade, 9);
            Assert.Equal(101.7375, vertical.GradeLevel(90, out grade), 9);
            Assert.Equal(0.0075, grade, 9);
            Assert.Equal(101, vertical.GradeLevel(50, out grade), 9);
            Assert.Equal(0.02, grade, 9);
            Assert.Equal(100.5, vertical.GradeLevel(150), 9);
            // Beyond the last PVI the level continues at -3%: 99 - 0.03 * 50 = 97.5.
            Assert.Equal(97.5, vertical.GradeLevel(250, out grade), 9);
            Assert.Equal(-0.03, grade, 9);
        }

        [Fact]
        public void CantRunsLinearlyBetweenItsValues()
        {
            Alignment alignment = new Alignment();
            // With no cant stations the cant is 0.
            Assert.Equal(0, alignment.GetCantAtChainage(10));
            alignment.CantStations.Add(new CantStation { Chainage = 100, Cant = 0 });
            alignment.CantStations.Add(new CantStation { Chainage = 150, Cant = 0.15 });
            alignment.CantStations.Add(new CantStation { Chainage = 300, Cant = 0.15 });
            alignment.CantStations.Add(new CantStation { Chainage = 350, Cant = 0.05 });
            // Cant is interpolated linearly: 125 is halfway from 0 to 0.15, and 325 halfway from
            // 0.15 to 0.05. Before the first station 0 is expected, and after the last station its
            // value 0.05.
            Assert.Equal(0.075, alignment.GetCantAtChainage(125), 9);
            Assert.Equal(0.15, alignment.GetCantAtChainage(200), 9);
            Assert.Equal(0.1, alignment.GetCantAtChainage(325), 9);
            Assert.Equal(0, alignment.GetCantAtChainage(50), 9);
            Assert.Equal(0.05, alignment.GetCantAtChainage(400), 9);
        }

        [Fact]
        public void NstFileIsReadAsItIsWritten()
        {
            // As LineToStringMode saves a line.
            string path = Path.Combine(folder, "Kerb.nst");
            Alignment saved = new Alignment();
            // The second and third points share a plan position, and only three horizontal
            // elements are expected, ending at chainage 200. The level 11.5 at 150 lies midway
            // between 12 at chainage 100 and 11 at 200, so the second point's level of 13 plays no
            // part in the profile.
            saved.LineToString(new List<Point3D> { new Point3D(0, 0, 10), new Point3D(100, 0, 12), new Point3D(100, 0, 13), new Point3D(100, 100, 11) }, path);
            saved.SaveNST(path);

            Alignment read = new Alignment();
            read.LoadNST(path);
            // The string name is the file name without its extension, and Directory() returns the
            // folder holding the file.
            Assert.Equal("Kerb", read.StringName);
            Assert.Equal(path, read.StringFile);
            Assert.Equal(folder, read.Directory());
            Assert.Equal(3, read.Horizontal.Elements.Count);
            Assert.Equal(200, read.Horizontal.Elements[2].Chainage, 9);
            AlignmentVector5 v = Locate(read, 50, -3);
            Assert.Equal(50, v.chainage, 9);
            Assert.Equal(3, v.offset, 9);
            Assert.Equal(11, read.Vertical.GradeLevel(50), 9);
            Assert.Equal(11.5, read.Vertical.GradeLevel(150), 9);
            List<Point3D> drawn = new List<Point3D>();
            read.CalcDrawCoords(drawn, 10);
            // 21 drawn points are the 200 length at a spacing of 10 plus the end point; drawn[5]
            // sits at chainage 50, level 11, and drawn[20] at the end (100, 100).
            Assert.Equal(21, drawn.Count);
            Assert.Equal(11, drawn[5].Z, 9);
            Assert.Equal(100, drawn[20].Y, 9);
            Assert.Equal(201, read.Coords.Count);

            // Arcs, spirals, vertical curves and cant go through the file unchanged.
            Alignment curved = Element(0, 0, 0, 0, 100, 50);
            // The second element is an arc of radius 100 that starts at the clothoid's end point,
            // with the 0.25 bearing turned there, and runs to chainage 80.
            curved.Horizontal.Elements[1].Radius = curved.Horizontal.Elements[1].EndRadius = 100;
            curved.Horizontal.Elements[1].Bearing = 0.25;
            curved.Horizontal.Elements[1].X = Clothoid(100, 50, 50, 0).X;
            curved.Horizontal.Elements[1].Y = Clothoid(100, 50, 50, 0).Y;
            curved.Horizontal.Elements.Add(new HorizontalElement { Chainage = 80 });
            curved.Vertical.Elements.Add(new VerticalElement { Chainage = 0, Level = 100 });
            curved.Vertical.Elements.Add(new VerticalElement { Chainage = 40, Level = 101, Length = 20 });
            curved.Vertical.Elements.Add(new VerticalElement { Chainage = 80, Level = 100 });
            curved.CantStations.Add(new CantStation { Chainage = 0, Cant = 0 });
            curved.CantStations.Add(new CantStation { Chainage = 50, Cant = 0.1 });
            string curvedPath = Path.Combine(folder, "Curved.nst");
            curved.SaveNST(curvedPath);
            read = new Alignment();
            read.LoadNST(curvedPath);
            AlignmentVector5 expected = Locate(curved, 40, 60);
            v = Locate(read, 40, 60);
            // Twelve places show that the saved file keeps values to full precision; the cant at
            // 30 is 0.1 * 30 / 50 = 0.06.
            Assert.Equal(expected.chainage, v.chainage, 12);
            Assert.Equal(expected.offset, v.offset, 12);
            Assert.Equal(100, v.radius, 9);
            Assert.Equal(curved.Vertical.GradeLevel(35), read.Vertical.GradeLevel(35), 12);
            Assert.Equal(0.06, read.GetCantAtChainage(30), 12);
        }

        [Fact]
        public void LandXMLSurfacesAndAlignmentAreRead()
        {
            // Two squares 10 x 10 at levels 10 and 12; an alignment east along a line, then a
            // clothoid to radius 100 to the right, with a vertical curve and cant.
            Point2D spiral = Clothoid(100, 50, 50, 0);
            // LandXML coordinates are given northing first, so the line from (2000 1000) to (2000
            // 1100) runs east along Y = 2000 for 100 from station 500, and the spiral covers 600
            // to 650. The spiral end maps the clothoid helper's north-based frame a quarter turn
            // clockwise: its X becomes a decrease in northing, and its Y an increase in easting.
            string xml = string.Format(CultureInfo.InvariantCulture, @"<?xml version=""1.0""?>
<LandXML xmlns=""http://www.landxml.org/schema/LandXML-1.2"" version=""1.2"">
  <Surfaces>
    <Surface name=""Existing""><Definition surfType=""TIN"">
      <Pnts><P id=""1"">0 0 10</P><P id=""2"">0 10 10</P><P id=""3"">10 10 10</P><P id=""4"">10 0 10</P></Pnts>
      <Faces><F>1 2 3</F><F>1 3 4</F><F i=""1"">2 3 4</F></Faces>
    </Definition></Surface>
    <Surface name=""Design""><Definition surfType=""TIN"">
      <Pnts><P id=""a"">0 0 12</P><P id=""b"">0 10 12</P><P id=""c"">10 10 12</P><P id=""d"">10 0 12</P></Pnts>
      <Faces><F>a b c</F><F>a c d</F></Faces>
    </Definition></Surface>
  </Surfaces>
  <Alignments>
    <Alignment name=""Main"" staStart=""500"">
      <CoordGeom>
        <Line><Start>2000 1000</Start><End>2000 1100</End></Line>
        <Spiral length=""50"" radiusStart=""INF"" radiusEnd=""100"" rot=""cw"" spiType=""clothoid"">
          <Start>2000 1100</Start><PI>2000 1130</PI><End>{0} {1}</End></Spiral>
      </CoordGeom>
      <Profile><ProfAlign name=""Design"">
        <PVI>500 20</PVI><ParaCurve length=""40"">600 22</ParaCurve><PVI>700 19</PVI>
      </ProfAlign></Profile>
      <Cant name=""Main"" gauge=""1.435""><CantStation station=""500"" appliedCant=""0"" curvature=""ccw""/><CantStation station=""600"" appliedCant=""150"" curvature=""ccw""/></Cant>
    </Alignment>
  </Alignments>
</LandXML>", 2000 - spiral.X, 1100 + spiral.Y);
            string path = Path.Combine(folder, "Site.xml");
            File.WriteAllText(path, xml);

            LandXMLImport.ModelImport import = new LandXMLImport().Import(path);
            Assert.Equal(2, import.Models.Count);
            DTM existing = import.Models[0];
            Assert.Equal("Existing", existing.Name);
            // The third face carries i="1", which marks it as invisible, so only 2 triangles are
            // expected; the Design surface checks that point ids need not be numbers.
            Assert.Equal(2, existing.Triangles.Count);
            Assert.Equal(10, existing.CalcLevelFromTriangles(2, 7), 9);
            Assert.Equal(-999, existing.CalcLevelFromTriangles(11, 7));
            // Two 10 x 10 squares, 2 apart in level, give a fill of 100 * 2 = 200.
            Assert.Equal(200, existing.CalculateVolume(import.Models[1]).Fill, 6);

            Alignment main = Assert.Single(import.Geometry);
            Assert.Equal("Main", main.StringName);
            Assert.Equal(650, main.Horizontal.Elements[2].Chainage, 9);
            // Northing, easting: the line runs east at Y = 2000.
            AlignmentVector5 v = Locate(main, 1040, 2001);
            Assert.Equal(540, v.chainage, 9);
            Assert.Equal(-1, v.offset, 9);
            // The spiral starts east: its right is south.
            Point2D q = Clothoid(100, 50, 25, 1.5);
            // Chainage 600 + 25 = 625, and the offset of 1.5 to the right is kept through the
            // rotated frame.
            v = Locate(main, 1100 + q.Y, 2000 - q.X);
            Assert.Equal(625, v.chainage, 6);
            Assert.Equal(1.5, v.offset, 6);
            // The profile repeats the earlier +2% / -3% shape, so the PVI level is 22 - 0.25 =
            // 21.75. The applied cant of 150 at 600 is expected as 0.15, so 550 lies halfway at
            // 0.075, and the expected value is negative with curvature ccw.
            Assert.Equal(21.75, main.Vertical.GradeLevel(600), 9);
            Assert.Equal(-0.075, main.GetCantAtChainage(550), 9);
        }

        [Fact]
        public void BadOrMissingFilesGiveTheCallersError()
        {
            string missing = Path.Combine(folder, "Missing.nst");
            // ThrowsAny accepts any IOException subtype, such as a file-not-found exception. Text
            // without an NST layout, or a horizontal section with a single element, raises
            // InvalidDataException.
            Assert.ThrowsAny<IOException>(() => new Alignment().LoadNST(missing));
            string text = Path.Combine(folder, "Text.nst");
            File.WriteAllText(text, "not an alignment\n");
            Assert.Throws<InvalidDataException>(() => new Alignment().LoadNST(text));
            File.WriteAllText(text, "[horizontal]\n0,0,0,0,0,0\n");
            Assert.Throws<InvalidDataException>(() => new Alignment().LoadNST(text));

            // Import returns null for a missing file, for a file that is not XML, and for a face
            // that refers to points 2 and 3, which are never defined.
            Assert.Null(new LandXMLImport().Import(Path.Combine(folder, "Missing.xml")));
            Assert.Null(new LandXMLImport().Import(text));
            string badFace = Path.Combine(folder, "BadFace.xml");
            File.WriteAllText(badFace, "<LandXML><Surfaces><Surface><Definition><Pnts><P id=\"1\">0 0 1</P></Pnts><Faces><F>1 2 3</F></Faces></Definition></Surface></Surfaces></LandXML>");
            Assert.Null(new LandXMLImport().Import(badFace));

            List<Point3D> points = new List<Point3D> { new Point3D(1, 2, 0.5), new Point3D(-1, 2, 0.2) };
            Bounds bounds = new Bounds(new Point3D(-2, 0, 0), new Point3D(2, 4, 1));
            // Export reports false when the target folder does not exist. On success it writes the
            // header, a layers section and one quoted line per point with three decimals, in the
            // order given.
            Assert.False(ExportLongSection.ExportToLongSection("L", Path.Combine(folder, "No", "Section.lsc"), points, bounds, LongSectionSort.RADIALLY));
            string lsc = Path.Combine(folder, "Section.lsc");
            Assert.True(ExportLongSection.ExportToLongSection("L", lsc, points, bounds, LongSectionSort.RADIALLY));
            Assert.Equal(new[] { ";BELMETO Long Section File", "[layers]", "L =", "[points]", "\"L\",1.000,2.000,0.500", "\"L\",-1.000,2.000,0.200" }, File.ReadAllLines(lsc));
        }
    }
}
