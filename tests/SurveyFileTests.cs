/*
 * Runs each survey-file reader and writer of the library on small files built in the test, and
 * checks the points, labels, types and levels it gives back. The GPF test writes a model and reads
 * it back, and the others write polar, GENIO, shapefile and INI text for the readers. Each test
 * gets its own temporary folder: xUnit makes a new instance per test, the constructor creates the
 * folder and Dispose deletes it with all its files. Failed reads are expected to give a null
 * model, or an import with no models, rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BELMETO.Export;
using BELMETO.Import;
using BELMETO.Models;
using BELMETO.Services;
using IniParser.Model;
using IniParser.Parser;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;
using Xunit;
using AttributesTable = NetTopologySuite.Features.AttributesTable;
using ShapeFeature = NetTopologySuite.Features.Feature;

namespace PrileLin.Tests
{
    public class SurveyFileTests : IDisposable
    {
        /// <summary>
        /// The GUID in "N" form makes the folder name unique, so runs at the same time never share
        /// files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "SurveyFileTests" + Guid.NewGuid().ToString("N"));

        public SurveyFileTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Returns the full path, so a call can be passed straight to a reader.
        /// </summary>
        private string Write(string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Turns degrees into radians for Math.Sin and Math.Cos, so 180 gives π.
        /// </summary>
        private static double Rad(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        [Fact]
        public void GpfExportThenImportGivesTheSamePointsAndCodes()
        {
            DTM dtm = new DTM();
            // Coordinates with long fractions are compared exactly later, so the export must write
            // enough digits to restore each double.
            dtm.Points.Add(new DTMPoint(1000.125, 2000.5, 50.0625) { PointID = "1", PointLabel = "E1/ST" });
            dtm.Points.Add(new DTMPoint(1010.3333333333333, 2000.1, 50.7) { PointID = "2", PointLabel = "E1" });
            // A label with a space and a comma, and an empty label on a -999 level, must come back
            // unchanged.
            dtm.Points.Add(new DTMPoint(1005, 2005, 51) { PointID = "3", PointLabel = "TR KB1,old" });
            dtm.Points.Add(new DTMPoint(1006, 2006, -999) { PointID = "4", PointLabel = "" });
            // Only the first four points are expected back, so the false point and the Steiner
            // point must be dropped on export or import.
            dtm.Points.Add(new DTMPoint { Type = PointType.FalsePoint });
            dtm.Points.Add(new DTMPoint(1002, 2002, 50) { PointID = "Steiner1", Type = PointType.Steiner });

            // The export takes a path without an extension, and the reader opens it with ".gpf"
            // added and names the model after the file.
            Assert.True(DTMExports.ExportDtmToGPF(dtm, Path.Combine(folder, "model")));
            DTM read = SurveyFileReader.ImportNRGGPF(Path.Combine(folder, "model.gpf"));

            Assert.Equal("model.gpf", read.Name);
            Assert.Equal(4, read.Points.Count);
            for (int i = 0; i < 4; i++)
            {
                DTMPoint expected = dtm.Points[i];
                DTMPoint point = read.Points[i];
                // Every point read back is typed Coordinate, whatever its type was when exported.
                Assert.Equal(PointType.Coordinate, point.Type);
                Assert.Equal(expected.PointID, point.PointID);
                Assert.Equal(expected.PointLabel, point.PointLabel);
                Assert.Equal(new[] { expected.X, expected.Y, expected.Z }, new[] { point.X, point.Y, point.Z });
            }
        }

        [Fact]
        public void PolarSurveyFileReducesToCoordinates()
        {
            // Angles are ddd.mmss, so 270.3000 is 270°30'. The blank line and the second OS record
            // start a new setup.
            string path = Write("survey.pdf",
                "OS,STN1,,1000,2000,50,1.5\n" +
                "RS,STN2,,1000,2100,55,1.5\n" +
                "RO,STN2,,90.0000,90.0000,100,1.5\n" +
                "OB,101,E1,180.0000,90.0000,50,1.5\n" +
                "OB,102,TR,270.3000,85.0000,20,2.0\n" +
                "RO,STN2,,90.0000,90.0000,100,1.5\n" +
                "OB,104,,180.0000,90.0000,50,1.5\n" +
                "\n" +
                "OS,STN3,,1050,2000,50,1.6\n" +
                "AZ,AZ1,,10.0000\n" +
                "OB,103,,80.0000,90.0000,20,1.6\n");

            DTM dtm = SurveyFileReader.ImportNRGPDF(path);

            Assert.Equal(new[] { PointType.OccupiedStation, PointType.ReferenceStation, PointType.ReferenceObservation, PointType.Observation, PointType.Observation, PointType.ReferenceObservation, PointType.Observation, PointType.OccupiedStation, PointType.AzimuthCorrection, PointType.Observation },
                dtm.Points.Select(p => p.Type).ToArray());
            // Three setups: STN1 with its first backsight, the repeated RO, and STN3 with its
            // azimuth correction.
            Assert.Equal(3, dtm.StationSetups.Count);
            // The last field of the OS record, 1.5, lands in ObjectHeight.
            Assert.Equal(1.5, ((StationPoint)dtm.Points[0]).ObjectHeight);
            Assert.Equal("E1", dtm.Points[3].PointLabel);

            // Reference station due north read at 90°: observations turn by 270°.
            DTMPoint p101 = dtm.Points[3];
            // Reading 180 plus 270 gives bearing 90 (east), and zenith 90 over 50 gives (1050,
            // 2000). The level is 50 + 1.5 − 1.5.
            Assert.Equal(1050, p101.X, 6);
            Assert.Equal(2000, p101.Y, 6);
            Assert.Equal(50, p101.Z, 6);
            // A second backsight starts a setup on the same stations.
            Assert.Equal(1050, dtm.Points[6].X, 6);
            Assert.Equal(2000, dtm.Points[6].Y, 6);

            DTMPoint p102 = dtm.Points[4];
            // The horizontal distance is slope 20 × sin(zenith 85°). The bearing is 270.5 + 270 =
            // 540.5, which wraps to 180.5.
            double horizontal = 20 * Math.Sin(Rad(85));
            Assert.Equal(1000 + horizontal * Math.Sin(Rad(180.5)), p102.X, 6);
            Assert.Equal(2000 + horizontal * Math.Cos(Rad(180.5)), p102.Y, 6);
            // Level is station 50 plus instrument 1.5 plus the vertical part of the slope, minus
            // target height 2.0.
            Assert.Equal(50 + 1.5 + 20 * Math.Cos(Rad(85)) - 2.0, p102.Z, 6);

            // Second setup, oriented by its azimuth correction of 10°.
            DTMPoint p103 = dtm.Points[9];
            // Reading 80 plus correction 10 is bearing 90, so 20 east of STN3 at (1050, 2000)
            // gives (1070, 2000).
            Assert.Equal(1070, p103.X, 6);
            Assert.Equal(2000, p103.Y, 6);
            Assert.Equal(50, p103.Z, 6);
        }

        [Fact]
        public void GenioStringsBecomeCodedPoints()
        {
            // Each 080 record starts string E001, followed by 3D23.17 rows with Fortran D
            // exponents. Points with zero X and Y are not returned as points, and 999 ends the
            // data.
            string path = Write("strings.txt",
                "GENIO SURVEY\n" +
                "*** survey strings\n" +
                "001FORMAT(3D23.17)\n" +
                "003,ORDR,4=1,1,2,3,\n" +
                "080,E001,    ,5=       0.0,       0.0,100007703\n" +
                "0.10000000000000000D+040.20000000000000000D+040.50250000000000000D+02\n" +
                "0.10100000000000000D+040.20000000000000000D+040.50500000000000000D+02\n" +
                "0.00000000000000000D+000.00000000000000000D+000.50500000000000000D+02\n" +
                "080,E001,    ,5=       0.0,       0.0,100007703\n" +
                "0.10000000000000000D+040.20100000000000000D+040.51000000000000000D+02\n" +
                "0.10100000000000000D+040.20100000000000000D+04-.99900000000000000D+03\n" +
                "0.00000000000000000D+000.00000000000000000D+00-.99900000000000000D+03\n" +
                "999\n" +
                "FINISH\n");

            LandXMLImport.ModelImport import = new MXGENIOImporter().ImportGENIO(path);

            DTM dtm = Assert.Single(import.Models);
            // The first point of each string gets the "/ST" suffix, so the two strings stay apart
            // in one model.
            Assert.Equal(new[] { "E001/ST", "E001", "E001/ST", "E001" }, dtm.Points.Select(p => p.PointLabel));
            Assert.Equal(new[] { 1000.0, 1010, 1000, 1010 }, dtm.Points.Select(p => p.X));
            Assert.Equal(new[] { 2000.0, 2000, 2010, 2010 }, dtm.Points.Select(p => p.Y));
            // A -999 level is kept as a point level, not dropped.
            Assert.Equal(new[] { 50.25, 50.5, 51, -999 }, dtm.Points.Select(p => p.Z));

            // Codes beginning with 'E' map to a line feature matching "E*". Interpreting then
            // splits E001 at each "/ST" into two strings of two points.
            dtm.SetupFeatures(new Dictionary<char, List<Feature>> { ['E'] = new List<Feature> { new LineFeature { Code = "E*", FieldCode = "EDGE" } } }, null);
            dtm.InterpretFeatures();
            List<LineFeatureItem> strings = dtm.LineFeatures["EDGE"].FeatureItems["E001"];
            Assert.Equal(2, strings.Count);
            Assert.All(strings, s => Assert.Equal(2, s.Points.Count));
        }

        [Fact]
        public void ShapefilePointsAndLinesKeepTheirLevels()
        {
            // Builds the attribute table each shapefile feature needs.
            AttributesTable Id(int id) => new AttributesTable { { "id", id } };
            string points = Path.Combine(folder, "spot levels.shp");
            Shapefile.WriteAllFeatures(new[]
            {
                new ShapeFeature(new Point(new CoordinateZ(1, 2, 3)), Id(1)),
                new ShapeFeature(new Point(new CoordinateZ(4, 5, 6)), Id(2)),
            }, points);
            string lines = Path.Combine(folder, "kerb.shp");
            Shapefile.WriteAllFeatures(new[]
            {
                new ShapeFeature(new LineString(new Coordinate[] { new CoordinateZ(0, 0, 10), new CoordinateZ(5, 0, 11), new CoordinateZ(10, 0, 12) }), Id(1)),
            }, lines);
            string rings = Path.Combine(folder, "pond.shp");
            Shapefile.WriteAllFeatures(new[]
            {
                new ShapeFeature(new NetTopologySuite.Geometries.Polygon(new LinearRing(new Coordinate[] { new CoordinateZ(0, 0, 1), new CoordinateZ(0, 4, 2), new CoordinateZ(4, 4, 3), new CoordinateZ(0, 0, 1) })), Id(1)),
            }, rings);

            DTM spots = new ESRIReader().ReadFile(points);
            // Labels come from the file name, with the space turned into an underscore, and point
            // files give no "/ST".
            Assert.Equal(new[] { "spot_levels", "spot_levels" }, spots.Points.Select(p => p.PointLabel));
            Assert.Equal(new[] { 3.0, 6 }, spots.Points.Select(p => p.Z));

            DTM kerb = new ESRIReader().ReadFile(lines);
            // A line's first vertex starts a string, and each later vertex continues it.
            Assert.Equal(new[] { "kerb/ST", "kerb", "kerb" }, kerb.Points.Select(p => p.PointLabel));
            Assert.Equal(new[] { 10.0, 11, 12 }, kerb.Points.Select(p => p.Z));
            kerb.SetupFeatures(new Dictionary<char, List<Feature>> { ['K'] = new List<Feature> { new LineFeature { Code = "KERB", FieldCode = "KERB" } } }, null);
            kerb.InterpretFeatures();
            Assert.Equal(3, Assert.Single(kerb.LineFeatures["KERB"].FeatureItems["KERB"]).Points.Count);

            DTM pond = new ESRIReader().ReadFile(rings);
            // The ring's four coordinates give three points: the repeated closing vertex is
            // dropped and the last kept point is labelled "/CLOSE".
            Assert.Equal(new[] { "pond/ST", "pond", "pond/CLOSE" }, pond.Points.Select(p => p.PointLabel));
            Assert.Equal(new[] { 1.0, 2, 3 }, pond.Points.Select(p => p.Z));
        }

        [Fact]
        public void BadOrMissingFilesGiveNoModel()
        {
            string missing = Path.Combine(folder, "missing");
            Assert.Null(SurveyFileReader.ImportNRGGPF(missing + ".gpf"));
            Assert.Null(SurveyFileReader.ImportNRGGPF(Write("bad.gpf", "PointID,Label,X,Y,Z\n1,E1,100,200,x\n")));
            Assert.Null(SurveyFileReader.ImportNRGPDF(missing + ".pdf"));
            // The unknown record type "XX" makes the whole file fail, not just that line.
            Assert.Null(SurveyFileReader.ImportNRGPDF(Write("record.pdf", "OS,1,,0,0,0,1.5\nXX,2,,1,2,3\n")));
            // 90.7500 would mean 75 minutes, which is not a valid ddd.mmss angle, so the file
            // gives no model.
            Assert.Null(SurveyFileReader.ImportNRGPDF(Write("angle.pdf", "OB,1,,90.7500,90,10,0\n")));
            Assert.Empty(new MXGENIOImporter().ImportGENIO(missing + ".txt").Models);
            // A coordinate row that is not a number leaves the import with no models.
            Assert.Empty(new MXGENIOImporter().ImportGENIO(Write("bad.txt", "GENIO X\n080,E001,,5=0\nnot a number\n")).Models);
            Assert.Null(new ESRIReader().ReadFile(missing + ".shp"));
            Assert.Null(new ESRIReader().ReadFile(Write("bad.shp", "not a shapefile")));
        }

        [Fact]
        public void SaneIniFileParsesWithWindowsRules()
        {
            string path = Path.Combine(folder, "belmeto.ini");
            // Written with a UTF-8 byte order mark, plus stray keys, comments, keyless lines, an
            // empty key, duplicate names in other case and a commented section line.
            File.WriteAllText(path,
                "; comment\n" +
                "stray=before any section\n" +
                "[Jobs]\n" +
                "  A12 = C:\\Jobs\\A12\n" +
                "# note\n" +
                "not a key\n" +
                "=empty\n" +
                "a12=second\n" +
                "[when last seen]\n" +
                "contract=A12\n" +
                "[jobs]\n" +
                "B7=C:\\Jobs\\B7\n" +
                "[Edit Obs] ; trailing\n" +
                "angular input=Degrees\n", new UTF8Encoding(true));

            IniData data = new IniDataParser().Parse(Helpers.GetSaneIniFile(path));

            // Section names merge without regard to case, so "[jobs]" joins "Jobs". The comment
            // after "[Edit Obs]" is dropped.
            Assert.Equal(new[] { "Jobs", "when last seen", "Edit Obs" }, data.Sections.Select(s => s.SectionName));
            // Keys are trimmed, and the first of two keys that differ only in case wins, so
            // "a12=second" is lost.
            Assert.Equal(new[] { "A12", "B7" }, data.Sections["Jobs"].Select(k => k.KeyName));
            Assert.Equal("C:\\Jobs\\A12", data.Sections["Jobs"]["A12"]);
            Assert.Equal("Degrees", data.Sections["Edit Obs"]["angular input"]);
            // Keys before any section are dropped rather than kept as globals.
            Assert.Empty(data.Global);
            // A missing file gives empty text, which still parses.
            Assert.Equal("", Helpers.GetSaneIniFile(Path.Combine(folder, "missing.ini")));
        }

        [Fact]
        public void HeightMapAndFileSizeConversions()
        {
            // The -1 starting values show each call really sets all three colour parts.
            int r = -1, g = -1, b = -1;
            // Over the range 10 to 30: the bottom gives blue, a quarter up (15) cyan, halfway (20)
            // green, the top red, and a level above the range stays red.
            Conversions.GetHeightMapFromPoint(10, 30, 10, ref r, ref g, ref b);
            Assert.Equal(new[] { 0, 0, 255 }, new[] { r, g, b });
            Conversions.GetHeightMapFromPoint(10, 30, 15, ref r, ref g, ref b);
            Assert.Equal(new[] { 0, 255, 255 }, new[] { r, g, b });
            Conversions.GetHeightMapFromPoint(10, 30, 20, ref r, ref g, ref b);
            Assert.Equal(new[] { 0, 255, 0 }, new[] { r, g, b });
            Conversions.GetHeightMapFromPoint(10, 30, 30, ref r, ref g, ref b);
            Assert.Equal(new[] { 255, 0, 0 }, new[] { r, g, b });
            Conversions.GetHeightMapFromPoint(10, 30, 99, ref r, ref g, ref b);
            Assert.Equal(new[] { 255, 0, 0 }, new[] { r, g, b });

            Assert.Equal("512 B", Conversions.GetFileSizeFromLong(512));
            // 1536 / 1024 = 1.5 KB, formatted in the current culture so the decimal separator
            // matches.
            Assert.Equal(1.5.ToString("0.##") + " KB", Conversions.GetFileSizeFromLong(1536));
            // 5 << 30 is 5 × 1024³ bytes, shown as a whole "5 GB".
            Assert.Equal("5 GB", Conversions.GetFileSizeFromLong(5L << 30));
        }
    }
}
