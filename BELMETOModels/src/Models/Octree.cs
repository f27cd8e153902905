using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using BELMETO.Models.Rendering;
using BELMETO.Services.OldFileVersions;

namespace BELMETO.Models
{
    /// <summary>
    /// An octree project: the .nrgpc file (FilePath) holding the octree's state, and the work
    /// folder (WorkDir, by default the folder of the project's name beside it) holding the node
    /// files under data\r. OffsetBounds is the cube the nodes divide, TightBounds the extent of
    /// the points. Projects of the older .pc/.js kind are read from their cloud file and node
    /// hierarchy files instead, and saved as a .nrgpc beside them.
    /// </summary>
    public class Octree : Datasource
    {
        private const string ProjectHeader = "NRGPC 1";

        /// <summary>
        /// Opens a .nrgpc project; LoadStateFromDisk reads it.
        /// </summary>
        public Octree(string filePath)
        {
            FilePath = filePath;
            Name = Path.GetFileName(filePath);
            WorkDir = Path.Combine(Path.GetDirectoryName(filePath), Path.GetFileNameWithoutExtension(filePath)) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Opens an older project whose octree lies in octreePath; file is its .pc or .js file.
        /// </summary>
        public Octree(string octreePath, string name, string file)
        {
            WorkDir = octreePath;
            Name = name;
            FilePath = file;
        }

        public string WorkDir { get; set; }
        public IntensityConverter IntensityConverter { get; set; } = new IntensityConverter();
        public Bounds TightBounds { get; internal set; } = new Bounds();
        public Bounds OffsetBounds { get; internal set; } = new Bounds();
        public double Scale { get; internal set; } = 0.001;

        /// <summary>
        /// Spacing of the root's points; each level halves it.
        /// </summary>
        public double Spacing { get; internal set; }

        /// <summary>
        /// Points read when the project was built, and points it holds.
        /// </summary>
        public long NumPoints { get; internal set; }
        public long NumAccepted { get; internal set; }
        public OctreeNode Root { get; internal set; }

        /// <summary>
        /// Levels per node-hierarchy folder in older projects; 0 keeps all node files in
        /// data\r.
        /// </summary>
        internal int HierarchyStepSize { get; set; }

        public List<OctreeNode> LoadedNodes { get; set; } = new List<OctreeNode>();
        public List<OctreeNode> SelectedLoadedNodes { get; set; } = new List<OctreeNode>();

        /// <summary>
        /// Nodes with deletions not yet saved.
        /// </summary>
        public List<OctreeNode> ModifiedNodes { get; set; } = new List<OctreeNode>();

        public Dictionary<object, List<OctreeNode>> SceneNodes { get; set; } = new Dictionary<object, List<OctreeNode>>();
        public Dictionary<object, List<(OctreeNode, RenderItem)>> SelectedSceneNodes { get; set; } = new Dictionary<object, List<(OctreeNode, RenderItem)>>();

        public bool PointsDeleted
        {
            get { return ModifiedNodes.Count > 0; }
        }

        /// <summary>
        /// Folder of a node's file below data\r: one folder per HierarchyStepSize digits of its
        /// name, none for the first levels.
        /// </summary>
        internal string HierarchyFolder(string name)
        {
            string folder = "";
            if (HierarchyStepSize > 0)
            {
                string digits = name.Substring(1);
                for (int i = 0; i < digits.Length / HierarchyStepSize; i++)
                {
                    folder = Path.Combine(folder, digits.Substring(i * HierarchyStepSize, HierarchyStepSize));
                }
            }
            return folder;
        }

        /// <summary>
        /// Reads the project's state and builds the node tree.
        /// </summary>
        public void LoadStateFromDisk()
        {
            if (FilePath.EndsWith(".nrgpc", StringComparison.OrdinalIgnoreCase))
            {
                ReadProject();
            }
            else
            {
                ReadOlderProject();
            }
        }

        private static string Format(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string Format(Bounds bounds)
        {
            return string.Join(" ", new[] { bounds.Min.X, bounds.Min.Y, bounds.Min.Z, bounds.Max.X, bounds.Max.Y, bounds.Max.Z }.Select(Format));
        }

        private static Bounds ParseBounds(string text)
        {
            double[] v = text.Split(' ').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new Bounds(new Point3D(v[0], v[1], v[2]), new Point3D(v[3], v[4], v[5]));
        }

        /// <summary>
        /// Reads a .nrgpc file: the header line, key=value lines, then after "Nodes=n" one line
        /// "name pointCount" per node, each parent before its children.
        /// </summary>
        private void ReadProject()
        {
            string[] lines = File.ReadAllLines(FilePath);
            if (lines.Length == 0 || lines[0] != ProjectHeader)
            {
                throw new InvalidDataException("Not an octree project file: " + FilePath);
            }
            Dictionary<string, string> values = new Dictionary<string, string>();
            int index = 1;
            while (index < lines.Length && !lines[index].StartsWith("Nodes=", StringComparison.Ordinal))
            {
                int split = lines[index].IndexOf('=');
                if (split > 0)
                {
                    values[lines[index].Substring(0, split)] = lines[index].Substring(split + 1);
                }
                index++;
            }
            if (index >= lines.Length)
            {
                throw new InvalidDataException("The octree project file has no node list: " + FilePath);
            }
            string workDir = values["WorkDir"];
            WorkDir = (Path.IsPathRooted(workDir) ? workDir : Path.Combine(Path.GetDirectoryName(FilePath), workDir)) + Path.DirectorySeparatorChar;
            HierarchyStepSize = int.Parse(values["HierarchyStepSize"], CultureInfo.InvariantCulture);
            Scale = double.Parse(values["Scale"], CultureInfo.InvariantCulture);
            Spacing = double.Parse(values["Spacing"], CultureInfo.InvariantCulture);
            TightBounds = ParseBounds(values["TightBounds"]);
            OffsetBounds = ParseBounds(values["OffsetBounds"]);
            NumPoints = long.Parse(values["NumPoints"], CultureInfo.InvariantCulture);
            NumAccepted = long.Parse(values["NumAccepted"], CultureInfo.InvariantCulture);

            int count = int.Parse(lines[index].Substring("Nodes=".Length), CultureInfo.InvariantCulture);
            Dictionary<string, OctreeNode> nodes = new Dictionary<string, OctreeNode>();
            Root = null;
            for (int i = index + 1; i <= index + count; i++)
            {
                string[] parts = lines[i].Split(' ');
                OctreeNode node = new OctreeNode(this, parts[0]) { NumPoints = long.Parse(parts[1], CultureInfo.InvariantCulture) };
                nodes[node.Name] = node;
                if (node.Level == 0)
                {
                    Root = node;
                }
                else
                {
                    nodes[node.Name.Substring(0, node.Name.Length - 1)].Children[node.Name[node.Name.Length - 1] - '0'] = node;
                }
            }
            if (Root == null)
            {
                throw new InvalidDataException("The octree project file has no root node: " + FilePath);
            }
        }

        /// <summary>
        /// Reads an older project: the cloud file for the state, the node hierarchy files
        /// (data\r\...\name.hrc) for the nodes.
        /// </summary>
        private void ReadOlderProject()
        {
            PointCloudFile cloud = Helpers.ReadPointCloudFile(FilePath);
            OffsetBounds = cloud.BoundingBox;
            TightBounds = cloud.TightBoundingBox ?? cloud.BoundingBox;
            Scale = cloud.Scale;
            Spacing = cloud.Spacing;
            HierarchyStepSize = cloud.HierarchyStepSize;
            NumPoints = cloud.Points;
            NumAccepted = cloud.Points;
            Root = new OctreeNode(this, "r");
            ReadHierarchy(Root);
        }

        /// <summary>
        /// Reads the hierarchy file of a node: 5-byte records (child mask, UInt32 point count)
        /// for the node and then, breadth first, its descendants down to HierarchyStepSize levels
        /// below it; the nodes of that last level have hierarchy files of their own.
        /// </summary>
        private void ReadHierarchy(OctreeNode start)
        {
            string path = Path.Combine(WorkDir, "data", "r", HierarchyFolder(start.Name), start.Name + ".hrc");
            if (!File.Exists(path))
            {
                return;
            }
            byte[] data = File.ReadAllBytes(path);
            List<(OctreeNode Node, byte Mask)> queue = new List<(OctreeNode Node, byte Mask)>();
            if (data.Length < 5)
            {
                return;
            }
            start.NumPoints = BitConverter.ToUInt32(data, 1);
            queue.Add((start, data[0]));
            int offset = 5;
            for (int i = 0; i < queue.Count && offset + 5 <= data.Length; i++)
            {
                for (int child = 0; child < 8 && offset + 5 <= data.Length; child++)
                {
                    if ((queue[i].Mask & (1 << child)) != 0)
                    {
                        OctreeNode node = new OctreeNode(this, queue[i].Node.Name + child) { NumPoints = BitConverter.ToUInt32(data, offset + 1) };
                        queue[i].Node.Children[child] = node;
                        queue.Add((node, data[offset]));
                        offset += 5;
                    }
                }
            }
            foreach ((OctreeNode node, byte mask) in queue)
            {
                if (HierarchyStepSize > 0 && mask != 0 && node.Level - start.Level == HierarchyStepSize && node.Children.All(c => c == null))
                {
                    ReadHierarchy(node);
                }
            }
        }

        /// <summary>
        /// Keeps pending deletions and writes the project file: FilePath for a .nrgpc project,
        /// a .nrgpc beside the old file (which becomes FilePath) for an older project.
        /// </summary>
        public void SaveFile()
        {
            foreach (OctreeNode node in ModifiedNodes)
            {
                node.CloseTemporaryNode(true);
            }
            ModifiedNodes = new List<OctreeNode>();

            List<OctreeNode> nodes = new List<OctreeNode>();
            Root?.GetAllNodes(ref nodes);
            NumAccepted = nodes.Sum(n => n.NumPoints);

            if (!FilePath.EndsWith(".nrgpc", StringComparison.OrdinalIgnoreCase))
            {
                FilePath = Path.ChangeExtension(FilePath, ".nrgpc");
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            string workDir = Path.GetFullPath(WorkDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            if (string.Equals(workDir, folder, StringComparison.OrdinalIgnoreCase))
            {
                workDir = ".";
            }
            else if (workDir.StartsWith(folder + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
            {
                workDir = workDir.Substring(folder.Length + 1);
            }

            StringBuilder text = new StringBuilder();
            text.AppendLine(ProjectHeader);
            text.AppendLine("WorkDir=" + workDir);
            text.AppendLine("HierarchyStepSize=" + HierarchyStepSize.ToString(CultureInfo.InvariantCulture));
            text.AppendLine("Scale=" + Format(Scale));
            text.AppendLine("Spacing=" + Format(Spacing));
            text.AppendLine("TightBounds=" + Format(TightBounds));
            text.AppendLine("OffsetBounds=" + Format(OffsetBounds));
            text.AppendLine("NumPoints=" + NumPoints.ToString(CultureInfo.InvariantCulture));
            text.AppendLine("NumAccepted=" + NumAccepted.ToString(CultureInfo.InvariantCulture));
            text.AppendLine("Nodes=" + nodes.Count.ToString(CultureInfo.InvariantCulture));
            foreach (OctreeNode node in nodes)
            {
                text.AppendLine(node.Name + " " + node.NumPoints.ToString(CultureInfo.InvariantCulture));
            }
            File.WriteAllText(FilePath, text.ToString());
        }
    }
}
