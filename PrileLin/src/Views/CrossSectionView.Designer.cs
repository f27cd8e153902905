namespace PrileLin.Views
{
    partial class CrossSectionView
    {
        /// <summary> Required method for Designer support - do not modify the contents of this method with the
        /// code editor. </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrossSectionView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.MenuStrip();
            this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuNew = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuImport = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuExport = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuLongSection = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSectionFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuExportTunnelResults = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPrint = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPrintReport = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPrintResults = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPrintOverbreak = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPrintColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPrintLongSection = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuTunnelPrintDepartures = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSectionSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPrintSetup = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuView = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSectionsOnAlignment = new System.Windows.Forms.ToolStripMenuItem();
            this.collapseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sectionPanel = new System.Windows.Forms.Panel();
            this.tableSectionInfo = new System.Windows.Forms.TableLayoutPanel();
            this.tableDraw = new System.Windows.Forms.TableLayoutPanel();
            this.panelDraw = new System.Windows.Forms.Panel();
            this.buttonDrawNone = new PrileLin.Controls.BELMETOButton();
            this.buttonDrawAll = new PrileLin.Controls.BELMETOButton();
            this.LabelDraw = new System.Windows.Forms.Label();
            this.listBoxDraw = new PrileLin.Controls.BELMETOListBox();
            this.tableScale = new System.Windows.Forms.TableLayoutPanel();
            this.listBoxScaleToFit = new PrileLin.Controls.BELMETOListBox();
            this.panelScale = new System.Windows.Forms.Panel();
            this.buttonScaleToFitNone = new PrileLin.Controls.BELMETOButton();
            this.buttonScaleToFitAll = new PrileLin.Controls.BELMETOButton();
            this.LabelScaleToFit = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.buttonDeselectArea = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonSelectArea = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonDeleteArea = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonTunnelSettings = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonPointToPoint = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonReport = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonNextSection = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonPrevSection = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonPan = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonZoomExtents = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonZoomRealTime = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonZoomWindow = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonPickPoint = new PrileLin.Controls.BELMETOToggleButton();
            this.panel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.LabelChainage = new System.Windows.Forms.Label();
            this.comboChainage = new PrileLin.Controls.BELMETOComboBox();
            this.buttonAddToChainages = new PrileLin.Controls.BELMETOButton();
            this.buttonManageChainages = new PrileLin.Controls.BELMETOButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.sectionPointBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tableMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableResultsWrapper = new System.Windows.Forms.TableLayoutPanel();
            this.LabelResults = new System.Windows.Forms.Label();
            this.dataGridResults = new PrileLin.Controls.BELMETODataGridView();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridSectionPoints = new PrileLin.Controls.BELMETODataGridView();
            this.colOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colClearance = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colActualChainage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1.SuspendLayout();
            this.tableSectionInfo.SuspendLayout();
            this.tableDraw.SuspendLayout();
            this.panelDraw.SuspendLayout();
            this.tableScale.SuspendLayout();
            this.panelScale.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sectionPointBindingSource)).BeginInit();
            this.tableMain.SuspendLayout();
            this.tableResultsWrapper.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSectionPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.toolStrip1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.toolStrip1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.toolStrip1.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile,
            this.MenuSettings,
            this.MenuView,
            this.collapseToolStripMenuItem});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(903, 24);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // MenuFile
            // 
            this.MenuFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuNew,
            this.MenuOpen,
            this.toolStripSeparator2,
            this.MenuImport,
            this.MenuExport,
            this.MenuPrint,
            this.toolStripSeparator1,
            this.MenuExit});
            this.MenuFile.Image = ((System.Drawing.Image)(resources.GetObject("MenuFile.Image")));
            this.MenuFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MenuFile.Name = "MenuFile";
            this.MenuFile.Size = new System.Drawing.Size(37, 20);
            this.MenuFile.Text = "File";
            // 
            // MenuNew
            // 
            this.MenuNew.Name = "MenuNew";
            this.MenuNew.Size = new System.Drawing.Size(110, 22);
            this.MenuNew.Text = "New";
            this.MenuNew.Click += new System.EventHandler(this.MenuNew_Click);
            // 
            // MenuOpen
            // 
            this.MenuOpen.Name = "MenuOpen";
            this.MenuOpen.Size = new System.Drawing.Size(110, 22);
            this.MenuOpen.Text = "Open";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(107, 6);
            // 
            // MenuImport
            // 
            this.MenuImport.Name = "MenuImport";
            this.MenuImport.Size = new System.Drawing.Size(110, 22);
            this.MenuImport.Text = "Import";
            // 
            // MenuExport
            // 
            this.MenuExport.BackColor = System.Drawing.Color.White;
            this.MenuExport.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuLongSection,
            this.MenuSectionFile,
            this.MenuExportTunnelResults});
            this.MenuExport.Name = "MenuExport";
            this.MenuExport.Size = new System.Drawing.Size(110, 22);
            this.MenuExport.Text = "Export";
            // 
            // MenuLongSection
            // 
            this.MenuLongSection.Name = "MenuLongSection";
            this.MenuLongSection.Size = new System.Drawing.Size(192, 22);
            this.MenuLongSection.Text = "Long Section File (.lsc)";
            this.MenuLongSection.Click += new System.EventHandler(this.menuExportLongSection_Click);
            // 
            // MenuSectionFile
            // 
            this.MenuSectionFile.Name = "MenuSectionFile";
            this.MenuSectionFile.Size = new System.Drawing.Size(192, 22);
            this.MenuSectionFile.Text = "Section File (.sec)";
            this.MenuSectionFile.Click += new System.EventHandler(this.MenuSectionFile_Click);
            // 
            // MenuExportTunnelResults
            // 
            this.MenuExportTunnelResults.Name = "MenuExportTunnelResults";
            this.MenuExportTunnelResults.Size = new System.Drawing.Size(192, 22);
            this.MenuExportTunnelResults.Text = "Tunnel Results";
            this.MenuExportTunnelResults.Click += new System.EventHandler(this.MenuExportTunnelResults_Click);
            // 
            // MenuPrint
            // 
            this.MenuPrint.BackColor = System.Drawing.Color.White;
            this.MenuPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuPrintReport,
            this.MenuPrintResults,
            this.MenuPrintOverbreak,
            this.MenuPrintColumns,
            this.MenuPrintLongSection,
            this.MenuTunnelPrintDepartures});
            this.MenuPrint.Name = "MenuPrint";
            this.MenuPrint.Size = new System.Drawing.Size(110, 22);
            this.MenuPrint.Text = "Print";
            // 
            // MenuPrintReport
            // 
            this.MenuPrintReport.Name = "MenuPrintReport";
            this.MenuPrintReport.Size = new System.Drawing.Size(198, 22);
            this.MenuPrintReport.Text = "Print Report";
            this.MenuPrintReport.Click += new System.EventHandler(this.MenuPrintReport_Click);
            // 
            // MenuPrintResults
            // 
            this.MenuPrintResults.Name = "MenuPrintResults";
            this.MenuPrintResults.Size = new System.Drawing.Size(198, 22);
            this.MenuPrintResults.Text = "Print Wriggle Results";
            this.MenuPrintResults.Visible = false;
            this.MenuPrintResults.Click += new System.EventHandler(this.MenuPrintResults_Click);
            // 
            // MenuPrintOverbreak
            // 
            this.MenuPrintOverbreak.Name = "MenuPrintOverbreak";
            this.MenuPrintOverbreak.Size = new System.Drawing.Size(198, 22);
            this.MenuPrintOverbreak.Text = "Print Overbreak Results";
            this.MenuPrintOverbreak.Visible = false;
            this.MenuPrintOverbreak.Click += new System.EventHandler(this.MenuPrintOverbreak_Click);
            // 
            // MenuPrintColumns
            // 
            this.MenuPrintColumns.Name = "MenuPrintColumns";
            this.MenuPrintColumns.Size = new System.Drawing.Size(198, 22);
            this.MenuPrintColumns.Text = "Print Columns";
            this.MenuPrintColumns.Visible = false;
            this.MenuPrintColumns.Click += new System.EventHandler(this.MenuPrintColumns_Click);
            // 
            // MenuPrintLongSection
            // 
            this.MenuPrintLongSection.Name = "MenuPrintLongSection";
            this.MenuPrintLongSection.Size = new System.Drawing.Size(198, 22);
            this.MenuPrintLongSection.Text = "Print Long Section";
            this.MenuPrintLongSection.Visible = false;
            this.MenuPrintLongSection.Click += new System.EventHandler(this.MenuPrintLongSection_Click);
            // 
            // MenuTunnelPrintDepartures
            // 
            this.MenuTunnelPrintDepartures.Name = "MenuTunnelPrintDepartures";
            this.MenuTunnelPrintDepartures.Size = new System.Drawing.Size(198, 22);
            this.MenuTunnelPrintDepartures.Text = "Print Tunnel Departures";
            this.MenuTunnelPrintDepartures.Visible = false;
            this.MenuTunnelPrintDepartures.Click += new System.EventHandler(this.MenuTunnelPrintDepartures_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(107, 6);
            // 
            // MenuExit
            // 
            this.MenuExit.Name = "MenuExit";
            this.MenuExit.Size = new System.Drawing.Size(110, 22);
            this.MenuExit.Text = "Exit";
            this.MenuExit.Click += new System.EventHandler(this.menuExit_Click);
            // 
            // MenuSettings
            // 
            this.MenuSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MenuSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSectionSettings,
            this.MenuPrintSetup});
            this.MenuSettings.Image = ((System.Drawing.Image)(resources.GetObject("MenuSettings.Image")));
            this.MenuSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MenuSettings.Name = "MenuSettings";
            this.MenuSettings.Size = new System.Drawing.Size(61, 20);
            this.MenuSettings.Text = "Settings";
            // 
            // MenuSectionSettings
            // 
            this.MenuSectionSettings.Name = "MenuSectionSettings";
            this.MenuSectionSettings.Size = new System.Drawing.Size(158, 22);
            this.MenuSectionSettings.Text = "Section Settings";
            this.MenuSectionSettings.Click += new System.EventHandler(this.sectionSettingsToolStripMenuItem_Click);
            // 
            // MenuPrintSetup
            // 
            this.MenuPrintSetup.Name = "MenuPrintSetup";
            this.MenuPrintSetup.Size = new System.Drawing.Size(158, 22);
            this.MenuPrintSetup.Text = "Print Setup...";
            this.MenuPrintSetup.Click += new System.EventHandler(this.printSetupToolStripMenuItem_Click);
            // 
            // MenuView
            // 
            this.MenuView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MenuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSectionsOnAlignment});
            this.MenuView.Image = ((System.Drawing.Image)(resources.GetObject("MenuView.Image")));
            this.MenuView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.MenuView.Name = "MenuView";
            this.MenuView.Size = new System.Drawing.Size(44, 20);
            this.MenuView.Text = "View";
            // 
            // MenuSectionsOnAlignment
            // 
            this.MenuSectionsOnAlignment.CheckOnClick = true;
            this.MenuSectionsOnAlignment.Name = "MenuSectionsOnAlignment";
            this.MenuSectionsOnAlignment.Size = new System.Drawing.Size(194, 22);
            this.MenuSectionsOnAlignment.Text = "Sections on Alignment";
            this.MenuSectionsOnAlignment.Click += new System.EventHandler(this.sectionsOnAlignmentToolStripMenuItem_Click);
            // 
            // collapseToolStripMenuItem
            // 
            this.collapseToolStripMenuItem.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.collapseToolStripMenuItem.Name = "collapseToolStripMenuItem";
            this.collapseToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            this.collapseToolStripMenuItem.Text = "Collapse >>";
            this.collapseToolStripMenuItem.Click += new System.EventHandler(this.collapseToolStripMenuItem_Click);
            // 
            // sectionPanel
            // 
            this.sectionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sectionPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.sectionPanel.Location = new System.Drawing.Point(1, 1);
            this.sectionPanel.Margin = new System.Windows.Forms.Padding(0);
            this.sectionPanel.Name = "sectionPanel";
            this.sectionPanel.Size = new System.Drawing.Size(354, 310);
            this.sectionPanel.TabIndex = 0;
            // 
            // tableSectionInfo
            // 
            this.tableSectionInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableSectionInfo.ColumnCount = 1;
            this.tableSectionInfo.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableSectionInfo.Controls.Add(this.tableDraw, 0, 0);
            this.tableSectionInfo.Controls.Add(this.tableScale, 0, 1);
            this.tableSectionInfo.Location = new System.Drawing.Point(689, 1);
            this.tableSectionInfo.Margin = new System.Windows.Forms.Padding(0);
            this.tableSectionInfo.Name = "tableSectionInfo";
            this.tableSectionInfo.RowCount = 2;
            this.tableSectionInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableSectionInfo.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableSectionInfo.Size = new System.Drawing.Size(213, 310);
            this.tableSectionInfo.TabIndex = 0;
            // 
            // tableDraw
            // 
            this.tableDraw.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableDraw.ColumnCount = 1;
            this.tableDraw.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableDraw.Controls.Add(this.panelDraw, 0, 0);
            this.tableDraw.Controls.Add(this.listBoxDraw, 0, 1);
            this.tableDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableDraw.Location = new System.Drawing.Point(0, 0);
            this.tableDraw.Margin = new System.Windows.Forms.Padding(0);
            this.tableDraw.Name = "tableDraw";
            this.tableDraw.RowCount = 2;
            this.tableDraw.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableDraw.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableDraw.Size = new System.Drawing.Size(213, 155);
            this.tableDraw.TabIndex = 0;
            // 
            // panelDraw
            // 
            this.panelDraw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panelDraw.AutoSize = true;
            this.panelDraw.Controls.Add(this.buttonDrawNone);
            this.panelDraw.Controls.Add(this.buttonDrawAll);
            this.panelDraw.Controls.Add(this.LabelDraw);
            this.panelDraw.Location = new System.Drawing.Point(1, 1);
            this.panelDraw.Margin = new System.Windows.Forms.Padding(0);
            this.panelDraw.MinimumSize = new System.Drawing.Size(180, 25);
            this.panelDraw.Name = "panelDraw";
            this.panelDraw.Size = new System.Drawing.Size(211, 26);
            this.panelDraw.TabIndex = 0;
            // 
            // buttonDrawNone
            // 
            this.buttonDrawNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDrawNone.Location = new System.Drawing.Point(157, 3);
            this.buttonDrawNone.Name = "buttonDrawNone";
            this.buttonDrawNone.Size = new System.Drawing.Size(50, 20);
            this.buttonDrawNone.TabIndex = 2;
            this.buttonDrawNone.Text = "None";
            this.buttonDrawNone.UseVisualStyleBackColor = true;
            this.buttonDrawNone.Click += new System.EventHandler(this.buttonDrawNone_Click);
            // 
            // buttonDrawAll
            // 
            this.buttonDrawAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDrawAll.Location = new System.Drawing.Point(101, 3);
            this.buttonDrawAll.Name = "buttonDrawAll";
            this.buttonDrawAll.Size = new System.Drawing.Size(50, 20);
            this.buttonDrawAll.TabIndex = 1;
            this.buttonDrawAll.Text = "All";
            this.buttonDrawAll.UseVisualStyleBackColor = true;
            this.buttonDrawAll.Click += new System.EventHandler(this.buttonDrawAll_Click);
            // 
            // LabelDraw
            // 
            this.LabelDraw.AutoSize = true;
            this.LabelDraw.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LabelDraw.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelDraw.Location = new System.Drawing.Point(4, 6);
            this.LabelDraw.Name = "LabelDraw";
            this.LabelDraw.Size = new System.Drawing.Size(32, 13);
            this.LabelDraw.TabIndex = 0;
            this.LabelDraw.Text = "Draw";
            // 
            // listBoxDraw
            // 
            this.listBoxDraw.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.listBoxDraw.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.listBoxDraw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxDraw.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxDraw.FormattingEnabled = true;
            this.listBoxDraw.ItemHeight = 22;
            this.listBoxDraw.Location = new System.Drawing.Point(1, 28);
            this.listBoxDraw.Margin = new System.Windows.Forms.Padding(0);
            this.listBoxDraw.Name = "listBoxDraw";
            this.listBoxDraw.SelectedIndexChanged += new System.EventHandler(this.listBoxDraw_SelectedIndexChanged);
            this.listBoxDraw.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxDraw.Size = new System.Drawing.Size(211, 126);
            this.listBoxDraw.TabIndex = 1;
            // 
            // tableScale
            // 
            this.tableScale.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableScale.ColumnCount = 1;
            this.tableScale.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableScale.Controls.Add(this.listBoxScaleToFit, 0, 1);
            this.tableScale.Controls.Add(this.panelScale, 0, 0);
            this.tableScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableScale.Location = new System.Drawing.Point(0, 155);
            this.tableScale.Margin = new System.Windows.Forms.Padding(0);
            this.tableScale.Name = "tableScale";
            this.tableScale.RowCount = 2;
            this.tableScale.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableScale.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableScale.Size = new System.Drawing.Size(213, 155);
            this.tableScale.TabIndex = 1;
            // 
            // listBoxScaleToFit
            // 
            this.listBoxScaleToFit.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.listBoxScaleToFit.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.listBoxScaleToFit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxScaleToFit.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBoxScaleToFit.FormattingEnabled = true;
            this.listBoxScaleToFit.ItemHeight = 22;
            this.listBoxScaleToFit.Location = new System.Drawing.Point(1, 27);
            this.listBoxScaleToFit.Margin = new System.Windows.Forms.Padding(0);
            this.listBoxScaleToFit.Name = "listBoxScaleToFit";
            this.listBoxScaleToFit.SelectedIndexChanged += new System.EventHandler(this.listBoxScaleToFit_SelectedIndexChanged);
            this.listBoxScaleToFit.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBoxScaleToFit.Size = new System.Drawing.Size(211, 127);
            this.listBoxScaleToFit.TabIndex = 3;
            // 
            // panelScale
            // 
            this.panelScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panelScale.Controls.Add(this.buttonScaleToFitNone);
            this.panelScale.Controls.Add(this.buttonScaleToFitAll);
            this.panelScale.Controls.Add(this.LabelScaleToFit);
            this.panelScale.Location = new System.Drawing.Point(1, 1);
            this.panelScale.Margin = new System.Windows.Forms.Padding(0);
            this.panelScale.MinimumSize = new System.Drawing.Size(185, 25);
            this.panelScale.Name = "panelScale";
            this.panelScale.Size = new System.Drawing.Size(211, 25);
            this.panelScale.TabIndex = 2;
            // 
            // buttonScaleToFitNone
            // 
            this.buttonScaleToFitNone.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonScaleToFitNone.Location = new System.Drawing.Point(157, 2);
            this.buttonScaleToFitNone.Name = "buttonScaleToFitNone";
            this.buttonScaleToFitNone.Size = new System.Drawing.Size(50, 20);
            this.buttonScaleToFitNone.TabIndex = 3;
            this.buttonScaleToFitNone.Text = "None";
            this.buttonScaleToFitNone.UseVisualStyleBackColor = true;
            this.buttonScaleToFitNone.Click += new System.EventHandler(this.buttonScaleToFitNone_Click);
            // 
            // buttonScaleToFitAll
            // 
            this.buttonScaleToFitAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonScaleToFitAll.Location = new System.Drawing.Point(101, 3);
            this.buttonScaleToFitAll.Name = "buttonScaleToFitAll";
            this.buttonScaleToFitAll.Size = new System.Drawing.Size(50, 20);
            this.buttonScaleToFitAll.TabIndex = 1;
            this.buttonScaleToFitAll.Text = "All";
            this.buttonScaleToFitAll.UseVisualStyleBackColor = true;
            this.buttonScaleToFitAll.Click += new System.EventHandler(this.buttonScaleToFitAll_Click);
            // 
            // LabelScaleToFit
            // 
            this.LabelScaleToFit.AutoSize = true;
            this.LabelScaleToFit.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LabelScaleToFit.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelScaleToFit.Location = new System.Drawing.Point(4, 6);
            this.LabelScaleToFit.Name = "LabelScaleToFit";
            this.LabelScaleToFit.Size = new System.Drawing.Size(60, 13);
            this.LabelScaleToFit.TabIndex = 0;
            this.LabelScaleToFit.Text = "Scale to Fit";
            // 
            // panel3
            // 
            this.panel3.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.panel3.Controls.Add(this.buttonDeselectArea);
            this.panel3.Controls.Add(this.buttonSelectArea);
            this.panel3.Controls.Add(this.buttonDeleteArea);
            this.panel3.Controls.Add(this.buttonTunnelSettings);
            this.panel3.Controls.Add(this.buttonPointToPoint);
            this.panel3.Controls.Add(this.buttonReport);
            this.panel3.Controls.Add(this.buttonNextSection);
            this.panel3.Controls.Add(this.buttonPrevSection);
            this.panel3.Controls.Add(this.buttonPan);
            this.panel3.Controls.Add(this.buttonZoomExtents);
            this.panel3.Controls.Add(this.buttonZoomRealTime);
            this.panel3.Controls.Add(this.buttonZoomWindow);
            this.panel3.Controls.Add(this.buttonPickPoint);
            this.panel3.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 24);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(903, 28);
            this.panel3.TabIndex = 4;
            // 
            // buttonDeselectArea
            // 
            this.buttonDeselectArea.CheckOnClick = true;
            this.buttonDeselectArea.Image = global::PrileLin.Properties.Resources.DeselectPolygon;
            this.buttonDeselectArea.Location = new System.Drawing.Point(371, 2);
            this.buttonDeselectArea.Name = "buttonDeselectArea";
            this.buttonDeselectArea.Size = new System.Drawing.Size(24, 24);
            this.buttonDeselectArea.TabIndex = 12;
            this.buttonDeselectArea.Text = "belmetoToggleButton1";
            this.buttonDeselectArea.UseVisualStyleBackColor = true;
            // 
            // buttonSelectArea
            // 
            this.buttonSelectArea.CheckOnClick = true;
            this.buttonSelectArea.Image = global::PrileLin.Properties.Resources.SelectPolygon;
            this.buttonSelectArea.Location = new System.Drawing.Point(344, 2);
            this.buttonSelectArea.Name = "buttonSelectArea";
            this.buttonSelectArea.Size = new System.Drawing.Size(24, 24);
            this.buttonSelectArea.TabIndex = 11;
            this.buttonSelectArea.Text = "belmetoToggleButton1";
            this.buttonSelectArea.UseVisualStyleBackColor = true;
            // 
            // buttonDeleteArea
            // 
            this.buttonDeleteArea.CheckOnClick = true;
            this.buttonDeleteArea.Image = global::PrileLin.Properties.Resources.DeleteArea;
            this.buttonDeleteArea.Location = new System.Drawing.Point(311, 2);
            this.buttonDeleteArea.Name = "buttonDeleteArea";
            this.buttonDeleteArea.Size = new System.Drawing.Size(24, 24);
            this.buttonDeleteArea.TabIndex = 10;
            this.buttonDeleteArea.Text = "belmetoToggleButton1";
            this.buttonDeleteArea.UseVisualStyleBackColor = true;
            // 
            // buttonTunnelSettings
            // 
            this.buttonTunnelSettings.Image = global::PrileLin.Properties.Resources.TunnelSettings;
            this.buttonTunnelSettings.Location = new System.Drawing.Point(278, 2);
            this.buttonTunnelSettings.Name = "buttonTunnelSettings";
            this.buttonTunnelSettings.Size = new System.Drawing.Size(24, 24);
            this.buttonTunnelSettings.TabIndex = 9;
            this.buttonTunnelSettings.Text = "belmetoToggleButton1";
            this.buttonTunnelSettings.UseVisualStyleBackColor = true;
            // 
            // buttonPointToPoint
            // 
            this.buttonPointToPoint.CheckOnClick = true;
            this.buttonPointToPoint.Image = global::PrileLin.Properties.Resources.Ruler;
            this.buttonPointToPoint.Location = new System.Drawing.Point(245, 2);
            this.buttonPointToPoint.Name = "buttonPointToPoint";
            this.buttonPointToPoint.Size = new System.Drawing.Size(24, 24);
            this.buttonPointToPoint.TabIndex = 8;
            this.buttonPointToPoint.Text = "belmetoToggleButton1";
            this.buttonPointToPoint.UseVisualStyleBackColor = true;
            // 
            // buttonReport
            // 
            this.buttonReport.Image = global::PrileLin.Properties.Resources.Report;
            this.buttonReport.Location = new System.Drawing.Point(98, 2);
            this.buttonReport.Name = "buttonReport";
            this.buttonReport.Size = new System.Drawing.Size(24, 24);
            this.buttonReport.TabIndex = 7;
            this.buttonReport.Text = "belmetoToggleButton1";
            this.buttonReport.UseVisualStyleBackColor = true;
            this.buttonReport.Click += new System.EventHandler(this.buttonReport_Click);
            // 
            // buttonNextSection
            // 
            this.buttonNextSection.Image = global::PrileLin.Properties.Resources.ArrowRight;
            this.buttonNextSection.Location = new System.Drawing.Point(65, 2);
            this.buttonNextSection.Name = "buttonNextSection";
            this.buttonNextSection.Size = new System.Drawing.Size(24, 24);
            this.buttonNextSection.TabIndex = 6;
            this.buttonNextSection.Text = "belmetoToggleButton1";
            this.buttonNextSection.UseVisualStyleBackColor = true;
            // 
            // buttonPrevSection
            // 
            this.buttonPrevSection.Image = global::PrileLin.Properties.Resources.ArrowLeft;
            this.buttonPrevSection.Location = new System.Drawing.Point(38, 2);
            this.buttonPrevSection.Name = "buttonPrevSection";
            this.buttonPrevSection.Size = new System.Drawing.Size(24, 24);
            this.buttonPrevSection.TabIndex = 5;
            this.buttonPrevSection.Text = "belmetoToggleButton1";
            this.buttonPrevSection.UseVisualStyleBackColor = true;
            // 
            // buttonPan
            // 
            this.buttonPan.CheckOnClick = true;
            this.buttonPan.Image = global::PrileLin.Properties.Resources.Pan;
            this.buttonPan.Location = new System.Drawing.Point(185, 2);
            this.buttonPan.Name = "buttonPan";
            this.buttonPan.Size = new System.Drawing.Size(24, 24);
            this.buttonPan.TabIndex = 4;
            this.buttonPan.Text = "belmetoToggleButton1";
            this.buttonPan.UseVisualStyleBackColor = true;
            // 
            // buttonZoomExtents
            // 
            this.buttonZoomExtents.Image = global::PrileLin.Properties.Resources.ZoomExtents;
            this.buttonZoomExtents.Location = new System.Drawing.Point(212, 2);
            this.buttonZoomExtents.Name = "buttonZoomExtents";
            this.buttonZoomExtents.Size = new System.Drawing.Size(24, 24);
            this.buttonZoomExtents.TabIndex = 3;
            this.buttonZoomExtents.Text = "belmetoToggleButton1";
            this.buttonZoomExtents.UseVisualStyleBackColor = true;
            // 
            // buttonZoomRealTime
            // 
            this.buttonZoomRealTime.CheckOnClick = true;
            this.buttonZoomRealTime.Image = global::PrileLin.Properties.Resources.ZoomRealTime;
            this.buttonZoomRealTime.Location = new System.Drawing.Point(158, 2);
            this.buttonZoomRealTime.Name = "buttonZoomRealTime";
            this.buttonZoomRealTime.Size = new System.Drawing.Size(24, 24);
            this.buttonZoomRealTime.TabIndex = 2;
            this.buttonZoomRealTime.Text = "belmetoToggleButton1";
            this.buttonZoomRealTime.UseVisualStyleBackColor = true;
            // 
            // buttonZoomWindow
            // 
            this.buttonZoomWindow.CheckOnClick = true;
            this.buttonZoomWindow.Image = global::PrileLin.Properties.Resources.ZoomWindow;
            this.buttonZoomWindow.Location = new System.Drawing.Point(131, 2);
            this.buttonZoomWindow.Name = "buttonZoomWindow";
            this.buttonZoomWindow.Size = new System.Drawing.Size(24, 24);
            this.buttonZoomWindow.TabIndex = 1;
            this.buttonZoomWindow.Text = "belmetoToggleButton1";
            this.buttonZoomWindow.UseVisualStyleBackColor = true;
            // 
            // buttonPickPoint
            // 
            this.buttonPickPoint.CheckOnClick = true;
            this.buttonPickPoint.Image = global::PrileLin.Properties.Resources.Select;
            this.buttonPickPoint.Location = new System.Drawing.Point(5, 2);
            this.buttonPickPoint.Name = "buttonPickPoint";
            this.buttonPickPoint.Size = new System.Drawing.Size(24, 24);
            this.buttonPickPoint.TabIndex = 0;
            this.buttonPickPoint.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.panel4.Controls.Add(this.LabelChainage);
            this.panel4.Controls.Add(this.comboChainage);
            this.panel4.Controls.Add(this.buttonAddToChainages);
            this.panel4.Controls.Add(this.buttonManageChainages);
            this.panel4.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.panel4.Location = new System.Drawing.Point(0, 52);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(903, 28);
            this.panel4.TabIndex = 5;
            // 
            // LabelChainage
            // 
            this.LabelChainage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)));
            this.LabelChainage.AutoSize = true;
            this.LabelChainage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LabelChainage.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelChainage.Location = new System.Drawing.Point(3, 0);
            this.LabelChainage.Name = "LabelChainage";
            this.LabelChainage.Size = new System.Drawing.Size(55, 27);
            this.LabelChainage.TabIndex = 1;
            this.LabelChainage.Text = "Chainage:";
            this.LabelChainage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboChainage
            // 
            this.comboChainage.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboChainage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboChainage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboChainage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboChainage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboChainage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboChainage.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.comboChainage.FormattingEnabled = true;
            this.comboChainage.Location = new System.Drawing.Point(64, 3);
            this.comboChainage.Name = "comboChainage";
            this.comboChainage.SelectedIndexChanged += new System.EventHandler(this.comboChainage_SelectedIndexChanged);
            this.comboChainage.Size = new System.Drawing.Size(121, 21);
            this.comboChainage.TabIndex = 0;
            // 
            // buttonAddToChainages
            // 
            this.buttonAddToChainages.Location = new System.Drawing.Point(191, 3);
            this.buttonAddToChainages.Name = "buttonAddToChainages";
            this.buttonAddToChainages.Size = new System.Drawing.Size(108, 21);
            this.buttonAddToChainages.TabIndex = 2;
            this.buttonAddToChainages.Text = "Add To Chainages";
            this.buttonAddToChainages.UseVisualStyleBackColor = true;
            this.buttonAddToChainages.Visible = false;
            this.buttonAddToChainages.Click += new System.EventHandler(this.buttonAddToChainages_Click);
            // 
            // buttonManageChainages
            // 
            this.buttonManageChainages.Location = new System.Drawing.Point(305, 3);
            this.buttonManageChainages.Name = "buttonManageChainages";
            this.buttonManageChainages.Size = new System.Drawing.Size(108, 21);
            this.buttonManageChainages.TabIndex = 3;
            this.buttonManageChainages.Text = "Manage Chainages";
            this.buttonManageChainages.UseVisualStyleBackColor = true;
            this.buttonManageChainages.Click += new System.EventHandler(this.buttonManageChainages_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.toolTip1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.toolTip1.InitialDelay = 150;
            this.toolTip1.ReshowDelay = 100;
            // 
            // sectionPointBindingSource
            // 
            this.sectionPointBindingSource.DataSource = typeof(BELMETO.Models.SectionPoint);
            // 
            // tableMain
            // 
            this.tableMain.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.tableMain.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableMain.ColumnCount = 4;
            this.tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableMain.Controls.Add(this.tableSectionInfo, 3, 0);
            this.tableMain.Controls.Add(this.sectionPanel, 0, 0);
            this.tableMain.Controls.Add(this.tableResultsWrapper, 2, 0);
            this.tableMain.Controls.Add(this.dataGridSectionPoints, 1, 0);
            this.tableMain.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tableMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableMain.Location = new System.Drawing.Point(0, 80);
            this.tableMain.Name = "tableMain";
            this.tableMain.RowCount = 1;
            this.tableMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableMain.Size = new System.Drawing.Size(903, 312);
            this.tableMain.TabIndex = 1;
            // 
            // tableResultsWrapper
            // 
            this.tableResultsWrapper.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableResultsWrapper.AutoSize = true;
            this.tableResultsWrapper.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableResultsWrapper.ColumnCount = 1;
            this.tableResultsWrapper.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableResultsWrapper.Controls.Add(this.LabelResults, 0, 0);
            this.tableResultsWrapper.Controls.Add(this.dataGridResults, 0, 1);
            this.tableResultsWrapper.Location = new System.Drawing.Point(554, 1);
            this.tableResultsWrapper.Margin = new System.Windows.Forms.Padding(0);
            this.tableResultsWrapper.Name = "tableResultsWrapper";
            this.tableResultsWrapper.RowCount = 2;
            this.tableResultsWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableResultsWrapper.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableResultsWrapper.Size = new System.Drawing.Size(134, 310);
            this.tableResultsWrapper.TabIndex = 2;
            this.tableResultsWrapper.Visible = false;
            // 
            // LabelResults
            // 
            this.LabelResults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelResults.AutoSize = true;
            this.LabelResults.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LabelResults.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelResults.Location = new System.Drawing.Point(4, 4);
            this.LabelResults.Name = "LabelResults";
            this.LabelResults.Size = new System.Drawing.Size(126, 13);
            this.LabelResults.TabIndex = 0;
            this.LabelResults.Text = "Results";
            this.LabelResults.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataGridResults
            // 
            this.dataGridResults.AllowUserToAddRows = false;
            this.dataGridResults.AllowUserToDeleteRows = false;
            this.dataGridResults.AllowUserToResizeColumns = false;
            this.dataGridResults.AllowUserToResizeRows = false;
            this.dataGridResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridResults.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridResults.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.dataGridResults.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridResults.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(85)))), ((int)(((byte)(90)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridResults.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridResults.ColumnHeadersVisible = false;
            this.dataGridResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colValue});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(105)))), ((int)(((byte)(110)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridResults.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridResults.EditedFormattedText = null;
            this.dataGridResults.EnableHeadersVisualStyles = false;
            this.dataGridResults.FormattedText = null;
            this.dataGridResults.Location = new System.Drawing.Point(1, 22);
            this.dataGridResults.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridResults.Name = "dataGridResults";
            this.dataGridResults.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(85)))), ((int)(((byte)(90)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridResults.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridResults.RowHeadersVisible = false;
            this.dataGridResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridResults.Size = new System.Drawing.Size(132, 287);
            this.dataGridResults.TabIndex = 1;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colName.HeaderText = "Name";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 5;
            // 
            // colValue
            // 
            this.colValue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.colValue.HeaderText = "Value";
            this.colValue.Name = "colValue";
            this.colValue.ReadOnly = true;
            this.colValue.Width = 5;
            // 
            // dataGridSectionPoints
            // 
            this.dataGridSectionPoints.AllowUserToAddRows = false;
            this.dataGridSectionPoints.AllowUserToDeleteRows = false;
            this.dataGridSectionPoints.AllowUserToResizeColumns = false;
            this.dataGridSectionPoints.AllowUserToResizeRows = false;
            this.dataGridSectionPoints.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridSectionPoints.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dataGridSectionPoints.BackgroundColor = System.Drawing.Color.White;
            this.dataGridSectionPoints.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridSectionPoints.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(85)))), ((int)(((byte)(90)))));
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridSectionPoints.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridSectionPoints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridSectionPoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colOffset,
            this.colLevel,
            this.colClearance,
            this.colActualChainage});
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(96)))), ((int)(((byte)(96)))), ((int)(((byte)(96)))));
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(105)))), ((int)(((byte)(110)))));
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridSectionPoints.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridSectionPoints.EditedFormattedText = null;
            this.dataGridSectionPoints.EnableHeadersVisualStyles = false;
            this.dataGridSectionPoints.FormattedText = null;
            this.dataGridSectionPoints.Location = new System.Drawing.Point(356, 1);
            this.dataGridSectionPoints.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridSectionPoints.Name = "dataGridSectionPoints";
            this.dataGridSectionPoints.ReadOnly = true;
            this.dataGridSectionPoints.RightToLeft = System.Windows.Forms.RightToLeft.No;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(85)))), ((int)(((byte)(90)))));
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.White;
            this.dataGridSectionPoints.RowHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridSectionPoints.RowHeadersVisible = false;
            this.dataGridSectionPoints.Size = new System.Drawing.Size(197, 310);
            this.dataGridSectionPoints.TabIndex = 1;
            this.dataGridSectionPoints.VirtualMode = true;
            this.dataGridSectionPoints.Visible = false;
            this.dataGridSectionPoints.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridSectionPoints_CellValueNeeded);
            this.dataGridSectionPoints.SelectionChanged += new System.EventHandler(this.dataGridSectionPoints_SelectionChanged);
            // 
            // colOffset
            // 
            this.colOffset.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.colOffset.HeaderText = "Offset";
            this.colOffset.Name = "colOffset";
            this.colOffset.ReadOnly = true;
            this.colOffset.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colOffset.Width = 59;
            // 
            // colLevel
            // 
            this.colLevel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.colLevel.HeaderText = "Level";
            this.colLevel.Name = "colLevel";
            this.colLevel.ReadOnly = true;
            this.colLevel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colLevel.Width = 57;
            // 
            // colClearance
            // 
            this.colClearance.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.colClearance.HeaderText = "Clearance";
            this.colClearance.Name = "colClearance";
            this.colClearance.ReadOnly = true;
            this.colClearance.Width = 79;
            // 
            // colActualChainage
            // 
            this.colActualChainage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.colActualChainage.HeaderText = "Actual Chainage";
            this.colActualChainage.Name = "colActualChainage";
            this.colActualChainage.ReadOnly = true;
            this.colActualChainage.Width = 109;
            // 
            // CrossSectionView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tableMain);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.toolStrip1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.Name = "CrossSectionView";
            this.Size = new System.Drawing.Size(903, 392);
            this.Load += new System.EventHandler(this.CrossSectionForm_Load);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.CrossSectionForm_KeyUp);
            this.Resize += new System.EventHandler(this.CrossSectionView_Resize);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tableSectionInfo.ResumeLayout(false);
            this.tableDraw.ResumeLayout(false);
            this.tableDraw.PerformLayout();
            this.panelDraw.ResumeLayout(false);
            this.panelDraw.PerformLayout();
            this.tableScale.ResumeLayout(false);
            this.panelScale.ResumeLayout(false);
            this.panelScale.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sectionPointBindingSource)).EndInit();
            this.tableMain.ResumeLayout(false);
            this.tableMain.PerformLayout();
            this.tableResultsWrapper.ResumeLayout(false);
            this.tableResultsWrapper.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridSectionPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
