/*
 * Lets the user choose how exported points are offset: none, or radially with a length, an
 * alignment string from the project, and X/Y string offsets. Each constructor builds the controls,
 * localises them, stores the starting values in the public fields and calls SetupMenu to copy
 * those fields into the controls and list the project's alignment folders. On OK, buttonOk_Click
 * parses the entries and writes them back into the same fields, which the caller reads once the
 * dialog returns OK. The private none string is written by SetupText and read by SetupMenu, so
 * those two calls must stay in that order.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using PrileLin.Controls;
using PrileLin.Properties;

namespace PrileLin.Forms
{
    using Settings = PrileLin.Properties.Settings;

    /// <summary>
    /// Modal dialog that edits the point-export offset settings. The public fields hold the
    /// starting values and, after OK, the accepted ones. Cancel leaves them as they were.
    /// </summary>
    public class AsciiOffsetSettings : Form, ISetup
    {
        /// <summary>
        /// 0 means no offset and 1 means a radial offset. SetupMenu ignores any other value, so the
        /// radio buttons keep their designer defaults.
        /// </summary>
        public int OffsetMode;
        /// <summary>
        /// Radial offset length, shown in entryOffsetLength and replaced only when OK parses
        /// successfully.
        /// </summary>
        public double OffsetLength;
        /// <summary>
        /// Full path to the chosen .nst file, or null for no alignment; buttonOk_Click builds it as
        /// ProjectPath\Alignment Strings\name\name.nst.
        /// </summary>
        public string AlignmentPath;
        public double StringOffsetX;
        public double StringOffsetY;

        /// <summary>
        /// Placeholder shown as item 0 of the alignment list. Index 0 always means "no alignment".
        /// </summary>
        private string none;

        private IContainer components;
        private GroupBox groupOffset;
        private TableLayoutPanel tableRadialOffset;
        private Label LabelOffsetLength;
        private Label LabelString;
        private Label LabelStringOffsetX;
        private Label LabelStringOffsetY;
        private RadioButton radioRadialOffset;
        private RadioButton radioNoOffset;
        private TextBox entryOffsetLength;
        private BELMETOComboBox comboString;
        private TextBox entryStringOffsetX;
        private TextBox entryStringOffsetY;
        private BELMETOButton buttonCancel;
        private BELMETOButton buttonOk;

        public AsciiOffsetSettings()
        {
            InitializeComponent();
            // SetupText must run before SetupMenu, because it builds the placeholder that
            // SetupMenu inserts as item 0.
            SetupText();

            // Defaults: no offset, no alignment and zero distances.
            OffsetMode = 0;
            OffsetLength = 0.0;
            AlignmentPath = null;
            StringOffsetX = 0.0;
            StringOffsetY = 0.0;
            SetupMenu();
        }

        public AsciiOffsetSettings(int offsetMode, double offsetLength, string alignmentPath,
            double stringOffsetX, double stringOffsetY)
        {
            InitializeComponent();
            SetupText();

            OffsetMode = offsetMode;
            OffsetLength = offsetLength;
            AlignmentPath = alignmentPath;
            StringOffsetX = stringOffsetX;
            StringOffsetY = stringOffsetY;
            SetupMenu();
        }

        public void SetupText()
        {
            Text = Program.Language["AI_0016"];

            groupOffset.Text = Program.Language["CO_OFFSET"] + ":";
            radioNoOffset.Text = Program.Language["AI_0017"];
            radioRadialOffset.Text = Program.Language["AI_0018"];
            LabelOffsetLength.Text = Program.Language["AI_0019"] + ":";
            LabelString.Text = Program.Language["MW_0043"] + ":";
            LabelStringOffsetX.Text = Program.Language["AI_0020"] + ":";
            LabelStringOffsetY.Text = Program.Language["AI_0021"] + ":";

            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];

            // Item 0 is matched by index, not by this text, so translations do not affect the
            // choice.
            none = "<" + Program.Language["MW_0056"].ToUpper() + ">";

        }

        public void SetupMenu()
        {
            // On OK these texts are read back with double.TryParse, so the formatted text must
            // parse in the current culture or the dialog refuses to close.
            entryOffsetLength.Text = ApplicationSettings.Window.GetDecimalString(OffsetLength);
            entryStringOffsetX.Text = ApplicationSettings.Window.GetDecimalString(StringOffsetX);
            entryStringOffsetY.Text = ApplicationSettings.Window.GetDecimalString(StringOffsetY);

            // Clearing first lets SetupMenu be called again without duplicating list entries.
            comboString.Items.Clear();
            comboString.Items.Add(none);
            // Without a project path the list holds only the placeholder, so any saved
            // AlignmentPath falls back to index 0.
            if (ApplicationSettings.Window.ProjectPath != null)
            {
                var pathDirectory = ApplicationSettings.Window.ProjectPath + "\\Alignment Strings\\";
                if (Directory.Exists(pathDirectory))
                {
                    foreach (var directory in Directory.GetDirectories(pathDirectory))
                    {
                        // A subfolder is listed only if it holds a .nst file named after the
                        // folder. For example, "Road1" needs "Road1/Road1.nst".
                        var file = directory + "/" + Path.GetFileName(directory) + ".nst";
                        if (File.Exists(file))
                        {
                            comboString.Items.Add(Path.GetFileName(directory));
                        }
                    }
                }
            }
            // With a null AlignmentPath no item is selected here, because clearing the list reset
            // the selection.
            if (AlignmentPath != null)
            {
                // List entries are folder names. Under the layout above, the file name without
                // extension is the same as its folder name.
                var fileName = Path.GetFileNameWithoutExtension(AlignmentPath);
                // The match is an exact, case-sensitive string match. For example, "...\Alignment
                // Strings\Road1\Road1.nst" gives "Road1", which is selected if it was listed.
                if (comboString.Items.Contains(fileName))
                {
                    comboString.SelectedIndex = comboString.Items.IndexOf(fileName);
                }
                else
                {
                    // A saved alignment that is no longer present falls back to the placeholder.
                    comboString.SelectedIndex = 0;
                }
            }
            // Setting radioRadialOffset.Checked also fires radioRadialOffset_CheckedChanged, which
            // sets the same visibility, so the two paths agree.
            switch (OffsetMode)
            {
                case 0:
                    radioNoOffset.Checked = true;
                    radioRadialOffset.Checked = false;
                    tableRadialOffset.Visible = false;
                    break;
                case 1:
                    radioNoOffset.Checked = false;
                    radioRadialOffset.Checked = true;
                    tableRadialOffset.Visible = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// All three numbers are parsed before any field changes. One bad entry keeps the dialog
        /// open with every field untouched. The hidden radial entries must parse even in no-offset
        /// mode.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The length is checked first, then X, then Y, so when several entries are bad only
            // the first one is reported. Empty text also fails.
            if (!double.TryParse(entryOffsetLength.Text, out var offsetLength))
            {
                // MB_0069 is a format string, and the field's label text fills its placeholder so
                // the message names the bad entry.
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0069"], Program.Language["AI_0019"]),
                    Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!double.TryParse(entryStringOffsetX.Text, out var stringOffsetX))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0069"], Program.Language["AI_0020"]),
                    Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!double.TryParse(entryStringOffsetY.Text, out var stringOffsetY))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0069"], Program.Language["AI_0021"]),
                    Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            // If neither button is checked, the previous mode is kept.
            if (radioNoOffset.Checked)
            {
                OffsetMode = 0;
            }
            else if (radioRadialOffset.Checked)
            {
                OffsetMode = 1;
            }

            // Index 0 is the placeholder inserted by SetupMenu and means no alignment.
            if (comboString.SelectedIndex == 0)
            {
                AlignmentPath = null;
            }
            else
            {
                // The selected folder name is used twice, so "Road1" gives ...\Alignment
                // Strings\Road1\Road1.nst, the same layout SetupMenu required before listing it.
                var file = ApplicationSettings.Window.ProjectPath +
                           "\\Alignment Strings\\" + comboString.SelectedItem + "\\" +
                           comboString.SelectedItem + ".nst";

                // The folder may have lost its file since the list was built. In that case the
                // alignment is cleared rather than kept as a dangling path.
                if (File.Exists(file))
                {
                    AlignmentPath = file;
                }
                else
                {
                    AlignmentPath = null;
                }
            }

            // The numbers are stored only here, after every parse has succeeded, so a rejected OK
            // never leaves the fields half updated.
            OffsetLength = offsetLength;
            StringOffsetX = stringOffsetX;
            StringOffsetY = stringOffsetY;
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes the dialog without writing any field, so the caller keeps its starting
            // values.
            DialogResult = DialogResult.Cancel;
        }

        private void radioRadialOffset_CheckedChanged(object sender, EventArgs e)
        {
            // The two radio buttons share groupOffset, so choosing No Offset unchecks this one,
            // fires this handler and hides the table.
            tableRadialOffset.Visible = radioRadialOffset.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true, and only if it was created.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base Form disposes its child controls as well.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. The designer texts here are replaced by SetupText.
        /// The starting state, with No Offset checked and the radial table hidden, matches mode 0.
        /// Background and text colours are bound to Settings.Default, so they update while the
        /// dialog is open whenever those settings change.
        /// </summary>
        private void InitializeComponent()
        {
            groupOffset = new GroupBox();
            tableRadialOffset = new TableLayoutPanel();
            LabelOffsetLength = new Label();
            LabelString = new Label();
            LabelStringOffsetX = new Label();
            LabelStringOffsetY = new Label();
            entryOffsetLength = new TextBox();
            comboString = new BELMETOComboBox();
            entryStringOffsetX = new TextBox();
            entryStringOffsetY = new TextBox();
            radioRadialOffset = new RadioButton();
            radioNoOffset = new RadioButton();
            buttonCancel = new BELMETOButton();
            buttonOk = new BELMETOButton();
            groupOffset.SuspendLayout();
            tableRadialOffset.SuspendLayout();
            SuspendLayout();

            // groupOffset
            groupOffset.Controls.Add(tableRadialOffset);
            groupOffset.Controls.Add(radioRadialOffset);
            groupOffset.Controls.Add(radioNoOffset);
            groupOffset.DataBindings.Add(new Binding("ForeColor", Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupOffset.ForeColor = Settings.Default.TextColor;
            groupOffset.Location = new Point(12, 12);
            groupOffset.Name = "groupOffset";
            groupOffset.Size = new Size(329, 193);
            groupOffset.TabIndex = 0;
            groupOffset.TabStop = false;
            groupOffset.Text = "Offset:";

            // tableRadialOffset
            tableRadialOffset.AutoSize = true;
            tableRadialOffset.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableRadialOffset.ColumnCount = 2;
            tableRadialOffset.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableRadialOffset.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            tableRadialOffset.Controls.Add(LabelOffsetLength, 0, 0);
            tableRadialOffset.Controls.Add(LabelString, 0, 1);
            tableRadialOffset.Controls.Add(LabelStringOffsetX, 0, 2);
            tableRadialOffset.Controls.Add(LabelStringOffsetY, 0, 3);
            tableRadialOffset.Controls.Add(entryOffsetLength, 1, 0);
            tableRadialOffset.Controls.Add(comboString, 1, 1);
            tableRadialOffset.Controls.Add(entryStringOffsetX, 1, 2);
            tableRadialOffset.Controls.Add(entryStringOffsetY, 1, 3);
            tableRadialOffset.Location = new Point(6, 67);
            tableRadialOffset.Name = "tableRadialOffset";
            tableRadialOffset.RowCount = 4;
            tableRadialOffset.RowStyles.Add(new RowStyle());
            tableRadialOffset.RowStyles.Add(new RowStyle());
            tableRadialOffset.RowStyles.Add(new RowStyle());
            tableRadialOffset.RowStyles.Add(new RowStyle());
            tableRadialOffset.Size = new Size(317, 110);
            tableRadialOffset.TabIndex = 2;
            tableRadialOffset.Visible = false;

            // LabelOffsetLength
            LabelOffsetLength.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            LabelOffsetLength.AutoSize = true;
            LabelOffsetLength.Location = new Point(4, 7);
            LabelOffsetLength.Name = "LabelOffsetLength";
            LabelOffsetLength.Size = new Size(151, 13);
            LabelOffsetLength.TabIndex = 0;
            LabelOffsetLength.Text = "Offset Length:";
            LabelOffsetLength.TextAlign = ContentAlignment.MiddleLeft;

            // LabelString
            LabelString.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            LabelString.AutoSize = true;
            LabelString.Location = new Point(4, 35);
            LabelString.Name = "LabelString";
            LabelString.Size = new Size(151, 13);
            LabelString.TabIndex = 1;
            LabelString.Text = "String:";
            LabelString.TextAlign = ContentAlignment.MiddleLeft;

            // LabelStringOffsetX
            LabelStringOffsetX.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            LabelStringOffsetX.AutoSize = true;
            LabelStringOffsetX.Location = new Point(4, 62);
            LabelStringOffsetX.Name = "LabelStringOffsetX";
            LabelStringOffsetX.Size = new Size(151, 13);
            LabelStringOffsetX.TabIndex = 2;
            LabelStringOffsetX.Text = "String Offset X:";
            LabelStringOffsetX.TextAlign = ContentAlignment.MiddleLeft;

            // LabelStringOffsetY
            LabelStringOffsetY.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            LabelStringOffsetY.AutoSize = true;
            LabelStringOffsetY.Location = new Point(4, 89);
            LabelStringOffsetY.Name = "LabelStringOffsetY";
            LabelStringOffsetY.Size = new Size(151, 13);
            LabelStringOffsetY.TabIndex = 3;
            LabelStringOffsetY.Text = "String Offset Y:";
            LabelStringOffsetY.TextAlign = ContentAlignment.MiddleLeft;

            // entryOffsetLength
            entryOffsetLength.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entryOffsetLength.BackColor = Settings.Default.BackgroundColor;
            entryOffsetLength.DataBindings.Add(new Binding("BackColor", Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryOffsetLength.DataBindings.Add(new Binding("ForeColor", Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryOffsetLength.ForeColor = Settings.Default.TextColor;
            entryOffsetLength.Location = new Point(162, 4);
            entryOffsetLength.Name = "entryOffsetLength";
            entryOffsetLength.Size = new Size(151, 20);
            entryOffsetLength.TabIndex = 4;

            // comboString
            comboString.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            comboString.BackColor = Settings.Default.BackgroundColor;
            comboString.DataBindings.Add(new Binding("BackColor", Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            comboString.DataBindings.Add(new Binding("ForeColor", Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            comboString.DrawMode = DrawMode.OwnerDrawFixed;
            comboString.DropDownStyle = ComboBoxStyle.DropDownList;
            comboString.FlatStyle = FlatStyle.Flat;
            comboString.ForeColor = Settings.Default.TextColor;
            comboString.FormattingEnabled = true;
            comboString.Location = new Point(162, 31);
            comboString.Name = "comboString";
            comboString.Size = new Size(151, 21);
            comboString.TabIndex = 5;

            // entryStringOffsetX
            entryStringOffsetX.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entryStringOffsetX.BackColor = Settings.Default.BackgroundColor;
            entryStringOffsetX.DataBindings.Add(new Binding("BackColor", Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryStringOffsetX.DataBindings.Add(new Binding("ForeColor", Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryStringOffsetX.ForeColor = Settings.Default.TextColor;
            entryStringOffsetX.Location = new Point(162, 59);
            entryStringOffsetX.Name = "entryStringOffsetX";
            entryStringOffsetX.Size = new Size(151, 20);
            entryStringOffsetX.TabIndex = 6;

            // entryStringOffsetY
            entryStringOffsetY.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entryStringOffsetY.BackColor = Settings.Default.BackgroundColor;
            entryStringOffsetY.DataBindings.Add(new Binding("BackColor", Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryStringOffsetY.DataBindings.Add(new Binding("ForeColor", Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryStringOffsetY.ForeColor = Settings.Default.TextColor;
            entryStringOffsetY.Location = new Point(162, 86);
            entryStringOffsetY.Name = "entryStringOffsetY";
            entryStringOffsetY.Size = new Size(151, 20);
            entryStringOffsetY.TabIndex = 7;

            // radioRadialOffset
            radioRadialOffset.AutoSize = true;
            radioRadialOffset.Location = new Point(6, 44);
            radioRadialOffset.Name = "radioRadialOffset";
            radioRadialOffset.Size = new Size(165, 17);
            radioRadialOffset.TabIndex = 1;
            radioRadialOffset.Text = "Offset Radially from Alignment";
            radioRadialOffset.UseVisualStyleBackColor = true;
            radioRadialOffset.CheckedChanged += radioRadialOffset_CheckedChanged;

            // radioNoOffset
            radioNoOffset.AutoSize = true;
            radioNoOffset.Checked = true;
            radioNoOffset.Location = new Point(6, 21);
            radioNoOffset.Name = "radioNoOffset";
            radioNoOffset.Size = new Size(70, 17);
            radioNoOffset.TabIndex = 0;
            radioNoOffset.TabStop = true;
            radioNoOffset.Text = "No Offset";
            radioNoOffset.UseVisualStyleBackColor = true;

            // buttonCancel
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Location = new Point(266, 217);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 1;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;

            // buttonOk
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOk.Location = new Point(185, 217);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 2;
            buttonOk.Text = "OK";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += buttonOk_Click;

            // AsciiOffsetSettings
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Settings.Default.BackgroundColor;
            ClientSize = new Size(353, 252);
            Controls.Add(buttonOk);
            Controls.Add(buttonCancel);
            Controls.Add(groupOffset);
            DataBindings.Add(new Binding("BackColor", Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AsciiOffsetSettings";
            ShowIcon = false;
            Text = "Offset Points";
            groupOffset.ResumeLayout(false);
            groupOffset.PerformLayout();
            tableRadialOffset.ResumeLayout(false);
            tableRadialOffset.PerformLayout();
            ResumeLayout(false);
        }
    }
}
