using System;

namespace BELMETO.Models
{
    /// <summary>
    /// An instrument setup: the occupied station and its orientation, from a reference station and
    /// the reference observation to it, or from an azimuth correction. A setup without an
    /// occupied station stands at 0,0,0, and one without orientation reads bearings as circle
    /// readings.
    /// </summary>
    public class StationSetup
    {
        public StationPoint OccupiedStation { get; private set; }
        public StationPoint ReferenceStation { get; private set; }
        public ReferenceObservation ReferenceObservation { get; private set; }
        public AzimuthCorrection AzimuthCorrection { get; private set; }

        /// <summary>
        /// Angle added to a horizontal circle reading to give its bearing.
        /// </summary>
        public double Orientation { get; private set; }

        public double StationX => OccupiedStation?.X ?? 0;
        public double StationY => OccupiedStation?.Y ?? 0;
        public double StationZ => OccupiedStation?.Z ?? 0;
        public double InstrumentHeight => OccupiedStation?.ObjectHeight ?? 0;

        public void SetupOccupiedStation(StationPoint station)
        {
            OccupiedStation = station;
            if (station != null)
            {
                station.StationSetup = this;
            }
            UpdateStationSetup();
        }

        public void SetupReferenceStation(StationPoint station)
        {
            ReferenceStation = station;
            if (station != null && station.StationSetup == null)
            {
                station.StationSetup = this;
            }
            UpdateStationSetup();
        }

        public void SetupReferenceObservation(ReferenceObservation observation)
        {
            ReferenceObservation = observation;
            if (observation != null)
            {
                observation.StationSetup = this;
            }
            UpdateStationSetup();
        }

        public void SetupAzimuthCorrection(AzimuthCorrection correction)
        {
            AzimuthCorrection = correction;
            if (correction != null)
            {
                correction.StationSetup = this;
            }
            UpdateStationSetup();
        }

        /// <summary>
        /// Works the orientation out again from the setup's points.
        /// </summary>
        public void UpdateStationSetup()
        {
            if (AzimuthCorrection != null)
            {
                Orientation = AzimuthCorrection.HCR;
            }
            else if (OccupiedStation != null && ReferenceStation != null && ReferenceObservation != null)
            {
                double bearing = Math.Atan2(ReferenceStation.X - OccupiedStation.X, ReferenceStation.Y - OccupiedStation.Y);
                Orientation = Normalise(bearing - ReferenceObservation.HCR);
            }
            else
            {
                Orientation = 0;
            }
        }

        internal static double Normalise(double angle)
        {
            angle %= 2 * Math.PI;
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }
}
