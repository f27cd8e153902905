namespace BELMETO.Models
{
    /// <summary>
    /// Indexes into the licence flags read from the dongle, in their order there: point cloud,
    /// DTM, cross section, tunnel (0-3), then the TBM check as the fifth, optional value.
    /// </summary>
    public enum Permission
    {
        TBM_Control = 4
    }
}
