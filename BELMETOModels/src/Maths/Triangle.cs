using BELMETO.Models;

namespace BELMETO.Maths
{
    /// <summary>
    /// Plane triangle functions on plain coordinates.
    /// </summary>
    public static class Triangle
    {
        /// <summary>
        /// The centroid of the triangle.
        /// </summary>
        public static Point2D TriangleCentre(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            return new Point2D((x1 + x2 + x3) / 3, (y1 + y2 + y3) / 3);
        }
    }
}
