using System.Collections.Generic;
using System.Drawing;
using System.IO;
using BELMETO.Models;

namespace BELMETO.Export
{
    /// <summary>
    /// Writes the user data of a point cloud (.pcdat, and the autosave backup) in binary: the
    /// ASCII letters "PCDAT", an Int32 version (1) and the octree project's path (a
    /// length-prefixed string), then any number of sections, each a tag byte and an Int32 count
    /// followed by that many items, and a closing tag 0. Tags and items:
    /// 1 lines: ID (Int32), code (string), colour (Int32 ARGB), thickness (Double), closed
    /// (Boolean), vertex count (Int32), vertices (X, Y, Z as Double);
    /// 2 coded points: ID (Int32), X, Y, Z (Double), colour (Int32 ARGB), code (string),
    /// thickness (Single);
    /// 3 selection zones and 4 deselection zones: ID (Int32), filtered (Boolean), bounds (Double
    /// min X, Y, Z, max X, Y, Z), vertex count (Int32), vertices (X, Y as Double);
    /// 5 filtered points: X, Y, Z (Double), R, G, B (bytes), intensity (UInt16).
    /// BinReader reads it back.
    /// </summary>
    public class BinWriter
    {
        internal const string Signature = "PCDAT";
        internal const int Version = 1;
        internal const byte EndTag = 0;
        internal const byte LinesTag = 1;
        internal const byte PointsTag = 2;
        internal const byte SelectionZonesTag = 3;
        internal const byte DeselectionZonesTag = 4;
        internal const byte FilteredPointsTag = 5;

        private readonly BinaryWriter writer;

        public BinWriter(string path, string pointCloudFile)
        {
            writer = new BinaryWriter(File.Create(path));
            writer.Write(System.Text.Encoding.ASCII.GetBytes(Signature));
            writer.Write(Version);
            writer.Write(pointCloudFile ?? "");
        }

        public void WriteLines(List<Line> lines)
        {
            writer.Write(LinesTag);
            writer.Write(lines.Count);
            foreach (Line line in lines)
            {
                writer.Write(line.ID);
                writer.Write(line.Code ?? "");
                writer.Write(line.Color.ToArgb());
                writer.Write(line.Thickness);
                writer.Write(line.IsPoly);
                writer.Write(line.Points.Count);
                foreach (Point3D point in line.Points)
                {
                    writer.Write(point.X);
                    writer.Write(point.Y);
                    writer.Write(point.Z);
                }
            }
        }

        public void WritePoints(List<CodedPoint> points)
        {
            writer.Write(PointsTag);
            writer.Write(points.Count);
            foreach (CodedPoint point in points)
            {
                writer.Write(point.ID);
                writer.Write(point.X);
                writer.Write(point.Y);
                writer.Write(point.Z);
                writer.Write(point.Color.ToArgb());
                writer.Write(point.Code ?? "");
                writer.Write(point.Thickness);
            }
        }

        /// <summary>
        /// Writes selection zones, or deselection zones when selection is false.
        /// </summary>
        public void WriteZones(List<ZonePolygon> zones, bool selection)
        {
            writer.Write(selection ? SelectionZonesTag : DeselectionZonesTag);
            writer.Write(zones.Count);
            foreach (ZonePolygon zone in zones)
            {
                writer.Write(zone.ID);
                writer.Write(zone.Filtered);
                foreach (double value in new[] { zone.Bounds.Min.X, zone.Bounds.Min.Y, zone.Bounds.Min.Z, zone.Bounds.Max.X, zone.Bounds.Max.Y, zone.Bounds.Max.Z })
                {
                    writer.Write(value);
                }
                writer.Write(zone.Points.Count);
                foreach (Point2D point in zone.Points)
                {
                    writer.Write(point.X);
                    writer.Write(point.Y);
                }
            }
        }

        public void WriteFilteredPoints(List<CloudPoint> points)
        {
            writer.Write(FilteredPointsTag);
            writer.Write(points.Count);
            foreach (CloudPoint point in points)
            {
                writer.Write(point.X);
                writer.Write(point.Y);
                writer.Write(point.Z);
                writer.Write(point.R);
                writer.Write(point.G);
                writer.Write(point.B);
                writer.Write(point.Intensity);
            }
        }

        public void Close()
        {
            writer.Write(EndTag);
            writer.Close();
        }
    }
}
