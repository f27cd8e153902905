/*
 * Runs a dialog that previews delimited text point files and lets the user give each column of
 * every file a role: easting, northing, level, red, green, blue, intensity, point ID or ignore.
 * Each file gets a stored AsciiFormat, guessed from its extension and first lines. Selecting a
 * file in the list first saves the grid's layout for the previous file, then loads the new file's
 * settings into the controls, reads a short preview and rebuilds the grid from the stored format.
 * The grid's header texts are the working state: the context menu renames them, and
 * GetFormatStringFromColumns turns them back into a format string with one letter per column.
 * Import saves the layout on screen and checks that every file has one before it closes with OK.
 */
using System;
using System.Windows.Forms;
using BELMETO.Models;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PrileLin.Forms
{
    public partial class AsciiImportDialog : Form
    {
        /// <summary>
        /// Set to CANCEL by the cancel button; nothing in this class sets it to anything else.
        /// </summary>
        public AsciiImport Result;
        /// <summary>
        /// Delimiter that ParseData splits on. It is kept apart from the stored formats, follows
        /// the delimiter controls and starts as a comma.
        /// </summary>
        private string seperator = ",";
        /// <summary>
        /// Full paths, in the same order as the list box items and Formats, so one index addresses
        /// all three.
        /// </summary>
        private List<string> files;
        /// <summary>
        /// One format per file, indexed like files. The entry for the file on screen is refreshed
        /// from the controls only when another file is selected or Import is pressed.
        /// </summary>
        public List<AsciiFormat> Formats;

        /// <summary>
        /// Raw preview lines of the selected file after the skipped lines are removed, at most 20.
        /// The delimiter and skip-line handlers reparse only when it holds more than one line, so
        /// replacing it with an empty list stops them from parsing while the controls are being
        /// reloaded.
        /// </summary>
        private List<string> Lines = new List<string>();
        /// <summary>
        /// Mirrors numericSkipLines and sets how many leading lines ReadData drops.
        /// </summary>
        private int skipLines;
        /// <summary>
        /// Index of the file whose layout the grid shows, or -1 before any file has been shown. Its
        /// format is saved from the controls before a different file is loaded.
        /// </summary>
        private int lastFile = -1;
        /// <summary>
        /// Column whose header was last right-clicked; the role menu items rename this column.
        /// </summary>
        private int colIndex;

        /// <summary>
        /// Offset settings, taken from AsciiOffsetSettings whenever it is confirmed with OK. A null
        /// AlignmentPath makes buttonOffset_Click open that dialog with its own defaults.
        /// </summary>
        public int OffsetMode = 0;
        public double OffsetLength = 0;
        public string AlignmentPath = null;
        public double StringOffsetX = 0;
        public double StringOffsetY = 0;

        /// <summary>
        /// Localized role names set by SetupText. They serve both as grid header texts and as the
        /// keys that ExtractDTM and GetFormatStringFromColumns match headers against, so a header
        /// counts only if its text equals one of them exactly.
        /// </summary>
        string eastingString = "";
        string northingString = "";
        string levelString = "";
        string intensityString = "";
        string ignoreString = "";
        string redString = "";
        string greenString = "";
        string blueString = "";
        string pointIDString = "";

        /// <summary>
        /// Builds the dialog without files: files and Formats stay unset, Setup is not run and the
        /// window has no control box.
        /// </summary>
        public AsciiImportDialog()
        {
            InitializeComponent();
            ControlBox = false;
            SetupText();
            gridContextMenu.Renderer = new Controls.BELMETOToolStripRenderer();
        }

        /// <summary>
        /// Needs at least one file name, because Setup selects the first list entry. With a single
        /// file, the two copy-format buttons are hidden.
        /// </summary>
        public AsciiImportDialog(List<string> filenames)
        {
            InitializeComponent();
            SetupText();
            if (filenames.Count <= 1)
            {
                buttonSetAllFormats.Visible = false;
                buttonSetForExtension.Visible = false;
            }

            files = filenames;
            // Formats must exist before Setup runs, since Setup appends one entry per file.
            Formats = new List<AsciiFormat>();

            gridContextMenu.Renderer = new Controls.BELMETOToolStripRenderer();
            // Fires comboSeperator_SelectedIndexChanged, which sets the comma delimiter; Lines is
            // still empty, so nothing is parsed yet.
            comboSeperator.SelectedIndex = 0;

            Setup();
        }

        /// <summary>
        /// Fills the list with file names and one default format per file, then selects the first
        /// entry, which raises listBoxFiles_SelectedIndexChanged and shows that file.
        /// </summary>
        private void Setup()
        {
            listBoxFiles.Items.Clear();

            foreach (string file in files)
            {
                listBoxFiles.Items.Add(Path.GetFileName(file));
                Formats.Add(GetDefaultFormatForFile(file));
            }

            listBoxFiles.SelectedIndex = 0;
        }

        /// <summary>
        /// Must run before any grid is built, because headers are compared with these strings. The
        /// point ID label is fixed text, not a Language entry.
        /// </summary>
        private void SetupText()
        {
            pointIDString = "Point ID";
            eastingString = Program.Language["AI_0001"];
            northingString = Program.Language["AI_0002"];
            levelString = Program.Language["AI_0003"];
            intensityString = Program.Language["AI_0004"];
            ignoreString = Program.Language["AI_0005"];
            redString = Program.Language["AI_0006"];
            greenString = Program.Language["AI_0007"];
            blueString = Program.Language["AI_0008"];

            Text = Program.Language["AI_0010"];
            groupFormat.Text = Program.Language["AI_0011"] + ":";
            buttonSetAllFormats.Text = Program.Language["AI_0012"];
            labelDelimiter.Text = Program.Language["AI_0013"] + ":";
            labelOtherDelimiter.Text = Program.Language["AI_0014"] + ":";
            labelSkipLines.Text = Program.Language["AI_0015"] + ":";
            buttonImport.Text = Program.Language["MW_0006"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        /// <summary>
        /// Builds one DTMPoint per grid row from the columns headed point ID, easting, northing or
        /// level; colour, intensity and ignored columns are not read. The grid holds only the
        /// preview of the selected file, so the result covers at most those 20 rows.
        /// </summary>
        public DTM ExtractDTM()
        {
            DTM dtm = new DTM();

            for (int row = 0; row < dataGridView.Rows.Count; row++)
            {
                DTMPoint point = new DTMPoint();

                // No column is ever hidden, so all are read (Mono counts none as Visible here).
                for (int col = 0; col < dataGridView.Columns.Count; col ++)
                {
                    string header = dataGridView.Columns[col].HeaderText;

                    // Headers are matched against the same strings that ParseData and the context
                    // menu set them from.
                    switch (header)
                    {
                        case string h when h == pointIDString:
                            point.PointID = dataGridView.Rows[row].Cells[col].Value.ToString();
                            break;

                        // Parsing uses the current culture. A value that fails to parse leaves the
                        // point's X as DTMPoint set it.
                        case string h when h == eastingString:
                            double X = 0.0;
                            if (double.TryParse(dataGridView.Rows[row].Cells[col].Value.ToString(), out X))
                            {
                                point.X = X;
                            }
                            break;

                        case string h when h == northingString:
                            double Y = 0.0;
                            if (double.TryParse(dataGridView.Rows[row].Cells[col].Value.ToString(), out Y))
                            {
                                point.Y = Y;
                            }
                            break;

                        case string h when h == levelString:
                            double Z = 0.0;
                            if (double.TryParse(dataGridView.Rows[row].Cells[col].Value.ToString(), out Z))
                            {
                                point.Z = Z;
                            }
                            break;
                    }

                }

                if (point != null)
                {
                    dtm.Points.Add(point);
                }
            }
                
            return dtm;
        }

        private void ReadData()
        {
            Lines = new List<string>();

            string file = files[listBoxFiles.SelectedIndex];
            if (!File.Exists(file))
                return;

            using (FileStream stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    for (int i = 0; i < skipLines + 20; i++)
                    {
                        if (sr.EndOfStream)
                            break;

                        Lines.Add(sr.ReadLine());
                    }

                    for (int i = 0; i < skipLines && Lines.Count > 0; i++)
                    {
                        Lines.RemoveAt(0);
                    }
                }
            }

            ParseData();
        }

        /// <summary>
        /// Splits the preview lines on the current delimiter and picks a role for each column. The
        /// roles come from the selected file's stored format string when it has one; otherwise they
        /// are guessed from the data. maxArgs is the largest field count of any line.
        /// </summary>
        private void ParseData()
        {
            List<string[]> lines = new List<string[]>();

            int maxArgs = 0;

            foreach (string str in Lines)
            {
                // Empty fields are dropped, so "1,,2" gives two fields and repeated spaces act as
                // one delimiter.
                lines.Add(str.Split(new string[] { seperator }, StringSplitOptions.RemoveEmptyEntries));

                if (lines.Last().Length > maxArgs)
                {
                    maxArgs = lines.Last().Length;
                }
            }

            List<string> Columns = new List<string>();


            // Headers come from the stored format, not from the current grid, so roles chosen with
            // the context menu since the format was last stored are replaced whenever the
            // delimiter or the skip count changes.
            if (Formats[listBoxFiles.SelectedIndex].Format != "")
            {
                string format = Formats[listBoxFiles.SelectedIndex].Format;

                // One character per column: x, y, z, r, g, b, i and d map to roles, and any other
                // character, such as s, means ignore. For example, "ssxyz" gives ignore, ignore,
                // easting, northing, level.
                for (int i = 0; i < format.Length; i++)
                {
                    switch (format[i])
                    {
                        case 'x':
                            Columns.Add(eastingString);
                            break;

                        case 'y':
                            Columns.Add(northingString);
                            break;

                        case 'z':
                            Columns.Add(levelString);
                            break;

                        case 'r':
                            Columns.Add(redString);
                            break;

                        case 'g':
                            Columns.Add(greenString);
                            break;

                        case 'b':
                            Columns.Add(blueString);
                            break;

                        case 'i':
                            Columns.Add(intensityString);
                            break;

                        case 'd':
                            Columns.Add(pointIDString);
                            break;

                        default:
                            Columns.Add(ignoreString);
                            break;
                    }
                }

                // Lines with more fields than the format has characters get extra ignore columns;
                // with "dxyz" and six-field lines, two are added.
                while (Columns.Count < maxArgs)
                {
                    Columns.Add(ignoreString);
                }
             }
            else
            {
                // The guess uses the first line whose field count equals maxArgs. Numeric fields
                // become easting, northing and level in that order, and later numeric fields and
                // non-numeric ones are ignored. For "P1,100.5,200.25,10" this gives ignore,
                // easting, northing, level; a point ID is never guessed.
                foreach (string[] split in lines)
                {
                    if (split.Length == maxArgs)
                    {
                        double num = 0;

                        for (int i = 0; i < maxArgs; i++)
                        {
                            if (double.TryParse(split[i], out num))
                            {
                                if (Columns.Contains(eastingString))
                                {
                                    if (Columns.Contains(northingString))
                                    {
                                        if (Columns.Contains(levelString))
                                        {
                                            Columns.Add(ignoreString);
                                        }
                                        else
                                        {
                                            Columns.Add(levelString);
                                        }
                                    }
                                    else
                                    {
                                        Columns.Add(northingString);
                                    }
                                }
                                else
                                {
                                    Columns.Add(eastingString);
                                }
                            }
                            else
                            {
                                Columns.Add(ignoreString);
                            }
                        }

                        // Only one line is used for the guess.
                        break;
                    }
                }
            }

            SetupDataGrid(Columns, lines);
        }

        /// <summary>
        /// Rebuilds the grid with one column per role and one row per split line, each field
        /// filling the next cell.
        /// </summary>
        private void SetupDataGrid(List<string> Columns, List<string[]> lines)
        {
            dataGridView.Rows.Clear();
            dataGridView.Columns.Clear();

            // DataGridView refuses a column with automatic sorting while SelectionMode is
            // ColumnHeaderSelect, and added columns start with automatic sorting. So cell
            // selection is used while the columns are added and made not sortable, and header
            // selection is restored afterwards.
            dataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;

            for (int i = 0; i < Columns.Count; i++)
            {
                // The column name is just its index; the header text carries the role.
                dataGridView.Columns.Add(i.ToString(), Columns[i]);
                dataGridView.Columns[i].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dataGridView.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            
            foreach (string[] line in lines)
            {
                dataGridView.Rows.Add(line);
            }

            dataGridView.SelectionMode = DataGridViewSelectionMode.ColumnHeaderSelect;
            dataGridView.Refresh();
        }

        /// <summary>
        /// Turns the grid's headers back into a format string with one character per column, the
        /// reverse of the mapping in ParseData; ignore becomes s. A header that matches no role
        /// adds no character.
        /// </summary>
        private string GetFormatStringFromColumns()
        {
            string format = "";

            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                string header = dataGridView.Columns[i].HeaderText;

                if (header == ignoreString)
                {
                    format += "s";
                }else if(header == eastingString)
                {
                    format += "x";
                }
                else if (header == northingString)
                {
                    format += "y";
                }
                else if (header == levelString)
                {
                    format += "z";
                }
                else if (header == redString)

                {
                    format += "r";
                }
                else if (header == greenString)
                {
                    format += "g";
                }
                else if (header == blueString)
                {
                    format += "b";
                }
                else if (header == intensityString)
                {
                    format += "i";
                }
                else if (header == pointIDString)
                {
                    format += "d";
                }
            }

            return format;
        }

        /// <summary>
        /// Captures the controls as a format: the delimiter from the combo box (index 3 takes the
        /// typed text), the skip count, and the format string read from the grid. With no combo
        /// selection, the delimiter stays as AsciiFormat sets it.
        /// </summary>
        private AsciiFormat GetFormatFromSettings()
        {
            AsciiFormat format = new AsciiFormat();

            switch (comboSeperator.SelectedIndex)
            {
                case 0:
                    format.Delimiter = ",";

                    break;
                case 1:
                    format.Delimiter = " ";
                    break;
                case 2:
                    format.Delimiter = "\t";
                    break;
                case 3:
                    format.Delimiter = entrySeperator.Text;
                    break;
            }

            format.SkipLines = (int)numericSkipLines.Value;
            format.Format = GetFormatStringFromColumns();

            return format;
        }

        /// <summary>
        /// Gives a file its starting format. .GPF files get "ssxyz" and .TXT or .CSV files get
        /// "dxyz", both comma-separated with one header line, without the file being read. Other
        /// files, including .XYZ (space) and .PTS (space, one skipped line), have their first lines
        /// sampled and the format guessed as in ParseData. A missing file gets a new AsciiFormat as
        /// constructed.
        /// </summary>
        private AsciiFormat GetDefaultFormatForFile(string filePath)
        {

            AsciiFormat format = new AsciiFormat();

            if (!File.Exists(filePath))
                return format;

            // Upper-casing makes the extension test ignore case, so "data.gpf" matches too.
            string Extension = Path.GetExtension(filePath).ToUpper();

            if (Extension.EndsWith(".XYZ"))
            {
                format.Delimiter = " ";
            }
            else if (Extension.EndsWith(".GPF"))
            {
                format.Delimiter = ",";
                format.SkipLines = 1;
                format.Format = "ssxyz";
                return format;
            }
            else if (Extension.EndsWith(".TXT") || Extension.EndsWith(".CSV"))
            {
                format.Delimiter = ",";
                format.SkipLines = 1;
                format.Format = "dxyz";
                return format;

            }
            else if (Extension.EndsWith(".PTS"))
            {
                format.Delimiter = " ";
                format.SkipLines = 1;
            }

            List<string> linesTemp = new List<string>();
            using (FileStream stream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (StreamReader sr = new StreamReader(stream))
                {
                    // Reads up to SkipLines + 20 lines as the sample.
                    for (int i = 0; i < format.SkipLines + 20; i++)
                    {
                        if (sr.EndOfStream)
                            break;

                        linesTemp.Add(sr.ReadLine());
                    }

                    for (int i = 0; i < format.SkipLines && i < linesTemp.Count; i++)
                    {
                        linesTemp.RemoveAt(i);
                    }
                }
            }

            int maxArgs = 0;
            List<string[]> lines = new List<string[]>();

            foreach (string str in linesTemp)
            {
                // As in ParseData, empty fields are dropped, so two delimiters in a row count as one.
                lines.Add(str.Split(new string[] { format.Delimiter }, StringSplitOptions.RemoveEmptyEntries));
                if (lines.Last().Length > maxArgs)
                {
                    maxArgs = lines.Last().Length;
                }
            }

            // Cleared so the guess starts from an empty string.
            format.Format = "";

            foreach(string[] split in lines)
            {
                // The first line with the most fields decides the format; for example, "1.0 2.0
                // 3.0 7" with a space delimiter gives "xyzs".
                if (split.Length == maxArgs)
                {
                    double num = 0;

                    for (int i = 0; i < maxArgs; i++)
                    {
                        if (double.TryParse(split[i], out num))
                        {
                            if (format.Format.Contains("x"))
                            {
                                if (format.Format.Contains("y"))
                                {
                                    if (format.Format.Contains("z"))
                                    {
                                        format.Format += "s";
                                    }
                                    else
                                    {
                                        format.Format += "z";
                                    }
                                }
                                else
                                {
                                    format.Format += "y";
                                }
                            }
                            else
                            {
                                format.Format += "x";
                            }
                        }else
                        {
                            format.Format += "s";
                        }
                    }

                    break;
                }
            }

            return format;
        }

        /// <summary>
        /// The order matters. The layout of the file still on screen is saved from the controls
        /// before they change. Lines is then emptied, so setting the skip count and delimiter
        /// controls, which fire their own handlers, does not reparse the old preview; ReadData at
        /// the end reads the new file once.
        /// </summary>
        private void listBoxFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(lastFile != -1)
            {
                Formats[lastFile] = GetFormatFromSettings();
            }

            if (listBoxFiles.SelectedIndex == -1)
                return;

            string filePath = files[listBoxFiles.SelectedIndex];

            Lines = new List<string>();

            AsciiFormat format = null;

            // A null entry is replaced by a new format with a space delimiter for .XYZ files or
            // one skipped line for .GPF files.
            if (Formats[listBoxFiles.SelectedIndex] == null)
            {
                format = new AsciiFormat();
                string Extension = filePath.ToUpper();
                if (Extension.EndsWith(".XYZ"))
                {
                    format.Delimiter = " ";
                }
                else if (Extension.EndsWith(".GPF"))
                {
                    format.SkipLines = 1;
                }
                Formats[listBoxFiles.SelectedIndex] = format;
            }
            else
            {
                format = (AsciiFormat)Formats[listBoxFiles.SelectedIndex];
            }

            string Extension2 = Path.GetExtension(filePath);

            // The extension button names the selected file's extension, such as ".csv", through
            // the AI_0009 pattern.
            buttonSetForExtension.Text = string.Format(Program.Language["AI_0009"], Extension2);
            // Fires numericSkipLines_ValueChanged when the count differs, which updates skipLines;
            // Lines is empty, so no reread happens there.
            numericSkipLines.Value = format.SkipLines;

            switch (format.Delimiter)
            {
                case ",":
                    comboSeperator.SelectedIndex = 0;
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    break;

                case " ":
                    comboSeperator.SelectedIndex = 1;
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    break;

                case "\t":
                    comboSeperator.SelectedIndex = 2;
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    break;

                // Any other delimiter selects Other. The box is disabled while its text is set, so
                // entrySeperator_TextChanged copies the delimiter into seperator without parsing;
                // then the box is enabled for editing.
                default:
                    comboSeperator.SelectedIndex = 3;
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = format.Delimiter;
                    entrySeperator.Enabled = true;
                    break;
            }

            // Recorded before ReadData, so the next switch or Import saves this file's layout.
            lastFile = listBoxFiles.SelectedIndex;

            ReadData();
        }

        private void buttonSepSpace_Click(object sender, EventArgs e)
        {
            seperator = " ";
            entrySeperator.Text = seperator;
            ParseData();
        }

        private void buttonSepColon_Click(object sender, EventArgs e)
        {
            seperator = ":";
            entrySeperator.Text = seperator;
            ParseData();
        }

        private void buttonSepComma_Click(object sender, EventArgs e)
        {
            seperator = ",";
            entrySeperator.Text = seperator;
            ParseData();
        }

        private void buttonSepTab_Click(object sender, EventArgs e)
        {
            seperator = "\t";
            entrySeperator.Text = seperator;
            ParseData();
        }

        /// <summary>
        /// Always copies the typed text into seperator, but reparses only while the box is enabled,
        /// that is, when Other is chosen. Code that sets the text with the box disabled relies on
        /// this to update the delimiter without a reparse.
        /// </summary>
        private void entrySeperator_TextChanged(object sender, EventArgs e)
        {
            seperator = entrySeperator.Text;
            if (entrySeperator.Enabled)
                ParseData();
        }

        /// <summary>
        /// Rereads the file, because skipped lines are removed at read time. With one line or none
        /// on screen, nothing is reread.
        /// </summary>
        private void numericSkipLines_ValueChanged(object sender, EventArgs e)
        {
            skipLines = (int)numericSkipLines.Value;

            if (Lines.Count > 1)
                ReadData();
        }

        /// <summary>
        /// Only a right click on a header opens the role menu. The menu opens at the cursor, and
        /// the column is remembered for the menu items.
        /// </summary>
        private void dataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                gridContextMenu.Show(dataGridView, dataGridView.PointToClient(Cursor.Position));
                colIndex = e.ColumnIndex;
            }
        }

        /// <summary>
        /// Ignore and Point ID may be set on several columns; each of the other seven roles first
        /// clears itself from any other column.
        /// </summary>
        private void ignoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView.Columns[colIndex].HeaderText = ignoreString;
        }

        private void pointIDToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView.Columns[colIndex].HeaderText = pointIDString;
        }

        /// <summary>
        /// Clearing first keeps at most one easting column; if the clicked column already had the
        /// role, it ends up as easting again.
        /// </summary>
        private void xToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //next, see if another column uses this
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == eastingString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }

            dataGridView.Columns[colIndex].HeaderText = eastingString;
        }

        private void yToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //next, see if another column uses this
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == northingString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }

            dataGridView.Columns[colIndex].HeaderText = northingString;
        }

        private void zToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //next, see if another column uses this
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == levelString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }

            dataGridView.Columns[colIndex].HeaderText = levelString;
        }

        private void rToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //next, see if another column uses this
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == redString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }

            dataGridView.Columns[colIndex].HeaderText = redString;
        }

        private void gToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //next, see if another column uses this
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == greenString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }

            dataGridView.Columns[colIndex].HeaderText = greenString;
        }

        private void bToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //next, see if another column uses this
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == blueString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }

            dataGridView.Columns[colIndex].HeaderText = blueString;
        }

        private void intensityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //next, see if another column uses this
            for (int i = 0; i < dataGridView.Columns.Count; i++)
            {
                if (dataGridView.Columns[i].HeaderText == intensityString)
                {
                    dataGridView.Columns[i].HeaderText = ignoreString;
                }
            }

            dataGridView.Columns[colIndex].HeaderText = intensityString;
        }

        /// <summary>
        /// Cases 0 to 2 clear and disable the typed delimiter before they set seperator. Clearing
        /// the text fires entrySeperator_TextChanged, which writes the empty text into seperator,
        /// so seperator must be set afterwards. Other takes the text already in the box, which can
        /// be empty.
        /// </summary>
        private void comboSeperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboSeperator.SelectedIndex)
            {
                case 0:
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    seperator = ",";
                    break;

                case 1:
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    seperator = " ";
                    break;

                case 2:
                    entrySeperator.Enabled = false;
                    entrySeperator.Text = "";
                    seperator = "\t";
                    break;

                case 3:
                    seperator = entrySeperator.Text;
                    entrySeperator.Enabled = true;
                    break;
            }

            // No reparse happens while Lines holds one line or none, which is the case during a
            // file switch.
            if (Lines.Count > 1)
                ParseData();
        }

        /// <summary>
        /// The designer also makes this button the form's CancelButton, so pressing Escape runs
        /// this handler as well.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Result = AsciiImport.CANCEL;

            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// No list switch stores the layout of the file shown last, so it is saved here. Every file
        /// needs a non-empty layout; otherwise a warning names the first such file and the dialog
        /// stays open.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            if (lastFile != -1)
            {
                Formats[lastFile] = GetFormatFromSettings();
            }

              for (int i = 0;i < Formats.Count; i++)
            {
                AsciiFormat form = Formats[i];
                // An empty format string, such as one guessed from a sample with no fields, fails
                // this check just as a null entry does; the warning names the list entry at the
                // same index.
                if (form == null || form.Format == "")
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0066"], listBoxFiles.Items[i].ToString()), Program.Language["MB_0067"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            DialogResult = DialogResult.OK;
        }

        private void buttonSetFormat_Click(object sender, EventArgs e)
        {
            Formats[listBoxFiles.SelectedIndex] = GetFormatFromSettings().Copy();

            if (listBoxFiles.SelectedIndex < listBoxFiles.Items.Count - 1)
                listBoxFiles.SelectedIndex = listBoxFiles.SelectedIndex + 1;
        }

        /// <summary>
        /// Writes the current layout into every file whose extension equals the selected file's.
        /// The comparison is case-sensitive, so ".gpf" and ".GPF" differ. Files not on screen show
        /// the copied columns when they are next selected, since ParseData builds headers from the
        /// stored format.
        /// </summary>
        private void buttonSetForExtension_Click(object sender, EventArgs e)
        {
            string currExtension = Path.GetExtension(files[listBoxFiles.SelectedIndex]);

            AsciiFormat format = GetFormatFromSettings();

            foreach (object obj in listBoxFiles.Items)
            {
                if (currExtension == Path.GetExtension(obj.ToString()))
                {
                    Formats[listBoxFiles.Items.IndexOf(obj)] = format.Copy();
                }
            }
        }

        /// <summary>
        /// Overwrites every file's format, including those not yet viewed, with format.Copy() of
        /// the current layout.
        /// </summary>
        private void buttonSetAllFormats_Click(object sender, EventArgs e)
        {
            AsciiFormat format = GetFormatFromSettings();

            for (int i = 0; i < Formats.Count; i++)
            {
                Formats[i] = format.Copy();
            }
        }

        /// <summary>
        /// Opens the offset dialog with its defaults the first time and prefilled once an alignment
        /// path is set. Values are taken over only when the dialog closes with OK, so Cancel keeps
        /// the previous ones.
        /// </summary>
        private void buttonOffset_Click(object sender, EventArgs e)
        {
            if (AlignmentPath == null)
            {
                using (AsciiOffsetSettings offsetSettings = new AsciiOffsetSettings())
                {
                    if (offsetSettings.ShowDialog() == DialogResult.OK)
                    {
                        OffsetMode = offsetSettings.OffsetMode;
                        OffsetLength = offsetSettings.OffsetLength;
                        AlignmentPath = offsetSettings.AlignmentPath;
                        StringOffsetX = offsetSettings.StringOffsetX;
                        StringOffsetY = offsetSettings.StringOffsetY;
                    }
                }
            }
            else
            {
                using (AsciiOffsetSettings offsetSettings = new AsciiOffsetSettings(
                    OffsetMode,
                    OffsetLength,
                    AlignmentPath,
                    StringOffsetX,
                    StringOffsetY))
                {
                    if (offsetSettings.ShowDialog() == DialogResult.OK)
                    {
                        OffsetMode = offsetSettings.OffsetMode;
                        OffsetLength = offsetSettings.OffsetLength;
                        AlignmentPath = offsetSettings.AlignmentPath;
                        StringOffsetX = offsetSettings.StringOffsetX;
                        StringOffsetY = offsetSettings.StringOffsetY;
                    }
                }
            }
        }

        private void dataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
    }
}
