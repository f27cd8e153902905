using BELMETO.Models;

namespace BELMETO.Settings
{
    /// <summary>
    /// The program's tunnel settings, as the cross-section calculations read them.
    /// </summary>
    public class TunnelSettings
    {
        /// <summary>
        /// How sections are fitted: a BestFitMethod code (Circle, Points, None).
        /// </summary>
        public int BestFitMethod { get; set; } = Models.BestFitMethod.Circle;

        /// <summary>
        /// True to fit sideways only: a best-fit circle keeps its centre at the design tunnel
        /// axis level, and a fitted design shape is not moved up or down.
        /// </summary>
        public bool HoldVerticalAlignment { get; set; }

        /// <summary>
        /// True to smooth a section's outline before its clearances are worked out: its points
        /// are averaged over arcs of StepSize.
        /// </summary>
        public bool ApplyCurveFitting { get; set; }

        /// <summary>
        /// The step (m) at which shapes are cut into points for drawing and calculating.
        /// </summary>
        public double StepSize { get; set; }

        /// <summary>
        /// Points farther than this (m) from the design shape are left out of a section's
        /// calculations; 1e20 leaves none out.
        /// </summary>
        public double ExcludeClearences { get; set; } = 1e20;

        /// <summary>
        /// The distance between the rail centres (m), which turns cant into an angle.
        /// </summary>
        public double Gauge { get; set; }
    }
}
