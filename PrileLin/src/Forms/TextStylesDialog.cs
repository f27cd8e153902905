/*
 * Shows a dialog for changing a set of named fonts without touching the caller's dictionary until
 * OK. The constructor copies the dictionary into edited and selects the first name. Each selection
 * change redraws the sample from edited, and the Change button swaps one entry of edited through a
 * FontDialog. OK writes every entry of edited back into the caller's dictionary; Cancel closes the
 * form with nothing copied.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;

namespace PrileLin.Forms
{
    /// <summary>
    /// Edits a set of named text styles (fonts). A style is picked from the list and changed with
    /// the font dialog; a sample shows it. The changes go into the dictionary given only on OK.
    /// </summary>
    public class TextStylesDialog : Form
    {
        private ListBox listStyles;
        private Label labelSample;
        private BELMETOButton buttonChange;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonCancel;

        /// <summary>
        /// The caller's dictionary; it is written to only in buttonOk_Click.
        /// </summary>
        private readonly Dictionary<string, Font> textStyles;
        private readonly Dictionary<string, Font> edited;

        public TextStylesDialog(Dictionary<string, Font> textStyles)
        {
            this.textStyles = textStyles;
            // This is a shallow copy: edits replace values here, and the caller's map keeps its
            // old Font objects until OK.
            edited = new Dictionary<string, Font>(textStyles);

            InitializeComponent();
            buttonChange.Text = Program.Language["MB_CHANGE"];
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];

            // Keys are added as objects, so SelectedItem is always a string key into edited.
            listStyles.Items.AddRange(edited.Keys.Cast<object>().ToArray());
            if (listStyles.Items.Count > 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, so the sample shows the first
                // style on opening; an empty dictionary leaves the sample blank.
                listStyles.SelectedIndex = 0;
            }
        }

        private void listStyles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The pattern test also stops the handler when nothing is selected (SelectedItem
            // null).
            if (listStyles.SelectedItem is string key)
            {
                Font font = edited[key];
                labelSample.Font = font;
                // For a 10 pt Arial font the sample reads "Arial, 10 pt", drawn in that font.
                labelSample.Text = font.Name + ", " + font.SizeInPoints + " pt";
            }
        }

        private void buttonChange_Click(object sender, EventArgs e)
        {
            if (!(listStyles.SelectedItem is string key))
            {
                return;
            }
            using (FontDialog dialog = new FontDialog())
            {
                // The font dialog opens on the font already chosen in this session, not the
                // caller's one.
                dialog.Font = edited[key];
                dialog.ShowColor = false;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    edited[key] = dialog.Font;
                    // The selection itself has not changed, so the handler is called directly to
                    // redraw the sample.
                    listStyles_SelectedIndexChanged(sender, e);
                }
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            foreach (var style in edited)
            {
                textStyles[style.Key] = style.Value;
            }
            // Setting DialogResult closes the modal form; Cancel and Esc go through buttonCancel's
            // DialogResult.Cancel and skip the copy above.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The texts set here are replaced from Program.Language in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listStyles = new System.Windows.Forms.ListBox();
            this.labelSample = new System.Windows.Forms.Label();
            this.buttonChange = new PrileLin.Controls.BELMETOButton();
            this.buttonOk = new PrileLin.Controls.BELMETOButton();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.SuspendLayout();
            // 
            // listStyles
            // 
            this.listStyles.IntegralHeight = false;
            this.listStyles.Location = new System.Drawing.Point(12, 12);
            this.listStyles.Name = "listStyles";
            this.listStyles.Size = new System.Drawing.Size(130, 120);
            this.listStyles.TabIndex = 0;
            this.listStyles.SelectedIndexChanged += new System.EventHandler(this.listStyles_SelectedIndexChanged);
            // 
            // labelSample
            // 
            this.labelSample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelSample.Location = new System.Drawing.Point(150, 12);
            this.labelSample.Name = "labelSample";
            this.labelSample.Size = new System.Drawing.Size(200, 86);
            this.labelSample.TabIndex = 1;
            this.labelSample.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonChange
            // 
            this.buttonChange.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonChange.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonChange.Location = new System.Drawing.Point(150, 107);
            this.buttonChange.Name = "buttonChange";
            this.buttonChange.Size = new System.Drawing.Size(75, 25);
            this.buttonChange.TabIndex = 2;
            this.buttonChange.Text = "Change";
            this.buttonChange.UseVisualStyleBackColor = false;
            this.buttonChange.Click += new System.EventHandler(this.buttonChange_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(194, 145);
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
            this.buttonCancel.Location = new System.Drawing.Point(275, 145);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // TextStylesDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(362, 182);
            this.Controls.Add(this.listStyles);
            this.Controls.Add(this.labelSample);
            this.Controls.Add(this.buttonChange);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextStylesDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Text Styles";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
