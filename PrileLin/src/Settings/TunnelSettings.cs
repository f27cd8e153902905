/*
 * Holds the tunnel shape, best-fit, tolerance, over/underbreak and drawing options behind
 * ITunnelSettings, and moves them between properties and an INI section named "Tunnel". Both
 * constructors fill every property. GetSettingsFromSection and SetSections share key names, and
 * the enum options are stored as their integer values. SetDisplayDefaults sets every option except
 * Gauge. As a result, DefaultDisplaySettings resets everything but the gauge on a copy, and
 * GetSettingsFromDefault only has to add the gauge on top.
 */
using System.Drawing;
using BELMETO.Models;
using BELMETO.Settings;
using BELMETO.Utilities;
using IniParser.Model;

namespace PrileLin.Settings
{
    /// <summary>
    /// Tunnel shape, best-fit and over/underbreak options, stored in a single "Tunnel" section.
    /// </summary>
    public class TunnelSettings : ITunnelSettings
    {
        /// <summary>
        /// Rail gauge; the project's [rail] gauge replaces the saved value at start.
        /// </summary>
        public double Gauge { get; set; }
        public bool IsSingleShape { get; set; }

        public bool HoldVerticalAlignment { get; set; }
        /// <summary>
        /// Clearances beyond this distance are left out; UPData.NULLDATA means none are.
        /// </summary>
        public double ExcludeClearences { get; set; }
        /// <summary>
        /// 0 circle, 1 points to shape, 2 none (the order of the options dialog's list).
        /// </summary>
        public int BestFitMethod { get; set; }
        public double Tolerance { get; set; }
        public Color WithinTolerance { get; set; }
        public Color OutOfTolerance { get; set; }

        public bool ApplyCurveFitting { get; set; }
        public double StepSize { get; set; }
        public bool DisplayOverbreak { get; set; }
        public FillType OverbreakShadingType { get; set; }
        public Color OverbreakShadingColor { get; set; }
        public bool DisplayUnderbreak { get; set; }
        public FillType UnderbreakShadingType { get; set; }
        public Color UnderbreakShadingColor { get; set; }

        public Color ShapeColor { get; set; }
        public OpacityPercent ShapeOpacity { get; set; }
        public Color RailColor { get; set; }
        public Color IntervalColor { get; set; }
        public bool ShowRails { get; set; }
        public bool ShowIntervals { get; set; }
        public double ChainageInterval { get; set; }

        public TunnelSettings()
        {
            GetSettingsFromDefault();
        }

        /// <summary>
        /// A null section gives the defaults; a missing key gives its default.
        /// </summary>
        public TunnelSettings(KeyDataCollection section)
        {
            if (section != null)
            {
                GetSettingsFromSection(section);
            }
            else
            {
                GetSettingsFromDefault();
            }
        }

        public SectionData CreateSectionForFile()
        {
            var section = new SectionData("Tunnel");
            var dataCollection = new KeyDataCollection();

            SetSections(ref dataCollection);

            section.Keys = dataCollection;
            return section;
        }

        /// <summary>
        /// A copy with the options of the options dialog set back to their defaults; the gauge
        /// is kept.
        /// </summary>
        public TunnelSettings DefaultDisplaySettings()
        {
            // MemberwiseClone copies every property. All of them are value types (bool, int,
            // double, Color, and the FillType and OpacityPercent enums), so the copy is
            // independent of this instance. Gauge is kept because SetDisplayDefaults never touches
            // it.
            var newSettings = (TunnelSettings)MemberwiseClone();
            newSettings.SetDisplayDefaults();
            return newSettings;
        }

        private void GetSettingsFromSection(KeyDataCollection section)
        {
            // The 1.435 fallback matches GetSettingsFromDefault, and every fallback below matches
            // SetDisplayDefaults, so keep them in step.
            Gauge = ApplicationSettings.GetDouble(section, "Gauge", 1.435);
            IsSingleShape = ApplicationSettings.GetBool(section, "IsSingleShape", true);

            HoldVerticalAlignment = ApplicationSettings.GetBool(section, "HoldVerticalAlignment", true);
            // The key is spelled "ExcludeClearances" while the property is ExcludeClearences.
            // Reading and writing both use the key's spelling, so files written by SetSections
            // load back.
            ExcludeClearences = ApplicationSettings.GetDouble(section, "ExcludeClearances", UPData.NULLDATA);
            // Read as a plain integer with no range check, so a value other than 0, 1 or 2 in the
            // file passes through unchanged.
            BestFitMethod = ApplicationSettings.GetInt(section, "BestFitMethod", 0);
            Tolerance = ApplicationSettings.GetDouble(section, "Tolerance", 0.05);
            WithinTolerance = ApplicationSettings.GetColor(section, "WithinTolerance", Color.Lime);
            OutOfTolerance = ApplicationSettings.GetColor(section, "OutOfTolerance", Color.Red);

            ApplyCurveFitting = ApplicationSettings.GetBool(section, "ApplyCurveFitting", false);
            StepSize = ApplicationSettings.GetDouble(section, "StepSize", 0.1);
            DisplayOverbreak = ApplicationSettings.GetBool(section, "DisplayOverbreak", true);
            // Enums pass through GetInt and a cast: the fallback is the member's integer, and any
            // integer found in the file is cast without a check. Changing the numeric values of
            // FillType members would therefore change what existing files mean.
            OverbreakShadingType = (FillType)ApplicationSettings.GetInt(section, "OverbreakShadingType", (int)FillType.DIAGONALLEFT);
            OverbreakShadingColor = ApplicationSettings.GetColor(section, "OverbreakShadingColor", Color.Red);
            DisplayUnderbreak = ApplicationSettings.GetBool(section, "DisplayUnderbreak", true);
            UnderbreakShadingType = (FillType)ApplicationSettings.GetInt(section, "UnderbreakShadingType", (int)FillType.DIAGONALRIGHT);
            UnderbreakShadingColor = ApplicationSettings.GetColor(section, "UnderbreakShadingColor", Color.Blue);

            ShapeColor = ApplicationSettings.GetColor(section, "ShapeColor", Color.Cyan);
            // Stored the same way as the fill types; the fallback is the integer 1 cast to
            // OpacityPercent, the same value SetDisplayDefaults uses.
            ShapeOpacity = (OpacityPercent)ApplicationSettings.GetInt(section, "ShapeOpacity", 1);
            RailColor = ApplicationSettings.GetColor(section, "RailColor", Color.Gray);
            IntervalColor = ApplicationSettings.GetColor(section, "IntervalColor", Color.White);
            ShowRails = ApplicationSettings.GetBool(section, "ShowRails", true);
            ShowIntervals = ApplicationSettings.GetBool(section, "ShowIntervals", true);
            ChainageInterval = ApplicationSettings.GetDouble(section, "ChainageInterval", 10.0);
        }

