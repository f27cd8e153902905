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
        /// The kinds of tunnel results listed per section.
        /// </summary>
        public enum GeometryResultType
        {
            PillarWiggleResults,
            OverbreakResults
        }

        /// <summary>
        /// True when the point lies inside the polygon (even-odd rule).
        /// </summary>
        public static bool InPoly2D(IReadOnlyList<Point2D> polygon, double x, double y)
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
        /// The segments points of a circle in the plane (the callers fill one vertex per segment
        /// and draw them as a closed loop).
        /// </summary>
        public static IEnumerable<Point2D> GenerateCircle(double x, double y, double radius, int segments)
        {
            for (int i = 0; i < segments; i++)
            {
                double angle = 2 * Math.PI * i / segments;
                yield return new Point2D(x + radius * Math.Sin(angle), y + radius * Math.Cos(angle));
            }
        }

        /// <summary>
        /// The segments points of a horizontal circle at level z.
        /// </summary>
        public static IEnumerable<Point3D> GenerateCircle(double x, double y, double z, double radius, int segments)
        {
            foreach (Point2D point in GenerateCircle(x, y, radius, segments))
            {
                yield return new Point3D(point.X, point.Y, z);
            }
        }
    

        /// <summary>
        /// The circle nearest the points in the least-squares sense, the sum of the squared
        /// distances of the points from it being least: the algebraic fit (Kasa) gives the start,
        /// then Gauss-Newton steps on the distances. With fixedCentreY the centre is held at that
        /// height. False, with the outputs 0, when the points give no circle: fewer than three (two
        /// with the height held), or all on one line.
        /// </summary>
        public static bool FitCircle(IList<Point2D> points, out double centreX, out double centreY, out double radius, double? fixedCentreY = null)
        {
            centreX = centreY = radius = 0;
            bool held = fixedCentreY.HasValue;
            int n = points.Count;
            if (n < (held ? 2 : 3))
            {
                return false;
            }
            // Worked about the mean point, which keeps the sums small for map coordinates.
            double mx = 0, my = 0;
            foreach (Point2D p in points)
            {
                mx += p.X;
                my += p.Y;
            }
            mx /= n;
            my /= n;
            double suu = 0, suv = 0, svv = 0, suw = 0, svw = 0, sw = 0;
            foreach (Point2D p in points)
            {
                double u = p.X - mx, v = p.Y - my, w = u * u + v * v;
                suu += u * u;
                suv += u * v;
                svv += v * v;
                suw += u * w;
                svw += v * w;
                sw += w;
            }
            // Kasa: x² + y² + Dx + Ey + F = 0 by linear least squares (the sums of u and v are 0).
            double a, b, r2;
            if (held)
            {
                b = fixedCentreY.Value - my;
                double e = -2 * b;
                if (suu <= 0)
                {
                    return false;
                }
                double d = -(suw + e * suv) / suu;
                double f = -sw / n;
                a = -d / 2;
                r2 = a * a + b * b - f;
            }
            else
            {
                double[] solution = Solve(new double[,] { { suu, suv, 0 }, { suv, svv, 0 }, { 0, 0, n } }, new[] { -suw, -svw, -sw });
                if (solution == null)
                {
                    return false;
                }
                a = -solution[0] / 2;
                b = -solution[1] / 2;
                r2 = a * a + b * b - solution[2];
            }
            if (!(r2 > 0))
            {
                return false;
            }
            double r = Math.Sqrt(r2);
            // Gauss-Newton on the distances d(i) - r, for a, b, r (or a, r with the height held).
            for (int iteration = 0; iteration < 100; iteration++)
            {
                int m = held ? 2 : 3;
                double[,] normal = new double[m, m];
                double[] right = new double[m];
                foreach (Point2D p in points)
                {
                    double u = p.X - mx - a, v = p.Y - my - b;
                    double distance = Math.Sqrt(u * u + v * v);
                    if (distance == 0)
                    {
                        continue;
                    }
                    double[] row = held ? new[] { -u / distance, -1.0 } : new[] { -u / distance, -v / distance, -1.0 };
                    double residual = distance - r;
                    for (int i = 0; i < m; i++)
                    {
                        right[i] -= row[i] * residual;
                        for (int j = 0; j < m; j++)
                        {
                            normal[i, j] += row[i] * row[j];
                        }
                    }
                }
                double[] step = Solve(normal, right);
                if (step == null)
                {
                    break;
                }
                a += step[0];
                if (!held)
                {
                    b += step[1];
                }
                r += step[m - 1];
                if (Math.Abs(step[0]) + Math.Abs(step[m - 1]) + (held ? 0 : Math.Abs(step[1])) < 1e-12 * (1 + r))
                {
                    break;
                }
            }
            centreX = a + mx;
            centreY = b + my;
            radius = Math.Abs(r);
            return true;
        }

        /// <summary>
        /// Solves the square linear system by Gaussian elimination with partial pivoting; null
        /// when it has no single solution.
        /// </summary>
        internal static double[] Solve(double[,] matrix, double[] values)
        {
            int n = values.Length;
            double[,] m = (double[,])matrix.Clone();
            double[] v = (double[])values.Clone();
            double largest = 0;
            foreach (double element in m)
            {
                largest = Math.Max(largest, Math.Abs(element));
            }
            for (int column = 0; column < n; column++)
            {
                int pivot = column;
                for (int row = column + 1; row < n; row++)
                {
                    if (Math.Abs(m[row, column]) > Math.Abs(m[pivot, column]))
                    {
                        pivot = row;
                    }
                }
                if (!(Math.Abs(m[pivot, column]) > 1e-12 * largest))
                {
                    return null;
                }
                for (int k = 0; k < n; k++)
                {
                    double swap = m[column, k];
                    m[column, k] = m[pivot, k];
                    m[pivot, k] = swap;
                }
                double swapValue = v[column];
                v[column] = v[pivot];
                v[pivot] = swapValue;
                for (int row = column + 1; row < n; row++)
                {
                    double factor = m[row, column] / m[column, column];
                    for (int k = column; k < n; k++)
                    {
                        m[row, k] -= factor * m[column, k];
                    }
                    v[row] -= factor * v[column];
                }
            }
            double[] x = new double[n];
            for (int row = n - 1; row >= 0; row--)
            {
                double sum = v[row];
                for (int k = row + 1; k < n; k++)
                {
                    sum -= m[row, k] * x[k];
                }
                x[row] = sum / m[row, row];
            }
            return x;
        }

        /// <summary>
        /// Points of a sphere as a grid: row i runs round the sphere at latitude i (from the top
        /// pole down), column j at longitude j; the last column repeats the first.
        /// </summary>
        public static Point3D[,] GenerateSphereMap(double x, double y, double z, double radius, int segments)
        {
            Point3D[,] map = new Point3D[segments + 1, segments + 1];
            for (int i = 0; i <= segments; i++)
            {
                double latitude = Math.PI * i / segments;
                for (int j = 0; j <= segments; j++)
                {
                    double longitude = 2 * Math.PI * j / segments;
                    map[i, j] = new Point3D(
                        x + radius * Math.Sin(latitude) * Math.Cos(longitude),
                        y + radius * Math.Sin(latitude) * Math.Sin(longitude),
                        z + radius * Math.Cos(latitude));
                }
            }
            return map;
        }

        /// <summary>
        /// Triangles of each cell of a sphere map, as X, Y, Z vertices less the offsets, with one
        /// R, G, B, A colour per vertex shaded by how much the triangle faces up. The winding
        /// can be reversed for culling from inside.
        /// </summary>
        public static void CalcShadedTransparentTriangles(Point3D[,] map, ref float[] vertices, ref float[] colours, float r, float g, float b, float a, double offsetX, double offsetY, bool reverseWinding)
        {
            List<float> v = new List<float>();
            List<float> c = new List<float>();
            for (int i = 0; i < map.GetLength(0) - 1; i++)
            {
                for (int j = 0; j < map.GetLength(1) - 1; j++)
                {
                    Point3D[][] cell =
                    {
                        new[] { map[i, j], map[i + 1, j], map[i + 1, j + 1] },
                        new[] { map[i, j], map[i + 1, j + 1], map[i, j + 1] }
                    };
                    foreach (Point3D[] triangle in cell)
                    {
                        if (reverseWinding)
                        {
                            Array.Reverse(triangle);
                        }
                        double ux = triangle[1].X - triangle[0].X, uy = triangle[1].Y - triangle[0].Y, uz = triangle[1].Z - triangle[0].Z;
                        double wx = triangle[2].X - triangle[0].X, wy = triangle[2].Y - triangle[0].Y, wz = triangle[2].Z - triangle[0].Z;
                        double nz = ux * wy - uy * wx;
                        double length = Math.Sqrt(Math.Pow(uy * wz - uz * wy, 2) + Math.Pow(uz * wx - ux * wz, 2) + nz * nz);
                        float shade = length > 0 ? (float)(0.6 + 0.4 * Math.Abs(nz) / length) : 1f;
                        foreach (Point3D point in triangle)
                        {
                            v.AddRange(new[] { (float)(point.X - offsetX), (float)(point.Y - offsetY), (float)point.Z });
                            c.AddRange(new[] { r * shade, g * shade, b * shade, a });
                        }
                    }
                }
            }
            vertices = v.ToArray();
            colours = c.ToArray();
        }
    }
}
