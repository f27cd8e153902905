/*
 * Hosts a point cloud workspace made of two PCScene views (the original data and the selection,
 * each on its own tab), a cross-section scene wrapped by a CrossSectionView, a property grid for
 * the view settings and a toolbar of mode buttons. The constructor builds the controls and
 * localises their text, and Initialize must then run to link each scene back to this view, restore
 * the splitter layout, start in pick-point mode, wire the toolbar and offer to restore a backup.
 * Key events go to one active mode, checked in the order control mode, movement mode, interface
 * mode. Closing an interface mode always falls back to PickPointMode and keeps the toggle buttons
 * in step through CheckModeButton.
 */
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Modes;
using PrileLin.Properties;
using BELMETO;
using BELMETO.Models;
using SharpGL;
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;
using Timer = System.Threading.Timer;

namespace PrileLin.Views
{
    public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel, ICrossSection, IWorkspace, IDatasource, IFileControl
    {

        public bool SavedUserData { get; set; } = true;

        public bool SavedChainages { get; set; } = true;

        public BELMETO.Models.Bounds B = new BELMETO.Models.Bounds();
        /// <summary>
        /// Built in the constructor with this view as its argument, and shown in propertyMainScene
        /// by Initialize, so edits in the grid act on this object directly.
        /// </summary>
        public PointCloudViewSettings settings;

        private List<MouseEventArgs> sectionEvents = new List<MouseEventArgs>();
        private int tabDisplayStartIndex = 0;
        /// <summary>
        /// Timer here is System.Threading.Timer through the alias, which settles the clash between
        /// System.Timers.Timer and System.Windows.Forms.Timer, since both of those namespaces are
        /// imported.
        /// </summary>
        private Timer backupTimer;

        /// <summary>
        /// These three properties decide where keyboard input goes: a non-null control mode wins
        /// over a movement mode, which wins over the interface mode (see DoKeyDown and DoKeyUp).
        /// </summary>
        public InterfaceMode CurrentInterfaceMode { get; set; }
        public PrileLin.Modes.MovementMode CurrentMovementMode { get; set; }
        public ControlMode CurrentControlMode { get; set; }

        public bool TunnelMode { get; set; }

        public bool UpdateShape { get; set; }

        /// <summary>
        /// Filled from the language table when the object is built, and filled again by SetupText,
        /// so a language switch also updates this label text.
        /// </summary>
        private string liveSection = Program.Language["CS_0019"];

        public Octree CurrentOctree { get; set; }

        private int numSections = 0;

        /// <summary>
        /// Stays null until Initialize runs, which is why SetupText checks it before calling into
        /// it.
        /// </summary>
        public CrossSectionView SectionView { get; set; }

        private bool redrawSelectedScene;

        /// <summary>
        /// The constructor uses these controls right after InitializeComponent returns, so they
        /// must all exist by then.
        /// </summary>
        private IContainer components;
        private ToolTip viewTooltip;
        private SplitContainer splitContainer2;
        private SplitContainer splitContainer1;
        private SimpleSection crossSectionDataControl;
        private ToolStripContainer toolStripContainer1;
        /// <summary>
        /// Holds one tab for the original scene and one for the selected scene; GetCurrentScene
        /// picks the scene that new interface modes work on.
        /// </summary>
        private BELMETOTabControl tabControlMain;
        private TabPage originalTabPage;
        private PCScene originalDataControl;
        private TabPage selectedTabPage;
        private PCScene selectedDataControl;
        private MenuStrip menuTop;
        private BELMETOToolStripToggleButton buttonPickPoint;
        private BELMETOToolStripToggleButton buttonZoomWindow;
        private BELMETOToolStripToggleButton buttonZoomRealTime;
        private BELMETOToolStripToggleButton buttonZoomExtents;
        private BELMETOToolStripToggleButton buttonPan;
        private BELMETOToolStripToggleButton buttonRotate;
        private MenuStrip menuLeft;
        private BELMETOToolStripToggleButton buttonAddPoint;
        private BELMETOToolStripToggleButton buttonAddLine;
        private BELMETOToolStripToggleButton buttonSelectByPolygon;
        private BELMETOToolStripToggleButton buttonDeselectByPolygon;
        private BELMETOToolStripToggleButton buttonSelectAll;
        private BELMETOToolStripToggleButton buttonDeselectAll;
        private BELMETOToolStripToggleButton buttonDriveThrough;
        private BELMETOToolStripToggleButton buttonStreetView;
        private BELMETOToolStripToggleButton buttonTakeSections;
        private BELMETOToolStripToggleButton buttonLiveSection;
        private BELMETOToolStripToggleButton buttonPointToPoint;
        private BELMETOToolStripToggleButton buttonFilter;
        private BELMETOToolStripToggleButton buttonFilterClear;
        private BELMETOToolStripToggleButton buttonDragPoint;
        private BELMETOToolStripToggleButton buttonInsertPointOnLine;
        private BELMETOToolStripToggleButton buttonDeletePoint;
        private SplitContainer splitContainer3;
        private MenuStrip sectionMenuStrip;
        private ToolStripMenuItem expandToolStripMenuItem;
        private BELMETOToolStripToggleButton buttonPrintSection;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Side panel with a Data tab holding the settings grid and a CoGo tab holding the bearing,
        /// distance and result boxes.
        /// </summary>
        private BELMETOTabControl tabDisplay;
        private TabPage TabDataPage;
        private PropertyGrid propertyMainScene;
        private TabPage TabCoGoPage;
        private TextBox entryBearing;
        private TextBox entryCogoResult;
        private TextBox entryDistance;
        private Label labelBearing;
        private Label labelDistance;
        private BELMETOToolStripToggleButton buttonLineToString;
        private BELMETOToolStripToggleButton buttonSelectWithinClosedLine;
        private BELMETOToolStripToggleButton buttonBreakLines;
        private BELMETOToolStripToggleButton buttonDeleteArea;

        public PointCloudView()
        {
            // Must run first: every later line in the constructor uses a control that this call
            // creates.
            InitializeComponent();

            // The settings object gets a reference back to this view, so it can reach the view it
            // describes.
            this.settings = new PointCloudViewSettings(this);

            this.sectionMenuStrip.Renderer = new PrileLin.Controls.BELMETOToolStripRenderer();

            // Runs before Initialize, so SectionView and CurrentInterfaceMode are still null here;
            // SetupText tolerates that.
            SetupText();
        }

        /// <summary>
        /// Must be called after the constructor and before the view is used, because until then the
        /// scenes have no parent view, shaders or draw handlers, and no interface mode is set.
        /// </summary>
        public override void Initialize()
        {
            // The original and selection scenes get the same setup and differ only in their
            // SceneType and their OpenGLDraw handler; each starts with empty bounds.
            originalDataControl.ParentView = this;
            originalDataControl.Type = SceneType.ORIGINAL;
            originalDataControl.InitializeShaders(this);
            originalDataControl.InitializeBounds(new Bounds());
            originalDataControl.OpenGLDraw += OriginalData_OpenGLDraw;

            propertyMainScene.SelectedObject = this.settings;

            selectedDataControl.ParentView = this;
            selectedDataControl.Type = SceneType.SELECTION;
            selectedDataControl.InitializeShaders(this);
            selectedDataControl.InitializeBounds(new Bounds());
            selectedDataControl.OpenGLDraw += SelectedData_OpenGLDraw;

            // The cross-section scene is set up through its own Initialize call rather than
            // separate shader and bounds calls, and it also takes mouse clicks and double clicks
            // for section work.
            crossSectionDataControl.ParentView = this;
            crossSectionDataControl.Type = SceneType.CROSSSECTION;
            crossSectionDataControl.Initialize(new Bounds(), true, false);
            crossSectionDataControl.OpenGLDraw += CrossSectionDataControl_OpenGLDraw;
            crossSectionDataControl.MouseClick += SectionClick;
            crossSectionDataControl.MouseDoubleClick += crossSectionDataControl_MouseDoubleClick;


            // Splitter positions come from the application settings, and the SplitterMoved
            // handlers are attached only after the distance is set, so that restoring the layout
            // does not itself reach the handlers.
            var d1 = ApplicationSettings.PointCloud.SplitDist1;
            this.splitContainer1.SplitterDistance = d1;
            this.splitContainer1.SplitterMoved += this.splitContainer1_SplitterMoved;

            var d2 = ApplicationSettings.PointCloud.SplitDist2;
            this.splitContainer2.SplitterDistance = d2;
            this.splitContainer2.SplitterMoved += this.splitContainer2_SplitterMoved;

            // The view always starts in pick-point mode on the current scene, with its toggle
            // button checked to match and its help text shown in the main form.
            this.CurrentInterfaceMode = new PrileLin.Modes.PickPointMode(this.GetCurrentScene());
            buttonPickPoint.BELMETOToggleButtonControl.Checked = true;
            Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
            // No movement mode is set, and CurrentControlMode has not been assigned, so key events
            // go to the pick-point mode until another mode takes over.
            CurrentMovementMode = null;

            // SectionView wraps the cross-section control and fills the second panel of
            // splitContainer3; that panel starts collapsed, so the section area stays hidden until
            // it is expanded.
            SectionView = new CrossSectionView(crossSectionDataControl, CrossSectionType.PointCloud);
            splitContainer3.Panel2.Controls.Add(SectionView);
            SectionView.Dock = DockStyle.Fill;
            splitContainer3.Panel2Collapsed = true;

            // The toolbar handlers are attached only here, after the scenes and the starting mode
            // exist, so a button press cannot act on a view that is only half set up.
            SetupMenu();

            // A backup file at the configured path prompts the user; Yes loads it through
            // LoadFromBackup, while No leaves the file where it is, since nothing here deletes it.
            if (File.Exists(ApplicationSettings.Window.BackupPath))
            {
                var message = BELMETOMessageBox.Show(Program.Language["MB_0064"],
                                                    Program.Language["MB_0065"],
                                                            MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (message == DialogResult.Yes)
                {
                    LoadFromBackup();
                }
            }
        }

        /// <summary>
        /// Reads each caption from the language table by key, so it can be called again at any time
        /// to switch languages without rebuilding the controls.
        /// </summary>
        public void SetupText()
        {
            this.originalTabPage.Text = Program.Language["PC_0001"];
            this.selectedTabPage.Text = Program.Language["PC_0002"];
            this.TabDataPage.Text = Program.Language["PC_0003"];
            this.TabCoGoPage.Text = Program.Language["PC_0004"];
            this.labelBearing.Text = Program.Language["PC_0006"];
            this.labelDistance.Text = Program.Language["PC_0007"];
            this.liveSection = Program.Language["CS_0019"];

            // The expand item shows a "<< " prefix in front of the translated word.
            this.expandToolStripMenuItem.Text = "<< " + Program.Language["MB_EXPAND"];

            // SectionView is null when this runs from the constructor and is set once Initialize
            // has run.
            if (this.SectionView != null)
                this.SectionView.SetupText();

            // The cast through object compiles whatever the static type of HelpPanel is; at run
            // time it throws InvalidCastException if the panel does not implement ISetup.
            if (this.CurrentInterfaceMode != null && this.CurrentInterfaceMode.HelpPanel != null)
                ((ISetup)(object)this.CurrentInterfaceMode.HelpPanel).SetupText();
        }

        /// <summary>
        /// Each toolbar button gets the same four steps: a MouseDown handler, an image, a
        /// CheckOnClick setting and a tooltip. Handlers are attached with +=, so each call to this
        /// method adds another subscription to every button.
        /// </summary>
        public void SetupMenu()
        {
            this.buttonPickPoint.MouseDown += buttonPickPoint_Click;
            this.buttonPickPoint.BELMETOToggleButtonControl.Image = Properties.Resources.Select;
            this.buttonPickPoint.BELMETOToggleButtonControl.CheckOnClick = true;
            // The tooltip is attached to the inner toggle control, the part the user actually
            // hovers over, not to the strip item around it.
            viewTooltip.SetToolTip(buttonPickPoint.BELMETOToggleButtonControl, Program.Language["TT_0001"]);

            this.buttonZoomWindow.MouseDown += buttonZoomWindow_Click;
            this.buttonZoomWindow.BELMETOToggleButtonControl.Image = Properties.Resources.ZoomWindow;
            this.buttonZoomWindow.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonZoomWindow.BELMETOToggleButtonControl, Program.Language["TT_0002"]);

            this.buttonZoomRealTime.MouseDown += buttonZoomRealTime_Click;
            this.buttonZoomRealTime.BELMETOToggleButtonControl.Image = Resources.ZoomRealTime;
            this.buttonZoomRealTime.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonZoomRealTime.BELMETOToggleButtonControl, Program.Language["TT_0003"]);

            this.buttonZoomExtents.MouseDown += buttonZoomExtents_Click;
            this.buttonZoomExtents.BELMETOToggleButtonControl.Image = Resources.ZoomExtents;
            // CheckOnClick is false for one-shot actions such as zoom extents, select all,
            // deselect all, take sections, filter and print, so their buttons do not stay pressed.
            // Tools that stay active while the user works, such as pan, rotate or add point, use
            // true.
            this.buttonZoomExtents.BELMETOToggleButtonControl.CheckOnClick = false;
            viewTooltip.SetToolTip(buttonZoomExtents.BELMETOToggleButtonControl, Program.Language["TT_0004"]);

            this.buttonPan.MouseDown += buttonPan_Click;
            this.buttonPan.BELMETOToggleButtonControl.Image = Properties.Resources.Pan;
            this.buttonPan.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonPan.BELMETOToggleButtonControl, Program.Language["TT_0005"]);

