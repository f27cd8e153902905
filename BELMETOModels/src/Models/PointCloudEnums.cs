namespace BELMETO.Models
{
    /// <summary>
    /// How points are coloured, in the order of the options dialog's lists.
    /// </summary>
    public enum ColorType
    {
        RGB,
        HeightMap,
        GrayScale,
        Intensity,
        Clearance
    }

    /// <summary>
    /// What a scene shows: the whole cloud (ORIGINAL; BASIC and POINTCLOUD are older names of
    /// the same value), the selection, a cross section, or a terrain model (DEFAULT).
    /// </summary>
    public enum SceneType
    {
        DEFAULT,
        ORIGINAL,
        SELECTION,
        CROSSSECTION,
        BASIC = ORIGINAL,
        POINTCLOUD = ORIGINAL
    }

    public enum OutPutFormat
    {
        GPF,
        BINARY,
        XYZ
    }

    /// <summary>
    /// The file types offered when a point cloud is opened, imported or merged; LAZ stands for
    /// the list of every type.
    /// </summary>
    public enum PointCloudFileFormat
    {
        ALL,
        ASCII,
        E57,
        LAS,
        LAZ
    }

    /// <summary>
    /// Grid filters: one point per square column (2D), per cube (3D) or per box of its own X, Y
    /// and Z sizes (custom).
    /// </summary>
    public enum FilterType
    {
        FILTER2D,
        FILTER3D,
        FILTERCUSTOM
    }

    /// <summary>
    /// What a cross-section view cuts through.
    /// </summary>
    public enum CrossSectionType
    {
        PointCloud,
        DTM
    }

    /// <summary>
    /// How the ASCII import dialog was left.
    /// </summary>
    public enum AsciiImport
    {
        CANCEL
    }
}
