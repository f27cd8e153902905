/*
 * Holds the three point display options and moves them between properties and an INI section named
 * "Point" through IniParser. Either constructor fills every property, from defaults or from a
 * section. CreateSectionForFile writes the same keys that GetSettingsFromSection reads, so a saved
 * section loads back to the same values.
 */
using System.Drawing;
using IniParser.Model;

namespace PrileLin.Settings
{
    /// <summary>
    /// Options of user points, stored in a single "Point" section.
    /// </summary>
    public class PointSettings
    {
        public bool UseFeatureColor { get; set; }
        public Color PointColor { get; set; }
        public int PointSize { get; set; }

        public PointSettings()
        {
            GetSettingsFromDefault();
        }

        /// <summary>
        /// A null section gives the defaults; a missing key gives its default.
        /// </summary>
        public PointSettings(KeyDataCollection section)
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
            var section = new SectionData("Point");
            var dataCollection = new KeyDataCollection();

            SetSections(ref dataCollection);

            section.Keys = dataCollection;
            return section;
        }

        /// <summary>
        /// A new instance with every option at its default.
        /// </summary>
        public PointSettings DefaultDisplaySettings()
        {
            // Nothing of this instance carries over: unlike a copy, every property of the result
            // is at its default.
            return new PointSettings();
        }

        private void GetSettingsFromSection(KeyDataCollection section)
        {
            // These fallbacks must stay equal to the values in GetSettingsFromDefault, or a file
            // missing a key would load differently from a fresh start.
            UseFeatureColor = ApplicationSettings.GetBool(section, "UseFeatureColor", true);
            PointColor = ApplicationSettings.GetColor(section, "PointColor", Color.Red);
            PointSize = ApplicationSettings.GetInt(section, "PointSize", 3);
        }

        private void SetSections(ref KeyDataCollection section)
        {
            // Booleans are written as "1" or "0". Colors are written in ColorTranslator's HTML
            // form, so a named color such as Color.Red is stored by its name and an unnamed one as
            // "#RRGGBB".
            section.AddKey("UseFeatureColor", UseFeatureColor ? "1" : "0");
            section.AddKey("PointColor", ColorTranslator.ToHtml(PointColor));
            section.AddKey("PointSize", PointSize.ToString());
        }

        private void GetSettingsFromDefault()
        {
            UseFeatureColor = true;
            PointColor = Color.Red;
            PointSize = 3;
        }
    }
}
