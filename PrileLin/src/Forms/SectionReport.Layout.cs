/*
 * Event handlers for a report layout form. They turn control input into fields on the shared
 * `settings` object, into per-section scales in `crossSections`, or into the current page and
 * layer visibility, and most then call `RedrawDocument` so the preview follows. Scale boxes work
 * in two steps: the TextChanged handlers only set `scaleChanged`, and the Leave handlers act only
 * when that flag is set. Page state is shared between the chainage combo, the plot grid counts and
 * `currentPage`. Changing the plot counts or recomputing scales calls `GetFirstScaleForPage` so
 * the scale boxes match the first section of the current page.
 */
using PrileLin.Controls;
using PrileLin.Services;
using PrileLin.Settings;
using PrileLin.Views;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using BELMETO.Models;
using PdfSharpCore;
using PdfSharpCore.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Unit = PdfSharpCore.Drawing.XUnit;

namespace PrileLin.Forms
{
    public partial class SectionReport : Form, ISetup
    {
        private void buttonHeaderChange_Click(object sender, EventArgs e)
        {
            // Lets the user pick a header logo image, starting in the project folder when one is
            // set.
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Title = Program.Language["RF_0006"];
            if (ApplicationSettings.Window.ProjectPath != null)
            {
                openFile.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }

            // Each filter is a pair of description and pattern separated by '|'; the last entry
            // accepts any file type.
            openFile.Filter = "JPEG Files (*.jpg;) | *.jpg; " +
                "| Bitmap Files (*.bmp;) | *.bmp; " +
                "| PNG Files (*.png;) | *.png " +
                "| TIF Files (*.tif;) | *.tif; " +
                "| All Files (*.*;) | *.*;";

            if (openFile.ShowDialog() == DialogResult.OK)
            {
                // A chosen path that no longer exists gives a warning and clears the logo, so the
                // header is drawn without an image.
                if (File.Exists(openFile.FileName))
                {
                    settings.HeaderLogoPath = openFile.FileName;
                }
                else
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0039"], Program.Language["MB_0040"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    settings.HeaderLogoPath = "";
                }
                RedrawDocument();
            }
        }

        private void buttonChangeFooter_Click(object sender, EventArgs e)
        {
            // The footer dialog gets the view direction, origin and current drawing number. Only
            // the drawing number is read back, and only when the user confirms with OK.
            using (ReportFooterDialog footer = new ReportFooterDialog(viewDirection, originE, originN,
                drawingNumber, settings))
            {
                if (footer.ShowDialog() == DialogResult.OK)
                {
                    drawingNumber = footer.DrawingNumber;
                    RedrawDocument();
                }
            }
        }

