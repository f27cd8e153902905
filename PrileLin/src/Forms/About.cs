/*
 * Shows a small fixed dialog with the program name and the version number of the running assembly.
 * Its one button is both the accept and the cancel button, so Enter and Escape both close the
 * dialog with OK.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PrileLin.Controls;

namespace PrileLin.Forms
{
    /// <summary>
    /// Shows the program's name and version.
    /// </summary>
    public class About : Form
    {
        private Label labelName;
        private Label labelVersion;
        private BELMETOButton buttonOK;

        public About()
        {
            InitializeComponent();
            Text = "About PrileLin";
            labelName.Text = "PrileLin";
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            buttonOK.Text = Program.Language["MB_OK"];
        }

        private void InitializeComponent()
        {
            labelName = new Label();
            labelVersion = new Label();
            buttonOK = new BELMETOButton();
            SuspendLayout();

            labelName.AutoSize = true;
            labelName.Font = new Font(Font.FontFamily, 14F, FontStyle.Bold);
            labelName.ForeColor = Properties.Settings.Default.TextColor;
            labelName.Location = new Point(20, 20);
            labelName.Name = "labelName";

            labelVersion.AutoSize = true;
            labelVersion.ForeColor = Properties.Settings.Default.TextColor;
            labelVersion.Location = new Point(22, 55);
            labelVersion.Name = "labelVersion";

            buttonOK.BackColor = Color.WhiteSmoke;
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.FlatStyle = FlatStyle.Popup;
            buttonOK.Location = new Point(205, 90);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 24);
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = false;

            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Properties.Settings.Default.BackgroundColor;
            CancelButton = buttonOK;
            ClientSize = new Size(295, 128);
            Controls.Add(labelName);
            Controls.Add(labelVersion);
            Controls.Add(buttonOK);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "About";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
