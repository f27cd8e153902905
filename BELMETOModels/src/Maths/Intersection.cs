using System;
using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// Intersections of lines and boxes in the plane.
    /// </summary>
    public static class Intersection
    {
        /// <summary>
        /// True when the point lies in the box spanned by the two corners, edges included.
        /// </summary>
        public static bool FnInBox(double x1, double y1, double x2, double y2, double px, double py)
        {
            return px >= Math.Min(x1, x2) && px <= Math.Max(x1, x2) && py >= Math.Min(y1, y2) && py <= Math.Max(y1, y2);
        }

        /// <summary>
        /// Intersects the segment 1-2 with the segment 3-4. Returns true, with the crossing point,
        /// when the segments meet; parallel segments give false.
        /// </summary>
        public static bool IntersectLines(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4, ref double ix, ref double iy)
        {
            double d = (x2 - x1) * (y4 - y3) - (y2 - y1) * (x4 - x3);
            if (d == 0)
            {
                return false;
            }
            double t = ((x3 - x1) * (y4 - y3) - (y3 - y1) * (x4 - x3)) / d;
            double u = ((x3 - x1) * (y2 - y1) - (y3 - y1) * (x2 - x1)) / d;
            if (t < 0 || t > 1 || u < 0 || u > 1)
            {
                return false;
            }
            ix = x1 + t * (x2 - x1);
            iy = y1 + t * (y2 - y1);
            return true;
        }

        /// <summary>
        /// True when the segment a1-a2 meets the segment b1-b2 in the plane.
        /// </summary>
        public static bool IntersectLines(Point2D a1, Point2D a2, Point2D b1, Point2D b2)
        {
            double ix = 0, iy = 0;
            return IntersectLines(a1.X, a1.Y, a2.X, a2.Y, b1.X, b1.Y, b2.X, b2.Y, ref ix, ref iy);
        }
    }
}
