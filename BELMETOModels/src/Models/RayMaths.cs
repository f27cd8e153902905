using System;

namespace BELMETO.Models
{
    /// <summary>
    /// Distances from a ray, used to pick the point nearest a line of sight.
    /// </summary>
    internal static class RayMaths
    {
        private static Point3D DirectionOf(Ray ray)
        {
            return ray.Direction ?? ray.End - ray.Origin;
        }

        /// <summary>
        /// Distance of the point from the ray's line; along is how far along the ray its foot
        /// lies, in model units (negative behind the origin).
        /// </summary>
        internal static double DistanceToRay(Ray ray, double x, double y, double z, out double along)
        {
            Point3D d = DirectionOf(ray);
            double length = Math.Sqrt(d.X * d.X + d.Y * d.Y + d.Z * d.Z);
            double wx = x - ray.Origin.X;
            double wy = y - ray.Origin.Y;
            double wz = z - ray.Origin.Z;
            if (length == 0)
            {
                along = 0;
                return Math.Sqrt(wx * wx + wy * wy + wz * wz);
            }
            along = (wx * d.X + wy * d.Y + wz * d.Z) / length;
            double squared = wx * wx + wy * wy + wz * wz - along * along;
            return Math.Sqrt(Math.Max(squared, 0));
        }

        /// <summary>
        /// True when the ray's line, in front of the origin, passes within margin of the box.
        /// </summary>
        internal static bool PassesNear(Ray ray, Bounds box, double margin)
        {
            Point3D d = DirectionOf(ray);
            double near = 0;
            double far = double.MaxValue;
            double[] origin = { ray.Origin.X, ray.Origin.Y, ray.Origin.Z };
            double[] direction = { d.X, d.Y, d.Z };
            double[] min = { box.Min.X - margin, box.Min.Y - margin, box.Min.Z - margin };
            double[] max = { box.Max.X + margin, box.Max.Y + margin, box.Max.Z + margin };
            for (int axis = 0; axis < 3; axis++)
            {
                if (Math.Abs(direction[axis]) < 1e-15)
                {
                    if (origin[axis] < min[axis] || origin[axis] > max[axis])
                    {
                        return false;
                    }
                    continue;
                }
                double t1 = (min[axis] - origin[axis]) / direction[axis];
                double t2 = (max[axis] - origin[axis]) / direction[axis];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
