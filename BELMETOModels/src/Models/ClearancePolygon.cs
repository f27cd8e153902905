using System;
using System.Collections.Generic;
using System.Linq;
using BELMETO.Maths;

namespace BELMETO.Models
{
    /// <summary>
    /// An area between a section outline and a design shape: overbreak where the outline lies
    /// outside the shape, underbreak where the shape lies outside the outline. Points is the
    /// closed outline of the area (the last point joins the first). An area that surrounds
    /// another (a ring) is one outline with a cut to its hole, walked there and back.
    /// </summary>
    public class ClearancePolygon
    {
        // Vertices closer than this (m) to the other outline are moved off it by Nudge, so that
        // the outlines only cross; areas smaller than Smallest (m²) are left out.
        private const double Touch = 1e-9;
        private const double Nudge = 1e-7;
        private const double Smallest = 1e-6;

        public List<Point2D> Points { get; set; } = new List<Point2D>();
        public bool IsOverBreak { get; set; }

        /// <summary>
        /// Triangles that fill the area, as a flat list of vertex triples (ear clipping).
        /// </summary>
        public List<Point2D> CalcSolidFillTriangles()
        {
            List<Point2D> triangles = new List<Point2D>();
            List<Point2D> polygon = Open(Points);
            if (SignedArea(polygon) < 0)
            {
                polygon.Reverse();
            }
            while (polygon.Count > 3)
            {
                int count = polygon.Count;
                int ear = -1;
                int convex = -1;
                bool dropped = false;
                for (int i = 0; i < count; i++)
                {
                    Point2D a = polygon[(i + count - 1) % count], b = polygon[i], c = polygon[(i + 1) % count];
                    double turn = Cross(a, b, c);
                    if (turn == 0)
                    {
                        // No area at b: dropped without a triangle.
                        polygon.RemoveAt(i);
                        dropped = true;
                        break;
                    }
                    if (turn > 0)
                    {
                        convex = convex < 0 ? i : convex;
                        if (!polygon.Any(p => !Same(p, a) && !Same(p, b) && !Same(p, c) && InTriangle(p, a, b, c)))
                        {
                            ear = i;
                            break;
                        }
                    }
                }
                if (dropped)
                {
                    continue;
                }
                // Where rounding leaves no clean ear, the first convex vertex is cut off.
                ear = ear >= 0 ? ear : Math.Max(convex, 0);
                triangles.Add(polygon[(ear + count - 1) % count]);
                triangles.Add(polygon[ear]);
                triangles.Add(polygon[(ear + 1) % count]);
                polygon.RemoveAt(ear);
            }
            if (polygon.Count == 3 && Cross(polygon[0], polygon[1], polygon[2]) != 0)
            {
                triangles.AddRange(polygon);
            }
            return triangles;
        }

        /// <summary>
        /// The parts inside the area of the hatch lines given as start and end point pairs, as
        /// start and end point pairs (even-odd rule).
        /// </summary>
        public List<Point2D> CalcIntersectLines(List<Point2D> hatchBasis)
        {
            List<Point2D> lines = new List<Point2D>();
            List<Point2D> polygon = Open(Points);
            for (int k = 0; k + 1 < hatchBasis.Count; k += 2)
            {
                Point2D p = hatchBasis[k];
                double dx = hatchBasis[k + 1].X - p.X;
                double dy = hatchBasis[k + 1].Y - p.Y;
                List<double> cuts = new List<double>();
                for (int i = 0; i < polygon.Count; i++)
                {
                    Point2D a = polygon[i];
                    Point2D b = polygon[(i + 1) % polygon.Count];
                    // Sides of the line, with a point on it counted with the right side, so that
                    // a line through a vertex cuts once or not at all.
                    bool aLeft = dx * (a.Y - p.Y) - dy * (a.X - p.X) > 0;
                    bool bLeft = dx * (b.Y - p.Y) - dy * (b.X - p.X) > 0;
                    if (aLeft != bLeft)
                    {
                        double ex = b.X - a.X, ey = b.Y - a.Y;
                        cuts.Add(((a.X - p.X) * ey - (a.Y - p.Y) * ex) / (dx * ey - dy * ex));
                    }
                }
                cuts.Sort();
                for (int i = 0; i + 1 < cuts.Count; i += 2)
                {
                    double from = Math.Max(0, cuts[i]);
                    double to = Math.Min(1, cuts[i + 1]);
                    if (to > from)
                    {
                        lines.Add(new Point2D(p.X + from * dx, p.Y + from * dy));
                        lines.Add(new Point2D(p.X + to * dx, p.Y + to * dy));
                    }
                }
            }
            return lines;
        }

