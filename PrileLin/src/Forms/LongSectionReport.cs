/*
 * Builds a read-only table of levels along the alignment from a set of cross sections. The
 * constructor keeps only sections that have a chainage, sorts them, adds the five columns and
 * fills the table for offset 0. The Update button parses the offset box and refills the table
 * through FillGrid, which takes each level from the section points and each grade from GradeLevel.
 * Save passes the grid as it stands to SectionResults.SaveGridAsCsv.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using BELMETO.Models;

namespace PrileLin.Forms
{
    /// <summary>
    /// A long section through a set of cross sections: for each section with a chainage, in
    /// chainage order, the section point nearest to a chosen offset across the section, its
    /// level, the alignment's grade level at that chainage and the difference between the two.
    /// Save writes the table as CSV.
    /// </summary>
    public class LongSectionReport : Form
    {
        private Label labelOffset;
        private TextBox entryOffset;
        private BELMETOButton buttonUpdate;
        private DataGridView gridLevels;
        private BELMETOButton buttonSave;
        private BELMETOButton buttonClose;

        /// <summary>
        /// A new filtered and sorted list, so the caller's list is left unchanged; the rows follow
        /// its chainage order.
        /// </summary>
        private readonly List<CrossSection> sections;
        /// <summary>
        /// May be null; GradeLevel then returns null and every grade and difference cell shows NA.
        /// </summary>
        private readonly Alignment alignment;

        public LongSectionReport(List<CrossSection> sections, Alignment alignment)
        {
            // Sections without a chainage (1e20) have no place on a long section.
            this.sections = sections.Where(section => section.Chainage != 1e20).OrderBy(section => section.Chainage).ToList();
            this.alignment = alignment;

            // The controls are created here, so their texts and the grid columns can only be set
            // after this call.
            InitializeComponent();
            Text = Program.Language["TT_0032"];
            labelOffset.Text = Program.Language["CO_OFFSET"] + ":";
            buttonSave.Text = Program.Language["MB_SAVE"];
            buttonClose.Text = Program.Language["MB_EXIT"];
            // The column order must match the order of the values passed to Rows.Add in FillGrid.
            gridLevels.Columns.Add("Chainage", Program.Language["CO_CHAINAGE"]);
            gridLevels.Columns.Add("Offset", Program.Language["CO_OFFSET"]);
            gridLevels.Columns.Add("Level", Program.Language["AI_0003"]);
            gridLevels.Columns.Add("Grade", "Grade Level");
            gridLevels.Columns.Add("Difference", "Difference");

            entryOffset.Text = ApplicationSettings.Window.GetDecimalString(0);
            FillGrid(0);
        }

        /// <summary>
        /// Section points are in section coordinates: X is the offset across the section, Y the
        /// level. A section without points, or an alignment without a grade there, gives NA.
        /// </summary>
        private void FillGrid(double offset)
        {
            // Clearing first makes each Update replace the table instead of appending to it.
            gridLevels.Rows.Clear();
            foreach (CrossSection section in sections)
            {
                string na = Program.Language.NA;
                string pointOffset = na, level = na, grade = na, difference = na;

                // OrderBy is stable, so on a tie the point listed first wins: for offset 2 with
                // points at X=1 and X=3, the point at X=1 is taken. A null or empty point list
                // gives null.
                SectionPoint nearest = section.CalculationPoints?.OrderBy(point => Math.Abs(point.X - offset)).FirstOrDefault();
                double? gradeLevel = GradeLevel(section.Chainage);
                if (nearest != null)
                {
                    pointOffset = ApplicationSettings.Window.GetDecimalString(nearest.X);
                    level = ApplicationSettings.Window.GetDecimalString(nearest.Y);
                }
                if (gradeLevel.HasValue)
                {
                    grade = ApplicationSettings.Window.GetDecimalString(gradeLevel.Value);
                    if (nearest != null)
                    {
                        // The difference is level minus grade, so it is positive when the point
                        // lies above grade: a level of 101.25 against a grade of 100.00 gives
                        // 1.25.
                        difference = ApplicationSettings.Window.GetDecimalString(nearest.Y - gradeLevel.Value);
                    }
                }

                gridLevels.Rows.Add(ApplicationSettings.Window.GetDecimalString(section.Chainage), pointOffset, level, grade, difference);
            }
        }

        private double? GradeLevel(double chainage)
        {
            try
            {
                // Null-conditional access gives null when there is no alignment or no vertical
                // alignment.
                return alignment?.Vertical?.GradeLevel(chainage);
            }
            catch
            {
                // A chainage outside the vertical alignment has no grade.
                return null;
            }
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // On a parse failure the grid keeps the rows from the last valid offset.
            if (!double.TryParse(entryOffset.Text, out double offset))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryOffset.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            FillGrid(offset);
        }

        /// <summary>Saves the grid as the section results do.</summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Writes the rows currently shown, which are those for the last offset that parsed.
            SectionResults.SaveGridAsCsv(gridLevels);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.labelOffset = new System.Windows.Forms.Label();
            this.entryOffset = new System.Windows.Forms.TextBox();
            this.buttonUpdate = new PrileLin.Controls.BELMETOButton();
            this.gridLevels = new System.Windows.Forms.DataGridView();
            this.buttonSave = new PrileLin.Controls.BELMETOButton();
            this.buttonClose = new PrileLin.Controls.BELMETOButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridLevels)).BeginInit();
            this.SuspendLayout();
            // 
            // labelOffset
            // 
            this.labelOffset.AutoSize = true;
            this.labelOffset.Location = new System.Drawing.Point(12, 15);
            this.labelOffset.Name = "labelOffset";
            this.labelOffset.TabIndex = 0;
            this.labelOffset.Text = "Offset:";
            // 
            // entryOffset
            // 
            this.entryOffset.Location = new System.Drawing.Point(80, 12);
            this.entryOffset.Name = "entryOffset";
            this.entryOffset.Size = new System.Drawing.Size(100, 20);
            this.entryOffset.TabIndex = 1;
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonUpdate.Location = new System.Drawing.Point(190, 9);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(75, 25);
            this.buttonUpdate.TabIndex = 2;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.UseVisualStyleBackColor = false;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // gridLevels
            // 
            this.gridLevels.AllowUserToAddRows = false;
            this.gridLevels.AllowUserToDeleteRows = false;
            this.gridLevels.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gridLevels.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridLevels.Location = new System.Drawing.Point(12, 42);
            this.gridLevels.Name = "gridLevels";
            this.gridLevels.ReadOnly = true;
            this.gridLevels.RowHeadersVisible = false;
            this.gridLevels.Size = new System.Drawing.Size(520, 360);
            this.gridLevels.TabIndex = 3;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Location = new System.Drawing.Point(376, 410);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 25);
            this.buttonSave.TabIndex = 4;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = false;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Location = new System.Drawing.Point(457, 410);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 25);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // LongSectionReport
            // 
            this.AcceptButton = this.buttonUpdate;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(544, 447);
            this.Controls.Add(this.labelOffset);
            this.Controls.Add(this.entryOffset);
            this.Controls.Add(this.buttonUpdate);
            this.Controls.Add(this.gridLevels);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonClose);
            this.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.MinimizeBox = false;
            this.Name = "LongSectionReport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Long Section";
            ((System.ComponentModel.ISupportInitialize)(this.gridLevels)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
