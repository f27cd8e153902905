/*
 * Holds the surveyed points of a model and keeps three derived structures in step with them:
 * station setups used to reduce observations to coordinates, point and line features read from
 * point labels against a features dictionary, and a triangle mesh built with TriangleNet. Grid
 * edits enter through UpdatePointFromGrid, which dispatches by point type, re-reduces observations
 * from the nearest earlier setup record, refreshes features and repairs the mesh locally. Removal
 * detaches features, retriangulates the hole and updates dependent setups. The order of Points
 * carries meaning, since setups and line strings are built by walking it, and LastTriSearched
 * caches the last triangle found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Resources;
using BELMETO;


namespace BELMETO.Models
{
    /// <summary>
    /// The model extends Datasource. Edits made through UpdatePointFromGrid and a rebuilt mesh set
    /// the inherited SaveRequired flag, while UpdateBounds and PointsToUpdate are left set for
    /// other code to act on after an edit.
    /// </summary>
    public class DTM : Datasource
    {
        /// <summary>
        /// the file where the features are stored.
        /// stored when loading the model, so the model grid can be updated from the feature file.
        /// </summary>
        public string FeaturesPath { get; private set; }
        /// <summary>
        /// List of points that make up the DTM model.
        /// </summary>
        public List<DTMPoint> Points { get; set; }
        /// <summary>
        /// list of instrument setups (TPS) saved in the points list of this instance ot the DTM class.
        /// </summary>
        public List<StationSetup> StationSetups { get; set; }
        /// <summary>
        /// Bounds of the mode in 3D coordinates.
        /// </summary>
        public Bounds Bounds { get; set; }
        /// <summary>
        /// features from the features file, grouped by the first character of their code.
        /// </summary>
        public Dictionary<char, List<Feature>> FeaturesDictionary { get; private set; }
        /// <summary>
        /// Dictionary with Line Features, determined when loading the file.
        /// The key is a string value representing the Feature Field Code;
        /// The Value if a class which contains a reference to its points
        /// </summary>
        public Dictionary<string, LineFeatureCollection> LineFeatures { get; set; }
        /// <summary>
        /// Dictionary with Point Features, determined when loading the file.
        /// The key is a string value representing the Feature Field Code;
        /// The Value if a class which contains a reference to its point
        /// </summary>
        public Dictionary<string, PointFeatureCollection> PointFeatures { get; set; }
        /// <summary>
        /// Surfaces group triangles. GetSurface creates entries on demand, so an index passed to it
        /// exists afterwards. The first surface it creates (ID 0) is not contoured, which makes
        /// level lookups and volumes ignore triangles placed on it.
        /// </summary>
        public List<TriangleSurface> Surfaces { get; set; }
        /// <summary>
        /// triangles that make up the DTM model.
        /// </summary>
        public List<Triangle> Triangles { get; set; }
        /// <summary>
        /// set when the bounds of the model need to be recalculated.
        /// </summary>
        public bool UpdateBounds { get; set; }

        /// <summary>
        /// sorted version of the points
        /// </summary>
        public List<DTMPoint> SortedPoints
        {
            get
            {
                // Until SortPoints has produced a list, or after it met a property it does not
                // sort by, the unsorted Points list itself is returned, so callers may get the
                // live list rather than a separate one.
                if (sortedPoints == null)
                {
                    return Points;
                }
                return sortedPoints;
            }
        }

        public Point3D ModelOffset
        {
            get 
            {
                // The offset is created on first read, so a null assigned through the setter is
                // replaced by a new Point3D the next time it is read.
                if (modelOffset == null)
                {
                    modelOffset = new Point3D();
                }
                return modelOffset;
            }
            set => modelOffset = value;
        }

        /// <summary>
        /// Receives the observation points whose coordinates were re-reduced after a setup changed
        /// or was removed. Entries are added without duplicates, and the list is reset to null only
        /// when it would otherwise end up empty.
        /// </summary>
        public  List<DTMPoint> PointsToUpdate { get; set; }

        public override bool IsEmpty
        {
            get
            {
                // A model counts as empty when it has no points or when every point is a
                // FalsePoint. For example three FalsePoints and nothing else give true, while
                // adding one coordinate point gives false.
                if (Points != null && Points.Count > 0)
                { 
                foreach(DTMPoint point in Points)
                    {
                        if (point.Type != PointType.FalsePoint)
                        {
                            return false;
                        }
                    }
                    return true;
                }
                return true;
            }
        }

        /////////////////////////////////////
        #region// The Constructor
        /// <summary>
        /// constructor
        /// </summary>
        public DTM()
        {
            // Every collection starts non-null so the other methods can iterate without checks.
            // FeaturesDictionary and FeaturesPath stay null until SetupFeatures runs, and the
            // feature methods return early while the dictionary is null.
            Points = new List<DTMPoint>();
            StationSetups = new List<StationSetup>();
            Bounds = new Bounds();
            LineFeatures = new Dictionary<string, LineFeatureCollection>();
            PointFeatures = new Dictionary<string, PointFeatureCollection>();
            Surfaces = new List<TriangleSurface>();
            Triangles = new List<Triangle>();
            ModelOffset = new Point3D();
            UpdateBounds = false;
            SaveRequired = false;
        }
        #endregion
        #region// Calcultes the volume with another model
        /// <summary>
        /// Sums, over this model's triangles on contoured surfaces, the cut and fill each triangle
        /// reports against the other model. Absolute values are added so that signs returned by
        /// Triangle.CalculateVolume cannot cancel: results (cut -2, fill 3) and (cut 1, fill 0)
        /// give Cut 3 and Fill 3. Each triangle's Surface is read without a null check. A null
        /// other model or triangle list returns the freshly constructed result.
        /// </summary>
        public BELMETO.Volumes.VolumeResult CalculateVolume(DTM othermodel)
        {
            BELMETO.Volumes.VolumeResult volume = new BELMETO.Volumes.VolumeResult();
            if ((Triangles != null) && (othermodel != null) && (othermodel.Triangles != null))
            {
                foreach (Triangle tri in Triangles)
                {
                    if (tri.Surface.Contour)
                    {
                        BELMETO.Volumes.VolumeResult result = tri.CalculateVolume(othermodel);
                        volume.Cut += Math.Abs(result.Cut);
                        volume.Fill += Math.Abs(result.Fill);
                    }  
                }
            }
            return volume;
        }
        #endregion
        /// <summary>
        /// Creates a list of station setups by interpreting the inforamtions 
        /// stored in the points contained within the Model.Points collection.
        /// </summary>
        public void GenerateStationSetups()
        {
            // The walk starts with a blank but updated setup so that observations met before any
            // occupied station still reduce against a setup object rather than null.
            StationSetup currentsetup = new StationSetup();
            currentsetup.UpdateStationSetup();
            // Setups are read from the order of Points: each record type changes the current
            // setup, and later observations reduce against whatever setup is current when they are
            // reached. New setups are appended to StationSetups; existing entries are kept.
            foreach (DTMPoint point in Points)
            {
                switch (point.Type)
                {
                    // An occupied station opens a fresh setup, which is not added to StationSetups
                    // until a reference observation or azimuth correction completes it.
                    case PointType.OccupiedStation:
                        // occupied station point found
                        currentsetup = new StationSetup();
                        if (point is StationPoint)
                        {
                            /// the new station setup starts from this occupied station
                            currentsetup.SetupOccupiedStation((StationPoint)point);
                        }
                        break;
                    case PointType.ReferenceStation:
                        // reference station point found
                        if (point is StationPoint)
                        {
                            // A reference station joins the current setup without registering it.
                            currentsetup.SetupReferenceStation((StationPoint)point);
                        }
                        break;
                    case PointType.ReferenceObservation:
                        // reference observation found
                        if (point is ReferenceObservation)
                        {
                            // A setup holds one reference observation, so a second one seen before
                            // a new occupied station starts another setup, which then borrows its
                            // stations from the previous setup below.
                            if (currentsetup.ReferenceObservation != null)
                            {
                                // reference observation already exists, need to start a new station
                                currentsetup = new StationSetup();
                            }

                            currentsetup.SetupReferenceObservation((ReferenceObservation)point);
                            // A setup missing its stations borrows them from the last setup added.
                            if ((currentsetup.OccupiedStation == null) || (currentsetup.ReferenceStation == null))
                            {
                                // Index of the last setup added; with an empty list it is -1 and
                                // nothing is borrowed. For example, after two setups column is 1.
                                int column = StationSetups.Count - 1;
                                if (column >= 0)
                                {
                                    StationSetup previous = StationSetups[column];
                                    if ((currentsetup.OccupiedStation == null) && (previous.OccupiedStation != null))
                                    {
                                        currentsetup.SetupOccupiedStation(previous.OccupiedStation);
                                    }
                                    if ((currentsetup.ReferenceStation == null) && (previous.ReferenceStation != null))
                                    {
                                        currentsetup.SetupReferenceStation(previous.ReferenceStation);
                                    }
                                }
                            }
                            ((ReferenceObservation)(point as ReferenceObservation)).ReduceCoordinate(currentsetup);
                            // The setup is registered only after the reference observation has
                            // been reduced against it, and it stays current so the observations
                            // that follow reduce against the same object.
                            StationSetups.Add(currentsetup);
                        }
                        break;
                    case PointType.AzimuthCorrection:
                        // Azimuth correction observation found
                        if (point is AzimuthCorrection)
                        {
                            // As with reference observations, a second azimuth correction on the
                            // current setup starts a new one. Only the occupied station is
                            // borrowed from the previous setup; the reference station is not
                            // copied here.
                            if (currentsetup.AzimuthCorrection != null)
                            {
                                // azimuth correction already exists, need to start a new station
                                currentsetup = new StationSetup();
                            }

                            currentsetup.SetupAzimuthCorrection((AzimuthCorrection)point);
                            if ((currentsetup.OccupiedStation == null))
                            {
                                int column = StationSetups.Count - 1;
                                if (column >= 0)
                                {
                                    StationSetup previous = StationSetups[column];
                                    if (previous.OccupiedStation != null)
                                    {
                                        currentsetup.SetupOccupiedStation(previous.OccupiedStation);
                                    }
                                }
                            }
                            StationSetups.Add(currentsetup);
                        }
                        break;
                    // Observations are reduced against the current setup without registering
                    // anything, so an observation's coordinate depends on the nearest setup record
                    // before it in Points.
                    case PointType.Observation:
                        // observation point found
                        if (point is ObservationPoint)
                        {
                            (point as ObservationPoint).ReduceCoordinate(currentsetup);
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Returns the first point in Points whose 3D distance from CheckPoint is below 0.001, or
        /// CheckPoint itself when none is that close, so callers tell a duplicate by reference
        /// comparison. For example (10, 10, 5) and (10.0005, 10, 5) are 0.0005 apart and count as
        /// duplicates. A CheckPoint already in Points is returned as its own duplicate unless an
        /// earlier point in the list is within 0.001.
        /// </summary>
        public DTMPoint FindDuplicate(DTMPoint CheckPoint)
        {
            foreach (DTMPoint point in Points)
            {
                double distance = Maths.Vector.Fn3DDistance(point.X, point.Y, point.Z, CheckPoint.X, CheckPoint.Y, CheckPoint.Z);
                if (distance < 0.001)
                {
                    ///
                    /// Duplicate Point Found
                    ///                    
                    return point;
                }
            }
            return CheckPoint;
        }


        /// <summary>
        /// sets up the features for the model
        /// </summary>
        /// <param name="featuresDictionary">The features dictionary created from interpeting the features file</param>
        /// <param name="featuresPath">The path of the featues file, used to update the grid from the feautures file</param>
        public void SetupFeatures(Dictionary<char, List<Feature>> featuresDictionary, string featuresPath)
        {
            // The dictionary is kept by reference, so the '@' entry added below is also seen
            // through the caller's dictionary.
            this.FeaturesPath = featuresPath;
            this.FeaturesDictionary = featuresDictionary;

            // '@' is the fallback point feature: AddPointFeature and InterpretFeatures put points
            // with empty labels or codes that no feature accepts under it, so it is created here
            // when the features file has none.
            if (this.FeaturesDictionary.ContainsKey('@') == false)
            {
                PointFeature safetyFeature = new PointFeature();
                safetyFeature.Code = "@";
                safetyFeature.FieldCode = "@";
                this.FeaturesDictionary.Add('@', new List<Feature>() { safetyFeature });
            }
        }
        /// <summary>
        /// Updates a point with a new value, and keeps the model up to date with those changes.
        /// </summary>
        /// <param name="pointIndex">point to update in the grid</param>
        /// <param name="newValue">The value as a string, which needs to be parsed</param>
        /// <param name="property">The property of the point that needs to be upated</param>
        /// <returns></returns>
        public bool UpdatePointFromGrid(int pointIndex, string newValue, PointProperties property)
        {
            // An index outside Points returns false with nothing changed.
            if ((pointIndex >= 0) && (pointIndex <= (Points.Count - 1)))
            {
                DTMPoint point = Points[pointIndex];
                // Point number, label and note edits set SaveRequired but mostly return false. The
                // return value reports changes that touch features or geometry, and only the label
                // path of coordinate and observation points returns the result of re-adding
                // features.
                if (property == PointProperties.PtNum)
                {
                    point.PointID = newValue;
                    SaveRequired = true;
                    return false;
                }
                if (property == PointProperties.Label)
                { 
                    // Only coordinate and observation points take part in features here. Their old
                    // features are torn down first, with updatePoint true so CAD codes on other
                    // points that target this point are stripped from those labels, and then the
                    // new label is read. RemovePointFeature fails only for a point not in Points.
                    if ((point.Type == PointType.Coordinate) ||
                        (point.Type == PointType.Observation) )
                    {
                        if (RemovePointFeature(point, true))
                        {
                            point.PointLabel = newValue;
                            SaveRequired = true;
                            return AddPointFeature(point);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Other point types keep the label as text only; no features are read from
                        // it.
                        point.PointLabel = newValue;
                        SaveRequired = true;
                        return false;
                    }
                }
                if (property == PointProperties.Notes1)
                {
                    // A missing or zero-length notes array is replaced by one slot; a longer array
                    // keeps its other entries.
                    if ((point.Notes == null) || (point.Notes.Length < 1))
                    {
                        point.Notes = new string[1];
                    }
                    point.Notes[0] = newValue;
                    SaveRequired = true;
                    return false;
                }
                if (property == PointProperties.Notes2)
                {
                    // The second note needs two slots: a null array gets two empty slots, a
                    // one-slot array is copied into a new two-slot array so the first note
                    // survives (notes {a} become {a, newValue}), and a zero-length array is
                    // replaced.
                    if (point.Notes == null)
                    {
                        point.Notes = new string[2];
                    }
                    else
                    {
                        if (point.Notes.Length == 1)
                        {
                            string notes1 = point.Notes[0];
                            point.Notes = new string[2];
                            point.Notes[0] = notes1;
                        }
                        else
                        {
                            if (point.Notes.Length < 2)
                            {
                                point.Notes = new string[2];
                            }
                        }
                    }
                    point.Notes[1] = newValue;
                    SaveRequired = true;
                    return false;
                }

                // The old coordinates are kept so the bounds can be checked against them and so
                // the mesh can be taken apart around the point's former position if it has to be
                // rebuilt.
                bool updated = false;
                double oldx = point.X;
                double oldy = point.Y;
                double oldz = point.Z;
                switch(point.Type)
                {
                    case PointType.FalsePoint:
                        // UpdateFalsePoint takes the point by reference because a measurement edit
                        // replaces the list entry with a new ObservationPoint; point then refers
                        // to the replacement, which has no features yet, so they are read here.
                        if (UpdateFalsePoint(ref point, newValue, property))
                        {
                            AddPointFeature(point);
                            updated = true;
                        }
                        break;
                    case PointType.Coordinate:
                        updated = UpdateDTMPoint(point, newValue, property);
                        break;
                    case PointType.Observation:
                        // The type checks guard the casts: a point whose Type does not match its
                        // class is left unchanged and updated stays false.
                        if (point is ObservationPoint)
                        {
                            updated = UpdateObservationPoint((ObservationPoint)point, newValue, property);
                        }
                        break;
                    case PointType.ReferenceObservation:
                        if (point is ReferenceObservation)
                        {
                            updated = UpdateReferenceObservation((ReferenceObservation)point, newValue, property);
                        }
                        break;
                    case PointType.OccupiedStation:
                    case PointType.ReferenceStation:
                        if (point is StationPoint)
                        {
                            updated = UpdateStationPoint((StationPoint)point, newValue, property);
                        }
                        break;
                    case PointType.AzimuthCorrection:
                        if (point is AzimuthCorrection)
                        {
                            updated = UpdateAzimuthCorrection((AzimuthCorrection)point, newValue, property);
                        }
                        break;
                    default:
                        break;
                }

                if (updated)
                {
                    SaveRequired = true;
                    // If the old coordinate sat on any face of the bounds, the box may now need to
                    // shrink, so a full recalculation is flagged. For example with Bounds.Min.X at
                    // 100, moving the point at X 100 to 105 sets UpdateBounds.
                    if ((Bounds.Min.X == oldx) || (Bounds.Min.Y == oldy) || (Bounds.Min.Z == oldz))
                    {
                        UpdateBounds = true;
                    }
                    else if ((Bounds.Max.X == oldx) || (Bounds.Max.Y == oldy) || (Bounds.Max.Z == oldz))
                    {
                        UpdateBounds = true;
                    }
                    // Bounds.Update is asked to take in the new position; a true result also flags
                    // a recalculation.
                    if (Bounds.Update(point))
                    {
                        UpdateBounds = true;
                    }

                    #region // Update triangulation
                    // A point that is not part of the mesh keeps its new coordinates with no
                    // triangulation work.
                    if (point.Triangles == null)
                    {
                        return updated;
                    }
                    // The moved point can fold its triangles over their neighbours. Each triangle
                    // around it is tested against the other triangles fanned around its remaining
                    // vertices, and the first intersection ends the search.
                    bool requiresremoval = false;
                    // check to see if this point influences the triangle structure
                    // check for line intersection - these lines needs checked for each 
                    // new position.
                    foreach (Triangle thisTriangle in point.Triangles)
                    {
                        if (thisTriangle.Point1 != point)
                        {
                            if (thisTriangle.Point1.Triangles != null)
                            {
                                foreach (Triangle checkpoint1tri in thisTriangle.Point1.Triangles)
                                {
                                    if (checkpoint1tri != thisTriangle)
                                    {
                                        if (checkpoint1tri.IntersectsWith(thisTriangle))
                                        {
                                            requiresremoval = true;
                                            break;
                                        }
                                    }
                                }
                                if (requiresremoval)
                                {
                                    break;
                                }
                            }
                        }
                        if (thisTriangle.Point2 != point)
                        {
                            if (thisTriangle.Point2.Triangles != null)
                            {
                                foreach (Triangle checkpoint2tri in thisTriangle.Point2.Triangles)
                                {
                                    if (checkpoint2tri != thisTriangle)
                                    {
                                        if (checkpoint2tri.IntersectsWith(thisTriangle))
                                        {
                                            requiresremoval = true;
                                            break;
                                        }
                                    }
                                }
                                if (requiresremoval)
                                {
                                    break;
                                }
                            }
                        }
                        if (thisTriangle.Point3 != point)
                        {
                            if (thisTriangle.Point3.Triangles != null)
                            {
                                foreach (Triangle checkpoint3tri in thisTriangle.Point3.Triangles)
                                {
                                    if (checkpoint3tri != thisTriangle)
                                    {
                                        if (checkpoint3tri.IntersectsWith(thisTriangle))
                                        {
                                            requiresremoval = true;
                                            break;
                                        }
                                    }
                                }
                                if (requiresremoval)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    // When triangles overlap, the point is taken out of the mesh at its old
                    // position and put back at the new one. The old coordinates must be in place
                    // during removal because RemovePointFromTriangleModel tests new triangle
                    // centroids against the old triangles, whose shape depends on this point, to
                    // pick each surface. Without an overlap the existing triangles simply follow
                    // the new position.
                    if (requiresremoval)
                    {
                        double px = point.X;
                        double py = point.Y;
                        double pz = point.Z;
                        point.X = oldx;
                        point.Y = oldy;
                        point.Z = oldz;
                        RemovePointFromTriangleModel(point);
                        point.X = px;
                        point.Y = py;
                        point.Z = pz;
                        // InsertPointIntoTriangleModel returns without linking the point when the
                        // new position lies outside the mesh or on an existing vertex, leaving the
                        // point untriangulated.
                        InsertPointIntoTriangleModel(point);
                    }
                    #endregion

                    return updated;
                }
            }
            return false;
        }

        /// <summary>
        /// Station edits need a numeric value for every property, so an unparsable string returns
        /// false before the property is looked at. TgtHt maps to ObjectHeight; other properties are
        /// ignored.
        /// </summary>
        private bool UpdateStationPoint(StationPoint point, string newValue, PointProperties property)
        {
            bool updated = false;
            double dblvalue;
            if (double.TryParse(newValue, out dblvalue) == false)
            {
                return false;
            }
            switch (property)
            {
                case PointProperties.TgtHt:
                    point.ObjectHeight = dblvalue;
                    updated = true;
                    break;
                case PointProperties.X:
                    // occupied station has had its X updated
                    point.X = dblvalue;
                    updated = true;
                    break;
                case PointProperties.Y:
                    // occupied station has had its Y updated
                    point.Y = dblvalue;
                    updated = true;
                    break;
                case PointProperties.Z:
                    // Occupied station has had its Z updated
                    point.Z = dblvalue;
                    updated = true;
                    break;
            }
            // Any change to a station recalculates its setup and re-reduces the observations that
            // follow the setup's reference observation or azimuth correction.
            if (updated)
            {
                UpdatePointsFromStationSetup(point.StationSetup);
            }
            return updated;
        }

        /// <summary>
        /// Angles are read as degrees, minutes and seconds through DMSToDeg, and a result of -999
        /// is treated as a failed read that leaves the angle unchanged. Accepted angles are wrapped
        /// into 0 to 360 degrees and stored in radians: -30 becomes 330, 725 becomes 5, and exactly
        /// 360 is kept.
        /// </summary>
        private bool UpdateReferenceObservation(ReferenceObservation point, string newValue, PointProperties property)
        {
            double dblValue = 0;
            bool updated = false;
            switch (property)
            {
                case PointProperties.HCR:
                    dblValue = Maths.Trig.DMSToDeg(newValue);
                    if (dblValue != -999)
                    {
                        while (dblValue < 0) { dblValue += 360; }
                        while (dblValue > 360) { dblValue -= 360; }
                        point.HCR = Maths.Trig.DegToRad(dblValue);
                        updated = true;
                    }
                    break;
                case PointProperties.VCR:
                    dblValue = Maths.Trig.DMSToDeg(newValue);
                    if (dblValue != -999)
                    {
                        while (dblValue < 0) { dblValue += 360; }
                        while (dblValue > 360) { dblValue -= 360; }
                        point.VCR = Maths.Trig.DegToRad(dblValue);
                        updated = true;
                    }
                    break;
                case PointProperties.SD:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        point.SD = dblValue;
                        updated = true;
                    }
                    break;
                case PointProperties.TgtHt:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        point.TargetHeight = dblValue;
                        updated = true;
                    }
                    break;
            }
            // The reference observation's own coordinate is reduced first;
            // UpdatePointsFromStationSetup then recalculates the setup and re-reduces the
            // observations after it, so they use the updated setup.
            if (updated)
            {
                /// reference observation updated, update the coordinate
                point.ReduceCoordinate(point.StationSetup);
                UpdatePointsFromStationSetup(point.StationSetup);
            }
            return updated;
        }

        /// <summary>
        /// Only the horizontal circle reading of an azimuth correction can be edited. The angle is
        /// read and wrapped as for reference observations, and the setup and its following
        /// observations are recalculated on success.
        /// </summary>
        private bool UpdateAzimuthCorrection(AzimuthCorrection point, string newValue, PointProperties property)
        {
            double dblValue = 0;
            bool updated = false;
            if (property == PointProperties.HCR)
            {
                dblValue = Maths.Trig.DMSToDeg(newValue);
                if (dblValue != -999)
                {
                    while (dblValue < 0) { dblValue += 360; }
                    while (dblValue > 360) { dblValue -= 360; }
                    point.HCR = Maths.Trig.DegToRad(dblValue);
                    updated = true;
                }
            }
            if (updated)
            {
                UpdatePointsFromStationSetup(point.StationSetup);
            }
            return updated;
        }

        /// <summary>
        /// Measurement edits (HCR, VCR, SD, TgtHt) set updatedhv and recompute the coordinate from
        /// the observation; coordinate edits (X, Y, Z) set updatexyz and back-compute the
        /// observation from the coordinate with ConvertXYZToObs. Each call sets at most one of the
        /// two flags.
        /// </summary>
        private bool UpdateObservationPoint(ObservationPoint point, string newValue, PointProperties property)
        {
            double dblValue = 0;
            bool updatedhv = false;
            bool updatexyz = false;
            switch (property)
            {
                case PointProperties.HCR:
                    dblValue = Maths.Trig.DMSToDeg(newValue);
                    if (dblValue != -999)
                    {
                        while (dblValue < 0) { dblValue += 360; }
                        while (dblValue > 360) { dblValue -= 360; }
                        point.HCR = Maths.Trig.DegToRad(dblValue);
                        updatedhv = true;
                    }
                    break;
                case PointProperties.VCR:
                    dblValue = Maths.Trig.DMSToDeg(newValue);
                    if (dblValue != -999)
                    {
                        while (dblValue < 0) { dblValue += 360; }
                        while (dblValue > 360) { dblValue -= 360; }
                        point.VCR = Maths.Trig.DegToRad(dblValue);
                        updatedhv = true;
                    }
                    break;
                case PointProperties.SD:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        point.SD = dblValue;
                        updatedhv = true;
                    }
                    break;
                case PointProperties.TgtHt:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        point.TargetHeight = dblValue;
                        updatedhv = true;
                    }
                    break;
                case PointProperties.X:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        point.X = dblValue;
                        updatexyz = true;
                    }
                    break;
                case PointProperties.Y:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        point.Y = dblValue;
                        updatexyz = true;
                    }
                    break;
                case PointProperties.Z:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        point.Z = dblValue;
                        updatexyz = true;
                    }
                    break;
            }

            // The setup is found by walking back from the point to the nearest reference
            // observation or azimuth correction, matching the order in which GenerateStationSetups
            // reads Points. In [occupied, reference station, reference observation, obs, obs],
            // editing the last obs finds the reference observation at index 2. If no record is
            // found, the edit is kept without recalculation and true is still returned.
            if ((updatedhv | updatexyz) && Points.Contains(point))
            {
                int index = Points.IndexOf(point);
                if (index <= (Points.Count - 1))
                {
                    //look backwards through the points list to locate an instrument setup
                    for (int j = index; j > 0; j--)
                    {
                        DTMPoint stationSetupPoint = Points[j];
                        // Reference observations that fail the cast are passed over and the walk
                        // goes on to earlier points.
                        if (stationSetupPoint.Type == PointType.ReferenceObservation)
                        {
                            ReferenceObservation refObs = stationSetupPoint as ReferenceObservation;
                            if (refObs != null)
                            {
                                if (updatedhv)
                                {
                                    point.ReduceCoordinate(refObs.StationSetup);
                                }
                                else if (updatexyz)
                                {
                                    point.ConvertXYZToObs(refObs.StationSetup);
                                }
                                break;
                            }
                            continue;
                        }
                        if (stationSetupPoint.Type == PointType.AzimuthCorrection)
                        {
                            AzimuthCorrection azorigin = stationSetupPoint as AzimuthCorrection;
                            if (azorigin != null)
                            {
                                if (updatedhv)
                                {
                                    point.ReduceCoordinate(azorigin.StationSetup);
                                }
                                else if (updatexyz)
                                {
                                    point.ConvertXYZToObs(azorigin.StationSetup);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            return updatedhv | updatexyz;
        }

        /// <summary>
        /// Updates the values of a DTMPoint, and checks that station setups stored in this 
        /// instance of the DTM class have thier values recalculated.
        /// </summary>
        /// <param name="point">the point to be updated</param>
        /// <param name="newValue">new value that has been entered</param>
        /// <param name="property">property of the point to be updated</param>
        private bool UpdateDTMPoint(DTMPoint point, string newValue, PointProperties property)
        {
            double dblValue = 0;
            bool updated = false;

            if (double.TryParse(newValue, out dblValue) == false)
            {
                return false;
            }
            switch (property)
            {
                case PointProperties.X:
                    point.X = dblValue;
                    updated = true;
                    break;
                case PointProperties.Y:
                    point.Y = dblValue;
                    updated = true;
                    break;
                case PointProperties.Z:
                    point.Z = dblValue;
                    updated = true;
                    break;
            }

            return updated;
        }

        /// <summary>
        /// updates a false point if a measurement has been added to that false point, changing it into an observation
        /// </summary>
        private bool UpdateFalsePoint(ref DTMPoint point, string newValue, PointProperties property)
        {
            // A false point not in Points returns false. A measurement edit turns it into an
            // observation by replacing the list entry with a new ObservationPoint carrying its
            // coordinates, ID, label and notes, and point is redirected to that entry. A
            // coordinate edit keeps the same object and turns it into a coordinate point at the
            // end.
            if (Points.Contains(point) == false)
            {
                return false;
            }

            int index = Points.IndexOf(point);
            double dblValue = 0;
            bool observationpoint = false;
            bool updatedhv = false;
            bool updatexyz = false;
            switch (property)
            {
                case PointProperties.HCR:
                    dblValue = Maths.Trig.DMSToDeg(newValue);
                    if (dblValue != -999)
                    {
                        while (dblValue < 0) { dblValue += 360; }
                        while (dblValue > 360) { dblValue -= 360; }
                        observationpoint = true;
                        Points[index] = new ObservationPoint() { X = point.X, Y = point.Y, Z = point.Z, PointID = point.PointID, PointLabel = point.PointLabel, Notes = point.Notes };
                        point = Points[index];
                        (point as ObservationPoint).HCR = Maths.Trig.DegToRad(dblValue);
                        updatedhv = true;
                    }
                    break;
                case PointProperties.VCR:
                    dblValue = Maths.Trig.DMSToDeg(newValue);
                    if (dblValue != -999)
                    {
                        while (dblValue < 0) { dblValue += 360; }
                        while (dblValue > 360) { dblValue -= 360; }
                        observationpoint = true;
                        Points[index] = new ObservationPoint() { X = point.X, Y = point.Y, Z = point.Z, PointID = point.PointID, PointLabel = point.PointLabel, Notes = point.Notes };
                        point = Points[index];
                        (point as ObservationPoint).VCR = Maths.Trig.DegToRad(dblValue);
                        updatedhv = true;
                    }
                    break;
                case PointProperties.SD:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        observationpoint = true;
                        Points[index] = new ObservationPoint() { X = point.X, Y = point.Y, Z = point.Z, PointID = point.PointID, PointLabel = point.PointLabel, Notes = point.Notes };
                        point = Points[index];
                        (point as ObservationPoint).SD = dblValue;
                        updatedhv = true;
                    }
                    break;
                case PointProperties.TgtHt:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        observationpoint = true;
                        Points[index] = new ObservationPoint() { X = point.X, Y = point.Y, Z = point.Z, PointID = point.PointID, PointLabel = point.PointLabel, Notes = point.Notes };
                        point = Points[index];
                        (point as ObservationPoint).TargetHeight = dblValue;
                        updatedhv = true;
                    }
                    break;
                case PointProperties.X:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        point.X = dblValue;
                        updatexyz = true;
                    }
                    break;
                case PointProperties.Y:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        point.Y = dblValue;
                        updatexyz = true;
                    }
                    break;
                case PointProperties.Z:
                    if (double.TryParse(newValue, out dblValue))
                    {
                        point.Z = dblValue;
                        updatexyz = true;
                    }
                    break;
            }

            // Only a point that became an observation is reduced, by walking back to the nearest
            // reference observation or azimuth correction as UpdateObservationPoint does.
            if (observationpoint && Points.Contains(point))
            {
                if (index <= (Points.Count - 1))
                {
                    //look backwards through the points list to locate an instrument setup
                    for (int j = index; j > 0; j--)
                    {
                        DTMPoint stationSetupPoint = Points[j];
                        if (stationSetupPoint.Type == PointType.ReferenceObservation)
                        {
                            ReferenceObservation refObs = stationSetupPoint as ReferenceObservation;
                            if (refObs != null)
                            {
                                if (updatedhv)
                                {
                                    (point as ObservationPoint).ReduceCoordinate(refObs.StationSetup);
                                }
                                else if (updatexyz)
                                {
                                    (point as ObservationPoint).ConvertXYZToObs(refObs.StationSetup);
                                }
                                break;
                            }
                            continue;
                        }
                        if (stationSetupPoint.Type == PointType.AzimuthCorrection)
                        {
                            AzimuthCorrection azorigin = stationSetupPoint as AzimuthCorrection;
                            if (azorigin != null)
                            {
                                if (updatedhv)
                                {
                                    (point as ObservationPoint).ReduceCoordinate(azorigin.StationSetup);
                                }
                                else if (updatexyz)
                                {
                                    (point as ObservationPoint).ConvertXYZToObs(azorigin.StationSetup);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            if (updatexyz)
            {
                // A false point given a coordinate becomes a Coordinate point, so later feature
                // reading and triangulation include it.
                point.Type = PointType.Coordinate;
            }
            return updatexyz | updatedhv;
        }

        /// <summary>
        /// Recalculates the station setup based upon the values stored within it
        /// </summary>
        /// <param name="setup"></param>
        private void UpdatePointsFromStationSetup(StationSetup setup)
        {
            // Nothing happens unless the setup is registered in StationSetups. The walk starts
            // just after the setup's reference observation, or after its azimuth correction when
            // the reference observation is null or not in Points, and re-reduces each observation
            // until the first point that is neither observation nor coordinate. For example
            // [occupied, reference observation, obs, coordinate, obs, occupied, obs] re-reduces
            // indices 2 and 4 and stops at 5.
            if ((setup == null) || (StationSetups.Contains(setup) == false))
            {
                return;
            }
            // The setup is recalculated before any observation is re-reduced against it.
            setup.UpdateStationSetup();
            int index = -1;
            if (setup.ReferenceObservation != null && Points.Contains(setup.ReferenceObservation))
            {
                index = Points.IndexOf(setup.ReferenceObservation) + 1;
            }
            else if (setup.AzimuthCorrection != null && Points.Contains(setup.AzimuthCorrection))
            {
                index = Points.IndexOf(setup.AzimuthCorrection) + 1;
            }
            else
            {
                return;
            }
            // A setup record that is the last point has no observations after it, so nothing is
            // collected.
            if (index < 0 || index > Points.Count-1)
            {
                return;
            }
            if (this.PointsToUpdate == null)
            {
                this.PointsToUpdate = new List<DTMPoint>();
            }
            for (int i = index; i < Points.Count; i++)
            {
                DTMPoint pt = Points[i];
                // Coordinates between observations are passed over unchanged; only observations
                // depend on the setup.
                if (pt.Type == PointType.Observation)
                {
                    ObservationPoint observation = (ObservationPoint)pt as ObservationPoint;
                    if (observation != null)
                    {
                        observation.ReduceCoordinate(setup);
                        if (PointsToUpdate.Contains(pt) == false)
                        {
                            PointsToUpdate.Add(pt);
                        }
                    }
                }
                else if (pt.Type != PointType.Coordinate)
                {
                    /// stop when the next point type is not a point or coordinate
                    break;
                }
            }
            if (PointsToUpdate.Count <= 0)
            {
                PointsToUpdate = null;
            }
        }

        /// <summary>
        /// Removes any coded features from a point.
        /// </summary>
        /// <param name="point">point to remove features from</param>
        /// <param name="updatePoint">A value determining wether or not the point should have its feature removed</param>
        /// <returns>a value representing whether or not the point was successfully removed</returns>
        public bool RemovePointFeature(DTMPoint point, bool updatePoint = false)
        {
            // The point must still be in Points because CAD offsets are measured by list position,
            // so RemovePoint and RemovePoints call this before taking a point out of the list.
            if (Points.Contains(point) == false)
            {
                return false;
            }
            // Without a features dictionary the point's feature links are left as they are and
            // true is returned.
            if (FeaturesDictionary == null)
            {
                return true;
            }

            if (point.CADFeatures != null)
            {
                int i = 0;
                // CAD lines that start at this point are deleted from both ends and from their
                // collection; i stays put because the list shrank. Lines that only end here are
                // kept, and with updatePoint set the start point's label loses the code that
                // targets this point.
                while (i < point.CADFeatures.Count)
                {
                    CADLineFeatureItem cadLine = point.CADFeatures[i];
                    if (point == cadLine.StartLine)
                    {
                        /// remove the line
                        point.CADFeatures.Remove(cadLine);
                        cadLine.EndLine.CADFeatures.Remove(cadLine);
                        cadLine.FeatureCollection.CADFeatureItems[cadLine.Code].Remove(cadLine);
                    }
                    else
                    {
                        if (updatePoint)
                        {
                            // The offset in the start point's label is the distance in list
                            // positions from start to end, so a start at 5 and end at 7 give 2.
                            // Negative offsets are written with a minus sign, so only CODE/-n is
                            // searched; positive ones may be written CODE/n or CODE/+n, so both
                            // forms are removed.
                            int index = Points.IndexOf(cadLine.StartLine);
                            int offset = Points.IndexOf(cadLine.EndLine) - index;
                            if (offset < 0)
                            {

                                string checkCode = cadLine.Code + "/" + offset.ToString();

                                // The uppercase copy is searched, and the same span is cut from
                                // both it and the real label so positions stay aligned. Searching
                                // resumes at the cut, so repeated occurrences are all removed.
                                string labelUpper = ((string)cadLine.StartLine.PointLabel).ToUpper();
                                int startCode = 0;
                                while (true)
                                {
                                    startCode = labelUpper.IndexOf(checkCode, startCode);
                                    if (startCode == -1)
                                    {
                                        //not found
                                        break;
                                    }
                                    else
                                    {
                                        labelUpper = labelUpper.Remove(startCode, checkCode.Length);
                                        cadLine.StartLine.PointLabel = cadLine.StartLine.PointLabel.Remove(startCode, checkCode.Length);
                                    }
                                }
                            }
                            else
                            {

                                string checkCode = cadLine.Code + "/" + offset.ToString();
                                string checkCode2 = cadLine.Code + "/+" + offset.ToString();

                                string labelUpper = ((string)cadLine.StartLine.PointLabel).ToUpper();
                                int startCode = 0;
                                while (true)
                                {
                                    startCode = labelUpper.IndexOf(checkCode, startCode);
                                    if (startCode == -1)
                                    {
                                        //not found
                                        break;
                                    }
                                    else
                                    {
                                        labelUpper = labelUpper.Remove(startCode, checkCode.Length);
                                        cadLine.StartLine.PointLabel = cadLine.StartLine.PointLabel.Remove(startCode, checkCode.Length);
                                    }
                                }
                                startCode = 0;
                                while (true)
                                {
                                    startCode = labelUpper.IndexOf(checkCode2, startCode);
                                    if (startCode == -1)
                                    {
                                        //not found
                                        break;
                                    }
                                    else
                                    {
                                        labelUpper = labelUpper.Remove(startCode, checkCode2.Length);
                                        cadLine.StartLine.PointLabel = cadLine.StartLine.PointLabel.Remove(startCode, checkCode2.Length);
                                    }
                                }
                            }
                        }
                        i++;
                    }
                }
            }

            if (point.PointFeatures != null)
            {
                // The point leaves each point-feature collection it belongs to, and a collection
                // left empty is dropped from PointFeatures by field code.
                for (int i = 0; i < point.PointFeatures.Count; i++)
                {
                    PointFeatureCollection pointFeature = point.PointFeatures[i];
                    if (pointFeature.Points.Contains(point))
                    {
                        pointFeature.Points.Remove(point);
                    }
                    if (pointFeature.Points.Count <= 0)
                    {
                        PointFeatures.Remove(pointFeature.Feature.FieldCode);
                    }
                }
            }

            point.PointFeatures = null;

            // Line strings are repaired one item at a time. i advances only once the current item
            // no longer holds the point, so each item is revisited after the point has been taken
            // out of it.
            if (point.LineFeatures != null)
            {
                int i = 0;
                while (i < point.LineFeatures.Count)
                {
                    LineFeatureItem lineItem = point.LineFeatures[i];
                    if (lineItem.Points.Contains(point))
                    {
                        // A string made of this point alone disappears, and so does its code entry
                        // when no string remains under it.
                        if (lineItem.Points.Count <= 1)
                        {
                            /// only one point, therefore remove the line and lineitem
                            lineItem.RemovePoint(point);
                            lineItem.FeatureCollection.FeatureItems[lineItem.Code].Remove(lineItem);
                            if (lineItem.FeatureCollection.FeatureItems[lineItem.Code].Count <= 0)
                            {
                                lineItem.FeatureCollection.FeatureItems.Remove(lineItem.Code);
                            }
                        }
                        else if (lineItem.FeatureCollection.FeatureItems[lineItem.Code].Count == 1)
                        {
                            if (lineItem.Points.Last() == point)
                            {
                                lineItem.RemovePoint(point);
                                lineItem.Closed = false;
                            }
                            else
                            {
                                lineItem.RemovePoint(point);
                            }
                        }
                        else
                        {
                            // With several strings for the code, the point's position decides:
                            // removing the last point of a string may rejoin the next string,
                            // removing the first point may rejoin the previous one, and removing
                            // any other point only shortens the string. The first string of the
                            // code is treated only by its end, as it has no previous string.
                            bool deleteToEnd = false;
                            bool deleteToStart = false;
                            if (lineItem.FeatureCollection.FeatureItems[lineItem.Code].First() == lineItem)
                            {
                                if (lineItem.Points.Last() != point)
                                {
                                    lineItem.RemovePoint(point);
                                    continue;
                                }
                                deleteToEnd = true;
                            }
                            else if (lineItem.Points.First() == point)
                            {
                                deleteToStart = true;
                            }
                            else if (lineItem.Points.Last() == point)
                            {
                                deleteToEnd = true;
                            }
                            else
                            {
                                lineItem.RemovePoint(point);
                                continue;
                            }

                            if (deleteToEnd)
                            {
                                string labelUpper = ((string)point.PointLabel).ToUpper();
                                // A close code on the removed point separated this string from the
                                // next, so with it gone the strings merge, unless no non-empty
                                // next string exists or that string carries its own start code, in
                                // which case this string is only opened. Empty strings met on the
                                // way are discarded. For A = [p1, p2, p3 with CL] and B = [p4,
                                // p5], removing p3 gives A = [p1, p2, p4, p5] with B's closed
                                // state.
                                if (labelUpper.Contains(lineItem.Code + "/CL") || labelUpper.Contains(lineItem.Code + "/CLOSE"))
                                {
                                    /// connect the next line
                                    LineFeatureItem nextItem = null;
                                    int nextIndex = lineItem.FeatureCollection.FeatureItems[lineItem.Code].IndexOf(lineItem) + 1;
                                    if (nextIndex < lineItem.FeatureCollection.FeatureItems[lineItem.Code].Count)
                                    {
                                        nextItem = lineItem.FeatureCollection.FeatureItems[lineItem.Code][nextIndex++];
                                        while (nextItem.Points.Count <= 0)
                                        {
                                            lineItem.FeatureCollection.FeatureItems[lineItem.Code].Remove(nextItem);
                                            if ((lineItem.FeatureCollection.FeatureItems[lineItem.Code].Count <= 0) || (nextIndex >= lineItem.FeatureCollection.FeatureItems[lineItem.Code].Count))
                                            {
                                                nextItem = null;
                                                break;
                                            }
                                            nextItem = lineItem.FeatureCollection.FeatureItems[lineItem.Code][nextIndex++];
                                        }
                                    }
                                    if (nextItem == null)
                                    {
                                        lineItem.RemovePoint(point);
                                        lineItem.Closed = false;
                                        continue;
                                    }
                                    if (nextItem.Started)
                                    {
                                        lineItem.RemovePoint(point);
                                        lineItem.Closed = false;
                                        continue;
                                    }

                                    /// merge the lines
                                    lineItem.Points.Remove(point);
                                    lineItem.Closed = false;
                                    int pointsCount = 0;
                                    // pointsCount stays at zero, so each pass moves whatever point
                                    // is first in nextItem; the loop ends once nextItem has no
                                    // points left.
                                    while (pointsCount < nextItem.Points.Count)
                                    {
                                        DTMPoint nextpoint = nextItem.Points[pointsCount];
                                        nextItem.RemovePoint(nextpoint);
                                        lineItem.AddPoint(nextpoint);
                                    }
                                    lineItem.Closed = nextItem.Closed;
                                    lineItem.FeatureCollection.FeatureItems[lineItem.Code].Remove(nextItem);
                                }
                                else
                                {
                                    /// remove the point
                                    lineItem.Points.Remove(point);
                                }
                            }
                            else
                            {
                                if (deleteToStart)
                                {
                                    string labelUpper = ((string)point.PointLabel).ToUpper();
                                    // A start code on the removed point separated this string from
                                    // the previous one, so the strings merge unless the previous
                                    // non-empty string is closed, in which case this string only
                                    // loses its start flag. For A = [p1, p2] and B = [p3 with ST,
                                    // p4], removing p3 gives A = [p1, p2, p4] and B is removed.
                                    if (labelUpper.Contains(lineItem.Code + "/ST") || labelUpper.Contains(lineItem.Code + "/START"))
                                    {
                                        /// connect the previous line
                                        int previousIndex = lineItem.FeatureCollection.FeatureItems[lineItem.Code].IndexOf(lineItem) - 1;
                                        LineFeatureItem previousItem = lineItem.FeatureCollection.FeatureItems[lineItem.Code][previousIndex--];
                                        while (previousItem.Points.Count <= 0)
                                        {
                                            lineItem.FeatureCollection.FeatureItems[lineItem.Code].Remove(previousItem);
                                            if ((previousIndex < 0) || (lineItem.FeatureCollection.FeatureItems[lineItem.Code].Count <= 0))
                                            {
                                                previousItem = null;
                                                break;
                                            }
                                            previousItem = lineItem.FeatureCollection.FeatureItems[lineItem.Code][previousIndex--];
                                        }
                                        if (previousItem == null)
                                        {
                                            lineItem.RemovePoint(point);
                                            continue;
                                        }
                                        else
                                        {
                                            if (previousItem.Closed)
                                            {
                                                lineItem.RemovePoint(point);
                                                lineItem.Started = false;
                                                continue;
                                            }
                                            else
                                            {
                                                /// merge the lines
                                                lineItem.RemovePoint(point);
                                                int pointsCount = 0;
                                                // As above the index stays at zero, so the remaining
                                                // points of this string move in order to the end of
                                                // previousItem.
                                                while (pointsCount < lineItem.Points.Count)
                                                {
                                                    DTMPoint nextpoint = lineItem.Points[pointsCount];
                                                    lineItem.RemovePoint(nextpoint);
                                                    previousItem.AddPoint(nextpoint);
                                                }
                                                previousItem.Closed = lineItem.Closed;
                                                lineItem.FeatureCollection.FeatureItems[lineItem.Code].Remove(lineItem);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        lineItem.RemovePoint(point);
                                        continue;
                                    }
                                }
                                lineItem.RemovePoint(point);
                            }
                        }
                    }
                    else
                    {
                        i++;
                    }

                }
            }
            point.LineFeatures = null;
            return true;
        }

        /// <summary>
        /// Determines the features of a point, and adds those features to the point and the Features collection in this class.
        /// </summary>
        /// <param name="point">point to determine the feature for</param>
        /// <returns>returns a value representing whether or not the point was successfully evaluated, </returns>
        public bool AddPointFeature(DTMPoint point)
        {
            // Returns false unless the point is in Points, because string order and CAD offsets
            // use its list position. The label is read as space-separated uppercase tokens
            // CODE/modifier/modifier: ST or START begins a new string, CL or CLOSE closes the
            // string at the point, and an integer names another point by list offset for a
            // two-point CAD line when that position exists. At index 10, FENCE/ST starts a string
            // and KERB/-1 links to index 9.
            if (Points.Contains(point) == false)
            {
                return false;
            }
            if (FeaturesDictionary == null)
            {
                return true;
            }
            // A point with no label goes under the '@' point feature, which is created first when
            // the dictionary lacks it or holds an empty list; if its first entry is not a point
            // feature the point gets no feature.
            if (string.IsNullOrEmpty(point.PointLabel))
            {
                PointFeature pointfeature = null;
                if (FeaturesDictionary.ContainsKey('@'))
                {
                    if (FeaturesDictionary['@'].Count <= 0)
                    {
                        pointfeature = new PointFeature();
                        pointfeature.Code = "@";
                        pointfeature.FieldCode = "@";
                        FeaturesDictionary['@'] = new List<Feature>() { pointfeature };
                    }
                    else
                    {
                        Feature feature = FeaturesDictionary['@'][0];
                        if (feature is PointFeature)
                        {
                            pointfeature = feature as PointFeature;
                        }
                    }
                }
                else
                {
                    pointfeature = new PointFeature();
                    pointfeature.Code = "@";
                    pointfeature.FieldCode = "@";
                    FeaturesDictionary.Add('@', new List<Feature>() { pointfeature });
                }
                if (pointfeature == null)
                {
                    return true;
                }
                if (PointFeatures.ContainsKey(pointfeature.FieldCode) == false)
                {
                    PointFeatures.Add(pointfeature.FieldCode, new PointFeatureCollection(pointfeature, this));
                }
                PointFeatures[pointfeature.FieldCode].AddPoint(point);
                return true;
            }
            
            if ((string.IsNullOrEmpty(point.PointLabel)) || (FeaturesDictionary == null)) return true;
            int index = Points.IndexOf(point);
            string[] featureStringArray = point.PointLabel.ToUpper().Split(' ');
            for (int i = 0; i < featureStringArray.Length; i++)
            {
                bool removed = false;
                // Empty tokens, such as those from repeated spaces, are skipped.
                if (featureStringArray[i] == "")
                {
                    removed = true;
                }
                string[] descriptionParts = featureStringArray[i].Split('/');
                if (descriptionParts.Length <= 0)
                {
                    removed = true;
                }
                string code = descriptionParts[0];
                if (code == "")
                {
                    removed = true;
                }

                if (removed)
                {
                    continue;
                }

                bool checkcode = false;
                bool breakline = false;
                bool isCAD = false;
                int offset = 0;


                for (int j = 1; j < descriptionParts.Length; j++)
                {
                    string entity = descriptionParts[j];
                    // check for a start or "ST", which is a forward break (causes the line to break - the next code cannot connect to this one)
                    if (entity == "ST" | entity == "START")
                    {
                        checkcode = true;
                    }
                    // check for "CL" or "CLOSE""
                    if (entity == "CL" | entity == "CLOSE")
                    {
                        breakline = true;
                    }
                    // Any integer part counts as an offset as long as index plus offset stays
                    // within Points; an offset of zero names the point itself.
                    if (int.TryParse(entity, out offset))
                    {
                        if ((index + offset <= (Points.Count - 1)) & ((index + offset) >= 0))
                        {
                            isCAD = true;
                        }
                    }
                }
                
                Feature foundFeature = null;
                int maxCharMatch = 0;
                int maxbbMatch = 0;
                // Features are grouped by the first character of their code, so only that group is
                // tried; a token whose first character has no group is ignored.
                char ch = code[0];
                
                if (FeaturesDictionary.ContainsKey(ch))
                {
                    /// check for matching code in the Features File
                    foreach (Feature feature in FeaturesDictionary[ch])
                    {
                        int maxChar = 0;
                        int minbbCount = 0;
                        // IsCodeValid reports how many characters match and a second count. The
                        // best match has the most characters, ties going to the higher second
                        // count, and a full tie keeps the feature listed first. For example if FE
                        // matches 2 characters and FENCE matches 5, FENCE wins.
                        if (feature.IsCodeValid(code, ref maxChar, ref minbbCount))
                        {
                            /// find the best match based on character match first, then bounding box name match
                            if (maxChar > maxCharMatch || (maxChar == maxCharMatch && minbbCount > maxbbMatch))
                            {
                                foundFeature = feature;
                                maxCharMatch = maxChar;
                                maxbbMatch = minbbCount;
                            }
                        }
                    }

                    if (foundFeature != null)
                    {
                        if (foundFeature is LineFeature)
                        {
                            if (LineFeatures.ContainsKey(foundFeature.FieldCode))
                            {
                                LineFeatureCollection lineCollection = LineFeatures[foundFeature.FieldCode];
                                if (isCAD)
                                {
                                    // A CAD item links exactly this point and the point at the
                                    // offset, under its own code and apart from the ordered
                                    // strings.
                                    if (lineCollection.CADFeatureItems.ContainsKey(code) == false)
                                    {
                                        lineCollection.CADFeatureItems.Add(code, new List<CADLineFeatureItem>());
                                    }
                                    CADLineFeatureItem cadItem = new CADLineFeatureItem(code, lineCollection);
                                    cadItem.AddStartPoint(point);
                                    cadItem.AddEndPoint(Points[index + offset]);
                                    lineCollection.CADFeatureItems[code].Add(cadItem);
                                }
                                else if (lineCollection.FeatureItems.ContainsKey(code))
                                {
                                    // The point is placed among the existing strings of the code
                                    // by comparing its list position with each string's first and
                                    // last point, in string order.
                                    List<LineFeatureItem> lineItems = lineCollection.FeatureItems[code];
                                    for (int k = 0; k < lineItems.Count; k++)
                                    {
                                        LineFeatureItem lineItem = lineItems[k];
                                        int firstIndex = Points.IndexOf(lineItem.Points.First());
                                        int lastIndex = Points.IndexOf(lineItem.Points.Last());
                                        // Inside a string: a start code splits it so a new string
                                        // begins here and takes the later points; a close code
                                        // splits it so a new closed string ends here with the
                                        // earlier points; otherwise the point goes before the
                                        // first point that follows it in the list. A string over
                                        // positions 3, 5, 9 and FENCE/ST at 7 give strings 3, 5
                                        // and 7, 9.
                                        if (index > firstIndex && index < lastIndex)
                                        {
                                            /// the point falls within this line
                                            if (checkcode)
                                            {
                                                /// split the line, the new line starts at this point
                                                LineFeatureItem newItem = new LineFeatureItem(code, lineCollection);
                                                newItem.AddPoint(point);
                                                newItem.Closed = lineItem.Closed;
                                                newItem.Started = checkcode;
                                                int pointCount = 0;
                                                while (pointCount < lineItem.Points.Count)
                                                {
                                                    DTMPoint linePoint = lineItem.Points[pointCount];
                                                    if (Points.IndexOf(linePoint) > index)
                                                    {
                                                        lineItem.RemovePoint(linePoint);
                                                        newItem.AddPoint(linePoint);
                                                    }
                                                    else
                                                    {
                                                        pointCount++;
                                                    }
                                                }
                                                if (lineItems.Count <= k + 1)
                                                {
                                                    lineItems.Add(newItem);
                                                    break;
                                                }
                                                lineItems.Insert(k + 1, newItem);
                                                break;
                                            }
                                            if (breakline)
                                            {
                                                /// split the line, the new line closes at this point
                                                LineFeatureItem newItem = new LineFeatureItem(code, lineCollection);
                                                newItem.Closed = breakline;
                                                newItem.Started = lineItem.Started;
                                                int pointCount = 0;
                                                while (pointCount < lineItem.Points.Count)
                                                {
                                                    DTMPoint linePoint = lineItem.Points[pointCount];
                                                    if (Points.IndexOf(linePoint) < index)
                                                    {
                                                        lineItem.RemovePoint(linePoint);
                                                        newItem.AddPoint(linePoint);
                                                    }
                                                    else
                                                    {
                                                        pointCount++;
                                                    }
                                                }
                                                newItem.AddPoint(point);
                                                lineItems.Insert(k, newItem);
                                                break;
                                            }
                                            /// insert the point in order within the line
                                            for (int p = 0; p < lineItem.Points.Count; p++)
                                            {
                                                if (index < Points.IndexOf(lineItem.Points[p]))
                                                {
                                                    lineItem.InsertPoint(p, point);
                                                    break;
                                                }
                                            }
                                            break;
                                        }
                                        // Before this string: the point extends an open previous
                                        // string, closing it when the point has a close code.
                                        // Otherwise a started string or a close code makes the
                                        // point a new string of its own, and if neither applies
                                        // the point becomes this string's new first point.
                                        if (index < firstIndex)
                                        {
                                            if (k > 0)
                                            {
                                                LineFeatureItem previousItem = lineItems[k - 1];
                                                if (!previousItem.Closed)
                                                {
                                                    previousItem.AddPoint(point);
                                                    previousItem.Closed = breakline;
                                                    break;
                                                }
                                            }
                                            if (lineItem.Started | breakline)
                                            {
                                                LineFeatureItem newItem = new LineFeatureItem(code, lineCollection);
                                                newItem.Closed = breakline;
                                                newItem.Started = checkcode;
                                                newItem.AddPoint(point);
                                                lineItems.Insert(k, newItem);
                                                break;
                                            }
                                            lineItem.InsertPoint(0, point);
                                            lineItem.Started = checkcode;
                                            break;
                                        }
                                        // After the last string: a closed last string or a start
                                        // code opens a new string; otherwise the point is appended
                                        // and the string's closed state follows the point's close
                                        // code. A point after a string that is not the last is
                                        // handled by a later pass.
                                        if (index > lastIndex && k + 1 >= lineItems.Count)
                                        {
                                            LineFeatureItem lastItem = lineItems.Last();
                                            if (lastItem.Closed | checkcode)
                                            {
                                                LineFeatureItem newItem = new LineFeatureItem(code, lineCollection);
                                                newItem.Closed = breakline;
                                                newItem.Started = checkcode;
                                                newItem.AddPoint(point);
                                                lineItems.Add(newItem);
                                                break;
                                            }
                                            lastItem.AddPoint(point);
                                            lastItem.Closed = breakline;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    // The first string for a code that has no entry yet under an
                                    // existing feature.
                                    lineCollection.FeatureItems.Add(code, new List<LineFeatureItem>());
                                    LineFeatureItem lineItem = new LineFeatureItem(code, lineCollection);
                                    lineItem.AddPoint(point);
                                    lineItem.Closed = breakline;
                                    lineItem.Started = checkcode;
                                    lineCollection.FeatureItems[code].Add(lineItem);
                                }
                            }
                            else
                            {
                                // The first use of a line feature creates its collection, holding
                                // either the CAD item or the first string.
                                LineFeatureCollection lineCollection = new LineFeatureCollection(foundFeature as LineFeature, this);
                                if (isCAD)
                                {
                                    CADLineFeatureItem cadItem = new CADLineFeatureItem(code, lineCollection);
                                    cadItem.AddStartPoint(point);
                                    cadItem.AddEndPoint(Points[index + offset]);
                                    lineCollection.CADFeatureItems.Add(code, new List<CADLineFeatureItem>() { cadItem });
                                }
                                else
                                {
                                    LineFeatureItem lineItem = new LineFeatureItem(code, lineCollection);
                                    lineItem.AddPoint(point);
                                    lineItem.Closed = breakline;
                                    lineItem.Started = checkcode;
                                    lineCollection.FeatureItems.Add(code, new List<LineFeatureItem>() { lineItem });
                                }
                                LineFeatures.Add(foundFeature.FieldCode, lineCollection);
                            }
                        }
                        else if (foundFeature is PointFeature)
                        {
                            // Point features collect points by field code, creating the collection
                            // on first use.
                            if (PointFeatures.ContainsKey(foundFeature.FieldCode))
                            {
                                PointFeatures[foundFeature.FieldCode].AddPoint(point);
                            }
                            else
                            {
                                PointFeatureCollection pointCollection = new PointFeatureCollection(foundFeature as PointFeature, this);
                                pointCollection.AddPoint(point);
                                PointFeatures.Add(foundFeature.FieldCode, pointCollection);
                            }
                        }

                    }
                    else
                    {
                        // The token's first character has features but none accepted the code, so
                        // the point falls back to '@' and the method returns at once; later tokens
                        // of the label are not read.
                        PointFeature pointfeature = null;
                        if (FeaturesDictionary.ContainsKey('@'))
                        {
                            if (FeaturesDictionary['@'].Count <= 0)
                            {
                                pointfeature = new PointFeature();
                                pointfeature.Code = "@";
                                pointfeature.FieldCode = "@";
                                FeaturesDictionary['@'] = new List<Feature>() { pointfeature };
                            }
                            else
                            {
                                Feature feature = FeaturesDictionary['@'][0];
                                if (feature is PointFeature)
                                {
                                    pointfeature = feature as PointFeature;
                                }
                            }
                        }
                        else
                        {
                            pointfeature = new PointFeature();
                            pointfeature.Code = "@";
                            pointfeature.FieldCode = "@";
                            FeaturesDictionary.Add('@', new List<Feature>() { pointfeature });
                        }
                        if (pointfeature == null)
                        {
                            return true;
                        }
                        if (PointFeatures.ContainsKey(pointfeature.FieldCode) == false)
                        {
                            PointFeatures.Add(pointfeature.FieldCode, new PointFeatureCollection(pointfeature, this));
                        }
                        PointFeatures[pointfeature.FieldCode].AddPoint(point);
                        return true;
                    }

                }
            }
            return true;
        }

        public void RemovePointFromTriangleModel(DTMPoint point)
        {
            // Takes the point out of the mesh and fills the hole: each triangle around it is
            // unlinked from its surface and its other vertices, the edge facing the point becomes
            // a constraint segment, and the distinct neighbour vertices are triangulated again by
            // TriangleNet. Mesh vertex IDs index pointsToRetriangulate because vertices are added
            // in that order.
            if (point.Triangles == null || point.Triangles.Count <= 0)
            {
                return;
            }
            // A copy is needed because point.Triangles is cleared below while the old triangles
            // are still used to find surfaces.
            List<Triangle> triList = point.Triangles.ToList();
            List<DTMPoint> pointsToRetriangulate = new List<DTMPoint>();
            List<TriangleNet.Geometry.Segment> segments = new List<TriangleNet.Geometry.Segment>();

            foreach (Triangle triangle in point.Triangles)
            {
                // remove this triangle from the surface list
                if (triangle.Surface != null && triangle.Surface.Triangles != null)
                {
                    if (triangle.Surface.Triangles.Contains(triangle))
                    {
                        triangle.Surface.Triangles.Remove(triangle);
                        // Emptied lists are set to null, the state other methods here test for
                        // with null checks.
                        if (triangle.Surface.Triangles.Count <= 0)
                        {
                            triangle.Surface.Triangles = null;
                        }
                    }
                }

                if (triangle.Point1 != point && triangle.Point1.Triangles != null)
                {
                    if (triangle.Point1.Triangles.Contains(triangle))
                    {
                        triangle.Point1.Triangles.Remove(triangle);
                        if (triangle.Point1.Triangles.Count <= 0)
                        {
                            triangle.Point1.Triangles = null;
                        }
                    }
                }

                if (triangle.Point2 != point && triangle.Point2.Triangles != null)
                {
                    if (triangle.Point2.Triangles.Contains(triangle))
                    {
                        triangle.Point2.Triangles.Remove(triangle);
                        if (triangle.Point2.Triangles.Count <= 0)
                        {
                            triangle.Point2.Triangles = null;
                        }
                    }
                }
                if (triangle.Point3 != point && triangle.Point3.Triangles != null)
                {
                    if (triangle.Point3.Triangles.Contains(triangle))
                    {
                        triangle.Point3.Triangles.Remove(triangle);
                        if (triangle.Point3.Triangles.Count <= 0)
                        {
                            triangle.Point3.Triangles = null;
                        }
                    }
                }

                // The edge opposite the point is part of the hole's boundary; constraining it
                // keeps the new triangles from crossing into the surrounding mesh. A fan of five
                // triangles gives five segments forming the ring around the point.
                if (triangle.Point1 == point)
                {
                    segments.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(triangle.Point2.X, triangle.Point2.Y), new TriangleNet.Geometry.Vertex(triangle.Point3.X, triangle.Point3.Y)));
                }
                else if (triangle.Point2 == point)
                {
                    segments.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(triangle.Point1.X, triangle.Point1.Y), new TriangleNet.Geometry.Vertex(triangle.Point3.X, triangle.Point3.Y)));
                }
                else if (triangle.Point3 == point)
                {
                    segments.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(triangle.Point1.X, triangle.Point1.Y), new TriangleNet.Geometry.Vertex(triangle.Point2.X, triangle.Point2.Y)));
                }

                if (triangle.Point1 != point && !pointsToRetriangulate.Contains(triangle.Point1))
                {
                    pointsToRetriangulate.Add(triangle.Point1);
                }
                if (triangle.Point2 != point && !pointsToRetriangulate.Contains(triangle.Point2))
                {
                    pointsToRetriangulate.Add(triangle.Point2);
                }
                if (triangle.Point3 != point && !pointsToRetriangulate.Contains(triangle.Point3))
                {
                    pointsToRetriangulate.Add(triangle.Point3);
                }


            }


            ///
            /// remove the old triangles, because they are overlapping the new ones
            ///
            for (int i = 0; i < triList.Count; i++)
            {
                Triangle tri = triList[i];
                if (this.Triangles.Contains(tri))
                {
                    this.Triangles.Remove(tri);
                }
                tri = null;
            }
            // The cached search triangle may be one of those removed, so it is forgotten.
            LastTriSearched = null;

            point.Triangles = null;

            TriangleNet.Geometry.Polygon polygon = new TriangleNet.Geometry.Polygon(pointsToRetriangulate.Count);
            // Fewer than three neighbours cannot form a triangle. In that case the old triangles
            // are gone and the hole is left open.
            if (pointsToRetriangulate.Count <= 2)
            {
                /// not enough points to retriangulate
                return;
            }


            /// create vertices
            foreach (DTMPoint pt in pointsToRetriangulate)
            {
                polygon.Add(new TriangleNet.Geometry.Vertex(pt.X, pt.Y));
            }
            /// constrain vertices
            foreach (TriangleNet.Geometry.Segment seg in segments)
            {
                polygon.Add(seg);
            }


            // Convex makes TriangleNet enclose the convex hull of the vertices, so triangles
            // outside a non-convex hole can appear; the centroid test below drops any whose centre
            // lies in none of the removed triangles.
            TriangleNet.Meshing.ConstraintOptions conOptions = new TriangleNet.Meshing.ConstraintOptions() { ConformingDelaunay = false, Convex = true, SegmentSplitting = 2 };
            TriangleNet.Meshing.QualityOptions quaOptions = new TriangleNet.Meshing.QualityOptions() { MaximumAngle = 360, MinimumAngle = 0 };

            TriangleNet.Meshing.IMesh triMesh = polygon.Triangulate(conOptions, quaOptions);


            List<DTMPoint> steinerPoints = new List<DTMPoint>();

            // Vertices beyond the input count were added by the mesher. They become temporary
            // points with Z -999 and are removed again once the new triangles exist, which
            // retriangulates around each of them in turn.
            if (triMesh.Vertices.Count > pointsToRetriangulate.Count)
            {
                for (int ptsIncrement = pointsToRetriangulate.Count; ptsIncrement < triMesh.Vertices.Count; ptsIncrement++)
                {
                    TriangleNet.Geometry.Vertex vertex = triMesh.Vertices.ElementAt(ptsIncrement);
                    DTMPoint newpoint = new DTMPoint() { X = vertex.X, Y = vertex.Y, Z = -999 };
                    pointsToRetriangulate.Add(newpoint);
                    steinerPoints.Add(newpoint);
                }
            }

            foreach (TriangleNet.Topology.Triangle triangle in triMesh.Triangles)
            {
                int index1 = triangle.GetVertexID(0);
                int index2 = triangle.GetVertexID(1);
                int index3 = triangle.GetVertexID(2);

                ////angle check for the original model points
                if (index1 < pointsToRetriangulate.Count && index2 < pointsToRetriangulate.Count && index3 < pointsToRetriangulate.Count)
                {
                    DTMPoint pt1 = pointsToRetriangulate[index1];
                    DTMPoint pt2 = pointsToRetriangulate[index2];
                    DTMPoint pt3 = pointsToRetriangulate[index3];

                    TriangleSurface triSurface = null;
                    double x = (pt1.X + pt2.X + pt3.X) / 3;
                    double y = (pt1.Y + pt2.Y + pt3.Y) / 3;
                    
                    // Each new triangle takes the surface of the removed triangle containing its
                    // centroid, or surface 0 when that triangle had none. The old triangles are
                    // tested with the point at the position it had while they existed, which
                    // UpdatePointFromGrid arranges before calling here.
                    foreach (Triangle containsTri in triList)
                    {
                        if (containsTri.PointInTri(x, y))
                        {
                            if (containsTri.Surface == null)
                            {
                                triSurface = GetSurface(0);
                            }
                            else
                            {
                                triSurface = containsTri.Surface;
                            }
                            break;
                        }
                    }

                    if (triSurface != null)
                    {
                        Triangle newTri = new Triangle(triSurface, pt1, pt2, pt3);
                        this.Triangles.Add(newTri);
                    }
                }
            }

            foreach (DTMPoint pt in steinerPoints)
            {
                RemovePointFromTriangleModel(pt);
            }
        }

        public void InsertPointIntoTriangleModel(DTMPoint point)
        {
            // Splits the triangle containing the point. Positions outside the mesh or equal to a
            // vertex of that triangle leave the mesh unchanged. When FnOnLine3, given a tolerance
            // of 0.001, returns 0 for a side, the point is treated as on that side: its ends
            // become point1 and point2 and the opposite vertex point3. Otherwise the triangle is
            // split into three around the point.
            Triangle containsTri = FindTriangle(point.X, point.Y);
            if (containsTri == null)
            {
                return;
            }
            // The cache is cleared before containsTri is replaced below.
            LastTriSearched = null;

            if (point.X == containsTri.Point1.X && point.Y == containsTri.Point1.Y)
            {
                return;
            }
            if (point.X == containsTri.Point2.X && point.Y == containsTri.Point2.Y)
            {
                return;
            }
            if (point.X == containsTri.Point3.X && point.Y == containsTri.Point3.Y)
            {
                return;
            }

            DTMPoint point1 = null;
            DTMPoint point2 = null;
            DTMPoint point3 = null;

            Triangle otherTri;
            if (Maths.Vector.FnOnLine3(containsTri.Point1.X, containsTri.Point1.Y, containsTri.Point2.X, containsTri.Point2.Y, point.X, point.Y, 0.001) == 0)
            {
                point1 = containsTri.Point1;
                point2 = containsTri.Point2;
                point3 = containsTri.Point3;
            }
            else if (Maths.Vector.FnOnLine3(containsTri.Point2.X, containsTri.Point2.Y, containsTri.Point3.X, containsTri.Point3.Y, point.X, point.Y, 0.001) == 0)
            {
                point1 = containsTri.Point2;
                point2 = containsTri.Point3;
                point3 = containsTri.Point1;
            }
            else if (Maths.Vector.FnOnLine3(containsTri.Point1.X, containsTri.Point1.Y, containsTri.Point3.X, containsTri.Point3.Y, point.X, point.Y, 0.001) == 0)
            {
                point1 = containsTri.Point1;
                point2 = containsTri.Point3;
                point3 = containsTri.Point2;
            }
            else
            {
                //not on a triangle side so split into 3 triangles
                TriangleSurface surface = containsTri.Surface;
                surface.RemoveTriangle(containsTri);
                containsTri.Point1.RemoveTriangle(containsTri);
                containsTri.Point2.RemoveTriangle(containsTri);
                containsTri.Point3.RemoveTriangle(containsTri);
                if (Triangles.Contains(containsTri))
                {
                    Triangles.Remove(containsTri);
                }
                Triangles.Add(new Triangle(surface, containsTri.Point1, containsTri.Point2, point));
                Triangles.Add(new Triangle(surface, containsTri.Point2, containsTri.Point3, point));
                Triangles.Add(new Triangle(surface, containsTri.Point1, containsTri.Point3, point));
                return;
            }

            if (point1 == null)
            {
                return;
            }
            if (point2 == null)
            {
                return;
            }
            if (point3 == null)
            {
                return;
            }

            // The triangle across the edge is the one, other than containsTri, found in the
            // triangle lists of both edge ends.
            otherTri = null;
            foreach (Triangle tri in point1.Triangles)
            {
                if (tri != containsTri)
                {
                    bool found = false;
                    foreach (Triangle otherTriPoints in point2.Triangles)
                    {
                        if (tri == otherTriPoints)
                        {
                            otherTri = tri;
                            found = true;
                            break;
                        }
                    }
                    if (found)
                    {
                        break;
                    }
                }
            }

            // A hull edge has no triangle across it, so containsTri alone becomes two triangles
            // meeting at the point.
            if (otherTri == null)
            {
                TriangleSurface surface = containsTri.Surface;
                surface.RemoveTriangle(containsTri);
                containsTri.Point1.RemoveTriangle(containsTri);
                containsTri.Point2.RemoveTriangle(containsTri);
                containsTri.Point3.RemoveTriangle(containsTri);
                if (Triangles.Contains(containsTri))
                {
                    Triangles.Remove(containsTri);
                }
                Triangles.Add(new Triangle(surface, point1, point, point3));
                Triangles.Add(new Triangle(surface, point2, point, point3));
            }
            else
            {
                // point4 is the vertex of the triangle across the edge that is not on the edge.
                // Both triangles are replaced by four around the point: for triangle ABC with the
                // point P on AB and neighbour ABD the result is APC, BPC, APD and BPD, the last
                // two on the neighbour's surface.
                DTMPoint point4 = null;
                if (otherTri.Point1 != point1 && otherTri.Point1 != point2)
                {
                    point4 = otherTri.Point1;
                }
                else if (otherTri.Point2 != point1 && otherTri.Point2 != point2)
                {
                    point4 = otherTri.Point2;
                }
                else if (otherTri.Point3 != point1 && otherTri.Point3 != point2)
                {
                    point4 = otherTri.Point3;
                }
                if (point4 == null)
                {
                    return;
                }
                TriangleSurface surfaceOg = containsTri.Surface;
                TriangleSurface otherSurface = otherTri.Surface;

                surfaceOg.RemoveTriangle(containsTri);
                containsTri.Point1.RemoveTriangle(containsTri);
                containsTri.Point2.RemoveTriangle(containsTri);
                containsTri.Point3.RemoveTriangle(containsTri);
                if (Triangles.Contains(containsTri))
                {
                    Triangles.Remove(containsTri);
                }

                surfaceOg.RemoveTriangle(otherTri);
                otherTri.Point1.RemoveTriangle(otherTri);
                otherTri.Point2.RemoveTriangle(otherTri);
                otherTri.Point3.RemoveTriangle(otherTri);
                if (Triangles.Contains(otherTri))
                {
                    Triangles.Remove(otherTri);
                }

                Triangles.Add(new Triangle(surfaceOg, point1, point, point3));
                Triangles.Add(new Triangle(surfaceOg, point2, point, point3));

                Triangles.Add(new Triangle(otherSurface, point1, point, point4));
                Triangles.Add(new Triangle(otherSurface, point2, point, point4));
            }
        }

        public void RemovePoint(DTMPoint point)
        {
            // Order matters: features are removed first, while the point is still in Points,
            // because RemovePointFeature does nothing for a point outside the list; the mesh is
            // repaired next, then the point leaves the list, and finally setups that depended on
            // it are updated.
            RemovePointFeature(point, false);

            if (point.Triangles != null && point.Triangles.Count > 0)
            {
                RemovePointFromTriangleModel(point);
            }


            if (Points.Contains(point))
            {
                Points.Remove(point);
            }
            // The point touched a face of the bounds, so the box may shrink and is flagged for
            // recalculation.
            if ((Bounds.Min.X == point.X) || (Bounds.Min.Y == point.Y) || (Bounds.Min.Z == point.Z))
            {
                UpdateBounds = true;
            }
            else if ((Bounds.Max.X == point.X) || (Bounds.Max.Y == point.Y) || (Bounds.Max.Z == point.Z))
            {
                UpdateBounds = true;
            }

            if (point.Type == PointType.OccupiedStation || point.Type == PointType.ReferenceStation)
            {
                StationPoint setupPoint = point as StationPoint;
                if (setupPoint != null)
                {
                    if (setupPoint.StationSetup == null)
                    {
                        return;
                    }
                    // Removing an occupied station removes its whole setup; the observations that
                    // followed it are reduced against a blank setup.
                    if (setupPoint == setupPoint.StationSetup.OccupiedStation)
                    {
                        // remove all records which rely on this station setup
                        RemoveStationSetup(setupPoint.StationSetup);
                        return;
                    }
                    // Removing the reference station keeps the setup, recalculated without it, and
                    // re-reduces its observations.
                    if (setupPoint == setupPoint.StationSetup.ReferenceStation)
                    {
                        setupPoint.StationSetup.SetupReferenceStation(null);
                        setupPoint.StationSetup.UpdateStationSetup();
                        UpdatePointsFromStationSetup(setupPoint.StationSetup);
                    }
                }

            }
            else if (point.Type == PointType.ReferenceObservation)
            {
                ReferenceObservation refObs = point as ReferenceObservation;
                if (refObs != null)
                {
                    if (refObs.StationSetup == null)
                    {
                        return;
                    }
                    // The point has already left Points, so UpdatePointsFromStationSetup cannot
                    // start after it; it re-reduces observations only through an azimuth
                    // correction of the same setup that is still in the list.
                    if (point == refObs.StationSetup.ReferenceObservation)
                    {
                        refObs.StationSetup.SetupReferenceObservation(null);
                        refObs.StationSetup.UpdateStationSetup();
                        UpdatePointsFromStationSetup(refObs.StationSetup);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Removes a station setup containing an insturment setup and points observed from that setup.
        /// stop at the next instrument setup, because a new one has been observed by that time.
        /// </summary>
        /// <param name="setup">The station setup to remove</param>
        private void RemoveStationSetup(StationSetup setup)
        {
            // The observations after the setup's reference observation or azimuth correction are
            // reduced against a blank setup up to the next setup record, then the setup is
            // unregistered. The setup records stay in Points. A setup that is not registered, or
            // whose records are no longer in Points, is left as it is.
            if (!StationSetups.Contains(setup))
            {
                return;
            }
            // A blank setup, updated so observations can be reduced against it, stands in for the
            // one being removed.
            StationSetup dummySetup = new StationSetup();
            dummySetup.UpdateStationSetup();
            int index = -1;
            if (setup.ReferenceObservation != null && Points.Contains(setup.ReferenceObservation))
            {
                index = Points.IndexOf(setup.ReferenceObservation) + 1;
            }
            else if (setup.AzimuthCorrection != null && Points.Contains(setup.AzimuthCorrection))
            {
                index = Points.IndexOf(setup.AzimuthCorrection) + 1;
            }
            else
            {
                return;
            }
            if (index < 0 || index > Points.Count-1)
            {
                return;
            }
            if (this.PointsToUpdate == null)
            {
                this.PointsToUpdate = new List<DTMPoint>();
            }            
            for (int i = index; i < Points.Count; i++)
            {
                DTMPoint pt = Points[i];
                if (pt.Type == PointType.Observation)
                {
                    ObservationPoint observation = (ObservationPoint)pt as ObservationPoint;
                    if (observation != null)
                    {
                        observation.ReduceCoordinate(dummySetup);
                        if (PointsToUpdate.Contains(pt) == false)
                        {
                            PointsToUpdate.Add(pt);
                        }
                    }
                }
                else if (pt.Type != PointType.Coordinate)
                {
                    /// stop when the next point type is not a point or coordinate
                    break;
                }
            }
            if (PointsToUpdate.Count <= 0)
            {
                PointsToUpdate = null;
            }
            StationSetups.Remove(setup);
        }

        /// <summary>
        /// removes a series of points from this model instance
        /// </summary>
        /// <param name="pointsToRemove">points to remove from this model instance</param>
        public void RemovePoints(HashSet<DTMPoint> pointsToRemove)
        {

            // Removes many points with one retriangulation instead of one per point. Each point
            // first loses its features, then leaves Points, and its triangles are gathered;
            // station records update their setups as in RemovePoint. The caller's set is cleared
            // on return whenever triangles were removed.
            if (pointsToRemove?.Count <= 0) { return; }
            // A set, so a triangle shared by several removed points is gathered once.
            HashSet<Triangle> trianglesToRemove = new HashSet<Triangle>();
            foreach (DTMPoint point in pointsToRemove)
            {
                RemovePointFeature(point);
                Points.Remove(point);
                if (point.Triangles != null)
                {
                    foreach (Triangle thisTri in point.Triangles)
                    {
                        if (!trianglesToRemove.Contains(thisTri))
                        {
                            trianglesToRemove.Add(thisTri);
                        }
                    }
                }

                // Once a recalculation is flagged, the remaining points need no bounds check.
                if (UpdateBounds == false)
                {
                    if ((Bounds.Min.X == point.X) || (Bounds.Min.Y == point.Y) || (Bounds.Min.Z == point.Z))
                    {
                        UpdateBounds = true;
                    }
                    else if ((Bounds.Max.X == point.X) || (Bounds.Max.Y == point.Y) || (Bounds.Max.Z == point.Z))
                    {
                        UpdateBounds = true;
                    }
                }

                if (point.Type == PointType.OccupiedStation || point.Type == PointType.ReferenceStation)
                {
                    StationPoint setupPoint = point as StationPoint;
                    if (setupPoint != null)
                    {
                        if (setupPoint.StationSetup == null)
                        {
                            continue;
                        }
                        if (point == setupPoint.StationSetup.OccupiedStation)
                        {
                            // remove all records which rely on this station setup
                            RemoveStationSetup(setupPoint.StationSetup);
                            continue;
                        }
                        if (point == setupPoint.StationSetup.ReferenceStation)
                        {
                            setupPoint.StationSetup.SetupReferenceStation(null);
                            setupPoint.StationSetup.UpdateStationSetup();
                            UpdatePointsFromStationSetup(setupPoint.StationSetup);
                            continue;
                        }
                    }

                }
                else if (point.Type == PointType.ReferenceObservation)
                {
                    ReferenceObservation refObs = point as ReferenceObservation;
                    if (refObs != null)
                    {
                        if (refObs.StationSetup == null)
                        {
                            continue;
                        }
                        if (point == refObs.StationSetup.ReferenceObservation)
                        {
                            refObs.StationSetup.SetupReferenceObservation(null);
                            refObs.StationSetup.UpdateStationSetup();
                            UpdatePointsFromStationSetup(refObs.StationSetup);
                            continue;
                        }
                    }
                }
            }

            if (trianglesToRemove.Count > 0)
            {
                List<DTMPoint> pointsToRetriangulate = new List<DTMPoint>();
                List<TriangleNet.Geometry.Segment> segments = new List<TriangleNet.Geometry.Segment>();
                

                foreach (Triangle triangle in trianglesToRemove)
                {
                    if (triangle != null)
                    {
                        // remove this triangle from the surface list
                        if (triangle.Surface != null && triangle.Surface.Triangles != null)
                        {
                            if (triangle.Surface.Triangles.Contains(triangle))
                            {
                                triangle.Surface.Triangles.Remove(triangle);
                                if (triangle.Surface.Triangles.Count <= 0)
                                {
                                    triangle.Surface.Triangles = null;
                                }
                            }
                        }

                        // Each gathered triangle is unlinked from all three vertices, removed ones
                        // included.
                        triangle.Point1.RemoveTriangle(triangle);
                        triangle.Point2.RemoveTriangle(triangle);
                        triangle.Point3.RemoveTriangle(triangle);



                        // Only a triangle with exactly one removed vertex adds its opposite edge
                        // as a segment; triangles with two or three removed vertices add none.
                        // Each remaining vertex is gathered once.
                        if (pointsToRemove.Contains(triangle.Point1) && !pointsToRemove.Contains(triangle.Point2) && !pointsToRemove.Contains(triangle.Point3))
                        {
                            segments.Add(new TriangleNet.Geometry.Segment( new TriangleNet.Geometry.Vertex(triangle.Point2.X, triangle.Point2.Y), new TriangleNet.Geometry.Vertex(triangle.Point3.X, triangle.Point3.Y)));
                        }
                        else if (pointsToRemove.Contains(triangle.Point2) && !pointsToRemove.Contains(triangle.Point1) && !pointsToRemove.Contains(triangle.Point3))
                        {
                            segments.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(triangle.Point1.X, triangle.Point1.Y), new TriangleNet.Geometry.Vertex(triangle.Point3.X, triangle.Point3.Y)));
                        }
                        else if (pointsToRemove.Contains(triangle.Point3) && !pointsToRemove.Contains(triangle.Point1) && !pointsToRemove.Contains(triangle.Point2))
                        {
                            segments.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(triangle.Point1.X, triangle.Point1.Y), new TriangleNet.Geometry.Vertex(triangle.Point2.X, triangle.Point2.Y)));
                        }

                        if (!pointsToRemove.Contains(triangle.Point1) && !pointsToRetriangulate.Contains(triangle.Point1))
                        {
                            pointsToRetriangulate.Add(triangle.Point1);
                        }
                        if (!pointsToRemove.Contains(triangle.Point2) && !pointsToRetriangulate.Contains(triangle.Point2))
                        {
                            pointsToRetriangulate.Add(triangle.Point2);
                        }
                        if (!pointsToRemove.Contains(triangle.Point3) && !pointsToRetriangulate.Contains(triangle.Point3))
                        {
                            pointsToRetriangulate.Add(triangle.Point3);
                        }
                    }
                }

                /// remove the old triangles, because they are overlapping the new ones; with
                /// fewer than three neighbours left the hole stays open
                foreach (Triangle thisTri in trianglesToRemove)
                {
                    // The gathered triangles leave the model before retriangulation; with fewer
                    // than three remaining vertices the method stops here and the hole stays open.
                    this.Triangles.Remove(thisTri);
                }
                LastTriSearched = null;

                TriangleNet.Geometry.Polygon polygon = new TriangleNet.Geometry.Polygon(pointsToRetriangulate.Count);
                if (pointsToRetriangulate.Count <= 2)
                {
                    return;
                }

                /// create vertices
                foreach (DTMPoint pt in pointsToRetriangulate)
                {
                    polygon.Add(new TriangleNet.Geometry.Vertex(pt.X, pt.Y));
                }
                /// constrain vertices
                foreach (TriangleNet.Geometry.Segment segThisSegment in segments)
                {
                    polygon.Add((TriangleNet.Geometry.ISegment)segThisSegment);
                }

                // ConformingDelaunay is on here, unlike the single-point repair, and Convex again
                // fills the hull, so the centroid test below keeps only triangles whose centre
                // lies in a removed triangle.
                TriangleNet.Meshing.ConstraintOptions conOptions = new TriangleNet.Meshing.ConstraintOptions() { ConformingDelaunay = true, Convex = true, SegmentSplitting = 2 };
                TriangleNet.Meshing.QualityOptions quaOptions = new TriangleNet.Meshing.QualityOptions() { MaximumAngle = 360, MinimumAngle = 0 };

                TriangleNet.Meshing.IMesh triMesh = polygon.Triangulate(conOptions, quaOptions);


                

                List<DTMPoint> steinerPoints = new List<DTMPoint>();

                if (triMesh.Vertices.Count > pointsToRetriangulate.Count)
                {
                    for (int ptsIncrement = pointsToRetriangulate.Count; ptsIncrement < triMesh.Vertices.Count; ptsIncrement++)
                    {
                        TriangleNet.Geometry.Vertex vertex = triMesh.Vertices.ElementAt(ptsIncrement);
                        // Vertices added by the mesher are marked Steiner and removed again
                        // afterwards, each removal retriangulating around it.
                        DTMPoint newpoint = new DTMPoint() { X = vertex.X, Y = vertex.Y, Z = -999, Type = PointType.Steiner };
                        pointsToRetriangulate.Add(newpoint);
                        steinerPoints.Add(newpoint);
                    }
                }

                foreach (TriangleNet.Topology.Triangle triangle in triMesh.Triangles)
                {
                    int index1 = triangle.GetVertexID(0);
                    int index2 = triangle.GetVertexID(1);
                    int index3 = triangle.GetVertexID(2);

                    if (index1 < pointsToRetriangulate.Count && index2 < pointsToRetriangulate.Count && index3 < pointsToRetriangulate.Count)
                    {
                        DTMPoint pt1 = pointsToRetriangulate[index1];
                        DTMPoint pt2 = pointsToRetriangulate[index2];
                        DTMPoint pt3 = pointsToRetriangulate[index3];

                        TriangleSurface triSurface = null;
                        double x = (pt1.X + pt2.X + pt3.X) / 3;
                        double y = (pt1.Y + pt2.Y + pt3.Y) / 3;
                        foreach (Triangle containsTri in trianglesToRemove)
                        {
                            if (containsTri.PointInTri(x, y))
                            {
                                if (containsTri.Surface == null)
                                {
                                    triSurface = GetSurface(0);
                                }
                                else
                                {
                                    triSurface = containsTri.Surface;
                                }
                                break;
                            }
                        }

                        if (triSurface != null)
                        {
                            Triangle newTri = new Triangle(triSurface, pt1, pt2, pt3);
                            this.Triangles.Add(newTri);
                        }
                    }
                }
                
                trianglesToRemove.Clear();
                pointsToRetriangulate.Clear();
                pointsToRemove.Clear();
                foreach (DTMPoint pt in steinerPoints)
                {
                    RemovePointFromTriangleModel(pt);
                }
            }
        }

        /// <summary>
        /// parses through all the points of the model and determines their features from the features collection.
        /// </summary>
        public void InterpretFeatures()
        {
            // Rebuilds all feature links from the labels in list order. Only coordinate and
            // observation points with labels are read; other non-false points and unlabelled ones
            // go under '@', and false points get nothing. A new string starts on a start code, on
            // a code's first use or after a closed string, and each append sets the closed state
            // from that point's close code. FENCE/ST, FENCE, FENCE/CL, FENCE give a closed string
            // of three and a string of one.
            if (FeaturesDictionary == null)
            {
                return;
            }

            // The codes are read afresh each time: the collections stay, with their render items,
            // and lose the points and strings of the last reading.
            foreach (PointFeatureCollection collection in PointFeatures.Values)
            {
                collection.Points.Clear();
            }
            foreach (LineFeatureCollection collection in LineFeatures.Values)
            {
                collection.FeatureItems.Clear();
                collection.CADFeatureItems.Clear();
            }
            foreach (DTMPoint point in Points)
            {
                point.PointFeatures = null;
                point.LineFeatures = null;
                point.CADFeatures = null;
            }

            // The '@' fallback feature is made sure of once before the walk, as in SetupFeatures.
            PointFeature pointfeature = null;
            if (FeaturesDictionary.ContainsKey('@'))
            {
                if (FeaturesDictionary['@'].Count <= 0)
                {
                    pointfeature = new PointFeature();
                    pointfeature.Code = "@";
                    pointfeature.FieldCode = "@";
                    FeaturesDictionary['@'] = new List<Feature>() { pointfeature };
                }
                else
                {
                    Feature feature = FeaturesDictionary['@'][0];
                    if (feature is PointFeature)
                    {
                        pointfeature = feature as PointFeature;
                    }
                }
            }
            else
            {
                pointfeature = new PointFeature();
                pointfeature.Code = "@";
                pointfeature.FieldCode = "@";
                FeaturesDictionary.Add('@', new List<Feature>() { pointfeature });
            }
            for (int i=0; i < Points.Count; i++)
            {
                DTMPoint point = Points[i];
                if (point.Type != PointType.FalsePoint)
                {
                    if ((point.Type != PointType.Coordinate && point.Type != PointType.Observation) || (point.PointLabel == "" || (point.PointLabel == null && pointfeature != null)))
                    {
                        if (PointFeatures.ContainsKey(pointfeature.FieldCode) == false)
                        {
                            PointFeatures.Add(pointfeature.FieldCode, new PointFeatureCollection(pointfeature, this));
                        }
                        PointFeatures[pointfeature.FieldCode].AddPoint(point);
                    }
                    else
                    {
                            string[] featureStringArray = point.PointLabel.ToUpper().Split(' ');
                            for (int j = 0; j < featureStringArray.Length; j++)
                            {
                                bool removed = false;
                                if (featureStringArray[j] == "")
                                {
                                    removed = true;
                                }
                                string[] descriptionParts = featureStringArray[j].Split('/');
                                if (descriptionParts.Length <= 0)
                                {
                                    removed = true;
                                }
                                string code = descriptionParts[0];
                                if (code == "")
                                {
                                    removed = true;
                                }
                                // An empty token, from repeated spaces, puts the point under '@'
                                // and reading moves on to the next token.
                                if (removed)
                                {
                                    if (PointFeatures.TryGetValue(pointfeature.FieldCode, out PointFeatureCollection temporaryPointFeatureCollection))
                                    {
                                        temporaryPointFeatureCollection.AddPoint(point);
                                    }
                                    else
                                    {
                                        temporaryPointFeatureCollection = new PointFeatureCollection(pointfeature, this);
                                        temporaryPointFeatureCollection.AddPoint(point);
                                        PointFeatures.Add(pointfeature.FieldCode, temporaryPointFeatureCollection);
                                    }
                                    continue;
                                }

                                bool checkcode = false;
                                bool breakline = false;
                                bool isCAD = false;
                                int offset = 0;
                                for (int k = 1; k < descriptionParts.Length; k++)
                                {
                                    string entity = descriptionParts[k];
                                    // check for a start or "ST", which is a forward break (causes the line to break - the next code cannot connect to this one)
                                    if (entity == "ST" | entity == "START")
                                    {
                                        checkcode = true;
                                    }
                                    // check for "CL" or "CLOSE""
                                    if (entity == "CL" | entity == "CLOSE")
                                    {
                                        breakline = true;
                                    }
                                    if (int.TryParse(entity, out offset))
                                    {
                                        if ((i + offset <= (Points.Count - 1)) & ((i + offset) >= 0))
                                        {
                                            isCAD = true;
                                        }
                                    }
                                }
                                Feature foundFeature = null;
                                int maxCharMatch = 0;
                                int maxbbMatch = 0;
                                char ch = code[0];
                                // As in AddPointFeature, only features sharing the code's first
                                // character are tried, and a first character with no group leaves
                                // the token unread.
                                if (FeaturesDictionary.ContainsKey(ch))
                                {
                                    /// check for matching code in the Features File
                                    foreach (Feature feature in FeaturesDictionary[ch])
                                    {
                                        int maxChar = 0;
                                        int minbbCount = 0;
                                        if (feature.IsCodeValid(code, ref maxChar, ref minbbCount))
                                        {
                                            /// find the best match based on character match first, then bounding box name match
                                            if (maxChar > maxCharMatch || (maxChar == maxCharMatch && minbbCount > maxbbMatch))
                                            {
                                                foundFeature = feature;
                                                maxCharMatch = maxChar;
                                                maxbbMatch = minbbCount;
                                            }
                                        }
                                    }

                                    if (foundFeature != null)
                                    {
                                        if (foundFeature is LineFeature)
                                        {
                                            if (LineFeatures.ContainsKey(foundFeature.FieldCode))
                                            {
                                                LineFeatureCollection lineCollection = LineFeatures[foundFeature.FieldCode];
                                                if (isCAD)
                                                {
                                                    if (lineCollection.CADFeatureItems.ContainsKey(code) == false)
                                                    {
                                                        lineCollection.CADFeatureItems.Add(code, new List<CADLineFeatureItem>());
                                                    }
                                                    CADLineFeatureItem cadItem = new CADLineFeatureItem(code, lineCollection);
                                                    cadItem.AddStartPoint(point);
                                                    cadItem.AddEndPoint(Points[i + offset]);
                                                    lineCollection.CADFeatureItems[code].Add(cadItem);
                                                }
                                                else
                                                {
                                                    if (lineCollection.FeatureItems.ContainsKey(code) == false)
                                                    {
                                                        lineCollection.FeatureItems.Add(code, new List<LineFeatureItem>());
                                                    }
                                                    // Unlike AddPointFeature, no search by list position
                                                    // is needed: points arrive in list order, so the
                                                    // point is appended to the last string unless a new
                                                    // one must start.
                                                    if (checkcode || lineCollection.FeatureItems[code].Count <= 0 || lineCollection.FeatureItems[code].Last().Closed)
                                                    {
                                                        LineFeatureItem lineItem = new LineFeatureItem(code, lineCollection);
                                                        lineItem.AddPoint(point);
                                                        lineItem.Closed = breakline;
                                                        lineItem.Started = checkcode;
                                                        lineCollection.FeatureItems[code].Add(lineItem);
                                                    }
                                                    else
                                                    {
                                                        LineFeatureItem lineItem = lineCollection.FeatureItems[code].Last();
                                                        lineItem.AddPoint(point);
                                                        lineItem.Closed = breakline;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                LineFeatureCollection lineCollection = new LineFeatureCollection(foundFeature as LineFeature, this);
                                                if (isCAD)
                                                {
                                                    CADLineFeatureItem cadItem = new CADLineFeatureItem(code, lineCollection);
                                                    cadItem.AddStartPoint(point);
                                                    cadItem.AddEndPoint(Points[i + offset]);
                                                    lineCollection.CADFeatureItems.Add(code, new List<CADLineFeatureItem>() { cadItem });
                                                }
                                                else
                                                {
                                                    LineFeatureItem lineItem = new LineFeatureItem(code, lineCollection);
                                                    lineItem.AddPoint(point);
                                                    lineItem.Closed = breakline;
                                                    lineItem.Started = checkcode;
                                                    lineCollection.FeatureItems.Add(code, new List<LineFeatureItem>() { lineItem });
                                                }
                                                LineFeatures.Add(foundFeature.FieldCode, lineCollection);
                                            }
                                        }
                                        else if (foundFeature is PointFeature)
                                        {
                                            if (PointFeatures.ContainsKey(foundFeature.FieldCode))
                                            {
                                                PointFeatures[foundFeature.FieldCode].AddPoint(point);
                                            }
                                            else
                                            {
                                                PointFeatureCollection pointCollection = new PointFeatureCollection(foundFeature as PointFeature, this);
                                                pointCollection.AddPoint(point);
                                                PointFeatures.Add(foundFeature.FieldCode, pointCollection);
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // A code that no feature accepts puts the point under '@',
                                        // and the remaining tokens of the label are still read.
                                        if (PointFeatures.TryGetValue(pointfeature.FieldCode, out PointFeatureCollection temporaryPointFeatureCollection))
                                        {
                                            temporaryPointFeatureCollection.AddPoint(point);
                                        }
                                        else
                                        {
                                            temporaryPointFeatureCollection = new PointFeatureCollection(pointfeature, this);
                                            temporaryPointFeatureCollection.AddPoint(point);
                                            PointFeatures.Add(pointfeature.FieldCode, temporaryPointFeatureCollection);
                                        }
                                    }

                                }
                            }
                    }
                }

            }
        }

        /// <summary>
        /// Makes the entity in an OFM unique, and renames it
        /// </summary>
        /// <param name="collection">String collection</param>
        /// <param name="code">Feature Code/OFM</param>
        public void MakeStringUnique(LineFeatureCollection collection, string code)
        {
            // Gives every string and CAD item filed under code a key of its own, CODE(n) with the
            // smallest n not yet a key in either dictionary, and rewrites the labels of their
            // points to the new code. Two WALL strings become WALL(1) and WALL(2), or WALL(2) and
            // WALL(3) if WALL(1) is already a key. The old key is removed afterwards.
            if (collection == null || code == null)
            {
                return;
            }
            // Labels are rebuilt from uppercase tokens, so rewritten labels end up in uppercase;
            // the replacement acts on every occurrence of the code text inside each token, so
            // WALL/ST becomes WALL(1)/ST.
            string upperCode = code.ToUpper();
            int instance = 1;
            if (collection.FeatureItems != null && collection.FeatureItems.ContainsKey(code))
            {
                List<LineFeatureItem> entities = collection.FeatureItems[code];
                for (int i = 0; i < entities.Count; i++)
                {
                    LineFeatureItem entity = entities[i];
                    if (entity.Points != null)
                    {
                        // instance is not raised after a name is used; adding that name as a key
                        // makes this loop step past it for the next item.
                        string newcode = upperCode + "(" + instance + ")";
                        while ((collection.FeatureItems?.ContainsKey(newcode) ?? false) ||
                               (collection.CADFeatureItems?.ContainsKey(newcode) ?? false))
                        {
                            instance++;
                            newcode = upperCode + "(" + instance + ")";
                        }
                        entity.Code = newcode;
                        foreach (DTMPoint point in entity.Points)
                        {
                            if (point.PointLabel != null && point.PointLabel != "")
                            {
                                string newLabel = "";
                                string[] featureParts = point.PointLabel.ToUpper().Split(' ');
                                for (int j = 0; j < featureParts.Length; j++)
                                {
                                    string part = featureParts[j];
                                    if (j == 0)
                                    {
                                        newLabel += part.Replace(upperCode, newcode);
                                    }
                                    else
                                    {
                                        newLabel += " " + part.Replace(upperCode, newcode);
                                    }
                                }
                                point.PointLabel = newLabel;
                            }
                        }
                        collection.FeatureItems.Add(newcode, new List<LineFeatureItem>() { entity });
                    }
                }
                collection.FeatureItems.Remove(code);
            }
            if (collection.CADFeatureItems != null && collection.CADFeatureItems.ContainsKey(code))
            {
                List<CADLineFeatureItem> cadEntities = collection.CADFeatureItems[code];
                for (int i = 0; i < cadEntities.Count; i++)
                {
                    CADLineFeatureItem cadEntity = cadEntities[i];
                    if (cadEntity.StartLine != null && cadEntity.EndLine != null)
                    {
                        string newcode = upperCode + "(" + instance + ")";
                        while ((collection.FeatureItems?.ContainsKey(newcode) ?? false) ||
                               (collection.CADFeatureItems?.ContainsKey(newcode) ?? false))
                        {
                            instance++;
                            newcode = upperCode + "(" + instance + ")";
                        }
                        cadEntity.Code = newcode;


                        // A CAD item's end labels are rewritten and the item filed under its new
                        // key only when both labels are non-empty.
                        if (cadEntity.StartLine.PointLabel != null && cadEntity.StartLine.PointLabel != "" && cadEntity.EndLine.PointLabel != null && cadEntity.EndLine.PointLabel != "")
                        {
                            string newLabel = "";
                            string[] featureParts = cadEntity.StartLine.PointLabel.ToUpper().Split(' ');
                            for (int j = 0; j < featureParts.Length; j++)
                            {
                                string part = featureParts[j];
                                if (j == 0)
                                {
                                    newLabel += part.Replace(upperCode, newcode);
                                }
                                else
                                {
                                    newLabel += " " + part.Replace(upperCode, newcode);
                                }
                            }
                            cadEntity.StartLine.PointLabel = newLabel;
                            newLabel = "";
                            featureParts = cadEntity.EndLine.PointLabel.ToUpper().Split(' ');
                            for (int j = 0; j < featureParts.Length; j++)
                            {
                                string part = featureParts[j];
                                if (j == 0)
                                {
                                    newLabel += part.Replace(upperCode, newcode);
                                }
                                else
                                {
                                    newLabel += " " + part.Replace(upperCode, newcode);
                                }
                            }
                            cadEntity.EndLine.PointLabel = newLabel;
                            collection.CADFeatureItems.Add(newcode, new List<CADLineFeatureItem>() { cadEntity });
                        }
                    }
                }
                collection.CADFeatureItems.Remove(code);
            }
        }

        public TriangleSurface GetSurface(int index)
        {
            // Surfaces are created up to the requested index. The first is created not contoured,
            // without volume, with R and G at 255 and ID 0; later ones get default settings and
            // their position as ID. GetSurface(1) on an empty list creates surfaces 0 and 1 and
            // returns surface 1. Because surface 0 is not contoured, triangles on it give no level
            // in CalcLevelFromTriangles and no volume.
            while (Surfaces.Count <= index)
            {
                if (Surfaces.Count <= 0)
                {
                    TriangleSurface surface = new TriangleSurface();
                    surface.Contour = false;
                    surface.Volume = false;
                    surface.R = 255;
                    surface.G = 255;
                    surface.ID = 0;
                    this.Surfaces.Add(surface);
                }
                else
                {
                    this.Surfaces.Add(new TriangleSurface() { ID = this.Surfaces.Count });
                }
            }
            return this.Surfaces[index];
        }

        #region// Methods that find the tri that the location falls within, and calculate the level
        /// <summary>
        /// -999 is returned when the location falls outside the triangles or lands on a surface
        /// that is not contoured. The parameter startTri is not read. The search instead starts
        /// from the last triangle found, which makes scans of nearby points quicker; it is
        /// forgotten whenever triangles leave the model.
        /// </summary>
        public double CalcLevelFromTriangles(double X, double Y, Triangle startTri = null)
        {
            Triangle tri;
            tri = FindTriangle(X, Y, LastTriSearched);
            // The cache is overwritten even with null after a miss, so the next search starts
            // again from the first triangle.
            LastTriSearched = tri;
            if (tri == null || tri.Surface.Contour == false) { return -999; }
            return tri.CalcLevelInTri(X, Y);
        }

        /// <summary>
        /// Start triangle for the walking search; every method here that takes triangles out of the
        /// model sets it to null.
        /// </summary>
        private Triangle LastTriSearched = null;

        public Triangle FindTriangleSerially(double X, double Y, Triangle startTriangle = null)
        {
            // Linear scan returning the first triangle in list order that contains the point,
            // after checking startTriangle; FindTriangle falls back to it when its walk fails.
            if (startTriangle != null && startTriangle.PointInTri(X, Y))
            {
                return startTriangle;
            }
            foreach (Triangle tri in Triangles)
            {
                if (tri.PointInTri(X, Y))
                {
                    return tri;
                }
            }
            return null;
        }

        public Triangle FindTriangle2(double X, double Y)
        {
            // Scans for a triangle whose edges put the point on their right at least twice, then
            // walks the mesh from it with TraverseMesh; null when no triangle qualifies.
            JunctionTriangle fndTri;
            Triangle startTri;
            fndTri = FindStartTri(X, Y);
            startTri = fndTri?.Triangle;
            if (startTri != null)
            {
                return TraverseMesh(startTri, X, Y);
            }
            else
            {
                return null;
            }
        }

        private Triangle TraverseMesh(Triangle ThisTriangle, double X, double Y)
        {
            // Recursive walk: the triangle itself, then its three neighbours, are tested first.
            // When the point lies right of two edges, the neighbour across the first such side is
            // searched and, if that finds nothing, the one across the second; otherwise
            // GetNextSearchTri picks the next triangle.
            if (ThisTriangle.PointInTri(X, Y))
            {
                return ThisTriangle;
            }

            int Side1;
            int Side2;
            //checks adjacent triangles first - this is a test for local triangulation
            var adjTri = CheckAdjacentTriangles(ThisTriangle, X, Y);
            if (adjTri != null)
            {
                return adjTri;
            }

            if (TriangleJunction(ThisTriangle, X, Y, out Side1, out Side2))
            {
                Triangle nextTri;
                nextTri = ThisTriangle.FindAdjacentTriangle(Side1);
                if (nextTri != null)
                {
                    Triangle fndTriangle;
                    fndTriangle = TraverseMesh(nextTri, X, Y);
                    if (fndTriangle == null)
                    {
                        nextTri = ThisTriangle.FindAdjacentTriangle(Side2);
                        if (nextTri != null)
                        {
                            fndTriangle = TraverseMesh(nextTri, X, Y);
                        }
                        else
                        {
                            return null;
                        }
                        return fndTriangle;
                    }
                    else
                    {
                        return fndTriangle;
                    }
                }
            }
            else
            {
                Triangle nextTri;
                nextTri = ThisTriangle.GetNextSearchTri(X, Y);
                if (nextTri != null)
                {
                    return TraverseMesh(nextTri, X, Y);
                }
            }
            return null;
        }

        private Triangle CheckAdjacentTriangles(Triangle Tri, double X, double Y)
        {
            // Tests the neighbours across sides 1 to 3 and returns the first that contains the
            // point.
            for (int i = 1; i < 4; i++)
            {
                Triangle T;
                T = Tri.FindAdjacentTriangle(i);
                if ((T != null))
                {
                    if (T.PointInTri(X, Y))
                    {
                        return T;
                    }
                }
            }
            return null;
        }

        private JunctionTriangle FindStartTri(double X, double Y)
        {
            // Linear scan for the first triangle that TriangleJunction accepts, returned together
            // with its two sides.
            int Side1, Side2;
            foreach (Triangle An_Tri in Triangles)
            {
                if (TriangleJunction(An_Tri, X, Y, out Side1, out Side2))
                {
                    return new JunctionTriangle(An_Tri, Side1, Side2);
                }
            }
            return null;
        }

        private bool TriangleJunction(Triangle Tri, double X, double Y, out int Side1, out int Side2)
        {
            // Counts the directed edges P1 to P2 (side 1), P2 to P3 (side 2) and P3 to P1 (side 3)
            // that have the point on their right; Side1 and Side2 receive the first and last such
            // side, and true means at least two. Right of sides 1 and 3 gives Side1 1, Side2 3 and
            // true; right of side 3 alone returns false at once.
            int count;
            Side1 = 0;
            Side2 = 0;
            count = 0;
            if (BELMETO.Maths.Vector.FNRightOf(Tri.Point1.X, Tri.Point1.Y, Tri.Point2.X, Tri.Point2.Y, X, Y))
            {
                count++;
                Side1 = 1;
            }

            if (BELMETO.Maths.Vector.FNRightOf(Tri.Point2.X, Tri.Point2.Y, Tri.Point3.X, Tri.Point3.Y, X, Y))
            {
                count += 1;
                if (Side1 == 0)
                {
                    Side1 = 2;
                }
                else
                {
                    Side2 = 2;
                }
            }

            if (BELMETO.Maths.Vector.FNRightOf(Tri.Point3.X, Tri.Point3.Y, Tri.Point1.X, Tri.Point1.Y, X, Y))
            {
                count += 1;
                if (Side1 == 0) { return false; }
                Side2 = 3;
            }
            return count > 1;
        }

        /// <summary>
        /// searches for a triangle within the Triangles collection, containing the point X,Y
        /// </summary>
        /// <param name="X">X coordinate of the point</param>
        /// <param name="Y">Y coordinate of the point</param>
        /// <param name="startTriangle">Triangle to start the search from.</param>
        /// <returns></returns>
        public Triangle FindTriangle(double X, double Y, Triangle startTriangle = null)
        {
            // Positions outside the Bounds box return null before any triangle is tested, so
            // Bounds must cover the mesh for searches to succeed.
            if (BELMETO.Maths.Intersection.FnInBox(Bounds.Min.X, Bounds.Min.Y, Bounds.Max.X, Bounds.Max.Y, X, Y) == false)
            {
                return null;
            }
            if (Triangles == null || Triangles.Count <= 0)
            {
                return null;
            }
            // Without a start triangle the walk begins at the first triangle in the list.
            Triangle startTri = null;
            Triangle currentTri = null;
            if (startTriangle != null)
            {
                startTri = startTriangle;
                currentTri = startTriangle;
            }
            else
            {
                startTri = Triangles.ElementAt(0);
                currentTri = Triangles.ElementAt(0);
            }
            currentTri = startTri;
            // Triangles already stepped onto. Meeting one again, even after asking
            // GetNextSearchTri for an alternative, means the walk is circling, so it falls back to
            // the linear scan; a dead end does the same.
            List<Triangle> checkedTri = new List<Triangle>();
            do
            {
                if (currentTri.PointInTri(X, Y))
                {
                    // returns the first triangle found which contains the point, 
                    // subsequent triangles which also contain this point will be ignored
                    return currentTri;
                }
                Triangle nextTri = currentTri.GetNextSearchTri(X, Y);
                if (nextTri == null)
                {
                    return FindTriangleSerially(X,Y);
                }
                else
                {
                    if (checkedTri.Contains(nextTri))
                    {
                        nextTri = currentTri.GetNextSearchTri(X, Y, nextTri);
                        if (nextTri == null)
                        {
                            return FindTriangleSerially(X, Y);
                        }
                        else if (checkedTri.Contains(nextTri))
                        {
                            // tri already exists in the checked tri list (potential infinite loop)
                            // end the search
                            //the benefit of this method is that, in the event that a straight line fit doesn't cross over a triangle from the
                            //start triangle to the end triangle, then this conditional code will prevent the code from getting stuck in an infinite loop.
                            return FindTriangleSerially(X, Y);
                        }
                    }
                    checkedTri.Add(nextTri);
                    //set the next triangle as the current triangle, unless it's the same as the start triangle - then the current triangle searched has been traversed.
                    currentTri = nextTri;
                }
            }
            while (currentTri != startTri);
            // Reached only when the walk returns to its start triangle without finding the point.
            return null;
        }


        #endregion
        #region// Methods for triangulating the model
        public (bool Success, string Error) TriangulateModel(bool MaintainExistingModel = false)
        {
            // Builds the mesh afresh from all points except false points, points with Z -999 and,
            // unless MaintainExistingModel is set, Steiner points, deduplicated by XY rounded to
            // three decimals. A full rebuild also takes breakline features as constraint segments.
            // New triangles take the surface of the old triangle under their centroid, or surface
            // 1, and vertices added by the mesher join Points as Steiner points.
            TriangleNet.Geometry.Polygon polygon;

            polygon = new TriangleNet.Geometry.Polygon(Points.Count);

            Dictionary<(double, double), DTMPoint> pointDictionary = new Dictionary<(double, double), DTMPoint>();
            List<(DTMPoint, double)> zErrors = new List<(DTMPoint, double)>();
            List<TriangleNet.Geometry.Segment> segments = new List<TriangleNet.Geometry.Segment>();
            // When keeping the existing model, an edge with no neighbour, or whose neighbour has
            // ID 0, becomes a constraint segment, and each triangle's ID is set to 1 as it is
            // visited.
            if (MaintainExistingModel && Triangles.Count > 0)
            {
                //create a new polygon from the existing boundary
                foreach (Triangle tri in Triangles)
                {
                    // if the hull doesn't have triangles on any side create constraining segment
                    Triangle tri1 = tri.FindAdjacentTriangle(1);
                    Triangle tri2 = tri.FindAdjacentTriangle(2);
                    Triangle tri3 = tri.FindAdjacentTriangle(3);
                    if (tri1 == null || tri1.ID == 0)
                    {
                        polygon.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(tri.Point1.X, tri.Point1.Y), new TriangleNet.Geometry.Vertex(tri.Point2.X, tri.Point2.Y)));
                    }
                    if (tri2 == null || tri2.ID == 0)
                    {
                        polygon.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(tri.Point2.X, tri.Point2.Y), new TriangleNet.Geometry.Vertex(tri.Point3.X, tri.Point3.Y)));
                    }
                    if (tri3 == null || tri3.ID == 0)
                    {
                        polygon.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(tri.Point3.X, tri.Point3.Y), new TriangleNet.Geometry.Vertex(tri.Point1.X, tri.Point1.Y)));
                    }
                    tri.ID = 1;
                }
            }

            // Surface triangle lists are cleared before any new triangle is created.
            foreach (TriangleSurface surface in Surfaces)
            {
                surface.Triangles = null;
            }

            /// insert the points to the polygon
            foreach (DTMPoint point in Points)
            {
                if (point.Type != PointType.FalsePoint)
                {
                    /// remove steiner points when not maintaining existing model, because
                    /// new steiner points will be added within this method
                    if (point.Type != PointType.Steiner || MaintainExistingModel)
                    {
                        // A point with Z -999 has no level and is left out; it is listed with its
                        // own Z, so the later restore changes nothing for it.
                        if (point.Z == -999)
                        {
                            zErrors.Add((point, point.Z));
                        }
                        else
                        {
                            // Points are keyed on X and Y rounded to three decimals; a later point
                            // landing on a taken key is left out and its Z is parked at -999 so
                            // the breakline code below skips segments touching it. (100.0004, 50)
                            // and (100.0001, 50) share the key (100.000, 50.000), so the second is
                            // excluded. Its Z is restored after the segments are built.
                            double x = Math.Round(point.X, 3);
                            double y = Math.Round(point.Y, 3);
                            if (pointDictionary.ContainsKey((x, y)) == false)
                            {
                                pointDictionary.Add((x, y), point);
                            }
                            else
                            {
                                zErrors.Add((point, point.Z));
                                point.Z = -999;
                            }
                        }
                    }
                }
            }

            List<DTMPoint> Vertices = pointDictionary.Select(kvp => kvp.Value).ToList();

            // With fewer than three vertices the method returns success with a message, leaving
            // Triangles as they were although surface lists have already been cleared.
            if (Vertices.Count <= 2)
            {
                /// not enough points
                /// quit
                return (true, "No Points");
            }
            else
            {
                /// populate new polygon
                foreach (DTMPoint point in Vertices)
                {
                    // Steiner points are in Vertices only when the existing model is kept, and
                    // each point of Vertices is added, so the vertex IDs index Vertices.
                    if (point.Type != PointType.Steiner || MaintainExistingModel)
                    {
                        polygon.Add(new TriangleNet.Geometry.Vertex(point.X, point.Y, point.Z));
                    }
                }
            }

            if (MaintainExistingModel == false)
            {
                // Breakline features add their line items, including the closing edge of closed
                // items, and their CAD segments as constraints. Segments that touch a point
                // without a level are left out. They are only built for a full rebuild, and they
                // are added to the polygon once all are gathered.
                foreach (string featureCode in LineFeatures.Keys)
                {
                    LineFeatureCollection featureCollection = LineFeatures[featureCode];
                    if (featureCollection.Feature.BreakLineType == BreakLineType.BreakLine)
                    {
                        foreach (string cadCode in featureCollection.CADFeatureItems.Keys)
                        {
                            List<CADLineFeatureItem> cadFeatureList = featureCollection.CADFeatureItems[cadCode];
                            foreach (CADLineFeatureItem cadFeature in cadFeatureList)
                            {
                                if ((cadFeature.StartLine.Z != -999) && (cadFeature.EndLine.Z != -999))
                                {
                                    segments.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(cadFeature.StartLine.X, cadFeature.StartLine.Y), new TriangleNet.Geometry.Vertex(cadFeature.EndLine.X, cadFeature.EndLine.Y)));
                                }
                            }
                        }
                        foreach (string featureItemCode in featureCollection.FeatureItems.Keys)
                        {
                            List<LineFeatureItem> featureItemList = featureCollection.FeatureItems[featureItemCode];
                            foreach (LineFeatureItem featureItem in featureItemList)
                            {
                                if (featureItem.Points.Count >= 2)
                                {
                                    for (int i = 0; i < featureItem.Points.Count - 1; i++)
                                    {
                                        DTMPoint pt1 = featureItem.Points[i];
                                        DTMPoint pt2 = featureItem.Points[i + 1];
                                        if ((pt1.Z != -999) && (pt2.Z != -999))
                                        {
                                            segments.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(pt1.X, pt1.Y), new TriangleNet.Geometry.Vertex(pt2.X, pt2.Y)));

                                        }
                                    }
                                    if (featureItem.Closed)
                                    {
                                        DTMPoint pt1 = featureItem.Points.Last();
                                        DTMPoint pt2 = featureItem.Points.First();
                                        if ((pt1.Z != -999) && (pt2.Z != -999))
                                        {
                                            segments.Add(new TriangleNet.Geometry.Segment(new TriangleNet.Geometry.Vertex(pt1.X, pt1.Y), new TriangleNet.Geometry.Vertex(pt2.X, pt2.Y)));
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
                foreach (TriangleNet.Geometry.Segment segment in segments)
                {
                    polygon.Add(segment);
                }
            }

            /// restore z
            foreach ((DTMPoint, double) point in zErrors)
            {
                // Z values parked at -999 for duplicates are restored now that segment building no
                // longer needs them.
                point.Item1.Z = point.Item2;
            }
            zErrors.Clear();
            // Convex makes TriangleNet enclose the convex hull, so a full rebuild covers the hull
            // of all points used.
            TriangleNet.Meshing.ConstraintOptions conOptions = new TriangleNet.Meshing.ConstraintOptions() { ConformingDelaunay = false, Convex = true, SegmentSplitting = 2 };
            TriangleNet.Meshing.QualityOptions quaOptions = new TriangleNet.Meshing.QualityOptions() { MaximumAngle = 179, MinimumAngle = 0 };

            /// set up variables
            Triangle currTri = null;
            List<Triangle> newTriangles = new List<Triangle>();
            List<DTMPoint> steinerPoints = new List<DTMPoint>();
            
            TriangleNet.Meshing.IMesh triMesh = null;
            bool success = true;
            string error = "Success";
            // A triangulation exception becomes a false result with its message. triMesh then
            // stays null and Triangles is still replaced below by the empty new list, so the mesh
            // is cleared.
            try
            {
                triMesh = polygon.Triangulate(conOptions, quaOptions);
            }
            catch (Exception ex) 
            {
                success = false;
                error = ex.Message;                
            }

            if (triMesh != null)
            {
                // Vertices past the input count were added by the mesher; they keep the mesher's Z
                // and are appended so vertex IDs still index Vertices.
                if (triMesh.Vertices.Count > Vertices.Count)
                {
                    for (int ptsIncrement = Vertices.Count; ptsIncrement < triMesh.Vertices.Count; ptsIncrement++)
                    {
                        TriangleNet.Geometry.Vertex vertex = triMesh.Vertices.ElementAt(ptsIncrement);
                        DTMPoint newpoint = new DTMPoint() { X = vertex.X, Y = vertex.Y, Z = vertex.z };
                        Vertices.Add(newpoint);
                        steinerPoints.Add(newpoint);
                    }
                }

                // Every point's triangle list is cleared before the new triangles are built.
                foreach(DTMPoint point in Points)
                {
                    point.Triangles = null;
                }

                foreach (TriangleNet.Topology.Triangle triangle in triMesh.Triangles)
                {
                    int index1 = triangle.GetVertexID(0);
                    int index2 = triangle.GetVertexID(1);
                    int index3 = triangle.GetVertexID(2);

                    DTMPoint pt1 = Vertices[index1];
                    DTMPoint pt2 = Vertices[index2];
                    DTMPoint pt3 = Vertices[index3];

                    TriangleSurface surface = null;
                    double x = (pt1.X + pt2.X + pt3.X) / 3;
                    double y = (pt1.Y + pt2.Y + pt3.Y) / 3;

                    Triangle newTri;
                    //restrict search to existing model
                    if (Triangles != null && Triangles.Count > 0)
                    {

                        // The old mesh is still in Triangles at this stage, so it is what gets
                        // searched for the surface, starting the walk from the last triangle
                        // found.
                        Triangle tri = FindTriangle(x, y, currTri);
                        if (tri != null)
                        {
                            if (tri.Surface != null)
                            {
                                surface = tri.Surface;
                            }
                            currTri = tri;
                        }
                    }
                    if (surface == null)
                    {
                        // Triangles outside the old mesh, or over old triangles without a surface,
                        // go on surface 1.
                        surface = GetSurface(1);
                    }
                    {
                        newTri = new Triangle(surface, pt1, pt2, pt3);
                        newTriangles.Add(newTri);
                    }
                }
                polygon = null;
                triMesh = null;
            }
            // The new list replaces the old one only now, after all surface lookups against the
            // old mesh are done.
            Triangles = newTriangles;
            LastTriSearched = null;
            int index = 0;
            foreach (DTMPoint point in steinerPoints)
            {
                // Steiner points are numbered from 1 in each call and appended to Points.
                index++;
                point.Type = PointType.Steiner;
                point.PointID = "Steiner" + index.ToString();
                Points.Add(point);
            }
            SaveRequired = true;
            return (success, error);
        }

        /// <summary>
        /// Creates a model from the outer boundary of the triangles
        /// </summary>
        /// <returns></returns>
        public DTM CreateBaseModel()
        {
            // Copies the two endpoints of every mesh edge without a neighbouring triangle into a
            // new model as new points, then triangulates them. Endpoints shared by two boundary
            // edges are copied twice, and TriangulateModel's XY deduplication keeps the first
            // copy, so the new model holds only the boundary points of this one.
            DTM model = new DTM();
            foreach (Triangle tri in Triangles)
            {
                if (tri.FindAdjacentTriangle(1) == null)
                {
                    DTMPoint pt1 = new DTMPoint(tri.Point1.X, tri.Point1.Y, tri.Point1.Z);
                    DTMPoint pt2 = new DTMPoint(tri.Point2.X, tri.Point2.Y, tri.Point2.Z);
                    model.Points.Add(pt1);
                    model.Points.Add(pt2);
                }

                if (tri.FindAdjacentTriangle(2) == null)
                {
                    DTMPoint pt1 = new DTMPoint(tri.Point3.X, tri.Point3.Y, tri.Point3.Z);
                    DTMPoint pt2 = new DTMPoint(tri.Point2.X, tri.Point2.Y, tri.Point2.Z);
                    model.Points.Add(pt1);
                    model.Points.Add(pt2);
                }

                if (tri.FindAdjacentTriangle(3) == null)
                {
                    DTMPoint pt1 = new DTMPoint(tri.Point1.X, tri.Point1.Y, tri.Point1.Z);
                    DTMPoint pt2 = new DTMPoint(tri.Point3.X, tri.Point3.Y, tri.Point3.Z);
                    model.Points.Add(pt1);
                    model.Points.Add(pt2);
                }


            }

            model.TriangulateModel();
            return model;
        }

        #endregion
        #region// Methods for generating a cross section through the model
        private List<Point3D> CalcSectionThroughModel(Point2D StartPoint, Point2D EndPoint)
        {
            BELMETO.Maths.Trig.RPC(StartPoint.X, StartPoint.Y, EndPoint.X, EndPoint.Y, 1);
            return null;
        }

        private List<Point3D> SectionStartPoint(Point2D StartPoint, Point2D EndPoint) 
        {
            List<DTMPoint> Section = new List<DTMPoint>();

            Triangle startTriangle = FindTriangle(StartPoint.X, StartPoint.Y);
            if (startTriangle != null)
            {
                DTMPoint point = new DTMPoint();
                point.X = StartPoint.X;
                point.Y = StartPoint.Y;
                point.Z = startTriangle.CalcLevelInTri(StartPoint.X, StartPoint.Y);
                Section.Add(point);
            }
            return null;
        }
        #endregion
        #region// Method: Returns a collection of triangles within the specified boundaries of the triangle data set
        public List<Triangle> GetTrianglesInBox(Point3D Point1, Point3D Point2)
        {
            // A triangle is returned when any vertex lies in the box spanned by Point1 and Point2,
            // or when any of its sides crosses the straight segment from Point1 to Point2; only X
            // and Y are used.
            List<Triangle> Tris;
            Tris = new List<Triangle>();

            foreach (Triangle Tri in Triangles)
            {
                if (Maths.Intersection.FnInBox(Point1.X, Point1.Y, Point2.X, Point2.Y, Tri.Point1.X, Tri.Point1.Y)
                    || Maths.Intersection.FnInBox(Point1.X, Point1.Y, Point2.X, Point2.Y, Tri.Point2.X, Tri.Point2.Y)
                    || Maths.Intersection.FnInBox(Point1.X, Point1.Y, Point2.X, Point2.Y, Tri.Point3.X, Tri.Point3.Y))
                {
                    Tris.Add(Tri);
                }
                else
                {
                    double ix = double.PositiveInfinity;
                    double iy = double.PositiveInfinity;
                    //if the sides of the Tri intersect the edge of the box.
                    if (Maths.Intersection.IntersectLines(Tri.Point1.X, Tri.Point1.Y, Tri.Point2.X, Tri.Point2.Y, Point1.X, Point1.Y, Point2.X, Point2.Y, ref ix, ref iy)
                        || Maths.Intersection.IntersectLines(Tri.Point2.X, Tri.Point2.Y, Tri.Point3.X, Tri.Point3.Y, Point1.X, Point1.Y, Point2.X, Point2.Y, ref ix, ref iy)
                        || Maths.Intersection.IntersectLines(Tri.Point3.X, Tri.Point3.Y, Tri.Point1.X, Tri.Point1.Y, Point1.X, Point1.Y, Point2.X, Point2.Y, ref ix, ref iy))
                    {
                        Tris.Add(Tri);
                    }
                }
            }
            return Tris;
        }
        #endregion
        #region
        /// <summary>
        /// sorts the points based on a certain parameter specified in the function. 
        /// </summary>
        /// <param name="property">Property determines the list of points to return.</param>
        public void SortPoints(PointProperties property)
        {
            // Builds sortedPoints, the order SortedPoints exposes. Properties every point has sort
            // all points; for properties only some points have, those come first ordered by the
            // value and the rest follow in their Points order. Any other property leaves
            // sortedPoints null, so SortedPoints falls back to Points.
            sortedPoints = null;
            switch (property) {
                case PointProperties.Command:
                    // Command orders points by their type.
                    sortedPoints = Points.OrderBy(p => p.Type).ToList<DTMPoint>();
                    break;
                case PointProperties.PtNum:
                    sortedPoints = Points.OrderBy(p => p.PointID).ToList();
                    break;
                case PointProperties.Label:
                    sortedPoints = Points.OrderBy(p => p.PointLabel).ToList();
                    break;
                case PointProperties.Notes1:
                    // Points with at least one note are ordered by the first note: notes b and a
                    // and a point without notes give a, b, then the point without notes.
                    List<DTMPoint> noteOrderedPoints = new List<DTMPoint>();
                    foreach (DTMPoint point in Points)
                    {
                        if (point.Notes != null && point.Notes.Length >= 1)
                        {
                            noteOrderedPoints.Add(point);
                        }
                    }
                    sortedPoints = noteOrderedPoints.OrderBy(p => p.Notes[0]).ToList();
                    foreach (DTMPoint point in Points)
                    {
                        if (!sortedPoints.Contains(point)) { sortedPoints.Add(point); }
                    }

                    break;
                case PointProperties.Notes2:
                    List<DTMPoint> notesOrderedPoints = new List<DTMPoint>();
                    foreach (DTMPoint point in Points)
                    {
                        if (point.Notes != null && point.Notes.Length >= 2)
                        {
                            notesOrderedPoints.Add(point);
                        }
                    }
                    sortedPoints = notesOrderedPoints.OrderBy(p => p.Notes[1]).ToList();
                    foreach (DTMPoint point in Points)
                    {
                        if (!sortedPoints.Contains(point)) { sortedPoints.Add(point); }
                    }
                    break;
                case PointProperties.HCR:
                    // Horizontal circle readings come from observations and azimuth corrections
                    // alike, compared in radians as stored.
                    List<(double, DTMPoint)> hcr = new List<(double, DTMPoint)>();
                    foreach (DTMPoint thisPoint in Points)
                    {
                        if (thisPoint is ObservationPoint)
                        {
                            var observationPoint = (ObservationPoint)thisPoint as ObservationPoint;
                            hcr.Add((observationPoint.HCR, observationPoint));
                        }
                        else if (thisPoint is AzimuthCorrection)
                        {
                            var azimuthCorrection = (AzimuthCorrection)thisPoint as AzimuthCorrection;
                            hcr.Add((azimuthCorrection.HCR, azimuthCorrection));
                        }
                    }

                    sortedPoints = hcr.OrderBy(p => p.Item1).Select(p => p.Item2).ToList();
                    foreach (DTMPoint point in Points)
                    {
                        if (!sortedPoints.Contains(point)) { sortedPoints.Add(point); }
                    }
                    break;
                case PointProperties.VCR:
                    List<ObservationPoint> observationsVCR = new List<ObservationPoint>();
                    foreach (DTMPoint pnt in Points)
                    {
                        if (pnt is ObservationPoint)
                        {
                            ObservationPoint ptPoint = (ObservationPoint)pnt as ObservationPoint;
                            observationsVCR.Add(ptPoint);
                        }
                    }
                    observationsVCR = observationsVCR.OrderBy(p => p.VCR).ToList();
                    sortedPoints = new List<DTMPoint>();
                    foreach ( ObservationPoint point in observationsVCR)
                    {
                        sortedPoints.Add(point);
                    }
                    foreach ( DTMPoint point in Points)
                    {
                        if (!sortedPoints.Contains(point)) { sortedPoints.Add(point); }
                    }
                    break;
                case PointProperties.SD:
                    List<ObservationPoint> observationsSD = new List<ObservationPoint>();
                    foreach (DTMPoint pnt in Points)
                    {
                        if (pnt is ObservationPoint)
                        {
                            ObservationPoint ptPoint = (ObservationPoint)pnt as ObservationPoint;
                            observationsSD.Add(ptPoint);
                        }
                    }
                    observationsSD = observationsSD.OrderBy(p => p.SD).ToList();
                    sortedPoints = new List<DTMPoint>();
                    foreach (ObservationPoint point in observationsSD)
                    {
                        sortedPoints.Add(point);
                    }
                    foreach (DTMPoint point in Points)
                    {
                        if (!sortedPoints.Contains(point)) { sortedPoints.Add(point); }
                    }
                    break;
                case PointProperties.TgtHt:
                    // Target heights of observations are sorted together with the ObjectHeight of
                    // station points.
                    List<(double, DTMPoint)> tgtHts = new List<(double, DTMPoint)>();
                    foreach (DTMPoint thisPoint in Points)
                    {
                        if (thisPoint is ObservationPoint)
                        {
                            var observationPoint = (ObservationPoint)thisPoint as ObservationPoint;
                            tgtHts.Add((observationPoint.TargetHeight, observationPoint));
                        }
                        else if (thisPoint is StationPoint)
                        {
                            var setupPoint = (StationPoint)thisPoint as StationPoint;
                            tgtHts.Add((setupPoint.ObjectHeight, setupPoint));
                        }
                    }

                    sortedPoints = tgtHts.OrderBy(p => p.Item1).Select(p => p.Item2).ToList();
                    foreach (DTMPoint point in Points)
                    {
                        if (!sortedPoints.Contains(point)) { sortedPoints.Add(point); }
                    }
                    break;
                case PointProperties.X:
                    sortedPoints = Points.OrderBy(p => p.X).ToList();
                    break;
                case PointProperties.Y:
                    sortedPoints = Points.OrderBy(p => p.Y).ToList();
                    break;
                case PointProperties.Z:
                    sortedPoints = Points.OrderBy(p => p.Z).ToList();
                    break;
                default:
                    break;
            }
        }

        public DTMPoint GetClosestPoint(Point2D point)
        {
            // Nearest point in plan by squared distance, skipping false points; the first of
            // equally close points wins and null is returned when every point is false. From (0,
            // 0), a point at (3, 4) scores 25 and one at (1, 1) scores 2 and is chosen.
            if (Points?.Count <= 0)
            {
                return null;
            }
            DTMPoint returnValue = null;
            double ptD = 0;
            double ptDist = 0;
            double prevDist = Double.MaxValue;
            foreach (DTMPoint thisPoint in Points)
            {
                if (thisPoint.Type == PointType.FalsePoint)
                {
                    continue;
                }
                double dx = point.X - thisPoint.X;
                ptD = point.Y - thisPoint.Y;
                ptDist = dx * dx + ptD * ptD;
                if (ptDist < prevDist)
                {
                    prevDist = ptDist;
                    returnValue = thisPoint;
                }
            }
            return returnValue;
        }

        public DTMPoint GetClosestPoint(Ray ray)
        {
            // Nearest point by the ClosestDistanceOnALine measure between the ray's origin and
            // end, skipping false points; the first of equal distances wins.
            if (Points?.Count <= 0)
            {
                return null;
            }
            DTMPoint returnValue = null;
            double ptD = 0;
            double prevDist = Double.MaxValue;
            foreach (DTMPoint thisPoint in Points)
            {
                if (thisPoint.Type == PointType.FalsePoint)
                {
                    continue;
                }
                ptD = BELMETO.Maths.Vector.ClosestDistanceOnALine(ray.Origin.X, ray.Origin.Y, ray.Origin.Z, ray.End.X, ray.End.Y, ray.End.Z, thisPoint.X, thisPoint.Y, thisPoint.Z);
                if (ptD < prevDist)
                {
                    prevDist = ptD;
                    returnValue = thisPoint;
                }
            }
            return returnValue;
        }
        #endregion

        #region PrivatePropertiesMethods
        /// <summary>
        /// sorted version of the points
        /// </summary>
        private List<DTMPoint> sortedPoints;

        /// <summary>
        /// Backing field for ModelOffset, created by its getter on first read.
        /// </summary>
        private Point3D modelOffset;
        #endregion
    }
}
