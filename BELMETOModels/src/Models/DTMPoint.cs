using System;
using System.Collections.Generic;
using System.Linq;

namespace BELMETO.Models
{
    /// <summary>
    /// A point of a DTM, with the features and triangles it belongs to. The back-lists are null
    /// while empty; the features and triangles keep them in step.
    /// </summary>
    public class DTMPoint : Point3D
    {
        public PointType Type { get; set; }
        public string PointID { get; set; }
        public string PointLabel { get; set; }
        public string[] Notes { get; set; }
        public List<Triangle> Triangles { get; set; }
        public List<PointFeatureCollection> PointFeatures { get; set; }
        public List<LineFeatureItem> LineFeatures { get; set; }
        public List<CADLineFeatureItem> CADFeatures { get; set; }

        public DTMPoint()
        {
            Type = PointType.Coordinate;
        }

        public DTMPoint(double x, double y, double z) : base(x, y, z)
        {
            Type = PointType.Coordinate;
        }

        public void RemoveTriangle(Triangle triangle)
        {
            Triangles = Triangle.Remove(Triangles, triangle);
        }

        /// <summary>
        /// Adds the point features of this point to the list, each once.
        /// </summary>
        public void GetPointFeatures(ref List<PointFeatureCollection> features)
        {
            AddMissing(PointFeatures, features);
        }

        /// <summary>
        /// Adds the line features of this point's strings and CAD segments to the list, each once.
        /// </summary>
        public void GetLineFeatures(ref List<LineFeatureCollection> features)
        {
            AddMissing(LineFeatures?.Select(item => item.FeatureCollection), features);
            AddMissing(CADFeatures?.Select(item => item.FeatureCollection), features);
        }

        /// <summary>
        /// Adds the surfaces of this point's triangles to the list, each once.
        /// </summary>
        public void GetSurfaces(ref List<TriangleSurface> surfaces)
        {
            AddMissing(Triangles?.Select(triangle => triangle.Surface), surfaces);
        }

        private static void AddMissing<T>(IEnumerable<T> items, List<T> list)
        {
            if (items == null)
            {
                return;
            }
            foreach (T item in items)
            {
                if (item != null && !list.Contains(item))
                {
                    list.Add(item);
                }
            }
        }

        /// <summary>
        /// A copy of the point with its type and values, without features or triangles.
        /// </summary>
        public DTMPoint DeepCopy()
        {
            DTMPoint copy = (DTMPoint)MemberwiseClone();
            copy.Notes = (string[])Notes?.Clone();
            copy.Triangles = null;
            copy.PointFeatures = null;
            copy.LineFeatures = null;
            copy.CADFeatures = null;
            return copy;
        }
    }

    /// <summary>
    /// A point measured from an instrument setup: horizontal circle reading and zenith angle in
    /// radians, slope distance and target height.
    /// </summary>
    public class ObservationPoint : DTMPoint
    {
        public double HCR { get; set; }
        public double VCR { get; set; }
        public double SD { get; set; }
        public double TargetHeight { get; set; }

        public ObservationPoint()
        {
            Type = PointType.Observation;
        }

        /// <summary>
        /// Reduces the observation to X, Y and Z from the setup's station and orientation.
        /// </summary>
        public void ReduceCoordinate(StationSetup setup)
        {
            if (setup == null)
            {
                return;
            }
            double bearing = HCR + setup.Orientation;
            double horizontal = SD * Math.Sin(VCR);
            X = setup.StationX + horizontal * Math.Sin(bearing);
            Y = setup.StationY + horizontal * Math.Cos(bearing);
            Z = setup.StationZ + setup.InstrumentHeight + SD * Math.Cos(VCR) - TargetHeight;
        }

        /// <summary>
        /// Works the observation out from X, Y and Z: the reverse of ReduceCoordinate.
        /// </summary>
        public void ConvertXYZToObs(StationSetup setup)
        {
            if (setup == null)
            {
                return;
            }
            double dx = X - setup.StationX;
            double dy = Y - setup.StationY;
            double dz = Z - (setup.StationZ + setup.InstrumentHeight) + TargetHeight;
            double horizontal = Math.Sqrt(dx * dx + dy * dy);
            HCR = StationSetup.Normalise(Math.Atan2(dx, dy) - setup.Orientation);
            VCR = Math.Atan2(horizontal, dz);
            SD = Math.Sqrt(horizontal * horizontal + dz * dz);
        }
    }

    /// <summary>
    /// The observation to the reference station (backsight), which orients its setup.
    /// </summary>
    public class ReferenceObservation : ObservationPoint
    {
        public StationSetup StationSetup { get; set; }

        public ReferenceObservation()
        {
            Type = PointType.ReferenceObservation;
        }
    }

    /// <summary>
    /// An orientation given directly: HCR is the angle added to the circle readings of its setup.
    /// </summary>
    public class AzimuthCorrection : DTMPoint
    {
        public double HCR { get; set; }
        public StationSetup StationSetup { get; set; }

        public AzimuthCorrection()
        {
            Type = PointType.AzimuthCorrection;
        }
    }

    /// <summary>
    /// An occupied or reference station. ObjectHeight is the instrument height on an occupied
    /// station and the target height on a reference station.
    /// </summary>
    public class StationPoint : DTMPoint
    {
        public double ObjectHeight { get; set; }
        public StationSetup StationSetup { get; set; }

        public StationPoint()
        {
            Type = PointType.OccupiedStation;
        }
    }
}
