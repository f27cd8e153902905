// Stands in for the Triangle.NET library, with only the members DTM.cs calls.
// Triangulate builds a constrained Delaunay triangulation of the polygon's vertices that
// covers their convex hull. It adds no vertices, so Mesh.Vertices holds the input vertices in
// input order and a triangle's vertex IDs are indexes into that list.
using System;
using System.Collections.Generic;

namespace TriangleNet.Geometry
{
    public class Vertex
    {
        /// <summary>Elevation; carried along unchanged.</summary>
        public double z;

        public Vertex(double x, double y) : this(x, y, 0.0) { }

        public Vertex(double x, double y, double z)
        {
            X = x;
            Y = y;
            this.z = z;
        }

        public double X { get; }
        public double Y { get; }
    }

    public interface ISegment
    {
        /// <summary>Returns end point 0 or 1.</summary>
        Vertex GetVertex(int index);
    }

    public class Segment : ISegment
    {
        private readonly Vertex v0, v1;

        public Segment(Vertex v0, Vertex v1)
        {
            this.v0 = v0;
            this.v1 = v1;
        }

        public Vertex GetVertex(int index) { return index == 0 ? v0 : v1; }
    }

    public class Polygon
    {
        internal readonly List<Vertex> Points;
        internal readonly List<ISegment> Segments = new List<ISegment>();

        public Polygon(int capacity) { Points = new List<Vertex>(Math.Max(capacity, 0)); }

        public void Add(Vertex vertex) { Points.Add(vertex); }

        /// <summary>A constraint; its ends are matched to added vertices by coordinates.</summary>
        public void Add(ISegment segment) { Segments.Add(segment); }

        /// <summary>
        /// Triangulates the vertices (convex hull, constrained Delaunay). The options are accepted
        /// for compatibility: no quality refinement is done and no vertices are added.
        /// </summary>
        public Meshing.IMesh Triangulate(Meshing.ConstraintOptions options, Meshing.QualityOptions quality)
        {
            // Here the result always covers the convex hull, whatever Convex is set to, while
            // Triangle.NET with Convex false removes the triangles that lie outside the region
            // closed by segments.
            return Meshing.CdtBuilder.Build(Points, Segments);
        }
    }
}

namespace TriangleNet.Topology
{
    public class Triangle
    {
        private readonly int v0, v1, v2;

        internal Triangle(int v0, int v1, int v2)
        {
            this.v0 = v0;
            this.v1 = v1;
            this.v2 = v2;
        }

        /// <summary>Index in IMesh.Vertices of corner 0, 1 or 2 (counter-clockwise).</summary>
        public int GetVertexID(int corner) { return corner == 0 ? v0 : corner == 1 ? v1 : v2; }
    }
}

namespace TriangleNet.Meshing
{
    using TriangleNet.Geometry;
    using TriangleNet.Topology;

    public class ConstraintOptions
    {
        public bool ConformingDelaunay { get; set; }
        public bool Convex { get; set; }
        public int SegmentSplitting { get; set; }
    }

    public class QualityOptions
    {
        public double MaximumAngle { get; set; }
        public double MinimumAngle { get; set; }
    }

    public interface IMesh
    {
        ICollection<Vertex> Vertices { get; }
        ICollection<Triangle> Triangles { get; }
    }

    internal sealed class Mesh : IMesh
    {
        internal readonly List<Vertex> VertexList;
        internal readonly List<Triangle> TriangleList = new List<Triangle>();
        internal Mesh(List<Vertex> vertices) { VertexList = vertices; }
        public ICollection<Vertex> Vertices { get { return VertexList; } }
        public ICollection<Triangle> Triangles { get { return TriangleList; } }
    }

    /// <summary>
    /// Half-edge triangulation. Half-edge e belongs to triangle e / 3 and runs from vertex
    /// V[e] to V[Next(e)]; Twin[e] is the opposite half-edge, or -1 on the hull.
    /// </summary>
    internal sealed class CdtBuilder
    {
        private const int Later = -2;                // twin is linked by a following call
        private readonly double[] X, Y;
        private readonly int[] V, Twin, vertEdge, hullNext, hullPrev, hullEdge;
        private int triCount;
        private const double Slant = 0.7548776662466927;
        private int[] order;                         // kept vertices in sweep order
        private int[] byX;                           // kept vertices sorted by X, then Y
        private readonly HashSet<long> fixedEdges = new HashSet<long>();
        private readonly Stack<int> pending = new Stack<int>();
        private readonly List<int> ring = new List<int>();
        private readonly double[] expansion = new double[16];

