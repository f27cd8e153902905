using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using BELMETO.Maths;
using BELMETO.Models.Rendering;

namespace BELMETO.Models
{
    /// <summary>
    /// Where a point lies against an alignment: chainage, offset (positive to the right) and the
    /// signed horizontal radius there (positive curving right, 0 on a straight).
    /// </summary>
    public class AlignmentVector5
    {
        public double chainage;
        public double offset;
        public double radius;
    }

    /// <summary>
    /// The cant at a chainage, in metres: positive where the curve turns right (clockwise),
    /// negative where it turns left.
    /// </summary>
    public class CantStation
    {
        public double Chainage { get; set; }
        public double Cant { get; set; }
    }

    /// <summary>
    /// An alignment (string): the horizontal and vertical alignments and the cant. It is kept in
    /// an .nst file named after it, in the project's Alignment Strings\name folder.
    /// </summary>
    public class Alignment : Datasource
    {
        private const string FileHeader = ";BELMETO Alignment File";

        public Horizontal Horizontal { get; } = new Horizontal();
        public Vertical Vertical { get; } = new Vertical();

        /// <summary>
        /// Cant values by increasing chainage; GetCantAtChainage runs linearly between them.
        /// </summary>
        public List<CantStation> CantStations { get; } = new List<CantStation>();

        public string StringName
        {
            get { return Name; }
            set { Name = value; }
        }

        /// <summary>
        /// The .nst file the alignment was read from or written to.
        /// </summary>
        public string StringFile
        {
            get { return FilePath; }
            set { FilePath = value; }
        }

        /// <summary>
        /// Points along the alignment every metre, with the design levels; refreshed when the
        /// alignment is read or built.
        /// </summary>
        public List<Point3D> Coords { get; } = new List<Point3D>();

        public Point3D ModelOffset { get; set; } = new Point3D();
        public SharedRenderItem RenderItem { get; set; }

        /// <summary>
        /// The folder of the alignment's file; "" when it has none.
        /// </summary>
        public string Directory()
        {
            return string.IsNullOrEmpty(StringFile) ? "" : Path.GetDirectoryName(StringFile);
        }

        /// <summary>
        /// The cant at the chainage, linear between the given values and held beyond the first
        /// and last; 0 when none is given.
        /// </summary>
        public double GetCantAtChainage(double chainage)
        {
            if (CantStations.Count == 0)
            {
                return 0;
            }
            if (chainage <= CantStations[0].Chainage)
            {
                return CantStations[0].Cant;
            }
            for (int i = 1; i < CantStations.Count; i++)
            {
                CantStation from = CantStations[i - 1];
                CantStation to = CantStations[i];
                if (chainage <= to.Chainage)
                {
                    return from.Cant + (to.Cant - from.Cant) * (chainage - from.Chainage) / (to.Chainage - from.Chainage);
                }
            }
            return CantStations[CantStations.Count - 1].Cant;
        }

        /// <summary>
        /// Fills the list with points along the alignment every step from its start, and its end,
        /// at the design levels (0 without a vertical alignment).
        /// </summary>
        public void CalcDrawCoords(List<Point3D> output, double step)
        {
            output.Clear();
            foreach ((double chainage, Point2D point) in Horizontal.Sample(step))
            {
                double level = Vertical.Elements.Count > 0 ? Vertical.GradeLevel(chainage) : 0;
                output.Add(new Point3D(point.X, point.Y, level));
            }
        }

        internal void UpdateCoords()
        {
            CalcDrawCoords(Coords, 1.0);
        }

