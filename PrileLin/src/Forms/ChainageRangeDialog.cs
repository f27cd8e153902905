/*
 * The caller passes the chainage list, shows the dialog and reads ChainageRange after an OK
 * result. Both boxes start at the list's minimum and maximum, formatted by the window's decimal
 * setting. On OK the typed ends are parsed, put in order, widened and used to filter the list,
 * which keeps the list's own order and duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;

namespace PrileLin.Forms
{
    /// <summary>
    /// Picks the chainages of a list that lie in a range, ends included. The range starts as the
    /// whole list. ChainageRange is read after OK.
    /// </summary>
    public class ChainageRangeDialog : Form
    {
        private Label labelFrom;
        private Label labelTo;
        private TextBox entryFrom;
        private TextBox entryTo;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonCancel;

        /// <summary>
        /// Held as passed in and only read, when OK is pressed.
        /// </summary>
        private readonly List<double> chainages;

        /// <summary>
        /// Stays empty unless OK succeeds, so a cancelled dialog yields no chainages.
        /// </summary>
        public IEnumerable<double> ChainageRange { get; private set; } = Enumerable.Empty<double>();

        public ChainageRangeDialog(List<double> chainages)
        {
            this.chainages = chainages;
            InitializeComponent();

            Text = Program.Language["CO_CHAINAGES"];
            labelFrom.Text = "From:";
            labelTo.Text = "To:";
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];

            // Min and Max throw on an empty list, so for an empty list both boxes stay blank.
            if (chainages.Count > 0)
            {
                entryFrom.Text = ApplicationSettings.Window.GetDecimalString(chainages.Min());
                entryTo.Text = ApplicationSettings.Window.GetDecimalString(chainages.Max());
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Parsing uses the current culture; on failure the dialog stays open and the message
            // names the rejected text.
            if (!double.TryParse(entryFrom.Text, out double from))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryFrom.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!double.TryParse(entryTo.Text, out double to))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryTo.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // A range typed backwards means the same range.
            double low = Math.Min(from, to);
            double high = Math.Max(from, to);
            // The ends are shown rounded, so they are widened by half the last shown decimal;
            // otherwise the first or last chainage could fall just outside.
            double slack = 0.5 * Math.Pow(10, -ApplicationSettings.Window.DecimalPlaces);
            // With 2 decimal places the slack is 0.005, so a range typed 100.00 to 200.00 keeps
            // 99.996 (which rounds to 100.00) but drops 99.994. ToList fixes the result when OK is
            // pressed.
            ChainageRange = chainages.Where(ch => ch >= low - slack && ch <= high + slack).ToList();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.labelFrom = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.entryFrom = new System.Windows.Forms.TextBox();
            this.entryTo = new System.Windows.Forms.TextBox();
            this.buttonOk = new PrileLin.Controls.BELMETOButton();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.SuspendLayout();
            // 
            // labelFrom
            // 
            this.labelFrom.AutoSize = true;
            this.labelFrom.Location = new System.Drawing.Point(12, 15);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.TabIndex = 0;
            this.labelFrom.Text = "From:";
            // 
            // entryFrom
            // 
            this.entryFrom.Location = new System.Drawing.Point(70, 12);
            this.entryFrom.Name = "entryFrom";
            this.entryFrom.Size = new System.Drawing.Size(150, 20);
            this.entryFrom.TabIndex = 1;
            // 
            // labelTo
            // 
            this.labelTo.AutoSize = true;
            this.labelTo.Location = new System.Drawing.Point(12, 43);
            this.labelTo.Name = "labelTo";
            this.labelTo.TabIndex = 2;
            this.labelTo.Text = "To:";
            // 
            // entryTo
            // 
            this.entryTo.Location = new System.Drawing.Point(70, 40);
            this.entryTo.Name = "entryTo";
            this.entryTo.Size = new System.Drawing.Size(150, 20);
            this.entryTo.TabIndex = 3;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(64, 75);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 4;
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
            this.buttonCancel.Location = new System.Drawing.Point(145, 75);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // ChainageRangeDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(232, 112);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.entryFrom);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.entryTo);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChainageRangeDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Chainages";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