        /// <summary>
        /// One handler serves all four colour swatches. Cancelling the dialog leaves every colour
        /// as it was.
        /// </summary>
        private void colorPicker_Click(object sender, EventArgs e)
        {
            PictureBox pictureBox = sender as PictureBox;
            colorDialog.Color = pictureBox.BackColor;
            DialogResult result = colorDialog.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }
            if (pictureBox != null)
            {
                pictureBox.BackColor = colorDialog.Color;
            }
            // All four font colours are rebuilt from their swatches, not only the clicked one, so
            // every font matches what its swatch shows. The alpha channel is dropped.
            settings.StringFont.Color = new MigraDocCore.DocumentObjectModel.Color(colorString.BackColor.R, colorString.BackColor.G, colorString.BackColor.B);
            settings.ScaleFont.Color = new MigraDocCore.DocumentObjectModel.Color(colorScale.BackColor.R, colorScale.BackColor.G, colorScale.BackColor.B);
            settings.DataFont.Color = new MigraDocCore.DocumentObjectModel.Color(colorData.BackColor.R, colorData.BackColor.G, colorData.BackColor.B);
            settings.TitleBlockFont.Color = new MigraDocCore.DocumentObjectModel.Color(colorTitleBlock.BackColor.R, colorTitleBlock.BackColor.G, colorTitleBlock.BackColor.B);
            RedrawDocument();
        }

        /// <summary>
        /// CheckedChanged fires on the radio being cleared as well as the one being set, so each
        /// radio handler acts only when its own button is checked.
        /// </summary>
        private void radioShowBars_CheckedChanged(object sender, EventArgs e)
        {
            if (radioShowBars.Checked)
            {
                // The column options are shown only in table mode; the bar and no-table modes hide
                // them.
                groupColumns.Visible = false;
                settings.ShowReportType = ShowReportType.ShowBars;
            }
        }

        private void radioShowTables_CheckedChanged(object sender, EventArgs e)
        {
            if (radioShowTables.Checked)
            {
                groupColumns.Visible = true;
                settings.ShowReportType = ShowReportType.ShowTables;
            }
        }

        private void radioNoTables_CheckedChanged(object sender, EventArgs e)
        {
            if (radioNoTables.Checked)
            {
                groupColumns.Visible = false;
                settings.ShowReportType = ShowReportType.NoTables;
            }
        }

        private void buttonPictureBox_Click(object sender, EventArgs e)
        {
            // Opens the note editor with the current notes and their types. The project name is
            // the file name of the project path, or empty when there is no project.
            ReportPictureBoxVariables noteVariables;
            if (ApplicationSettings.Window.ProjectPath != null)
            {
                noteVariables = new ReportPictureBoxVariables(PictureBoxNotes, PictureBoxNoteTypes,
                   Path.GetFileName(ApplicationSettings.Window.ProjectPath), "N/A", "N/A", "N/A");
            }
            else
            {
                noteVariables = new ReportPictureBoxVariables(PictureBoxNotes, PictureBoxNoteTypes,
                    "", "N/A", "N/A", "N/A");
            }

            noteVariables.ShowDialog();
            // A cancelled dialog keeps the existing notes and skips the redraw.
            if (noteVariables.Cancelled)
                return;
            PictureBoxNotes = noteVariables.Notes;
            PictureBoxNoteTypes = noteVariables.NoteTypes;

            RedrawDocument();
        }

        private void checkShowFooter_CheckedChanged(object sender, EventArgs e)
        {
            settings.ShowFooter = checkShowFooter.Checked;
            RedrawDocument();
        }

        private void checkShowHeader_CheckedChanged(object sender, EventArgs e)
        {
            settings.ShowHeader = checkShowHeader.Checked;
            RedrawDocument();
        }

        private void comboReportType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Matches the selected text against the known report names. Any text that matches none
            // of them falls through to the plain section report. The setup method runs before the
            // report type is stored.
            string item = comboReportType.SelectedItem.ToString();
            if (item == pointCloudSection)
            {
                SetupPointCloudSectionReport();
                settings.ReportType = ReportType.PointCloudSection;
            }
            else if(item == pointCloudTunnelSection)
            {
                SetupPointCloudTunnelSectionReport();
                settings.ReportType = ReportType.PointCloudTunnelSection;
            }
            else if (item == tunnelSection)
            {
                SetupTunnelSectionReport();
                settings.ReportType = ReportType.TunnelSection;
            }
            else
            {
                SetupSectionReport();
                settings.ReportType = ReportType.Section;
            }
        }

        /// <summary>
        /// A new grid size changes how many sections share a page. So the scales are reset first,
        /// then the scale boxes are reloaded from the first section on the page, and only then is
        /// the page redrawn.
        /// </summary>
        private void numericPlotsAcross_ValueChanged(object sender, EventArgs e)
        {
            settings.PlotsAcross = (int)numericPlotsAcross.Value;
            ResetScales();
            GetFirstScaleForPage();
            RedrawDocument();
        }

        private void numericPlotsDown_ValueChanged(object sender, EventArgs e)
        {
            settings.PlotsDown = (int)numericPlotsDown.Value;
            ResetScales();
            GetFirstScaleForPage();
            RedrawDocument();
        }

        /// <summary>
        /// If the text does not parse, TryParse leaves 0 in `value`. The box is rewritten to "0"
        /// and the gap across becomes 0.
        /// </summary>
        private void entryGapAcross_TextChanged(object sender, EventArgs e)
        {
            double value;
            if (!double.TryParse(entryGapAcross.Text, out value))
            {
                entryGapAcross.Text = value.ToString();
            }

            settings.GapAcross = value;
            // Repaints the small page preview as well as the document, because the preview draws
            // the plot grid with these gaps.
            picturePageSetup.Invalidate();
            RedrawDocument();
        }

        private void entryGapDown_TextChanged(object sender, EventArgs e)
        {
            // If parsing fails, TryParse overwrites the starting 10 with 0, so a bad entry gives a
            // gap of 0 and the box shows "0".
            double value = 10;
            if (!double.TryParse(entryGapDown.Text, out value))
            {
                entryGapDown.Text = value.ToString();
            }
            settings.GapDown = value;
            picturePageSetup.Invalidate();
            RedrawDocument();
        }

        /// <summary>
        /// Only stores the flag; this handler does not redraw.
        /// </summary>
        private void checkAlignmentAxis_CheckedChanged(object sender, EventArgs e)
        {
            settings.AlignmentAxisOnSection = checkAlignmentAxis.Checked;
        }

        /// <summary>
        /// Only stores the flag; this handler does not redraw.
        /// </summary>
        private void checkShowPlan_CheckedChanged(object sender, EventArgs e)
        {
            settings.ShowPlan = checkShowPlan.Checked;
        }

        private void checkShowResults_CheckedChanged(object sender, EventArgs e)
        {
            settings.ShowResults = checkShowResults.Checked;
            RedrawDocument();
        }

        /// <summary>
        /// The margin is stored as an absolute unit value. Changing the display unit only re-shows
        /// that stored value in the new unit and never changes the margin. For example, a 20 mm
        /// margin shows as 2 when cm is chosen.
        /// </summary>
        private void comboMarginLeft_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboMarginLeft.SelectedItem.ToString())
            {
                case "mm":
                    entryMarginLeft.Text = settings.LeftMargin.Millimeter.ToString();
                    break;
                case "cm":
                    entryMarginLeft.Text = settings.LeftMargin.Centimeter.ToString();
                    break;
                case "inch":
                    entryMarginLeft.Text = settings.LeftMargin.Inch.ToString();
                    break;
                case "points":
                    entryMarginLeft.Text = settings.LeftMargin.Point.ToString();
                    break;
            }
        }

        private void comboMarginTop_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboMarginTop.SelectedItem.ToString())
            {
                case "mm":
                    entryMarginTop.Text = settings.TopMargin.Millimeter.ToString();
                    break;
                case "cm":
                    entryMarginTop.Text = settings.TopMargin.Centimeter.ToString();
                    break;
                case "inch":
                    entryMarginTop.Text = settings.TopMargin.Inch.ToString();
                    break;
                case "points":
                    entryMarginTop.Text = settings.TopMargin.Point.ToString();
                    break;
            }
        }

        private void comboMarginRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboMarginRight.SelectedItem.ToString())
            {
                case "mm":
                    entryMarginRight.Text = settings.RightMargin.Millimeter.ToString();
                    break;
                case "cm":
                    entryMarginRight.Text = settings.RightMargin.Centimeter.ToString();
                    break;
                case "inch":
                    entryMarginRight.Text = settings.RightMargin.Inch.ToString();
                    break;
                case "points":
                    entryMarginRight.Text = settings.RightMargin.Point.ToString();
                    break;
            }
        }

        private void comboMarginBot_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (comboMarginBot.SelectedItem.ToString())
            {
                case "mm":
                    entryMarginBottom.Text = settings.BottomMargin.Millimeter.ToString();
                    break;
                case "cm":
                    entryMarginBottom.Text = settings.BottomMargin.Centimeter.ToString();
                    break;
                case "inch":
                    entryMarginBottom.Text = settings.BottomMargin.Inch.ToString();
                    break;
                case "points":
                    entryMarginBottom.Text = settings.BottomMargin.Point.ToString();
                    break;
            }
        }

        /// <summary>
        /// Runs when focus leaves the box. Text that is not a number, or a negative value, shows a
        /// warning and puts focus back, so the stored margin stays unchanged until the entry is
        /// valid.
        /// </summary>
        private void entryMarginLeft_Leave(object sender, EventArgs e)
        {
            double value = 0;
            if (!double.TryParse(entryMarginLeft.Text, out value))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryMarginLeft.Text), Program.Language.InvalidInput,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryMarginLeft.Focus();
                return;
            }

            if (value < 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0080"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryMarginLeft.Focus();
                return;
            }

            // The number is read in the unit chosen in the matching combo. A unit text outside the
            // four cases leaves the margin unchanged but still redraws.
            switch (comboMarginLeft.SelectedItem.ToString())
            {
                case "mm":
                    settings.LeftMargin = Unit.FromMillimeter(value);
                    break;
                case "cm":
                    settings.LeftMargin = Unit.FromCentimeter(value);
                    break;
                case "inch":
                    settings.LeftMargin = Unit.FromInch(value);
                    break;
                case "points":
                    settings.LeftMargin = Unit.FromPoint(value);
                    break;
            }
            RedrawDocument();
        }

        /// <summary>
        /// Same validation and unit conversion as the left margin, applied to the right margin.
        /// </summary>
        private void entryMarginRight_Leave(object sender, EventArgs e)
        {
            double value = 0;
            if (!double.TryParse(entryMarginRight.Text, out value))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryMarginRight.Text), Program.Language.InvalidInput,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryMarginRight.Focus();
                return;
            }

            if (value < 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0080"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryMarginRight.Focus();
                return;
            }

            switch (comboMarginRight.SelectedItem.ToString())
            {
                case "mm":
                    settings.RightMargin = Unit.FromMillimeter(value);
                    break;
                case "cm":
                    settings.RightMargin = Unit.FromCentimeter(value);
                    break;
                case "inch":
                    settings.RightMargin = Unit.FromInch(value);
                    break;
                case "points":
                    settings.RightMargin = Unit.FromPoint(value);
                    break;
            }
            RedrawDocument();
        }

        /// <summary>
        /// Same validation and unit conversion as the left margin, applied to the top margin.
        /// </summary>
        private void entryMarginTop_Leave(object sender, EventArgs e)
        {
            double value = 0;
            if (!double.TryParse(entryMarginTop.Text, out value))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryMarginTop.Text), Program.Language.InvalidInput,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryMarginTop.Focus();
                return;
            }

            if (value < 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0080"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryMarginTop.Focus();
                return;
            }

            switch (comboMarginTop.SelectedItem.ToString())
            {
                case "mm":
                    settings.TopMargin = Unit.FromMillimeter(value);
                    break;
                case "cm":
                    settings.TopMargin = Unit.FromCentimeter(value);
                    break;
                case "inch":
                    settings.TopMargin = Unit.FromInch(value);
                    break;
                case "points":
                    settings.TopMargin = Unit.FromPoint(value);
                    break;
            }
            RedrawDocument();
        }

        /// <summary>
        /// Same validation and unit conversion as the left margin. The unit is read from
        /// `comboMarginBot`.
        /// </summary>
        private void entryMarginBottom_Leave(object sender, EventArgs e)
        {
            double value = 0;
            if (!double.TryParse(entryMarginBottom.Text, out value))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryMarginBottom.Text), Program.Language.InvalidInput,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryMarginBottom.Focus();
                return;
            }

            if (value < 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0080"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryMarginBottom.Focus();
                return;
            }

            switch (comboMarginBot.SelectedItem.ToString())
            {
                case "mm":
                    settings.BottomMargin = Unit.FromMillimeter(value);
                    break;
                case "cm":
                    settings.BottomMargin = Unit.FromCentimeter(value);
                    break;
                case "inch":
                    settings.BottomMargin = Unit.FromInch(value);
                    break;
                case "points":
                    settings.BottomMargin = Unit.FromPoint(value);
                    break;
            }

            RedrawDocument();
        }

        /// <summary>
        /// Draws a thumbnail of the page: the margin box, the header and footer lines, and, when
        /// there is more than one plot, the grid of plot cells.
        /// </summary>
        private void picturePageSetup_Paint(object sender, PaintEventArgs e)
        {
            // determine orientation
            XSize size = PageSizeConverter.ToSize(GetSizeFromString(comboPaperSize.SelectedItem.ToString()));
            double width = 0;
            double height = 0;

            double iw = 0;
            double ih = 0;
            double iScale = 1;

            // Landscape swaps the paper size's width and height so the thumbnail has the
            // orientation the user picked.
            if (radioLandscape.Checked)
            {
                width = size.Height;
                height = size.Width;
            }
            else
            {
                width = size.Width;
                height = size.Height;
            }

            // The longer side is fixed at 143 pixels and `iScale` is page units per pixel. For
            // example, a 600 by 900 page gives ih = 143, iScale ≈ 6.29 and iw ≈ 95.
            if (width > height)
            {
                iw = 143;
                iScale = width / iw;
                ih = height / iScale;
            }
            else
            {
                ih = 143;
                iScale = height / ih;
                iw = width / iScale;
            }

            // Resize picture box size to new scale
            picturePageSetup.ClientSize = new Size((int)iw, (int)ih);
            // Draws directly on the control's window handle rather than on the Graphics supplied
            // by the paint event.
            var g = Graphics.FromHwnd(picturePageSetup.Handle);
            Pen pen = new Pen(System.Drawing.Color.Black, 0.5f);
            g.Clear(System.Drawing.Color.White);
            // The margins in points are divided by `iScale` to get pixels, and the drawable box is
            // what remains after subtracting both side margins.
            double boundsWidth = iw - (settings.LeftMargin.Point / iScale + settings.RightMargin.Point / iScale);
            double boundsHeight = ih - (settings.TopMargin.Point / iScale + settings.BottomMargin.Point / iScale);

            g.DrawRectangle(pen, new Rectangle((int)(settings.LeftMargin / iScale), (int)(settings.TopMargin / iScale),
                (int)boundsWidth, (int)boundsHeight));

            // Setup point for header/footer
            PointF topLeftHeader = new PointF((float)(settings.LeftMargin.Point / iScale),
                (float)(settings.TopMargin / iScale + headerHeight.Point / iScale));
            // `topLeftHeader` sits one header height below the top margin and `bottomRightHeader`
            // one footer height above the bottom margin. These two points bound the header line,
            // the footer line and the plot area.
            PointF bottomRightHeader = new PointF((float)(settings.LeftMargin.Point / iScale + boundsWidth),
                (float)(settings.TopMargin.Point / iScale + boundsHeight - (footerHeight / iScale)));

            if (checkShowHeader.Checked)
            {
                g.DrawLine(pen, topLeftHeader, new PointF(bottomRightHeader.X, topLeftHeader.Y));
            }
            if (checkShowFooter.Checked)
            {
                g.DrawLine(pen, new PointF(topLeftHeader.X, bottomRightHeader.Y), bottomRightHeader);
            }
            // Draw blocks for given pages
            if (numericPlotsAcross.Value != 1 || numericPlotsDown.Value != 1)
            {
                // The plot cells fill only the space between the header and footer lines, not the
                // whole margin box.
                boundsWidth = bottomRightHeader.X - topLeftHeader.X;
                boundsHeight = bottomRightHeader.Y - topLeftHeader.Y;

                // The gap boxes are read as millimetres and divided by the thumbnail scale.
                Unit xGap = Unit.FromMillimeter(Convert.ToDouble(entryGapAcross.Text) / iScale);
                Unit yGap = Unit.FromMillimeter(Convert.ToDouble(entryGapDown.Text) / iScale);

                // Each cell size is the free span minus n+1 gaps (one before each cell and one
                // after the last), divided by n. For example, a span of 90 with 2 across and a gap
                // of 3 gives (90 − 9) / 2 = 40.5 per cell.
                double xSize = ((boundsWidth - (((double)numericPlotsAcross.Value + 1) * xGap)) / (double)numericPlotsAcross.Value);
                double ySize = ((boundsHeight - (((double)numericPlotsDown.Value + 1) * yGap)) / (double)numericPlotsDown.Value);

                for (int i = 0; i < numericPlotsAcross.Value; i++)
                {
                    for (int j = 0; j < numericPlotsDown.Value; j++)
                    {
                        // Cell (i, j) starts after i+1 gaps and i cells across, and after j+1 gaps
                        // and j cells down, measured from the header corner. Its four corners are
                        // then joined as a rectangle.
                        PointF p1 = new PointF((float)(topLeftHeader.X + (i + 1) * xGap.Point + i * xSize), (float)(topLeftHeader.Y + (j + 1) * yGap.Point + j * ySize));
                        PointF p2 = new PointF((float)(p1.X + xSize), (float)(p1.Y + ySize));
                        PointF p3 = new PointF(p2.X, p1.Y);
                        PointF p4 = new PointF(p1.X, p2.Y);
                        g.DrawLine(pen, p1, p3);
                        g.DrawLine(pen, p3, p2);
                        g.DrawLine(pen, p2, p4);
                        g.DrawLine(pen, p4, p1);
                    }
                }
            }
        }

        private void setHeaderImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeHeader();
        }

        private void setFooterImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeFooter();
        }

        private void clearHeaderImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clearing writes an empty path, which the redraw then uses in place of the logo.
            settings.HeaderLogoPath = "";
            RedrawDocument();
        }

        private void clearFooterImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            settings.FooterLogoPath = "";
            RedrawDocument();
        }

        /// <summary>
        /// Stepping outside the list is ignored. Setting SelectedIndex raises
        /// `comboChainage_SelectedIndexChanged`, which works out the page and redraws.
        /// </summary>
        private void buttonPrevPage_Click(object sender, EventArgs e)
        {
            int index = comboChainage.SelectedIndex - 1;
            if (index < comboChainage.Items.Count && index >= 0)
            {
                comboChainage.SelectedIndex = index;
            }
        }

        private void buttonNextPage_Click(object sender, EventArgs e)
        {
            int index = comboChainage.SelectedIndex + 1;
            if (index < comboChainage.Items.Count && index >= 0)
            {
                comboChainage.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Acts only when the text changed since the last leave. The flag is cleared before
        /// parsing, so a rejected entry is not checked again on the next leave unless the text is
        /// edited.
        /// </summary>
        private void entryVScale_Leave(object sender, EventArgs e)
        {
            if (!scaleChanged)
            {
                return;
            }
            scaleChanged = false;

            double scale = 0;
            if (!double.TryParse(entryVScale.Text, out scale))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryVScale.Text), Program.Language.InvalidInput,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryVScale.Focus();
                return;
            }

            // Only the sections on the current page are updated. For example, with 2 across, 3
            // down and page 3, start = 6 × 2 = 12 and the loop stops at min(Count, 18).
            int start = (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value * (currentPage - 1);
            // for each shown cross section on the page
            int count = Math.Min(crossSections.Count, (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value + start);
            for (int i = start; i < count; i++)
            {
                // Only the current vertical scale changes; the base ScaleY is kept.
                crossSections[i].CurScaleY = scale;
            }

            RedrawDocument();
        }

        /// <summary>
        /// Acts only after an edit, the same way as the vertical scale box.
        /// </summary>
        private void entryHScale_Leave(object sender, EventArgs e)
        {
            if (!scaleChanged)
            {
                return;
            }
            scaleChanged = false;

            double scale = 0;
            if (!double.TryParse(entryHScale.Text, out scale))
            {
                BELMETOMessageBox.Show(String.Format(Program.Language.NotANumber, entryHScale.Text), Program.Language.InvalidInput,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                entryHScale.Focus();
                return;
            }

            // Applies the scale to the current page's sections only, using the same slice as the
            // vertical scale.
            int start = (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value * (currentPage - 1);
            // for each shown cross section on the page
            int count = Math.Min(crossSections.Count, (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value + start);
            for (int i = start; i < count; i++)
            {
                // Only the current horizontal scale changes; the base ScaleX is kept.
                crossSections[i].CurScaleX = scale;
            }

            RedrawDocument();
        }

        private void scaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // On OK, every section's base and current scales are recomputed from its bounds. This
            // discards any per-page scale typed into the scale boxes.
            using (SectionReportSetup setup = new SectionReportSetup(settings))
            {
                if (setup.ShowDialog() == DialogResult.OK)
                {
                    // recalculate all scales
                    foreach (CrossSection section in crossSections)
                    {
                        double sx = 0;
                        double sy = 0;

                        settings.GetScaleForSection(section.SectionBounds, ref sx, ref sy);

                        section.ScaleX = sx;
                        section.ScaleY = sy;
                        section.CurScaleX = sx;
                        section.CurScaleY = sy;
                    }

                    // With ScaleMode 1, all sections share one scale: the largest X scale and the
                    // largest Y scale found, each taken separately, so they may come from
                    // different sections.
                    if (settings.ScaleMode == 1)
                    {
                        // Both maxima start at double.MinValue, so the first section always
                        // replaces them. With no sections, neither loop runs.
                        double maxX = double.MinValue;
                        double maxY = double.MinValue;
                        var enumerator = crossSections.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            if (enumerator.Current.ScaleX > maxX)
                            {
                                maxX = enumerator.Current.ScaleX;
                            }
                            if (enumerator.Current.ScaleY > maxY)
                            {
                                maxY = enumerator.Current.ScaleY;
                            }
                        }

                        for (int i = 0; i < crossSections.Count; i++)
                        {
                            CrossSection section = crossSections[i];
                            section.ScaleX = maxX;
                            section.ScaleY = maxY;
                            section.CurScaleX = maxX;
                            section.CurScaleY = maxY;
                        }
                    }

                    // The scale boxes (and the title block that prints them) follow the new scales
                    // of the page's first section.
                    GetFirstScaleForPage();
                    RedrawDocument();
                }
            }
        }

        /// <summary>
        /// Only marks the box as edited. The value is applied when focus leaves it, not on every
        /// keystroke.
        /// </summary>
        private void entryHScale_TextChanged(object sender, EventArgs e)
        {
            scaleChanged = true;
        }

        private void entryVScale_TextChanged(object sender, EventArgs e)
        {
            scaleChanged = true;
        }

        private void comboChainage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, which happens while the combo is cleared
            // or refilled; it is ignored.
            if (comboChainage.SelectedIndex == -1)
            {
                return;
            }

            // If chainage is in list of chainages
            if (listBoxChainages.Items.Contains(comboChainage.SelectedItem))
            {
                // The page is the chainage's position divided by plots per page, rounded down,
                // plus one. For example, index 7 with 6 per page gives floor(1.17) + 1 = page 2.
                int index = listBoxChainages.Items.IndexOf(comboChainage.SelectedItem);
                // Calculate page based on number per page
                currentPage = (int)Math.Floor(index / (double)((int)numericPlotsAcross.Value * (int)numericPlotsDown.Value)) + 1;

                SetupPages();
                RedrawDocument();
            }
            else
            {
                // A chainage not found in the chainage list sets `currentPage` to -1 before the
                // pages are set up.
                currentPage = -1;
                SetupPages();
                RedrawDocument();
            }
        }

        /// <summary>
        /// Copies the list box selection into the scene's per-layer visibility, and redraws only
        /// when at least one layer actually changed.
        /// </summary>
        private void listBoxLayers_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool updatedLayers = false;
            if (listBoxLayers.Items != null && SectionView.SectionScene.DisplayData != null)
            {
                // For each layer of data
                for (int i = 0; i < listBoxLayers.Items.Count; i++)
                {
                    string methodName = listBoxLayers.Items[i].ToString();
                    // The entry named after the first cross section is stored in the display data
                    // under the `datum` key, so its name is mapped to that key before lookup.
                    if (methodName == crossSections.FirstOrDefault().Name)
                    {
                        methodName = datum;
                    }

                    // If layer to be displayed
                    if (SectionView.SectionScene.DisplayData.ContainsKey(methodName))
                    {
                        // A change is recorded only when the stored visibility differs from the
                        // list selection, so re-selecting the same layers does not redraw.
                        if (SectionView.SectionScene.DisplayData[methodName] != listBoxLayers.GetSelected(i))
                        {
                            updatedLayers = true;
                        }

                        SectionView.SectionScene.DisplayData[methodName] = listBoxLayers.GetSelected(i);
                    }
                }
            }

            if (updatedLayers)
            {
                RedrawDocument();
            }
        }

        /// <summary>
        /// Hooked to Click rather than CheckedChanged; it copies the box state and redraws.
        /// </summary>
        void checkBoxShowClearances_Click(object sender, EventArgs e)
        {
            settings.ShowClearances = checkBoxShowClearances.Checked;
            RedrawDocument();
        }

        private void radioBestFitPoints_CheckedChanged(object sender, EventArgs e)
        {
            if (radioBestFitPoints.Checked)
            {
                // The method choice is saved in the global tunnel settings before any section is
                // recalculated with it.
                ApplicationSettings.Tunnel.BestFitMethod = (int)BestFitMethod.Points;

                if (crossSections.Count > 0)
                {
                    // Calculate fitted geometry for each cross section
                    foreach (CrossSection crossSection in crossSections)
                    {
                        // Recalculate best fit for cross section using best fit points
                        crossSection.CalculateBestFit(ApplicationSettings.Tunnel, true, (int)BestFitMethod.Points);
                        // For each section the order is best fit, then fitted shapes, then section
                        // data, then results, because each step uses the section as updated by the
                        // step before.
                        crossSection.CalculateFittedShapes(Program.FileController.CurrentAlignment, sourceGeometry.ShapeControl, ApplicationSettings.Tunnel);
                        SectionView.CalculateSectionData(crossSection, -1);
                        SectionView.CalculateSectionResults(crossSection, (int)BestFitMethod.Points);
                    }

                    // Display Results
                    resultsList.Clear();
                    // Each entry holds display text in Item1 and a key in Item2. The key is
                    // checked against the saved report results to decide which entries start
                    // selected.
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

                    // The selection handler is detached while the list is refilled, so the
                    // SetSelected calls are not treated as user changes. It is reattached once the
                    // list is complete.
                    listBoxResults.SelectedIndexChanged -= listBoxResults_SelectedIndexChanged;
                    listBoxResults.Items.Clear();
                    for (int i = 0; i < resultsList.Count; i++)
                    {
                        listBoxResults.Items.Add(resultsList[i].Item1);
                        listBoxResults.SetSelected(i, settings.SelectedReportResults.Contains(resultsList[i].Item2));
                    }
                    listBoxResults.SelectedIndexChanged += listBoxResults_SelectedIndexChanged;

                    // The scene's display data and the layer list are rebuilt from the first
                    // section. This is only reached when the list has at least one section.
                    SectionView.SectionScene.UpdateDisplayData(crossSections.First());

                    SetupTunnelLayers(crossSections.FirstOrDefault());

                    // Draw Sections
                    RedrawDocument();
                }
            }
        }
    }
}
