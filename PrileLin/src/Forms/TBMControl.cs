/*
 * Holds the state of a form that matches surveyed TBM points against a machine template and shows
 * the result in a grid and a shape panel. The constructor binds the grid to the transformation
 * table of SurveyData, loads machines from a template file named in the registry, builds the
 * shield outline for the selected machine and seeds the alignment combo. MatchData pairs survey
 * points with template control points by point ID and works out chainage, offset and level for
 * each point against the current alignment. It then hands off to ReCalc and rebinds the grid.
 * FileNew and PasteClipboard replace or extend SurveyData, which the grid reads through its
 * DataSource, so the grid must be rebound whenever that object is replaced.
 */
using BELMETO.Models;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PrileLin.Forms
{
    public partial class TBMControl : Form
    {


        #region Private variables

        /// <summary>
        /// Each of the four folder fields starts at the user's desktop folder.
        /// </summary>
        private string COORD_IMPORT_DIR = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

        private string STRING_DIR = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

        private string SAVE_DIR = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

        private string PDF_DIR = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

        private string TBM_File = "";

        private string SurveyDataFile;

        /// <summary>
        /// Built by CreateFalseShape from two half-circle arcs of the selected machine's shield
        /// radius, and only when a machine template is loaded.
        /// </summary>
        private BELMETO.Models.Shape TunnelShape = new BELMETO.Models.Shape();

        /// <summary>
        /// In the machine branch of CreateFalseShape this holds the circle sized by
        /// CalcScaleRadius; otherwise it holds the default 2.85 radius circle.
        /// </summary>
        private BELMETO.Models.Shape falseShape = new BELMETO.Models.Shape();

        /// <summary>
        /// The grid's rows come from this object's TransformationData, so replacing it requires
        /// setting grid.DataSource again, as FileNew and MatchData do.
        /// </summary>
        private TBMDTM SurveyData = new TBMDTM();

        /// <summary>
        /// Filled by PopulateMachineList from the template file; its coordinate sets are indexed in
        /// the same order as the entries of machineList.
        /// </summary>
        public TunnelMachines MachineSet = new TunnelMachines();

        /// <summary>
        /// The constructor seeds this with one empty BoundTBM; MatchData replaces it with only the
        /// points whose IDs were found in the template.
        /// </summary>
        List<BoundTBM> CommonPoints = new List<BoundTBM>();

        private MachineGraphics MainTBM = new MachineGraphics();

        private BursaWolfTransformation ThisTransformation = new BursaWolfTransformation();

        /// <summary>
        /// FileNew checks DataChanged here before discarding the current survey.
        /// </summary>
        private SurveySet ObsData = new SurveySet();

        /// <summary>
        /// Passed with companyHead to SurveySet.WriteData when FileNew saves pending changes.
        /// </summary>
        private string companyLogoPath = "";

        private string companyHead = "";

        const int DRAWING_TOP = 68;

        const int BORDER_WIDTH = 4;

        private Bitmap Pic;

        /// <summary>
        /// Both graph lists are replaced with empty lists by FileNew.
        /// </summary>
        List<Point2D> HzGraphdata = new List<Point2D>();

        List<Point2D> VertGraphData = new List<Point2D>();
        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitter;
        private PrileLin.Controls.BELMETODataGridView grid;
        private PrileLin.Controls.BELMETOButton MachineEditorButton;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem MenuFile;
        private System.Windows.Forms.ToolStripMenuItem FileImport;
        private PrileLin.Controls.BELMETOComboBox machineList;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label YawLabel;
        private System.Windows.Forms.Label PitchLabel;
        private System.Windows.Forms.Label rollLabel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label YawResultLabel;
        private System.Windows.Forms.Label PitchResultLabel;
        private System.Windows.Forms.Label RollResultLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label TZResultLabel;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label TYResultLabel;
        private System.Windows.Forms.Label TXResultLabel;
        private System.Windows.Forms.Label KappaResultLabel;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label PhiResultLabel;
        private System.Windows.Forms.Label OmegaResultLabel;
        private System.Windows.Forms.Label ScaleResultLabel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel shapePic;
        private System.Windows.Forms.Label HeadOffsetLabel;
        private System.Windows.Forms.Label HeadCHLabel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label HeadLevelLabel;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label HeadNorthLabel;
        private System.Windows.Forms.Label HeadEastLabel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label ChainageLabel;
        private System.Windows.Forms.Label AlgLevelLabel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label AlgCantLabel;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label RYLabel;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label RXLabel;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label RearLevelLabel;
        private System.Windows.Forms.Label RearNorthLabel;
        private System.Windows.Forms.Label RearEastLabel;
        private System.Windows.Forms.Label RearOffsetLabel;
        private System.Windows.Forms.Label RearChLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label21;
        private PrileLin.Controls.BELMETOComboBox SurveyList;
        private PrileLin.Controls.BELMETOButton AddSurveyButton;
        private PrileLin.Controls.BELMETOButton LastButton;
        private PrileLin.Controls.BELMETOButton nextButton;
        private System.Drawing.Printing.PrintDocument PrintDoc;
        private PrileLin.Controls.BELMETOButton belmetoButton1;
        private System.Windows.Forms.PrintPreviewDialog printPreview;
        private System.Windows.Forms.Label RearTunnelChainageLabel;
        private System.Windows.Forms.Label HeadTunnelCHLabel;
        private System.Windows.Forms.Label label25;
        private PrileLin.Controls.BELMETOComboBox stringList;
        private System.Windows.Forms.Label RearHzLabel;
        private System.Windows.Forms.Label FrontHzLabel;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label RearVertLabel;
        private System.Windows.Forms.Label FrontVertLabel;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.ToolStripMenuItem Menu_New;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem Menu_Open;
        private System.Windows.Forms.ToolStripMenuItem Menu_Save;
        private System.Windows.Forms.ToolStripMenuItem Menu_SaveAs;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox scaleBox;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Label vertGradeLabel;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label fileLabel;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MNU_Details;
        private System.Windows.Forms.Label stringLabel;
        private PrileLin.Controls.BELMETOButton stringButton;
        private PrileLin.Controls.BELMETOButton DeleteButton;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showFoldersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MNU_MachineDIR;
        private System.Windows.Forms.ToolStripMenuItem MNU_AlignmentDIR;
        private System.Windows.Forms.ToolStripMenuItem MNU_SurveyDIR;
        private System.Windows.Forms.ToolStripMenuItem MNU_ImportDIR;
        private System.Windows.Forms.ToolStripMenuItem MNU_ViewManual;
        private System.Windows.Forms.DataGridViewTextBoxColumn IDCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn WorldXCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn WorldYCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn WorldZCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn WorldOffsetCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn WorldVAOffsetCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn TransOffCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn TransChCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn TransLevelCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ControlXCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn SurveyedYCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ControlZCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ResXCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ResYCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn ResZCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn WorldCHCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn OffX;
        private System.Windows.Forms.DataGridViewTextBoxColumn OffY;
        private System.Windows.Forms.CheckBox ReverseCheck;

        #endregion

        /// <summary>
        /// Imports the Win32 GDI BitBlt function, which copies a block of pixels from a source
        /// device context to a destination device context using the raster operation code in dwRop.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "BitBlt")]
        public static extern long BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        #region constructors

        /// <summary>
        /// Order matters: the designer controls must exist before binding, and the machine list
        /// must be filled before CreateFalseShape reads machineList.SelectedIndex.
        /// </summary>
        public TBMControl()
        {
            InitializeComponent();
            // Adds one default BoundTBM so CommonPoints is not empty before the first MatchData
            // call.
            BoundTBM part = new BoundTBM();
            CommonPoints.Add(part);

            //bind grid to transformation data table
            grid.AutoGenerateColumns = false;
            // With AutoGenerateColumns off, only the 18 designer columns are shown. Each one is
            // mapped by index to a property of the transformation table, so the designer column
            // order must match indexes 0 to 17 below.
            grid.DataSource = SurveyData.TransformationData;
            grid.Columns[0].DataPropertyName = "PointID";
            grid.Columns[1].DataPropertyName = "SurveyX";
            grid.Columns[2].DataPropertyName = "SurveyY";
            grid.Columns[3].DataPropertyName = "SurveyZ";
            grid.Columns[4].DataPropertyName = "Offset";
            grid.Columns[5].DataPropertyName = "HtDiff";
            grid.Columns[6].DataPropertyName = "TransformedX";
            grid.Columns[7].DataPropertyName = "TransformedY";
            grid.Columns[8].DataPropertyName = "TransformedZ";
            grid.Columns[9].DataPropertyName = "ControlX";
            grid.Columns[10].DataPropertyName = "ControlY";
            grid.Columns[11].DataPropertyName = "ControlZ";
            grid.Columns[12].DataPropertyName = "ResidualX";
            grid.Columns[13].DataPropertyName = "ResidualY";
            grid.Columns[14].DataPropertyName = "ResidualZ";
            grid.Columns[15].DataPropertyName = "Chainage";
            grid.Columns[16].DataPropertyName = "TunnelAxisOffsetX";
            grid.Columns[17].DataPropertyName = "TunnelAxisOffsetY";

            //read in settings and build machine set
            PopulateMachineList();
            // Builds the shapes from whatever machine PopulateMachineList selected, or from the
            // default circle if none was loaded.
            CreateFalseShape();
            // Seeds the alignment combo with Program.Language.NONE so it has an item selected
            // before any alignment is chosen.
            UpdateAlignmentString(Program.Language.NONE);
        }
        #endregion

        #region public methods

        /// <summary>
        /// Returns false and keeps all state if the user cancels or the save fails. Otherwise it
        /// replaces every survey-related object, rebinds the grid, rebuilds the shapes and returns
        /// true.
        /// </summary>
        private bool FileNew()
        {
            /*Prompt if data changed*/
            if (ObsData != null && ObsData.DataChanged)
            {
                DialogResult result = MessageBox.Show(ObsData.FileName + " has changed. Do you want to save it?", "Save Data", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (result == DialogResult.Cancel)
                {
                    return false;
                }
                else if (result == DialogResult.Yes)
                {
                    // Writes with an empty first argument and the stored logo and header; a false
                    // result stops the reset so the unsaved data is not discarded.
                    bool complete = ObsData.WriteData("", companyLogoPath, companyHead);
                    if (!complete)
                    {
                        return false;
                    }
                }
            }
            HzGraphdata = new List<Point2D>();
            VertGraphData = new List<Point2D>();
            CommonPoints = new List<BoundTBM>();
            ObsData = new SurveySet();
            SurveyData = new TBMDTM();
            // The combo text is cleared before PopulateSurveyList refills it from the now-empty
            // state.
            SurveyList.Text = "";
            PopulateSurveyList();
            MainTBM = new MachineGraphics();
            // Setting DataSource to null first makes the grid drop its binding to the old table
            // before it binds to the table of the new TBMDTM.
            grid.DataSource = null;
            grid.DataSource = SurveyData.TransformationData;
            // The shapes are rebuilt from the current machine selection because MainTBM has just
            // been replaced.
            CreateFalseShape();
            ReCalc(true);
            shapePic.Invalidate();
            grid.Invalidate();
            return true;

        }

        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-enters itself through Invoke,
        /// which waits until the UI thread has run the call.
        /// </summary>
        public void UpdateAlignmentString(string alignmentName)
        {

            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdateAlignmentString(alignmentName); }));
            }
            else
            {
                // The handler is detached while the item is added and selected, so this
                // programmatic selection does not raise ComboString_SelectedIndexChanged, and it
                // is re-attached afterwards.
                stringList.SelectedIndexChanged -= ComboString_SelectedIndexChanged;

                // The name is added only when absent, so repeated calls with the same alignment
                // keep a single entry.
                if (!stringList.Items.Contains(alignmentName))
                {
                    stringList.Items.Add(alignmentName);
                }
                stringList.SelectedItem = alignmentName;
                stringList.SelectedItem = alignmentName;
                stringList.SelectedIndexChanged += ComboString_SelectedIndexChanged;

            }
        }

        private void ComboString_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Creates the false shape and the tunnel shape from the selected machine
        /// </summary>
        private void CreateFalseShape()
        {
            falseShape = new BELMETO.Models.Shape();
            // The machine branch runs only when at least one coordinate set is loaded. It requires
            // machineList.SelectedIndex to be a valid index into MachineCoordinateSets, because
            // ElementAt throws for an index outside the sequence.
            if ((MachineSet != null) & (MachineSet.MachineCoordinateSets != null) && (MachineSet.MachineCoordinateSets.Count > 0))
            {
                //two half-circle arcs make up the full shield circle
                ShapeElement element1 = new ShapeElement();
                element1.StartX = 0;
                //startY to be TBMs main radius
                element1.StartY = -MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius + MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY;

                element1.EndX = 0;
                element1.EndY = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius + MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY;
                element1.Radius = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius;

                ShapeElement element2 = new ShapeElement();
                element2.StartX = 0;
                //startY to be TBMs main radius
                element2.StartY = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius + MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY;

                element2.EndX = 0;
                element2.EndY = -MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius + MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY;
                element2.Radius = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).ShieldRadius;

                falseShape.config.CenterOffsetX = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetX;
                falseShape.config.CenterOffsetY = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY;

                ShapeElement element3 = new ShapeElement();
                ShapeElement element4 = new ShapeElement();
                double scale_radius = 0.05;

                // The 0.05 starting value is replaced at once by CalcScaleRadius.
                scale_radius = CalcScaleRadius();
                // element3 and element4 are filled by reference to form the scaled circle of
                // falseShape, while element1 and element2 form TunnelShape.
                CreateCircularShapeElements(scale_radius, ref element3, ref element4);
                falseShape.Elements.Add(element3);
                falseShape.Elements.Add(element4);
                falseShape.config.ApplyCant = 1;

                // TunnelShape is rebuilt only in this branch; the fallback branch below leaves it
                // as it was.
                TunnelShape = new BELMETO.Models.Shape();
                TunnelShape.Elements.Add(element1);
                TunnelShape.Elements.Add(element2);
                TunnelShape.config.CenterOffsetX = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetX;
                TunnelShape.config.CenterOffsetY = MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY;
                TunnelShape.config.ApplyCant = 1;
            }

            else
            {
                // With no machine template loaded, falseShape becomes a fixed circle of radius
                // 2.85 with its centre offset 2.1 vertically and 0 horizontally. ApplyCant is not
                // set in this branch.
                ShapeElement element1 = new ShapeElement();
                element1.StartX = 0;
                //startY to be TBMs main radius
                element1.StartY = -2.85;

                element1.EndX = 0;
                element1.EndY = 2.85;
                element1.Radius = 2.85;

                ShapeElement element2 = new ShapeElement();
                element2.StartX = 0;
                //startY to be TBMs main radius
                element2.StartY = 2.85;

                element2.EndX = 0;
                element2.EndY = -2.85;
                element2.Radius = 2.85;


                falseShape.Elements.Add(element1);
                falseShape.Elements.Add(element2);
                falseShape.config.CenterOffsetX = 0;
                falseShape.config.CenterOffsetY = 2.1;
            }
            // Invalidate makes the shape panel repaint with the new shapes.
            shapePic.Invalidate();
        }

        /// <summary>
        /// Reads in the saved TBM template file and populates the machine list
        /// </summary>
        private void PopulateMachineList()
        {
            // machineList is cleared even when no template file is found, so it ends up empty in
            // that case.
            if (MachineSet != null)
            {
                machineList.Items.Clear();

                // The template path is read from the "TBM Control" registry section; the empty
                // default means that nothing is loaded.
                string template_file = RegistryHelper.GetSetting("TBM Control", "template file", "");

                if (template_file != "" && File.Exists(template_file))
                {
                    MachineSet.ReadFile(template_file);
                    if (MachineSet.MachineCoordinateSets.Count != 0)
                    {
                        // TBMIDs are added in collection order, which keeps each combo index equal
                        // to the index of the matching coordinate set that CreateFalseShape uses
                        // through ElementAt.
                        foreach (TBMControlPoints Control in MachineSet.MachineCoordinateSets)
                        {
                            machineList.Items.Add(Control.TBMID);
                        }
                        // When no current machine is set, GetCurrentMachine is asked with an empty
                        // name, and CurrentMachine is then checked again before anything is
                        // selected.
                        if (MachineSet.CurrentMachine == "")
                        {
                            MachineSet.GetCurrentMachine("");
                        }
                        if (MachineSet.CurrentMachine != "")
                        {
                            int index = machineList.Items.IndexOf(MachineSet.CurrentMachine);
                            // IndexOf returns -1 when the saved machine name is not in the list;
                            // in that case the selection is left unchanged.
                            if (index >= 0 && index < machineList.Items.Count)
                            {
                                machineList.SelectedIndex = index;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the survey points against the machine points based on matching IDs.
        /// Matched points are added to the list of common points, unmatched points
        /// get dummy control and residual values. Chainage, offset and level are
        /// calculated against the current alignment.
        /// </summary>
        /// <param name="redraw">flag to force graphics to update</param>
        /// <param name="CheckNumMatches">warn when fewer than 3 points match</param>
        private void MatchData(bool redraw = true, bool CheckNumMatches = false)
        {
            // Both flags only control the side effects: redraw is passed on to ReCalc, and
            // CheckNumMatches enables the warning shown when fewer than three points match.
            if ((MachineSet != null) && (SurveyData != null))
            {
                // CommonPoints is rebuilt on every call, so it always reflects only the current
                // survey and machine.
                CommonPoints = new List<BoundTBM>();
                int matches = 0;

                BoundTBM temp = new BoundTBM();


                if (SurveyData.Points.Count > 0)
                {
                    // A blank Alignment is used when the file controller has no current alignment.
                    Alignment Align = new Alignment();

                    if (Program.FileController.CurrentAlignment != null)
                    {
                        Align = Program.FileController.CurrentAlignment;
                    }

                    // The combo text is written back as the current machine before the control
                    // points are looked up.
                    MachineSet.CurrentMachine = machineList.Text;

                    TBMControlPoints controls = new TBMControlPoints();
                    string currentMachineName = "";

                    if (machineList.Items.Count > 0)
                    {
                        currentMachineName = machineList.Text;
                    }
                    // When the combo is empty, an empty name is passed, and a null result skips
                    // all matching.
                    controls = MachineSet.GetCurrentMachine(currentMachineName);

                    if (controls != null)
                    {
                        // Starts at -1 so that count equals the position of obs in
                        // SurveyData.Points after the increment.
                        int count = -1;
                        DTMPoint p1;
                        foreach (DTMPoint obs in SurveyData.Points)
                        {
                            count++;
                            BoundTBM bound = new BoundTBM();

                            p1 = controls.GetPoint(obs.PointID);

                            if (p1 == null)
                            {
                                //dummy values so the data grid shows the control point is missing
                                p1 = new DTMPoint();
                                // The -999 values act as markers for a survey point with no
                                // control point of the same ID, and they are written as the
                                // control and residual values shown in the grid.
                                p1.X = -999;
                                p1.Y = -999;
                                p1.Z = -999;
                                if (obs.PointID == null)
                                {
                                    // A null ID is replaced with "-999" so the point can still be
                                    // keyed in AddControl and AddResidual.
                                    obs.PointID = "-999";
                                }
                                SurveyData.AddControl(obs.PointID, -999, -999, -999);
                                SurveyData.AddResidual(obs.PointID, -999, -999, -999);
                                if (Align != null)
                                {
                                    AlignmentVector5 ChAndOffset = new AlignmentVector5();
                                    Point2D CoordinatePoint = new Point2D(obs.X, obs.Y);
                                    // Chainage and offset are added only when GetChainageAndOffset
                                    // returns true for the point's X and Y.
                                    if (Align.Horizontal.GetChainageAndOffset(CoordinatePoint, ref ChAndOffset))
                                    {
                                        // Rounds to three decimals by formatting and then parsing,
                                        // for example 1234.56789 becomes "1234.568" and then
                                        // 1234.568. Both calls use the current culture, so they
                                        // agree.
                                        double ch = double.Parse(ChAndOffset.chainage.ToString("0.000"));
                                        // The offset is measured from the machine centre: a raw
                                        // offset of 0.350 with CentreOffsetX 0.100 gives 0.250.
                                        double off = double.Parse((ChAndOffset.offset - controls.CentreOffsetX).ToString("0.000"));
                                        double level = 0.0;
                                        if (Align.Vertical != null)
                                        {
                                            // Level is grade level minus the surveyed Z. For
                                            // example, a grade of 10.000 and a Z of 12.300 give
                                            // -2.300.
                                            level = double.Parse((Align.Vertical.GradeLevel(ch) - obs.Z).ToString("0.000"));
                                        }
                                        // The value passed is the absolute level minus
                                        // CentreOffsetY; with the example above and CentreOffsetY
                                        // 0.5 that is 2.300 - 0.5 = 1.800. Unmatched points pass
                                        // their position count as the last argument.
                                        SurveyData.AddTunnelData(obs.PointID, ch, off, Math.Abs(level) - controls.CentreOffsetY, count);
                                    }
                                }
                            }
                            else
                            {
                                matches += 1;
                                bound.PointID = obs.PointID;

                                // The arbitrary coordinates are the surveyed values, and the
                                // origin coordinates come from the template control point with the
                                // same ID.
                                bound.ArbitraryX = obs.X;
                                bound.ArbitraryY = obs.Y;
                                bound.ArbitraryZ = obs.Z;

                                bound.OriginX = p1.X;
                                bound.OriginY = p1.Y;
                                bound.OriginZ = p1.Z;

                                //add points to TBMDTM for data grid use
                                SurveyData.AddControl(bound.PointID, bound.OriginX, bound.OriginY, bound.OriginZ);
                                CommonPoints.Add(bound);

                                if (Align != null)
                                {
                                    AlignmentVector5 ChAndOffset = new AlignmentVector5();
                                    Point2D CoordinatePoint = new Point2D(bound.ArbitraryX, bound.ArbitraryY);
                                    if (Align.Horizontal.GetChainageAndOffset(CoordinatePoint, ref ChAndOffset))
                                    {
                                        bound.Chainage = double.Parse(ChAndOffset.chainage.ToString("0.000"));
                                        // Uses the same three-decimal rounding and centre-offset
                                        // correction as the unmatched branch.
                                        bound.Offset = double.Parse((ChAndOffset.offset - controls.CentreOffsetX).ToString("0.000"));
                                        if (Align.Vertical != null)
                                        {
                                            bound.HtDiff = double.Parse((Align.Vertical.GradeLevel(bound.Chainage) - bound.ArbitraryZ).ToString("0.000")); ;
                                        }
                                        // Matched points pass -1 as the last argument, where
                                        // unmatched points pass their position in the point list.
                                        SurveyData.AddTunnelData(bound.PointID, bound.Chainage, bound.Offset, Math.Abs(bound.HtDiff) - controls.CentreOffsetY, -1);
                                    }
                                }

                            }

                        }
                    }

                }

                // The warning is shown only on request and only when there is survey data; with
                // zero points there is nothing to warn about.
                if (CheckNumMatches && matches < 3 && SurveyData != null && SurveyData.Points.Count > 0)
                {
                    MessageBox.Show("Less than 3 matches were found between the survey data and TBM template. Please ensure that point IDs match perfectly. ");
                }
                // ReCalc runs after matching so that it sees the rebuilt CommonPoints and control
                // values, and the grid is then rebound to the table SurveyData now holds.
                ReCalc(redraw);
                grid.DataSource = SurveyData.TransformationData;
            }
        }

        private void PasteIntoGrid()
        {
            grid.DisplayedRowCount(true);

            // Nothing is read from the clipboard when there is no current cell.
            if (grid.CurrentCell == null) { return; }

            int rowIndex = grid.CurrentCell.RowIndex;
            int colIndex = grid.CurrentCell.ColumnIndex;
            string[] Lines = Clipboard.GetText().Split(new[] { '\n' });
        }
        /// <summary>
        /// Manual entry into the data grid control, accept excel values
        /// </summary>
        private void PasteClipboard()
        {
            // Pastes tab-separated rows, such as cells copied from a spreadsheet, into the grid
            // starting at the current cell. A FormatException from a value conversion stops the
            // paste, and cells already written keep their new values.
            try
            {
                //split copied values
                string[] Lines = Clipboard.GetText().Split(new[] { '\n' });
                int n = 0, rowIndex, columnIndex;



                // A missing SurveyData is replaced with an empty one so that Points can be padded.
                if (SurveyData == null)
                {
                    SurveyData = new TBMDTM();
                }
                // Pads Points with blank DTMPoints so there is at least one point per pasted line:
                // with 3 points and 5 lines, two blank points are added.
                if (Lines.Length > SurveyData.Points.Count)
                {
                    for (int i = SurveyData.Points.Count; i < Lines.Length; i++)
                    {
                        DTMPoint one_point = new DTMPoint();
                        SurveyData.Points.Add(one_point);
                    }
                }

                //read rows starting from the current cell
                n = 0;
                // Requires a current cell; writing starts at its row and column.
                rowIndex = grid.CurrentCell.RowIndex;
                columnIndex = grid.CurrentCell.ColumnIndex;
                foreach (string l in Lines)
                {
                    // Stops at the first empty line or once the rows run past the end of the grid.
                    if (rowIndex >= grid.RowCount || l.Length <= 0)
                        break;  //past the final line break

                    string[] Cells = l.Split(new[] { '\t' });
                    for (int i = 0; i < Cells.GetLength(0); i++)
                    {
                        // Cells that would fall beyond the last grid column are dropped for that
                        // row.
                        if (columnIndex + i >= grid.ColumnCount)
                            break;  //past the final column

                        DataGridViewCell cell = grid[columnIndex + i, rowIndex];

                        if (!cell.ReadOnly)
                        {
                            // Only cells whose text differs are written; Convert.ChangeType turns
                            // the text into the cell's value type, and the cell is coloured Tomato
                            // to mark it as changed.
                            if (cell.Value.ToString() != Cells[i])
                            {
                                cell.Value = Convert.ChangeType(Cells[i], cell.ValueType);
                                cell.Style.BackColor = Color.Tomato;
                            }
                            else
                            {
                                // n counts cells whose pasted text equals the value already there.
                                n++;
                            }

                        }
                    }

                    // n is not reset between rows, so once it is positive the message is shown
                    // again after every later row.
                    rowIndex++;

                    if (n > 0)
                    {
                        MessageBox.Show(string.Format("{0} updates failed due to read only column setting", n));
                    }
                }
            }
            catch (FormatException)
            {
                MessageBox.Show("The data you pasted is in the wrong format for the cell");
            }
        }
    }
}
