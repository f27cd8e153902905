using System;
using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// Plane and space vector functions on plain coordinates.
    /// </summary>
    public static class Vector
    {
        /// <summary>
        /// Distance between two points in the plane.
        /// </summary>
        public static double FnDistance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1));
        }

        /// <summary>
        /// The value rounded up to the next multiple of the step.
        /// </summary>
        public static double RoundUpToNearest(double value, double step)
        {
            return Math.Ceiling(value / step) * step;
        }

        /// <summary>
        /// Distance between two points in 3D.
        /// </summary>
        public static double Fn3DDistance(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            double dz = z2 - z1;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        /// <summary>
        /// Where a point lies against the segment from 1 to 2: 0 when it is within the tolerance of
        /// the segment, 1 when it is left of the line, -1 when it is right of it, and 2 when it
        /// lies on the line but beyond an end of the segment.
        /// </summary>
        public static int FnOnLine3(double x1, double y1, double x2, double y2, double px, double py, double tolerance)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length <= 0)
            {
                return Math.Sqrt((px - x1) * (px - x1) + (py - y1) * (py - y1)) <= tolerance ? 0 : 2;
            }
            double offset = (dx * (py - y1) - dy * (px - x1)) / length;
            double along = (dx * (px - x1) + dy * (py - y1)) / length;
            if (Math.Abs(offset) <= tolerance)
            {
                return (along >= -tolerance && along <= length + tolerance) ? 0 : 2;
            }
            return offset > 0 ? 1 : -1;
        }

        /// <summary>
        /// True when the point lies to the right of the directed line from 1 to 2.
        /// </summary>
        public static bool FNRightOf(double x1, double y1, double x2, double y2, double px, double py)
        {
            return ((x2 - x1) * (py - y1) - (y2 - y1) * (px - x1)) < 0;
        }

        /// <summary>
        /// Shortest distance in 3D from a point to the line through the origin and end points.
        /// </summary>
        public static double ClosestDistanceOnALine(double ox, double oy, double oz, double ex, double ey, double ez, double px, double py, double pz)
        {
            double dx = ex - ox;
            double dy = ey - oy;
            double dz = ez - oz;
            double length = dx * dx + dy * dy + dz * dz;
            if (length <= 0)
            {
                return Fn3DDistance(ox, oy, oz, px, py, pz);
            }
            double t = ((px - ox) * dx + (py - oy) * dy + (pz - oz) * dz) / length;
            return Fn3DDistance(ox + t * dx, oy + t * dy, oz + t * dz, px, py, pz);
        }

        /// <summary>
        /// Pixels per unit of a drawing of the box, fitted whole and unstretched into the picture
        /// less the margin (pixels, taken off the width and the height).
        /// </summary>
        private static double DrawingScale(int width, int height, Bounds bounds, int margin)
        {
            double across = Math.Max(1, width - margin);
            double down = Math.Max(1, height - margin);
            Point3D size = bounds.Size;
            double scale = Math.Min(size.X > 0 ? across / size.X : double.PositiveInfinity, size.Y > 0 ? down / size.Y : double.PositiveInfinity);
            return double.IsInfinity(scale) ? 1 : scale;
        }

        /// <summary>
        /// The picture position (pixels, y down) of the point x, y (y up) in a drawing of the box
        /// centred in the picture and fitted into it less the margin. CalcUnscaledCoords is its
        /// inverse.
        /// </summary>
        public static void CalcScaledCoords(int width, int height, double x, double y, Bounds bounds, ref double screenX, ref double screenY, int margin)
        {
            double scale = DrawingScale(width, height, bounds, margin);
            Point3D centre = bounds.Center;
            screenX = width / 2.0 + (x - centre.X) * scale;
            screenY = height / 2.0 - (y - centre.Y) * scale;
        }

        /// <summary>
        /// The point x, y (y up) at the picture position (pixels, y down) in a drawing of the box
        /// as CalcScaledCoords makes it.
        /// </summary>
        public static void CalcUnscaledCoords(int width, int height, double screenX, double screenY, Bounds bounds, ref double x, ref double y, int margin)
        {
            double scale = DrawingScale(width, height, bounds, margin);
            Point3D centre = bounds.Center;
            x = centre.X + (screenX - width / 2.0) / scale;
            y = centre.Y - (screenY - height / 2.0) / scale;
        }
    }
}
