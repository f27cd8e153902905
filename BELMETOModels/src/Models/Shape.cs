using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Maths;

namespace BELMETO.Models
{
    /// <summary>
    /// Which shape of a shape control is asked for: the design shape or the dynamic profile.
    /// </summary>
    public enum ShapeType
    {
        Design,
        Dynamic
    }

    /// <summary>
    /// Where a shape sits against its alignment. CenterOffsetX moves the shape sideways off the
    /// alignment (positive right); CenterOffsetY is the height of the tunnel axis above the
    /// alignment level. With ApplyCant not 0 the shape turns with the cant about that axis.
    /// </summary>
    public class ShapeConfig
    {
        public double CenterOffsetX { get; set; }
        public double CenterOffsetY { get; set; }
        public int ApplyCant { get; set; }
    }

    /// <summary>
    /// A piece of a shape outline from its start to its end: a straight line when Radius is 0,
    /// else the shorter circular arc of that radius, turning clockwise for a positive radius and
    /// anticlockwise for a negative one (x to the right, y up). A radius shorter than half the
    /// chord is taken as half the chord.
    /// </summary>
    public class ShapeElement
    {
        public double StartX { get; set; }
        public double StartY { get; set; }
        public double EndX { get; set; }
        public double EndY { get; set; }
        public double Radius { get; set; }

        private double Chord
        {
            get { return Vector.FnDistance(StartX, StartY, EndX, EndY); }
        }

        internal bool IsArc
        {
            get { return Radius != 0 && Chord > 0; }
        }

        /// <summary>
        /// The arc's centre and radius, the angle of its start (radians anticlockwise from +x) and
        /// its sweep (negative clockwise).
        /// </summary>
        internal void Arc(out double cx, out double cy, out double r, out double start, out double sweep)
        {
            double chord = Chord;
            r = Math.Max(Math.Abs(Radius), chord / 2);
            double h = Math.Sqrt(Math.Max(0, r * r - chord * chord / 4));
            double ux = (EndX - StartX) / chord;
            double uy = (EndY - StartY) / chord;
            // The centre of a clockwise arc lies right of the chord, of an anticlockwise one left.
            double side = Radius > 0 ? 1 : -1;
            cx = (StartX + EndX) / 2 + side * h * uy;
            cy = (StartY + EndY) / 2 - side * h * ux;
            start = Math.Atan2(StartY - cy, StartX - cx);
            sweep = -side * 2 * Math.Asin(Math.Min(1, chord / (2 * r)));
        }

        /// <summary>
        /// How far round the arc from its start the direction at the angle lies, in 0 to 2 pi.
        /// </summary>
        private static double Turn(double angle, double start, double sweep)
        {
            double turn = Math.Sign(sweep) * (angle - start) % (2 * Math.PI);
            return turn < 0 ? turn + 2 * Math.PI : turn;
        }

        internal double Length
        {
            get
            {
                if (!IsArc)
                {
                    return Chord;
                }
                Arc(out double cx, out double cy, out double r, out double start, out double sweep);
                return r * Math.Abs(sweep);
            }
        }

        /// <summary>
        /// Adds the start and the points between, so that no piece is longer than the step (a
        /// step of 0 or less keeps a line whole and cuts an arc every 10 degrees), shifted by x, y.
        /// The end is left to the next element.
        /// </summary>
        internal void AddPoints(List<Point2D> output, double step, double x, double y)
        {
            output.Add(new Point2D(StartX + x, StartY + y));
            if (!IsArc)
            {
                int lines = step > 0 ? Math.Max(1, (int)Math.Ceiling(Chord / step)) : 1;
                for (int i = 1; i < lines; i++)
                {
                    output.Add(new Point2D(StartX + (EndX - StartX) * i / lines + x, StartY + (EndY - StartY) * i / lines + y));
                }
                return;
            }
            Arc(out double cx, out double cy, out double r, out double start, out double sweep);
            int pieces = step > 0 ? (int)Math.Ceiling(r * Math.Abs(sweep) / step) : (int)Math.Ceiling(Math.Abs(sweep) / (Math.PI / 18));
            for (int i = 1; i < pieces; i++)
            {
                double angle = start + sweep * i / pieces;
                output.Add(new Point2D(cx + r * Math.Cos(angle) + x, cy + r * Math.Sin(angle) + y));
            }
        }

