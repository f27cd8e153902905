using System;
using System.Collections;
using System.ComponentModel;
using System.Data;

namespace BELMETO.Models
{
    /// <summary>
    /// One survey of the machine's control points, with the table that the TBM check shows:
    /// a row per point with its survey coordinates, the machine's template coordinates (control),
    /// the transformation residuals and the point's chainage and offsets from the tunnel axis.
    /// Rows are found by PointID, so the Add methods update a point's row rather than add one.
    /// Bound to a grid, the model shows its table.
    /// </summary>
    public class TBMDTM : DTM, IListSource
    {
        private static readonly string[] ValueColumns =
        {
            "SurveyX", "SurveyY", "SurveyZ", "Offset", "HtDiff",
            "TransformedX", "TransformedY", "TransformedZ",
            "ControlX", "ControlY", "ControlZ",
            "ResidualX", "ResidualY", "ResidualZ",
            "Chainage", "TunnelAxisOffsetX", "TunnelAxisOffsetY"
        };

        /// <summary>
        /// Columns: PointID (string), then the doubles SurveyX/Y/Z, Offset, HtDiff,
        /// TransformedX/Y/Z, ControlX/Y/Z, ResidualX/Y/Z, Chainage, TunnelAxisOffsetX/Y. Values not
        /// set are empty (DBNull).
        /// </summary>
        public DataTable TransformationData { get; }

        /// <summary>
        /// Chainage and horizontal and vertical deviations of the cutter head from the last check.
        /// </summary>
        public double FrontChainage { get; set; }
        public double FrontHzDeviation { get; set; }
        public double FrontVertDeviation { get; set; }

        public TBMDTM()
        {
            TransformationData = new DataTable("TransformationData");
            TransformationData.Columns.Add("PointID", typeof(string));
            foreach (string column in ValueColumns)
            {
                TransformationData.Columns.Add(column, typeof(double));
            }
        }

        /// <summary>
        /// Takes the points of a survey (the same point objects, in a list of its own), one row per
        /// point in the same order, with its survey coordinates.
        /// </summary>
        public TBMDTM(DTM survey) : this()
        {
            foreach (DTMPoint point in survey.Points)
            {
                Points.Add(point);
                DataRow row = TransformationData.NewRow();
                row["PointID"] = (object)point.PointID ?? DBNull.Value;
                row["SurveyX"] = point.X;
                row["SurveyY"] = point.Y;
                row["SurveyZ"] = point.Z;
                TransformationData.Rows.Add(row);
            }
        }

        /// <summary>
        /// Sets the point's template coordinates.
        /// </summary>
        public void AddControl(string id, double x, double y, double z)
        {
            SetValues(FindRow(id), "ControlX", x, "ControlY", y, "ControlZ", z);
        }

        /// <summary>
        /// Sets the point's residuals from the transformation.
        /// </summary>
        public void AddResidual(string id, double x, double y, double z)
        {
            SetValues(FindRow(id), "ResidualX", x, "ResidualY", y, "ResidualZ", z);
        }

        /// <summary>
        /// Sets the point's chainage and its lateral and vertical offsets from the tunnel axis.
        /// index is the point's row (its place in Points) or -1 to find the row by PointID.
        /// </summary>
        public void AddTunnelData(string id, double chainage, double offset, double level, int index)
        {
            DataRow row = index >= 0 && index < TransformationData.Rows.Count ? TransformationData.Rows[index] : FindRow(id);
            SetValues(row, "Chainage", chainage, "TunnelAxisOffsetX", offset, "TunnelAxisOffsetY", level);
        }

        bool IListSource.ContainsListCollection
        {
            get { return false; }
        }

        IList IListSource.GetList()
        {
            return ((IListSource)TransformationData).GetList();
        }

        /// <summary>
        /// The row of the point with this ID, added when there is none.
        /// </summary>
        private DataRow FindRow(string id)
        {
            foreach (DataRow row in TransformationData.Rows)
            {
                if (Equals(row["PointID"] as string, id))
                {
                    return row;
                }
            }
            DataRow added = TransformationData.NewRow();
            added["PointID"] = (object)id ?? DBNull.Value;
            TransformationData.Rows.Add(added);
            return added;
        }

        private static void SetValues(DataRow row, string x, double xValue, string y, double yValue, string z, double zValue)
        {
            row[x] = xValue;
            row[y] = yValue;
            row[z] = zValue;
        }
    }
}
