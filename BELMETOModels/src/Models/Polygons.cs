using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace BELMETO.Models
{
    /// <summary>
    /// A line drawn by the user on a point cloud: its vertices, feature code and colour, closed
    /// when IsPoly is set. ID is its place in the view's list.
    /// </summary>
    public class Line
    {
        public List<Point3D> Points { get; set; } = new List<Point3D>();
        public string Code { get; set; } = "";
        public Color Color { get; set; } = Color.Black;
        public double Thickness { get; set; }
        public bool IsPoly { get; set; }
        public int ID { get; private set; }

        /// <summary>
        /// Code of the line whose vertex this line was started from.
        /// </summary>
        public string startLabel;

        /// <summary>
        /// The code that starts the line in an export (with "/ST" added): the line's own code.
        /// </summary>
        public string StartLineCode
        {
            get { return Code; }
        }

        public int PointCount
        {
            get { return Points.Count; }
        }

        public void SetID(int id)
        {
            ID = id;
        }

        public Line Copy()
        {
            Line copy = new Line
            {
                Points = Points.Select(p => p.Copy()).ToList(),
                Code = Code,
                Color = Color,
                Thickness = Thickness,
                IsPoly = IsPoly
            };
            copy.ID = ID;
            return copy;
        }
    }

    /// <summary>
    /// A closed outline in plan.
    /// </summary>
    public class Polygon
    {
        public List<Point2D> Points { get; set; } = new List<Point2D>();
        public int ID { get; private set; }

        public void SetID(int id)
        {
            ID = id;
        }

        /// <summary>
        /// True when the location lies inside the outline or on one of its edges.
        /// </summary>
        public bool InPoly2D(double x, double y)
        {
            return Maths.Geometry.InPoly2D(Points, x, y) || Enumerable.Range(0, Points.Count).Any(i =>
                Maths.Vector.FnOnLine3(Points[i].X, Points[i].Y, Points[(i + 1) % Points.Count].X, Points[(i + 1) % Points.Count].Y, x, y, 0) == 0);
        }
    }

    /// <summary>
    /// A selection or deselection zone of a point cloud: an outline in plan with a height range
    /// kept in Bounds. Filtered is set once the zone's points have been grid-filtered, so that
    /// they are read from the filtered points instead of the octree.
    /// </summary>
    public class ZonePolygon : Polygon
    {
        public Bounds Bounds { get; set; } = new Bounds();
        public bool Filtered { get; set; }
        public bool IsDeselectionZone { get; set; }

        /// <summary>
        /// Sets Bounds to the outline's extent in plan and the model's height range.
        /// </summary>
        public void CalculateBounds(Bounds model)
        {
            Bounds = new Bounds();
            foreach (Point2D point in Points)
            {
                Bounds.Update(point.X, point.Y, model.Min.Z);
            }
            Bounds.Min.Z = model.Min.Z;
            Bounds.Max.Z = model.Max.Z;
        }

        /// <summary>
        /// True when the point lies within the zone's height range and inside its outline.
        /// </summary>
        public bool IsInside(double x, double y, double z)
        {
            return Bounds.IsInside(x, y, z) && InPoly2D(x, y);
        }

        public ZonePolygon Copy()
        {
            ZonePolygon copy = new ZonePolygon
            {
                Points = Points.Select(p => new Point2D(p.X, p.Y)).ToList(),
                Bounds = new Bounds(Bounds.Min, Bounds.Max),
                Filtered = Filtered,
                IsDeselectionZone = IsDeselectionZone
            };
            copy.SetID(ID);
            return copy;
        }
    }
}
