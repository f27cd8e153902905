using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using BELMETO.Models.Rendering;

namespace BELMETO.Models
{
    /// <summary>
    /// A node of an octree project. Its points lie in its node file, WorkDir\data\r\FilePath.bin,
    /// as 18-byte records: X, Y and Z as Int32 at bytes 0, 4 and 8 (value * Scale +
    /// OffsetBounds.Min of the octree), R, G and B at bytes 12 to 14, a spare byte, and the
    /// intensity as UInt16 at byte 16. A node of level L takes the points of its box that are at
    /// least Spacing (the root's spacing / 2^L) apart; the points between them go to the
    /// children, whose slots (index = 4 for the upper half in X + 2 in Y + 1 in Z) are null where
    /// no points are. After points are deleted the node reads from a temporary file beside its
    /// node file until CloseTemporaryNode keeps or drops the change.
    /// </summary>
    public partial class OctreeNode
    {
        internal const int RecordSize = 18;

        private bool modified;

        internal OctreeNode(Octree octree, string name)
        {
            Octree = octree;
            Name = name;
            Level = name.Length - 1;
            FilePath = Path.Combine(Octree.HierarchyFolder(name), name);
            Spacing = octree.Spacing / Math.Pow(2, Level);
            Bounds = BoundsOf(octree.OffsetBounds, name);
        }

        /// <summary>
        /// "r" for the root, then one digit per level: the child slot taken from the parent.
        /// </summary>
        public string Name { get; }
        public Octree Octree { get; }
        public int Level { get; }
        public Bounds Bounds { get; }
        public double Spacing { get; }
        public OctreeNode[] Children { get; } = new OctreeNode[8];

        /// <summary>
        /// The node file's path below WorkDir\data\r, without ".bin".
        /// </summary>
        public string FilePath { get; }

        internal long NumPoints { get; set; }

        public float[] Vertices { get; set; }
        public float[] Colors { get; set; }
        public bool IsRendered { get; set; }
        public bool IsSelectedRendered { get; set; }
        public SharedRenderItem RenderItem { get; set; }

        /// <summary>
        /// The cube of the node named: the octree's cube halved once per digit.
        /// </summary>
        private static Bounds BoundsOf(Bounds cube, string name)
        {
            Point3D min = new Point3D(cube.Min.X, cube.Min.Y, cube.Min.Z);
            Point3D size = cube.Size;
            for (int i = 1; i < name.Length; i++)
            {
                int index = name[i] - '0';
                size = size / 2;
                if ((index & 4) != 0)
                {
                    min.X += size.X;
                }
                if ((index & 2) != 0)
                {
                    min.Y += size.Y;
                }
                if ((index & 1) != 0)
                {
                    min.Z += size.Z;
                }
            }
            return new Bounds(min, min + size);
        }

        internal string DataPath
        {
            get { return Path.Combine(Octree.WorkDir, "data", "r", FilePath + ".bin"); }
        }

        private string TemporaryPath
        {
            get { return DataPath + ".tmp"; }
        }

        /// <summary>
        /// The file the node's points are read from: its node file, or the temporary file while
        /// deletions are pending.
        /// </summary>
        public string GetFullPath()
        {
            return modified ? TemporaryPath : DataPath;
        }

        private byte[] ReadData()
        {
            string path = GetFullPath();
            return File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
        }

        /// <summary>
        /// Decodes the record at the offset into world coordinates.
        /// </summary>
        private void Decode(byte[] data, int offset, out double x, out double y, out double z)
        {
            Point3D origin = Octree.OffsetBounds.Min;
            double scale = Octree.Scale;
            x = BitConverter.ToInt32(data, offset) * scale + origin.X;
            y = BitConverter.ToInt32(data, offset + 4) * scale + origin.Y;
            z = BitConverter.ToInt32(data, offset + 8) * scale + origin.Z;
        }

        /// <summary>
        /// All points of the node, in world coordinates.
        /// </summary>
        public List<CloudPoint> LoadIntoStore()
        {
            byte[] data = ReadData();
            List<CloudPoint> points = new List<CloudPoint>(data.Length / RecordSize);
            for (int offset = 0; offset + RecordSize <= data.Length; offset += RecordSize)
            {
                Decode(data, offset, out double x, out double y, out double z);
                points.Add(new CloudPoint(x, y, z, data[offset + 12], data[offset + 13], data[offset + 14], BitConverter.ToUInt16(data, offset + 16)));
            }
            return points;
        }

        /// <summary>
        /// True when the point lies in one of the selection zones and in none of the deselection
        /// zones.
        /// </summary>
        internal static bool IsSelected(double x, double y, double z, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones)
        {
            bool selected = false;
            foreach (ZonePolygon zone in selectionZones)
            {
                if (zone.IsInside(x, y, z))
                {
                    selected = true;
                    break;
                }
            }
            if (selected)
            {
                foreach (ZonePolygon zone in deselectionZones)
                {
                    if (zone.IsInside(x, y, z))
                    {
                        return false;
                    }
                }
            }
            return selected;
        }

        /// <summary>
        /// The node's points that lie in a selection zone and in no deselection zone.
        /// </summary>
        public List<CloudPoint> GetSelectedPoints(List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones)
        {
            List<CloudPoint> selected = new List<CloudPoint>();
            foreach (CloudPoint point in LoadIntoStore())
            {
                if (IsSelected(point.X, point.Y, point.Z, selectionZones, deselectionZones))
                {
                    selected.Add(point);
                }
            }
            return selected;
        }

