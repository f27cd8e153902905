using System;
using System.Collections.Generic;
using BELMETO.Maths;

namespace BELMETO.Models
{
    /// <summary>
    /// A point of the horizontal alignment where an element starts: its chainage, coordinates and
    /// bearing, and the radius of the element that runs from here to the next point. Radii are
    /// signed, positive for a curve to the right (clockwise), and 0 means a straight. Radius is
    /// the radius at the start of the element and EndRadius at its end: equal on a circular arc,
    /// different on a clothoid transition spiral, whose curvature changes linearly with length.
    /// The last point ends the alignment; its radii are not used.
    /// </summary>
    public class HorizontalElement
    {
        public double Chainage { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Bearing { get; set; }
        public double Radius { get; set; }
        public double EndRadius { get; set; }
    }

    /// <summary>
    /// The horizontal alignment: straights, circular arcs and clothoid spirals between the points
    /// of Elements, in increasing chainage. Offsets are positive to the right of the direction of
    /// increasing chainage; bearings are in radians clockwise from north (+Y).
    /// </summary>
    public class Horizontal
    {
        // Distance (m) within which a point still counts as on an element's end.
        private const double Tolerance = 1e-7;

        // Five-point Gauss-Legendre nodes and weights on -1..1, for the spirals.
        private static readonly double[] GaussNodes = { 0, -0.5384693101056831, 0.5384693101056831, -0.9061798459386640, 0.9061798459386640 };
        private static readonly double[] GaussWeights = { 0.5688888888888889, 0.4786286704993665, 0.4786286704993665, 0.2369268850561891, 0.2369268850561891 };

        public List<HorizontalElement> Elements { get; } = new List<HorizontalElement>();

        private static double Curvature(double radius)
        {
            return radius == 0 ? 0 : 1 / radius;
        }

        private double Length(int index)
        {
            return Elements[index + 1].Chainage - Elements[index].Chainage;
        }

        /// <summary>
        /// Coordinates, bearing and curvature at the distance s (0 to its length) along the
        /// element that starts at the given index.
        /// </summary>
        private void PointOnElement(int index, double s, out double x, out double y, out double bearing, out double curvature)
        {
            HorizontalElement element = Elements[index];
            double length = Length(index);
            double k0 = Curvature(element.Radius);
            double rate = length > 0 ? (Curvature(element.EndRadius) - k0) / length : 0;
            bearing = element.Bearing + k0 * s + rate * s * s / 2;
            curvature = k0 + rate * s;
            x = element.X;
            y = element.Y;
            if (rate == 0)
            {
                // Straight or arc: the chord, at the mean of the start and end bearings.
                double chord = k0 == 0 ? s : 2 * Math.Sin(k0 * s / 2) / k0;
                Trig.PRC(element.X, element.Y, element.Bearing + k0 * s / 2, chord, ref x, ref y);
                return;
            }
            // Spiral: integrates sin and cos of the bearing, in pieces that turn by 0.05 rad at most.
            int pieces = 1 + (int)((Math.Abs(k0) + Math.Abs(curvature)) * s / 0.05);
            double h = s / pieces;
            for (int i = 0; i < pieces; i++)
            {
                double middle = (i + 0.5) * h;
                for (int j = 0; j < GaussNodes.Length; j++)
                {
                    double t = middle + GaussNodes[j] * h / 2;
                    double angle = element.Bearing + k0 * t + rate * t * t / 2;
                    x += GaussWeights[j] * h / 2 * Math.Sin(angle);
                    y += GaussWeights[j] * h / 2 * Math.Cos(angle);
                }
            }
        }

        /// <summary>
        /// Coordinates, bearing and curvature at the chainage. Before the start and past the end
        /// the alignment goes on along the tangent of its end.
        /// </summary>
        private void PointAtChainage(double chainage, out double x, out double y, out double bearing, out double curvature)
        {
            // The last element that starts at or before the chainage (the first before the start).
            int low = 0;
            int high = Elements.Count - 2;
            while (low < high)
            {
                int middle = (low + high + 1) / 2;
                if (Elements[middle].Chainage <= chainage)
                {
                    low = middle;
                }
                else
                {
                    high = middle - 1;
                }
            }
            double s = chainage - Elements[low].Chainage;
            double beyond = 0;
            if (s < 0)
            {
                beyond = s;
                s = 0;
            }
            else if (s > Length(low))
            {
                beyond = s - Length(low);
                s = Length(low);
            }
            PointOnElement(low, s, out x, out y, out bearing, out curvature);
            if (beyond != 0)
            {
                Trig.PRC(x, y, bearing, beyond, ref x, ref y);
                curvature = 0;
            }
        }

        /// <summary>
        /// Distance along and offset from the tangent at s, of the point px, py.
        /// </summary>
        private void Measure(int index, double s, double px, double py, out double along, out double offset, out double curvature)
        {
            PointOnElement(index, s, out double x, out double y, out double bearing, out curvature);
            along = 0;
            offset = 0;
            Trig.DistanceAndOffsetFromLine(x, y, bearing, px, py, ref along, ref offset);
        }

