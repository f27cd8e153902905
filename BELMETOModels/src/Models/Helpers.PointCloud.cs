using BELMETO.Services.OldFileVersions;

namespace BELMETO.Models
{
    public static partial class Helpers
    {
        /// <summary>
        /// Reads the cloud file of an older point-cloud project (.pc or .js).
        /// </summary>
        public static PointCloudFile ReadPointCloudFile(string path)
        {
            return new PointCloudFile(path);
        }
    }
}
