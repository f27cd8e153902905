using System;
using System.IO;
using System.Linq;

namespace BELMETO.Services
{
    public static class FileExtensions
    {
        /// <summary>
        /// Free bytes available to the user on the drive (or mounted volume) that holds the path.
        /// </summary>
        public static long GetFreeSpaceOnDrive(this string path)
        {
            string full = Path.GetFullPath(path);
            DriveInfo drive = DriveInfo.GetDrives()
                .Where(d => d.IsReady && full.StartsWith(d.RootDirectory.FullName, StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(d => d.RootDirectory.FullName.Length)
                .First();
            return drive.AvailableFreeSpace;
        }
    }
}
