/*
 * Fills the SectionReport dialog's controls from a report settings object for three report kinds
 * (tunnel sections, point-cloud sections and point-cloud tunnel sections), and handles the
 * dialog's buttons, check boxes and preview mouse input. Each Setup…Report method clears the
 * loaded flag and copies settings into controls. It builds the column and result choice lists as
 * (label, key) pairs, whose keys are matched against the saved selections, and computes section
 * data where results are shown. It then runs the shared helpers (text styles, scale, notes,
 * printer list, margins, layers) and redraws once with loaded set. The change handlers write
 * control state back into settings and redraw, and OK publishes the settings and the best-fit
 * choice to ApplicationSettings. Preview zoom is kept in the double unCappedZoom, clamped to
 * 10–800 percent, so repeated small steps are not lost to integer rounding.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using PrileLin.Services;
using PdfSharpCore.Forms;
using PdfSharpCore.Pdf;
using PdfSharpCore.Drawing;
using MigraDocCore.Rendering;

namespace PrileLin.Forms
{
    public partial class SectionReport : Form, ISetup
    {

        /// <summary>
        /// Prepares the dialog for a tunnel section report: plan, results, table and column choices
        /// and the best-fit options are all shown, and each cross section gets its data and results
        /// computed before the layers are set up and the preview is drawn.
        /// </summary>
        private void SetupTunnelSectionReport() 
        {
            // loaded stays false while the controls are filled, which can fire their change
            // handlers, and the preview is redrawn once at the end after it is set true.
            loaded = false;

            comboPaperSize.SelectedIndex = GetIndexFromPaperSize(settings.PaperSize);

            if (settings.Orientation == ReportOrientation.Landscape)
                radioLandscape.Checked = true;
            else
                radioPortrait.Checked = true;

            checkAlignmentAxis.Checked = settings.AlignmentAxisOnSection;
            // The alignment-axis option is shown only when there is at least one section and the
            // first section's chainage differs from 1e20; only the first section is tested.
            if (crossSections.Count >= 1 && crossSections.First().Chainage != 1e20)
                checkAlignmentAxis.Visible = true;
            else
                checkAlignmentAxis.Visible = false;

            checkShowPlan.Checked = settings.ShowPlan;
            checkShowResults.Checked = settings.ShowResults;
            checkShowPlan.Visible = true;
            checkShowResults.Visible = true;

            numericPlotsAcross.Value = settings.PlotsAcross;
            numericPlotsDown.Value = settings.PlotsDown;
            entryGapAcross.Text = settings.GapAcross.ToString();
            entryGapDown.Text = settings.GapDown.ToString();

            radioShowBars.Visible = false;
            radioShowTables.Visible = true;
            radioNoTables.Visible = true;
            if (settings.ShowReportType == ShowReportType.ShowTables)
                radioShowTables.Checked = true;
            else
                radioNoTables.Checked = true;

            // Each entry pairs a label shown in listBoxColumns (Item1) with a key (Item2) that is
            // looked up in settings.SelectedColumns, so list order and list-box index stay the
            // same.
            columnsList.Clear();
            columnsList = new List<(string, string)>
            {
                SectionView.Easting,
                SectionView.Northing,
                SectionView.Offset,
                SectionView.Level,
                SectionView.ColName,
                SectionView.ActualChaiange,
                SectionView.SlopeChainage,
                SectionView.CrossFall,
                SectionView.DX,
                SectionView.DY,
                SectionView.Clearance,
                SectionView.NewClearance,
                SectionView.BestFitCircleClearance
            };
            listBoxColumns.Items.Clear();
            // Index i of the list box matches index i of columnsList, so SetSelected(i, …) marks
            // exactly the columns whose keys were saved as selected.
            for (int i = 0; i < columnsList.Count; i++)
            {
                listBoxColumns.Items.Add(columnsList[i].Item1);
                listBoxColumns.SetSelected(i, settings.SelectedColumns.Contains(columnsList[i].Item2));
            }
            // The column group is only made visible here, never hidden, when tables are chosen.
            if (radioShowTables.Checked)
                groupColumns.Visible = true;

            checkShowFooter.Checked = settings.ShowFooter;
            checkShowHeader.Checked = settings.ShowHeader;


            checkBoxShowClearances.Visible = true;
            radioBestFitCircle.Visible = true;
            radioBestFitPoints.Visible = true;
            checkBoxShowClearances.Checked = settings.ShowClearances;
            // The handlers are detached so that checking a radio button from the stored best-fit
            // method does not run them; the matching results list is built directly below instead.
            radioBestFitCircle.CheckedChanged -= radioBestFitCircle_CheckedChanged;
            radioBestFitPoints.CheckedChanged -= radioBestFitPoints_CheckedChanged;
            radioNoBestFit.CheckedChanged -= radioNoBestFit_CheckedChanged;
            // The choice comes from the global tunnel setting, not from the report settings, and
            // any value other than circle or point fitting selects no best fit.
            if (ApplicationSettings.Tunnel.BestFitMethod == (int)BestFitOption.CircleFitting)
                radioBestFitCircle.Checked = true;
            else if (ApplicationSettings.Tunnel.BestFitMethod == (int)BestFitOption.PointFitting)
                radioBestFitPoints.Checked = true;
            else
                radioNoBestFit.Checked = true;
            checkShowResults.Checked = settings.ShowResults;

            resultsList.Clear();
            // Exactly one branch runs because one radio button was checked just above; each branch
            // picks the result items that make sense for that best-fit method.
            if (radioBestFitCircle.Checked)
            {
                resultsList = new List<(string, string)>
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,
                    SectionView.CircleFitCentreX,
                    SectionView.CircleFitCentreY,
                    SectionView.Radius,
                    SectionView.CircleFitE,
                    SectionView.CircleFitN,
                    SectionView.CircleFitL,
                    SectionView.MinClearanceAfterShift,
                    SectionView.MaxClearanceAfterShift,
                    SectionView.Overbreak,
                    SectionView.Underbreak,
                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL,
                    SectionView.CircleFitAxisOffsetX,
                    SectionView.CircleFitAxisOffsetY,
                    SectionView.TunnelCentreE,
                    SectionView.TunnelCentreN,
                    SectionView.TunnelCentreL,
                    SectionView.Cant
                };
            }
            else if (radioBestFitPoints.Checked)
            {
                resultsList = new List<(string, string)>
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,
                    SectionView.BestFitDX,
                    SectionView.BestFitDY,
                    SectionView.BestFitE,
                    SectionView.BestFitN,
                    SectionView.BestFitL,
                    SectionView.MinClearanceAfterShift,
                    SectionView.MaxClearanceAfterShift,
                    SectionView.Overbreak,
                    SectionView.Underbreak,
                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL
                };
            }
            else if (radioNoBestFit.Checked)
            {
                resultsList = new List<(string, string)>
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,
                    SectionView.Overbreak,
                    SectionView.Underbreak,
                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL,
                    SectionView.TunnelCentreE,
                    SectionView.TunnelCentreN,
                    SectionView.TunnelCentreL,
                    SectionView.Cant
                };
            }
            // Handlers are attached again only after the selection and results list are settled,
            // so later user clicks are handled normally.
            radioBestFitCircle.CheckedChanged += radioBestFitCircle_CheckedChanged;
            radioBestFitPoints.CheckedChanged += radioBestFitPoints_CheckedChanged;
            radioNoBestFit.CheckedChanged += radioNoBestFit_CheckedChanged;

            listBoxResults.Items.Clear();
            // As with the columns, list-box index i matches resultsList[i], and an item is
            // preselected when its key is in settings.SelectedReportResults.
            for (int i = 0; i < resultsList.Count; i++)
            {
                listBoxResults.Items.Add(resultsList[i].Item1);
                listBoxResults.SetSelected(i, settings.SelectedReportResults.Contains(resultsList[i].Item2));
            }
            groupResults.Visible = true;

            // Each section's data is computed before its results, and all sections are processed
            // before the layers are set up and the report is drawn.
            foreach (CrossSection cs in crossSections)
            {
                SectionView.CalculateSectionData(cs);
                SectionView.CalculateSectionResults(cs);
            }

            GenerateTextStyles();
            SetupNotes();
            SetupPrinter();
            SetupMargin();
            // FirstOrDefault passes null when there are no cross sections.
            SetupTunnelLayers(crossSections.FirstOrDefault());

            loaded = true;
            RedrawDocument();
            
        }

        /// <summary>
        /// Prepares the dialog for a plain point-cloud section report: table, column, result, plan
        /// and best-fit controls are hidden, both choice lists are emptied, and no section data or
        /// results are computed before drawing.
        /// </summary>
        private void SetupPointCloudSectionReport()
        {
            loaded = false;

            comboPaperSize.SelectedIndex = GetIndexFromPaperSize(settings.PaperSize);

            if (settings.Orientation == ReportOrientation.Landscape)
                radioLandscape.Checked = true;
            else
                radioPortrait.Checked = true;

            checkAlignmentAxis.Checked = settings.AlignmentAxisOnSection;
            if (crossSections.Count >= 1 && crossSections.First().Chainage != 1e20)
                checkAlignmentAxis.Visible = true;
            else
                checkAlignmentAxis.Visible = false;

            checkShowResults.Visible = false;
            checkShowPlan.Visible = false;
            checkAlignmentAxis.Visible = false;

            numericPlotsAcross.Value = settings.PlotsAcross;
            numericPlotsDown.Value = settings.PlotsDown;
            entryGapAcross.Text = settings.GapAcross.ToString();
            entryGapDown.Text = settings.GapDown.ToString();

            radioShowBars.Visible = false;
            radioShowTables.Visible = false;
            radioNoTables.Visible = false;

            checkShowFooter.Checked = settings.ShowFooter;
            checkShowHeader.Checked = settings.ShowHeader;


            checkBoxShowClearances.Visible = false;
            radioBestFitCircle.Visible = false;
            radioBestFitPoints.Visible = false;
            groupColumns.Visible = false;
            groupResults.Visible = false;
            // Emptying both lists leaves no columns or results to report for this kind.
            columnsList.Clear();
            resultsList.Clear();

            GenerateTextStyles();
            // Unlike the tunnel report, the scale controls are set from the first section here.
            SetupScale();
            SetupNotes();
            SetupPrinter();
            SetupMargin();
            SetupLayers(crossSections.FirstOrDefault());

            loaded = true;
            RedrawDocument();
            
        }

        /// <summary>
        /// Prepares the dialog for a point-cloud tunnel report: like the tunnel report it offers
        /// best fit and results, but it hides the column group and table choices and also sets the
        /// scale.
        /// </summary>
        private void SetupPointCloudTunnelSectionReport()
        {
            loaded = false;

            comboPaperSize.SelectedIndex = GetIndexFromPaperSize(settings.PaperSize);

            if (settings.Orientation == ReportOrientation.Landscape)
                radioLandscape.Checked = true;
            else
                radioPortrait.Checked = true;

            checkAlignmentAxis.Checked = settings.AlignmentAxisOnSection;
            if (crossSections.Count >= 1 && crossSections.First().Chainage != 1e20)
                checkAlignmentAxis.Visible = true;
            else
                checkAlignmentAxis.Visible = false;

            checkShowResults.Visible = true;
            checkShowPlan.Visible = false;
            checkAlignmentAxis.Visible = false;

            numericPlotsAcross.Value = settings.PlotsAcross;
            numericPlotsDown.Value = settings.PlotsDown;
            entryGapAcross.Text = settings.GapAcross.ToString();
            entryGapDown.Text = settings.GapDown.ToString();

            radioShowBars.Visible = false;
            radioShowTables.Visible = false;
            radioNoTables.Visible = false;

            checkShowFooter.Checked = settings.ShowFooter;
            checkShowHeader.Checked = settings.ShowHeader;

            checkBoxShowClearances.Visible = true;
            radioBestFitCircle.Visible = true;
            radioBestFitPoints.Visible = true;
            checkBoxShowClearances.Checked = settings.ShowClearances;
            // Detached so that restoring the saved best-fit method does not run the radio
            // handlers; the results list is built here instead.
            radioBestFitCircle.CheckedChanged -= radioBestFitCircle_CheckedChanged;
            radioBestFitPoints.CheckedChanged -= radioBestFitPoints_CheckedChanged;
            radioNoBestFit.CheckedChanged -= radioNoBestFit_CheckedChanged;
            if (ApplicationSettings.Tunnel.BestFitMethod == (int)BestFitOption.CircleFitting)
                radioBestFitCircle.Checked = true;
            else if (ApplicationSettings.Tunnel.BestFitMethod == (int)BestFitOption.PointFitting)
                radioBestFitPoints.Checked = true;
            else
                radioNoBestFit.Checked = true;

            // Columns do not apply to this report kind, so only the results group is offered.
            groupColumns.Visible = false;
            checkShowResults.Checked = settings.ShowResults;

            resultsList.Clear();
            // One radio button is guaranteed to be checked by the block above, so exactly one
            // results list is built.
            if (radioBestFitCircle.Checked)
            {
                resultsList = new List<(string, string)>
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,
                    SectionView.CircleFitCentreX,
                    SectionView.CircleFitCentreY,
                    SectionView.Radius,
                    SectionView.CircleFitE,
                    SectionView.CircleFitN,
                    SectionView.CircleFitL,
                    SectionView.MinClearanceAfterShift,
                    SectionView.MaxClearanceAfterShift,
                    SectionView.Overbreak,
                    SectionView.Underbreak,
                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL,
                    SectionView.CircleFitAxisOffsetX,
                    SectionView.CircleFitAxisOffsetY,
                    SectionView.TunnelCentreE,
                    SectionView.TunnelCentreN,
                    SectionView.TunnelCentreL
                };
            }
            else if (radioBestFitPoints.Checked)
            {
                resultsList = new List<(string, string)>
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,
                    SectionView.BestFitDX,
                    SectionView.BestFitDY,
                    SectionView.BestFitE,
                    SectionView.BestFitN,
                    SectionView.BestFitL,
                    SectionView.MinClearanceAfterShift,
                    SectionView.MaxClearanceAfterShift,
                    SectionView.Overbreak,
                    SectionView.Underbreak,
                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL
                };
            }
            else if (radioNoBestFit.Checked)
            {
                resultsList = new List<(string, string)>
                {
                    SectionView.MinClearance,
                    SectionView.MaxClearance,
                    SectionView.Overbreak,
                    SectionView.Underbreak,
                    SectionView.AlignmentE,
                    SectionView.AlignmentN,
                    SectionView.AlignmentL,
                    SectionView.TunnelCentreE,
                    SectionView.TunnelCentreN,
                    SectionView.TunnelCentreL,
                    SectionView.Cant
                };
            }
            radioBestFitCircle.CheckedChanged += radioBestFitCircle_CheckedChanged;
            radioBestFitPoints.CheckedChanged += radioBestFitPoints_CheckedChanged;
            radioNoBestFit.CheckedChanged += radioNoBestFit_CheckedChanged;

            // Detaching this handler keeps the SetSelected calls in the loop from running it for
            // each restored selection.
            listBoxResults.SelectedIndexChanged -= listBoxResults_SelectedIndexChanged;
            listBoxResults.Items.Clear();
            for (int i = 0; i < resultsList.Count; i++)
            {
                listBoxResults.Items.Add(resultsList[i].Item1);
                listBoxResults.SetSelected(i, settings.SelectedReportResults.Contains(resultsList[i].Item2));
            }
            listBoxResults.SelectedIndexChanged += listBoxResults_SelectedIndexChanged;
            groupResults.Visible = true;

            // Section data is computed before results for every section so the results list has
            // values to show when the preview is drawn.
            foreach (CrossSection cs in crossSections)
            {
                SectionView.CalculateSectionData(cs);
                SectionView.CalculateSectionResults(cs);
            }

            GenerateTextStyles();
            SetupScale();
            SetupNotes();
            SetupPrinter();
            SetupMargin();
            SetupTunnelLayers(crossSections.FirstOrDefault());

            loaded = true;
            RedrawDocument();

        }

        /// <summary>
        /// Both scales are taken from the first cross section; with no sections the scale controls
        /// keep their current values.
        /// </summary>
        private void SetupScale()
        {
            if (crossSections.Count > 0)
            {
                CrossSection cs = crossSections.First();
                UpdateHScale(cs.CurScaleX);
                UpdateVScale(cs.CurScaleY);
            }
        }

        /// <summary>
        /// PictureBoxNotes and PictureBoxNoteTypes are parallel lists: entry i of one goes with
        /// entry i of the other, and both always get five slots, empty text with type Note.
        /// </summary>
        private void SetupNotes()
        {
            PictureBoxNotes.Clear();
            PictureBoxNoteTypes.Clear();
            for (int i = 0; i < 5; i++)
            {
                PictureBoxNotes.Add("");
                PictureBoxNoteTypes.Add(NoteType.Note);
            }
        }

        /// <summary>
        /// All four margin combos are reset to their first entry rather than restored from
        /// settings.
        /// </summary>
        private void SetupMargin()
        {
            comboMarginLeft.SelectedIndex = 0;
            comboMarginRight.SelectedIndex = 0;
            comboMarginTop.SelectedIndex = 0;
            comboMarginBot.SelectedIndex = 0;
        }

        /// <summary>
        /// Rebuilds the four named fonts used when drawing the report, and sets the colour swatches
        /// and show check boxes to match settings.
        /// </summary>
        private void GenerateTextStyles()
        {
            // Generate a style item for view fonts
            TextStyles.Clear();

            // The keys "String", "Scale", "Data" and "Title Block" are how these fonts are looked
            // up, and clearing first means a repeated call starts from an empty collection.
            TextStyles.Add("String", new Font(settings.StringFont.Name, (float)settings.StringFont.Size));
            TextStyles.Add("Scale", new Font(settings.ScaleFont.Name, (float)settings.ScaleFont.Size));
            TextStyles.Add("Data", new Font(settings.DataFont.Name, (float)settings.DataFont.Size));
            TextStyles.Add("Title Block", new Font(settings.TitleBlockFont.Name, (float)settings.TitleBlockFont.Size));

            // Only red, green and blue are copied, so each swatch is shown fully opaque.
            colorString.BackColor = Color.FromArgb((int)settings.StringFont.Color.R, (int)settings.StringFont.Color.G, (int)settings.StringFont.Color.B);
            colorScale.BackColor = Color.FromArgb((int)settings.ScaleFont.Color.R, (int)settings.ScaleFont.Color.G, (int)settings.ScaleFont.Color.B);
            colorData.BackColor = Color.FromArgb((int)settings.DataFont.Color.R, (int)settings.DataFont.Color.G, (int)settings.DataFont.Color.B);
            colorTitleBlock.BackColor = Color.FromArgb((int)settings.TitleBlockFont.Color.R, (int)settings.TitleBlockFont.Color.G, (int)settings.TitleBlockFont.Color.B);

            checkString.Checked = settings.ShowString;
            checkScale.Checked = settings.ShowScale;
            checkData.Checked = settings.ShowData;
            checkTitleBlock.Checked = settings.ShowTitleBlock;
        }

        /// <summary>
        /// The PDF entry is always first and selected by default, which is what buttonPrint_Click
        /// compares against to choose between saving and printing.
        /// </summary>
        private void SetupPrinter()
        {
            comboPrinters.Items.Clear();
            comboPrinters.Items.Add(saveAsPDF);
            foreach (var printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                comboPrinters.Items.Add(printer);
            }
            comboPrinters.SelectedIndex = 0;
        }

        /// <summary>
        /// Fills listBoxChainages with every section whose chainage differs from 1e20 and
        /// comboChainage with only those of them marked for printing, so a combo index does not
        /// match the list-box index when some sections are not printed.
        /// </summary>
        private void SetupChainages()
        {
            // Handlers are detached while the lists are cleared and refilled so the Clear, Add and
            // SetSelected calls do not trigger them.
            listBoxChainages.SelectedIndexChanged -= listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;

            comboChainage.Items.Clear();
            listBoxChainages.Items.Clear();
            foreach (CrossSection cs in crossSections)
            {
                if (cs.Chainage != 1e20)
                {
                    // The index is taken before Add so it points at the item just added, which
                    // SetSelected then marks when the section is printed.
                    int index = listBoxChainages.Items.Count;
                    listBoxChainages.Items.Add(ApplicationSettings.Window.GetDecimalString(cs.Chainage));
                    if (cs.Print)
                    {
                        listBoxChainages.SetSelected(index, true);
                        comboChainage.Items.Add(ApplicationSettings.Window.GetDecimalString(cs.Chainage));
                    }
                }
            }

            listBoxChainages.SelectedIndexChanged += listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;

            // The chainage group is hidden when no section passed the chainage test.
            if (listBoxChainages.Items.Count <= 0)
                groupChainage.Visible = false;
   
            if (comboChainage.Items.Count <= 0)
            {
                comboChainage.Visible = false;
                LabelCH.Visible = false;
            }
            else
            {
                comboChainage.Visible = true;
                LabelCH.Visible = true;
                // Selecting the first chainage happens after the handler is attached again, so
                // comboChainage_SelectedIndexChanged does run for this selection.
                comboChainage.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Enables the previous and next page buttons from the current chainage position, with
        /// PlotsAcross × PlotsDown plots per page.
        /// </summary>
        private void SetupPages()
        {
            if (comboChainage.Items.Count <= 0)
            {
                // With no chainages both buttons are disabled; the block below then does nothing
                // because SelectedIndex is -1.
                buttonNextPage.Enabled = false;
                buttonPrevPage.Enabled = false;
            }

            if (comboChainage.SelectedIndex != -1)
            {
                int curIndex = comboChainage.SelectedIndex;
                int itemSize = comboChainage.Items.Count;
                int numPerPage = (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value;

                // Ceiling division: 7 chainages at 2 × 2 plots gives (7 + 3) / 4 = 2 pages, and
                // selected index 5 gives page 5 / 4 + 1 = 2, so Previous is enabled and Next is
                // disabled.
                int totalPage = (itemSize + numPerPage - 1) / numPerPage;
                int curPage = (curIndex / numPerPage) + 1;

                if (curPage > 1)
                    buttonPrevPage.Enabled = true;
                else
                    buttonPrevPage.Enabled = false;

                if (curPage < totalPage)
                    buttonNextPage.Enabled = true;
                else
                    buttonNextPage.Enabled = false;
            }
        }

        /// <summary>
        /// Commits the dialog: the edited report settings become the application's report settings
        /// and the best-fit radio choice is written to the global tunnel setting, which the setup
        /// methods read on the next opening.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            ApplicationSettings.Report = settings.Copy();

            // Refresh tunnel best fit method for trigger if setting are changed
            ApplicationSettings.Tunnel.BestFitMethod = radioBestFitCircle.Checked ? (int)BestFitOption.CircleFitting : radioBestFitPoints.Checked ? (int)BestFitOption.PointFitting : BestFitMethod.None;

            DialogResult = DialogResult.OK;
            // Runs after DialogResult is set, so the section view is set up again with the newly
            // stored settings.
            SectionView.SetupMode();
        }

        /// <summary>
        /// Cancel writes nothing back to ApplicationSettings in this method and redraws the current
        /// section in the section view.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            SectionView.DrawSection(SectionView.SectionScene.CurrentSection);
        }
        private void buttonPrint_Click(object sender, EventArgs e)
        {         
            // The selected printer's text is compared with saveAsPDF, the first entry added in
            // SetupPrinter; any other entry is an installed printer name.
            if (comboPrinters.SelectedItem.ToString() == saveAsPDF)
            {
                SaveAsPDF();
            }
            else
            {
                PrintToPrinter();
            }     
        }

        /// <summary>
        /// One handler for the four text check boxes: it reads all four each time, so settings
        /// match every box whichever one changed.
        /// </summary>
        private void checkText_CheckedChanged(object sender, EventArgs e)
        {
            settings.ShowTitleBlock = checkTitleBlock.Checked;
            settings.ShowData = checkData.Checked;
            settings.ShowScale = checkScale.Checked;
            settings.ShowString = checkString.Checked;
            RedrawDocument();
        }

        /// <summary>
        /// Ctrl + wheel zooms the preview; a plain wheel scrolls it vertically by a step that grows
        /// with the zoom.
        /// </summary>
        private void ReportPreview_MouseWheel(object sender, MouseEventArgs e)
        {
            if (ModifierKeys == Keys.Control)
            {
                // One notch is one MouseWheelScrollDelta; a smaller delta gives 0 notches, which
                // falls to the else branch with exponent 0 and leaves the zoom unchanged.
                int notches = e.Delta / SystemInformation.MouseWheelScrollDelta;

                // Each notch scales by 1.01⁴ ≈ 1.0406 in or 0.99⁴ ≈ 0.9606 out: one notch in from
                // 100 gives about 104.06, shown as 104 percent.
                if (notches > 0)
                    unCappedZoom *= Math.Pow(1.01f, Math.Abs(notches * 4));
                else
                    unCappedZoom *= Math.Pow(0.99f, Math.Abs(notches * 4));

                // The double is clamped to 10–800 before being truncated into the viewer's integer
                // percent.
                if (unCappedZoom < 10) unCappedZoom = 10.0;
                else if (unCappedZoom > 800) unCappedZoom = 800;

                ReportViewer.ZoomPercent = (int)unCappedZoom;
            }
            else
            {
                // The scroll step is 20 at 100 percent zoom and 40 at 300 percent, so deeper zoom
                // moves faster.
                int dy = (int)(10.0 * ((unCappedZoom + 100.0) / 100.0));
                // A maximum of 0 means there is nothing to scroll.
                if (ReportViewer.VScrollBar.Maximum == 0) return; 
                if (e.Delta < 0)
                {
                    // Scrolling down stops at Maximum − Height, and scrolling up stops at Minimum.
                    if (ReportViewer.VScrollBar.Value + dy <= (ReportViewer.VScrollBar.Maximum - ReportViewer.VScrollBar.Height))
                        ReportViewer.VScrollBar.Value += dy;
                    else
                        ReportViewer.VScrollBar.Value = ReportViewer.VScrollBar.Maximum - ReportViewer.VScrollBar.Height;
                }
                else
                {
                    if (ReportViewer.VScrollBar.Value - dy >= ReportViewer.VScrollBar.Minimum)
                        ReportViewer.VScrollBar.Value -= dy;
                    else
                        ReportViewer.VScrollBar.Value = ReportViewer.VScrollBar.Minimum;
                }
            }
        }

        /// <summary>
        /// A middle-button press records the press point and current scroll position and shows the
        /// pan cursor.
        /// </summary>
        private void ReportPreview_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                Cursor = Cursors.NoMove2D;
                startMouseX = e.X;
                startMouseY = e.Y;
                scrollStartX = ReportViewer.HScrollBar.Value;
                scrollStartY = ReportViewer.VScrollBar.Value;
            }
        }

        private void ReportPreview_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// While the middle button is held, the offset from the press point divided by 5 is added
        /// to the current scroll position on each move, so holding the mouse 50 px right of the
        /// press point keeps scrolling by 10 per event.
        /// </summary>
        private void ReportPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle)
            {
                double dx = (e.X - startMouseX) / 5.0;
                double dy = (e.Y - startMouseY) / 5.0;

                // The usable scroll range is the bar maximum minus the viewer size, and both
                // positions are clamped into 0 to that value before being truncated to int.
                int maxHScrollBar = ReportViewer.HScrollBar.Maximum - ReportViewer.Width;
                int maxVScrollBar = ReportViewer.VScrollBar.Maximum - ReportViewer.Height;

                double tempX = ReportViewer.HScrollBar.Value + dx;
                double tempY = ReportViewer.VScrollBar.Value + dy;

                tempX = Math.Max(Math.Min(tempX, maxHScrollBar), 0);
                tempY = Math.Max(Math.Min(tempY, maxVScrollBar), 0);

                ReportViewer.HScrollBar.Value = (int)tempX;
                ReportViewer.VScrollBar.Value = (int)tempY;
            }
        }

        /// <summary>
        /// Maps the combo text to a paper size; text matching none of the listed sizes falls back
        /// to A4.
        /// </summary>
        private void comboPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            string text = comboPaperSize.SelectedItem.ToString();

            if (text == A0)
                settings.PaperSize = PaperSize.A0;
            else if (text == A1)
                settings.PaperSize = PaperSize.A1;
            else if (text == A2)
                settings.PaperSize = PaperSize.A2;
            else if (text == A3)
                settings.PaperSize = PaperSize.A3;
            else if (text == A4)
                settings.PaperSize = PaperSize.A4;
            else if (text == A5)
                settings.PaperSize = PaperSize.A5;
            else if (text == Ledger)
                settings.PaperSize = PaperSize.Ledger;
            else if (text == Legal)
                settings.PaperSize = PaperSize.Legal;
            else if (text == Letter)
                settings.PaperSize = PaperSize.Letter;
            else
                settings.PaperSize = PaperSize.A4;

            // The page-setup picture is repainted, and the report is redrawn at the new size.
            picturePageSetup.Invalidate();
            RedrawDocument();
        }

        /// <summary>
        /// Only the landscape button's handler sets orientation: unchecked means portrait, so the
        /// portrait button needs no handler of its own.
        /// </summary>
        private void radioLandscape_CheckedChanged(object sender, EventArgs e)
        {
            if (radioLandscape.Checked)
                settings.Orientation = ReportOrientation.Landscape;
            else
                settings.Orientation = ReportOrientation.Portrait;

            picturePageSetup.Invalidate();
            RedrawDocument();
        }

        private void buttonFont_Click(object sender, EventArgs e)
        {
            UpdateFont();
        }

        private void fontsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateFont();
        }

        /// <summary>
        /// After the viewer fits the full page, its zoom percent is read back so later wheel and
        /// button zooms start from the shown zoom.
        /// </summary>
        private void buttonZoomExtents_Click(object sender, EventArgs e)
        {
            ReportViewer.Zoom = Zoom.FullPage;
            unCappedZoom = ReportViewer.ZoomPercent;
        }

        private void buttonZoomOut_Click(object sender, EventArgs e)
        {
            // Zooming out scales by 0.8 with a floor of 10: 100 → 80 → 64.
            unCappedZoom = Math.Max(unCappedZoom * 0.8, 10.0);
            ReportViewer.ZoomPercent = (int)unCappedZoom;
        }

        private void buttonZoomIn_Click(object sender, EventArgs e)
        {
            // Zooming in scales by 1.2 with a ceiling of 800: 100 → 120 → 144.
            unCappedZoom = Math.Min(unCappedZoom * 1.2, 800.0);
            ReportViewer.ZoomPercent = (int)unCappedZoom;
        }
    }
}
