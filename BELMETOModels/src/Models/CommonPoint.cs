namespace BELMETO.Models
{
    /// <summary>
    /// A point known in two frames: the origin frame (the one the transformation maps from, such
    /// as a machine template) and an arbitrary frame (such as the survey), with the residual of the
    /// fit between them.
    /// </summary>
    public class CommonPoint
    {
        public double OriginX { get; set; }
        public double OriginY { get; set; }
        public double OriginZ { get; set; }
        public double ArbitraryX { get; set; }
        public double ArbitraryY { get; set; }
        public double ArbitraryZ { get; set; }
        public double ResidualX { get; set; }
        public double ResidualY { get; set; }
        public double ResidualZ { get; set; }
    }
}
