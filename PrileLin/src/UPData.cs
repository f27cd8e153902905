namespace BELMETO.Utilities
{
    /// <summary>
    /// Marker values for data that is not set.
    /// </summary>
    public static class UPData
    {
        /// <summary>
        /// A number that stands for "no value", such as a shape item without a chainage; it is
        /// shown as an empty entry.
        /// </summary>
        public const double NULLDATA = 1e20;
    }
}