        private CdtBuilder(List<Vertex> points)
        {
            int n = points.Count;
            X = new double[n];
            Y = new double[n];
            for (int i = 0; i < n; i++)
            {
                if (points[i] == null) { X[i] = Y[i] = double.NaN; continue; }
                X[i] = points[i].X;
                Y[i] = points[i].Y;
            }
            int halfEdges = 3 * Math.Max(2 * n, 1);
            V = new int[halfEdges];
            Twin = new int[halfEdges];
            vertEdge = new int[n];
            hullNext = new int[n];
            hullPrev = new int[n];
            hullEdge = new int[n];
        }

        internal static IMesh Build(List<Vertex> points, List<ISegment> segments)
        {
            var mesh = new Mesh(new List<Vertex>(points));
            var b = new CdtBuilder(points);
            // When fewer than three distinct finite points remain, or all of them are collinear,
            // this stub returns the vertices with no triangles and no constraints applied, while
            // Triangle.NET throws when it is given fewer than three input vertices.
            if (!b.Triangulate()) return mesh;
            b.AddConstraints(segments);
            for (int t = 0; t < b.triCount; t++)
                mesh.TriangleList.Add(new Triangle(b.V[3 * t], b.V[3 * t + 1], b.V[3 * t + 2]));
            return mesh;
        }

        private static int Next(int e) { return e % 3 == 2 ? e - 2 : e + 1; }
        private static int Prev(int e) { return e % 3 == 0 ? e + 2 : e - 1; }
        private static long Key(int a, int b) { return a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a; }

        private void SetTriangle(int t, int a, int b, int c, int ta, int tb, int tc)
        {
            int e = 3 * t;
            V[e] = a; V[e + 1] = b; V[e + 2] = c;
            vertEdge[a] = e; vertEdge[b] = e + 1; vertEdge[c] = e + 2;
            Link(e, ta); Link(e + 1, tb); Link(e + 2, tc);
        }

        private void Link(int e, int t)
        {
            if (t == Later) return;
            Twin[e] = t;
            if (t >= 0) Twin[t] = e; else hullEdge[V[e]] = e;
        }

        // ---- incremental Delaunay: vertices are added in sweep order, each outside the hull so far ----

        /// <summary>
        /// Sweep order: by X + Slant * Y (exact), then X, then Y, then input index. It is
        /// lexicographic order after a linear map, so each vertex lies outside the hull of the ones
        /// before it. The slant keeps grid rows and columns from meeting the sweep line all at once.
        /// </summary>
        private int SweepCompare(int i, int j)
        {
            double dx = X[i] - X[j], dy = Y[i] - Y[j], d = dx + Slant * dy;
            double bound = 1e-15 * (Math.Abs(X[i]) + Math.Abs(X[j]) + Math.Abs(Y[i]) + Math.Abs(Y[j]));
            int s;
            if (d > bound) s = 1;
            else if (d < -bound) s = -1;
            else
            {
                int len = 0;
                Grow(X[i], ref len); Grow(-X[j], ref len);
                AddProduct(Slant, Y[i], ref len); AddProduct(-Slant, Y[j], ref len);
                s = len == 0 ? 0 : Math.Sign(expansion[len - 1]);
            }
            if (s != 0) return s;
            if (dx != 0) return dx > 0 ? 1 : -1;
            if (dy != 0) return dy > 0 ? 1 : -1;
            return i.CompareTo(j);
        }

