using System.Collections.Generic;
using BELMETO.Models;

namespace BELMETO.Services
{
    public static partial class OctreeInterop
    {
        /// <summary>
        /// Adds the filtered points inside the section's clipping box to its OriginalPoints, in
        /// section coordinates.
        /// </summary>
        public static void GetPointsFromFilter(List<CloudPoint> points, ref CrossSection section)
        {
            List<SectionPoint> inside = new List<SectionPoint>();
            foreach (CloudPoint point in points)
            {
                if (section.ClippingBox.IsInside(point.X, point.Y, point.Z))
                {
                    inside.Add(new SectionPoint(point.X, point.Y, point.Z, point.R, point.G, point.B, point.Intensity));
                }
            }
            section.AddPoints(inside);
        }
    }
}
