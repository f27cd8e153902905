/*
 * Hosts a digital terrain model in a WinForms view that pairs an OpenGL scene (dtmScene) with a
 * points grid, a model tree, a string list and mode toggle buttons. Initialize must run once
 * before use: it shares the scene's GL context with the main form's vertex buffer store, wires the
 * scene's draw and mouse events, and installs PickPointMode as the default interface mode. Three
 * mode slots (control, movement, interface) share the input, and keys go to the first one that is
 * set, in that order. A control mode can ban interface and movement modes, and closing it turns
 * their buttons back on. LoadForegroundModel swaps the scene's model, clears the old selection and
 * sizes the grid to the new point list.
 */
namespace PrileLin.Views
{
    using PrileLin.Controls;
    using PrileLin.Controls.Rendering;
    using PrileLin.Forms;
    using PrileLin.Modes;
    using PrileLin.Services;
    using BELMETO;
    using BELMETO.Models;
    using BELMETO.Models.Rendering;
    using SharpGL;
    using SharpGL.Enumerations;
    using SharpGL.Shaders;
    using SharpGL.VertexBuffers;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Numerics;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public partial class DTMView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IDTMView, IDatasource, IFileControl
    {
        private Triangle lastTriFound = null;
        private bool DontChange;

        private IContainer components;
        /// <summary>
        /// Grid row i shows the foreground model's Points[i]: rows are sized from the point count,
        /// and SelectClosestPoint uses a point's list index as its row index.
        /// </summary>
        private BELMETODataGridView dataGridPoints;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem modelsTitle;
        private BELMETOTreeView ModelsTreeView;
        private BELMETOToolStripToggleButton MenuOpenFile;
        private ToolTip viewTooltip;
        private Panel panelToolBar;
        private BELMETOToggleButton buttonZoomExtents;
        private BELMETOToggleButton buttonExportSelected;
        private BELMETOToggleButton buttonZoomWindow;
        private BELMETOToggleButton buttonRotate;
        private SplitContainer splitContainer3;
        private BELMETOListBox listBoxStringList;
        private BELMETOToggleButton buttonStreetView;
        private BELMETOToggleButton buttonDriveThrough;
        private BELMETOToggleButton buttonCrossingLine;
        private BELMETOToggleButton buttonDeleteSelected;
        private TextBox EntryStringListSearch;
        private Panel panel2;
        private Panel panel3;
        private Label label8;
        private Label label7;
        private Label label9;
        private Panel panel1;
        private PictureBox pictureBox1;
        private SplitContainer splitContainer4;
        private Splitter splitter1;
        private Label foregroundModelLabel;
        private Label label15;
        private CheckedListBox showList;
        private Label label16;
        private CheckedListBox backgroundShowList;
        private ComboBox backgroundModelList;
        /// <summary>
        /// The OpenGL scene holds the foreground model, the background models, the selected points
        /// and the render items. Nearly every view operation reads from or draws through it.
        /// </summary>
        private DTMScene dtmScene;
        private Button moveToForegroundButton;
        private Button openBackgroundButtton;
        private Panel BMColourPanel;
        private Button backgroundModelSettings;
        private Panel BMPanel;
        private ListView BMListView;
        private ColumnHeader ModelName;
        private ColumnHeader ShowPoints;
        private ColumnHeader ShowLines;
        private ColumnHeader ShowTriangles;
        private ColumnHeader ShowSurfaces;
        private ColumnHeader Colour;
        private DataGridViewTextBoxColumn Col3DDist;
        private ListView stringList2;
        private ColumnHeader FeatureName;
        private ColumnHeader numPoints;
        private ColumnHeader FeatureLength;
        private DataGridViewTextBoxColumn colCommand;
        private DataGridViewTextBoxColumn colPtNum;
        private BELMETODataGridViewMaskedTextColumn colHCR;
        private BELMETODataGridViewMaskedTextColumn colVCR;
        private DataGridViewTextBoxColumn colSD;
        private DataGridViewTextBoxColumn colTgtHt;
        private DataGridViewTextBoxColumn colLabel;
        private DataGridViewTextBoxColumn colNotes1;
        private DataGridViewTextBoxColumn colNotes2;
        private DataGridViewTextBoxColumn colX;
        private DataGridViewTextBoxColumn colY;
        private DataGridViewTextBoxColumn colZ;
        private DataGridViewTextBoxColumn ColChainage;
        private DataGridViewTextBoxColumn ColOffset;
        private DataGridViewTextBoxColumn HzRadius;
        private DataGridViewTextBoxColumn ColVertAlignLevel;
        private DataGridViewTextBoxColumn ColHzDist;
        private DataGridViewTextBoxColumn ColHtDiff;
        private DataGridViewTextBoxColumn Col3DVectorDist;
        private DataGridViewTextBoxColumn ColBMEast;
        private DataGridViewTextBoxColumn ColBMNorth;
        private DataGridViewTextBoxColumn ColBMLevel;
        private DataGridViewTextBoxColumn ColHtDiffToBMMod;
        private DataGridViewTextBoxColumn ColBMModelLevel;
        private BELMETOButton SelectRangeButton;
        private BELMETOButton SelectClearButton;
        private BELMETOToggleButton SelectPolyButton;
        private BELMETOToggleButton buttonTriangulate;
        private BELMETOToggleButton QVolButton;
        private BELMETOToggleButton PolyVolButton;
        private BELMETOToggleButton AlignmentButton;
        private BELMETOCheckBox ExactMatchCheck;
        private BELMETOButton calcButton;
        private BELMETOToggleButton PileButton;
        private BELMETOButton TBMButton;
        private Panel panel4;

        /// <summary>
        /// Reports the Win32 error code when wglShareLists fails in Initialize, so the message box
        /// can show why the contexts were not linked.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        private static extern uint GetLastError();
        /// <summary>
        /// Reads straight through to the scene, so the view and the scene can never disagree about
        /// which model is in the foreground.
        /// </summary>
        public Datasource ForegroundModel => this.dtmScene.ForegroundModel;
        public List<(Datasource model, ShowSettings settings)> BackgroundModels => this.dtmScene.BackgroundModels;

        /// <summary>
        /// A null slot means no mode of that kind is active. Key events go to control, then
        /// movement, then interface mode, so a set control mode hides keys from the other two.
        /// </summary>
        public InterfaceMode CurrentInterfaceMode { get; set; }
        public MovementMode CurrentMovementMode { get; set; }
        public ControlMode CurrentControlMode { get; set; }

        private List<object> stringList
        {
            get;
            set;
        }

        /// <summary>
        /// True when the grid panel (Panel2 of splitContainer1) is shown. ToggleEditingTable writes
        /// its argument straight into Panel2Collapsed, so passing true hides the panel and makes
        /// this property read false.
        /// </summary>
        public bool ShowEditingTable
        {
            get { return !this.splitContainer1.Panel2Collapsed; }
        }

        public bool ShowModelInfoWindow
        {
            get { return !this.splitContainer2.Panel2Collapsed; }
        }

        public bool ShowStringList
        {
            get { return !this.splitContainer3.Panel2Collapsed; }
        }

        /// <summary>
        /// Only builds the designer controls. GL context sharing, shaders and event wiring wait for
        /// Initialize.
        /// </summary>
        public DTMView()
        {
            this.InitializeComponent();
           
        }

        /// <summary>
        /// The steps must run in this order. The contexts are shared before the shaders are built,
        /// the events are wired once, and the default mode is installed after CloseFile. Calling
        /// this twice would subscribe each scene event handler twice.
        /// </summary>
        public override void Initialize()
        {
            // First handle is the main form's vertex buffer store context, second is this scene's
            // own context. Once shared, objects such as buffers created in one can be used by the
            // other.
            IntPtr renderContext = Program.MainForm.VertexBufferStore.RenderContextProvider.RenderContextHandle;
            IntPtr renderContext2 = this.dtmScene.OpenGL.RenderContextProvider.RenderContextHandle;
            // Releases whatever context is current on this thread before the share is attempted.
            SharpGL.Win32.wglMakeCurrent(IntPtr.Zero, IntPtr.Zero);
            if (!SharpGL.Win32.wglShareLists(renderContext, renderContext2))
            {
                // On failure the error code is only shown. Initialization carries on, and the
                // scene then works without access to the store's shared objects.
                uint errorCode = GetLastError();
                BELMETOMessageBox.Show("Failed to Link the Render Contexts with error code: " + errorCode);
            }
            this.dtmScene.InitializeShaders(this);

            // Starts with default bounds until a model is loaded. LoadForegroundModel replaces
            // them with the model's own bounds.
            this.dtmScene.InitializeBounds(new Bounds());
            this.dtmScene.OpenGLDraw += this.DTMScene_OpenGLDraw;
            this.dtmScene.MouseMove += this.DTMScene_MouseMove;
            this.dtmScene.MouseWheel += this.DTMScene_MouseWheel;
            this.dtmScene.MouseDown += this.DTMScene_MouseDown;
            this.dtmScene.MouseUp += this.DTMScene_MouseUp;
            //Setup text localization
            this.SetupText();
            //Setup Menu Strip Options
            this.SetupMenu();
            this.SetupGridColumns();
            this.CloseFile();
            // Created after CloseFile, so PickPointMode is the interface mode in effect when
            // Initialize returns.
            this.CurrentInterfaceMode = new PickPointMode(dtmScene);
            

            // Item positions 0 to 6 are mapped to settings by index, so showList must hold at
            // least seven items in exactly this order. SetItemChecked can raise ItemCheck, so any
            // handler on showList runs during these calls.
            this.showList.SetItemChecked(0, ApplicationSettings.DTM.ShowLineFeatures);
            this.showList.SetItemChecked(1, ApplicationSettings.DTM.ShowBreakLines);
            this.showList.SetItemChecked(2, ApplicationSettings.DTM.ShowPoints);
            this.showList.SetItemChecked(3, ApplicationSettings.DTM.ShowContourableTriangles);
            this.showList.SetItemChecked(4, ApplicationSettings.DTM.ShowNonContourableTriangles);
            this.showList.SetItemChecked(5, ApplicationSettings.DTM.ShowSurfaces);
            this.showList.SetItemChecked(6, ApplicationSettings.DTM.ShowString);

            // The model info panel always starts hidden, whatever state it had before.
            this.splitContainer2.Panel2Collapsed = true;

        }

        /// <summary>
        /// Each point column's Tag carries the PointProperties value it shows. Code that has only a
        /// column can then recover which point property to read, write or sort by.
        /// </summary>
        private void SetupGridColumns()
        {
            // point column stuff

            this.colCommand.Tag = PointProperties.Command;
            this.colPtNum.Tag = PointProperties.PtNum;
            this.colHCR.Tag = PointProperties.HCR;
            this.colVCR.Tag = PointProperties.VCR;
            this.colSD.Tag = PointProperties.SD;
            this.colTgtHt.Tag = PointProperties.TgtHt;
            this.colLabel.Tag = PointProperties.Label;
            this.colNotes1.Tag = PointProperties.Notes1;
            this.colNotes2.Tag = PointProperties.Notes2;
            this.colX.Tag = PointProperties.X;
            this.colY.Tag = PointProperties.Y;
            this.colZ.Tag = PointProperties.Z;
            this.ColChainage.Tag = PointProperties.Chainage;
            this.ColOffset.Tag = PointProperties.Offset;
            this.HzRadius.Tag = PointProperties.HzRadius;
            this.ColVertAlignLevel.Tag = PointProperties.VertAlignLevel;
            this.ColHzDist.Tag = PointProperties.HzDistToBMPoint;
            this.ColHtDiff.Tag = PointProperties.HtDiffToBMPoint;
            this.Col3DVectorDist.Tag = PointProperties.ThreeDDistToBMPoint;
            this.ColHtDiffToBMMod.Tag = PointProperties.HtDiffBMModel;
            this.ColBMModelLevel.Tag = PointProperties.BMModelLevel;
            this.ColBMEast.Tag = PointProperties.EastBMPoint;
            this.ColBMNorth.Tag = PointProperties.NorthBMPoint;
            this.ColBMLevel.Tag = PointProperties.LevelBMPoint;
            
        }

        /// <summary>
        /// The handler is removed before it is added, so calling SetupMenu again still leaves
        /// exactly one Click subscription. With CheckOnClick false, the open-file button does not
        /// stay pressed after a click.
        /// </summary>
        public void SetupMenu()
        {
            this.MenuOpenFile.BELMETOToggleButtonControl.Image = Properties.Resources.Folder.ToBitmap();
            this.MenuOpenFile.BELMETOToggleButtonControl.Click -= this.MenuOpenFile_Click;
            this.MenuOpenFile.BELMETOToggleButtonControl.Click += this.MenuOpenFile_Click;
            this.MenuOpenFile.BELMETOToggleButtonControl.CheckOnClick = false;
            this.viewTooltip.SetToolTip(this.MenuOpenFile.BELMETOToggleButtonControl, Program.Language["TT_0115"]);
        }

        /// <summary>
        /// Header texts come from Program.Language by key. Both Notes headers use the same entry
        /// (RF_0005) followed by a space and 1 or 2. The BM and distance columns get no header text
        /// here.
        /// </summary>
        public void SetupText()
        {
            this.colCommand.HeaderText = Program.Language["DM_0012"];
            this.colPtNum.HeaderText = Program.Language["DM_0013"];
            this.colHCR.HeaderText = Program.Language["DM_0014"];
            this.colVCR.HeaderText = Program.Language["DM_0015"];
            this.colSD.HeaderText = Program.Language["DM_0016"];
            this.colTgtHt.HeaderText = Program.Language["DM_0017"];
            this.colLabel.HeaderText = Program.Language["DM_0018"];
            this.colNotes1.HeaderText = string.Format("{0} {1}", Program.Language["RF_0005"], 1);
            this.colNotes2.HeaderText = string.Format("{0} {1}", Program.Language["RF_0005"], 2);
            this.colX.HeaderText = Program.Language["AI_0001"];
            this.colY.HeaderText = Program.Language["AI_0002"];
            this.colZ.HeaderText = Program.Language["AI_0003"];
            this.ColChainage.HeaderText = Program.Language["CO_CHAINAGE"];
            this.ColOffset.HeaderText = Program.Language["CO_OFFSET"];

            this.panel1.BackColor = Color.FromArgb(59, 68, 83);
            this.panel2.BackColor = Color.FromArgb(99, 185, 77);
            this.panel3.BackColor = Color.FromArgb(99, 185, 77);

            this.viewTooltip.SetToolTip(this.buttonZoomWindow, Program.Language["TT_0002"]);
            this.viewTooltip.SetToolTip(this.buttonZoomExtents, Program.Language["TT_0004"]);
            this.viewTooltip.SetToolTip(this.buttonRotate, Program.Language["TT_0006"]);
            this.viewTooltip.SetToolTip(this.buttonStreetView, Program.Language["TT_0020"]);
            this.viewTooltip.SetToolTip(this.buttonDriveThrough, Program.Language["TT_0019"]);
            this.viewTooltip.SetToolTip(this.buttonTriangulate, Program.Language["TT_0116"]);
            this.viewTooltip.SetToolTip(this.SelectPolyButton, Program.Language["TT_0015"]);
            this.viewTooltip.SetToolTip(this.buttonExportSelected, Program.Language["TT_0117"]);
            this.viewTooltip.SetToolTip(this.buttonDeleteSelected, Program.Language["TT_0118"]);
            this.viewTooltip.SetToolTip(this.buttonCrossingLine, Program.Language["TT_0119"]);
        }

        /// <summary>
        /// Each key goes to at most one mode, chosen by priority. The control mode is also handed
        /// the current interface mode alongside the key.
        /// </summary>
        public void DoKeyDown(object sender, KeyEventArgs e)
        {
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoKeyDown(e, this.CurrentInterfaceMode);
            }
            else if (this.CurrentMovementMode != null)
            {
                this.CurrentMovementMode.DoKeyDown(e);
            }
            else if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.DoKeyDown(e);
            }
        }

        /// <summary>
        /// Uses the same priority as DoKeyDown. If the active modes change between press and
        /// release, the key-up can reach a different mode than the key-down did.
        /// </summary>
        public void DoKeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.DoKeyUp(e, this.CurrentInterfaceMode);
            }
            else if (this.CurrentMovementMode != null)
            {
                this.CurrentMovementMode.DoKeyUp(e);
            }
            else if (this.CurrentInterfaceMode != null)
            {
                this.CurrentInterfaceMode.DoKeyUp(e);
            }
        }

        /// <summary>
        /// Does nothing when no interface mode is set. Otherwise it closes the current one, which
        /// leaves PickPointMode in its place.
        /// </summary>
        public void UncheckLastInterfaceMode()
        {
            if (this.CurrentInterfaceMode != null)
            {
                this.CloseCurrentInterfaceMode(SceneType.ORIGINAL, this.CurrentInterfaceMode.Mode);
            }
        }

        /// <summary>
        /// Unchecks the button of the mode passed in, which may differ from the current one, then
        /// closes the current mode and replaces it with a fresh PickPointMode. The interface slot
        /// is therefore never null afterwards, even when PickPointMode was already active.
        /// </summary>
        public void CloseCurrentInterfaceMode(SceneType type, InterfaceModes mode)
        {
            this.CheckModeButton(mode, false);
            this.CurrentInterfaceMode?.CloseMode(false);
            this.CurrentInterfaceMode = new PickPointMode(this.dtmScene);
            // Help text is refreshed from the movement mode first, then the control mode. If
            // neither is set, the help text is left as it was.
            if (this.CurrentMovementMode != null)
            {
                Program.MainForm.UpdateHelpText(this.CurrentMovementMode.HelpText);
            }
            else if (this.CurrentControlMode != null)
            {
                Program.MainForm.UpdateHelpText(this.CurrentControlMode.HelpText);
            }
        }

        /// <summary>
        /// Only three interface modes have buttons. Any other mode leaves every button unchanged.
        /// </summary>
        public void CheckModeButton(InterfaceModes mode, bool isChecked)
        {
            switch (mode)
            {
                case InterfaceModes.SelectByPolygon:
                    this.SelectPolyButton.Checked = isChecked;
                    break;
                case InterfaceModes.CrossingLine:
                    this.buttonCrossingLine.Checked = isChecked;
                    break;
                case InterfaceModes.VolumeByPolygon:
                    this.PolyVolButton.Checked = isChecked;
                    break;
            }
        }

        /// <summary>
        /// Only SelectByPolygon and CrossingLine are handled here. Every other interface mode,
        /// VolumeByPolygon included, leaves all buttons as they are.
        /// </summary>
        public void EnableDisableButton(InterfaceModes mode, bool enabled)
        {
            switch (mode)
            {
                case InterfaceModes.SelectByPolygon:
                    this.SelectPolyButton.Enabled = enabled;
                    break;
                case InterfaceModes.CrossingLine:
                    this.buttonCrossingLine.Enabled = enabled;
                    break;

            }
        }

        /// <summary>
        /// Pass newMovement true when another movement mode is about to take over. Then only the
        /// button is unchecked, and the current mode stays set for the caller to replace.
        /// </summary>
        public void UncheckLastMovementMode(bool newMovement = false)
        {
            this.CloseCurrentMovementMode(SceneType.ORIGINAL, newMovement);
        }

        /// <summary>
        /// Returns early when no movement mode is set. When newMovement is false, the help text is
        /// taken from the interface mode, or PickPointMode is created if there is none (and the
        /// help text is not touched), and only then is the mode closed and cleared.
        /// </summary>
        public void CloseCurrentMovementMode(SceneType type, bool newMovement = false)
        {
            if (this.CurrentMovementMode == null)
            {
                return;
            }

            this.CheckModeButton(this.CurrentMovementMode.Mode, false);
            if (!newMovement)
            {
                if (this.CurrentInterfaceMode != null)
                {
                    Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
                }
                else
                {
                    this.CurrentInterfaceMode = new PickPointMode(this.dtmScene);
                }
                this.CurrentMovementMode.CloseMode(false);
                this.CurrentMovementMode = null;
            }
        }

        /// <summary>
        /// Rotate resets the scene's zoom both when its button is checked and when it is unchecked.
        /// ZoomWindow only toggles its button.
        /// </summary>
        public void CheckModeButton(MovementModes mode, bool isChecked)
        {
            switch (mode)
            {
                case MovementModes.ZoomWindow:
                    this.buttonZoomWindow.Checked = isChecked;
                    break;
                case MovementModes.Rotate:
                    this.buttonRotate.Checked = isChecked;
                    this.dtmScene.ResetZoom(false, false);
                    break;
            }
        }

        public void EnableDisableButton(MovementModes mode, bool enabled)
        {
            switch (mode)
            {
                case MovementModes.ZoomWindow:
                    this.buttonZoomWindow.Enabled = enabled;
                    break;
                case MovementModes.Rotate:
                    this.buttonRotate.Enabled = enabled;
                    break;
            }
        }

        public void UncheckLastControlMode()
        {
            if (this.CurrentControlMode != null)
            {
                this.CloseCurrentControlMode(SceneType.ORIGINAL, this.CurrentControlMode.Mode);
            }
        }

        /// <summary>
        /// A CROSSSECTION request returns at once and leaves the control mode active. Otherwise the
        /// mode is closed with the current interface mode, and the buttons of every mode it bans
        /// are re-enabled, as far as EnableDisableButton handles them. The slot is then cleared,
        /// and the button for the given mode is unchecked last.
        /// </summary>
        public void CloseCurrentControlMode(SceneType type, ControlModes mode)
        {
            if (type == SceneType.CROSSSECTION)
            {
                return;
            }
            if (this.CurrentControlMode != null)
            {
                this.CurrentControlMode.CloseMode(this.CurrentInterfaceMode, false);
                foreach (var m in this.CurrentControlMode.BannedInterfaceModes)
                {
                    this.EnableDisableButton(m, true);
                }
                foreach (var mo in this.CurrentControlMode.BannedMovementModes)
                {
                    this.EnableDisableButton(mo, true);
                }
            }

            this.CurrentControlMode = null;
            // Unlike interface-mode closing, the movement mode's help text is preferred here, and
            // the interface mode's is used only if no movement mode is set.
            if (this.CurrentMovementMode != null)
            {
                Program.MainForm.UpdateHelpText(this.CurrentMovementMode.HelpText);
            }
            else if (this.CurrentInterfaceMode != null)
            {
                Program.MainForm.UpdateHelpText(this.CurrentInterfaceMode.HelpText);
            }
            this.CheckModeButton(mode, false);
        }

        public void CheckModeButton(ControlModes mode, bool isChecked)
        {
            switch (mode)
            {
                case ControlModes.DriveThrough:
                    this.buttonDriveThrough.Checked = isChecked;
                    break;
                case ControlModes.StreetView:
                    this.buttonStreetView.Checked = isChecked;
                    break;
            }
        }

        public void EnableDisableButton(ControlModes mode, bool enabled)
        {
            switch (mode)
            {
                case ControlModes.DriveThrough:
                    this.buttonDriveThrough.Enabled = enabled;
                    break;
                case ControlModes.StreetView:
                    this.buttonStreetView.Enabled = enabled;
                    break;
            }
        }

        /// <summary>
        /// True when no control mode is active or the mode is not in its banned list. For example,
        /// if the active control mode lists SelectByPolygon in BannedInterfaceModes, this returns
        /// false for SelectByPolygon.
        /// </summary>
        public bool CanActivateMode(InterfaceModes mode)
        {
            if (this.CurrentControlMode == null) { return true; }
            if (this.CurrentControlMode.BannedInterfaceModes.Contains(mode))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same rule for movement modes, checked against BannedMovementModes.
        /// </summary>
        public bool CanActivateMode(MovementModes mode)
        {
            if (this.CurrentControlMode == null) { return true; }
            if (this.CurrentControlMode.BannedMovementModes.Contains(mode))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only repaints the grid; the row count stays the same. Use it when point values change,
        /// and reset RowCount when the number of points changes.
        /// </summary>
        public void UpdateGrid()
        {
            this.dataGridPoints.Invalidate();
        }

        public void SortGrid(PointProperties property)
        {
            // Without a foreground model, nothing is sorted or repainted.
            if (this.dtmScene.ForegroundModel != null)
            {
                // Sorts the model's own point list: the sorted list becomes the point list. The
                // grid reads its rows from that list, and its edits change the point of the row
                // they are made in, so repainting is enough and the row count does not change.
                this.dtmScene.ForegroundModel.SortPoints(property);
                this.dtmScene.ForegroundModel.Points = this.dtmScene.ForegroundModel.SortedPoints;
                this.dataGridPoints.Invalidate();
            }
        }



        /// <summary>
        /// A missing model and an empty point list both show the same warning. Count can only be
        /// zero here, since the check is Count &lt;= 0.
        /// </summary>
        public void ExportGPF()
        {
            if (this.dtmScene.ForegroundModel == null || this.dtmScene.ForegroundModel.Points.Count <= 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            GeometryExtensionMethods.ExportToGPF(this.dtmScene.ForegroundModel);
        }

        /// <summary>
        /// The start folder is the export path if it exists, else the project path, else the
        /// dialog's default. The file is passed on with FileTypes.All, so the file controller works
        /// out the format, not the filter.
        /// </summary>
        public void ImportLandXML()
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Multiselect = false;
            dialog.Title = Program.Language["MB_0117"];
            dialog.Filter = "LandXML Files (*.xml;) | *.xml;";
            if (ApplicationSettings.Window.ExportPath != null && System.IO.Directory.Exists(ApplicationSettings.Window.ExportPath))
            {
                dialog.InitialDirectory = ApplicationSettings.Window.ExportPath;
            }
            else if (ApplicationSettings.Window.ProjectPath != null && System.IO.Directory.Exists(ApplicationSettings.Window.ProjectPath))
            {
                dialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Program.FileController.FileOpen(this, FileTypes.All, dialog.FileName);
            }
        }

        /// <summary>
        /// Same flow as ImportLandXML; only the title and the filter differ.
        /// </summary>
        public void ImportSHP()
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Multiselect = false;
            dialog.Title = Program.Language["MB_0117"];
            dialog.Filter = "ESRI Shape Files (*.shp;) | *.shp;";
            if (ApplicationSettings.Window.ExportPath != null && System.IO.Directory.Exists(ApplicationSettings.Window.ExportPath))
            {
                dialog.InitialDirectory = ApplicationSettings.Window.ExportPath;
            }
            else if (ApplicationSettings.Window.ProjectPath != null && System.IO.Directory.Exists(ApplicationSettings.Window.ProjectPath))
            {
                dialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Program.FileController.FileOpen(this, FileTypes.All, dialog.FileName);
            }
        }

        /// <summary>
        /// Same flow as the other import methods, with a fixed English title and a .txt filter.
        /// </summary>
        public void ImportGENIO()
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            dialog.Multiselect = false;
            dialog.Title = "Import MX GENIO";
            dialog.Filter = "MX GENIO Files (*.txt;) | *.txt;";
            if (ApplicationSettings.Window.ExportPath != null && System.IO.Directory.Exists(ApplicationSettings.Window.ExportPath))
            {
                dialog.InitialDirectory = ApplicationSettings.Window.ExportPath;
            }
            else if (ApplicationSettings.Window.ProjectPath != null && System.IO.Directory.Exists(ApplicationSettings.Window.ProjectPath))
            {
                dialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Program.FileController.FileOpen(this, FileTypes.All, dialog.FileName);
            }
        }

        public void ToggleEditingTable(bool show)
        {
            this.splitContainer1.Panel2Collapsed = show;
        }

        public void ToggleModelInfoWindow(bool show)
        {
            this.splitContainer2.Panel2Collapsed = show;
        }

        /// <summary>
        /// Clears the selection before the panel changes, so no string stays selected when the list
        /// is hidden or shown again. Setting SelectedIndex to -1 raises SelectedIndexChanged if an
        /// item was selected.
        /// </summary>
        public void ToggleStringList(bool show)
        {
            this.listBoxStringList.SelectedIndex = -1;
            this.splitContainer3.Panel2Collapsed = show;
        }

        /// <summary>
        /// Needs more than one point, so a model with a single point never gets an indicator. In 2D
        /// the click becomes a world point; in 3D it becomes a ray, and the model picks the closest
        /// point to it.
        /// </summary>
        public void SelectClosestPoint(MouseEventArgs e)
        {
            if (this.dtmScene.ForegroundModel != null && this.dtmScene.ForegroundModel.Points.Count > 1)
            {
                DTMPoint pt = null;
                if (this.dtmScene.Is2D)
                {
                    pt = this.dtmScene.ForegroundModel.GetClosestPoint(this.dtmScene.GetPointFromScreenPoint(e.X, e.Y));
                }
                else
                {
                    pt = this.dtmScene.ForegroundModel.GetClosestPoint(this.dtmScene.GetRayFromScreenPoint(e.X, e.Y));
                }
                if (pt != null)
                {
                    // X and Y are shifted by the model offset before the cast to float; Z is not.
                    // A float near 500000 can only step in 0.03125 units. For example, the point
                    // (500123.4, 180456.7, 12.3) with offset (500000, 180000) is drawn at (123.4,
                    // 456.7, 12.3) and keeps its decimals.
                    float[] verts = {
                        (float)(pt.X - this.dtmScene.ForegroundModel.ModelOffset.X),
                        (float)(pt.Y - this.dtmScene.ForegroundModel.ModelOffset.Y),
                        (float)pt.Z };
                    this.dtmScene.LoadRenderItem(RenderItemType.PointIndicator, 1, verts);
                    this.dtmScene.DoRender();
                    // The row index is the point's position in Points, which matches the grid row.
                    // If selecting or scrolling fails, for example because the index is -1, the
                    // exception is swallowed and the indicator stays drawn.
                    int rI = this.dtmScene.ForegroundModel.Points.IndexOf(pt);
                    try
                    {
                        this.dataGridPoints.ClearSelection();
                        this.dataGridPoints.Rows[rI].Selected = true;
                        this.dataGridPoints.FirstDisplayedScrollingRowIndex = rI;
                    }
                    catch
                    {

                    }
                }
                else
                {
                    // No closest point was found, so the previous indicator is removed instead.
                    this.dtmScene.UnloadRenderItem(RenderItemType.PointIndicator);
                    this.dtmScene.DoRender();
                }
            }
        }

        /// <summary>
        /// Any datasource that is not a DTM is ignored, and the current model stays. The wait
        /// cursor is set only after this check and restored at the end.
        /// </summary>
        public void LoadForegroundModel(Datasource model)
        {
            // set point columns visibility based on data type (hide unwanted)
            if (!(model is DTM dtm))
            {
                return;
            }

            Program.MainForm.Cursor = Cursors.WaitCursor;
            
            bool showPointColumns = false;

            // The raw observation columns are shown as soon as any point is neither a FalsePoint
            // nor a Coordinate. The loop stops at the first such point, and an empty model leaves
            // them hidden.
            foreach (DTMPoint p in dtm.Points)
            {
                if (p.Type != PointType.FalsePoint && p.Type != PointType.Coordinate)
                {
                    showPointColumns = true;
                    break;
                }
            }

            // set up view ---------------------------
            Program.MainForm.SetupTitle(model.FilePath);
            // The grid has no rows while the model is swapped. It is sized to the new model's
            // points near the end.
            this.dataGridPoints.RowCount = 0;
            
            // column visibility

            this.colCommand.Visible = showPointColumns;
            this.colHCR.Visible = showPointColumns;
            this.colVCR.Visible = showPointColumns;
            this.colSD.Visible = showPointColumns;
            this.colTgtHt.Visible = showPointColumns;


            // Uses the parent control's caption for the model name, so the view must already be
            // placed in a parent.
            this.Parent.Text = dtm.Name;
            // Bounds are set from the new model before it replaces the old one in the scene.
            this.dtmScene.InitializeBounds(dtm.Bounds);

            var oldModel = this.dtmScene.ForegroundModel;
            this.dtmScene.UnloadModelFromScene(oldModel);
            this.dtmScene.ForegroundModel = dtm;
            // Selected points belong to the old model. Clearing the list, starting an empty one
            // and unloading its render item stops them from showing up on the new model.
            this.dtmScene.SelectedPointsList?.Clear();
            this.dtmScene.SelectedPointsList = new HashSet<DTMPoint>();
            this.dtmScene.UnloadRenderItem(RenderItemType.SelectedPoints);
            this.dtmScene.DoRender();
            // The old model is dropped from the file controller only after the new one is in the
            // scene and the selection has been reset.
            if (oldModel != null)
            {
                Program.FileController.RemoveFile(oldModel);
            }
            // One row per point, so row i reads Points[i] of the new model.
            this.dataGridPoints.RowCount = this.dtmScene.ForegroundModel.Points.Count;
            this.UpdateModelTree();
            this.UpdateStringList(false);
            // Forces a collection now that the scene, the selection and the file controller no
            // longer reference the old model.
            GC.Collect();
            Program.MainForm.Cursor = Cursors.Default;
        }
    }
}
