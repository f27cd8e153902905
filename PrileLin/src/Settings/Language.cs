using System;
using System.Collections.Generic;
using System.IO;

namespace PrileLin.Settings
{
    /// <summary>
    /// The texts shown to the user, looked up by key. The program holds no texts of its own: a key
    /// that no language file supplies is shown as the key itself.
    /// </summary>
    public class Language
    {
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        /// <summary>
        /// The loaded text of the key, else the key itself.
        /// </summary>
        public string this[string key]
        {
            get
            {
                if (key != null && texts.TryGetValue(key, out string text))
                {
                    return text;
                }
                return key;
            }
        }

        public string NONE => this[nameof(NONE)];
        public string NA => this[nameof(NA)];
        public string Error => this[nameof(Error)];
        public string Warning => this[nameof(Warning)];
        public string Success => this[nameof(Success)];
        public string InvalidInput => this[nameof(InvalidInput)];
        /// <summary>
        /// A format with one placeholder, {0}, for the value that is not a number.
        /// </summary>
        public string NotANumber => this[nameof(NotANumber)];
        public string FileNotFound => this[nameof(FileNotFound)];
        public string InvalidLicence => this[nameof(InvalidLicence)];
        public string PrileLinLicence => this[nameof(PrileLinLicence)];
        public string DTMLicence => this[nameof(DTMLicence)];
        public string LicenceError => this[nameof(LicenceError)];
        public string SectionsLicence => this[nameof(SectionsLicence)];
        public string TunnelingLicence => this[nameof(TunnelingLicence)];

        /// <summary>
        /// Goes back to the default language: no texts are loaded, so every key shows as itself.
        /// </summary>
        public void Setup()
        {
            texts = new Dictionary<string, string>();
        }

        /// <summary>
        /// Loads the "key=value" lines of a language file in place of the texts held so far.
        /// Blank lines, lines starting with ';' or '#' and section lines such as "[Texts]" are
        /// skipped; the value is everything after the first '='. Returns false, keeping the texts
        /// held so far, when the file cannot be read.
        /// </summary>
        public bool ReadLanguageFile(string iniPath)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(iniPath);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }

            var loaded = new Dictionary<string, string>();
            foreach (string rawLine in lines)
            {
                string line = rawLine.Trim();
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#"))
                {
                    continue;
                }
                int equals = line.IndexOf('=');
                if (equals <= 0)
                {
                    continue;
                }
                string key = line.Substring(0, equals).Trim();
                if (key.Length > 0)
                {
                    loaded[key] = line.Substring(equals + 1).Trim();
                }
            }
            texts = loaded;
            return true;
        }
    }
}
