using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BELMETO.Maths;
using BELMETO.Settings;

namespace BELMETO.Models
{
    /// <summary>
    /// The tunnel side of a section on an alignment. The shapes come placed in the plane square to
    /// the alignment at the section's chainage, as (offset from the alignment, positive right;
    /// level): the shape frame. The section line crosses the alignment at StringCenter.X and runs
    /// at an angle to that plane, so an offset o lies at section X = StringCenter.X + o / cos of
    /// that angle; levels are the same in both frames. The design shape, the dynamic profile, the
    /// rails, the best-fit circle and the clearances are kept in section coordinates, to be drawn
    /// with the points. BestFitCenter is in the shape frame from the alignment point
    /// (StringCenter): sideways, and up from the alignment level.
    /// </summary>
    public partial class CrossSection
    {
        // Points of a drawn best-fit circle.
        private const int CircleSegments = 360;

        // A rail as drawn: a bar of the head's width, its top on the rail's running level (m).
        private const double RailWidth = 0.072;
        private const double RailHeight = 0.172;

        /// <summary>
        /// Section X of an offset of 0, and section X per unit of offset (negative when the
        /// section runs from right to left of the alignment).
        /// </summary>
        private double frameX;
        private double frameScale = 1;

        /// <summary>
        /// The rails in the shape frame; the shift of the fitted shapes, null when there is no fit.
        /// </summary>
        private List<Point2D> leftRail = new List<Point2D>();
        private List<Point2D> rightRail = new List<Point2D>();
        private Point2D fitShift;

        /// <summary>
        /// Where the alignment crosses the section: X across the section, Y the alignment level.
        /// </summary>
        public Point2D StringCenter { get; set; } = new Point2D();

        public Shape DesignShape { get; set; }
        public Shape DynamicShape { get; set; }

        /// <summary>
        /// Outlines in section coordinates: the design shape and dynamic profile as placed and as
        /// shifted by the best fit, the rails likewise, and the best-fit circle.
        /// </summary>
        public List<Point2D> DesignPoints { get; set; } = new List<Point2D>();
        public List<Point2D> FittedDesignPoints { get; set; } = new List<Point2D>();
        public List<Point2D> DynamicPoints { get; set; } = new List<Point2D>();
        public List<Point2D> FittedDynamicPoints { get; set; } = new List<Point2D>();
        public List<Point2D> LeftRail { get; set; } = new List<Point2D>();
        public List<Point2D> RightRail { get; set; } = new List<Point2D>();
        public List<Point2D> FittedLeftRail { get; set; } = new List<Point2D>();
        public List<Point2D> FittedRightRail { get; set; } = new List<Point2D>();
        public List<Point2D> BestFitCircle { get; set; } = new List<Point2D>();

        /// <summary>
        /// The circle method: the centre of the best-fit circle. The shape method: the shift of
        /// the design shape that fits the points best. Both in the shape frame from StringCenter.
        /// </summary>
        public Point2D BestFitCenter { get; set; } = new Point2D();
        public double BestFitRadius { get; set; }

        /// <summary>
        /// Over- and underbreak between the section's outline and the design shape, in section
        /// coordinates.
        /// </summary>
        public List<ClearancePolygon> Clearances { get; set; } = new List<ClearancePolygon>();

        /// <summary>
        /// For each calculation point (same index), its distance from the design shape, and from
        /// the fitted design shape: negative inside the shape (underbreak), positive outside.
        /// </summary>
        public List<double> DesignOffsets { get; set; } = new List<double>();
        public List<double> FittedDesignOffsets { get; set; } = new List<double>();

        public void GetSectionShapes(Alignment alignment, ShapeControl shapeControl, ITunnelSettings settings)
        {
            BackgroundWorker worker = null;
            GetSectionShapes(alignment, shapeControl, settings, ref worker);
        }

