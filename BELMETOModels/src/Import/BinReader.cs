/*
 * Loads saved user data back into lists. After a signature and version check, it reads the octree
 * project name and then tagged sections until the end tag. Each section is a tag byte, an Int32
 * count and that many records, decoded by ReadLine, ReadPoint, ReadZone or an inline cloud-point
 * read. Results collect in local lists and reach the properties only once the end tag is read, so
 * a failed read never leaves them half filled. Nothing marks where a record ends, so every field
 * must be read in exactly BinWriter's order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using BELMETO.Export;
using BELMETO.Models;

namespace BELMETO.Import
{
    /// <summary>
    /// Reads the user data that BinWriter writes (.pcdat and the autosave backup).
    /// </summary>
    public class BinReader
    {
        private readonly string path;

        public BinReader(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// The octree project the data belongs to.
        /// </summary>
        public string PointCloudFile { get; private set; }
        public List<Line> Lines { get; private set; } = new List<Line>();
        public List<CodedPoint> Points { get; private set; } = new List<CodedPoint>();
        public List<ZonePolygon> SelectionZones { get; private set; } = new List<ZonePolygon>();
        public List<ZonePolygon> DeselectionZones { get; private set; } = new List<ZonePolygon>();
        public List<CloudPoint> FilteredPoints { get; private set; } = new List<CloudPoint>();

        /// <summary>
        /// Reads the file; false, with the lists left empty, when it is missing, is not user
        /// data or is cut short.
        /// </summary>
        public bool ReadFile()
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                {
                    // A file with the right signature but another version number is refused rather
                    // than parsed with this layout.
                    if (Encoding.ASCII.GetString(reader.ReadBytes(BinWriter.Signature.Length)) != BinWriter.Signature || reader.ReadInt32() != BinWriter.Version)
                    {
                        return false;
                    }
                    string pointCloudFile = reader.ReadString();
                    List<Line> lines = new List<Line>();
                    List<CodedPoint> points = new List<CodedPoint>();
                    List<ZonePolygon> selectionZones = new List<ZonePolygon>();
                    List<ZonePolygon> deselectionZones = new List<ZonePolygon>();
                    List<CloudPoint> filteredPoints = new List<CloudPoint>();
                    byte tag;
                    // Sections may come in any order and a tag may repeat; a repeated section
                    // appends to the same list. A stream that ends before the end tag throws
                    // EndOfStreamException, an IOException, so the catch below returns false.
                    while ((tag = reader.ReadByte()) != BinWriter.EndTag)
                    {
                        int count = reader.ReadInt32();
                        // A lines tag with count 2 makes two ReadLine calls. A count of zero or
                        // less reads nothing, so even an unknown tag passes when its count is
                        // zero.
                        for (int i = 0; i < count; i++)
                        {
                            switch (tag)
                            {
                                case BinWriter.LinesTag:
                                    lines.Add(ReadLine(reader));
                                    break;
                                case BinWriter.PointsTag:
                                    points.Add(ReadPoint(reader));
                                    break;
                                case BinWriter.SelectionZonesTag:
                                    selectionZones.Add(ReadZone(reader, false));
                                    break;
                                case BinWriter.DeselectionZonesTag:
                                    deselectionZones.Add(ReadZone(reader, true));
                                    break;
                                case BinWriter.FilteredPointsTag:
                                    // Arguments are evaluated left to right, so the three doubles,
                                    // three colour bytes and the UInt16 are taken in stream order.
                                    filteredPoints.Add(new CloudPoint(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble(),
                                        reader.ReadByte(), reader.ReadByte(), reader.ReadByte(), reader.ReadUInt16()));
                                    break;
                                // Records of an unknown tag cannot be skipped, as their size is
                                // unknown.
                                default:
                                    return false;
                            }
                        }
                    }
                    PointCloudFile = pointCloudFile;
                    Lines = lines;
                    Points = points;
                    SelectionZones = selectionZones;
                    DeselectionZones = deselectionZones;
                    FilteredPoints = filteredPoints;
                    return true;
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Record layout: Int32 ID, length-prefixed code string, ARGB colour as Int32, thickness
        /// double, poly flag, then an Int32 count of X, Y, Z double triples. The ID comes first in
        /// the stream but is applied with SetID only once the object exists.
        /// </summary>
        private static Line ReadLine(BinaryReader reader)
        {
            int id = reader.ReadInt32();
            Line line = new Line
            {
                Code = reader.ReadString(),
                Color = Color.FromArgb(reader.ReadInt32()),
                Thickness = reader.ReadDouble(),
                IsPoly = reader.ReadBoolean()
            };
            line.SetID(id);
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                line.Points.Add(new Point3D(reader.ReadDouble(), reader.ReadDouble(), reader.ReadDouble()));
            }
            return line;
        }

        private static CodedPoint ReadPoint(BinaryReader reader)
        {
            int id = reader.ReadInt32();
            double x = reader.ReadDouble();
            double y = reader.ReadDouble();
            double z = reader.ReadDouble();
            Color color = Color.FromArgb(reader.ReadInt32());
            // Only R, G and B of the stored ARGB value are kept. The code string and then the
            // float are read inside the argument list, in that order.
            CodedPoint point = new CodedPoint(x, y, z, color.R, color.G, color.B, reader.ReadString(), reader.ReadSingle());
            point.SetID(id);
            return point;
        }

        private static ZonePolygon ReadZone(BinaryReader reader, bool deselection)
        {
            // Deselection comes from the section the record was found in, not from the record
            // itself.
            ZonePolygon zone = new ZonePolygon { IsDeselectionZone = deselection };
            zone.SetID(reader.ReadInt32());
            zone.Filtered = reader.ReadBoolean();
            double[] b = new double[6];
            for (int i = 0; i < 6; i++)
            {
                b[i] = reader.ReadDouble();
            }
            zone.Bounds = new Bounds(new Point3D(b[0], b[1], b[2]), new Point3D(b[3], b[4], b[5]));
            // Zone vertices are 2D: an Int32 count, then an X and a Y double per vertex.
            int count = reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                zone.Points.Add(new Point2D(reader.ReadDouble(), reader.ReadDouble()));
            }
            return zone;
        }
    }
}
