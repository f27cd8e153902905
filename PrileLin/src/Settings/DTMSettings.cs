/*
 * Holds the DTM view's display switches and two colors, and converts them to and from the "DTM"
 * section of an INI file. Each of the three constructors leaves every property set: from a file
 * path, from an already parsed section, or from the values in GetSettingsFromDefault.
 * CreateSectionForFile writes flags as "1" or "0", the form GetBool reads as true or false, and
 * colors through Conversions.RGBToHex, while reading uses ApplicationSettings.GetColor.
 */
using System;
using System.Drawing;
using IniParser.Model;
using IniParser.Parser;
using BELMETO.Models;
using BELMETO.Services;

namespace PrileLin.Settings
{
    public class DTMSettings
    {
        public bool ShowLineFeatures { get; set; }
        public bool ShowBreakLines { get; set; }
        public bool ShowPoints { get; set; }
        public bool ShowSurfaces { get; set; }
        public bool ShowContourableTriangles { get; set; }
        public bool ShowNonContourableTriangles { get; set; }
        public bool ShowString { get; set; }
        public Color PointColor { get; set; }
        public Color BackgroundColor { get; set; }

        public DTMSettings()
        {
            GetSettingsFromDefault();
        }
        /// <summary>
        /// The file text goes through Helpers.GetSaneIniFile before parsing; a missing DTM section
        /// or any error while reading gives null from the helper and so the defaults.
        /// </summary>
        public DTMSettings(string filePath)
        {
            var data = GetSectionDataFromFile(filePath);
            if (data != null)
            {
                GetSettingsFromSection(data);
            }
            else
            {
                GetSettingsFromDefault();
            }
        }

        /// <summary>
        /// A null section gives the defaults. Otherwise each key that is absent or unreadable falls
        /// back on its own, to the same value GetSettingsFromDefault sets.
        /// </summary>
        public DTMSettings(KeyDataCollection section)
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
            var section = new SectionData("DTM");
            var dataCollection = new KeyDataCollection();

            SetSections(ref dataCollection);

            section.Keys = dataCollection;
            return section;
        }

        /// <summary>
        /// Errors are written to the console and swallowed here, so a bad file does not make the
        /// constructor throw.
        /// </summary>
        private KeyDataCollection GetSectionDataFromFile(string filePath)
        {
            try
            {
                var sanitized = Helpers.GetSaneIniFile(filePath);
                var file = new IniDataParser().Parse(sanitized);
                return file.Sections.ContainsSection("DTM") ? file.Sections["DTM"] : null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        /// <summary>
        /// These per-key defaults repeat GetSettingsFromDefault, so a changed default has to be
        /// made in both places to keep file-less and key-less loads alike.
        /// </summary>
        private void GetSettingsFromSection(KeyDataCollection section)
        {
            ShowLineFeatures = ApplicationSettings.GetBool(section, "ShowLineFeatures", true);
            ShowBreakLines = ApplicationSettings.GetBool(section, "ShowBreakLines", true);
            ShowPoints = ApplicationSettings.GetBool(section, "ShowPoints", true);
            ShowSurfaces = ApplicationSettings.GetBool(section, "ShowSurfaces", true);
            ShowContourableTriangles = ApplicationSettings.GetBool(section, "ShowContourableTriangles", false);
            ShowNonContourableTriangles = ApplicationSettings.GetBool(section, "ShowNonContourableTriangles", false);
            ShowString = ApplicationSettings.GetBool(section, "ShowString", false);
            PointColor = ApplicationSettings.GetColor(section, "PointColor", Color.Black);
            BackgroundColor = ApplicationSettings.GetColor(section, "BackgroundColor", Color.White);
        }
        private void SetSections(ref KeyDataCollection section)
        {
          
            section.AddKey("ShowLineFeatures", ShowLineFeatures ? "1" : "0");
            section.AddKey("ShowBreakLines", ShowBreakLines ? "1" : "0");
            section.AddKey("ShowPoints", ShowPoints ? "1" : "0");
            section.AddKey("ShowSurfaces", ShowSurfaces ? "1" : "0");
            section.AddKey("ShowContourableTriangles", ShowContourableTriangles ? "1" : "0");
            section.AddKey("ShowNonContourableTriangles", ShowNonContourableTriangles ? "1" : "0");
            section.AddKey("ShowString", ShowString ? "1" : "0");
            section.AddKey("PointColor", Conversions.RGBToHex(PointColor));
            section.AddKey("BackgroundColor", Conversions.RGBToHex(BackgroundColor));
        }
        private void GetSettingsFromDefault()
        {
            ShowLineFeatures = true;
            ShowBreakLines = true;
            ShowPoints = true;
            ShowSurfaces = true;
            ShowContourableTriangles = false;
            ShowNonContourableTriangles = false;
            ShowString = false;
            PointColor = Color.Black;
            BackgroundColor = Color.White;
        }
    }
}
