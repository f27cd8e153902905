/*
 * Edits a SectionReportSettings object through radio groups and text boxes. The constructor copies
 * each setting into its control. UpdateEnabled, wired to every radio's CheckedChanged, enables
 * only the entries that the chosen modes use. On OK, buttonOk_Click parses and checks all five
 * numbers, and only when every one passes does it write all settings back and close with
 * DialogResult.OK; Cancel closes with nothing written.
 */
using System;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Settings;

namespace PrileLin.Forms
{
    /// <summary>
    /// Edits how section reports are scaled and how wide batch sections are cut: the scale mode
    /// (automatic per section, automatic with one scale for all, or manual), the manual scales,
    /// how automatic scales are chosen, and the section's offsets either side of the alignment.
    /// The values are written into the settings only on OK. Without an argument it edits
    /// ApplicationSettings.Report.
    /// </summary>
    public class SectionReportSetup : Form
    {
        private GroupBox groupScale;
        private RadioButton radioAuto;
        private RadioButton radioAutoAll;
        private RadioButton radioManual;
        private Label labelHorizontal;
        private Label labelVertical;
        private TextBox entryHorizontal;
        private TextBox entryVertical;
        private GroupBox groupAuto;
        private RadioButton radioAutoSteps;
        private RadioButton radioAutoMultiplier;
        private RadioButton radioAutoUniform;
        private TextBox entryMultiplier;
        private GroupBox groupOffsets;
        private Label labelMinOffset;
        private Label labelMaxOffset;
        private TextBox entryMinOffset;
        private TextBox entryMaxOffset;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonCancel;

        private readonly SectionReportSettings settings;

        /// <summary>
        /// Edits the shared report settings object in place, so OK changes them for the rest of the
        /// program.
        /// </summary>
        public SectionReportSetup() : this(ApplicationSettings.Report)
        {
        }

        public SectionReportSetup(SectionReportSettings settings)
        {
            // Kept by reference, so the writes in buttonOk_Click land on the caller's object.
            this.settings = settings;
            InitializeComponent();
            SetupText();

            // ScaleMode: 0 automatic, 1 automatic with the largest scale for all, 2 manual.
            radioAuto.Checked = settings.ScaleMode == 0;
            radioAutoAll.Checked = settings.ScaleMode == 1;
            radioManual.Checked = settings.ScaleMode == 2;
            entryHorizontal.Text = settings.HorizontalScale.ToString();
            entryVertical.Text = settings.VerticalScale.ToString();

            // AutoScaleMode: 0 each axis to a preset step, 1 vertical = horizontal step x
            // multiplier, 2 one step for both axes.
            radioAutoSteps.Checked = settings.AutoScaleMode == 0;
            radioAutoMultiplier.Checked = settings.AutoScaleMode == 1;
            radioAutoUniform.Checked = settings.AutoScaleMode == 2;
            entryMultiplier.Text = settings.AutoScaleXMulti.ToString();

            entryMinOffset.Text = settings.MinOffset.ToString();
            entryMaxOffset.Text = settings.MaxOffset.ToString();

            // Setting Checked only raises CheckedChanged when the value changes, so this call
            // applies the loaded state even if no radio changed.
            UpdateEnabled(this, EventArgs.Empty);
        }

