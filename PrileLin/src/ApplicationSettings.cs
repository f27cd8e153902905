/*
 * Keeps the program's settings as one static object per area and moves them between those objects
 * and an INI file. Setup creates every object with its defaults; given arguments and an
 * installation path, it builds Window from them and then overlays values from the file. Loading
 * reads the file once into IniData and passes it to one Load method per area, while saving asks
 * each object for its own section and writes them all together. The public Get helpers read one
 * typed value or comma-separated list from a section, falling back to a default or an empty list,
 * and DTMSettings calls them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using PrileLin.Settings;
using IniParser;
using IniParser.Model;
using IniParser.Parser;
using BELMETO.Models;
using BELMETO.Services;

namespace PrileLin
{
    public static class ApplicationSettings
    {
        /// <summary>
        /// Window alone has a value before Setup; the other fields stay null until a Setup overload
        /// runs, and the Load and Save methods dereference them.
        /// </summary>
        public static WindowSettings Window = new WindowSettings();
        public static FeatureSettings Feature;
        public static SectionSettings Section;
        public static ExtrudeLineSettings Extrude;
        public static LineSettings Line;
        public static SectionReportSettings Report;
        public static PointCloudSettings PointCloud;
        public static PointSettings Point;
        public static TunnelSettings Tunnel;
        public static DTMSettings DTM;

        /// <summary>
        /// Gives every area its defaults without reading any file; Window is replaced as well,
        /// through its parameterless constructor.
        /// </summary>
        public static void Setup()
        {
            Feature = new FeatureSettings();
            Section = new SectionSettings();
            Extrude = new ExtrudeLineSettings();
            Line = new LineSettings();
            Tunnel = new TunnelSettings();
            Window = new WindowSettings();
            Report = new SectionReportSettings();
            PointCloud = new PointCloudSettings();
            Point = new PointSettings();
            DTM = new DTMSettings();
        }

        /// <summary>
        /// The objects must exist before LoadSettings runs. The load keeps the existing object when
        /// the file lacks a Crosssection or ExtrudeLine section, it reads Tunnel.Gauge, and Window
        /// supplies the paths used to find the file.
        /// </summary>
        public static void Setup(string[] args, string installationPath)
        {
            Feature = new FeatureSettings();
            Section = new SectionSettings();
            Extrude = new ExtrudeLineSettings();
            Line = new LineSettings();
            Tunnel = new TunnelSettings();
            Window = new WindowSettings(args, installationPath);
            Report = new SectionReportSettings();
            PointCloud = new PointCloudSettings();
            Point = new PointSettings();
            DTM = new DTMSettings();
            LoadSettings();
        }

        /// <summary>
        /// When the file is found and parsed, each area's loader gets the data. Otherwise only the
        /// feature file is loaded, and the other areas keep the defaults that Setup gave them.
        /// </summary>
        private static void LoadSettings()
        {
            var data = new IniData();
            if (GetSettingsData(ref data))
            {
                // Gauge is set aside here and put back after LoadTunnelSettings, so a Gauge stored
                // in the file's Tunnel section never takes effect; the value held before loading
                // stays.
                var gauge = Tunnel.Gauge;
                LoadSectionSettings(data);
                LoadFeatureSettings(data);
                LoadExtrudeSettings(data);
                LoadLineSettings(data);
                LoadReportSettings(data);
                LoadPointCloudSettings(data);
                LoadPointSettings(data);
                LoadTunnelSettings(data);
                LoadDTMSettings(data);
                Tunnel.Gauge = gauge;
            }
            else
            {
                // A null IniData makes LoadFeatureSettings read only the file at FeaturesPath and
                // skip the INI overrides.
                LoadFeatureSettings(null);
            }
        }

        /// <summary>
        /// Looks for prileLin.ini in SupportPath first and InstallationPath second, joined with a
        /// backslash. False means no path, no file, or a read or parse error; that error's message
        /// goes to the console and settingsData keeps what the caller passed in.
        /// </summary>
        private static bool GetSettingsData(ref IniData settingsData)
        {
            var settingsfilePath = "";
            if (Window.SupportPath != null)
            {
                settingsfilePath = Window.SupportPath + @"\prileLin.ini";
            }
            else if (Window.InstallationPath != null)
            {
                settingsfilePath = Window.InstallationPath + @"\prileLin.ini";
            }
            else
            {
                return false;
            }
            if (!File.Exists(settingsfilePath)) return false;
            try
            {
                settingsData = (new IniDataParser()).Parse(File.ReadAllText(settingsfilePath));
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(@"Failed to load settings file: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// A null IniData resets Section to defaults. A file without a Crosssection section leaves
        /// the current object as it is, unlike the Line and later loaders, which then reset to
        /// defaults.
        /// </summary>
        private static void LoadSectionSettings(IniData settingsData)
        {
            if (settingsData == null)
            {
                Section = new SectionSettings();
            }
            else
            {
                if (settingsData.Sections.ContainsSection("Crosssection"))
                {
                    Section = new SectionSettings(settingsData["Crosssection"]);
                }
            }
        }

        /// <summary>
        /// Two layers in order: the features file at FeaturesPath replaces Feature when it exists,
        /// then keys from the INI's Features section are applied on top of whichever object is
        /// there. If the file is missing, the object from Setup is the one updated; File.Exists
        /// returns false for a null path.
        /// </summary>
        private static void LoadFeatureSettings(IniData settingsData)
        {
            if (File.Exists(Window.FeaturesPath))
            {
                Feature = new FeatureSettings(Window.FeaturesPath);
            }

            if (settingsData != null)
            {
                if (settingsData.Sections.ContainsSection("Features"))
                {
                    Feature.GetFeatureSettingsFromSection(settingsData.Sections["Features"]);
                }
            }
        }

        /// <summary>
        /// Same rule as LoadSectionSettings: without an ExtrudeLine section the current Extrude is
        /// kept.
        /// </summary>
        private static void LoadExtrudeSettings(IniData settingsData)
        {
            if (settingsData == null)
            {
                Extrude = new ExtrudeLineSettings();
            }
            else
            {
                if (settingsData.Sections.ContainsSection("ExtrudeLine"))
                {
                    Extrude = new ExtrudeLineSettings(settingsData["ExtrudeLine"]);
                }
            }
        }

        /// <summary>
        /// From here on, each loader replaces its object on every call, from its section when the
        /// file has one and otherwise with a new default object, so values set before loading are
        /// lost.
        /// </summary>
        private static void LoadLineSettings(IniData settingsData)
        {
            if (settingsData == null)
            {
                Line = new LineSettings();
            }
            else if (settingsData.Sections.ContainsSection("Line"))
            {
                Line = new LineSettings(settingsData["Line"]);
            }
            else
            {
                Line = new LineSettings();
            }
        }

        private static void LoadReportSettings(IniData settingsData)
        {
            if (settingsData == null)
            {
                Report = new SectionReportSettings();
            }
            else if (settingsData.Sections.ContainsSection("Report"))
            {
                Report = new SectionReportSettings(settingsData["Report"]);
            }
            else
            {
                Report = new SectionReportSettings();
            }
        }

        private static void LoadPointCloudSettings(IniData settingsData)
        {
            if (settingsData == null)
            {
                PointCloud = new PointCloudSettings();
            }
            else if (settingsData.Sections.ContainsSection("PointCloud"))
            {
                PointCloud = new PointCloudSettings(settingsData["PointCloud"]);
            }
            else
            {
                PointCloud = new PointCloudSettings();
            }
        }

        private static void LoadPointSettings(IniData settingsData)
        {
            if (settingsData == null)
            {
                Point = new PointSettings();
            }
            else if (settingsData.Sections.ContainsSection("Point"))
            {
                Point = new PointSettings(settingsData["Point"]);
            }
            else
            {
                Point = new PointSettings();
            }
        }

        private static void LoadTunnelSettings(IniData settingsData)
        {
            if (settingsData == null)
            {
                Tunnel = new TunnelSettings();
            }
            else if (settingsData.Sections.ContainsSection("Tunnel"))
            {
                Tunnel = new TunnelSettings(settingsData["Tunnel"]);
            }
            else
            {
                Tunnel = new TunnelSettings();
            }
        }

        private static void LoadDTMSettings(IniData settingsData)
        {
            if (settingsData == null)
            {
                DTM = new DTMSettings();
            }
            else if (settingsData.Sections.ContainsSection("DTM"))
            {
                DTM = new DTMSettings(settingsData["DTM"]);
            }
            else
            {
                DTM = new DTMSettings();
            }
        }

        /// <summary>
        /// Builds a fresh IniData from the current objects and writes it to Window.SettingsPath,
        /// replacing the whole file; sections are added in this order, and an object returning null
        /// leaves its section out. Before Setup, PointCloud is null and throws right after Window
        /// is read, so nothing is written. Any exception stops the remaining steps and is not
        /// passed to the caller.
        /// </summary>
        public static void SaveSettings()
        {
            try
            {
                var settingsData = new IniData();
                var windowSection = Window.CreateSectionForFile();
                if (windowSection != null) settingsData.Sections.Add(windowSection);

                var pointCloudSection = PointCloud.CreateSectionForFile();
                if (pointCloudSection != null) settingsData.Sections.Add(pointCloudSection);

                var featureSection = Feature.CreateSectionForFile();
                if (featureSection != null) settingsData.Sections.Add(featureSection);

                var pointSection = Point.CreateSectionForFile();
                if (pointSection != null) settingsData.Sections.Add(pointSection);

                var lineSection = Line.CreateSectionForFile();
                if (lineSection != null) settingsData.Sections.Add(lineSection);

                var extrudeSection = Extrude.CreateSectionForFile();
                if (extrudeSection != null) settingsData.Sections.Add(extrudeSection);

                var crosssectionSection = Section.CreateSectionForFile();
                if (crosssectionSection != null) settingsData.Sections.Add(crosssectionSection);

                var tunnelSection = Tunnel.CreateSectionForFile();
                if (tunnelSection != null) settingsData.Sections.Add(tunnelSection);

                var reportSection = Report.CreateSectionForFile();
                if (reportSection != null) settingsData.Sections.Add(reportSection);

                var dtmSection = DTM.CreateSectionForFile();
                if (dtmSection != null) settingsData.Sections.Add(dtmSection);



                // The current file is renamed to "<name>.backup" in the same folder, e.g.
                // C:\x\prileLin.ini becomes C:\x\prileLin.backup. It is removed only after the new
                // file is written, so a failed write leaves it behind. A backup left behind that way
                // is deleted first, because File.Move throws when its target already exists.
                string settingsBackup = Path.GetDirectoryName(Window.SettingsPath) + "\\" + Path.GetFileNameWithoutExtension(Window.SettingsPath) + ".backup";
                if (File.Exists(Window.SettingsPath))
                {
                    File.Delete(settingsBackup);
                    File.Move(Window.SettingsPath, settingsBackup);                   

                }

                // UTF-8, which the readers' File.ReadAllText takes, keeps non-ASCII characters.
                File.WriteAllText(Window.SettingsPath, settingsData.ToString(), Encoding.UTF8);
                File.Delete(settingsBackup);

                // Reached only after a successful write; the file at Window.BackupPath is separate
                // from the .backup file built above.
                if (File.Exists(Window.BackupPath))
                {
                    File.Delete(Window.BackupPath);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A present key is true only for the exact text "1", so "0" or "true" both give false, not
        /// defaultValue. The default applies only when the key is absent or the lookup throws, as
        /// with a null section.
        /// </summary>
        public static bool GetBool(KeyDataCollection section, string keyName, bool defaultValue)
        {
            try
            {
                return section.ContainsKey(keyName) ? section[keyName] == "1" : defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// One entry per comma-separated item, each true only when it is exactly "1": "1,0,yes"
        /// gives true, false, false. A missing key or a failed lookup gives an empty list.
        /// </summary>
        public static List<bool> GetBoolList(KeyDataCollection section, string keyName)
        {
            try
            {
                var boolValue = new List<bool>();
                if (section.ContainsKey(keyName))
                {
                    foreach (var value in section[keyName].Split(','))
                    {
                        boolValue.Add(value == "1");
                    }
                }
                return boolValue;
            }
            catch
            {
                return new List<bool>();
            }
        }

        /// <summary>
        /// int.TryParse uses the current culture; a present value it rejects, such as "1.5" or
        /// "abc", returns defaultValue just as a missing key does.
        /// </summary>
        public static int GetInt(KeyDataCollection section, string keyName, int defaultValue)
        {
            try
            {
                int number;
              return section.ContainsKey(keyName) && int.TryParse(section[keyName], out number) ? number : defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Items that fail to parse are dropped, not defaulted, so the list can be shorter than the
        /// item count: "1,x,3" gives 1 and 3. int.TryParse allows surrounding spaces, so "1, 2"
        /// gives 1 and 2.
        /// </summary>
        public static List<int> GetIntList(KeyDataCollection section, string keyName)
        {
            try
            {
                var intValue = new List<int>();
                if (section.ContainsKey(keyName))
                {
                    foreach (var value in section[keyName].Split(','))
                    {
                        int number;
                        if (int.TryParse(value, out number))
                        {
                            intValue.Add(number);
                        }
                    }
                }
                return intValue;
            }
            catch
            {
                return new List<int>();
            }
        }

        /// <summary>
        /// Parsed with the current culture's number format, so the decimal separator in the file
        /// has to match it; a rejected value returns defaultValue.
        /// </summary>
        public static float GetFloat(KeyDataCollection section, string keyName, float defaultValue)
        {
            try
            {
                float number;
                return section.ContainsKey(keyName) && float.TryParse(section[keyName], out number) ? number : defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Items are split on commas before parsing, so no number in the list can use a comma as
        /// its decimal separator; an item that fails to parse is skipped.
        /// </summary>
        public static List<float> GetFloatList(KeyDataCollection section, string keyName)
        {
            try
            {
                var floatValue = new List<float>();
                if (section.ContainsKey(keyName))
                {
                    foreach (var value in section[keyName].Split(','))
                    {
                        float number;
                        if (float.TryParse(value, out number))
                        {
                            floatValue.Add(number);
                        }
                    }
                }
                return floatValue;
            }
            catch
            {
                return new List<float>();
            }
        }

        /// <summary>
        /// A present value that double.TryParse rejects returns defaultValue, as a missing key
        /// does.
        /// </summary>
        public static double GetDouble(KeyDataCollection section, string keyName, double defaultValue)
        {
            try
            {
                double number;
                return section.ContainsKey(keyName) && double.TryParse(section[keyName], out number) ? number : defaultValue;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same split-then-parse rule as GetFloatList: under a culture with a period as decimal
        /// separator, "2.5,abc,4" gives 2.5 and 4.
        /// </summary>
        public static List<double> GetDoubleList(KeyDataCollection section, string keyName)
        {
            try
            {
                var doubleValue = new List<double>();
                if (section.ContainsKey(keyName))
                {
                    foreach (var value in section[keyName].Split(','))
                    {
                        double number;
                        if (double.TryParse(value, out number))
                        {
                            doubleValue.Add(number);
                        }
                    }
                }
                return doubleValue;
            }
            catch
            {
                return new List<double>();
            }
        }

        /// <summary>
        /// The stored text is returned as it is, with no trimming or check for blank values.
        /// </summary>
        public static string GetString(KeyDataCollection section, string keyName, string defaultValue)
        {
            try
            {
                return section.ContainsKey(keyName) ? section[keyName] : defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Items are kept exactly as split, with no trimming and no dropping: "a, b" gives "a" and
        /// " b".
        /// </summary>
        public static List<string> GetStringList(KeyDataCollection section, string keyName)
        {
            try
            {
                var stringValue = new List<string>();
                if (section.ContainsKey(keyName))
                {
                    foreach (var value in section[keyName].Split(','))
                    {
                        stringValue.Add(value);
                    }
                }
                return stringValue;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// ColorTranslator.FromHtml turns the text into a Color; text it can't read throws, and the
        /// catch returns defaultValue.
        /// </summary>
        public static Color GetColor(KeyDataCollection section, string keyName, Color defaultValue)
        {
            try
            {
                return section.ContainsKey(keyName) ? ColorTranslator.FromHtml(section[keyName]) : defaultValue;
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Unlike the numeric lists, every item yields one entry: an item that fails to parse or
        /// gives Color.Empty becomes Black, so positions stay aligned with the items in the file.
        /// Only a failure outside the loop, such as a null section, returns an empty list.
        /// </summary>
        public static List<Color> GetColorList(KeyDataCollection section, string keyName)
        {
            try
            {
                var colorValue = new List<Color>();
                if (section.ContainsKey(keyName))
                {
                    foreach (var value in section[keyName].Split(','))
                    {
                        try
                        {
                            var color = ColorTranslator.FromHtml(value);
                            colorValue.Add(color == Color.Empty ? Color.Black : color);
                        }
                        catch
                        {
                            colorValue.Add(Color.Black);
                        }
                    }
                }
                return colorValue;
            }
            catch
            {
                return new List<Color>();
            }
        }
    }
}
