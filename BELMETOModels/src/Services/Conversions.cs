using System;
using System.Drawing;
using BELMETO.Maths;

namespace BELMETO.Services
{
    /// <summary>
    /// Conversions of colours, bearings and sizes for display.
    /// </summary>
    public static class Conversions
    {
        /// <summary>
        /// The colour as #RRGGBB, which ColorTranslator.FromHtml reads back.
        /// </summary>
        public static string RGBToHex(Color color)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);
        }

        /// <summary>
        /// A bearing in radians as text in the bearing format of the settings: "Degrees" as
        /// ddd°mm'ss", "Grads" to three decimals, and "Radians" ("Rads") or any other format as
        /// radians to three decimals.
        /// </summary>
        public static string GetBrgFromFormat(string format, double bearing)
        {
            switch (format)
            {
                case "Degrees":
                    return Trig.DegToDMS(Trig.RadToDeg(bearing));
                case "Grads":
                    return Trig.RadToGrad(bearing).ToString("0.000");
                default:
                    return bearing.ToString("0.000");
            }
        }

        /// <summary>
        /// A number of bytes in the largest unit (B, KB, MB, GB, TB, steps of 1024) that leaves at
        /// least 1, to two decimals at most: 1536 gives "1.5 KB".
        /// </summary>
        public static string GetFileSizeFromLong(long bytes)
        {
            string[] units = { "B", "KB", "MB", "GB", "TB" };
            double size = bytes;
            int unit = 0;
            while (Math.Abs(size) >= 1024 && unit < units.Length - 1)
            {
                size /= 1024;
                unit++;
            }
            return size.ToString("0.##") + " " + units[unit];
        }

        /// <summary>
        /// The colour of a level on a height map over minZ to maxZ: blue at the bottom, then cyan,
        /// green at the middle, yellow, and red at the top, each channel 0 to 255. Levels outside
        /// the range take the colour of its nearer end; an empty range gives blue.
        /// </summary>
        public static void GetHeightMapFromPoint(double minZ, double maxZ, double z, ref int r, ref int g, ref int b)
        {
            double fraction = maxZ > minZ ? Math.Max(0, Math.Min(1, (z - minZ) / (maxZ - minZ))) : 0;
            int step = Math.Min(3, (int)(fraction * 4));
            int rising = (int)Math.Round(255 * (fraction * 4 - step));
            switch (step)
            {
                case 0:
                    r = 0; g = rising; b = 255;
                    break;
                case 1:
                    r = 0; g = 255; b = 255 - rising;
                    break;
                case 2:
                    r = rising; g = 255; b = 0;
                    break;
                default:
                    r = 255; g = 255 - rising; b = 0;
                    break;
            }
        }

        /// <summary>
        /// The luminance of a colour (0.299 R + 0.587 G + 0.114 B).
        /// </summary>
        public static byte GetGrayScaleFromColor(byte r, byte g, byte b)
        {
            return (byte)Math.Round(0.299 * r + 0.587 * g + 0.114 * b);
        }
    }
}