        /// <summary>
        /// Builds the alignment from a line: straights between its points, chainage 0 at the
        /// first, and their levels as the vertical PVIs (without curves). Points on the previous
        /// one in plan are left out. The name is the file name of the path.
        /// </summary>
        public void LineToString(List<Point3D> points, string path)
        {
            List<Point3D> kept = new List<Point3D>();
            foreach (Point3D point in points)
            {
                if (kept.Count == 0 || Vector.FnDistance(kept[kept.Count - 1].X, kept[kept.Count - 1].Y, point.X, point.Y) > 1e-6)
                {
                    kept.Add(point);
                }
            }
            if (kept.Count < 2)
            {
                throw new ArgumentException("A line needs two points apart to make an alignment.", nameof(points));
            }
            Horizontal.Elements.Clear();
            Vertical.Elements.Clear();
            CantStations.Clear();
            double chainage = 0;
            for (int i = 0; i < kept.Count; i++)
            {
                if (i > 0)
                {
                    chainage += Vector.FnDistance(kept[i - 1].X, kept[i - 1].Y, kept[i].X, kept[i].Y);
                }
                double bearing = i + 1 < kept.Count
                    ? Trig.RPC(kept[i].X, kept[i].Y, kept[i + 1].X, kept[i + 1].Y)
                    : Trig.RPC(kept[i - 1].X, kept[i - 1].Y, kept[i].X, kept[i].Y);
                Horizontal.Elements.Add(new HorizontalElement { Chainage = chainage, X = kept[i].X, Y = kept[i].Y, Bearing = bearing });
                Vertical.Elements.Add(new VerticalElement { Chainage = chainage, Level = kept[i].Z });
            }
            StringFile = path;
            StringName = Path.GetFileNameWithoutExtension(path);
            UpdateCoords();
        }

        /// <summary>
        /// Writes the alignment as an .nst file: a header line, then the sections [horizontal]
        /// (chainage,x,y,bearing,radius,endradius per point), [vertical] (chainage,level,curve
        /// length per PVI) and [cant] (chainage,cant), in invariant numbers. Lines starting with
        /// ';' are comments.
        /// </summary>
        public void SaveNST(string path)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.WriteLine(FileHeader);
                writer.WriteLine("[horizontal]");
                writer.WriteLine(";chainage,x,y,bearing,radius,endradius");
                foreach (HorizontalElement e in Horizontal.Elements)
                {
                    writer.WriteLine(Line(e.Chainage, e.X, e.Y, e.Bearing, e.Radius, e.EndRadius));
                }
                writer.WriteLine("[vertical]");
                writer.WriteLine(";chainage,level,curvelength");
                foreach (VerticalElement e in Vertical.Elements)
                {
                    writer.WriteLine(Line(e.Chainage, e.Level, e.Length));
                }
                writer.WriteLine("[cant]");
                writer.WriteLine(";chainage,cant");
                foreach (CantStation e in CantStations)
                {
                    writer.WriteLine(Line(e.Chainage, e.Cant));
                }
            }
            StringFile = path;
            StringName = Path.GetFileNameWithoutExtension(path);
        }

        private static string Line(params double[] values)
        {
            return string.Join(",", Array.ConvertAll(values, v => v.ToString("R", CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Reads an .nst file as SaveNST writes it. The name is the file name. Throws an
        /// IOException when the file cannot be read, and an InvalidDataException when it is not
        /// an alignment file or has fewer than two horizontal points.
        /// </summary>
        public void LoadNST(string path)
        {
            string[] lines = File.ReadAllLines(path);
            Horizontal.Elements.Clear();
            Vertical.Elements.Clear();
            CantStations.Clear();
            string section = null;
            foreach (string text in lines)
            {
                string line = text.Trim();
                if (line.Length == 0 || line.StartsWith(";"))
                {
                    continue;
                }
                if (line.StartsWith("["))
                {
                    section = line.ToLowerInvariant();
                    continue;
                }
                string[] fields = line.Split(',');
                double[] v = new double[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                {
                    if (!double.TryParse(fields[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i]))
                    {
                        throw new InvalidDataException("Not a number in " + path + ": " + line);
                    }
                }
                if (section == "[horizontal]" && v.Length == 6)
                {
                    Horizontal.Elements.Add(new HorizontalElement { Chainage = v[0], X = v[1], Y = v[2], Bearing = v[3], Radius = v[4], EndRadius = v[5] });
                }
                else if (section == "[vertical]" && v.Length == 3)
                {
                    Vertical.Elements.Add(new VerticalElement { Chainage = v[0], Level = v[1], Length = v[2] });
                }
                else if (section == "[cant]" && v.Length == 2)
                {
                    CantStations.Add(new CantStation { Chainage = v[0], Cant = v[1] });
                }
                else
                {
                    throw new InvalidDataException("Not an alignment line in " + path + ": " + line);
                }
            }
            if (Horizontal.Elements.Count < 2)
            {
                throw new InvalidDataException("No horizontal alignment in " + path);
            }
            StringFile = path;
            StringName = Path.GetFileNameWithoutExtension(path);
            UpdateCoords();
        }
    }
}
