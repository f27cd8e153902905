using System;
using System.Collections.Generic;
using System.Linq;
using BELMETO.Models.Rendering;
using BELMETO.Volumes;

namespace BELMETO.Models
{
    /// <summary>
    /// A group of triangles of a model, drawn in one colour. Surfaces with Contour off give no
    /// levels and no volumes.
    /// </summary>
    public class TriangleSurface
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool Contour { get; set; } = true;
        public bool Volume { get; set; } = true;
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
        public List<Triangle> Triangles { get; set; }
        public SharedRenderItem RenderItem { get; set; }

        public void RemoveTriangle(Triangle triangle)
        {
            Triangles = Triangle.Remove(Triangles, triangle);
        }
    }

    /// <summary>
    /// A triangle of a model. Sides are numbered 1 (Point1-Point2), 2 (Point2-Point3) and 3
    /// (Point3-Point1). A new triangle links itself to its points and its surface.
    /// </summary>
    public class Triangle
    {
        private const double Tolerance = 1e-9;

        public DTMPoint Point1 { get; }
        public DTMPoint Point2 { get; }
        public DTMPoint Point3 { get; }
        public TriangleSurface Surface { get; }
        public int ID { get; set; }

        public Triangle(TriangleSurface surface, DTMPoint point1, DTMPoint point2, DTMPoint point3)
        {
            Surface = surface;
            Point1 = point1;
            Point2 = point2;
            Point3 = point3;
            foreach (DTMPoint point in new[] { point1, point2, point3 })
            {
                if (point.Triangles == null)
                {
                    point.Triangles = new List<Triangle>();
                }
                point.Triangles.Add(this);
            }
            if (surface != null)
            {
                if (surface.Triangles == null)
                {
                    surface.Triangles = new List<Triangle>();
                }
                surface.Triangles.Add(this);
            }
        }

        /// <summary>
        /// Takes the triangle out of a triangle list, which is null while empty.
        /// </summary>
        internal static List<Triangle> Remove(List<Triangle> triangles, Triangle triangle)
        {
            triangles?.Remove(triangle);
            return triangles?.Count > 0 ? triangles : null;
        }

        private static double Cross(Point2D a, Point2D b, double x, double y)
        {
            return (b.X - a.X) * (y - a.Y) - (b.Y - a.Y) * (x - a.X);
        }

        private double Area2()
        {
            return Cross(Point1, Point2, Point3.X, Point3.Y);
        }

        /// <summary>
        /// True when the location lies in the triangle or on its sides, whatever its winding.
        /// </summary>
        public bool PointInTri(double x, double y)
        {
            double scale = Math.Abs(Area2()) * Tolerance;
            double d1 = Cross(Point1, Point2, x, y);
            double d2 = Cross(Point2, Point3, x, y);
            double d3 = Cross(Point3, Point1, x, y);
            bool negative = d1 < -scale || d2 < -scale || d3 < -scale;
            bool positive = d1 > scale || d2 > scale || d3 > scale;
            return !(negative && positive);
        }

        /// <summary>
        /// Level of the triangle's plane at the location; -999 for a triangle with no area.
        /// </summary>
        public double CalcLevelInTri(double x, double y)
        {
            double area = Area2();
            if (area == 0)
            {
                return -999;
            }
            double w1 = Cross(Point2, Point3, x, y) / area;
            double w2 = Cross(Point3, Point1, x, y) / area;
            double w3 = 1 - w1 - w2;
            return w1 * Point1.Z + w2 * Point2.Z + w3 * Point3.Z;
        }

        private (DTMPoint, DTMPoint, DTMPoint) Side(int side)
        {
            switch (side)
            {
                case 1: return (Point1, Point2, Point3);
                case 2: return (Point2, Point3, Point1);
                default: return (Point3, Point1, Point2);
            }
        }

        /// <summary>
        /// The triangle across the given side, or null on the edge of the model.
        /// </summary>
        public Triangle FindAdjacentTriangle(int side)
        {
            (DTMPoint a, DTMPoint b, DTMPoint _) = Side(side);
            if (a.Triangles == null || b.Triangles == null)
            {
                return null;
            }
            return a.Triangles.FirstOrDefault(t => t != this && b.Triangles.Contains(t));
        }

        public Triangle GetNextSearchTri(double x, double y)
        {
            return GetNextSearchTri(x, y, null);
        }

        /// <summary>
        /// The neighbour across a side that the location lies beyond, skipping the excluded
        /// triangle; null when there is none.
        /// </summary>
        public Triangle GetNextSearchTri(double x, double y, Triangle exclude)
        {
            for (int side = 1; side <= 3; side++)
            {
                (DTMPoint a, DTMPoint b, DTMPoint c) = Side(side);
                double location = Cross(a, b, x, y);
                double inside = Cross(a, b, c.X, c.Y);
                if (location * inside < 0)
                {
                    Triangle next = FindAdjacentTriangle(side);
                    if (next != null && next != exclude)
                    {
                        return next;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when the two triangles overlap: their sides cross, or a corner of one lies inside
        /// the other. Shared corners and sides do not count.
        /// </summary>
        public bool IntersectsWith(Triangle other)
        {
            DTMPoint[] mine = { Point1, Point2, Point3 };
            DTMPoint[] theirs = { other.Point1, other.Point2, other.Point3 };
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (SegmentsCross(mine[i], mine[(i + 1) % 3], theirs[j], theirs[(j + 1) % 3]))
                    {
                        return true;
                    }
                }
            }
            return theirs.Any(p => !mine.Contains(p) && StrictlyInside(p))
                || mine.Any(p => !theirs.Contains(p) && other.StrictlyInside(p));
        }

        private bool StrictlyInside(Point2D p)
        {
            double scale = Math.Abs(Area2()) * Tolerance;
            double d1 = Cross(Point1, Point2, p.X, p.Y);
            double d2 = Cross(Point2, Point3, p.X, p.Y);
            double d3 = Cross(Point3, Point1, p.X, p.Y);
            return (d1 > scale && d2 > scale && d3 > scale) || (d1 < -scale && d2 < -scale && d3 < -scale);
        }

        private static bool SegmentsCross(Point2D a, Point2D b, Point2D c, Point2D d)
        {
            if (a == c || a == d || b == c || b == d)
            {
                return false;
            }
            double d1 = Cross(a, b, c.X, c.Y);
            double d2 = Cross(a, b, d.X, d.Y);
            double d3 = Cross(c, d, a.X, a.Y);
            double d4 = Cross(c, d, b.X, b.Y);
            return d1 * d2 < 0 && d3 * d4 < 0;
        }

        /// <summary>
        /// Cut and fill between this triangle and the other model: the triangle is clipped by each
        /// contoured triangle of the other model that it overlaps, and the height difference,
        /// which is linear on each piece, is integrated on each side of its zero line. Cut is
        /// where this triangle lies above the other model.
        /// </summary>
        public VolumeResult CalculateVolume(DTM other)
        {
            VolumeResult result = new VolumeResult();
            if (other?.Triangles == null)
            {
                return result;
            }
            double minX = Math.Min(Point1.X, Math.Min(Point2.X, Point3.X));
            double maxX = Math.Max(Point1.X, Math.Max(Point2.X, Point3.X));
            double minY = Math.Min(Point1.Y, Math.Min(Point2.Y, Point3.Y));
            double maxY = Math.Max(Point1.Y, Math.Max(Point2.Y, Point3.Y));
            foreach (Triangle tri in other.Triangles)
            {
                if (tri.Surface != null && tri.Surface.Contour == false)
                {
                    continue;
                }
                if (Math.Max(tri.Point1.X, Math.Max(tri.Point2.X, tri.Point3.X)) < minX
                    || Math.Min(tri.Point1.X, Math.Min(tri.Point2.X, tri.Point3.X)) > maxX
                    || Math.Max(tri.Point1.Y, Math.Max(tri.Point2.Y, tri.Point3.Y)) < minY
                    || Math.Min(tri.Point1.Y, Math.Min(tri.Point2.Y, tri.Point3.Y)) > maxY)
                {
                    continue;
                }
                List<(double X, double Y)> piece = new List<(double X, double Y)> { (Point1.X, Point1.Y), (Point2.X, Point2.Y), (Point3.X, Point3.Y) };
                piece = Clip(piece, tri.Point1, tri.Point2, tri.Point3);
                piece = Clip(piece, tri.Point2, tri.Point3, tri.Point1);
                piece = Clip(piece, tri.Point3, tri.Point1, tri.Point2);
                if (piece.Count < 3)
                {
                    continue;
                }
                Func<double, double, double> difference = (x, y) => CalcLevelInTri(x, y) - tri.CalcLevelInTri(x, y);
                result.Cut += Integrate(piece, difference, 1);
                result.Fill += Integrate(piece, difference, -1);
            }
            return result;
        }

        /// <summary>
        /// Keeps the part of the polygon on the inner side of the edge a-b (the side of c).
        /// </summary>
        private static List<(double X, double Y)> Clip(List<(double X, double Y)> polygon, Point2D a, Point2D b, Point2D c)
        {
            double sign = Math.Sign(Cross(a, b, c.X, c.Y));
            Func<(double X, double Y), double> side = p => sign * Cross(a, b, p.X, p.Y);
            return ClipBy(polygon, side);
        }

        private static List<(double X, double Y)> ClipBy(List<(double X, double Y)> polygon, Func<(double X, double Y), double> side)
        {
            List<(double X, double Y)> output = new List<(double X, double Y)>();
            for (int i = 0; i < polygon.Count; i++)
            {
                var current = polygon[i];
                var next = polygon[(i + 1) % polygon.Count];
                double sc = side(current);
                double sn = side(next);
                if (sc >= 0)
                {
                    output.Add(current);
                }
                if ((sc > 0 && sn < 0) || (sc < 0 && sn > 0))
                {
                    double t = sc / (sc - sn);
                    output.Add((current.X + t * (next.X - current.X), current.Y + t * (next.Y - current.Y)));
                }
            }
            return output;
        }

        /// <summary>
        /// Integral of the linear function over the part of the polygon where sign * f is
        /// positive, returned as a positive volume.
        /// </summary>
        private static double Integrate(List<(double X, double Y)> polygon, Func<double, double, double> f, int sign)
        {
            List<(double X, double Y)> part = ClipBy(polygon, p => sign * f(p.X, p.Y));
            double volume = 0;
            for (int i = 1; i + 1 < part.Count; i++)
            {
                var a = part[0];
                var b = part[i];
                var c = part[i + 1];
                double area = Math.Abs((b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X)) / 2;
                volume += area * (f(a.X, a.Y) + f(b.X, b.Y) + f(c.X, c.Y)) / 3;
            }
            return Math.Abs(volume);
        }
    }

    /// <summary>
    /// A triangle together with the two sides that a searched location lies beyond.
    /// </summary>
    public class JunctionTriangle
    {
        public Triangle Triangle { get; }
        public int Side1 { get; }
        public int Side2 { get; }

        public JunctionTriangle(Triangle triangle, int side1, int side2)
        {
            Triangle = triangle;
            Side1 = side1;
            Side2 = side2;
        }
    }
}