        private bool Triangulate()
        {
            var sorted = new List<int>();
            for (int i = 0; i < X.Length; i++)
                if (!double.IsNaN(X[i]) && !double.IsInfinity(X[i]) && !double.IsNaN(Y[i]) && !double.IsInfinity(Y[i]))
                    sorted.Add(i);
            sorted.Sort(SweepCompare);
            var kept = new List<int>(sorted.Count);
            foreach (int i in sorted)                 // duplicates: the first in input order stays
                if (kept.Count == 0 || X[kept[kept.Count - 1]] != X[i] || Y[kept[kept.Count - 1]] != Y[i])
                    kept.Add(i);
            order = kept.ToArray();
            byX = kept.ToArray();
            Array.Sort(byX, (i, j) => X[i] != X[j] ? X[i].CompareTo(X[j]) : Y[i].CompareTo(Y[j]));
            if (order.Length < 3) return false;

            int k = 2;
            while (k < order.Length && Orient(order[0], order[1], order[k]) == 0) k++;
            if (k == order.Length) return false;      // all collinear

            // Fan from the first non-collinear vertex to the collinear run before it.
            int apex = order[k];
            bool left = Orient(order[0], order[1], apex) > 0;
            for (int i = 0; i + 1 < k; i++)
            {
                int a = order[i], b = order[i + 1];
                int prevLink = i == 0 ? -1 : 3 * (i - 1) + (left ? 1 : 2);
                if (left) SetTriangle(triCount++, a, b, apex, -1, Later, prevLink);
                else SetTriangle(triCount++, b, a, apex, -1, prevLink, Later);
            }
            Link(3 * (k - 2) + (left ? 1 : 2), -1);
            for (int i = 0; i < k; i++)
            {
                int a = order[i], b = i + 1 < k ? order[i + 1] : apex;
                if (left) { hullNext[a] = b; hullPrev[b] = a; }
                else { hullNext[b] = a; hullPrev[a] = b; }
            }
            if (left) { hullNext[apex] = order[0]; hullPrev[order[0]] = apex; }
            else { hullNext[order[0]] = apex; hullPrev[apex] = order[0]; }

            for (int i = k + 1; i < order.Length; i++)
                InsertOutside(order[i], order[i - 1]);
            return true;
        }

        private bool Visible(int u, int w, int p) { return Orient(u, w, p) < 0; }

        /// <summary>Adds p, which lies outside the hull; q is the last vertex added (a hull corner p sees).</summary>
        private void InsertOutside(int p, int q)
        {
            int s = Visible(q, hullNext[q], p) ? q : hullPrev[q];
            while (Visible(hullPrev[s], s, p)) s = hullPrev[s];
            int u = s, last = -1;
            while (Visible(u, hullNext[u], p))
            {
                int w = hullNext[u];
                int t = triCount++;
                SetTriangle(t, w, u, p, hullEdge[u], last < 0 ? -1 : last, Later);
                last = 3 * t + 2;
                pending.Push(3 * t);
                u = w;
            }
            if (last < 0) return;                     // cannot happen with exact predicates
            Link(last, -1);
            hullNext[s] = p; hullPrev[p] = s;
            hullNext[p] = u; hullPrev[u] = p;
            Legalize();
        }

        /// <summary>Flips edge e (a->b, apex p; twin apex d) to p-d. Returns the half-edge d->p.</summary>
        private int Flip(int e)
        {
            int o = Twin[e];
            int a = V[e], b = V[Next(e)], p = V[Prev(e)], d = V[Prev(o)];
            int tBP = Twin[Next(e)], tPA = Twin[Prev(e)], tAD = Twin[Next(o)], tDB = Twin[Prev(o)];
            int t1 = e / 3, t2 = o / 3;
            SetTriangle(t1, p, a, d, tPA, tAD, Later);
            SetTriangle(t2, d, b, p, tDB, tBP, 3 * t1 + 2);
            return 3 * t1 + 2;
        }

        /// <summary>Flips pending edges that are certainly not (constrained) Delaunay.</summary>
        private void Legalize()
        {
            while (pending.Count > 0)
            {
                int e = pending.Pop();
                int o = Twin[e];
                if (o < 0) continue;
                int a = V[e], b = V[Next(e)], p = V[Prev(e)], d = V[Prev(o)];
                if (fixedEdges.Count > 0 && fixedEdges.Contains(Key(a, b))) continue;
                if (!InCircle(a, b, p, d)) continue;
                if (Orient(p, a, d) <= 0 || Orient(d, b, p) <= 0) continue;
                int f = Flip(e);
                int t1 = f - 2, t2 = Twin[f] - 2;
                pending.Push(t1); pending.Push(t1 + 1); pending.Push(t2); pending.Push(t2 + 1);
            }
        }

        // ---- constraints ----

        /// <summary>Half-edges leaving vertex a.</summary>
        private List<int> Around(int a)
        {
            ring.Clear();
            int e0 = vertEdge[a], e = e0;
            while (true)
            {
                ring.Add(e);
                int t = Twin[Prev(e)];
                if (t < 0) break;
                e = t;
                if (e == e0) return ring;
            }
            e = e0;
            while (Twin[e] >= 0) { e = Next(Twin[e]); ring.Add(e); }
            return ring;
        }