        /// <summary>
        /// The distance from the point to the element, with the nearest point of the element and
        /// its distance along the element from the start.
        /// </summary>
        internal double Nearest(double px, double py, out double along, out double fx, out double fy)
        {
            if (IsArc)
            {
                Arc(out double cx, out double cy, out double r, out double start, out double sweep);
                double d = Vector.FnDistance(cx, cy, px, py);
                if (d > 0)
                {
                    double turn = Turn(Math.Atan2(py - cy, px - cx), start, sweep);
                    if (turn <= Math.Abs(sweep))
                    {
                        along = r * turn;
                        fx = cx + r * (px - cx) / d;
                        fy = cy + r * (py - cy) / d;
                        return Math.Abs(d - r);
                    }
                }
                // Off the arc's span: the nearer end.
                double toStart = Vector.FnDistance(StartX, StartY, px, py);
                double toEnd = Vector.FnDistance(EndX, EndY, px, py);
                if (toStart <= toEnd)
                {
                    along = 0;
                    fx = StartX;
                    fy = StartY;
                    return toStart;
                }
                along = r * Math.Abs(sweep);
                fx = EndX;
                fy = EndY;
                return toEnd;
            }
            double length = Chord;
            double t = length > 0 ? ((px - StartX) * (EndX - StartX) + (py - StartY) * (EndY - StartY)) / (length * length) : 0;
            t = Math.Max(0, Math.Min(1, t));
            fx = StartX + t * (EndX - StartX);
            fy = StartY + t * (EndY - StartY);
            along = t * length;
            return Vector.FnDistance(fx, fy, px, py);
        }

        /// <summary>
        /// Grows the box by the element, with the arc's outermost points.
        /// </summary>
        internal void AddToBounds(Bounds bounds)
        {
            bounds.Update(StartX, StartY, 0);
            bounds.Update(EndX, EndY, 0);
            if (!IsArc)
            {
                return;
            }
            Arc(out double cx, out double cy, out double r, out double start, out double sweep);
            for (int i = 0; i < 4; i++)
            {
                double angle = i * Math.PI / 2;
                if (Turn(angle, start, sweep) <= Math.Abs(sweep))
                {
                    bounds.Update(cx + r * Math.Cos(angle), cy + r * Math.Sin(angle), 0);
                }
            }
        }

        /// <summary>
        /// The element moved by dx, dy, then turned clockwise about ax, ay by the angle whose
        /// cosine and sine are given. Turning keeps the radius and its sign.
        /// </summary>
        internal ShapeElement Placed(double dx, double dy, double ax, double ay, double cos, double sin)
        {
            double sx = StartX + dx - ax, sy = StartY + dy - ay;
            double ex = EndX + dx - ax, ey = EndY + dy - ay;
            return new ShapeElement
            {
                StartX = ax + sx * cos + sy * sin,
                StartY = ay - sx * sin + sy * cos,
                EndX = ax + ex * cos + ey * sin,
                EndY = ay - ex * sin + ey * cos,
                Radius = Radius
            };
        }
    }

    /// <summary>
    /// A tunnel shape: a cross-section outline of lines and arcs. In its own frame x runs across
    /// the shape (positive right, looking up the chainage) from its centre line and y up from the
    /// alignment level; config places it against the alignment. Placed on an alignment at a
    /// chainage (GetTansformedShape) it is in section coordinates: x the offset from the
    /// alignment, y the level.
    /// </summary>
    public class Shape
    {
        // Distance between the rail centres of standard-gauge track (m), for shapes built in code.
        private const double StandardGauge = 1.507;