        /// <summary>
        /// Places the design shape and dynamic profile of the shape control on the alignment at
        /// the section's chainage, with the rails, and sets StringCenter. The calculation points
        /// become the original points less those farther from the design shape than
        /// settings.ExcludeClearences; their design offsets, the clearances, the best fit
        /// (settings.BestFitMethod) and the fitted shapes follow. A section without a chainage,
        /// or running along the alignment, gets no shapes. Stops early when the worker is
        /// cancelled.
        /// </summary>
        public void GetSectionShapes(Alignment alignment, ShapeControl shapeControl, ITunnelSettings settings, ref BackgroundWorker worker)
        {
            DesignShape = null;
            DynamicShape = null;
            DesignPoints = new List<Point2D>();
            DynamicPoints = new List<Point2D>();
            LeftRail = new List<Point2D>();
            RightRail = new List<Point2D>();
            leftRail = new List<Point2D>();
            rightRail = new List<Point2D>();
            Clearances = new List<ClearancePolygon>();
            DesignOffsets = new List<double>();
            CalculationPoints = OriginalPoints;

            if (!SetFrame(alignment) || shapeControl == null)
            {
                CalculateBestFit(settings);
                CalculateFittedShapes(alignment, shapeControl, settings);
                return;
            }
            double level = StringCenter.Y;
            double cant = alignment.GetCantAtChainage(Chainage);
            AlignmentVector5 vector = new AlignmentVector5();
            Point2D onAlignment = alignment.Horizontal.CoordsAtChAndOffset(Chainage, 0);
            alignment.Horizontal.GetChainageAndOffset(onAlignment, ref vector);

            DesignShape = shapeControl.GetShape(Chainage, alignment, level, cant, vector.radius, ShapeType.Design);
            DynamicShape = shapeControl.GetShape(Chainage, alignment, level, cant, vector.radius, ShapeType.Dynamic);
            List<Point2D> design = DesignShape?.ExplodeShape(0, 0, settings.StepSize);
            if (DesignShape != null)
            {
                DesignPoints = ToSection(design);
            }
            if (DynamicShape != null)
            {
                DynamicPoints = ToSection(DynamicShape.ExplodeShape(0, 0, settings.StepSize));
            }
            if (settings.Gauge > 0)
            {
                double angle = Math.Asin(Math.Max(-1, Math.Min(1, cant / settings.Gauge)));
                double halfX = settings.Gauge / 2 * Math.Cos(angle);
                double halfY = settings.Gauge / 2 * Math.Sin(angle);
                leftRail = Rail(-halfX, level + halfY, angle);
                rightRail = Rail(halfX, level - halfY, angle);
                LeftRail = ToSection(leftRail);
                RightRail = ToSection(rightRail);
            }
            if (Cancelled(worker))
            {
                return;
            }

            if (DesignShape != null)
            {
                List<SectionPoint> kept = new List<SectionPoint>();
                foreach (SectionPoint point in OriginalPoints)
                {
                    double offset = SignedOffset(DesignShape, design, 0, 0, point);
                    if (Math.Abs(offset) <= settings.ExcludeClearences)
                    {
                        kept.Add(point);
                        DesignOffsets.Add(offset);
                    }
                }
                CalculationPoints = kept;
                if (Cancelled(worker))
                {
                    return;
                }
                List<Point2D> outline = Outline(ShapePoints(), Centroid(design), settings);
                foreach (ClearancePolygon clearance in DesignShape.CalcClearances(outline, settings.StepSize))
                {
                    Clearances.Add(new ClearancePolygon { Points = ToSection(clearance.Points), IsOverBreak = clearance.IsOverBreak });
                }
                if (Cancelled(worker))
                {
                    return;
                }
            }
            CalculateBestFit(settings);
            CalculateFittedShapes(alignment, shapeControl, settings);
        }

        /// <summary>
        /// Fits the calculation points by the method of the settings, or by the method given when
        /// overrideMethod is set (BestFitMethod codes):
        /// Circle, the least-squares circle (BestFitCenter, BestFitRadius, BestFitCircle), its
        /// centre held at the design tunnel axis level when settings.HoldVerticalAlignment;
        /// Points, the shift of the design shape that brings it nearest the points in the
        /// least-squares sense (BestFitCenter), sideways only when holding the vertical alignment;
        /// None, no fit. Without enough points (three for a circle) or a design shape to shift,
        /// there is no fit: BestFitCenter 0, 0 and BestFitRadius 0, and no circle.
        /// </summary>
        public void CalculateBestFit(ITunnelSettings settings, bool overrideMethod = false, int method = BestFitMethod.Circle)
        {
            int fit = overrideMethod ? method : settings.BestFitMethod;
            BestFitCenter = new Point2D();
            BestFitRadius = 0;
            BestFitCircle = new List<Point2D>();
            fitShift = null;
            List<Point2D> points = ShapePoints();

            if (fit == BestFitMethod.Circle)
            {
                double? held = null;
                if (settings.HoldVerticalAlignment && DesignShape != null)
                {
                    held = StringCenter.Y + DesignShape.TunnelAxis.Y;
                }
                if (Geometry.FitCircle(points, out double x, out double y, out double radius, held))
                {
                    BestFitCenter = new Point2D(x, y - StringCenter.Y);
                    BestFitRadius = radius;
                    BestFitCircle = ToSection(Geometry.GenerateCircle(x, y, radius, CircleSegments));
                    if (DesignShape != null)
                    {
                        fitShift = new Point2D(BestFitCenter.X - DesignShape.TunnelAxis.X, BestFitCenter.Y - DesignShape.TunnelAxis.Y);
                    }
                }
            }
            else if (fit == BestFitMethod.Points && DesignShape != null)
            {
                if (FitShift(points, DesignShape, settings.HoldVerticalAlignment, out double dx, out double dy))
                {
                    BestFitCenter = new Point2D(dx, dy);
                    fitShift = new Point2D(dx, dy);
                }
            }
        }

