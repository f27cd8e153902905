/*
 * Lays out and draws a printable page of cross-section plots using MigraDocCore for page setup and
 * PdfSharpCore XGraphics for drawing. SetupDocument works out page size, orientation and printable
 * area from the form controls and settings. SetHeaderAndFooter renders the header image and footer
 * table and records their heights in shared fields. SetupFontsAndBrushes fills the font and brush
 * fields that DrawPlot reads, so it has to run before any plot is drawn. DrawPlots splits an area
 * into a grid of slots for the current page and calls DrawPlot for each slot. DrawPlot frames the
 * slot, adds result boxes, captions, notes and scale text, shrinking the free area after each,
 * then passes what is left to the section or tunnel drawer.
 */
using PrileLin.Controls;
using PrileLin.Services;
using PrileLin.Settings;
using PrileLin.Views;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using BELMETO;
using BELMETO.Models;
using PdfSharpCore.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PrileLin.Forms
{
    public partial class SectionReport : Form, ISetup
    {
        // Sets up the document ready for printing
        private void SetupDocument(ref Document document, ref Unit actualWidth, ref Unit actualHeight, ref float width, ref float height, ref float fHeight, ref double leftMargin, ref double rightMargin, ref double topMargin, ref double botMargin)
        {
            // The orientation and paper size come from the form, and the margins from settings;
            // the same margins are read again below as point values for drawing.
            document.DefaultPageSetup.Orientation = this.GetOrientation();
            document.DefaultPageSetup.PageFormat = this.GetFormatFromString(this.comboPaperSize.SelectedItem.ToString());
            document.DefaultPageSetup.LeftMargin = Unit.FromCentimeter(this.settings.LeftMargin.Centimeter);
            document.DefaultPageSetup.RightMargin = Unit.FromCentimeter(this.settings.RightMargin.Centimeter);
            document.DefaultPageSetup.TopMargin = Unit.FromCentimeter(this.settings.TopMargin.Centimeter);
            document.DefaultPageSetup.BottomMargin = Unit.FromCentimeter(this.settings.BottomMargin.Centimeter);

            actualWidth = 0;
            actualHeight = 0;

            Unit width_total;
            Unit height_total;

            // width_total and height_total are the portrait size of the chosen format; the
            // branches below swap them for landscape.
            PageSetup.GetPageSize(document.DefaultPageSetup.PageFormat, out width_total, out height_total);

            // A4 size is read separately because fHeight is always based on A4, whatever paper
            // format is chosen.
            Unit a4width;
            Unit a4height;
            PageSetup.GetPageSize(PageFormat.A4, out a4width, out a4height);

            document.DefaultPageSetup.PageWidth = height_total;
            document.DefaultPageSetup.PageHeight = height_total;

            width = 0;
            height = 0;
            fHeight = 0;

            // The ref margins are plain doubles in points, so later drawing code can use them
            // directly with XGraphics coordinates.
            leftMargin = Unit.FromCentimeter(this.settings.LeftMargin.Centimeter).Point;
            rightMargin = Unit.FromCentimeter(this.settings.RightMargin.Centimeter).Point;
            topMargin = Unit.FromCentimeter(this.settings.TopMargin.Centimeter).Point;
            botMargin = Unit.FromCentimeter(this.settings.BottomMargin.Centimeter).Point;

            // width and height are the printable area, meaning page size minus margins. For
            // example, portrait A4 (about 595 x 842 pt) with 2 cm margins (about 56.7 pt each)
            // gives width ≈ 595 − 113.4 = 481.9 pt.
            if (document.DefaultPageSetup.Orientation == MigraDocCore.DocumentObjectModel.Orientation.Portrait)
            {
                // In portrait the page keeps its format size, so actualWidth/actualHeight are
                // width_total/height_total.
                width = width_total - (document.DefaultPageSetup.LeftMargin + document.DefaultPageSetup.RightMargin);
                height = height_total - (document.DefaultPageSetup.TopMargin + document.DefaultPageSetup.BottomMargin);
                fHeight = a4height - (document.DefaultPageSetup.TopMargin + document.DefaultPageSetup.BottomMargin);

                actualWidth = width_total;
                actualHeight = height_total;
            }
            else
            {
                // In landscape the format's height becomes the page width and vice versa; the
                // point margins are subtracted from those swapped sides, and fHeight uses the A4
                // width for the same reason.
                width = height_total - (float)(leftMargin + rightMargin);
                height = width_total - (float)(topMargin + botMargin);
                fHeight = a4width - (float)(topMargin + botMargin);

                actualWidth = height_total;
                actualHeight = width_total;
            }
        }

        // Draws a border around the boundaries of the document to give the user an idea of what the printed document will look like
        private void DrawDocumentBorder(XGraphics gfx, XPen pen, double leftMargin, double rightMargin, double topMargin, double botMargin, Unit actualWidth, Unit actualHeight)
        {
            // Draws the four margin edges in order: top edge left to right, right edge down,
            // bottom edge right to left, then left edge up. The right and bottom edges sit at the
            // full page size minus the right and bottom margins.
            gfx.DrawLine(pen, new PointF((float)leftMargin, (float)topMargin),
                new PointF((float)(actualWidth - rightMargin), (float)topMargin));
            gfx.DrawLine(pen, new PointF((float)(actualWidth - rightMargin), (float)topMargin),
                new PointF((float)(actualWidth - rightMargin), (float)(actualHeight - botMargin)));
            gfx.DrawLine(pen, new PointF((float)(actualWidth - rightMargin), (float)(actualHeight - botMargin)),
                new PointF((float)leftMargin, (float)(actualHeight - botMargin)));
            gfx.DrawLine(pen, new PointF((float)leftMargin, (float)(actualHeight - botMargin)),
                new PointF((float)leftMargin, (float)topMargin));
        }

        /// <summary>
        /// Adds two sections to the document (header image, then footer table), lays the document
        /// out, and draws each part onto gfx only when its checkbox is ticked. The rendered heights
        /// are stored in headerHeight and footerHeight for other layout code; both are reset to 0
        /// first, so an unticked part counts as taking no space.
        /// </summary>
        private void SetHeaderAndFooter(ref Document document, XGraphics gfx, float width, float fHeight, double leftMargin, double topMargin, double botMargin)
        {
            // Header and footer go in separate sections. Each section starts a new page, so
            // GetRenderInfoFromPage(1) finds the header image and GetRenderInfoFromPage(2) finds
            // the footer table.
            document.AddSection();
            MigraDocCore.DocumentObjectModel.Shapes.Image image = this.CreateHeaderForReport();
            document.LastSection.Add(image);

            document.AddSection();
            // The footer table is built at the printable width and A4-based height computed by
            // SetupDocument.
            Table footer = this.CreateFooterForReport((Unit)width, (Unit)fHeight);
            document.LastSection.Add(footer);

            DocumentRenderer docRenderer = new DocumentRenderer(document);
            // PrepareDocument performs the layout; it must run before GetRenderInfoFromPage can
            // return any page information.
            docRenderer.PrepareDocument();

            this.headerHeight = 0;
            this.footerHeight = 0;

            if (this.checkShowHeader.Checked)
            {
                RenderInfo info = docRenderer.GetRenderInfoFromPage(1).First();
                // The header is centred horizontally on the page using its laid-out content width,
                // and placed 2 mm below the top margin.
                docRenderer.RenderObject(gfx, (gfx.PageSize.Width / 2.0) - (info.LayoutInfo.ContentArea.Width / 2.0),
                    topMargin + PdfSharpCore.Drawing.XUnit.FromMillimeter(2),
                    info.LayoutInfo.ContentArea.Width,
                    image);

                this.headerHeight = info.LayoutInfo.ContentArea.Height;
            }

            if (this.checkShowFooter.Checked)
            {
                RenderInfo info = docRenderer.GetRenderInfoFromPage(2).First();
                // The footer's top is set so that its bottom edge rests on the bottom margin: page
                // height − footer height − bottom margin.
                docRenderer.RenderObject(gfx, leftMargin, gfx.PageSize.Height - info.LayoutInfo.ContentArea.Height - botMargin,
                    width, footer);

                this.footerHeight = info.LayoutInfo.ContentArea.Height;
            }
        }

        // Sets up fonts/brushes for rendering strings
        private void SetupFontsAndBrushes()
        {
            // Each of the four text roles ("String", "Scale", "Data", "Title Block") gets a font
            // from TextStyles and a solid brush. The brush colour is taken from the matching
            // colour control's BackColor, using only R, G and B, so the alpha channel is dropped.
            this.stringFont = new XFont(this.TextStyles["String"].Name, this.TextStyles["String"].Size, (XFontStyle)this.TextStyles["String"].Style);
            this.stringBrush = new XSolidBrush(XColor.FromArgb(this.colorString.BackColor.R, this.colorString.BackColor.G, this.colorString.BackColor.B));
            this.scaleFont = new XFont(this.TextStyles["Scale"].Name, this.TextStyles["Scale"].Size, (XFontStyle)this.TextStyles["Scale"].Style);
            this.scaleBrush = new XSolidBrush(XColor.FromArgb(this.colorScale.BackColor.R, this.colorScale.BackColor.G, this.colorScale.BackColor.B));
            this.dataFont = new XFont(this.TextStyles["Data"].Name, this.TextStyles["Data"].Size, (XFontStyle)this.TextStyles["Data"].Style);
            this.dataBrush = new XSolidBrush(XColor.FromArgb(this.colorData.BackColor.R, this.colorData.BackColor.G, this.colorData.BackColor.B));
            this.titleFont = new XFont(this.TextStyles["Title Block"].Name, this.TextStyles["Title Block"].Size, (XFontStyle)this.TextStyles["Title Block"].Style);
            this.titleBrush = new XSolidBrush(XColor.FromArgb(this.colorTitleBlock.BackColor.R, this.colorTitleBlock.BackColor.G, this.colorTitleBlock.BackColor.B));
        }

        // Draws a line loop given a set of points
        private void DrawPlotLineLoop(List<Point2D> linePoints, double minX, double minY, double ppmX, double ppmY,
            double height, PointF plotTopLeft,
            PdfSharpCore.Drawing.XGraphics gfx, PdfSharpCore.Drawing.XPen pen)
        {
            // Joins each point to the next one, so n points give n−1 segments. The last point is
            // then joined back to the first to close the loop.
            for (int i = 0; i < linePoints.Count - 1; i++)
            {
                Point2D point1 = linePoints[i];
                Point2D point2 = linePoints[i + 1];
                // Model to page mapping: x = (X − minX)·ppmX + left + 1, y = height − (Y −
                // minY)·ppmY + top + 1. The Y axis is flipped so that larger values draw higher.
                // For example, with minY = 100, ppmY = 2, height = 200 and Y = 150, y = top + 101.
                gfx.DrawLine(pen, new PointF((float)((point1.X - minX) * ppmX + plotTopLeft.X + 1),
                    (float)(height - (point1.Y - minY) * ppmY + plotTopLeft.Y + 1)),
                    new PointF((float)((point2.X - minX) * ppmX + plotTopLeft.X + 1),
                    (float)(height - (point2.Y - minY) * ppmY + plotTopLeft.Y + 1)));
            }

            // First() throws when linePoints is empty. With a single point, the loop draws nothing
            // and this closing segment has zero length.
            Point2D first = linePoints.First();
            Point2D last = linePoints.Last();

            gfx.DrawLine(pen, new PointF((float)((first.X - minX) * ppmX + plotTopLeft.X + 1),
                    (float)(height - (first.Y - minY) * ppmY + plotTopLeft.Y + 1)),
                    new PointF((float)((last.X - minX) * ppmX + plotTopLeft.X + 1),
                    (float)(height - (last.Y - minY) * ppmY + plotTopLeft.Y + 1)));
        }

        // Draws line points
        // Void line boundaries are represented by a void line
        // Line points must have its first element and the 2nd element comprise the start and end points of the line
        private void DrawPlotLines(List<Point2D> linePoints, double minX, double minY, double ppmX, double ppmY,
            double height, PointF plotTopLeft,
            PdfSharpCore.Drawing.XGraphics gfx, PdfSharpCore.Drawing.XPen pen)
        {
            // Points are taken in pairs, (0,1), (2,3) and so on, with no link between pairs. With
            // an odd count, the last point is ignored because i stops at Count − 1.
            for (int i = 0; i < linePoints.Count - 1; i += 2)
            {
                Point2D point1 = linePoints[i];
                Point2D point2 = linePoints[i + 1];
                gfx.DrawLine(pen, new PointF((float)((point1.X - minX) * ppmX + plotTopLeft.X + 1),
                    (float)(height - (point1.Y - minY) * ppmY + plotTopLeft.Y + 1)),
                    new PointF((float)((point2.X - minX) * ppmX + plotTopLeft.X + 1),
                    (float)(height - (point2.Y - minY) * ppmY + plotTopLeft.Y + 1)));
            }
        }

        // Draws a plot given a cross section
        private void DrawPlots(PdfSharpCore.Drawing.XGraphics gfx, PointF topLeft, PointF botRight, ReportType type)
        {
            // The slot rectangle is the area between topLeft and botRight, in points.
            int plotCounter = 0;
            int plotsAcross = (int)this.numericPlotsAcross.Value;
            int plotsDown = (int)this.numericPlotsDown.Value;
            float totalWidth = botRight.X - topLeft.X;
            float totalHeight = botRight.Y - topLeft.Y;

            // This is the index of the first cross section on this page. For example, with a 2 x 2
            // grid on page 3, it is 2·2·(3−1) = 8.
            plotCounter = plotsAcross * plotsDown * (this.currentPage - 1);

            if (plotsAcross != 1 || plotsDown != 1)
            {
                // Enough sets to fill the page
                XUnit xGap = XUnit.FromMillimeter(Convert.ToDouble(this.entryGapAcross.Text));
                XUnit yGap = XUnit.FromMillimeter(Convert.ToDouble(this.entryGapDown.Text));

                // There are plotsAcross + 1 gaps, one on each outer side and one between each pair
                // of plots. For example, a 500 pt width, 2 across and a 5 mm (about 14.17 pt) gap
                // gives (500 − 3·14.17)/2 ≈ 228.7 pt per plot.
                double plotWidth = (totalWidth - ((float)(plotsAcross + 1) * xGap)) / (float)plotsAcross;
                double plotHeight = (totalHeight - ((float)(plotsDown + 1) * yGap)) / (float)plotsDown;

                // The outer loop walks columns and the inner loop walks rows, so slots fill down
                // each column before moving across. Once the sections run out, the break ends each
                // remaining column straight away.
                for (int i = 0; i < plotsAcross; i++)
                {
                    for (int j = 0; j < plotsDown; j++)
                    {
                        if (plotCounter >= this.crossSections.Count) break;

                        // Slot i, j starts after i+1 gaps and i plot widths from the left, and
                        // after j+1 gaps and j plot heights from the top.
                        PointF plotTopLeft = new PointF((float)(topLeft.X + (i + 1) * xGap.Point + (i * plotWidth)), (float)(topLeft.Y + (j + 1) * yGap.Point + (j * plotHeight)));
                        PointF plotBotRight = new PointF((float)(plotTopLeft.X + plotWidth), (float)(plotTopLeft.Y + plotHeight));

                        DrawPlot(gfx, plotTopLeft, plotBotRight, plotCounter, type);

                        plotCounter++;
                    }
                }
            }
            else
            {
                // Only one plot in the page, use whole page
                plotCounter = plotsAcross * plotsDown * (this.currentPage - 1);

                // This only happens when currentPage is 0 or less, which gives a negative index.
                if (plotCounter <= -1) return;

                DrawPlot(gfx, topLeft, botRight, plotCounter, type);
            }
        }

        /// <summary>
        /// Draws one plot slot for cross section index count. After the frame, each optional
        /// element takes a band from the top or bottom of the slot by moving the local corner
        /// points: result boxes, the caption line, notes and the scale line. The remaining
        /// rectangle, inset by 1 pt on each side, becomes the drawing area passed on by report
        /// type. Reads the font and brush fields set by SetupFontsAndBrushes.
        /// </summary>
        private void DrawPlot(PdfSharpCore.Drawing.XGraphics gfx, PointF plotTopLeft, PointF plotBotRight, int count, ReportType type)
        {
            PointF plotTopRight = new PointF(plotBotRight.X, plotTopLeft.Y);
            PointF plotBotLeft = new PointF(plotTopLeft.X, plotBotRight.Y);
            float plotWidth = 0;
            float plotHeight = 0;

            XStringFormat format = new XStringFormat();
            XPen pen = new XPen(XColors.Black, 0.5);

            gfx.DrawLine(pen, plotTopLeft, plotTopRight);
            gfx.DrawLine(pen, plotTopRight, plotBotRight);
            gfx.DrawLine(pen, plotBotRight, plotBotLeft);
            gfx.DrawLine(pen, plotBotLeft, plotTopLeft);

            // The frame is already drawn, so an empty or out-of-range slot still shows an empty
            // box on the page. With chainages listed, a slot past the chosen ones (all of them
            // when none is chosen) stays empty.
            if (count >= this.crossSections.Count || count < 0 || this.listBoxChainages.Items.Count > 0 && count >= this.comboChainage.Items.Count) return;

            int chainageId = 0;
            // When chainages are listed, the combo entry at this slot must appear in the list box.
            // Its position in the list box is the cross section index used; if it does not appear,
            // the slot stays an empty frame.
            if (this.listBoxChainages.Items.Count >= 1)
            {
                if (this.listBoxChainages.Items.Contains(this.comboChainage.Items[count]))
                {
                    chainageId = this.listBoxChainages.Items.IndexOf(this.comboChainage.Items[count]);
                }
                else
                {
                    return;
                }
            }

            CrossSection cur = this.crossSections[chainageId];

            if (this.groupResults.Visible && this.settings.ShowResults)
            {
                double maxDataWidth = 0;
                double maxDataHeight = 0;
                double maxResWidth = 0;
                double maxResHeight = 0;
                double maxWidth = 0;
                double maxHeight = 0;
                int count2 = 0;

                // Measures the widest and tallest "name: value" line of the data entries; these
                // sizes control the box heights and the overflow warning.
                foreach (string name in cur.Data.Keys)
                {
                    XSize size = gfx.MeasureString(name + ": " + cur.Data[name], this.dataFont);

                    if (maxDataWidth < size.Width)
                        maxDataWidth = size.Width;
                    if (maxDataHeight < size.Height)
                        maxDataHeight = size.Height;
                }

                // Only results whose second key part is in SelectedReportResults are measured and
                // counted. count2 is that count, so the box height matches the rows drawn later.
                foreach ((string, string) pair in cur.Results.Keys)
                {
                    if (this.settings.SelectedReportResults.Contains(pair.Item2))
                    {
                        XSize size = gfx.MeasureString(pair + ": " + cur.Results[pair], this.dataFont);

                        if (maxResWidth < size.Width)
                            maxResWidth = size.Width;
                        if (maxResHeight < size.Height)
                            maxResHeight = size.Height;

                        count2++;
                    }
                }

                maxHeight = Math.Max(maxDataHeight, maxResHeight);
                maxWidth = Math.Max(maxDataWidth, maxResWidth);

                // Each box needs one row per entry plus a heading row, and each row is text height
                // + 3 pt. For example, 4 data entries at 10 pt give 10·5 + 3·5 = 65 pt. Both boxes
                // use the taller of the two heights.
                double dataHeight = maxDataHeight * ((double)cur.Data.Keys.Count + 1) + (3 * ((double)cur.Data.Keys.Count + 1));
                double resHeight = maxResHeight * ((double)count2 + 1) + (3 * ((double)count2 + 1));
                float allHeight = (float)Math.Max(dataHeight, resHeight);
                plotHeight = plotBotLeft.Y - plotTopLeft.Y;
                plotWidth = plotBotRight.X - plotBotLeft.X;

                // The left (data) box runs from 3 pt inside the slot's left edge to 1.5 pt short
                // of the slot's centre. The right (results) box starts 3 pt after that and ends 3
                // pt inside the right edge. Both sit 3 pt above the slot bottom. For example, a
                // 300 pt slot at x = 0 gives boxes from 3 to 148.5 and from 151.5 to 297.
                PointF boxBotLeft = new PointF(plotBotLeft.X + 3, plotBotLeft.Y - 3);
                PointF boxBotRight = new PointF(plotBotRight.X - (plotWidth / 2) - 1.5f, plotBotRight.Y - 3);
                PointF boxTopLeft = new PointF(boxBotLeft.X, boxBotLeft.Y - allHeight);
                PointF boxTopRight = new PointF(boxBotRight.X, boxTopLeft.Y);

                PointF boxBotLeft2 = new PointF(boxBotRight.X + 3, boxBotRight.Y);
                PointF boxBotRight2 = new PointF(plotBotRight.X - 3, boxBotRight.Y);
                PointF boxTopLeft2 = new PointF(boxBotLeft2.X, boxTopLeft.Y);
                PointF boxTopRight2 = new PointF(boxBotRight2.X, boxTopLeft2.Y);
                

                // The warning controls on the form show when the boxes do not fit inside the slot
                // height, or when the left box is no wider than the widest measured line plus 2
                // pt. Drawing still goes ahead either way.
                if ((plotHeight - 3) <= allHeight + 3 || boxBotRight.X - boxBotLeft.X <= maxWidth + 2)
                {
                    this.labelWarning.Visible = true;
                    this.pictureWarning.Visible = true;
                }
                else
                {
                    this.labelWarning.Visible = false;
                    this.pictureWarning.Visible = false;
                }
                    
                gfx.DrawLine(pen, boxBotLeft, boxBotRight);
                gfx.DrawLine(pen, boxBotRight, boxTopRight);
                gfx.DrawLine(pen, boxTopRight, boxTopLeft);
                gfx.DrawLine(pen, boxTopLeft, boxBotLeft);

                gfx.DrawLine(pen, boxBotLeft2, boxBotRight2);
                gfx.DrawLine(pen, boxBotRight2, boxTopRight2);
                gfx.DrawLine(pen, boxTopRight2, boxTopLeft2);
                gfx.DrawLine(pen, boxTopLeft2, boxBotLeft2);

                // The plot area's bottom moves to 3 pt above the boxes, and a line is drawn there
                // later to separate the plot from them.
                plotBotLeft.Y = boxTopLeft.Y - 3;
                plotBotRight.Y = plotBotLeft.Y;

                float curHeight;

                curHeight = 0;

                format.LineAlignment = XLineAlignment.Near;
                format.Alignment = XStringAlignment.Near;
                // Each box starts with a heading row. Every row, heading included, moves down by
                // the shared maxHeight + 3, so rows in both boxes line up.
                gfx.DrawString(Program.Language["SR_0061"],
                    this.dataFont,
                    this.dataBrush,
                    new PointF(boxTopLeft2.X + 2, boxTopLeft2.Y + curHeight), format);
                curHeight += (float)maxHeight + 3;
                // Results are walked by position from last to first, so they appear in reverse key
                // order. Each shown row has its label left-aligned and its value right-aligned
                // inside the box.
                for (int i = cur.Results.Keys.Count - 1; i >= 0; i--)
                {
                    var key = cur.Results.Keys.ElementAt(i);

                    if (this.settings.SelectedReportResults.Contains(key.Item2))
                    {
                        format.Alignment = XStringAlignment.Near;
                        gfx.DrawString(key.Item1 + ":",
                            this.dataFont,
                            this.dataBrush,
                            new PointF(boxTopLeft2.X + 2, boxTopLeft2.Y + curHeight), format);
                        format.Alignment = XStringAlignment.Far;
                        gfx.DrawString(cur.Results[key],
                            this.dataFont,
                            this.dataBrush,
                            new PointF(boxTopRight2.X - 2, boxTopRight2.Y + curHeight), format);
                        curHeight += (float)maxHeight + 3;
                    }
                }

                curHeight = 0;

                format.Alignment = XStringAlignment.Near;
                gfx.DrawString(Program.Language["PC_0003"],
                    this.dataFont,
                    this.dataBrush,
                    new PointF(boxTopLeft.X + 2, boxTopLeft.Y + curHeight), format);
                curHeight += (float)maxHeight + 3;
                // Data rows appear in key order, with the name on the left and the value
                // right-aligned 2 pt inside the box's right edge.
                foreach (string key in cur.Data.Keys)
                {
                    format.Alignment = XStringAlignment.Near;
                    gfx.DrawString(key + ":",
                        this.dataFont,
                        this.dataBrush,
                        new PointF(boxTopLeft.X + 2, boxTopLeft.Y + curHeight), format);
                    format.Alignment = XStringAlignment.Far;
                    gfx.DrawString(cur.Data[key],
                        this.dataFont,
                        this.dataBrush,
                        new PointF(boxTopRight.X - 2, boxTopRight.Y + curHeight), format);
                    curHeight += (float)maxHeight + 3;
                }

                gfx.DrawLine(pen, plotBotLeft, plotBotRight);
            }

            if (this.checkString.Checked)
            {
                string output;

                // The caption shows the alignment on the left and the chainage on the right. When
                // Chainage equals 1e+20, "N/A" is shown in place of the number.
                output = Program.Language["CO_CH"] + ":";
                if (cur.Chainage != 1e+20)
                {
                    output += ApplicationSettings.Window.GetDecimalString(cur.Chainage);
                }
                else
                {
                    output += "N/A";
                }

                XSize sizeText = gfx.MeasureString(output, stringFont);

                format.Alignment = XStringAlignment.Near;
                format.LineAlignment = XLineAlignment.Center;
                // With centre line alignment, the text centre at top + h/2 + 1.5 puts the text
                // band 1.5 pt below the top edge. The top then moves down by h + 3, which leaves
                // 1.5 pt below the text as well.
                gfx.DrawString(Program.Language["MW_0043"] + ": " + cur.Alignment, this.stringFont,
                    this.stringBrush, new PointF(plotTopLeft.X + 2, plotTopLeft.Y + (float)(sizeText.Height / 2f) + 1.5f), format);

                format.Alignment = XStringAlignment.Far;
                format.LineAlignment = XLineAlignment.Center;
                gfx.DrawString(output, this.stringFont, this.stringBrush,
                    new PointF(plotTopRight.X - 2, plotTopLeft.Y + (float)(sizeText.Height / 2f) + 1.5f), format);

                // Note slot 4 is centred on the caption row. When the caption is off, the else
                // branch gives that note its own top band of the same size.
                if (this.PictureBoxNotes[4] != "")
                {
                    string tempText = this.PictureBoxNotes[4];
                    PointF midPoint = new PointF((plotTopRight.X + plotTopLeft.X) / 2, plotTopLeft.Y);

                    format.Alignment = XStringAlignment.Center;
                    format.LineAlignment = XLineAlignment.Center;
                    gfx.DrawString(tempText, this.stringFont, this.stringBrush,
                        new PointF(midPoint.X, plotTopLeft.Y + (float)(sizeText.Height / 2f) + 1.5f), format);
                }

                plotTopLeft.Y += (float)sizeText.Height + 3f;
                plotTopRight.Y += (float)sizeText.Height + 3f;
            }
            else if (this.PictureBoxNotes[4] != "")
            {
                string tempText = this.PictureBoxNotes[4];
                PointF midPoint = new PointF((plotTopRight.X + plotTopLeft.X) / 2, plotTopLeft.Y);
                XSize sizeText = gfx.MeasureString(tempText, this.stringFont);

                format.Alignment = XStringAlignment.Center;
                format.LineAlignment = XLineAlignment.Center;
                gfx.DrawString(tempText, this.stringFont, this.stringBrush,
                    new PointF(midPoint.X, plotTopLeft.Y + (float)(sizeText.Height / 2f) + 1.5f), format);

                plotTopLeft.Y += (float)sizeText.Height + 3f;
                plotTopRight.Y += (float)sizeText.Height + 3f;
            }

            if (this.checkScale.Checked)
            {
                format.Alignment = XStringAlignment.Near;
                format.LineAlignment = XLineAlignment.Center;
                // The scale line sits in a band at the bottom of the plot area, which shrinks by
                // the text height + 3 pt.
                string output = "Hz: 1:" + cur.CurScaleX + " V: 1:" + cur.CurScaleY;
                XSize sizeText = gfx.MeasureString(output, scaleFont);

                gfx.DrawString(output, this.scaleFont, this.scaleBrush,
                    new PointF(plotBotLeft.X + 2, plotBotLeft.Y - (float)(sizeText.Height / 2) - 1.5f), format);

                plotBotLeft.Y -= (float)sizeText.Height + 3f;
                plotBotRight.Y -= (float)sizeText.Height + 3f;
            }

            // These two lines separate the top and bottom bands from the plot area. If no band was
            // taken, they fall on the frame edges.
            gfx.DrawLine(pen, plotTopLeft, plotTopRight);
            gfx.DrawLine(pen, plotBotLeft, plotBotRight);

            // Note slot 3 sits right-aligned just under the top band. Slot 2 is right-aligned,
            // half a line above the vertical middle. Slots 1 and 0 are left-aligned above the
            // bottom band, with slot 1 one row (h + 1.5 pt) above slot 0. These notes do not
            // shrink the drawing area.
            if (this.PictureBoxNotes[3] != "")
            {
                string tempText = this.PictureBoxNotes[3];
                XSize sizeText = gfx.MeasureString(tempText, titleFont);
                format.LineAlignment = XLineAlignment.Center;
                format.Alignment = XStringAlignment.Far;
                gfx.DrawString(tempText, this.titleFont, this.titleBrush,
                    new PointF(plotTopRight.X - 2, plotTopLeft.Y + (float)(sizeText.Height / 2f) + 1.5f), format);
            }

            if (this.PictureBoxNotes[2] != "")
            {
                string tempText = this.PictureBoxNotes[2];
                XSize sizeText = gfx.MeasureString(tempText, titleFont);
                PointF midPoint = new PointF(plotTopRight.X, (plotTopLeft.Y + plotBotLeft.Y) / 2);
                format.Alignment = XStringAlignment.Far;
                format.LineAlignment = XLineAlignment.Center;
                gfx.DrawString(tempText, this.titleFont, this.titleBrush,
                    new PointF(plotTopRight.X - 2, midPoint.Y - (float)(sizeText.Height / 2f)), format);
            }

            if (this.PictureBoxNotes[1] != "")
            {
                string tempText = this.PictureBoxNotes[1];
                XSize sizeText = gfx.MeasureString(tempText, titleFont);
                format.Alignment = XStringAlignment.Near;
                format.LineAlignment = XLineAlignment.Center;
                gfx.DrawString(tempText, this.titleFont, this.titleBrush,
                    new PointF(plotBotLeft.X + 2, plotBotLeft.Y - (float)(sizeText.Height * 1.5) - 3), format);
            }

            if (this.PictureBoxNotes[0] != "")
            {
                string tempText = this.PictureBoxNotes[0];
                XSize sizeText = gfx.MeasureString(tempText, titleFont);
                format.Alignment = XStringAlignment.Near;
                format.LineAlignment = XLineAlignment.Center;
                gfx.DrawString(tempText, this.titleFont, this.titleBrush,
                    new PointF(plotBotLeft.X + 2, plotBotLeft.Y - (float)(sizeText.Height / 2) - 1.5f), format);
            }

            // The 2 pt subtracted here matches the +1 pt inset that the drawing code adds on each
            // side.
            plotWidth = plotTopRight.X - plotTopLeft.X - 2;
            plotHeight = plotBotRight.Y - plotTopLeft.Y - 2;

            // The sizes are converted from points to centimetres and then divided by 100 before
            // being stored in settings.
            this.settings.PlotWidth = XUnit.FromPoint(plotWidth).Centimeter / 100;
            this.settings.PlotHeight = XUnit.FromPoint(plotHeight).Centimeter / 100;

            // Any other report type leaves the slot with only its frame, bands and notes.
            switch (type)
            {
                case ReportType.Section:
                case ReportType.SectionTemplate:
                    this.DrawSection(gfx, plotWidth, plotHeight, cur, plotTopLeft, plotTopRight, plotBotLeft, plotBotRight);
                    break;
                case ReportType.Tunnel:
                case ReportType.TunnelTemplate:
                    this.DrawTunnelSection(gfx, plotWidth, plotHeight, cur, plotTopLeft, plotTopRight, plotBotLeft, plotBotRight);
                    break;
            }
        }

        /// <summary>
        /// Plots the cross section's calculation points as 0.5 pt squares, each in the point's own
        /// colour. This only happens when the datum display flag is present and set in the section
        /// view. fSH and fSV are points per model unit over the scaled bounds. For example, a
        /// bounds size X of 50 in a 250 pt plot gives fSH = 5, so X = 20 with min X = 10 maps to
        /// left + 1 + 50.
        /// </summary>
        private void DrawSection(PdfSharpCore.Drawing.XGraphics gfx, float plotWidth, float plotHeight, CrossSection section,
            PointF plotTopLeft, PointF plotTopRight, PointF plotBotLeft, PointF plotBotRight)
        {
            PdfSharpCore.Drawing.XPen p = new PdfSharpCore.Drawing.XPen(XColors.Black, 1.0);
            Bounds bSection;

            bSection = this.GetScaledBounds(section.CurScaleX, section.CurScaleY, section.SectionBounds);

            double fSH = (double)plotWidth / bSection.Size.X;
            double fSV = (double)plotHeight / bSection.Size.Y;

            if (this.SectionView.SectionScene.DisplayData.ContainsKey(this.datum) && this.SectionView.SectionScene.DisplayData[this.datum])
            {
                List<BELMETO.Models.SectionPoint> calculationPoints = this.GetScaledSection(bSection, section.CalculationPoints);
                foreach (var pnt in calculationPoints)
                {
                    // The same pen is reused for every point and recoloured before each square is
                    // drawn.
                    p.Color = XColor.FromArgb(pnt.R, pnt.G, pnt.B);
                    gfx.DrawRectangle(p, (pnt.X - bSection.Min.X) * fSH + plotTopLeft.X + 1, plotHeight - (pnt.Y - bSection.Min.Y) * fSV + plotTopLeft.Y + 1, 0.5, 0.5);
                }
            }
        }
    }
}