        private class Cut
        {
            public double OnOutline;
            public double OnDesign;
            public Point2D Point;
        }

        /// <summary>
        /// A piece of one outline between two cuts, and whether it lies inside the other outline.
        /// </summary>
        private class Piece
        {
            public int From;
            public int To;
            public List<Point2D> Points;
            public bool Inside;
        }

        /// <summary>
        /// Over- and underbreak between a section outline and a design outline, both closed.
        /// Overbreak is bounded by the pieces of the section outline outside the design and the
        /// pieces of the design inside the section outline; underbreak the other way round.
        /// </summary>
        internal static List<ClearancePolygon> Calculate(IList<Point2D> outline, IList<Point2D> design)
        {
            List<ClearancePolygon> result = new List<ClearancePolygon>();
            List<Point2D> a = Open(outline);
            List<Point2D> d = Open(design);
            if (a.Count < 3 || d.Count < 3)
            {
                return result;
            }
            MoveOff(a, d);
            MoveOff(d, a);

            List<Cut> cuts = new List<Cut>();
            for (int i = 0; i < a.Count; i++)
            {
                for (int j = 0; j < d.Count; j++)
                {
                    if (Cross(a[i], a[(i + 1) % a.Count], d[j], d[(j + 1) % d.Count], out double t, out double u))
                    {
                        Point2D point = new Point2D(a[i].X + t * (a[(i + 1) % a.Count].X - a[i].X), a[i].Y + t * (a[(i + 1) % a.Count].Y - a[i].Y));
                        cuts.Add(new Cut { OnOutline = i + t, OnDesign = j + u, Point = point });
                    }
                }
            }

            List<List<Point2D>> over = new List<List<Point2D>>();
            List<List<Point2D>> under = new List<List<Point2D>>();
            if (cuts.Count == 0)
            {
                if (Geometry.InPoly2D(d, a[0].X, a[0].Y))
                {
                    under.Add(Ring(d, a));
                }
                else if (Geometry.InPoly2D(a, d[0].X, d[0].Y))
                {
                    over.Add(Ring(a, d));
                }
                else
                {
                    over.Add(a);
                    under.Add(d);
                }
            }
            else
            {
                List<Piece> outlinePieces = Pieces(a, d, cuts, c => c.OnOutline);
                List<Piece> designPieces = Pieces(d, a, cuts, c => c.OnDesign);
                over = Trace(outlinePieces, false, designPieces, true);
                under = Trace(outlinePieces, true, designPieces, false);
            }
            foreach (List<Point2D> points in over)
            {
                if (Geometry.CalcAreaOfAPolygon(points) >= Smallest)
                {
                    result.Add(new ClearancePolygon { Points = points, IsOverBreak = true });
                }
            }
            foreach (List<Point2D> points in under)
            {
                if (Geometry.CalcAreaOfAPolygon(points) >= Smallest)
                {
                    result.Add(new ClearancePolygon { Points = points, IsOverBreak = false });
                }
            }
            return result;
        }

