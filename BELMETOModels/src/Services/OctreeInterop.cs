using System.Collections.Generic;
using System.ComponentModel;
using BELMETO.Models;

namespace BELMETO.Services
{
    /// <summary>
    /// Picking points of an octree with a line of sight, and export file filters. The point
    /// picked is the one nearest the ray's line in front of its origin, the one nearer the
    /// origin when two are equally near.
    /// </summary>
    public static partial class OctreeInterop
    {
        /// <summary>
        /// The best candidate so far: its distance from the ray and along it.
        /// </summary>
        private class Pick
        {
            public double Distance = double.MaxValue;
            public double Along = double.MaxValue;
            public CloudPoint Point;

            public void Offer(Ray ray, CloudPoint point)
            {
                double distance = RayMaths.DistanceToRay(ray, point.X, point.Y, point.Z, out double along);
                if (along < 0)
                {
                    return;
                }
                if (distance < Distance || (distance == Distance && along < Along))
                {
                    Distance = distance;
                    Along = along;
                    Point = point;
                }
            }

            public bool Result(ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity)
            {
                if (Point == null)
                {
                    return false;
                }
                x = Point.X;
                y = Point.Y;
                z = Point.Z;
                r = Point.R;
                g = Point.G;
                b = Point.B;
                intensity = Point.Intensity;
                return true;
            }
        }

        /// <summary>
        /// Offers the points of the node and those below it whose boxes the ray passes near
        /// enough to hold a better point; with zones, only the points they select. False when
        /// the worker is cancelled.
        /// </summary>
        private static bool Search(OctreeNode node, Ray ray, Pick pick, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones,
            BackgroundWorker worker, DoWorkEventArgs args)
        {
            if (worker != null && worker.CancellationPending)
            {
                args.Cancel = true;
                return false;
            }
            if (!RayMaths.PassesNear(ray, node.Bounds, pick.Distance))
            {
                return true;
            }
            if (selectionZones == null || selectionZones.Exists(z => z.Bounds.Intersects3D(node.Bounds)))
            {
                foreach (CloudPoint point in node.LoadIntoStore())
                {
                    if (selectionZones == null || OctreeNode.IsSelected(point.X, point.Y, point.Z, selectionZones, deselectionZones))
                    {
                        pick.Offer(ray, point);
                    }
                }
            }
            foreach (OctreeNode child in node.Children)
            {
                if (child != null && !Search(child, ray, pick, selectionZones, deselectionZones, worker, args))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The cloud point nearest the ray; false when there is none.
        /// </summary>
        public static bool FindClosestPoint(Ray ray, Octree octree, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity)
        {
            Pick pick = new Pick();
            Search(octree.Root, ray, pick, null, null, null, null);
            return pick.Result(ref x, ref y, ref z, ref r, ref g, ref b, ref intensity);
        }

        /// <summary>
        /// As FindClosestPoint; false, with args.Cancel set, when the worker is cancelled.
        /// </summary>
        public static bool FindClosestPoint(Ray ray, Octree octree, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity,
            ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            Pick pick = new Pick();
            return Search(octree.Root, ray, pick, null, null, worker, args) && pick.Result(ref x, ref y, ref z, ref r, ref g, ref b, ref intensity);
        }

        /// <summary>
        /// The selected point nearest the ray: octree points of the unfiltered selection zones,
        /// filtered points and picked points, none inside a deselection zone.
        /// </summary>
        public static bool FindClosePointFromSelection(Ray ray, List<CloudPoint> filteredPoints, List<CloudPoint> pickedPoints, List<ZonePolygon> selectionZones,
            List<ZonePolygon> deselectionZones, Octree octree, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity)
        {
            Pick pick = new Pick();
            SearchSelection(ray, pick, filteredPoints, pickedPoints, selectionZones, deselectionZones, octree, null, null);
            return pick.Result(ref x, ref y, ref z, ref r, ref g, ref b, ref intensity);
        }

        /// <summary>
        /// As the other overload, without picked points; false, with args.Cancel set, when the
        /// worker is cancelled.
        /// </summary>
        public static bool FindClosePointFromSelection(Ray ray, List<CloudPoint> filteredPoints, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones,
            Octree octree, ref double x, ref double y, ref double z, ref byte r, ref byte g, ref byte b, ref ushort intensity, ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            Pick pick = new Pick();
            return SearchSelection(ray, pick, filteredPoints, null, selectionZones, deselectionZones, octree, worker, args)
                && pick.Result(ref x, ref y, ref z, ref r, ref g, ref b, ref intensity);
        }

        private static bool SearchSelection(Ray ray, Pick pick, List<CloudPoint> filteredPoints, List<CloudPoint> pickedPoints, List<ZonePolygon> selectionZones,
            List<ZonePolygon> deselectionZones, Octree octree, BackgroundWorker worker, DoWorkEventArgs args)
        {
            foreach (List<CloudPoint> points in new[] { filteredPoints, pickedPoints })
            {
                foreach (CloudPoint point in points ?? new List<CloudPoint>())
                {
                    if (!deselectionZones.Exists(zone => zone.IsInside(point.X, point.Y, point.Z)))
                    {
                        pick.Offer(ray, point);
                    }
                }
            }
            List<ZonePolygon> zones = selectionZones.FindAll(zone => !zone.Filtered);
            return zones.Count == 0 || Search(octree.Root, ray, pick, zones, deselectionZones, worker, args);
        }

        /// <summary>
        /// The save-dialog filter for an export format.
        /// </summary>
        public static string GetOutputFilter(OutPutFormat format)
        {
            switch (format)
            {
                case OutPutFormat.BINARY:
                    return "Binary Points File (*.bin)|*.bin";
                case OutPutFormat.XYZ:
                    return "XYZ File (*.xyz)|*.xyz";
                default:
                    return "GPF File (*.gpf)|*.gpf";
            }
        }
    }
}
