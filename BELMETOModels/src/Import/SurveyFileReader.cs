using System;
using System.Globalization;
using System.IO;
using BELMETO.Models;

namespace BELMETO.Import
{
    /// <summary>
    /// Reads the survey files of the company format into a DTM. Both readers return null when the
    /// file is missing, unreadable or holds a line they cannot read.
    /// </summary>
    public static class SurveyFileReader
    {
        /// <summary>
        /// Reads a coordinate file (.gpf): a header line, then one point a line as
        /// PointID,Label,X,Y,Z. A label that holds commas keeps them: the label is everything
        /// between the ID and the last three fields.
        /// </summary>
        public static DTM ImportNRGGPF(string filePath)
        {
            string[] lines = ReadLines(filePath);
            if (lines == null || lines.Length == 0)
            {
                return null;
            }
            DTM dtm = NewModel(filePath);
            for (int i = 1; i < lines.Length; i++)
            {
                if (string.IsNullOrWhiteSpace(lines[i]))
                {
                    continue;
                }
                string[] fields = lines[i].Split(',');
                double[] values = ReadValues(fields, 2, 3, false);
                if (values == null)
                {
                    return null;
                }
                dtm.Points.Add(new DTMPoint(values[0], values[1], values[2])
                {
                    PointID = fields[0].Trim(),
                    PointLabel = Label(fields, 1, 3)
                });
            }
            return dtm;
        }

        /// <summary>
        /// Reads a polar survey file (.pdf): one record a line, the record type, the point ID, the
        /// label, then the values. Angles are ddd.mmss text, distances and heights in metres.
        /// <code>
        /// OS,ID,Label,X,Y,Z,InstrumentHeight   occupied station
        /// RS,ID,Label,X,Y,Z,TargetHeight       reference station
        /// RO,ID,Label,HCR,VCR,SD,TargetHeight  reference observation
        /// AZ,ID,Label,HCR                      azimuth correction
        /// OB,ID,Label,HCR,VCR,SD,TargetHeight  observation
        /// </code>
        /// As in the coordinate file, the label is everything between the ID and the values. The
        /// points keep the file's order, and the observations are reduced to coordinates by the
        /// model's station setups.
        /// </summary>
        public static DTM ImportNRGPDF(string filePath)
        {
            string[] lines = ReadLines(filePath);
            if (lines == null)
            {
                return null;
            }
            DTM dtm = NewModel(filePath);
            foreach (string line in lines)
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    continue;
                }
                string[] fields = line.Split(',');
                DTMPoint point = ReadRecord(fields);
                if (point == null)
                {
                    return null;
                }
                point.PointID = fields[1].Trim();
                point.PointLabel = Label(fields, 2, point is AzimuthCorrection ? 1 : 4);
                dtm.Points.Add(point);
            }
            if (dtm.Points.Count == 0)
            {
                return null;
            }
            dtm.GenerateStationSetups();
            return dtm;
        }

        /// <summary>
        /// The point of one polar record, or null when the record cannot be read.
        /// </summary>
        private static DTMPoint ReadRecord(string[] fields)
        {
            string type = fields[0].Trim().ToUpperInvariant();
            double[] values;
            switch (type)
            {
                case "OS":
                case "RS":
                    values = ReadValues(fields, 3, 4, false);
                    if (values == null)
                    {
                        return null;
                    }
                    return new StationPoint
                    {
                        X = values[0],
                        Y = values[1],
                        Z = values[2],
                        ObjectHeight = values[3],
                        Type = type == "OS" ? PointType.OccupiedStation : PointType.ReferenceStation
                    };
                case "RO":
                case "OB":
                    values = ReadValues(fields, 3, 4, true);
                    if (values == null)
                    {
                        return null;
                    }
                    ObservationPoint observation = type == "RO" ? new ReferenceObservation() : new ObservationPoint();
                    observation.HCR = values[0];
                    observation.VCR = values[1];
                    observation.SD = values[2];
                    observation.TargetHeight = values[3];
                    return observation;
                case "AZ":
                    values = ReadValues(fields, 3, 1, true);
                    return values == null ? null : new AzimuthCorrection { HCR = values[0] };
                default:
                    return null;
            }
        }

        /// <summary>
        /// The last count fields as numbers, with at least minLeading fields (type, ID, label)
        /// before them; null when one cannot be read. With angles, the first two values are ddd.mmss angles, returned in
        /// radians.
        /// </summary>
        private static double[] ReadValues(string[] fields, int minLeading, int count, bool angles)
        {
            if (fields.Length < minLeading + count)
            {
                return null;
            }
            double[] values = new double[count];
            for (int i = 0; i < count; i++)
            {
                string text = fields[fields.Length - count + i].Trim();
                if (angles && i < 2)
                {
                    double degrees = Maths.Trig.DMSToDeg(text);
                    if (degrees == -999)
                    {
                        return null;
                    }
                    values[i] = Maths.Trig.DegToRad(degrees);
                }
                else if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                {
                    return null;
                }
            }
            return values;
        }

        /// <summary>
        /// The fields between the leading fields and the last count fields, joined again by commas.
        /// </summary>
        private static string Label(string[] fields, int leading, int count)
        {
            return string.Join(",", fields, leading, fields.Length - leading - count).Trim();
        }

        /// <summary>
        /// The file's lines, or null when it is missing or cannot be read.
        /// </summary>
        internal static string[] ReadLines(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }
            try
            {
                return File.ReadAllLines(filePath);
            }
            catch (IOException)
            {
                return null;
            }
            catch (UnauthorizedAccessException)
            {
                return null;
            }
        }

        /// <summary>
        /// An empty model named after the file, as ExportToGPF names a saved one.
        /// </summary>
        internal static DTM NewModel(string filePath)
        {
            return new DTM { Name = Path.GetFileName(filePath), FilePath = filePath };
        }
    }
}
