using System;
using System.Globalization;
using System.IO;
using BELMETO.Models;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO.Esri;

namespace BELMETO.Import
{
    /// <summary>
    /// Reads an ESRI shapefile (.shp) into a model.
    /// </summary>
    public class ESRIReader
    {
        /// <summary>
        /// Reads the shapes of the file: each point of a Point, PointZ or MultiPoint shape becomes
        /// a model point; each part of a PolyLine and each ring of a Polygon becomes a string. All
        /// points carry the layer name (the file name, spaces made underscores) as their code;
        /// the first point of a string adds "/ST", and the last point of a ring adds "/CLOSE" in
        /// place of the ring's repeated first point. A shape without levels gives the null level
        /// -999. Returns null when the file is missing or is not a shapefile.
        /// </summary>
        public DTM ReadFile(string filePath)
        {
            Geometry[] shapes;
            try
            {
                shapes = Shapefile.ReadAllGeometries(filePath);
            }
            catch (Exception)
            {
                return null;
            }

            string code = Path.GetFileNameWithoutExtension(filePath).Replace(' ', '_');
            DTM dtm = SurveyFileReader.NewModel(filePath);
            foreach (Geometry shape in shapes)
            {
                if (shape == null)
                {
                    continue;
                }
                for (int i = 0; i < shape.NumGeometries; i++)
                {
                    Geometry part = shape.GetGeometryN(i);
                    if (part is NetTopologySuite.Geometries.Polygon polygon)
                    {
                        AddString(dtm, polygon.ExteriorRing.Coordinates, code, true);
                        foreach (LineString hole in polygon.InteriorRings)
                        {
                            AddString(dtm, hole.Coordinates, code, true);
                        }
                    }
                    else if (part is LineString line)
                    {
                        AddString(dtm, line.Coordinates, code, false);
                    }
                    else if (part is Point point && !point.IsEmpty)
                    {
                        AddPoint(dtm, point.Coordinate, code);
                    }
                }
            }
            return dtm;
        }

        private static void AddString(DTM dtm, Coordinate[] coordinates, string code, bool ring)
        {
            int count = coordinates.Length;
            if (ring && count > 1 && coordinates[0].Equals2D(coordinates[count - 1]))
            {
                count--;
            }
            for (int i = 0; i < count; i++)
            {
                string label = code;
                if (i == 0)
                {
                    label += "/ST";
                }
                else if (ring && i == count - 1)
                {
                    label += "/CLOSE";
                }
                AddPoint(dtm, coordinates[i], label);
            }
        }

        private static void AddPoint(DTM dtm, Coordinate coordinate, string label)
        {
            dtm.Points.Add(new DTMPoint(coordinate.X, coordinate.Y, double.IsNaN(coordinate.Z) ? -999 : coordinate.Z)
            {
                PointID = (dtm.Points.Count + 1).ToString(CultureInfo.InvariantCulture),
                PointLabel = label
            });
        }
    }
}