            this.buttonRotate.MouseDown += buttonRotate_Click;
            this.buttonRotate.BELMETOToggleButtonControl.Image = Properties.Resources.Rotate;
            this.buttonRotate.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonRotate.BELMETOToggleButtonControl, Program.Language["TT_0006"]);

            this.buttonAddPoint.MouseDown += buttonAddPoint_Click;
            this.buttonAddPoint.BELMETOToggleButtonControl.Image = Resources.AddFeature;
            this.buttonAddPoint.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonAddPoint.BELMETOToggleButtonControl, Program.Language["TT_0007"]);

            this.buttonDeletePoint.MouseDown += buttonDeletePoint_Click;
            this.buttonDeletePoint.BELMETOToggleButtonControl.Image = Resources.DeletePoint;
            this.buttonDeletePoint.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonDeletePoint.BELMETOToggleButtonControl, Program.Language["TT_0008"]);

            this.buttonDragPoint.MouseDown += buttonDragPoint_Click;
            this.buttonDragPoint.BELMETOToggleButtonControl.Image = Properties.Resources.DragPoint;
            this.buttonDragPoint.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonDragPoint.BELMETOToggleButtonControl, Program.Language["TT_0010"]);

            this.buttonAddLine.MouseDown += buttonAddLine_Click;
            this.buttonAddLine.BELMETOToggleButtonControl.Image = Resources.AddLine;
            this.buttonAddLine.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonAddLine.BELMETOToggleButtonControl, Program.Language["TT_0011"]);

            this.buttonInsertPointOnLine.MouseDown += buttonInsertPointOnLine_Click;
            this.buttonInsertPointOnLine.BELMETOToggleButtonControl.Image = Resources.InsertPoint;
            this.buttonInsertPointOnLine.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonInsertPointOnLine.BELMETOToggleButtonControl, Program.Language["TT_0012"]);

            this.buttonSelectByPolygon.MouseDown += buttonSelectByPolygon_Click;
            this.buttonSelectByPolygon.BELMETOToggleButtonControl.Image = Properties.Resources.SelectPolygon;
            this.buttonSelectByPolygon.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonSelectByPolygon.BELMETOToggleButtonControl, Program.Language["TT_0015"]);

            this.buttonDeselectByPolygon.MouseDown += buttonDeselectByPolygon_Click;
            this.buttonDeselectByPolygon.BELMETOToggleButtonControl.Image = Properties.Resources.DeselectPolygon;
            this.buttonDeselectByPolygon.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonDeselectByPolygon.BELMETOToggleButtonControl, Program.Language["TT_0016"]);

            this.buttonSelectWithinClosedLine.MouseDown += buttonSelectWithinClosedLine_Click;
            this.buttonSelectWithinClosedLine.BELMETOToggleButtonControl.Image = Properties.Resources.PolyLineSelect;
            this.buttonSelectWithinClosedLine.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonSelectWithinClosedLine.BELMETOToggleButtonControl, Program.Language["TT_0105"]);

            this.buttonSelectAll.MouseDown += buttonSelectAll_Click;
            this.buttonSelectAll.BELMETOToggleButtonControl.Image = Properties.Resources.SelectAll;
            this.buttonSelectAll.BELMETOToggleButtonControl.CheckOnClick = false;
            viewTooltip.SetToolTip(buttonSelectAll.BELMETOToggleButtonControl, Program.Language["TT_0017"]);

            this.buttonDeselectAll.MouseDown += buttonDeselectAll_Click;
            this.buttonDeselectAll.BELMETOToggleButtonControl.Image = Properties.Resources.SelectNone;
            this.buttonDeselectAll.BELMETOToggleButtonControl.CheckOnClick = false;
            viewTooltip.SetToolTip(buttonDeselectAll.BELMETOToggleButtonControl, Program.Language["TT_0018"]);

            this.buttonDriveThrough.MouseDown += buttonDriveThrough_Click;
            this.buttonDriveThrough.BELMETOToggleButtonControl.Image = Properties.Resources.DriveThrough;
            this.buttonDriveThrough.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonDriveThrough.BELMETOToggleButtonControl, Program.Language["TT_0019"]);

            this.buttonStreetView.MouseDown += buttonStreetView_Click;
            this.buttonStreetView.BELMETOToggleButtonControl.Image = Properties.Resources.StreetView;
            this.buttonStreetView.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonStreetView.BELMETOToggleButtonControl, Program.Language["TT_0020"]);

            this.buttonTakeSections.MouseDown += buttonTakeSections_Click;
            this.buttonTakeSections.BELMETOToggleButtonControl.Image = Resources.TakeSections;
            this.buttonTakeSections.BELMETOToggleButtonControl.CheckOnClick = false;
            viewTooltip.SetToolTip(buttonTakeSections.BELMETOToggleButtonControl, Program.Language["TT_0021"]);

            // The live section button is wired to buttonCrossSection_Click, and CheckModeButton
            // maps InterfaceModes.LiveSection back to this button.
            this.buttonLiveSection.MouseDown += buttonCrossSection_Click;
            this.buttonLiveSection.BELMETOToggleButtonControl.Image = Resources.LiveSection;
            this.buttonLiveSection.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonLiveSection.BELMETOToggleButtonControl, Program.Language["TT_0022"]);


            this.buttonLineToString.MouseDown += buttonLineToString_Click;
            this.buttonLineToString.BELMETOToggleButtonControl.Image = Resources.LineToString;
            this.buttonLineToString.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonLineToString.BELMETOToggleButtonControl, Program.Language["TT_0104"]);



            this.buttonPointToPoint.MouseDown += buttonPointToPoint_Click;
            this.buttonPointToPoint.BELMETOToggleButtonControl.Image = Properties.Resources.Ruler;
            this.buttonPointToPoint.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonPointToPoint.BELMETOToggleButtonControl, Program.Language["TT_0023"]);


            this.buttonFilter.MouseDown += buttonFilter_Click;
            this.buttonFilter.BELMETOToggleButtonControl.Image = Properties.Resources.FilterPoints;
            this.buttonFilter.BELMETOToggleButtonControl.CheckOnClick = false;
            viewTooltip.SetToolTip(buttonFilter.BELMETOToggleButtonControl, Program.Language["TT_0024"]);

            // Unlike the other buttons, this one sets Checked instead of CheckOnClick.
            this.buttonFilterClear.MouseDown += buttonRemoveFilter_Click;
            this.buttonFilterClear.BELMETOToggleButtonControl.Image = Properties.Resources.ClearFilter;
            this.buttonFilterClear.BELMETOToggleButtonControl.Checked = false;
            viewTooltip.SetToolTip(buttonFilterClear.BELMETOToggleButtonControl, Program.Language["TT_0025"]);

            this.buttonPrintSection.MouseDown += buttonPrintSection_Click;
            this.buttonPrintSection.BELMETOToggleButtonControl.Image = Resources.Report;
            this.buttonPrintSection.BELMETOToggleButtonControl.CheckOnClick = false;
            viewTooltip.SetToolTip(buttonPrintSection.BELMETOToggleButtonControl, Program.Language["TT_0029"]);

            buttonBreakLines.MouseDown += buttonBreakLines_Click;
            buttonBreakLines.BELMETOToggleButtonControl.Image = Resources.BreakLine;
            buttonBreakLines.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonBreakLines.BELMETOToggleButtonControl, Program.Language["TT_0110"]);

            buttonDeleteArea.MouseDown += buttonDeleteArea_Click;
            buttonDeleteArea.BELMETOToggleButtonControl.Image = Resources.DeleteArea;
            buttonDeleteArea.BELMETOToggleButtonControl.CheckOnClick = true;
            viewTooltip.SetToolTip(buttonDeleteArea.BELMETOToggleButtonControl, Program.Language["TT_0112"]);
        }

        /// <summary>
        /// Only one mode gets each key: a non-null control mode takes it along with the current
        /// interface mode; otherwise a movement mode takes it; otherwise the interface mode does.
        /// If none is set, the key is ignored.
        /// </summary>
        public void DoKeyDown(object sender, KeyEventArgs e)
        {
            if (CurrentControlMode != null)
                CurrentControlMode.DoKeyDown(e, CurrentInterfaceMode);
            else if (CurrentMovementMode != null)
                CurrentMovementMode.DoKeyDown(e);
            else if (CurrentInterfaceMode != null)
                CurrentInterfaceMode.DoKeyDown(e);
        }

        /// <summary>
        /// Uses the same order as DoKeyDown, so a key's press and release reach the same mode as
        /// long as the modes do not change in between.
        /// </summary>
        public void DoKeyUp(object sender, KeyEventArgs e)
        {
            if (this.CurrentControlMode != null)
                this.CurrentControlMode.DoKeyUp(e, this.CurrentInterfaceMode);
            else if (this.CurrentMovementMode != null)
                this.CurrentMovementMode.DoKeyUp(e);
            else if (this.CurrentInterfaceMode != null)
                this.CurrentInterfaceMode.DoKeyUp(e);
        }

        /// <summary>
        /// Passes SceneType.ORIGINAL, so the main-scene branch of CloseCurrentInterfaceMode runs.
        /// Mode is read from the active mode as the argument is evaluated, before that method
        /// replaces it; for example, an active AddLine mode leads to the AddLine button being
        /// unchecked.
        /// </summary>
        public void UncheckLastInterfaceMode()
        {
            if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.CloseMode(false);
                CloseCurrentInterfaceMode(SceneType.ORIGINAL, this.CurrentInterfaceMode.Mode);
            }
        }

        /// <summary>
        /// Modes in the cross-section scene are closed by SectionView and leave this view's mode
        /// and buttons alone. Every other scene type removes the help panel, closes the current
        /// mode and falls back to pick-point mode. That branch reads CurrentInterfaceMode without a
        /// null check, so it expects a mode to be set.
        /// </summary>
        public void CloseCurrentInterfaceMode(SceneType type, InterfaceModes mode)
        {
            if (type == SceneType.CROSSSECTION)
            {
                if (this.SectionView != null)
                {
                    this.SectionView.CloseCurrentMode(mode);
                }
            }
            else
            {
                // Help panels of interface modes live in tableLayoutPanel1, so the panel of the
                // closing mode is taken out before that mode is replaced.
                if (this.CurrentInterfaceMode.HelpPanel != null)
                    this.tableLayoutPanel1.Controls.Remove(this.CurrentInterfaceMode.HelpPanel);

                this.CurrentInterfaceMode.CloseMode(false);

                // Pick-point mode is the default state after any main-scene mode closes, and it is
                // created on whichever scene GetCurrentScene returns at that moment.
                this.CurrentInterfaceMode = new PrileLin.Modes.PickPointMode(this.GetCurrentScene());
                buttonPickPoint.BELMETOToggleButtonControl.Checked = true;
                // An active movement mode keeps its help text visible; otherwise the help text of
                // the new pick-point mode is shown.
                if (this.CurrentMovementMode != null)
                    Program.MainForm.UpdateHelpText(this.CurrentMovementMode.HelpText);
                else if (this.CurrentInterfaceMode != null)
                    Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
                CheckModeButton(mode, false);
            }
        }

        /// <summary>
        /// Maps a mode to its toolbar toggle and sets the checked state. Modes without a case, and
        /// DeleteLine, change no button.
        /// </summary>
        public void CheckModeButton(InterfaceModes mode, bool isChecked)
        {
            switch (mode)
            {
                case InterfaceModes.AddLine:
                    this.buttonAddLine.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                case InterfaceModes.AddPoint:
                    this.buttonAddPoint.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                case InterfaceModes.DeselectByPolygon:
                    this.buttonDeselectByPolygon.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                case InterfaceModes.LiveSection:
                    this.buttonLiveSection.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                case InterfaceModes.PickPoint:
                    this.buttonPickPoint.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                case InterfaceModes.PointToPoint:
                    this.buttonPointToPoint.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                case InterfaceModes.SelectByPolygon:
                    this.buttonSelectByPolygon.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                case InterfaceModes.DragPoint:
                    this.buttonDragPoint.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                case InterfaceModes.InsertPointOnLine:
                    this.buttonInsertPointOnLine.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                case InterfaceModes.DeletePoint:
                    this.buttonDeletePoint.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.LineToString:
                    this.buttonLineToString.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.SelectWithinClosedLine:
                    this.buttonSelectWithinClosedLine.BELMETOToggleButtonControl.Checked = isChecked;
                    break;
                case InterfaceModes.BreakLine:
                    this.buttonBreakLines.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                case InterfaceModes.DeleteArea:
                    buttonDeleteArea.BELMETOToggleButtonControl.Checked = isChecked;
                    break;

                // DeleteLine has no button in this view, so this case does nothing.
                case InterfaceModes.DeleteLine:
                    break;
            }
        }
    }
}