        /// <summary>
        /// Cuts an outline at the cuts, in order along it: piece i runs from the i-th cut to the
        /// next, round the end; each knows whether it lies inside the other outline.
        /// </summary>
        private static List<Piece> Pieces(List<Point2D> polygon, List<Point2D> other, List<Cut> cuts, Func<Cut, double> position)
        {
            int n = polygon.Count;
            List<int> order = Enumerable.Range(0, cuts.Count).OrderBy(k => position(cuts[k])).ToList();
            List<Piece> pieces = new List<Piece>();
            for (int i = 0; i < order.Count; i++)
            {
                int from = order[i];
                int to = order[(i + 1) % order.Count];
                double start = position(cuts[from]);
                double span = Forward(position(cuts[to]) - start, n);
                List<Point2D> points = new List<Point2D> { cuts[from].Point };
                for (int m = 1; m <= n; m++)
                {
                    int vertex = ((int)Math.Floor(start) + m) % n;
                    if (Forward(vertex - start, n) >= span)
                    {
                        break;
                    }
                    points.Add(polygon[vertex]);
                }
                points.Add(cuts[to].Point);
                double mx = (points[0].X + points[1].X) / 2, my = (points[0].Y + points[1].Y) / 2;
                pieces.Add(new Piece { From = from, To = to, Points = points, Inside = Geometry.InPoly2D(other, mx, my) });
            }
            return pieces;
        }

        private static double Forward(double distance, int n)
        {
            double forward = distance % n;
            return forward <= 0 ? forward + n : forward;
        }

        /// <summary>
        /// Joins the pieces of the outline inside (or outside) the design with those of the design
        /// inside (or outside) the outline into closed areas: at each cut one piece of each meets.
        /// </summary>
        private static List<List<Point2D>> Trace(List<Piece> outlinePieces, bool outlineInside, List<Piece> designPieces, bool designInside)
        {
            List<List<Point2D>> areas = new List<List<Point2D>>();
            HashSet<Piece> used = new HashSet<Piece>();
            foreach (Piece first in outlinePieces.Where(p => p.Inside == outlineInside))
            {
                if (used.Contains(first))
                {
                    continue;
                }
                List<Point2D> area = new List<Point2D>();
                Piece piece = first;
                int at = first.From;
                bool onOutline = true;
                for (int guard = 0; guard <= outlinePieces.Count + designPieces.Count; guard++)
                {
                    used.Add(piece);
                    bool forward = piece.From == at;
                    List<Point2D> points = forward ? piece.Points : Enumerable.Reverse(piece.Points).ToList();
                    area.AddRange(points.Take(points.Count - 1));
                    at = forward ? piece.To : piece.From;
                    onOutline = !onOutline;
                    List<Piece> next = onOutline ? outlinePieces : designPieces;
                    bool inside = onOutline ? outlineInside : designInside;
                    piece = next.FirstOrDefault(p => p.Inside == inside && p.From == at && !used.Contains(p))
                        ?? next.FirstOrDefault(p => p.Inside == inside && p.To == at && !used.Contains(p));
                    if (piece == null)
                    {
                        break;
                    }
                }
                areas.Add(area);
            }
            return areas;
        }

        /// <summary>
        /// The area between an outer outline and one inside it: the outer anticlockwise, a cut
        /// along +x from the inner's rightmost point to the outer, the inner clockwise, and back.
        /// </summary>
        private static List<Point2D> Ring(List<Point2D> outer, List<Point2D> inner)
        {
            outer = new List<Point2D>(outer);
            inner = new List<Point2D>(inner);
            if (SignedArea(outer) < 0)
            {
                outer.Reverse();
            }
            if (SignedArea(inner) > 0)
            {
                inner.Reverse();
            }
            int right = 0;
            for (int i = 1; i < inner.Count; i++)
            {
                if (inner[i].X > inner[right].X)
                {
                    right = i;
                }
            }
            Point2D p = inner[right];
            int edge = -1;
            double nearest = double.PositiveInfinity;
            for (int i = 0; i < outer.Count; i++)
            {
                Point2D s = outer[i], e = outer[(i + 1) % outer.Count];
                if ((s.Y > p.Y) != (e.Y > p.Y))
                {
                    double x = s.X + (p.Y - s.Y) * (e.X - s.X) / (e.Y - s.Y);
                    if (x > p.X && x < nearest)
                    {
                        nearest = x;
                        edge = i;
                    }
                }
            }
            Point2D q = new Point2D(nearest, p.Y);
            List<Point2D> ring = new List<Point2D>(outer.Take(edge + 1)) { q };
            for (int i = 0; i <= inner.Count; i++)
            {
                ring.Add(inner[(right + i) % inner.Count]);
            }
            ring.Add(q);
            ring.AddRange(outer.Skip(edge + 1));
            return ring;
        }

