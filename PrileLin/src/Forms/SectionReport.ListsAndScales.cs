/*
 * Handles the report form's settings for best fit, result and column lists, chainage selection,
 * page format, margins, logos, fonts and scales, and redraws the preview after each change.
 * Switching best-fit mode recomputes every cross-section, rebuilds the results list and restores
 * each entry's selection from the saved keys in settings. The chainage controls keep three things
 * in step by index: the list box, each cross-section's Print flag and the chainage combo. Every
 * path ends in RedrawDocument. That method does nothing until the loaded flag is set, then picks a
 * render function from the report type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using BELMETO.Models;
using PdfSharpCore;
using PdfSharpCore.Drawing;
using PdfSharpCore.Forms;
using Point = System.Drawing.Point;
using Color = MigraDocCore.DocumentObjectModel.Color;
using Font = System.Drawing.Font;
using Image = MigraDocCore.DocumentObjectModel.Shapes.Image;
using Orientation = MigraDocCore.DocumentObjectModel.Orientation;

namespace PrileLin.Forms
{
    public partial class SectionReport : Form, ISetup
    {
        /// <summary>
        /// Runs only for the button that became checked, because CheckedChanged also fires on the
        /// button being unchecked. For each section it computes the circle best fit, then the
        /// fitted shapes, then the section data and results. The result tuples used below are read
        /// from SectionView after this loop.
        /// </summary>
        private void radioBestFitCircle_CheckedChanged(object sender, EventArgs e)
        {
            if (radioBestFitCircle.Checked)
            {
                ApplicationSettings.Tunnel.BestFitMethod = BestFitMethod.Circle;
                if (crossSections.Count > 0)
                {
                    foreach (var crossSection in crossSections)
                    {
                        // The order matters here: fitted shapes, data and results each use what
                        // the step before them computed for the same section.
                        crossSection.CalculateBestFit(ApplicationSettings.Tunnel, true, BestFitMethod.Circle);
                        crossSection.CalculateFittedShapes(Program.FileController.CurrentAlignment, sourceGeometry.ShapeControl, ApplicationSettings.Tunnel);
                        SectionView.CalculateSectionData(crossSection);
                        SectionView.CalculateSectionResults(crossSection, BestFitMethod.Circle);
                    }

                    resultsList.Clear();
                    // Holds the 21 result entries offered in circle mode. Item1 is the text shown
                    // in the list box and Item2 is the key kept in settings.SelectedReportResults.
                    resultsList = new List<(string Item1, string Item2)>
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
                        SectionView.Cant,
                    };

                    // The handler is detached while the list is filled. Otherwise each SetSelected
                    // call would run it, which syncs the settings and redraws the whole document
                    // once per item.
                    listBoxResults.SelectedIndexChanged -= listBoxResults_SelectedIndexChanged;
                    listBoxResults.Items.Clear();
                    for (var i = 0; i < resultsList.Count; i++)
                    {
                        listBoxResults.Items.Add(resultsList[i].Item1);
                        // Restores the selection from the saved keys. A key saved in another mode
                        // stays in settings even when this mode does not list it.
                        listBoxResults.SetSelected(i, settings.SelectedReportResults.Contains(resultsList[i].Item2));
                    }
                    listBoxResults.SelectedIndexChanged += listBoxResults_SelectedIndexChanged;

                    // The preview and tunnel layers follow the first section. The Count check
                    // above keeps First() from throwing on an empty list.
                    SectionView.SectionScene.UpdateDisplayData(crossSections.First());
                    SetupTunnelLayers(crossSections.FirstOrDefault());
                    RedrawDocument();
                }
            }
        }

        /// <summary>
        /// Works like the circle handler but uses BestFitMethod.None. It offers 11 result entries
        /// and leaves out the circle-fit centre, radius, axis offsets and the clearances after
        /// shift.
        /// </summary>
        private void radioNoBestFit_CheckedChanged(object sender, EventArgs e)
        {
            if (radioNoBestFit.Checked)
            {
                ApplicationSettings.Tunnel.BestFitMethod = BestFitMethod.None;
                if (crossSections.Count > 0)
                {
                    foreach (var crossSection in crossSections)
                    {
                        crossSection.CalculateBestFit(ApplicationSettings.Tunnel, true, BestFitMethod.None);
                        crossSection.CalculateFittedShapes(Program.FileController.CurrentAlignment, sourceGeometry.ShapeControl, ApplicationSettings.Tunnel);
                        SectionView.CalculateSectionData(crossSection);
                        SectionView.CalculateSectionResults(crossSection, BestFitMethod.None);
                    }

                    resultsList.Clear();
                    resultsList = new List<(string Item1, string Item2)>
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
                        SectionView.Cant,
                    };

                    listBoxResults.SelectedIndexChanged -= listBoxResults_SelectedIndexChanged;
                    listBoxResults.Items.Clear();
                    for (var i = 0; i < resultsList.Count; i++)
                    {
                        listBoxResults.Items.Add(resultsList[i].Item1);
                        listBoxResults.SetSelected(i, settings.SelectedReportResults.Contains(resultsList[i].Item2));
                    }
                    listBoxResults.SelectedIndexChanged += listBoxResults_SelectedIndexChanged;

                    SectionView.SectionScene.UpdateDisplayData(crossSections.First());
                    SetupTunnelLayers(crossSections.FirstOrDefault());
                    RedrawDocument();
                }
            }
        }

        /// <summary>
        /// Copies the column list box's selection into settings.SelectedColumns, adding or removing
        /// keys only where they differ. IndexOf returns the first match, so when two columns share
        /// a label, both read the selection of the first one.
        /// </summary>
        private void listBoxColumns_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (var col in columnsList)
            {
                if (listBoxColumns.Items.Contains(col.Item1))
                {
                    var i = listBoxColumns.Items.IndexOf(col.Item1);
                    if (listBoxColumns.GetSelected(i) && !settings.SelectedColumns.Contains(col.Item2))
                    {
                        settings.SelectedColumns.Add(col.Item2);
                    }
                    else if (!listBoxColumns.GetSelected(i) && settings.SelectedColumns.Contains(col.Item2))
                    {
                        settings.SelectedColumns.Remove(col.Item2);
                    }
                }
            }
            RedrawDocument();
        }

        /// <summary>
        /// Keeps settings.SelectedReportResults in line with the result list box. Keys whose label
        /// is not in the list are left as they are.
        /// </summary>
        private void listBoxResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (var result in resultsList)
            {
                if (listBoxResults.Items.Contains(result.Item1))
                {
                    var i = listBoxResults.Items.IndexOf(result.Item1);
                    if (listBoxResults.GetSelected(i) && !settings.SelectedReportResults.Contains(result.Item2))
                    {
                        settings.SelectedReportResults.Add(result.Item2);
                    }
                    else if (!listBoxResults.GetSelected(i) && settings.SelectedReportResults.Contains(result.Item2))
                    {
                        settings.SelectedReportResults.Remove(result.Item2);
                    }
                }
            }
            RedrawDocument();
        }

        /// <summary>
        /// Finds the chainage to show before the combo is rebuilt. With nothing selected, it keeps
        /// the combo's current item. Otherwise it takes the last selected chainage that the combo
        /// does not yet hold, which is the one just selected.
        /// </summary>
        private void listBoxChainages_SelectedIndexChanged(object sender, EventArgs e)
        {
            object prevSelected = null;
            if (listBoxChainages.SelectedItem == null)
            {
                prevSelected = comboChainage.SelectedItem;
            }
            else
            {
                foreach (var ch in listBoxChainages.SelectedItems)
                {
                    if (!comboChainage.Items.Contains(ch))
                    {
                        prevSelected = ch;
                    }
                }
            }
            // The combo's handler is detached while the combo is cleared and refilled, so no
            // intermediate selection triggers it.
            comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
            comboChainage.Items.Clear();
            // List box row i stands for crossSections[i], so both must have the same count and
            // order. The Print flag of each section is set from its row's selection.
            for (var i = 0; i < listBoxChainages.Items.Count; i++)
            {
                if (listBoxChainages.GetSelected(i))
                {
                    crossSections[i].Print = true;
                    comboChainage.Items.Add(ApplicationSettings.Window.GetDecimalString(crossSections[i].Chainage));
                }
                else
                {
                    crossSections[i].Print = false;
                }
            }
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;
            // When nothing is selected, the combo's handler cannot fire. The page is therefore
            // reset to -1, and the pages are set up and redrawn here directly.
            if (comboChainage.Items.Count <= 0)
            {
                comboChainage.Visible = false;
                LabelCH.Visible = false;
                currentPage = -1;
                SetupPages();
                RedrawDocument();
            }
            else
            {
                comboChainage.Visible = true;
                LabelCH.Visible = true;
                // The combo was just cleared, so its index is -1 and setting any selection raises
                // its re-attached handler. A previous item is kept only if it is still among the
                // selected chainages; otherwise the first one is used.
                if (prevSelected == null)
                {
                    comboChainage.SelectedIndex = 0;
                }
                else if (comboChainage.Items.Contains(prevSelected))
                {
                    comboChainage.SelectedItem = prevSelected;
                }
                else
                {
                    comboChainage.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Selects every chainage, marks every section for printing and lists all of them in the
        /// combo. The combo item shown before is kept when it still exists.
        /// </summary>
        private void buttonChainageAll_Click(object sender, EventArgs e)
        {
            object prevSelected = null;
            // Both handlers are detached so that the SetSelected calls below do not rebuild the
            // combo once per row.
            listBoxChainages.SelectedIndexChanged -= listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
            if (comboChainage.SelectedItem != null)
            {
                prevSelected = comboChainage.SelectedItem;
            }
            comboChainage.Items.Clear();
            for (var i = 0; i < listBoxChainages.Items.Count; i++)
            {
                listBoxChainages.SetSelected(i, true);
                crossSections[i].Print = true;
                comboChainage.Items.Add(ApplicationSettings.Window.GetDecimalString(crossSections[i].Chainage));
            }
            listBoxChainages.SelectedIndexChanged += listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;
            if (comboChainage.Items.Count <= 0)
            {
                comboChainage.Visible = false;
                LabelCH.Visible = false;
                currentPage = -1;
                SetupPages();
                RedrawDocument();
            }
            else
            {
                comboChainage.Visible = true;
                LabelCH.Visible = true;
                if (prevSelected == null)
                {
                    comboChainage.SelectedIndex = 0;
                }
                else if (comboChainage.Items.Contains(prevSelected))
                {
                    comboChainage.SelectedItem = prevSelected;
                }
                else
                {
                    comboChainage.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Lets the user pick a range of chainages and adds it to the current selection. Chainages
        /// outside the range stay selected.
        /// </summary>
        private void buttonChainageRange_Click(object sender, EventArgs e)
        {
            var chs = crossSections.Select(section => section.Chainage).ToList();
            // Values equal to 1e+20 are removed before the list goes to the range dialog.
            chs.RemoveAll(ch => ch == 1e+20);

            using (var chRangeDialog = new ChainageRangeDialog(chs))
            {
                // Cancelling the dialog leaves the list box, combo and Print flags untouched.
                if (chRangeDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                listBoxChainages.SelectedIndexChanged -= listBoxChainages_SelectedIndexChanged;
                comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
                foreach (var ch in chRangeDialog.ChainageRange)
                {
                    // A range value is matched to a list box row by its formatted text. The match
                    // only works when GetDecimalString gives the same text the list holds.
                    var chString = ApplicationSettings.Window.GetDecimalString(ch);
                    if (listBoxChainages.Items.Contains(chString))
                    {
                        var i = listBoxChainages.Items.IndexOf(chString);
                        listBoxChainages.SetSelected(i, true);
                        crossSections[i].Print = true;
                        // The combo is not cleared here, so a Contains check prevents duplicate
                        // entries for chainages that were already selected.
                        if(!comboChainage.Items.Contains(chString))
                            comboChainage.Items.Add(chString);
                    }
                }
                listBoxChainages.SelectedIndexChanged += listBoxChainages_SelectedIndexChanged;
                comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;
                if (comboChainage.Items.Count <= 0)
                {
                    comboChainage.Visible = false;
                    LabelCH.Visible = false;
                    currentPage = -1;
                    SetupPages();
                    RedrawDocument();
                }
                else
                {
                    comboChainage.Visible = true;
                    LabelCH.Visible = true;
                    // Shows the last chainage of the range if the combo holds it. Otherwise, or
                    // when the range is empty, the first combo item is shown.
                    if (chRangeDialog.ChainageRange.Any() && comboChainage.Items.Contains(ApplicationSettings.Window.GetDecimalString(chRangeDialog.ChainageRange.Last())))
                    {
                        comboChainage.SelectedItem = ApplicationSettings.Window.GetDecimalString(chRangeDialog.ChainageRange.Last());
                    }
                    else
                    {
                        comboChainage.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Inverts the selection row by row and flips each Print flag to match. The combo is
        /// rebuilt with only the rows that become selected, and its first item is shown.
        /// </summary>
        private void buttonChainageInvert_Click(object sender, EventArgs e)
        {
            listBoxChainages.SelectedIndexChanged -= listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
            comboChainage.Items.Clear();
            for (var i = 0; i < listBoxChainages.Items.Count; i++)
            {
                if (listBoxChainages.GetSelected(i))
                {
                    crossSections[i].Print = false;
                    listBoxChainages.SetSelected(i, false);
                }
                else
                {
                    crossSections[i].Print = true;
                    listBoxChainages.SetSelected(i, true);
                    comboChainage.Items.Add(ApplicationSettings.Window.GetDecimalString(crossSections[i].Chainage));
                }
            }
            listBoxChainages.SelectedIndexChanged += listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;
            if (comboChainage.Items.Count <= 0)
            {
                comboChainage.Visible = false;
                LabelCH.Visible = false;
                currentPage = -1;
                SetupPages();
                RedrawDocument();
            }
            else
            {
                comboChainage.Visible = true;
                LabelCH.Visible = true;
                comboChainage.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Clears every selection and Print flag, then hides the combo and its label. Without a
        /// selected chainage the page is set to -1 before the pages are set up again.
        /// </summary>
        private void buttonChainageNone_Click(object sender, EventArgs e)
        {
            listBoxChainages.SelectedIndexChanged -= listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
            comboChainage.Items.Clear();
            for (var i = 0; i < listBoxChainages.Items.Count; i++)
            {
                crossSections[i].Print = false;
                listBoxChainages.SetSelected(i, false);
            }
            listBoxChainages.SelectedIndexChanged += listBoxChainages_SelectedIndexChanged;
            comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;
            comboChainage.Visible = false;
            LabelCH.Visible = false;
            currentPage = -1;
            RedrawDocument();
            SetupPages();
            RedrawDocument();
        }

        /// <summary>
        /// Encodes the bitmap to BMP in memory and returns the bytes. The stream is disposed once
        /// the array has been copied out.
        /// </summary>
        private byte[] GetBytesFromBitmap(Bitmap image)
        {
            // The bitmap is saved as BMP; the bytes are handed to MigraDoc as an image source.
            byte[] bytes;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Bmp);
                bytes = stream.ToArray();
            }
            return bytes;
        }

        /// <summary>
        /// Fits an image into 80% of the available area and locks its aspect ratio. Only one
        /// dimension is set, and the locked ratio derives the other. scale is width over height.
        /// Example: height 100, width 200 and a square image give h = 80; 80 * 1 &lt; 200, so
        /// Height is set to 80.
        /// </summary>
        private void SetImageSize(double height, double width, double imgHeight, double imgWidth, ref Image image)
        {
            var scale = imgWidth / imgHeight;
            double h = 0.8 * height;
            // If the image would be too wide at 80% of the height, the width is set instead.
            // Example: height 100, width 50 and a 100 x 200 image give scale 2; 80 * 2 = 160 >=
            // 50, so Width is set to 40.
            if (h * scale >= width)
            {
                image.Width = 0.8 * width;
            }
            else
            {
                image.Height = h;
            }
            image.LockAspectRatio = true;
        }

        /// <summary>
        /// Maps a paper-size name, compared against the form's A0 to Letter fields, to a
        /// PdfSharpCore PageSize. Any name that does not match falls back to A4.
        /// </summary>
        private PageSize GetSizeFromString(string format)
        {
            if (format == A0)
            {
                return PageSize.A0;
            }
            if (format == A1)
            {
                return PageSize.A1;
            }
            if (format == A2)
            {
                return PageSize.A2;
            }
            if (format == A3)
            {
                return PageSize.A3;
            }
            if (format == A4)
            {
                return PageSize.A4;
            }
            if (format == A5)
            {
                return PageSize.A5;
            }
            if (format == Ledger)
            {
                return PageSize.Ledger;
            }
            if (format == Legal)
            {
                return PageSize.Legal;
            }
            if (format == Letter)
            {
                return PageSize.Letter;
            }
            return PageSize.A4;
        }

        /// <summary>
        /// Maps the same paper-size names to Services.PaperSize, with A4 for names that do not
        /// match.
        /// </summary>
        private Services.PaperSize GetPaperSizeFromString(string size)
        {
            if (size == A0)
            {
                return Services.PaperSize.A0;
            }
            if (size == A1)
            {
                return Services.PaperSize.A1;
            }
            if (size == A2)
            {
                return Services.PaperSize.A2;
            }
            if (size == A3)
            {
                return Services.PaperSize.A3;
            }
            if (size == A4)
            {
                return Services.PaperSize.A4;
            }
            if (size == A5)
            {
                return Services.PaperSize.A5;
            }
            if (size == Ledger)
            {
                return Services.PaperSize.Ledger;
            }
            if (size == Legal)
            {
                return Services.PaperSize.Legal;
            }
            if (size == Letter)
            {
                return Services.PaperSize.Letter;
            }
            return Services.PaperSize.A4;
        }

        /// <summary>
        /// Maps the same paper-size names to a MigraDoc PageFormat, with A4 for names that do not
        /// match.
        /// </summary>
        private PageFormat GetFormatFromString(string format)
        {
            if (format == A0)
            {
                return PageFormat.A0;
            }
            if (format == A1)
            {
                return PageFormat.A1;
            }
            if (format == A2)
            {
                return PageFormat.A2;
            }
            if (format == A3)
            {
                return PageFormat.A3;
            }
            if (format == A4)
            {
                return PageFormat.A4;
            }
            if (format == A5)
            {
                return PageFormat.A5;
            }
            if (format == Ledger)
            {
                return PageFormat.Ledger;
            }
            if (format == Legal)
            {
                return PageFormat.Legal;
            }
            if (format == Letter)
            {
                return PageFormat.Letter;
            }
            return PageFormat.A4;
        }

        /// <summary>
        /// Turns a paper size into an integer position. A4 and any size without its own case reach
        /// default and return 4. Because C# tests every case label before default, the default's
        /// place in the list does not affect matching.
        /// </summary>
        private int GetIndexFromPaperSize(Services.PaperSize paperSize)
        {
            switch (paperSize)
            {
                case Services.PaperSize.A0:
                    return 0;
                case Services.PaperSize.A1:
                    return 1;
                case Services.PaperSize.A2:
                    return 2;
                case Services.PaperSize.A3:
                    return 3;
                default:
                    return 4;
                case Services.PaperSize.A5:
                    return 5;
                case Services.PaperSize.B5:
                    return 6;
                case Services.PaperSize.Ledger:
                    return 6;
                case Services.PaperSize.Legal:
                    return 7;
                case Services.PaperSize.Letter:
                    return 8;
            }
        }

        /// <summary>
        /// Writes the orientation through the ref parameter. Portrait is used when the portrait
        /// button is checked and also when neither button is.
        /// </summary>
        private void SetOrientation(ref Orientation orientation)
        {
            if (radioPortrait.Checked)
            {
                orientation = Orientation.Portrait;
            }
            else if (radioLandscape.Checked)
            {
                orientation = Orientation.Landscape;
            }
            else
            {
                orientation = Orientation.Portrait;
            }
        }

        /// <summary>
        /// Returns the MigraDoc orientation, which is landscape only when the landscape button is
        /// checked.
        /// </summary>
        private Orientation GetOrientation()
        {
            if (radioLandscape.Checked)
            {
                return Orientation.Landscape;
            }
            return Orientation.Portrait;
        }

        /// <summary>
        /// Returns the same choice as a PdfSharpCore PageOrientation for the PDF page.
        /// </summary>
        private PageOrientation GetPageOrientation()
        {
            if (radioLandscape.Checked)
            {
                return PageOrientation.Landscape;
            }
            return PageOrientation.Portrait;
        }

        /// <summary>
        /// Keeps only the section points for which the bounds' IsInside2D test passes, in their
        /// original order. An empty input gives an empty list.
        /// </summary>
        private List<SectionPoint> GetScaledSection(Bounds sectionBounds, List<SectionPoint> points)
        {
            var scaledSection = new List<SectionPoint>();
            foreach (var point in points)
            {
                if (sectionBounds.IsInside2D(point.X, point.Y, point.Z))
                {
                    scaledSection.Add(point);
                }
            }
            return scaledSection;
        }

        /// <summary>
        /// Filters Point3D values the same way. The list's capacity is preset to the input count,
        /// which is the most it can hold.
        /// </summary>
        private List<Point3D> GetScaledPoints(Bounds scaledBounds, List<Point3D> points)
        {
            var scaledPoints = new List<Point3D>(points.Count);
            foreach (var point in points)
            {
                if (scaledBounds.IsInside2D(point.X, point.Y, point.Z)) 
                {
                    scaledPoints.Add(point);
                }
            }
            return scaledPoints;
        }

        private double GetPointsFromMargin(TextBox entry, ComboBox combo)
        {
            var value = entry.Text;
            var unit = combo.SelectedItem.ToString();
            switch (unit)
            {
                case "cm":
                    return XUnit.FromCentimeter(Convert.ToDouble(value)).Point; 
                case "inch":
                    return XUnit.FromInch(Convert.ToDouble(value)).Point; 
                case "points":
                    return XUnit.FromPoint(Convert.ToDouble(value)).Point; 
                default:
                    return XUnit.FromMillimeter(Convert.ToDouble(value)).Point; 
            }
        }

        /// <summary>
        /// Asks for an image file, starting in the project folder when one is set. The footer logo
        /// path changes, and the document is redrawn, only when the chosen file exists.
        /// </summary>
        private void ChangeFooter()
        {
            using (var open = new OpenFileDialog())
            {
                if (ApplicationSettings.Window.ProjectPath != null)
                {
                    open.InitialDirectory = ApplicationSettings.Window.ProjectPath;
                }
                open.Title = Program.Language["MB_0084"];
                open.Filter = "Image Files (*.png; *.jpg; *.jpeg; *.bmp) | *.png; *.jpg; *.jpeg; *.bmp";
                open.Multiselect = false;
                if (open.ShowDialog() == DialogResult.OK)
                {
                    if (File.Exists(open.FileName))
                    {
                        settings.FooterLogoPath = open.FileName;
                        RedrawDocument();
                    }
                }
            }
        }

        /// <summary>
        /// Works the same way as the footer picker but stores the header logo path.
        /// </summary>
        private void ChangeHeader()
        {
            using (var open = new OpenFileDialog())
            {
                if (ApplicationSettings.Window.ProjectPath != null)
                {
                    open.InitialDirectory = ApplicationSettings.Window.ProjectPath;
                }
                open.Title = Program.Language["MB_0084"];
                open.Filter = "Image Files (*.png; *.jpg; *.jpeg; *.bmp) | *.png; *.jpg; *.jpeg; *.bmp";
                open.Multiselect = false;
                if (open.ShowDialog() == DialogResult.OK)
                {
                    if (File.Exists(open.FileName))
                    {
                        settings.HeaderLogoPath = open.FileName;
                        RedrawDocument();
                    }
                }
            }
        }

        /// <summary>
        /// After the style dialog is confirmed, it rebuilds four MigraDoc fonts from the String,
        /// Scale, Data and Title Block text styles. The family, point size, bold and italic come
        /// from each style. The colour comes from the back colour of the matching colour control,
        /// not from the style.
        /// </summary>
        private void UpdateFont()
        {
            using (var textStyle = new TextStylesDialog(TextStyles))
            {
                if (textStyle.ShowDialog() == DialogResult.OK)
                {
                    Font currFont = TextStyles["String"];
                    settings.StringFont = new MigraDocCore.DocumentObjectModel.Font(currFont.FontFamily.ToString(), new Unit(currFont.SizeInPoints))
                    {
                        Color = new Color(colorString.BackColor.R, colorString.BackColor.G, colorString.BackColor.B),
                        Bold = currFont.Bold,
                        Italic = currFont.Italic,
                    };

                    currFont = TextStyles["Scale"];
                    settings.ScaleFont = new MigraDocCore.DocumentObjectModel.Font(currFont.FontFamily.ToString(), new Unit(currFont.SizeInPoints))
                    {
                        Color = new Color(colorScale.BackColor.R, colorScale.BackColor.G, colorScale.BackColor.B),
                        Bold = currFont.Bold,
                        Italic = currFont.Italic,
                    };

                    currFont = TextStyles["Data"];
                    settings.DataFont = new MigraDocCore.DocumentObjectModel.Font(currFont.FontFamily.ToString(), new Unit(currFont.SizeInPoints))
                    {
                        Color = new Color(colorData.BackColor.R, colorData.BackColor.G, colorData.BackColor.B),
                        Bold = currFont.Bold,
                        Italic = currFont.Italic,
                    };

                    currFont = TextStyles["Title Block"];
                    settings.TitleBlockFont = new MigraDocCore.DocumentObjectModel.Font(currFont.FontFamily.ToString(), new Unit(currFont.SizeInPoints))
                    {
                        Color = new Color(colorTitleBlock.BackColor.R, colorTitleBlock.BackColor.G, colorTitleBlock.BackColor.B),
                        Bold = currFont.Bold,
                        Italic = currFont.Italic,
                    };

                    RedrawDocument();
                }
            }
        }

        /// <summary>
        /// Sets each section's current horizontal and vertical scale back to its ScaleX and ScaleY
        /// values, then redraws.
        /// </summary>
        private void ResetScales()
        {
            for (var i = 0; i < crossSections.Count; i++)
            {
                var section = crossSections[i];
                section.CurScaleX = section.ScaleX;
                section.CurScaleY = section.ScaleY;
            }
            RedrawDocument();
        }

        /// <summary>
        /// Computes the index of the first section on the current page from the grid size. Example:
        /// 2 across and 3 down on page 3 give 2 * 3 * (3 - 1) = 12. A page of -1 gives a negative
        /// index, which the range check skips. The index counts all sections, not only those marked
        /// for printing.
        /// </summary>
        private void GetFirstScaleForPage()
        {
            var firstSection = (int)numericPlotsAcross.Value * (int)numericPlotsDown.Value * (currentPage - 1);
            if ((firstSection < crossSections.Count) && (firstSection >= 0))
            {
                UpdateHScale(crossSections[firstSection].CurScaleX);
                UpdateVScale(crossSections[firstSection].CurScaleY);
            }
        }

        /// <summary>
        /// The text is written first and scaleChanged is cleared afterwards, so a scale filled in
        /// by code counts as unchanged. The number is formatted with the current culture.
        /// </summary>
        private void UpdateHScale(double newScale)
        {
            entryHScale.Text = newScale.ToString();
            scaleChanged = false;
        }

        /// <summary>
        /// Works like UpdateHScale for the vertical scale entry and the same flag.
        /// </summary>
        private void UpdateVScale(double newScale)
        {
            entryVScale.Text = newScale.ToString();
            scaleChanged = false;
        }

        /// <summary>
        /// Rebuilds the preview from the current settings and returns at once until the form is
        /// loaded. The point-cloud page count is computed outside the try block, so an exception
        /// there reaches the caller.
        /// </summary>
        private void RedrawDocument()
        {
            if (!loaded)
            {
                return;
            }

            CalcNumberOfPointCloudSectionPages();

            try
            {
                Cursor = Cursors.WaitCursor;
                // The page size comes from the paper-size combo. Width and height are swapped for
                // landscape.
                var size = PageSizeConverter.ToSize(GetSizeFromString(comboPaperSize.SelectedItem.ToString()));
                if (radioPortrait.Checked)
                {
                    ReportViewer.PageSize = new XSize(size.Width, size.Height);
                }
                else
                {
                    ReportViewer.PageSize = new XSize(size.Height, size.Width);
                }
                // The report type picks the render function. Any type other than the three
                // point-cloud and tunnel kinds draws the plain section document.
                string t = comboReportType.SelectedItem.ToString();
                if (t == pointCloudSection)
                {
                    ReportViewer.SetRenderFunction(DrawPointCloudSectionDocument);
                }
                else if (t == pointCloudTunnelSection)
                {
                    ReportViewer.SetRenderFunction(DrawPointCloudTunnelSectionDocument);
                }
                else if (t == tunnelSection)
                {
                    ReportViewer.SetRenderFunction(DrawTunnelSectionDocument);
                }
                else
                {
                    ReportViewer.SetRenderFunction(DrawSectionDocument);
                }
                // Zoom is set to full page first, so the percentage recorded in unCappedZoom is
                // the full-page value.
                ReportViewer.Zoom = Zoom.FullPage;
                unCappedZoom = ReportViewer.ZoomPercent;
                ReportViewer.Update();
                picturePageSetup.Invalidate();
                Cursor = Cursors.Default;
            }
            catch
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
