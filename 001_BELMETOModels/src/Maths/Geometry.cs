using System;
using System.Collections.Generic;
using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// Polygons and circles in the plane.
    /// </summary>
    public static class Geometry
    {
        /// <summary>
        /// True when the point lies inside the polygon (even-odd rule).
        /// </summary>
        public static bool InPoly2D(IList<Point2D> polygon, double x, double y)
        {
            bool inside = false;
            if (polygon == null)
            {
                return false;
            }
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                Point2D a = polygon[i];
                Point2D b = polygon[j];
                if ((a.Y > y) != (b.Y > y) && x < (b.X - a.X) * (y - a.Y) / (b.Y - a.Y) + a.X)
                {
                    inside = !inside;
                }
            }
            return inside;
        }

        /// <summary>
        /// Area of the polygon, whatever its winding.
        /// </summary>
        public static double CalcAreaOfAPolygon(IList<Point2D> polygon)
        {
            double twice = 0;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                twice += (polygon[j].X * polygon[i].Y) - (polygon[i].X * polygon[j].Y);
            }
            return Math.Abs(twice) / 2;
        }

        /// <summary>
        /// Points of a circle in the plane, the first repeated at the end.
        /// </summary>
        public static IEnumerable<Point2D> GenerateCircle(double x, double y, double radius, int segments)
        {
            for (int i = 0; i <= segments; i++)
            {
                double angle = 2 * Math.PI * i / segments;
                yield return new Point2D(x + radius * Math.Sin(angle), y + radius * Math.Cos(angle));
            }
        }

        /// <summary>
        /// Points of a horizontal circle at level z, the first repeated at the end.
        /// </summary>
        public static IEnumerable<Point3D> GenerateCircle(double x, double y, double z, double radius, int segments)
        {
            foreach (Point2D point in GenerateCircle(x, y, radius, segments))
            {
                yield return new Point3D(point.X, point.Y, z);
            }
        }
    }
}
