/*
 * A modal dialog that lets the user pick one of three point-cloud filter modes, checks the typed
 * numbers and stores them in the shared ApplicationSettings.PointCloud. The constructor reads the
 * stored FilterType and FilterArguments back into the radio buttons and text boxes, so opening the
 * dialog shows the last applied choice. The CheckedChanged handlers keep only the selected mode's
 * boxes enabled. Apply parses the selected mode's text, replaces the stored arguments and sets
 * DialogResult.OK. Cancel sets DialogResult.Cancel and leaves the settings alone.
 */
using PrileLin.Forms;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PrileLin.Controls;
using BELMETO.Models;

namespace PrileLin
{
    /// <summary>
    /// Dialog that writes the chosen filter into ApplicationSettings.PointCloud as FilterType plus
    /// FilterArguments. Distance modes store one value; the custom mode stores three, in X, Y, Z
    /// order.
    /// </summary>
    public class FilterByCoordinate : System.Windows.Forms.Form
    {
        #region "Constructor Deconstructor"

        /// <summary>
        /// The settings are read back only here, so each instance shows the settings as they were
        /// when it was built, not as they are when it is shown.
        /// </summary>
        public FilterByCoordinate()
        {
            InitializeComponent();
            // Hides the title-bar buttons, so the dialog is meant to be left through Apply or
            // Cancel.
            ControlBox = false;
            // Must run after InitializeComponent, because it overwrites the designer's literal
            // captions with localized ones.
            SetupText();
            // The buttons set no DialogResult in the designer, so the dialog closes only when
            // these handlers assign one.
            buttonOk.Click += Apply;
            buttonCancel.Click += Cancel;
            // Handlers are attached before the saved choice is restored, so setting Checked below
            // enables the matching entry boxes.
            checkBox2DDistance.CheckedChanged += checkBox2DDistance_Checked;
            checkBox3DDistance.CheckedChanged += checkBox3DDistance_Checked;
            checkBoxCustom.CheckedChanged += checkBoxCustom_Checked;

            // An unrecognised FilterType leaves the designer default, with 3D checked and its
            // entry enabled.
            switch (ApplicationSettings.PointCloud.FilterType)
            {
                // Checking 2D also unchecks the 3D button in the same group box, so the 3D handler
                // fires as well. The final enabled state depends on the 2D handler running last.
                case FilterType.FILTER2D:
                    checkBox2DDistance.Checked = true;
                    // Restores the value only if one was saved; otherwise the entry stays blank.
                    if (ApplicationSettings.PointCloud.FilterArguments != null &&
                        ApplicationSettings.PointCloud.FilterArguments.Count > 0)
                        entry2DDistance.Text = ApplicationSettings.PointCloud.FilterArguments[0].ToString();
                    break;
                case FilterType.FILTER3D:
                    // The designer has already checked this box, so no CheckedChanged fires here.
                    // The 3D entry is enabled only because the designer leaves it enabled.
                    checkBox3DDistance.Checked = true;
                    if (ApplicationSettings.PointCloud.FilterArguments != null &&
                        ApplicationSettings.PointCloud.FilterArguments.Count > 0)
                        entry3DDistance.Text = ApplicationSettings.PointCloud.FilterArguments[0].ToString();
                    break;
                case FilterType.FILTERCUSTOM:
                    // As with 2D, this unchecks 3D, so both handlers run and the custom handler
                    // must be the last to set the enabled state.
                    checkBoxCustom.Checked = true;
                    // Needs at least three saved arguments, read back as X, Y, Z. With fewer, all
                    // three entries stay blank.
                    if (ApplicationSettings.PointCloud.FilterArguments != null &&
                        ApplicationSettings.PointCloud.FilterArguments.Count > 2)
                    {
                        // ToString here and TryParse in Apply both use the current culture, so the
                        // decimal separator shown is one that Apply accepts.
                        entryCustomX.Text = ApplicationSettings.PointCloud.FilterArguments[0].ToString();
                        entryCustomY.Text = ApplicationSettings.PointCloud.FilterArguments[1].ToString();
                        entryCustomZ.Text = ApplicationSettings.PointCloud.FilterArguments[2].ToString();
                    }

                    break;
            }
        }

