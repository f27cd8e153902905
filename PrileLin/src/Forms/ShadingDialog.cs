/*
 * Lets the user pick a fill pattern and a colour and previews them together. The colour box's back
 * colour holds the pending colour and the combo holds the pending pattern. The preview paints from
 * these two, and only OK copies them into ShadingType and ShadingColor, so Cancel leaves the
 * values passed in.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELMETO.Models;
using PrileLin.Controls;
using PrileLin.Services;

namespace PrileLin.Forms
{
    /// <summary>
    /// Picks a fill pattern and its colour, with a preview. ShadingType and ShadingColor hold the
    /// choice; they change only on OK.
    /// </summary>
    public class ShadingDialog : Form
    {
        private Label labelType;
        private BELMETOComboBox comboType;
        private Label labelColor;
        private PictureBox pictureColor;
        private Panel panelPreview;
        private BELMETOButton buttonOK;
        private BELMETOButton buttonCancel;

        public FillType ShadingType { get; private set; }
        public Color ShadingColor { get; private set; }

        public ShadingDialog(Color color, FillType type)
        {
            ShadingType = type;
            ShadingColor = color;
            InitializeComponent();
            Text = Program.Language["TS_0115"];
            labelType.Text = "Pattern:";
            labelColor.Text = Program.Language["DS_0033"] + ":";
            buttonOK.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];

            // Every FillType value is offered, in enum order.
            foreach (FillType fillType in Enum.GetValues(typeof(FillType)))
            {
                comboType.Items.Add(fillType);
            }
            // Setting this raises SelectedIndexChanged, which queues the first preview repaint.
            comboType.SelectedItem = type;
            pictureColor.BackColor = color;
        }

        private void comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            panelPreview.Invalidate();
        }

        private void pictureColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog colorDialog = new ColorDialog() { Color = pictureColor.BackColor })
            {
                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    pictureColor.BackColor = colorDialog.Color;
                    panelPreview.Invalidate();
                }
            }
        }

        private void panelPreview_Paint(object sender, PaintEventArgs e)
        {
            if (comboType.SelectedItem is FillType fillType)
            {
                // Drawing uses the pending colour from the colour box, not ShadingColor, so the
                // preview shows the unconfirmed choice.
                Shading.DrawShading(fillType, e.Graphics, pictureColor.BackColor);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With no pattern selected, the type passed in is kept.
            if (comboType.SelectedItem is FillType fillType)
            {
                ShadingType = fillType;
            }
            ShadingColor = pictureColor.BackColor;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            labelType = new Label();
            comboType = new BELMETOComboBox();
            labelColor = new Label();
            pictureColor = new PictureBox();
            panelPreview = new Panel();
            buttonOK = new BELMETOButton();
            buttonCancel = new BELMETOButton();
            SuspendLayout();

            labelType.AutoSize = true;
            labelType.ForeColor = Properties.Settings.Default.TextColor;
            labelType.Location = new Point(12, 18);
            labelType.Name = "labelType";

            comboType.BackColor = Properties.Settings.Default.BackgroundColor;
            comboType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboType.ForeColor = Properties.Settings.Default.TextColor;
            comboType.Location = new Point(110, 15);
            comboType.Name = "comboType";
            comboType.Size = new Size(170, 21);
            comboType.TabIndex = 0;
            comboType.SelectedIndexChanged += new EventHandler(comboType_SelectedIndexChanged);

            labelColor.AutoSize = true;
            labelColor.ForeColor = Properties.Settings.Default.TextColor;
            labelColor.Location = new Point(12, 50);
            labelColor.Name = "labelColor";

            pictureColor.BorderStyle = BorderStyle.FixedSingle;
            pictureColor.Cursor = Cursors.Hand;
            pictureColor.Location = new Point(110, 47);
            pictureColor.Name = "pictureColor";
            pictureColor.Size = new Size(170, 20);
            pictureColor.Click += new EventHandler(pictureColor_Click);

            panelPreview.BackColor = Color.White;
            panelPreview.BorderStyle = BorderStyle.FixedSingle;
            panelPreview.Location = new Point(15, 80);
            panelPreview.Name = "panelPreview";
            panelPreview.Size = new Size(265, 60);
            panelPreview.Paint += new PaintEventHandler(panelPreview_Paint);

            buttonOK.BackColor = Color.WhiteSmoke;
            buttonOK.FlatStyle = FlatStyle.Popup;
            buttonOK.Location = new Point(124, 155);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 24);
            buttonOK.TabIndex = 1;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = false;
            buttonOK.Click += new EventHandler(buttonOK_Click);

            buttonCancel.BackColor = Color.WhiteSmoke;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Popup;
            buttonCancel.Location = new Point(205, 155);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 24);
            buttonCancel.TabIndex = 2;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = false;

            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Properties.Settings.Default.BackgroundColor;
            CancelButton = buttonCancel;
            ClientSize = new Size(295, 192);
            Controls.Add(labelType);
            Controls.Add(comboType);
            Controls.Add(labelColor);
            Controls.Add(pictureColor);
            Controls.Add(panelPreview);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ShadingDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
