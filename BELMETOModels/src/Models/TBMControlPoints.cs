using System.Collections.Generic;

namespace BELMETO.Models
{
    /// <summary>
    /// One tunnel-boring machine of the template file: its ID, its control points in the machine
    /// frame (origin at the cutter head, Y forward along the axis, X lateral, Z up) and its
    /// dimensions.
    /// </summary>
    public class TBMControlPoints
    {
        public string TBMID { get; set; } = "";
        public List<DTMPoint> Points { get; set; } = new List<DTMPoint>();

        /// <summary>
        /// Lateral and vertical offset of the shield centre from the alignment.
        /// </summary>
        public double CentreOffsetX { get; set; }
        public double CentreOffsetY { get; set; }
        public double ShieldRadius { get; set; }

        /// <summary>
        /// Alignment chainage at which the drive starts; tunnel chainages count from it.
        /// </summary>
        public double StartChainage { get; set; }

        /// <summary>
        /// Distance from the cutter head back to the rear reference point along the axis.
        /// </summary>
        public double TBMLength { get; set; }

        /// <summary>
        /// The control point with exactly this ID, or null.
        /// </summary>
        public DTMPoint GetPoint(string id)
        {
            if (id == null)
            {
                return null;
            }
            foreach (DTMPoint point in Points)
            {
                if (point.PointID == id)
                {
                    return point;
                }
            }
            return null;
        }
    }
}
