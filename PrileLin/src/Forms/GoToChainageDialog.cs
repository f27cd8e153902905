/*
 * Builds a fixed, modal form whose labels and buttons take localized text and whose two entries
 * start at a zero formatted by the application settings. On OK, both entries are parsed before
 * anything is stored. Cancel goes through the form's CancelButton, so Chainage and Offset keep
 * their defaults.
 */
using System;
using System.Windows.Forms;
using PrileLin.Controls;
using BELMETO.Models;

namespace PrileLin.Forms
{
    /// <summary>
    /// Asks for a chainage and an offset on the given alignment. Chainage and Offset are read
    /// after OK; the dialog stays open until both parse as numbers.
    /// </summary>
    public class GoToChainageDialog : Form
    {
        private Label labelAlignment;
        private Label labelChainage;
        private Label labelOffset;
        private TextBox entryChainage;
        private TextBox entryOffset;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonCancel;

        public double Chainage { get; private set; }
        public double Offset { get; private set; }

        public GoToChainageDialog(Alignment alignment)
        {
            InitializeComponent();

            Text = Program.Language["MW_061"];
            // A null alignment leaves the heading label empty.
            labelAlignment.Text = alignment?.StringName ?? "";
            labelChainage.Text = Program.Language["CO_CHAINAGE"] + ":";
            labelOffset.Text = Program.Language["CO_OFFSET"] + ":";
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];

            // The pre-filled zero is written with the same settings used for display, so accepting
            // it unchanged parses.
            entryChainage.Text = ApplicationSettings.Window.GetDecimalString(0);
            entryOffset.Text = ApplicationSettings.Window.GetDecimalString(0);
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // TryParse follows the current culture, as the other dialogs do.
            if (!double.TryParse(entryChainage.Text, out double chainage))
            {
                // Returning here keeps the dialog open with nothing assigned.
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryChainage.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!double.TryParse(entryOffset.Text, out double offset))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryOffset.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Both values are stored only after both have parsed, so a caller never reads a
            // half-updated pair.
            Chainage = chainage;
            Offset = offset;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Captions set here are replaced by the localized ones in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelAlignment = new System.Windows.Forms.Label();
            this.labelChainage = new System.Windows.Forms.Label();
            this.labelOffset = new System.Windows.Forms.Label();
            this.entryChainage = new System.Windows.Forms.TextBox();
            this.entryOffset = new System.Windows.Forms.TextBox();
            this.buttonOk = new PrileLin.Controls.BELMETOButton();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.SuspendLayout();
            // 
            // labelAlignment
            // 
            this.labelAlignment.AutoSize = true;
            this.labelAlignment.Location = new System.Drawing.Point(12, 12);
            this.labelAlignment.Name = "labelAlignment";
            this.labelAlignment.Size = new System.Drawing.Size(0, 13);
            this.labelAlignment.TabIndex = 0;
            // 
            // labelChainage
            // 
            this.labelChainage.AutoSize = true;
            this.labelChainage.Location = new System.Drawing.Point(12, 40);
            this.labelChainage.Name = "labelChainage";
            this.labelChainage.Size = new System.Drawing.Size(55, 13);
            this.labelChainage.TabIndex = 1;
            this.labelChainage.Text = "Chainage:";
            // 
            // entryChainage
            // 
            this.entryChainage.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryChainage.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryChainage.Location = new System.Drawing.Point(90, 37);
            this.entryChainage.Name = "entryChainage";
            this.entryChainage.Size = new System.Drawing.Size(130, 20);
            this.entryChainage.TabIndex = 2;
            // 
            // labelOffset
            // 
            this.labelOffset.AutoSize = true;
            this.labelOffset.Location = new System.Drawing.Point(12, 68);
            this.labelOffset.Name = "labelOffset";
            this.labelOffset.Size = new System.Drawing.Size(38, 13);
            this.labelOffset.TabIndex = 3;
            this.labelOffset.Text = "Offset:";
            // 
            // entryOffset
            // 
            this.entryOffset.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryOffset.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryOffset.Location = new System.Drawing.Point(90, 65);
            this.entryOffset.Name = "entryOffset";
            this.entryOffset.Size = new System.Drawing.Size(130, 20);
            this.entryOffset.TabIndex = 4;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(64, 100);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 5;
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
            this.buttonCancel.Location = new System.Drawing.Point(145, 100);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // GoToChainageDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(232, 137);
            this.Controls.Add(this.labelAlignment);
            this.Controls.Add(this.labelChainage);
            this.Controls.Add(this.entryChainage);
            this.Controls.Add(this.labelOffset);
            this.Controls.Add(this.entryOffset);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GoToChainageDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Center on Chainage and Offset";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
