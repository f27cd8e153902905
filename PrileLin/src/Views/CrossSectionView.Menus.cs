/*
 * Handles menu and grid events for the cross-section view and keeps its section list, point grid,
 * results grid and tool buttons in step with each other. Menu clicks either hand off to the print
 * routines or open a long-section report once the licence, section count and alignment checks
 * pass. The section-point grid stores no values of its own: UpdateDataGrid sets its row count and
 * column visibility, and CellValueNeeded reads each cell from the current section's calculation
 * points when it is drawn. Selecting a single cell draws a ring around that point in the scene and
 * sends its plan position to a parent that implements IPointCloudView. AddToChainages keeps
 * CrossSectionList ordered by chainage, and the mode methods close the active mode and reset the
 * check state of the tool buttons.
 */
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Modes;
using PrileLin.Properties;
using BELMETO.Maths;
using BELMETO.Models;
using SharpGL;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static PrileLin.Program;

namespace PrileLin.Views
{
    public partial class CrossSectionView : View, ISetup
    {
        ///////////////////////////////////////////////////////////////////////////////
        // event methods

        /// <summary>
        /// Print the overbreak values in report which resembles the layout of the in-app grid
        /// </summary>
        private void MenuPrintOverbreak_Click(object sender, EventArgs e)
        {
            // The grid layout used by this report is built inside PrintOverbreakResults; this
            // handler adds nothing of its own.
            PrintOverbreakResults();
        }

        /// <summary>
        /// Print the report and display the preview to the user
        /// </summary>
        private void buttonReport_Click(object sender, EventArgs e)
        {
            PrintReport();
        }

        private void MenuPrintColumns_Click(object sender, EventArgs e)
        {
          
        }

        private void MenuPrintLongSection_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// collapse the panel
        /// </summary>
        private void collapseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Exit does the collapsing, so this menu item and any other caller of Exit behave the
            // same way.
            Exit();
        }

        /// <summary>
        /// enable points to be populated into grid
        /// </summary>
        private void dataGridSectionPoints_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // check if there is valid index - to prevent exceptions
            if (SectionScene.CurrentSection == null || SectionScene.CurrentSection.CalculationPoints.Count <= 0)
                return;

            // Row index maps one-to-one onto CalculationPoints, because UpdateDataGrid sets
            // RowCount to the point count.
            BELMETO.Models.SectionPoint point = SectionScene.CurrentSection.CalculationPoints[e.RowIndex];

            // Offset and actual chainage stay empty when DesignOffsets has fewer entries than the
            // row index, so those cells show blank text rather than indexing past the list.
            string offset = "";
            string actualChainage = "";

            int width = 0;

            if (SectionScene.CurrentSection.DesignOffsets.Count > e.RowIndex)
            {
                offset = ApplicationSettings.Window.GetDecimalString(SectionScene.CurrentSection.DesignOffsets[e.RowIndex]);
                // Actual chainage is the section chainage less the point's Z, which is positive
                // back along the alignment. For example, 120.000 less 0.250 gives 119.750.
                actualChainage = ApplicationSettings.Window.GetDecimalString(SectionScene.CurrentSection.Chainage - point.Z);
            }

            // Column 0 shows point X, 1 point Y, 2 the design offset and 3 the actual chainage;
            // any other column index gets no value.
            switch (e.ColumnIndex)
            {
                case 0:
                    e.Value = ApplicationSettings.Window.GetDecimalString(point.X);
                    break;
                case 1:
                    e.Value = ApplicationSettings.Window.GetDecimalString(point.Y);
                    break;
                case 2:
                    e.Value = offset;
                    break;
                case 3:
                    e.Value = actualChainage;
                    break;
            }

            // The grid width is recomputed on every cell request from the visible columns only, so
            // hiding the clearance and chainage columns narrows it; a fixed 18 pixels is added to
            // the sum.
            if (colOffset.Visible)
                width += colOffset.Width;

            if (colLevel.Visible)
                width += colLevel.Width;

            if (colClearance.Visible)
                width += colClearance.Width;

            if (colActualChainage.Visible)
                width += colActualChainage.Width;

