/*
 * Computes the boring machine's position from surveyed points and imports survey files on the
 * control form. ReCalc places each common point on the current alignment as chainage, offset and
 * height difference, then fits a BursaWolfTransformation between the survey and machine
 * coordinates. From that fit it fills the residual, parameter, head and rear labels, and stores
 * the front chainage and deviations on SurveyData. OpenSurveyFiles adds a dated reading to
 * ObsData. RecalDataForGraphs swaps each stored reading into SurveyData in turn to collect
 * deviation against chainage, then restores the survey that was active before. Grid and
 * machine-list handlers rerun MatchData so the displays follow edits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETO;
using BELMETO.Models;
using PrileLin.Controls;
using Microsoft.VisualBasic;
using static BELMETO.Models.TunnelMachines;

namespace PrileLin.Forms
{
    public partial class TBMControl : Form
    {
        /// <summary>
        /// Recomputes the fit and every result label from CommonPoints. When there is no alignment
        /// or no common points, it returns and leaves the labels as they were. The redraw flag only
        /// decides whether shapePic is repainted.
        /// </summary>
        private void ReCalc(bool redraw = true)
        {
            //Do the calculations and update labels and textboxes

            var currentalignment = new Alignment();
            // The new Alignment is replaced at once by the file controller's alignment. The null
            // check that follows therefore tests the controller's value.
            currentalignment = Program.FileController.CurrentAlignment;                     

            if (currentalignment == null)
                return;
            //Get machine
            TBMControlPoints Machine = new TBMControlPoints();
            // An empty machine list keeps a default TBMControlPoints, so StartChainage, TBMLength
            // and the centre offsets take that object's default values.
            if (machineList.Text != "")
                Machine = MachineSet.GetCurrentMachine(machineList.Text);

            //Populate Common points if data exists
            if (CommonPoints != null && CommonPoints.Count > 0)
            {
                //Clear transformation
                ThisTransformation = new BursaWolfTransformation();

                AlignmentVector5 av5;
                double temp;
                foreach (BoundTBM m in CommonPoints)
                {
                    if (Program.FileController.CurrentAlignment != null)
                    {
                        av5 = new AlignmentVector5();
                        Point2D p = new Point2D(m.ArbitraryX, m.ArbitraryY);

                        // Formatting to "0.000" and parsing back rounds to three decimals. For
                        // example, 123.45678 becomes 123.457. When the point cannot be placed on
                        // the alignment, Chainage, Offset and HtDiff keep their previous values.
                        if (currentalignment.Horizontal.GetChainageAndOffset(p, ref av5)) //if chainage valid
                        {
                            m.Chainage = double.Parse(av5.chainage.ToString("0.000"));
                            m.Offset = double.Parse(av5.offset.ToString("0.000"));
                            if (currentalignment.Vertical != null)
                            {
                                // HtDiff is the point's survey level minus the design grade at its
                                // rounded chainage, rounded to three decimals. A level of 10.250
                                // against a grade of 10.100 gives 0.150.
                                m.HtDiff = double.Parse((m.ArbitraryZ - currentalignment.Vertical.GradeLevel(m.Chainage)).ToString("0.000"));
                                temp = currentalignment.Vertical.GradeLevel(m.Chainage);
                            }

                        }
                        // Survey (arbitrary) coordinates are the target and machine template
                        // (control) coordinates the source. TransformCoordinate therefore maps
                        // machine-frame values into survey coordinates.
                        ThisTransformation.AddControlPoint(m.ArbitraryX, m.ArbitraryY, m.ArbitraryZ, m.ControlX, m.ControlY, m.ControlZ);
                    }
                    else
                    {
                        ThisTransformation.AddControlPoint(m.ControlX, m.ControlY, m.ControlZ, m.ArbitraryX, m.ArbitraryY, m.ArbitraryZ);
                    }                 
                }

                //Compute Transformation
                ThisTransformation.InitialiseTransformation();

                //Calc residuals

                int i = -1;

                // Residuals are read by position, so index i lines up with the order in which the
                // first loop added the control points from the same list.
                foreach (BoundTBM m in CommonPoints)
                {
                    i++;

                    DTMPoint p = new DTMPoint();
                    p = ThisTransformation.GetControlResidual(i);
                    if (p != null)
                    {
                        // The grid copies are rounded to four decimals. SurveyData.AddResidual
                        // receives the unrounded values.
                        m.ResidualX = double.Parse(p.X.ToString("0.0000"));
                        m.ResidualY = double.Parse(p.Y.ToString("0.0000"));
                        m.ResidualZ = double.Parse(p.Z.ToString("0.0000"));

                        SurveyData.AddResidual(m.PointID, p.X, p.Y, p.Z);
                    }
                }

                foreach (BoundTBM m in CommonPoints)
                {
                   
                    //Transform
                    double MethodX = 0;
                    double MethodY = 0;
                    double MethodZ = 0;

                    // Each point's offset, chainage and height difference are passed as the
                    // machine-frame x, y and z. The mapped result is rounded to three decimals for
                    // the grid.
                    ThisTransformation.TransformCoordinate(m.Offset, m.Chainage, m.HtDiff, ref MethodX, ref MethodY, ref MethodZ);
                    m.TransformedX = double.Parse(MethodX.ToString("0.000"));
                    m.TransformedY = double.Parse(MethodY.ToString("0.000"));
                    m.TransformedZ = double.Parse(MethodZ.ToString("0.000"));

                }

                // Roll is phi, the turn about the machine axis, pitch is omega, the inclination of
                // the axis, and yaw is kappa, each × 1000 in mm/m, so phi = 0.0025 shows a roll of
                // "2.5 mm/m".
                RollResultLabel.Text = (ThisTransformation.ResultPhi() * 1000).ToString("0.0") + " mm/m";
                PitchResultLabel.Text = (ThisTransformation.ResultOmega() * 1000).ToString("0.0") + " mm/m";
                YawResultLabel.Text = (ThisTransformation.ResultKappa() * 1000).ToString("0.0") + " mm/m";
                // The raw fitted scale, rotations and translations are shown to six decimals, next
                // to the mm/m forms above.
                ScaleResultLabel.Text = (ThisTransformation.ResultScale()).ToString("0.000000");
                OmegaResultLabel.Text = (ThisTransformation.ResultOmega()).ToString("0.000000");
                PhiResultLabel.Text = (ThisTransformation.ResultPhi()).ToString("0.000000");
                KappaResultLabel.Text = (ThisTransformation.ResultKappa()).ToString("0.000000");
                TXResultLabel.Text = (ThisTransformation.ResultTranslationX()).ToString("0.000000");
                TYResultLabel.Text = (ThisTransformation.ResultTranslationY()).ToString("0.000000");
                TZResultLabel.Text = (ThisTransformation.ResultTranslationZ()).ToString("0.000000");

                //Bore head location
                double E = 0;
                double N = 0;
                double L = 0;

                // The head is taken to be the origin of the machine frame, so mapping (0, 0, 0)
                // gives its easting, northing and level.
                ThisTransformation.TransformCoordinate(0, 0, 0, ref E, ref N, ref L);
                HeadEastLabel.Text = (E).ToString("0.000");
                HeadNorthLabel.Text = (N).ToString("0.000");
                HeadLevelLabel.Text = (L).ToString("0.000");
                var ChOffsetFromNEZ = new AlignmentVector5();
                // If the head cannot be placed on the alignment, the head chainage, offset and
                // front deviation labels keep their earlier text.
                var returned = currentalignment.Horizontal.GetChainageAndOffset(new Point2D(E, N), ref ChOffsetFromNEZ);
                if (returned)
                {
                    HeadCHLabel.Text = (ChOffsetFromNEZ.chainage).ToString("0.000");
                    HeadOffsetLabel.Text = (ChOffsetFromNEZ.offset).ToString("0.000");
                    //Now get diameter offset
                    Point2D c = new Point2D();
                    // TunnelOffset supplies a horizontal shift in c.X and a vertical shift in c.Y
                    // at this chainage. The horizontal deviation is the negated remainder after
                    // removing c.X and the machine's CentreOffsetX. For example, offset 0.120, c.X
                    // 0.020 and CentreOffsetX 0.050 give -0.050.
                    c = TunnelOffset(currentalignment, ChOffsetFromNEZ.chainage, Machine.CentreOffsetY);
                    FrontHzLabel.Text = (-(ChOffsetFromNEZ.offset - c.X - Machine.CentreOffsetX)).ToString("0.000");
                    double newminuslevel = currentalignment.Vertical.GradeLevel(ChOffsetFromNEZ.chainage) + c.Y;
                    // The level is parsed back from the head label, so the vertical deviation uses
                    // the value already rounded to three decimals.
                    FrontVertLabel.Text = (double.Parse(HeadLevelLabel.Text) - newminuslevel).ToString("0.000");
                }
                // The tunnel chainage is read from the label text, so it follows whatever head
                // chainage the label currently shows, less the machine's StartChainage.
                HeadTunnelCHLabel.Text = (double.Parse(HeadCHLabel.Text) - Machine.StartChainage).ToString("0.000");
                E = 0;
                N = 0;
                L = 0;
                // The rear lies TBMLength behind the head along the negative machine y axis.
                // Math.Abs keeps it behind whatever sign the length is stored with.
                ThisTransformation.TransformCoordinate(0, -Math.Abs(Machine.TBMLength), 0, ref E, ref N, ref L);

                RearLevelLabel.Text = (L).ToString("0.000");
                RearEastLabel.Text = (E).ToString("0.000");
                RearNorthLabel.Text = (N).ToString("0.000");
                if (currentalignment.Horizontal.GetChainageAndOffset(new Point2D(E, N), ref ChOffsetFromNEZ))
                {
                    RearChLabel.Text = (ChOffsetFromNEZ.chainage).ToString("0.000");
                    RearOffsetLabel.Text = (ChOffsetFromNEZ.offset).ToString("0.000");
                    //Now get diameter offset
                    Point2D c = new Point2D();
                    c = TunnelOffset(currentalignment, ChOffsetFromNEZ.chainage, Machine.CentreOffsetY);
                    RearHzLabel.Text = (-(ChOffsetFromNEZ.offset - c.X - Machine.CentreOffsetX)).ToString("0.000");
                    double newminuslevel = currentalignment.Vertical.GradeLevel(ChOffsetFromNEZ.chainage) + c.Y;
                    // The rear vertical deviation is the difference of levels, as at the front. A
                    // rear level of 12.345 against a design level of 12.300 gives 0.045.
                    RearVertLabel.Text = (double.Parse(RearLevelLabel.Text) - newminuslevel).ToString("0.000");
                }
                // As at the head, the rear tunnel chainage is the rear chainage label minus
                // StartChainage.
                RearTunnelChainageLabel.Text = (double.Parse(RearChLabel.Text) - Machine.StartChainage).ToString("0.000");

                Double RearTunChain; Double HeadTunChain;
                // When the head tunnel chainage is below the rear's, it is mirrored about the
                // rear. A rear of 10.000 and a head of 8.500 give 10.000 + 1.500 = 11.500.
                if (Double.TryParse(RearTunnelChainageLabel.Text, out RearTunChain)
                    && Double.TryParse(HeadTunnelCHLabel.Text, out HeadTunChain) && HeadTunChain < RearTunChain)
                {
                    //Head chainage offshore from rear chainage  
                    HeadTunChain = RearTunChain + Math.Abs(RearTunChain - HeadTunChain);
                    HeadTunnelCHLabel.Text = HeadTunChain.ToString("0.000");
                    RollResultLabel.Text = (ThisTransformation.ResultPhi() * 1000).ToString("0.0") + " mm/m";
                }

                //Draw separate residuals grid
                try
                {
                    // The grid is unbound and rebound so it shows the newly written values. The
                    // empty catch lets the recalculation continue if binding fails.
                    grid.Invalidate();
                    grid.DataSource = null;
                    grid.DataSource = SurveyData.TransformationData;
                    grid.Invalidate();
                }
                catch
                {

                }
                if (redraw)
                    shapePic.Invalidate();

                // FORDEVIATION
                SurveyData.FrontChainage = Double.Parse(HeadCHLabel.Text);
                SurveyData.FrontHzDeviation = Double.Parse(FrontHzLabel.Text);
                SurveyData.FrontVertDeviation = Double.Parse(FrontVertLabel.Text);

            }

        }

        /// <summary>
        /// Rebuilds both graph series, one point per stored reading. Y holds the front chainage and
        /// X holds the horizontal or vertical deviation.
        /// </summary>
        private void RecalDataForGraphs()
        {
            ///Recalc all surveys for Hz and Vertical graph

            HzGraphdata = new List<Point2D>();
            VertGraphData = new List<Point2D>();

            // The active survey is held here because the loop overwrites SurveyData for every
            // reading.
            var optSurveyData = SurveyData;

            for (int i = 0; i < ObsData.FileData.Count; i++)
            {
                SurveyData = new TBMDTM(ObsData.FileData.ElementAt(i).Data);
                // The front values read next come from SurveyData after this MatchData call. These
                // are the same fields that ReCalc writes at its end.
                MatchData(false, false);
                Point2D extractSet = new Point2D();
                extractSet.Y = SurveyData.FrontChainage;
                extractSet.X = SurveyData.FrontHzDeviation;
                HzGraphdata.Add(extractSet);
                extractSet = new Point2D();
                extractSet.Y = SurveyData.FrontChainage;               
                extractSet.X = SurveyData.FrontVertDeviation;
                VertGraphData.Add(extractSet);
            }
   
            //Reset survey to optimal file
            SurveyData = new TBMDTM((DTM)optSurveyData);
            MatchData(false, false);
        }



        private void splitContainer1_Panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void grid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            int row = e.RowIndex;
            // Shows the point for the row just entered, using the grid row index.
            ShowPoint(row);
        }

        private void grid_KeyUp(object sender, KeyEventArgs e)
        {
            // Only the Down key on the last row, or past it, adds anything. Other keys leave the
            // list unchanged.
            if (e.KeyCode == Keys.Down)
            {

                if (CommonPoints == null)
                    return;
                if (grid.CurrentCell != null)
                {
                    var row = grid.CurrentCell.RowIndex;
                    var column = grid.CurrentCell.ColumnIndex;

                    if (row >= CommonPoints.Count - 1)
                    {
                        //Add new row
                        BoundTBM p = new BoundTBM();
                        // The grid is unbound before the empty BoundTBM is appended and rebound
                        // afterwards, so it picks up the new row.
                        grid.DataSource = null;
                        CommonPoints.Add(p);
                        grid.DataSource = SurveyData.TransformationData;
                        grid.Refresh();
                    }
                }

            }
        }


        private void MachineEditor_Click(object sender, EventArgs e)
        {
            TBMEditor v = new TBMEditor();
            // The editor is modal, so the shape and machine list are rebuilt only after it closes
            // and any machine edits are visible.
            v.ShowDialog();
            CreateFalseShape();
            PopulateMachineList();
        }

        /// <summary>
        /// Imports one coordinate file as a dated reading. Cancelling the file dialog or any date
        /// prompt returns before the survey list is refreshed or MatchData runs.
        /// </summary>
        private void OpenSurveyFiles()
        {
            // The last import directory is read from the registry, falling back to the desktop.
            COORD_IMPORT_DIR = RegistryHelper.GetSetting("TBM Control", "coord path", Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

            OpenFileDialog od = new OpenFileDialog();
            od.Multiselect = false;
            od.Title = Program.Language["MB_0117"];

            od.InitialDirectory = COORD_IMPORT_DIR;
            od.Filter = "Coordinate Files (*.gpf; *.pdf; *.txt, *.csv, *.yxz) | *.gpf; *.pdf; *.txt; *.csv; *.yxz";

            od.Multiselect = false;

            DTM currentdtm = new DTM();

            if (od.ShowDialog() == DialogResult.OK)
            {
                // With Multiselect off, FileNames holds at most the one chosen file.
                foreach (var filename in od.FileNames)
                {
                    if (File.Exists(filename))
                    {
                        // Removing the file name from the full path leaves its directory, which is
                        // saved for the next import.
                        RegistryHelper.SaveSetting("TBM Control", "coord path", filename.Replace(Path.GetFileName(filename), ""));
                        COORD_IMPORT_DIR = filename.Replace(Path.GetFileName(filename), "");
                    }
                    TBMSurveyData DTMData = new TBMSurveyData();

                    string ExtType = Path.GetExtension(filename.ToUpper());
                    // GPF and PDF files are read by TBMSurveyData.ReadData. YXZ files are parsed
                    // below, and any other extension goes through AsciiImportDialog.
                    if (ExtType == ".GPF" || ExtType == ".PDF")
                    {
                        DTMData.FileName = filename;

                        if (File.Exists(filename))
                        {
                            RegistryHelper.SaveSetting("TBM Control", "coord path", filename.Replace(Path.GetFileName(filename), ""));
                            COORD_IMPORT_DIR = filename.Replace(Path.GetFileName(filename), "");
                        }

                        if (DTMData.ReadData())
                        {
                            var DamPrompt = new DateAndTimePrompt();
                            var result = DamPrompt.ShowDialog();
                            var datetimeans = DamPrompt.DateTimeResult;
                            DamPrompt.Dispose();
                            // The chosen date and time, as text, become the reading's ReadingID.
                            // This is the text later listed in SurveyList.
                            if (result == DialogResult.Cancel)
                                return;

                            Readings ReadSet = new Readings();
                            ReadSet.ReadingID = datetimeans.ToString(); ;
                            ReadSet.Data.Points = DTMData.Coordinates.Points;
                            ReadSet.OriginalFile = filename;

                            ObsData.FileData.Add(ReadSet);
                            RecalDataForGraphs();
                        }
                    }
                    else if (ExtType == ".YXZ")
                    {

                        if (File.Exists(filename))
                        {
                            RegistryHelper.SaveSetting("TBM Control", "coord path", filename.Replace(Path.GetFileName(filename), ""));
                            COORD_IMPORT_DIR = filename.Replace(Path.GetFileName(filename), "");
                        }

                        DTM YXZDataSet = new DTM();
                        StreamReader reader = new StreamReader(filename);
                        while (!reader.EndOfStream)
                        {
                            // A null separator array splits on whitespace, and blank lines are
                            // skipped.
                            string[] splitline = reader.ReadLine().Split(default(char[]), StringSplitOptions.RemoveEmptyEntries);
                            if (splitline.Length == 0)
                                continue;
                            DTMPoint p = new DTMPoint();
                            p.PointID = splitline[0];
                            // A point is kept only with an ID and three numeric fields, stored as
                            // X, Y and Z in that order. For example, "P1 100.0 200.0 50.0" gives X
                            // 100, Y 200 and Z 50. Shorter or non-numeric lines are dropped.
                            if (splitline.Length >= 4)
                            {
                                double x = 0;
                                if (double.TryParse(splitline[1], out x))
                                {
                                    double y = 0;
                                    if (double.TryParse(splitline[2], out y))
                                    {
                                        double z = 0;
                                        if (double.TryParse(splitline[3], out z))
                                        {

                                            p.X = x;
                                            p.Y = y;
                                            p.Z = z;

                                            YXZDataSet.Points.Add(p);
                                        }
                                    }

                                }
                            }

                        }

                        // A reading is added only when at least one point parsed.
                        if (YXZDataSet.Points.Count > 0)
                        {
                            Readings Span;
                            Span = new Readings();

                            var DamPrompt = new DateAndTimePrompt();
                            var result = DamPrompt.ShowDialog();
                            var datetimeans = DamPrompt.DateTimeResult;
                            DamPrompt.Dispose();
                            if (result == DialogResult.Cancel)
                                return;

                            Span.ReadingID = datetimeans.ToString();
                            Span.Data.Points = YXZDataSet.Points;
                            Span.OriginalFile = filename;

                            ObsData.FileData.Add(Span);
                            RecalDataForGraphs();
                        }
                    }
                    else
                    {

                        List<string> files = new List<string>();
                        files.Add(filename);

                        var dlg = new AsciiImportDialog(files);
                        dlg.ShowDialog();

                        if (dlg.DialogResult == DialogResult.OK)
                        {
                            // The dialog's extracted points replace the coordinates. A null result
                            // ends the import without adding a reading.
                            DTMData.Coordinates = dlg.ExtractDTM();

                            if (DTMData == null || DTMData.Coordinates == null) return;

                            var DamPrompt = new DateAndTimePrompt();
                            var result = DamPrompt.ShowDialog();
                            var datetimeans = DamPrompt.DateTimeResult;
                            DamPrompt.Dispose();
                            if (result == DialogResult.Cancel)
                                return;

                            Readings ReadSet = new Readings();
                            ReadSet.OriginalFile = filename;
                            ReadSet.ReadingID = datetimeans.ToString(); ;
                            ReadSet.Data.Points = DTMData.Coordinates.Points;

                            ObsData.FileData.Add(ReadSet);
                        }

                    }
                }

            }
            else
                return;

            //Populate Combo
            PopulateSurveyList();

            //  Refresh match
            int i = 0;
            if (SurveyList.Items.Count > 0 && ObsData != null)
            {
                // The reading at SelectedIndex is loaded into SurveyData only when that index is
                // above zero.
                i = SurveyList.SelectedIndex;
                if (i > 0 && i <= ObsData.FileData.Count)
                    SurveyData = new TBMDTM(ObsData.FileData.ElementAt(i).Data);

            }

            // DataChanged is set and the match rerun after every completed import.
            ObsData.DataChanged = true;
            MatchData(true, false);

        }

        /// <summary>
        /// Rebuilds SurveyList from ObsData, one entry per reading's ReadingID, and selects the
        /// first entry when any exist.
        /// </summary>
        private void PopulateSurveyList()
        {

            if (ObsData != null)
            {
                SurveyList.Items.Clear();
                foreach (Readings r in ObsData.FileData)
                    SurveyList.Items.Add(r.ReadingID);
                if (SurveyList.Items.Count > 0)
                    SurveyList.SelectedIndex = 0;
                SurveyList.Invalidate();
                shapePic.Invalidate();
                // The form title shows the observation file's name.
                this.Text = "TBMControl - " + ObsData.FileName;
            }
        }

        private void FileImport_Click(object sender, EventArgs e)
        {
            OpenSurveyFiles();
        }

        private void machineList_SelectedIndexChanged(object sender, EventArgs e)
        {

            // The current machine is recorded before the shape is rebuilt and the data rematched,
            // so both use the newly selected machine.
            MachineSet.CurrentMachine = machineList.Text;
            CreateFalseShape();
            MatchData(true, false);
            shapePic.Invalidate();
            grid.Invalidate();
        }

        private void drawPic()
        {

        }

        private void grid_EditModeChanged(object sender, EventArgs e)
        {

        }

        private void grid_CellLeave(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void grid_CurrentCellChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// An edited cell reruns the match with the same arguments as a machine change.
        /// </summary>
        private void grid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            ///<summary>
            ///Called on edit of transformation data in grid.
            ///</summary>

            MatchData(true, false);
        }
    }
}
