/*
 * Shows the current features file path in a modal form, lets the user pick another .ini file, and
 * reports the result through the public Cancelled and FeaturesPath fields, which the caller reads
 * after the form closes. OK closes the form only when FeaturesPath names an existing file;
 * otherwise it warns and the form stays open. Visible text comes from Program.Language lookups
 * applied after InitializeComponent builds the controls.
 */
using PrileLin.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrileLin.Forms {
    public class FeaturesDialog : Form {
        private System.ComponentModel.IContainer components;
        private Label labelFeaturesFilePath;
        private BELMETOButton buttonChange;
        private BELMETOButton buttonOK;
        private BELMETOButton buttonCancel;

        public bool Cancelled = true;
        public string FeaturesPath = "";

        public FeaturesDialog() {
            InitializeComponent();
            SetupText();
        }

        public FeaturesDialog(string featuresPath) {
            InitializeComponent();
            SetupText();

            FeaturesPath = featuresPath;
            labelFeaturesFilePath.Text = Program.Language["FF_0003"] + ": " + featuresPath;
        }

        private void SetupText() {
            Text = Program.Language["FF_0001"];
            labelFeaturesFilePath.Text = Program.Language["FF_0002"];
            buttonChange.Text = Program.Language["MB_CHANGE"];
            buttonOK.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            Cancelled = false;

            // Checked on every OK, so a constructor path that no longer exists blocks closing
            // until Change picks a file that does.
            if (!System.IO.File.Exists(FeaturesPath)) {
                _ = BELMETOMessageBox.Show(Program.Language["MB_0039"], Program.Language["MB_0040"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            Cancelled = true;
            Close();
        }

        private void buttonChange_Click(object sender, EventArgs e) {
            var featuresFileDialog = new OpenFileDialog();

            // The starting folder is the current file's folder, then the project path, then the
            // support path; if none applies, the dialog keeps its default.
            if (System.IO.File.Exists(FeaturesPath)) {
                featuresFileDialog.InitialDirectory = System.IO.Path.GetDirectoryName(FeaturesPath);
            }
            else if (ApplicationSettings.Window.ProjectPath != null) {
                featuresFileDialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }
            else if (ApplicationSettings.Window.SupportPath != null) {
                featuresFileDialog.InitialDirectory = ApplicationSettings.Window.SupportPath;
            }

            featuresFileDialog.Title = Program.Language["FF_0004"];
            featuresFileDialog.Filter = "Features Files (*.ini) | *.ini";

            if (featuresFileDialog.ShowDialog() != DialogResult.OK) {
                return;
            }

            // A cancelled or nonexistent pick leaves FeaturesPath and the label unchanged.
            if (System.IO.File.Exists(featuresFileDialog.FileName)) {
                FeaturesPath = featuresFileDialog.FileName;
                labelFeaturesFilePath.Text = Program.Language["FF_0003"] + ": " + FeaturesPath;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            labelFeaturesFilePath = new Label();
            buttonChange = new BELMETOButton();
            buttonOK = new BELMETOButton();
            buttonCancel = new BELMETOButton();
            SuspendLayout();

            labelFeaturesFilePath.AutoSize = true;
            labelFeaturesFilePath.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            labelFeaturesFilePath.ForeColor = Properties.Settings.Default.TextColor;
            labelFeaturesFilePath.Location = new Point(15, 45);
            labelFeaturesFilePath.Margin = new Padding(3, 0, 93, 0);
            labelFeaturesFilePath.Name = "labelFeaturesFilePath";
            labelFeaturesFilePath.Size = new Size(117, 13);
            labelFeaturesFilePath.TabIndex = 0;
            labelFeaturesFilePath.Text = "No Features File Found";
            labelFeaturesFilePath.TextAlign = ContentAlignment.MiddleRight;

            buttonChange.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonChange.BackColor = Color.WhiteSmoke;
            buttonChange.FlatStyle = FlatStyle.Popup;
            buttonChange.Location = new Point(261, 40);
            buttonChange.Name = "buttonChange";
            buttonChange.Size = new Size(75, 24);
            buttonChange.TabIndex = 1;
            buttonChange.Text = "Change";
            buttonChange.UseVisualStyleBackColor = false;
            buttonChange.Click += new EventHandler(buttonChange_Click);

            buttonOK.Anchor = AnchorStyles.Bottom;
            buttonOK.BackColor = Color.WhiteSmoke;
            buttonOK.FlatStyle = FlatStyle.Popup;
            buttonOK.Location = new Point(79, 88);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 24);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = false;
            buttonOK.Click += new EventHandler(buttonOK_Click);

            buttonCancel.Anchor = AnchorStyles.Bottom;
            buttonCancel.BackColor = Color.WhiteSmoke;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Popup;
            buttonCancel.Location = new Point(191, 88);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 24);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = false;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);

            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSize = true;
            BackColor = Properties.Settings.Default.BackgroundColor;
            CancelButton = buttonCancel;
            ClientSize = new Size(340, 115);
            ControlBox = false;
            Controls.Add(buttonChange);
            Controls.Add(labelFeaturesFilePath);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FeaturesDialog";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Current Features File";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
