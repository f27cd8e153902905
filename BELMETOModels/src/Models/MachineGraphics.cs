namespace BELMETO.Models
{
    /// <summary>
    /// Where the machine is drawn in the deviation view: the front and rear of the axis and the
    /// top, bottom, left and right marks around the rear, as deviations (X horizontal, Y
    /// vertical) from the tunnel axis.
    /// </summary>
    public class MachineGraphics
    {
        public Point2D FrontVector { get; set; } = new Point2D();
        public Point2D RearVector { get; set; } = new Point2D();
        public Point2D TopVector { get; set; } = new Point2D();
        public Point2D BottomVector { get; set; } = new Point2D();
        public Point2D LeftVector { get; set; } = new Point2D();
        public Point2D RightVector { get; set; } = new Point2D();
    }
}
