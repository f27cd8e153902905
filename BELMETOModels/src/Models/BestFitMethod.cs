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

    /// <summary>
    /// The report's names for the BestFitMethod codes.
    /// </summary>
    public enum BestFitOption
    {
        CircleFitting = BestFitMethod.Circle,
        PointFitting = BestFitMethod.Points
    }

    /// <summary>
    /// The section results' names for the BestFitMethod codes.
    /// </summary>
    public enum TunnelingBestFitMethod
    {
        CircularAxisStation = BestFitMethod.Circle,
        BestFitShape = BestFitMethod.Points
    }
}
