using System.Collections.Generic;
using BELMETO.Models.Rendering;

namespace BELMETO.Models
{
    /// <summary>
    /// A feature of the features file. Code is the pattern that survey labels are matched
    /// against: a letter matches itself, '?' any one character, '[..]' one of the characters in
    /// the brackets, and a closing '*' any rest. FieldCode names the feature.
    /// </summary>
    public class Feature
    {
        public string Code { get; set; }
        public string FieldCode { get; set; }
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }
        public double Width { get; set; }

        public Feature Copy()
        {
            return (Feature)MemberwiseClone();
        }

        public override string ToString()
        {
            return Code;
        }

        /// <summary>
        /// True when the code fits the pattern; maxCharMatch counts the letters matched exactly
        /// and bboxMatchCount the characters matched by a bracket set, so that callers can prefer
        /// the most specific feature.
        /// </summary>
        public bool IsCodeValid(string code, ref int maxCharMatch, ref int bboxMatchCount)
        {
            if (string.IsNullOrEmpty(Code) || code == null)
            {
                return false;
            }
            string pattern = Code.ToUpper();
            string text = code.ToUpper();
            int exact = 0;
            int brackets = 0;
            int p = 0;
            int t = 0;
            while (p < pattern.Length)
            {
                char c = pattern[p];
                if (c == '*' && p == pattern.Length - 1)
                {
                    maxCharMatch = exact;
                    bboxMatchCount = brackets;
                    return true;
                }
                if (t >= text.Length)
                {
                    return false;
                }
                if (c == '[')
                {
                    int close = pattern.IndexOf(']', p);
                    if (close < 0 || pattern.IndexOf(text[t], p + 1, close - p - 1) < 0)
                    {
                        return false;
                    }
                    brackets++;
                    p = close + 1;
                }
                else
                {
                    if (c != '?' && c != text[t])
                    {
                        return false;
                    }
                    if (c != '?')
                    {
                        exact++;
                    }
                    p++;
                }
                t++;
            }
            if (t != text.Length)
            {
                return false;
            }
            maxCharMatch = exact;
            bboxMatchCount = brackets;
            return true;
        }
    }

    public class PointFeature : Feature
    {
    }

    public class LineFeature : Feature
    {
        public BreakLineType BreakLineType { get; set; }
    }

    /// <summary>
    /// The points of a model that carry one point feature.
    /// </summary>
    public class PointFeatureCollection
    {
        public PointFeature Feature { get; }
        public List<DTMPoint> Points { get; } = new List<DTMPoint>();
        public SharedRenderItem RenderItem { get; set; }

        public PointFeatureCollection(PointFeature feature, DTM model)
        {
            Feature = feature;
        }

        public override string ToString()
        {
            return Feature.FieldCode;
        }

        public void AddPoint(DTMPoint point)
        {
            if (!Points.Contains(point))
            {
                Points.Add(point);
            }
            if (point.PointFeatures == null)
            {
                point.PointFeatures = new List<PointFeatureCollection>();
            }
            if (!point.PointFeatures.Contains(this))
            {
                point.PointFeatures.Add(this);
            }
        }
    }

    /// <summary>
    /// The strings (by code) and CAD segments of a model that carry one line feature.
    /// </summary>
    public class LineFeatureCollection
    {
        public LineFeature Feature { get; }
        public Dictionary<string, List<LineFeatureItem>> FeatureItems { get; } = new Dictionary<string, List<LineFeatureItem>>();
        public Dictionary<string, List<CADLineFeatureItem>> CADFeatureItems { get; } = new Dictionary<string, List<CADLineFeatureItem>>();
        public SharedRenderItem RenderItem { get; set; }

        public LineFeatureCollection(LineFeature feature, DTM model)
        {
            Feature = feature;
        }
    }

    /// <summary>
    /// One string of a code: its points in order, possibly closed.
    /// </summary>
    public class LineFeatureItem
    {
        public string Code { get; set; }
        public LineFeatureCollection FeatureCollection { get; }
        public List<DTMPoint> Points { get; } = new List<DTMPoint>();
        public bool Closed { get; set; }
        public bool Started { get; set; }

        public LineFeatureItem(string code, LineFeatureCollection featureCollection)
        {
            Code = code;
            FeatureCollection = featureCollection;
        }

        public override string ToString()
        {
            return Code;
        }

        public void AddPoint(DTMPoint point)
        {
            Points.Add(point);
            Link(point);
        }

        public void InsertPoint(int index, DTMPoint point)
        {
            Points.Insert(index, point);
            Link(point);
        }

        public void RemovePoint(DTMPoint point)
        {
            Points.Remove(point);
            if (point.LineFeatures != null && !Points.Contains(point))
            {
                point.LineFeatures.Remove(this);
            }
        }

        private void Link(DTMPoint point)
        {
            if (point.LineFeatures == null)
            {
                point.LineFeatures = new List<LineFeatureItem>();
            }
            if (!point.LineFeatures.Contains(this))
            {
                point.LineFeatures.Add(this);
            }
        }
    }

    /// <summary>
    /// A two-point segment of a code, drawn from a point to another point of the list.
    /// </summary>
    public class CADLineFeatureItem
    {
        public string Code { get; set; }
        public LineFeatureCollection FeatureCollection { get; }
        public DTMPoint StartLine { get; private set; }
        public DTMPoint EndLine { get; private set; }

        public CADLineFeatureItem(string code, LineFeatureCollection featureCollection)
        {
            Code = code;
            FeatureCollection = featureCollection;
        }

        public void AddStartPoint(DTMPoint point)
        {
            StartLine = point;
            Link(point);
        }

        public void AddEndPoint(DTMPoint point)
        {
            EndLine = point;
            Link(point);
        }

        private void Link(DTMPoint point)
        {
            if (point.CADFeatures == null)
            {
                point.CADFeatures = new List<CADLineFeatureItem>();
            }
            if (!point.CADFeatures.Contains(this))
            {
                point.CADFeatures.Add(this);
            }
        }
    }
}