        /// <summary>
        /// The design shape, dynamic profile and rails that GetSectionShapes placed, shifted by the
        /// last best fit, and the calculation points' offsets from the shifted design shape; all
        /// empty when there is no fit or no design shape. The alignment sets where the section
        /// crosses it; the shapes are those GetSectionShapes took from the shape control.
        /// </summary>
        public void CalculateFittedShapes(Alignment alignment, ShapeControl shapeControl, ITunnelSettings settings)
        {
            FittedDesignPoints = new List<Point2D>();
            FittedDynamicPoints = new List<Point2D>();
            FittedLeftRail = new List<Point2D>();
            FittedRightRail = new List<Point2D>();
            FittedDesignOffsets = new List<double>();
            if (fitShift == null || DesignShape == null || !SetFrame(alignment))
            {
                return;
            }
            double dx = fitShift.X;
            double dy = fitShift.Y;
            List<Point2D> design = DesignShape.ExplodeShape(dx, dy, settings.StepSize);
            FittedDesignPoints = ToSection(design);
            if (DynamicShape != null)
            {
                FittedDynamicPoints = ToSection(DynamicShape.ExplodeShape(dx, dy, settings.StepSize));
            }
            FittedLeftRail = ToSection(leftRail.Select(p => new Point2D(p.X + dx, p.Y + dy)));
            FittedRightRail = ToSection(rightRail.Select(p => new Point2D(p.X + dx, p.Y + dy)));
            foreach (SectionPoint point in CalculationPoints)
            {
                FittedDesignOffsets.Add(SignedOffset(DesignShape, design, dx, dy, point));
            }
        }

        private static bool Cancelled(BackgroundWorker worker)
        {
            return worker != null && worker.CancellationPending;
        }

        /// <summary>
        /// Sets StringCenter and the frame from the alignment point at the section's chainage;
        /// false, with the frame that of the section itself, when the section has no chainage or
        /// runs along the alignment there.
        /// </summary>
        private bool SetFrame(Alignment alignment)
        {
            frameX = 0;
            frameScale = 1;
            StringCenter = new Point2D();
            if (alignment == null || Chainage == NoChainage || alignment.Horizontal.Elements.Count < 2)
            {
                return false;
            }
            Point2D point = alignment.Horizontal.CoordsAtChAndOffset(Chainage, 0);
            Point2D right = alignment.Horizontal.CoordsAtChAndOffset(Chainage, 1);
            double nx = right.X - point.X;
            double ny = right.Y - point.Y;
            // The cosine between the section line and the alignment's square.
            double cosine = Math.Sin(Bearing) * nx + Math.Cos(Bearing) * ny;
            if (Math.Abs(cosine) < 1e-6)
            {
                return false;
            }
            frameScale = 1 / cosine;
            frameX = ((point.X - SectionCenter.X) * nx + (point.Y - SectionCenter.Y) * ny) / cosine;
            StringCenter = new Point2D(frameX, alignment.Vertical.Elements.Count > 0 ? alignment.Vertical.GradeLevel(Chainage) : 0);
            return true;
        }

        private List<Point2D> ToSection(IEnumerable<Point2D> points)
        {
            return points.Select(p => new Point2D(frameX + p.X * frameScale, p.Y)).ToList();
        }

        /// <summary>
        /// The calculation points in the shape frame.
        /// </summary>
        private List<Point2D> ShapePoints()
        {
            return CalculationPoints.Select(p => new Point2D((p.X - frameX) / frameScale, p.Y)).ToList();
        }

        /// <summary>
        /// A rail's outline, its top centre at x, y, turned by the angle (clockwise).
        /// </summary>
        private static List<Point2D> Rail(double x, double y, double angle)
        {
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            List<Point2D> rail = new List<Point2D>();
            foreach ((double across, double down) in new[] { (-RailWidth / 2, 0.0), (RailWidth / 2, 0.0), (RailWidth / 2, RailHeight), (-RailWidth / 2, RailHeight) })
            {
                rail.Add(new Point2D(x + across * cos - down * sin, y - across * sin - down * cos));
            }
            return rail;
        }

        /// <summary>
        /// The distance of the section point from the shape shifted by dx, dy (design, its outline
        /// so shifted), negative inside.
        /// </summary>
        private double SignedOffset(Shape shape, List<Point2D> design, double dx, double dy, SectionPoint point)
        {
            double x = (point.X - frameX) / frameScale;
            double along = 0, offset = 0;
            shape.DistanceAndOffsetFromShape(x - dx, point.Y - dy, ref along, ref offset);
            return Geometry.InPoly2D(design, x, point.Y) ? -offset : offset;
        }

