/*
 * Handles the form's file-level actions: exporting the shown drawing and comparison grid as a PDF
 * report, opening and saving observation data, choosing or importing an alignment, deleting a
 * survey, opening remembered folders and keeping those folders in registry settings. Shared state
 * is ObsData, SurveyData, the company header and logo fields, the folder fields and
 * Program.FileController.CurrentAlignment. Choosing an alignment or closing its list rebuilds
 * SurveyData from the ObsData.FileData entry at SurveyList's index, then calls MatchData and
 * repaints shapePic. Saving records the current alignment's file in ObsData, and opening loads the
 * alignment from that recorded path.
 */
using BELMETO.Import;
using BELMETO.Models;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PrileLin.Forms
{
    public partial class TBMControl : Form
    {
        /// <summary>
        /// Builds a one-page PDF holding a screen copy of shapePic, the grid's rows and the rear,
        /// front and transformation values from the result labels, then asks where to save it and
        /// opens the result.
        /// </summary>
        private void belmetoButton1_Click(object sender, EventArgs e)
        {
            // Without any survey points there is nothing to report, so no PDF is made.
            if (SurveyData == null || SurveyData.Points.Count <= 0)
            {
                return;
            }

            splitter.SplitterDistance -= 10;

            if (CommonPoints == null)
            {
                return; ;
            }

            // The splitter is pushed to the form's height so the drawing area is fully visible.
            // Invalidate plus DoEvents lets it repaint before GetImage copies pixels from the
            // screen, and the old distance is then restored.
            int distance = splitter.SplitterDistance;
            splitter.SplitterDistance = this.Height;
            shapePic.Invalidate();
            System.Windows.Forms.Application.DoEvents();

            Bitmap bmp = GetImage();
            // The same capture also goes to the clipboard, so it can be pasted without the PDF.
            System.Windows.Forms.Clipboard.SetImage(bmp);
            splitter.SplitterDistance = distance;

            // Create a new PDF document
            PdfDocument document = new PdfDocument();
            document.Info.Title = "Created by BELMETO";

            // Create an empty page
            PdfPage page = document.AddPage();
            XGraphics gfx = XGraphics.FromPdfPage(page);

            // The ratio of on-screen width to page width scales the capture to the page. Example:
            // a 1190 pixel wide shapePic on a 595 point page gives factor 2, so the image is drawn
            // 595 wide, with its height halved plus 50.
            double factor = (double)shapePic.Width / page.Width;
            gfx.DrawImage(bmp, 4, 4, shapePic.Width / factor, shapePic.Height / factor + 50);

            Pen pen = new Pen(Color.Black);
            // The grid block starts below the scaled image. Example: shapePic 600 high with factor
            // 2 gives height 320, so the title sits at y = 378.
            double height = shapePic.Height / factor + 20;
            System.Drawing.Font smallFont = new System.Drawing.Font("Arial", 8);
            System.Drawing.Font boldFont = new System.Drawing.Font("Arial", 9, FontStyle.Bold);

            // Example: a 595 point page gives 53.5, and each printed column then advances x by 53
            // after the int cast.
            float width = ((float)page.Width / 10) - 6;           //width of each column on report - based on 10 columns

            // Half the on-screen row height, using integer division, sets the line step. Example:
            // a 23 pixel row gives 11.
            float hght = this.grid.GetRowDisplayRectangle(1, false).Height / 2;
            int rCount = this.grid.RowCount;
            int cCount = this.grid.DisplayedColumnCount(false);
            int y = (int)height + 58;

            // The title is centred on the page. Each data row then starts again at x = 20.
            gfx.DrawString("Survey Data Comparisons", boldFont, XBrushes.Black, page.Width / 2, y, XStringFormats.Center);

            y += 20;

            for (int row = 0; row < rCount; row++)
            {
                int x = 20;
                DataGridViewRow r = grid.Rows[row];

                // Headers are printed once, just before the first row, and the first data row goes
                // 20 points below them.
                if (row == 0)
                {
                    //column Headers
                    for (int col = 0; col < this.grid.Columns.Count - 3; col++)
                    {
                        if (this.grid.Columns[col].Visible)
                        {
                            gfx.DrawString(this.grid.Columns[col].HeaderText, boldFont, XBrushes.Black, x, y);
                            x += (int)width;
                        }
                    }
                    y += 20;
                    x = 20;
                }

                foreach (DataGridViewCell c in r.Cells)
                {
                    if (c != null)
                    {
                        // Only cells with a value and a column index below 15 are printed, each
                        // taking one column width.
                        if (c.Value != null && c.ColumnIndex < 15)
                        {
                            string txt = c.Value.ToString();

                            gfx.DrawString(txt, smallFont, XBrushes.Black, x, y);
                            x += (int)width;
                        }
                    }
                }

                // Rows advance by the half row height but by at least 11 points, so rows shorter
                // than 22 pixels still get an 11 point line.
                y += (int)Math.Max((int)hght, 11);
            }

            bmp.Dispose();

            // The first rectangle frames the whole page. The second boxes the summary area from
            // the current y down to 8 points above the page bottom.
            gfx.DrawRectangle(pen, 4, 4, page.Width - 8, page.Height - 8);
            gfx.DrawRectangle(pen, 4, y, page.Width - 8, page.Height - y - 8);
            y += 20;
            gfx.DrawString("Position / Deviation / Transformation", boldFont, XBrushes.Black, page.Width / 2, y, XStringFormats.Center);
            y += 20;

            // The summary is laid out in three columns: rear values at x = 50, front values 150
            // points from the right edge and transformation values centred. Each line below steps
            // y by 10.
            gfx.DrawString("Rear", boldFont, XBrushes.Black, 50, y, XStringFormats.TopLeft);
            gfx.DrawString("Front", boldFont, XBrushes.Black, page.Width - 150, y, XStringFormats.TopLeft);
            gfx.DrawString("Transformation", boldFont, XBrushes.Black, page.Width / 2, y, XStringFormats.TopCenter);
            y += 10;
            gfx.DrawString("Chainage: " + RearChLabel.Text, smallFont, XBrushes.Black, 50, y, XStringFormats.TopLeft);
            gfx.DrawString("Chainage: " + HeadCHLabel.Text, smallFont, XBrushes.Black, page.Width - 150, y, XStringFormats.TopLeft);
            gfx.DrawString("Roll: " + RollResultLabel.Text, smallFont, XBrushes.Black, page.Width / 2, y, XStringFormats.TopCenter);
            y += 10;
            gfx.DrawString("Alignment Offset: " + RearOffsetLabel.Text, smallFont, XBrushes.Black, 50, y, XStringFormats.TopLeft);
            gfx.DrawString("Alignment Offset: " + HeadOffsetLabel.Text, smallFont, XBrushes.Black, page.Width - 150, y, XStringFormats.TopLeft);
            gfx.DrawString("Pitch: " + PitchResultLabel.Text, smallFont, XBrushes.Black, page.Width / 2, y, XStringFormats.TopCenter);
            y += 10;
            gfx.DrawString("Easting: " + RearEastLabel.Text, smallFont, XBrushes.Black, 50, y, XStringFormats.TopLeft);
            gfx.DrawString("Easting: " + HeadEastLabel.Text, smallFont, XBrushes.Black, page.Width - 150, y, XStringFormats.TopLeft);
            gfx.DrawString("Yaw: " + YawResultLabel.Text, smallFont, XBrushes.Black, page.Width / 2, y, XStringFormats.TopCenter);
            y += 10;
            gfx.DrawString("Northing: " + RearNorthLabel.Text, smallFont, XBrushes.Black, 50, y, XStringFormats.TopLeft);
            gfx.DrawString("Northing: " + HeadNorthLabel.Text, smallFont, XBrushes.Black, page.Width - 150, y, XStringFormats.TopLeft);
            gfx.DrawString("Scale: " + ScaleResultLabel.Text, smallFont, XBrushes.Black, page.Width / 2, y, XStringFormats.TopCenter);

            y += 10;
            gfx.DrawString("Level: " + RearLevelLabel.Text, smallFont, XBrushes.Black, 50, y, XStringFormats.TopLeft);
            gfx.DrawString("Level: " + HeadLevelLabel.Text, smallFont, XBrushes.Black, page.Width - 150, y, XStringFormats.TopLeft);
            gfx.DrawString("Trans X: " + TXResultLabel.Text, smallFont, XBrushes.Black, page.Width / 2, y, XStringFormats.TopCenter);

            y += 10;
            gfx.DrawString("Hz Deviation: " + RearHzLabel.Text, smallFont, XBrushes.Black, 50, y, XStringFormats.TopLeft);
            gfx.DrawString("Hz Deviation: " + FrontHzLabel.Text, smallFont, XBrushes.Black, page.Width - 150, y, XStringFormats.TopLeft);
            gfx.DrawString("Trans Y: " + TYResultLabel.Text, smallFont, XBrushes.Black, page.Width / 2, y, XStringFormats.TopCenter);

            y += 10;
            gfx.DrawString("Vert Deviation: " + RearVertLabel.Text, smallFont, XBrushes.Black, 50, y, XStringFormats.TopLeft);
            gfx.DrawString("Vert Deviation: " + FrontVertLabel.Text, smallFont, XBrushes.Black, page.Width - 150, y, XStringFormats.TopLeft);
            gfx.DrawString("Trans Z: " + TZResultLabel.Text, smallFont, XBrushes.Black, page.Width / 2, y, XStringFormats.TopCenter);
            smallFont.Dispose();

            // FileName stays empty when the dialog is cancelled, and the check below then ends the
            // export without saving.
            System.Windows.Forms.SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save PDF";
            sfd.InitialDirectory = PDF_DIR;
            sfd.Filter = "Portable Data File (*.PDF) | *.pdf";
            sfd.ShowDialog();
            string newFile = sfd.FileName;

            if (newFile == "")
            { return; }

            // An existing file that cannot be opened for writing is reported and not overwritten.
            if (File.Exists(newFile) && FileIsLocked(newFile, FileAccess.Write))
            { 
                MessageBox.Show("The selected file is locked by another process.", "BELMETO TBM Control");
                return;
            }

            document.Save(newFile);

            if (newFile != "" && newFile != null)
            {
                // Opens the saved PDF with whatever program the system associates with it. With
                // none, the report stays saved and the reason is shown.
                try { Process.Start(newFile); }
                catch (System.ComponentModel.Win32Exception ex) { BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }

                if (File.Exists(newFile))
                {
                    // The folder is the full path with the file name removed. Example:
                    // C:\Reports\run1.pdf gives C:\Reports\. It is stored under "coord path" and
                    // also kept in PDF_DIR for the next export.
                    BELMETO.Models.RegistryHelper.SaveSetting("TBM Control", "coord path", newFile.Replace(Path.GetFileName(newFile), ""));
                    PDF_DIR = newFile.Replace(Path.GetFileName(newFile), "");
                }
            }
        }

        /// <summary>
        /// Tries to open the existing file with the requested access and closes it at once. An
        /// IOException counts as locked. Other exceptions, such as UnauthorizedAccessException, are
        /// rethrown to the caller.
        /// </summary>
        private bool FileIsLocked(string filename, FileAccess file_access)
        {
            try
            {
                FileStream fs = new FileStream(filename, FileMode.Open, file_access);
                fs.Close();

                // File is not locked.
                return false;
            }
            catch (IOException)
            {
                // File is locked.
                return true;
            }
            catch(Exception)
            {
                throw;
            }
        }

        private void label6_Click(object sender, EventArgs e)
        {

        }

        private void RearNorthLabel_Click(object sender, EventArgs e)
        {

        }

        private void RearEastLabel_Click(object sender, EventArgs e)
        {

        }

        private void RearOffsetLabel_Click(object sender, EventArgs e)
        {

        }
        private void HeadLevelLabel_Click(object sender, EventArgs e)
        {

        }

        private void HeadNorthLabel_Click(object sender, EventArgs e)
        {

        }

        private void HeadEastLabel_Click(object sender, EventArgs e)
        {

        }

        private void label12_Click(object sender, EventArgs e)
        {

        }

        private void label16_Click(object sender, EventArgs e)
        {

        }

        private void HeadOffsetLabel_Click(object sender, EventArgs e)
        {

        }

        private void RearLevelLabel_Click(object sender, EventArgs e)
        {

        }

        private void printPreview_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Loads the chosen alignment from the project's Alignment Strings folder, then rebuilds
        /// and redraws the selected survey against it.
        /// </summary>
        private void stringList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only acts when raised by the custom combo box, so other senders that share this
            // handler are ignored.
            if (!(sender is Controls.BELMETOComboBox))
            { return; }

            object selected = stringList.SelectedItem;

            // NONE, or the placeholder that GetAlignments puts first.
            if (selected == null || selected.ToString() == Program.Language.NONE || selected.ToString() == "<" + Program.Language["MW_0056"].ToUpper() + ">")
            {
                Program.FileController.UpdateAlignment(null);
                return;
            }

            // Re-selecting the alignment that is already loaded does nothing, which avoids
            // reloading the file.
            if (Program.FileController.CurrentAlignment != null && Program.FileController.CurrentAlignment.StringName == selected.ToString())
            { return; }

            if (ApplicationSettings.Window.ProjectPath == null)
            { return; }

            // Each alignment lives in its own folder. Example: the name Tunnel A gives
            // ProjectPath\Alignment Strings\Tunnel A\Tunnel A.nst.
            string newFile = ApplicationSettings.Window.ProjectPath + "\\Alignment Strings\\" + selected.ToString() + "\\" + selected.ToString() + ".nst";

            if(!File.Exists(newFile))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0024"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Program.FileController.UpdateAlignment(null);
                return;
            }

            // A file that fails to load is handled like a missing one: the same message is shown
            // and the alignment is cleared.
            try
            {
                BELMETO.Models.Alignment a = new BELMETO.Models.Alignment();
                a.LoadNST(newFile);
                Program.FileController.UpdateAlignment(a);
            }
            catch
            {
                BELMETOMessageBox.Show(Program.Language["MB_0024"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Program.FileController.UpdateAlignment(null);
                return;
            }


            // With no survey selected, the new alignment is only stored and nothing is recomputed.
            int index = SurveyList.SelectedIndex;

            if(index<0)
            { return; }

            SurveyData = new BELMETO.Models.TBMDTM(ObsData.FileData.ElementAt(index).Data);
            MatchData(true, false);
            shapePic.Invalidate();
            System.Windows.Forms.Application.DoEvents();
        }

        private void stringList_DropDown(object sender, EventArgs e)
        {
            GetAlignments(sender as Controls.BELMETOComboBox);
        }

        /// <summary>
        /// Refills the combo box with the placeholder entry followed by the project's alignment
        /// names, keeping the previous selection where possible.
        /// </summary>
        internal virtual void GetAlignments(Controls.BELMETOComboBox alignmentComboBox)
        {
            Program.MainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // ComboString_SelectedIndexChanged is detached while the items are cleared, refilled
            // and reselected, so none of these steps fires it. It is attached again at the end.
            alignmentComboBox.SelectedIndexChanged -= ComboString_SelectedIndexChanged;
            object item = alignmentComboBox.SelectedItem;

            List<string> existing = BELMETO.Models.Helpers.GetAlignmentList(ApplicationSettings.Window.ProjectPath + "\\Alignment Strings\\");

            alignmentComboBox.Items.Clear();
            alignmentComboBox.Items.Add("<" + Program.Language["MW_0056"].ToUpper() + ">");

            foreach (string str in existing)
            {
                alignmentComboBox.Items.Add(str);
            }

            // With no previous selection the placeholder at index 0 is chosen. A previous item no
            // longer listed is put back at index 1, right after the placeholder, and reselected.
            // Otherwise the same item is reselected.
            if (item == null)
            { alignmentComboBox.SelectedItem = alignmentComboBox.Items[0]; }
            else if (!alignmentComboBox.Items.Contains(item))
            {
                alignmentComboBox.Items.Insert(1, item);
                alignmentComboBox.SelectedItem = item;
            }
            else
            { alignmentComboBox.SelectedItem = item; }

            alignmentComboBox.SelectedIndexChanged += ComboString_SelectedIndexChanged;
            Program.MainForm.Cursor = System.Windows.Forms.Cursors.Default;
        }

        private void Menu_New_Click(object sender, EventArgs e)
        {
            FileNew();
        }

        /// <summary>
        /// Opens observation data only after FileNew returns true, then restores the recorded
        /// alignment, the header, the logo and the survey list.
        /// </summary>
        private void Menu_Open_Click(object sender, EventArgs e)
        {
            if (!FileNew())
            { return; }

            ObsData.ReadData("");

            #region alignment

            // When the data names an alignment file that still exists, it is loaded and shown in
            // both the combo text and the label. Otherwise the alignment is cleared and both show
            // None.
            if (ObsData.AlignmentPath != "" && File.Exists(ObsData.AlignmentPath))
            {
                BELMETO.Models.Alignment a = new BELMETO.Models.Alignment();
                a.LoadNST(ObsData.AlignmentPath);

                Program.FileController.UpdateAlignment(null);

                Program.FileController.UpdateAlignment(a);
                stringList.Text = Program.FileController.CurrentAlignment.StringName;
                stringLabel.Text = Program.FileController.CurrentAlignment.StringName;
            }
            else
            {
                Program.FileController.UpdateAlignment(null);
                stringList.Text = "None";
                stringLabel.Text = "None";
            }

            #endregion

            #region logo & titles

            companyHead = ObsData.HeaderText;
            companyLogoPath = ObsData.ImagePath;

            #endregion
            #region survey list

            // The survey list is refilled before the graph data is recalculated.
            PopulateSurveyList();
            RecalDataForGraphs();

        }

        #endregion

        /// <summary>
        /// Writes the observation data to a chosen .tmd file, recording the current alignment's
        /// file so that opening it later restores the alignment.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ObsData == null)
            { return; }

            BELMETO.Models.Alignment a;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save observation data";
            string s = BELMETO.Models.RegistryHelper.GetSetting("TBM Control", "data path", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            sfd.InitialDirectory = s;
            sfd.Filter = "TBM Monitoring Data (*.TMD) | *.tmd";
            sfd.ShowDialog();

            string newFile = sfd.FileName;

            if (newFile == "")
            { return; }

            // The chosen folder is remembered as "data path" and becomes the dialog's starting
            // folder next time.
            BELMETO.Models.RegistryHelper.SaveSetting("TBM Control", "data path", newFile.Replace(Path.GetFileName(newFile), ""));

            if ((a = Program.FileController.CurrentAlignment) != null)
            { ObsData.AlignmentPath = a.StringFile; }

            // Only when the chosen file already exists is its folder also stored as "coord path"
            // and kept in SAVE_DIR.
            if (File.Exists(newFile))
            {
                BELMETO.Models.RegistryHelper.SaveSetting("TBM Control", "coord path", newFile.Replace(Path.GetFileName(newFile), ""));
                SAVE_DIR = newFile.Replace(Path.GetFileName(newFile), "");
            }

            ObsData.WriteData(newFile, companyLogoPath, companyHead);
        }

        #region save

        private void Menu_Save_Click(object sender, EventArgs e)
        {
            if(ObsData==null)
            { return; }

            BELMETO.Models.Alignment a;
            // The current alignment's file is copied into the data before writing. With no
            // alignment, the previously recorded path is left as it is.
            if ((a = Program.FileController.CurrentAlignment) != null)
            { ObsData.AlignmentPath = a.StringFile; }

            ObsData.WriteData("", companyLogoPath, companyHead);
        }

#endregion

        private void stringList_SelectionChangeCommitted(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Recomputes the selected survey against whatever alignment is current once the alignment
        /// list closes.
        /// </summary>
        private void stringList_DropDownClosed(object sender, EventArgs e)
        {
            int index = SurveyList.SelectedIndex;

            if (index < 0)
            { return; }

            SurveyData = new BELMETO.Models.TBMDTM(ObsData.FileData.ElementAt(index).Data);
            MatchData(true, false);

            System.Windows.Forms.Application.DoEvents();
            shapePic.Invalidate();
        }

        /// <summary>
        /// Redraws only when the box holds a parseable number. Partial input such as "-" or an
        /// empty box fails to parse and leaves the drawing as it is.
        /// </summary>
        private void scaleBox_TextChanged(object sender, EventArgs e)
        {
            double value = 0;

            if (!double.TryParse(scaleBox.Text, out value))
            { return; }

            CreateFalseShape();
            MatchData(true, false);
        }

        /// <summary>
        /// Returns a new bitmap the size of shapePic, filled by a GDI block copy from the form's
        /// screen device context. The caller owns and disposes it.
        /// </summary>
        public Bitmap GetImage()
        {
            Graphics correctDC;
            Size s = shapePic.Size;
            Bitmap bmp = new Bitmap(s.Width, s.Height, correctDC = this.CreateGraphics());
            Graphics g = Graphics.FromImage(bmp);
            // Each GetHdc below is paired with a ReleaseHdc before returning.
            nint correctDC2 = correctDC.GetHdc();
            nint hDC = g.GetHdc();
            Rectangle clientRectangle = this.shapePic.ClientRectangle;
            this.PointToScreen(this.shapePic.Location);
            // BitBlt writes into the bitmap at minus shapePic's offset within the form, so the
            // form pixel at that offset lands at (0,0). Example: offset (10,40) and size 800x600
            // give a target at (-10,-40) sized 810x640, which fills the bitmap with form area
            // 10..810 by 40..640.
            System.Drawing.Point p = BELMETO.Models.Helpers.RelativeToForm(shapePic);
            BitBlt(hDC, -p.X, -p.Y, shapePic.Width + p.X, shapePic.Height + p.Y, correctDC2, 0, 0, 13369376);
            correctDC.ReleaseHdc(correctDC2);
            g.ReleaseHdc(hDC);
            return bmp;
        }

        /// <summary>
        /// Without the TBM Control permission the user is told and the form is closed. Any
        /// exception from closing during load is swallowed.
        /// </summary>
        private void TBMControl_Load(object sender, EventArgs e)
        {
            if (!Program.Permissions[(int)Permission.TBM_Control])
            {
                try
                {
                    MessageBox.Show("Your licence doesn't cover the TBM Control module and no demonstation mode is currently available. Please contact your local dealer for purchasing options.", "BELMETO TBM Control");
                    Close();
                }
                catch { }
            }

            // Each remembered folder falls back to My Documents when its registry setting is
            // absent.
            COORD_IMPORT_DIR = BELMETO.Models.RegistryHelper.GetSetting("TBM Control", "coord path", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            STRING_DIR = BELMETO.Models.RegistryHelper.GetSetting("TBM Control", "string path", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            SAVE_DIR = BELMETO.Models.RegistryHelper.GetSetting("TBM Control", "save path", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            PDF_DIR = BELMETO.Models.RegistryHelper.GetSetting("TBM Control", "pdf path", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
        }

        private void TBMControl_Paint(object sender, PaintEventArgs e)
        {

        }
        private void splitter_Paint(object sender, PaintEventArgs e)
        {
            // The panel borders are drawn with the colour (122, 201, 67).
            ControlPaint.DrawBorder(e.Graphics, this.splitter.ClientRectangle, Color.FromArgb(122, 201, 67), ButtonBorderStyle.Solid);
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.panel1.ClientRectangle, Color.FromArgb(122, 201, 67), ButtonBorderStyle.Solid);
        }

        private void splitter_Panel1_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.splitter.Panel1.ClientRectangle, Color.FromArgb(122, 201, 67), ButtonBorderStyle.Solid);
        }
        /// <summary>
        /// Moving the splitter re-pins shapePic to (10,10) and repaints it, the same as finishing a
        /// form resize.
        /// </summary>
        private void splitter_SplitterMoved(object sender, SplitterEventArgs e)
        {
            TBMControl_ResizeEnd(sender, e);
        }
        private void companyDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The company header and logo change only when the details dialog returns OK. The data is
        /// then marked as changed.
        /// </summary>
        private void MNU_Details_Click(object sender, EventArgs e)
        {
            ProjDetails D = new ProjDetails();
            D.HeaderText = companyHead;
            D.ImageFile = companyLogoPath;
            D.ShowDialog();

            if (D.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                companyLogoPath = D.ImageFile;
                companyHead = D.HeaderText;
                shapePic.Invalidate();
                ObsData.DataChanged = true;
            }
        }

        /// <summary>
        /// Lets the user pick an alignment file, remembers its folder as "string path" and loads it
        /// by extension, then rebuilds the shape, the machine list and the drawing.
        /// </summary>
        private void stringButton_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();
            ofd.Multiselect = false;
            ofd.Title = "Open / Import Alignment";
            ofd.InitialDirectory = STRING_DIR;
            ofd.Filter = "Alignment Files (*.NST; *.XML; *.CRD, *.TXT) | *.NST; *.XML; *.CRD; *.TXT";
            ofd.Multiselect = false;

            if (ofd.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            string file = ofd.FileName;

            if (!File.Exists(file))
            { return; }

            if (File.Exists(file))
            {
                BELMETO.Models.RegistryHelper.SaveSetting("TBM Control", "string path", file.Replace(Path.GetFileName(file), ""));
                STRING_DIR = file.Replace(Path.GetFileName(file), "");
            }

            // The extension is upper-cased, so .nst and .NST take the same branch. .TXT and .CRD
            // files match no loading step, and only the rebuild below runs for them.
            string ext = Path.GetExtension(file).ToUpper();

            switch (ext)
            {
                case ".NST":

                    BELMETO.Models.Alignment a = new BELMETO.Models.Alignment();
                    a.LoadNST(file);
                    Program.FileController.UpdateAlignment(a);
                    stringLabel.Text = Program.FileController.CurrentAlignment.StringName;
                    
                    break;
                // A LandXML file is passed to the importer, and the current alignment is not set
                // here.
                case ".XML":

                    LandXMLImport LXLImp = new LandXMLImport();
                    LXLImp.Import(file);
                    

                    break;
                case ".TXT":

                    break;
            }
            CreateFalseShape();
            PopulateMachineList();
            shapePic.Invalidate();
        }

        private void stringLabel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Removes the selected survey after confirmation, then reselects a neighbouring entry.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            if(ObsData == null || ObsData.FileData == null || ObsData.FileData.Count == 0)
            { return; }

            int index = SurveyList.SelectedIndex;

            if (index < 0 || index >= SurveyList.Items.Count)
            { return; }

            Readings cordon = ObsData.FileData.ElementAt(index);

            if(MessageBox.Show("Remove survey data " + Path.GetFileName(cordon.OriginalFile) + " computed on " + cordon.ReadingID + " from the survey data set?", "Remove Data", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {return;}

            ObsData.FileData.RemoveAt(index);
            PopulateSurveyList();
            // Clearing the selection before the list is recalculated makes the later assignment a
            // real change of selection.
            SurveyList.SelectedIndex = -1;
            RecalDataForGraphs();

            if (SurveyList.Items.Count > 0)
            {
                // The same index is kept when it is still in range, otherwise the first survey is
                // chosen. Example: with 3 surveys, deleting index 2 leaves 2, so index 0 is
                // selected.
                if (index < SurveyList.Items.Count)
                {
                    SurveyList.SelectedIndex = index;
                }
                else
                {
                    SurveyList.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// These menu items open the remembered folders in Explorer, falling back to My Documents.
        /// Where Explorer cannot be started (it is Windows only), the reason is shown.
        /// </summary>
        private void MNU_MachineDIR_Click(object sender, EventArgs e)
        {
            // Reads the "template directory" setting, falling back to My Documents.
            string s = BELMETO.Models.RegistryHelper.GetSetting("TBM Control", "template directory", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            try { Process.Start("explorer", s); }
            catch (System.ComponentModel.Win32Exception ex) { BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void MNU_AlignmentDIR_Click(object sender, EventArgs e)
        {
            string s = BELMETO.Models.RegistryHelper.GetSetting("TBM Control", "string path", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            try { Process.Start("explorer", s); }
            catch (System.ComponentModel.Win32Exception ex) { BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }
        private void MNU_SurveyDIR_Click(object sender, EventArgs e)
        {
            string s = BELMETO.Models.RegistryHelper.GetSetting("TBM Control", "data path", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            try { Process.Start("explorer", s); }
            catch (System.ComponentModel.Win32Exception ex) { BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void MNU_ImportDIR_Click(object sender, EventArgs e)
        {
            string s = BELMETO.Models.RegistryHelper.GetSetting("TBM Control", "coord path", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            try { Process.Start("explorer", s); }
            catch (System.ComponentModel.Win32Exception ex) { BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Does nothing when the installation folder is unset or missing. Where Explorer cannot be
        /// started, the reason is shown.
        /// </summary>
        private void viewManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ApplicationSettings.Window.InstallationPath == null || !Directory.Exists(ApplicationSettings.Window.InstallationPath))
            { return; }

            // Explorer is given the manual's full path under the installation folder.
            try { Process.Start("explorer", ApplicationSettings.Window.InstallationPath + "\\TBM_Checker Manual.pdf"); }
            catch (System.ComponentModel.Win32Exception ex) { BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        private void splitter_Panel1_Resize(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Puts shapePic back at (10,10) inside its panel and repaints it.
        /// </summary>
        private void TBMControl_ResizeEnd(object sender, EventArgs e)
        {
            shapePic.Top = 10;
            shapePic.Left = 10;
            shapePic.Invalidate();
        }

        /// <summary>
        /// Passes the click position, in shapePic's own pixel coordinates, to FindNearestPoint.
        /// </summary>
        private void shapePic_MouseClick(object sender, MouseEventArgs e)
        {
            FindNearestPoint(e.X,e.Y);
        }
    }
}
