/*
 * Builds a paged print preview of cross sections and lets the user set the report type, layers,
 * table columns, paper, margins, header and footer before printing or saving. The constructor
 * takes the section view and the list of cross sections, docks a PagePreview in panel1, and hooks
 * mouse handlers onto the preview's inner controls. It also fills the report type choices from the
 * section type and the parent view's geometry, then calls SetupChainages. SetupText applies
 * localized captions, and SetupSectionReport copies the working settings object into the controls
 * before calling RedrawDocument. The shared state is the settings copy, crossSections,
 * sourceGeometry, columnsList and the loaded flag, which stays false while SetupSectionReport
 * fills the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using BELMETO;
using BELMETO.Models;
using PdfSharpCore.Drawing;
using PdfSharpCore.Forms;

using PrileLin.Settings;
using PrileLin.Services;
using PrileLin.Controls;
using PrileLin.Views;

namespace PrileLin.Forms {
    public partial class SectionReport : Form, ISetup {
        #region Controls

        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripMenuItem MenuSettings;
        private ToolStripMenuItem MenuPrinterSetup;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem MenuFonts;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MenuLogo;
        private ToolStripMenuItem MenuSetFooterImage;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem MenuClearHeaderImage;
        private ToolStripMenuItem MenuClearFooterImage;
        private ToolStripMenuItem MenuPageDivision;
        private ToolStripMenuItem MenuSystemDefault;
        private ToolStripMenuItem MenuSetSectionProportion;
        private ToolStripMenuItem MenuSetMaximumSize;
        private ToolStripDropDownButton MenuOptions;
        private FlowLayoutPanel flowLayoutPanel1;
        private GroupBox groupReportType;
        private RadioButton radioShowBars;
        private RadioButton radioShowTables;
        private RadioButton radioNoTables;
        private BELMETOComboBox comboReportType;
        private GroupBox groupLayers;
        private GroupBox groupColumns;
        private BELMETOListBox listBoxColumns;
        private BELMETOCheckBox checkShowResults;
        private BELMETOCheckBox checkShowPlan;
        private BELMETOCheckBox checkAlignmentAxis;
        private FlowLayoutPanel flowLayoutPanel2;
        private GroupBox groupPrinter;
        private GroupBox groupOrientation;
        private RadioButton radioLandscape;
        private RadioButton radioPortrait;
        private BELMETOButton buttonFont;
        private GroupBox groupPaper;
        private BELMETOComboBox comboPaperSize;
        private Label LabelSize;
        private BELMETOComboBox comboPrinters;
        private GroupBox groupPageSetup;
        private GroupBox groupGap;
        private TextBox entryGapDown;
        private TextBox entryGapAcross;
        private Label LabelDown2;
        private Label LabelAcross2;
        private Label label6;
        private Label label7;
        private GroupBox groupPlots;
        private NumericUpDown numericPlotsDown;
        private NumericUpDown numericPlotsAcross;
        private Label LabelDown1;
        private Label LabelAcross1;
        private GroupBox groupHeader;
        private BELMETOButton buttonHeaderChange;
        private BELMETOCheckBox checkShowHeader;
        private GroupBox groupFooter;
        private BELMETOButton buttonChangeFooter;
        private BELMETOCheckBox checkShowFooter;
        private Panel panel1;
        private FontDialog fontDialog1;
        private BELMETOCheckBox checkTitleBlock;
        private PictureBox colorTitleBlock;
        private BELMETOCheckBox checkData;
        private PictureBox colorData;
        private BELMETOCheckBox checkScale;
        private PictureBox colorScale;
        private BELMETOCheckBox checkString;
        private PictureBox colorString;
        private BELMETOToggleButton buttonZoomIn;
        private BELMETOToggleButton buttonZoomOut;
        private BELMETOToggleButton buttonZoomExtents;
        private BELMETOToggleButton buttonNextPage;
        private BELMETOToggleButton buttonPrevPage;
        private Label LabelHScale;
        private TextBox entryVScale;
        private Label LabelVScale;
        private TextBox entryHScale;
        private ColorDialog colorDialog;
        private GroupBox groupPictureBoxVariables;
        private BELMETOButton buttonPictureBox;
        private BELMETOButton buttonPrint;
        private GroupBox groupMargin;
        private BELMETOComboBox comboMarginBot;
        private TextBox entryMarginBottom;
        private Label LabelBottom;
        private BELMETOComboBox comboMarginTop;
        private TextBox entryMarginTop;
        private Label LabelTop;
        private BELMETOComboBox comboMarginRight;
        private TextBox entryMarginRight;
        private Label LabelRight;
        private BELMETOComboBox comboMarginLeft;
        private TextBox entryMarginLeft;
        private Label LabelLeft;
        private Panel picturePageSetup;
        private ToolStripMenuItem MenuScale;
        private BELMETOComboBox comboChainage;
        private ToolStripMenuItem MenuSetHeaderImage;
        private Label LabelCH;
        private BELMETOListBox listBoxLayers;
        private RadioButton radioBestFitPoints;
        private RadioButton radioBestFitCircle;
        private BELMETOCheckBox checkBoxShowClearances;
        private BELMETOButton buttonColDown;
        private BELMETOButton buttonColUp;
        private GroupBox groupResults;
        private BELMETOListBox listBoxResults;
        private BELMETOButton buttonCancel;
        private BELMETOButton buttonOk;
        private GroupBox groupChainage;
        private BELMETOListBox listBoxChainages;
        private PictureBox pictureWarning;
        private Label labelWarning;
        private BELMETOButton buttonChainageAll;
        private BELMETOButton buttonChainageNone;
        private BELMETOButton buttonChainageInvert;
        private BELMETOButton buttonChainageRange;
        private BELMETOComboBox comboMeasureTo;
        private BELMETOComboBox comboMeaureFrom;
        private RadioButton radioNoBestFit;

        #endregion

        #region Properties

        // Single Section View
        CrossSectionView SectionView { get; set; }

        private double startMouseX, startMouseY, scrollStartX, scrollStartY;
        private bool scaleChanged, loaded;
        private double unCappedZoom = 10;
        private int currentPage = 1;
        private int maxPage = 1;
        private PdfSharpCore.Drawing.XUnit headerHeight;
        private PdfSharpCore.Drawing.XUnit footerHeight;

        // PictureBoxVariables
        private List<string> PictureBoxNotes = new List<string>();
        private List<NoteType> PictureBoxNoteTypes = new List<NoteType>();

        // Settings
        SectionReportSettings settings;
        /// <summary>
        /// Created when the form is built; the constructor docks it to fill panel1 and hooks the
        /// mouse handlers onto its child controls.
        /// </summary>
        private PagePreview ReportViewer = new PagePreview();

        // Style Stuff
        private Dictionary<string, Font> TextStyles = new Dictionary<string, Font>();

        // Font Stuff
        private XFont stringFont;
        private XFont scaleFont;
        private XFont dataFont;
        private XFont titleFont;

        // Brush Stuff
        private XSolidBrush stringBrush;
        private XSolidBrush scaleBrush;
        private XSolidBrush dataBrush;
        private XSolidBrush titleBrush;

        // Title Block Stuff
        private string originE = "OriginEastTest";
        private string originN = "OriginNorthTest";
        private string viewDirection = "ViewDirectionTest";
        private string drawingNumber = "1";

        // View stuff
        private List<CrossSection> crossSections = new List<CrossSection>();
        private ViewData sourceGeometry = new ViewData();

        // Table Stuff
        private List<(string, string)> columnsList = new List<(string, string)>();
        /// <summary>
        /// Emptied by SetupSectionReport each time the form is set up.
        /// </summary>
        private List<(string, string)> resultsList = new List<(string, string)>();

        // New Language service
        private string A0 = Program.Language["SR_0015"];
        private string A1 = Program.Language["SR_0016"];
        private string A2 = Program.Language["SR_0017"];
        private string A3 = Program.Language["SR_0018"];
        private string A4 = Program.Language["SR_0019"];
        private string A5 = Program.Language["SR_0020"];
        private string Ledger = Program.Language["SR_0021"];
        private string Legal = Program.Language["SR_0022"];
        private string Letter = Program.Language["SR_0023"];

        /// <summary>
        /// These localized captions are the items of comboReportType, so the combo's entries are
        /// compared and selected by this text.
        /// </summary>
        private string section = Program.Language["SR_0055"]; // Section
        private string pointCloudSection = Program.Language["SR_0056"]; // Point Cloud Section
        private string pointCloudTunnelSection = Program.Language["SR_0057"]; // Point Cloud Tunnel Section
        private string tunnelSection = Program.Language["SR_0058"]; // Tunnel Section
        /// <summary>
        /// Used as a key into SectionScene.DisplayData; in the layer lists this key is shown under
        /// the section's name rather than its own text.
        /// </summary>
        private string datum = Program.Language["CS_0006"]; // "Datum"
        private string design = Program.Language["TS_0134"]; // "Design"
        private string designFitted = Program.Language["TS_0138"]; // "Design Fitted"
        private string dynamicProfile = Program.Language["TS_0135"]; // "Profile"
        private string dynamicProfileFitted = Program.Language["TS_0139"]; // "Profile Fitted"


        /// <summary>
        /// When DisplayData holds this key, the constructor preselects the tunnel report type if
        /// that entry exists.
        /// </summary>
        private string underOverBreak = Program.Language["TS_0112"]; // "Under/(Over) Break"
        private string bestFit = Program.Language["CS_0008"];
        private string rails = Program.Language["TS_0141"]; // "Rails"
        private string railsFitted = Program.Language["TS_0142"]; // "Rails Fitted"

        // Tables/buttons
        private string pointCloudData = Program.Language["SR_0059"]; // Point Cloud Data
        private string saveAsPDF = Program.Language["SR_0054"]; // Save As PDF

        #endregion
        // A nice looking Section Print Out
        public SectionReport(CrossSectionView sectionForm, List<CrossSection> sections) {
            InitializeComponent();
            // SetupText clears comboReportType and adds only the plain section entry, but the
            // constructor clears and refills the combo further down.
            SetupText();

            SectionView = sectionForm;
            crossSections = sections;
            // The parent view's geometry decides below whether a tunnel report type is offered.
            sourceGeometry = sectionForm.SectionScene.ParentView.Geometry;

            ReportViewer.Dock = DockStyle.Fill;
            panel1.Controls.Add(ReportViewer);
            
            toolStrip1.Renderer = new BELMETOToolStripRenderer();

            // The form edits the object returned by Copy() rather than ApplicationSettings.Report
            // itself.
            settings = ApplicationSettings.Report.Copy();

            // MigraDocCore reads the header and footer images through an image source
            // implementation, which is set once.
            if (MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource.ImageSourceImpl == null)
                MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource.ImageSourceImpl = new PdfSharpCore.Utils.ImageSharpImageSource<SixLabors.ImageSharp.PixelFormats.Rgba32>();

            // The preview starts at A4; the selected paper size in the combo is applied
            // separately.
            ReportViewer.PageSize = PdfSharpCore.PageSizeConverter.ToSize(PdfSharpCore.PageSize.A4);

            this.panel1.Controls.Add(this.ReportViewer);
            // Handlers go on the preview's children and their children, two levels deep only, so
            // wheel and drag events over the inner controls reach the ReportPreview_* handlers;
            // the preview control itself gets none.
            foreach (Control c in this.ReportViewer.Controls) {
                foreach (Control ctrl in c.Controls) {
                    ctrl.MouseWheel += new MouseEventHandler(ReportPreview_MouseWheel);
                    ctrl.MouseDown += new MouseEventHandler(ReportPreview_MouseDown);
                    ctrl.MouseMove += new MouseEventHandler(ReportPreview_MouseMove);
                    ctrl.MouseUp += new MouseEventHandler(ReportPreview_MouseUp);
                }
                c.MouseWheel += new MouseEventHandler(ReportPreview_MouseWheel);
                c.MouseDown += new MouseEventHandler(ReportPreview_MouseDown);
                c.MouseMove += new MouseEventHandler(ReportPreview_MouseMove);
                c.MouseUp += new MouseEventHandler(ReportPreview_MouseUp);
            }

            // The combo is filled by SetupText, so the index from GetIndexFromPaperSize must fall
            // within its nine entries.
            comboPaperSize.SelectedIndex = GetIndexFromPaperSize(settings.PaperSize);

            // One click handler serves all four colour swatches.
            colorString.Click += new EventHandler(colorPicker_Click);
            colorScale.Click += new EventHandler(colorPicker_Click);
            colorData.Click += new EventHandler(colorPicker_Click);
            colorTitleBlock.Click += new EventHandler(colorPicker_Click);

            comboReportType.Items.Clear();

			// Only PointCloud and DTM sections add entries; any other type leaves the combo empty
			// with no selection.
			if (SectionView.Type == CrossSectionType.PointCloud) {
				comboReportType.Items.Add(pointCloudSection);
				// Each link of the chain is checked for null before ShapeItems.Count is read.
				if (sourceGeometry != null && sourceGeometry.ShapeControl != null && sourceGeometry.ShapeControl.ShapeItems != null && sourceGeometry.ShapeControl.ShapeItems.Count >= 1 && Program.GetTunnel()) {
					comboReportType.Items.Add(pointCloudTunnelSection);
				}
				if (SectionView.SectionScene.DisplayData.ContainsKey(underOverBreak) && comboReportType.Items.Count > 1) {
					// Index 1 is the tunnel entry, which is added only when the shape control has
					// at least one item and, for point clouds, when Program.GetTunnel() is true.
					// It is selected only when that entry is present.
					comboReportType.SelectedIndex = 1;
				} else {
					comboReportType.SelectedIndex = 0;
				}
            } else if(SectionView.Type == CrossSectionType.DTM) {
                comboReportType.Items.Add(section);
                // Unlike the point cloud branch, this does not consult Program.GetTunnel() and
                // does not check ShapeItems for null.
                if(sourceGeometry != null && sourceGeometry.ShapeControl != null && sourceGeometry.ShapeControl.ShapeItems.Count >= 1) {
                    comboReportType.Items.Add(tunnelSection);
                }
                // The Count > 1 test means index 1 is chosen only when the tunnel entry was added;
                // otherwise the plain section entry at index 0 is selected.
                if(SectionView.SectionScene.DisplayData.ContainsKey(underOverBreak) && comboReportType.Items.Count > 1) {
                    comboReportType.SelectedIndex = 1;
                } else {
                    comboReportType.SelectedIndex = 0;
                }
            }

            // Runs after the report type has been selected.
            SetupChainages();
        }

        // Setup all text related components to the correct language
        public void SetupText() {
            this.Text = Program.Language["SR_0001"];

            groupReportType.Text = Program.Language["SR_0002"]+":";
            radioNoTables.Text = Program.Language["SR_0003"];
            radioShowTables.Text = Program.Language["SR_0004"];
            radioShowBars.Text = Program.Language["SR_0005"];

            groupLayers.Text = Program.Language["SR_0006"] + ":";
            checkAlignmentAxis.Text = Program.Language["SR_0007"];
            checkShowPlan.Text = Program.Language["SR_0008"];
            checkShowResults.Text = Program.Language["SR_0009"];

            groupColumns.Text = Program.Language["SR_0010"] + ":";
            // These raw keys are temporary; SetupSectionReport clears the list and refills it from
            // columnsList.
            listBoxColumns.Items.Clear();
            listBoxColumns.Items.Add("AI_0001");
            listBoxColumns.Items.Add("AI_0002");
            listBoxColumns.Items.Add("CO_OFFSET");
            listBoxColumns.Items.Add("AI_0003");

            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];

            LabelHScale.Text = Program.Language["SR_0011"] + ":";
            LabelVScale.Text = Program.Language["SR_0012"] + ":";
            LabelCH.Text = Program.Language["CO_CH"] + ":";

            groupPrinter.Text = Program.Language["SR_0013"] + ":";
            groupPaper.Text = Program.Language["SR_0014"] + ":";
            LabelSize.Text = Program.Language["SR_0060"] + ":"; // Size
            // The order here fixes the meaning of each comboPaperSize index, so it must stay in
            // step with GetIndexFromPaperSize.
            comboPaperSize.Items.Clear();
            comboPaperSize.Items.Add(A0);
            comboPaperSize.Items.Add(A1);
            comboPaperSize.Items.Add(A2);
            comboPaperSize.Items.Add(A3);
            comboPaperSize.Items.Add(A4);
            comboPaperSize.Items.Add(A5);
            comboPaperSize.Items.Add(Ledger);
            comboPaperSize.Items.Add(Legal);
            comboPaperSize.Items.Add(Letter);

            buttonFont.Text = Program.Language["SR_0024"];
            checkString.Text = Program.Language["MW_0043"];
            checkScale.Text = Program.Language["SR_0025"];
            checkData.Text = Program.Language["PC_0003"];
            checkTitleBlock.Text = Program.Language["SR_0026"];

            groupOrientation.Text = Program.Language["SR_0027"] + ":";
            radioPortrait.Text = Program.Language["SR_0028"];
            radioLandscape.Text = Program.Language["SR_0029"];

            groupPageSetup.Text = Program.Language["SR_0030"] + ":";

            groupPlots.Text = Program.Language["SR_0031"] + ":";
            LabelAcross1.Text = Program.Language["SR_0032"] + ":";
            LabelDown1.Text = Program.Language["SR_0033"] + ":";

            groupGap.Text = Program.Language["SR_0034"] + ":";
            LabelAcross2.Text = Program.Language["SR_0032"] + ":";
            LabelDown2.Text = Program.Language["SR_0033"] + ":";

            groupMargin.Text = Program.Language["SR_0035"] + ":";
            LabelLeft.Text = Program.Language["SR_0036"] + ":";
            LabelRight.Text = Program.Language["SR_0037"] + ":";
            LabelTop.Text = Program.Language["SR_0038"] + ":";
            LabelBottom.Text = Program.Language["SR_0039"] + ":";

            groupHeader.Text = Program.Language["SR_0040"] + ":";
            checkShowHeader.Text = Program.Language["SR_0041"];
            buttonHeaderChange.Text = Program.Language["MB_CHANGE"];
            
            groupFooter.Text = Program.Language["SR_0042"] + ":";
            checkShowFooter.Text = Program.Language["SR_0043"];
            buttonChangeFooter.Text = Program.Language["MB_CHANGE"];

            groupPictureBoxVariables.Text = Program.Language["SR_0044"] + ":";
            buttonPictureBox.Text = Program.Language["MN_EDIT"];
            buttonPrint.Text = Program.Language["MB_PRINT"];

            MenuSettings.Text = Program.Language["MN_SETTINGS"];
            MenuPrinterSetup.Text = Program.Language["CS_0003"];
            MenuFonts.Text = Program.Language["SR_0053"];
            MenuLogo.Text = Program.Language["RF_0006"];
            MenuSetHeaderImage.Text = Program.Language["SR_0045"];
            MenuSetFooterImage.Text = Program.Language["SR_0046"];
            MenuClearHeaderImage.Text = Program.Language["SR_0047"];
            MenuClearFooterImage.Text = Program.Language["SR_0048"];
            MenuPageDivision.Text = Program.Language["SR_0049"];
            MenuSystemDefault.Text = Program.Language["SR_0050"];
            MenuSetSectionProportion.Text = Program.Language["SR_0051"];
            MenuSetMaximumSize.Text = Program.Language["SR_0052"];
            MenuScale.Text = Program.Language["SR_0025"];

            MenuOptions.Text = Program.Language["MN_OPTIONS"];

            // Only the plain section entry is added here; the constructor replaces the items
            // according to the section type.
            comboReportType.Items.Clear();
            comboReportType.Items.Add(section);
            radioBestFitCircle.Text = Program.Language["CS_0008"];
            radioBestFitPoints.Text = Program.Language["CS_0013"];
            checkBoxShowClearances.Text = Program.Language["CS_0014"];
            buttonColUp.Text = Program.Language["MB_UP"];
            buttonColDown.Text = Program.Language["MB_DOWN"];
            groupResults.Text = Program.Language["SR_0061"]+":";
            groupChainage.Text = Program.Language["CO_CHAINAGES"] + ":";
            buttonChainageAll.Text = Program.Language["CS_0010"];
            buttonChainageRange.Text = Program.Language["CS_0015"];
            buttonChainageInvert.Text = Program.Language["CS_0016"];
            buttonChainageNone.Text = Program.Language["MW_0056"];
            // The warning text joins two localized strings with ": ".
            labelWarning.Text = Program.Language["MB_0060"] + ": " + Program.Language["MB_0120"];
        }

        // Setup the menu button
        public void SetupMenu() {
            // SelectedItem is given the enum's name as a string, so an item is selected only when
            // that name equals one of the localized entries in the combo.
            comboReportType.SelectedItem = settings.ReportType.ToString();
        }

        // Layers
        private void SetupLayers(CrossSection section) {
            // Cleared first, so a null section or one with no calculation points leaves the list
            // empty.
            listBoxLayers.Items.Clear();
            if (section == null || section.CalculationPoints.Count <= 0) {
                return;
            }

            if (SectionView.SectionScene.DisplayData != null) {
				// Only the datum layer is listed here, shown under the section's name; since it is
				// the sole item, index 0 is selected or not according to its DisplayData flag.
				if (SectionView.SectionScene.DisplayData.ContainsKey(datum)) {
					listBoxLayers.Items.Add(section.Name);
					listBoxLayers.SetSelected(0, SectionView.SectionScene.DisplayData[datum]);
				}
			}

			// Scrolls the list back to its first item.
			listBoxLayers.TopIndex = 0;

		}

		// Layers for Tunnel section
		private void SetupTunnelLayers(CrossSection section) {
            // Cleared first, so a null section or one with no calculation points leaves the list
            // empty.
            listBoxLayers.Items.Clear();
            if (section == null || section.CalculationPoints.Count <= 0) {
                return;
            }

            if (SectionView.SectionScene.DisplayData != null) {
				// One item is added per key in the dictionary's enumeration order, so list index i
				// always matches key i when the selection is set below.
				for(int i = 0; i < SectionView.SectionScene.DisplayData.Keys.Count; ++i) {
					String key = SectionView.SectionScene.DisplayData.Keys.ElementAt(i);
					if(key == this.datum) {
						// Transfer over name
						listBoxLayers.Items.Add(section.Name);
					} else {
						// Transfer over key
						listBoxLayers.Items.Add(key);
					}
					// Only keys whose flag is true are selected; the rest stay unselected because
					// the list was just cleared.
					if(SectionView.SectionScene.DisplayData[key]) {
						listBoxLayers.SetSelected(i, true);
					}
				}
			}

            listBoxLayers.TopIndex = 0;
        }

        // Setup the Report Generator form - this sets up everything else
        private void SetupSectionReport() {
            // Kept false while the controls are filled and set true just before RedrawDocument.
            loaded = false;

            // setup the default PageLayout settings box
            comboPaperSize.SelectedIndex = GetIndexFromPaperSize(settings.PaperSize);
            // Any orientation other than Landscape is shown as Portrait.
            if (settings.Orientation == ReportOrientation.Landscape) {
                radioLandscape.Checked = true;
            } else {
                radioPortrait.Checked = true;
            }

			checkAlignmentAxis.Checked = settings.AlignmentAxisOnSection;
			
			// The alignment axis option is shown only when the first cross section's Chainage
			// differs from 1e20; an empty list hides it.
			if(crossSections.Count >= 1 && crossSections.First().Chainage != 1e20) {
				checkAlignmentAxis.Visible = true;
			} else {
				checkAlignmentAxis.Visible = false;
			}

			checkShowPlan.Checked = settings.ShowPlan;
            checkShowResults.Checked = settings.ShowResults;

            checkShowPlan.Visible = true;
            checkShowResults.Visible = true;
			
            // Plots
            numericPlotsAcross.Value = settings.PlotsAcross;
            numericPlotsDown.Value = settings.PlotsDown;
            // The gaps are shown with ToString, so they use the current culture's number format.
            entryGapAcross.Text = settings.GapAcross.ToString();
            entryGapDown.Text = settings.GapDown.ToString();

            // Default Table settings
            radioShowBars.Visible = true;
            radioShowTables.Visible = true;
            radioNoTables.Visible = true;
            // If ShowReportType matches none of the three values, no radio button is changed and
            // the previous check stays.
            if (settings.ShowReportType == ShowReportType.ShowBars) {
                radioShowBars.Checked = true;
            } else if (settings.ShowReportType == ShowReportType.ShowTables) {
                radioShowTables.Checked = true;
            } else if (settings.ShowReportType == ShowReportType.NoTables) {
                radioNoTables.Checked = true;
            }


            // The column picker is shown only when the tables option is checked.
            if (radioShowTables.Checked) {
                 groupColumns.Visible = true;
	        } else {
                   groupColumns.Visible = false;
	        }

            columnsList.Clear();
            // The nine column pairs come from SectionView in a fixed order, and the list box is
            // refilled in that same order, so index i is selected when settings.SelectedColumns
            // contains pair i's key; for example, a stored Level key selects index 3.
            columnsList = new List<(string, string)>{ SectionView.Easting, SectionView.Northing, SectionView.Offset,
                                                      SectionView.Level, SectionView.ColName, SectionView.ActualChaiange,
                                                      SectionView.SlopeChainage, SectionView.CrossFall, SectionView.Difference };
            listBoxColumns.Items.Clear();
            for (int i = 0; i < columnsList.Count; ++i) {
                listBoxColumns.Items.Add(columnsList[i].Item1);
                if (settings.SelectedColumns.Contains(columnsList[i].Item2)) {
                    listBoxColumns.SetSelected(i, true);
                }
            }

            // Results
            groupResults.Visible = false;
            resultsList.Clear();

            // Header/Footer
            checkShowFooter.Checked = settings.ShowFooter;
            checkShowHeader.Checked = settings.ShowHeader;

            // Extra, PointCloud Specific
            checkBoxShowClearances.Visible = false;
            radioBestFitCircle.Visible = false;
            radioBestFitPoints.Visible = false;

            // Some other setup's
            GenerateTextStyles();
            SetupNotes();
            SetupPrinter();
            SetupMargin();

            // FirstOrDefault gives null for an empty list, and SetupLayers then leaves the layer
            // list empty.
            SetupLayers(crossSections.FirstOrDefault());

            loaded = true;

            // Draws the preview from the controls just filled.
            RedrawDocument();
        }
    }
}