        private double gauge = StandardGauge;

        /// <summary>
        /// The file the shape was read from; null for a shape built in code.
        /// </summary>
        public string FileName { get; private set; }

        public string LayerName { get; private set; } = "";
        public List<ShapeElement> Elements { get; } = new List<ShapeElement>();
        public ShapeConfig config { get; } = new ShapeConfig();

        /// <summary>
        /// The box round the elements, as CalcShapeBounds last found it (Z is 0).
        /// </summary>
        public Bounds ShapeBounds { get; private set; } = new Bounds();

        /// <summary>
        /// The tunnel axis from the alignment point: sideways and up, in the section plane.
        /// </summary>
        public Point2D TunnelAxis
        {
            get { return new Point2D(config.CenterOffsetX, config.CenterOffsetY); }
        }

        public Shape()
        {
        }

        /// <summary>
        /// Reads a shape file (.SHP or .NRGSHP, one layout): lines starting with ';' are comments;
        /// a [shape] section of key=value lines (layer, centeroffsetx, centeroffsety, applycant,
        /// each optional) and an [elements] section of startx,starty,endx,endy,radius lines, in
        /// invariant numbers. The gauge (distance between the rail centres) turns cant into an
        /// angle. Throws an IOException when the file cannot be read and an InvalidDataException
        /// when it is not a shape file or has no elements.
        /// </summary>
        public Shape(string file, double gauge)
        {
            this.gauge = gauge;
            string section = null;
            foreach (string text in File.ReadAllLines(file))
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
                int equals = line.IndexOf('=');
                string[] fields = line.Split(',');
                if (section == "[shape]" && equals > 0)
                {
                    string key = line.Substring(0, equals).Trim().ToLowerInvariant();
                    string value = line.Substring(equals + 1).Trim();
                    if (key == "layer")
                    {
                        LayerName = value;
                        continue;
                    }
                    if (key == "centeroffsetx")
                    {
                        config.CenterOffsetX = Number(value, file, line);
                        continue;
                    }
                    if (key == "centeroffsety")
                    {
                        config.CenterOffsetY = Number(value, file, line);
                        continue;
                    }
                    if (key == "applycant")
                    {
                        config.ApplyCant = (int)Number(value, file, line);
                        continue;
                    }
                }
                else if (section == "[elements]" && fields.Length == 5)
                {
                    Elements.Add(new ShapeElement
                    {
                        StartX = Number(fields[0], file, line),
                        StartY = Number(fields[1], file, line),
                        EndX = Number(fields[2], file, line),
                        EndY = Number(fields[3], file, line),
                        Radius = Number(fields[4], file, line)
                    });
                    continue;
                }
                throw new InvalidDataException("Not a shape line in " + file + ": " + line);
            }
            if (Elements.Count == 0)
            {
                throw new InvalidDataException("No shape elements in " + file);
            }
            FileName = file;
            CalcShapeBounds();
        }

