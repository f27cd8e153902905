/*
 * Holds the point cloud display options and moves them to and from one INI section. A settings
 * object starts from a parsed section, where each key has its own fallback, or from the defaults.
 * CreateSectionForFile writes every option back under fixed key names, the same ones the reader
 * uses. The intensity colour ramp is worked out from IntensityColors and NumColors whenever either
 * source sets the values. Per-scene values are read through the Get* methods, which pick the Sel*
 * value for the selection scene and the Ori* value otherwise. DefaultDisplaySettings resets only
 * the options-dialog values, on a copy.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BELMETO.Models;
using IniParser.Model;

namespace PrileLin.Settings
{
    /// <summary>
    /// Point cloud display options, stored in a single "PointCloud" section. The Ori* members
    /// belong to the original scene, the Sel* members to the selection scene.
    /// </summary>
    public class PointCloudSettings
    {
        /// <summary>
        /// Indicator drawing options, saved with colours in HTML form and numbers as text.
        /// </summary>
        public Color Indicator2DColor { get; set; }
        public float Indicator2DLineWidth { get; set; }
        public bool ShowIndicatorAxis { get; set; }
        public Color Indicator3DColor { get; set; }
        /// <summary>
        /// Saved and read as its int value.
        /// </summary>
        public OpacityPercent Indicator3DOpacity { get; set; }
        public double Indicator3DSize { get; set; }

        /// <summary>
        /// Offsets and step size, kept as doubles in both the file and defaults.
        /// </summary>
        public double DriveThroughHorizontalOffset { get; set; }
        public double DriveThroughVerticalOffset { get; set; }
        public double ChainageStepSize { get; set; }

        /// <summary>
        /// The colours the intensity ramp is built from; NumColors + 2 of them are used.
        /// </summary>
        public List<Color> IntensityColors { get; set; }
        /// <summary>
        /// Index of the intensity colour count in the options dialog: 0 to 4 for 2 to 6 colours.
        /// </summary>
        public int NumColors { get; set; }
        /// <summary>
        /// Rebuilt, not edited in place, whenever the defaults or a section are loaded;
        /// SetupIntensityColors fills its colour list.
        /// </summary>
        public IntensityConverter IntensityConverter { get; set; }

        /// <summary>
        /// String drawing options, shared by both scenes.
        /// </summary>
        public Color StringColor { get; set; }
        public int StringThickness { get; set; }

        /// <summary>
        /// Per-scene point and background options; GetColorType, GetBackgroundColor and
        /// GetPointSize choose between the pairs.
        /// </summary>
        public int OriPointSize { get; set; }
        public ColorType OriPointColor { get; set; }
        public Color OriBackgroundColor { get; set; }
        public int SelPointSize { get; set; }
        public ColorType SelPointColor { get; set; }
        public Color SelBackgroundColor { get; set; }

        /// <summary>
        /// Visibility flags per scene, each saved as "1" or "0" and true when absent.
        /// </summary>
        public bool OriShowLines { get; set; }
        public bool OriShowPoints { get; set; }
        public bool OriShowPointCloud { get; set; }
        public bool OriShowString { get; set; }
        public bool OriShowSelectionZones { get; set; }
        public bool OriShowDeselectionZones { get; set; }
        public bool OriShowShape { get; set; }
        public bool OriShowSectionMarkers { get; set; }
        public bool SelShowLines { get; set; }
        public bool SelShowPoints { get; set; }
        public bool SelShowPointCloud { get; set; }
        public bool SelShowString { get; set; }
        public bool SelShowSelectionZones { get; set; }
        public bool SelShowDeselectionZones { get; set; }
        public bool SelShowShape { get; set; }
        public bool SelShowSectionMarkers { get; set; }

        /// <summary>
        /// Splitter positions of the point cloud view.
        /// </summary>
        public int SplitDist1 { get; set; }
        /// <summary>
        /// Written and read like SplitDist1; the defaults are 707 and 850.
        /// </summary>
        public int SplitDist2 { get; set; }

        /// <summary>
        /// The last filter used and its arguments (a distance, or a custom X, Y, Z).
        /// </summary>
        public FilterType FilterType { get; set; }
        /// <summary>
        /// Saved as one comma-joined string and read back with GetDoubleList; empty by default.
        /// </summary>
        public List<double> FilterArguments { get; set; }

        /// <summary>
        /// Every property is set, so a new object can be written at once without a section.
        /// </summary>
        public PointCloudSettings()
        {
            GetSettingsFromDefault();
        }

        /// <summary>
        /// A null section gives the defaults; a missing key gives its default.
        /// </summary>
        public PointCloudSettings(KeyDataCollection section)
        {
            if (section != null)
            {
                // Every property is read, so there is no need to call the defaults first.
                GetSettingsFromSection(section);
            }
            else
            {
                GetSettingsFromDefault();
            }
        }

        public SectionData CreateSectionForFile()
        {
            // The section is named "PointCloud"; the loader must pass that same section back to
            // the constructor.
            var section = new SectionData("PointCloud");
            var dataCollection = new KeyDataCollection();

            // The keys are filled into a new collection, which then becomes the section's Keys.
            SetSections(ref dataCollection);

            section.Keys = dataCollection;
            return section;
        }

        /// <summary>
        /// A copy with the options of the options dialog set back to their defaults. The splitter
        /// positions, the filter and the show flags of the scenes are kept.
        /// </summary>
        public PointCloudSettings DefaultDisplaySettings()
        {
            // MemberwiseClone is shallow, so reference members would be shared with this object
            // until replaced.
            var newSettings = (PointCloudSettings)MemberwiseClone();
            // FilterArguments is kept but copied, so changing the new list leaves this object's
            // list alone.
            newSettings.FilterArguments = new List<double>(FilterArguments);
            // This replaces IntensityColors and IntensityConverter with new objects, so the copy
            // shares no mutable list with the original.
            newSettings.SetDisplayDefaults();
            return newSettings;
        }

        /// <summary>
        /// Any scene type other than SELECTION gets the Ori value; the three getters below do the
        /// same.
        /// </summary>
        public ColorType GetColorType(SceneType type)
        {
            return type == SceneType.SELECTION ? SelPointColor : OriPointColor;
        }

        public Color GetBackgroundColor(SceneType type)
        {
            return type == SceneType.SELECTION ? SelBackgroundColor : OriBackgroundColor;
        }

        public int GetPointSize(SceneType type)
        {
            return type == SceneType.SELECTION ? SelPointSize : OriPointSize;
        }

        public bool GetShowString(SceneType type)
        {
            return type == SceneType.SELECTION ? SelShowString : OriShowString;
        }

        /// <summary>
        /// The fallbacks match GetSettingsFromDefault, so a missing key and a missing section
        /// give the same value.
        /// </summary>
        private void GetSettingsFromSection(KeyDataCollection section)
        {
            // Each reader takes the section, the key and the value to use when the key is absent.
            Indicator2DColor = ApplicationSettings.GetColor(section, "Indicator2DColor", Color.Red);
            Indicator2DLineWidth = ApplicationSettings.GetFloat(section, "Indicator2DLineWidth", 1f);
            ShowIndicatorAxis = ApplicationSettings.GetBool(section, "ShowIndicatorAxis", true);
            Indicator3DColor = ApplicationSettings.GetColor(section, "Indicator3DColor", Color.Red);
            // The int is cast to the enum without a range check; C# allows any int value.
            Indicator3DOpacity = (OpacityPercent)ApplicationSettings.GetInt(section, "Indicator3DOpacity", 0);
            Indicator3DSize = ApplicationSettings.GetDouble(section, "Indicator3DSize", 0.5);

            DriveThroughHorizontalOffset = ApplicationSettings.GetDouble(section, "DriveThroughHorizontalOffset", 0.0);
            DriveThroughVerticalOffset = ApplicationSettings.GetDouble(section, "DriveThroughVerticalOffset", 2.0);
            ChainageStepSize = ApplicationSettings.GetDouble(section, "ChainageStepSize", 1.0);

            // The list is replaced when it has fewer than the six default colours, for example
            // four saved colours, so the ramp has the up to six colours that NumColors 4 asks for.
            IntensityColors = ApplicationSettings.GetColorList(section, "IntensityColors");
            if (IntensityColors.Count < DefaultIntensityColors().Count)
            {
                IntensityColors = DefaultIntensityColors();
            }
            // NumColors must be read before SetupIntensityColors, which uses it for the ramp size.
            NumColors = ApplicationSettings.GetInt(section, "NumColors", 4);
            // A new converter is created and its range set before the ramp is built into it.
            IntensityConverter = new IntensityConverter();
            IntensityConverter.MinIntensity = ApplicationSettings.GetInt(section, "MinIntensity", 0);
            IntensityConverter.MaxIntensity = ApplicationSettings.GetInt(section, "MaxIntensity", 65535);
            IntensityConverter.OutOfRangeMode = ApplicationSettings.GetInt(section, "OutOfRangeMode", 0);
            // Called last in this group, after IntensityColors, NumColors and the range are in
            // place.
            SetupIntensityColors();

            StringColor = ApplicationSettings.GetColor(section, "StringColor", Color.Yellow);
            StringThickness = ApplicationSettings.GetInt(section, "StringThickness", 2);

            OriPointSize = ApplicationSettings.GetInt(section, "OriPointSize", 2);
            // Enums are stored as their int value, matching the cast in SetSections.
            OriPointColor = (ColorType)ApplicationSettings.GetInt(section, "OriPointColor", (int)ColorType.RGB);
            OriBackgroundColor = ApplicationSettings.GetColor(section, "OriBackgroundColor", Color.Black);
            SelPointSize = ApplicationSettings.GetInt(section, "SelPointSize", 2);
            SelPointColor = (ColorType)ApplicationSettings.GetInt(section, "SelPointColor", (int)ColorType.RGB);
            SelBackgroundColor = ApplicationSettings.GetColor(section, "SelBackgroundColor", Color.Black);

            OriShowLines = ApplicationSettings.GetBool(section, "OriShowLines", true);
            OriShowPoints = ApplicationSettings.GetBool(section, "OriShowPoints", true);
            OriShowPointCloud = ApplicationSettings.GetBool(section, "OriShowPointCloud", true);
            OriShowString = ApplicationSettings.GetBool(section, "OriShowString", true);
            OriShowSelectionZones = ApplicationSettings.GetBool(section, "OriShowSelectionZones", true);
            OriShowDeselectionZones = ApplicationSettings.GetBool(section, "OriShowDeselectionZones", true);
            OriShowShape = ApplicationSettings.GetBool(section, "OriShowShape", true);
            OriShowSectionMarkers = ApplicationSettings.GetBool(section, "OriShowSectionMarkers", true);
            SelShowLines = ApplicationSettings.GetBool(section, "SelShowLines", true);
            SelShowPoints = ApplicationSettings.GetBool(section, "SelShowPoints", true);
            SelShowPointCloud = ApplicationSettings.GetBool(section, "SelShowPointCloud", true);
            SelShowString = ApplicationSettings.GetBool(section, "SelShowString", true);
            SelShowSelectionZones = ApplicationSettings.GetBool(section, "SelShowSelectionZones", true);
            SelShowDeselectionZones = ApplicationSettings.GetBool(section, "SelShowDeselectionZones", true);
            SelShowShape = ApplicationSettings.GetBool(section, "SelShowShape", true);
            SelShowSectionMarkers = ApplicationSettings.GetBool(section, "SelShowSectionMarkers", true);

            SplitDist1 = ApplicationSettings.GetInt(section, "SplitDist1", 707);
            SplitDist2 = ApplicationSettings.GetInt(section, "SplitDist2", 850);

            FilterType = (FilterType)ApplicationSettings.GetInt(section, "FilterType", 0);
            // Read without a fallback argument; the list's content comes from the saved
            // comma-joined text.
            FilterArguments = ApplicationSettings.GetDoubleList(section, "FilterArguments");
        }

        /// <summary>
        /// Booleans are written as "1" or "0", enums as their number, colours in HTML form and
        /// lists joined with commas, as the ApplicationSettings readers expect.
        /// </summary>
        private void SetSections(ref KeyDataCollection section)
        {
            // ColorTranslator.ToHtml writes a name for named colours (Color.Red gives "Red") and
            // #RRGGBB otherwise, with no alpha.
            section.AddKey("Indicator2DColor", ColorTranslator.ToHtml(Indicator2DColor));
            section.AddKey("Indicator2DLineWidth", Indicator2DLineWidth.ToString());
            // Booleans are saved as "1" or "0".
            section.AddKey("ShowIndicatorAxis", ShowIndicatorAxis ? "1" : "0");
            section.AddKey("Indicator3DColor", ColorTranslator.ToHtml(Indicator3DColor));
            // The enum is written as its int, the form GetSettingsFromSection casts back.
            section.AddKey("Indicator3DOpacity", ((int)Indicator3DOpacity).ToString());
            section.AddKey("Indicator3DSize", Indicator3DSize.ToString());

            section.AddKey("DriveThroughHorizontalOffset", DriveThroughHorizontalOffset.ToString());
            section.AddKey("DriveThroughVerticalOffset", DriveThroughVerticalOffset.ToString());
            section.AddKey("ChainageStepSize", ChainageStepSize.ToString());

            // With the six defaults this writes "Blue,Cyan,Lime,Yellow,Orange,Red".
            section.AddKey("IntensityColors", string.Join(",", IntensityColors.Select(c => ColorTranslator.ToHtml(c))));
            section.AddKey("NumColors", NumColors.ToString());
            // The converter's range and out-of-range mode are stored as separate keys, not as the
            // whole object.
            section.AddKey("MinIntensity", IntensityConverter.MinIntensity.ToString());
            section.AddKey("MaxIntensity", IntensityConverter.MaxIntensity.ToString());
            section.AddKey("OutOfRangeMode", IntensityConverter.OutOfRangeMode.ToString());

            section.AddKey("StringColor", ColorTranslator.ToHtml(StringColor));
            section.AddKey("StringThickness", StringThickness.ToString());

            section.AddKey("OriPointSize", OriPointSize.ToString());
            section.AddKey("OriPointColor", ((int)OriPointColor).ToString());
            section.AddKey("OriBackgroundColor", ColorTranslator.ToHtml(OriBackgroundColor));
            section.AddKey("SelPointSize", SelPointSize.ToString());
            section.AddKey("SelPointColor", ((int)SelPointColor).ToString());
            section.AddKey("SelBackgroundColor", ColorTranslator.ToHtml(SelBackgroundColor));

            section.AddKey("OriShowLines", OriShowLines ? "1" : "0");
            section.AddKey("OriShowPoints", OriShowPoints ? "1" : "0");
            section.AddKey("OriShowPointCloud", OriShowPointCloud ? "1" : "0");
            section.AddKey("OriShowString", OriShowString ? "1" : "0");
            section.AddKey("OriShowSelectionZones", OriShowSelectionZones ? "1" : "0");
            section.AddKey("OriShowDeselectionZones", OriShowDeselectionZones ? "1" : "0");
            section.AddKey("OriShowShape", OriShowShape ? "1" : "0");
            section.AddKey("OriShowSectionMarkers", OriShowSectionMarkers ? "1" : "0");
            section.AddKey("SelShowLines", SelShowLines ? "1" : "0");
            section.AddKey("SelShowPoints", SelShowPoints ? "1" : "0");
            section.AddKey("SelShowPointCloud", SelShowPointCloud ? "1" : "0");
            section.AddKey("SelShowString", SelShowString ? "1" : "0");
            section.AddKey("SelShowSelectionZones", SelShowSelectionZones ? "1" : "0");
            section.AddKey("SelShowDeselectionZones", SelShowDeselectionZones ? "1" : "0");
            section.AddKey("SelShowShape", SelShowShape ? "1" : "0");
            section.AddKey("SelShowSectionMarkers", SelShowSectionMarkers ? "1" : "0");

            section.AddKey("SplitDist1", SplitDist1.ToString());
            section.AddKey("SplitDist2", SplitDist2.ToString());

            section.AddKey("FilterType", ((int)FilterType).ToString());
            // An empty FilterArguments list writes an empty string.
            section.AddKey("FilterArguments", string.Join(",", FilterArguments.Select(a => a.ToString())));
        }

        private void GetSettingsFromDefault()
        {
            // The display options come from the shared method, so the copy made by
            // DefaultDisplaySettings gets the same values.
            SetDisplayDefaults();

            // The show flags, splitter positions and filter are outside SetDisplayDefaults, so
            // DefaultDisplaySettings keeps them.
            OriShowLines = true;
            OriShowPoints = true;
            OriShowPointCloud = true;
            OriShowString = true;
            OriShowSelectionZones = true;
            OriShowDeselectionZones = true;
            OriShowShape = true;
            OriShowSectionMarkers = true;
            SelShowLines = true;
            SelShowPoints = true;
            SelShowPointCloud = true;
            SelShowString = true;
            SelShowSelectionZones = true;
            SelShowDeselectionZones = true;
            SelShowShape = true;
            SelShowSectionMarkers = true;

            SplitDist1 = 707;
            SplitDist2 = 850;

            // Zero cast to FilterType, matching the fallback used when reading a section.
            FilterType = (FilterType)0;
            // A new empty list, so no two settings objects share filter arguments.
            FilterArguments = new List<double>();
        }

        /// <summary>
        /// The defaults of the options shown in the options dialog.
        /// </summary>
        private void SetDisplayDefaults()
        {
            // These values must match the fallbacks in GetSettingsFromSection, or a missing key
            // and a missing section would differ.
            Indicator2DColor = Color.Red;
            Indicator2DLineWidth = 1f;
            ShowIndicatorAxis = true;
            Indicator3DColor = Color.Red;
            Indicator3DOpacity = (OpacityPercent)0;
            Indicator3DSize = 0.5;

            DriveThroughHorizontalOffset = 0.0;
            DriveThroughVerticalOffset = 2.0;
            ChainageStepSize = 1.0;

            // A new list on every call, so reset copies never share the colour list.
            IntensityColors = DefaultIntensityColors();
            NumColors = 4;
            // A new converter, so a copy made by DefaultDisplaySettings does not change the
            // original's converter.
            IntensityConverter = new IntensityConverter();
            IntensityConverter.MinIntensity = 0;
            IntensityConverter.MaxIntensity = 65535;
            IntensityConverter.OutOfRangeMode = 0;
            // Called after NumColors and IntensityColors are set, as the reader does too.
            SetupIntensityColors();

            StringColor = Color.Yellow;
            StringThickness = 2;

            OriPointSize = 2;
            OriPointColor = ColorType.RGB;
            OriBackgroundColor = Color.Black;
            SelPointSize = 2;
            SelPointColor = ColorType.RGB;
            SelBackgroundColor = Color.Black;
        }

        /// <summary>
        /// Builds the converter's colour ramp from IntensityColors and NumColors, as the options
        /// dialog does when it saves.
        /// </summary>
        private void SetupIntensityColors()
        {
            // NumColors + 2 colours: the default 4 gives GenerateColorIndices(6), using all six
            // default colours; 0 gives 2.
            IntensityConverter.IntensityColorList = IntensityConverter.GenerateColorList(IntensityConverter.GenerateColorIndices(NumColors + 2), IntensityColors);
            // Run after the colour list is set, on the same converter.
            IntensityConverter.GenerateIntensityFraction();
        }

        /// <summary>
        /// Six colours, enough for the largest count the options dialog offers.
        /// </summary>
        private static List<Color> DefaultIntensityColors()
        {
            // Each call builds a new list, so callers can change it without affecting other
            // settings.
            return new List<Color> { Color.Blue, Color.Cyan, Color.Lime, Color.Yellow, Color.Orange, Color.Red };
        }
    }
}