        private void SetupText()
        {
            Text = Program.Language["CS_0003"];
            groupScale.Text = "Scale";
            radioAuto.Text = "Automatic, per section";
            radioAutoAll.Text = "Automatic, same for all sections";
            radioManual.Text = "Manual";
            labelHorizontal.Text = "Horizontal 1:";
            labelVertical.Text = "Vertical 1:";
            groupAuto.Text = "Automatic Scale";
            radioAutoSteps.Text = "Each axis to a preset step";
            radioAutoMultiplier.Text = "Vertical = horizontal x";
            radioAutoUniform.Text = "One step for both axes";
            groupOffsets.Text = Program.Language["CO_OFFSET"];
            labelMinOffset.Text = "Left (min):";
            labelMaxOffset.Text = "Right (max):";
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        private void UpdateEnabled(object sender, EventArgs e)
        {
            // The manual scales are editable only in manual mode, and the automatic options only
            // outside it.
            entryHorizontal.Enabled = radioManual.Checked;
            entryVertical.Enabled = radioManual.Checked;
            groupAuto.Enabled = !radioManual.Checked;
            // The multiplier box is editable only when the multiplier mode is chosen.
            entryMultiplier.Enabled = radioAutoMultiplier.Checked;
        }

        private static bool TryRead(TextBox entry, out double value)
        {
            // On failure the warning names the bad text, and the box gets focus so it can be
            // corrected.
            if (double.TryParse(entry.Text, out value))
            {
                return true;
            }
            BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entry.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            entry.Focus();
            return false;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Every entry is read before anything is written, so a bad entry changes nothing.
            if (!TryRead(entryHorizontal, out double horizontal) || !TryRead(entryVertical, out double vertical)
                || !TryRead(entryMultiplier, out double multiplier)
                || !TryRead(entryMinOffset, out double minOffset) || !TryRead(entryMaxOffset, out double maxOffset))
            {
                // The || short-circuits, so parsing stops at the first bad entry and only one
                // warning is shown. Disabled entries are parsed and checked too.
                return;
            }
            // A scale is a divisor, so it must be above zero; so must the section's width.
            if (horizontal <= 0 || vertical <= 0 || multiplier <= 0 || minOffset >= maxOffset)
            {
                // A single generic message covers every range failure; for example, a left offset
                // of 10 with a right offset of 10 fails because the width would be zero.
                BELMETOMessageBox.Show(Program.Language.InvalidInput, Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The radios share one group box, so only one is checked: manual gives 2, otherwise
            // all-sections gives 1, otherwise 0.
            settings.ScaleMode = radioManual.Checked ? 2 : radioAutoAll.Checked ? 1 : 0;
            settings.HorizontalScale = horizontal;
            settings.VerticalScale = vertical;
            // Uniform gives 2, otherwise multiplier gives 1, otherwise 0, the same order as the
            // constructor.
            settings.AutoScaleMode = radioAutoUniform.Checked ? 2 : radioAutoMultiplier.Checked ? 1 : 0;
            // Stored even when the multiplier mode is not chosen, so the value is kept for later.
            settings.AutoScaleXMulti = multiplier;
            settings.MinOffset = minOffset;
            settings.MaxOffset = maxOffset;

            // Lets the caller of ShowDialog tell that the settings were written; the Cancel button
            // returns Cancel with the settings untouched.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.groupScale = new System.Windows.Forms.GroupBox();
            this.radioAuto = new System.Windows.Forms.RadioButton();
            this.radioAutoAll = new System.Windows.Forms.RadioButton();
            this.radioManual = new System.Windows.Forms.RadioButton();
            this.labelHorizontal = new System.Windows.Forms.Label();
            this.labelVertical = new System.Windows.Forms.Label();
            this.entryHorizontal = new System.Windows.Forms.TextBox();
            this.entryVertical = new System.Windows.Forms.TextBox();
            this.groupAuto = new System.Windows.Forms.GroupBox();
            this.radioAutoSteps = new System.Windows.Forms.RadioButton();
            this.radioAutoMultiplier = new System.Windows.Forms.RadioButton();
            this.radioAutoUniform = new System.Windows.Forms.RadioButton();
            this.entryMultiplier = new System.Windows.Forms.TextBox();
            this.groupOffsets = new System.Windows.Forms.GroupBox();
            this.labelMinOffset = new System.Windows.Forms.Label();
            this.labelMaxOffset = new System.Windows.Forms.Label();
            this.entryMinOffset = new System.Windows.Forms.TextBox();
            this.entryMaxOffset = new System.Windows.Forms.TextBox();
            this.buttonOk = new PrileLin.Controls.BELMETOButton();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.groupScale.SuspendLayout();
            this.groupAuto.SuspendLayout();
            this.groupOffsets.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioAuto
            // 
            this.radioAuto.AutoSize = true;
            this.radioAuto.Location = new System.Drawing.Point(12, 20);
            this.radioAuto.Name = "radioAuto";
            this.radioAuto.TabIndex = 0;
            this.radioAuto.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
            // 
            // radioAutoAll
            // 
            this.radioAutoAll.AutoSize = true;
            this.radioAutoAll.Location = new System.Drawing.Point(12, 43);
            this.radioAutoAll.Name = "radioAutoAll";
            this.radioAutoAll.TabIndex = 1;
            this.radioAutoAll.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
            // 
            // radioManual
            // 
            this.radioManual.AutoSize = true;
            this.radioManual.Location = new System.Drawing.Point(12, 66);
            this.radioManual.Name = "radioManual";
            this.radioManual.TabIndex = 2;
            this.radioManual.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
            // 
            // labelHorizontal
            // 
            this.labelHorizontal.AutoSize = true;
            this.labelHorizontal.Location = new System.Drawing.Point(30, 93);
            this.labelHorizontal.Name = "labelHorizontal";
            this.labelHorizontal.TabIndex = 3;
            // 
            // entryHorizontal
            // 
            this.entryHorizontal.Location = new System.Drawing.Point(130, 90);
            this.entryHorizontal.Name = "entryHorizontal";
            this.entryHorizontal.Size = new System.Drawing.Size(100, 20);
            this.entryHorizontal.TabIndex = 4;
            // 
            // labelVertical
            // 
            this.labelVertical.AutoSize = true;
            this.labelVertical.Location = new System.Drawing.Point(30, 119);
            this.labelVertical.Name = "labelVertical";
            this.labelVertical.TabIndex = 5;
            // 
            // entryVertical
            // 
            this.entryVertical.Location = new System.Drawing.Point(130, 116);
            this.entryVertical.Name = "entryVertical";
            this.entryVertical.Size = new System.Drawing.Size(100, 20);
            this.entryVertical.TabIndex = 6;
            // 
            // groupScale
            // 
            this.groupScale.Controls.Add(this.radioAuto);
            this.groupScale.Controls.Add(this.radioAutoAll);
            this.groupScale.Controls.Add(this.radioManual);
            this.groupScale.Controls.Add(this.labelHorizontal);
            this.groupScale.Controls.Add(this.entryHorizontal);
            this.groupScale.Controls.Add(this.labelVertical);
            this.groupScale.Controls.Add(this.entryVertical);
            this.groupScale.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupScale.Location = new System.Drawing.Point(12, 12);
            this.groupScale.Name = "groupScale";
            this.groupScale.Size = new System.Drawing.Size(300, 148);
            this.groupScale.TabIndex = 0;
            this.groupScale.TabStop = false;
            // 
            // radioAutoSteps
            // 
            this.radioAutoSteps.AutoSize = true;
            this.radioAutoSteps.Location = new System.Drawing.Point(12, 20);
            this.radioAutoSteps.Name = "radioAutoSteps";
            this.radioAutoSteps.TabIndex = 0;
            this.radioAutoSteps.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
            // 
            // radioAutoMultiplier
            // 
            this.radioAutoMultiplier.AutoSize = true;
            this.radioAutoMultiplier.Location = new System.Drawing.Point(12, 43);
            this.radioAutoMultiplier.Name = "radioAutoMultiplier";
            this.radioAutoMultiplier.TabIndex = 1;
            this.radioAutoMultiplier.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
            // 
            // entryMultiplier
            // 
            this.entryMultiplier.Location = new System.Drawing.Point(190, 41);
            this.entryMultiplier.Name = "entryMultiplier";
            this.entryMultiplier.Size = new System.Drawing.Size(60, 20);
            this.entryMultiplier.TabIndex = 2;
            // 
            // radioAutoUniform
            // 
            this.radioAutoUniform.AutoSize = true;
            this.radioAutoUniform.Location = new System.Drawing.Point(12, 66);
            this.radioAutoUniform.Name = "radioAutoUniform";
            this.radioAutoUniform.TabIndex = 4;
            this.radioAutoUniform.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
            // 
            // groupAuto
            // 
            this.groupAuto.Controls.Add(this.radioAutoSteps);
            this.groupAuto.Controls.Add(this.radioAutoMultiplier);
            this.groupAuto.Controls.Add(this.entryMultiplier);
            this.groupAuto.Controls.Add(this.radioAutoUniform);
            this.groupAuto.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupAuto.Location = new System.Drawing.Point(12, 166);
            this.groupAuto.Name = "groupAuto";
            this.groupAuto.Size = new System.Drawing.Size(300, 96);
            this.groupAuto.TabIndex = 1;
            this.groupAuto.TabStop = false;
            // 
            // labelMinOffset
            // 
            this.labelMinOffset.AutoSize = true;
            this.labelMinOffset.Location = new System.Drawing.Point(12, 24);
            this.labelMinOffset.Name = "labelMinOffset";
            this.labelMinOffset.TabIndex = 0;
            // 
            // entryMinOffset
            // 
            this.entryMinOffset.Location = new System.Drawing.Point(130, 21);
            this.entryMinOffset.Name = "entryMinOffset";
            this.entryMinOffset.Size = new System.Drawing.Size(100, 20);
            this.entryMinOffset.TabIndex = 1;
            // 
            // labelMaxOffset
            // 
            this.labelMaxOffset.AutoSize = true;
            this.labelMaxOffset.Location = new System.Drawing.Point(12, 50);
            this.labelMaxOffset.Name = "labelMaxOffset";
            this.labelMaxOffset.TabIndex = 2;
            // 
            // entryMaxOffset
            // 
            this.entryMaxOffset.Location = new System.Drawing.Point(130, 47);
            this.entryMaxOffset.Name = "entryMaxOffset";
            this.entryMaxOffset.Size = new System.Drawing.Size(100, 20);
            this.entryMaxOffset.TabIndex = 3;
            // 
            // groupOffsets
            // 
            this.groupOffsets.Controls.Add(this.labelMinOffset);
            this.groupOffsets.Controls.Add(this.entryMinOffset);
            this.groupOffsets.Controls.Add(this.labelMaxOffset);
            this.groupOffsets.Controls.Add(this.entryMaxOffset);
            this.groupOffsets.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupOffsets.Location = new System.Drawing.Point(12, 268);
            this.groupOffsets.Name = "groupOffsets";
            this.groupOffsets.Size = new System.Drawing.Size(300, 80);
            this.groupOffsets.TabIndex = 2;
            this.groupOffsets.TabStop = false;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(156, 358);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(237, 358);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // SectionReportSetup
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 395);
            this.Controls.Add(this.groupScale);
            this.Controls.Add(this.groupAuto);
            this.Controls.Add(this.groupOffsets);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SectionReportSetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print Setup";
            this.groupScale.ResumeLayout(false);
            this.groupScale.PerformLayout();
            this.groupAuto.ResumeLayout(false);
            this.groupAuto.PerformLayout();
            this.groupOffsets.ResumeLayout(false);
            this.groupOffsets.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
