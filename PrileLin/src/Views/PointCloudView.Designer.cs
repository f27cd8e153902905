using System;
using System.Windows.Forms;

namespace PrileLin.Views
{
    partial class PointCloudView
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PointCloudView));
            this.viewTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.tabControlMain = new PrileLin.Controls.BELMETOTabControl();
            this.originalTabPage = new System.Windows.Forms.TabPage();
            this.originalDataControl = new PrileLin.Controls.PCScene();
            this.selectedTabPage = new System.Windows.Forms.TabPage();
            this.selectedDataControl = new PrileLin.Controls.PCScene();
            this.menuLeft = new System.Windows.Forms.MenuStrip();
            this.buttonAddPoint = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonAddLine = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonInsertPointOnLine = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonDragPoint = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonDeletePoint = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonBreakLines = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonSelectByPolygon = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonDeselectByPolygon = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonSelectWithinClosedLine = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonSelectAll = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonDeselectAll = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonFilter = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonFilterClear = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonDeleteArea = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.menuTop = new System.Windows.Forms.MenuStrip();
            this.buttonPickPoint = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonZoomWindow = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonZoomRealTime = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonZoomExtents = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonPan = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonRotate = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonDriveThrough = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonStreetView = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonTakeSections = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonLiveSection = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonLineToString = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.buttonPointToPoint = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabDisplay = new PrileLin.Controls.BELMETOTabControl();
            this.TabDataPage = new System.Windows.Forms.TabPage();
            this.propertyMainScene = new System.Windows.Forms.PropertyGrid();
            this.TabCoGoPage = new System.Windows.Forms.TabPage();
            this.entryBearing = new System.Windows.Forms.TextBox();
            this.entryCogoResult = new System.Windows.Forms.TextBox();
            this.entryDistance = new System.Windows.Forms.TextBox();
            this.labelBearing = new System.Windows.Forms.Label();
            this.labelDistance = new System.Windows.Forms.Label();
            this.crossSectionDataControl = new PrileLin.Controls.SimpleSection();
            this.sectionMenuStrip = new System.Windows.Forms.MenuStrip();
            this.expandToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonPrintSection = new PrileLin.Controls.BELMETOToolStripToggleButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.LeftToolStripPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.tabControlMain.SuspendLayout();
            this.originalTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.originalDataControl)).BeginInit();
            this.selectedTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.selectedDataControl)).BeginInit();
            this.menuLeft.SuspendLayout();
            this.menuTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabDisplay.SuspendLayout();
            this.TabDataPage.SuspendLayout();
            this.TabCoGoPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.crossSectionDataControl)).BeginInit();
            this.sectionMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewTooltip
            // 
            this.viewTooltip.AutoPopDelay = 5000;
            this.viewTooltip.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.viewTooltip.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.viewTooltip.InitialDelay = 150;
            this.viewTooltip.OwnerDraw = true;
            this.viewTooltip.ReshowDelay = 100;
            this.viewTooltip.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.viewTooltip_Draw);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainer2.Panel2MinSize = 240;
            this.splitContainer2.Size = new System.Drawing.Size(1094, 968);
            this.splitContainer2.SplitterDistance = 850;
            this.splitContainer2.TabIndex = 1;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.toolStripContainer1);
            this.splitContainer3.Size = new System.Drawing.Size(850, 968);
            this.splitContainer3.SplitterDistance = 707;
            this.splitContainer3.TabIndex = 0;
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabControlMain);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(824, 681);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // toolStripContainer1.LeftToolStripPanel
            // 
            this.toolStripContainer1.LeftToolStripPanel.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.toolStripContainer1.LeftToolStripPanel.Controls.Add(this.menuLeft);
            this.toolStripContainer1.LeftToolStripPanel.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(850, 707);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuTop);
            this.toolStripContainer1.TopToolStripPanel.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.toolStripContainer1.TopToolStripPanel.MaximumSize = new System.Drawing.Size(0, 26);
            // 
            // tabControlMain
            // 
            this.tabControlMain.Controls.Add(this.originalTabPage);
            this.tabControlMain.Controls.Add(this.selectedTabPage);
            this.tabControlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControlMain.HotTrack = true;
            this.tabControlMain.Location = new System.Drawing.Point(0, 0);
            this.tabControlMain.Multiline = true;
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(824, 681);
            this.tabControlMain.TabIndex = 3;
            this.tabControlMain.SelectedIndexChanged += new System.EventHandler(this.tabControlMain_SelectedIndexChanged);
            // 
            // originalTabPage
            // 
            this.originalTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(68)))), ((int)(((byte)(83)))));
            this.originalTabPage.Controls.Add(this.originalDataControl);
            this.originalTabPage.Location = new System.Drawing.Point(4, 25);
            this.originalTabPage.Name = "originalTabPage";
            this.originalTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.originalTabPage.Size = new System.Drawing.Size(816, 652);
            this.originalTabPage.TabIndex = 0;
            this.originalTabPage.Text = "Original";
            // 
            // originalDataControl
            // 
            this.originalDataControl.BackgroundModels = null;
            this.originalDataControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.originalDataControl.DrawFPS = false;
            this.originalDataControl.FilteredPoints = null;
            this.originalDataControl.ForegroundModel = null;
            this.originalDataControl.FrameRate = 10;
            this.originalDataControl.Location = new System.Drawing.Point(3, 3);
            this.originalDataControl.ModelBounds = ((BELMETO.Models.Bounds)(resources.GetObject("originalDataControl.ModelBounds")));
            this.originalDataControl.Name = "originalDataControl";
            this.originalDataControl.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL3_3;
            this.originalDataControl.ParentView = null;
            this.originalDataControl.PointsCount = 0;
            this.originalDataControl.RenderContextType = SharpGL.RenderContextType.NativeWindow;
            this.originalDataControl.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.originalDataControl.SelectedPoints = null;
            this.originalDataControl.SelectionPolygon = null;
            this.originalDataControl.Size = new System.Drawing.Size(810, 646);
            this.originalDataControl.TabIndex = 0;
            this.originalDataControl.TempLine = null;
            this.originalDataControl.Type = BELMETO.Models.SceneType.DEFAULT;
            this.originalDataControl.Load += new System.EventHandler(this.originalDataControl_Load);
            // 
            // selectedTabPage
            // 
            this.selectedTabPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(68)))), ((int)(((byte)(83)))));
            this.selectedTabPage.Controls.Add(this.selectedDataControl);
            this.selectedTabPage.Location = new System.Drawing.Point(4, 25);
            this.selectedTabPage.Name = "selectedTabPage";
            this.selectedTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.selectedTabPage.Size = new System.Drawing.Size(816, 652);
            this.selectedTabPage.TabIndex = 1;
            this.selectedTabPage.Text = "Selected";
            // 
            // selectedDataControl
            // 
            this.selectedDataControl.BackgroundModels = null;
            this.selectedDataControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedDataControl.DrawFPS = false;
            this.selectedDataControl.FilteredPoints = null;
            this.selectedDataControl.ForegroundModel = null;
            this.selectedDataControl.FrameRate = 0;
            this.selectedDataControl.Location = new System.Drawing.Point(3, 3);
            this.selectedDataControl.ModelBounds = ((BELMETO.Models.Bounds)(resources.GetObject("selectedDataControl.ModelBounds")));
            this.selectedDataControl.Name = "selectedDataControl";
            this.selectedDataControl.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL3_3;
            this.selectedDataControl.ParentView = null;
            this.selectedDataControl.PointsCount = 0;
            this.selectedDataControl.RenderContextType = SharpGL.RenderContextType.NativeWindow;
            this.selectedDataControl.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.selectedDataControl.SelectedPoints = null;
            this.selectedDataControl.SelectionPolygon = null;
            this.selectedDataControl.Size = new System.Drawing.Size(810, 646);
            this.selectedDataControl.TabIndex = 0;
            this.selectedDataControl.TempLine = null;
            this.selectedDataControl.Type = BELMETO.Models.SceneType.DEFAULT;
            // 
            // menuLeft
            // 
            this.menuLeft.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.menuLeft.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.menuLeft.Dock = System.Windows.Forms.DockStyle.None;
            this.menuLeft.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonAddPoint,
            this.buttonAddLine,
            this.buttonInsertPointOnLine,
            this.buttonDragPoint,
            this.buttonDeletePoint,
            this.buttonBreakLines,
            this.buttonSelectByPolygon,
            this.buttonDeselectByPolygon,
            this.buttonSelectWithinClosedLine,
            this.buttonSelectAll,
            this.buttonDeselectAll,
            this.buttonFilter,
            this.buttonFilterClear,
            this.buttonDeleteArea});
            this.menuLeft.Location = new System.Drawing.Point(0, 0);
            this.menuLeft.Name = "menuLeft";
            this.menuLeft.Padding = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.menuLeft.Size = new System.Drawing.Size(26, 681);
            this.menuLeft.TabIndex = 0;
            // 
            // buttonAddPoint
            // 
            this.buttonAddPoint.AutoSize = false;
            this.buttonAddPoint.Name = "buttonAddPoint";
            this.buttonAddPoint.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonAddLine
            // 
            this.buttonAddLine.AutoSize = false;
            this.buttonAddLine.Name = "buttonAddLine";
            this.buttonAddLine.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonInsertPointOnLine
            // 
            this.buttonInsertPointOnLine.AutoSize = false;
            this.buttonInsertPointOnLine.Name = "buttonInsertPointOnLine";
            this.buttonInsertPointOnLine.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonDragPoint
            // 
            this.buttonDragPoint.AutoSize = false;
            this.buttonDragPoint.Margin = new System.Windows.Forms.Padding(0, 28, 0, 2);
            this.buttonDragPoint.Name = "buttonDragPoint";
            this.buttonDragPoint.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonDeletePoint
            // 
            this.buttonDeletePoint.AutoSize = false;
            this.buttonDeletePoint.Name = "buttonDeletePoint";
            this.buttonDeletePoint.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonBreakLines
            // 
            this.buttonBreakLines.AutoSize = false;
            this.buttonBreakLines.Name = "buttonBreakLines";
            this.buttonBreakLines.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonSelectByPolygon
            // 
            this.buttonSelectByPolygon.AutoSize = false;
            this.buttonSelectByPolygon.Margin = new System.Windows.Forms.Padding(0, 28, 0, 2);
            this.buttonSelectByPolygon.Name = "buttonSelectByPolygon";
            this.buttonSelectByPolygon.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonDeselectByPolygon
            // 
            this.buttonDeselectByPolygon.AutoSize = false;
            this.buttonDeselectByPolygon.Enabled = false;
            this.buttonDeselectByPolygon.Name = "buttonDeselectByPolygon";
            this.buttonDeselectByPolygon.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonSelectWithinClosedLine
            // 
            this.buttonSelectWithinClosedLine.AutoSize = false;
            this.buttonSelectWithinClosedLine.Name = "buttonSelectWithinClosedLine";
            this.buttonSelectWithinClosedLine.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonSelectAll
            // 
            this.buttonSelectAll.AutoSize = false;
            this.buttonSelectAll.Name = "buttonSelectAll";
            this.buttonSelectAll.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonDeselectAll
            // 
            this.buttonDeselectAll.AutoSize = false;
            this.buttonDeselectAll.Name = "buttonDeselectAll";
            this.buttonDeselectAll.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonFilter
            // 
            this.buttonFilter.AutoSize = false;
            this.buttonFilter.Margin = new System.Windows.Forms.Padding(0, 28, 0, 2);
            this.buttonFilter.Name = "buttonFilter";
            this.buttonFilter.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonFilterClear
            // 
            this.buttonFilterClear.AutoSize = false;
            this.buttonFilterClear.Name = "buttonFilterClear";
            this.buttonFilterClear.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonDeleteArea
            // 
            this.buttonDeleteArea.AutoSize = false;
            this.buttonDeleteArea.Margin = new System.Windows.Forms.Padding(0, 28, 0, 2);
            this.buttonDeleteArea.Name = "buttonDeleteArea";
            this.buttonDeleteArea.Size = new System.Drawing.Size(24, 24);
            // 
            // menuTop
            // 
            this.menuTop.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.menuTop.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.menuTop.Dock = System.Windows.Forms.DockStyle.None;
            this.menuTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonPickPoint,
            this.buttonZoomWindow,
            this.buttonZoomRealTime,
            this.buttonZoomExtents,
            this.buttonPan,
            this.buttonRotate,
            this.buttonDriveThrough,
            this.buttonStreetView,
            this.buttonTakeSections,
            this.buttonLiveSection,
            this.buttonLineToString,
            this.buttonPointToPoint});
            this.menuTop.Location = new System.Drawing.Point(3, 0);
            this.menuTop.Name = "menuTop";
            this.menuTop.Padding = new System.Windows.Forms.Padding(0);
            this.menuTop.Size = new System.Drawing.Size(429, 27);
            this.menuTop.Stretch = false;
            this.menuTop.TabIndex = 0;
            this.menuTop.Text = "menuStrip1";
            // 
            // buttonPickPoint
            // 
            this.buttonPickPoint.AutoSize = false;
            this.buttonPickPoint.Margin = new System.Windows.Forms.Padding(28, 1, 0, 2);
            this.buttonPickPoint.Name = "buttonPickPoint";
            this.buttonPickPoint.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonZoomWindow
            // 
            this.buttonZoomWindow.AutoSize = false;
            this.buttonZoomWindow.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.buttonZoomWindow.Name = "buttonZoomWindow";
            this.buttonZoomWindow.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonZoomRealTime
            // 
            this.buttonZoomRealTime.AutoSize = false;
            this.buttonZoomRealTime.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.buttonZoomRealTime.Name = "buttonZoomRealTime";
            this.buttonZoomRealTime.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonZoomExtents
            // 
            this.buttonZoomExtents.AutoSize = false;
            this.buttonZoomExtents.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.buttonZoomExtents.Name = "buttonZoomExtents";
            this.buttonZoomExtents.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonPan
            // 
            this.buttonPan.AutoSize = false;
            this.buttonPan.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.buttonPan.Name = "buttonPan";
            this.buttonPan.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonRotate
            // 
            this.buttonRotate.AutoSize = false;
            this.buttonRotate.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.buttonRotate.Name = "buttonRotate";
            this.buttonRotate.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonDriveThrough
            // 
            this.buttonDriveThrough.AutoSize = false;
            this.buttonDriveThrough.Margin = new System.Windows.Forms.Padding(29, 1, 0, 2);
            this.buttonDriveThrough.Name = "buttonDriveThrough";
            this.buttonDriveThrough.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonStreetView
            // 
            this.buttonStreetView.AutoSize = false;
            this.buttonStreetView.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.buttonStreetView.Name = "buttonStreetView";
            this.buttonStreetView.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonTakeSections
            // 
            this.buttonTakeSections.AutoSize = false;
            this.buttonTakeSections.Margin = new System.Windows.Forms.Padding(29, 1, 0, 2);
            this.buttonTakeSections.Name = "buttonTakeSections";
            this.buttonTakeSections.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonLiveSection
            // 
            this.buttonLiveSection.AutoSize = false;
            this.buttonLiveSection.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.buttonLiveSection.Name = "buttonLiveSection";
            this.buttonLiveSection.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonLineToString
            // 
            this.buttonLineToString.AutoSize = false;
            this.buttonLineToString.Margin = new System.Windows.Forms.Padding(29, 1, 0, 2);
            this.buttonLineToString.Name = "buttonLineToString";
            this.buttonLineToString.Size = new System.Drawing.Size(24, 24);
            // 
            // buttonPointToPoint
            // 
            this.buttonPointToPoint.AutoSize = false;
            this.buttonPointToPoint.Margin = new System.Windows.Forms.Padding(3, 1, 0, 2);
            this.buttonPointToPoint.Name = "buttonPointToPoint";
            this.buttonPointToPoint.Size = new System.Drawing.Size(24, 24);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.splitContainer1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.crossSectionDataControl);
            this.splitContainer1.Panel2.Controls.Add(this.sectionMenuStrip);
            this.splitContainer1.Size = new System.Drawing.Size(240, 968);
            this.splitContainer1.SplitterDistance = 707;
            this.splitContainer1.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tabDisplay, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(240, 707);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tabDisplay
            // 
            this.tabDisplay.Controls.Add(this.TabDataPage);
            this.tabDisplay.Controls.Add(this.TabCoGoPage);
            this.tabDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabDisplay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabDisplay.Location = new System.Drawing.Point(0, 0);
            this.tabDisplay.Margin = new System.Windows.Forms.Padding(0);
            this.tabDisplay.Name = "tabDisplay";
            this.tabDisplay.SelectedIndex = 0;
            this.tabDisplay.Size = new System.Drawing.Size(240, 707);
            this.tabDisplay.TabIndex = 0;
            this.tabDisplay.SelectedIndexChanged += new System.EventHandler(this.tabDisplay_SelectedIndexChanged);
            // 
            // TabDataPage
            // 
            this.TabDataPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(68)))), ((int)(((byte)(83)))));
            this.TabDataPage.Controls.Add(this.propertyMainScene);
            this.TabDataPage.Location = new System.Drawing.Point(4, 25);
            this.TabDataPage.Name = "TabDataPage";
            this.TabDataPage.Padding = new System.Windows.Forms.Padding(3);
            this.TabDataPage.Size = new System.Drawing.Size(232, 678);
            this.TabDataPage.TabIndex = 0;
            this.TabDataPage.Text = "Data";
            // 
            // propertyMainScene
            // (Mono's PropertyGrid has no CategorySplitterColor, DisabledItemForeColor,
            // SelectedItemWithFocusBackColor or ViewBorderColor: those keep their defaults.)
            // 
            // Mono's PropertyGrid lacks the colours added in .NET 4.5 (CategorySplitterColor,
            // DisabledItemForeColor, SelectedItemWithFocusBackColor, ViewBorderColor): they are
            // set and bound where the property exists.
            this.propertyMainScene.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.propertyMainScene.CategoryForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            typeof(PropertyGrid).GetProperty("CategorySplitterColor")?.SetValue(this.propertyMainScene, System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104))))));
            this.propertyMainScene.DataBindings.Add(new System.Windows.Forms.Binding("ViewBackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.propertyMainScene.DataBindings.Add(new System.Windows.Forms.Binding("ViewForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            if (typeof(PropertyGrid).GetProperty("DisabledItemForeColor") != null) this.propertyMainScene.DataBindings.Add(new System.Windows.Forms.Binding("DisabledItemForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.propertyMainScene.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.propertyMainScene.DataBindings.Add(new System.Windows.Forms.Binding("CategoryForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.propertyMainScene.DataBindings.Add(new System.Windows.Forms.Binding("LineColor", global::PrileLin.Properties.Settings.Default, "LineColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            typeof(PropertyGrid).GetProperty("DisabledItemForeColor")?.SetValue(this.propertyMainScene, global::PrileLin.Properties.Settings.Default.TextColor);
            this.propertyMainScene.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyMainScene.HelpBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.propertyMainScene.HelpVisible = false;
            this.propertyMainScene.LineColor = global::PrileLin.Properties.Settings.Default.LineColor;
            this.propertyMainScene.Location = new System.Drawing.Point(3, 3);
            this.propertyMainScene.Margin = new System.Windows.Forms.Padding(0);
            this.propertyMainScene.Name = "propertyMainScene";
            this.propertyMainScene.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            typeof(PropertyGrid).GetProperty("SelectedItemWithFocusBackColor")?.SetValue(this.propertyMainScene, System.Drawing.Color.FromArgb(((int)(((byte)(132)))), ((int)(((byte)(132)))), ((int)(((byte)(132))))));
            this.propertyMainScene.Size = new System.Drawing.Size(226, 672);
            this.propertyMainScene.TabIndex = 1;
            this.propertyMainScene.ToolbarVisible = false;
            this.propertyMainScene.ViewBackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            typeof(PropertyGrid).GetProperty("ViewBorderColor")?.SetValue(this.propertyMainScene, System.Drawing.Color.FromArgb(((int)(((byte)(104)))), ((int)(((byte)(104)))), ((int)(((byte)(104))))));
            this.propertyMainScene.ViewForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            // 
            // TabCoGoPage
            // 
            this.TabCoGoPage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(59)))), ((int)(((byte)(68)))), ((int)(((byte)(83)))));
            this.TabCoGoPage.Controls.Add(this.entryBearing);
            this.TabCoGoPage.Controls.Add(this.entryCogoResult);
            this.TabCoGoPage.Controls.Add(this.entryDistance);
            this.TabCoGoPage.Controls.Add(this.labelBearing);
            this.TabCoGoPage.Controls.Add(this.labelDistance);
            this.TabCoGoPage.Location = new System.Drawing.Point(4, 25);
            this.TabCoGoPage.Name = "TabCoGoPage";
            this.TabCoGoPage.Padding = new System.Windows.Forms.Padding(3);
            this.TabCoGoPage.Size = new System.Drawing.Size(232, 678);
            this.TabCoGoPage.TabIndex = 1;
            this.TabCoGoPage.Text = "CoGo";
            // 
            // entryBearing
            // 
            this.entryBearing.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.entryBearing.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryBearing.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryBearing.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryBearing.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryBearing.Location = new System.Drawing.Point(70, 23);
            this.entryBearing.Name = "entryBearing";
            this.entryBearing.Size = new System.Drawing.Size(138, 20);
            this.entryBearing.TabIndex = 9;
            // 
            // entryCogoResult
            // 
            this.entryCogoResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.entryCogoResult.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryCogoResult.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCogoResult.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryCogoResult.Font = new System.Drawing.Font("Consolas", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.entryCogoResult.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryCogoResult.Location = new System.Drawing.Point(18, 85);
            this.entryCogoResult.Multiline = true;
            this.entryCogoResult.Name = "entryCogoResult";
            this.entryCogoResult.Size = new System.Drawing.Size(190, 377);
            this.entryCogoResult.TabIndex = 11;
            this.entryCogoResult.Visible = false;
            // 
            // entryDistance
            // 
            this.entryDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.entryDistance.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryDistance.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryDistance.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryDistance.Location = new System.Drawing.Point(70, 53);
            this.entryDistance.Name = "entryDistance";
            this.entryDistance.Size = new System.Drawing.Size(138, 20);
            this.entryDistance.TabIndex = 10;
            // 
            // labelBearing
            // 
            this.labelBearing.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelBearing.AutoSize = true;
            this.labelBearing.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelBearing.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.labelBearing.Location = new System.Drawing.Point(15, 25);
            this.labelBearing.Name = "labelBearing";
            this.labelBearing.Size = new System.Drawing.Size(46, 13);
            this.labelBearing.TabIndex = 7;
            this.labelBearing.Text = "Bearing:";
            // 
            // labelDistance
            // 
            this.labelDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelDistance.AutoSize = true;
            this.labelDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelDistance.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.labelDistance.Location = new System.Drawing.Point(15, 55);
            this.labelDistance.Name = "labelDistance";
            this.labelDistance.Size = new System.Drawing.Size(52, 13);
            this.labelDistance.TabIndex = 8;
            this.labelDistance.Text = "Distance:";
            // 
            // crossSectionDataControl
            // 
            this.crossSectionDataControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.crossSectionDataControl.DrawFPS = false;
            this.crossSectionDataControl.FrameRate = 0;
            this.crossSectionDataControl.Location = new System.Drawing.Point(0, 0);
            this.crossSectionDataControl.Margin = new System.Windows.Forms.Padding(4);
            this.crossSectionDataControl.Name = "crossSectionDataControl";
            this.crossSectionDataControl.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL3_3;
            this.crossSectionDataControl.RenderContextType = SharpGL.RenderContextType.NativeWindow;
            this.crossSectionDataControl.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.crossSectionDataControl.Size = new System.Drawing.Size(240, 232);
            this.crossSectionDataControl.TabIndex = 2;
            // 
            // sectionMenuStrip
            // 
            this.sectionMenuStrip.AutoSize = false;
            this.sectionMenuStrip.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.sectionMenuStrip.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sectionMenuStrip.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sectionMenuStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.sectionMenuStrip.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.sectionMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.expandToolStripMenuItem,
            this.buttonPrintSection});
            this.sectionMenuStrip.Location = new System.Drawing.Point(0, 232);
            this.sectionMenuStrip.Name = "sectionMenuStrip";
            this.sectionMenuStrip.Size = new System.Drawing.Size(240, 25);
            this.sectionMenuStrip.TabIndex = 4;
            this.sectionMenuStrip.Text = "menuStrip1";
            // 
            // expandToolStripMenuItem
            // 
            this.expandToolStripMenuItem.Name = "expandToolStripMenuItem";
            this.expandToolStripMenuItem.Size = new System.Drawing.Size(77, 21);
            this.expandToolStripMenuItem.Text = "<< Expand";
            this.expandToolStripMenuItem.Click += new System.EventHandler(this.expandToolStripMenuItem_Click);
            // 
            // buttonPrintSection
            // 
            this.buttonPrintSection.AutoSize = false;
            this.buttonPrintSection.Name = "buttonPrintSection";
            this.buttonPrintSection.Size = new System.Drawing.Size(24, 24);
            this.buttonPrintSection.Text = "belmetoToolStripToggleButton1";
            this.buttonPrintSection.Visible = false;
            // 
            // PointCloudView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.splitContainer2);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Name = "PointCloudView";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(1100, 974);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.LeftToolStripPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.tabControlMain.ResumeLayout(false);
            this.originalTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.originalDataControl)).EndInit();
            this.selectedTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.selectedDataControl)).EndInit();
            this.menuLeft.ResumeLayout(false);
            this.menuLeft.PerformLayout();
            this.menuTop.ResumeLayout(false);
            this.menuTop.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tabDisplay.ResumeLayout(false);
            this.TabDataPage.ResumeLayout(false);
            this.TabCoGoPage.ResumeLayout(false);
            this.TabCoGoPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.crossSectionDataControl)).EndInit();
            this.sectionMenuStrip.ResumeLayout(false);
            this.sectionMenuStrip.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
