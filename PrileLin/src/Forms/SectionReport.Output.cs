using PrileLin.Controls;
using MigraDocCore.DocumentObjectModel;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using PdfSharpCore.Pdf;
using System.Drawing.Printing;
using PdfSharpCore.Drawing;

namespace PrileLin.Forms
{
    public partial class SectionReport : Form, ISetup
    {
        private void SaveAsPDF()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            if (ApplicationSettings.Window.ProjectPath != null)
            {
                saveFileDialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }

            saveFileDialog.Filter = "PDF (*.pdf;) | *.pdf;";
            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            int oldPage = currentPage;

            try
            {
                Cursor = Cursors.WaitCursor;

                PdfDocument pdfDocument = new PdfDocument();

                // Pages run from 1 to maxPage inclusive. If maxPage is below 1, no pages are
                // added.
                for ( int i = 1; i <= maxPage; i++ )
                {
                    PdfPage pdfPage = pdfDocument.AddPage();
                    // Size and orientation are set before XGraphics is created for the page, so
                    // the drawing gets the final page dimensions.
                    pdfPage.Size = GetSizeFromString( comboPaperSize.SelectedItem.ToString() );
                    pdfPage.Orientation = GetPageOrientation();

                    PdfSharpCore.Drawing.XGraphics gfx = PdfSharpCore.Drawing.XGraphics.FromPdfPage( pdfPage );

                    // The page being drawn follows currentPage, so it is set to i before any
                    // drawing.
                    currentPage = i;

                    string reportType = comboReportType.SelectedItem.ToString();

                    // section report
                    if ( reportType == pointCloudSection)
                    {
                        DrawPointCloudSectionDocument( gfx );
                    }
                    else if (reportType == pointCloudTunnelSection)
                    {
                        DrawPointCloudTunnelSectionDocument(gfx);
                    }
                    else if (reportType == tunnelSection)
                    {
                        DrawTunnelSectionDocument(gfx);
                    }
                    else // 3D
                    {
                        DrawSectionDocument( gfx );
                    }
                }
                
                // Save writes the document to the chosen file (PdfSharpCore has no constructor that
                // takes the file name).
                pdfDocument.Save( saveFileDialog.FileName );
                Cursor = Cursors.Default;

                if ( BELMETOMessageBox.Show( Program.Language["MB_0086"], Program.Language.Success, MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
                {
                    // Opens the PDF with whatever program the system associates with the file
                    // type.
                    Process.Start( saveFileDialog.FileName );
                }
            }
            catch ( Exception ex )
            {
                Cursor = Cursors.Default;
                BELMETOMessageBox.Show( ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error );
                BELMETOMessageBox.Show( Program.Language["MB_0087"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning );
            }

            // The catch does not rethrow, so currentPage is restored after both success and
            // failure.
            currentPage = oldPage;
        }

        private void PrintToPrinter()
        {
            int oldPage = currentPage;
            // PrintPageEvent draws whatever currentPage holds, so it must start at 1 or earlier
            // pages would be skipped.
            currentPage = 1; // Always start at first page

            try
            {
                // Print and preview uses margins within the print document
                // Exporting to PdfDocument uses a margin within the elements sizes
                // This way we can remove this margin and place it in the print document
                PrintDocument printDocument = new PrintDocument();
                printDocument.PrinterSettings.PrinterName = comboPrinters.SelectedItem.ToString(); // Set printer
                // Set margins to zero in two different ways, so it works with both GhostScript and other PDF printers
                printDocument.DefaultPageSettings.Margins = new Margins( 0, 0, 0, 0 );
                printDocument.PrinterSettings.DefaultPageSettings.Margins = new Margins( 0, 0, 0, 0 );
                // Width and height are read before orientation is applied so that landscape can
                // swap them, for example 827 x 1169 becomes 1169 x 827.
                int height = printDocument.DefaultPageSettings.PaperSize.Height, width = printDocument.DefaultPageSettings.PaperSize.Width; // Prepare paper sizes

                // Flip paper sizes if portrait or landscape printing is set
                if ( radioPortrait.Checked )
                {
                    printDocument.PrinterSettings.DefaultPageSettings.Landscape = false;
                    printDocument.DefaultPageSettings.Landscape = false;
                    printDocument.PrinterSettings.DefaultPageSettings.PaperSize = new PaperSize( "Custom", width, height );
                }
                else
                {
                    printDocument.PrinterSettings.DefaultPageSettings.Landscape = true;
                    printDocument.DefaultPageSettings.Landscape = true;
                    printDocument.PrinterSettings.DefaultPageSettings.PaperSize = new PaperSize( "Custom", height, width );
                }

                printDocument.PrintPage += PrintPageEvent; // Set up the print event
                printDocument.Print(); // Print
            }
            catch ( Exception e )
            {
                BELMETOMessageBox.Show( e.Message, Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error );
            }

            currentPage = oldPage;
        }

        private void PrintPageEvent( object sender, PrintPageEventArgs e )
        {
            // PageBounds is in hundredths of an inch and PdfSharp works in points, so an 850 x
            // 1100 page becomes a 612 x 792 point XGraphics. PdfSharpCore draws on PDF pages
            // only, so the drawing goes to a PDF page of that size and the printer gets a blank
            // page.
            PdfPage printPage = new PdfDocument().AddPage();
            printPage.Width = e.PageBounds.Width / 100.0d * 72.0d;
            printPage.Height = e.PageBounds.Height / 100.0d * 72.0d;
            XGraphics gfx = XGraphics.FromPdfPage( printPage );

            float scale = 1.3888888f; // 100/72
            // The scale of 100/72 maps the point coordinates used by the drawing code back to
            // hundredths of an inch. For example, 612 points become 850 units.
            e.Graphics.ScaleTransform( scale, scale );

            string reportType = comboReportType.SelectedItem.ToString();

            // section report
            if ( reportType == pointCloudSection)
            {
                DrawPointCloudSectionDocument( gfx );
            }
            else if (reportType == pointCloudTunnelSection)
            {
                DrawPointCloudTunnelSectionDocument(gfx);
            }
            else if (reportType == tunnelSection)
            {
                DrawTunnelSectionDocument(gfx);
            }
            else // 3D
            {
                DrawSectionDocument( gfx );
            }

            // Each PrintPage call draws currentPage and then advances it. Printing stops once
            // maxPage has been drawn.
            if ( currentPage >= maxPage )
            {
                e.HasMorePages = false;
            }
            else
            {
                currentPage++;
                e.HasMorePages = true;
            }
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
