/*
 * A Windows Forms dialog for default display settings: building it reads localized captions from
 * Program.Language into fields, creates the controls through InitializeComponent, then stores the
 * settings mode and parent view before SetupText and SetupMenu run. The window is created with a
 * composited extended style so the nested tab pages and layout tables paint as one surface. Public
 * Update and Redraw flags start false and are only declared here, and the page tree takes focus as
 * the last step of construction.
 */
using BELMETO.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Services;
using PrileLin.Views;
using Color = System.Drawing.Color;
using Label = System.Windows.Forms.Label;
using BELMETO.Maths;
using Pen = System.Drawing.Pen;
using View = PrileLin.Views.View;

namespace PrileLin.Forms
{
    /// <summary>
    /// Represents the Default Display Settings form.
    /// </summary>
    public partial class DefaultDisplaySettings : Form, ISetup
    {
        /// <summary>
        /// Angle in radians, worked as 6 × π / 180 = π / 30 ≈ 0.1047; as a field initializer it is
        /// set before the constructor body runs.
        /// </summary>
        private double sweepAngle = 0.10471975511965977; //6 degrees
        private SettingsMode settingsMode;
        private View parentView;
        private string layerName = "";

        /// <summary>
        /// Field initializers run before the constructor body and so before InitializeComponent,
        /// which means Program.Language must already be usable when this form is constructed; each
        /// caption is looked up once per instance, so a language switch made afterwards does not
        /// change the text already held in these fields.
        /// </summary>
        private string light = Program.Language["DS_0027"];
        private string dark = Program.Language["DS_0028"];

        /// <summary>
        /// These five captions form one group; intensity is read from an AI_ key rather than a DS_
        /// key, so editing the DS_ entries leaves its text unchanged.
        /// </summary>
        private string rgb = Program.Language["DS_0021"];
        private string heightMap = Program.Language["DS_0022"];
        private string grayscale = Program.Language["DS_0023"];
        private string intensity = Program.Language["AI_0004"];
        private string clearance = Program.Language["DS_0024"];

        /// <summary>
        /// Read in the same way as the captions above, once per dialog instance.
        /// </summary>
        private string minMaxIntensity = Program.Language["DS_0056"];
        private string hidden = Program.Language["DS_0057"];

        /// <summary>
        /// Another caption pair fetched at construction, like the light and dark theme names above.
        /// </summary>
        private string incremental = Program.Language["DS_0025"];
        private string immediate = Program.Language["DS_0026"];

        // for Shape Control Overbreak/Underbreak
        private FillType overbreakType, underbreakType;
        /// <summary>
        /// Until code assigns them, both colors hold default(Color), which equals Color.Empty, and
        /// both fill types hold the enum's zero value.
        /// </summary>
        private Color overbreakColor, underbreakColor;

        /// <summary>
        /// Created empty with each dialog, so colors added to one instance never carry over to the
        /// next.
        /// </summary>
        private List<Color> intensityColors = new List<Color>();

        /// <summary>
        /// Both start at zero when the form is created.
        /// </summary>
        private double x, y;

        /// <summary>
        /// Both arguments are stored without checks, so a null parentView is accepted here.
        /// </summary>
        public DefaultDisplaySettings(SettingsMode mode, View parentView) : base()
        {
            // Must come first: dataGridRightClickMenuStrip and treeViewPages are used just below
            // and are null until this call assigns them, so moving it later would throw a
            // NullReferenceException.
            InitializeComponent();
            // Replaces the context menu's renderer, so the menu is drawn by
            // BELMETOToolStripRenderer rather than the default one.
            dataGridRightClickMenuStrip.Renderer = new BELMETOToolStripRenderer();
            // Turning off the control box hides the title bar's close, minimize and maximize
            // buttons together.
            ControlBox = false;

            // Mode and view are stored before SetupText and SetupMenu are called, so both of those
            // calls see the final values.
            settingsMode = mode;
            this.parentView = parentView;
            this.SetupText();
            this.SetupMenu();
            // Runs after text and menu setup so the page tree is the control holding focus when
            // construction ends.
            treeViewPages.Focus();
        }

        #region Control settings
        /// <summary>
        /// The returned parameters are read when the window handle is created, so the added style
        /// is in effect from the first paint.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // OR-ing in 0x02000000 adds the Win32 WS_EX_COMPOSITED extended style while
                // keeping every bit the base class set; the window and its children are then
                // painted bottom-to-top with double buffering, which reduces flicker across the
                // many nested panels.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }
        #endregion Control settings

