/*
 * Exercises the point cloud pipeline against files in a temporary folder that each test instance
 * creates and deletes. Input is built in code: LAS files written byte by byte, ASCII text read by
 * AsciiReader, or binary point files from BinPointWriter. Convert runs that input through
 * Converter into an octree project and reopens it from disk. ReadNodeFiles then decodes the node
 * files directly, so the stored points can be compared with the input as sorted text keys. Other
 * tests cover zone selection, grid filtering, the user data file round trip, GPF export and the
 * refusal of cut, empty and LAZ input.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using BELMETO.Export;
using BELMETO.Import;
using BELMETO.Models;
using BELMETO.Models.OctreeStructures;
using BELMETO.Services;
using Xunit;

namespace PrileLin.Tests
{
    public class PointCloudTests : IDisposable
    {
        /// <summary>
        /// A fresh GUID per instance gives each test its own folder, so project files written by
        /// Convert never collide between tests.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "pointcloud-" + Guid.NewGuid().ToString("N"));

        public PointCloudTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // Deletes recursively, because converted projects leave node files and subfolders
            // behind.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A scattered cloud on a millimetre grid, with colours and intensities of its own.
        /// </summary>
        private static List<CloudPoint> Cloud(int count)
        {
            // The fixed seed makes every run produce the same cloud, so failures repeat.
            Random random = new Random(7);
            List<CloudPoint> points = new List<CloudPoint>();
            for (int i = 0; i < count; i++)
            {
                // Dividing a random integer by 1000 puts each coordinate on a 0.001 grid, matching
                // the LAS scale below so writing and reading lose nothing: X spans 500000 to
                // 500019.999, Y 6000000 to 6000011.999 and Z 40 to 42.999.
                points.Add(new CloudPoint(500000 + random.Next(0, 20000) / 1000.0, 6000000 + random.Next(0, 12000) / 1000.0, 40 + random.Next(0, 3000) / 1000.0,
                    (byte)random.Next(256), (byte)random.Next(256), (byte)random.Next(256), (ushort)random.Next(65536)));
            }
            return points;
        }

        /// <summary>
        /// Writes a LAS file of version 1.minor and the point format (2 or 7), colours stored in
        /// 16 bits.
        /// </summary>
        private static void WriteLas(string path, List<CloudPoint> points, byte minor, byte format)
        {
            // In the LAS standard the 1.4 header is 375 bytes and the 1.2 header 227; format 7
            // records are 36 bytes with RGB at 30, and format 2 records are 26 bytes with RGB at
            // 20.
            int headerSize = minor == 4 ? 375 : 227;
            int recordLength = format == 7 ? 36 : 26;
            int colourOffset = format == 7 ? 30 : 20;
            double[] offset = { 500000, 6000000, 0 };
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                byte[] header = new byte[headerSize];
                Encoding.ASCII.GetBytes("LASF").CopyTo(header, 0);
                header[24] = 1;
                header[25] = minor;
                // Header size at 94 and point data offset at 96 are set equal, so records start
                // right after the header with no variable length records.
                BitConverter.GetBytes((ushort)headerSize).CopyTo(header, 94);
                BitConverter.GetBytes((uint)headerSize).CopyTo(header, 96);
                header[104] = format;
                BitConverter.GetBytes((ushort)recordLength).CopyTo(header, 105);
                // Point formats 6 and up keep the legacy 32-bit count at zero; their real count
                // goes in the 64-bit field at 247, written below only for minor version 4.
                BitConverter.GetBytes((uint)(format >= 6 ? 0 : points.Count)).CopyTo(header, 107);
                for (int i = 0; i < 3; i++)
                {
                    // Scale 0.001 on every axis, with offsets at 155, so each stored integer
                    // counts millimetres from the offset.
                    BitConverter.GetBytes(0.001).CopyTo(header, 131 + 8 * i);
                    BitConverter.GetBytes(offset[i]).CopyTo(header, 155 + 8 * i);
                }
                double[] max = { points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z) };
                double[] min = { points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z) };
                for (int i = 0; i < 3; i++)
                {
                    // LAS keeps bounds as max then min per axis, hence the stride of 16 with max
                    // at 179 and min 8 bytes later.
                    BitConverter.GetBytes(max[i]).CopyTo(header, 179 + 16 * i);
                    BitConverter.GetBytes(min[i]).CopyTo(header, 187 + 16 * i);
                }
                if (minor == 4)
                {
                    BitConverter.GetBytes((ulong)points.Count).CopyTo(header, 247);
                }
                w.Write(header);
                foreach (CloudPoint p in points)
                {
                    byte[] record = new byte[recordLength];
                    // Example: X 500012.345 minus offset 500000, divided by 0.001, rounds to
                    // 12345; rounding absorbs the binary error of the division.
                    BitConverter.GetBytes((int)Math.Round((p.X - offset[0]) / 0.001)).CopyTo(record, 0);
                    BitConverter.GetBytes((int)Math.Round((p.Y - offset[1]) / 0.001)).CopyTo(record, 4);
                    BitConverter.GetBytes((int)Math.Round((p.Z - offset[2]) / 0.001)).CopyTo(record, 8);
                    BitConverter.GetBytes(p.Intensity).CopyTo(record, 12);
                    // Multiplying by 256 puts the 8-bit colour in the high byte of the 16-bit
                    // field: 200 is written as 51200.
                    BitConverter.GetBytes((ushort)(p.R * 256)).CopyTo(record, colourOffset);
                    BitConverter.GetBytes((ushort)(p.G * 256)).CopyTo(record, colourOffset + 2);
                    BitConverter.GetBytes((ushort)(p.B * 256)).CopyTo(record, colourOffset + 4);
                    w.Write(record);
                }
            }
        }

        /// <summary>
        /// Converts the files into the project "cloud" in the test folder and opens it.
        /// </summary>
        private Octree Convert(params string[] files)
        {
            string project = Path.Combine(folder, "cloud.nrgpc");
            // The first argument ends with a directory separator, so it names the output folder
            // for node files rather than a file prefix.
            Converter converter = new Converter(Path.Combine(folder, "cloud") + Path.DirectorySeparatorChar, "cloud.nrgpc", project, files.ToList());
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            DoWorkEventArgs e = new DoWorkEventArgs(null);
            // Runs the conversion synchronously on the test thread; the worker only supplies
            // progress and cancellation flags.
            converter.Convert(worker, ref e);
            // A cancelled result would mean the converter stopped before finishing, so the project
            // would not be worth opening.
            Assert.False(e.Cancel);
            Octree octree = new Octree(project);
            // Loads the node tree written by the converter; ReadNodeFiles depends on it to find
            // every node file.
            octree.LoadStateFromDisk();
            return octree;
        }

        /// <summary>
        /// Every node's records read as the renderer reads them: 18 bytes, X, Y, Z as Int32
        /// times Scale plus OffsetBounds.Min, R, G, B at 12, intensity at 16.
        /// </summary>
        private static List<(OctreeNode Node, CloudPoint Point)> ReadNodeFiles(Octree octree)
        {
            List<OctreeNode> nodes = new List<OctreeNode>();
            octree.Root.GetAllNodes(ref nodes);
            List<(OctreeNode, CloudPoint)> points = new List<(OctreeNode, CloudPoint)>();
            foreach (OctreeNode node in nodes)
            {
                byte[] data = File.ReadAllBytes(node.GetFullPath());
                // A length not divisible by 18 would mean a partly written record.
                Assert.Equal(0, data.Length % 18);
                for (int i = 0; i < data.Length; i += 18)
                {
                    // Rounding to 3 decimals removes floating error from Int32 times Scale plus
                    // Min, so that, with scale 0.001 and Min.X 500000, 12345 reads back as exactly
                    // 500012.345 and its key matches the input.
                    points.Add((node, new CloudPoint(
                        Math.Round(BitConverter.ToInt32(data, i) * octree.Scale + octree.OffsetBounds.Min.X, 3),
                        Math.Round(BitConverter.ToInt32(data, i + 4) * octree.Scale + octree.OffsetBounds.Min.Y, 3),
                        Math.Round(BitConverter.ToInt32(data, i + 8) * octree.Scale + octree.OffsetBounds.Min.Z, 3),
                        data[i + 12], data[i + 13], data[i + 14], BitConverter.ToUInt16(data, i + 16))));
                }
            }
            return points;
        }

        private static IEnumerable<string> Keys(IEnumerable<CloudPoint> points)
        {
            // Sorting the keys ordinally makes the comparison independent of node order and file
            // order while keeping duplicates, so both lists must hold the same points the same
            // number of times.
            return points.Select(p => string.Join(",", p.X.ToString("0.000"), p.Y.ToString("0.000"), p.Z.ToString("0.000"), p.R, p.G, p.B, p.Intensity)).OrderBy(k => k, StringComparer.Ordinal);
        }

        /// <summary>
        /// Covers a LAS 1.2 file with point format 2 and a LAS 1.4 file with format 7, whose point
        /// count sits only in the 64-bit field.
        /// </summary>
        [Theory]
        [InlineData(2, 2)]
        [InlineData(4, 7)]
        public void LasConvertsIntoNodeFilesHoldingEveryPoint(int minor, int format)
        {
            List<CloudPoint> cloud = Cloud(20000);
            string las = Path.Combine(folder, "scan.las");
            WriteLas(las, cloud, (byte)minor, (byte)format);

            Octree octree = Convert(las);

            List<(OctreeNode Node, CloudPoint Point)> stored = ReadNodeFiles(octree);
            Assert.Equal(Keys(cloud), Keys(stored.Select(s => s.Point)));
            Assert.Equal(cloud.Count, octree.NumAccepted);
            Assert.Equal(cloud.Min(p => p.X), octree.TightBounds.Min.X, 6);
            Assert.Equal(cloud.Max(p => p.Z), octree.TightBounds.Max.Z, 6);
            // More than one node proves 20000 points made the tree split instead of staying in the
            // root.
            Assert.True(stored.Select(s => s.Node).Distinct().Count() > 1);
            // Each point lies in its node's box, and the children sit one level down at half the
            // spacing.
            Assert.All(stored, s => Assert.True(s.Node.Bounds.IsInside(s.Point.X, s.Point.Y, s.Point.Z)));
            // Null entries are skipped because an octant holding no points has no child node.
            Assert.All(octree.Root.Children.Where(c => c != null), c => Assert.Equal(octree.Root.Spacing / 2, c.Spacing, 9));
        }

        [Fact]
        public void AsciiFileConvertsThroughTheBinaryPointsFile()
        {
            string text = Path.Combine(folder, "scan.txt");
            File.WriteAllLines(text, new[]
            {
                "X;Y;Z;R;G;B;I",
                "10.000;20.000;1.500;255;0;10;100",
                "not;a;point",
                "11.250;20.500;1.750;0;128;0;65000",
                "12.000;21.000",
                "12.500;;22.000;2.000;9;9;9;7"
            });
            // SkipLines 1 drops the header row, and the format string gives the column order x, y,
            // z, r, g, b, i.
            AsciiReader reader = new AsciiReader(text, new AsciiFormat { Delimiter = ";", SkipLines = 1, Format = "xyzrgbi" }, new List<double>(), new List<double>());
            string bin = Path.Combine(folder, "scantemp.bin");
            BinPointWriter writer = new BinPointWriter(bin);
            double x = 0, y = 0, z = 0;
            byte r = 0, g = 0, b = 0;
            ushort intensity = 0;
            Bounds bounds = new Bounds();
            // The expected keys below show the malformed and the two-field lines give no point,
            // and the doubled delimiter in the last line does not leave an empty Y, so 22.000
            // becomes Y.
            while (reader.ReadNextPoint(ref x, ref y, ref z, ref r, ref g, ref b, ref intensity))
            {
                writer.Write(x, y, z, r, g, b, intensity);
                bounds.Update(x, y, z);
            }
            reader.Close();
            // Bounds are gathered while writing and stored before Close, since the points file is
            // complete only once they are in.
            writer.WriteBounds(bounds);
            writer.Close();

            Octree octree = Convert(bin);

            Assert.Equal(new[] { "10.000,20.000,1.500,255,0,10,100", "11.250,20.500,1.750,0,128,0,65000", "12.500,22.000,2.000,9,9,9,7" },
                Keys(ReadNodeFiles(octree).Select(s => s.Point)));
        }

        [Fact]
        public void ZonesSelectInsideTheirOutlineAndHeightsAndDeselectionZonesTakePointsOut()
        {
            ZonePolygon selection = Zone(0, 0, 10, 10);
            // The bounds given here supply the height range 0 to 5: the assertions below show
            // height 6 falls outside though its X and Y lie within the outline.
            selection.CalculateBounds(new Bounds(0, 0, 0, 1, 1, 5));
            ZonePolygon deselection = Zone(4, 4, 6, 6);
            deselection.CalculateBounds(new Bounds(0, 0, 0, 1, 1, 5));

            Assert.True(selection.IsInside(2, 8, 3));
            Assert.False(selection.IsInside(2, 8, 6));
            Assert.False(selection.IsInside(11, 8, 3));
            Assert.True(deselection.IsInside(5, 5, 3));

            string bin = Path.Combine(folder, "grid.bin");
            BinPointWriter writer = new BinPointWriter(bin);
            // A 13 by 13 grid at half-unit centres, from 0.5 to 12.5; the 100 points with centres
            // below 10 lie inside the outline.
            for (int i = 0; i <= 12; i++)
            {
                for (int j = 0; j <= 12; j++)
                {
                    // Heights alternate 3 and 7 in a checkerboard, so only the even cells of i
                    // plus j lie in the 0 to 5 range. Of the hole's four points, (4.5, 4.5) and
                    // (5.5, 5.5) are even, giving 50 minus 2.
                    writer.Write(i + 0.5, j + 0.5, (i + j) % 2 == 0 ? 3 : 7, 1, 2, 3, 4);
                }
            }
            writer.Close();
            Octree octree = Convert(bin);
            List<OctreeNode> nodes = new List<OctreeNode>();
            octree.Root.GetAllNodes(ref nodes);
            // Each node's points are filtered with the same selection and deselection lists, and
            // the per-node results are concatenated.
            List<CloudPoint> selected = nodes.SelectMany(n => n.GetSelectedPoints(new List<ZonePolygon> { selection }, new List<ZonePolygon> { deselection })).ToList();

            // Inside the 10 x 10 outline at height 3 (every other point), less the four points of
            // the 2 x 2 hole whose height is 3.
            Assert.Equal(50 - 2, selected.Count);
            Assert.All(selected, p => Assert.True(p.Z == 3 && p.X < 10 && p.Y < 10 && !(p.X > 4 && p.X < 6 && p.Y > 4 && p.Y < 6)));
        }

        private static ZonePolygon Zone(double minX, double minY, double maxX, double maxY)
        {
            ZonePolygon zone = new ZonePolygon();
            zone.Points.AddRange(new[] { new Point2D(minX, minY), new Point2D(minX, maxY), new Point2D(maxX, maxY), new Point2D(maxX, minY) });
            return zone;
        }

        [Fact]
        public void GridFilterKeepsThePointNearestEachCellCentre()
        {
            string bin = Path.Combine(folder, "dense.bin");
            BinPointWriter writer = new BinPointWriter(bin);
            for (int i = 0; i < 16; i++)
            {
                for (int j = 0; j < 16; j++)
                {
                    // Each column holds points 0.125 off the quarter-grid lines at heights 0.1 and
                    // 5.1. Each 1 m cell thus holds 16 positions, and the four at 0.375 and 0.625
                    // on both axes tie as nearest its centre of 0.5.
                    writer.Write(i * 0.25 + 0.125, j * 0.25 + 0.125, 0.1, 0, 0, 0, 0);
                    writer.Write(i * 0.25 + 0.125, j * 0.25 + 0.125, 5.1, 0, 0, 0, 0);
                }
            }
            writer.Close();
            Octree octree = Convert(bin);
            ZonePolygon zone = Zone(-1, -1, 5, 5);
            // Taking the height range from the tight bounds lets the zone cover both layers.
            zone.CalculateBounds(octree.TightBounds);
            List<ZonePolygon> zones = new List<ZonePolygon> { zone };
            BackgroundWorker worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            DoWorkEventArgs e = new DoWorkEventArgs(null);

            List<CloudPoint> flat = new List<CloudPoint>();
            // The same worker and event arguments are passed by reference to both filters; each
            // filter's kept points are added to the list it is given.
            new GridFilter(FilterType.FILTER2D, octree, new[] { 1.0 }, zones, new List<ZonePolygon>()).DoFilter(ref flat, ref worker, ref e);
            List<CloudPoint> cubes = new List<CloudPoint>();
            new GridFilter(FilterType.FILTER3D, octree, new[] { 1.0 }, zones, new List<ZonePolygon>()).DoFilter(ref cubes, ref worker, ref e);

            // 4 x 4 columns of 1 m hold one point each; the 3D filter keeps one per layer too.
            // Each kept point is one of the four nearest its cell's centre.
            Assert.Equal(16, flat.Count);
            Assert.Equal(16, flat.Select(p => (Math.Floor(p.X), Math.Floor(p.Y))).Distinct().Count());
            // A kept X is either 0.375 or 0.625 within its metre, 0.125 from the centre either
            // way.
            Assert.All(flat, p => Assert.Equal(0.125, Math.Abs(p.X - Math.Floor(p.X) - 0.5), 6));
            Assert.Equal(32, cubes.Count);
            // The two heights, 0.1 and 5.1, lie in separate 1 m layers, so the 3D filter keeps 16
            // per layer.
            Assert.Equal(2, cubes.Select(p => p.Z).Distinct().Count());
        }

        [Fact]
        public void UserDataReadsBackAsWrittenAndACutFileIsRefused()
        {
            Line line = new Line { Code = "FN", Color = Color.FromArgb(10, 20, 30), Thickness = 0.5, IsPoly = true };
            line.Points.AddRange(new[] { new Point3D(1, 2, 3), new Point3D(4, 5, 6) });
            line.SetID(3);
            CodedPoint coded = new CodedPoint(7, 8, 9, 40, 50, 60, "TR", 0.2f);
            ZonePolygon zone = Zone(0, 0, 2, 2);
            zone.CalculateBounds(new Bounds(0, 0, -1, 1, 1, 4));
            zone.Filtered = true;
            ZonePolygon hole = Zone(0.5, 0.5, 1, 1);
            CloudPoint filtered = new CloudPoint(1.5, 1.25, 2, 7, 8, 9, 1000);
            string path = Path.Combine(folder, "user.pcdat");

            BinWriter writer = new BinWriter(path, "site.nrgpc");
            writer.WriteLines(new List<Line> { line });
            writer.WritePoints(new List<CodedPoint> { coded });
            // The flag separates selection from deselection zones, which the reader returns in
            // separate lists.
            writer.WriteZones(new List<ZonePolygon> { zone }, true);
            writer.WriteZones(new List<ZonePolygon> { hole }, false);
            writer.WriteFilteredPoints(new List<CloudPoint> { filtered });
            writer.Close();

            BinReader reader = new BinReader(path);
            Assert.True(reader.ReadFile());
            Assert.Equal("site.nrgpc", reader.PointCloudFile);
            Line readLine = Assert.Single(reader.Lines);
            Assert.Equal(("FN", line.Color.ToArgb(), 0.5, true, 3), (readLine.Code, readLine.Color.ToArgb(), readLine.Thickness, readLine.IsPoly, readLine.ID));
            Assert.Equal(new[] { 1.0, 2, 3, 4, 5, 6 }, readLine.Points.SelectMany(p => new[] { p.X, p.Y, p.Z }));
            CodedPoint readPoint = Assert.Single(reader.Points);
            Assert.Equal((7.0, 8.0, 9.0, Color.FromArgb(40, 50, 60).ToArgb(), "TR", 0.2f), (readPoint.X, readPoint.Y, readPoint.Z, readPoint.Color.ToArgb(), readPoint.Code, readPoint.Thickness));
            ZonePolygon readZone = Assert.Single(reader.SelectionZones);
            Assert.True(readZone.Filtered && !readZone.IsDeselectionZone && readZone.Bounds.Min.Z == -1 && readZone.Bounds.Max.Z == 4);
            Assert.True(readZone.IsInside(1, 1, 0));
            ZonePolygon readHole = Assert.Single(reader.DeselectionZones);
            // The hole never had CalculateBounds called, so its bounds read back invalid while its
            // four outline points survive.
            Assert.True(readHole.IsDeselectionZone && !readHole.Bounds.IsValid && readHole.Points.Count == 4);
            Assert.Equal(filtered, Assert.Single(reader.FilteredPoints));

            byte[] data = File.ReadAllBytes(path);
            // Dropping the last 20 bytes cuts the filtered point section. ReadFile returns false,
            // and the empty Lines list shows that the lines read before the failure are not kept.
            File.WriteAllBytes(path, data.Take(data.Length - 20).ToArray());
            BinReader cut = new BinReader(path);
            Assert.False(cut.ReadFile());
            Assert.Empty(cut.Lines);
        }

        [Fact]
        public void GpfExportWritesLinesCodedPointsAndShownCloudPoints()
        {
            string path = Path.Combine(folder, "export.gpf");
            PointWriter writer = new GpfPointWriter(path);
            writer.WriteLinePoint(1, 2, 3, "FN/ST");
            writer.WriteLinePoint(4, 5, 6.25, "FN/CLOSE");
            writer.WriteAllPoints(new List<CodedPoint> { new CodedPoint(7, 8, 9, 0, 0, 0, "TR", 0.2f) });
            IntensityConverter converter = new IntensityConverter { MinIntensity = 100, MaxIntensity = 200, OutOfRangeMode = 2 };
            // Called after the range is set and before the converter goes to the writer.
            converter.GenerateIntensityFraction();
            writer.WriteAllPoints(new List<CloudPoint>
            {
                new CloudPoint(10, 11, 12, 1, 2, 3, 150),
                new CloudPoint(13, 14, 15, 1, 2, 3, 250)
            }, new Bounds(0, 0, 0, 1, 1, 20), ColorType.Intensity, converter);
            writer.CloseWriter();

            // Point IDs run on across the separate write calls, and coded points use their code as
            // the label.
            Assert.Equal(new[]
            {
                "PointID,Label,X,Y,Z",
                "1,FN/ST,1.000,2.000,3.000",
                "2,FN/CLOSE,4.000,5.000,6.250",
                "3,TR,7.000,8.000,9.000",
                "4,#808080,10.000,11.000,12.000"
            }, File.ReadAllLines(path));
        }

        [Fact]
        public void CutLasEmptyFileAndLazAreRefusedWithAMessage()
        {
            string las = Path.Combine(folder, "cut.las");
            WriteLas(las, Cloud(100), 2, 2);
            byte[] data = File.ReadAllBytes(las);
            // Removing 10 bytes leaves the last 26-byte record short while the header still counts
            // 100 points.
            File.WriteAllBytes(las, data.Take(data.Length - 10).ToArray());
            string empty = Path.Combine(folder, "empty.las");
            File.WriteAllBytes(empty, new byte[0]);
            string laz = Path.Combine(folder, "scan.laz");
            // The LAZ file holds the cut LAS bytes. It draws the LAZ refusal instead of the
            // cut-short message, so the extension is checked before the content.
            File.WriteAllBytes(laz, data);

            Assert.Contains("cut short", Assert.Throws<InvalidDataException>(() => Convert(las)).Message);
            Assert.Contains("empty.las", Assert.Throws<InvalidDataException>(() => Convert(empty)).Message);
            Assert.Contains("LAZ", Assert.Throws<NotSupportedException>(() => Convert(laz)).Message);
        }
    }
}