        /// <summary>
        /// The centroid of the area of a closed outline (its mean point when it has no area).
        /// </summary>
        private static Point2D Centroid(List<Point2D> polygon)
        {
            double twice = 0, cx = 0, cy = 0;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                double cross = polygon[j].X * polygon[i].Y - polygon[i].X * polygon[j].Y;
                twice += cross;
                cx += (polygon[j].X + polygon[i].X) * cross;
                cy += (polygon[j].Y + polygon[i].Y) * cross;
            }
            if (Math.Abs(twice) < 1e-12)
            {
                return new Point2D(polygon.Average(p => p.X), polygon.Average(p => p.Y));
            }
            return new Point2D(cx / (3 * twice), cy / (3 * twice));
        }

        /// <summary>
        /// The section's outline: the points in order of their direction from the centre. With
        /// curve fitting the points are first averaged over arcs of the step length (at their
        /// mean distance from the centre), which smooths the scatter of a thick section.
        /// </summary>
        private static List<Point2D> Outline(List<Point2D> points, Point2D centre, ITunnelSettings settings)
        {
            List<(double Angle, Point2D Point)> around = points
                .Select(p => (Math.Atan2(p.Y - centre.Y, p.X - centre.X), p))
                .OrderBy(a => a.Item1)
                .ToList();
            if (!settings.ApplyCurveFitting || settings.StepSize <= 0 || around.Count == 0)
            {
                return around.Select(a => a.Point).ToList();
            }
            double meanDistance = points.Average(p => Vector.FnDistance(centre.X, centre.Y, p.X, p.Y));
            int arcs = Math.Max(3, (int)Math.Ceiling(2 * Math.PI * meanDistance / settings.StepSize));
            double[] sumX = new double[arcs];
            double[] sumY = new double[arcs];
            int[] count = new int[arcs];
            foreach ((double angle, Point2D point) in around)
            {
                int arc = Math.Min(arcs - 1, (int)((angle + Math.PI) / (2 * Math.PI) * arcs));
                sumX[arc] += point.X;
                sumY[arc] += point.Y;
                count[arc]++;
            }
            List<Point2D> outline = new List<Point2D>();
            for (int arc = 0; arc < arcs; arc++)
            {
                if (count[arc] > 0)
                {
                    outline.Add(new Point2D(sumX[arc] / count[arc], sumY[arc] / count[arc]));
                }
            }
            return outline;
        }

        /// <summary>
        /// The shift of the shape that brings it nearest the points in the least-squares sense:
        /// Gauss-Newton steps on the distances of the points from the shape. Sideways only when
        /// holdVertical. False when the points do not fix the shift.
        /// </summary>
        private static bool FitShift(List<Point2D> points, Shape shape, bool holdVertical, out double dx, out double dy)
        {
            dx = dy = 0;
            if (points.Count < (holdVertical ? 1 : 2) || shape.Elements.Count == 0)
            {
                return false;
            }
            bool fitted = false;
            for (int iteration = 0; iteration < 50; iteration++)
            {
                double sxx = 0, sxy = 0, syy = 0, bx = 0, by = 0;
                foreach (Point2D p in points)
                {
                    // The distance grows along the unit vector n from the nearest point of the
                    // shape, so a shift s of the shape changes it by -n.s.
                    double x = p.X - dx, y = p.Y - dy;
                    double distance = double.MaxValue, fx = 0, fy = 0;
                    foreach (ShapeElement element in shape.Elements)
                    {
                        double d = element.Nearest(x, y, out double along, out double ex, out double ey);
                        if (d < distance)
                        {
                            distance = d;
                            fx = ex;
                            fy = ey;
                        }
                    }
                    if (!(distance > 1e-12))
                    {
                        continue;
                    }
                    double nx = (x - fx) / distance, ny = (y - fy) / distance;
                    sxx += nx * nx;
                    sxy += nx * ny;
                    syy += ny * ny;
                    bx += nx * distance;
                    by += ny * distance;
                }
                double stepX, stepY = 0;
                if (holdVertical)
                {
                    if (!(sxx > 1e-12))
                    {
                        return fitted;
                    }
                    stepX = bx / sxx;
                }
                else
                {
                    double[] step = Geometry.Solve(new[,] { { sxx, sxy }, { sxy, syy } }, new[] { bx, by });
                    if (step == null)
                    {
                        return fitted;
                    }
                    stepX = step[0];
                    stepY = step[1];
                }
                dx += stepX;
                dy += stepY;
                fitted = true;
                if (Math.Abs(stepX) + Math.Abs(stepY) < 1e-9)
                {
                    break;
                }
            }
            return fitted;
        }
    }
}
