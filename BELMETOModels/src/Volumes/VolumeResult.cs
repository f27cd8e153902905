namespace BELMETO.Volumes
{
    /// <summary>
    /// Cut and fill volumes between two surfaces: cut where the first surface lies above the
    /// second, fill where it lies below.
    /// </summary>
    public class VolumeResult
    {
        public double Cut { get; set; }
        public double Fill { get; set; }
    }
}
