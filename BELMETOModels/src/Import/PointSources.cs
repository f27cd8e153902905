/*
 * Gives the importer one way to read points from a LAS file, a binary points file or a loaded
 * octree. Each source reports its point count and bounds up front, then hands out one point per
 * ReadNext call until that returns false. Open picks the reader by file extension alone, without
 * looking at the content. The file readers check the header in their constructors and throw before
 * any point is read when it does not fit. They own an open stream, so callers must Dispose them; a
 * constructor that fails closes its stream itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using BELMETO.Export;
using BELMETO.Models;

namespace BELMETO.Import
{
    /// <summary>
    /// A file of points read one after another, with its point count and extent known before
    /// reading.
    /// </summary>
    internal abstract class PointSource : IDisposable
    {
        public long Count { get; protected set; }
        public Bounds Bounds { get; protected set; }

        /// <summary>
        /// Returns false, with every output set to zero, once all points have been handed out;
        /// later calls keep returning false.
        /// </summary>
        public abstract bool ReadNext(out double x, out double y, out double z, out byte r, out byte g, out byte b, out ushort intensity);

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// Opens a LAS file or a binary points file by its extension. LAZ and other files are
        /// refused with NotSupportedException, unreadable files with InvalidDataException.
        /// </summary>
        public static PointSource Open(string path)
        {
            // The extension is compared in upper case, so .las and .Las open alike; a path without
            // an extension falls to the default case.
            string extension = Path.GetExtension(path).ToUpperInvariant();
            switch (extension)
            {
                case ".LAS":
                    return new LasReader(path);
                case ".BIN":
                    return new BinPointReader(path);
                case ".LAZ":
                    throw new NotSupportedException("LAZ files cannot be read, as no LAZ decompressor is available: " + Path.GetFileName(path) + ". Convert it to LAS first.");
                default:
                    throw new NotSupportedException("Point cloud files of this type cannot be converted: " + Path.GetFileName(path));
            }
        }
    }

    /// <summary>
    /// Reads a LAS file of version 1.0 to 1.4 with point data format 0, 1, 2, 3, 6, 7 or 8.
    /// Colours stored in 16 bits are brought down to 8 bits; a file whose first 10,000 colours
    /// all fit in 8 bits is read as 8-bit.
    /// </summary>
    internal class LasReader : PointSource
    {
        /// <summary>
        /// The number of whole records read in each refill of the buffer.
        /// </summary>
        private const int BufferPoints = 65536;

        private readonly FileStream stream;
        private readonly int recordLength;
        /// <summary>
        /// Byte position of the red value within a record, or -1 when the format stores no colour;
        /// green and blue follow at +2 and +4.
        /// </summary>
        private readonly int colourOffset;
        private readonly double[] scale = new double[3];
        private readonly double[] offset = new double[3];
        /// <summary>
        /// 8 when the colours are 16-bit and must be shifted down to 8 bits, otherwise 0.
        /// </summary>
        private readonly int colourShift;
        private readonly byte[] buffer;
        private long remaining;
        private int bufferCount;
        private int bufferIndex;

        public LasReader(string path)
        {
            string name = Path.GetFileName(path);
            stream = File.OpenRead(path);
            try
            {
                // 375 bytes cover the LAS 1.4 header, the longest read here. Shorter reads are
                // accepted down to 227 bytes, the size of the older headers.
                byte[] header = new byte[375];
                int headerRead = Read(stream, header, 0, header.Length);
                if (headerRead < 227 || Encoding.ASCII.GetString(header, 0, 4) != "LASF")
                {
                    throw new InvalidDataException("Not a LAS file, or its header is cut short: " + name);
                }
                byte major = header[24];
                byte minor = header[25];
                if (major != 1 || minor > 4)
                {
                    throw new InvalidDataException("LAS version " + major + "." + minor + " cannot be read: " + name);
                }
                int headerSize = BitConverter.ToUInt16(header, 94);
                long pointOffset = BitConverter.ToUInt32(header, 96);
                byte format = header[104];
                recordLength = BitConverter.ToUInt16(header, 105);
                long count = BitConverter.ToUInt32(header, 107);
                for (int i = 0; i < 3; i++)
                {
                    scale[i] = BitConverter.ToDouble(header, 131 + 8 * i);
                    offset[i] = BitConverter.ToDouble(header, 155 + 8 * i);
                }
                // The LAS header stores each axis's maximum before its minimum. The first point
                // therefore takes the minimums at 187, 203 and 219, and the second takes the
                // maximums at 179, 195 and 211.
                Bounds = new Bounds(
                    new Point3D(BitConverter.ToDouble(header, 187), BitConverter.ToDouble(header, 203), BitConverter.ToDouble(header, 219)),
                    new Point3D(BitConverter.ToDouble(header, 179), BitConverter.ToDouble(header, 195), BitConverter.ToDouble(header, 211)));
                // The top two bits of the format byte mark compressed points. This is tested on
                // the raw byte, before the switch would reject such a format as unknown.
                if ((format & 0xC0) != 0)
                {
                    throw new NotSupportedException("The LAS file holds compressed (LAZ) points, which cannot be read: " + name);
                }
                // LAS 1.4 keeps a 64-bit point count at offset 247. It is used when the legacy
                // 32-bit count is zero or the format is 6 or higher, and only when the header is
                // long enough to hold it.
                if (minor == 4 && headerSize >= 375 && headerRead >= 375 && (count == 0 || format >= 6))
                {
                    count = (long)BitConverter.ToUInt64(header, 247);
                }
                int minimumLength;
                // minimumLength is the fewest bytes a record of the format can have; recordLength
                // from the header may be larger and is the stride between records. Formats 2, 3, 7
                // and 8 carry RGB, at offset 20, 28 or 30.
                switch (format)
                {
                    case 0: minimumLength = 20; colourOffset = -1; break;
                    case 1: minimumLength = 28; colourOffset = -1; break;
                    case 2: minimumLength = 26; colourOffset = 20; break;
                    case 3: minimumLength = 34; colourOffset = 28; break;
                    case 6: minimumLength = 30; colourOffset = -1; break;
                    case 7: minimumLength = 36; colourOffset = 30; break;
                    case 8: minimumLength = 38; colourOffset = 30; break;
                    default: throw new InvalidDataException("LAS point data format " + format + " cannot be read: " + name);
                }
                // Points may not start inside the header, and a record shorter than its format's
                // fields would make the reads run into the next record.
                if (recordLength < minimumLength || headerSize < 227 || pointOffset < headerSize)
                {
                    throw new InvalidDataException("The LAS header is not valid: " + name);
                }
                // A truncated file fails here, not partway through the import. For example, 1,000
                // records of 34 bytes starting at offset 227 need at least 34,227 bytes.
                if (pointOffset + count * recordLength > stream.Length)
                {
                    throw new InvalidDataException("The LAS file is cut short: it should hold " + count + " points: " + name);
                }
                Count = count;
                remaining = count;
                stream.Position = pointOffset;
                buffer = new byte[BufferPoints * recordLength];
                // Colour depth is judged from a sample at the start of the point data, which
                // HasWideColours reads from the current position.
                colourShift = colourOffset >= 0 && HasWideColours(pointOffset) ? 8 : 0;
                // Sampling moved the stream forward, so it is put back on the first point before
                // ReadNext starts.
                stream.Position = pointOffset;
            }
            catch
            {
                stream.Dispose();
                throw;
            }
        }

        /// <summary>
        /// Stream.Read may return fewer bytes than asked for, so this loops until the length is
        /// filled or the stream ends. It returns the bytes actually read, so a short total means
        /// end of stream.
        /// </summary>
        private static int Read(Stream stream, byte[] data, int start, int length)
        {
            int total = 0;
            int read;
            while (total < length && (read = stream.Read(data, start + total, length - total)) > 0)
            {
                total += read;
            }
            return total;
        }

        /// <summary>
        /// True if any R, G or B value among the first 10,000 points (or all points, if fewer)
        /// exceeds 255. A 16-bit file whose first points all stay at 255 or below is therefore read
        /// as 8-bit.
        /// </summary>
        private bool HasWideColours(long pointOffset)
        {
            int sample = (int)Math.Min(Count, 10000);
            byte[] data = new byte[sample * recordLength];
            Read(stream, data, 0, data.Length);
            for (int i = 0; i < sample; i++)
            {
                for (int c = 0; c < 3; c++)
                {
                    if (BitConverter.ToUInt16(data, i * recordLength + colourOffset + 2 * c) > 255)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool ReadNext(out double x, out double y, out double z, out byte r, out byte g, out byte b, out ushort intensity)
        {
            // The buffer is refilled only when every point in it has been handed out, reading up
            // to BufferPoints records in one call.
            if (bufferIndex >= bufferCount)
            {
                if (remaining == 0)
                {
                    x = y = z = 0;
                    r = g = b = 0;
                    intensity = 0;
                    return false;
                }
                int points = (int)Math.Min(remaining, BufferPoints);
                // A short read throws instead of returning false, so a caller can tell a damaged
                // file from the normal end.
                if (Read(stream, buffer, 0, points * recordLength) < points * recordLength)
                {
                    throw new InvalidDataException("The LAS file ended early.");
                }
                remaining -= points;
                bufferCount = points;
                bufferIndex = 0;
            }
            int at = bufferIndex * recordLength;
            bufferIndex++;
            // Coordinates are stored as scaled Int32 values: with scale 0.01 and offset 1000, a
            // stored 12345 gives 1123.45.
            x = BitConverter.ToInt32(buffer, at) * scale[0] + offset[0];
            y = BitConverter.ToInt32(buffer, at + 4) * scale[1] + offset[1];
            z = BitConverter.ToInt32(buffer, at + 8) * scale[2] + offset[2];
            // Intensity sits at byte 12 in every format accepted above.
            intensity = BitConverter.ToUInt16(buffer, at + 12);
            if (colourOffset >= 0)
            {
                // With colourShift 8, a 16-bit 65535 becomes 255 and 32768 becomes 128. With shift
                // 0 the cast keeps the low byte, so 200 stays 200.
                r = (byte)(BitConverter.ToUInt16(buffer, at + colourOffset) >> colourShift);
                g = (byte)(BitConverter.ToUInt16(buffer, at + colourOffset + 2) >> colourShift);
                b = (byte)(BitConverter.ToUInt16(buffer, at + colourOffset + 4) >> colourShift);
            }
            else
            {
                // Formats without colour give black.
                r = g = b = 0;
            }
            return true;
        }

        public override void Dispose()
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// Reads the binary points file that BinPointWriter writes.
    /// </summary>
    internal class BinPointReader : PointSource
    {
        private readonly BinaryReader reader;
        private long remaining;

        public BinPointReader(string path)
        {
            string name = Path.GetFileName(path);
            // The buffered stream reads 64 KiB at a time, because each point is then read field by
            // field.
            reader = new BinaryReader(new BufferedStream(File.OpenRead(path), 1 << 16));
            try
            {
                long length = reader.BaseStream.Length;
                // The length is checked against the full header size first, so a short file is
                // refused without an end-of-stream exception.
                if (length < BinPointWriter.HeaderSize || Encoding.ASCII.GetString(reader.ReadBytes(BinPointWriter.Signature.Length)) != BinPointWriter.Signature)
                {
                    throw new InvalidDataException("Not a points file, or its header is cut short: " + name);
                }
                // After the signature, the header holds an Int64 point count and six doubles, the
                // two corners of the bounds.
                Count = reader.ReadInt64();
                double[] v = new double[6];
                for (int i = 0; i < 6; i++)
                {
                    v[i] = reader.ReadDouble();
                }
                Bounds = new Bounds(new Point3D(v[0], v[1], v[2]), new Point3D(v[3], v[4], v[5]));
                // Count < 0 is tested first, so a negative count never reaches the size check.
                if (Count < 0 || BinPointWriter.HeaderSize + Count * BinPointWriter.RecordSize > length)
                {
                    throw new InvalidDataException("The points file is cut short: it should hold " + Count + " points: " + name);
                }
                remaining = Count;
            }
            catch
            {
                reader.Dispose();
                throw;
            }
        }

        public override bool ReadNext(out double x, out double y, out double z, out byte r, out byte g, out byte b, out ushort intensity)
        {
            if (remaining == 0)
            {
                x = y = z = 0;
                r = g = b = 0;
                intensity = 0;
                return false;
            }
            remaining--;
            // Each record is three doubles, three colour bytes and a UInt16 intensity, read in
            // that order; the constructor has checked that the file holds Count records.
            x = reader.ReadDouble();
            y = reader.ReadDouble();
            z = reader.ReadDouble();
            r = reader.ReadByte();
            g = reader.ReadByte();
            b = reader.ReadByte();
            intensity = reader.ReadUInt16();
            return true;
        }

        public override void Dispose()
        {
            reader.Dispose();
        }
    }

    /// <summary>
    /// Reads the points of an octree project, node by node.
    /// </summary>
    internal class OctreeSource : PointSource
    {
        private readonly Queue<OctreeNode> nodes;
        private List<CloudPoint> points = new List<CloudPoint>();
        private int index;

        public OctreeSource(Octree octree)
        {
            // Every node of the tree is queued at construction, but its points are loaded only
            // when ReadNext reaches it.
            List<OctreeNode> all = new List<OctreeNode>();
            octree.Root.GetAllNodes(ref all);
            nodes = new Queue<OctreeNode>(all);
            Count = octree.NumAccepted;
            Bounds = octree.TightBounds;
        }

        public override bool ReadNext(out double x, out double y, out double z, out byte r, out byte g, out byte b, out ushort intensity)
        {
            // This is a loop rather than an if, so nodes whose store is empty are skipped until
            // one with points is found or the queue runs out.
            while (index >= points.Count && nodes.Count > 0)
            {
                // Only the current node's points are held here; the previous list is dropped when
                // the next node is loaded.
                points = nodes.Dequeue().LoadIntoStore();
                index = 0;
            }
            if (index >= points.Count)
            {
                x = y = z = 0;
                r = g = b = 0;
                intensity = 0;
                return false;
            }
            CloudPoint p = points[index++];
            x = p.X;
            y = p.Y;
            z = p.Z;
            r = p.R;
            g = p.G;
            b = p.B;
            intensity = p.Intensity;
            return true;
        }
    }
}
