/*
 * Holds the cross-section options and moves them between properties and an INI section named
 * "Crosssection". Both constructors fill every property, and GetSettingsFromSection and
 * SetSections use the same 23 keys, so a written section loads back. SetDisplayDefaults owns the
 * options of the options dialog. GetSettingsFromDefault builds on it by adding the window size,
 * clipping and lock, while DefaultDisplaySettings applies it alone to a copy. SectionLocked is
 * never written and is always false after loading, so it lives only while the program runs.
 */
using System.Drawing;
using IniParser.Model;

namespace PrileLin.Settings
{
    /// <summary>
    /// Cross-section options, stored in a single "Crosssection" section. Bearing is in degrees.
    /// </summary>
    public class SectionSettings
    {
        public bool UsePerpendicularSection { get; set; }
        public bool LockToAlignment { get; set; }
        public double Length { get; set; }
        public double SweepDistance { get; set; }
        public double VtSweepDistance { get; set; }
        public double Bearing { get; set; }
        public double LengthIncrement { get; set; }
        public double SweepIncrement { get; set; }
        public double BearingIncrement { get; set; }

        public bool ShowBounds { get; set; }
        public bool ShowDirectionArrow { get; set; }
        public Color BackgroundColor { get; set; }
        public bool ShowPlotArea { get; set; }

        public int PointSize { get; set; }
        public bool UsePointColor { get; set; }
        public Color PointColor { get; set; }
        public bool ShowClosest { get; set; }
        public int ClosestPointSize { get; set; }
        public bool UseClosestPointColor { get; set; }
        public Color ClosestPointColor { get; set; }

        /// <summary>
        /// In a 3D scene, hides the points outside the live section.
        /// </summary>
        public bool ClipOutsideSection { get; set; }
        /// <summary>
        /// Client size of the section window when it was last closed.
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// The other half of the saved client size; it is read, written and defaulted together with
        /// Width (600 by default).
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Set while a mode holds the section in place; never saved.
        /// </summary>
        public bool SectionLocked { get; set; }

        public SectionSettings()
        {
            GetSettingsFromDefault();
        }

        /// <summary>
        /// A null section gives the defaults; a missing key gives its default.
        /// </summary>
        public SectionSettings(KeyDataCollection section)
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
            // The name must match the one LoadSectionSettings looks for.
            var section = new SectionData("Crosssection");
            var dataCollection = new KeyDataCollection();

            SetSections(ref dataCollection);

            section.Keys = dataCollection;
            return section;
        }

        /// <summary>
        /// A copy with the options of the options dialog set back to their defaults; the window
        /// size, clipping and lock are kept.
        /// </summary>
        public SectionSettings DefaultDisplaySettings()
        {
            // MemberwiseClone copies every property, and all of them are value types (bool, int,
            // double, Color), so the copy shares nothing with this instance. Changing the copy
            // leaves the original as it was. SetDisplayDefaults then overwrites only the dialog
            // options, which is why Width, Height, ClipOutsideSection and SectionLocked keep their
            // current values.
            var newSettings = (SectionSettings)MemberwiseClone();
            newSettings.SetDisplayDefaults();
            return newSettings;
        }

        private void GetSettingsFromSection(KeyDataCollection section)
        {
            // These fallbacks repeat the values in SetDisplayDefaults and GetSettingsFromDefault,
            // so change both places together. Otherwise a file missing a key would load a
            // different value than a fresh start.
            UsePerpendicularSection = ApplicationSettings.GetBool(section, "UsePerpendicularSection", false);
            LockToAlignment = ApplicationSettings.GetBool(section, "LockToAlignment", false);
            Length = ApplicationSettings.GetDouble(section, "Length", 20.0);
            SweepDistance = ApplicationSettings.GetDouble(section, "SweepDistance", 0.5);
            VtSweepDistance = ApplicationSettings.GetDouble(section, "VtSweepDistance", 0.5);
            Bearing = ApplicationSettings.GetDouble(section, "Bearing", 0.0);
            LengthIncrement = ApplicationSettings.GetDouble(section, "LengthIncrement", 1.0);
            SweepIncrement = ApplicationSettings.GetDouble(section, "SweepIncrement", 0.1);
            BearingIncrement = ApplicationSettings.GetDouble(section, "BearingIncrement", 1.0);

            ShowBounds = ApplicationSettings.GetBool(section, "ShowBounds", true);
            ShowDirectionArrow = ApplicationSettings.GetBool(section, "ShowDirectionArrow", true);
            BackgroundColor = ApplicationSettings.GetColor(section, "BackgroundColor", Color.White);
            ShowPlotArea = ApplicationSettings.GetBool(section, "ShowPlotArea", true);

            PointSize = ApplicationSettings.GetInt(section, "PointSize", 2);
            UsePointColor = ApplicationSettings.GetBool(section, "UsePointColor", true);
            PointColor = ApplicationSettings.GetColor(section, "PointColor", Color.Black);
            ShowClosest = ApplicationSettings.GetBool(section, "ShowClosest", true);
            ClosestPointSize = ApplicationSettings.GetInt(section, "ClosestPointSize", 5);
            UseClosestPointColor = ApplicationSettings.GetBool(section, "UseClosestPointColor", false);
            ClosestPointColor = ApplicationSettings.GetColor(section, "ClosestPointColor", Color.Red);

            ClipOutsideSection = ApplicationSettings.GetBool(section, "ClipOutsideSection", true);
            Width = ApplicationSettings.GetInt(section, "Width", 800);
            Height = ApplicationSettings.GetInt(section, "Height", 600);
            // Set to false here because SetSections never writes a key for it, so a loaded
            // instance always starts unlocked, whatever state was in effect when the file was
            // written.
            SectionLocked = false;
        }

