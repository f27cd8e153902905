using System;
using System.Collections.Generic;
using System.Drawing;

namespace BELMETO.Models
{
    /// <summary>
    /// Turns return intensities into colours. The range MinIntensity..MaxIntensity is cut into
    /// equal steps, one per entry of IntensityColorList, and each step blends from its entry's
    /// first colour to its second. OutOfRangeMode says what callers do with intensities outside
    /// the range: 0 keeps the point's own colour, 1 paints it with the end colours of the list,
    /// 2 hides it.
    /// </summary>
    public class IntensityConverter
    {
        /// <summary>
        /// Number of colours in the settings' palette of intensity colours, from which
        /// GenerateColorIndices picks.
        /// </summary>
        private const int PaletteSize = 6;

        private double intensityFraction;

        public int MinIntensity { get; set; }
        public int MaxIntensity { get; set; } = ushort.MaxValue;
        public int OutOfRangeMode { get; set; }
        public List<(Color, Color)> IntensityColorList { get; set; }

        public IntensityConverter()
        {
            IntensityColorList = new List<(Color, Color)> { (Color.Black, Color.White) };
            GenerateIntensityFraction();
        }

        /// <summary>
        /// Places of count colours spread evenly over the palette, first and last included:
        /// 2 gives 0 and 5, 3 gives 0, 3 and 5, 6 gives 0 to 5.
        /// </summary>
        public List<int> GenerateColorIndices(int count)
        {
            List<int> indices = new List<int>();
            for (int i = 0; i < count; i++)
            {
                indices.Add(count == 1 ? 0 : (int)Math.Round(i * (PaletteSize - 1.0) / (count - 1), MidpointRounding.AwayFromZero));
            }
            return indices;
        }

        /// <summary>
        /// The steps between consecutive chosen colours: n indices give n - 1 pairs.
        /// </summary>
        public List<(Color, Color)> GenerateColorList(List<int> indices, List<Color> colors)
        {
            List<(Color, Color)> list = new List<(Color, Color)>();
            for (int i = 0; i + 1 < indices.Count; i++)
            {
                list.Add((colors[indices[i]], colors[indices[i + 1]]));
            }
            return list;
        }

        /// <summary>
        /// Works out the width of one colour step; to be called after the range or the colour
        /// list changes.
        /// </summary>
        public void GenerateIntensityFraction()
        {
            intensityFraction = IntensityColorList.Count > 0 ? (double)(MaxIntensity - MinIntensity) / IntensityColorList.Count : 0;
        }

        /// <summary>
        /// The colour of an intensity within the range; values outside it take the nearer end.
        /// </summary>
        public void GetIntensityColor(ushort intensity, ref int r, ref int g, ref int b)
        {
            if (IntensityColorList.Count == 0)
            {
                return;
            }
            int step = 0;
            double t = 0;
            if (intensityFraction > 0)
            {
                double position = Math.Min(Math.Max((intensity - MinIntensity) / intensityFraction, 0), IntensityColorList.Count);
                step = Math.Min((int)position, IntensityColorList.Count - 1);
                t = position - step;
            }
            (Color from, Color to) = IntensityColorList[step];
            r = (int)Math.Round(from.R + (to.R - from.R) * t);
            g = (int)Math.Round(from.G + (to.G - from.G) * t);
            b = (int)Math.Round(from.B + (to.B - from.B) * t);
        }
    }
}
