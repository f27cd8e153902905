/*
 * Hosts a cross-section drawing control (SectionScene) inside a form with menus, toolbar buttons
 * and two list boxes. The constructor builds the designer controls, fills their captions from
 * Program.Language, stores the scene, and then calls SetupMenu. SetupMenu attaches the click
 * handlers and tooltips and mirrors the scene's DisplayData and ScaleToFit flags into the Draw and
 * Scale-to-fit list boxes. AddScene docks the scene into sectionPanel, hooks its mouse and OpenGL
 * events, and enables the previous/next buttons from the current section's position in
 * CrossSectionList. SetupMenu reads SectionScene, so it depends on the constructor having assigned
 * the scene first; both SetupMenu and AddScene end by calling SetupMode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Modes;
using BELMETO.Models;

namespace PrileLin.Views
{
    public partial class CrossSectionView : View, ISetup
    {
        public CrossSection LiveSection;
        /// <summary>
        /// Taken from SectionScene.ParentView.Geometry in the constructor, so it refers to the
        /// parent view's data rather than being built here.
        /// </summary>
        public ViewData geometry;
        private MovementMode CurrentMovementMode;
        private InterfaceMode CurrentInterfaceMode;
        private IContainer components;
        private MenuStrip toolStrip1;
        private ToolStripMenuItem MenuFile;
        private ToolStripMenuItem MenuExport;
        private ToolStripMenuItem MenuLongSection;
        private ToolStripMenuItem MenuPrint;
        private ToolStripMenuItem MenuSettings;
        private ToolStripMenuItem MenuSectionSettings;
        private ToolStripMenuItem MenuPrintSetup;
        private ToolStripMenuItem MenuView;
        private ToolStripMenuItem MenuSectionsOnAlignment;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem MenuExit;
        private ToolStripMenuItem MenuSectionFile;
        private ToolStripMenuItem MenuNew;
        private ToolStripMenuItem MenuOpen;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MenuImport;
        private Panel sectionPanel;
        private BELMETOListBox listBoxScaleToFit;
        private Panel panelScale;
        private BELMETOButton buttonScaleToFitNone;
        private Label LabelScaleToFit;
        private BELMETOListBox listBoxDraw;
        private Panel panelDraw;
        private BELMETOButton buttonDrawNone;
        private BELMETOButton buttonDrawAll;
        private Label LabelDraw;
        private Panel panel3;
        private FlowLayoutPanel panel4;
        private BELMETOToggleButton buttonPickPoint;
        private Label LabelChainage;
        private BELMETOComboBox comboChainage;
        private BELMETOToggleButton buttonPan;
        private BELMETOToggleButton buttonZoomExtents;
        private BELMETOToggleButton buttonZoomRealTime;
        private BELMETOToggleButton buttonZoomWindow;
        private BELMETOToggleButton buttonPrevSection;
        private BELMETOToggleButton buttonReport;
        private BELMETOToggleButton buttonNextSection;
        private BELMETOToggleButton buttonPointToPoint;
        private ToolTip toolTip1;
        private BELMETOToggleButton buttonTunnelSettings;
        private BELMETOButton buttonAddToChainages;
        private ToolStripMenuItem MenuPrintReport;
        private ToolStripMenuItem MenuPrintResults;
        private ToolStripMenuItem MenuPrintColumns;
        private ToolStripMenuItem MenuPrintLongSection;
        private BELMETOButton buttonScaleToFitAll;
        private BindingSource sectionPointBindingSource;
        private ToolStripMenuItem collapseToolStripMenuItem;
        private TableLayoutPanel tableSectionInfo;
        private TableLayoutPanel tableDraw;
        private TableLayoutPanel tableScale;
        private TableLayoutPanel tableMain;
        private BELMETODataGridView dataGridSectionPoints;
        private TableLayoutPanel tableResultsWrapper;
        private Label LabelResults;
        private BELMETODataGridView dataGridResults;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colValue;
        private BELMETOButton buttonManageChainages;
        private ToolStripMenuItem MenuPrintOverbreak;
        private DataGridViewTextBoxColumn colOffset;
        private DataGridViewTextBoxColumn colLevel;
        private DataGridViewTextBoxColumn colClearance;
        private DataGridViewTextBoxColumn colActualChainage;
        private ToolStripMenuItem MenuTunnelPrintDepartures;
        private ToolStripMenuItem MenuExportTunnelResults;
        private BELMETOToggleButton buttonDeleteArea;
        private BELMETOToggleButton buttonSelectArea;
        private BELMETOToggleButton buttonDeselectArea;
        /// <summary>
        /// Set once in the constructor. SetupMenu and AddScene read its CurrentSection,
        /// DisplayData, ScaleToFit and ModelBounds.
        /// </summary>
        public SimpleSection SectionScene { get; set; }
        public CrossSectionType Type { get; set; }
        /// <summary>
        /// WS_EX_COMPOSITED makes Windows paint the form and all its child controls bottom-to-top
        /// into one off-screen buffer, which reduces flicker when the docked scene and grids
        /// redraw.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= 0x02000000; //  Turn on WS_EX_COMPOSITED
                return cp;
            }
        }
        /// <summary>
        /// Each pair holds a localized caption first and a fixed English name second. Because these
        /// are expression-bodied properties, the caption is looked up again on every read and
        /// follows the language current at that moment.
        /// </summary>
        public (string, string) Easting => (Program.Language["AI_0001"], "Easting");
        public (string, string) Northing => (Program.Language["AI_0002"], "Northing");
        public (string, string) Offset => (Program.Language["CO_OFFSET"], "Offset");
        public (string, string) Level => (Program.Language["AI_0003"], "Level");
        public (string, string) ColName => (Program.Language["SR_0062"], "Name");
        /// <summary>
        /// Built from two dictionary entries joined by a space. The second item is kept exactly as
        /// spelled here, so anything matching on it must use the same text.
        /// </summary>
        public (string, string) ActualChaiange => (Program.Language["SR_0063"]+" "+ Program.Language["CO_CHAINAGE"], "Actual Chaiange");
        public (string, string) SlopeChainage => (Program.Language["SR_0064"] + " " + Program.Language["CO_CHAINAGE"], "Slope Chainage");
        /// <summary>
        /// The caption is the localized word with " %" appended; the fixed name carries the same
        /// suffix.
        /// </summary>
        public (string, string) CrossFall => (Program.Language["SR_0065"]+" %", "Cross Fall %");
        public (string, string) DX => (Program.Language["SR_0066"], "dX");
        public (string, string) DY => (Program.Language["SR_0067"], "dY");
        public (string, string) Clearance => (Program.Language["DS_0024"], "Clearance");
        public (string, string) NewClearance => (Program.Language["MW_0002"] + " " + Program.Language["DS_0024"], "New Clearance");
        public (string, string) BestFitCircleClearance => (Program.Language["CS_0008"] + " " + Program.Language["DS_0024"], "Best Fit Circle Clearance");
        public (string, string) Difference => (Program.Language["SR_0068"], "Difference");
        public (string, string) Thickness => (Program.Language["SR_0069"], "Thickness");
        public (string, string) MinClearance => (Program.Language["SR_0070"], "Min Clearance");
        public (string, string) MaxClearance => (Program.Language["SR_0071"], "Max Clearance");
        public (string, string) CircleFitCentreX => (Program.Language["SR_0072"], "Circle Fit Centre X");
        public (string, string) CircleFitCentreY => (Program.Language["SR_0073"], "Circle Fit Centre Y");
        public (string, string) Radius => (Program.Language["SC_0022"], "Radius");
        public (string, string) CircleFitE => (Program.Language["SR_0074"], "Circle Fit E");
        public (string, string) CircleFitN => (Program.Language["SR_0075"], "Circle Fit N");
        public (string, string) CircleFitL => (Program.Language["SR_0076"], "Circle Fit L");
        public (string, string) MinClearanceAfterShift => (Program.Language["SR_0077"], "Min Clearance After Shift");
        public (string, string) MaxClearanceAfterShift => (Program.Language["SR_0078"], "Max Clearance After Shift");
        public (string, string) Overbreak => (Program.Language["SR_0079"], "Overbreak");
        public (string, string) Underbreak => (Program.Language["SR_0080"], "Underbreak");
        public (string, string) AlignmentE => (Program.Language["SR_0081"], "Alignment E");
        public (string, string) AlignmentN => (Program.Language["SR_0082"], "Alignment N");
        public (string, string) AlignmentL => (Program.Language["SR_0083"], "Alignment L");
        public (string, string) CircleFitAxisOffsetX => (Program.Language["SR_0084"], "Circle Fit Axis Offset X");
        public (string, string) CircleFitAxisOffsetY => (Program.Language["SR_0085"], "Circle Fit Axis Offset Y");
        public (string, string) TunnelCentreE => (Program.Language["SR_0086"], "Tunnel Centre E");
        public (string, string) TunnelCentreN => (Program.Language["SR_0087"], "Tunnel Centre N");
        public (string, string) TunnelCentreL => (Program.Language["SR_0088"], "Tunnel Centre L");
        public (string, string) Cant => (Program.Language["SR_0089"], "Cant");
        public (string, string) BestFitDX => (Program.Language["SR_0090"], "Best Fit dX");
        public (string, string) BestFitDY => (Program.Language["SR_0091"], "Best Fit dY");
        public (string, string) BestFitE => (Program.Language["SR_0092"], "Best Fit E");
        public (string, string) BestFitN => (Program.Language["SR_0093"], "Best Fit N");
        public (string, string) BestFitL => (Program.Language["SR_0094"], "Best Fit L");
        public (string, string) TotalOverbreak => (Program.Language["SR_0107"] , "Total Overbreak");
        public (string, string) TotalUnderbreak => (Program.Language["SR_0108"], "Total Underbreak");
        /// <summary>
        /// AddScene looks up SectionScene.CurrentSection in this list to decide whether the
        /// previous and next buttons are enabled. The list order therefore defines what counts as
        /// previous and next.
        /// </summary>
        public List<CrossSection> CrossSectionList = new List<CrossSection>();
        /// <summary>
        /// The order matters here. SetupText only touches designer controls, so it can run before
        /// the scene exists. SetupMenu reads SectionScene.DisplayData, ScaleToFit and
        /// CurrentSection, so it must come after SectionScene is assigned.
        /// </summary>
        public CrossSectionView(SimpleSection scene, CrossSectionType type)
        {
            InitializeComponent();
            this.SetupText();
            SectionScene = scene;
            // Subscribes before any layout work, so resizes of the scene reach
            // CrossSection_Resized from this point on.
            SectionScene.Resized += CrossSection_Resized;
            geometry = SectionScene.ParentView.Geometry;
            Type = type;
            // The menu check mark starts from the stored application setting rather than from any
            // per-view state.
            MenuSectionsOnAlignment.Checked = ApplicationSettings.Section.LockToAlignment;
            toolStrip1.Renderer = new BELMETOToolStripRenderer();
            // The tunnel settings button is shown only when Program.GetTunnel() returns true. Its
            // click handler is still attached in SetupMenu in both cases.
            if (Program.GetTunnel())
                buttonTunnelSettings.Visible = true;
            else
                buttonTunnelSettings.Visible = false;

            this.SetupMenu();

        }
        /// <summary>
        /// These field initializers run before the constructor body, so each caption is fetched
        /// once and keeps the language active when the view was created. SetupMenu compares
        /// dictionary keys with datum, so those keys must equal this localized text exactly.
        /// </summary>
        private string datum = Program.Language["CS_0006"];
        private string design = Program.Language["TS_0134"];
        private string designFitted = Program.Language["TS_0138"];
        private string dynamicProfile = Program.Language["TS_0135"];
        private string dynamicProfileFitted = Program.Language["TS_0139"];
        private string underOverBreak = Program.Language["TS_0112"];
        private string bestFit = Program.Language["CS_0008"];
        private string liveSection = Program.Language["CS_0019"];
        private string rails = Program.Language["TS_0141"];
        private string railsFitted = Program.Language["TS_0142"];
        #region SetupText
        /// <summary>
        /// Needs only the controls created by InitializeComponent. Calling it again reapplies every
        /// caption from the current Program.Language.
        /// </summary>
        public void SetupText()
        {
            Text = Program.Language["CS_0001"]  ;
            MenuFile.Text = Program.Language["MN_FILE"];
            MenuExport.Text = Program.Language["MW_0008"] ;
            MenuLongSection.Text = Program.Language["CS_0002"] ;
            MenuPrint.Text = Program.Language["MB_PRINT"];
            MenuExit.Text = Program.Language["MB_EXIT"];
            MenuSettings.Text = Program.Language["MN_SETTINGS"];
            MenuSectionSettings.Text = Program.Language["MW_0048"];
            MenuPrintSetup.Text = Program.Language["CS_0003"];
            MenuView.Text = Program.Language["MN_VIEW"];
            MenuSectionsOnAlignment.Text = Program.Language["CS_0004"];
            MenuSectionFile.Text = Program.Language["CS_0005"];
            LabelDraw.Text = Program.Language["CS_0009"] ;
            buttonDrawAll.Text = Program.Language["CS_0010"] ;
            buttonDrawNone.Text = Program.Language["MW_0056"];
            MenuNew.Text = Program.Language["MW_0002"];
            MenuOpen.Text = Program.Language["MW_0003"];
            MenuImport.Text = Program.Language["MW_0006"];
            LabelScaleToFit.Text = Program.Language["CS_0011"]  ;
            buttonScaleToFitAll.Text = Program.Language["CS_0010"] ;
            buttonScaleToFitNone.Text = Program.Language["MW_0056"];
            MenuPrintReport.Text = Program.Language["TT_0029"];
            MenuPrintResults.Text = Program.Language["MW_0064"];
            MenuPrintOverbreak.Text = Program.Language["MW_0065"];
            MenuPrintColumns.Text = Program.Language["TT_0031"];
            MenuPrintLongSection.Text = Program.Language["TT_0032"];
            MenuTunnelPrintDepartures.Text = Program.Language["MW_0068"];
            MenuExportTunnelResults.Text = Program.Language["CS_0017"];
            LabelChainage.Text = Program.Language["CO_CHAINAGE"]+":";
            // The CS_0020 entry is used as a String.Format pattern, and the localized plural for
            // chainages is its single argument. PC_0020 on the next line follows the same scheme.
            buttonAddToChainages.Text = String.Format(Program.Language["CS_0020"] , Program.Language["CO_CHAINAGES"]);
            buttonManageChainages.Text = string.Format(Program.Language["PC_0020"], Program.Language["CO_CHAINAGES"]);
            // The " >>" suffix is added after lookup, so it is not part of the translated text.
            collapseToolStripMenuItem.Text = Program.Language["MB_COLLAPSE"]+" >>";

        }
        #endregion
        #region Menu 
        /// <summary>
        /// Each handler is removed before it is added, so calling SetupMenu more than once still
        /// leaves exactly one subscription per button. Removing a handler that is not attached does
        /// nothing.
        /// </summary>
        public void SetupMenu()
        {
            buttonPickPoint.Click -= buttonPickPoint_Click;
            buttonPickPoint.Click += buttonPickPoint_Click;
            this.toolTip1.SetToolTip(buttonPickPoint, Program.Language["TT_0001"]);

            buttonZoomWindow.Click -= buttonZoomWindow_Click;
            buttonZoomWindow.Click += buttonZoomWindow_Click;
            this.toolTip1.SetToolTip(buttonZoomWindow, Program.Language["TT_0002"]);

            buttonZoomRealTime.Click -= buttonZoomRealTime_Click;
            buttonZoomRealTime.Click += buttonZoomRealTime_Click;
            this.toolTip1.SetToolTip(buttonZoomRealTime, Program.Language["TT_0003"]);

            buttonZoomExtents.Click -= buttonZoomExtents_Click;
            buttonZoomExtents.Click += buttonZoomExtents_Click;
            this.toolTip1.SetToolTip(buttonZoomExtents, Program.Language["TT_0004"]);

            buttonPan.Click -= buttonPan_Click;
            buttonPan.Click += buttonPan_Click;
            this.toolTip1.SetToolTip(buttonPan, Program.Language["TT_0005"]);

            buttonPointToPoint.Click -= buttonPointToPoint_Click;
            buttonPointToPoint.Click += buttonPointToPoint_Click;
            this.toolTip1.SetToolTip(buttonPointToPoint, Program.Language["TT_0023"]);


            buttonPrevSection.Click -= buttonPrevSection_Click;
            buttonPrevSection.Click += buttonPrevSection_Click;
            this.toolTip1.SetToolTip(buttonPrevSection, Program.Language["TT_0027"]);

            buttonNextSection.Click -= buttonNextSection_Click;
            buttonNextSection.Click += buttonNextSection_Click;
            this.toolTip1.SetToolTip(buttonNextSection, Program.Language["TT_0028"]);

            buttonReport.Click -= buttonReport_Click;
            buttonReport.Click += buttonReport_Click;
            this.toolTip1.SetToolTip(buttonReport, Program.Language["TT_0029"]);

            buttonTunnelSettings.Click -= buttonTunnelSettings_Click;
            buttonTunnelSettings.Click += buttonTunnelSettings_Click;
            this.toolTip1.SetToolTip(buttonTunnelSettings, Program.Language["MW_0049"]);

            buttonDeleteArea.Click -= buttonDeleteArea_Click;
            buttonDeleteArea.Click += buttonDeleteArea_Click;
            this.toolTip1.SetToolTip(buttonDeleteArea, Program.Language["TT_0112"]);

            buttonSelectArea.Click -= buttonSelectArea_Click;
            buttonSelectArea.Click += buttonSelectArea_Click;
            this.toolTip1.SetToolTip(buttonSelectArea, Program.Language["TT_0113"]);

            buttonDeselectArea.Click -= buttonDeselectArea_Click;
            buttonDeselectArea.Click += buttonDeselectArea_Click;
            this.toolTip1.SetToolTip(buttonDeselectArea, Program.Language["TT_0114"]);

            // The list is rebuilt from scratch. Item i corresponds to the i-th key in the
            // dictionary's enumeration order, and that order is what lets SetSelected(i) mark the
            // right row.
            listBoxDraw.Items.Clear();
            // When DisplayData is null or empty, the list box stays empty after the Clear above.
            if(SectionScene.DisplayData != null&&SectionScene.DisplayData.Keys.Count>=1)
            {
                for (int i = 0; i < SectionScene.DisplayData.Keys.Count; i++)
                {
                    var key = SectionScene.DisplayData.Keys.ElementAt(i);
                    // The datum key is shown under the current section's name rather than its own
                    // text. For example, keys {datum: true, X: false} give items
                    // [CurrentSection.Name, "X"], with only item 0 selected. Code that maps a list
                    // item back to a key must undo this substitution.
                    if (key == datum)
                        listBoxDraw.Items.Add(SectionScene.CurrentSection.Name);
                    else
                        listBoxDraw.Items.Add(key);
                    // Selection mirrors the boolean stored for the key, so the list shows which
                    // layers are drawn.
                    if (SectionScene.DisplayData[key])
                        listBoxDraw.SetSelected(i, true);
                }
                // Calling SetSelected can scroll the list to a selected item; resetting TopIndex
                // shows the list from its first entry.
                listBoxDraw.TopIndex = 0;
            }

            // Same rebuild as the Draw list, but driven by the ScaleToFit flags. The datum key
            // gets the same substitution with the current section's name.
            listBoxScaleToFit.Items.Clear();
            if (SectionScene.ScaleToFit != null && SectionScene.ScaleToFit.Keys.Count >= 1)
            {
                for (int i = 0; i < SectionScene.ScaleToFit.Keys.Count; i++)
                {
                    var key = SectionScene.ScaleToFit.Keys.ElementAt(i);
                    if (key == datum)
                        listBoxScaleToFit.Items.Add(SectionScene.CurrentSection.Name);
                    else
                        listBoxScaleToFit.Items.Add(key);
                    if (SectionScene.ScaleToFit[key])
                        listBoxScaleToFit.SetSelected(i, true);
                }
                listBoxScaleToFit.TopIndex = 0;
            }
            // Runs after both lists are filled, so SetupMode sees the refreshed selections.
            this.SetupMode();
        }
        #endregion
        /// <summary>
        /// Adds the scene to sectionPanel and then calls Initialize with the scene's own
        /// ModelBounds before docking it to fill the panel. The handlers here are added without a
        /// prior removal, unlike those in SetupMenu.
        /// </summary>
        public void AddScene()
        {
            sectionPanel.Controls.Add(SectionScene);
            SectionScene.Initialize(SectionScene.ModelBounds, false, false);
            SectionScene.Dock = DockStyle.Fill;
            SectionScene.OpenGLInitialized += CrossSection_OpenGLInitialized;
            SectionScene.MouseMove += CrossSection_MouseMove;
            SectionScene.MouseUp += CrossSection_MouseUp;
            SectionScene.MouseDown += CrossSection_MouseDown;
            SectionScene.MouseWheel += CrossSection_MouseWheel;

            // IndexOf returns -1 when the current section is not in CrossSectionList. In that case
            // the previous button stays enabled, and the next button is enabled whenever the list
            // is non-empty.
            var index = CrossSectionList.IndexOf(SectionScene.CurrentSection);
            // The previous button is disabled only when the current section is first in the list.
            if (index == 0)
                buttonPrevSection.Enabled = false;
            else
                buttonPrevSection.Enabled = true;
            // With 3 sections and the current one at index 2, 3 > 3 is false, so next is disabled.
            // At index 0 of a one-item list, both buttons end up disabled.
            if (CrossSectionList.Count > index + 1)
                buttonNextSection.Enabled = true;
            else
                buttonNextSection.Enabled = false;
            // Mode setup is repeated once the scene is in place and the navigation buttons reflect
            // the current position.
            this.SetupMode();
        }
    }
}