        /// <summary>
        /// Moves each vertex that lies on the other outline off it, across the edge it touches.
        /// </summary>
        private static void MoveOff(List<Point2D> polygon, List<Point2D> other)
        {
            for (int i = 0; i < polygon.Count; i++)
            {
                for (int tries = 0; tries < 4; tries++)
                {
                    int touched = -1;
                    for (int j = 0; j < other.Count && touched < 0; j++)
                    {
                        if (Distance(polygon[i], other[j], other[(j + 1) % other.Count]) < Touch)
                        {
                            touched = j;
                        }
                    }
                    if (touched < 0)
                    {
                        break;
                    }
                    Point2D s = other[touched], e = other[(touched + 1) % other.Count];
                    double length = Vector.FnDistance(s.X, s.Y, e.X, e.Y);
                    double nx = length > 0 ? -(e.Y - s.Y) / length : 1;
                    double ny = length > 0 ? (e.X - s.X) / length : 0;
                    polygon[i] = new Point2D(polygon[i].X + Nudge * nx, polygon[i].Y + Nudge * ny);
                }
            }
        }

        private static double Distance(Point2D p, Point2D s, Point2D e)
        {
            double dx = e.X - s.X, dy = e.Y - s.Y;
            double length = dx * dx + dy * dy;
            double t = length > 0 ? Math.Max(0, Math.Min(1, ((p.X - s.X) * dx + (p.Y - s.Y) * dy) / length)) : 0;
            return Vector.FnDistance(s.X + t * dx, s.Y + t * dy, p.X, p.Y);
        }

        /// <summary>
        /// True when the segments p1-p2 and q1-q2 cross inside both, at t along the first and u
        /// along the second.
        /// </summary>
        private static bool Cross(Point2D p1, Point2D p2, Point2D q1, Point2D q2, out double t, out double u)
        {
            double rx = p2.X - p1.X, ry = p2.Y - p1.Y;
            double sx = q2.X - q1.X, sy = q2.Y - q1.Y;
            double denominator = rx * sy - ry * sx;
            t = u = 0;
            if (denominator == 0)
            {
                return false;
            }
            t = ((q1.X - p1.X) * sy - (q1.Y - p1.Y) * sx) / denominator;
            u = ((q1.X - p1.X) * ry - (q1.Y - p1.Y) * rx) / denominator;
            return t > 0 && t < 1 && u > 0 && u < 1;
        }

        /// <summary>
        /// The points without a last one that repeats the first.
        /// </summary>
        private static List<Point2D> Open(IList<Point2D> points)
        {
            List<Point2D> open = new List<Point2D>(points);
            if (open.Count > 1 && Same(open[0], open[open.Count - 1]))
            {
                open.RemoveAt(open.Count - 1);
            }
            return open;
        }

        private static double SignedArea(List<Point2D> polygon)
        {
            double twice = 0;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                twice += polygon[j].X * polygon[i].Y - polygon[i].X * polygon[j].Y;
            }
            return twice / 2;
        }

        private static double Cross(Point2D a, Point2D b, Point2D c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        private static bool Same(Point2D a, Point2D b)
        {
            return a.X == b.X && a.Y == b.Y;
        }

        private static bool InTriangle(Point2D p, Point2D a, Point2D b, Point2D c)
        {
            return Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0;
        }
    }
}
