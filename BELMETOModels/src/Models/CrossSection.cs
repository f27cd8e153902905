using System;
using System.Collections.Generic;
using BELMETO.Maths;

namespace BELMETO.Models
{
    /// <summary>
    /// A vertical cross section through a point cloud: a line in plan from SectionCenterLeft to
    /// SectionCenterRight (Bearing runs from left to right), swept to both sides by half the
    /// sweep distance, which makes the ClippingBox that picks its points.
    /// The section's points are in section coordinates: X the distance along the bearing from
    /// SectionCenter, Y the level, Z the offset square to the line (positive to the right of the
    /// bearing, towards a viewer who looks at the section with X running to the right).
    /// A section on an alignment has a Chainage (1e20 for none); GetSectionShapes then places the
    /// design shapes there and works out clearances and the best fit (CrossSection.Tunnel.cs).
    /// </summary>
    public partial class CrossSection
    {
        /// <summary>
        /// The chainage of a section that has none.
        /// </summary>
        private const double NoChainage = 1e20;

        /// <summary>
        /// Name and file of the point cloud the section was cut from.
        /// </summary>
        public string Name { get; set; } = "";
        public string File { get; set; } = "";

        /// <summary>
        /// The name of the alignment the chainage belongs to.
        /// </summary>
        public string Alignment { get; set; } = "";

        public double Chainage { get; set; } = NoChainage;

        /// <summary>
        /// Bearing of the section line from left to right, in radians clockwise from north.
        /// </summary>
        public double Bearing { get; set; }

        public Point3D SectionCenter { get; set; } = new Point3D();
        public Point3D SectionCenterLeft { get; set; } = new Point3D();
        public Point3D SectionCenterRight { get; set; } = new Point3D();

        /// <summary>
        /// The box that picks the section's points: the section line swept to both sides.
        /// </summary>
        public ClippingBox ClippingBox { get; set; } = new ClippingBox();

        /// <summary>
        /// The extent of the section in section coordinates; it grows as points are taken in.
        /// </summary>
        public Bounds SectionBounds { get; set; } = new Bounds();

        /// <summary>
        /// The height range of the point cloud the section was cut from, for height colours.
        /// </summary>
        public double SourceMinZ { get; set; }
        public double SourceMaxZ { get; set; }

        /// <summary>
        /// The points taken into the section, in section coordinates.
        /// </summary>
        public List<SectionPoint> OriginalPoints { get; set; } = new List<SectionPoint>();

        /// <summary>
        /// The points the section is drawn and calculated from: the original points, less those
        /// that GetSectionShapes leaves out for lying too far from the design shape.
        /// </summary>
        public List<SectionPoint> CalculationPoints { get; set; } = new List<SectionPoint>();

        /// <summary>
        /// The cloud point picked with the section, in model coordinates; null for none.
        /// </summary>
        public CloudPoint ClosestPoint { get; set; }

        public ColorType SectionColor { get; set; }

        /// <summary>
        /// Scale denominators of the printed section (1:ScaleX across, 1:ScaleY up), and those
        /// in use on the report page.
        /// </summary>
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }
        public double CurScaleX { get; set; }
        public double CurScaleY { get; set; }

        /// <summary>
        /// True when the section goes into the printed report.
        /// </summary>
        public bool Print { get; set; }

