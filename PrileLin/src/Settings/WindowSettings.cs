/*
 * Builds the application's window, display and path settings: it finds the project folder, the
 * features file and the settings file, loads the [Window] values or defaults, and applies theme
 * colours. The argument constructor runs these steps in a fixed order: it resolves the project
 * from arguments or belmeto.ini, derives export and features paths from the project's own ini,
 * then loads prileLin.ini, prepares the backup location and finally applies the theme. The parsers
 * for each key fall back to a default on a missing or unreadable value, and SetSections writes the
 * same key names back, so values can be saved and reloaded. Bearing conversion, decimal formatting
 * and the recent-file list are offered to the rest of the program.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BELMETO.Models;
using IniParser;
using IniParser.Model;
using IniParser.Parser;
using System.Windows.Forms;
using System.Drawing;

namespace PrileLin.Settings
{
    /// <summary>
    /// Holds the window and display settings. Values are read from the [Window] section of
    /// prileLin.ini and written back through CreateSectionForFile. Project and features locations
    /// are worked out from command-line arguments and belmeto.ini.
    /// </summary>
    public class WindowSettings
    {
        public string ProjectPath { get; set; } = null;
        public string CloudPath { get; set; } = null;
        public string SupportPath { get; set; } = null;
        public string InstallationPath { get; set; } = null;
        public string ExportPath { get; set; } = null;
        public string FeaturesPath { get; set; } = null;
        public string SettingsPath { get; set; } = null;
        public string BackupPath { get; set; } = null;
        public string LanguageFile { get; set; } = null;


        /// <summary>
        /// Filled from keys Recent1 to Recent20 and kept newest-first by AddRecentFile. SetSections
        /// needs it to be non-null.
        /// </summary>
        public List<string> RecentFiles { get; set; } = null;
        /// <summary>
        /// Loaded from the ini, but saving writes the main form's current client size instead of
        /// this value.
        /// </summary>
        public int Width { get; set; } = 0;
        public int Height { get; set; } = 0;
        /// <summary>
        /// Set only from belmeto.ini's "Edit Obs" section, or "Degrees" when that file is missing
        /// or has no "angular input" key. It is not part of the [Window] section.
        /// </summary>
        public string BrgFormat { get; set; } = null;
        public string LastOptionsNode { get; set; } = null;
        public int DecimalPlaces { get; set; } = 2;
        public bool SnapToUserData { get; set; } = false;
        public int Theme { get; set; } = 0;
        /// <summary>
        /// Not read from or written to the ini here; only Copy carries it across.
        /// </summary>
        public string UserDataFile = "";

        public WindowSettings()
        {
            // Applies the theme colours for the default Theme value, so a bare instance always
            // starts with those colours in the shared settings.
            GetSettingsFromDefault();
            SetupTheme();
        }

        public WindowSettings(string[] args, string installationPath)
        {
            InstallationPath = Path.GetDirectoryName(installationPath);
            SupportPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\Northwind Geomatics\";
            // When args is empty, GetPathFromArgs already tries belmeto.ini, so a failed lookup
            // there runs the same ini lookup a second time here.
            if (!GetPathFromArgs(args))
            {
                GetPathFromIni();
            }
            // Has to come after ProjectPath is settled, because export, rail gauge and features
            // paths are read from the project's own ini file.
            GetFeaturesPath();

            //Get the Ini path
            if (File.Exists(SupportPath + "prileLin.ini"))
            {
                SettingsPath = SupportPath + "prileLin.ini";
            }
            else if (File.Exists(InstallationPath + @"\prileLin.ini"))
            {
                SettingsPath = InstallationPath + @"\prileLin.ini";
            }

            if (SettingsPath == null)
            {
                // With no prileLin.ini found, defaults are loaded and SettingsPath is set to where
                // a new file would be written.
                GetSettingsFromDefault();
                if (SupportPath != null)
                {
                    SettingsPath = SupportPath + @"\prileLin.ini";
                }
                else
                {
                    SettingsPath = InstallationPath + @"\prileLin.ini";
                }
            }

            if (File.Exists(SettingsPath))
            {
                var section = GetSectionDataFromFile(SettingsPath);
                if (section != null)
                {
                    // Each key is parsed separately, so a section missing some keys still gives
                    // defaults for those keys only.
                    GetSettingsFromSection(section);
                }
                else
                {
                    // The file exists but has no [Window] section or could not be read, so
                    // defaults apply.
                    GetSettingsFromDefault();
                }
            }
            else
            {
                GetSettingsFromDefault();
            }

            //Get Backup Path
            string backupDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\Northwind Geomatics";
            if (!Directory.Exists(backupDir))
            {
                // CreateDirectory also creates any missing parent folders, so the backup path
                // below always has a folder.
                Directory.CreateDirectory(backupDir);
            }
            BackupPath = backupDir + @"\PrileLinBkp.backup";

            // Runs last so the colours follow the Theme just loaded from the file or the defaults.
            SetupTheme();
        }

        /// <summary>
        /// The first argument that names an existing directory becomes ProjectPath; file arguments
        /// and other strings are skipped. Returns false when no argument is a directory, and the
        /// caller then falls back to the ini lookup.
        /// </summary>
        private bool GetPathFromArgs(string[] args)
        {
            if (args.Count() <= 0)
            {
                return GetPathFromIni();
            }

            string belmetoIni = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\Northwind Geomatics\belmeto.ini";

            // The bearing format comes from belmeto.ini even when the project comes from the
            // arguments. If the file exists but has no "Edit Obs" section, BrgFormat is left
            // unchanged.
            if (!File.Exists(belmetoIni))
            {
                BrgFormat = "Degrees";
            }
            else
            {
                var iniParser = new IniDataParser();
                IniData iniData = iniParser.Parse(Helpers.GetSaneIniFile(belmetoIni));
                if (iniData.Sections.ContainsSection("Edit Obs"))
                {
                    GetBrgFormat(iniData.Sections["Edit Obs"]);
                }
            }
            
            // For args {"report.txt", a folder that exists}, the folder is chosen and true is
            // returned.
            foreach (string arg in args)
            {
                if (Directory.Exists(arg))
                {
                    ProjectPath = arg;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the project folder through belmeto.ini: the "contract" value under [when last
        /// seen] is matched against the key names in [Jobs], and that key's value is used as the
        /// folder. It returns false when the file, either section, the key, a match or the folder
        /// is missing. Parse errors are written to the console and also give false.
        /// </summary>
        private bool GetPathFromIni()
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + @"\Northwind Geomatics\belmeto.ini";
            if (!File.Exists(path)) return false;
            var iniParser = new IniDataParser();
            try
            {
                IniData iniData = iniParser.Parse(Helpers.GetSaneIniFile(path));
                // The bearing format is read before the project checks, so it is set even when no
                // project is found.
                if (iniData.Sections.ContainsSection("Edit Obs"))
                {
                    GetBrgFormat(iniData.Sections["Edit Obs"]);
                }
                else
                {
                    BrgFormat = "Degrees";
                }

                if (!iniData.Sections.ContainsSection("when last seen")) return false;
                if (!iniData.Sections.ContainsSection("Jobs")) return false;

                if (!iniData.Sections["when last seen"].ContainsKey("contract")) return false;

                string iniContract = iniData.Sections["when last seen"]["contract"];

                string jobPath = "";

                foreach (KeyData keyData in iniData.Sections["Jobs"])
                {
                    // The match ignores case, and the first matching key wins: contract "job7"
                    // matches a [Jobs] key "JOB7", and that key's value becomes the candidate
                    // folder.
                    if (keyData.KeyName.ToUpper() == iniContract.ToUpper())
                    {
                        jobPath = keyData.Value;
                        break;
                    }
                }
                // A matching key with an empty value counts the same as no match.
                if (jobPath == "")
                {
                    return false;
                }
                if (!Directory.Exists(jobPath))
                {
                    return false;
                }
                ProjectPath = jobPath;
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Finds the features file in this order: the project's "Features File" setting, then
        /// Features.ini in the project's "Def Coord" folder, then features.ini in the support
        /// folder. The project ini sits inside the project folder and takes that folder's name, so
        /// a project folder named Job42 is read from Job42\Job42.ini. Reading that file also sets
        /// ExportPath and the rail gauge. Exceptions are logged to the console and give false.
        /// </summary>
        private bool GetFeaturesPath()
        {
            try
            {
                string settingsFile = "";
                if (ProjectPath == null)
                {
                    // With no project there is no export folder, so any earlier value is cleared.
                    ExportPath = null;
                    if (SupportPath != null)
                    {
                        if (GetFeaturesPathFromSupportDir()) return true;
                        return false;
                    }
                    return false;
                }
                settingsFile = ProjectPath + @"\" + Path.GetFileName(ProjectPath) + ".ini";
                if (File.Exists(settingsFile))
                {
                    IniData data = new IniDataParser().Parse(Helpers.GetSaneIniFile(settingsFile));
                    // The export path and rail gauge are read whether or not a features file is
                    // found later.
                    GetExportPathFromProject(data);
                    GetRailGaugeFromProject(data);
                    if (GetFeaturesPathFromProject(data)) return true;
                    if (GetFeaturesPathFromProjectModels(data)) return true;


                    if (SupportPath != null)
                    {
                        if (GetFeaturesPathFromSupportDir()) return true;
                        return false;
                    }
                }
                else
                {
                    if (SupportPath != null)
                    {
                        if (GetFeaturesPathFromSupportDir()) return true;
                        return false;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// "Def Coord" is taken as a folder under ProjectPath. If that folder is missing,
        /// ExportPath is cleared. If the key or section is absent, ExportPath is left as it was.
        /// </summary>
        private void GetExportPathFromProject(IniParser.Model.IniData data)
        {
            if (data.Sections.ContainsSection("settings"))
            {
                if (data.Sections["settings"].ContainsKey("Def Coord"))
                {
                    string exportPath = ProjectPath + @"\" + data.Sections["settings"]["Def Coord"];
                    if (Directory.Exists(exportPath))
                    {
                        ExportPath = exportPath;
                    }
                    else
                    {
                        ExportPath = null;
                    }
                }
            }
        }

        private void GetRailGaugeFromProject(IniParser.Model.IniData data)
        {
            if (data.Sections.ContainsSection("rail"))
            {
                if (data.Sections["rail"].ContainsKey("gauge"))
                {
                    try
                    {
                        double gauge = Convert.ToDouble(data.Sections["rail"]["gauge"]);
                        ApplicationSettings.Tunnel.Gauge = gauge;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// The "Features File" value is used as written and is not joined to ProjectPath, so a
        /// relative value is resolved against the process's current directory.
        /// </summary>
        private bool GetFeaturesPathFromProject(IniParser.Model.IniData data)
        {
            if (data.Sections.ContainsSection("settings"))
            {
                if (data.Sections["settings"].ContainsKey("Features File"))
                {
                    string path = data.Sections["settings"]["Features File"];
                    if (File.Exists(path))
                    {
                        FeaturesPath = path;
                        return true;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same "Def Coord" folder as GetExportPathFromProject and looks for Features.ini
        /// inside it. With Def Coord "Models", it checks &lt;project&gt;\Models\Features.ini.
        /// </summary>
        private bool GetFeaturesPathFromProjectModels(IniParser.Model.IniData data)
        {
            if (data.Sections.ContainsSection("settings"))
            {
                if (data.Sections["settings"].ContainsKey("Def Coord"))
                {
                    string path = ProjectPath + @"\" + data.Sections["settings"]["Def Coord"];
                    if (Directory.Exists(path))
                    {
                        string featuresFile = path + "\\Features.ini";
                        if (File.Exists(featuresFile))
                        {
                            FeaturesPath = featuresFile;
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Last fallback for the features file. On failure FeaturesPath keeps its previous value,
        /// which is null for a newly built instance.
        /// </summary>
        private bool GetFeaturesPathFromSupportDir()
        {
            string featuresFile = SupportPath + @"\features.ini";
            if (File.Exists(featuresFile))
            {
                FeaturesPath = featuresFile;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds a detached [Window] section ready to be merged into the settings file. Because
        /// SetSections reads Program.MainForm, the main form must exist before this is called.
        /// </summary>
        public SectionData CreateSectionForFile()
        {
            SectionData section = new SectionData("Window");
            KeyDataCollection keys = new KeyDataCollection();
            SetSections(ref keys);
            section.Keys = keys;
            return section;
        }

        /// <summary>
        /// Reads the file as it is, without the Helpers.GetSaneIniFile pass used for the other ini
        /// files. Returns null when there is no [Window] section or when reading or parsing throws,
        /// and the caller treats both cases as "use defaults".
        /// </summary>
        private KeyDataCollection GetSectionDataFromFile(string filepath)
        {
            try
            {
                string contents = File.ReadAllText(filepath);
                var parser = new IniDataParser();
                var data = parser.Parse(contents);
                if (data.Sections.ContainsSection("Window"))
                {
                    return data.Sections["Window"];
                }
                return null;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Each getter sets its own field and supplies its own fallback, so the call order does not
        /// matter and one bad key does not affect the others.
        /// </summary>
        private void GetSettingsFromSection(KeyDataCollection section)
        {
            GetRecentFiles(section);
            GetWidth(section);
            GetHeight(section);
            GetLastOptionsNode(section);
            GetDecimalPlaces(section);
            GetSnapToUserData(section);
            GetTheme(section);
            GetLanguageFile(section);
        }

        private void SetSections(ref KeyDataCollection section)
        {
            // Writes Recent1, Recent2 and so on in list order, so index 0, the newest, becomes
            // Recent1.
            for (int i = 0; i < RecentFiles.Count; i++)
            {
                string file = RecentFiles[i];
                string key = "Recent" + (i + 1).ToString();
                section.AddKey(key, file);
            }
            // The live client size is saved rather than Width and Height, so the stored size is
            // the one from when the window was closed or saved.
            section.AddKey("Width", Program.MainForm.ClientSize.Width.ToString());
            section.AddKey("Height", Program.MainForm.ClientSize.Height.ToString());
            // When there is no node, the key is left out, and reading it back then gives null
            // again.
            if (LastOptionsNode != null)
            {
                section.AddKey("LastOptionsNode", LastOptionsNode);
            }
            section.AddKey("DecimalPlaces", DecimalPlaces.ToString());
            // Stored as "1" or "0" because GetSnapToUserData treats only "1" as true.
            section.AddKey("SnapToUserData", SnapToUserData ? "1" : "0");
            section.AddKey("Theme", Theme.ToString());
            section.AddKey("LanguageFile", LanguageFile);
        }

        /// <summary>
        /// Width and Height come from the full primary screen bounds. The other values match the
        /// fallbacks used by the individual key getters.
        /// </summary>
        private void GetSettingsFromDefault()
        {
            RecentFiles = new List<string>();
            Width = Screen.PrimaryScreen.Bounds.Width;
            Height = Screen.PrimaryScreen.Bounds.Height;
            LastOptionsNode = null;
            DecimalPlaces = 2;
            SnapToUserData = false;
            Theme = 1;
            LanguageFile = "Default";
        }

        /// <summary>
        /// RecentFiles gets a new list, so changes to the copy's list do not affect this one; the
        /// other fields are strings and value types. The parameterless constructor first fills
        /// defaults and applies their theme colours, and then every field is overwritten from this
        /// instance.
        /// </summary>
        public WindowSettings Copy()
        {
            WindowSettings newSettings = new WindowSettings();
            newSettings.ProjectPath = ProjectPath;
            newSettings.CloudPath = CloudPath;
            newSettings.SupportPath = SupportPath;
            newSettings.InstallationPath = InstallationPath;
            newSettings.ExportPath = ExportPath;
            newSettings.FeaturesPath = FeaturesPath;
            newSettings.SettingsPath = SettingsPath;
            newSettings.BackupPath = BackupPath;
            newSettings.LanguageFile = LanguageFile;
            newSettings.RecentFiles = new List<string>();
            foreach (string file in RecentFiles)
            {
                newSettings.RecentFiles.Add(file);
            }
            newSettings.Width = Width;
            newSettings.Height = Height;
            newSettings.BrgFormat = BrgFormat;
            newSettings.LastOptionsNode = LastOptionsNode;
            newSettings.DecimalPlaces = DecimalPlaces;
            newSettings.SnapToUserData = SnapToUserData;
            newSettings.Theme = Theme;
            newSettings.UserDataFile = UserDataFile;
            return newSettings;
        }

        /// <summary>
        /// Checks Recent1 through Recent20 and skips gaps: a file with Recent1 and Recent3 gives a
        /// two-item list, which is saved back as Recent1 and Recent2. Keys above Recent20 are
        /// ignored.
        /// </summary>
        private void GetRecentFiles(KeyDataCollection section)
        {
            try
            {
                RecentFiles = new List<string>();
                for (int i = 0; i < 20; i++)
                {
                    string key = "Recent" + (i + 1).ToString();
                    if (section.ContainsKey(key))
                    {
                        RecentFiles.Add(section[key]);
                    }
                }
                return;
            }
            catch
            {
                RecentFiles = new List<string>();
                return;
            }
        }

        /// <summary>
        /// A missing key, a non-numeric value or a value of zero or less gives the primary screen
        /// width. For example "0" and "abc" both give the screen width, and "1280" gives 1280.
        /// </summary>
        private void GetWidth(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Width"))
                {
                    Width = Convert.ToInt32(section["Width"]);
                }
                else
                {
                    Width = Screen.PrimaryScreen.Bounds.Width;
                }
                if (Width <= 0)
                {
                    Width = Screen.PrimaryScreen.Bounds.Width;
                }
                return;
            }
            catch
            {
                Width = Screen.PrimaryScreen.Bounds.Width;
                return;
            }
        }

        /// <summary>
        /// Same rules as GetWidth: a missing, non-numeric or non-positive value gives the primary
        /// screen height.
        /// </summary>
        private void GetHeight(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Height"))
                {
                    Height = Convert.ToInt32(section["Height"]);
                }
                else
                {
                    Height = Screen.PrimaryScreen.Bounds.Height;
                }
                if (Height <= 0)
                {
                    Height = Screen.PrimaryScreen.Bounds.Height;
                }
                return;
            }
            catch
            {
                Height = Screen.PrimaryScreen.Bounds.Height;
                return;
            }
        }

        /// <summary>
        /// Called with belmeto.ini's "Edit Obs" section. The value is stored as written, so it has
        /// to be exactly "Degrees", "Radians" or "Grads" for the bearing conversions to use it.
        /// </summary>
        private void GetBrgFormat(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("angular input"))
                {
                    BrgFormat = section["angular input"];
                }
                else
                {
                    BrgFormat = "Degrees";
                }
                return;
            }
            catch
            {
                BrgFormat = "Degrees";
                return;
            }
        }

        private void GetLastOptionsNode(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("LastOptionsNode"))
                {
                    LastOptionsNode = section["LastOptionsNode"];
                }
                else
                {
                    LastOptionsNode = null;
                }
            }
            catch
            {
                LastOptionsNode = null;
            }
        }

        /// <summary>
        /// Any integer is accepted without a range check. A value that cannot be parsed, or a
        /// missing key, gives 2.
        /// </summary>
        private void GetDecimalPlaces(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("DecimalPlaces"))
                {
                    DecimalPlaces = Convert.ToInt32(section["DecimalPlaces"]);
                }
                else
                {
                    DecimalPlaces = 2;
                }
                return;
            }
            catch
            {
                DecimalPlaces = 2;
                return;
            }
        }

        /// <summary>
        /// Only the exact string "1" turns it on. "true", "yes" and " 1" all give false.
        /// </summary>
        private void GetSnapToUserData(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("SnapToUserData"))
                {
                    if (section["SnapToUserData"] == "1")
                    {
                        SnapToUserData = true;
                    }
                    else
                    {
                        SnapToUserData = false;
                    }
                }
                else
                {
                    SnapToUserData = false;
                }
            }
            catch
            {
                SnapToUserData = false;
            }
        }

        /// <summary>
        /// Any integer is accepted. A missing or non-numeric value gives 1, the same value that
        /// GetSettingsFromDefault and DefaultDisplaySettings use.
        /// </summary>
        private void GetTheme(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("Theme"))
                {
                    Theme = Convert.ToInt32(section["Theme"]);
                }
                else
                {
                    Theme = 1;
                }
            }
            catch
            {
                Theme = 1;
            }
        }

        private void GetLanguageFile(KeyDataCollection section)
        {
            try
            {
                if (section.ContainsKey("LanguageFile"))
                {
                    LanguageFile = section["LanguageFile"];
                }
                else
                {
                    LanguageFile = "Default";
                }
            }
            catch
            {
                LanguageFile = "Default";
            }
        }

        /// <summary>
        /// Builds a custom numeric format with one "0" after the point for each decimal place. With
        /// DecimalPlaces 3 the format is "0.000", so 1.23456 becomes "1.235", rounded and padded
        /// with zeros. The current culture's decimal separator is used.
        /// </summary>
        public string GetDecimalString(double value)
        {
            string formattedString = "0.";
            for (int i = 0; i < DecimalPlaces; i++)
            {
                formattedString += "0";
            }
            return value.ToString(formattedString);
        }

        public Color GetBackgroundColor()
        {
            // Light gets the first colour and every other Theme value gets the second. These are
            // the same background colours that SetupTheme writes to the shared settings.
            if (Theme == Controls.GUITheme.Light)
            {
                return System.Drawing.Color.FromArgb(255, 255, 255);
            }
            else
            {
                return System.Drawing.Color.FromArgb(34, 41, 51);
            }
        }

        /// <summary>
        /// Changes only the shared Properties.Settings.Default colours, so it has to be called
        /// again after Theme changes for other code that reads those colours to follow it.
        /// </summary>
        public void SetupTheme()
        {
            if (Theme == Controls.GUITheme.Light)
            {
                Properties.Settings.Default.BackgroundColor = System.Drawing.Color.FromArgb(255, 255, 255);
                Properties.Settings.Default.TextColor = System.Drawing.Color.Black;
                Properties.Settings.Default.LineColor = System.Drawing.Color.FromArgb(223, 223, 223);
            }
            else
            {
                Properties.Settings.Default.BackgroundColor = System.Drawing.Color.FromArgb(34, 41, 51);
                Properties.Settings.Default.TextColor = System.Drawing.Color.White;
                Properties.Settings.Default.LineColor = System.Drawing.Color.FromArgb(104, 104, 104);
            }
        }

        public double GetBrgInRadians(double startBrg)
        {
            // Format names are compared exactly as read from belmeto.ini. A null or unrecognised
            // format returns the value unchanged, i.e. treats it as radians.
            switch (BrgFormat)
            {
                case "Degrees":
                    return BELMETO.Maths.Trig.DegToRad(startBrg);
                case "Radians":
                    return startBrg;
                case "Grads":
                    return BELMETO.Maths.Trig.GradToRad(startBrg);
                default:
                    return startBrg;
            }
        }

        /// <summary>
        /// Inverse of GetBrgInRadians for the same BrgFormat, so a bearing converted to radians and
        /// back comes out with its original value. An unknown format passes the value through
        /// unchanged in both directions.
        /// </summary>
        public double GetBrgFromRadians(double startBrg)
        {
            switch (BrgFormat)
            {
                case "Degrees":
                    return BELMETO.Maths.Trig.RadToDeg(startBrg);
                case "Radians":
                    return startBrg;
                case "Grads":
                    return BELMETO.Maths.Trig.RadToGrad(startBrg);
                default:
                    return startBrg;
            }
        }

        /// <summary>
        /// Returns a new instance and leaves this one unchanged. Only the display options are
        /// reset; paths, recent files, size and bearing format are kept from the copy.
        /// </summary>
        public WindowSettings DefaultDisplaySettings()
        {
            WindowSettings newSettings = this.Copy();
            newSettings.LastOptionsNode = null;
            newSettings.DecimalPlaces = 2;
            newSettings.SnapToUserData = false;
            newSettings.Theme = 1;
            newSettings.LanguageFile = "Default";
            return newSettings;
        }

        /// <summary>
        /// Acts on the shared ApplicationSettings.Window list rather than on this instance's own
        /// list. Paths that do not exist are ignored. Matching uses exact, case-sensitive string
        /// equality.
        /// </summary>
        public void AddRecentFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                if (ApplicationSettings.Window.RecentFiles.Contains(filePath))
                {
                    // An existing entry is removed first so that the path moves to the front
                    // instead of appearing twice.
                    ApplicationSettings.Window.RecentFiles.RemoveAt(ApplicationSettings.Window.RecentFiles.IndexOf(filePath));
                }
                // Trims from the end until there are at most 19 entries, so the insert below
                // leaves at most 20, which is the number GetRecentFiles reads back. A full list of
                // 20 drops its oldest entry and then gains the new one.
                while (ApplicationSettings.Window.RecentFiles.Count >= 20)
                {
                    ApplicationSettings.Window.RecentFiles.RemoveAt(19);
                }
                ApplicationSettings.Window.RecentFiles.Insert(0, filePath);
            }

        }
    }
}
