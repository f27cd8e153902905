/*
 * Kinds of file to work with: DTM, point cloud, or all.
 */
namespace PrileLin {
    public enum FileTypes {
        DTM,
        PointCloud,
        All
    }
}
