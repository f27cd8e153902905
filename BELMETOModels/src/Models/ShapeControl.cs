using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace BELMETO.Models
{
    /// <summary>
    /// A row of the shape control: from its chainage on, the design shape and the dynamic profile
    /// (names of the control's shapes, "None" for none), and whether the shapes morph into those
    /// of the next row by its chainage.
    /// </summary>
    public class ShapeControlItem
    {
        public double Chainage { get; set; }
        public string Design { get; set; } = ShapeControl.NoShape;
        public string DynamicProfile { get; set; } = ShapeControl.NoShape;
        public bool MorphShape { get; set; }
    }

    /// <summary>
    /// The stretch from one shape control row to the next: the shape at its start and the shape
    /// it has morphed into by its end (the same name when it does not morph).
    /// </summary>
    public class ShapeSegment
    {
        public double StartChainage { get; set; }
        public double EndChainage { get; set; }
        public string StartShape { get; set; }
        public string EndShape { get; set; }
    }

    /// <summary>
    /// Which tunnel shape applies where along the alignment: the shapes by name (their file name)
    /// and the rows that name them from a chainage on. The first row's shapes also apply before
    /// its chainage (a single row at 1e20 applies everywhere). A morph is made along rays from
    /// X, Y (in the shapes' own frame) every Angle radians, as the options dialog holds it (5
    /// degrees unless set), between the outlines' farthest points on each ray.
    /// </summary>
    public class ShapeControl
    {
        /// <summary>
        /// The name that stands for no shape.
        /// </summary>
        internal const string NoShape = "None";

        private const string FileHeader = ";BELMETO Shape Control File";

        // Step (m) at which outlines are cut into points for morphing.
        private const double MorphStep = 0.01;

        private List<ShapeControlItem> shapeItems = new List<ShapeControlItem>();

        public double X { get; set; }
        public double Y { get; set; }
        public double Angle { get; set; } = 5 * Math.PI / 180;
        public string LayerName { get; set; } = "";
        public Dictionary<string, Shape> Shapes { get; set; } = new Dictionary<string, Shape>();

        /// <summary>
        /// The rows. Setting them drops the segments, which are then built again when needed.
        /// </summary>
        public List<ShapeControlItem> ShapeItems
        {
            get { return shapeItems; }
            set
            {
                shapeItems = value;
                DesignShapeSegments = null;
                DynamicShapeSegments = null;
            }
        }

        /// <summary>
        /// The segments of the design shapes and of the dynamic profiles, by chainage; null until
        /// SetupSegments builds them.
        /// </summary>
        public List<ShapeSegment> DesignShapeSegments { get; private set; }
        public List<ShapeSegment> DynamicShapeSegments { get; private set; }

        /// <summary>
        /// Reads every shape file (.SHP, .NRGSHP) of the folder into Shapes, under its file name,
        /// in place of a shape of that name. Files that are not shape files are left out; a
        /// folder that does not exist adds nothing.
        /// </summary>
        public void SetupShapes(string picturesDir, double gauge)
        {
            if (!Directory.Exists(picturesDir))
            {
                return;
            }
            foreach (string file in Directory.GetFiles(picturesDir))
            {
                string extension = Path.GetExtension(file).ToUpperInvariant();
                if (extension != ".SHP" && extension != ".NRGSHP")
                {
                    continue;
                }
                try
                {
                    Shapes[Path.GetFileName(file)] = new Shape(file, gauge);
                }
                catch (InvalidDataException)
                {
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Builds the segments from the rows in chainage order.
        /// </summary>
        public void SetupSegments()
        {
            List<ShapeControlItem> items = ShapeItems.OrderBy(i => i.Chainage).ToList();
            DesignShapeSegments = Segments(items, i => i.Design);
            DynamicShapeSegments = Segments(items, i => i.DynamicProfile);
        }

        private static List<ShapeSegment> Segments(List<ShapeControlItem> items, Func<ShapeControlItem, string> name)
        {
            List<ShapeSegment> segments = new List<ShapeSegment>();
            for (int i = 0; i < items.Count; i++)
            {
                ShapeControlItem next = i + 1 < items.Count ? items[i + 1] : null;
                segments.Add(new ShapeSegment
                {
                    StartChainage = items[i].Chainage,
                    EndChainage = next != null ? next.Chainage : items[i].Chainage,
                    StartShape = name(items[i]),
                    EndShape = next != null && items[i].MorphShape ? name(next) : name(items[i])
                });
            }
            return segments;
        }

        /// <summary>
        /// The segment at the chainage: the last that starts at or before it, else the first;
        /// null without rows.
        /// </summary>
        private ShapeSegment FindSegment(ShapeType type, double chainage)
        {
            if (DesignShapeSegments == null || DynamicShapeSegments == null)
            {
                SetupSegments();
            }
            List<ShapeSegment> segments = type == ShapeType.Design ? DesignShapeSegments : DynamicShapeSegments;
            ShapeSegment found = segments.Count > 0 ? segments[0] : null;
            foreach (ShapeSegment segment in segments)
            {
                if (segment.StartChainage <= chainage)
                {
                    found = segment;
                }
            }
            return found;
        }

        private Shape Named(string name)
        {
            return name != null && name != NoShape && Shapes.TryGetValue(name, out Shape shape) ? shape : null;
        }

        /// <summary>
        /// True when the segment morphs between two shapes of the control.
        /// </summary>
        private bool Morphs(ShapeSegment segment)
        {
            return segment.EndShape != segment.StartShape && segment.EndChainage > segment.StartChainage
                && Named(segment.StartShape) != null && Named(segment.EndShape) != null;
        }

        /// <summary>
        /// The design shape or dynamic profile at the chainage, placed in section coordinates at
        /// the level and cant given (see Shape.GetTansformedShape); morphed past the chainage of a
        /// row that morphs.
        /// Null where no shape is set. The alignment and radius are not read: the level and cant
        /// come placed.
        /// </summary>
        public Shape GetShape(double chainage, Alignment alignment, double level, double cant, double radius, ShapeType type)
        {
            ShapeSegment segment = FindSegment(type, chainage);
            if (segment == null || Named(segment.StartShape) == null)
            {
                return null;
            }
            Shape shape = Named(segment.StartShape);
            if (Morphs(segment) && chainage > segment.StartChainage)
            {
                double fraction = Math.Min(1, (chainage - segment.StartChainage) / (segment.EndChainage - segment.StartChainage));
                shape = Morph(shape, Named(segment.EndShape), fraction);
            }
            return shape.Place(level, cant);
        }

        /// <summary>
        /// The shape the given fraction of the way from one shape to the other: along each ray from
        /// X, Y the distance to the outline runs linearly from one to the other, and so do the
        /// centre offsets. Rays that miss either outline are left out; the outline joins the
        /// points with lines.
        /// </summary>
        private Shape Morph(Shape from, Shape to, double fraction)
        {
            Shape morph = from.EmptyCopy();
            morph.config.CenterOffsetX = from.config.CenterOffsetX + (to.config.CenterOffsetX - from.config.CenterOffsetX) * fraction;
            morph.config.CenterOffsetY = from.config.CenterOffsetY + (to.config.CenterOffsetY - from.config.CenterOffsetY) * fraction;
            List<Point2D> fromOutline = from.ExplodeShape(0, 0, MorphStep);
            List<Point2D> toOutline = to.ExplodeShape(0, 0, MorphStep);
            int rays = Math.Max(3, (int)Math.Ceiling(2 * Math.PI / (Angle > 0 ? Angle : 5 * Math.PI / 180) - 1e-9));
            List<Point2D> points = new List<Point2D>();
            for (int i = 0; i < rays; i++)
            {
                double angle = 2 * Math.PI * i / rays;
                double dx = Math.Cos(angle), dy = Math.Sin(angle);
                double a = Farthest(fromOutline, dx, dy);
                double b = Farthest(toOutline, dx, dy);
                if (a >= 0 && b >= 0)
                {
                    double r = a + (b - a) * fraction;
                    points.Add(new Point2D(X + r * dx, Y + r * dy));
                }
            }
            for (int i = 0; i < points.Count; i++)
            {
                Point2D next = points[(i + 1) % points.Count];
                morph.Elements.Add(new ShapeElement { StartX = points[i].X, StartY = points[i].Y, EndX = next.X, EndY = next.Y });
            }
            morph.CalcShapeBounds();
            return morph;
        }

        /// <summary>
        /// The distance from X, Y along the direction to the farthest crossing of the closed
        /// outline; -1 when the ray misses it.
        /// </summary>
        private double Farthest(List<Point2D> outline, double dx, double dy)
        {
            double farthest = -1;
            for (int i = 0; i < outline.Count; i++)
            {
                Point2D s = outline[i], e = outline[(i + 1) % outline.Count];
                double ex = e.X - s.X, ey = e.Y - s.Y;
                double denominator = dx * ey - dy * ex;
                if (denominator == 0)
                {
                    continue;
                }
                double t = ((s.X - X) * ey - (s.Y - Y) * ex) / denominator;
                double u = ((s.X - X) * dy - (s.Y - Y) * dx) / denominator;
                if (t >= 0 && u >= 0 && u <= 1 && t > farthest)
                {
                    farthest = t;
                }
            }
            return farthest;
        }

        /// <summary>
        /// The shapes at the chainage for the status bar: the design shape ("start > end" where
        /// it morphs), then " / " and the dynamic profile when there is one; "" for none. The
        /// alignment is not read.
        /// </summary>
        public string GetShapeString(double chainage, Alignment alignment)
        {
            List<string> parts = new List<string>();
            foreach (ShapeType type in new[] { ShapeType.Design, ShapeType.Dynamic })
            {
                ShapeSegment segment = FindSegment(type, chainage);
                if (segment == null || Named(segment.StartShape) == null)
                {
                    continue;
                }
                parts.Add(Morphs(segment) ? segment.StartShape + " > " + segment.EndShape : segment.StartShape);
            }
            return string.Join(" / ", parts);
        }

        /// <summary>
        /// Writes the shape control file (.SHC): a header line, a [control] section (layer, x, y,
        /// angle), a [shape] section per shape (name, file) and an [item] section per row
        /// (chainage, design, dynamic, morph as 1 or 0), each of key=value lines, numbers in
        /// invariant form.
        /// </summary>
        public void Export(string file)
        {
            using (StreamWriter writer = new StreamWriter(file))
            {
                writer.WriteLine(FileHeader);
                writer.WriteLine("[control]");
                writer.WriteLine("layer=" + LayerName);
                writer.WriteLine("x=" + Number(X));
                writer.WriteLine("y=" + Number(Y));
                writer.WriteLine("angle=" + Number(Angle));
                foreach (KeyValuePair<string, Shape> shape in Shapes)
                {
                    writer.WriteLine("[shape]");
                    writer.WriteLine("name=" + shape.Key);
                    writer.WriteLine("file=" + shape.Value.FileName);
                }
                foreach (ShapeControlItem item in ShapeItems)
                {
                    writer.WriteLine("[item]");
                    writer.WriteLine("chainage=" + Number(item.Chainage));
                    writer.WriteLine("design=" + item.Design);
                    writer.WriteLine("dynamic=" + item.DynamicProfile);
                    writer.WriteLine("morph=" + (item.MorphShape ? "1" : "0"));
                }
            }
        }

        private static string Number(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a shape control file as Export writes it: the layer, X, Y, Angle and the rows,
        /// which replace those held, and the segments. A named shape not held yet is read from its
        /// file, else from a file of its name beside the control file; a row naming a shape that
        /// is still missing gets "None". Throws an IOException when a file cannot be read and an
        /// InvalidDataException when the file is not a shape control file.
        /// </summary>
        public void Import(string file, double gauge)
        {
            List<ShapeControlItem> items = new List<ShapeControlItem>();
            string section = null;
            string shapeName = null;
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
                    if (section == "[item]")
                    {
                        items.Add(new ShapeControlItem());
                    }
                    shapeName = null;
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals <= 0)
                {
                    throw new InvalidDataException("Not a shape control line in " + file + ": " + line);
                }
                string key = line.Substring(0, equals).Trim().ToLowerInvariant();
                string value = line.Substring(equals + 1).Trim();
                if (section == "[control]" && key == "layer")
                {
                    LayerName = value;
                }
                else if (section == "[control]" && key == "x")
                {
                    X = Number(value, file, line);
                }
                else if (section == "[control]" && key == "y")
                {
                    Y = Number(value, file, line);
                }
                else if (section == "[control]" && key == "angle")
                {
                    Angle = Number(value, file, line);
                }
                else if (section == "[shape]" && key == "name")
                {
                    shapeName = value;
                }
                else if (section == "[shape]" && key == "file" && shapeName != null)
                {
                    LoadShape(shapeName, value, file, gauge);
                }
                else if (section == "[item]" && key == "chainage")
                {
                    items[items.Count - 1].Chainage = Number(value, file, line);
                }
                else if (section == "[item]" && key == "design")
                {
                    items[items.Count - 1].Design = value;
                }
                else if (section == "[item]" && key == "dynamic")
                {
                    items[items.Count - 1].DynamicProfile = value;
                }
                else if (section == "[item]" && key == "morph")
                {
                    items[items.Count - 1].MorphShape = value == "1";
                }
                else
                {
                    throw new InvalidDataException("Not a shape control line in " + file + ": " + line);
                }
            }
            foreach (ShapeControlItem item in items)
            {
                item.Design = Named(item.Design) != null ? item.Design : NoShape;
                item.DynamicProfile = Named(item.DynamicProfile) != null ? item.DynamicProfile : NoShape;
            }
            ShapeItems = items;
            SetupSegments();
        }

        private void LoadShape(string name, string shapeFile, string controlFile, double gauge)
        {
            if (Shapes.ContainsKey(name))
            {
                return;
            }
            string beside = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(controlFile)), name);
            string path = shapeFile.Length > 0 && File.Exists(shapeFile) ? shapeFile : File.Exists(beside) ? beside : null;
            if (path != null)
            {
                Shapes[name] = new Shape(path, gauge);
            }
        }

        private static double Number(string text, string file, string line)
        {
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
            {
                throw new InvalidDataException("Not a number in " + file + ": " + line);
            }
            return value;
        }
    }
}