        #region View
        /// <summary>
        /// Public fields that default to false; nothing in the constructor sets them, so they stay
        /// false until other code assigns them.
        /// </summary>
        public bool UpdateDecimals, UpdateTheme, UpdateLanguage, UpdateIndicator;
        /// <summary>
        /// Redraw is a separate field from the specific Redraw flags beside it, so setting one of
        /// them does not set any other.
        /// </summary>
        public bool RedrawOri, RedrawSel, RedrawString, RedrawLines, RedrawPoints, RedrawDriveThrough, RedrawShape, Redraw, RedrawShading;

        // Section View
        public bool UpdateShapeColor, UpdateRailColor, UpdateIntervalColor;

        /// <summary>
        /// The section view flags follow the same rule: false until some code sets them.
        /// </summary>
        public bool UpdateSectionShape, UpdateSectionBestFit, UpdateSectionPoints, UpdateSectionClosestPoint, RedrawSection;
        /// <summary>
        /// Starts at 0, which is also a valid row index, so a value of 0 by itself does not show
        /// that a row was ever selected.
        /// </summary>
        private int lastSelectedRow;

		#endregion View

        #region Controls
        /// <summary>
        /// Holds components owned by the form; like the control fields below it is null until
        /// assigned.
        /// </summary>
        private IContainer components;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonCancel;
        private BELMETOWizardTabControl tabControlSettings;
        private TabPage displayPage;
        private GroupBox groupDefaultSettings;
        private BELMETOComboBox comboLanguage;
        private Label LabelLanguage;
        private BELMETOComboBox comboTheme;
        private Label LabelTheme;
        private NumericUpDown numericDecimal;
        private Label LabelDecimalPlaces;
        private TabPage linePage;
        private GroupBox groupLinePoints;
        private NumericUpDown numericLinePointSize;
        private PictureBox pictureLinePointColor;
        private Label LabelLinePointsSize;
        private Label LabelLinePointsColor;
        private BELMETOCheckBox checkUseLineColor;
        private BELMETOCheckBox checkShowLinePoints;
        private TabPage pointPage;
        private GroupBox groupPointDefaults;
        private NumericUpDown numericPointSize;
        private Label LabelPointPointSize;
        private PictureBox picturePointColor;
        private Label LabelPointPointColor;
        private BELMETOCheckBox checkUseFeatureColor;
        private TabPage driveThroughPage;
        private GroupBox groupDriveThroughSettings;
        private TextBox entryChainageStepSize;
        private TextBox entryVerticalOffset;
        private TextBox entryHorizontalOffset;
        private Label LabelChainageStepSize;
        private Label LabelHorizontalOffset;
        private Label LabelVerticalOffset;
        private TabPage stringGraphicsPage;
        private GroupBox groupString;
        private PictureBox pictureStringColor;
        private Label LabelStringColor;
        private NumericUpDown numericStringThickness;
        private Label LabelStringThickness;
        private TableLayoutPanel tableDefaultSettings;
        private TableLayoutPanel tableString;
        private TableLayoutPanel tableLinePoints;
        private TableLayoutPanel tableLayoutPanel7;
        private TableLayoutPanel tablePointDefaults;
        private TableLayoutPanel tableLayoutPanel9;
        private TableLayoutPanel tableDriveThrough;
        private TabPage pointCloudPage;
        private GroupBox groupBoxPCSettings;
        private GroupBox groupSelectedPoints;
        private GroupBox groupOriginalPoints;
        private TabPage visualIndicatorPage;
        private TableLayoutPanel tableOri;
        private BELMETOComboBox comboOriPointColor;
        private PictureBox pictureOriBackgroundColor;
        private Label LabelOriBackgroundColor;
        private Label LabelOriPointColor;
        private Label LabelOriPointSize;
        private NumericUpDown numericOriPointSize;
        private TableLayoutPanel TableSel;
        private BELMETOComboBox comboSelPointColor;
        private PictureBox pictureSelBackgroundColor;
        private Label LabelSelBackgroundColor;
        private Label LabelSelPointColor;
        private Label LabelSelPointSize;
        private NumericUpDown numericSelPointSize;
        private TableLayoutPanel tablePCSettings;
        private Label LabelSnapPointTo;
        private BELMETOComboBox comboSnapPointTo;
        private GroupBox group2DView;
        private TableLayoutPanel table2DView;
        private Label Label2DIndicatorColor;
        private PictureBox picture2DIndicatorColor;
        private GroupBox group3DView;
        private TableLayoutPanel table3DView;
        private BELMETOCheckBox checkShowAxis;
        private TableLayoutPanel tableLayoutPanel1;
        private Label Label3DIndicatorColor;
        private PictureBox picture3DIndicatorColor;
        private Label Label3DIndicatorOpacity;
        private BELMETOComboBox combo3DIndicatorOpacity;
        private Label Label3DIndicatorSize;
        private TextBox entryIndicator3DSize;
        private BELMETOButton buttonReset;
        private GroupBox groupShapeColor;
        private TableLayoutPanel tableShapeColor;
        private Label LabelShapeColor;
        private Label LabelShapeOpacity;
        private Label LabelRailColor;
        private Label LabelIntervalColor;
        private PictureBox pictureShapeColor;
        private BELMETOComboBox comboShapeOpacity;
        private PictureBox pictureRailColor;
        private PictureBox pictureIntervalColor;
        private GroupBox groupShapeDisplay;
        private TableLayoutPanel tableShapeDisplay;
        private BELMETOCheckBox checkShowRails;
        private BELMETOCheckBox checkShowInterval;
        private TableLayoutPanel tableLayoutPanel2;
        private Label LabelChainageInterval;
        private TextBox entryChainageInterval;
        private Label Label2DIndicatorLineWidth;
        private NumericUpDown numeric2DIndicatorLineWidth;
        /// <summary>
        /// Given focus at the end of the constructor, so it must already be assigned by the time
        /// InitializeComponent returns.
        /// </summary>
        private BELMETOTreeView treeViewPages;
        private TabPage shapeControlPage;
        private TabPage bestFitPage;
        private TabPage overUnderbreakPage;
        private TabPage shapeDisplayPage;
        private TabPage sectionBoundsPage;
        private TabPage sectionDisplayPage;
        private GroupBox groupMultipleShapes;
        private DataGridView dataGridShapeControl;
        private BELMETOButton buttonControlParams;
        private BELMETOButton buttonExportControl;
        private BELMETOButton buttonImportControl;
        private BELMETOButton buttonClearControl;
        private BELMETOButton buttonImportShape;
        private GroupBox groupBestFit;
        private TableLayoutPanel tableBestFit;
        private BELMETOCheckBox checkHoldVertical;
        private TableLayoutPanel tableLayoutPanel3;
        private Label LabelExcludeClearances;
        private TextBox entryExcludeClearances;
        private GroupBox groupTolerance;
        private TableLayoutPanel tableTolerance;
        private Label LabelToleranceThreshold;
        private Label LabelWithinTolerance;
        private Label LabelOutOfTolerance;
        private TextBox entryTolerance;
        private PictureBox pictureWithinTolerance;
        private PictureBox pictureOutOfTolerance;
        private GroupBox groupOverbreak;
        private TableLayoutPanel tableOverbreak;
        private BELMETOCheckBox checkDisplayOverbreak;
        private GroupBox groupUnderOverShape;
        private TableLayoutPanel tableUnderOverShape;
        private BELMETOCheckBox checkApplyCurveFitting;
        private TableLayoutPanel tableLayoutPanel4;
        private Label LabelStepSizeCalculation;
        private TextBox entryStepSizeCalculation;
        private TableLayoutPanel tableLayoutPanel6;
        private Label LabelOverbreakShading;
        private Panel panelOverbreakShading;
        private GroupBox groupUnderbreak;
        private TableLayoutPanel tableUnderbreak;
        private BELMETOCheckBox checkDisplayUnderbreak;
        private TableLayoutPanel tableLayoutPanel5;
        private Label LabelUnderbreakShading;
        private Panel panelUnderbreakShading;
        private GroupBox groupSectionBounds;
        private TableLayoutPanel tableSectionBounds;
        private BELMETOCheckBox checkPerpToLine;
        private BELMETOCheckBox checkLockToAlignment;
        private TableLayoutPanel tableLayoutPanel8;
        private Label LabelSectionLength;
        private Label LabelSectionSweepDistance;
        private Label LabelSectionBearing;
        private TextBox entrySectionLength;
        private TextBox entrySectionSweepDistance;
        private GroupBox groupSectionIncrements;
        private TableLayoutPanel tableLayoutPanel10;
        private Label LabelLengthIncrement;
        private Label LabelSweepIncrement;
        private Label LabelBearingIncrement;
        private TextBox entryLengthIncrement;
        private TextBox entrySweepIncrement;
        private TextBox entryBearingIncrement;
        private GroupBox groupSectionDisplay;
        private TableLayoutPanel tableSectionDisplay;
        private BELMETOCheckBox checkSectionShowBounds;
        private BELMETOCheckBox checkShowDirectionArrow;
        private TabPage sectionPointsPage;
        private GroupBox groupSectionPrint;
        private TableLayoutPanel tableSectionPrint;
        private BELMETOCheckBox checkSectionShowPlotArea;
        private GroupBox groupSectionPoints;
        private TableLayoutPanel tableSectionPoints;
        private TableLayoutPanel tableLayoutPanel11;
        private Label LabelSectionPointSize;
        private NumericUpDown numericSectionPointSize;
        private NumericUpDown numericSectionBearing;
        private BELMETOCheckBox checkSectionPointsUseOriginalColor;
        private TableLayoutPanel tableLayoutPanel12;
        private Label LabelSectionPointColor;
        private GroupBox groupSectionClosestPoint;
        private TableLayoutPanel tableSectionClosestPoint;
        private BELMETOCheckBox checkShowSectionClosestPoint;
        private TableLayoutPanel tableLayoutPanel13;
        private Label LabelSectionClosestPointSize;
        private NumericUpDown numericSectionClosestPointSize;
        private BELMETOCheckBox checkSectionClosestPointUseColor;
        private TableLayoutPanel tableLayoutPanel14;
        private Label LabelSectionClosestPointColor;
        private PictureBox pictureSectionPointColor;
        private TableLayoutPanel tableLayoutPanel15;
        private Label LabelSectionBackgroundColor;
        private PictureBox pictureSectionClosestPointColor;
        private PictureBox pictureSectionBackgroundColor;
        private Label LabelBestFitMethod;
        private BELMETOComboBox comboBestFitMethod;
        /// <summary>
        /// The chainage column takes free text, while the design, dynamic and morph columns are
        /// combo box columns whose cell values must match an entry in the column's item list,
        /// otherwise the grid raises a DataError.
        /// </summary>
        private DataGridViewTextBoxColumn colChainage;
        private DataGridViewComboBoxColumn colDesign;
        private DataGridViewComboBoxColumn colDynamic;
        private DataGridViewComboBoxColumn colMorph;
        private ToolTip displayTooltip;
        private RadioButton radioMultipleShapes;
        private RadioButton radioSingleShape;
        private Label LabelShapeControlType;
        private GroupBox groupSingleShape;
        private TableLayoutPanel tableLayoutPanel16;
        private Label LabelDesign;
        private BELMETOComboBox comboDesignShape;
        private Label LabelDynamicProfile;
        private BELMETOComboBox comboDynamicProfile;
        private BELMETOButton buttonSingleImportShape;
        /// <summary>
        /// Its Renderer is replaced in the constructor right after InitializeComponent, so any
        /// renderer set during component creation is overwritten.
        /// </summary>
        private ContextMenuStrip dataGridRightClickMenuStrip;
        private ToolStripMenuItem ContextMenuInsertRow;
        private ToolStripMenuItem ContextMenuDeleteRow;
        private Label LabelSectionVtSweepDistance;
        private TextBox entrySectionVtSweepDistance;
        private BELMETOButton buttonSaveSettings;
        private TabPage intensityPage;
        private GroupBox groupIntensity;
        private TableLayoutPanel tableIntensitySettings;
        private Label LabelMinimumIntensity;
        private Label LabelMaximumIntensity;
        private TextBox entryMinimumIntensity;
        private TextBox entryMaximumIntensity;
        private Label LabelOutOfRange;
        private BELMETOComboBox comboOutOfRange;
        private GroupBox groupColorRange;
        private TableLayoutPanel tableLayoutPanel17;
        private TableLayoutPanel tableLayoutPanel18;
        private Label LabelNumColors;
        private BELMETOComboBox comboNumColors;
        /// <summary>
        /// Last of the control fields; like every field in this region it is null until assigned.
        /// </summary>
        private TableLayoutPanel tableIntensityColors;
        #endregion Controls
	}
}
