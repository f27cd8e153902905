// Replaces the outside E57-to-LAS converter that the program starts as Plugins\e572las.exe before
// importing E57 scans. It converts only uncompressed float/double cartesian data: any other E57
// content is refused with a one-line message on stderr and a non-zero exit code.
//
// Usage: e572las -i <input.e57> -o <output.las>
// Exit codes: 0 converted; 1 bad arguments; 2 input missing, unreadable or not a valid E57 file;
// 3 E57 content this converter does not handle; 4 output cannot be written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace E57ToLas
{
    sealed class ConvertException : Exception
    {
        public readonly int Code;
        public ConvertException(int code, string message) : base(message) { Code = code; }
    }

    /// <summary>Reads logical bytes of an E57 file at physical offsets, skipping and checking the
    /// CRC-32C (Castagnoli, stored big-endian) at the end of every page.</summary>
    sealed class PagedReader : IDisposable
    {
        static readonly uint[] CrcTable = MakeTable();
        readonly FileStream file;
        readonly int pageSize;
        readonly byte[] page;
        long pageIndex = -1;
        public long Position;

        public PagedReader(FileStream file, int pageSize)
        {
            this.file = file;
            this.pageSize = pageSize;
            page = new byte[pageSize];
        }

        static uint[] MakeTable()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0x82F63B78u ^ (c >> 1) : c >> 1;
                table[i] = c;
            }
            return table;
        }

        public static uint Crc32C(byte[] data, int count)
        {
            uint crc = 0xFFFFFFFFu;
            for (int i = 0; i < count; i++) crc = CrcTable[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
            return ~crc;
        }

        public void Read(byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                long index = Position / pageSize;
                int inPage = (int)(Position % pageSize);
                if (inPage >= pageSize - 4) { Position += pageSize - inPage; continue; }
                Load(index);
                int n = Math.Min(count, pageSize - 4 - inPage);
                Buffer.BlockCopy(page, inPage, buffer, offset, n);
                offset += n; count -= n; Position += n;
            }
        }

        public byte[] Read(int count)
        {
            var buffer = new byte[count];
            Read(buffer, 0, count);
            return buffer;
        }

        void Load(long index)
        {
            if (index == pageIndex) return;
            file.Position = index * pageSize;
            int got = 0;
            while (got < pageSize)
            {
                int n = file.Read(page, got, pageSize - got);
                if (n <= 0) throw new ConvertException(2, "the E57 file is truncated");
                got += n;
            }
            uint stored = (uint)(page[pageSize - 4] << 24 | page[pageSize - 3] << 16 | page[pageSize - 2] << 8 | page[pageSize - 1]);
            if (Crc32C(page, pageSize - 4) != stored)
                throw new ConvertException(2, "checksum error in page " + index + " of the E57 file");
            pageIndex = index;
        }

        public void Dispose() => file.Dispose();
    }

    /// <summary>One prototype field of a points CompressedVector, with its bytestream buffer.</summary>
    sealed class Field
    {
        public string Name, Type;
        public long Min, Max;
        public double Scale = 1, Offset, LimitMin, LimitMax;
        public int Bits;
        public bool Used;
        public double Last;
        byte[] data = new byte[1024];
        int count;
        long bitPos;

        public void Append(byte[] src, int offset, int n)
        {
            if (count + n > data.Length) Array.Resize(ref data, Math.Max(data.Length * 2, count + n));
            Buffer.BlockCopy(src, offset, data, count, n);
            count += n;
        }

        public long Available => Bits == 0 ? long.MaxValue : (count * 8L - bitPos) / Bits;

        public double Next()
        {
            if (Type == "Float")
            {
                int at = (int)(bitPos >> 3);
                bitPos += Bits;
                return Last = Bits == 32 ? BitConverter.ToSingle(data, at) : BitConverter.ToDouble(data, at);
            }
            ulong v = 0;
            for (int got = 0; got < Bits;)
            {
                int shift = (int)(bitPos & 7), take = Math.Min(8 - shift, Bits - got);
                v |= (ulong)((data[bitPos >> 3] >> shift) & ((1 << take) - 1)) << got;
                got += take; bitPos += take;
            }
            long raw = Min + (long)v;
            return Last = Type == "ScaledInteger" ? raw * Scale + Offset : raw;
        }

        public void Reset() { count = 0; bitPos = 0; }

        public void Compact()
        {
            int drop = (int)(bitPos >> 3);
            Buffer.BlockCopy(data, drop, data, 0, count - drop);
            count -= drop;
            bitPos -= drop * 8L;
        }

        /// <summary>Maps a value within the field's limits onto 0..65535 (LAS intensity and colour).</summary>
        public ushort To16(double v)
        {
            if (LimitMax <= LimitMin) return (ushort)Math.Max(0, Math.Min(65535, Math.Round(v)));
            double t = (v - LimitMin) / (LimitMax - LimitMin);
            return (ushort)Math.Round(Math.Max(0, Math.Min(1, t)) * 65535);
        }
    }

    sealed class Scan
    {
        public int Number;
        public List<Field> Fields = new List<Field>();
        public Field X, Y, Z, R, G, B, I, Invalid;
        public long Records, SectionOffset;
        public double[] Rot = { 1, 0, 0, 0, 1, 0, 0, 0, 1 };
        public double Tx, Ty, Tz;
    }

    static class Program
    {
        const double Scale = 0.001;
        const string Ns = "http://www.astm.org/COMMITTEES/E57/E57.04/e57-1.0.xsd";
        static bool outputCreated;

        static int Main(string[] args)
        {
            string input = null, output = null;
            for (int i = 0; i < args.Length; i++)
            {
                string a = args[i].ToLowerInvariant();
                if ((a == "-i" || a == "/i") && i + 1 < args.Length) input = args[++i];
                else if ((a == "-o" || a == "/o") && i + 1 < args.Length) output = args[++i];
                else { input = null; break; }
            }
            if (string.IsNullOrEmpty(input) || string.IsNullOrEmpty(output))
                return Fail(1, "usage: e572las -i <input.e57> -o <output.las>");
            if (!output.EndsWith(".las", StringComparison.OrdinalIgnoreCase))
                return Fail(1, "only .las output is written (no LAZ compression): " + output);
            if (!File.Exists(input))
                return Fail(2, "input file not found: " + input);

            try
            {
                using (var reader = Open(input, out var scans))
                {
                    long n = WriteLas(reader, scans, output);
                    Console.WriteLine(n + " points from " + scans.Count + " scan(s) written to " + output);
                }
                return 0;
            }
            catch (Exception ex)
            {
                if (outputCreated) try { File.Delete(output); } catch (Exception) { }
                if (ex is ConvertException ce) return Fail(ce.Code, ce.Message);
                if (ex is XmlException) return Fail(2, "the E57 XML section cannot be read: " + ex.Message);
                return Fail(outputCreated ? 4 : 2, ex.GetType().Name + ": " + ex.Message);
            }
        }

        static int Fail(int code, string message)
        {
            Console.Error.WriteLine("e572las: " + message.Replace('\n', ' ').Replace('\r', ' '));
            return code;
        }

        static PagedReader Open(string path, out List<Scan> scans)
        {
            var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read, 1 << 16);
            try
            {
                var head = new byte[48];
                if (file.Read(head, 0, 48) != 48 || Encoding.ASCII.GetString(head, 0, 8) != "ASTM-E57")
                    throw new ConvertException(2, "not an E57 file (no ASTM-E57 signature): " + path);
                uint major = BitConverter.ToUInt32(head, 8);
                long physicalLength = BitConverter.ToInt64(head, 16), xmlOffset = BitConverter.ToInt64(head, 24);
                long xmlLength = BitConverter.ToInt64(head, 32), pageSize = BitConverter.ToInt64(head, 40);
                if (major != 1) throw new ConvertException(3, "unsupported E57 version " + major);
                if (pageSize < 64 || pageSize > (1 << 20) || physicalLength % pageSize != 0 || xmlLength <= 0 || xmlLength > int.MaxValue)
                    throw new ConvertException(2, "the E57 file header is damaged");
                if (file.Length < physicalLength) throw new ConvertException(2, "the E57 file is truncated");
                var reader = new PagedReader(file, (int)pageSize);
                reader.Read(new byte[48], 0, 48); // checks the first page
                reader.Position = xmlOffset;
                var doc = new XmlDocument();
                doc.Load(new MemoryStream(reader.Read((int)xmlLength)));
                scans = ParseScans(doc);
                return reader;
            }
            catch
            {
                file.Dispose();
                throw;
            }
        }

        static XmlElement Child(XmlNode parent, string name)
        {
            if (parent == null) return null;
            foreach (XmlNode n in parent.ChildNodes)
                if (n is XmlElement e && e.LocalName == name) return e;
            return null;
        }

        static double Num(XmlNode parent, string name, double fallback)
        {
            var e = Child(parent, name);
            if (e == null) return fallback;
            string text = e.InnerText.Trim();
            if (text.Length == 0) return 0; // an empty Integer or Float element holds 0
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : fallback;
        }

        static double Attr(XmlElement e, string name, double fallback) =>
            double.TryParse(e.GetAttribute(name), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : fallback;

        static long LongAttr(XmlElement e, string name, long fallback) =>
            long.TryParse(e.GetAttribute(name), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : fallback;

        static List<Scan> ParseScans(XmlDocument doc)
        {
            var root = doc.DocumentElement;
            if (root == null || root.LocalName != "e57Root" || root.NamespaceURI != Ns)
                throw new ConvertException(2, "the E57 XML section has no e57Root");
            var data3D = Child(root, "data3D");
            var scans = new List<Scan>();
            if (data3D != null)
                foreach (XmlNode node in data3D.ChildNodes)
                    if (node is XmlElement e) scans.Add(ParseScan(e, scans.Count + 1));
            if (scans.Count == 0) throw new ConvertException(3, "the E57 file holds no 3D scan (data3D is empty)");
            return scans;
        }

        static Scan ParseScan(XmlElement e, int number)
        {
            var scan = new Scan { Number = number };
            var points = Child(e, "points");
            var prototype = Child(points, "prototype");
            if (points == null || prototype == null || points.GetAttribute("type") != "CompressedVector")
                throw new ConvertException(3, "scan " + number + " has no points");
            scan.Records = LongAttr(points, "recordCount", -1);
            scan.SectionOffset = LongAttr(points, "fileOffset", -1);
            if (scan.Records < 0 || scan.SectionOffset < 0)
                throw new ConvertException(2, "scan " + number + " lacks recordCount or fileOffset");
            var codecs = Child(points, "codecs");
            if (codecs != null && codecs.SelectSingleNode("*") != null)
                throw new ConvertException(3, "scan " + number + " uses a codec other than bitPackCodec");
            Flatten(prototype, scan.Fields, number);

            Field Find(string name) => scan.Fields.Find(f => f.Name == name);
            scan.X = Find("cartesianX"); scan.Y = Find("cartesianY"); scan.Z = Find("cartesianZ");
            if (scan.X == null || scan.Y == null || scan.Z == null)
                throw new ConvertException(3, "scan " + number + " has no cartesian coordinates (spherical-only data is not converted)");
            foreach (var f in new[] { scan.X, scan.Y, scan.Z })
                if (f.Type != "Float")
                    throw new ConvertException(3, "scan " + number + " stores " + f.Name + " as bit-packed " + f.Type + "; only Float (single or double) coordinates are converted");
            scan.R = Find("colorRed"); scan.G = Find("colorGreen"); scan.B = Find("colorBlue");
            if (scan.R == null || scan.G == null || scan.B == null) scan.R = scan.G = scan.B = null;
            scan.I = Find("intensity");
            scan.Invalid = Find("cartesianInvalidState");

            var colorLimits = Child(e, "colorLimits");
            SetLimits(scan.R, colorLimits, "colorRedMinimum", "colorRedMaximum");
            SetLimits(scan.G, colorLimits, "colorGreenMinimum", "colorGreenMaximum");
            SetLimits(scan.B, colorLimits, "colorBlueMinimum", "colorBlueMaximum");
            SetLimits(scan.I, Child(e, "intensityLimits"), "intensityMinimum", "intensityMaximum");
            foreach (var f in new[] { scan.X, scan.Y, scan.Z, scan.R, scan.G, scan.B, scan.I, scan.Invalid })
                if (f != null) f.Used = true;

            var pose = Child(e, "pose");
            var q = Child(pose, "rotation");
            var t = Child(pose, "translation");
            if (q != null)
            {
                double w = Num(q, "w", 1), x = Num(q, "x", 0), y = Num(q, "y", 0), z = Num(q, "z", 0);
                double len = Math.Sqrt(w * w + x * x + y * y + z * z);
                if (len > 0) { w /= len; x /= len; y /= len; z /= len; }
                scan.Rot = new[]
                {
                    1 - 2 * (y * y + z * z), 2 * (x * y - w * z), 2 * (x * z + w * y),
                    2 * (x * y + w * z), 1 - 2 * (x * x + z * z), 2 * (y * z - w * x),
                    2 * (x * z - w * y), 2 * (y * z + w * x), 1 - 2 * (x * x + y * y),
                };
            }
            if (t != null) { scan.Tx = Num(t, "x", 0); scan.Ty = Num(t, "y", 0); scan.Tz = Num(t, "z", 0); }
            return scan;
        }

        static void Flatten(XmlElement node, List<Field> fields, int number)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (!(n is XmlElement e)) continue;
                string type = e.GetAttribute("type");
                var f = new Field { Name = e.LocalName, Type = type };
                switch (type)
                {
                    case "Structure":
                        Flatten(e, fields, number);
                        continue;
                    case "Float":
                        f.Bits = e.GetAttribute("precision") == "single" ? 32 : 64;
                        f.LimitMin = Attr(e, "minimum", 0);
                        f.LimitMax = Attr(e, "maximum", 1);
                        if (f.LimitMax - f.LimitMin > 1e30) { f.LimitMin = 0; f.LimitMax = 1; }
                        break;
                    case "Integer":
                    case "ScaledInteger":
                        f.Min = LongAttr(e, "minimum", long.MinValue);
                        f.Max = LongAttr(e, "maximum", long.MaxValue);
                        if (f.Max < f.Min) throw new ConvertException(2, "scan " + number + ": " + f.Name + " has maximum below minimum");
                        if (type == "ScaledInteger") { f.Scale = Attr(e, "scale", 1); f.Offset = Attr(e, "offset", 0); }
                        ulong range = unchecked((ulong)(f.Max - f.Min));
                        while (f.Bits < 64 && (range >> f.Bits) != 0) f.Bits++;
                        f.LimitMin = f.Min * f.Scale + f.Offset;
                        f.LimitMax = f.Max * f.Scale + f.Offset;
                        break;
                    default:
                        throw new ConvertException(3, "scan " + number + ": prototype field " + f.Name + " of type '" + type + "' is not handled");
                }
                fields.Add(f);
            }
        }

        static void SetLimits(Field f, XmlElement limits, string min, string max)
        {
            if (f == null || Child(limits, min) == null || Child(limits, max) == null) return;
            f.LimitMin = Num(limits, min, f.LimitMin);
            f.LimitMax = Num(limits, max, f.LimitMax);
        }

        /// <summary>Decodes every valid point of a scan (pose applied) and hands it on.</summary>
        static void ReadPoints(PagedReader reader, Scan scan, Action<double, double, double, Scan> emit)
        {
            if (scan.Records == 0) return;
            foreach (var f in scan.Fields) f.Reset();
            reader.Position = scan.SectionOffset;
            var head = reader.Read(32);
            long sectionLength = BitConverter.ToInt64(head, 8), dataOffset = BitConverter.ToInt64(head, 16);
            if (head[0] != 1 || dataOffset <= 0)
                throw new ConvertException(2, "scan " + scan.Number + ": no compressed vector section at the given offset");
            reader.Position = dataOffset;
            long done = 0, consumed = 32;
            var packet = new byte[65536];
            double[] m = scan.Rot;
            while (done < scan.Records)
            {
                if (consumed >= sectionLength)
                    throw new ConvertException(2, "scan " + scan.Number + ": data ends after " + done + " of " + scan.Records + " points");
                reader.Read(packet, 0, 4);
                int length = (packet[2] | packet[3] << 8) + 1;
                if (length < 4) throw new ConvertException(2, "scan " + scan.Number + ": damaged data packet");
                reader.Read(packet, 4, length - 4);
                consumed += length;
                if (packet[0] == 0 || packet[0] == 2) continue; // index and empty packets
                if (packet[0] != 1) throw new ConvertException(2, "scan " + scan.Number + ": unknown packet type " + packet[0]);
                int streams = packet[4] | packet[5] << 8;
                if (streams != scan.Fields.Count)
                    throw new ConvertException(2, "scan " + scan.Number + ": packet has " + streams + " bytestreams for " + scan.Fields.Count + " fields");
                int at = 6 + 2 * streams;
                for (int k = 0; k < streams; k++)
                {
                    int n = packet[6 + 2 * k] | packet[7 + 2 * k] << 8;
                    if (at + n > length) throw new ConvertException(2, "scan " + scan.Number + ": damaged data packet");
                    if (scan.Fields[k].Used) scan.Fields[k].Append(packet, at, n);
                    at += n;
                }
                long ready = scan.Records - done;
                foreach (var f in scan.Fields) if (f.Used) ready = Math.Min(ready, f.Available);
                for (long r = 0; r < ready; r++)
                {
                    double x = scan.X.Next(), y = scan.Y.Next(), z = scan.Z.Next();
                    if (scan.R != null) { scan.R.Next(); scan.G.Next(); scan.B.Next(); }
                    scan.I?.Next();
                    bool invalid = scan.Invalid != null && scan.Invalid.Next() != 0;
                    if (invalid || double.IsNaN(x) || double.IsNaN(y) || double.IsNaN(z)) continue;
                    emit(m[0] * x + m[1] * y + m[2] * z + scan.Tx, m[3] * x + m[4] * y + m[5] * z + scan.Ty, m[6] * x + m[7] * y + m[8] * z + scan.Tz, scan);
                }
                done += ready;
                foreach (var f in scan.Fields) if (f.Used) f.Compact();
            }
        }

        static long WriteLas(PagedReader reader, List<Scan> scans, string path)
        {
            // First pass: the minimum coordinates give the offsets.
            double minX = double.MaxValue, minY = double.MaxValue, minZ = double.MaxValue;
            long total = 0;
            foreach (var scan in scans)
                ReadPoints(reader, scan, (x, y, z, s) => { minX = Math.Min(minX, x); minY = Math.Min(minY, y); minZ = Math.Min(minZ, z); total++; });
            if (total > uint.MaxValue) throw new ConvertException(3, total + " points are more than a LAS 1.2 file holds");
            double offX = total > 0 ? Math.Floor(minX) : 0, offY = total > 0 ? Math.Floor(minY) : 0, offZ = total > 0 ? Math.Floor(minZ) : 0;
            bool colour = scans.Exists(s => s.R != null);

            var lo = new[] { double.MaxValue, double.MaxValue, double.MaxValue };
            var hi = new[] { double.MinValue, double.MinValue, double.MinValue };
            long written = 0;
            FileStream stream;
            try { stream = new FileStream(path, FileMode.Create, FileAccess.Write); }
            catch (Exception ex) { throw new ConvertException(4, "cannot create " + path + ": " + ex.Message); }
            outputCreated = true;
            using (var w = new BinaryWriter(new BufferedStream(stream, 1 << 16)))
            {
                w.Write(new byte[227]);
                foreach (var scan in scans)
                {
                    ReadPoints(reader, scan, (x, y, z, s) =>
                    {
                        int qx = Quantise(x, offX), qy = Quantise(y, offY), qz = Quantise(z, offZ);
                        w.Write(qx); w.Write(qy); w.Write(qz);
                        w.Write(s.I != null ? s.I.To16(s.I.Last) : (ushort)0);
                        w.Write((byte)0x09); // return 1 of 1
                        w.Write((byte)1);    // classification: unclassified
                        w.Write((sbyte)0); w.Write((byte)0); w.Write((ushort)s.Number);
                        if (colour)
                        {
                            w.Write(s.R != null ? s.R.To16(s.R.Last) : (ushort)0);
                            w.Write(s.G != null ? s.G.To16(s.G.Last) : (ushort)0);
                            w.Write(s.B != null ? s.B.To16(s.B.Last) : (ushort)0);
                        }
                        double px = offX + qx * Scale, py = offY + qy * Scale, pz = offZ + qz * Scale;
                        lo[0] = Math.Min(lo[0], px); lo[1] = Math.Min(lo[1], py); lo[2] = Math.Min(lo[2], pz);
                        hi[0] = Math.Max(hi[0], px); hi[1] = Math.Max(hi[1], py); hi[2] = Math.Max(hi[2], pz);
                        written++;
                    });
                }
                if (written == 0) { lo = new double[3]; hi = new double[3]; }
                w.Flush();
                w.Seek(0, SeekOrigin.Begin);
                WriteHeader(w, colour, written, offX, offY, offZ, lo, hi);
            }
            return written;
        }

        static int Quantise(double v, double offset)
        {
            double q = Math.Round((v - offset) / Scale);
            if (q > int.MaxValue || q < int.MinValue)
                throw new ConvertException(3, "the points spread too far for LAS coordinates at 0.001 scale");
            return (int)q;
        }

        static void WriteHeader(BinaryWriter w, bool colour, long count, double offX, double offY, double offZ, double[] lo, double[] hi)
        {
            var now = DateTime.Now;
            w.Write(Encoding.ASCII.GetBytes("LASF"));
            w.Write((ushort)0); w.Write((ushort)0);     // file source id, global encoding
            w.Write(new byte[16]);                      // project id
            w.Write((byte)1); w.Write((byte)2);         // version 1.2
            w.Write(Fixed("OTHER", 32));
            w.Write(Fixed("e572las", 32));
            w.Write((ushort)now.DayOfYear); w.Write((ushort)now.Year);
            w.Write((ushort)227); w.Write(227u); w.Write(0u); // header size, offset to points, no VLRs
            w.Write((byte)(colour ? 2 : 0));
            w.Write((ushort)(colour ? 26 : 20));
            w.Write((uint)count);
            w.Write((uint)count); w.Write(0u); w.Write(0u); w.Write(0u); w.Write(0u);
            w.Write(Scale); w.Write(Scale); w.Write(Scale);
            w.Write(offX); w.Write(offY); w.Write(offZ);
            w.Write(hi[0]); w.Write(lo[0]); w.Write(hi[1]); w.Write(lo[1]); w.Write(hi[2]); w.Write(lo[2]);
        }

        static byte[] Fixed(string s, int n)
        {
            var b = new byte[n];
            Encoding.ASCII.GetBytes(s, 0, Math.Min(s.Length, n), b, 0);
            return b;
        }
    }
}
