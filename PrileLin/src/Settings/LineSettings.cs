using System.Drawing;
using IniParser.Model;

namespace PrileLin.Settings
{
    /// <summary>
    /// Options of user lines, stored in a single "Line" section. IsPoly and StartNew are the last
    /// choices of the finish-line dialog.
    /// </summary>
    public class LineSettings
    {
        public bool IsPoly { get; set; }
        public bool StartNew { get; set; }
        public bool ShowPoints { get; set; }
        public bool UseLineColor { get; set; }
        public Color PointColor { get; set; }
        public int PointSize { get; set; }

        public LineSettings()
        {
            GetSettingsFromDefault();
        }

        /// <summary>
        /// A null section gives the defaults; a missing key gives its default.
        /// </summary>
        public LineSettings(KeyDataCollection section)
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
            var section = new SectionData("Line");
            var dataCollection = new KeyDataCollection();

            SetSections(ref dataCollection);

            section.Keys = dataCollection;
            return section;
        }

        /// <summary>
        /// A copy with the options of the options dialog set back to their defaults; IsPoly and
        /// StartNew are kept.
        /// </summary>
        public LineSettings DefaultDisplaySettings()
        {
            var newSettings = (LineSettings)MemberwiseClone();
            newSettings.SetDisplayDefaults();
            return newSettings;
        }

        private void GetSettingsFromSection(KeyDataCollection section)
        {
            IsPoly = ApplicationSettings.GetBool(section, "IsPoly", false);
            StartNew = ApplicationSettings.GetBool(section, "StartNew", true);
            ShowPoints = ApplicationSettings.GetBool(section, "ShowPoints", true);
            UseLineColor = ApplicationSettings.GetBool(section, "UseLineColor", true);
            PointColor = ApplicationSettings.GetColor(section, "PointColor", Color.Yellow);
            PointSize = ApplicationSettings.GetInt(section, "PointSize", 3);
        }

        private void SetSections(ref KeyDataCollection section)
        {
            section.AddKey("IsPoly", IsPoly ? "1" : "0");
            section.AddKey("StartNew", StartNew ? "1" : "0");
            section.AddKey("ShowPoints", ShowPoints ? "1" : "0");
            section.AddKey("UseLineColor", UseLineColor ? "1" : "0");
            section.AddKey("PointColor", ColorTranslator.ToHtml(PointColor));
            section.AddKey("PointSize", PointSize.ToString());
        }

        private void GetSettingsFromDefault()
        {
            IsPoly = false;
            StartNew = true;
            SetDisplayDefaults();
        }

        private void SetDisplayDefaults()
        {
            ShowPoints = true;
            UseLineColor = true;
            PointColor = Color.Yellow;
            PointSize = 3;
        }
    }
}
