namespace BELMETO.Models
{
    /// <summary>
    /// The codes of the ways a section is fitted (TunnelSettings.BestFitMethod): a least-squares
    /// circle, the design shape shifted onto the points, or no fit.
    /// </summary>
    public static class BestFitMethod
    {
        public const int Circle = 0;
        public const int Points = 1;
        public const int None = 2;
    }
}