        private int FindEdge(int a, int b)
        {
            foreach (int e in Around(a))
            {
                if (V[Next(e)] == b) return e;
                if (V[Prev(e)] == b) return Prev(e);
            }
            return -1;
        }

        /// <summary>
        /// Triangle.NET finds a segment's ends by vertex ID, while this stub takes the nearest kept
        /// vertex whose X and Y each lie within the tolerance. The tolerance is 1e-6 up to
        /// coordinates of 1000 and 1e-9 times the larger coordinate beyond that, so a vertex at X =
        /// 500000 matches within 5e-4.
        /// </summary>
        private int Match(Vertex v)
        {
            if (v == null) return -1;
            double tol = Math.Max(1e-6, 1e-9 * Math.Max(Math.Abs(v.X), Math.Abs(v.Y)));
            int lo = 0, hi = byX.Length;
            while (lo < hi)
            {
                int mid = (lo + hi) / 2;
                if (X[byX[mid]] < v.X - tol) lo = mid + 1; else hi = mid;
            }
            int best = -1;
            double bestD = double.MaxValue;
            for (int i = lo; i < byX.Length && X[byX[i]] <= v.X + tol; i++)
            {
                int c = byX[i];
                double dx = X[c] - v.X, dy = Y[c] - v.Y;
                if (Math.Abs(dy) > tol) continue;
                double dd = dx * dx + dy * dy;
                if (dd < bestD) { bestD = dd; best = c; }
            }
            return best;
        }

        private void AddConstraints(List<ISegment> segments)
        {
            var work = new Stack<long>();
            var crossed = new List<long>();
            bool flipped = false;
            foreach (ISegment seg in segments)
            {
                if (seg == null) continue;
                int a0 = Match(seg.GetVertex(0)), b0 = Match(seg.GetVertex(1));
                if (a0 < 0 || b0 < 0 || a0 == b0) continue;
                work.Push(((long)a0 << 32) | (uint)b0);
                while (work.Count > 0)
                {
                    long item = work.Pop();
                    int a = (int)(item >> 32), b = (int)(item & 0xffffffffL);
                    if (a == b) continue;
                    if (FindEdge(a, b) >= 0) { fixedEdges.Add(Key(a, b)); continue; }

                    // The triangle at a through which the segment leaves, or a vertex on the segment.
                    int h = -1, via = -1;
                    foreach (int e in Around(a))
                    {
                        int u = V[Next(e)], w = V[Prev(e)];
                        int ou = Orient(a, u, b), ow = Orient(a, w, b);
                        if (ou == 0 && Forward(a, u, b)) { via = u; break; }
                        if (ow == 0 && Forward(a, w, b)) { via = w; break; }
                        if (ou > 0 && ow < 0) { h = Next(e); break; }
                    }
                    if (via >= 0) { work.Push(((long)via << 32) | (uint)b); work.Push(((long)a << 32) | (uint)via); continue; }
                    if (h < 0) continue;

                    // Walk along the segment, collecting the edges it crosses (right end -> left end).
                    crossed.Clear();
                    int end = b;
                    bool blocked = false;
                    while (true)
                    {
                        int u = V[h], w = V[Next(h)], o = Twin[h];
                        if (o < 0 || fixedEdges.Contains(Key(u, w))) { blocked = true; break; }
                        crossed.Add(((long)u << 32) | (uint)w);
                        int v = V[Prev(o)];
                        if (v == b) break;
                        int side = Orient(a, b, v);
                        if (side == 0) { end = v; break; }
                        h = side > 0 ? Next(o) : Prev(o);
                    }
                    // Triangle.NET instead inserts a new vertex where two segments cross and keeps
                    // both. Here the later segment is dropped from the point where it meets the
                    // earlier one, so no edge is forced along that stretch.
                    if (blocked) continue;            // crosses another constraint: left out
                    if (end != b) work.Push(((long)end << 32) | (uint)b);
                    flipped |= Recover(a, end, crossed);
                }
            }
            if (!flipped) return;
            for (int e = 0; e < 3 * triCount; e++)
                if (Twin[e] > e) pending.Push(e);
            Legalize();
        }

        private bool Forward(int a, int u, int b)
        {
            return (X[u] - X[a]) * (X[b] - X[a]) + (Y[u] - Y[a]) * (Y[b] - Y[a]) > 0;
        }