        #endregion

        #region "Protected Methods"

        /// <summary>
        /// Child controls are disposed by base.Dispose through the Controls collection. The
        /// components container covers only non-control designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region "Private Methods"

        /// <summary>
        /// Keys are looked up in Program.Language. The group and axis captions get a colon
        /// appended, so X shows as the localized "X" text followed by ":".
        /// </summary>
        private void SetupText()
        {
            Text = Program.Language["FC_0001"];
            groupFilterByDistance.Text = Program.Language["FC_0002"] + ":";
            checkBox3DDistance.Text = Program.Language["FC_0003"];
            checkBox2DDistance.Text = Program.Language["FC_0004"];
            checkBoxCustom.Text = Program.Language["FC_0005"];
            labelX.Text = Program.Language["CO_X"] + ":";
            labelY.Text = Program.Language["CO_Y"] + ":";
            labelZ.Text = Program.Language["CO_Z"] + ":";
            buttonOk.Text = Program.Language["MB_APPLY"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        #endregion

        #region "Event Methods"

        /// <summary>
        /// Each handler enables only its own entries. The handlers ignore the new Checked state, so
        /// they also run when their button is unchecked.
        /// </summary>
        private void checkBox3DDistance_Checked(object sender, EventArgs e)
        {
            // Disabling a box does not clear its text. Apply reads only the selected mode's boxes,
            // so leftover text in the other boxes is ignored and never stored.
            entry3DDistance.Enabled = true;
            entry2DDistance.Enabled = false;
            entryCustomX.Enabled = false;
            entryCustomY.Enabled = false;
            entryCustomZ.Enabled = false;
        }

        private void checkBox2DDistance_Checked(object sender, EventArgs e)
        {
            entry3DDistance.Enabled = false;
            entry2DDistance.Enabled = true;
            entryCustomX.Enabled = false;
            entryCustomY.Enabled = false;
            entryCustomZ.Enabled = false;
        }

        /// <summary>
        /// All three axis boxes are enabled together because Apply reads all three whenever the
        /// custom mode is selected.
        /// </summary>
        private void checkBoxCustom_Checked(object sender, EventArgs e)
        {
            entry3DDistance.Enabled = false;
            entry2DDistance.Enabled = false;
            entryCustomX.Enabled = true;
            entryCustomY.Enabled = true;
            entryCustomZ.Enabled = true;
        }

        /// <summary>
        /// Any early return leaves DialogResult unset, so the modal dialog stays open for
        /// correction.
        /// </summary>
        private void Apply(object sender, System.EventArgs e)
        {
            // The branches are tried in this order. The radio buttons share one group box, so
            // normally only one of them is checked.
            if (checkBox3DDistance.Checked)
            {
                // The test is an exact match with "". Whitespace-only text passes it, then fails
                // TryParse, so the user sees the NotANumber message instead of MB_0068.
                if (entry3DDistance.Text == "")
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0068"], Program.Language.InvalidInput,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    double value = 0;

                    // TryParse uses the current culture, so the decimal separator follows the
                    // user's locale.
                    if (!double.TryParse(entry3DDistance.Text, out value))
                    {
                        // The rejected text is passed as the format argument, so the warning can
                        // show what the user typed.
                        BELMETOMessageBox.Show(
                            string.Format(Program.Language.NotANumber, entry3DDistance.Text),
                            Program.Language.InvalidInput,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Nothing is written until parsing has succeeded, so a failed Apply leaves the
                    // previous FilterType and arguments in place. A new list replaces the old one
                    // instead of clearing it, so any reference to the old list still sees the old
                    // values.
                    ApplicationSettings.PointCloud.FilterType = FilterType.FILTER3D;
                    ApplicationSettings.PointCloud.FilterArguments = new System.Collections.Generic.List<double>();
                    ApplicationSettings.PointCloud.FilterArguments.Add(value);
                }
            }
            else if (checkBox2DDistance.Checked)
            {
                if (entry2DDistance.Text == "")
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0068"], Program.Language.InvalidInput,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    double value = 0;

                    if (!double.TryParse(entry2DDistance.Text, out value))
                    {
                        BELMETOMessageBox.Show(
                            string.Format(Program.Language.NotANumber, entry2DDistance.Text),
                            Program.Language.InvalidInput,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // There is no range check, so zero or a negative distance such as "-1" is
                    // stored exactly as typed.
                    ApplicationSettings.PointCloud.FilterType = FilterType.FILTER2D;
                    ApplicationSettings.PointCloud.FilterArguments = new System.Collections.Generic.List<double>();
                    ApplicationSettings.PointCloud.FilterArguments.Add(value);
                }
            }
            else if (checkBoxCustom.Checked)
            {
                // The input is rejected only when all three axes are blank; one or two blank axes
                // are accepted.
                if (entryCustomX.Text == "" && entryCustomY.Text == "" && entryCustomZ.Text == "")
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0068"], Program.Language.InvalidInput,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    double valueX = 0, valueY = 0, valueZ = 0;

                    // A blank axis fails TryParse and stores 0 without a warning. For example, X
                    // "5", Y "", Z "2" store [5, 0, 2].
                    if (!double.TryParse(entryCustomX.Text, out valueX) && entryCustomX.Text != "")
                    {
                        BELMETOMessageBox.Show(
                            string.Format(Program.Language.NotANumber, entryCustomX.Text),
                            Program.Language.InvalidInput,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The axes are checked in X, Y, Z order and the first bad one stops Apply.
                    // With X "a" and Y "b", only "a" is reported and nothing is stored.
                    if (!double.TryParse(entryCustomY.Text, out valueY) && entryCustomY.Text != "")
                    {
                        BELMETOMessageBox.Show(
                            string.Format(Program.Language.NotANumber, entryCustomY.Text),
                            Program.Language.InvalidInput,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (!double.TryParse(entryCustomZ.Text, out valueZ) && entryCustomZ.Text != "")
                    {
                        BELMETOMessageBox.Show(
                            string.Format(Program.Language.NotANumber, entryCustomZ.Text),
                            Program.Language.InvalidInput,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // FilterArguments always holds exactly three values here, even when one or two
                    // boxes were blank. This keeps the constructor's Count > 2 check satisfied on
                    // the next opening.
                    ApplicationSettings.PointCloud.FilterType = FilterType.FILTERCUSTOM;
                    ApplicationSettings.PointCloud.FilterArguments = new System.Collections.Generic.List<double>();
                    // This order must match the indexes the constructor reads back.
                    ApplicationSettings.PointCloud.FilterArguments.Add(valueX);
                    ApplicationSettings.PointCloud.FilterArguments.Add(valueY);
                    ApplicationSettings.PointCloud.FilterArguments.Add(valueZ);
                }
            }
            else
            {
                // Reached when no radio button is checked.
                BELMETOMessageBox.Show(Program.Language["MB_0071"], Program.Language.InvalidInput,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Setting DialogResult on a modal form closes it. This point is reached only after
            // every check for the selected mode passes.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Cancel only sets DialogResult, so text typed into this instance's boxes is dropped
        /// without reaching the settings.
        /// </summary>
        private void Cancel(object sender, System.EventArgs e)
        {
            // Closes the dialog without writing to the settings.
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region "Windows Designer Generated Properties and Methods"

        /// <summary>
        /// This stays null unless the designer adds non-control components, and Dispose skips it
        /// when it is null.
        /// </summary>
        private IContainer components = null;

        //Windows Designer Methods and Properties
        private System.Windows.Forms.GroupBox groupFilterByDistance;
        /// <summary>
        /// This is the only entry the designer leaves enabled, which matches 3D being the
        /// designer's default checked button.
        /// </summary>
        private System.Windows.Forms.TextBox entry3DDistance;
        private System.Windows.Forms.TextBox entry2DDistance;
        private System.Windows.Forms.Label labelZ;
        private System.Windows.Forms.TextBox entryCustomZ;
        private System.Windows.Forms.Label labelY;
        private System.Windows.Forms.TextBox entryCustomY;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.TextBox entryCustomX;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonCancel;
        /// <summary>
        /// These three fields are RadioButtons despite their names. They are mutually exclusive
        /// because all three sit in groupFilterByDistance.
        /// </summary>
        private RadioButton checkBoxCustom;
        private RadioButton checkBox2DDistance;
        private RadioButton checkBox3DDistance;

        /// <summary>
        /// Colours are set directly and also bound to Settings.Default TextColor and
        /// BackgroundColor with OnPropertyChanged, so changing those settings recolours an open
        /// dialog. The captions set here are replaced by SetupText. SuspendLayout and ResumeLayout
        /// batch the layout work while controls are added.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupFilterByDistance = new System.Windows.Forms.GroupBox();
            this.checkBoxCustom = new System.Windows.Forms.RadioButton();
            this.checkBox2DDistance = new System.Windows.Forms.RadioButton();
            this.checkBox3DDistance = new System.Windows.Forms.RadioButton();
            this.labelZ = new System.Windows.Forms.Label();
            this.entryCustomZ = new System.Windows.Forms.TextBox();
            this.labelY = new System.Windows.Forms.Label();
            this.entryCustomY = new System.Windows.Forms.TextBox();
            this.labelX = new System.Windows.Forms.Label();
            this.entryCustomX = new System.Windows.Forms.TextBox();
            this.entry2DDistance = new System.Windows.Forms.TextBox();
            this.entry3DDistance = new System.Windows.Forms.TextBox();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.buttonOk = new PrileLin.Controls.BELMETOButton();
            this.groupFilterByDistance.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupFilterByDistance
            // 
            this.groupFilterByDistance.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.groupFilterByDistance.Controls.Add(this.checkBoxCustom);
            this.groupFilterByDistance.Controls.Add(this.checkBox2DDistance);
            this.groupFilterByDistance.Controls.Add(this.checkBox3DDistance);
            this.groupFilterByDistance.Controls.Add(this.labelZ);
            this.groupFilterByDistance.Controls.Add(this.entryCustomZ);
            this.groupFilterByDistance.Controls.Add(this.labelY);
            this.groupFilterByDistance.Controls.Add(this.entryCustomY);
            this.groupFilterByDistance.Controls.Add(this.labelX);
            this.groupFilterByDistance.Controls.Add(this.entryCustomX);
            this.groupFilterByDistance.Controls.Add(this.entry2DDistance);
            this.groupFilterByDistance.Controls.Add(this.entry3DDistance);
            this.groupFilterByDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.groupFilterByDistance.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupFilterByDistance.Location = new System.Drawing.Point(12, 12);
            this.groupFilterByDistance.Name = "groupFilterByDistance";
            this.groupFilterByDistance.Size = new System.Drawing.Size(309, 176);
            this.groupFilterByDistance.TabIndex = 0;
            this.groupFilterByDistance.TabStop = false;
            this.groupFilterByDistance.Text = "Filter by Distance:";
            // 
            // checkBoxCustom
            // 
            this.checkBoxCustom.AutoSize = true;
            this.checkBoxCustom.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.checkBoxCustom.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.checkBoxCustom.Location = new System.Drawing.Point(31, 91);
            this.checkBoxCustom.Name = "checkBoxCustom";
            this.checkBoxCustom.Size = new System.Drawing.Size(60, 17);
            this.checkBoxCustom.TabIndex = 13;
            this.checkBoxCustom.TabStop = true;
            this.checkBoxCustom.Text = "Custom";
            this.checkBoxCustom.UseVisualStyleBackColor = true;
            // 
            // checkBox2DDistance
            // 
            this.checkBox2DDistance.AutoSize = true;
            this.checkBox2DDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.checkBox2DDistance.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.checkBox2DDistance.Location = new System.Drawing.Point(31, 57);
            this.checkBox2DDistance.Name = "checkBox2DDistance";
            this.checkBox2DDistance.Size = new System.Drawing.Size(84, 17);
            this.checkBox2DDistance.TabIndex = 12;
            this.checkBox2DDistance.TabStop = true;
            this.checkBox2DDistance.Text = "2D Distance";
            this.checkBox2DDistance.UseVisualStyleBackColor = true;
            // 
            // checkBox3DDistance
            // 
            this.checkBox3DDistance.AutoSize = true;
            this.checkBox3DDistance.Checked = true;
            this.checkBox3DDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.checkBox3DDistance.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.checkBox3DDistance.Location = new System.Drawing.Point(31, 22);
            this.checkBox3DDistance.Name = "checkBox3DDistance";
            this.checkBox3DDistance.Size = new System.Drawing.Size(84, 17);
            this.checkBox3DDistance.TabIndex = 11;
            this.checkBox3DDistance.TabStop = true;
            this.checkBox3DDistance.Text = "3D Distance";
            this.checkBox3DDistance.UseVisualStyleBackColor = true;
            // 
            // labelZ
            // 
            this.labelZ.AutoSize = true;
            this.labelZ.Location = new System.Drawing.Point(100, 144);
            this.labelZ.Name = "labelZ";
            this.labelZ.Size = new System.Drawing.Size(17, 13);
            this.labelZ.TabIndex = 10;
            this.labelZ.Text = "Z:";
            this.labelZ.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // entryCustomZ
            // 
            this.entryCustomZ.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryCustomZ.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.entryCustomZ.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.entryCustomZ.Enabled = false;
            this.entryCustomZ.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryCustomZ.Location = new System.Drawing.Point(122, 141);
            this.entryCustomZ.Name = "entryCustomZ";
            this.entryCustomZ.Size = new System.Drawing.Size(84, 20);
            this.entryCustomZ.TabIndex = 9;
            // 
            // labelY
            // 
            this.labelY.AutoSize = true;
            this.labelY.Location = new System.Drawing.Point(99, 118);
            this.labelY.Name = "labelY";
            this.labelY.Size = new System.Drawing.Size(17, 13);
            this.labelY.TabIndex = 8;
            this.labelY.Text = "Y:";
            this.labelY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // entryCustomY
            // 
            this.entryCustomY.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryCustomY.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.entryCustomY.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.entryCustomY.Enabled = false;
            this.entryCustomY.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryCustomY.Location = new System.Drawing.Point(122, 115);
            this.entryCustomY.Name = "entryCustomY";
            this.entryCustomY.Size = new System.Drawing.Size(84, 20);
            this.entryCustomY.TabIndex = 7;
            // 
            // labelX
            // 
            this.labelX.AutoSize = true;
            this.labelX.Location = new System.Drawing.Point(100, 93);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(17, 13);
            this.labelX.TabIndex = 6;
            this.labelX.Text = "X:";
            this.labelX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // entryCustomX
            // 
            this.entryCustomX.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryCustomX.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.entryCustomX.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.entryCustomX.Enabled = false;
            this.entryCustomX.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryCustomX.Location = new System.Drawing.Point(122, 89);
            this.entryCustomX.Name = "entryCustomX";
            this.entryCustomX.Size = new System.Drawing.Size(84, 20);
            this.entryCustomX.TabIndex = 5;
            // 
            // entry2DDistance
            // 
            this.entry2DDistance.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entry2DDistance.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.entry2DDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.entry2DDistance.Enabled = false;
            this.entry2DDistance.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entry2DDistance.Location = new System.Drawing.Point(122, 54);
            this.entry2DDistance.Name = "entry2DDistance";
            this.entry2DDistance.Size = new System.Drawing.Size(84, 20);
            this.entry2DDistance.TabIndex = 3;
            // 
            // entry3DDistance
            // 
            this.entry3DDistance.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entry3DDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.entry3DDistance.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.entry3DDistance.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entry3DDistance.Location = new System.Drawing.Point(122, 19);
            this.entry3DDistance.Name = "entry3DDistance";
            this.entry3DDistance.Size = new System.Drawing.Size(84, 20);
            this.entry3DDistance.TabIndex = 1;
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(246, 194);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOk.Location = new System.Drawing.Point(165, 194);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 24);
            this.buttonOk.TabIndex = 4;
            this.buttonOk.Text = "Apply";
            this.buttonOk.UseVisualStyleBackColor = false;
            // 
            // FilterByCoordinate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.ClientSize = new System.Drawing.Size(333, 230);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupFilterByDistance);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));	
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FilterByCoordinate";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Filter Options";
            this.groupFilterByDistance.ResumeLayout(false);
            this.groupFilterByDistance.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
