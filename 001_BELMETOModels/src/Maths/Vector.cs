using System;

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
    }
}
