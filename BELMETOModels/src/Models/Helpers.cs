using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace BELMETO.Models
{
    /// <summary>
    /// Helpers for project folders, settings files and forms.
    /// </summary>
    public static partial class Helpers
    {
        /// <summary>
        /// The alignments of a project's alignment folder: the names of its sub-folders that hold
        /// an alignment file of their own name (&lt;name&gt;\&lt;name&gt;.nst), in name order. Empty when
        /// the folder does not exist.
        /// </summary>
        public static List<string> GetAlignmentList(string directory)
        {
            List<string> names = new List<string>();
            if (!Directory.Exists(directory))
            {
                return names;
            }
            foreach (DirectoryInfo folder in new DirectoryInfo(directory).GetDirectories())
            {
                if (File.Exists(Path.Combine(folder.FullName, folder.Name + ".nst")))
                {
                    names.Add(folder.Name);
                }
            }
            names.Sort(StringComparer.OrdinalIgnoreCase);
            return names;
        }

        /// <summary>
        /// The text of an ini file as Windows reads it, rewritten so that the ini parser's default
        /// settings accept it: a section is named by the text up to its ']'; names, keys and
        /// values are trimmed; a section that appears again is merged into the first; of a key
        /// that appears again in a section (in any letter case) the first value is kept; comments,
        /// lines that are neither a section nor a key=value line, keys without a name and keys
        /// before the first section are dropped. A file that cannot be read gives empty text.
        /// </summary>
        public static string GetSaneIniFile(string path)
        {
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return "";
            }

            List<string> sections = new List<string>();
            Dictionary<string, List<KeyValuePair<string, string>>> keys = new Dictionary<string, List<KeyValuePair<string, string>>>(StringComparer.OrdinalIgnoreCase);
            string section = null;
            foreach (string line in lines)
            {
                string text = line.Trim();
                if (text.StartsWith(";") || text.StartsWith("#"))
                {
                    continue;
                }
                int close = text.IndexOf(']');
                if (text.StartsWith("[") && close > 1 && text.Substring(1, close - 1).Trim().Length > 0)
                {
                    section = text.Substring(1, close - 1).Trim();
                    if (!keys.ContainsKey(section))
                    {
                        sections.Add(section);
                        keys.Add(section, new List<KeyValuePair<string, string>>());
                    }
                    continue;
                }
                int equals = text.IndexOf('=');
                if (section == null || equals <= 0)
                {
                    continue;
                }
                string key = text.Substring(0, equals).Trim();
                if (key.Length > 0 && !keys[section].Exists(k => string.Equals(k.Key, key, StringComparison.OrdinalIgnoreCase)))
                {
                    keys[section].Add(new KeyValuePair<string, string>(key, text.Substring(equals + 1).Trim()));
                }
            }

            StringBuilder sane = new StringBuilder();
            foreach (string name in sections)
            {
                sane.Append('[').Append(name).Append(']').AppendLine();
                foreach (KeyValuePair<string, string> key in keys[name])
                {
                    sane.Append(key.Key).Append('=').Append(key.Value).AppendLine();
                }
            }
            return sane.ToString();
        }

        /// <summary>
        /// Where the control's top left corner lies in the client area of its form; the
        /// control's own location when it is on no form.
        /// </summary>
        public static Point RelativeToForm(Control control)
        {
            Form form = control.FindForm();
            if (form == null || control.Parent == null)
            {
                return control.Location;
            }
            return form.PointToClient(control.Parent.PointToScreen(control.Location));
        }
    }
}
