using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace BELMETO.Models
{
    /// <summary>
    /// Cross sections through the octree below this node: the points inside the section's
    /// clipping box go to its OriginalPoints, in section coordinates (CrossSection.AddPoints).
    /// Each query returns false only when the worker is cancelled (args.Cancel is then set), and
    /// then adds no points.
    /// </summary>
    public partial class OctreeNode
    {
        public bool GetSectionPoints(ref CrossSection section, ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            double distance = double.MaxValue;
            CloudPoint closest = null;
            List<SectionPoint> points = new List<SectionPoint>();
            if (!CollectSectionPoints(section.ClippingBox, null, null, null, ref distance, ref closest, points, worker, args))
            {
                return false;
            }
            section.AddPoints(points);
            return true;
        }

        /// <summary>
        /// With an alignment, only the points whose chainage lies within half the box's sweep
        /// of the section's chainage are kept, so that the section follows a curved alignment.
        /// </summary>
        public bool GetSectionWithoutClosest(ref CrossSection section, ref BackgroundWorker worker, DoWorkEventArgs args, Alignment alignment = null)
        {
            List<SectionPoint> points = new List<SectionPoint>();
            double distance = double.MaxValue;
            CloudPoint closest = null;
            if (!CollectSectionPoints(section.ClippingBox, null, null, null, ref distance, ref closest, points, worker, args))
            {
                return false;
            }
            if (alignment != null)
            {
                List<Point3D> corners = section.ClippingBox.Points;
                double halfSweep = corners[0].DistanceTo(new Point3D(corners[1].X, corners[1].Y, corners[0].Z)) / 2;
                double chainage = section.Chainage;
                points = points.FindAll(p =>
                {
                    AlignmentVector5 vector = new AlignmentVector5();
                    return alignment.Horizontal.GetChainageAndOffset(new Point2D(p.X, p.Y), ref vector) && Math.Abs(vector.chainage - chainage) <= halfSweep;
                });
            }
            section.AddPoints(points);
            return true;
        }

        /// <summary>
        /// Also sets the section's ClosestPoint to the section point nearest the ray when it is
        /// nearer than distance, which shrinks to match.
        /// </summary>
        public bool GetSectionWithClosest(Ray ray, ref CrossSection section, ref double distance, ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            CloudPoint closest = null;
            List<SectionPoint> points = new List<SectionPoint>();
            if (!CollectSectionPoints(section.ClippingBox, null, null, ray, ref distance, ref closest, points, worker, args))
            {
                return false;
            }
            section.AddPoints(points);
            if (closest != null)
            {
                section.ClosestPoint = closest;
            }
            return true;
        }

        /// <summary>
        /// Only the points that the selection zones hold and no deselection zone holds.
        /// </summary>
        public bool GetSectionFromSelectionWithoutClosest(ref CrossSection section, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones,
            ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            double distance = double.MaxValue;
            CloudPoint closest = null;
            List<SectionPoint> points = new List<SectionPoint>();
            if (!CollectSectionPoints(section.ClippingBox, selectionZones, deselectionZones, null, ref distance, ref closest, points, worker, args))
            {
                return false;
            }
            section.AddPoints(points);
            return true;
        }

        public bool GetSectionFromSelectionWithClosest(Ray ray, ref CrossSection section, List<ZonePolygon> selectionZones, List<ZonePolygon> deselectionZones,
            ref double distance, ref BackgroundWorker worker, DoWorkEventArgs args)
        {
            CloudPoint closest = null;
            List<SectionPoint> points = new List<SectionPoint>();
            if (!CollectSectionPoints(section.ClippingBox, selectionZones, deselectionZones, ray, ref distance, ref closest, points, worker, args))
            {
                return false;
            }
            section.AddPoints(points);
            if (closest != null)
            {
                section.ClosestPoint = closest;
            }
            return true;
        }
    }
}
