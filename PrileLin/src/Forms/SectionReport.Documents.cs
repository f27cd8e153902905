/*
 * Draws cross-section report pages onto a PdfSharpCore XGraphics surface and builds the
 * MigraDocCore header image and footer title block that frame them. The four document methods
 * share one layout sequence: SetupDocument fills margins and plot sizes through ref arguments,
 * then the border, header and footer are drawn, then a plot rectangle is derived and handed to
 * DrawPlots with a ReportType. DrawTunnelSection maps one section's model coordinates into a plot
 * cell, using the window from GetScaledBounds, and draws each layer the SectionView display
 * toggles allow. The class fields settings, currentPage, maxPage, dataFont and dataBrush carry
 * state between these methods and the form's controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using Document = MigraDocCore.DocumentObjectModel.Document;
using Font = MigraDocCore.DocumentObjectModel.Font;
using Image = MigraDocCore.DocumentObjectModel.Shapes.Image;
using Table = MigraDocCore.DocumentObjectModel.Tables.Table;
using ImageSource = MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource;

using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Services;
using PrileLin.Settings;
using PrileLin.Views;
using BELMETO.Models;

using CrossSection = BELMETO.Models.CrossSection;
using Math = System.Math;
using Shading = PrileLin.Services.Shading;

namespace PrileLin.Forms
{
    public partial class SectionReport : Form, ISetup
    {
        /// <summary>
        /// Sections whose Chainage equals 1E+20 are drawn by DrawSection instead, with the same
        /// arguments; all other sections are drawn layer by layer here. Every layer uses the same
        /// mapping: page x = (x - min.X) * scaleX + plotTopLeft.X + 1 and page y = plotHeight - (y
        /// - min.Y) * scaleY + plotTopLeft.Y + 1. The y term is subtracted from plotHeight because
        /// page y grows downward. For example, with min (10, 5), scaleX = scaleY = 10 and
        /// plotHeight 100, the point (15, 7) lands at x 51 and y 81, each offset by plotTopLeft.
        /// </summary>
        private void DrawTunnelSection(XGraphics gfx, float plotWidth, float plotHeight, CrossSection section, PointF plotTopLeft, PointF plotTopRight,PointF plotBotLeft, PointF plotBotRight)
        {
            // One pen is reused and mutated by every layer, so each layer sets the colour and
            // width it needs before drawing.
            XPen pen = new XPen(XColors.Black, 1);

            // Ensuring the right section has been taken in
            if (section.Chainage != 1E+20)
            {
                // Calculating which portion of the section to plot
                Bounds plotBounds = GetScaledBounds(section.CurScaleX, section.CurScaleY, section.SectionBounds);
                // Pixels per model unit along each axis, so the whole scaled window fills the
                // cell. For example, a 200-wide cell over a 20-unit window gives 10. A window of
                // zero width or height gives an infinite factor.
                double scaleX = plotWidth / plotBounds.Size.X;
                double scaleY = plotHeight / plotBounds.Size.Y;

                // draws any calculation points (normally cloud points) that are in the calculated section
                if (SectionView.SectionScene.DisplayData.ContainsKey(datum) && SectionView.SectionScene.DisplayData[datum])
                {
                    // Points come from GetScaledSection over the plot window rather than straight
                    // from CalculationPoints.
                    List<SectionPoint> points = GetScaledSection(plotBounds, section.CalculationPoints);
                    foreach (SectionPoint p in points)
                    {
                        // Each point is drawn in its own RGB colour as a 0.5 by 0.5 rectangle
                        // outline.
                        pen.Color = XColor.FromArgb((int)p.R, (int)p.G, (int)p.B);
                        gfx.DrawRectangle(pen, ((p.X - plotBounds.Min.X) * scaleX) + plotTopLeft.X + 1, plotHeight - ((p.Y - plotBounds.Min.Y) * scaleY) + plotTopLeft.Y + 1, 0.5, 0.5);
                    }
                }

                // This resets the pen after the per-point colours, so the outline layers below
                // draw in black at half width.
                pen.Color = XColors.Black;
                pen.Width = 0.5;
                
                // Each outline layer is drawn only when its list has at least one entry and its
                // DisplayData key is present and true. A null list makes the ?. comparison false,
                // so the layer is skipped. Design and dynamic profiles go through
                // DrawPlotLineLoop, while their fitted variants go through DrawPlotLines.
                if (section.DesignPoints?.Count >= 1 && SectionView.SectionScene.DisplayData.ContainsKey(design) && SectionView.SectionScene.DisplayData[design])
                {
                    DrawPlotLineLoop(section.DesignPoints, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                }
                if (section.FittedDesignPoints?.Count >= 1 && SectionView.SectionScene.DisplayData.ContainsKey(designFitted) && SectionView.SectionScene.DisplayData[designFitted])
                {
                    DrawPlotLines(section.FittedDesignPoints, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                }
                if (section.DynamicPoints?.Count >= 1 && SectionView.SectionScene.DisplayData.ContainsKey(dynamicProfile) && SectionView.SectionScene.DisplayData[dynamicProfile])
                {
                    DrawPlotLineLoop(section.DynamicPoints, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                }
                if (section.FittedDynamicPoints?.Count >= 1 && SectionView.SectionScene.DisplayData.ContainsKey(dynamicProfileFitted) && SectionView.SectionScene.DisplayData[dynamicProfileFitted])
                {
                    DrawPlotLines(section.FittedDynamicPoints, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                }

                // Rails are drawn only as a pair. Both lists must be non-empty and the same
                // length, otherwise neither rail is drawn.
                if (section.LeftRail?.Count >= 1)
                {
                    if (section.RightRail?.Count >= 1 && section.LeftRail.Count == section.RightRail.Count && SectionView.SectionScene.DisplayData.ContainsKey(rails) && SectionView.SectionScene.DisplayData[rails])
                    {
                        DrawPlotLineLoop(section.LeftRail, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                        DrawPlotLineLoop(section.RightRail, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                    }
                }

                // The fitted rails follow the same pairing rule under the railsFitted toggle.
                if (section.FittedLeftRail?.Count >= 1)
                {
                    if (section.FittedRightRail?.Count >= 1 && section.FittedLeftRail.Count == section.FittedRightRail.Count && SectionView.SectionScene.DisplayData.ContainsKey(railsFitted) && SectionView.SectionScene.DisplayData[railsFitted])
                    {
                        DrawPlotLineLoop(section.FittedLeftRail, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                        DrawPlotLineLoop(section.FittedRightRail, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                    }
                }

                if (SectionView.SectionScene.DisplayData.ContainsKey(underOverBreak) && SectionView.SectionScene.DisplayData[underOverBreak])
                {
                    // Handling polygon shading types and colour
                    List<Point2D> underHatches = Shading.CalcShadingPoints(ApplicationSettings.Tunnel.UnderbreakShadingType, section.MaxBounds);
                    // Both hatch-line sets are built once from section.MaxBounds, before the
                    // polygon loop. Each clearance polygon then clips the set that matches its
                    // break type.
                    List<Point2D> overHatches = Shading.CalcShadingPoints(ApplicationSettings.Tunnel.OverbreakShadingType, section.MaxBounds);

                    foreach (ClearancePolygon p in section.Clearances)
                    {
                        // Polygons with fewer than two points are skipped entirely: no outline and
                        // no fill.
                        if (p.Points.Count > 1)
                        {
                            if (p.IsOverBreak)
                            {
                                pen.Color = XColor.FromArgb(ApplicationSettings.Tunnel.OverbreakShadingColor.R, ApplicationSettings.Tunnel.OverbreakShadingColor.G, ApplicationSettings.Tunnel.OverbreakShadingColor.B);
                            }
                            else
                            {
                                pen.Color = XColor.FromArgb(ApplicationSettings.Tunnel.UnderbreakShadingColor.R, ApplicationSettings.Tunnel.UnderbreakShadingColor.G, ApplicationSettings.Tunnel.UnderbreakShadingColor.B);
                            }
                            // The outline uses the break colour set just above, and the same pen
                            // then edges the fill triangles or hatch lines.
                            DrawPlotLineLoop(p.Points, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);

                            //HATCH or SOLID FILL
                            List<Point2D> hatches = new List<Point2D>();
                            // For FillType.NONE only the outline is drawn. SOLIDFILL fills the
                            // triangles from CalcSolidFillTriangles, and any other type clips the
                            // precomputed hatch lines to the polygon with CalcIntersectLines and
                            // draws them.
                            if (p.IsOverBreak)
                            {
                                switch (ApplicationSettings.Tunnel.OverbreakShadingType)
                                {
                                    case FillType.NONE:
                                        break;

                                    case FillType.SOLIDFILL:
                                        // The triangles come back as one flat list, read three
                                        // points at a time.
                                        hatches = p.CalcSolidFillTriangles();
                                        XSolidBrush overSolidBrush = new XSolidBrush(XColor.FromArgb(ApplicationSettings.Tunnel.OverbreakShadingColor.R, ApplicationSettings.Tunnel.OverbreakShadingColor.G, ApplicationSettings.Tunnel.OverbreakShadingColor.B));
                                        // The bound Count - 2 stops before an incomplete trailing
                                        // group. For example, with 7 points i takes 0 and 3,
                                        // giving two triangles, and the seventh point is ignored.
                                        for (int i = 0; i < hatches.Count - 2; i += 3)
                                        {
                                            Point2D p1 = hatches[i];
                                            Point2D p2 = hatches[i + 1];
                                            Point2D p3 = hatches[i + 2];

                                            // Triangle vertices use the same model-to-page mapping
                                            // as the other layers, cast to float for PointF.
                                            PointF pt1 = new PointF((float)((p1.X - plotBounds.Min.X) * scaleX) + plotTopLeft.X + 1f, (float)(plotHeight - ((p1.Y - plotBounds.Min.Y) * scaleY) + plotTopLeft.Y + 1f));
                                            PointF pt2 = new PointF((float)((p2.X - plotBounds.Min.X) * scaleX) + plotTopLeft.X + 1f, (float)(plotHeight - ((p2.Y - plotBounds.Min.Y) * scaleY) + plotTopLeft.Y + 1f));
                                            PointF pt3 = new PointF((float)((p3.X - plotBounds.Min.X) * scaleX) + plotTopLeft.X + 1f, (float)(plotHeight - ((p3.Y - plotBounds.Min.Y) * scaleY) + plotTopLeft.Y + 1f));

                                            // Each triangle is filled with the overbreak brush and
                                            // also outlined with the current pen.
                                            gfx.DrawPolygon(pen, overSolidBrush, new PointF[] { pt1, pt2, pt3 }, XFillMode.Winding);
                                        }

                                        break;

                                    default:
                                        // Only the segments of the shared overbreak hatch lines
                                        // that fall inside this polygon are kept.
                                        hatches = p.CalcIntersectLines(overHatches);
                                        DrawPlotLines(hatches, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                                        break;
                                }
                            }
                            else
                            {
                                switch (ApplicationSettings.Tunnel.UnderbreakShadingType)
                                {
                                    case FillType.NONE:
                                        break;

                                    case FillType.SOLIDFILL:
                                        // This is the underbreak counterpart of the solid fill
                                        // above, with the same three-points-per-triangle rule and
                                        // the same dropped remainder.
                                        hatches = p.CalcSolidFillTriangles();
                                        XSolidBrush underSolidBrush = new XSolidBrush(XColor.FromArgb(ApplicationSettings.Tunnel.UnderbreakShadingColor.R, ApplicationSettings.Tunnel.UnderbreakShadingColor.G, ApplicationSettings.Tunnel.UnderbreakShadingColor.B));
                                        for (int i = 0; i < hatches.Count - 2; i += 3)
                                        {
                                            Point2D p1 = hatches[i];
                                            Point2D p2 = hatches[i + 1];
                                            Point2D p3 = hatches[i + 2];
                                            PointF pt1 = new PointF((float)((p1.X - plotBounds.Min.X) * scaleX) + plotTopLeft.X + 1f, (float)(plotHeight - ((p1.Y - plotBounds.Min.Y) * scaleY) + plotTopLeft.Y + 1f));
                                            PointF pt2 = new PointF((float)((p2.X - plotBounds.Min.X) * scaleX) + plotTopLeft.X + 1f, (float)(plotHeight - ((p2.Y - plotBounds.Min.Y) * scaleY) + plotTopLeft.Y + 1f));
                                            PointF pt3 = new PointF((float)((p3.X - plotBounds.Min.X) * scaleX) + plotTopLeft.X + 1f, (float)(plotHeight - ((p3.Y - plotBounds.Min.Y) * scaleY) + plotTopLeft.Y + 1f));

                                            gfx.DrawPolygon(pen, underSolidBrush, new PointF[] { pt1, pt2, pt3 }, XFillMode.Winding);
                                        }

                                        break;

                                    default:
                                        // Only the segments of the shared underbreak hatch lines
                                        // that fall inside this polygon are kept.
                                        hatches = p.CalcIntersectLines(underHatches);
                                        DrawPlotLines(hatches, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                                        break;
                                }
                            }
                        }
                    }
                }
                // Clearance labels depend on the form checkbox, not on a DisplayData toggle. Each
                // DesignOffsets entry is labelled at the CalculationPoints entry with the same
                // index, so CalculationPoints must have at least as many entries as DesignOffsets.
                if (checkBoxShowClearances.Checked)
                {
                    //print out clearances
                    for ( int i = 0; i < section.DesignOffsets.Count; i++)
                    {
                        // Labels use the raw CalculationPoints, not the windowed list drawn above,
                        // so a label can sit outside the plotted points.
                        SectionPoint point = section.CalculationPoints[i];
                        string text = ApplicationSettings.Window.GetDecimalString(section.DesignOffsets[i]);
                        var textSize = gfx.MeasureString(text, dataFont);
                        // Text starts 4 units right of the point and is pushed down by half its
                        // measured height. dataFont and dataBrush are class fields, and the
                        // document methods call SetupFontsAndBrushes before DrawPlots.
                        gfx.DrawString(text, dataFont, dataBrush, new PointF((float)((point.X - plotBounds.Min.X) * scaleX + plotTopLeft.X + 4), (float)(plotHeight - (point.Y - plotBounds.Min.Y) * scaleY + plotTopLeft.Y + 1 + textSize.Height / 2)));
                    }
                }
                // The best-fit circle needs at least two points.
                if (SectionView.SectionScene.DisplayData.ContainsKey(bestFit) && SectionView.SectionScene.DisplayData[bestFit] && section.BestFitCircle.Count >= 2)
                {
                    // A fresh black pen replaces the shared one, which may still hold an
                    // underbreak or overbreak colour from the clearance loop.
                    pen = new XPen(XColors.Black, 0.5);
                    DrawPlotLineLoop(section.BestFitCircle, plotBounds.Min.X, plotBounds.Min.Y, scaleX, scaleY, plotHeight, plotTopLeft, gfx, pen);
                }
            }
            else
            {
                DrawSection(gfx, plotWidth, plotHeight, section, plotTopLeft, plotTopRight, plotBotLeft, plotBotRight);
            }
        }

        /// <summary>
        /// This layout sequence is repeated in the three methods below; only the ReportType passed
        /// to DrawPlots differs. SetupDocument must run first, because the border, header, footer
        /// and plot area all read the margins and sizes it writes back through ref.
        /// </summary>
        private void DrawSectionDocument(XGraphics gfx)
        {
            // A new MigraDoc document passed by ref into SetupDocument and SetHeaderAndFooter.
            Document sectionDoc = new Document();

            // All of these start at zero and are filled by SetupDocument.
            Unit topMargin = 0, leftMargin = 0;
            float plotWidth = 0;
            float plotHeight = 0;
            float footerWidth = 0;

            double totalMarginTop = 0;
            double totalMarginBottom = 0;
            double maxDrawingHeight = 0;
            double maxDrawingWidth = 0;

            SetupDocument(ref sectionDoc, ref topMargin, ref leftMargin, ref plotWidth, ref plotHeight, ref footerWidth, ref totalMarginTop, ref totalMarginBottom, ref maxDrawingHeight, ref maxDrawingWidth);
            DrawDocumentBorder(gfx, new XPen(XColors.Black, 0.5), totalMarginTop, totalMarginBottom, maxDrawingHeight, maxDrawingWidth, topMargin, leftMargin);

            SetHeaderAndFooter(ref sectionDoc, gfx, plotWidth, footerWidth, totalMarginTop, maxDrawingHeight, maxDrawingWidth);

            //Plots
            PointF plotAreaTopLeft = new PointF((float)totalMarginTop, (float)(maxDrawingHeight + headerHeight + PdfSharpCore.Drawing.XUnit.FromMillimeter(4)));
            // The plot area runs from just below the header, with a 4 mm gap converted to points,
            // down to the top of the footer. Its x range starts at totalMarginTop and spans
            // plotWidth.
            PointF plotAreaBotRight = new PointF((float)(totalMarginTop + plotWidth), (float)(maxDrawingHeight + plotHeight - footerHeight));

            // Fonts and brushes must be ready before DrawPlots, because the section drawing reads
            // dataFont and dataBrush.
            SetupFontsAndBrushes();

            DrawPlots(gfx, plotAreaTopLeft, plotAreaBotRight, ReportType.Section);
        }

        /// <summary>
        /// Follows the DrawSectionDocument sequence with ReportType.TunnelSection.
        /// </summary>
        private void DrawTunnelSectionDocument(XGraphics gfx)
        {
            Document sectionDoc = new Document();

            Unit topMargin = 0, leftMargin = 0;
            float plotWidth = 0;
            float plotHeight = 0;
            float footerWidth = 0;

            double totalMarginTop = 0;
            double totalMarginBottom = 0;
            double maxDrawingHeight = 0;
            double maxDrawingWidth = 0;

            SetupDocument(ref sectionDoc, ref topMargin, ref leftMargin, ref plotWidth, ref plotHeight, ref footerWidth, ref totalMarginTop, ref totalMarginBottom, ref maxDrawingHeight, ref maxDrawingWidth);
            DrawDocumentBorder(gfx, new XPen(XColors.Black, 0.5), totalMarginTop, totalMarginBottom, maxDrawingHeight, maxDrawingWidth, topMargin, leftMargin);

            SetHeaderAndFooter(ref sectionDoc, gfx, plotWidth, footerWidth, totalMarginTop, maxDrawingHeight, maxDrawingWidth);

            //Plots
            PointF plotAreaTopLeft = new PointF((float)totalMarginTop, (float)(maxDrawingHeight + headerHeight + PdfSharpCore.Drawing.XUnit.FromMillimeter(4)));
            PointF plotAreaBotRight = new PointF((float)(totalMarginTop + plotWidth), (float)(maxDrawingHeight + plotHeight - footerHeight));

            SetupFontsAndBrushes();

            DrawPlots(gfx, plotAreaTopLeft, plotAreaBotRight, ReportType.TunnelSection);
        }

        /// <summary>
        /// Follows the DrawSectionDocument sequence with ReportType.PointCloudSection.
        /// </summary>
        private void DrawPointCloudSectionDocument(XGraphics gfx)
        {
            Document sectionDoc = new Document();

            Unit topMargin = 0, leftMargin = 0;
            float plotWidth = 0;
            float plotHeight = 0;
            float footerWidth = 0;

            double totalMarginTop = 0;
            double totalMarginBottom = 0;
            double maxDrawingHeight = 0;
            double maxDrawingWidth = 0;

            SetupDocument(ref sectionDoc, ref topMargin, ref leftMargin, ref plotWidth, ref plotHeight, ref footerWidth, ref totalMarginTop, ref totalMarginBottom, ref maxDrawingHeight, ref maxDrawingWidth);
            DrawDocumentBorder(gfx, new XPen(XColors.Black, 0.5), totalMarginTop, totalMarginBottom, maxDrawingHeight, maxDrawingWidth, topMargin, leftMargin);

            SetHeaderAndFooter(ref sectionDoc, gfx, plotWidth, footerWidth, totalMarginTop, maxDrawingHeight, maxDrawingWidth);

            //Plots
            PointF plotAreaTopLeft = new PointF((float)totalMarginTop, (float)(maxDrawingHeight + headerHeight + PdfSharpCore.Drawing.XUnit.FromMillimeter(4)));
            PointF plotAreaBotRight = new PointF((float)(totalMarginTop + plotWidth), (float)(maxDrawingHeight + plotHeight - footerHeight));

            SetupFontsAndBrushes();

            DrawPlots(gfx, plotAreaTopLeft, plotAreaBotRight, ReportType.PointCloudSection);
        }

        /// <summary>
        /// Follows the DrawSectionDocument sequence with ReportType.PointCloudTunnelSection.
        /// </summary>
        private void DrawPointCloudTunnelSectionDocument(XGraphics gfx)
        {
            Document sectionDoc = new Document();

            Unit topMargin = 0, leftMargin = 0;
            float plotWidth = 0;
            float plotHeight = 0;
            float footerWidth = 0;

            double totalMarginTop = 0;
            double totalMarginBottom = 0;
            double maxDrawingHeight = 0;
            double maxDrawingWidth = 0;

            SetupDocument(ref sectionDoc, ref topMargin, ref leftMargin, ref plotWidth, ref plotHeight, ref footerWidth, ref totalMarginTop, ref totalMarginBottom, ref maxDrawingHeight, ref maxDrawingWidth);
            DrawDocumentBorder(gfx, new XPen(XColors.Black, 0.5), totalMarginTop, totalMarginBottom, maxDrawingHeight, maxDrawingWidth, topMargin, leftMargin);

            SetHeaderAndFooter(ref sectionDoc, gfx, plotWidth, footerWidth, totalMarginTop, maxDrawingHeight, maxDrawingWidth);

            //Plots
            PointF plotAreaTopLeft = new PointF((float)totalMarginTop, (float)(maxDrawingHeight + headerHeight + PdfSharpCore.Drawing.XUnit.FromMillimeter(4)));
            PointF plotAreaBotRight = new PointF((float)(totalMarginTop + plotWidth), (float)(maxDrawingHeight + plotHeight - footerHeight));

            SetupFontsAndBrushes();

            DrawPlots(gfx, plotAreaTopLeft, plotAreaBotRight, ReportType.PointCloudTunnelSection);
        }

        /// <summary>
        /// Builds the header logo image. Any exception is caught and shown as a warning box, and
        /// whatever image was assigned so far is returned: either the initial empty Image or the
        /// partly configured one.
        /// </summary>
        private Image CreateHeaderForReport()
        {
            Image image = new Image();
            try
            {
                ImageSource.IImageSource src;

                // An empty or missing header logo path falls back to the embedded placeholder
                // bitmap.
                if (settings.HeaderLogoPath == "" || !File.Exists(settings.HeaderLogoPath))
                {
                    byte[] placeholder = GetBytesFromBitmap(PrileLin.Properties.Resources.LogoPlaceholder);
                    // The lambda captures bytes that were already read, so the placeholder is
                    // converted only once per call.
                    src = ImageSource.FromBinary("LogoPlaceholder", () => placeholder);
                }
                else
                {
                    src = ImageSource.FromFile(settings.HeaderLogoPath);
                }

                image = new Image { Source = src };

                // Height is 8% of the A4 long side in portrait or the short side in landscape,
                // always measured on A4 whatever page is printed. For portrait that is about 0.08
                // × 842 ≈ 67 points.
                if (settings.Orientation == ReportOrientation.Portrait)
                {
                    image.Height = 0.08 * PageSizeConverter.ToSize(PageSize.A4).Height;
                }
                else
                {
                    image.Height = 0.08*PageSizeConverter.ToSize(PageSize.A4).Width;
                }
             
                image.Left = ShapePosition.Center;
                image.Top = ShapePosition.Center;
                // With the aspect ratio locked, the width follows from the height just set.
                image.LockAspectRatio = true;
            }
            catch
            {
                BELMETOMessageBox.Show(Program.Language["MB_0085"], Program.Language["MB_0036"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return image;
        }

        /// <summary>
        /// Builds a 4-column, 5-row title block whose columns add up to width. For width 400 the
        /// columns are 200, 30, 70 and 100. For height 800 the rows are 50 and then four of 10.
        /// Notes fill column 0 across all rows. The footer logo spans columns 1 and 2 in the top
        /// row. Below it, the application logo and the text each span rows 1 to 4. Column 3 holds,
        /// row by row: project and title, date, scales, operator and drawing number.
        /// </summary>
        private Table CreateFooterForReport(Unit width, Unit height)
        {
            Table table = new Table();
            
            table.Borders.Visible = true;
            table.Borders.Width = new Unit(0.5);
            table.AddColumn().Width = 0.5 * width;
            table.AddColumn().Width = 0.3 * (0.25 * width);
            table.AddColumn().Width = 0.7 * (0.25 * width);
            table.AddColumn().Width = 0.25 * width;
            table.AddRow().Height = height / 16f;
            table.AddRow().Height = height / 80f;
            table.AddRow().Height = height / 80f;
            table.AddRow().Height = height / 80f;
            table.AddRow().Height = height / 80f;
            // MergeDown 4 makes the notes cell cover all five rows.
            table.Rows[0][0].MergeDown = 4;
            // MergeRight 1 joins columns 1 and 2 in the top row for the footer logo.
            table.Rows[0][1].MergeRight = 1;
            // Both lower middle cells merge down through the last row.
            table.Rows[1][1].MergeDown = 3;
            table.Rows[1][2].MergeDown = 3;

            ImageSource.IImageSource src;

            // A missing or unset footer logo path uses the embedded placeholder.
            if (!File.Exists(settings.FooterLogoPath))
            {
                byte[] placeholder = GetBytesFromBitmap(PrileLin.Properties.Resources.LogoPlaceholder);
                src = ImageSource.FromBinary("LogoPlaceholder", () => placeholder);
            }
            else
            {
                src = ImageSource.FromFile(settings.FooterLogoPath);
            }

            table.Rows[0][1].Format.Alignment = ParagraphAlignment.Center;
            table.Rows[0][1].VerticalAlignment = VerticalAlignment.Center;
            Image logo = table.Rows[0][1].AddParagraph().AddImage(src);
            // The logo is sized to 80% of the top row's height, and the locked aspect ratio
            // derives its width.
            logo.Height = table.Rows[0].Height * 0.8;
            logo.LockAspectRatio = true;
            logo.WrapFormat = new WrapFormat() { DistanceTop = 0, DistanceBottom = 0, DistanceLeft = 0,
                DistanceRight = 0 };

            table.Rows[1][1].Format.Alignment = ParagraphAlignment.Center;
            table.Rows[1][1].VerticalAlignment = VerticalAlignment.Center;
            byte[] companyLogo = GetBytesFromBitmap(PrileLin.Properties.Resources.BELMETOLogo);
            logo = table.Rows[1][1].AddParagraph().AddImage(ImageSource.FromBinary("BELMETOLogo", () => companyLogo));
            // SetImageSize receives the merged cell's height (one small row times four), the
            // column width and the bitmap's own pixel size.
            SetImageSize((float)table.Rows[1].Height * 4, table.Rows[1][1].Column.Width, PrileLin.Properties.Resources.BELMETOLogo.Height, PrileLin.Properties.Resources.BELMETOLogo.Width, ref logo);
            logo.WrapFormat = new WrapFormat()
            {
                DistanceTop = 0,
                DistanceBottom = 0,
                DistanceLeft = 0,
                DistanceRight = 0
            };

            table.Rows[1][2].Format.Alignment = ParagraphAlignment.Center;
            table.Rows[1][2].VerticalAlignment = VerticalAlignment.Center;
            Paragraph paragraph = table.Rows[1][2].AddParagraph();
            // This small text block uses a fixed 4-point Arial in the title block colour.
            paragraph.Format = new ParagraphFormat() { Font = new Font("Arial", 4) { Color = settings.TitleBlockFont.Color } };
            paragraph.AddText("Surveying and Engineering Software");
            paragraph.AddLineBreak();
            paragraph.AddText("www.fieldsoft.example");

            paragraph = table.Rows[0][0].AddParagraph();
            // The stored font name may be in the FontFamily.ToString form, so "[FontFamily:
            // Name=Arial]" becomes "Arial" here. Each title block cell repeats this conversion
            // with its own font object.
            paragraph.Format.Font = new MigraDocCore.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) { Color = settings.TitleBlockFont.Color, Bold = settings.TitleBlockFont.Bold, Italic = settings.TitleBlockFont.Italic };
            // When the title block checkbox is off, every cell stays in place but is left empty.
            if (checkTitleBlock.Checked)
            {
                paragraph.AddText("Notes: ");
                foreach (string note in settings.Notes)
                {
                    // Empty notes are skipped. Each remaining note goes on its own tab-indented
                    // line.
                    if (note != "")
                    {
                        paragraph.AddTab();
                        paragraph.AddText(note);
                        paragraph.AddLineBreak();
                    }
                }
            }

            table.Rows[0][3].Format.Alignment = ParagraphAlignment.Left;
            table.Rows[0][3].VerticalAlignment = VerticalAlignment.Top;
            paragraph = table.Rows[0][3].AddParagraph();
            paragraph.Format.Font = new MigraDocCore.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) { Color = settings.TitleBlockFont.Color, Bold = settings.TitleBlockFont.Bold, Italic = settings.TitleBlockFont.Italic };
            // Only the file name of the project path is printed, and only when a path is set.
            if (ApplicationSettings.Window.ProjectPath != null && checkTitleBlock.Checked)
            {
                paragraph.AddText("Project: " + Path.GetFileName(ApplicationSettings.Window.ProjectPath));
                paragraph.AddLineBreak();
            }

            if (checkTitleBlock.Checked)
            {
                paragraph.AddText("Title:");
                paragraph.AddTab();
                paragraph.AddText(settings.Title1);
                paragraph.AddLineBreak();
                paragraph.AddTab();
                paragraph.AddText(settings.Title2);
                paragraph.AddLineBreak();
                paragraph.AddTab();
                paragraph.AddText(settings.Title3);
            }

            table.Rows[1][3].Format.Alignment = ParagraphAlignment.Left;
            table.Rows[1][3].VerticalAlignment = VerticalAlignment.Center;
            paragraph = table.Rows[1][3].AddParagraph();
            paragraph.Format = new ParagraphFormat { Font = new MigraDocCore.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) { Color = settings.TitleBlockFont.Color, Bold = settings.TitleBlockFont.Bold, Italic = settings.TitleBlockFont.Italic } };
            if (checkTitleBlock.Checked)
            {
                // The date is taken when the footer is built and formatted in the current
                // culture's short form.
                paragraph.AddText("Date:   " + DateTime.Now.ToShortDateString());
            }

            table.Rows[2][3].Format.Alignment = ParagraphAlignment.Left;
            table.Rows[2][3].VerticalAlignment = VerticalAlignment.Center;
            paragraph = table.Rows[2][3].AddParagraph();
            paragraph.Format = new ParagraphFormat { Font = new MigraDocCore.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) { Color = settings.TitleBlockFont.Color, Bold = settings.TitleBlockFont.Bold, Italic = settings.TitleBlockFont.Italic } };
            if (checkTitleBlock.Checked)
            {
                // The scale entries are printed as typed. For example, 500 and 100 give "Hz:
                // 1:500.  V: 1:100.".
                paragraph.AddText("Hz: 1:" + entryHScale.Text + ".  V: 1:" + entryVScale.Text + ".");
            }

            table.Rows[3][3].Format.Alignment = ParagraphAlignment.Left;
            table.Rows[3][3].VerticalAlignment = VerticalAlignment.Center;
            paragraph = table.Rows[3][3].AddParagraph();
            paragraph.Format = new ParagraphFormat { Font = new MigraDocCore.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) { Color = settings.TitleBlockFont.Color, Bold = settings.TitleBlockFont.Bold, Italic = settings.TitleBlockFont.Italic } };
            if (checkTitleBlock.Checked)
            {
               paragraph.AddText("Operator:   operator");
            }

            table.Rows[4][3].Format.Alignment = ParagraphAlignment.Left;
            table.Rows[4][3].VerticalAlignment = VerticalAlignment.Center;
            paragraph = table.Rows[4][3].AddParagraph();
            paragraph.Format = new ParagraphFormat { Font = new MigraDocCore.DocumentObjectModel.Font(settings.TitleBlockFont.Name.Replace("[FontFamily: Name=", "").Replace("]", ""), settings.TitleBlockFont.Size) { Color = settings.TitleBlockFont.Color, Bold = settings.TitleBlockFont.Bold, Italic = settings.TitleBlockFont.Italic } };
            if (checkTitleBlock.Checked)
            {
                // drawingNumber is a class field.
                paragraph.AddText("Drawing No. " + drawingNumber);
            }

            return table;
        }

        /// <summary>
        /// Derives the page count from plots per page and enables or disables the page navigation
        /// buttons. The count comes from crossSections when listBoxChainages is empty, and from
        /// comboChainage otherwise. For example, 10 sections on a 2 × 3 grid need ceil(10 / 6) = 2
        /// pages.
        /// </summary>
        private void CalcNumberOfPointCloudSectionPages()
        {
            double sectionsPerPage = (double)numericPlotsAcross.Value * (double)numericPlotsDown.Value;
            if(listBoxChainages.Items.Count <= 0)
            {
                maxPage = (int)Math.Ceiling(((double)crossSections.Count / sectionsPerPage));
            }
            else
            {
                maxPage = (int)Math.Ceiling(((double)comboChainage.Items.Count / sectionsPerPage));
            }
            
            // currentPage is only clamped downward. With no sections maxPage becomes 0, and
            // currentPage follows it to 0.
            if (currentPage > maxPage)
            {
                currentPage = maxPage;
            }
            // Next is disabled on the last page, and Previous only on page 1.
            if (currentPage == maxPage)
            {
                buttonNextPage.Enabled = false;
            }
            else
            {
                buttonNextPage.Enabled = true;
            }
            if (currentPage == 1)
            {
                buttonPrevPage.Enabled = false;
            }      
            else
            {
                buttonPrevPage.Enabled = true;
            }
        }

        /// <summary>
        /// Returns a window of settings.PlotWidth × scaleX by settings.PlotHeight × scaleY, centred
        /// on the section's centre. For example, PlotWidth 100 with scaleX 0.2 gives width 20, so a
        /// centre x of 50 yields 40 to 60.
        /// </summary>
        private Bounds GetScaledBounds(double scaleX, double scaleY, Bounds sectionBounds)
        {
            double width = settings.PlotWidth * scaleX;
            double height = settings.PlotHeight * scaleY;

            Point3D cen = sectionBounds.Center;
            double cenX = cen.X;
            double cenY = cen.Y;

            // Both corners take sectionBounds.Max.Z, so the window has no depth.
            CloudPoint min = new CloudPoint(cenX - width / 2, cenY - height / 2, sectionBounds.Max.Z);
            CloudPoint max = new CloudPoint(cenX + width / 2, cenY + height / 2, sectionBounds.Max.Z);

            // When SectionDrawingMode is 2, the window shifts sideways by settings.CenterOffset.
            // An offset of 5 moves 40 to 60 to 45 to 65.
            if (settings.SectionDrawingMode == 2)
            {
                min.X += settings.CenterOffset;
                max.X += settings.CenterOffset;
            }

            Bounds section = new Bounds();

            // The new Bounds is built by passing both corners to Update.
            section.Update(min.X, min.Y, min.Z);
            section.Update(max.X, max.Y, max.Z);

            return section;
        }
    }
}