        /// <summary>
        /// Texts describing the section (design file, fit settings ...) for the report.
        /// </summary>
        public Dictionary<string, string> Data { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Results shown for the section, keyed by text and result key.
        /// </summary>
        public Dictionary<(string key, string value), string> Results { get; set; } = new Dictionary<(string key, string value), string>();

        /// <summary>
        /// The box round everything the section draws: its points, shapes, rails, best-fit circle
        /// and clearances, in section coordinates (Z is 0).
        /// </summary>
        public Bounds MaxBounds
        {
            get
            {
                Bounds bounds = new Bounds();
                foreach (SectionPoint point in CalculationPoints)
                {
                    bounds.Update(point.X, point.Y, 0);
                }
                List<List<Point2D>> lines = new List<List<Point2D>>
                {
                    DesignPoints, FittedDesignPoints, DynamicPoints, FittedDynamicPoints, LeftRail, RightRail, FittedLeftRail, FittedRightRail, BestFitCircle
                };
                foreach (ClearancePolygon clearance in Clearances)
                {
                    lines.Add(clearance.Points);
                }
                foreach (List<Point2D> line in lines)
                {
                    foreach (Point2D point in line ?? new List<Point2D>())
                    {
                        bounds.Update(point.X, point.Y, 0);
                    }
                }
                return bounds;
            }
        }

        /// <summary>
        /// Sets the section line from left to right and the clipping box round it, the line swept
        /// by half the sweep distance to each side, from any height. The callers pass the right
        /// end first.
        /// </summary>
        public void GenerateBoundsFromLineAndSweepDistance(Point2D right, Point2D left, double sweepDistance)
        {
            SectionCenterLeft = new Point3D(left.X, left.Y, 0);
            SectionCenterRight = new Point3D(right.X, right.Y, 0);
            SectionCenter = (SectionCenterLeft + SectionCenterRight) / 2;
            Bearing = Trig.RPC(left.X, left.Y, right.X, right.Y);

            // Corners 0 and 1 at the right end, 2 and 3 at the left; 0 and 3 on the right-hand side
            // of the line, 1 and 2 on its left.
            double half = sweepDistance / 2;
            double sideX = half * Math.Cos(Bearing);
            double sideY = -half * Math.Sin(Bearing);
            ClippingBox = new ClippingBox();
            ClippingBox.Points.Add(new Point3D(right.X + sideX, right.Y + sideY, 0));
            ClippingBox.Points.Add(new Point3D(right.X - sideX, right.Y - sideY, 0));
            ClippingBox.Points.Add(new Point3D(left.X - sideX, left.Y - sideY, 0));
            ClippingBox.Points.Add(new Point3D(left.X + sideX, left.Y + sideY, 0));
            ClippingBox.UpdateBounds(double.MinValue, double.MaxValue);
        }

        /// <summary>
        /// Sets the section line of the length centred on x, y at the bearing (radians), and its
        /// clipping box as GenerateBoundsFromLineAndSweepDistance does.
        /// </summary>
        public void GenerateBoundsFromPoints(double x, double y, double length, double sweepDistance, double bearing)
        {
            double leftX = 0, leftY = 0, rightX = 0, rightY = 0;
            Trig.PRC(x, y, bearing, -length / 2, ref leftX, ref leftY);
            Trig.PRC(x, y, bearing, length / 2, ref rightX, ref rightY);
            GenerateBoundsFromLineAndSweepDistance(new Point2D(rightX, rightY), new Point2D(leftX, leftY), sweepDistance);
        }

        /// <summary>
        /// Takes points given in model coordinates into OriginalPoints, in section coordinates,
        /// and grows SectionBounds to hold them.
        /// </summary>
        internal void AddPoints(IEnumerable<SectionPoint> points)
        {
            double along = 0, offset = 0;
            foreach (SectionPoint point in points)
            {
                Trig.DistanceAndOffsetFromLine(SectionCenter.X, SectionCenter.Y, Bearing, point.X, point.Y, ref along, ref offset);
                SectionPoint sectionPoint = new SectionPoint(along, point.Z, offset, point.R, point.G, point.B, point.intensity);
                OriginalPoints.Add(sectionPoint);
                SectionBounds.Update(sectionPoint);
            }
        }

        public bool FindClosestPointOnRay(Ray ray, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b)
        {
            int index = 0;
            return FindClosestPointOnRay(ray, ref x, ref y, ref z, ref r, ref g, ref b, ref index);
        }

        /// <summary>
        /// The calculation point nearest the ray's line, the ray given in section coordinates: its
        /// coordinates, colour and index in CalculationPoints. False, with nothing changed, when the
        /// section has no points.
        /// </summary>
        public bool FindClosestPointOnRay(Ray ray, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref int index)
        {
            int best = -1;
            double nearest = double.MaxValue;
            for (int i = 0; i < CalculationPoints.Count; i++)
            {
                SectionPoint point = CalculationPoints[i];
                double distance = RayMaths.DistanceToRay(ray, point.X, point.Y, point.Z, out double along);
                if (distance < nearest)
                {
                    nearest = distance;
                    best = i;
                }
            }
            if (best < 0)
            {
                return false;
            }
            SectionPoint found = CalculationPoints[best];
            x = found.X;
            y = found.Y;
            z = found.Z;
            r = found.R;
            g = found.G;
            b = found.B;
            index = best;
            return true;
        }
    }
}
