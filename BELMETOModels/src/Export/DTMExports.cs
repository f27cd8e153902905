using System;
using System.Globalization;
using System.IO;
using BELMETO.Models;

namespace BELMETO.Export
{
    /// <summary>
    /// Writes models to the company's survey files.
    /// </summary>
    public static class DTMExports
    {
        /// <summary>
        /// Writes the model's points to pathWithoutExtension + ".gpf" in the layout that
        /// SurveyFileReader.ImportNRGGPF reads: a header line, then PointID,Label,X,Y,Z, the label
        /// carrying the feature codes. Observations are written with their reduced coordinates.
        /// False points, the Steiner points of a triangulation and azimuth corrections (which have
        /// no position) are left out. Returns false when the file cannot be written.
        /// </summary>
        public static bool ExportDtmToGPF(DTM dtm, string pathWithoutExtension)
        {
            if (dtm == null || string.IsNullOrEmpty(pathWithoutExtension))
            {
                return false;
            }
            try
            {
                using (StreamWriter writer = new StreamWriter(pathWithoutExtension + ".gpf", false))
                {
                    writer.WriteLine("PointID,Label,X,Y,Z");
                    foreach (DTMPoint point in dtm.Points)
                    {
                        if (point.Type == PointType.FalsePoint || point.Type == PointType.Steiner || point.Type == PointType.AzimuthCorrection)
                        {
                            continue;
                        }
                        writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0},{1},{2:R},{3:R},{4:R}", point.PointID, point.PointLabel, point.X, point.Y, point.Z));
                    }
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
