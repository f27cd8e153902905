namespace PrileLin.Forms
{
    partial class DefaultDisplaySettings
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.buttonOk = new PrileLin.Controls.BELMETOButton();
            this.tabControlSettings = new PrileLin.Controls.BELMETOWizardTabControl();
            this.displayPage = new System.Windows.Forms.TabPage();
            this.groupDefaultSettings = new System.Windows.Forms.GroupBox();
            this.tableDefaultSettings = new System.Windows.Forms.TableLayoutPanel();
            this.comboLanguage = new PrileLin.Controls.BELMETOComboBox();
            this.LabelDecimalPlaces = new System.Windows.Forms.Label();
            this.LabelLanguage = new System.Windows.Forms.Label();
            this.numericDecimal = new System.Windows.Forms.NumericUpDown();
            this.comboTheme = new PrileLin.Controls.BELMETOComboBox();
            this.LabelTheme = new System.Windows.Forms.Label();
            this.pointCloudPage = new System.Windows.Forms.TabPage();
            this.groupBoxPCSettings = new System.Windows.Forms.GroupBox();
            this.tablePCSettings = new System.Windows.Forms.TableLayoutPanel();
            this.LabelSnapPointTo = new System.Windows.Forms.Label();
            this.comboSnapPointTo = new PrileLin.Controls.BELMETOComboBox();
            this.groupSelectedPoints = new System.Windows.Forms.GroupBox();
            this.TableSel = new System.Windows.Forms.TableLayoutPanel();
            this.LabelSelPointSize = new System.Windows.Forms.Label();
            this.LabelSelPointColor = new System.Windows.Forms.Label();
            this.LabelSelBackgroundColor = new System.Windows.Forms.Label();
            this.numericSelPointSize = new System.Windows.Forms.NumericUpDown();
            this.comboSelPointColor = new PrileLin.Controls.BELMETOComboBox();
            this.pictureSelBackgroundColor = new System.Windows.Forms.PictureBox();
            this.groupOriginalPoints = new System.Windows.Forms.GroupBox();
            this.tableOri = new System.Windows.Forms.TableLayoutPanel();
            this.LabelOriPointSize = new System.Windows.Forms.Label();
            this.numericOriPointSize = new System.Windows.Forms.NumericUpDown();
            this.LabelOriPointColor = new System.Windows.Forms.Label();
            this.comboOriPointColor = new PrileLin.Controls.BELMETOComboBox();
            this.LabelOriBackgroundColor = new System.Windows.Forms.Label();
            this.pictureOriBackgroundColor = new System.Windows.Forms.PictureBox();
            this.stringGraphicsPage = new System.Windows.Forms.TabPage();
            this.groupString = new System.Windows.Forms.GroupBox();
            this.tableString = new System.Windows.Forms.TableLayoutPanel();
            this.pictureStringColor = new System.Windows.Forms.PictureBox();
            this.LabelStringColor = new System.Windows.Forms.Label();
            this.numericStringThickness = new System.Windows.Forms.NumericUpDown();
            this.LabelStringThickness = new System.Windows.Forms.Label();
            this.linePage = new System.Windows.Forms.TabPage();
            this.groupLinePoints = new System.Windows.Forms.GroupBox();
            this.tableLinePoints = new System.Windows.Forms.TableLayoutPanel();
            this.checkShowLinePoints = new PrileLin.Controls.BELMETOCheckBox();
            this.checkUseLineColor = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelLinePointsSize = new System.Windows.Forms.Label();
            this.LabelLinePointsColor = new System.Windows.Forms.Label();
            this.numericLinePointSize = new System.Windows.Forms.NumericUpDown();
            this.pictureLinePointColor = new System.Windows.Forms.PictureBox();
            this.pointPage = new System.Windows.Forms.TabPage();
            this.groupPointDefaults = new System.Windows.Forms.GroupBox();
            this.tablePointDefaults = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.picturePointColor = new System.Windows.Forms.PictureBox();
            this.LabelPointPointColor = new System.Windows.Forms.Label();
            this.LabelPointPointSize = new System.Windows.Forms.Label();
            this.numericPointSize = new System.Windows.Forms.NumericUpDown();
            this.checkUseFeatureColor = new PrileLin.Controls.BELMETOCheckBox();
            this.driveThroughPage = new System.Windows.Forms.TabPage();
            this.groupDriveThroughSettings = new System.Windows.Forms.GroupBox();
            this.tableDriveThrough = new System.Windows.Forms.TableLayoutPanel();
            this.entryHorizontalOffset = new System.Windows.Forms.TextBox();
            this.LabelHorizontalOffset = new System.Windows.Forms.Label();
            this.LabelChainageStepSize = new System.Windows.Forms.Label();
            this.LabelVerticalOffset = new System.Windows.Forms.Label();
            this.entryChainageStepSize = new System.Windows.Forms.TextBox();
            this.entryVerticalOffset = new System.Windows.Forms.TextBox();
            this.visualIndicatorPage = new System.Windows.Forms.TabPage();
            this.group3DView = new System.Windows.Forms.GroupBox();
            this.table3DView = new System.Windows.Forms.TableLayoutPanel();
            this.checkShowAxis = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.Label3DIndicatorColor = new System.Windows.Forms.Label();
            this.picture3DIndicatorColor = new System.Windows.Forms.PictureBox();
            this.Label3DIndicatorOpacity = new System.Windows.Forms.Label();
            this.combo3DIndicatorOpacity = new PrileLin.Controls.BELMETOComboBox();
            this.Label3DIndicatorSize = new System.Windows.Forms.Label();
            this.entryIndicator3DSize = new System.Windows.Forms.TextBox();
            this.group2DView = new System.Windows.Forms.GroupBox();
            this.table2DView = new System.Windows.Forms.TableLayoutPanel();
            this.Label2DIndicatorColor = new System.Windows.Forms.Label();
            this.Label2DIndicatorLineWidth = new System.Windows.Forms.Label();
            this.picture2DIndicatorColor = new System.Windows.Forms.PictureBox();
            this.numeric2DIndicatorLineWidth = new System.Windows.Forms.NumericUpDown();
            this.shapeDisplayPage = new System.Windows.Forms.TabPage();
            this.groupShapeDisplay = new System.Windows.Forms.GroupBox();
            this.tableShapeDisplay = new System.Windows.Forms.TableLayoutPanel();
            this.checkShowRails = new PrileLin.Controls.BELMETOCheckBox();
            this.checkShowInterval = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelChainageInterval = new System.Windows.Forms.Label();
            this.entryChainageInterval = new System.Windows.Forms.TextBox();
            this.groupShapeColor = new System.Windows.Forms.GroupBox();
            this.tableShapeColor = new System.Windows.Forms.TableLayoutPanel();
            this.LabelShapeColor = new System.Windows.Forms.Label();
            this.LabelShapeOpacity = new System.Windows.Forms.Label();
            this.LabelRailColor = new System.Windows.Forms.Label();
            this.LabelIntervalColor = new System.Windows.Forms.Label();
            this.pictureShapeColor = new System.Windows.Forms.PictureBox();
            this.comboShapeOpacity = new PrileLin.Controls.BELMETOComboBox();
            this.pictureRailColor = new System.Windows.Forms.PictureBox();
            this.pictureIntervalColor = new System.Windows.Forms.PictureBox();
            this.shapeControlPage = new System.Windows.Forms.TabPage();
            this.groupSingleShape = new System.Windows.Forms.GroupBox();
            this.buttonSingleImportShape = new PrileLin.Controls.BELMETOButton();
            this.tableLayoutPanel16 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelDesign = new System.Windows.Forms.Label();
            this.LabelDynamicProfile = new System.Windows.Forms.Label();
            this.comboDesignShape = new PrileLin.Controls.BELMETOComboBox();
            this.comboDynamicProfile = new PrileLin.Controls.BELMETOComboBox();
            this.radioMultipleShapes = new System.Windows.Forms.RadioButton();
            this.radioSingleShape = new System.Windows.Forms.RadioButton();
            this.LabelShapeControlType = new System.Windows.Forms.Label();
            this.groupMultipleShapes = new System.Windows.Forms.GroupBox();
            this.buttonImportShape = new PrileLin.Controls.BELMETOButton();
            this.buttonClearControl = new PrileLin.Controls.BELMETOButton();
            this.buttonExportControl = new PrileLin.Controls.BELMETOButton();
            this.buttonImportControl = new PrileLin.Controls.BELMETOButton();
            this.buttonControlParams = new PrileLin.Controls.BELMETOButton();
            this.dataGridShapeControl = new System.Windows.Forms.DataGridView();
            this.colChainage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDesign = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDynamic = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colMorph = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.bestFitPage = new System.Windows.Forms.TabPage();
            this.groupTolerance = new System.Windows.Forms.GroupBox();
            this.tableTolerance = new System.Windows.Forms.TableLayoutPanel();
            this.LabelToleranceThreshold = new System.Windows.Forms.Label();
            this.LabelWithinTolerance = new System.Windows.Forms.Label();
            this.LabelOutOfTolerance = new System.Windows.Forms.Label();
            this.entryTolerance = new System.Windows.Forms.TextBox();
            this.pictureWithinTolerance = new System.Windows.Forms.PictureBox();
            this.pictureOutOfTolerance = new System.Windows.Forms.PictureBox();
            this.groupBestFit = new System.Windows.Forms.GroupBox();
            this.tableBestFit = new System.Windows.Forms.TableLayoutPanel();
            this.checkHoldVertical = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelExcludeClearances = new System.Windows.Forms.Label();
            this.entryExcludeClearances = new System.Windows.Forms.TextBox();
            this.LabelBestFitMethod = new System.Windows.Forms.Label();
            this.comboBestFitMethod = new PrileLin.Controls.BELMETOComboBox();
            this.overUnderbreakPage = new System.Windows.Forms.TabPage();
            this.groupUnderbreak = new System.Windows.Forms.GroupBox();
            this.tableUnderbreak = new System.Windows.Forms.TableLayoutPanel();
            this.checkDisplayUnderbreak = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelUnderbreakShading = new System.Windows.Forms.Label();
            this.panelUnderbreakShading = new System.Windows.Forms.Panel();
            this.groupOverbreak = new System.Windows.Forms.GroupBox();
            this.tableOverbreak = new System.Windows.Forms.TableLayoutPanel();
            this.checkDisplayOverbreak = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelOverbreakShading = new System.Windows.Forms.Label();
            this.panelOverbreakShading = new System.Windows.Forms.Panel();
            this.groupUnderOverShape = new System.Windows.Forms.GroupBox();
            this.tableUnderOverShape = new System.Windows.Forms.TableLayoutPanel();
            this.checkApplyCurveFitting = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelStepSizeCalculation = new System.Windows.Forms.Label();
            this.entryStepSizeCalculation = new System.Windows.Forms.TextBox();
            this.sectionBoundsPage = new System.Windows.Forms.TabPage();
            this.groupSectionIncrements = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelLengthIncrement = new System.Windows.Forms.Label();
            this.LabelSweepIncrement = new System.Windows.Forms.Label();
            this.LabelBearingIncrement = new System.Windows.Forms.Label();
            this.entryLengthIncrement = new System.Windows.Forms.TextBox();
            this.entrySweepIncrement = new System.Windows.Forms.TextBox();
            this.entryBearingIncrement = new System.Windows.Forms.TextBox();
            this.groupSectionBounds = new System.Windows.Forms.GroupBox();
            this.tableSectionBounds = new System.Windows.Forms.TableLayoutPanel();
            this.checkPerpToLine = new PrileLin.Controls.BELMETOCheckBox();
            this.checkLockToAlignment = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelSectionLength = new System.Windows.Forms.Label();
            this.LabelSectionSweepDistance = new System.Windows.Forms.Label();
            this.LabelSectionBearing = new System.Windows.Forms.Label();
            this.entrySectionLength = new System.Windows.Forms.TextBox();
            this.entrySectionSweepDistance = new System.Windows.Forms.TextBox();
            this.numericSectionBearing = new System.Windows.Forms.NumericUpDown();
            this.LabelSectionVtSweepDistance = new System.Windows.Forms.Label();
            this.entrySectionVtSweepDistance = new System.Windows.Forms.TextBox();
            this.sectionDisplayPage = new System.Windows.Forms.TabPage();
            this.groupSectionPrint = new System.Windows.Forms.GroupBox();
            this.tableSectionPrint = new System.Windows.Forms.TableLayoutPanel();
            this.checkSectionShowPlotArea = new PrileLin.Controls.BELMETOCheckBox();
            this.groupSectionDisplay = new System.Windows.Forms.GroupBox();
            this.tableSectionDisplay = new System.Windows.Forms.TableLayoutPanel();
            this.checkSectionShowBounds = new PrileLin.Controls.BELMETOCheckBox();
            this.checkShowDirectionArrow = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel15 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelSectionBackgroundColor = new System.Windows.Forms.Label();
            this.pictureSectionBackgroundColor = new System.Windows.Forms.PictureBox();
            this.sectionPointsPage = new System.Windows.Forms.TabPage();
            this.groupSectionClosestPoint = new System.Windows.Forms.GroupBox();
            this.tableSectionClosestPoint = new System.Windows.Forms.TableLayoutPanel();
            this.checkShowSectionClosestPoint = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelSectionClosestPointSize = new System.Windows.Forms.Label();
            this.numericSectionClosestPointSize = new System.Windows.Forms.NumericUpDown();
            this.checkSectionClosestPointUseColor = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel14 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelSectionClosestPointColor = new System.Windows.Forms.Label();
            this.pictureSectionClosestPointColor = new System.Windows.Forms.PictureBox();
            this.groupSectionPoints = new System.Windows.Forms.GroupBox();
            this.tableSectionPoints = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelSectionPointSize = new System.Windows.Forms.Label();
            this.numericSectionPointSize = new System.Windows.Forms.NumericUpDown();
            this.checkSectionPointsUseOriginalColor = new PrileLin.Controls.BELMETOCheckBox();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelSectionPointColor = new System.Windows.Forms.Label();
            this.pictureSectionPointColor = new System.Windows.Forms.PictureBox();
            this.intensityPage = new System.Windows.Forms.TabPage();
            this.groupColorRange = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel17 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel18 = new System.Windows.Forms.TableLayoutPanel();
            this.LabelNumColors = new System.Windows.Forms.Label();
            this.comboNumColors = new PrileLin.Controls.BELMETOComboBox();
            this.tableIntensityColors = new System.Windows.Forms.TableLayoutPanel();
            this.groupIntensity = new System.Windows.Forms.GroupBox();
            this.tableIntensitySettings = new System.Windows.Forms.TableLayoutPanel();
            this.LabelMinimumIntensity = new System.Windows.Forms.Label();
            this.LabelMaximumIntensity = new System.Windows.Forms.Label();
            this.entryMinimumIntensity = new System.Windows.Forms.TextBox();
            this.entryMaximumIntensity = new System.Windows.Forms.TextBox();
            this.LabelOutOfRange = new System.Windows.Forms.Label();
            this.comboOutOfRange = new PrileLin.Controls.BELMETOComboBox();
            this.buttonReset = new PrileLin.Controls.BELMETOButton();
            this.treeViewPages = new PrileLin.Controls.BELMETOTreeView();
            this.displayTooltip = new System.Windows.Forms.ToolTip(this.components);
            this.dataGridRightClickMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContextMenuInsertRow = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuDeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonSaveSettings = new PrileLin.Controls.BELMETOButton();
            this.tabControlSettings.SuspendLayout();
            this.displayPage.SuspendLayout();
            this.groupDefaultSettings.SuspendLayout();
            this.tableDefaultSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericDecimal)).BeginInit();
            this.pointCloudPage.SuspendLayout();
            this.groupBoxPCSettings.SuspendLayout();
            this.tablePCSettings.SuspendLayout();
            this.groupSelectedPoints.SuspendLayout();
            this.TableSel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSelPointSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSelBackgroundColor)).BeginInit();
            this.groupOriginalPoints.SuspendLayout();
            this.tableOri.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericOriPointSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureOriBackgroundColor)).BeginInit();
            this.stringGraphicsPage.SuspendLayout();
            this.groupString.SuspendLayout();
            this.tableString.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureStringColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericStringThickness)).BeginInit();
            this.linePage.SuspendLayout();
            this.groupLinePoints.SuspendLayout();
            this.tableLinePoints.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericLinePointSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLinePointColor)).BeginInit();
            this.pointPage.SuspendLayout();
            this.groupPointDefaults.SuspendLayout();
            this.tablePointDefaults.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picturePointColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericPointSize)).BeginInit();
            this.driveThroughPage.SuspendLayout();
            this.groupDriveThroughSettings.SuspendLayout();
            this.tableDriveThrough.SuspendLayout();
            this.visualIndicatorPage.SuspendLayout();
            this.group3DView.SuspendLayout();
            this.table3DView.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture3DIndicatorColor)).BeginInit();
            this.group2DView.SuspendLayout();
            this.table2DView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picture2DIndicatorColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numeric2DIndicatorLineWidth)).BeginInit();
            this.shapeDisplayPage.SuspendLayout();
            this.groupShapeDisplay.SuspendLayout();
            this.tableShapeDisplay.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupShapeColor.SuspendLayout();
            this.tableShapeColor.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureShapeColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureRailColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIntervalColor)).BeginInit();
            this.shapeControlPage.SuspendLayout();
            this.groupSingleShape.SuspendLayout();
            this.tableLayoutPanel16.SuspendLayout();
            this.groupMultipleShapes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridShapeControl)).BeginInit();
            this.bestFitPage.SuspendLayout();
            this.groupTolerance.SuspendLayout();
            this.tableTolerance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureWithinTolerance)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureOutOfTolerance)).BeginInit();
            this.groupBestFit.SuspendLayout();
            this.tableBestFit.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.overUnderbreakPage.SuspendLayout();
            this.groupUnderbreak.SuspendLayout();
            this.tableUnderbreak.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.groupOverbreak.SuspendLayout();
            this.tableOverbreak.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.groupUnderOverShape.SuspendLayout();
            this.tableUnderOverShape.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.sectionBoundsPage.SuspendLayout();
            this.groupSectionIncrements.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.groupSectionBounds.SuspendLayout();
            this.tableSectionBounds.SuspendLayout();
            this.tableLayoutPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSectionBearing)).BeginInit();
            this.sectionDisplayPage.SuspendLayout();
            this.groupSectionPrint.SuspendLayout();
            this.tableSectionPrint.SuspendLayout();
            this.groupSectionDisplay.SuspendLayout();
            this.tableSectionDisplay.SuspendLayout();
            this.tableLayoutPanel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSectionBackgroundColor)).BeginInit();
            this.sectionPointsPage.SuspendLayout();
            this.groupSectionClosestPoint.SuspendLayout();
            this.tableSectionClosestPoint.SuspendLayout();
            this.tableLayoutPanel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSectionClosestPointSize)).BeginInit();
            this.tableLayoutPanel14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSectionClosestPointColor)).BeginInit();
            this.groupSectionPoints.SuspendLayout();
            this.tableSectionPoints.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericSectionPointSize)).BeginInit();
            this.tableLayoutPanel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureSectionPointColor)).BeginInit();
            this.intensityPage.SuspendLayout();
            this.groupColorRange.SuspendLayout();
            this.tableLayoutPanel17.SuspendLayout();
            this.tableLayoutPanel18.SuspendLayout();
            this.groupIntensity.SuspendLayout();
            this.tableIntensitySettings.SuspendLayout();
            this.dataGridRightClickMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(601, 376);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOk.Location = new System.Drawing.Point(520, 376);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // tabControlSettings
            // 
            this.tabControlSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlSettings.Controls.Add(this.displayPage);
            this.tabControlSettings.Controls.Add(this.pointCloudPage);
            this.tabControlSettings.Controls.Add(this.stringGraphicsPage);
            this.tabControlSettings.Controls.Add(this.linePage);
            this.tabControlSettings.Controls.Add(this.pointPage);
            this.tabControlSettings.Controls.Add(this.driveThroughPage);
            this.tabControlSettings.Controls.Add(this.visualIndicatorPage);
            this.tabControlSettings.Controls.Add(this.shapeDisplayPage);
            this.tabControlSettings.Controls.Add(this.shapeControlPage);
            this.tabControlSettings.Controls.Add(this.bestFitPage);
            this.tabControlSettings.Controls.Add(this.overUnderbreakPage);
            this.tabControlSettings.Controls.Add(this.sectionBoundsPage);
            this.tabControlSettings.Controls.Add(this.sectionDisplayPage);
            this.tabControlSettings.Controls.Add(this.sectionPointsPage);
            this.tabControlSettings.Controls.Add(this.intensityPage);
            this.tabControlSettings.Location = new System.Drawing.Point(189, 3);
            this.tabControlSettings.Multiline = true;
            this.tabControlSettings.Name = "tabControlSettings";
            this.tabControlSettings.SelectedIndex = 0;
            this.tabControlSettings.Size = new System.Drawing.Size(492, 362);
            this.tabControlSettings.TabIndex = 4;
            this.tabControlSettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControlSettings_KeyDown);
            // 
            // displayPage
            // 
            this.displayPage.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.displayPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.displayPage.Controls.Add(this.groupDefaultSettings);
            this.displayPage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.displayPage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.displayPage.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.displayPage.Location = new System.Drawing.Point(4, 58);
            this.displayPage.Name = "displayPage";
            this.displayPage.Padding = new System.Windows.Forms.Padding(3);
            this.displayPage.Size = new System.Drawing.Size(484, 300);
            this.displayPage.TabIndex = 4;
            this.displayPage.Text = "Display";
            // 
            // groupDefaultSettings
            // 
            this.groupDefaultSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupDefaultSettings.Controls.Add(this.tableDefaultSettings);
            this.groupDefaultSettings.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupDefaultSettings.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupDefaultSettings.Location = new System.Drawing.Point(6, 6);
            this.groupDefaultSettings.Name = "groupDefaultSettings";
            this.groupDefaultSettings.Size = new System.Drawing.Size(470, 118);
            this.groupDefaultSettings.TabIndex = 0;
            this.groupDefaultSettings.TabStop = false;
            this.groupDefaultSettings.Text = "Default Settings:";
            // 
            // tableDefaultSettings
            // 
            this.tableDefaultSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableDefaultSettings.ColumnCount = 2;
            this.tableDefaultSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableDefaultSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableDefaultSettings.Controls.Add(this.comboLanguage, 1, 2);
            this.tableDefaultSettings.Controls.Add(this.LabelDecimalPlaces, 0, 0);
            this.tableDefaultSettings.Controls.Add(this.LabelLanguage, 0, 2);
            this.tableDefaultSettings.Controls.Add(this.numericDecimal, 1, 0);
            this.tableDefaultSettings.Controls.Add(this.comboTheme, 1, 1);
            this.tableDefaultSettings.Controls.Add(this.LabelTheme, 0, 1);
            this.tableDefaultSettings.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.tableDefaultSettings.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.tableDefaultSettings.Location = new System.Drawing.Point(6, 19);
            this.tableDefaultSettings.Name = "tableDefaultSettings";
            this.tableDefaultSettings.RowCount = 3;
            this.tableDefaultSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableDefaultSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableDefaultSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableDefaultSettings.Size = new System.Drawing.Size(458, 80);
            this.tableDefaultSettings.TabIndex = 1;
            // 
            // comboLanguage
            // 
            this.comboLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); this.comboLanguage.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboLanguage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboLanguage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboLanguage.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLanguage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboLanguage.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.comboLanguage.FormattingEnabled = true;
            this.comboLanguage.Location = new System.Drawing.Point(92, 56);
            this.comboLanguage.Name = "comboLanguage";
            this.comboLanguage.Size = new System.Drawing.Size(363, 21);
            this.comboLanguage.TabIndex = 6;
            // 
            // LabelDecimalPlaces
            // 
            this.LabelDecimalPlaces.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.LabelDecimalPlaces.AutoSize = true;
            this.LabelDecimalPlaces.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LabelDecimalPlaces.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelDecimalPlaces.Location = new System.Drawing.Point(3, 0);
            this.LabelDecimalPlaces.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.LabelDecimalPlaces.Name = "LabelDecimalPlaces";
            this.LabelDecimalPlaces.Size = new System.Drawing.Size(83, 23);
            this.LabelDecimalPlaces.TabIndex = 0;
            this.LabelDecimalPlaces.Text = "Decimal Places:";
            this.LabelDecimalPlaces.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelLanguage
            // 
            this.LabelLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.LabelLanguage.AutoSize = true;
            this.LabelLanguage.Location = new System.Drawing.Point(3, 54);
            this.LabelLanguage.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.LabelLanguage.Name = "LabelLanguage";
            this.LabelLanguage.Size = new System.Drawing.Size(83, 23);
            this.LabelLanguage.TabIndex = 5;
            this.LabelLanguage.Text = "Language:";
            this.LabelLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericDecimal
            // 
            this.numericDecimal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); this.numericDecimal.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.numericDecimal.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericDecimal.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericDecimal.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.numericDecimal.Location = new System.Drawing.Point(92, 3);
            this.numericDecimal.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numericDecimal.Name = "numericDecimal";
            this.numericDecimal.Size = new System.Drawing.Size(363, 20);
            this.numericDecimal.TabIndex = 1;
            this.numericDecimal.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // comboTheme
            // 
            this.comboTheme.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); this.comboTheme.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboTheme.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboTheme.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboTheme.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboTheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTheme.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboTheme.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.comboTheme.FormattingEnabled = true;
            this.comboTheme.Items.AddRange(new object[] {
            "Light",
            "Dark"});
            this.comboTheme.Location = new System.Drawing.Point(92, 29);
            this.comboTheme.Name = "comboTheme";
            this.comboTheme.Size = new System.Drawing.Size(363, 21);
            this.comboTheme.TabIndex = 1;
            // 
            // LabelTheme
            // 
            this.LabelTheme.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.LabelTheme.AutoSize = true;
            this.LabelTheme.Location = new System.Drawing.Point(3, 27);
            this.LabelTheme.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.LabelTheme.Name = "LabelTheme";
            this.LabelTheme.Size = new System.Drawing.Size(83, 23);
            this.LabelTheme.TabIndex = 2;
            this.LabelTheme.Text = "Theme:";
            this.LabelTheme.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pointCloudPage
            // 
            this.pointCloudPage.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.pointCloudPage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pointCloudPage.Controls.Add(this.groupBoxPCSettings);
            this.pointCloudPage.Controls.Add(this.groupSelectedPoints);
            this.pointCloudPage.Controls.Add(this.groupOriginalPoints);
            this.pointCloudPage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.pointCloudPage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.pointCloudPage.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.pointCloudPage.Location = new System.Drawing.Point(4, 58);
            this.pointCloudPage.Name = "pointCloudPage";
            this.pointCloudPage.Padding = new System.Windows.Forms.Padding(3);
            this.pointCloudPage.Size = new System.Drawing.Size(484, 300);
            this.pointCloudPage.TabIndex = 5;
            this.pointCloudPage.Text = "Point Cloud Display";
            // 
            // groupBoxPCSettings
            // 
            this.groupBoxPCSettings.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPCSettings.Controls.Add(this.tablePCSettings);
            this.groupBoxPCSettings.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupBoxPCSettings.Location = new System.Drawing.Point(6, 250);
            this.groupBoxPCSettings.Name = "groupBoxPCSettings";
            this.groupBoxPCSettings.Size = new System.Drawing.Size(470, 65);
            this.groupBoxPCSettings.TabIndex = 2;
            this.groupBoxPCSettings.TabStop = false;
            this.groupBoxPCSettings.Text = "Settings:";
            // 
            // tablePCSettings
            // 
            this.tablePCSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tablePCSettings.ColumnCount = 2;
            this.tablePCSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tablePCSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tablePCSettings.Controls.Add(this.LabelSnapPointTo, 0, 0);
            this.tablePCSettings.Controls.Add(this.comboSnapPointTo, 1, 0);
            this.tablePCSettings.Location = new System.Drawing.Point(6, 19);
            this.tablePCSettings.Name = "tablePCSettings";
            this.tablePCSettings.RowCount = 1;
            this.tablePCSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tablePCSettings.Size = new System.Drawing.Size(458, 27);
            this.tablePCSettings.TabIndex = 2;
            // 
            // LabelSnapPointTo
            // 
            this.LabelSnapPointTo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.LabelSnapPointTo.AutoSize = true;
            this.LabelSnapPointTo.Location = new System.Drawing.Point(3, 1);
            this.LabelSnapPointTo.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.LabelSnapPointTo.Name = "LabelSnapPointTo";
            this.LabelSnapPointTo.Size = new System.Drawing.Size(104, 23);
            this.LabelSnapPointTo.TabIndex = 0;
            this.LabelSnapPointTo.Text = "Snap Pick Point To:";
            this.LabelSnapPointTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboSnapPointTo
            // 
            this.comboSnapPointTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); this.comboSnapPointTo.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboSnapPointTo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboSnapPointTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSnapPointTo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboSnapPointTo.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.comboSnapPointTo.FormattingEnabled = true;
            this.comboSnapPointTo.Location = new System.Drawing.Point(113, 3);
            this.comboSnapPointTo.Name = "comboSnapPointTo";
            this.comboSnapPointTo.Size = new System.Drawing.Size(342, 21);
            this.comboSnapPointTo.TabIndex = 1;
            // 
            // groupSelectedPoints
            // 
            this.groupSelectedPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSelectedPoints.Controls.Add(this.TableSel);
            this.groupSelectedPoints.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupSelectedPoints.Location = new System.Drawing.Point(6, 130);
            this.groupSelectedPoints.Name = "groupSelectedPoints";
            this.groupSelectedPoints.Size = new System.Drawing.Size(470, 117);
            this.groupSelectedPoints.TabIndex = 1;
            this.groupSelectedPoints.TabStop = false;
            this.groupSelectedPoints.Text = "Selected Points:";
            // 
            // TableSel
            // 
            this.TableSel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TableSel.ColumnCount = 2;
            this.TableSel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.TableSel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TableSel.Controls.Add(this.LabelSelPointSize, 0, 0);
            this.TableSel.Controls.Add(this.LabelSelPointColor, 0, 1);
            this.TableSel.Controls.Add(this.LabelSelBackgroundColor, 0, 2);
            this.TableSel.Controls.Add(this.numericSelPointSize, 1, 0);
            this.TableSel.Controls.Add(this.comboSelPointColor, 1, 1);
            this.TableSel.Controls.Add(this.pictureSelBackgroundColor, 1, 2);
            this.TableSel.Location = new System.Drawing.Point(6, 19);
            this.TableSel.Name = "TableSel";
            this.TableSel.RowCount = 3;
            this.TableSel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableSel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableSel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.TableSel.Size = new System.Drawing.Size(458, 79);
            this.TableSel.TabIndex = 7;
            // 
            // LabelSelPointSize
            // 
            this.LabelSelPointSize.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.LabelSelPointSize.AutoSize = true;
            this.LabelSelPointSize.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelSelPointSize.Location = new System.Drawing.Point(3, 0);
            this.LabelSelPointSize.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.LabelSelPointSize.Name = "LabelSelPointSize";
            this.LabelSelPointSize.Size = new System.Drawing.Size(104, 23);
            this.LabelSelPointSize.TabIndex = 0;
            this.LabelSelPointSize.Text = "Point Size:";
            this.LabelSelPointSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelSelPointColor
            // 
            this.LabelSelPointColor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.LabelSelPointColor.AutoSize = true;
            this.LabelSelPointColor.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelSelPointColor.Location = new System.Drawing.Point(3, 27);
            this.LabelSelPointColor.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.LabelSelPointColor.Name = "LabelSelPointColor";
            this.LabelSelPointColor.Size = new System.Drawing.Size(104, 23);
            this.LabelSelPointColor.TabIndex = 2;
            this.LabelSelPointColor.Text = "Point Color:";
            this.LabelSelPointColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelSelBackgroundColor
            // 
            this.LabelSelBackgroundColor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.LabelSelBackgroundColor.AutoSize = true;
            this.LabelSelBackgroundColor.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelSelBackgroundColor.Location = new System.Drawing.Point(3, 56);
            this.LabelSelBackgroundColor.Margin = new System.Windows.Forms.Padding(3);
            this.LabelSelBackgroundColor.Name = "LabelSelBackgroundColor";
            this.LabelSelBackgroundColor.Size = new System.Drawing.Size(104, 20);
            this.LabelSelBackgroundColor.TabIndex = 4;
            this.LabelSelBackgroundColor.Text = "Background Color:";
            this.LabelSelBackgroundColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericSelPointSize
            // 
            this.numericSelPointSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); this.numericSelPointSize.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.numericSelPointSize.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.numericSelPointSize.Location = new System.Drawing.Point(113, 3);
            this.numericSelPointSize.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericSelPointSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericSelPointSize.Name = "numericSelPointSize";
            this.numericSelPointSize.Size = new System.Drawing.Size(342, 20);
            this.numericSelPointSize.TabIndex = 1;
            this.numericSelPointSize.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // comboSelPointColor
            // 
            this.comboSelPointColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); this.comboSelPointColor.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboSelPointColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboSelPointColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSelPointColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboSelPointColor.FormattingEnabled = true;
            this.comboSelPointColor.Items.AddRange(new object[] {
            "RGB",
            "Height Map",
            "Grayscale",
            "Intensity"});
            this.comboSelPointColor.Location = new System.Drawing.Point(113, 29);
            this.comboSelPointColor.Name = "comboSelPointColor";
            this.comboSelPointColor.Size = new System.Drawing.Size(342, 21);
            this.comboSelPointColor.TabIndex = 3;
            // 
            // pictureSelBackgroundColor
            // 
            this.pictureSelBackgroundColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); this.pictureSelBackgroundColor.BackColor = System.Drawing.Color.White;
            this.pictureSelBackgroundColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureSelBackgroundColor.Location = new System.Drawing.Point(113, 56);
            this.pictureSelBackgroundColor.Name = "pictureSelBackgroundColor";
            this.pictureSelBackgroundColor.Size = new System.Drawing.Size(342, 20);
            this.pictureSelBackgroundColor.TabIndex = 6;
            this.pictureSelBackgroundColor.TabStop = false;
            this.pictureSelBackgroundColor.Click += new System.EventHandler(this.pictureBoxColor_Click);
            // 
            // groupOriginalPoints
            // 
            this.groupOriginalPoints.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupOriginalPoints.Controls.Add(this.tableOri);
            this.groupOriginalPoints.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupOriginalPoints.Location = new System.Drawing.Point(6, 6);
            this.groupOriginalPoints.Name = "groupOriginalPoints";
            this.groupOriginalPoints.Size = new System.Drawing.Size(470, 118);
            this.groupOriginalPoints.TabIndex = 0;
            this.groupOriginalPoints.TabStop = false;
            this.groupOriginalPoints.Text = "Original Points:";
            // 
            // tableOri
            // 
            this.tableOri.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableOri.ColumnCount = 2;
            this.tableOri.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableOri.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableOri.Controls.Add(this.LabelOriPointSize, 0, 0);
            this.tableOri.Controls.Add(this.numericOriPointSize, 1, 0);
            this.tableOri.Controls.Add(this.LabelOriPointColor, 0, 1);
            this.tableOri.Controls.Add(this.comboOriPointColor, 1, 1);
            this.tableOri.Controls.Add(this.LabelOriBackgroundColor, 0, 2);
            this.tableOri.Controls.Add(this.pictureOriBackgroundColor, 1, 2);
            this.tableOri.Location = new System.Drawing.Point(6, 19);
            this.tableOri.Name = "tableOri";
            this.tableOri.RowCount = 3;
            this.tableOri.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableOri.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableOri.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableOri.Size = new System.Drawing.Size(457, 80);
            this.tableOri.TabIndex = 7;
            // 
            // LabelOriPointSize
            // 
            this.LabelOriPointSize.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.LabelOriPointSize.AutoSize = true;
            this.LabelOriPointSize.BackColor = System.Drawing.Color.Transparent;
            this.LabelOriPointSize.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelOriPointSize.Location = new System.Drawing.Point(3, 0);
            this.LabelOriPointSize.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.LabelOriPointSize.Name = "LabelOriPointSize";
            this.LabelOriPointSize.Size = new System.Drawing.Size(104, 23);
            this.LabelOriPointSize.TabIndex = 0;
            this.LabelOriPointSize.Text = "Point Size:";
            this.LabelOriPointSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // numericOriPointSize
            // 
            this.numericOriPointSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); this.numericOriPointSize.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.numericOriPointSize.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.numericOriPointSize.Location = new System.Drawing.Point(113, 3);
            this.numericOriPointSize.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericOriPointSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericOriPointSize.Name = "numericOriPointSize";
            this.numericOriPointSize.Size = new System.Drawing.Size(341, 20);
            this.numericOriPointSize.TabIndex = 4;
            this.numericOriPointSize.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // LabelOriPointColor
            // 
            this.LabelOriPointColor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.LabelOriPointColor.AutoSize = true;
            this.LabelOriPointColor.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelOriPointColor.Location = new System.Drawing.Point(3, 27);
            this.LabelOriPointColor.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.LabelOriPointColor.Name = "LabelOriPointColor";
            this.LabelOriPointColor.Size = new System.Drawing.Size(104, 23);
            this.LabelOriPointColor.TabIndex = 1;
            this.LabelOriPointColor.Text = "Point Color:";
            this.LabelOriPointColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboOriPointColor
            // 
            this.comboOriPointColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))); this.comboOriPointColor.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboOriPointColor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboOriPointColor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboOriPointColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboOriPointColor.FormattingEnabled = true;
            this.comboOriPointColor.Items.AddRange(new object[] {
            "RGB",
            "Height Map",
            "Grayscale",
            "Intensity",
            "Clearance"});
            this.comboOriPointColor.Location = new System.Drawing.Point(113, 29);
            this.comboOriPointColor.Name = "comboOriPointColor";
            this.comboOriPointColor.Size = new System.Drawing.Size(341, 21);
            this.comboOriPointColor.TabIndex = 5;
            // 
            // LabelOriBackgroundColor
            // 
            this.LabelOriBackgroundColor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))); this.LabelOriBackgroundColor.AutoSize = true;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }

        #endregion
    }
}
