using System;
using System.Collections.Generic;
using System.Linq;

namespace BELMETO.Models
{
    /// <summary>
    /// A box standing on a four-cornered outline in plan: Points holds the corners (their Z is not
    /// used) and Bounds their extent in plan with the box's height range in Min.Z and Max.Z. The
    /// box has six faces, numbered 1 to 4 for the sides (side k runs from corner k - 1 to corner
    /// k, the last back to corner 0), 5 for the bottom and 6 for the top; 0 means no face.
    /// </summary>
    public class ClippingBox
    {
        private const double MinimumSize = 0.01;

        /// <summary>
        /// Corners and outward unit normal of each face, index 0 for face 1; built by
        /// GeneratePanelInfo.
        /// </summary>
        private List<(Point3D[] Corners, Point3D Normal)> panels = new List<(Point3D[] Corners, Point3D Normal)>();

        public List<Point3D> Points { get; set; } = new List<Point3D>();
        public Bounds Bounds { get; set; } = new Bounds();

        public bool IsValid
        {
            get { return Points.Count == 4 && Bounds.IsValid; }
        }

        /// <summary>
        /// Fits Bounds to the corners and takes the height range from the model's bounds.
        /// </summary>
        public void UpdateBounds(Bounds model)
        {
            UpdateBounds(model.Min.Z, model.Max.Z);
        }

        /// <summary>
        /// Fits Bounds to the corners with the given height range.
        /// </summary>
        public void UpdateBounds(double minZ, double maxZ)
        {
            Bounds = new Bounds();
            foreach (Point3D point in Points)
            {
                Bounds.Update(point.X, point.Y, minZ);
            }
            Bounds.Min.Z = minZ;
            Bounds.Max.Z = maxZ;
            GeneratePanelInfo();
        }

        /// <summary>
        /// True when the point lies inside the outline and within the height range.
        /// </summary>
        internal bool IsInside(double x, double y, double z)
        {
            return Bounds.IsInside(x, y, z) && Maths.Geometry.InPoly2D(Points, x, y);
        }

        public ClippingBox Copy()
        {
            ClippingBox copy = new ClippingBox
            {
                Points = Points.Select(p => p.Copy()).ToList(),
                Bounds = new Bounds(Bounds.Min, Bounds.Max)
            };
            copy.GeneratePanelInfo();
            return copy;
        }

        /// <summary>
        /// Builds the faces from the corners and the height range. Needed after Points or the
        /// heights in Bounds are changed directly.
        /// </summary>
        public void GeneratePanelInfo()
        {
            panels = new List<(Point3D[] Corners, Point3D Normal)>();
            if (!IsValid)
            {
                return;
            }
            double minZ = Bounds.Min.Z;
            double maxZ = Bounds.Max.Z;
            double centreX = Points.Average(p => p.X);
            double centreY = Points.Average(p => p.Y);
            for (int k = 0; k < 4; k++)
            {
                Point3D a = Points[k];
                Point3D b = Points[(k + 1) % 4];
                double nx = b.Y - a.Y;
                double ny = a.X - b.X;
                double length = Math.Sqrt(nx * nx + ny * ny);
                if (length > 0)
                {
                    nx /= length;
                    ny /= length;
                }
                if (nx * ((a.X + b.X) / 2 - centreX) + ny * ((a.Y + b.Y) / 2 - centreY) < 0)
                {
                    nx = -nx;
                    ny = -ny;
                }
                panels.Add((new[] { new Point3D(a.X, a.Y, minZ), new Point3D(b.X, b.Y, minZ), new Point3D(b.X, b.Y, maxZ), new Point3D(a.X, a.Y, maxZ) }, new Point3D(nx, ny, 0)));
            }
            panels.Add((Points.Select(p => new Point3D(p.X, p.Y, minZ)).ToArray(), new Point3D(0, 0, -1)));
            panels.Add((Points.Select(p => new Point3D(p.X, p.Y, maxZ)).ToArray(), new Point3D(0, 0, 1)));
        }

        private List<(Point3D[] Corners, Point3D Normal)> Panels
        {
            get
            {
                if (panels.Count == 0)
                {
                    GeneratePanelInfo();
                }
                return panels;
            }
        }

