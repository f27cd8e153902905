using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BELMETO.Models.OctreeStructures
{
    /// <summary>
    /// Thins the selected points of an octree (those in a selection zone and in no deselection
    /// zone) to one point per grid cell: the point nearest the cell's centre. The 2D filter's
    /// cells are square columns of side arguments[0], the 3D filter's cubes of side
    /// arguments[0], the custom filter's boxes of sides arguments[0], [1] and [2] in X, Y and Z;
    /// a custom side of 0 does not divide that axis.
    /// </summary>
    public class GridFilter
    {
        private readonly Octree octree;
        private readonly double[] cellSize;
        private readonly List<ZonePolygon> selectionZones;
        private readonly List<ZonePolygon> deselectionZones;

        public GridFilter(FilterType type, Octree octree, double[] arguments, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones)
        {
            this.octree = octree;
            this.selectionZones = selectionZones;
            this.deselectionZones = deselectionZones;
            switch (type)
            {
                case FilterType.FILTER2D:
                    cellSize = new[] { arguments[0], arguments[0], 0 };
                    break;
                case FilterType.FILTER3D:
                    cellSize = new[] { arguments[0], arguments[0], arguments[0] };
                    break;
                default:
                    cellSize = new[] { arguments[0], arguments[1], arguments[2] };
                    break;
            }
        }

        /// <summary>
        /// Fills points with the thinned points. Cancelling the worker sets e.Cancel and leaves
        /// points as it was.
        /// </summary>
        public void DoFilter(ref List<CloudPoint> points, ref BackgroundWorker worker, ref DoWorkEventArgs e)
        {
            Dictionary<(long, long, long), (CloudPoint Point, double Distance)> cells = new Dictionary<(long, long, long), (CloudPoint Point, double Distance)>();
            List<OctreeNode> nodes = new List<OctreeNode>();
            octree.Root.GetAllNodes(ref nodes);
            foreach (OctreeNode node in nodes)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                if (!selectionZones.Exists(zone => zone.Bounds.Intersects3D(node.Bounds)))
                {
                    continue;
                }
                foreach (CloudPoint point in node.GetSelectedPoints(selectionZones, deselectionZones))
                {
                    double distance = 0;
                    long[] key = new long[3];
                    double[] value = { point.X, point.Y, point.Z };
                    for (int axis = 0; axis < 3; axis++)
                    {
                        if (cellSize[axis] > 0)
                        {
                            key[axis] = (long)Math.Floor(value[axis] / cellSize[axis]);
                            double offset = value[axis] - (key[axis] + 0.5) * cellSize[axis];
                            distance += offset * offset;
                        }
                    }
                    (long, long, long) cell = (key[0], key[1], key[2]);
                    if (!cells.TryGetValue(cell, out var kept) || distance < kept.Distance)
                    {
                        cells[cell] = (point, distance);
                    }
                }
            }
            points = new List<CloudPoint>(cells.Count);
            foreach (var kept in cells.Values)
            {
                points.Add(kept.Point);
            }
        }
    }
}
