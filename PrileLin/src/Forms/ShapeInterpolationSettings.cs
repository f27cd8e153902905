/*
 * Edits a centre point and a sweep angle, converting the angle from radians to degrees for display
 * and back again on OK. Each entry's starting text is remembered. On OK, an entry whose text still
 * matches it returns its incoming value, so an untouched field goes through no parse or degree
 * round trip and loses no precision. The first entry that fails to parse stops OK, so no property
 * changes until all three entries are valid.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrileLin.Controls;

namespace PrileLin.Forms
{
    /// <summary>
    /// Edits the shape control's interpolation centre and sweep angle. The angle is held in
    /// radians and shown in degrees; a value whose text is left unchanged is returned exactly as
    /// it came in.
    /// </summary>
    public class ShapeInterpolationSettings : Form
    {
        private Label labelCentreX;
        private Label labelCentreY;
        private Label labelSweepAngle;
        private TextBox entryCentreX;
        private TextBox entryCentreY;
        private TextBox entrySweepAngle;
        private BELMETOButton buttonOK;
        private BELMETOButton buttonCancel;
        /// <summary>
        /// The texts first put in the entries; an entry still equal to its text counts as
        /// unchanged.
        /// </summary>
        private readonly string startX, startY, startAngle;

        public double CentreX { get; private set; }
        public double CentreY { get; private set; }
        /// <summary>
        /// In radians.
        /// </summary>
        public double SweepAngle { get; private set; }

        public ShapeInterpolationSettings(double x, double y, double angle)
        {
            InitializeComponent();
            CentreX = x;
            CentreY = y;
            SweepAngle = angle;
            startX = x.ToString();
            startY = y.ToString();
            // For an angle of Math.PI / 2 this gives the text "90".
            startAngle = (angle * 180.0 / Math.PI).ToString();
            entryCentreX.Text = startX;
            entryCentreY.Text = startY;
            entrySweepAngle.Text = startAngle;

            Text = Program.Language["TS_0137"];
            labelCentreX.Text = "Centre X:";
            labelCentreY.Text = "Centre Y:";
            labelSweepAngle.Text = "Sweep angle (degrees):";
            buttonOK.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The entries are checked in order, stopping at the first failure, which leaves the
            // focus on that entry.
            if (!TryRead(entryCentreX, startX, CentreX, out double x) ||
                !TryRead(entryCentreY, startY, CentreY, out double y) ||
                !TryRead(entrySweepAngle, startAngle, SweepAngle * 180.0 / Math.PI, out double angle))
            {
                return;
            }
            CentreX = x;
            CentreY = y;
            // Converted only when the entry was edited; otherwise SweepAngle keeps the exact
            // incoming radians rather than the degree value converted back.
            if (entrySweepAngle.Text != startAngle)
            {
                SweepAngle = angle * Math.PI / 180.0;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// False, with a message and the entry focused, when the text is not a number.
        /// </summary>
        private bool TryRead(TextBox entry, string startText, double startValue, out double value)
        {
            if (entry.Text == startText)
            {
                value = startValue;
                return true;
            }
            // Parsing uses the current culture, matching the ToString calls that made the starting
            // texts; an empty text fails.
            if (double.TryParse(entry.Text, out value))
            {
                return true;
            }
            BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entry.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            entry.Focus();
            return false;
        }

        private void InitializeComponent()
        {
            labelCentreX = new Label();
            labelCentreY = new Label();
            labelSweepAngle = new Label();
            entryCentreX = new TextBox();
            entryCentreY = new TextBox();
            entrySweepAngle = new TextBox();
            buttonOK = new BELMETOButton();
            buttonCancel = new BELMETOButton();
            SuspendLayout();

            Label[] labels = { labelCentreX, labelCentreY, labelSweepAngle };
            TextBox[] entries = { entryCentreX, entryCentreY, entrySweepAngle };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].ForeColor = Properties.Settings.Default.TextColor;
                labels[i].Location = new Point(12, 18 + 30 * i);
                labels[i].TabIndex = 2 * i;
                entries[i].Location = new Point(160, 15 + 30 * i);
                entries[i].Size = new Size(150, 20);
                entries[i].TabIndex = 2 * i + 1;
                Controls.Add(labels[i]);
                Controls.Add(entries[i]);
            }
            labelCentreX.Name = "labelCentreX";
            labelCentreY.Name = "labelCentreY";
            labelSweepAngle.Name = "labelSweepAngle";
            entryCentreX.Name = "entryCentreX";
            entryCentreY.Name = "entryCentreY";
            entrySweepAngle.Name = "entrySweepAngle";

            buttonOK.BackColor = Color.WhiteSmoke;
            buttonOK.FlatStyle = FlatStyle.Popup;
            buttonOK.Location = new Point(154, 110);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 24);
            buttonOK.TabIndex = 6;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = false;
            buttonOK.Click += new EventHandler(buttonOK_Click);

            buttonCancel.BackColor = Color.WhiteSmoke;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Popup;
            buttonCancel.Location = new Point(235, 110);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 24);
            buttonCancel.TabIndex = 7;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = false;

            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Properties.Settings.Default.BackgroundColor;
            CancelButton = buttonCancel;
            ClientSize = new Size(325, 148);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ShapeInterpolationSettings";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
