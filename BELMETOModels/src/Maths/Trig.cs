using System;
using System.Globalization;

namespace BELMETO.Maths
{
    /// <summary>
    /// Angle conversions and bearings. Bearings are in radians, clockwise from north (+Y), with X
    /// as easting.
    /// </summary>
    public static class Trig
    {
        public static double DegToRad(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static double RadToDeg(double radians)
        {
            return radians * 180.0 / Math.PI;
        }

        /// <summary>
        /// Reads an angle written as degrees, minutes and seconds: "ddd.mmss", or with
        /// separators as in 123°45'30", 123 45 30 or 123:45:30. Returns -999 when the text is not
        /// such an angle (minutes and seconds must be below 60).
        /// </summary>
        public static double DMSToDeg(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return -999;
            }
            string value = text.Trim();
            bool negative = value.StartsWith("-");
            value = value.TrimStart('-', '+');
            string[] parts = value.Split(new[] { '°', '\'', '"', ':', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double degrees, minutes = 0, seconds = 0;
            if (parts.Length == 1)
            {
                // ddd.mmss: the first two decimals are minutes, the rest seconds.
                string[] number = parts[0].Split('.');
                if (number.Length > 2 || !double.TryParse(number[0], NumberStyles.None, CultureInfo.InvariantCulture, out degrees))
                {
                    return -999;
                }
                if (number.Length == 2 && number[1].Length > 0)
                {
                    string decimals = number[1].PadRight(4, '0');
                    if (!double.TryParse(decimals.Substring(0, 2), NumberStyles.None, CultureInfo.InvariantCulture, out minutes)
                        || !double.TryParse(decimals.Substring(2, 2) + "." + decimals.Substring(4) + "0", NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out seconds))
                    {
                        return -999;
                    }
                }
            }
            else if (parts.Length <= 3)
            {
                if (!double.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out degrees)
                    || !double.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out minutes)
                    || (parts.Length == 3 && !double.TryParse(parts[2], NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out seconds)))
                {
                    return -999;
                }
            }
            else
            {
                return -999;
            }
            if (minutes >= 60 || seconds >= 60)
            {
                return -999;
            }
            double result = degrees + minutes / 60.0 + seconds / 3600.0;
            return negative ? -result : result;
        }

        /// <summary>
        /// Writes an angle in degrees as ddd°mm'ss", to the nearest second.
        /// </summary>
        public static string DegToDMS(double degrees)
        {
            string sign = degrees < 0 ? "-" : "";
            long totalSeconds = (long)Math.Round(Math.Abs(degrees) * 3600.0);
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}°{2:00}'{3:00}\"", sign, totalSeconds / 3600, (totalSeconds / 60) % 60, totalSeconds % 60);
        }

        public static string RadToDMS(double radians)
        {
            return DegToDMS(RadToDeg(radians));
        }

        public static double RadToGrad(double radians)
        {
            return radians * 200.0 / Math.PI;
        }

        public static double GradToRad(double grads)
        {
            return grads * Math.PI / 200.0;
        }

        /// <summary>
        /// Rectangular to polar: the bearing from point 1 to point 2, in 0 to 2 pi.
        /// </summary>
        public static double RPC(double x1, double y1, double x2, double y2, double scale = 1)
        {
            double bearing = Math.Atan2(x2 - x1, y2 - y1);
            return bearing < 0 ? bearing + 2 * Math.PI : bearing;
        }

        /// <summary>
        /// Rectangular to polar: the bearing and the distance from point 1 to point 2. The
        /// distance is divided by the scale factor.
        /// </summary>
        public static void RPC(double x1, double y1, double x2, double y2, ref double bearing, ref double distance, double scale = 1)
        {
            bearing = RPC(x1, y1, x2, y2);
            distance = Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1)) / scale;
        }

        /// <summary>
        /// Polar to rectangular: the point at the bearing and distance from x, y. The distance is
        /// multiplied by the scale factor.
        /// </summary>
        public static void PRC(double x, double y, double bearing, double distance, ref double x2, ref double y2, double scale = 1)
        {
            x2 = x + distance * scale * Math.Sin(bearing);
            y2 = y + distance * scale * Math.Cos(bearing);
        }

        /// <summary>
        /// Distance along the line that leaves x0, y0 at the bearing, and offset from it (positive
        /// to the right), of the point px, py.
        /// </summary>
        public static void DistanceAndOffsetFromLine(double x0, double y0, double bearing, double px, double py, ref double distance, ref double offset)
        {
            double dx = px - x0;
            double dy = py - y0;
            distance = dx * Math.Sin(bearing) + dy * Math.Cos(bearing);
            offset = dx * Math.Cos(bearing) - dy * Math.Sin(bearing);
        }
    }
}
