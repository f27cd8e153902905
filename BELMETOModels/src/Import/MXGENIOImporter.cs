using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using BELMETO.Models;

namespace BELMETO.Import
{
    /// <summary>
    /// Reads the 3D strings of an MX GENIO file (.txt) into a model.
    /// <para>
    /// A string starts with its header record "080,LABEL,subreference,options" and is followed by
    /// its co-ordinate records, X Y Z a point, up to the last co-ordinate record, which has X and Y
    /// of 0 and is not a point. The co-ordinate records follow the file's format statement
    /// (001FORMAT(3D23.17), (2F14.5,F12.5) ...), whose fields may run together; a record that does
    /// not fit it is read as values parted by spaces or commas. A record may hold more than one
    /// point. A level of -999 is a null level, kept as it is. Every other record (the GENIO
    /// header, 003 order statement, other string types, 999, FINISH, comments) is passed over.
    /// </para>
    /// </summary>
    public class MXGENIOImporter
    {
        private static readonly Regex FormatItem = new Regex(@"(\d*)([DEFGIX])(\d*)(?:\.\d+)?", RegexOptions.IgnoreCase);

        /// <summary>
        /// Reads the file's 3D strings into one model, whose points carry the string label as
        /// their code, the first point of each string with "/ST", so that each string makes its
        /// own line even when labels repeat. The result holds no model when the file is missing,
        /// holds no 3D string or holds a co-ordinate record that cannot be read.
        /// </summary>
        public LandXMLImport.ModelImport ImportGENIO(string filePath)
        {
            LandXMLImport.ModelImport result = new LandXMLImport.ModelImport();
            string[] lines = SurveyFileReader.ReadLines(filePath);
            if (lines == null)
            {
                return result;
            }

            DTM dtm = SurveyFileReader.NewModel(filePath);
            List<int> widths = null;
            string label = null;
            bool first = false;
            foreach (string line in lines)
            {
                if (label != null)
                {
                    double[] values = ReadCoordinates(line, widths);
                    if (values == null)
                    {
                        return result;
                    }
                    for (int i = 0; i + 2 < values.Length && label != null; i += 3)
                    {
                        if (values[i] == 0 && values[i + 1] == 0)
                        {
                            label = null;
                            break;
                        }
                        dtm.Points.Add(new DTMPoint(values[i], values[i + 1], values[i + 2])
                        {
                            PointID = (dtm.Points.Count + 1).ToString(CultureInfo.InvariantCulture),
                            PointLabel = first ? label + "/ST" : label
                        });
                        first = false;
                    }
                    continue;
                }
                string record = line.Trim();
                if (record.StartsWith("080,"))
                {
                    string[] fields = record.Split(',');
                    label = fields[1].Trim().Replace(' ', '_');
                    first = true;
                }
                else if (record.StartsWith("001") && record.IndexOf("FORMAT", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    widths = ReadFormat(record.Substring(record.IndexOf('(') + 1));
                }
            }
            if (dtm.Points.Count > 0)
            {
                result.Models.Add(dtm);
            }
            return result;
        }

        /// <summary>
        /// The field widths of a Fortran format such as "3D23.17)" or "2F14.5,F12.5)"; an X item
        /// gives a negative width, which is skipped. Null when the format holds nothing readable.
        /// </summary>
        private static List<int> ReadFormat(string format)
        {
            List<int> widths = new List<int>();
            foreach (Match item in FormatItem.Matches(format))
            {
                int repeat = item.Groups[1].Value.Length > 0 ? int.Parse(item.Groups[1].Value, CultureInfo.InvariantCulture) : 1;
                bool skip = item.Groups[2].Value.ToUpperInvariant() == "X";
                int width = skip ? repeat : (item.Groups[3].Value.Length > 0 ? int.Parse(item.Groups[3].Value, CultureInfo.InvariantCulture) : 0);
                if (width <= 0)
                {
                    continue;
                }
                for (int i = 0; i < (skip ? 1 : repeat); i++)
                {
                    widths.Add(skip ? -width : width);
                }
            }
            return widths.Count > 0 ? widths : null;
        }

        /// <summary>
        /// The values of a co-ordinate record, cut by the format's widths (repeated along the
        /// line) or else parted by spaces and commas; null when the record holds no whole point.
        /// </summary>
        private static double[] ReadCoordinates(string line, List<int> widths)
        {
            List<double> values = new List<double>();
            if (widths != null)
            {
                int position = 0;
                for (int i = 0; position < line.Length && line.Substring(position).Trim().Length > 0; i = (i + 1) % widths.Count)
                {
                    int width = Math.Abs(widths[i]);
                    string field = line.Substring(position, Math.Min(width, line.Length - position));
                    position += width;
                    if (widths[i] < 0)
                    {
                        continue;
                    }
                    if (!TryReadNumber(field, out double value))
                    {
                        values = null;
                        break;
                    }
                    values.Add(value);
                }
            }
            if (values == null || widths == null)
            {
                values = new List<double>();
                foreach (string field in line.Split(new[] { ' ', ',', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!TryReadNumber(field, out double value))
                    {
                        return null;
                    }
                    values.Add(value);
                }
            }
            return values.Count >= 3 && values.Count % 3 == 0 ? values.ToArray() : null;
        }

        /// <summary>
        /// Reads a Fortran number, whose exponent may be written with D.
        /// </summary>
        private static bool TryReadNumber(string text, out double value)
        {
            return double.TryParse(text.Trim().Replace('D', 'E').Replace('d', 'e'), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}
