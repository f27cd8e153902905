using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BELMETO.Models;
using IniParser.Model;

namespace PrileLin.Settings
{
    /// <summary>
    /// The point and line features of the features file, and the features last used. The last
    /// used ones are stored in a "Features" section of the settings file, by code.
    /// </summary>
    /// <remarks>
    /// The features file holds one feature per line under a [Point Features] or [Line Features]
    /// section:
    /// <code>
    /// [Point Features]
    /// ; Code=Name,Red,Green,Blue
    /// TR*=Tree,0,128,0
    /// [Line Features]
    /// ; Code=Name,Red,Green,Blue,Width,BreakLine
    /// KB*=Kerb,255,255,0,0.2,1
    /// </code>
    /// The code is the pattern survey labels are matched against. Colours are 0 to 255, the width
    /// is in the file's units with a '.' decimal point, and a BreakLine of 1 makes the line a
    /// break line. Missing trailing values give black, a width of 0.2 and no break line. Blank
    /// lines and lines starting with ';' or '#' are skipped.
    /// </remarks>
    public class FeatureSettings
    {
        private const int MaxRecentFeatures = 10;
        private const double DefaultWidth = 0.2;

        /// <summary>
        /// Every feature of the file, keyed by the first character of its code (upper case), the
        /// way DTM.SetupFeatures looks features up.
        /// </summary>
        public Dictionary<char, List<Feature>> FeaturesDictionary { get; private set; } = new Dictionary<char, List<Feature>>();
        /// <summary>
        /// The line features of the file in file order.
        /// </summary>
        public List<LineFeature> LineFeatures { get; private set; } = new List<LineFeature>();
        /// <summary>
        /// Most recently used first.
        /// </summary>
        public List<LineFeature> RecentLineFeatures { get; private set; } = new List<LineFeature>();
        public List<PointFeature> RecentPointFeatures { get; private set; } = new List<PointFeature>();

        public Feature LastPointFeature { get; set; }
        public Feature LastLineFeature { get; set; }
        public PointFeature CurrentPointFeature { get; set; }
        public LineFeature CurrentLineFeature { get; set; }
        public double CurrentPointWidth { get; set; } = DefaultWidth;
        public double CurrentLineWidth { get; set; } = DefaultWidth;

        /// <summary>
        /// No features.
        /// </summary>
        public FeatureSettings()
        {
        }

        /// <summary>
        /// Reads the features file; lines it cannot read are skipped, and a file that cannot be
        /// opened gives no features.
        /// </summary>
        public FeatureSettings(string iniPath)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(iniPath);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return;
            }

