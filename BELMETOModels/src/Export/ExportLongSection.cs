using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using BELMETO.Maths;
using BELMETO.Models;

namespace BELMETO.Models
{
    /// <summary>
    /// The order of the points in a long section file.
    /// </summary>
    public enum LongSectionSort
    {
        CHAINAGE,
        HEIGHT,
        RADIALLY
    }
}

namespace BELMETO.Export
{
    public static class ExportLongSection
    {
        /// <summary>
        /// Writes the points of a section, in section coordinates (X across, Y level, Z along the
        /// chainage from the section), as an .lsc file: the header ";BELMETO Long Section File",
        /// "[layers]", "layer =", "[points]", then one line "layer",X,Y,Z per point. The points
        /// are in order of Z (CHAINAGE), of Y (HEIGHT), or (RADIALLY) of their bearing, clockwise
        /// from up, from the centre of the bounds. False when the file cannot be written.
        /// </summary>
        public static bool ExportToLongSection(string layerName, string filePath, IEnumerable<Point3D> points, Bounds bounds, LongSectionSort sort)
        {
            IEnumerable<Point3D> sorted;
            switch (sort)
            {
                case LongSectionSort.CHAINAGE:
                    sorted = points.OrderBy(p => p.Z);
                    break;
                case LongSectionSort.HEIGHT:
                    sorted = points.OrderBy(p => p.Y);
                    break;
                default:
                    Point3D centre = bounds.Center;
                    sorted = points.OrderBy(p => Trig.RPC(centre.X, centre.Y, p.X, p.Y));
                    break;
            }
            try
            {
                using (StreamWriter writer = new StreamWriter(filePath))
                {
                    writer.WriteLine(";BELMETO Long Section File");
                    writer.WriteLine("[layers]");
                    writer.WriteLine(layerName + " =");
                    writer.WriteLine("[points]");
                    foreach (Point3D point in sorted)
                    {
                        writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "\"{0}\",{1:0.000},{2:0.000},{3:0.000}", layerName, point.X, point.Y, point.Z));
                    }
                }
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException
                || ex is NotSupportedException || ex is SecurityException)
            {
                return false;
            }
        }
    }
}
