/*
 * The caller fills the dialog with PassInAlignments and PassInModels before showing it. The
 * alignments field keeps the same order as the rows of the ticked list, so a ticked row index
 * picks its Alignment directly. On OK, each ticked alignment is written to its own folder under
 * the project path, and that folder is named from its string name. The model list is only for
 * display, since nothing can be selected in it and nothing reads it back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using PrileLin.Controls;

namespace PrileLin.Forms
{
    /// <summary>
    /// Lists the alignments read from an imported file, with the models read from the same file,
    /// and saves the ticked alignments into the project's alignment strings
    /// (&lt;project&gt;//Alignment Strings//&lt;name&gt;//&lt;name&gt;.nst), where the alignment list of
    /// the main window finds them.
    /// </summary>
    public class AlignmentSelector : Form
    {
        private Label labelAlignments;
        private CheckedListBox listAlignments;
        private Label labelModels;
        private BELMETOListBox listModels;
        private BELMETOButton buttonOK;
        private BELMETOButton buttonCancel;

        /// <summary>
        /// Holds the same order as the rows of listAlignments, and buttonOK_Click relies on this to
        /// map a ticked index back to its Alignment.
        /// </summary>
        private List<Alignment> alignments = new List<Alignment>();

        public AlignmentSelector()
        {
            InitializeComponent();
            Text = "Alignments";
            labelAlignments.Text = "Alignments to save in the project:";
            labelModels.Text = "Models in the file:";
            buttonOK.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        /// <summary>
        /// Lists the alignments, all ticked.
        /// </summary>
        public void PassInAlignments(IEnumerable<Alignment> geometry)
        {
            // Null entries are dropped before the rows are added, so row i and alignments[i] still
            // match when the input holds nulls.
            alignments = geometry.Where(a => a != null).ToList();
            listAlignments.Items.Clear();
            foreach (Alignment alignment in alignments)
            {
                listAlignments.Items.Add(alignment.StringName, true);
            }
        }

        public void PassInModels(List<DTM> models)
        {
            listModels.Items.Clear();
            foreach (DTM model in models)
            {
                // A model without a name shows as an empty row.
                listModels.Items.Add(model.Name ?? "");
            }
        }

        /// <summary>
        /// Saves the ticked alignments. An existing file is replaced only when the user agrees;
        /// without a project nothing can be saved.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The project check runs only when something is ticked; with nothing ticked the dialog
            // closes with OK and writes nothing.
            if (listAlignments.CheckedIndices.Count > 0 && ApplicationSettings.Window.ProjectPath == null)
            {
                BELMETOMessageBox.Show("No project is open, so the alignments cannot be saved.", Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            foreach (int index in listAlignments.CheckedIndices)
            {
                Alignment alignment = alignments[index];
                // Each character that is invalid in a file name becomes a split point joined back
                // with an underscore, so "A/B:1" becomes "A_B_1"; a null name becomes empty.
                string name = string.Join("_", (alignment.StringName ?? "").Split(Path.GetInvalidFileNameChars()));
                if (name.Trim() == "")
                {
                    // A name that is empty or blank after cleaning falls back to its one-based
                    // row, so the third row becomes "Alignment 3". Two alignments whose names
                    // clean to the same text share one path, so the second meets the overwrite
                    // question.
                    name = "Alignment " + (index + 1);
                }
                string folderPath = ApplicationSettings.Window.ProjectPath + "//Alignment Strings//" + name + "//";
                string filePath = folderPath + name + ".nst";
                try
                {
                    if (File.Exists(filePath) && BELMETOMessageBox.Show(Program.Language["MB_0030"] + "\r\n\r\n" + filePath, Program.Language["MB_0031"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        // Declining the overwrite skips only this alignment, and the loop goes on
                        // with the rest.
                        continue;
                    }
                    Directory.CreateDirectory(folderPath);
                    alignment.SaveNST(filePath);
                }
                catch (Exception ex)
                {
                    // A failure is shown and the loop carries on, so one failed write does not
                    // stop the others, and the dialog still ends with OK.
                    BELMETOMessageBox.Show(ex.Message, Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            labelAlignments = new Label();
            listAlignments = new CheckedListBox();
            labelModels = new Label();
            listModels = new BELMETOListBox();
            buttonOK = new BELMETOButton();
            buttonCancel = new BELMETOButton();
            SuspendLayout();

            labelAlignments.AutoSize = true;
            labelAlignments.ForeColor = Properties.Settings.Default.TextColor;
            labelAlignments.Location = new Point(12, 12);
            labelAlignments.Name = "labelAlignments";

            listAlignments.CheckOnClick = true;
            listAlignments.Location = new Point(15, 32);
            listAlignments.Name = "listAlignments";
            listAlignments.Size = new Size(330, 124);
            listAlignments.TabIndex = 0;

            labelModels.AutoSize = true;
            labelModels.ForeColor = Properties.Settings.Default.TextColor;
            labelModels.Location = new Point(12, 165);
            labelModels.Name = "labelModels";

            listModels.Location = new Point(15, 185);
            listModels.Name = "listModels";
            listModels.SelectionMode = SelectionMode.None;
            listModels.Size = new Size(330, 69);
            listModels.TabIndex = 1;

            buttonOK.BackColor = Color.WhiteSmoke;
            buttonOK.FlatStyle = FlatStyle.Popup;
            buttonOK.Location = new Point(189, 268);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 24);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = false;
            buttonOK.Click += new EventHandler(buttonOK_Click);

            buttonCancel.BackColor = Color.WhiteSmoke;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Popup;
            buttonCancel.Location = new Point(270, 268);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 24);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = false;

            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Properties.Settings.Default.BackgroundColor;
            CancelButton = buttonCancel;
            ClientSize = new Size(360, 305);
            Controls.Add(labelAlignments);
            Controls.Add(listAlignments);
            Controls.Add(labelModels);
            Controls.Add(listModels);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AlignmentSelector";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
