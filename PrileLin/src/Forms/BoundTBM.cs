/*
 * Extends CommonPoint with a point ID, a transformed coordinate triple and chainage, offset and
 * height-difference values kept in its own fields. The control and world coordinate properties
 * have no storage of their own and pass straight through to the inherited Origin and Arbitrary
 * members.
 */
using BELMETO.Models;

namespace PrileLin.Forms
{
    /// <summary>
    /// Need to add a bounds class so we can use a CommonPoint for display and still keep track
    /// of chainage and offset and staff height differences
    /// </summary>
    public class BoundTBM : CommonPoint
    {
        /// <summary>
        /// All own numeric fields start at -999, so reading -999 from Chainage, Offset, HtDiff or a
        /// Transformed property means the value was never set.
        /// </summary>
        private double Ch = -999.0;
        private double Off = -999.0;
        private double Ht = -999.0;

        private double TransX = -999;
        private double TransY = -999;
        private double TransZ = -999;
        private string ID = "";

        public BoundTBM() : base() {}

        public string PointID { get { return this.ID; } set { this.ID = value; } }

        /// <summary>
        /// ControlX/Y/Z alias the inherited Origin coordinates, so setting ControlX changes
        /// OriginX.
        /// </summary>
        public double ControlX { get { return this.OriginX; } set { this.OriginX = value; } }
        public double ControlY { get { return this.OriginY; } set { this.OriginY = value; } }
        public double ControlZ { get { return this.OriginZ; } set { this.OriginZ = value; } }

        /// <summary>
        /// WorldX/Y/Z likewise alias the inherited Arbitrary coordinates.
        /// </summary>
        public double WorldX { get { return this.ArbitraryX; } set { this.ArbitraryX = value; } }
        public double WorldY { get { return this.ArbitraryY; } set { this.ArbitraryY = value; } }
        public double WorldZ { get { return this.ArbitraryZ; } set { this.ArbitraryZ = value; } }

        public double TransformedX { get { return this.TransX; } set { this.TransX = value; } }
        public double TransformedY { get { return this.TransY; } set { this.TransY = value; } }
        public double TransformedZ { get { return this.TransZ; } set { this.TransZ = value; } }

        public double Chainage    { get { return this.Ch; }  set { this.Ch = value; } }
        public double Offset      { get { return this.Off; } set { this.Off = value; } }
        public double HtDiff      { get { return this.Ht; }  set { this.Ht = value; } }
    }
}
