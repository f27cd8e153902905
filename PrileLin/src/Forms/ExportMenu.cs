/*
 * Dialog for choosing what to export: line features, point features and selected points.
 * Constructors seed the public fields, SetupExport copies them into the check boxes, and the
 * Export handler copies the boxes back and clears Cancelled before closing. When
 * Program.GetPointCloud returns false, the line and point boxes are greyed out, disabled, and
 * given a licence tooltip and a click message.
 */
using PrileLin.Controls;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrileLin.Forms
{
    public partial class ExportMenu : Form
    {
        /// <summary>
        /// The caller reads these after the dialog closes. The Cancel button, Escape through
        /// CancelButton, or closing through the control box leaves Cancelled true.
        /// </summary>
        public bool ExportLines;
        public bool ExportSelected;
        public bool ExportPoints;
        public bool Cancelled;

        /// <summary>
        /// The fields keep their defaults here, so every box starts unchecked and Cancelled starts
        /// false. With no control box, the dialog is left through Export, Cancel or Escape.
        /// </summary>
        public ExportMenu()
        {
            InitializeComponent();
            ControlBox = false;
            SetupText();
            SetupExport();
        }

        /// <summary>
        /// Seeds the line and selected-point choices, while ExportPoints stays false. Cancelled is
        /// preset to true, so closing through the control box without pressing either button reads
        /// as a cancel.
        /// </summary>
        public ExportMenu(bool lines, bool selected)
        {
            InitializeComponent();
            SetupText();
            ExportLines = lines;
            ExportSelected = selected;
            Cancelled = true;
            SetupExport();
        }

        private void SetupText()
        {
            Text = Program.Language["MW_0008"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
            buttonExport.Text = Program.Language["MW_0008"];
        }

        /// <summary>
        /// Needs the fields set first, because the last three assignments load the boxes from them.
        /// </summary>
        public void SetupExport()
        {
            if (!Program.GetPointCloud())
            {
                checkExportLines.Checked = false;
                checkExportLines.Enabled = false;
                checkExportLines.Click += (s, e) =>
                {
                    BELMETOMessageBox.Show(Program.Language.PrileLinLicence, Program.Language.InvalidLicence,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                };
                checkExportLines.ForeColor = Color.LightGray;

                checkExportPoints.Checked = false;
                checkExportPoints.Enabled = false;
                checkExportPoints.Click += (s, e) =>
                {
                    BELMETOMessageBox.Show(Program.Language.PrileLinLicence, Program.Language.InvalidLicence,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                };
                checkExportPoints.ForeColor = Color.LightGray;

                // The same licence text appears on hover over both restricted boxes.
                ToolTip toolTip = new ToolTip();
                toolTip.SetToolTip(checkExportLines, Program.Language.PrileLinLicence);
                toolTip.SetToolTip(checkExportPoints, Program.Language.PrileLinLicence);
            }

            checkExportLines.Checked = ExportLines;
            checkExportSelectedPoints.Checked = ExportSelected;
            checkExportPoints.Checked = ExportPoints;
        }

        /// <summary>
        /// Each field takes the state its box had when Export was pressed.
        /// </summary>
        private void buttonExport_Click(object sender, System.EventArgs e)
        {
            if (checkExportLines.Checked) { ExportLines = true; }
            else { ExportLines = false; }

            if (checkExportSelectedPoints.Checked) { ExportSelected = true; }
            else { ExportSelected = false; }

            if (checkExportPoints.Checked) { ExportPoints = true; }
            else { ExportPoints = false; }

            Cancelled = false;

            Close();
        }

        /// <summary>
        /// The button also carries DialogResult.Cancel, so ShowDialog returns Cancel alongside
        /// Cancelled being true.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Cancelled = true;
            Close();
        }
    }
}
