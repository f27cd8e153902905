using System;
using System.IO;

namespace BELMETO.Models
{
    /// <summary>
    /// A model that is loaded from, and saved to, a file.
    /// </summary>
    public abstract class Datasource
    {
        public string Name { get; set; }
        public string FilePath { get; set; }
        public bool SaveRequired { get; set; }

        public virtual bool IsEmpty
        {
            get { return false; }
        }

        /// <summary>
        /// True for the same instance, or for two models loaded from the same file.
        /// </summary>
        public bool IsTheSameAs(Datasource other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            if (string.IsNullOrEmpty(FilePath) || string.IsNullOrEmpty(other.FilePath))
            {
                return false;
            }
            return string.Equals(Path.GetFullPath(FilePath), Path.GetFullPath(other.FilePath), StringComparison.OrdinalIgnoreCase);
        }
    }
}
