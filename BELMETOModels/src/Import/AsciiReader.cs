using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BELMETO.Models;

namespace BELMETO.Import
{
    /// <summary>
    /// Reads points from an ASCII file laid out as its AsciiFormat says. Repeated delimiters
    /// count as one. Lines without numbers in the x, y and z columns are passed over. A point
    /// without colour columns is black, one without an intensity column has intensity 0.
    /// </summary>
    public class AsciiReader
    {
        private readonly StreamReader reader;
        private readonly string[] delimiter;
        private readonly string format;
        private readonly List<double> offset;
        private readonly List<double> scale;

        /// <summary>
        /// offset, when it holds three values, is added to X, Y and Z. scale, when it holds two
        /// values, is the range of the file's intensities (for example -2048 to 2047 in .pts
        /// files), spread over 0 to 65535; without it intensities are read as they are.
        /// </summary>
        public AsciiReader(string path, AsciiFormat format, List<double> offset, List<double> scale)
        {
            reader = new StreamReader(path);
            delimiter = new[] { format.Delimiter };
            this.format = format.Format;
            this.offset = offset;
            this.scale = scale;
            for (int i = 0; i < format.SkipLines && reader.ReadLine() != null; i++)
            {
            }
        }

        /// <summary>
        /// Reads the next point; false at the end of the file.
        /// </summary>
        public bool ReadNextPoint(ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity)
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string[] fields = line.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                double[] values = new double[7];
                bool[] found = new bool[7];
                for (int i = 0; i < format.Length && i < fields.Length; i++)
                {
                    int slot = "xyzrgbi".IndexOf(format[i]);
                    if (slot >= 0 && double.TryParse(fields[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
                    {
                        values[slot] = value;
                        found[slot] = true;
                    }
                }
                if (!found[0] || !found[1] || !found[2])
                {
                    continue;
                }
                x = values[0];
                y = values[1];
                z = values[2];
                if (offset != null && offset.Count >= 3)
                {
                    x += offset[0];
                    y += offset[1];
                    z += offset[2];
                }
                r = ToByte(values[3]);
                g = ToByte(values[4]);
                b = ToByte(values[5]);
                double raw = values[6];
                if (scale != null && scale.Count >= 2 && scale[1] > scale[0])
                {
                    raw = (raw - scale[0]) / (scale[1] - scale[0]) * ushort.MaxValue;
                }
                intensity = (ushort)Math.Round(Math.Min(Math.Max(raw, 0), ushort.MaxValue));
                return true;
            }
            return false;
        }

        private static byte ToByte(double value)
        {
            return (byte)Math.Round(Math.Min(Math.Max(value, 0), 255));
        }

        public void Close()
        {
            reader.Close();
        }
    }
}
