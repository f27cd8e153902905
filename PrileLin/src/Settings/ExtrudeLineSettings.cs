/*
 * Holds the six values for line extrusion and converts them to and from the "ExtrudeLine" INI
 * section. A section is read key by key, each in its own try block, so a bad or missing value
 * resets only that property to its default while the rest still load. Defaults are MaxLength 5,
 * both size thresholds 0, the color threshold off with a value of 5, and SelectFrom 2; they appear
 * both in GetSettingsFromDefault and in each Get method.
 */
using System;
using System.IO;
using IniParser.Model;
using IniParser.Parser;

namespace PrileLin.Settings
{
    public class ExtrudeLineSettings
    {

        public double MaxLength { get; set; }
        public double WidthThreshold { get; set; }
        public double HeightThreshold { get; set; }
        public bool UseColorThreshold { get; set; }
        public double ColorThreshold { get; set; }
        public int SelectFrom { get; set; }

        public ExtrudeLineSettings()
        {
            GetSettingsFromDefault();
        }

        /// <summary>
        /// When the file or its section cannot be read, the properties take the values in
        /// GetSettingsFromDefault.
        /// </summary>
        public ExtrudeLineSettings(string filepath)
        {
            var data = GetSectionDataFromFile(filepath);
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
        /// A null section assigns nothing, leaving 0 and false.
        /// </summary>
        public ExtrudeLineSettings(KeyDataCollection section)
        {
            if (section != null)
            {
                GetSettingsFromSection(section);
            }
        }

        /// <summary>
        /// Writes all six keys every time, so a saved file lists every value.
        /// </summary>
        public SectionData CreateSectionForFile()
        {
            var section = new SectionData("ExtrudeLine");
            var dataCollection = new KeyDataCollection();

            SetSection(ref dataCollection);

            section.Keys = dataCollection;
            return section;
        }

        /// <summary>
        /// Unlike DTMSettings, the raw file text is parsed directly. A read or parse error is
        /// printed and yields null, which sends the constructor to the defaults.
        /// </summary>
        private KeyDataCollection GetSectionDataFromFile(string filepath)
        {
            try
            {
                var file = (new IniDataParser()).Parse(File.ReadAllText(filepath));
                return file.Sections.ContainsSection("ExtrudeLine") ? file.Sections["ExtrudeLine"] : null;

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }

        private void GetSettingsFromSection(KeyDataCollection section)
        {
            GetMaxLength(section);
            GetWidthThreshhold(section);
            GetHeightThreshold(section);
            GetUseColorThreshold(section);
            GetColorThreshold(section);
            GetSelectFrom(section);
        }

        private void SetSection(ref KeyDataCollection section)
        {
            section.AddKey("MaxLength", MaxLength.ToString());
            section.AddKey("WidthThreshold", WidthThreshold.ToString());
            section.AddKey("HeightThreshold", HeightThreshold.ToString());
            section.AddKey("UseColorThreshold", UseColorThreshold ? "1" : "0");
            section.AddKey("ColorThreshold", ColorThreshold.ToString());
            section.AddKey("SelectFrom", SelectFrom.ToString());
        }

        private void GetSettingsFromDefault()
        {
            MaxLength = 5.0;
            WidthThreshold = 0.0;
            HeightThreshold = 0.0;
            UseColorThreshold = false;
            ColorThreshold = 5;
            SelectFrom = 2;
        }

        private void GetMaxLength(KeyDataCollection section)
        {
            try
            {
                MaxLength = section.ContainsKey("MaxLength") ? Convert.ToDouble(section["MaxLength"]) : 5.0;
            }
            catch
            {
                MaxLength = 5.0;
            }
        }

        private void GetWidthThreshhold(KeyDataCollection section)
        {
            try
            {
                WidthThreshold = section.ContainsKey("WidthThreshold") ? Convert.ToDouble(section["WidthThreshold"]) : 0.0;
            }
            catch
            {
                WidthThreshold = 0.0;
            }
        }

        private void GetHeightThreshold(KeyDataCollection section)
        {
            try
            {
                HeightThreshold = section.ContainsKey("HeightThreshold") ? Convert.ToDouble(section["HeightThreshold"]) : 0.0;
            }
            catch
            {
                HeightThreshold = 0.0;
            }
        }

        /// <summary>
        /// Only the exact text "1" turns the threshold on; "true" or "0" leave it off.
        /// </summary>
        private void GetUseColorThreshold(KeyDataCollection section)
        {
            try
            {
                UseColorThreshold = section.ContainsKey("UseColorThreshold") && (section["UseColorThreshold"] == "1");
            }
            catch
            {
                UseColorThreshold = false;
            }
        }

        private void GetColorThreshold(KeyDataCollection section)
        {
            try
            {
                ColorThreshold = section.ContainsKey("ColorThreshold") ? Convert.ToDouble(section["ColorThreshold"]) : 5.0;
            }
            catch
            {
                ColorThreshold = 5.0;
            }
        }

        /// <summary>
        /// Convert.ToInt32 accepts whole numbers only, so "2.0" throws and SelectFrom falls back to
        /// 2.
        /// </summary>
        private void GetSelectFrom(KeyDataCollection section)
        {
            try
            {
                SelectFrom = section.ContainsKey("SelectFrom") ? Convert.ToInt32(section["SelectFrom"]) : 2;
            }
            catch
            {
                SelectFrom = 2;
            }
        }
    }
}
