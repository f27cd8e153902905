using System;

namespace BELMETO.Models
{
    public class Point2D
    {
        public double X { get; set; }
        public double Y { get; set; }

        public Point2D()
        {
        }

        public Point2D(double x, double y)
        {
            X = x;
            Y = y;
        }
    }

    public class Point3D : Point2D
    {
        public double Z { get; set; }

        public Point3D()
        {
        }

        public Point3D(double x, double y, double z) : base(x, y)
        {
            Z = z;
        }

        public static Point3D operator +(Point3D a, Point3D b)
        {
            return new Point3D(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Point3D operator -(Point3D a, Point3D b)
        {
            return new Point3D(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static Point3D operator /(Point3D a, double divisor)
        {
            return new Point3D(a.X / divisor, a.Y / divisor, a.Z / divisor);
        }

        public Point3D Copy()
        {
            return new Point3D(X, Y, Z);
        }

        /// <summary>
        /// Straight-line distance in space.
        /// </summary>
        public double DistanceTo(Point3D other)
        {
            double dx = other.X - X;
            double dy = other.Y - Y;
            double dz = other.Z - Z;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public Point2D ToPoint2D()
        {
            return new Point2D(X, Y);
        }
    }

    /// <summary>
    /// A line of sight in model space, from its origin towards its end.
    /// </summary>
    public class Ray
    {
        public Point3D Origin { get; set; }
        public Point3D End { get; set; }

        /// <summary>
        /// End minus Origin, as the callers set it.
        /// </summary>
        public Point3D Direction { get; set; }
    }

    /// <summary>
    /// Axis-aligned box. A new box is empty (not valid) until a point is added.
    /// </summary>
    [Serializable]
    public class Bounds
    {
        public Point3D Min { get; set; }
        public Point3D Max { get; set; }

        public Bounds()
        {
            Min = new Point3D(double.MaxValue, double.MaxValue, double.MaxValue);
            Max = new Point3D(double.MinValue, double.MinValue, double.MinValue);
        }

        public Bounds(Point3D min, Point3D max)
        {
            Min = new Point3D(min.X, min.Y, min.Z);
            Max = new Point3D(max.X, max.Y, max.Z);
        }

        public Bounds(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
        {
            Min = new Point3D(minX, minY, minZ);
            Max = new Point3D(maxX, maxY, maxZ);
        }

        public bool IsValid
        {
            get { return Min.X <= Max.X && Min.Y <= Max.Y && Min.Z <= Max.Z; }
        }

        public Point3D Center
        {
            get { return new Point3D((Min.X + Max.X) / 2, (Min.Y + Max.Y) / 2, (Min.Z + Max.Z) / 2); }
        }

        public Point3D Size
        {
            get { return new Point3D(Max.X - Min.X, Max.Y - Min.Y, Max.Z - Min.Z); }
        }

        /// <summary>
        /// Grows the box to hold the point; true when it grew.
        /// </summary>
        public bool Update(double x, double y, double z)
        {
            bool grown = false;
            if (x < Min.X) { Min.X = x; grown = true; }
            if (y < Min.Y) { Min.Y = y; grown = true; }
            if (z < Min.Z) { Min.Z = z; grown = true; }
            if (x > Max.X) { Max.X = x; grown = true; }
            if (y > Max.Y) { Max.Y = y; grown = true; }
            if (z > Max.Z) { Max.Z = z; grown = true; }
            return grown;
        }

        public bool Update(Point3D point)
        {
            return Update(point.X, point.Y, point.Z);
        }

        /// <summary>
        /// Grows the box in plan only, to hold the point.
        /// </summary>
        public bool Update(Point2D point)
        {
            bool grown = false;
            if (point.X < Min.X) { Min.X = point.X; grown = true; }
            if (point.Y < Min.Y) { Min.Y = point.Y; grown = true; }
            if (point.X > Max.X) { Max.X = point.X; grown = true; }
            if (point.Y > Max.Y) { Max.Y = point.Y; grown = true; }
            return grown;
        }

        public bool Update(Bounds other)
        {
            if (other == null || !other.IsValid)
            {
                return false;
            }
            bool grown = Update(other.Min);
            return Update(other.Max) || grown;
        }

        public bool Intersects2D(Bounds other)
        {
            return other.Min.X <= Max.X && other.Max.X >= Min.X && other.Min.Y <= Max.Y && other.Max.Y >= Min.Y;
        }

        public bool Intersects3D(Bounds other)
        {
            return Intersects2D(other) && other.Min.Z <= Max.Z && other.Max.Z >= Min.Z;
        }

        public bool IsInside2D(double x, double y, double z)
        {
            return x >= Min.X && x <= Max.X && y >= Min.Y && y <= Max.Y;
        }

        public bool IsInside(double x, double y, double z)
        {
            return IsInside2D(x, y, z) && z >= Min.Z && z <= Max.Z;
        }

        /// <summary>
        /// The point spacing wanted for this box on screen: the width that one pixel covers at
        /// the box's nearest point. originalDistance is the width, in model units, that the view
        /// spans at unit distance from the camera, and originalWidth the view's width in pixels.
        /// A box twice as far away gives twice the spacing; a camera inside the box gives 0.
        /// </summary>
        public double CalcSpacingFromDistance(double originalDistance, int originalWidth, Point3D camera)
        {
            double dx = Math.Max(Math.Max(Min.X - camera.X, camera.X - Max.X), 0);
            double dy = Math.Max(Math.Max(Min.Y - camera.Y, camera.Y - Max.Y), 0);
            double dz = Math.Max(Math.Max(Min.Z - camera.Z, camera.Z - Max.Z), 0);
            double distance = Math.Sqrt(dx * dx + dy * dy + dz * dz);
            return distance * originalDistance / originalWidth;
        }
    }
}