        /// <summary>
        /// Fills Vertices and Colors with the points of the unfiltered selection zones that no
        /// deselection zone holds, X and Y taken relative to the centre of the model bounds and
        /// coloured by the colour type (heights against the octree's height range). Both stay
        /// null when no point is kept, when cancelled is set, or when the worker is cancelled on
        /// the way.
        /// </summary>
        public void LoadVertexData(ColorType colorType, Bounds modelBounds, bool cancelled, BackgroundWorker worker,
            List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones)
        {
            Vertices = null;
            Colors = null;
            if (cancelled)
            {
                return;
            }
            List<ZonePolygon> zones = selectionZones.FindAll(z => !z.Filtered && z.Bounds.Intersects3D(Bounds));
            if (zones.Count == 0)
            {
                return;
            }
            Point3D centre = modelBounds.Center;
            List<float> vertices = new List<float>();
            List<float> colors = new List<float>();
            byte[] data = ReadData();
            for (int offset = 0; offset + RecordSize <= data.Length; offset += RecordSize)
            {
                if (worker != null && worker.CancellationPending)
                {
                    return;
                }
                Decode(data, offset, out double x, out double y, out double z);
                if (!IsSelected(x, y, z, zones, deselectionZones))
                {
                    continue;
                }
                if (!PointColors.GetColor(colorType, z, data[offset + 12], data[offset + 13], data[offset + 14], BitConverter.ToUInt16(data, offset + 16),
                    Octree.TightBounds.Min.Z, Octree.TightBounds.Max.Z, Octree.IntensityConverter, out int r, out int g, out int b))
                {
                    continue;
                }
                vertices.Add((float)(x - centre.X));
                vertices.Add((float)(y - centre.Y));
                vertices.Add((float)z);
                colors.Add(r / 255f);
                colors.Add(g / 255f);
                colors.Add(b / 255f);
            }
            if (vertices.Count > 0)
            {
                Vertices = vertices.ToArray();
                Colors = colors.ToArray();
            }
        }

        /// <summary>
        /// Removes the points inside the box. The rest go to the node's temporary file, and the
        /// node joins the octree's ModifiedNodes; nothing changes when no point is inside.
        /// </summary>
        public void DeletePoints(ClippingBox box)
        {
            byte[] data = ReadData();
            MemoryStream kept = new MemoryStream(data.Length);
            int removed = 0;
            for (int offset = 0; offset + RecordSize <= data.Length; offset += RecordSize)
            {
                Decode(data, offset, out double x, out double y, out double z);
                if (box.IsInside(x, y, z))
                {
                    removed++;
                }
                else
                {
                    kept.Write(data, offset, RecordSize);
                }
            }
            if (removed == 0)
            {
                return;
            }
            File.WriteAllBytes(TemporaryPath, kept.ToArray());
            modified = true;
            lock (Octree.ModifiedNodes)
            {
                if (!Octree.ModifiedNodes.Contains(this))
                {
                    Octree.ModifiedNodes.Add(this);
                }
            }
        }

        /// <summary>
        /// Ends pending deletions: kept, the temporary file replaces the node file; otherwise it
        /// is dropped and the node reads its node file again.
        /// </summary>
        public void CloseTemporaryNode(bool keep)
        {
            if (!modified)
            {
                return;
            }
            if (keep)
            {
                File.Copy(TemporaryPath, DataPath, true);
                NumPoints = new FileInfo(DataPath).Length / RecordSize;
            }
            File.Delete(TemporaryPath);
            modified = false;
        }

        /// <summary>
        /// Adds this node and all below it.
        /// </summary>
        public void GetAllNodes(ref List<OctreeNode> nodes)
        {
            nodes.Add(this);
            foreach (OctreeNode child in Children)
            {
                child?.GetAllNodes(ref nodes);
            }
        }

        /// <summary>
        /// Adds this node and those below it whose boxes meet the bounds.
        /// </summary>
        public void GetNodesForBounds(Bounds bounds, ref List<OctreeNode> nodes)
        {
            if (!Bounds.Intersects3D(bounds))
            {
                return;
            }
            nodes.Add(this);
            foreach (OctreeNode child in Children)
            {
                child?.GetNodesForBounds(bounds, ref nodes);
            }
        }

        /// <summary>
        /// Walks the nodes whose boxes meet the clipping box and adds each point inside it to
        /// points; with selection zones given, only points that they select. With a ray, closest
        /// becomes the point nearest the ray when it is nearer than distance, which shrinks to
        /// match. False when the worker is cancelled (args.Cancel is then set).
        /// </summary>
        internal bool CollectSectionPoints(ClippingBox box, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones,
            Ray ray, ref double distance, ref CloudPoint closest, List<SectionPoint> points, BackgroundWorker worker, DoWorkEventArgs args)
        {
            if (worker.CancellationPending)
            {
                args.Cancel = true;
                return false;
            }
            if (!Bounds.Intersects3D(box.Bounds))
            {
                return true;
            }
            if (selectionZones == null || selectionZones.Exists(z => z.Bounds.Intersects3D(Bounds)))
            {
                foreach (CloudPoint point in LoadIntoStore())
                {
                    if (!box.IsInside(point.X, point.Y, point.Z)
                        || (selectionZones != null && !IsSelected(point.X, point.Y, point.Z, selectionZones, deselectionZones)))
                    {
                        continue;
                    }
                    points.Add(new SectionPoint(point.X, point.Y, point.Z, point.R, point.G, point.B, point.Intensity));
                    if (ray != null)
                    {
                        double d = RayMaths.DistanceToRay(ray, point.X, point.Y, point.Z, out double along);
                        if (along >= 0 && d < distance)
                        {
                            distance = d;
                            closest = point;
                        }
                    }
                }
            }
            foreach (OctreeNode child in Children)
            {
                if (child != null && !child.CollectSectionPoints(box, selectionZones, deselectionZones, ray, ref distance, ref closest, points, worker, args))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