        private static double Dot(Point3D a, Point3D b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        private static Point3D Scale(Point3D a, double factor)
        {
            return new Point3D(a.X * factor, a.Y * factor, a.Z * factor);
        }

        private static Point3D DirectionOf(Ray ray)
        {
            return ray.Direction ?? ray.End - ray.Origin;
        }

        /// <summary>
        /// The face that the ray meets first in front of its origin, with the meeting point in
        /// hit; 0 and hit unchanged when it meets none.
        /// </summary>
        public int PlaneIntersection(Ray ray, ref Point3D hit)
        {
            Point3D direction = DirectionOf(ray);
            int found = 0;
            double nearest = double.MaxValue;
            for (int i = 0; i < Panels.Count; i++)
            {
                (Point3D[] corners, Point3D normal) = Panels[i];
                double along = Dot(normal, direction);
                if (Math.Abs(along) < 1e-12)
                {
                    continue;
                }
                double t = Dot(normal, corners[0] - ray.Origin) / along;
                if (t <= 0 || t >= nearest)
                {
                    continue;
                }
                Point3D point = ray.Origin + Scale(direction, t);
                if (OnPanel(i, point))
                {
                    nearest = t;
                    found = i + 1;
                    hit = point;
                }
            }
            return found;
        }

        /// <summary>
        /// True when a point of a face's plane lies within the face.
        /// </summary>
        private bool OnPanel(int index, Point3D point)
        {
            if (index >= 4)
            {
                return IsInside(point.X, point.Y, Bounds.Min.Z);
            }
            if (point.Z < Bounds.Min.Z || point.Z > Bounds.Max.Z)
            {
                return false;
            }
            Point3D a = Points[index];
            Point3D b = Points[(index + 1) % 4];
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            double along = ((point.X - a.X) * dx + (point.Y - a.Y) * dy) / (dx * dx + dy * dy);
            return along >= 0 && along <= 1;
        }

        /// <summary>
        /// Drags a face along its normal to follow the ray: the face moves by the distance along
        /// its normal, from lastIntersection, of the point of that normal line nearest the ray.
        /// lastIntersection and lastCameraPos move on with the drag. False, with nothing changed,
        /// when the mouse did not move, the face is unknown, the ray runs along the normal, or
        /// the box would become thinner than 1 cm.
        /// </summary>
        public bool ExtrudeClippingBox(double dx, double dy, ref Point3D lastCameraPos, ref Point3D lastIntersection, Ray ray, int face)
        {
            if ((dx == 0 && dy == 0) || face < 1 || face > 6 || Panels.Count != 6)
            {
                return false;
            }
            Point3D normal = Panels[face - 1].Normal;
            Point3D direction = DirectionOf(ray);
            Point3D w0 = lastIntersection - ray.Origin;
            double b = Dot(normal, direction);
            double c = Dot(direction, direction);
            double denominator = c - b * b;
            if (Math.Abs(denominator) < 1e-12)
            {
                return false;
            }
            double delta = (b * Dot(direction, w0) - c * Dot(normal, w0)) / denominator;
            if (delta == 0)
            {
                return false;
            }
            if (face == 6 || face == 5)
            {
                double minZ = face == 5 ? Bounds.Min.Z - delta : Bounds.Min.Z;
                double maxZ = face == 6 ? Bounds.Max.Z + delta : Bounds.Max.Z;
                if (maxZ - minZ < MinimumSize)
                {
                    return false;
                }
                Bounds.Min.Z = minZ;
                Bounds.Max.Z = maxZ;
            }
            else
            {
                Point3D a = Points[face - 1];
                Point3D opposite = Points[(face + 1) % 4];
                double width = (a.X - opposite.X) * normal.X + (a.Y - opposite.Y) * normal.Y;
                if (width + delta < MinimumSize)
                {
                    return false;
                }
                Point3D move = Scale(normal, delta);
                Points[face - 1] = new Point3D(a.X + move.X, a.Y + move.Y, a.Z);
                Point3D b2 = Points[face % 4];
                Points[face % 4] = new Point3D(b2.X + move.X, b2.Y + move.Y, b2.Z);
            }
            lastIntersection = lastIntersection + Scale(normal, delta);
            lastCameraPos = ray.Origin;
            UpdateBounds(Bounds.Min.Z, Bounds.Max.Z);
            return true;
        }

        /// <summary>
        /// The twelve edges of the box as line-segment vertices (x, y, z per vertex, X and Y
        /// less cx and cy, Z plus z) with one colour per vertex.
        /// </summary>
        public void SetBoundsBorders(out float[] vertices, out float[] colours, double cx, double cy, double z, float r, float g, float b)
        {
            List<float> v = new List<float>();
            List<float> c = new List<float>();
            if (IsValid)
            {
                for (int k = 0; k < 4; k++)
                {
                    Point3D p = Points[k];
                    Point3D q = Points[(k + 1) % 4];
                    AddSegment(v, c, p.X, p.Y, Bounds.Min.Z, q.X, q.Y, Bounds.Min.Z, cx, cy, z, r, g, b);
                    AddSegment(v, c, p.X, p.Y, Bounds.Max.Z, q.X, q.Y, Bounds.Max.Z, cx, cy, z, r, g, b);
                    AddSegment(v, c, p.X, p.Y, Bounds.Min.Z, p.X, p.Y, Bounds.Max.Z, cx, cy, z, r, g, b);
                }
            }
            vertices = v.ToArray();
            colours = c.ToArray();
        }

        private static void AddSegment(List<float> v, List<float> c, double x1, double y1, double z1, double x2, double y2, double z2,
            double cx, double cy, double z, float r, float g, float b)
        {
            AddVertex(v, c, x1, y1, z1, cx, cy, z, r, g, b);
            AddVertex(v, c, x2, y2, z2, cx, cy, z, r, g, b);
        }

        private static void AddVertex(List<float> v, List<float> c, double x, double y, double vz, double cx, double cy, double z, float r, float g, float b)
        {
            v.Add((float)(x - cx));
            v.Add((float)(y - cy));
            v.Add((float)(vz + z));
            c.Add(r);
            c.Add(g);
            c.Add(b);
        }

        /// <summary>
        /// The six faces as triangles (two per face, vertices shifted as in SetBoundsBorders),
        /// the highlighted face in the colour lightened halfway to white and the others in the
        /// colour.
        /// </summary>
        public void SetTransparentBoundPanels(ref float[] vertices, ref float[] colours, double cx, double cy, double z, int highlightedFace, float r, float g, float b)
        {
            List<float> v = new List<float>();
            List<float> c = new List<float>();
            for (int i = 0; i < Panels.Count; i++)
            {
                bool lit = i + 1 == highlightedFace;
                AddQuad(v, c, Panels[i].Corners, cx, cy, z, lit ? (1 + r) / 2 : r, lit ? (1 + g) / 2 : g, lit ? (1 + b) / 2 : b);
            }
            vertices = v.ToArray();
            colours = c.ToArray();
        }

        /// <summary>
        /// Adds to the arrays a small square handle at the centre of each face, a fifth of the
        /// face's smaller size across, white on the highlighted face and grey on the others.
        /// </summary>
        public void SetPanelHooks(ref float[] vertices, ref float[] colours, double cx, double cy, double z, int highlightedFace)
        {
            List<float> v = new List<float>(vertices ?? new float[0]);
            List<float> c = new List<float>(colours ?? new float[0]);
            for (int i = 0; i < Panels.Count; i++)
            {
                Point3D[] corners = Panels[i].Corners;
                Point3D centre = (corners[0] + corners[1] + corners[2] + corners[3]) / 4;
                Point3D u = corners[1] - corners[0];
                Point3D w = corners[3] - corners[0];
                double size = Math.Min(Math.Sqrt(Dot(u, u)), Math.Sqrt(Dot(w, w))) / 10;
                u = Scale(u, size / Math.Max(Math.Sqrt(Dot(u, u)), 1e-12));
                w = Scale(w, size / Math.Max(Math.Sqrt(Dot(w, w)), 1e-12));
                Point3D lift = Scale(Panels[i].Normal, size / 10);
                Point3D[] hook =
                {
                    centre - u - w + lift, centre + u - w + lift, centre + u + w + lift, centre - u + w + lift
                };
                float shade = i + 1 == highlightedFace ? 1f : 0.5f;
                AddQuad(v, c, hook, cx, cy, z, shade, shade, shade);
            }
            vertices = v.ToArray();
            colours = c.ToArray();
        }

        private static void AddQuad(List<float> v, List<float> c, Point3D[] q, double cx, double cy, double z, float r, float g, float b)
        {
            foreach (int index in new[] { 0, 1, 2, 0, 2, 3 })
            {
                AddVertex(v, c, q[index].X, q[index].Y, q[index].Z, cx, cy, z, r, g, b);
            }
        }
    }
}
