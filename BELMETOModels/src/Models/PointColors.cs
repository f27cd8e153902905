using System;

namespace BELMETO.Models
{
    /// <summary>
    /// The colours a cloud point is drawn or exported in for each colour type.
    /// </summary>
    internal static class PointColors
    {
        /// <summary>
        /// The point's colour for the colour type: its own colour (RGB), a height ramp over
        /// minZ..maxZ, its grey level, or its intensity through the converter. False when the
        /// intensity is out of range and the converter's mode hides such points.
        /// </summary>
        internal static bool GetColor(ColorType colorType, double z, byte red, byte green, byte blue, ushort intensity,
            double minZ, double maxZ, IntensityConverter converter, out int r, out int g, out int b)
        {
            r = red;
            g = green;
            b = blue;
            switch (colorType)
            {
                case ColorType.HeightMap:
                    HeightMap(minZ, maxZ, z, out r, out g, out b);
                    break;
                case ColorType.GrayScale:
                    r = g = b = Gray(red, green, blue);
                    break;
                case ColorType.Intensity:
                    if (intensity >= converter.MinIntensity && intensity <= converter.MaxIntensity)
                    {
                        converter.GetIntensityColor(intensity, ref r, ref g, ref b);
                    }
                    else if (converter.OutOfRangeMode == 1 && converter.IntensityColorList.Count > 0)
                    {
                        var end = intensity < converter.MinIntensity ? converter.IntensityColorList[0].Item1 : converter.IntensityColorList[converter.IntensityColorList.Count - 1].Item2;
                        r = end.R;
                        g = end.G;
                        b = end.B;
                    }
                    else if (converter.OutOfRangeMode == 2)
                    {
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Blue at minZ through cyan, green and yellow to red at maxZ.
        /// </summary>
        internal static void HeightMap(double minZ, double maxZ, double z, out int r, out int g, out int b)
        {
            double t = maxZ > minZ ? Math.Min(Math.Max((z - minZ) / (maxZ - minZ), 0), 1) : 0;
            double segment = t * 4;
            int step = Math.Min((int)segment, 3);
            int rise = (int)Math.Round((segment - step) * 255);
            switch (step)
            {
                case 0: r = 0; g = rise; b = 255; break;
                case 1: r = 0; g = 255; b = 255 - rise; break;
                case 2: r = rise; g = 255; b = 0; break;
                default: r = 255; g = 255 - rise; b = 0; break;
            }
        }

        internal static byte Gray(byte r, byte g, byte b)
        {
            return (byte)Math.Round(0.299 * r + 0.587 * g + 0.114 * b);
        }
    }
}
