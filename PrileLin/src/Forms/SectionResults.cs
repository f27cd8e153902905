/*
 * Shows a table of per-section results for a cross-section view and keeps the caller's selection
 * list in step with the check boxes. The constructor recalculates every section, seeds the check
 * list from the selection and builds the grid. Each check change edits the selection and rebuilds
 * the grid from scratch. Each offered result is a pair: the first item is the display title and
 * the second is the stored name. The whole pair is the key into a section's Results. Save hands
 * the grid to a shared CSV writer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Views;
using BELMETO.Models;

namespace PrileLin.Forms
{
    /// <summary>
    /// The tunnel results of every section of a cross-section view as a table: one row per
    /// section, one column per chosen result. The result type picks what is offered: the fit and
    /// centre values of a pillar wriggle survey, or the overbreak and clearance values, with the
    /// overbreak and underbreak totals. The chosen results are kept in the list given (the
    /// report settings' selection), by their fixed English names. Save writes the table as CSV.
    /// </summary>
    public class SectionResults : Form
    {
        private CheckedListBox listResults;
        private DataGridView gridResults;
        private Label labelTotals;
        private BELMETOButton buttonSave;
        private BELMETOButton buttonClose;

        private readonly CrossSectionView view;
        private readonly List<string> selected;
        private readonly bool overbreak;
        /// <summary>
        /// Fixed for the form's life; the check list's item indexes follow this list's order, which
        /// the check handler relies on to map an index back to a stored name.
        /// </summary>
        private readonly List<(string, string)> offered;

        /// <param name="view">The view whose sections are listed.</param>
        /// <param name="selected">English names of the results shown; edited in place.</param>
        /// <param name="resultType">A BELMETO.Maths.Geometry.GeometryResultType value.</param>
        public SectionResults(CrossSectionView view, List<string> selected, int resultType)
        {
            this.view = view;
            this.selected = selected;
            // Any result type other than overbreak gets the wriggle survey set.
            overbreak = resultType == (int)BELMETO.Maths.Geometry.GeometryResultType.OverbreakResults;

            InitializeComponent();
            Text = Program.Language[overbreak ? "MW_0065" : "MW_0064"];
            buttonSave.Text = Program.Language["MB_SAVE"];
            buttonClose.Text = Program.Language["MB_EXIT"];
            labelTotals.Visible = overbreak;

            offered = overbreak
                ? new List<(string, string)>
                {
                    view.Overbreak, view.Underbreak, view.MinClearance, view.MaxClearance,
                    view.MinClearanceAfterShift, view.MaxClearanceAfterShift,
                }
                : new List<(string, string)>
                {
                    view.AlignmentE, view.AlignmentN, view.AlignmentL, view.Cant,
                    view.TunnelCentreE, view.TunnelCentreN, view.TunnelCentreL,
                    view.CircleFitE, view.CircleFitN, view.CircleFitL, view.Radius,
                    view.CircleFitCentreX, view.CircleFitCentreY, view.CircleFitAxisOffsetX, view.CircleFitAxisOffsetY,
                    view.BestFitE, view.BestFitN, view.BestFitL, view.BestFitDX, view.BestFitDY,
                };

            // The results are worked out afresh, so they follow the current tunnel settings.
            foreach (CrossSection section in view.CrossSectionList)
            {
                view.CalculateSectionResults(section);
            }

            foreach (var result in offered)
            {
                // An item starts checked when its stored name is in the selection; names in the
                // selection that are not offered here stay in the list untouched.
                listResults.Items.Add(result.Item1, selected.Contains(result.Item2));
            }
            // Subscribed only after the items are added, so no event raised while seeding the
            // check marks reaches the handler, and setup does not edit the selection or rebuild
            // the grid.
            listResults.ItemCheck += listResults_ItemCheck;

            FillGrid();
        }

        /// <summary>
        /// Keeps the order of offered, not the order of checking, so the columns always appear in
        /// the same sequence.
        /// </summary>
        private List<(string, string)> Shown => offered.Where(result => selected.Contains(result.Item2)).ToList();

        private void FillGrid()
        {
            List<(string, string)> shown = Shown;

            // The grid is rebuilt wholly each time, so a result taken out of the selection leaves
            // no stale column or cells.
            gridResults.Rows.Clear();
            gridResults.Columns.Clear();
            gridResults.Columns.Add("Chainage", Program.Language["CO_CHAINAGE"]);
            foreach (var result in shown)
            {
                // The column name is the stored name, while the header is the display title, which
                // is what the CSV export writes.
                gridResults.Columns.Add(result.Item2, result.Item1);
            }

            foreach (CrossSection section in view.CrossSectionList)
            {
                // A chainage equal to 1e20 is shown as NA rather than as a number.
                var row = new List<string>
                {
                    section.Chainage == 1e20 ? Program.Language.NA : ApplicationSettings.Window.GetDecimalString(section.Chainage)
                };
                foreach (var result in shown)
                {
                    // A section with no Results, or without this pair, shows NA in that cell.
                    row.Add(section.Results != null && section.Results.TryGetValue(result, out string value) ? value : Program.Language.NA);
                }
                gridResults.Rows.Add(row.ToArray());
            }

            if (overbreak)
            {
                // The totals cover every section whether or not the overbreak and underbreak
                // columns are checked.
                labelTotals.Text = view.TotalOverbreak.Item1 + ": " + ApplicationSettings.Window.GetDecimalString(Total(view.Overbreak))
                    + "    " + view.TotalUnderbreak.Item1 + ": " + ApplicationSettings.Window.GetDecimalString(Total(view.Underbreak));
            }
        }

        /// <summary>The sum of one result over all sections; sections without it add nothing.</summary>
        private double Total((string, string) result)
        {
            double total = 0;
            foreach (CrossSection section in view.CrossSectionList)
            {
                // Parsing uses the current culture, and a text that does not parse, such as NA, is
                // skipped: for the values "1.5", NA and "2" the total is 3.5.
                if (section.Results != null && section.Results.TryGetValue(result, out string text) && double.TryParse(text, out double value))
                {
                    total += value;
                }
            }
            return total;
        }

        private void listResults_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            string name = offered[e.Index].Item2;
            // Removing first and adding back only on Checked keeps each name in the list at most
            // once, however often a box is toggled.
            selected.Remove(name);
            if (e.NewValue == CheckState.Checked)
            {
                selected.Add(name);
            }
            // ItemCheck comes before the box changes; the grid reads the list, which is already set.
            FillGrid();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveGridAsCsv(gridResults);
        }

        /// <summary>
        /// Asks for a file and writes the grid to it: one header line with the column titles, then
        /// one line per row. The long-section report saves its grid the same way.
        /// </summary>
        internal static void SaveGridAsCsv(DataGridView grid)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "Comma Separated Values (*.csv)|*.csv";
                // Falls back from the export path to the project path, then to no starting folder.
                dlg.InitialDirectory = ApplicationSettings.Window.ExportPath ?? ApplicationSettings.Window.ProjectPath ?? "";
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The header uses HeaderText, so it holds the display titles rather than the
                // stored names.
                var lines = new List<string>
                {
                    string.Join(",", grid.Columns.Cast<DataGridViewColumn>().Select(column => column.HeaderText))
                };
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Each cell is turned into text with the current culture; a null value becomes
                    // an empty field.
                    lines.Add(string.Join(",", row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value, CultureInfo.CurrentCulture))));
                }
                // Any existing file of that name is overwritten.
                File.WriteAllLines(dlg.FileName, lines);
            }
            // Reached only after the file is written, because cancelling the dialog returns before
            // it.
            BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK);
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The grid has no new-row line, so Rows holds only section rows and the export writes no
        /// blank trailing line. The close button is also the form's cancel button, so Escape closes
        /// the form as well.
        /// </summary>
        private void InitializeComponent()
        {
            this.listResults = new System.Windows.Forms.CheckedListBox();
            this.gridResults = new System.Windows.Forms.DataGridView();
            this.labelTotals = new System.Windows.Forms.Label();
            this.buttonSave = new PrileLin.Controls.BELMETOButton();
            this.buttonClose = new PrileLin.Controls.BELMETOButton();
            ((System.ComponentModel.ISupportInitialize)(this.gridResults)).BeginInit();
            this.SuspendLayout();
            // 
            // listResults
            // 
            this.listResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.listResults.CheckOnClick = true;
            this.listResults.IntegralHeight = false;
            this.listResults.Location = new System.Drawing.Point(12, 12);
            this.listResults.Name = "listResults";
            this.listResults.Size = new System.Drawing.Size(190, 400);
            this.listResults.TabIndex = 0;
            // 
            // gridResults
            // 
            this.gridResults.AllowUserToAddRows = false;
            this.gridResults.AllowUserToDeleteRows = false;
            this.gridResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.gridResults.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.gridResults.Location = new System.Drawing.Point(210, 12);
            this.gridResults.Name = "gridResults";
            this.gridResults.ReadOnly = true;
            this.gridResults.RowHeadersVisible = false;
            this.gridResults.Size = new System.Drawing.Size(560, 400);
            this.gridResults.TabIndex = 1;
            // 
            // labelTotals
            // 
            this.labelTotals.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTotals.AutoSize = true;
            this.labelTotals.Location = new System.Drawing.Point(210, 425);
            this.labelTotals.Name = "labelTotals";
            this.labelTotals.TabIndex = 2;
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSave.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSave.Location = new System.Drawing.Point(614, 420);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 25);
            this.buttonSave.TabIndex = 3;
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
            this.buttonClose.Location = new System.Drawing.Point(695, 420);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 25);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // SectionResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(782, 457);
            this.Controls.Add(this.listResults);
            this.Controls.Add(this.gridResults);
            this.Controls.Add(this.labelTotals);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonClose);
            this.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.MinimizeBox = false;
            this.Name = "SectionResults";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tunnel Results";
            ((System.ComponentModel.ISupportInitialize)(this.gridResults)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
