using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using BELMETO.Models;

namespace BELMETO.Services.OldFileVersions
{
    /// <summary>
    /// The cloud file of an older point-cloud project (.pc or .js): a JSON object naming the
    /// octree folder ("octreeDir", holding r\ with the node files), the point count, the cube
    /// ("boundingBox") and point extent ("tightBoundingBox") as lx, ly, lz, ux, uy, uz, the
    /// root spacing, the coordinate scale and the levels per hierarchy folder. Its points must
    /// be stored as POSITION_CARTESIAN, COLOR_PACKED and INTENSITY, the 18-byte records of the
    /// octree nodes.
    /// </summary>
    public class PointCloudFile
    {
        private static readonly string[] Attributes = { "POSITION_CARTESIAN", "COLOR_PACKED", "INTENSITY" };

        public string FilePath { get; }
        public string OctreeDir { get; }
        public long Points { get; }
        public Bounds BoundingBox { get; }
        public Bounds TightBoundingBox { get; }
        public double Spacing { get; }
        public double Scale { get; }
        public int HierarchyStepSize { get; }

        /// <summary>
        /// Reads the cloud file; InvalidDataException when it is not one or stores other point
        /// attributes.
        /// </summary>
        public PointCloudFile(string path)
        {
            FilePath = path;
            Dictionary<string, object> cloud;
            try
            {
                cloud = new JavaScriptSerializer().DeserializeObject(File.ReadAllText(path)) as Dictionary<string, object>;
            }
            catch (ArgumentException ex)
            {
                throw new InvalidDataException("Not a point cloud file: " + path, ex);
            }
            if (cloud == null || !cloud.ContainsKey("boundingBox"))
            {
                throw new InvalidDataException("Not a point cloud file: " + path);
            }
            if (cloud.TryGetValue("pointAttributes", out object attributes)
                && !(attributes is IEnumerable list && list.Cast<object>().Select(a => a as string).SequenceEqual(Attributes)))
            {
                throw new InvalidDataException("The point cloud stores point attributes that cannot be read: " + path);
            }
            OctreeDir = cloud.TryGetValue("octreeDir", out object dir) ? (string)dir : "data";
            Points = cloud.TryGetValue("points", out object points) ? System.Convert.ToInt64(points, CultureInfo.InvariantCulture) : 0;
            BoundingBox = ReadBox(cloud["boundingBox"]);
            TightBoundingBox = cloud.TryGetValue("tightBoundingBox", out object tight) ? ReadBox(tight) : null;
            Spacing = System.Convert.ToDouble(cloud["spacing"], CultureInfo.InvariantCulture);
            Scale = System.Convert.ToDouble(cloud["scale"], CultureInfo.InvariantCulture);
            HierarchyStepSize = cloud.TryGetValue("hierarchyStepSize", out object step) ? System.Convert.ToInt32(step, CultureInfo.InvariantCulture) : 0;
        }

        private static Bounds ReadBox(object value)
        {
            Dictionary<string, object> box = (Dictionary<string, object>)value;
            Func<string, double> get = key => System.Convert.ToDouble(box[key], CultureInfo.InvariantCulture);
            return new Bounds(new Point3D(get("lx"), get("ly"), get("lz")), new Point3D(get("ux"), get("uy"), get("uz")));
        }

        /// <summary>
        /// The project as the current version opens it: OctreePath is the folder that holds
        /// the octree folder.
        /// </summary>
        public OctreeFile ToNewPointCloudFile()
        {
            string octreeDir = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(FilePath)), OctreeDir);
            return new OctreeFile(Path.GetDirectoryName(octreeDir.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)));
        }
    }
}
