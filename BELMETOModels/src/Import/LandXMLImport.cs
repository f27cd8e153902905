/*
 * Reads a LandXML document into triangulated models and alignments. Import loads the XML, checks
 * the root, then turns each Surface into a DTM through ReadSurface and each Alignment through
 * ReadAlignment, collecting them in a ModelImport. The helpers match elements by local name only,
 * so the namespace is ignored. Child, Number and Numbers throw InvalidDataException on missing or
 * bad data, and Import turns that into null, so one bad element discards the whole import. Every
 * northing/easting pair is swapped so that X is easting and Y is northing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using BELMETO.Maths;
using BELMETO.Models;

namespace BELMETO.Import
{
    /// <summary>
    /// Reads a LandXML file (1.0 to 1.2): its surfaces as triangulated models and its alignments.
    /// LandXML gives coordinates as "northing easting [elevation]".
    /// </summary>
    public class LandXMLImport
    {
        /// <summary>
        /// What an import found: the models (DTMs) and the alignments.
        /// </summary>
        public class ModelImport
        {
            public List<DTM> Models { get; set; } = new List<DTM>();
            public List<Alignment> Geometry { get; set; } = new List<Alignment>();
        }

        /// <summary>
        /// Reads the surfaces and alignments of the file; null when the file cannot be read or is
        /// not LandXML that this reads (a point missing or not a number, a face naming an unknown
        /// point).
        /// </summary>
        public ModelImport Import(string filePath)
        {
            try
            {
                XElement root = XDocument.Load(filePath).Root;
                // The root is compared by local name, so whatever namespace it carries is
                // accepted.
                if (root.Name.LocalName != "LandXML")
                {
                    return null;
                }
                ModelImport result = new ModelImport();
                // Descendants searches at any depth, so surfaces nested under a Surfaces element
                // are found, and models keep document order.
                foreach (XElement surface in Descendants(root, "Surface"))
                {
                    result.Models.Add(ReadSurface(surface));
                }
                foreach (XElement alignmentElement in Descendants(root, "Alignment"))
                {
                    // A null alignment has no CoordGeom or no Line, Curve or Spiral; it is left
                    // out rather than failing the import.
                    Alignment alignment = ReadAlignment(alignmentElement);
                    if (alignment != null)
                    {
                        result.Geometry.Add(alignment);
                    }
                }
                return result;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is XmlException
                || ex is InvalidDataException || ex is ArgumentException || ex is NotSupportedException)
            {
                // The InvalidDataException thrown by the helpers lands here too, so one bad point
                // or face also drops surfaces already read; exceptions of other types are not
                // caught.
                return null;
            }
        }

        private static IEnumerable<XElement> Descendants(XElement element, string name)
        {
            return element.Descendants().Where(e => e.Name.LocalName == name);
        }

        private static IEnumerable<XElement> Children(XElement element, string name)
        {
            return element.Elements().Where(e => e.Name.LocalName == name);
        }

        private static XElement Child(XElement element, string name)
        {
            // Only the first matching child is used; a missing one throws, which Import turns into
            // null.
            XElement child = Children(element, name).FirstOrDefault();
            if (child == null)
            {
                throw new InvalidDataException("No " + name + " in " + element.Name.LocalName);
            }
            return child;
        }

        private static double Number(string text)
        {
            // The invariant culture makes "1.5" parse the same on any machine, and
            // NumberStyles.Float accepts a sign, a decimal point and an exponent.
            if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value))
            {
                throw new InvalidDataException("Not a number: " + text);
            }
            return value;
        }

        private static double[] Numbers(XElement element, int count)
        {
            // A null separator array splits on any whitespace, so "5000.0 2000.0 10.5" gives three
            // values; any token that is not a number throws.
            double[] values = element.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
            // count is only a minimum: extra values are returned as well.
            if (values.Length < count)
            {
                throw new InvalidDataException("Too few numbers in " + element.Name.LocalName);
            }
            return values;
        }

        /// <summary>
        /// An attribute's number; the default when it is missing. A radius of INF is 0 (straight).
        /// </summary>
        private static double Attribute(XElement element, string name, double missing)
        {
            string text = (string)element.Attribute(name);
            if (text == null)
            {
                return missing;
            }
            // After trimming, "INF" in any case gives 0; any other text must be a number or Number
            // throws.
            return text.Trim().Equals("INF", StringComparison.OrdinalIgnoreCase) ? 0 : Number(text);
        }

        /// <summary>
        /// The plan position of a point element ("northing easting [elevation]").
        /// </summary>
        private static Point2D Position(XElement element, string name)
        {
            double[] values = Numbers(Child(element, name), 2);
            // Values are northing then easting, so "100 200" gives X 200, Y 100; an elevation, if
            // present, is ignored.
            return new Point2D(values[1], values[0]);
        }

        /// <summary>
        /// A surface: its points (Pnts/P, by id) and its visible faces (Faces/F, three point ids;
        /// i="1" marks a face outside the surface), as triangles on surface 1 of the model so that
        /// they give levels and volumes.
        /// </summary>
        private static DTM ReadSurface(XElement surfaceElement)
        {
            // Name is null when the surface has no name attribute.
            DTM dtm = new DTM { Name = (string)surfaceElement.Attribute("name") };
            Dictionary<string, DTMPoint> points = new Dictionary<string, DTMPoint>();
            foreach (XElement p in Descendants(surfaceElement, "P"))
            {
                double[] values = Numbers(p, 3);
                string id = (string)p.Attribute("id");
                // The same swap applies here, and an elevation is required: a point with only two
                // numbers throws.
                DTMPoint point = new DTMPoint(values[1], values[0], values[2]) { PointID = id };
                dtm.Points.Add(point);
                dtm.Bounds.Update(point);
                // A point without an id is still added to the model but no face can name it; with
                // a duplicate id, both points are in the model but faces reach only the later one.
                if (id != null)
                {
                    points[id] = point;
                }
            }
            TriangleSurface surface = dtm.GetSurface(1);
            foreach (XElement face in Descendants(surfaceElement, "F"))
            {
                // Only i="1" marks a hidden face; other values of i are kept.
                if ((string)face.Attribute("i") == "1")
                {
                    continue;
                }
                string[] ids = face.Value.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                // Ids after the third are ignored; fewer than three, or an unknown id, fails the
                // whole import.
                if (ids.Length < 3 || !points.ContainsKey(ids[0]) || !points.ContainsKey(ids[1]) || !points.ContainsKey(ids[2]))
                {
                    throw new InvalidDataException("A face names a point that is not in the surface.");
                }
                // All triangles share the one surface object and keep the file's vertex order.
                dtm.Triangles.Add(new Models.Triangle(surface, points[ids[0]], points[ids[1]], points[ids[2]]));
            }
            return dtm;
        }

        /// <summary>
        /// An alignment: CoordGeom Line, Curve and Spiral elements in order from staStart (other
        /// elements are skipped), the first Profile/ProfAlign (PVI, and ParaCurve and CircCurve
        /// taken as parabolas of their length) and the Cant stations (appliedCant in millimetres,
        /// negative for curvature ccw). Null without horizontal elements.
        /// </summary>
        private static Alignment ReadAlignment(XElement alignmentElement)
        {
            Alignment alignment = new Alignment { StringName = (string)alignmentElement.Attribute("name") };
            XElement coordGeom = Children(alignmentElement, "CoordGeom").FirstOrDefault();
            if (coordGeom == null)
            {
                return null;
            }
            List<HorizontalElement> elements = alignment.Horizontal.Elements;
            // A missing staStart gives chainage 0, and each element's length is added to find the
            // next element's start.
            double chainage = Attribute(alignmentElement, "staStart", 0);
            foreach (XElement geometry in coordGeom.Elements())
            {
                string type = geometry.Name.LocalName;
                // Skipped elements add nothing to the chainage.
                if (type != "Line" && type != "Curve" && type != "Spiral")
                {
                    continue;
                }
                Point2D start = Position(geometry, "Start");
                // Only rot="ccw" gives -1; a missing or any other value counts as clockwise.
                double sign = (string)geometry.Attribute("rot") == "ccw" ? -1 : 1;
                HorizontalElement element = new HorizontalElement { Chainage = chainage, X = start.X, Y = start.Y };
                double length;
                if (type == "Line")
                {
                    Point2D end = Position(geometry, "End");
                    element.Bearing = Trig.RPC(start.X, start.Y, end.X, end.Y);
                    // A length attribute is preferred; otherwise the straight distance from Start
                    // to End is used.
                    length = Attribute(geometry, "length", Vector.FnDistance(start.X, start.Y, end.X, end.Y));
                }
                else if (type == "Curve")
                {
                    Point2D centre = Position(geometry, "Center");
                    // Without a radius attribute, the distance from Start to Center is used; a
                    // radius of INF gives 0.
                    double radius = Attribute(geometry, "radius", Vector.FnDistance(start.X, start.Y, centre.X, centre.Y));
                    // The centre lies square to the right of the start bearing on a clockwise curve.
                    element.Bearing = Trig.RPC(start.X, start.Y, centre.X, centre.Y) - sign * Math.PI / 2;
                    // The radius is signed: positive for clockwise, negative for ccw. Start and
                    // end radius are equal for a circular arc.
                    element.Radius = element.EndRadius = sign * radius;
                    length = Attribute(geometry, "length", double.NaN);
                    if (double.IsNaN(length))
                    {
                        Point2D end = Position(geometry, "End");
                        // The turn is the change in bearing from the centre, signed so that the
                        // curve's own direction is positive. Clockwise from 0 to π/2 gives π/2 and
                        // a length of radius·π/2; clockwise from π/2 to 0 gives -π/2, raised by 2π
                        // to 3π/2.
                        double turn = sign * (Trig.RPC(centre.X, centre.Y, end.X, end.Y) - Trig.RPC(centre.X, centre.Y, start.X, start.Y));
                        length = radius * (turn <= 0 ? turn + 2 * Math.PI : turn);
                    }
                }
                else
                {
                    Point2D pi = Position(geometry, "PI");
                    element.Bearing = Trig.RPC(start.X, start.Y, pi.X, pi.Y);
                    // A missing radius gives 0, the same value as INF; both radii take the sign of
                    // rot.
                    element.Radius = sign * Attribute(geometry, "radiusStart", 0);
                    element.EndRadius = sign * Attribute(geometry, "radiusEnd", 0);
                    // A spiral must carry a length: a missing attribute reaches Number as null,
                    // fails to parse and throws.
                    length = Number((string)geometry.Attribute("length"));
                }
                // Wraps the bearing into 0 to 2π, so -π/2 becomes 3π/2; bearings already in that
                // range are unchanged.
                element.Bearing = (element.Bearing + 2 * Math.PI) % (2 * Math.PI);
                elements.Add(element);
                chainage += length;
            }
            if (elements.Count == 0)
            {
                return null;
            }
            // The end point, as the last element reaches it.
            elements.Add(new HorizontalElement { Chainage = chainage });
            // The closing element holds only its chainage so far; its position is taken at that
            // chainage on the centre line (offset 0), and its bearing is taken from the end of the
            // element before it (index Count - 2).
            Point2D last = alignment.Horizontal.CoordsAtChAndOffset(chainage, 0);
            elements[elements.Count - 1].X = last.X;
            elements[elements.Count - 1].Y = last.Y;
            elements[elements.Count - 1].Bearing = alignment.Horizontal.EndBearing(elements.Count - 2);

            // Only the first ProfAlign under any Profile is read; other profiles are ignored.
            XElement profile = Children(alignmentElement, "Profile").SelectMany(p => Children(p, "ProfAlign")).FirstOrDefault();
            if (profile != null)
            {
                foreach (XElement pvi in profile.Elements())
                {
                    string type = pvi.Name.LocalName;
                    if (type == "PVI" || type == "ParaCurve" || type == "CircCurve")
                    {
                        // The first number is the chainage and the second the level. A PVI has
                        // length 0, and a ParaCurve or CircCurve without a length attribute also
                        // gets 0.
                        double[] values = Numbers(pvi, 2);
                        double length = type == "PVI" ? 0 : Attribute(pvi, "length", 0);
                        alignment.Vertical.Elements.Add(new VerticalElement { Chainage = values[0], Level = values[1], Length = length });
                    }
                }
            }

            foreach (XElement station in Children(alignmentElement, "Cant").SelectMany(c => Children(c, "CantStation")))
            {
                // Only curvature="ccw" is negative. For example, appliedCant 150 with ccw gives
                // Cant -0.15; a missing station or appliedCant throws.
                double sign = (string)station.Attribute("curvature") == "ccw" ? -1 : 1;
                alignment.CantStations.Add(new CantStation
                {
                    Chainage = Number((string)station.Attribute("station")),
                    Cant = sign * Number((string)station.Attribute("appliedCant")) / 1000
                });
            }
            // Runs last, once the horizontal elements, vertical elements and cant stations are all
            // filled in.
            alignment.UpdateCoords();
            return alignment;
        }
    }
}
