/*
 * Hosts one View inside a panel, sends the menu strips' commands to that view, and keeps the
 * status bar, the alignment combos and the window title in step with application state. The
 * constructor parents the view, then SetupText writes the localized captions and SetupMenu picks
 * the visible strip from the interfaces the view implements. Most menu handlers forward to
 * CurrentView, either as a toolbar Action or through an interface cast that does nothing when the
 * view lacks that interface. Most status and combo setters marshal onto the UI thread with Invoke,
 * so worker threads may call them. Both alignment combos share one SelectedIndexChanged handler
 * that loads an alignment file into Program.FileController, and every change the code makes to a
 * combo's items or selection detaches that handler first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Forms.Tunnel;
using PrileLin.Properties;
using PrileLin.Services;
using Action = PrileLin.Services.Action;
using MouseButtons = System.Windows.Forms.MouseButtons;
using SystemColors = System.Drawing.SystemColors;
using ToolStripItemDisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle;
using BELMETO.Models;

namespace PrileLin.Views
{
    /// <summary>
    /// Main window that hosts a single View in ViewPanel and shows one of two menu strips, MenuPC
    /// or MenuDTM, chosen by the interfaces the view implements. Status bar updates can come from
    /// any thread, because each public status method marshals itself onto the UI thread.
    /// </summary>
    public class ViewContainer : Form, ISetup
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Not docked: it is anchored to the bottom, left and right at y 420 of a 450-high client
        /// area. It therefore keeps its place along the bottom edge when the form is resized, and
        /// ViewPanel's bottom edge at 420 meets it exactly.
        /// </summary>
        private StatusStrip StatusMain;
        private ToolStripMenuItem MenuPCFile;
        private ToolStripMenuItem MenuPCNew;
        private ToolStripMenuItem MenuPCOpen;
        private ToolStripMenuItem MenuPCSave;
        /// <summary>
        /// Starts with no items. The File menu's opening handler adds a placeholder, and
        /// SetupRecents replaces it with the stored paths when the submenu opens.
        /// </summary>
        private ToolStripMenuItem MenuPCRecent;
        private ToolStripMenuItem MenuPCClose;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem MenuPCImport;
        private ToolStripMenuItem MenuPCImportPointCloud;
        private ToolStripMenuItem MenuPCMerge;
        private ToolStripMenuItem MenuPCMergePointCloud;
        private ToolStripMenuItem MenuPCExport;
        private ToolStripMenuItem MenuPCExportGPF;
        private ToolStripMenuItem MenuPCExportGeoRefImage;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem MenuPCLoadUserData;
        private ToolStripMenuItem MenuPCClearUserData;
        private ToolStripMenuItem MenuPCSaveUserData;
        private ToolStripMenuItem MenuPCSaveUserDataAs;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem MenuPCExit;
        private ToolStripMenuItem MenuPCEdit;
        private ToolStripMenuItem MenuPCSelect;
        private ToolStripMenuItem MenuPCSelectAll;
        private ToolStripMenuItem MenuPCDeselectAll;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem MenuPCSelectPoint;
        private ToolStripMenuItem MenuPCSelectByPolygon;
        private ToolStripMenuItem MenuPCDeselectByPolygon;
        private ToolStripMenuItem MenuPCFilter;
        private ToolStripMenuItem MenuPCAddFilter;
        private ToolStripMenuItem MenuPCRemoveFilter;
        private ToolStripMenuItem MenuPCPoints;
        private ToolStripMenuItem MenuPCAddPoint;
        private ToolStripMenuItem MenuPCDragPoints;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem MenuPCRemoveAllPoints;
        private ToolStripMenuItem MenuPCDeletePoint;
        private ToolStripMenuItem MenuPCLines;
        private ToolStripMenuItem MenuPCAddLine;
        private ToolStripMenuItem MenuPCInsertPointOnLine;
        private ToolStripMenuItem MenuPCDragLinePoints;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem MenuPCRemoveAllLines;
        private ToolStripMenuItem MenuPCDeleteLinePoint;
        private ToolStripMenuItem MenuPCDeleteLine;
        private ToolStripMenuItem MenuPCDisplay;
        private ToolStripMenuItem MenuPCRedraw;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem MenuPCZoomWindow;
        private ToolStripMenuItem MenuPCZoomRealTime;
        private ToolStripMenuItem MenuPCZoomExtents;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem MenuPCPan;
        private ToolStripMenuItem MenuPCRotate;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem MenuPCCenterOnChainageAndOffset;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem MenuPCFeatureFile;
        private ToolStripMenuItem MenuPCView;
        private ToolStripMenuItem MenuPCOriginalScene;
        private ToolStripMenuItem MenuPCOriLines;
        private ToolStripMenuItem MenuPCOriPoints;
        private ToolStripMenuItem MenuPCOriPointCloud;
        private ToolStripMenuItem MenuPCOriString;
        private ToolStripMenuItem MenuPCOriSelection;
        private ToolStripMenuItem MenuPCOriDeselection;
        private ToolStripMenuItem MenuPCOriShape;
        private ToolStripMenuItem MenuPCOriSection;
        private ToolStripMenuItem MenuPCSelectionScene;
        private ToolStripMenuItem MenuPCSelLines;
        private ToolStripMenuItem MenuPCSelPoints;
        private ToolStripMenuItem MenuPCSelPointCloud;
        private ToolStripMenuItem MenuPCSelString;
        private ToolStripMenuItem MenuPCSelSelection;
        private ToolStripMenuItem MenuPCSelDeselection;
        private ToolStripMenuItem MenuPCSelShape;
        private ToolStripMenuItem MenuPCSelSection;
        private ToolStripMenuItem MenuPCModel;
        private ToolStripMenuItem MenuPCTakeSections;
        /// <summary>
        /// Its visibility is set on every SetupMenu call from Program.GetTunnel(), so it cannot be
        /// shown or hidden permanently from the designer.
        /// </summary>
        private ToolStripMenuItem MenuPCTunnel;
        private ToolStripMenuItem MenuPCTunnelSettings;
        private ToolStripMenuItem MenuPCEditShapes;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripMenuItem MenuPCChainages;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripMenuItem MenuPCPrintSection;
        private ToolStripMenuItem MenuPCExportTunnel;
        private ToolStripMenuItem MenuPCPrintOverbreak;
        private ToolStripMenuItem MenuPCPrintDepartures;
        private ToolStripMenuItem MenuPCSettings;
        private ToolStripMenuItem MenuPCOptions;
        private ToolStripMenuItem MenuPCHelp;
        private ToolStripMenuItem MenuPCContents;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem MenuPCShowFolder;
        private ToolStripMenuItem MenuPCInstallationFolder;
        private ToolStripMenuItem MenuPCProjectFolder;
        private ToolStripMenuItem MenuPCSupportFolder;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripMenuItem MenuPCAbout;

        private ToolStripMenuItem MenuDTMFile;
        private ToolStripMenuItem MenuDTMNew;
        private ToolStripMenuItem MenuDTMOpen;
        private ToolStripMenuItem MenuDTMSave;
        private ToolStripMenuItem MenuDTMSaveAs;
        private ToolStripMenuItem MenuDTMRecent;
        private ToolStripMenuItem MenuDTMClose;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem MenuDTMImport;
        private ToolStripMenuItem MenuDTMImportLandXML;
        private ToolStripMenuItem MenuDTMExport;
        private ToolStripMenuItem MenuDTMExportLandXML;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem MenuDTMExit;
        private ToolStripMenuItem MenuDTMEdit;
        private ToolStripMenuItem MenuDTMSelect;
        private ToolStripMenuItem MenuDTMSelectAll;
        private ToolStripMenuItem MenuDTMDeselectAll;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem MenuDTMSelectByPolygon;
        private ToolStripMenuItem MenuDTMDisplay;
        private ToolStripMenuItem MenuDTMRedraw;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem MenuDTMZoomExtents;
        private ToolStripMenuItem MenuDTMView;
        private ToolStripMenuItem MenuDTMEditingTable;
        private ToolStripMenuItem MenuDTMModelInfoWindow;
        private ToolStripMenuItem MenuDTMHelp;
        private ToolStripMenuItem MenuDTMContents;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripMenuItem MenuDTMShowFolder;
        private ToolStripMenuItem MenuDTMInstallationFolder;
        private ToolStripMenuItem MenuDTMProjectFolder;
        private ToolStripMenuItem MenuDTMSupportFolder;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem MenuDTMAbout;
        private ToolStripStatusLabel StatusWarningImage;
        /// <summary>
        /// Receives help text through UpdateHelpText. Spring lets it take whatever width the
        /// fixed-size labels and the progress bar leave on the strip.
        /// </summary>
        private ToolStripStatusLabel StatusWarningLabel;
        /// <summary>
        /// Written by both UpdateChOffset overloads. The designer text is only seen until the first
        /// update replaces it.
        /// </summary>
        private ToolStripStatusLabel StatusChOff;
        /// <summary>
        /// Written only by the string UpdateCoords overload. The numeric overload and both chainage
        /// methods build their text and then funnel it through that overload.
        /// </summary>
        private ToolStripStatusLabel StatusEastNorth;
        /// <summary>
        /// Set by StartProgressBar and by the UpdateProgressBar overload that takes a message, and
        /// cleared to an empty string by EndProgressBar.
        /// </summary>
        private ToolStripStatusLabel StatusProgressLabel;
        /// <summary>
        /// Hidden until StartProgressBar shows it and hidden again by EndProgressBar. Its range is
        /// 0 to 100, the default bounds, with Maximum set to 100 again by the determinate start.
        /// </summary>
        private ToolStripProgressBar StatusProgressBar;

        /// <summary>
        /// The Open submenus on both strips have the same two items, and their handlers call the
        /// same FileOpenDTM and FileOpenPointCloud methods, so both strips open files in the same
        /// way.
        /// </summary>
        private ToolStripMenuItem MenuPCOpenDTM;
        private ToolStripMenuItem MenuPCOpenPC;
        private ToolStripMenuItem MenuDTMOpenDTM;
        private ToolStripMenuItem MenuDTMOpenPC;
        private ToolStripMenuItem MenuDTMLoad;
        private ToolStripMenuItem MenuDTMLoadBackgroundModel;
        private ToolStripMenuItem MenuPCLoad;
        private ToolStripMenuItem MenuPCLoadBackgroundModel;
        private ToolStripMenuItem MenuDTMSettings;
        private ToolStripMenuItem MenuDTMOptions;

        /// <summary>
        /// The view is added here as a child that fills the panel. The panel is anchored on all
        /// four sides, so the view follows the form when it is resized.
        /// </summary>
        internal Panel ViewPanel;
        internal BELMETOTabControl TabControlMain;
        /// <summary>
        /// Internal, so other classes can reach these combos. UpdateAlignmentString keeps both of
        /// them on the same name, while GetAlignments rebuilds only the combo whose drop-down
        /// opened, so their item lists can differ until each has been opened.
        /// </summary>
        internal ToolStripComboBox MenuDTMComboString;
        internal ToolStripComboBox MenuPCComboString;
        /// <summary>
        /// SetupMenu makes one of these two strips visible and hides the other for a null,
        /// point-cloud or DTM view. The PC strip is also the form's MainMenuStrip.
        /// </summary>
        internal MenuStrip MenuPC;
        internal MenuStrip MenuDTM;
        private ToolStripMenuItem MenuDTMImportPointCloud;
        private ToolStripMenuItem MenuPCImportLandXML;
        private ToolStripMenuItem MenuPCImportGENIO;
        private ToolStripMenuItem MenuDTMImportGENIO;
        private ToolStripMenuItem MenuDTMStringList;
        private ToolStripMenuItem eSRIShapeToolStripMenuItem;
        private ToolStripMenuItem MenuTBMContol;

        #region // Properties.

        /// <summary>
        /// A plain auto-property. Assigning it after construction neither places the view in
        /// ViewPanel nor reruns SetupMenu. Every menu handler reads it at click time, so a new
        /// value takes effect on the next command.
        /// </summary>
        public virtual View CurrentView { get; set; }

        #endregion

        #region // Constructors.

        /// <summary>
        /// With no view, SetupMenu shows the DTM menu and hides the point-cloud one.
        /// </summary>
        public ViewContainer()
        {
            // Creates every menu item, the status strip and the panels. SetupText and SetupMenu
            // write to these fields, so this call must come first.
            InitializeComponent();

            // With no view set, SetupText only writes this window's captions and seeds both
            // combos.
            SetupText();
            SetupMenu();
        }

        /// <summary>
        /// The back-reference and docking are set before the view is added to ViewPanel, so the
        /// view fills the panel as soon as it is parented.
        /// </summary>
        public ViewContainer(View view) : base()
        {
            // Runs before anything else so that ViewPanel and both strips exist when the view is
            // attached and the labels are inserted.
            InitializeComponent();

            CurrentView = view;
            // Gives the view a reference back to this window before it is parented.
            CurrentView.ViewContainer = this;
            CurrentView.Dock = DockStyle.Fill;
            ViewPanel.Controls.Add(CurrentView);

            // Count - 1 inserts just before the last item, which is the alignment combo added last
            // in InitializeComponent. The localized label therefore sits immediately left of the
            // combo on both strips.
            this.MenuDTM.Items.Insert(this.MenuDTM.Items.Count - 1, new ToolStripLabel(Program.Language["MW_0043"] + ":") { Padding = new Padding(12, 12, 0, 0) });
            // The label text is read once here from MW_0043. SetupText does not rewrite these two
            // labels, and the default constructor adds none.
            this.MenuPC.Items.Insert(this.MenuPC.Items.Count - 1, new ToolStripLabel(Program.Language["MW_0043"] + ":") { Padding = new Padding(12, 12, 0, 0) });

            // Captions are applied after the labels are inserted. SetupText addresses items by
            // field rather than by index, so the inserted labels do not shift anything it writes.
            SetupText();
            // CurrentView is set by now, so the strip is chosen from the view's interfaces rather
            // than from the null branch.
            SetupMenu();
        }

        #endregion

        #region // Size text and positions.

        /// <summary>
        /// Writes every localized caption on both strips from Program.Language, so it can run again
        /// after a language change, as UpdateDefaultDisplaySettings does. Format names such as
        /// LandXML and GPF are fixed strings that are not localized. Several items on one strip
        /// share a key, for example the Lines and Points captions in both scene submenus.
        /// </summary>
        public void SetupText()
        {
            MenuPCFile.Text = Program.Language["MN_FILE"];
            MenuPCNew.Text = Program.Language["MW_0002"];
            MenuPCOpen.Text = Program.Language["MW_0003"];
            MenuPCOpenDTM.Text = Program.Language["MW_0074"];
            MenuPCOpenPC.Text = Program.Language["MW_0042"];
            MenuPCLoad.Text = Program.Language["MB_LOAD"];
            MenuPCLoadBackgroundModel.Text = Program.Language["DM_0020"];
            MenuPCSave.Text = Program.Language["MB_SAVE"];
            MenuPCRecent.Text = Program.Language["MW_0004"];
            MenuPCClose.Text = Program.Language["MW_0005"];
            MenuPCImport.Text = Program.Language["MW_0006"];
            MenuPCImportLandXML.Text = "LandXML";
            MenuPCImportPointCloud.Text = Program.Language["MW_0042"];
            MenuPCMerge.Text = Program.Language["MB_MERGE"];
            MenuPCMergePointCloud.Text = Program.Language["MW_0042"];
            MenuPCExport.Text = Program.Language["MW_0008"];
            MenuPCExportGPF.Text = "GPF";
            MenuPCExportGeoRefImage.Text = Program.Language["MW_0007"];
            MenuPCLoadUserData.Text = Program.Language["MW_0009"];
            MenuPCClearUserData.Text = Program.Language["MW_0060"];
            MenuPCSaveUserData.Text = Program.Language["MW_0010"];
            MenuPCSaveUserDataAs.Text = Program.Language["MW_0011"];
            MenuPCExit.Text = Program.Language["MW_0012"];
            MenuPCEdit.Text = Program.Language["MN_EDIT"];
            MenuPCSelect.Text = Program.Language["MW_0013"];
            MenuPCSelectAll.Text = Program.Language["MW_0014"];
            MenuPCDeselectAll.Text = Program.Language["MW_0015"];
            MenuPCSelectPoint.Text = Program.Language["MW_0016"];
            MenuPCSelectByPolygon.Text = Program.Language["MW_0017"];
            MenuPCDeselectByPolygon.Text = Program.Language["MW_0018"];
            MenuPCFilter.Text = Program.Language["MW_0019"];
            MenuPCAddFilter.Text = Program.Language["MW_0073"];
            MenuPCRemoveFilter.Text = Program.Language["MW_0021"];
            MenuPCPoints.Text = Program.Language["MW_0022"];
            MenuPCAddPoint.Text = Program.Language["MW_0023"];
            MenuPCDragPoints.Text = Program.Language["MW_0024"];
            MenuPCRemoveAllPoints.Text = Program.Language["MW_0025"];
            MenuPCDeletePoint.Text = Program.Language["MW_0026"];
            MenuPCLines.Text = Program.Language["MW_0027"];
            MenuPCAddLine.Text = Program.Language["MW_0028"];
            MenuPCInsertPointOnLine.Text = Program.Language["MW_0029"];
            MenuPCDragPoints.Text = Program.Language["MW_0024"];
            MenuPCRemoveAllLines.Text = Program.Language["MW_0030"];
            MenuPCDeleteLinePoint.Text = Program.Language["MW_0026"];
            MenuPCDeleteLine.Text = Program.Language["TT_0111"];
            MenuPCDisplay.Text = Program.Language["MN_DISPLAY"];
            MenuPCRedraw.Text = Program.Language["MW_0032"];
            MenuPCZoomWindow.Text = Program.Language["MW_0033"];
            MenuPCZoomRealTime.Text = Program.Language["MW_0034"];
            MenuPCZoomExtents.Text = Program.Language["MW_0035"];
            MenuPCPan.Text = Program.Language["MW_0036"];
            MenuPCRotate.Text = Program.Language["MW_0037"];
            MenuPCCenterOnChainageAndOffset.Text = Program.Language["MW_061"];
            MenuPCFeatureFile.Text = Program.Language["MW_0038"];
            MenuPCView.Text = Program.Language["MN_VIEW"];
            MenuPCOriginalScene.Text = Program.Language["MW_0040"];
            MenuPCOriLines.Text = Program.Language["MW_0027"];
            MenuPCOriPoints.Text = Program.Language["MW_0022"];
            MenuPCOriPointCloud.Text = Program.Language["MW_0042"];
            MenuPCOriString.Text = Program.Language["MW_0043"];
            MenuPCOriSelection.Text = Program.Language["MW_0044"];
            MenuPCOriDeselection.Text = Program.Language["MW_0045"];
            MenuPCOriShape.Text = Program.Language["MW_0046"];
            MenuPCOriSection.Text = Program.Language["MW_0067"];
            MenuPCSelectionScene.Text = Program.Language["MW_0041"];
            MenuPCSelLines.Text = Program.Language["MW_0027"];
            MenuPCSelPoints.Text = Program.Language["MW_0022"];
            MenuPCSelPointCloud.Text = Program.Language["MW_0042"];
            MenuPCSelString.Text = Program.Language["MW_0043"];
            MenuPCSelSelection.Text = Program.Language["MW_0044"];
            MenuPCSelDeselection.Text = Program.Language["MW_0045"];
            MenuPCSelShape.Text = Program.Language["MW_0046"];
            MenuPCSelSection.Text = Program.Language["MW_0067"];
            MenuPCModel.Text = Program.Language["MN_MODEL"];
            MenuPCTakeSections.Text = Program.Language["MW_0047"];
            MenuPCTunnel.Text = Program.Language["PC_0005"];
            MenuPCTunnelSettings.Text = Program.Language["MN_SETTINGS"];
            MenuPCEditShapes.Text = Program.Language["MW_0062"];
            MenuPCChainages.Text = Program.Language["CO_CHAINAGES"];
            MenuPCPrintSection.Text = Program.Language["MB_0147"];
            MenuPCExportTunnel.Text = Program.Language["CS_0017"];
            MenuPCPrintOverbreak.Text = Program.Language["MW_0065"];
            MenuPCPrintDepartures.Text = Program.Language["MW_0068"];
            MenuPCSettings.Text = Program.Language["MN_SETTINGS"];
            MenuPCOptions.Text = Program.Language["MN_OPTIONS"];
            MenuPCHelp.Text = Program.Language["MN_HELP"];
            MenuPCContents.Text = Program.Language["MN_CONTENTS"];
            MenuPCShowFolder.Text = Program.Language["MW_0050"];
            MenuPCInstallationFolder.Text = Program.Language["MW_0051"];
            MenuPCProjectFolder.Text = Program.Language["MW_0052"];
            MenuPCSupportFolder.Text = Program.Language["MW_0053"];
            // Both About captions add a fixed suffix to the localized prefix, so only the prefix
            // follows the language.
            MenuPCAbout.Text = Program.Language["MW_0055"] + " PrileLin...";

            MenuDTMFile.Text = Program.Language["MN_FILE"];
            MenuDTMNew.Text = Program.Language["MW_0002"];
            MenuDTMOpen.Text = Program.Language["MW_0003"];
            MenuDTMOpenDTM.Text = Program.Language["MW_0074"];
            MenuDTMOpenPC.Text = Program.Language["MW_0042"];
            MenuDTMLoad.Text = Program.Language["MB_LOAD"];
            MenuDTMLoadBackgroundModel.Text = Program.Language["DM_0020"];
            MenuDTMSave.Text = Program.Language["MB_SAVE"];
            // Only the DTM strip has Save As. Its caption gets a literal ellipsis appended to the
            // localized text.
            MenuDTMSaveAs.Text = Program.Language["MB_SAVEAS"] + "...";
            MenuDTMRecent.Text = Program.Language["MW_0004"];
            MenuDTMClose.Text = Program.Language["MW_0005"];
            MenuDTMImport.Text = Program.Language["MW_0006"];
            MenuDTMImportLandXML.Text = "LandXML";
            MenuDTMImportPointCloud.Text = Program.Language["MW_0042"];
            MenuDTMExport.Text = Program.Language["MW_0008"];
            MenuDTMExportLandXML.Text = "LandXML";
            MenuDTMExit.Text = Program.Language["MW_0012"];
            MenuDTMEdit.Text = Program.Language["MN_EDIT"];
            MenuDTMSelect.Text = Program.Language["MW_0013"];
            MenuDTMSelectAll.Text = Program.Language["MW_0014"];
            MenuDTMDeselectAll.Text = Program.Language["MW_0015"];
            MenuDTMSelectByPolygon.Text = Program.Language["MW_0017"];
            MenuDTMDisplay.Text = Program.Language["MN_DISPLAY"];
            MenuDTMRedraw.Text = Program.Language["MW_0032"];
            MenuDTMZoomExtents.Text = Program.Language["MW_0035"];
            MenuDTMView.Text = Program.Language["MN_VIEW"];
            MenuDTMEditingTable.Text = Program.Language["DM_0021"];
            MenuDTMModelInfoWindow.Text = Program.Language["DM_0022"];
            MenuDTMStringList.Text = Program.Language["DS_0060"];
            MenuDTMSettings.Text = Program.Language["MN_SETTINGS"];
            MenuDTMOptions.Text = Program.Language["MN_OPTIONS"];
            MenuDTMHelp.Text = Program.Language["MN_HELP"];
            MenuDTMContents.Text = Program.Language["MN_CONTENTS"];
            MenuDTMShowFolder.Text = Program.Language["MW_0050"];
            MenuDTMInstallationFolder.Text = Program.Language["MW_0051"];
            MenuDTMProjectFolder.Text = Program.Language["MW_0052"];
            MenuDTMSupportFolder.Text = Program.Language["MW_0053"];
            MenuDTMAbout.Text = Program.Language["MW_0055"] + " PrileLin...";

            // Puts the NONE entry into both combos and selects it, without firing the selection
            // handler. This runs on every SetupText call, including language changes.
            UpdateAlignmentString(Program.Language.NONE);
        }
        #endregion

        #region // Setup the menu depending on what view stype is loaded.

        /// <summary>
        /// Chooses the menu strip from the view type. A null view shows the DTM strip. A view
        /// implementing IPointCloudView gets the PC strip even if it also implements IDTMView,
        /// because that test comes first. A view implementing neither leaves visibility as it was.
        /// </summary>
        public void SetupMenu()
        {
            // Each call creates a new renderer for each strip, so the two strips never share one
            // renderer instance.
            MenuDTM.Renderer = new BELMETOToolStripRenderer();
            MenuPC.Renderer = new BELMETOToolStripRenderer();

            // The first matching test wins, in the order null, point cloud, then DTM.
            if (CurrentView == null)
            {
                MenuDTM.Visible = true;
                MenuPC.Visible = false;
            }
            else if (CurrentView as IPointCloudView != null)
            {
                MenuPC.Visible = true;
                MenuDTM.Visible = false;
            }
            else if (CurrentView as IDTMView != null)
            {
                MenuDTM.Visible = true;
                MenuPC.Visible = false;
            }

            // The Tunnel menu is shown only when Program.GetTunnel() is true, and this is
            // re-evaluated on every SetupMenu call.
            if (Program.GetTunnel())
            {
                MenuPCTunnel.Visible = true;
            }
            else
            {
                MenuPCTunnel.Visible = false;
            }
        }

        #endregion

        #region // Invalidate Current View. Called from when settings are updated.

        /// <summary>
        /// Re-reads the window background colour each time the form is invalidated, so settings
        /// changes show on the next repaint. The status items are invalidated separately because
        /// ToolStrip items are not child controls.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            // Any call to Invalidate on this form picks up a changed background colour in this
            // way, without a separate refresh method.
            BackColor = ApplicationSettings.Window.GetBackgroundColor();

            StatusMain.Invalidate();
            StatusWarningLabel.Invalidate();
            StatusChOff.Invalidate();
            StatusEastNorth.Invalidate();
            StatusProgressLabel.Invalidate();

            // The base call raises the Invalidated event, so it runs last, after the colour and
            // the status items have been updated.
            base.OnInvalidated(e);
        }

        #endregion

        #region // Status panel methods.

        /// <summary>
        /// Control.MousePosition is in screen coordinates, not client coordinates.
        /// </summary>
        public Point GetMousePos()
        {
            // Callers that need a position inside a control have to convert it with that control's
            // PointToClient.
            return Control.MousePosition;
        }

        /// <summary>
        /// 1e20 marks an unknown easting or northing and prints N/A. The level default of -999
        /// marks "no level" and drops the L part entirely. A real level of exactly -999 is
        /// therefore also omitted. For example, (1e20, 250.5) gives "E: N/A, N: " followed by 250.5
        /// in the configured decimals.
        /// </summary>
        public void UpdateCoords(double easting, double northing, double level = -999)
        {
            // The text is built in the order E, N and an optional L part, joined by a comma and a
            // space, with every number formatted by GetDecimalString from the window settings.
            string coordText = "";

            // The sentinel test is exact equality, so only the literal 1e20 prints N/A. Any other
            // large value is formatted as a number.
            if (easting != 1e20)
            {
                coordText += "E: " + ApplicationSettings.Window.GetDecimalString(easting);
            }
            else
            {
                coordText += "E: " + Program.Language.NA;
            }

            if (northing != 1e20)
            {
                coordText += ", N: " + ApplicationSettings.Window.GetDecimalString(northing);
            }
            else
            {
                coordText += ", N: " + Program.Language.NA;
            }

            if (level != -999)
            {
                coordText += ", L: " + ApplicationSettings.Window.GetDecimalString(level);
            }

            // Formatting runs on the caller's thread, and only the final label write is
            // marshalled, by the string overload.
            UpdateCoords(coordText);
        }

        /// <summary>
        /// Controls may only be touched on the thread that created them. Invoke re-enters this
        /// method on the UI thread and blocks the caller until the label is set.
        /// </summary>
        public void UpdateCoords(string coordText)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdateCoords(coordText); }));
                return;
            }

            // Reached only on the UI thread, either directly or through the Invoke above.
            StatusEastNorth.Text = coordText;
        }

        /// <summary>
        /// Shows chainage and offset, and derives the status coordinates from them using the
        /// current alignment. Without an alignment, both status fields show N/A.
        /// </summary>
        public void UpdateCoordsFromChOffset(double ch, double off, ShapeControl shapeControl = null, double elev = 0)
        {
            // Every value shown in this branch depends on the alignment. Without one, both labels
            // show N/A rather than the raw chainage.
            if (Program.FileController.CurrentAlignment != null)
            {
                // The shape name is looked up only when the shape control has at least one shape
                // item. Otherwise the shape part of the text is left out.
                if (shapeControl != null && shapeControl.ShapeItems?.Count >= 1)
                {
                    // This chainage write happens on the calling thread, because the numeric
                    // UpdateChOffset overload has no Invoke guard. The coordinate write below is
                    // marshalled.
                    UpdateChOffset(ch, off, shapeControl.GetShapeString(ch, Program.FileController.CurrentAlignment));
                }
                else
                {
                    UpdateChOffset(ch, off, "");
                }

                // The coordinates shown are computed from the alignment geometry at this chainage
                // and offset, not read from the mouse position.
                Point2D coords = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(ch, off);

                // A level is shown only when the vertical alignment has elements. It is the design
                // grade at the chainage plus elev. For example, grade 102.300 at ch plus elev
                // 1.500 shows L: 103.800.
                if (Program.FileController.CurrentAlignment.Vertical?.Elements?.Count > 0)
                {
                    double floor = Program.FileController.CurrentAlignment.Vertical.GradeLevel(ch) + elev;

                    UpdateCoords(coords.X, coords.Y, floor);
                }
                else
                {
                    // Leaving out the level lets it default to -999, which drops the L part from
                    // the text.
                    UpdateCoords(coords.X, coords.Y);
                }
            }
            else
            {

                UpdateChOffset(1e20, 1e20, "");
                UpdateCoords(1e20, 1e20);
            }
        }

        /// <summary>
        /// Builds the text for the chainage/offset label. 1e20 in either value prints N/A, and a
        /// null or empty shape adds no shape part. This overload sets the label directly and does
        /// not marshal to the UI thread.
        /// </summary>
        public void UpdateChOffset(double ch, double off, string shape = "")
        {
            // For example, if CO_CH and CO_OFF read CH and OFF, ch 1250.5 with off 1e20 gives "CH:
            // " followed by 1250.5 in the configured decimals, then ", OFF: N/A".
            string chOffText = "";

            if (ch != 1e20)
            {
                chOffText += Program.Language["CO_CH"] + ": " + ApplicationSettings.Window.GetDecimalString(ch);
            }
            else
            {
                chOffText += Program.Language["CO_CH"] + ": " + Program.Language.NA;
            }

            if (off != 1e20)
            {
                chOffText += ", " + Program.Language["CO_OFF"] + ": " + ApplicationSettings.Window.GetDecimalString(off);
            }
            else
            {
                chOffText += ", " + Program.Language["CO_OFF"] + ": " + Program.Language.NA;
            }

            // The shape part is labelled with the MW_0046 caption, the same key used for the Shape
            // items on both scene submenus.
            if (shape != null && shape != "")
            {
                chOffText += ", " + Program.Language["MW_0046"] + ": " + shape;
            }

            StatusChOff.Text = chOffText;
        }

        /// <summary>
        /// Marshals like the other status setters and writes the given text unchanged, so callers
        /// can supply their own wording for the chainage label.
        /// </summary>
        public void UpdateChOffset(string chOffText)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdateChOffset(chOffText); }));
                return;
            }

            StatusChOff.Text = chOffText;
        }

        /// <summary>
        /// Coordinates are always shown. Chainage and offset are shown only when the point can be
        /// projected onto the horizontal alignment. A null Horizontal makes the ?. call yield null,
        /// which is not true, so it prints N/A.
        /// </summary>
        public void UpdateChOffsetFromCoords(double easting, double northing, double level)
        {
            // The coordinate label is set first and unconditionally, before any alignment lookup
            // can fail.
            UpdateCoords(easting, northing, level);

            if (Program.FileController.CurrentAlignment != null)
            {
                // A fresh vector is filled through ref by GetChainageAndOffset. Its chainage and
                // offset are read only when that call returns true.
                AlignmentVector5 chOffset = new AlignmentVector5();

                if (Program.FileController.CurrentAlignment.Horizontal?.GetChainageAndOffset(new Point2D(easting, northing), ref chOffset) == true)
                {
                    UpdateChOffset(chOffset.chainage, chOffset.offset);
                }
                else
                {
                    UpdateChOffset(1e20, 1e20);
                }
            }
            else
            {
                UpdateChOffset(1e20, 1e20);
            }
        }

        /// <summary>
        /// Writes the help label at the left of the status bar. Any thread may call it because of
        /// the Invoke guard, and an empty string clears the label.
        /// </summary>
        public void UpdateHelpText(string helpText)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdateHelpText(helpText); }));
                return;
            }

            StatusWarningLabel.Text = helpText;
        }

        /// <summary>
        /// Marquee mode shows activity without a percentage. Blocks mode starts at 0 of 100, so the
        /// percent passed to UpdateProgressBar maps directly onto the bar.
        /// </summary>
        public void StartProgressBar(string message, bool marqueeProgress = true)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { StartProgressBar(message, marqueeProgress); }));
                return;
            }

            // Each call replaces the message. All progress runs share this one label and bar, so a
            // second start overwrites the first run's message and mode.
            StatusProgressLabel.Text = message;

            if (marqueeProgress)
            {
                // 100 equals the Maximum, so the assignment stays inside the range. Once the style
                // is Marquee, the bar animates continuously and no longer shows Value.
                StatusProgressBar.Value = 100;
                StatusProgressBar.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                StatusProgressBar.Value = 0;
                StatusProgressBar.Maximum = 100;
                StatusProgressBar.Style = ProgressBarStyle.Blocks;
            }
            
            // Enabled and Visible are set last, so the bar first appears with its final style and
            // value.
            StatusProgressBar.Enabled = true;
            StatusProgressBar.Visible = true;
        }

        /// <summary>
        /// Resets the bar to Blocks at 0 and hides it. A later determinate StartProgressBar then
        /// begins from an empty bar.
        /// </summary>
        public void EndProgressBar()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { EndProgressBar(); }));
                return;
            }

            // Calling this with no run in progress leaves the same hidden, empty state, so it may
            // be called more than once.
            StatusProgressBar.Style = ProgressBarStyle.Blocks;
            StatusProgressBar.Value = 0;
            StatusProgressBar.Enabled = false;
            StatusProgressBar.Visible = false;
            StatusProgressLabel.Text = "";
        }

        /// <summary>
        /// ProgressBar.Value throws when it is set outside Minimum..Maximum, so the percent is
        /// clamped first. For example, 150 shows as 100 and -5 shows as 0 when the range is 0..100.
        /// </summary>
        public void UpdateProgressBar(string message, int percent)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdateProgressBar(message, percent); }));
                return;
            }

            // The label changes even when the percent has to be clamped.
            StatusProgressLabel.Text = message;

            // The limits are read from the bar itself, which are 0 and 100 after StartProgressBar.
            // Neither overload makes the bar visible, so an update sent before StartProgressBar
            // changes a hidden bar.
            if (percent >= StatusProgressBar.Maximum)
            {
                StatusProgressBar.Value = StatusProgressBar.Maximum;
            }
            else if (percent <= StatusProgressBar.Minimum)
            {
                StatusProgressBar.Value = StatusProgressBar.Minimum;
            }
            else
            {
                StatusProgressBar.Value = percent;
            }
        }

        /// <summary>
        /// Same clamping as the overload with a message, but the progress label is left unchanged.
        /// </summary>
        public void UpdateProgressBar(int percent)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdateProgressBar(percent); }));
                return;
            }

            // The label keeps whatever StartProgressBar or an earlier call with a message set.
            if (percent >= StatusProgressBar.Maximum)
            {
                StatusProgressBar.Value = StatusProgressBar.Maximum;
            }
            else if (percent <= StatusProgressBar.Minimum)
            {
                StatusProgressBar.Value = StatusProgressBar.Minimum;
            }
            else
            {
                StatusProgressBar.Value = percent;
            }
        }

        #endregion

        #region // Check for focused text entry.

        /// <summary>
        /// Returns true when keyboard focus is in a text entry, so key shortcuts are not forwarded
        /// to the view while the user types. The loop follows ActiveControl down through nested
        /// containers to the innermost focused control.
        /// </summary>
        public bool CheckForFocusedEntry()
        {
            // Form derives from ContainerControl, so the walk always enters the loop at least
            // once.
            Control control = this;

            // The loop stops at the first control that is not a container, or at a container that
            // has no active control.
            while (control is IContainerControl)
            {
                // With nothing active, the container itself is tested below. A form with no
                // focused control therefore returns false.
                if ((control as IContainerControl).ActiveControl == null)
                    break;

                control = (control as IContainerControl).ActiveControl;
            }

            // The type is compared exactly rather than with is, so the four checks below fix
            // precisely which controls count as text entry.
            Type t = control.GetType();

            if (t == typeof(TextBox))
                return true;

            if (t == typeof(ComboBox))
                return true;

            // Only direct subclasses of TextBox or ComboBox are matched through BaseType. A
            // control two inheritance levels below them returns false.
            if (t.BaseType == typeof(TextBox))
                return true;

            if (t.BaseType == typeof(ComboBox))
                return true;

            return false;
        }

        #endregion

        #region // Default features file.

        /// <summary>
        /// Lets the user choose a features file, keeps its path and rebuilds the feature settings
        /// from it. A cancelled dialog or an unchanged path returns without rebuilding.
        /// </summary>
        public void OpenFeaturesFile()
        {
            // The dialog is preset with the stored path when there is one. Otherwise it opens with
            // its own default.
            FeaturesDialog featuresDialog = ApplicationSettings.Window.FeaturesPath == null ? new FeaturesDialog() : new FeaturesDialog(ApplicationSettings.Window.FeaturesPath);

            // Modal. Control returns here only after the user closes the dialog.
            featuresDialog.ShowDialog();

            if (featuresDialog.Cancelled) return;

            // Plain string equality. The same file given with different letter case counts as a
            // change and triggers a reload.
            if (ApplicationSettings.Window.FeaturesPath == featuresDialog.FeaturesPath) return;

            // The last used point and line features are copied out before FeatureSettings is
            // replaced and copied back in afterwards. This way the user's last choices survive the
            // reload, and the new settings do not share instances with the old ones.
            Feature lastPointFeature = null;
            Feature lastLineFeature = null;

            if (ApplicationSettings.Feature.LastPointFeature != null)
            {
                lastPointFeature = ApplicationSettings.Feature.LastPointFeature.Copy();
            }

            if (ApplicationSettings.Feature.LastLineFeature != null)
            {
                lastLineFeature = ApplicationSettings.Feature.LastLineFeature.Copy();
            }

            // The path is stored before FeatureSettings is rebuilt, because the new settings are
            // built from the stored path.
            ApplicationSettings.Window.FeaturesPath = featuresDialog.FeaturesPath;
            // The whole settings object is replaced. Anything still holding a reference to the old
            // instance keeps the old features.
            ApplicationSettings.Feature = new Settings.FeatureSettings(ApplicationSettings.Window.FeaturesPath);

            if (lastPointFeature != null)
            {
                ApplicationSettings.Feature.LastPointFeature = lastPointFeature.Copy();
            }

            if (lastLineFeature != null)
            {
                ApplicationSettings.Feature.LastLineFeature = lastLineFeature.Copy();
            }

            (CurrentView as IPointCloudView)?.UpdateHelpPanel();
        }

        #endregion

        #region // Default Settings.

        /// <summary>
        /// Runs the display settings dialog and applies only the changes it reports. Nothing is
        /// applied unless the dialog returns OK. Owner is set so the modal dialog belongs to this
        /// window.
        /// </summary>
        public void UpdateDefaultDisplaySettings(SettingsMode mode)
        {
            // The dialog receives the mode and the current view. The using block disposes it only
            // after all the changes below have been applied.
            using (var settingsDialog = new DefaultDisplaySettings(mode, CurrentView))
            {
                settingsDialog.Owner = this;

                if (settingsDialog.ShowDialog() == DialogResult.OK)
                {
                    // The view is read once, so every branch below acts on the same instance.
                    View view = CurrentView;

                    if (view is IPointCloudView pointCloudView)
                    {
                        if (pointCloudView != null)
                        {
                            if (settingsDialog.RedrawOri)
                            {
                                // Point-cloud colours are updated per scene through
                                // FileController, not through the view. The original and selection
                                // scenes are handled independently, so either or both may be
                                // recoloured.
                                Program.FileController.UpdatePointCloudColor(SceneType.ORIGINAL);
                            }

                            if (settingsDialog.RedrawSel)
                            {
                                Program.FileController.UpdatePointCloudColor(SceneType.SELECTION);
                            }

                            // Lines are redrawn only when both the string and the line flags are
                            // set.
                            if (settingsDialog.RedrawString && settingsDialog.RedrawLines)
                            {
                                pointCloudView.RedrawLines();
                            }

                            if (settingsDialog.RedrawPoints)
                            {
                                pointCloudView.RedrawPoints();
                            }

                            if (settingsDialog.UpdateDecimals)
                            {
                                pointCloudView.UpdateDecimals();
                            }

                            if (settingsDialog.RedrawDriveThrough)
                            {
                                pointCloudView.RedrawDriveThrough();
                            }

                            pointCloudView.UpdateHelpPanel();
                        }
                    }
                    else if (view is IDTMView dtmView)
                    {
                        // A DTM view gets only a grid update, whatever flags the dialog reports.
                        // None of the point-cloud flags apply to it.
                        dtmView.UpdateGrid();
                    }

                    // The cross-section handling is separate from the view-type branch above, so a
                    // point-cloud or DTM view that is also an ICrossSection gets both updates.
                    if (view is ICrossSection crossSection)
                    {
                        if (settingsDialog.UpdateSectionPoints)
                        {
                            // SectionView may be null. Each section colour, shape and best-fit
                            // call is then skipped, while RedrawSection and UpdateSection on the
                            // ICrossSection still run.
                            crossSection.SectionView?.UpdateSectionPointColor();
                        }

                        if (settingsDialog.UpdateSectionClosestPoint)
                        {
                            crossSection.SectionView?.UpdateSectionClosestPointColor();
                        }

                        if (settingsDialog.RedrawShading)
                        {
                            crossSection.RedrawSection();
                        }

                        // A shape update takes priority over a best-fit update. Only one of the
                        // two runs, and UpdateSection always follows.
                        if (settingsDialog.UpdateSectionShape)
                        {
                            crossSection.SectionView?.UpdateSectionShapes();
                        }
                        else if (settingsDialog.UpdateSectionBestFit)
                        {
                            crossSection.SectionView?.UpdateSectionBestFit();
                        }
                        
                        crossSection.UpdateSection();
                    }

                    // Only the first tunnel flag that is set is applied, in the order shape, shape
                    // colour, rail colour, interval colour.
                    if (view is ITunnel tunnel)
                    {
                        if (settingsDialog.RedrawShape)
                        {
                            tunnel.RedrawShape();
                        }
                        else if (settingsDialog.UpdateShapeColor)
                        {
                            tunnel.UpdateShapeColor();
                        }
                        else if (settingsDialog.UpdateRailColor)
                        {
                            tunnel.UpdateShapeTriangles();
                        }
                        else if (settingsDialog.UpdateIntervalColor)
                        {
                            tunnel.UpdateShapeInterval();
                        }
                    }

                    // The full redraw runs after every accepted dialog, whatever flags were set.
                    view?.DoToolBarAction(Action.Redraw);

                    if (settingsDialog.UpdateLanguage)
                    {
                        // "Default" uses the built-in strings. Any other name is read from
                        // SupportPath + "//PrileLin//Languages//" + name + ".ini". Both this window
                        // and the view re-apply their texts afterwards.
                        if (ApplicationSettings.Window.LanguageFile == "Default")
                        {
                            // Restores the built-in strings before this window and the view read
                            // their captions again.
                            Program.Language.Setup();

                            SetupText();
                            (CurrentView as ISetup)?.SetupText();
                        }
                        else if (Program.Language.ReadLanguageFile(ApplicationSettings.Window.SupportPath + "//PrileLin//Languages//" + ApplicationSettings.Window.LanguageFile + ".ini"))
                        {
                            SetupText();
                            (CurrentView as ISetup)?.SetupText();
                        }
                        else
                        {
                            // Revert to default if we failed to read file.
                            ApplicationSettings.Window.LanguageFile = "Default";
                            // The stored setting is rewritten to Default, so it agrees with the
                            // built-in strings that are loaded now.
                            Program.Language.Setup();

                            SetupText();
                            (CurrentView as ISetup)?.SetupText();
                        }
                    }

                    if (settingsDialog.UpdateTheme)
                    {
                        // The status labels were given fixed colours in InitializeComponent, so
                        // they are reassigned here after a theme change. StatusMain itself has a
                        // data binding to BackgroundColor and follows on its own.
                        ApplicationSettings.Window.SetupTheme();

                        // Update Status Panel.
                        StatusWarningImage.BackColor = Properties.Settings.Default.BackgroundColor;

                        StatusWarningLabel.BackColor = Properties.Settings.Default.BackgroundColor;
                        StatusWarningLabel.ForeColor = Properties.Settings.Default.TextColor;

                        StatusChOff.BackColor = Properties.Settings.Default.BackgroundColor;
                        StatusChOff.ForeColor = Properties.Settings.Default.TextColor;

                        StatusEastNorth.BackColor = Properties.Settings.Default.BackgroundColor;
                        StatusEastNorth.ForeColor = Properties.Settings.Default.TextColor;

                        StatusProgressLabel.BackColor = Properties.Settings.Default.BackgroundColor;
                        StatusProgressLabel.ForeColor = Properties.Settings.Default.TextColor;

                        // Runs after the status labels have been recoloured, so the forced repaint
                        // draws the whole window in the new theme.
                        InvalidateControls(this);
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first over all child controls. Update paints each control immediately rather than
        /// waiting for the message queue, so the whole tree repaints with the new theme at once.
        /// </summary>
        private void InvalidateControls(Control control)
        {
            // Controls lists only the direct children, so the recursion is what reaches nested
            // controls. ToolStrip items are not controls and are not visited here.
            foreach (Control ctrl in control.Controls)
            {
                if (ctrl != null)
                {
                    ctrl.Invalidate();
                    ctrl.Update();

                    InvalidateControls(ctrl);
                }
            }
        }

        #endregion

        #region // Alignment string methods.

        /// <summary>
        /// Makes both alignment combos show alignmentName without loading anything. The handler is
        /// detached first so that setting SelectedItem does not trigger
        /// ComboString_SelectedIndexChanged, which would reload or clear the current alignment.
        /// </summary>
        public void UpdateAlignmentString(string alignmentName)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { UpdateAlignmentString(alignmentName); }));
                return;
            }

            // Removing a handler that is not attached does nothing. This pair, together with the
            // one at the end, therefore leaves one subscription per combo when the designer
            // attached one.
            MenuDTMComboString.SelectedIndexChanged -= ComboString_SelectedIndexChanged;
            MenuPCComboString.SelectedIndexChanged -= ComboString_SelectedIndexChanged;

            // The name is added only if missing, so repeated calls never duplicate it.
            // SelectedItem can only select an item that is already in the list.
            if (!MenuDTMComboString.Items.Contains(alignmentName))
            {
                MenuDTMComboString.Items.Add(alignmentName);
            }

            if (!MenuPCComboString.Items.Contains(alignmentName))
            {
                MenuPCComboString.Items.Add(alignmentName);
            }

            // Once the item is present, SelectedItem selects it. The combos use the DropDownList
            // style, which cannot show text that is not in the list.
            MenuDTMComboString.SelectedItem = alignmentName;
            MenuPCComboString.SelectedItem = alignmentName;

            // Reattached after both selections, so neither assignment reached the loader.
            MenuDTMComboString.SelectedIndexChanged += ComboString_SelectedIndexChanged;
            MenuPCComboString.SelectedIndexChanged += ComboString_SelectedIndexChanged;
        }

        #endregion

        #region // Set main program title.

        /// <summary>
        /// The title shows the trial tag when no permission flag is true, including when
        /// Permissions is empty. For example, a licensed user with project P and model "M" sees
        /// "PrileLin - P - M". An empty name drops the last part.
        /// </summary>
        public void SetupTitle(string name)
        {
            string title = "";

            // Trial
            var isTrial = true;
            // A single true flag is enough to drop the trial tag, and the loop stops at the first
            // one it finds.
            foreach (var permission in Program.Permissions)
            {
                if (permission)
                {
                    isTrial = false;
                    break;
                }
            }
            if (isTrial)
            {
                title = "PrileLin (" + Program.Language["MB_0234"] + ") - ";
            }
            else
            {
                title = "PrileLin - ";
            }

            // Without a project path, the MW_0059 caption fills the middle part of the title.
            if (ApplicationSettings.Window.ProjectPath == null)
            {
                title += Program.Language["MW_0059"];
            }
            else
            {
                title += ApplicationSettings.Window.ProjectPath;
            }

            if (name != "")
            {
                title += " - " + name;
            }

            // Setting Text updates the window caption immediately.
            Text = title;
        }

        #endregion
        
        #region // Center screen.

        /// <summary>
        /// Centers the form using the size of the working area of the screen it is on. For example,
        /// a 1920x1040 area and an 856x450 form give (532, 295).
        /// </summary>
        public void CenterScreen()
        {
            // FromControl picks the screen that holds the largest part of the form. A form
            // spanning two monitors is centred using the one it mostly covers.
            Screen scr = Screen.FromControl(this);
            // Integer division drops half pixels. A 1919-wide area and an 856-wide form give x =
            // 531.
            this.Location = new Point((scr.WorkingArea.Width - this.Width) / 2, (scr.WorkingArea.Height - this.Height) / 2);
        }

        #endregion

        #region // Menu Methods.

        #region // File.

        /// <summary>
        /// New and Close both just close the current file through IFileControl. Views without that
        /// interface ignore them.
        /// </summary>
        internal virtual void FileNew()
        {
            (CurrentView as IFileControl)?.CloseFile();
        }

        /// <summary>
        /// Passes the current view, which may be null, to FileController together with the DTM file
        /// type. The view does not need IFileControl for this.
        /// </summary>
        internal virtual void FileOpenDTM()
        {
           
            Program.FileController.FileOpen(CurrentView, FileTypes.DTM);
            
        }

        /// <summary>
        /// Same route as FileOpenDTM, with the point-cloud file type.
        /// </summary>
        internal virtual void FileOpenPointCloud()
        {
            Program.FileController.FileOpen(CurrentView, FileTypes.PointCloud);
        }

        /// <summary>
        /// Background models are loaded by FileController against the current view, not by the view
        /// itself.
        /// </summary>
        internal virtual void FileLoadBackgroundModel()
        {
            Program.FileController.LoadBackgroundModels(CurrentView);
        }

        /// <summary>
        /// Save and Save As reach the view only through IFileControl. The File menus' opening
        /// handlers decide when these items are enabled.
        /// </summary>
        internal virtual void FileSave()
        {
            (CurrentView as IFileControl)?.SaveModel();
        }

        internal virtual void FileSaveAs()
        {
            (CurrentView as IFileControl)?.SaveModelAs();
        }

        internal virtual void FileClose()
        {
            (CurrentView as IFileControl)?.CloseFile();
        }

        /// <summary>
        /// Close goes through the normal FormClosing sequence, so a closing handler can still
        /// cancel it.
        /// </summary>
        internal virtual void FileExit()
        {
            this.Close();
        }

        /// <summary>
        /// The DTM strip's point-cloud import also ends here, and only a view implementing
        /// IPointCloudView responds to it.
        /// </summary>
        internal virtual void FileImportPointCloud()
        {
            (CurrentView as IPointCloudView)?.ImportPointCloud(PointCloudFileFormat.ALL);
        }

        internal virtual void FileMergePointCloud()
        {
            (CurrentView as IPointCloudView)?.MergePointCloud(PointCloudFileFormat.ALL);
        }

        /// <summary>
        /// The LandXML and GENIO imports on both strips end in these methods. Only an IDTMView
        /// responds, even when the click came from the point-cloud strip.
        /// </summary>
        internal virtual void FileImportLandXML()
        {
            (CurrentView as IDTMView)?.ImportLandXML();
        }

        /// <summary>
        /// Reached only from the shape item on the DTM strip's Import submenu.
        /// </summary>
        internal virtual void FileImportShape()
        {
            (CurrentView as IDTMView)?.ImportSHP();
        }

        internal virtual void FileImportGENIO()
        {
            (CurrentView as IDTMView)?.ImportGENIO();
        }

        /// <summary>
        /// Rebuilds the Recent submenu each time it opens, so it reflects the current RecentFiles
        /// list. An empty or null list disables the item instead.
        /// </summary>
        internal virtual void SetupRecents(ToolStripMenuItem recents)
        {
            // sender as ToolStripMenuItem can be null, so a sender of any other type is ignored.
            if (recents == null) return;

            // Returning before Clear leaves any existing entries in place. The item is disabled,
            // however, so they cannot be reached.
            if (ApplicationSettings.Window.RecentFiles == null || ApplicationSettings.Window.RecentFiles.Count <= 0)
            {
                recents.Enabled = false;
                return;
            }

            // Clear also removes the placeholder that the File menu's opening handler added.
            recents.DropDownItems.Clear();

            for (int i = 0; i < ApplicationSettings.Window.RecentFiles.Count; i++)
            {
                // file is declared inside the loop, so each click handler captures its own path
                // and not the last one in the list.
                var file = ApplicationSettings.Window.RecentFiles[i];
                // The full stored path is used as the item's caption.
                ToolStripMenuItem toolStripItem = new ToolStripMenuItem(file);

                // The handler runs at click time, so the existence check reflects the disk at that
                // moment, not when the menu was built.
                toolStripItem.Click += (s, args) =>
                {
                    // A missing file shows a message and returns before FileOpen is called; Yes
                    // takes it off the recent list.
                    if (!File.Exists(file))
                    {
                        // The message asks whether to drop the entry. Choosing No leaves the list
                        // unchanged.
                        if (BELMETOMessageBox.Show(Program.Language["MB_0026"], Program.Language.FileNotFound, MessageBoxButtons.YesNo, MessageBoxIcon.Error)
                            == DialogResult.Yes)
                        {
                            // The submenu is not rebuilt here. The removed path disappears the
                            // next time Recent opens.
                            if (ApplicationSettings.Window.RecentFiles.Contains(file))
                            {
                                ApplicationSettings.Window.RecentFiles.Remove(file);
                            }
                        }

                        return;
                    }

                    // FileTypes.All leaves it to FileController to decide how to open this path.
                    Program.FileController.FileOpen(CurrentView, FileTypes.All, file);
                };

                recents.DropDownItems.Add(toolStripItem);
            }

            recents.Enabled = true;
        }

        #endregion

        #region // Help.

        /// <summary>
        /// A null installation path does nothing. Otherwise the help file is opened through its
        /// shell file association.
        /// </summary>
        internal virtual void Contents()
        {
            // With no installation path, nothing happens and no message is shown.
            if (ApplicationSettings.Window.InstallationPath != null)
            {
                // The help file name is appended to the installation path by plain concatenation.
                string chmFile = ApplicationSettings.Window.InstallationPath + "//PrileLin.chm";

                if (File.Exists(chmFile))
                {
                    Process.Start(chmFile);
                }
                else
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0214"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
        }

        /// <summary>
        /// The folder must exist. Otherwise a warning is shown and Explorer is not started. Where
        /// Explorer cannot be started (it is Windows only), the reason is shown.
        /// </summary>
        internal virtual void InstallationFolder()
        {
            // The null test comes first, so Directory.Exists is never asked about a null path.
            if (ApplicationSettings.Window.InstallationPath == null || !Directory.Exists(ApplicationSettings.Window.InstallationPath))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0020"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The folder path is passed to explorer as its argument. Only Win32Exception, raised
            // when the process cannot be started, is caught and shown. Any other exception
            // propagates to the caller.
            try { System.Diagnostics.Process.Start("explorer", ApplicationSettings.Window.InstallationPath); }
            catch (System.ComponentModel.Win32Exception ex) { BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Same existence check as the installation folder, for the project path.
        /// </summary>
        internal virtual void ProjectFolder()
        {
            if (ApplicationSettings.Window.ProjectPath == null || !Directory.Exists(ApplicationSettings.Window.ProjectPath))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0018"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try { System.Diagnostics.Process.Start("explorer", ApplicationSettings.Window.ProjectPath); }
            catch (System.ComponentModel.Win32Exception ex) { BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Same existence check as the installation folder, for the support path.
        /// </summary>
        internal virtual void SupportFolder()
        {
            if (ApplicationSettings.Window.SupportPath == null || !Directory.Exists(ApplicationSettings.Window.SupportPath))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0021"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try { System.Diagnostics.Process.Start("explorer", ApplicationSettings.Window.SupportPath); }
            catch (System.ComponentModel.Win32Exception ex) { BELMETOMessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Modal. The caller waits until the About window is closed.
        /// </summary>
        internal virtual void About()
        {
            new About().ShowDialog();
        }
        #endregion

        #region // Alignment Strings.

        /// <summary>
        /// Rebuilds the alignment list from the project's "Alignment Strings" folder each time the
        /// drop-down opens. The handler is detached for the whole rebuild because Items.Clear and
        /// the SelectedItem assignments raise SelectedIndexChanged, and that would reload an
        /// alignment from disk.
        /// </summary>
        internal virtual void GetAlignments(ToolStripComboBox alignmentComboBox)
        {
            // The wait cursor is set on Program.MainForm, not on this window, and is set back to
            // Default once the list is rebuilt.
            Program.MainForm.Cursor = Cursors.WaitCursor;

            alignmentComboBox.SelectedIndexChanged -= ComboString_SelectedIndexChanged;

            // The current choice is saved so it can be restored after Clear empties the list.
            object selected = alignmentComboBox.SelectedItem;

            // Names come from the project's Alignment Strings folder.
            // ComboString_SelectedIndexChanged builds its file path from the same folder.
            List<string> alignmentList = Helpers.GetAlignmentList(ApplicationSettings.Window.ProjectPath + "\\Alignment Strings\\");

            alignmentComboBox.Items.Clear();

            // The upper-cased MW_0056 caption in angle brackets always sits at index 0. The
            // selection handler treats that exact text as no alignment.
            alignmentComboBox.Items.Add("<" + Program.Language["MW_0056"].ToUpper() + ">");
            foreach (var alignment in alignmentList)
            {
                alignmentComboBox.Items.Add(alignment);
            }

            // Nothing was selected before, so the first entry is chosen. This is always the
            // bracketed upper-case MW_0056 entry.
            if (selected == null)
            {
                alignmentComboBox.SelectedItem = alignmentComboBox.Items[0];
            }
            else if (!alignmentComboBox.Items.Contains(selected))
            {
                // A selection that is no longer among the files is kept at index 1. For example,
                // after SetupText has selected NONE, the first drop-down with files A1 and A2
                // gives the MW_0056 entry, NONE, A1, A2, with NONE still selected.
                alignmentComboBox.Items.Insert(1, selected);
                alignmentComboBox.SelectedItem = selected;
            }
            else
            {
                // The same item is selected again, so the current alignment is kept.
                alignmentComboBox.SelectedItem = selected;
            }

            alignmentComboBox.SelectedIndexChanged += ComboString_SelectedIndexChanged;

            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Same rebuild as the ToolStripComboBox overload, for an BELMETOComboBox. Both lists must
        /// follow the same layout: first entry, then files, then any stale selection at index 1.
        /// </summary>
        internal virtual void GetAlignments(BELMETOComboBox alignmentComboBox)
        {
            Program.MainForm.Cursor = Cursors.WaitCursor;

            alignmentComboBox.SelectedIndexChanged -= ComboString_SelectedIndexChanged;

            object selected = alignmentComboBox.SelectedItem;

            List<string> alignmentList = Helpers.GetAlignmentList(ApplicationSettings.Window.ProjectPath + "\\Alignment Strings\\");

            alignmentComboBox.Items.Clear();

            alignmentComboBox.Items.Add("<" + Program.Language["MW_0056"].ToUpper() + ">");
            foreach (var alignment in alignmentList)
            {
                alignmentComboBox.Items.Add(alignment);
            }

            if (selected == null)
            {
                alignmentComboBox.SelectedItem = alignmentComboBox.Items[0];
            }
            else if (!alignmentComboBox.Items.Contains(selected))
            {
                alignmentComboBox.Items.Insert(1, selected);
                alignmentComboBox.SelectedItem = selected;
            }
            else
            {
                alignmentComboBox.SelectedItem = selected;
            }

            alignmentComboBox.SelectedIndexChanged += ComboString_SelectedIndexChanged;

            Program.MainForm.Cursor = Cursors.Default;
        }

        #endregion

        #endregion

        #region // File.

        #region // Point Cloud.

        /// <summary>
        /// New and Close on both strips call FileNew, which closes the current file through
        /// IFileControl.
        /// </summary>
        private void MenuPCNew_Click(object sender, EventArgs e)
        {
            FileNew();
        }

        private void MenuPCOpenDTM_Click(object sender, EventArgs e)
        {
            FileOpenDTM();
        }

        private void MenuPCOpenPC_Click(object sender, EventArgs e)
        {
            FileOpenPointCloud();
        }

        private void MenuPCLoadBackgroundModel_Click(object sender, EventArgs e)
        {
            FileLoadBackgroundModel();
        }

        private void MenuPCSave_Click(object sender, EventArgs e)
        {
            FileSave();
        }

        /// <summary>
        /// Close goes through FileNew rather than FileClose. Both call CloseFile, so the result is
        /// the same.
        /// </summary>
        private void MenuPCClose_Click(object sender, EventArgs e)
        {
            FileNew();
        }

        private void MenuPCImportLandXML_Click(object sender, EventArgs e)
        {
            FileImportLandXML();
        }

        private void MenuPCImportGENIO_Click(object sender, EventArgs e)
        {
            FileImportGENIO();
        }

        private void MenuPCImportPointCloud_Click(object sender, EventArgs e)
        {
            FileImportPointCloud();
        }

        private void MenuPCMergePointCloud_Click(object sender, EventArgs e)
        {
            FileMergePointCloud();
        }

        /// <summary>
        /// The GPF export needs an IPointCloudView and has no licence check, unlike the
        /// geo-referenced image export below.
        /// </summary>
        private void MenuPCExportGPF_Click(object sender, EventArgs e)
        {
            (CurrentView as IPointCloudView)?.Export(OutPutFormat.GPF);
        }

        /// <summary>
        /// Without a point-cloud licence, the export stops at the licence message.
        /// </summary>
        private void MenuPCExportGeoRefImage_Click(object sender, EventArgs e)
        {
            if (!Program.GetPointCloud())
            {
                BELMETOMessageBox.Show(Program.Language.PrileLinLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            (CurrentView as IPointCloudView)?.TakeGeoReferencedPng();
        }

        private void MenuPCLoadUserData_Click(object sender, EventArgs e)
        {
            (CurrentView as IPointCloudView)?.LoadUserData();
        }

        private void MenuPCClearUserData_Click(object sender, EventArgs e)
        {
            (CurrentView as IPointCloudView)?.ClearUserData();
        }

        /// <summary>
        /// false is the Save item and true is the Save As item. The flag is the only difference
        /// between the two.
        /// </summary>
        private void MenuPCSaveUserData_Click(object sender, EventArgs e)
        {
            (CurrentView as IPointCloudView)?.SaveUserData(false);
        }

        private void MenuPCSaveUserDataAs_Click(object sender, EventArgs e)
        {
            (CurrentView as IPointCloudView)?.SaveUserData(true);
        }

        /// <summary>
        /// Does the same as FileExit, but called directly.
        /// </summary>
        private void MenuPCExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        /// <summary>
        /// Without a point-cloud licence, Save is always disabled. With one, CanSave decides and
        /// fills in the file name shown after "Save".
        /// </summary>
        private void MenuPCFile_DropDownOpening(object sender, EventArgs e)
        {
            if (!Program.GetPointCloud())
            {
                MenuPCSave.Text = Program.Language["MB_SAVE"];
                MenuPCSave.Enabled = false;
            }
            else
            {
                // When the view is not an IFileControl, Save keeps whatever caption and enabled
                // state it had before.
                if (CurrentView is IFileControl fileControl)
                {
                    string fileName = "";

                    // CanSave fills fileName through ref. The name is appended to the Save caption
                    // only when saving is allowed.
                    if (fileControl.CanSave(ref fileName))
                    {
                        MenuPCSave.Text = Program.Language["MB_SAVE"] + " " + fileName;
                        MenuPCSave.Enabled = true;
                    }
                    else
                    {
                        MenuPCSave.Text = Program.Language["MB_SAVE"];
                        MenuPCSave.Enabled = false;
                    }
                }
            }

            // The Recent check runs after the Save logic, so its early return never skips the Save
            // update.
            if (ApplicationSettings.Window.RecentFiles == null || ApplicationSettings.Window.RecentFiles.Count <= 0)
            {
                MenuPCRecent.Enabled = false;
                return;
            }

            // The placeholder keeps Recent as an expandable submenu, so its own DropDownOpening
            // still fires. SetupRecents then replaces the placeholder with the real entries.
            MenuPCRecent.DropDownItems.Clear();
            MenuPCRecent.DropDownItems.Add("temp");

            MenuPCRecent.Enabled = true;
        }

        /// <summary>
        /// sender is the Recent item whose submenu is opening, and SetupRecents refills that same
        /// item.
        /// </summary>
        private void MenuPCRecent_DropDownOpening(object sender, EventArgs e)
        {
            SetupRecents(sender as ToolStripMenuItem);
        }
        #endregion

        #region // Point Cloud.
        /// <summary>
        /// The Edit, Display and Model items all go through DoToolBarAction, so each item does
        /// whatever the view does for that Action value. A null view ignores them.
        /// </summary>
        private void MenuPCSelectAll_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.SelectAll);
        }

        private void MenuPCDeselectAll_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.DeselectAll);
        }

        private void MenuPCSelectPoint_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.SelectPoint);
        }

        private void MenuPCSelectByPolygon_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.SelectByPolygon);
        }

        private void MenuPCDeselectByPolygon_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.DeselectByPolygon);
        }

        private void MenuPCAddFilter_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.Filter);
        }

        private void MenuPCRemoveFilter_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.ClearFilter);
        }

        private void MenuPCAddPoint_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.AddPoint);
        }

        private void MenuPCDragPoints_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.DragPoint);
        }

        private void MenuPCRemoveAllPoints_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.ClearPoints);
        }

        private void MenuPCDeletePoint_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.DeletePoint);
        }

        private void MenuPCAddLine_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.AddLine);
        }

        private void MenuPCInsertPointOnLine_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.InsertPointOnLine);
        }

        /// <summary>
        /// Drag Points on the Lines submenu sends the same DragPoint action as the item on the
        /// Points submenu.
        /// </summary>
        private void MenuPCDragLinePoints_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.DragPoint);
        }

        private void MenuPCRemoveAllLines_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.ClearLines);
        }

        /// <summary>
        /// Delete Point under Lines sends DeletePoint, the same action as the item under Points.
        /// </summary>
        private void MenuPCDeleteLinePoint_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.DeletePoint);
        }

        private void MenuPCDeleteLine_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.DeleteLine);
        }
        #endregion

        #region // Display.
        private void MenuPCRedraw_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.Redraw);
        }

        private void MenuPCZoomWindow_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.ZoomWindow);
        }

        private void MenuPCZoomRealTime_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.ZoomRealTime);
        }

        private void MenuPCZoomExtents_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.ZoomExtents);
        }

        private void MenuPCPan_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.Pan);
        }

        private void MenuPCRotate_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.Rotate);
        }

        /// <summary>
        /// Only a point-cloud view handles this. Any other view ignores the click.
        /// </summary>
        private void MenuPCCenterOnChainageAndOffset_Click(object sender, EventArgs e)
        {
            (CurrentView as IPointCloudView)?.ChOffClick();
        }

        /// <summary>
        /// OpenFeaturesFile decides whether the feature settings are rebuilt.
        /// </summary>
        private void MenuPCFeatureFile_Click(object sender, EventArgs e)
        {
            OpenFeaturesFile();
        }
        #endregion

        #region // View.
        /// <summary>
        /// Syncs the check marks with the stored settings each time the submenu opens, so settings
        /// changed elsewhere show correctly.
        /// </summary>
        private void MenuPCOriginalScene_DropDownOpening(object sender, EventArgs e)
        {
            MenuPCOriLines.Checked = ApplicationSettings.PointCloud.OriShowLines;
            MenuPCOriPoints.Checked = ApplicationSettings.PointCloud.OriShowPoints;
            MenuPCOriPointCloud.Checked = ApplicationSettings.PointCloud.OriShowPointCloud;
            MenuPCOriString.Checked = ApplicationSettings.PointCloud.OriShowString;
            MenuPCOriSelection.Checked = ApplicationSettings.PointCloud.OriShowSelectionZones;
            MenuPCOriDeselection.Checked = ApplicationSettings.PointCloud.OriShowDeselectionZones;
            MenuPCOriShape.Checked = ApplicationSettings.PointCloud.OriShowShape;
            MenuPCOriSection.Checked = ApplicationSettings.PointCloud.OriShowSectionMarkers;
        }

        /// <summary>
        /// Same as the Original Scene handler, but it reads the SelShow settings.
        /// </summary>
        private void MenuPCSelectionScene_DropDownOpening(object sender, EventArgs e)
        {
            MenuPCSelLines.Checked = ApplicationSettings.PointCloud.SelShowLines;
            MenuPCSelPoints.Checked = ApplicationSettings.PointCloud.SelShowPoints;
            MenuPCSelPointCloud.Checked = ApplicationSettings.PointCloud.SelShowPointCloud;
            MenuPCSelString.Checked = ApplicationSettings.PointCloud.SelShowString;
            MenuPCSelSelection.Checked = ApplicationSettings.PointCloud.SelShowSelectionZones;
            MenuPCSelDeselection.Checked = ApplicationSettings.PointCloud.SelShowDeselectionZones;
            MenuPCSelShape.Checked = ApplicationSettings.PointCloud.SelShowShape;
            MenuPCSelSection.Checked = ApplicationSettings.PointCloud.SelShowSectionMarkers;
        }

        /// <summary>
        /// Shared Click handler for all sixteen scene items. CheckOnClick has already flipped the
        /// clicked item, and the others were loaded from settings when their menu opened, so
        /// writing all the flags back is consistent. Then the view is redrawn.
        /// </summary>
        private void UpdateShowMenu(object sender, EventArgs e)
        {
            ApplicationSettings.PointCloud.OriShowLines = MenuPCOriLines.Checked;
            ApplicationSettings.PointCloud.OriShowPoints = MenuPCOriPoints.Checked;
            ApplicationSettings.PointCloud.OriShowPointCloud = MenuPCOriPointCloud.Checked;
            ApplicationSettings.PointCloud.OriShowString = MenuPCOriString.Checked;
            ApplicationSettings.PointCloud.OriShowSelectionZones = MenuPCOriSelection.Checked;
            ApplicationSettings.PointCloud.OriShowDeselectionZones = MenuPCOriDeselection.Checked;
            ApplicationSettings.PointCloud.OriShowShape = MenuPCOriShape.Checked;
            ApplicationSettings.PointCloud.OriShowSectionMarkers = MenuPCOriSection.Checked;

            ApplicationSettings.PointCloud.SelShowLines = MenuPCSelLines.Checked;
            ApplicationSettings.PointCloud.SelShowPoints = MenuPCSelPoints.Checked;
            ApplicationSettings.PointCloud.SelShowPointCloud = MenuPCSelPointCloud.Checked;
            ApplicationSettings.PointCloud.SelShowString = MenuPCSelString.Checked;
            ApplicationSettings.PointCloud.SelShowSelectionZones = MenuPCSelSelection.Checked;
            ApplicationSettings.PointCloud.SelShowDeselectionZones = MenuPCSelDeselection.Checked;
            ApplicationSettings.PointCloud.SelShowShape = MenuPCSelShape.Checked;
            ApplicationSettings.PointCloud.SelShowSectionMarkers = MenuPCSelSection.Checked;

            // A redraw is requested after every toggle. With a null view the redraw is skipped,
            // but the settings have already been written.
            CurrentView?.DoToolBarAction(Action.Redraw);
        }
        #endregion

        #region // Model.

        private void MenuPCTakeSections_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.TakeSections);
        }

        #endregion

        #region // Tunnel.
        /// <summary>
        /// Opens the same settings dialog as Options, in Tunnel mode.
        /// </summary>
        private void MenuPCTunnelSettings_Click(object sender, EventArgs e)
        {
            UpdateDefaultDisplaySettings(SettingsMode.Tunnel);
        }

        /// <summary>
        /// The shape editor gets the current view and runs modally.
        /// </summary>
        private void MenuPCEditShapes_Click(object sender, EventArgs e)
        {
            new ShapeCoordEditor(CurrentView).ShowDialog();
        }

        /// <summary>
        /// The Tunnel items act through ICrossSection. The print and export items below also need a
        /// SectionView and do nothing without one.
        /// </summary>
        private void MenuPCChainages_Click(object sender, EventArgs e)
        {
            (CurrentView as ICrossSection)?.ManageSectionChainages();
        }

        private void MenuPCPrintSection_Click(object sender, EventArgs e)
        {
            (CurrentView as ICrossSection)?.SectionView?.PrintReport();
        }

        private void MenuPCExportTunnel_Click(object sender, EventArgs e)
        {
            (CurrentView as ICrossSection)?.SectionView?.PrintWriggleResults();
        }

        private void MenuPCPrintOverbreak_Click(object sender, EventArgs e)
        {
            (CurrentView as ICrossSection)?.SectionView?.PrintOverbreakResults();
        }

        private void MenuPCPrintDepartures_Click(object sender, EventArgs e)
        {
            (CurrentView as ICrossSection)?.SectionView?.PrintTunnelDepartures();
        }
        #endregion

        #region // Settings.
        /// <summary>
        /// The Options items on both strips open the settings dialog in All mode.
        /// </summary>
        private void MenuPCOptions_Click(object sender, EventArgs e)
        {
            UpdateDefaultDisplaySettings(SettingsMode.All);
        }
        #endregion

        #region // Help.

        private void MenuPCContents_Click(object sender, EventArgs e)
        {
            Contents();
        }

        private void MenuPCInstallationFolder_Click(object sender, EventArgs e)
        {
            InstallationFolder();
        }

        private void MenuPCProjectFolder_Click(object sender, EventArgs e)
        {
            ProjectFolder();
        }

        private void MenuPCSupportFolder_Click(object sender, EventArgs e)
        {
            SupportFolder();
        }

        private void MenuPCAbout_Click(object sender, EventArgs e)
        {
            About();
        }
        #endregion

        #region // Digital Terrain Model.


        #region // File.
        /// <summary>
        /// The DTM strip handlers follow the point-cloud ones and call the same shared File
        /// methods.
        /// </summary>
        private void MenuDTMNew_Click(object sender, EventArgs e)
        {
            FileNew();
        }

        private void MenuDTMOpenDTM_Click(object sender, EventArgs e)
        {
            FileOpenDTM();
        }

        private void MenuDTMOpenPC_Click(object sender, EventArgs e)
        {
            FileOpenPointCloud();
        }

        private void MenuDTMLoadBackgroundModel_Click(object sender, EventArgs e)
        {
            FileLoadBackgroundModel();
        }

        private void MenuDTMSave_Click(object sender, EventArgs e)
        {
            FileSave();
        }

        private void MenuDTMSaveAs_Click(object sender, EventArgs e)
        {
            FileSaveAs();
        }

        /// <summary>
        /// Close on this strip also goes through FileNew.
        /// </summary>
        private void MenuDTMClose_Click(object sender, EventArgs e)
        {
            FileNew();
        }

        private void MenuDTMImportLandXML_Click(object sender, EventArgs e)
        {
            FileImportLandXML();
        }

        private void MenuDTMImportGENIO_Click(object sender, EventArgs e)
        {
            FileImportGENIO();
        }

        /// <summary>
        /// Point-cloud import from the DTM strip acts only when the view implements
        /// IPointCloudView.
        /// </summary>
        private void MenuDTMImportPointCloud_Click(object sender, EventArgs e)
        {
            FileImportPointCloud();
        }

        private void MenuDTMExportLandXML_Click(object sender, EventArgs e)
        {

        }

        private void MenuDTMExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Without a DTM licence, Save and Save As are disabled. When the view is not an
        /// IFileControl, both items keep their previous state.
        /// </summary>
        private void MenuDTMFile_DropDownOpening(object sender, EventArgs e)
        {
            if (!Program.GetDTM())
            {
                MenuDTMSave.Text = Program.Language["MB_SAVE"];
                MenuDTMSave.Enabled = false;
                MenuDTMSaveAs.Enabled = false;
            }
            else if (CurrentView is IFileControl)
            {
                string fileName = "";

                MenuDTMSave.Text = Program.Language["MB_SAVE"] + " " + fileName;
                MenuDTMSave.Enabled = true;
                MenuDTMSaveAs.Enabled = true;
            }

            if (ApplicationSettings.Window.RecentFiles == null || ApplicationSettings.Window.RecentFiles.Count <= 0)
            {
                MenuDTMRecent.Enabled = false;
                return;
            }

            // Placeholder item for the same reason as on the PC File menu. It lets the Recent
            // submenu open and rebuild itself.
            MenuDTMRecent.DropDownItems.Clear();
            MenuDTMRecent.DropDownItems.Add("temp");

            MenuDTMRecent.Enabled = true;
        }

        /// <summary>
        /// Shares SetupRecents with the point-cloud strip, so both Recent lists are built the same
        /// way from the same settings.
        /// </summary>
        private void MenuDTMRecent_DropDownOpening(object sender, EventArgs e)
        {
            SetupRecents(sender as ToolStripMenuItem);
        }
        #endregion

        #region // Edit.
        private void MenuDTMSelectAll_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.SelectAll);
        }

        private void MenuDTMDeselectAll_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.DeselectAll);
        }

        private void MenuDTMSelectByPolygon_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.SelectByPolygon);
        }
        #endregion

        #region // Display.
        private void MenuDTMRedraw_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.Redraw);
        }

        private void MenuDTMZoomExtents_Click(object sender, EventArgs e)
        {
            CurrentView?.DoToolBarAction(Action.ZoomExtents);
        }
        #endregion

        #region // View.
        private void MenuDTMEditingTable_Click(object sender, EventArgs e)
        {
            MenuDTMEditingTable.Checked = !MenuDTMEditingTable.Checked;

            (CurrentView as IDTMView)?.ToggleEditingTable(MenuDTMEditingTable.Checked);
        }

        private void MenuDTMModelInfoWindow_Click(object sender, EventArgs e)
        {
            MenuDTMModelInfoWindow.Checked = !MenuDTMModelInfoWindow.Checked;

            (CurrentView as IDTMView)?.ToggleModelInfoWindow(MenuDTMModelInfoWindow.Checked);
        }

        private void MenuDTMStringList_Click(object sender, EventArgs e)
        {
            MenuDTMStringList.Checked = !MenuDTMStringList.Checked;

            (CurrentView as IDTMView)?.ToggleStringList(MenuDTMStringList.Checked);
        }

        /// <summary>
        /// Check marks are refreshed from the view on every open.
        /// </summary>
        private void MenuDTMView_DropDownOpening(object sender, EventArgs e)
        {
            if (CurrentView is IDTMView view)
            {
                MenuDTMEditingTable.Checked = view.ShowEditingTable;
                MenuDTMModelInfoWindow.Checked = view.ShowModelInfoWindow;
                MenuDTMStringList.Checked = view.ShowStringList;
            }
            else
            {
                // A view that does not implement IDTMView shows all three items unchecked.
                MenuDTMEditingTable.Checked = false;
                MenuDTMModelInfoWindow.Checked = false;
                MenuDTMStringList.Checked = false;
            }
        }
        #endregion

        #region // Settings.
        private void MenuDTMOptions_Click(object sender, EventArgs e)
        {
            UpdateDefaultDisplaySettings(SettingsMode.All);
        }
        #endregion

        #region // Help.
        private void MenuDTMContents_Click(object sender, EventArgs e)
        {
            Contents();
        }

        private void MenuDTMInstallationFolder_Click(object sender, EventArgs e)
        {
            InstallationFolder();
        }

        private void MenuDTMProjectFolder_Click(object sender, EventArgs e)
        {
            ProjectFolder();
        }

        private void MenuDTMSupportFolder_Click(object sender, EventArgs e)
        {
            SupportFolder();
        }

        private void MenuDTMAbout_Click(object sender, EventArgs e)
        {
            About();
        }
        #endregion



        #region // Alignment strings.
        /// <summary>
        /// Refreshes the alignment list each time either strip's combo opens. The cast selects the
        /// ToolStripComboBox overload of GetAlignments.
        /// </summary>
        private void ComboString_DropDown(object sender, EventArgs e)
        {
            GetAlignments(sender as ToolStripComboBox);
        }

        /// <summary>
        /// Loads the alignment picked in either combo and hands it to FileController. Choosing
        /// NONE, an empty selection, a missing file or a file that fails to load all end with
        /// UpdateAlignment(null). A failed choice therefore never leaves the previous alignment
        /// active.
        /// </summary>
        private void ComboString_SelectedIndexChanged(object sender, EventArgs e)
        {
            // One handler serves both strips, so the combo is taken from sender rather than from a
            // field.
            ComboBox comboBox = (sender as ToolStripComboBox)?.ComboBox;

            // A sender that is not a ToolStripComboBox leaves the current alignment as it is.
            if (comboBox == null) return;

            object selected = comboBox.SelectedItem;

            // Both "none" entries clear it: NONE, which SetupText puts in, and the bracketed
            // MW_0056 entry that heads the list GetAlignments builds.
            if (selected == null || selected.ToString() == Program.Language.NONE || selected.ToString() == "<" + Program.Language["MW_0056"].ToUpper() + ">")
            {
                // Passing null tells FileController to drop the current alignment.
                Program.FileController.UpdateAlignment(null);
                return;
            }

            // Re-selecting the alignment that is already current returns before any disk access.
            if (Program.FileController.CurrentAlignment != null)
            {
                // Plain string equality against the StringName of the alignment that is already
                // loaded.
                if (Program.FileController.CurrentAlignment.StringName == selected.ToString())
                {
                    // Selecting the same alignment again so do nothing.
                    return;
                }
            }

            // With no project folder there is no path to build. The selection stays in the combo
            // but the current alignment is left unchanged.
            if (ApplicationSettings.Window.ProjectPath == null) return;

            // Create alignment path from user selected alignment name.
            string alignmentPath = ApplicationSettings.Window.ProjectPath + "\\Alignment Strings\\" + selected + "\\" + selected + ".nst";

            // The file is expected at <project>\Alignment Strings\<name>\<name>.nst. For example,
            // selecting "A1" looks for ...\Alignment Strings\A1\A1.nst.
            if (!File.Exists(alignmentPath))
            {
                // The same message is shown for a missing file and for a failed load, and both
                // clear the alignment.
                BELMETOMessageBox.Show(Program.Language["MB_0024"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Program.FileController.UpdateAlignment(null);
                return;
            }

            try
            {
                // The new Alignment is loaded before FileController receives it. If LoadNST
                // throws, the object is never handed over.
                Alignment alignment = new Alignment();
                alignment.LoadNST(alignmentPath);

                Program.FileController.UpdateAlignment(alignment);
            }
            catch
            {
                // The catch handles every exception type, whether thrown by LoadNST or by
                // UpdateAlignment, and in both cases ends with no alignment.
                BELMETOMessageBox.Show(Program.Language["MB_0024"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                Program.FileController.UpdateAlignment(null);
            }
        }
        #endregion
        #endregion

        #region // Event Handlers.

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so the form sees keys before the focused
        /// control. Without the focused-entry check, typing into a text box would also trigger view
        /// shortcuts.
        /// </summary>
        private void ViewContainer_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are forwarded only to views that implement IKeyboard. e.Handled is left as the
            // view sets it.
            if (CheckForFocusedEntry()) return;

            (CurrentView as IKeyboard)?.DoKeyDown(sender, e);
        }

        /// <summary>
        /// KeyUp uses the same focus test, so a key released in a text box is not passed to the
        /// view either.
        /// </summary>
        private void ViewContainer_KeyUp(object sender, KeyEventArgs e)
        {
            if (CheckForFocusedEntry()) return;

            (CurrentView as IKeyboard)?.DoKeyUp(sender, e);
        }

        /// <summary>
        /// Shape import is offered only on the DTM strip's Import submenu.
        /// </summary>
        private void eSRIShapeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FileImportShape();
        }

        /// <summary>
        /// A new TBM control dialog is created on each click and shown modally.
        /// </summary>
        private void MenuTBMContol_Click(object sender, EventArgs e)
        {
            new TBMControl().ShowDialog();
        }

        private void MenuDTMComboString_Click(object sender, EventArgs e)
        {

        }
        #endregion

        #region // Disposal.
        /// <summary>
        /// Releases designer components before the base Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose, when disposing is true, and not
            // on the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Base Form disposal releases the child controls, including ViewPanel and the view it
            // hosts.
            base.Dispose(disposing);
        }
        #endregion

        #region // Component Designer generated code.
        /// <summary>
        /// The PC strip starts disabled and is set as the MainMenuStrip. KeyPreview routes keys to
        /// the form's KeyDown and KeyUp handlers. TabControlMain starts hidden behind ViewPanel.
        /// </summary>
        private void InitializeComponent()
        {
            this.MenuPC = new System.Windows.Forms.MenuStrip();
            this.MenuPCFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCNew = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOpenDTM = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOpenPC = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCLoadBackgroundModel = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSave = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCRecent = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCImport = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCImportLandXML = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCImportGENIO = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCImportPointCloud = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCMerge = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCMergePointCloud = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCExport = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCExportGPF = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCExportGeoRefImage = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCLoadUserData = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCClearUserData = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSaveUserData = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSaveUserDataAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCExit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCDeselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCSelectPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelectByPolygon = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCDeselectByPolygon = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCAddFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCRemoveFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCAddPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCDragPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCRemoveAllPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCDeletePoint = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCLines = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCAddLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCInsertPointOnLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCDragLinePoints = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCRemoveAllLines = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCDeleteLinePoint = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCDeleteLine = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCRedraw = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCZoomWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCZoomRealTime = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCZoomExtents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCPan = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCRotate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCCenterOnChainageAndOffset = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCFeatureFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCView = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOriginalScene = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOriLines = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOriPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOriPointCloud = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOriString = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOriSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOriDeselection = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOriShape = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOriSection = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelectionScene = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelLines = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelPoints = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelPointCloud = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelString = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelSelection = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelDeselection = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelShape = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSelSection = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCModel = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCTakeSections = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCTunnel = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCTunnelSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCEditShapes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCChainages = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCPrintSection = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCExportTunnel = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCPrintOverbreak = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCPrintDepartures = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuTBMContol = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCContents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCShowFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCInstallationFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCProjectFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCSupportFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuPCAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPCComboString = new System.Windows.Forms.ToolStripComboBox();
            this.MenuDTM = new System.Windows.Forms.MenuStrip();
            this.MenuDTMFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMNew = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMOpenDTM = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMOpenPC = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMLoad = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMLoadBackgroundModel = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMSave = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMRecent = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuDTMImport = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMImportLandXML = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMImportGENIO = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMImportPointCloud = new System.Windows.Forms.ToolStripMenuItem();
            this.eSRIShapeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMExport = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMExportLandXML = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuDTMExit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMDeselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuDTMSelectByPolygon = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMDisplay = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMRedraw = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuDTMZoomExtents = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMView = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMEditingTable = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMModelInfoWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMStringList = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMContents = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuDTMShowFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMInstallationFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMProjectFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMSupportFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuDTMAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDTMComboString = new System.Windows.Forms.ToolStripComboBox();
            this.StatusMain = new System.Windows.Forms.StatusStrip();
            this.StatusWarningImage = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusWarningLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusChOff = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusEastNorth = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusProgressLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.ViewPanel = new System.Windows.Forms.Panel();
            this.TabControlMain = new PrileLin.Controls.BELMETOTabControl();
            this.MenuPC.SuspendLayout();
            this.MenuDTM.SuspendLayout();
            this.StatusMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuPC
            // 
            this.MenuPC.Enabled = false;
            this.MenuPC.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCFile,
            this.MenuPCEdit,
            this.MenuPCDisplay,
            this.MenuPCView,
            this.MenuPCModel,
            this.MenuPCTunnel,
            this.MenuPCSettings,
            this.MenuPCHelp,
            this.MenuPCComboString});
            this.MenuPC.Location = new System.Drawing.Point(0, 27);
            this.MenuPC.Name = "MenuPC";
            this.MenuPC.Size = new System.Drawing.Size(856, 27);
            this.MenuPC.TabIndex = 0;
            this.MenuPC.Text = "menuStrip1";
            // 
            // MenuPCFile
            // 
            this.MenuPCFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCNew,
            this.MenuPCOpen,
            this.MenuPCLoad,
            this.MenuPCSave,
            this.MenuPCRecent,
            this.MenuPCClose,
            this.toolStripSeparator1,
            this.MenuPCImport,
            this.MenuPCMerge,
            this.MenuPCExport,
            this.toolStripSeparator2,
            this.MenuPCLoadUserData,
            this.MenuPCClearUserData,
            this.MenuPCSaveUserData,
            this.MenuPCSaveUserDataAs,
            this.toolStripSeparator3,
            this.MenuPCExit});
            this.MenuPCFile.Name = "MenuPCFile";
            this.MenuPCFile.Size = new System.Drawing.Size(37, 23);
            this.MenuPCFile.Text = "File";
            this.MenuPCFile.DropDownOpening += new System.EventHandler(this.MenuPCFile_DropDownOpening);
            // 
            // MenuPCNew
            // 
            this.MenuPCNew.Name = "MenuPCNew";
            this.MenuPCNew.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N;
            this.MenuPCNew.Size = new System.Drawing.Size(176, 22);
            this.MenuPCNew.Text = "New";
            this.MenuPCNew.Click += new System.EventHandler(this.MenuPCNew_Click);
            // 
            // MenuPCOpen
            // 
            this.MenuPCOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCOpenDTM,
            this.MenuPCOpenPC});
            this.MenuPCOpen.Name = "MenuPCOpen";
            this.MenuPCOpen.Size = new System.Drawing.Size(176, 22);
            this.MenuPCOpen.Text = "Open";
            // 
            // MenuPCOpenDTM
            // 
            this.MenuPCOpenDTM.Name = "MenuPCOpenDTM";
            this.MenuPCOpenDTM.Size = new System.Drawing.Size(137, 22);
            this.MenuPCOpenDTM.Text = "DTM";
            this.MenuPCOpenDTM.Click += new System.EventHandler(this.MenuPCOpenDTM_Click);
            // 
            // MenuPCOpenPC
            // 
            this.MenuPCOpenPC.Name = "MenuPCOpenPC";
            this.MenuPCOpenPC.Size = new System.Drawing.Size(137, 22);
            this.MenuPCOpenPC.Text = "Point Cloud";
            this.MenuPCOpenPC.Click += new System.EventHandler(this.MenuPCOpenPC_Click);
            // 
            // MenuPCLoad
            // 
            this.MenuPCLoad.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCLoadBackgroundModel});
            this.MenuPCLoad.Name = "MenuPCLoad";
            this.MenuPCLoad.Size = new System.Drawing.Size(176, 22);
            this.MenuPCLoad.Text = "Load";
            // 
            // MenuPCLoadBackgroundModel
            // 
            this.MenuPCLoadBackgroundModel.Name = "MenuPCLoadBackgroundModel";
            this.MenuPCLoadBackgroundModel.Size = new System.Drawing.Size(175, 22);
            this.MenuPCLoadBackgroundModel.Text = "Background Model";
            this.MenuPCLoadBackgroundModel.Click += new System.EventHandler(this.MenuPCLoadBackgroundModel_Click);
            // 
            // MenuPCSave
            // 
            this.MenuPCSave.Name = "MenuPCSave";
            this.MenuPCSave.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
            this.MenuPCSave.Size = new System.Drawing.Size(176, 22);
            this.MenuPCSave.Text = "Save";
            this.MenuPCSave.Click += new System.EventHandler(this.MenuPCSave_Click);
            // 
            // MenuPCRecent
            // 
            this.MenuPCRecent.Name = "MenuPCRecent";
            this.MenuPCRecent.Size = new System.Drawing.Size(176, 22);
            this.MenuPCRecent.Text = "Recent";
            this.MenuPCRecent.DropDownOpening += new System.EventHandler(this.MenuPCRecent_DropDownOpening);
            // 
            // MenuPCClose
            // 
            this.MenuPCClose.Name = "MenuPCClose";
            this.MenuPCClose.Size = new System.Drawing.Size(176, 22);
            this.MenuPCClose.Text = "Close";
            this.MenuPCClose.Click += new System.EventHandler(this.MenuPCClose_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(173, 6);
            // 
            // MenuPCImport
            // 
            this.MenuPCImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCImportLandXML,
            this.MenuPCImportGENIO,
            this.MenuPCImportPointCloud});
            this.MenuPCImport.Name = "MenuPCImport";
            this.MenuPCImport.Size = new System.Drawing.Size(176, 22);
            this.MenuPCImport.Text = "Import";
            // 
            // MenuPCImportLandXML
            // 
            this.MenuPCImportLandXML.Name = "MenuPCImportLandXML";
            this.MenuPCImportLandXML.Size = new System.Drawing.Size(137, 22);
            this.MenuPCImportLandXML.Text = "Land XML";
            this.MenuPCImportLandXML.Click += new System.EventHandler(this.MenuPCImportLandXML_Click);
            // 
            // MenuPCImportGENIO
            // 
            this.MenuPCImportGENIO.Name = "MenuPCImportGENIO";
            this.MenuPCImportGENIO.Size = new System.Drawing.Size(137, 22);
            this.MenuPCImportGENIO.Text = "MX GENIO";
            this.MenuPCImportGENIO.Click += new System.EventHandler(this.MenuPCImportGENIO_Click);
            // 
            // MenuPCImportPointCloud
            // 
            this.MenuPCImportPointCloud.Name = "MenuPCImportPointCloud";
            this.MenuPCImportPointCloud.Size = new System.Drawing.Size(137, 22);
            this.MenuPCImportPointCloud.Text = "Point Cloud";
            this.MenuPCImportPointCloud.Click += new System.EventHandler(this.MenuPCImportPointCloud_Click);
            // 
            // MenuPCMerge
            // 
            this.MenuPCMerge.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCMergePointCloud});
            this.MenuPCMerge.Name = "MenuPCMerge";
            this.MenuPCMerge.Size = new System.Drawing.Size(176, 22);
            this.MenuPCMerge.Text = "Merge";
            // 
            // MenuPCMergePointCloud
            // 
            this.MenuPCMergePointCloud.Name = "MenuPCMergePointCloud";
            this.MenuPCMergePointCloud.Size = new System.Drawing.Size(137, 22);
            this.MenuPCMergePointCloud.Text = "Point Cloud";
            this.MenuPCMergePointCloud.Click += new System.EventHandler(this.MenuPCMergePointCloud_Click);
            // 
            // MenuPCExport
            // 
            this.MenuPCExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCExportGPF,
            this.MenuPCExportGeoRefImage});
            this.MenuPCExport.Name = "MenuPCExport";
            this.MenuPCExport.Size = new System.Drawing.Size(176, 22);
            this.MenuPCExport.Text = "Export";
            // 
            // MenuPCExportGPF
            // 
            this.MenuPCExportGPF.Name = "MenuPCExportGPF";
            this.MenuPCExportGPF.Size = new System.Drawing.Size(186, 22);
            this.MenuPCExportGPF.Text = "GPF";
            this.MenuPCExportGPF.Click += new System.EventHandler(this.MenuPCExportGPF_Click);
            // 
            // MenuPCExportGeoRefImage
            // 
            this.MenuPCExportGeoRefImage.Name = "MenuPCExportGeoRefImage";
            this.MenuPCExportGeoRefImage.Size = new System.Drawing.Size(186, 22);
            this.MenuPCExportGeoRefImage.Text = "Geo-Referenced PNG";
            this.MenuPCExportGeoRefImage.Click += new System.EventHandler(this.MenuPCExportGeoRefImage_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(173, 6);
            // 
            // MenuPCLoadUserData
            // 
            this.MenuPCLoadUserData.Name = "MenuPCLoadUserData";
            this.MenuPCLoadUserData.Size = new System.Drawing.Size(176, 22);
            this.MenuPCLoadUserData.Text = "Load User Data";
            this.MenuPCLoadUserData.Click += new System.EventHandler(this.MenuPCLoadUserData_Click);
            // 
            // MenuPCClearUserData
            // 
            this.MenuPCClearUserData.Name = "MenuPCClearUserData";
            this.MenuPCClearUserData.Size = new System.Drawing.Size(176, 22);
            this.MenuPCClearUserData.Text = "Clear User Data";
            this.MenuPCClearUserData.Click += new System.EventHandler(this.MenuPCClearUserData_Click);
            // 
            // MenuPCSaveUserData
            // 
            this.MenuPCSaveUserData.Name = "MenuPCSaveUserData";
            this.MenuPCSaveUserData.Size = new System.Drawing.Size(176, 22);
            this.MenuPCSaveUserData.Text = "Save User Data";
            this.MenuPCSaveUserData.Click += new System.EventHandler(this.MenuPCSaveUserData_Click);
            // 
            // MenuPCSaveUserDataAs
            // 
            this.MenuPCSaveUserDataAs.Name = "MenuPCSaveUserDataAs";
            this.MenuPCSaveUserDataAs.Size = new System.Drawing.Size(176, 22);
            this.MenuPCSaveUserDataAs.Text = "Save User Data As...";
            this.MenuPCSaveUserDataAs.Click += new System.EventHandler(this.MenuPCSaveUserDataAs_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(173, 6);
            // 
            // MenuPCExit
            // 
            this.MenuPCExit.Name = "MenuPCExit";
            this.MenuPCExit.Size = new System.Drawing.Size(176, 22);
            this.MenuPCExit.Text = "Exit";
            this.MenuPCExit.Click += new System.EventHandler(this.MenuPCExit_Click);
            // 
            // MenuPCEdit
            // 
            this.MenuPCEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCSelect,
            this.MenuPCFilter,
            this.MenuPCPoints,
            this.MenuPCLines});
            this.MenuPCEdit.Name = "MenuPCEdit";
            this.MenuPCEdit.Size = new System.Drawing.Size(39, 23);
            this.MenuPCEdit.Text = "Edit";
            // 
            // MenuPCSelect
            // 
            this.MenuPCSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCSelectAll,
            this.MenuPCDeselectAll,
            this.toolStripSeparator4,
            this.MenuPCSelectPoint,
            this.MenuPCSelectByPolygon,
            this.MenuPCDeselectByPolygon});
            this.MenuPCSelect.Name = "MenuPCSelect";
            this.MenuPCSelect.Size = new System.Drawing.Size(107, 22);
            this.MenuPCSelect.Text = "Select";
            // 
            // MenuPCSelectAll
            // 
            this.MenuPCSelectAll.Name = "MenuPCSelectAll";
            this.MenuPCSelectAll.Size = new System.Drawing.Size(181, 22);
            this.MenuPCSelectAll.Text = "Select All";
            this.MenuPCSelectAll.Click += new System.EventHandler(this.MenuPCSelectAll_Click);
            // 
            // MenuPCDeselectAll
            // 
            this.MenuPCDeselectAll.Name = "MenuPCDeselectAll";
            this.MenuPCDeselectAll.Size = new System.Drawing.Size(181, 22);
            this.MenuPCDeselectAll.Text = "Deselect All";
            this.MenuPCDeselectAll.Click += new System.EventHandler(this.MenuPCDeselectAll_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(178, 6);
            // 
            // MenuPCSelectPoint
            // 
            this.MenuPCSelectPoint.Name = "MenuPCSelectPoint";
            this.MenuPCSelectPoint.Size = new System.Drawing.Size(181, 22);
            this.MenuPCSelectPoint.Text = "Select Point";
            this.MenuPCSelectPoint.Click += new System.EventHandler(this.MenuPCSelectPoint_Click);
            // 
            // MenuPCSelectByPolygon
            // 
            this.MenuPCSelectByPolygon.Name = "MenuPCSelectByPolygon";
            this.MenuPCSelectByPolygon.Size = new System.Drawing.Size(181, 22);
            this.MenuPCSelectByPolygon.Text = "Select By Polygon";
            this.MenuPCSelectByPolygon.Click += new System.EventHandler(this.MenuPCSelectByPolygon_Click);
            // 
            // MenuPCDeselectByPolygon
            // 
            this.MenuPCDeselectByPolygon.Name = "MenuPCDeselectByPolygon";
            this.MenuPCDeselectByPolygon.Size = new System.Drawing.Size(181, 22);
            this.MenuPCDeselectByPolygon.Text = "Deselect by Polygon";
            this.MenuPCDeselectByPolygon.Click += new System.EventHandler(this.MenuPCDeselectByPolygon_Click);
            // 
            // MenuPCFilter
            // 
            this.MenuPCFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCAddFilter,
            this.MenuPCRemoveFilter});
            this.MenuPCFilter.Name = "MenuPCFilter";
            this.MenuPCFilter.Size = new System.Drawing.Size(107, 22);
            this.MenuPCFilter.Text = "Filter";
            // 
            // MenuPCAddFilter
            // 
            this.MenuPCAddFilter.Name = "MenuPCAddFilter";
            this.MenuPCAddFilter.Size = new System.Drawing.Size(146, 22);
            this.MenuPCAddFilter.Text = "Add Filter";
            this.MenuPCAddFilter.Click += new System.EventHandler(this.MenuPCAddFilter_Click);
            // 
            // MenuPCRemoveFilter
            // 
            this.MenuPCRemoveFilter.Name = "MenuPCRemoveFilter";
            this.MenuPCRemoveFilter.Size = new System.Drawing.Size(146, 22);
            this.MenuPCRemoveFilter.Text = "Remove Filter";
            this.MenuPCRemoveFilter.Click += new System.EventHandler(this.MenuPCRemoveFilter_Click);
            // 
            // MenuPCPoints
            // 
            this.MenuPCPoints.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCAddPoint,
            this.MenuPCDragPoints,
            this.toolStripSeparator5,
            this.MenuPCRemoveAllPoints,
            this.MenuPCDeletePoint});
            this.MenuPCPoints.Name = "MenuPCPoints";
            this.MenuPCPoints.Size = new System.Drawing.Size(107, 22);
            this.MenuPCPoints.Text = "Points";
            // 
            // MenuPCAddPoint
            // 
            this.MenuPCAddPoint.Name = "MenuPCAddPoint";
            this.MenuPCAddPoint.Size = new System.Drawing.Size(170, 22);
            this.MenuPCAddPoint.Text = "Add Point";
            this.MenuPCAddPoint.Click += new System.EventHandler(this.MenuPCAddPoint_Click);
            // 
            // MenuPCDragPoints
            // 
            this.MenuPCDragPoints.Name = "MenuPCDragPoints";
            this.MenuPCDragPoints.Size = new System.Drawing.Size(170, 22);
            this.MenuPCDragPoints.Text = "Drag Points";
            this.MenuPCDragPoints.Click += new System.EventHandler(this.MenuPCDragPoints_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(167, 6);
            // 
            // MenuPCRemoveAllPoints
            // 
            this.MenuPCRemoveAllPoints.Name = "MenuPCRemoveAllPoints";
            this.MenuPCRemoveAllPoints.Size = new System.Drawing.Size(170, 22);
            this.MenuPCRemoveAllPoints.Text = "Remove All Points";
            this.MenuPCRemoveAllPoints.Click += new System.EventHandler(this.MenuPCRemoveAllPoints_Click);
            // 
            // MenuPCDeletePoint
            // 
            this.MenuPCDeletePoint.Name = "MenuPCDeletePoint";
            this.MenuPCDeletePoint.Size = new System.Drawing.Size(170, 22);
            this.MenuPCDeletePoint.Text = "Delete Point";
            this.MenuPCDeletePoint.Click += new System.EventHandler(this.MenuPCDeletePoint_Click);
            // 
            // MenuPCLines
            // 
            this.MenuPCLines.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCAddLine,
            this.MenuPCInsertPointOnLine,
            this.MenuPCDragLinePoints,
            this.toolStripSeparator6,
            this.MenuPCRemoveAllLines,
            this.MenuPCDeleteLinePoint,
            this.MenuPCDeleteLine});
            this.MenuPCLines.Name = "MenuPCLines";
            this.MenuPCLines.Size = new System.Drawing.Size(107, 22);
            this.MenuPCLines.Text = "Lines";
            // 
            // MenuPCAddLine
            // 
            this.MenuPCAddLine.Name = "MenuPCAddLine";
            this.MenuPCAddLine.Size = new System.Drawing.Size(178, 22);
            this.MenuPCAddLine.Text = "Add Line";
            this.MenuPCAddLine.Click += new System.EventHandler(this.MenuPCAddLine_Click);
            // 
            // MenuPCInsertPointOnLine
            // 
            this.MenuPCInsertPointOnLine.Name = "MenuPCInsertPointOnLine";
            this.MenuPCInsertPointOnLine.Size = new System.Drawing.Size(178, 22);
            this.MenuPCInsertPointOnLine.Text = "Insert Point On Line";
            this.MenuPCInsertPointOnLine.Click += new System.EventHandler(this.MenuPCInsertPointOnLine_Click);
            // 
            // MenuPCDragLinePoints
            // 
            this.MenuPCDragLinePoints.Name = "MenuPCDragLinePoints";
            this.MenuPCDragLinePoints.Size = new System.Drawing.Size(178, 22);
            this.MenuPCDragLinePoints.Text = "Drag Points";
            this.MenuPCDragLinePoints.Click += new System.EventHandler(this.MenuPCDragLinePoints_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(175, 6);
            // 
            // MenuPCRemoveAllLines
            // 
            this.MenuPCRemoveAllLines.Name = "MenuPCRemoveAllLines";
            this.MenuPCRemoveAllLines.Size = new System.Drawing.Size(178, 22);
            this.MenuPCRemoveAllLines.Text = "Remove All Lines";
            this.MenuPCRemoveAllLines.Click += new System.EventHandler(this.MenuPCRemoveAllLines_Click);
            // 
            // MenuPCDeleteLinePoint
            // 
            this.MenuPCDeleteLinePoint.Name = "MenuPCDeleteLinePoint";
            this.MenuPCDeleteLinePoint.Size = new System.Drawing.Size(178, 22);
            this.MenuPCDeleteLinePoint.Text = "Delete Point";
            this.MenuPCDeleteLinePoint.Click += new System.EventHandler(this.MenuPCDeleteLinePoint_Click);
            // 
            // MenuPCDeleteLine
            // 
            this.MenuPCDeleteLine.Name = "MenuPCDeleteLine";
            this.MenuPCDeleteLine.Size = new System.Drawing.Size(178, 22);
            this.MenuPCDeleteLine.Text = "Delete Line";
            this.MenuPCDeleteLine.Click += new System.EventHandler(this.MenuPCDeleteLine_Click);
            // 
            // MenuPCDisplay
            // 
            this.MenuPCDisplay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCRedraw,
            this.toolStripSeparator7,
            this.MenuPCZoomWindow,
            this.MenuPCZoomRealTime,
            this.MenuPCZoomExtents,
            this.toolStripSeparator8,
            this.MenuPCPan,
            this.MenuPCRotate,
            this.toolStripSeparator9,
            this.MenuPCCenterOnChainageAndOffset,
            this.toolStripSeparator10,
            this.MenuPCFeatureFile});
            this.MenuPCDisplay.Name = "MenuPCDisplay";
            this.MenuPCDisplay.Size = new System.Drawing.Size(57, 23);
            this.MenuPCDisplay.Text = "Display";
            // 
            // MenuPCRedraw
            // 
            this.MenuPCRedraw.Name = "MenuPCRedraw";
            this.MenuPCRedraw.Size = new System.Drawing.Size(237, 22);
            this.MenuPCRedraw.Text = "Redraw";
            this.MenuPCRedraw.Click += new System.EventHandler(this.MenuPCRedraw_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(234, 6);
            // 
            // MenuPCZoomWindow
            // 
            this.MenuPCZoomWindow.Name = "MenuPCZoomWindow";
            this.MenuPCZoomWindow.Size = new System.Drawing.Size(237, 22);
            this.MenuPCZoomWindow.Text = "Zoom Window";
            this.MenuPCZoomWindow.Click += new System.EventHandler(this.MenuPCZoomWindow_Click);
            // 
            // MenuPCZoomRealTime
            // 
            this.MenuPCZoomRealTime.Name = "MenuPCZoomRealTime";
            this.MenuPCZoomRealTime.Size = new System.Drawing.Size(237, 22);
            this.MenuPCZoomRealTime.Text = "Zoom Real Time";
            this.MenuPCZoomRealTime.Click += new System.EventHandler(this.MenuPCZoomRealTime_Click);
            // 
            // MenuPCZoomExtents
            // 
            this.MenuPCZoomExtents.Name = "MenuPCZoomExtents";
            this.MenuPCZoomExtents.Size = new System.Drawing.Size(237, 22);
            this.MenuPCZoomExtents.Text = "Zoom Extents";
            this.MenuPCZoomExtents.Click += new System.EventHandler(this.MenuPCZoomExtents_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(234, 6);
            // 
            // MenuPCPan
            // 
            this.MenuPCPan.Name = "MenuPCPan";
            this.MenuPCPan.Size = new System.Drawing.Size(237, 22);
            this.MenuPCPan.Text = "Pan";
            this.MenuPCPan.Click += new System.EventHandler(this.MenuPCPan_Click);
            // 
            // MenuPCRotate
            // 
            this.MenuPCRotate.Name = "MenuPCRotate";
            this.MenuPCRotate.Size = new System.Drawing.Size(237, 22);
            this.MenuPCRotate.Text = "Rotate";
            this.MenuPCRotate.Click += new System.EventHandler(this.MenuPCRotate_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(234, 6);
            // 
            // MenuPCCenterOnChainageAndOffset
            // 
            this.MenuPCCenterOnChainageAndOffset.Name = "MenuPCCenterOnChainageAndOffset";
            this.MenuPCCenterOnChainageAndOffset.Size = new System.Drawing.Size(237, 22);
            this.MenuPCCenterOnChainageAndOffset.Text = "Center on Chainage and Offset";
            this.MenuPCCenterOnChainageAndOffset.Click += new System.EventHandler(this.MenuPCCenterOnChainageAndOffset_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(234, 6);
            // 
            // MenuPCFeatureFile
            // 
            this.MenuPCFeatureFile.Name = "MenuPCFeatureFile";
            this.MenuPCFeatureFile.Size = new System.Drawing.Size(237, 22);
            this.MenuPCFeatureFile.Text = "Feature File...";
            this.MenuPCFeatureFile.Click += new System.EventHandler(this.MenuPCFeatureFile_Click);
            // 
            // MenuPCView
            // 
            this.MenuPCView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCOriginalScene,
            this.MenuPCSelectionScene});
            this.MenuPCView.Name = "MenuPCView";
            this.MenuPCView.Size = new System.Drawing.Size(44, 23);
            this.MenuPCView.Text = "View";
            // 
            // MenuPCOriginalScene
            // 
            this.MenuPCOriginalScene.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCOriLines,
            this.MenuPCOriPoints,
            this.MenuPCOriPointCloud,
            this.MenuPCOriString,
            this.MenuPCOriSelection,
            this.MenuPCOriDeselection,
            this.MenuPCOriShape,
            this.MenuPCOriSection});
            this.MenuPCOriginalScene.Name = "MenuPCOriginalScene";
            this.MenuPCOriginalScene.Size = new System.Drawing.Size(156, 22);
            this.MenuPCOriginalScene.Text = "Original Scene";
            this.MenuPCOriginalScene.DropDownOpening += new System.EventHandler(this.MenuPCOriginalScene_DropDownOpening);
            // 
            // MenuPCOriLines
            // 
            this.MenuPCOriLines.CheckOnClick = true;
            this.MenuPCOriLines.Name = "MenuPCOriLines";
            this.MenuPCOriLines.Size = new System.Drawing.Size(170, 22);
            this.MenuPCOriLines.Text = "Lines";
            this.MenuPCOriLines.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCOriPoints
            // 
            this.MenuPCOriPoints.CheckOnClick = true;
            this.MenuPCOriPoints.Name = "MenuPCOriPoints";
            this.MenuPCOriPoints.Size = new System.Drawing.Size(170, 22);
            this.MenuPCOriPoints.Text = "Points";
            this.MenuPCOriPoints.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCOriPointCloud
            // 
            this.MenuPCOriPointCloud.CheckOnClick = true;
            this.MenuPCOriPointCloud.Name = "MenuPCOriPointCloud";
            this.MenuPCOriPointCloud.Size = new System.Drawing.Size(170, 22);
            this.MenuPCOriPointCloud.Text = "Point Cloud";
            this.MenuPCOriPointCloud.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCOriString
            // 
            this.MenuPCOriString.CheckOnClick = true;
            this.MenuPCOriString.Name = "MenuPCOriString";
            this.MenuPCOriString.Size = new System.Drawing.Size(170, 22);
            this.MenuPCOriString.Text = "String";
            this.MenuPCOriString.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCOriSelection
            // 
            this.MenuPCOriSelection.CheckOnClick = true;
            this.MenuPCOriSelection.Name = "MenuPCOriSelection";
            this.MenuPCOriSelection.Size = new System.Drawing.Size(170, 22);
            this.MenuPCOriSelection.Text = "Selection Zones";
            this.MenuPCOriSelection.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCOriDeselection
            // 
            this.MenuPCOriDeselection.CheckOnClick = true;
            this.MenuPCOriDeselection.Name = "MenuPCOriDeselection";
            this.MenuPCOriDeselection.Size = new System.Drawing.Size(170, 22);
            this.MenuPCOriDeselection.Text = "Deselection Zones";
            this.MenuPCOriDeselection.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCOriShape
            // 
            this.MenuPCOriShape.CheckOnClick = true;
            this.MenuPCOriShape.Name = "MenuPCOriShape";
            this.MenuPCOriShape.Size = new System.Drawing.Size(170, 22);
            this.MenuPCOriShape.Text = "Shape";
            this.MenuPCOriShape.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCOriSection
            // 
            this.MenuPCOriSection.CheckOnClick = true;
            this.MenuPCOriSection.Name = "MenuPCOriSection";
            this.MenuPCOriSection.Size = new System.Drawing.Size(170, 22);
            this.MenuPCOriSection.Text = "Section Markers";
            this.MenuPCOriSection.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCSelectionScene
            // 
            this.MenuPCSelectionScene.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCSelLines,
            this.MenuPCSelPoints,
            this.MenuPCSelPointCloud,
            this.MenuPCSelString,
            this.MenuPCSelSelection,
            this.MenuPCSelDeselection,
            this.MenuPCSelShape,
            this.MenuPCSelSection});
            this.MenuPCSelectionScene.Name = "MenuPCSelectionScene";
            this.MenuPCSelectionScene.Size = new System.Drawing.Size(156, 22);
            this.MenuPCSelectionScene.Text = "Selection Scene";
            this.MenuPCSelectionScene.DropDownOpening += new System.EventHandler(this.MenuPCSelectionScene_DropDownOpening);
            // 
            // MenuPCSelLines
            // 
            this.MenuPCSelLines.CheckOnClick = true;
            this.MenuPCSelLines.Name = "MenuPCSelLines";
            this.MenuPCSelLines.Size = new System.Drawing.Size(170, 22);
            this.MenuPCSelLines.Text = "Lines";
            this.MenuPCSelLines.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCSelPoints
            // 
            this.MenuPCSelPoints.CheckOnClick = true;
            this.MenuPCSelPoints.Name = "MenuPCSelPoints";
            this.MenuPCSelPoints.Size = new System.Drawing.Size(170, 22);
            this.MenuPCSelPoints.Text = "Points";
            this.MenuPCSelPoints.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCSelPointCloud
            // 
            this.MenuPCSelPointCloud.CheckOnClick = true;
            this.MenuPCSelPointCloud.Name = "MenuPCSelPointCloud";
            this.MenuPCSelPointCloud.Size = new System.Drawing.Size(170, 22);
            this.MenuPCSelPointCloud.Text = "Point Cloud";
            this.MenuPCSelPointCloud.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCSelString
            // 
            this.MenuPCSelString.CheckOnClick = true;
            this.MenuPCSelString.Name = "MenuPCSelString";
            this.MenuPCSelString.Size = new System.Drawing.Size(170, 22);
            this.MenuPCSelString.Text = "String";
            this.MenuPCSelString.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCSelSelection
            // 
            this.MenuPCSelSelection.CheckOnClick = true;
            this.MenuPCSelSelection.Name = "MenuPCSelSelection";
            this.MenuPCSelSelection.Size = new System.Drawing.Size(170, 22);
            this.MenuPCSelSelection.Text = "Selection Zones";
            this.MenuPCSelSelection.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCSelDeselection
            // 
            this.MenuPCSelDeselection.CheckOnClick = true;
            this.MenuPCSelDeselection.Name = "MenuPCSelDeselection";
            this.MenuPCSelDeselection.Size = new System.Drawing.Size(170, 22);
            this.MenuPCSelDeselection.Text = "Deselection Zones";
            this.MenuPCSelDeselection.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCSelShape
            // 
            this.MenuPCSelShape.CheckOnClick = true;
            this.MenuPCSelShape.Name = "MenuPCSelShape";
            this.MenuPCSelShape.Size = new System.Drawing.Size(170, 22);
            this.MenuPCSelShape.Text = "Shape";
            this.MenuPCSelShape.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCSelSection
            // 
            this.MenuPCSelSection.CheckOnClick = true;
            this.MenuPCSelSection.Name = "MenuPCSelSection";
            this.MenuPCSelSection.Size = new System.Drawing.Size(170, 22);
            this.MenuPCSelSection.Text = "Section Markers";
            this.MenuPCSelSection.Click += new System.EventHandler(this.UpdateShowMenu);
            // 
            // MenuPCModel
            // 
            this.MenuPCModel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCTakeSections});
            this.MenuPCModel.Name = "MenuPCModel";
            this.MenuPCModel.Size = new System.Drawing.Size(53, 23);
            this.MenuPCModel.Text = "Model";
            // 
            // MenuPCTakeSections
            // 
            this.MenuPCTakeSections.Name = "MenuPCTakeSections";
            this.MenuPCTakeSections.Size = new System.Drawing.Size(144, 22);
            this.MenuPCTakeSections.Text = "Take Sections";
            this.MenuPCTakeSections.Click += new System.EventHandler(this.MenuPCTakeSections_Click);
            // 
            // MenuPCTunnel
            // 
            this.MenuPCTunnel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCTunnelSettings,
            this.MenuPCEditShapes,
            this.toolStripSeparator11,
            this.MenuPCChainages,
            this.toolStripSeparator12,
            this.MenuPCPrintSection,
            this.MenuPCExportTunnel,
            this.MenuPCPrintOverbreak,
            this.MenuPCPrintDepartures,
            this.MenuTBMContol});
            this.MenuPCTunnel.Name = "MenuPCTunnel";
            this.MenuPCTunnel.Size = new System.Drawing.Size(55, 23);
            this.MenuPCTunnel.Text = "Tunnel";
            // 
            // MenuPCTunnelSettings
            // 
            this.MenuPCTunnelSettings.Name = "MenuPCTunnelSettings";
            this.MenuPCTunnelSettings.Size = new System.Drawing.Size(198, 22);
            this.MenuPCTunnelSettings.Text = "Settings";
            this.MenuPCTunnelSettings.Click += new System.EventHandler(this.MenuPCTunnelSettings_Click);
            // 
            // MenuPCEditShapes
            // 
            this.MenuPCEditShapes.Name = "MenuPCEditShapes";
            this.MenuPCEditShapes.Size = new System.Drawing.Size(198, 22);
            this.MenuPCEditShapes.Text = "Edit Shapes";
            this.MenuPCEditShapes.Click += new System.EventHandler(this.MenuPCEditShapes_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(195, 6);
            // 
            // MenuPCChainages
            // 
            this.MenuPCChainages.Name = "MenuPCChainages";
            this.MenuPCChainages.Size = new System.Drawing.Size(198, 22);
            this.MenuPCChainages.Text = "Chainages";
            this.MenuPCChainages.Click += new System.EventHandler(this.MenuPCChainages_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(195, 6);
            // 
            // MenuPCPrintSection
            // 
            this.MenuPCPrintSection.Name = "MenuPCPrintSection";
            this.MenuPCPrintSection.Size = new System.Drawing.Size(198, 22);
            this.MenuPCPrintSection.Text = "Print Section";
            this.MenuPCPrintSection.Click += new System.EventHandler(this.MenuPCPrintSection_Click);
            // 
            // MenuPCExportTunnel
            // 
            this.MenuPCExportTunnel.Name = "MenuPCExportTunnel";
            this.MenuPCExportTunnel.Size = new System.Drawing.Size(198, 22);
            this.MenuPCExportTunnel.Text = "Export Tunnel Results";
            this.MenuPCExportTunnel.Click += new System.EventHandler(this.MenuPCExportTunnel_Click);
            // 
            // MenuPCPrintOverbreak
            // 
            this.MenuPCPrintOverbreak.Name = "MenuPCPrintOverbreak";
            this.MenuPCPrintOverbreak.Size = new System.Drawing.Size(198, 22);
            this.MenuPCPrintOverbreak.Text = "Print Overbreak Results";
            this.MenuPCPrintOverbreak.Click += new System.EventHandler(this.MenuPCPrintOverbreak_Click);
            // 
            // MenuPCPrintDepartures
            // 
            this.MenuPCPrintDepartures.Name = "MenuPCPrintDepartures";
            this.MenuPCPrintDepartures.Size = new System.Drawing.Size(198, 22);
            this.MenuPCPrintDepartures.Text = "Print Tunnel Departures";
            this.MenuPCPrintDepartures.Click += new System.EventHandler(this.MenuPCPrintDepartures_Click);
            // 
            // MenuTBMContol
            // 
            this.MenuTBMContol.Name = "MenuTBMContol";
            this.MenuTBMContol.Size = new System.Drawing.Size(198, 22);
            this.MenuTBMContol.Text = "TBM Control";
            this.MenuTBMContol.Click += new System.EventHandler(this.MenuTBMContol_Click);
            // 
            // MenuPCSettings
            // 
            this.MenuPCSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCOptions});
            this.MenuPCSettings.Name = "MenuPCSettings";
            this.MenuPCSettings.Size = new System.Drawing.Size(61, 23);
            this.MenuPCSettings.Text = "Settings";
            // 
            // MenuPCOptions
            // 
            this.MenuPCOptions.Name = "MenuPCOptions";
            this.MenuPCOptions.Size = new System.Drawing.Size(116, 22);
            this.MenuPCOptions.Text = "Options";
            this.MenuPCOptions.Click += new System.EventHandler(this.MenuPCOptions_Click);
            // 
            // MenuPCHelp
            // 
            this.MenuPCHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCContents,
            this.toolStripSeparator13,
            this.MenuPCShowFolder,
            this.toolStripSeparator14,
            this.MenuPCAbout});
            this.MenuPCHelp.Name = "MenuPCHelp";
            this.MenuPCHelp.Size = new System.Drawing.Size(44, 23);
            this.MenuPCHelp.Text = "Help";
            // 
            // MenuPCContents
            // 
            this.MenuPCContents.Name = "MenuPCContents";
            this.MenuPCContents.Size = new System.Drawing.Size(163, 22);
            this.MenuPCContents.Text = "Contents";
            this.MenuPCContents.Click += new System.EventHandler(this.MenuPCContents_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(160, 6);
            // 
            // MenuPCShowFolder
            // 
            this.MenuPCShowFolder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPCInstallationFolder,
            this.MenuPCProjectFolder,
            this.MenuPCSupportFolder});
            this.MenuPCShowFolder.Name = "MenuPCShowFolder";
            this.MenuPCShowFolder.Size = new System.Drawing.Size(163, 22);
            this.MenuPCShowFolder.Text = "Show Folder";
            // 
            // MenuPCInstallationFolder
            // 
            this.MenuPCInstallationFolder.Name = "MenuPCInstallationFolder";
            this.MenuPCInstallationFolder.Size = new System.Drawing.Size(168, 22);
            this.MenuPCInstallationFolder.Text = "Installation Folder";
            this.MenuPCInstallationFolder.Click += new System.EventHandler(this.MenuPCInstallationFolder_Click);
            // 
            // MenuPCProjectFolder
            // 
            this.MenuPCProjectFolder.Name = "MenuPCProjectFolder";
            this.MenuPCProjectFolder.Size = new System.Drawing.Size(168, 22);
            this.MenuPCProjectFolder.Text = "Project Folder";
            this.MenuPCProjectFolder.Click += new System.EventHandler(this.MenuPCProjectFolder_Click);
            // 
            // MenuPCSupportFolder
            // 
            this.MenuPCSupportFolder.Name = "MenuPCSupportFolder";
            this.MenuPCSupportFolder.Size = new System.Drawing.Size(168, 22);
            this.MenuPCSupportFolder.Text = "Support Folder";
            this.MenuPCSupportFolder.Click += new System.EventHandler(this.MenuPCSupportFolder_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(160, 6);
            // 
            // MenuPCAbout
            // 
            this.MenuPCAbout.Name = "MenuPCAbout";
            this.MenuPCAbout.Size = new System.Drawing.Size(163, 22);
            this.MenuPCAbout.Text = "About PrileLin...";
            this.MenuPCAbout.Click += new System.EventHandler(this.MenuPCAbout_Click);
            // 
            // MenuPCComboString
            // 
            this.MenuPCComboString.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.MenuPCComboString.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MenuPCComboString.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.MenuPCComboString.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.MenuPCComboString.Name = "MenuPCComboString";
            this.MenuPCComboString.Size = new System.Drawing.Size(121, 23);
            this.MenuPCComboString.DropDown += new System.EventHandler(this.ComboString_DropDown);
            this.MenuPCComboString.SelectedIndexChanged += new System.EventHandler(this.ComboString_SelectedIndexChanged);
            // 
            // MenuDTM
            // 
            this.MenuDTM.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMFile,
            this.MenuDTMEdit,
            this.MenuDTMDisplay,
            this.MenuDTMView,
            this.MenuDTMSettings,
            this.MenuDTMHelp,
            this.MenuDTMComboString});
            this.MenuDTM.Location = new System.Drawing.Point(0, 0);
            this.MenuDTM.Name = "MenuDTM";
            this.MenuDTM.Size = new System.Drawing.Size(856, 27);
            this.MenuDTM.TabIndex = 2;
            this.MenuDTM.Text = "menuStrip1";
            // 
            // MenuDTMFile
            // 
            this.MenuDTMFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMNew,
            this.MenuDTMOpen,
            this.MenuDTMLoad,
            this.MenuDTMSave,
            this.MenuDTMSaveAs,
            this.MenuDTMRecent,
            this.MenuDTMClose,
            this.toolStripSeparator15,
            this.MenuDTMImport,
            this.MenuDTMExport,
            this.toolStripSeparator16,
            this.MenuDTMExit});
            this.MenuDTMFile.Name = "MenuDTMFile";
            this.MenuDTMFile.ShortcutKeys = System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F;
            this.MenuDTMFile.Size = new System.Drawing.Size(37, 23);
            this.MenuDTMFile.Text = "File";
            this.MenuDTMFile.DropDownOpening += new System.EventHandler(this.MenuDTMFile_DropDownOpening);
            // 
            // MenuDTMNew
            // 
            this.MenuDTMNew.Name = "MenuDTMNew";
            this.MenuDTMNew.Size = new System.Drawing.Size(123, 22);
            this.MenuDTMNew.Text = "New";
            this.MenuDTMNew.Click += new System.EventHandler(this.MenuDTMNew_Click);
            // 
            // MenuDTMOpen
            // 
            this.MenuDTMOpen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMOpenDTM,
            this.MenuDTMOpenPC});
            this.MenuDTMOpen.Name = "MenuDTMOpen";
            this.MenuDTMOpen.Size = new System.Drawing.Size(123, 22);
            this.MenuDTMOpen.Text = "Open";
            // 
            // MenuDTMOpenDTM
            // 
            this.MenuDTMOpenDTM.Name = "MenuDTMOpenDTM";
            this.MenuDTMOpenDTM.Size = new System.Drawing.Size(137, 22);
            this.MenuDTMOpenDTM.Text = "DTM";
            this.MenuDTMOpenDTM.Click += new System.EventHandler(this.MenuDTMOpenDTM_Click);
            // 
            // MenuDTMOpenPC
            // 
            this.MenuDTMOpenPC.Name = "MenuDTMOpenPC";
            this.MenuDTMOpenPC.Size = new System.Drawing.Size(137, 22);
            this.MenuDTMOpenPC.Text = "Point Cloud";
            this.MenuDTMOpenPC.Click += new System.EventHandler(this.MenuDTMOpenPC_Click);
            // 
            // MenuDTMLoad
            // 
            this.MenuDTMLoad.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMLoadBackgroundModel});
            this.MenuDTMLoad.Name = "MenuDTMLoad";
            this.MenuDTMLoad.Size = new System.Drawing.Size(123, 22);
            this.MenuDTMLoad.Text = "Load";
            // 
            // MenuDTMLoadBackgroundModel
            // 
            this.MenuDTMLoadBackgroundModel.Name = "MenuDTMLoadBackgroundModel";
            this.MenuDTMLoadBackgroundModel.Size = new System.Drawing.Size(175, 22);
            this.MenuDTMLoadBackgroundModel.Text = "Background Model";
            this.MenuDTMLoadBackgroundModel.Click += new System.EventHandler(this.MenuDTMLoadBackgroundModel_Click);
            // 
            // MenuDTMSave
            // 
            this.MenuDTMSave.Name = "MenuDTMSave";
            this.MenuDTMSave.Size = new System.Drawing.Size(123, 22);
            this.MenuDTMSave.Text = "Save";
            this.MenuDTMSave.Click += new System.EventHandler(this.MenuDTMSave_Click);
            // 
            // MenuDTMSaveAs
            // 
            this.MenuDTMSaveAs.Name = "MenuDTMSaveAs";
            this.MenuDTMSaveAs.Size = new System.Drawing.Size(123, 22);
            this.MenuDTMSaveAs.Text = "Save As...";
            this.MenuDTMSaveAs.Click += new System.EventHandler(this.MenuDTMSaveAs_Click);
            // 
            // MenuDTMRecent
            // 
            this.MenuDTMRecent.Name = "MenuDTMRecent";
            this.MenuDTMRecent.Size = new System.Drawing.Size(123, 22);
            this.MenuDTMRecent.Text = "Recent";
            this.MenuDTMRecent.DropDownOpening += new System.EventHandler(this.MenuDTMRecent_DropDownOpening);
            // 
            // MenuDTMClose
            // 
            this.MenuDTMClose.Name = "MenuDTMClose";
            this.MenuDTMClose.Size = new System.Drawing.Size(123, 22);
            this.MenuDTMClose.Text = "Close";
            this.MenuDTMClose.Click += new System.EventHandler(this.MenuDTMClose_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(120, 6);
            // 
            // MenuDTMImport
            // 
            this.MenuDTMImport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMImportLandXML,
            this.MenuDTMImportGENIO,
            this.MenuDTMImportPointCloud,
            this.eSRIShapeToolStripMenuItem});
            this.MenuDTMImport.Name = "MenuDTMImport";
            this.MenuDTMImport.Size = new System.Drawing.Size(123, 22);
            this.MenuDTMImport.Text = "Import";
            // 
            // MenuDTMImportLandXML
            // 
            this.MenuDTMImportLandXML.Name = "MenuDTMImportLandXML";
            this.MenuDTMImportLandXML.Size = new System.Drawing.Size(134, 22);
            this.MenuDTMImportLandXML.Text = "LandXML";
            this.MenuDTMImportLandXML.Click += new System.EventHandler(this.MenuDTMImportLandXML_Click);
            // 
            // MenuDTMImportGENIO
            // 
            this.MenuDTMImportGENIO.Name = "MenuDTMImportGENIO";
            this.MenuDTMImportGENIO.Size = new System.Drawing.Size(134, 22);
            this.MenuDTMImportGENIO.Text = "MX GENIO";
            this.MenuDTMImportGENIO.Click += new System.EventHandler(this.MenuDTMImportGENIO_Click);
            // 
            // MenuDTMImportPointCloud
            // 
            this.MenuDTMImportPointCloud.Name = "MenuDTMImportPointCloud";
            this.MenuDTMImportPointCloud.Size = new System.Drawing.Size(134, 22);
            this.MenuDTMImportPointCloud.Text = "PointCloud";
            this.MenuDTMImportPointCloud.Click += new System.EventHandler(this.MenuDTMImportPointCloud_Click);
            // 
            // eSRIShapeToolStripMenuItem
            // 
            this.eSRIShapeToolStripMenuItem.Name = "eSRIShapeToolStripMenuItem";
            this.eSRIShapeToolStripMenuItem.Size = new System.Drawing.Size(134, 22);
            this.eSRIShapeToolStripMenuItem.Text = "ESRI Shape";
            this.eSRIShapeToolStripMenuItem.Click += new System.EventHandler(this.eSRIShapeToolStripMenuItem_Click);
            // 
            // MenuDTMExport
            // 
            this.MenuDTMExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMExportLandXML});
            this.MenuDTMExport.Name = "MenuDTMExport";
            this.MenuDTMExport.Size = new System.Drawing.Size(123, 22);
            this.MenuDTMExport.Text = "Export";
            this.MenuDTMExport.Visible = false;
            // 
            // MenuDTMExportLandXML
            // 
            this.MenuDTMExportLandXML.Name = "MenuDTMExportLandXML";
            this.MenuDTMExportLandXML.Size = new System.Drawing.Size(124, 22);
            this.MenuDTMExportLandXML.Text = "LandXML";
            this.MenuDTMExportLandXML.Click += new System.EventHandler(this.MenuDTMExportLandXML_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(120, 6);
            // 
            // MenuDTMExit
            // 
            this.MenuDTMExit.Name = "MenuDTMExit";
            this.MenuDTMExit.Size = new System.Drawing.Size(123, 22);
            this.MenuDTMExit.Text = "Exit";
            this.MenuDTMExit.Click += new System.EventHandler(this.MenuDTMExit_Click);
            // 
            // MenuDTMEdit
            // 
            this.MenuDTMEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMSelect});
            this.MenuDTMEdit.Name = "MenuDTMEdit";
            this.MenuDTMEdit.Size = new System.Drawing.Size(39, 23);
            this.MenuDTMEdit.Text = "Edit";
            // 
            // MenuDTMSelect
            // 
            this.MenuDTMSelect.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMSelectAll,
            this.MenuDTMDeselectAll,
            this.toolStripSeparator17,
            this.MenuDTMSelectByPolygon});
            this.MenuDTMSelect.Name = "MenuDTMSelect";
            this.MenuDTMSelect.Size = new System.Drawing.Size(105, 22);
            this.MenuDTMSelect.Text = "Select";
            // 
            // MenuDTMSelectAll
            // 
            this.MenuDTMSelectAll.Name = "MenuDTMSelectAll";
            this.MenuDTMSelectAll.Size = new System.Drawing.Size(168, 22);
            this.MenuDTMSelectAll.Text = "Select All";
            this.MenuDTMSelectAll.Click += new System.EventHandler(this.MenuDTMSelectAll_Click);
            // 
            // MenuDTMDeselectAll
            // 
            this.MenuDTMDeselectAll.Name = "MenuDTMDeselectAll";
            this.MenuDTMDeselectAll.Size = new System.Drawing.Size(168, 22);
            this.MenuDTMDeselectAll.Text = "Deselect All";
            this.MenuDTMDeselectAll.Click += new System.EventHandler(this.MenuDTMDeselectAll_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(165, 6);
            // 
            // MenuDTMSelectByPolygon
            // 
            this.MenuDTMSelectByPolygon.Name = "MenuDTMSelectByPolygon";
            this.MenuDTMSelectByPolygon.Size = new System.Drawing.Size(168, 22);
            this.MenuDTMSelectByPolygon.Text = "Select By Polygon";
            this.MenuDTMSelectByPolygon.Click += new System.EventHandler(this.MenuDTMSelectByPolygon_Click);
            // 
            // MenuDTMDisplay
            // 
            this.MenuDTMDisplay.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMRedraw,
            this.toolStripSeparator18,
            this.MenuDTMZoomExtents});
            this.MenuDTMDisplay.Name = "MenuDTMDisplay";
            this.MenuDTMDisplay.Size = new System.Drawing.Size(57, 23);
            this.MenuDTMDisplay.Text = "Display";
            // 
            // MenuDTMRedraw
            // 
            this.MenuDTMRedraw.Name = "MenuDTMRedraw";
            this.MenuDTMRedraw.Size = new System.Drawing.Size(147, 22);
            this.MenuDTMRedraw.Text = "Redraw";
            this.MenuDTMRedraw.Click += new System.EventHandler(this.MenuDTMRedraw_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(144, 6);
            // 
            // MenuDTMZoomExtents
            // 
            this.MenuDTMZoomExtents.Name = "MenuDTMZoomExtents";
            this.MenuDTMZoomExtents.Size = new System.Drawing.Size(147, 22);
            this.MenuDTMZoomExtents.Text = "Zoom Extents";
            this.MenuDTMZoomExtents.Click += new System.EventHandler(this.MenuDTMZoomExtents_Click);
            // 
            // MenuDTMView
            // 
            this.MenuDTMView.CheckOnClick = true;
            this.MenuDTMView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMEditingTable,
            this.MenuDTMModelInfoWindow,
            this.MenuDTMStringList});
            this.MenuDTMView.Name = "MenuDTMView";
            this.MenuDTMView.Size = new System.Drawing.Size(44, 23);
            this.MenuDTMView.Text = "View";
            this.MenuDTMView.DropDownOpening += new System.EventHandler(this.MenuDTMView_DropDownOpening);
            // 
            // MenuDTMEditingTable
            // 
            this.MenuDTMEditingTable.CheckOnClick = true;
            this.MenuDTMEditingTable.Name = "MenuDTMEditingTable";
            this.MenuDTMEditingTable.Size = new System.Drawing.Size(179, 22);
            this.MenuDTMEditingTable.Text = "Editing Table";
            this.MenuDTMEditingTable.Click += new System.EventHandler(this.MenuDTMEditingTable_Click);
            // 
            // MenuDTMModelInfoWindow
            // 
            this.MenuDTMModelInfoWindow.CheckOnClick = true;
            this.MenuDTMModelInfoWindow.Name = "MenuDTMModelInfoWindow";
            this.MenuDTMModelInfoWindow.Size = new System.Drawing.Size(179, 22);
            this.MenuDTMModelInfoWindow.Text = "Model Info Window";
            this.MenuDTMModelInfoWindow.Click += new System.EventHandler(this.MenuDTMModelInfoWindow_Click);
            // 
            // MenuDTMStringList
            // 
            this.MenuDTMStringList.CheckOnClick = true;
            this.MenuDTMStringList.Name = "MenuDTMStringList";
            this.MenuDTMStringList.Size = new System.Drawing.Size(179, 22);
            this.MenuDTMStringList.Text = "String List";
            this.MenuDTMStringList.Click += new System.EventHandler(this.MenuDTMStringList_Click);
            // 
            // MenuDTMSettings
            // 
            this.MenuDTMSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMOptions});
            this.MenuDTMSettings.Name = "MenuDTMSettings";
            this.MenuDTMSettings.Size = new System.Drawing.Size(61, 23);
            this.MenuDTMSettings.Text = "Settings";
            // 
            // MenuDTMOptions
            // 
            this.MenuDTMOptions.Name = "MenuDTMOptions";
            this.MenuDTMOptions.Size = new System.Drawing.Size(116, 22);
            this.MenuDTMOptions.Text = "Options";
            this.MenuDTMOptions.Click += new System.EventHandler(this.MenuDTMOptions_Click);
            // 
            // MenuDTMHelp
            // 
            this.MenuDTMHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMContents,
            this.toolStripSeparator19,
            this.MenuDTMShowFolder,
            this.toolStripSeparator20,
            this.MenuDTMAbout});
            this.MenuDTMHelp.Name = "MenuDTMHelp";
            this.MenuDTMHelp.Size = new System.Drawing.Size(44, 23);
            this.MenuDTMHelp.Text = "Help";
            // 
            // MenuDTMContents
            // 
            this.MenuDTMContents.Name = "MenuDTMContents";
            this.MenuDTMContents.Size = new System.Drawing.Size(163, 22);
            this.MenuDTMContents.Text = "Contents";
            this.MenuDTMContents.Click += new System.EventHandler(this.MenuDTMContents_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(160, 6);
            // 
            // MenuDTMShowFolder
            // 
            this.MenuDTMShowFolder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDTMInstallationFolder,
            this.MenuDTMProjectFolder,
            this.MenuDTMSupportFolder});
            this.MenuDTMShowFolder.Name = "MenuDTMShowFolder";
            this.MenuDTMShowFolder.Size = new System.Drawing.Size(163, 22);
            this.MenuDTMShowFolder.Text = "Show Folder";
            // 
            // MenuDTMInstallationFolder
            // 
            this.MenuDTMInstallationFolder.Name = "MenuDTMInstallationFolder";
            this.MenuDTMInstallationFolder.Size = new System.Drawing.Size(168, 22);
            this.MenuDTMInstallationFolder.Text = "Installation Folder";
            this.MenuDTMInstallationFolder.Click += new System.EventHandler(this.MenuDTMInstallationFolder_Click);
            // 
            // MenuDTMProjectFolder
            // 
            this.MenuDTMProjectFolder.Name = "MenuDTMProjectFolder";
            this.MenuDTMProjectFolder.Size = new System.Drawing.Size(168, 22);
            this.MenuDTMProjectFolder.Text = "Project Folder";
            this.MenuDTMProjectFolder.Click += new System.EventHandler(this.MenuDTMProjectFolder_Click);
            // 
            // MenuDTMSupportFolder
            // 
            this.MenuDTMSupportFolder.Name = "MenuDTMSupportFolder";
            this.MenuDTMSupportFolder.Size = new System.Drawing.Size(168, 22);
            this.MenuDTMSupportFolder.Text = "Support Folder";
            this.MenuDTMSupportFolder.Click += new System.EventHandler(this.MenuDTMSupportFolder_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(160, 6);
            // 
            // MenuDTMAbout
            // 
            this.MenuDTMAbout.Name = "MenuDTMAbout";
            this.MenuDTMAbout.Size = new System.Drawing.Size(163, 22);
            this.MenuDTMAbout.Text = "About PrileLin...";
            this.MenuDTMAbout.Click += new System.EventHandler(this.MenuDTMAbout_Click);
            // 
            // MenuDTMComboString
            // 
            this.MenuDTMComboString.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.MenuDTMComboString.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.MenuDTMComboString.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.MenuDTMComboString.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.MenuDTMComboString.Name = "MenuDTMComboString";
            this.MenuDTMComboString.Size = new System.Drawing.Size(121, 23);
            this.MenuDTMComboString.DropDown += new System.EventHandler(this.ComboString_DropDown);
            this.MenuDTMComboString.SelectedIndexChanged += new System.EventHandler(this.ComboString_SelectedIndexChanged);
            this.MenuDTMComboString.Click += new System.EventHandler(this.MenuDTMComboString_Click);
            // 
            // StatusMain
            // 
            this.StatusMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StatusMain.AutoSize = false;
            this.StatusMain.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.StatusMain.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.StatusMain.Dock = System.Windows.Forms.DockStyle.None;
            this.StatusMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusWarningImage,
            this.StatusWarningLabel,
            this.StatusChOff,
            this.StatusEastNorth,
            this.StatusProgressLabel,
            this.StatusProgressBar});
            this.StatusMain.Location = new System.Drawing.Point(0, 420);
            this.StatusMain.Name = "StatusMain";
            this.StatusMain.Size = new System.Drawing.Size(856, 30);
            this.StatusMain.TabIndex = 1;
            this.StatusMain.Text = "statusStrip1";
            // 
            // StatusWarningImage
            // 
            this.StatusWarningImage.AutoSize = false;
            this.StatusWarningImage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.StatusWarningImage.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.StatusWarningImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.StatusWarningImage.Image = global::PrileLin.Properties.Resources.Warning;
            this.StatusWarningImage.Name = "StatusWarningImage";
            this.StatusWarningImage.Size = new System.Drawing.Size(24, 25);
            // 
            // StatusWarningLabel
            // 
            this.StatusWarningLabel.AutoSize = false;
            this.StatusWarningLabel.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.StatusWarningLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.StatusWarningLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.StatusWarningLabel.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.StatusWarningLabel.Name = "StatusWarningLabel";
            this.StatusWarningLabel.Size = new System.Drawing.Size(469, 25);
            this.StatusWarningLabel.Spring = true;
            this.StatusWarningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StatusChOff
            // 
            this.StatusChOff.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.StatusChOff.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.StatusChOff.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.StatusChOff.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.StatusChOff.Name = "StatusChOff";
            this.StatusChOff.Size = new System.Drawing.Size(111, 25);
            this.StatusChOff.Text = "CH: N/A, OFF: N/A";
            // 
            // StatusEastNorth
            // 
            this.StatusEastNorth.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.StatusEastNorth.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.StatusEastNorth.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.StatusEastNorth.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.StatusEastNorth.Name = "StatusEastNorth";
            this.StatusEastNorth.Size = new System.Drawing.Size(87, 25);
            this.StatusEastNorth.Text = "X: N/A, Y: N/A";
            // 
            // StatusProgressLabel
            // 
            this.StatusProgressLabel.AutoSize = false;
            this.StatusProgressLabel.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.StatusProgressLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.StatusProgressLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.StatusProgressLabel.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.StatusProgressLabel.Name = "StatusProgressLabel";
            this.StatusProgressLabel.Size = new System.Drawing.Size(150, 25);
            this.StatusProgressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StatusProgressBar
            // 
            this.StatusProgressBar.Name = "StatusProgressBar";
            this.StatusProgressBar.Size = new System.Drawing.Size(150, 24);
            this.StatusProgressBar.Visible = false;
            // 
            // ViewPanel
            // 
            this.ViewPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ViewPanel.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.ViewPanel.Location = new System.Drawing.Point(0, 29);
            this.ViewPanel.Name = "ViewPanel";
            this.ViewPanel.Size = new System.Drawing.Size(856, 391);
            this.ViewPanel.TabIndex = 3;
            // 
            // TabControlMain
            // 
            this.TabControlMain.Alignment = System.Windows.Forms.TabAlignment.Bottom;
            this.TabControlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabControlMain.Location = new System.Drawing.Point(0, 30);
            this.TabControlMain.Name = "TabControlMain";
            this.TabControlMain.SelectedIndex = 0;
            this.TabControlMain.Size = new System.Drawing.Size(856, 390);
            this.TabControlMain.TabIndex = 0;
            this.TabControlMain.Visible = false;
            // 
            // ViewContainer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(856, 450);
            this.Controls.Add(this.StatusMain);
            this.Controls.Add(this.MenuPC);
            this.Controls.Add(this.MenuDTM);
            this.Controls.Add(this.TabControlMain);
            this.Controls.Add(this.ViewPanel);
            this.KeyPreview = true;
            this.MainMenuStrip = this.MenuPC;
            this.Name = "ViewContainer";
            this.Text = "ViewContainer";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ViewContainer_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ViewContainer_KeyUp);
            this.MenuPC.ResumeLayout(false);
            this.MenuPC.PerformLayout();
            this.MenuDTM.ResumeLayout(false);
            this.MenuDTM.PerformLayout();
            this.StatusMain.ResumeLayout(false);
            this.StatusMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
