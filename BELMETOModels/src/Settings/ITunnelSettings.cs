namespace BELMETO.Settings
{
    /// <summary>
    /// The program's tunnel settings, as the cross-section calculations read them.
    /// </summary>
    public interface ITunnelSettings
    {
        /// <summary>
        /// How sections are fitted: a BestFitMethod code (Circle, Points, None).
        /// </summary>
        int BestFitMethod { get; }

        /// <summary>
        /// True to fit sideways only: a best-fit circle keeps its centre at the design tunnel
        /// axis level, and a fitted design shape is not moved up or down.
        /// </summary>
        bool HoldVerticalAlignment { get; }

        /// <summary>
        /// True to smooth a section's outline before its clearances are worked out: its points
        /// are averaged over arcs of StepSize.
        /// </summary>
        bool ApplyCurveFitting { get; }

        /// <summary>
        /// The step (m) at which shapes are cut into points for drawing and calculating.
        /// </summary>
        double StepSize { get; }

        /// <summary>
        /// Points farther than this (m) from the design shape are left out of a section's
        /// calculations; 1e20 leaves none out.
        /// </summary>
        double ExcludeClearences { get; }

        /// <summary>
        /// The distance between the rail centres (m), which turns cant into an angle.
        /// </summary>
        double Gauge { get; }
    }
}
