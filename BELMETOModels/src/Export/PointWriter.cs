using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BELMETO.Models;

namespace BELMETO.Export
{
    /// <summary>
    /// Writes exported points: cloud points, coded points and the vertices of lines.
    /// </summary>
    public abstract class PointWriter
    {
        /// <summary>
        /// Writes one point; code is the label of a line vertex or coded point and null for a
        /// cloud point.
        /// </summary>
        protected abstract void WritePoint(double x, double y, double z, byte r, byte g, byte b, ushort intensity, string code);

        public abstract void CloseWriter();

        public void Write(CloudPoint point)
        {
            WritePoint(point.X, point.Y, point.Z, point.R, point.G, point.B, point.Intensity, null);
        }

        /// <summary>
        /// Writes the cloud points in the colours they are shown in: heights are coloured over
        /// the bounds' height range, and points the intensity converter hides are left out.
        /// </summary>
        public void WriteAllPoints(List<CloudPoint> points, Bounds bounds, ColorType colorType, IntensityConverter converter)
        {
            foreach (CloudPoint p in points)
            {
                if (PointColors.GetColor(colorType, p.Z, p.R, p.G, p.B, p.Intensity, bounds.Min.Z, bounds.Max.Z, converter, out int r, out int g, out int b))
                {
                    WritePoint(p.X, p.Y, p.Z, (byte)r, (byte)g, (byte)b, p.Intensity, null);
                }
            }
        }

        public void WriteAllPoints(List<CodedPoint> points)
        {
            foreach (CodedPoint p in points)
            {
                WritePoint(p.X, p.Y, p.Z, p.Color.R, p.Color.G, p.Color.B, 0, p.Code);
            }
        }

        public void WriteLinePoint(double x, double y, double z, string code)
        {
            WritePoint(x, y, z, 0, 0, 0, 0, code);
        }
    }

    /// <summary>
    /// Writes points to the binary points file that the octree converter reads: the ASCII
    /// letters "NRGPOINT", the point count (Int64), the bounds (Double min X, Y, Z, max X, Y,
    /// Z), then one 29-byte record per point: X, Y, Z as Double, R, G, B bytes and the
    /// intensity as UInt16. The count and bounds are filled in on Close; the bounds are those
    /// given to WriteBounds, or else those of the points written.
    /// </summary>
    public class BinPointWriter : PointWriter
    {
        internal const string Signature = "NRGPOINT";
        internal const int HeaderSize = 64;
        internal const int RecordSize = 29;

        private readonly BinaryWriter writer;
        private Bounds bounds = new Bounds();
        private long count;

        public BinPointWriter(string path)
        {
            writer = new BinaryWriter(File.Create(path));
            writer.Write(new byte[HeaderSize]);
        }

        public void Write(double x, double y, double z, byte r, byte g, byte b, ushort intensity)
        {
            writer.Write(x);
            writer.Write(y);
            writer.Write(z);
            writer.Write(r);
            writer.Write(g);
            writer.Write(b);
            writer.Write(intensity);
            bounds.Update(x, y, z);
            count++;
        }

        protected override void WritePoint(double x, double y, double z, byte r, byte g, byte b, ushort intensity, string code)
        {
            Write(x, y, z, r, g, b, intensity);
        }

        public void WriteBounds(Bounds bounds)
        {
            this.bounds = new Bounds(bounds.Min, bounds.Max);
        }

        public void Close()
        {
            writer.Seek(0, SeekOrigin.Begin);
            writer.Write(System.Text.Encoding.ASCII.GetBytes(Signature));
            writer.Write(count);
            foreach (double value in new[] { bounds.Min.X, bounds.Min.Y, bounds.Min.Z, bounds.Max.X, bounds.Max.Y, bounds.Max.Z })
            {
                writer.Write(value);
            }
            writer.Close();
        }

        public override void CloseWriter()
        {
            Close();
        }
    }

    /// <summary>
    /// Writes a GPF survey file: the header line "PointID,Label,X,Y,Z", then one line per point
    /// numbered from 1. Line vertices and coded points are labelled with their code, cloud points
    /// with their colour as #RRGGBB.
    /// </summary>
    public class GpfPointWriter : PointWriter
    {
        private readonly StreamWriter writer;
        private long id;

        public GpfPointWriter(string path)
        {
            writer = new StreamWriter(path);
            writer.WriteLine("PointID,Label,X,Y,Z");
        }

        protected override void WritePoint(double x, double y, double z, byte r, byte g, byte b, ushort intensity, string code)
        {
            id++;
            string label = code ?? "#" + r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
            writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2:0.000},{3:0.000},{4:0.000}", id, label, x, y, z));
        }

        public override void CloseWriter()
        {
            writer.Close();
        }
    }
}