        /// <summary>Flips the crossed edges away until a-b is an edge.</summary>
        private bool Recover(int a, int b, List<long> crossed)
        {
            var queue = new Queue<long>(crossed);
            long limit = 4L * (crossed.Count + 4) * (crossed.Count + 4);
            bool flipped = false;
            while (queue.Count > 0 && limit-- > 0)
            {
                long item = queue.Dequeue();
                int e = FindEdge((int)(item >> 32), (int)(item & 0xffffffffL));
                if (e < 0 || Twin[e] < 0) continue;
                int o = Twin[e];
                int x = V[e], y = V[Next(e)], p = V[Prev(e)], d = V[Prev(o)];
                if (Orient(p, x, d) <= 0 || Orient(d, y, p) <= 0) { queue.Enqueue(item); continue; }
                Flip(e);
                flipped = true;
                bool isSegment = (p == a && d == b) || (p == b && d == a);
                if (!isSegment && Orient(a, b, p) * Orient(a, b, d) < 0 && Orient(p, d, a) * Orient(p, d, b) < 0)
                    queue.Enqueue(((long)p << 32) | (uint)d);
            }
            if (FindEdge(a, b) >= 0) fixedEdges.Add(Key(a, b));
            return flipped;
        }

        // ---- predicates ----

        /// <summary>Sign of the area of a, b, c (+1 counter-clockwise), exact.</summary>
        private int Orient(int a, int b, int c)
        {
            double ax = X[a], ay = Y[a], bx = X[b], by = Y[b], cx = X[c], cy = Y[c];
            double l = (ax - cx) * (by - cy), r = (ay - cy) * (bx - cx), det = l - r;
            double bound = 1e-15 * (Math.Abs(l) + Math.Abs(r));
            if (det > bound) return 1;
            if (det < -bound) return -1;
            // Exact: the determinant expanded into six products, summed without rounding.
            int len = 0;
            AddProduct(ax, by, ref len); AddProduct(-ax, cy, ref len); AddProduct(-cx, by, ref len);
            AddProduct(-ay, bx, ref len); AddProduct(ay, cx, ref len); AddProduct(cy, bx, ref len);
            return len == 0 ? 0 : Math.Sign(expansion[len - 1]);
        }

        private void AddProduct(double a, double b, ref int len)
        {
            double hi = (double)(a * b);
            double ahi, alo, bhi, blo;
            Split(a, out ahi, out alo);
            Split(b, out bhi, out blo);
            double err = (double)(alo * blo - ((double)((double)((double)(hi - ahi * bhi) - alo * bhi) - ahi * blo)));
            Grow(err, ref len);
            Grow(hi, ref len);
        }

        private static void Split(double a, out double hi, out double lo)
        {
            double c = (double)(134217729.0 * a);
            hi = (double)(c - (double)(c - a));
            lo = (double)(a - hi);
        }

        /// <summary>Adds b to the nonoverlapping expansion (increasing magnitude, zeros dropped).</summary>
        private void Grow(double b, ref int len)
        {
            double q = b;
            int k = 0;
            for (int i = 0; i < len; i++)
            {
                double e = expansion[i];
                double s = (double)(q + e);
                double bv = (double)(s - q);
                double av = (double)(s - bv);
                double err = (double)((double)(q - av) + (double)(e - bv));
                if (err != 0) expansion[k++] = err;
                q = s;
            }
            if (q != 0) expansion[k++] = q;
            len = k;
        }

        /// <summary>True only when d is certainly strictly inside the circle through a, b, c (counter-clockwise).</summary>
        private bool InCircle(int a, int b, int c, int d)
        {
            double adx = X[a] - X[d], ady = Y[a] - Y[d];
            double bdx = X[b] - X[d], bdy = Y[b] - Y[d];
            double cdx = X[c] - X[d], cdy = Y[c] - Y[d];
            double al = adx * adx + ady * ady, bl = bdx * bdx + bdy * bdy, cl = cdx * cdx + cdy * cdy;
            double det = al * (bdx * cdy - cdx * bdy) + bl * (cdx * ady - adx * cdy) + cl * (adx * bdy - bdx * ady);
            double perm = (Math.Abs(bdx * cdy) + Math.Abs(cdx * bdy)) * al
                        + (Math.Abs(cdx * ady) + Math.Abs(adx * cdy)) * bl
                        + (Math.Abs(adx * bdy) + Math.Abs(bdx * ady)) * cl;
            return det > 2e-15 * perm;
        }
    }
}