        private void SetSections(ref KeyDataCollection section)
        {
            section.AddKey("Gauge", Gauge.ToString());
            section.AddKey("IsSingleShape", IsSingleShape ? "1" : "0");

            section.AddKey("HoldVerticalAlignment", HoldVerticalAlignment ? "1" : "0");
            // The "R" round-trip format writes the double so that it parses back to the identical
            // value. This way the UPData.NULLDATA marker still compares equal after a reload,
            // whereas the other doubles here use plain ToString.
            section.AddKey("ExcludeClearances", ExcludeClearences.ToString("R"));
            section.AddKey("BestFitMethod", BestFitMethod.ToString());
            section.AddKey("Tolerance", Tolerance.ToString());
            section.AddKey("WithinTolerance", ColorTranslator.ToHtml(WithinTolerance));
            section.AddKey("OutOfTolerance", ColorTranslator.ToHtml(OutOfTolerance));

            section.AddKey("ApplyCurveFitting", ApplyCurveFitting ? "1" : "0");
            section.AddKey("StepSize", StepSize.ToString());
            section.AddKey("DisplayOverbreak", DisplayOverbreak ? "1" : "0");
            // Written as the enum's integer, the form GetSettingsFromSection casts back. For
            // example, FillType.DIAGONALLEFT is stored as its numeric value, not its name.
            section.AddKey("OverbreakShadingType", ((int)OverbreakShadingType).ToString());
            section.AddKey("OverbreakShadingColor", ColorTranslator.ToHtml(OverbreakShadingColor));
            section.AddKey("DisplayUnderbreak", DisplayUnderbreak ? "1" : "0");
            section.AddKey("UnderbreakShadingType", ((int)UnderbreakShadingType).ToString());
            section.AddKey("UnderbreakShadingColor", ColorTranslator.ToHtml(UnderbreakShadingColor));

            section.AddKey("ShapeColor", ColorTranslator.ToHtml(ShapeColor));
            section.AddKey("ShapeOpacity", ((int)ShapeOpacity).ToString());
            section.AddKey("RailColor", ColorTranslator.ToHtml(RailColor));
            section.AddKey("IntervalColor", ColorTranslator.ToHtml(IntervalColor));
            section.AddKey("ShowRails", ShowRails ? "1" : "0");
            section.AddKey("ShowIntervals", ShowIntervals ? "1" : "0");
            section.AddKey("ChainageInterval", ChainageInterval.ToString());
        }

        private void GetSettingsFromDefault()
        {
            // Gauge is set here, outside SetDisplayDefaults, and that separation is what lets
            // DefaultDisplaySettings keep the current gauge.
            Gauge = 1.435;
            SetDisplayDefaults();
        }

        private void SetDisplayDefaults()
        {
            // Every property except Gauge is set here. Adding an option to this method makes
            // DefaultDisplaySettings reset it, and leaving it out makes it survive the reset.
            IsSingleShape = true;

            HoldVerticalAlignment = true;
            ExcludeClearences = UPData.NULLDATA;
            BestFitMethod = 0;
            Tolerance = 0.05;
            WithinTolerance = Color.Lime;
            OutOfTolerance = Color.Red;

            ApplyCurveFitting = false;
            StepSize = 0.1;
            DisplayOverbreak = true;
            OverbreakShadingType = FillType.DIAGONALLEFT;
            OverbreakShadingColor = Color.Red;
            DisplayUnderbreak = true;
            UnderbreakShadingType = FillType.DIAGONALRIGHT;
            UnderbreakShadingColor = Color.Blue;

            ShapeColor = Color.Cyan;
            ShapeOpacity = (OpacityPercent)1;
            RailColor = Color.Gray;
            IntervalColor = Color.White;
            ShowRails = true;
            ShowIntervals = true;
            ChainageInterval = 10.0;
        }
    }
}