        public bool GetChainageAndOffset(Point2D point, ref AlignmentVector5 result)
        {
            return GetChainageAndOffset(point.X, point.Y, ref result);
        }

        /// <summary>
        /// Chainage, offset and radius of the point on the alignment square to x, y. Where the
        /// point squares onto several elements the one with the smallest offset wins; outside the
        /// corner between two elements that do not meet on a tangent, it is the corner itself.
        /// False, with the result left as it was, when the point lies before the start or past the
        /// end of the alignment.
        /// </summary>
        public bool GetChainageAndOffset(double x, double y, ref AlignmentVector5 result)
        {
            bool found = false;
            double bestChainage = 0, bestOffset = 0, bestCurvature = 0;
            for (int i = 0; i + 1 < Elements.Count; i++)
            {
                double length = Length(i);
                if (length <= 0)
                {
                    continue;
                }
                Measure(i, 0, x, y, out double startAlong, out double startOffset, out double k);
                Measure(i, length, x, y, out double endAlong, out double endOffset, out k);
                double s = -1, offset = 0, curvature = 0;
                if (startAlong >= -Tolerance && endAlong <= Tolerance)
                {
                    s = Solve(i, length, startAlong, endAlong, x, y, out offset, out curvature);
                }
                else if (endAlong > Tolerance && i + 2 < Elements.Count)
                {
                    // Past the end of this element: the corner, if the point is also before the
                    // start of the next one.
                    Measure(i + 1, 0, x, y, out double nextAlong, out double nextOffset, out k);
                    if (nextAlong < -Tolerance)
                    {
                        s = length;
                        offset = Math.Sign(endOffset + nextOffset) * Math.Sqrt(endAlong * endAlong + endOffset * endOffset);
                    }
                }
                if (s >= 0 && (!found || Math.Abs(offset) < Math.Abs(bestOffset)))
                {
                    found = true;
                    bestChainage = Elements[i].Chainage + s;
                    bestOffset = offset;
                    bestCurvature = curvature;
                }
            }
            if (found)
            {
                result.chainage = bestChainage;
                result.offset = bestOffset;
                result.radius = bestCurvature == 0 ? 0 : 1 / bestCurvature;
            }
            return found;
        }

        /// <summary>
        /// The distance along the element where the point squares onto it, between 0 (where the
        /// point lies ahead) and the length (where it lies behind): Newton steps kept inside the
        /// bracket, else halving it.
        /// </summary>
        private double Solve(int index, double length, double startAlong, double endAlong, double px, double py, out double offset, out double curvature)
        {
            double low = 0, high = length;
            double s = startAlong - endAlong > 0 ? Math.Max(0, Math.Min(length, length * startAlong / (startAlong - endAlong))) : 0;
            double along;
            for (int iteration = 0; ; iteration++)
            {
                Measure(index, s, px, py, out along, out offset, out curvature);
                if (Math.Abs(along) < 1e-10 || iteration == 100)
                {
                    return s;
                }
                if (along > 0)
                {
                    low = s;
                }
                else
                {
                    high = s;
                }
                // d(along)/ds = -(1 - curvature * offset)
                double slope = 1 - curvature * offset;
                double next = slope > 0 ? s + along / slope : double.NaN;
                if (!(next >= low && next <= high))
                {
                    next = (low + high) / 2;
                }
                if (Math.Abs(next - s) < 1e-12)
                {
                    return next;
                }
                s = next;
            }
        }

        /// <summary>
        /// The point at the chainage and offset (positive to the right); null when the alignment
        /// has fewer than two points. Before the start and past the end the alignment goes on
        /// along the tangent of its end.
        /// </summary>
        public Point2D CoordsAtChAndOffset(double chainage, double offset)
        {
            if (Elements.Count < 2)
            {
                return null;
            }
            PointAtChainage(chainage, out double x, out double y, out double bearing, out double curvature);
            double px = 0, py = 0;
            Trig.PRC(x, y, bearing + Math.PI / 2, offset, ref px, ref py);
            return new Point2D(px, py);
        }

        /// <summary>
        /// The chainages every step from the start, then the end; none for fewer than two points.
        /// </summary>
        internal IEnumerable<(double Chainage, Point2D Point)> Sample(double step)
        {
            if (Elements.Count < 2)
            {
                yield break;
            }
            double start = Elements[0].Chainage;
            double end = Elements[Elements.Count - 1].Chainage;
            for (int i = 0; start + i * step < end; i++)
            {
                double chainage = start + i * step;
                yield return (chainage, CoordsAtChAndOffset(chainage, 0));
            }
            yield return (end, CoordsAtChAndOffset(end, 0));
        }

        /// <summary>
        /// The bearing at the end of the element that starts at the given index.
        /// </summary>
        internal double EndBearing(int index)
        {
            PointOnElement(index, Length(index), out double x, out double y, out double bearing, out double curvature);
            return bearing;
        }
    }
}