        private void SetSections(ref KeyDataCollection section)
        {
            section.AddKey("UsePerpendicularSection", UsePerpendicularSection ? "1" : "0");
            section.AddKey("LockToAlignment", LockToAlignment ? "1" : "0");
            // Doubles are written with plain ToString, so for example a Length of 20.0 becomes
            // "20". GetDouble reads it back under the same key name.
            section.AddKey("Length", Length.ToString());
            section.AddKey("SweepDistance", SweepDistance.ToString());
            section.AddKey("VtSweepDistance", VtSweepDistance.ToString());
            section.AddKey("Bearing", Bearing.ToString());
            section.AddKey("LengthIncrement", LengthIncrement.ToString());
            section.AddKey("SweepIncrement", SweepIncrement.ToString());
            section.AddKey("BearingIncrement", BearingIncrement.ToString());

            section.AddKey("ShowBounds", ShowBounds ? "1" : "0");
            section.AddKey("ShowDirectionArrow", ShowDirectionArrow ? "1" : "0");
            section.AddKey("BackgroundColor", ColorTranslator.ToHtml(BackgroundColor));
            section.AddKey("ShowPlotArea", ShowPlotArea ? "1" : "0");

            section.AddKey("PointSize", PointSize.ToString());
            section.AddKey("UsePointColor", UsePointColor ? "1" : "0");
            section.AddKey("PointColor", ColorTranslator.ToHtml(PointColor));
            section.AddKey("ShowClosest", ShowClosest ? "1" : "0");
            section.AddKey("ClosestPointSize", ClosestPointSize.ToString());
            section.AddKey("UseClosestPointColor", UseClosestPointColor ? "1" : "0");
            section.AddKey("ClosestPointColor", ColorTranslator.ToHtml(ClosestPointColor));

            // These three are written even though DefaultDisplaySettings keeps them, so the window
            // size and clipping persist across runs. SectionLocked is the only property with no
            // key.
            section.AddKey("ClipOutsideSection", ClipOutsideSection ? "1" : "0");
            section.AddKey("Width", Width.ToString());
            section.AddKey("Height", Height.ToString());
        }

        private void GetSettingsFromDefault()
        {
            // SetDisplayDefaults and the four lines after it set disjoint groups of properties, so
            // their order does not matter. Together they cover all 24 properties.
            SetDisplayDefaults();
            ClipOutsideSection = true;
            Width = 800;
            Height = 600;
            SectionLocked = false;
        }

        private void SetDisplayDefaults()
        {
            // This list defines what counts as a display option. Any property added here is reset
            // by DefaultDisplaySettings, and any property left out survives that reset. Each value
            // must match its fallback in GetSettingsFromSection.
            UsePerpendicularSection = false;
            LockToAlignment = false;
            Length = 20.0;
            SweepDistance = 0.5;
            VtSweepDistance = 0.5;
            Bearing = 0.0;
            LengthIncrement = 1.0;
            SweepIncrement = 0.1;
            BearingIncrement = 1.0;

            ShowBounds = true;
            ShowDirectionArrow = true;
            BackgroundColor = Color.White;
            ShowPlotArea = true;

            PointSize = 2;
            UsePointColor = true;
            PointColor = Color.Black;
            ShowClosest = true;
            ClosestPointSize = 5;
            UseClosestPointColor = false;
            ClosestPointColor = Color.Red;
        }
    }
}