            dataGridSectionPoints.Width = width + 18;
        }

        /// <summary>
        /// move identified point based on selected cell
        /// </summary>
        private void dataGridSectionPoints_SelectionChanged(object sender, EventArgs e)
        {
            // Acts only when exactly one cell is selected and the current section has points; any
            // exception in the body is caught and ignored, so the ring and the parent's current
            // point are then left as they were.
            if (dataGridSectionPoints.SelectedCells.Count == 1 && SectionScene.CurrentSection != null && SectionScene.CurrentSection.CalculationPoints.Count >= 1)
            {
                try
                {
                    BELMETO.Models.SectionPoint point = SectionScene.CurrentSection.CalculationPoints[dataGridSectionPoints.SelectedCells[0].RowIndex];

                    int index = 0;

                    // GenerateCircle is asked for 60 points, and each point fills three floats,
                    // which gives the 180 entries; the colour array is left at its default values.
                    float[] vertices = new float[180];
                    float[] colors = new float[180];

                    // Every ring vertex takes the scene's maximum Z, so the ring sits at the top
                    // level of the model bounds.
                    float level = (float)SectionScene.MaxBounds.Max.Z;

                    // Scale is the fit of the model bounds into the viewport divided by the zoom
                    // ratio; for example, width 800 over size 40 gives 20, height 600 over size 20
                    // gives 30, the minimum is 20, and a zoom ratio of 2 gives 10.
                    double scale = Math.Min((SectionScene.Width / SectionScene.ModelBounds.Size.X), (SectionScene.Height / SectionScene.ModelBounds.Size.Y)) / (SectionScene.projZoomLevel / SectionScene.StartZoom);

                    // Dividing 14 by the scale keeps the ring a constant size on screen; with the
                    // scale of 10 above the radius is 1.4 model units.
                    double radius = 14 / scale;

                    // Point coordinates are shifted by the model bounds centre, which places the
                    // circle in the scene's centred coordinate space.
                    foreach (BELMETO.Models.Point2D p in BELMETO.Maths.Geometry.GenerateCircle(point.X - SectionScene.ModelBounds.Center.X, point.Y - SectionScene.ModelBounds.Center.Y, radius, 60))
                    {
                        vertices[index++] = (float)p.X;
                        vertices[index++] = (float)p.Y;
                        vertices[index++] = level;
                    }

                    // The ring goes into OneTimeBuffers under the name "selPoint", and DoRender
                    // then draws it.
                    Program.MainForm.UpdateBufferInDictionary(SectionScene, SectionScene.OneTimeBuffers, "selPoint", vertices, true, colors, true, false);

                    SectionScene.DoRender();

                    double newX = 0, newY = 0;
                    double newX_offset = 0, newY_offset = 0;
                    // The first PRC call takes the section centre, bearing and point X and writes
                    // newX and newY; the second starts from that result with the bearing turned a
                    // quarter turn and uses point Z.
                    BELMETO.Maths.Trig.PRC(SectionScene.CurrentSection.SectionCenter.X, SectionScene.CurrentSection.SectionCenter.Y, SectionScene.CurrentSection.Bearing, point.X, ref newX, ref newY);
                    BELMETO.Maths.Trig.PRC(newX, newY, SectionScene.CurrentSection.Bearing + (Math.PI / 2), point.Z, ref newX_offset, ref newY_offset);

                    // Only a parent that implements IPointCloudView receives the position, which
                    // passes point Y as the third coordinate together with the point's colour.
                    if (SectionScene.ParentView is IPointCloudView)
                        (SectionScene.ParentView as IPointCloudView).UpdateCurrentPoint(newX_offset, newY_offset, point.Y, point.R, point.G, point.B, false, "", false);
                }
                catch { }
            }
        }

        /// <summary>
        /// scale label and update combo box width to match new width
        /// </summary>
        private void CrossSectionView_Resize(object sender, EventArgs e)
        {
            // Nothing is resized while the results grid is hidden.
            if (!dataGridResults.Visible)
                return;

            // Width is the sum of the column widths plus the horizontal margin; both branches of
            // the loop break, so only the first vertical scrollbar is checked, and its width is
            // added only when it is visible.
            int width = dataGridResults.Columns.Cast<DataGridViewColumn>().Sum(x => x.Width) + dataGridResults.Margin.Horizontal;

            foreach (var test in dataGridResults.Controls.OfType<VScrollBar>())
            {
                if (!test.Visible)
                    break;

                width += SystemInformation.VerticalScrollBarWidth;
                break;
            }

            dataGridResults.Width = width;
        }

        /// <summary>
        /// Provide a report showing mulitiple cross sections from a clicked point in harmony
        /// </summary>
        private void longSectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Three checks run in order: the tunnelling licence, at least two sections, and a
            // current alignment; each failure shows a warning and stops.
            if (!Program.GetTunnel())
            {
                BELMETOMessageBox.Show(Program.Language.TunnelingLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (CrossSectionList.Count < 2)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0158"], Program.Language["MB_0159"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (Program.FileController.CurrentAlignment == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0160"], Program.Language["MB_0159"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The using block disposes the report form once its modal dialog closes.
            using (PrileLin.Forms.LongSectionReport lsp = new PrileLin.Forms.LongSectionReport(CrossSectionList, Program.FileController.CurrentAlignment))
                lsp.ShowDialog();
        }

        /// <summary>
        /// user managment for manaey crossections visible in the view
        /// </summary>
        private void buttonManageChainages_Click(object sender, EventArgs e)
        {
            (SectionScene?.ParentView as ICrossSection)?.ManageSectionChainages();
        }

        /// <summary>
        /// print tunnel departure results
        /// </summary>
        private void MenuTunnelPrintDepartures_Click(object sender, EventArgs e)
        {
            PrintTunnelDepartures();
        }

        /// <summary>
        /// print/export wriggle results
        /// </summary>
        private void MenuExportTunnelResults_Click(object sender, EventArgs e)
        {
            PrintWriggleResults();
        }

        ///////////////////////////////////////////////////////////////////////////////
        // methods

        /// <summary>
        /// add supplied section to the list of items if required
        /// </summary>
        /// <param name="section"></param>
        public void AddToChainages(BELMETO.Models.CrossSection section)
        {
            (SectionScene.ParentView as ICrossSection)?.AddSectionBounds(section);
            // The parent receives the section's bounds and a redraw request before the section is
            // added to the list.
            SectionScene.ParentView.DoToolBarAction(PrileLin.Services.Action.Redraw);

            // if the list contains nothing, add the section directly, otherwise check if it needs to be inserted earlier
            if (CrossSectionList.Count <= 0)
            {
                CrossSectionList.Add(section);
                DrawSection(CrossSectionList.First());
            }
            else
            {
                // The section is inserted before the first one with a strictly larger chainage, so
                // an equal chainage goes after the existing entries; with 100, 120 and 140 in the
                // list, 130 is inserted at index 2.
                bool inserted = false;

                // if the chainage of the current section is smaller than any of the others, then insert at the location
                for (int I = 0; I < CrossSectionList.Count; I++)
                {
                    if (section.Chainage < CrossSectionList[I].Chainage)
                    {
                        CrossSectionList.Insert(I, section);
                        // Only the newly placed section is drawn here, not the whole list.
                        DrawSection(CrossSectionList[I]);
                        inserted = true;
                        break;
                    }
                }

                // if the chainage is not less than any other, it then goes at the end of the list
                if (!inserted)
                {
                    CrossSectionList.Add(section);
                    DrawSection(CrossSectionList.Last());
                }
            }

            // SetupMode runs after every addition, whichever branch placed the section.
            SetupMode();
        }

        /// <summary>
        /// uncheck all movement buttons
        /// </summary>
        private void UncheckMovementButtons()
        {
            // With an active mode, only that mode's button is unchecked, except that an
            // unrecognised mode clears all three; the mode is closed first and its reference is
            // then cleared.
            if (CurrentMovementMode != null)
            {
                CurrentMovementMode.CloseMode();

                switch (CurrentMovementMode.Mode)
                {
                    case Modes.MovementModes.Pan:
                        buttonPan.Checked = false;
                        break;
                    case Modes.MovementModes.ZoomRealTime:
                        buttonZoomRealTime.Checked = false;
                        break;
                    case Modes.MovementModes.ZoomWindow:
                        buttonZoomWindow.Checked = false;
                        break;
                    default:
                        buttonZoomWindow.Checked = false;
                        buttonZoomRealTime.Checked = false;
                        buttonPan.Checked = false;
                        buttonZoomWindow.Invalidate();
                        break;
                }

                CurrentMovementMode = null;
            }
            else
            {
                // With no active mode, all three movement buttons are unchecked and repainted.
                buttonZoomWindow.Checked = false;
                buttonZoomRealTime.Checked = false;
                buttonPan.Checked = false;
                buttonZoomWindow.Invalidate();
                buttonZoomRealTime.Invalidate();
                buttonPan.Invalidate();
            }
        }

        /// <summary>
        /// uncheck all mode buttons
        /// </summary>
        private void UncheckModeButtons()
        {
            if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.CloseMode();

                // The PickPoint mode leaves the point-to-point button unchanged, and any other
                // mode unchecks it; CurrentInterfaceMode is not cleared here.
                switch (CurrentInterfaceMode.Mode)
                {
                    case Modes.InterfaceModes.PickPoint:
                        return;
                    default:
                        buttonPointToPoint.Checked = false;
                        return;
                }
            }
            else
                buttonPointToPoint.Checked = false;
        }

        /// <summary>
        /// redraw data grid with current section chosen
        /// </summary>
        /// <param name="section"></param>
        private void UpdateDataGrid(BELMETO.Models.CrossSection section)
        {
            // unsubscribe whilst updating to prevent exceptions
            dataGridSectionPoints.SelectionChanged -= dataGridSectionPoints_SelectionChanged;

            // The grid is hidden when the section has no points or has neither a design shape nor
            // a dynamic shape.
            if (section.CalculationPoints.Count <= 0 || (section.DesignShape == null && section.DynamicShape == null))
                dataGridSectionPoints.Visible = false;
            else
            {
                // Clearance and actual chainage columns are shown only when a design shape exists.
                if (section.DesignShape == null)
                {
                    colClearance.Visible = false;
                    colActualChainage.Visible = false;
                }
                else
                {
                    colClearance.Visible = true;
                    colActualChainage.Visible = true;
                }

                // One row is set per calculation point; the cell values come later from
                // CellValueNeeded.
                dataGridSectionPoints.RowCount = section.CalculationPoints.Count;
                dataGridSectionPoints.Invalidate();
                dataGridSectionPoints.Visible = true;
            }

            // The handler is resubscribed on every path, including when the grid is hidden.
            dataGridSectionPoints.SelectionChanged += dataGridSectionPoints_SelectionChanged;
        }

        /// <summary>
        /// redraw grid which shows section overbreak results
        /// </summary>
        /// <param name="section"></param>
        private void UpdateResultsGrid(BELMETO.Models.CrossSection section)
        {
            // Rows are cleared first, so a hidden results table does not keep the previous
            // section's rows.
            dataGridResults.Rows.Clear();

            if (section.CalculationPoints.Count <= 0)
                tableResultsWrapper.Visible = false;
            else if (section.DesignShape == null && section.DynamicShape == null)
                tableResultsWrapper.Visible = false;
            else
            {
                CalculateSectionResults(section);

                int index = 0;

                // add results ot the grid in an orderly fashion
                for (int I = section.Results.Count - 1; I >= 0; I--)
                {
                    var result = section.Results.Keys.ElementAt(I);

                    if (ApplicationSettings.Report.SelectedReportResults.Contains(result.Item2))
                    {
                        dataGridResults.Rows.Add(new string[] { result.Item1, section.Results[result] });
                        index++;
                    }
                }

                // Index counts the rows actually added; if none pass the report filter, the
                // wrapper is hidden.
                if (index == 0)
                {
                    tableResultsWrapper.Visible = false;
                }
                else
                {
                    int width = dataGridResults.Columns.Cast<DataGridViewColumn>().Sum(x => x.Width) + dataGridResults.Margin.Horizontal;
                    int height = dataGridResults.Rows.Cast<DataGridViewRow>().Sum(x => x.Height) + dataGridResults.Margin.Vertical;

                    tableResultsWrapper.Visible = true;

                    // When the summed row height reaches the grid's height, the scrollbar width is
                    // added so that the columns are not covered.
                    if (height >= dataGridResults.Height)
                        width += SystemInformation.VerticalScrollBarWidth;

                    dataGridResults.Width = width;
                }
            }
        }

        /// <summary>
        /// remove the current mode controls from the occupied portion in the panel
        /// </summary>
        public void CloseCurrentMode(PrileLin.Modes.InterfaceModes mode)
        {
            // The active mode is closed, but the buttons are then unchecked according to the mode
            // argument, not the current mode's own type.
            if (CurrentInterfaceMode != null)
                CurrentInterfaceMode.CloseMode();

            switch (mode)
            {
                case PrileLin.Modes.InterfaceModes.PointToPoint:
                    buttonPointToPoint.Checked = false;
                    break;
                case Modes.InterfaceModes.DeleteArea:
                    buttonDeleteArea.Checked = false;
                    break;
                case Modes.InterfaceModes.SelectArea:
                    buttonSelectArea.Checked = false;
                    buttonDeselectArea.Checked = false;
                    break;
                default:
                    buttonPointToPoint.Checked = false;
                    break;
            }

            // Picking points is the mode the view falls back to.
            CurrentInterfaceMode = new SectionPickPointMode(this);
            // Whatever the mode argument was, the view ends in pick-point mode with its button
            // checked.
            buttonPickPoint.Checked = true;
        }

        /// <summary>
        /// current movement mode close
        /// </summary>
        public void CloseMovementMode()
        {
            // The movement mode is closed, its button unchecked and its reference cleared through
            // UncheckMovementButtons.
            UncheckMovementButtons();
        }

        /// <summary>
        /// required function, no action necessary
        /// </summary>
        public void RedrawScale()
        {
        }
    }
}
