namespace PrileLin.Views
{
    partial class DTMView
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.viewTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.panelToolBar = new System.Windows.Forms.Panel();
            this.buttonZoomExtents = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonZoomWindow = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonRotate = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonStreetView = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonDriveThrough = new PrileLin.Controls.BELMETOToggleButton();
            this.SelectPolyButton = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonCrossingLine = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonDeleteSelected = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonExportSelected = new PrileLin.Controls.BELMETOToggleButton();
            this.buttonTriangulate = new PrileLin.Controls.BELMETOToggleButton();
            this.QVolButton = new PrileLin.Controls.BELMETOToggleButton();
            this.PolyVolButton = new PrileLin.Controls.BELMETOToggleButton();
            this.PileButton = new PrileLin.Controls.BELMETOToggleButton();
            this.AlignmentButton = new PrileLin.Controls.BELMETOToggleButton();
            this.SelectRangeButton = new PrileLin.Controls.BELMETOButton();
            this.SelectClearButton = new PrileLin.Controls.BELMETOButton();
            this.TBMButton = new PrileLin.Controls.BELMETOButton();
            this.dtmScene = new PrileLin.Controls.DTMScene();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.EntryStringListSearch = new System.Windows.Forms.TextBox();
            this.ExactMatchCheck = new PrileLin.Controls.BELMETOCheckBox();
            this.calcButton = new PrileLin.Controls.BELMETOButton();
            this.listBoxStringList = new PrileLin.Controls.BELMETOListBox();
            this.stringList2 = new System.Windows.Forms.ListView();
            this.FeatureName = new System.Windows.Forms.ColumnHeader();
            this.numPoints = new System.Windows.Forms.ColumnHeader();
            this.FeatureLength = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.modelsTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOpenFile = new PrileLin.Controls.BELMETOToolStripToggleButton();
            this.ModelsTreeView = new PrileLin.Controls.BELMETOTreeView();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.foregroundModelLabel = new System.Windows.Forms.Label();
            this.showList = new System.Windows.Forms.CheckedListBox();
            this.label16 = new System.Windows.Forms.Label();
            this.backgroundModelList = new System.Windows.Forms.ComboBox();
            this.backgroundShowList = new System.Windows.Forms.CheckedListBox();
            this.BMColourPanel = new System.Windows.Forms.Panel();
            this.backgroundModelSettings = new System.Windows.Forms.Button();
            this.openBackgroundButtton = new System.Windows.Forms.Button();
            this.moveToForegroundButton = new System.Windows.Forms.Button();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel4 = new System.Windows.Forms.Panel();
            this.BMPanel = new System.Windows.Forms.Panel();
            this.BMListView = new System.Windows.Forms.ListView();
            this.ModelName = new System.Windows.Forms.ColumnHeader();
            this.ShowPoints = new System.Windows.Forms.ColumnHeader();
            this.ShowLines = new System.Windows.Forms.ColumnHeader();
            this.ShowTriangles = new System.Windows.Forms.ColumnHeader();
            this.ShowSurfaces = new System.Windows.Forms.ColumnHeader();
            this.Colour = new System.Windows.Forms.ColumnHeader();
            this.dataGridPoints = new PrileLin.Controls.BELMETODataGridView();
            this.colCommand = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPtNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHCR = new PrileLin.Controls.Rendering.BELMETODataGridViewMaskedTextColumn();
            this.colVCR = new PrileLin.Controls.Rendering.BELMETODataGridViewMaskedTextColumn();
            this.colSD = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTgtHt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNotes1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNotes2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColChainage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColOffset = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HzRadius = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColVertAlignLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColHzDist = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColHtDiff = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Col3DVectorDist = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColBMEast = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColBMNorth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColBMLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColHtDiffToBMMod = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColBMModelLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtmScene)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridPoints)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.panelToolBar.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.BMPanel.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewTooltip
            // 
            this.viewTooltip.OwnerDraw = true;
            this.viewTooltip.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.viewTooltip_Draw);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.dataGridPoints);
            this.splitContainer1.Size = new System.Drawing.Size(1200, 800);
            this.splitContainer1.SplitterDistance = 560;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer3);
            this.splitContainer2.Panel1.Controls.Add(this.panelToolBar);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer4);
            this.splitContainer2.Panel2.Controls.Add(this.ModelsTreeView);
            this.splitContainer2.Panel2.Controls.Add(this.panel1);
            this.splitContainer2.Size = new System.Drawing.Size(1200, 560);
            this.splitContainer2.SplitterDistance = 930;
            this.splitContainer2.TabIndex = 0;
            // 
            // panelToolBar
            // 
            this.panelToolBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelToolBar.Name = "panelToolBar";
            this.panelToolBar.Size = new System.Drawing.Size(84, 560);
            this.panelToolBar.TabIndex = 0;
            this.panelToolBar.Paint += new System.Windows.Forms.PaintEventHandler(this.panelToolBar_Paint);
            this.panelToolBar.Controls.Add(this.buttonZoomExtents);
            this.panelToolBar.Controls.Add(this.buttonZoomWindow);
            this.panelToolBar.Controls.Add(this.buttonRotate);
            this.panelToolBar.Controls.Add(this.buttonStreetView);
            this.panelToolBar.Controls.Add(this.buttonDriveThrough);
            this.panelToolBar.Controls.Add(this.SelectPolyButton);
            this.panelToolBar.Controls.Add(this.buttonCrossingLine);
            this.panelToolBar.Controls.Add(this.buttonDeleteSelected);
            this.panelToolBar.Controls.Add(this.buttonExportSelected);
            this.panelToolBar.Controls.Add(this.buttonTriangulate);
            this.panelToolBar.Controls.Add(this.QVolButton);
            this.panelToolBar.Controls.Add(this.PolyVolButton);
            this.panelToolBar.Controls.Add(this.PileButton);
            this.panelToolBar.Controls.Add(this.AlignmentButton);
            this.panelToolBar.Controls.Add(this.SelectRangeButton);
            this.panelToolBar.Controls.Add(this.SelectClearButton);
            this.panelToolBar.Controls.Add(this.TBMButton);
            // 
            // buttonZoomExtents
            // 
            this.buttonZoomExtents.Location = new System.Drawing.Point(4, 4);
            this.buttonZoomExtents.Name = "buttonZoomExtents";
            this.buttonZoomExtents.CheckOnClick = false;
            this.buttonZoomExtents.Size = new System.Drawing.Size(76, 26);
            this.buttonZoomExtents.Text = "Extents";
            this.buttonZoomExtents.Click += new System.EventHandler(this.buttonZoomExtents_Click);
            // 
            // buttonZoomWindow
            // 
            this.buttonZoomWindow.Location = new System.Drawing.Point(4, 34);
            this.buttonZoomWindow.Name = "buttonZoomWindow";
            this.buttonZoomWindow.Size = new System.Drawing.Size(76, 26);
            this.buttonZoomWindow.Text = "Window";
            this.buttonZoomWindow.Click += new System.EventHandler(this.buttonZoomWindow_Click);
            // 
            // buttonRotate
            // 
            this.buttonRotate.Location = new System.Drawing.Point(4, 64);
            this.buttonRotate.Name = "buttonRotate";
            this.buttonRotate.Size = new System.Drawing.Size(76, 26);
            this.buttonRotate.Text = "Rotate";
            this.buttonRotate.Click += new System.EventHandler(this.buttonRotate_Click);
            // 
            // buttonStreetView
            // 
            this.buttonStreetView.Location = new System.Drawing.Point(4, 94);
            this.buttonStreetView.Name = "buttonStreetView";
            this.buttonStreetView.Size = new System.Drawing.Size(76, 26);
            this.buttonStreetView.Text = "Street";
            this.buttonStreetView.Click += new System.EventHandler(this.buttonStreetView_Click);
            // 
            // buttonDriveThrough
            // 
            this.buttonDriveThrough.Location = new System.Drawing.Point(4, 124);
            this.buttonDriveThrough.Name = "buttonDriveThrough";
            this.buttonDriveThrough.Size = new System.Drawing.Size(76, 26);
            this.buttonDriveThrough.Text = "Drive";
            this.buttonDriveThrough.Click += new System.EventHandler(this.buttonDriveThrough_Click);
            // 
            // SelectPolyButton
            // 
            this.SelectPolyButton.Location = new System.Drawing.Point(4, 154);
            this.SelectPolyButton.Name = "SelectPolyButton";
            this.SelectPolyButton.Size = new System.Drawing.Size(76, 26);
            this.SelectPolyButton.Text = "Select";
            this.SelectPolyButton.Click += new System.EventHandler(this.SelectPolyButton_Click);
            // 
            // buttonCrossingLine
            // 
            this.buttonCrossingLine.Location = new System.Drawing.Point(4, 184);
            this.buttonCrossingLine.Name = "buttonCrossingLine";
            this.buttonCrossingLine.Size = new System.Drawing.Size(76, 26);
            this.buttonCrossingLine.Text = "Crossing";
            this.buttonCrossingLine.Click += new System.EventHandler(this.buttonCrossingLine_Click);
            // 
            // buttonDeleteSelected
            // 
            this.buttonDeleteSelected.Location = new System.Drawing.Point(4, 214);
            this.buttonDeleteSelected.Name = "buttonDeleteSelected";
            this.buttonDeleteSelected.CheckOnClick = false;
            this.buttonDeleteSelected.Size = new System.Drawing.Size(76, 26);
            this.buttonDeleteSelected.Text = "Delete";
            this.buttonDeleteSelected.Click += new System.EventHandler(this.buttonDeleteSelected_Click);
            // 
            // buttonExportSelected
            // 
            this.buttonExportSelected.Location = new System.Drawing.Point(4, 244);
            this.buttonExportSelected.Name = "buttonExportSelected";
            this.buttonExportSelected.CheckOnClick = false;
            this.buttonExportSelected.Size = new System.Drawing.Size(76, 26);
            this.buttonExportSelected.Text = "Export";
            this.buttonExportSelected.Click += new System.EventHandler(this.buttonExportSelected_Click);
            // 
            // buttonTriangulate
            // 
            this.buttonTriangulate.Location = new System.Drawing.Point(4, 274);
            this.buttonTriangulate.Name = "buttonTriangulate";
            this.buttonTriangulate.CheckOnClick = false;
            this.buttonTriangulate.Size = new System.Drawing.Size(76, 26);
            this.buttonTriangulate.Text = "Triangulate";
            this.buttonTriangulate.Click += new System.EventHandler(this.buttonTriangulate_Click);
            // 
            // QVolButton
            // 
            this.QVolButton.Location = new System.Drawing.Point(4, 304);
            this.QVolButton.Name = "QVolButton";
            this.QVolButton.CheckOnClick = false;
            this.QVolButton.Size = new System.Drawing.Size(76, 26);
            this.QVolButton.Text = "Volume";
            this.QVolButton.Click += new System.EventHandler(this.QVolButton_Click);
            // 
            // PolyVolButton
            // 
            this.PolyVolButton.Location = new System.Drawing.Point(4, 334);
            this.PolyVolButton.Name = "PolyVolButton";
            this.PolyVolButton.Size = new System.Drawing.Size(76, 26);
            this.PolyVolButton.Text = "Poly vol.";
            this.PolyVolButton.Click += new System.EventHandler(this.PolyVolButton_Click);
            // 
            // PileButton
            // 
            this.PileButton.Location = new System.Drawing.Point(4, 364);
            this.PileButton.Name = "PileButton";
            this.PileButton.CheckOnClick = false;
            this.PileButton.Size = new System.Drawing.Size(76, 26);
            this.PileButton.Text = "Pile";
            this.PileButton.Click += new System.EventHandler(this.PileButton_Click);
            // 
            // AlignmentButton
            // 
            this.AlignmentButton.Location = new System.Drawing.Point(4, 394);
            this.AlignmentButton.Name = "AlignmentButton";
            this.AlignmentButton.CheckOnClick = false;
            this.AlignmentButton.Size = new System.Drawing.Size(76, 26);
            this.AlignmentButton.Text = "Alignment";
            this.AlignmentButton.Click += new System.EventHandler(this.AlignmentButton_Click);
            // 
            // SelectRangeButton
            // 
            this.SelectRangeButton.Location = new System.Drawing.Point(4, 424);
            this.SelectRangeButton.Name = "SelectRangeButton";
            this.SelectRangeButton.Size = new System.Drawing.Size(76, 26);
            this.SelectRangeButton.Text = "Range";
            this.SelectRangeButton.Click += new System.EventHandler(this.SelectRangeButton_Click);
            // 
            // SelectClearButton
            // 
            this.SelectClearButton.Location = new System.Drawing.Point(4, 454);
            this.SelectClearButton.Name = "SelectClearButton";
            this.SelectClearButton.Size = new System.Drawing.Size(76, 26);
            this.SelectClearButton.Text = "Clear";
            this.SelectClearButton.Click += new System.EventHandler(this.SelectClearButton_Click);
            // 
            // TBMButton
            // 
            this.TBMButton.Location = new System.Drawing.Point(4, 484);
            this.TBMButton.Name = "TBMButton";
            this.TBMButton.Size = new System.Drawing.Size(76, 26);
            this.TBMButton.Text = "TBM";
            this.TBMButton.Click += new System.EventHandler(this.TBMButton_Click);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Panel1.Controls.Add(this.dtmScene);
            this.splitContainer3.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer3_Panel1_Paint);
            this.splitContainer3.Panel2.Controls.Add(this.stringList2);
            this.splitContainer3.Panel2.Controls.Add(this.listBoxStringList);
            this.splitContainer3.Panel2.Controls.Add(this.panel2);
            this.splitContainer3.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer3_Panel2_Paint);
            this.splitContainer3.Size = new System.Drawing.Size(846, 560);
            this.splitContainer3.SplitterDistance = 620;
            this.splitContainer3.TabIndex = 1;
            this.splitContainer3.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer3_SplitterMoved);
            // 
            // dtmScene
            // 
            this.dtmScene.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtmScene.DrawFPS = false;
            this.dtmScene.FrameRate = 10;
            this.dtmScene.Name = "dtmScene";
            this.dtmScene.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL3_3;
            this.dtmScene.RenderContextType = SharpGL.RenderContextType.NativeWindow;
            this.dtmScene.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.dtmScene.Size = new System.Drawing.Size(620, 560);
            this.dtmScene.TabIndex = 0;
            this.dtmScene.Load += new System.EventHandler(this.dtmScene_Load);
            this.dtmScene.Leave += new System.EventHandler(this.dtmScene_Leave);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.calcButton);
            this.panel2.Controls.Add(this.ExactMatchCheck);
            this.panel2.Controls.Add(this.EntryStringListSearch);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(222, 80);
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(4, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(200, 18);
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Text = "Strings";
            // 
            // EntryStringListSearch
            // 
            this.EntryStringListSearch.Location = new System.Drawing.Point(4, 26);
            this.EntryStringListSearch.Name = "EntryStringListSearch";
            this.EntryStringListSearch.Size = new System.Drawing.Size(214, 20);
            this.EntryStringListSearch.TextChanged += new System.EventHandler(this.EntryStringListSearch_TextChanged);
            // 
            // ExactMatchCheck
            // 
            this.ExactMatchCheck.Location = new System.Drawing.Point(4, 52);
            this.ExactMatchCheck.Name = "ExactMatchCheck";
            this.ExactMatchCheck.Size = new System.Drawing.Size(110, 22);
            this.ExactMatchCheck.Text = "Exact match";
            this.ExactMatchCheck.Click += new System.EventHandler(this.ExactMatchCheck_Click);
            // 
            // calcButton
            // 
            this.calcButton.Location = new System.Drawing.Point(140, 50);
            this.calcButton.Name = "calcButton";
            this.calcButton.Size = new System.Drawing.Size(78, 24);
            this.calcButton.Text = "Stats";
            this.calcButton.Click += new System.EventHandler(this.calcButton_Click);
            // 
            // listBoxStringList
            // 
            this.listBoxStringList.Location = new System.Drawing.Point(0, 80);
            this.listBoxStringList.Name = "listBoxStringList";
            this.listBoxStringList.Size = new System.Drawing.Size(222, 280);
            this.listBoxStringList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxStringList.SelectedIndexChanged += new System.EventHandler(this.listBoxStringList_SelectedIndexChanged);
            this.listBoxStringList.Leave += new System.EventHandler(this.listBoxStringList_Leave);
            this.listBoxStringList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listBoxStringList_MouseUp);
            // 
            // stringList2
            // 
            this.stringList2.Location = new System.Drawing.Point(0, 360);
            this.stringList2.Name = "stringList2";
            this.stringList2.Size = new System.Drawing.Size(222, 200);
            this.stringList2.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.FeatureName, this.numPoints, this.FeatureLength });
            this.stringList2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stringList2.FullRowSelect = true;
            this.stringList2.HideSelection = false;
            this.stringList2.View = System.Windows.Forms.View.Details;
            this.stringList2.SelectedIndexChanged += new System.EventHandler(this.stringList2_SelectedIndexChanged);
            this.stringList2.Click += new System.EventHandler(this.stringList2_Click);
            this.stringList2.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.stringList2_ColumnClick);
            this.stringList2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.stringList2_MouseUp);
            this.FeatureName.Text = "Name";
            this.FeatureName.Width = 100;
            this.numPoints.Text = "Points";
            this.numPoints.Width = 50;
            this.FeatureLength.Text = "Length";
            this.FeatureLength.Width = 60;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.menuStrip1);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(266, 50);
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(28, 4);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(200, 18);
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Text = "Models";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(4, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.TabStop = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.modelsTitle, this.MenuOpenFile });
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(266, 26);
            this.modelsTitle.Name = "modelsTitle";
            this.modelsTitle.Text = "Models";
            this.MenuOpenFile.Name = "MenuOpenFile";
            // 
            // ModelsTreeView
            // 
            this.ModelsTreeView.Location = new System.Drawing.Point(0, 50);
            this.ModelsTreeView.Name = "ModelsTreeView";
            this.ModelsTreeView.Size = new System.Drawing.Size(266, 180);
            this.ModelsTreeView.Dock = System.Windows.Forms.DockStyle.Top;
            this.ModelsTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.ModelsTreeView_NodeMouseClick);
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.Name = "splitContainer4";
            this.splitContainer4.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.splitContainer4.Panel1.Controls.Add(this.showList);
            this.splitContainer4.Panel1.Controls.Add(this.foregroundModelLabel);
            this.splitContainer4.Panel1.Controls.Add(this.label15);
            this.splitContainer4.Panel1.Controls.Add(this.panel3);
            this.splitContainer4.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer4_Panel1_Paint);
            this.splitContainer4.Panel1.Resize += new System.EventHandler(this.splitContainer4_Panel1_Resize);
            this.splitContainer4.Panel2.Controls.Add(this.BMPanel);
            this.splitContainer4.Panel2.Controls.Add(this.splitter1);
            this.splitContainer4.Panel2.Controls.Add(this.moveToForegroundButton);
            this.splitContainer4.Panel2.Controls.Add(this.openBackgroundButtton);
            this.splitContainer4.Panel2.Controls.Add(this.backgroundModelSettings);
            this.splitContainer4.Panel2.Controls.Add(this.BMColourPanel);
            this.splitContainer4.Panel2.Controls.Add(this.backgroundShowList);
            this.splitContainer4.Panel2.Controls.Add(this.backgroundModelList);
            this.splitContainer4.Panel2.Controls.Add(this.label16);
            this.splitContainer4.Panel2.Controls.Add(this.panel4);
            this.splitContainer4.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer4_Panel2_Paint);
            this.splitContainer4.Size = new System.Drawing.Size(266, 330);
            this.splitContainer4.SplitterDistance = 160;
            this.splitContainer4.TabIndex = 2;
            this.splitContainer4.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer4_SplitterMoved);
            // 
            // panel3
            // 
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(266, 4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(6, 8);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(200, 16);
            this.label15.Text = "Foreground model";
            // 
            // foregroundModelLabel
            // 
            this.foregroundModelLabel.Location = new System.Drawing.Point(6, 26);
            this.foregroundModelLabel.Name = "foregroundModelLabel";
            this.foregroundModelLabel.Size = new System.Drawing.Size(253, 20);
            this.foregroundModelLabel.Click += new System.EventHandler(this.foregroundModelLabel_Click);
            this.foregroundModelLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.foregroundModelLabel_Paint);
            // 
            // showList
            // 
            this.showList.Location = new System.Drawing.Point(6, 50);
            this.showList.Name = "showList";
            this.showList.Size = new System.Drawing.Size(253, 108);
            this.showList.CheckOnClick = true;
            this.showList.Items.AddRange(new object[] { "Line features", "Break lines", "Points", "Contourable triangles", "Non-contourable triangles", "Surfaces", "String" });
            this.showList.SelectedIndexChanged += new System.EventHandler(this.showList_SelectedIndexChanged);
            this.showList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.showList_ItemCheck);
            // 
            // panel4
            // 
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(266, 4);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(6, 8);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(200, 16);
            this.label16.Text = "Background models";
            // 
            // backgroundModelList
            // 
            this.backgroundModelList.Location = new System.Drawing.Point(6, 26);
            this.backgroundModelList.Name = "backgroundModelList";
            this.backgroundModelList.Size = new System.Drawing.Size(253, 21);
            this.backgroundModelList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.backgroundModelList.SelectedIndexChanged += new System.EventHandler(this.backgroundModelList_SelectedIndexChanged);
            // 
            // backgroundShowList
            // 
            this.backgroundShowList.Location = new System.Drawing.Point(6, 50);
            this.backgroundShowList.Name = "backgroundShowList";
            this.backgroundShowList.Size = new System.Drawing.Size(253, 64);
            this.backgroundShowList.CheckOnClick = true;
            this.backgroundShowList.Items.AddRange(new object[] { "Lines", "Points", "Triangles", "Surfaces" });
            this.backgroundShowList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.backgroundShowList_MouseUp);
            this.backgroundShowList.SelectedIndexChanged += new System.EventHandler(this.backgroundShowList_SelectedIndexChanged);
            // 
            // BMColourPanel
            // 
            this.BMColourPanel.Location = new System.Drawing.Point(6, 118);
            this.BMColourPanel.Name = "BMColourPanel";
            this.BMColourPanel.Size = new System.Drawing.Size(253, 14);
            this.BMColourPanel.Click += new System.EventHandler(this.backgroundModelColour_Click);
            // 
            // backgroundModelSettings
            // 
            this.backgroundModelSettings.Location = new System.Drawing.Point(6, 136);
            this.backgroundModelSettings.Name = "backgroundModelSettings";
            this.backgroundModelSettings.Size = new System.Drawing.Size(80, 24);
            this.backgroundModelSettings.Text = "Settings";
            this.backgroundModelSettings.Click += new System.EventHandler(this.backgroundModelSettings_Click);
            // 
            // openBackgroundButtton
            // 
            this.openBackgroundButtton.Location = new System.Drawing.Point(90, 136);
            this.openBackgroundButtton.Name = "openBackgroundButtton";
            this.openBackgroundButtton.Size = new System.Drawing.Size(80, 24);
            this.openBackgroundButtton.Text = "Open";
            this.openBackgroundButtton.Click += new System.EventHandler(this.openBackgroundButtton_Click);
            // 
            // moveToForegroundButton
            // 
            this.moveToForegroundButton.Location = new System.Drawing.Point(174, 136);
            this.moveToForegroundButton.Name = "moveToForegroundButton";
            this.moveToForegroundButton.Size = new System.Drawing.Size(85, 24);
            this.moveToForegroundButton.Text = "Foreground";
            this.moveToForegroundButton.Click += new System.EventHandler(this.moveToForegroundButton_Click);
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(0, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 166);
            this.splitter1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitter1_Paint);
            this.splitter1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter1_SplitterMoved);
            this.splitter1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.splitter1_MouseMove);
            // 
            // BMPanel
            // 
            this.BMPanel.Location = new System.Drawing.Point(90, 0);
            this.BMPanel.Name = "BMPanel";
            this.BMPanel.Size = new System.Drawing.Size(400, 150);
            this.BMPanel.Controls.Add(this.BMListView);
            this.BMPanel.Visible = false;
            this.BMPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.BMPanel_Paint);
            this.BMPanel.MouseLeave += new System.EventHandler(this.BMPanel_MouseLeave);
            // 
            // BMListView
            // 
            this.BMListView.Location = new System.Drawing.Point(2, 2);
            this.BMListView.Name = "BMListView";
            this.BMListView.Size = new System.Drawing.Size(396, 146);
            this.BMListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.ModelName, this.ShowPoints, this.ShowLines, this.ShowTriangles, this.ShowSurfaces, this.Colour });
            this.BMListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BMListView.FullRowSelect = true;
            this.BMListView.View = System.Windows.Forms.View.Details;
            this.BMListView.SelectedIndexChanged += new System.EventHandler(this.BMListView_SelectedIndexChanged);
            this.BMListView.Click += new System.EventHandler(this.BMListView_Click);
            this.BMListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BMListView_MouseDown);
            this.BMListView.MouseLeave += new System.EventHandler(this.BMListView_MouseLeave);
            this.ModelName.Text = "Model";
            this.ModelName.Width = 120;
            this.ShowPoints.Text = "Points";
            this.ShowPoints.Width = 55;
            this.ShowLines.Text = "Lines";
            this.ShowLines.Width = 55;
            this.ShowTriangles.Text = "Triangles";
            this.ShowTriangles.Width = 60;
            this.ShowSurfaces.Text = "Surfaces";
            this.ShowSurfaces.Width = 60;
            this.Colour.Text = "Colour";
            this.Colour.Width = 50;
            // 
            // dataGridPoints
            // 
            this.dataGridPoints.AllowUserToAddRows = false;
            this.dataGridPoints.AllowUserToDeleteRows = false;
            this.dataGridPoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCommand,
            this.colPtNum,
            this.colHCR,
            this.colVCR,
            this.colSD,
            this.colTgtHt,
            this.colLabel,
            this.colNotes1,
            this.colNotes2,
            this.colX,
            this.colY,
            this.colZ,
            this.ColChainage,
            this.ColOffset,
            this.HzRadius,
            this.ColVertAlignLevel,
            this.ColHzDist,
            this.ColHtDiff,
            this.Col3DVectorDist,
            this.ColBMEast,
            this.ColBMNorth,
            this.ColBMLevel,
            this.ColHtDiffToBMMod,
            this.ColBMModelLevel});
            this.dataGridPoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridPoints.Name = "dataGridPoints";
            this.dataGridPoints.Size = new System.Drawing.Size(1200, 236);
            this.dataGridPoints.TabIndex = 1;
            this.dataGridPoints.VirtualMode = true;
            this.dataGridPoints.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridPoints_CellValueNeeded);
            this.dataGridPoints.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridPoints_CellLeave);
            this.dataGridPoints.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridPoints_ColumnHeaderMouseClick);
            this.dataGridPoints.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridPoints_EditingControlShowing);
            this.dataGridPoints.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridPoints_CellMouseDown);
            this.dataGridPoints.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dataGridPoints_RowPostPaint);
            this.dataGridPoints.SelectionChanged += new System.EventHandler(this.dataGridPoints_SelectionChanged);
            this.dataGridPoints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridPoints_KeyDown);
            this.dataGridPoints.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridPoints_KeyUp);
            this.dataGridPoints.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridPoints_CellEndEdit);
            this.dataGridPoints.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridPoints_CellContentClick);
            this.dataGridPoints.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataGridPoints_MouseMove);
            // 
            // colCommand
            // 
            this.colCommand.Name = "colCommand";
            this.colCommand.ReadOnly = true;
            // 
            // colPtNum
            // 
            this.colPtNum.Name = "colPtNum";
            // 
            // colHCR
            // 
            this.colHCR.Name = "colHCR";
            // 
            // colVCR
            // 
            this.colVCR.Name = "colVCR";
            // 
            // colSD
            // 
            this.colSD.Name = "colSD";
            // 
            // colTgtHt
            // 
            this.colTgtHt.Name = "colTgtHt";
            // 
            // colLabel
            // 
            this.colLabel.Name = "colLabel";
            // 
            // colNotes1
            // 
            this.colNotes1.Name = "colNotes1";
            // 
            // colNotes2
            // 
            this.colNotes2.Name = "colNotes2";
            // 
            // colX
            // 
            this.colX.Name = "colX";
            // 
            // colY
            // 
            this.colY.Name = "colY";
            // 
            // colZ
            // 
            this.colZ.Name = "colZ";
            // 
            // ColChainage
            // 
            this.ColChainage.Name = "ColChainage";
            // 
            // ColOffset
            // 
            this.ColOffset.Name = "ColOffset";
            // 
            // HzRadius
            // 
            this.HzRadius.Name = "HzRadius";
            this.HzRadius.HeaderText = "Radius";
            // 
            // ColVertAlignLevel
            // 
            this.ColVertAlignLevel.Name = "ColVertAlignLevel";
            this.ColVertAlignLevel.HeaderText = "Vertical level";
            // 
            // ColHzDist
            // 
            this.ColHzDist.Name = "ColHzDist";
            this.ColHzDist.HeaderText = "Hz dist.";
            // 
            // ColHtDiff
            // 
            this.ColHtDiff.Name = "ColHtDiff";
            this.ColHtDiff.HeaderText = "Ht diff.";
            // 
            // Col3DVectorDist
            // 
            this.Col3DVectorDist.Name = "Col3DVectorDist";
            this.Col3DVectorDist.HeaderText = "3D dist.";
            // 
            // ColBMEast
            // 
            this.ColBMEast.Name = "ColBMEast";
            this.ColBMEast.HeaderText = "BM east";
            // 
            // ColBMNorth
            // 
            this.ColBMNorth.Name = "ColBMNorth";
            this.ColBMNorth.HeaderText = "BM north";
            // 
            // ColBMLevel
            // 
            this.ColBMLevel.Name = "ColBMLevel";
            this.ColBMLevel.HeaderText = "BM level";
            // 
            // ColHtDiffToBMMod
            // 
            this.ColHtDiffToBMMod.Name = "ColHtDiffToBMMod";
            this.ColHtDiffToBMMod.HeaderText = "Ht diff. BM model";
            // 
            // ColBMModelLevel
            // 
            this.ColBMModelLevel.Name = "ColBMModelLevel";
            this.ColBMModelLevel.HeaderText = "BM model level";
            // 
            // DTMView
            // 
            this.Controls.Add(this.splitContainer1);
            this.Name = "DTMView";
            this.Size = new System.Drawing.Size(1200, 800);
            this.Load += new System.EventHandler(this.DTMView_Load);
            this.panelToolBar.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.BMPanel.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtmScene)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridPoints)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