        private static double Number(string text, string file, string line)
        {
            if (!double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
            {
                throw new InvalidDataException("Not a number in " + file + ": " + line);
            }
            return value;
        }

        /// <summary>
        /// A copy with the same name, layer, gauge and config, without elements.
        /// </summary>
        internal Shape EmptyCopy()
        {
            Shape copy = new Shape { FileName = FileName, LayerName = LayerName, gauge = gauge };
            copy.config.CenterOffsetX = config.CenterOffsetX;
            copy.config.CenterOffsetY = config.CenterOffsetY;
            copy.config.ApplyCant = config.ApplyCant;
            return copy;
        }

        /// <summary>
        /// The shape on the alignment at the chainage, in section coordinates (offset, level) of
        /// the plane square to the alignment there: placed by config on the design level (0
        /// without a vertical alignment) and, when it applies cant, turned by the cant there about
        /// the tunnel axis. Its ShapeBounds are calculated.
        /// </summary>
        public Shape GetTansformedShape(Alignment alignment, double chainage)
        {
            double level = alignment.Vertical.Elements.Count > 0 ? alignment.Vertical.GradeLevel(chainage) : 0;
            return Place(level, alignment.GetCantAtChainage(chainage));
        }

        /// <summary>
        /// The shape in section coordinates at the alignment level given, turned by the cant (m,
        /// positive raising the left rail, so the shape turns clockwise looking up the chainage)
        /// by asin(cant / gauge) about the tunnel axis when config applies cant.
        /// </summary>
        internal Shape Place(double level, double cant)
        {
            Shape placed = EmptyCopy();
            double angle = config.ApplyCant != 0 && cant != 0 ? Math.Asin(cant / gauge) : 0;
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            double axisX = config.CenterOffsetX;
            double axisY = level + config.CenterOffsetY;
            foreach (ShapeElement element in Elements)
            {
                placed.Elements.Add(element.Placed(config.CenterOffsetX, level, axisX, axisY, cos, sin));
            }
            placed.CalcShapeBounds();
            return placed;
        }

        public void CalcShapeBounds()
        {
            ShapeBounds = new Bounds();
            foreach (ShapeElement element in Elements)
            {
                element.AddToBounds(ShapeBounds);
            }
        }

        /// <summary>
        /// The outline as points, each element cut into pieces no longer than the step, shifted by
        /// x, y. An element's end is added only where the next element (the first, after the
        /// last) does not start there.
        /// </summary>
        public List<Point2D> ExplodeShape(double x, double y, double step)
        {
            List<Point2D> points = new List<Point2D>();
            for (int i = 0; i < Elements.Count; i++)
            {
                ShapeElement element = Elements[i];
                ShapeElement next = Elements[(i + 1) % Elements.Count];
                element.AddPoints(points, step, x, y);
                if (Vector.FnDistance(element.EndX, element.EndY, next.StartX, next.StartY) > 1e-9)
                {
                    points.Add(new Point2D(element.EndX + x, element.EndY + y));
                }
            }
            return points;
        }

        /// <summary>
        /// The nearest point of the outline to x, y: its distance along the outline from the start
        /// of the first element, and the offset (the shortest distance, never negative) of x, y
        /// from it. Both are left as they were when the shape has no elements.
        /// </summary>
        public void DistanceAndOffsetFromShape(double x, double y, ref double distance, ref double offset)
        {
            double before = 0;
            double best = double.PositiveInfinity;
            foreach (ShapeElement element in Elements)
            {
                double d = element.Nearest(x, y, out double along, out double fx, out double fy);
                if (d < best)
                {
                    best = d;
                    distance = before + along;
                    offset = d;
                }
                before += element.Length;
            }
        }

        /// <summary>
        /// The over- and underbreak of a section outline against the shape: the areas of the
        /// outline outside the shape (overbreak) and of the shape outside the outline
        /// (underbreak). Both are taken closed, the shape's arcs cut every step.
        /// </summary>
        public List<ClearancePolygon> CalcClearances(IList<Point2D> outline, double step)
        {
            return ClearancePolygon.Calculate(outline, ExplodeShape(0, 0, step));
        }

        /// <summary>
        /// Draws the shape on the control, scaled to fit it less the margin (pixels) and moved by
        /// offsetX, offsetY, y up. highlightElement is drawn red (-1 for none); showElementEnds
        /// marks the ends of the elements; fill shades the inside. points are drawn as red dots,
        /// with the labels of the same index beside them (null for none); machine draws the
        /// machine's front, rear and cross; showAxes draws the centre lines of the shape's box.
        /// The bounds are recalculated first.
        /// </summary>
        public void DrawShape(PaintEventArgs e, Control control, int highlightElement, bool showElementEnds, bool fill, List<Point2D> points, List<string> labels, MachineGraphics machine, int offsetX, int offsetY, int margin, bool showAxes)
        {
            CalcShapeBounds();
            if (!ShapeBounds.IsValid)
            {
                return;
            }
            Graphics g = e.Graphics;
            int width = control.Width;
            int height = control.Height;
            PointF Screen(double x, double y)
            {
                double sx = 0, sy = 0;
                Vector.CalcScaledCoords(width, height, x, y, ShapeBounds, ref sx, ref sy, margin);
                return new PointF((float)sx + offsetX, (float)sy + offsetY);
            }
            double step = Math.Max(ShapeBounds.Size.X, ShapeBounds.Size.Y) / 200;
            SmoothingMode smoothing = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            if (fill)
            {
                List<Point2D> outline = ExplodeShape(0, 0, step);
                if (outline.Count >= 3)
                {
                    using (SolidBrush brush = new SolidBrush(Color.LightGray))
                    {
                        g.FillPolygon(brush, outline.Select(p => Screen(p.X, p.Y)).ToArray());
                    }
                }
            }
            if (showAxes)
            {
                Point3D centre = ShapeBounds.Center;
                using (Pen axis = new Pen(Color.Gray, 1) { DashStyle = DashStyle.Dash })
                {
                    g.DrawLine(axis, Screen(ShapeBounds.Min.X, centre.Y), Screen(ShapeBounds.Max.X, centre.Y));
                    g.DrawLine(axis, Screen(centre.X, ShapeBounds.Min.Y), Screen(centre.X, ShapeBounds.Max.Y));
                }
            }
            using (Pen pen = new Pen(Color.Black, 2))
            using (Pen highlight = new Pen(Color.Red, 3))
            {
                for (int i = 0; i < Elements.Count; i++)
                {
                    ShapeElement element = Elements[i];
                    List<Point2D> line = new List<Point2D>();
                    element.AddPoints(line, step, 0, 0);
                    line.Add(new Point2D(element.EndX, element.EndY));
                    g.DrawLines(i == highlightElement ? highlight : pen, line.Select(p => Screen(p.X, p.Y)).ToArray());
                    if (showElementEnds)
                    {
                        PointF start = Screen(element.StartX, element.StartY);
                        PointF end = Screen(element.EndX, element.EndY);
                        g.DrawRectangle(Pens.Black, start.X - 3, start.Y - 3, 6, 6);
                        g.DrawRectangle(Pens.Black, end.X - 3, end.Y - 3, 6, 6);
                    }
                }
            }
            if (points != null)
            {
                for (int i = 0; i < points.Count; i++)
                {
                    PointF p = Screen(points[i].X, points[i].Y);
                    g.FillEllipse(Brushes.Red, p.X - 3, p.Y - 3, 6, 6);
                    if (labels != null && i < labels.Count)
                    {
                        g.DrawString(labels[i], control.Font, Brushes.Black, p.X + 4, p.Y + 2);
                    }
                }
            }
            if (machine != null)
            {
                using (Pen pen = new Pen(Color.Blue, 2))
                {
                    g.DrawLine(pen, Screen(machine.LeftVector.X, machine.LeftVector.Y), Screen(machine.RightVector.X, machine.RightVector.Y));
                    g.DrawLine(pen, Screen(machine.TopVector.X, machine.TopVector.Y), Screen(machine.BottomVector.X, machine.BottomVector.Y));
                    g.DrawLine(pen, Screen(machine.RearVector.X, machine.RearVector.Y), Screen(machine.FrontVector.X, machine.FrontVector.Y));
                }
                PointF front = Screen(machine.FrontVector.X, machine.FrontVector.Y);
                PointF rear = Screen(machine.RearVector.X, machine.RearVector.Y);
                g.FillEllipse(Brushes.Red, front.X - 5, front.Y - 5, 10, 10);
                g.FillEllipse(Brushes.Blue, rear.X - 5, rear.Y - 5, 10, 10);
            }
            g.SmoothingMode = smoothing;
        }
    }
}