            bool? isLine = null;
            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                {
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals < 0)
                {
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        string name = line.Substring(1, line.Length - 2).Trim().ToUpperInvariant();
                        isLine = name == "LINE FEATURES" ? true : name == "POINT FEATURES" ? false : (bool?)null;
                    }
                    continue;
                }
                string code = line.Substring(0, equals).Trim();
                if (code.Length == 0 || isLine == null)
                {
                    continue;
                }
                string[] values = line.Substring(equals + 1).Split(',');

                Feature feature;
                if (isLine == true)
                {
                    var lineFeature = new LineFeature();
                    lineFeature.Width = GetNumber(values, 4, DefaultWidth);
                    lineFeature.BreakLineType = GetNumber(values, 5, 0) == 1 ? BreakLineType.BreakLine : BreakLineType.None;
                    LineFeatures.Add(lineFeature);
                    feature = lineFeature;
                }
                else
                {
                    feature = new PointFeature();
                }
                feature.Code = code;
                feature.FieldCode = values[0].Trim() == "" ? code : values[0].Trim();
                feature.R = GetColorValue(values, 1);
                feature.G = GetColorValue(values, 2);
                feature.B = GetColorValue(values, 3);

                char key = char.ToUpperInvariant(code[0]);
                if (!FeaturesDictionary.ContainsKey(key))
                {
                    FeaturesDictionary.Add(key, new List<Feature>());
                }
                FeaturesDictionary[key].Add(feature);
            }
        }

        /// <summary>
        /// The value at index as a number, or the fallback when it is missing or not a number.
        /// </summary>
        private static double GetNumber(string[] values, int index, double fallback)
        {
            if (index < values.Length && double.TryParse(values[index].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
            {
                return number;
            }
            return fallback;
        }

        /// <summary>
        /// A colour component: the value at index kept within 0..255, 0 when missing.
        /// </summary>
        private static byte GetColorValue(string[] values, int index)
        {
            return (byte)Math.Max(0, Math.Min(255, GetNumber(values, index, 0)));
        }

        /// <summary>
        /// Puts the feature first in its recent list, keeping at most ten.
        /// </summary>
        public void AddRecentFeature(Feature feature)
        {
            if (feature is LineFeature lineFeature)
            {
                AddRecent(RecentLineFeatures, lineFeature);
            }
            else if (feature is PointFeature pointFeature)
            {
                AddRecent(RecentPointFeatures, pointFeature);
            }
        }

        private static void AddRecent<T>(List<T> recents, T feature)
        {
            recents.Remove(feature);
            recents.Insert(0, feature);
            if (recents.Count > MaxRecentFeatures)
            {
                recents.RemoveRange(MaxRecentFeatures, recents.Count - MaxRecentFeatures);
            }
        }

        /// <summary>
        /// Applies the saved "Features" section: the last and recent features are found again by
        /// code among the features read from the file (codes no longer in it are dropped), and the
        /// widths are read.
        /// </summary>
        public void GetFeatureSettingsFromSection(KeyDataCollection section)
        {
            LastPointFeature = FindFeature<PointFeature>(ApplicationSettings.GetString(section, "LastPointFeature", ""));
            LastLineFeature = FindFeature<LineFeature>(ApplicationSettings.GetString(section, "LastLineFeature", ""));
            RecentPointFeatures = ApplicationSettings.GetStringList(section, "RecentPointFeatures")
                .Select(FindFeature<PointFeature>).Where(f => f != null).Distinct().Take(MaxRecentFeatures).ToList();
            RecentLineFeatures = ApplicationSettings.GetStringList(section, "RecentLineFeatures")
                .Select(FindFeature<LineFeature>).Where(f => f != null).Distinct().Take(MaxRecentFeatures).ToList();
            CurrentPointWidth = ApplicationSettings.GetDouble(section, "CurrentPointWidth", DefaultWidth);
            CurrentLineWidth = ApplicationSettings.GetDouble(section, "CurrentLineWidth", DefaultWidth);
        }

        private T FindFeature<T>(string code) where T : Feature
        {
            if (string.IsNullOrEmpty(code) || !FeaturesDictionary.TryGetValue(char.ToUpperInvariant(code[0]), out List<Feature> features))
            {
                return null;
            }
            return features.OfType<T>().FirstOrDefault(f => f.Code == code);
        }

        public SectionData CreateSectionForFile()
        {
            // The name must match the one LoadFeatureSettings looks for.
            var section = new SectionData("Features");
            var dataCollection = new KeyDataCollection();

            dataCollection.AddKey("LastPointFeature", LastPointFeature?.Code ?? "");
            dataCollection.AddKey("LastLineFeature", LastLineFeature?.Code ?? "");
            dataCollection.AddKey("RecentPointFeatures", string.Join(",", RecentPointFeatures.Select(f => f.Code)));
            dataCollection.AddKey("RecentLineFeatures", string.Join(",", RecentLineFeatures.Select(f => f.Code)));
            dataCollection.AddKey("CurrentPointWidth", CurrentPointWidth.ToString());
            dataCollection.AddKey("CurrentLineWidth", CurrentLineWidth.ToString());

            section.Keys = dataCollection;
            return section;
        }
    }
}
