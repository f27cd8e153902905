namespace PrileLin.Forms
{
    partial class TBMControl
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Menu_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.FileImport = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_Details = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showFoldersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_MachineDIR = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_AlignmentDIR = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_SurveyDIR = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_ImportDIR = new System.Windows.Forms.ToolStripMenuItem();
            this.MNU_ViewManual = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.stringLabel = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.fileLabel = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.HeadCHLabel = new System.Windows.Forms.Label();
            this.RearChLabel = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.HeadTunnelCHLabel = new System.Windows.Forms.Label();
            this.RearTunnelChainageLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.HeadOffsetLabel = new System.Windows.Forms.Label();
            this.RearOffsetLabel = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.HeadEastLabel = new System.Windows.Forms.Label();
            this.RearEastLabel = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.HeadNorthLabel = new System.Windows.Forms.Label();
            this.RearNorthLabel = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.HeadLevelLabel = new System.Windows.Forms.Label();
            this.RearLevelLabel = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.FrontHzLabel = new System.Windows.Forms.Label();
            this.RearHzLabel = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.FrontVertLabel = new System.Windows.Forms.Label();
            this.RearVertLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.rollLabel = new System.Windows.Forms.Label();
            this.RollResultLabel = new System.Windows.Forms.Label();
            this.PitchLabel = new System.Windows.Forms.Label();
            this.PitchResultLabel = new System.Windows.Forms.Label();
            this.YawLabel = new System.Windows.Forms.Label();
            this.YawResultLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.ScaleResultLabel = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.OmegaResultLabel = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.PhiResultLabel = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.KappaResultLabel = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.TXResultLabel = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.TYResultLabel = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.TZResultLabel = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.RXLabel = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.RYLabel = new System.Windows.Forms.Label();
            this.ChainageLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.AlgLevelLabel = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.AlgCantLabel = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.vertGradeLabel = new System.Windows.Forms.Label();
            this.machineList = new PrileLin.Controls.BELMETOComboBox();
            this.MachineEditorButton = new PrileLin.Controls.BELMETOButton();
            this.stringList = new PrileLin.Controls.BELMETOComboBox();
            this.stringButton = new PrileLin.Controls.BELMETOButton();
            this.SurveyList = new PrileLin.Controls.BELMETOComboBox();
            this.LastButton = new PrileLin.Controls.BELMETOButton();
            this.nextButton = new PrileLin.Controls.BELMETOButton();
            this.AddSurveyButton = new PrileLin.Controls.BELMETOButton();
            this.DeleteButton = new PrileLin.Controls.BELMETOButton();
            this.scaleBox = new System.Windows.Forms.TextBox();
            this.ReverseCheck = new System.Windows.Forms.CheckBox();
            this.belmetoButton1 = new PrileLin.Controls.BELMETOButton();
            this.splitter = new System.Windows.Forms.SplitContainer();
            this.shapePic = new System.Windows.Forms.Panel();
            this.grid = new PrileLin.Controls.BELMETODataGridView();
            this.IDCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WorldXCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WorldYCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WorldZCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WorldOffsetCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WorldVAOffsetCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TransOffCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TransChCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TransLevelCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ControlXCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SurveyedYCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ControlZCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ResXCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ResYCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ResZCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.WorldCHCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OffX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OffY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PrintDoc = new System.Drawing.Printing.PrintDocument();
            this.printPreview = new System.Windows.Forms.PrintPreviewDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.menuStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitter.Panel1.SuspendLayout();
            this.splitter.Panel2.SuspendLayout();
            this.splitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile,
            this.settingsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1280, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // MenuFile
            // 
            this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Menu_New,
            this.Menu_Open,
            this.Menu_Save,
            this.Menu_SaveAs,
            this.toolStripMenuItem1,
            this.FileImport});
            this.MenuFile.Name = "MenuFile";
            this.MenuFile.Text = "File";
            // 
            // Menu_New
            // 
            this.Menu_New.Name = "Menu_New";
            this.Menu_New.Text = "New";
            this.Menu_New.Click += new System.EventHandler(this.Menu_New_Click);
            // 
            // Menu_Open
            // 
            this.Menu_Open.Name = "Menu_Open";
            this.Menu_Open.Text = "Open...";
            this.Menu_Open.Click += new System.EventHandler(this.Menu_Open_Click);
            // 
            // Menu_Save
            // 
            this.Menu_Save.Name = "Menu_Save";
            this.Menu_Save.Text = "Save";
            this.Menu_Save.Click += new System.EventHandler(this.Menu_Save_Click);
            // 
            // Menu_SaveAs
            // 
            this.Menu_SaveAs.Name = "Menu_SaveAs";
            this.Menu_SaveAs.Text = "Save As...";
            this.Menu_SaveAs.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            // 
            // FileImport
            // 
            this.FileImport.Name = "FileImport";
            this.FileImport.Text = "Import Survey...";
            this.FileImport.Click += new System.EventHandler(this.FileImport_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MNU_Details});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Text = "Settings";
            // 
            // MNU_Details
            // 
            this.MNU_Details.Name = "MNU_Details";
            this.MNU_Details.Text = "Project Details...";
            this.MNU_Details.Click += new System.EventHandler(this.MNU_Details_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showFoldersToolStripMenuItem,
            this.MNU_ViewManual});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // showFoldersToolStripMenuItem
            // 
            this.showFoldersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MNU_MachineDIR,
            this.MNU_AlignmentDIR,
            this.MNU_SurveyDIR,
            this.MNU_ImportDIR});
            this.showFoldersToolStripMenuItem.Name = "showFoldersToolStripMenuItem";
            this.showFoldersToolStripMenuItem.Text = "Show Folders";
            // 
            // MNU_MachineDIR
            // 
            this.MNU_MachineDIR.Name = "MNU_MachineDIR";
            this.MNU_MachineDIR.Text = "Machine Templates";
            this.MNU_MachineDIR.Click += new System.EventHandler(this.MNU_MachineDIR_Click);
            // 
            // MNU_AlignmentDIR
            // 
            this.MNU_AlignmentDIR.Name = "MNU_AlignmentDIR";
            this.MNU_AlignmentDIR.Text = "Alignments";
            this.MNU_AlignmentDIR.Click += new System.EventHandler(this.MNU_AlignmentDIR_Click);
            // 
            // MNU_SurveyDIR
            // 
            this.MNU_SurveyDIR.Name = "MNU_SurveyDIR";
            this.MNU_SurveyDIR.Text = "Survey Data";
            this.MNU_SurveyDIR.Click += new System.EventHandler(this.MNU_SurveyDIR_Click);
            // 
            // MNU_ImportDIR
            // 
            this.MNU_ImportDIR.Name = "MNU_ImportDIR";
            this.MNU_ImportDIR.Text = "Imported Coordinates";
            this.MNU_ImportDIR.Click += new System.EventHandler(this.MNU_ImportDIR_Click);
            // 
            // MNU_ViewManual
            // 
            this.MNU_ViewManual.Name = "MNU_ViewManual";
            this.MNU_ViewManual.Text = "View Manual";
            this.MNU_ViewManual.Click += new System.EventHandler(this.viewManualToolStripMenuItem_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label27);
            this.panel1.Controls.Add(this.stringLabel);
            this.panel1.Controls.Add(this.label21);
            this.panel1.Controls.Add(this.fileLabel);
            this.panel1.Controls.Add(this.label24);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.HeadCHLabel);
            this.panel1.Controls.Add(this.RearChLabel);
            this.panel1.Controls.Add(this.label25);
            this.panel1.Controls.Add(this.HeadTunnelCHLabel);
            this.panel1.Controls.Add(this.RearTunnelChainageLabel);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.HeadOffsetLabel);
            this.panel1.Controls.Add(this.RearOffsetLabel);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.HeadEastLabel);
            this.panel1.Controls.Add(this.RearEastLabel);
            this.panel1.Controls.Add(this.label19);
            this.panel1.Controls.Add(this.HeadNorthLabel);
            this.panel1.Controls.Add(this.RearNorthLabel);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.HeadLevelLabel);
            this.panel1.Controls.Add(this.RearLevelLabel);
            this.panel1.Controls.Add(this.label28);
            this.panel1.Controls.Add(this.FrontHzLabel);
            this.panel1.Controls.Add(this.RearHzLabel);
            this.panel1.Controls.Add(this.label29);
            this.panel1.Controls.Add(this.FrontVertLabel);
            this.panel1.Controls.Add(this.RearVertLabel);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.rollLabel);
            this.panel1.Controls.Add(this.RollResultLabel);
            this.panel1.Controls.Add(this.PitchLabel);
            this.panel1.Controls.Add(this.PitchResultLabel);
            this.panel1.Controls.Add(this.YawLabel);
            this.panel1.Controls.Add(this.YawResultLabel);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.ScaleResultLabel);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.OmegaResultLabel);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.PhiResultLabel);
            this.panel1.Controls.Add(this.label15);
            this.panel1.Controls.Add(this.KappaResultLabel);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.TXResultLabel);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.TYResultLabel);
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.TZResultLabel);
            this.panel1.Controls.Add(this.label22);
            this.panel1.Controls.Add(this.RXLabel);
            this.panel1.Controls.Add(this.label20);
            this.panel1.Controls.Add(this.RYLabel);
            this.panel1.Controls.Add(this.ChainageLabel);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.AlgLevelLabel);
            this.panel1.Controls.Add(this.label18);
            this.panel1.Controls.Add(this.AlgCantLabel);
            this.panel1.Controls.Add(this.label30);
            this.panel1.Controls.Add(this.vertGradeLabel);
            this.panel1.Controls.Add(this.machineList);
            this.panel1.Controls.Add(this.MachineEditorButton);
            this.panel1.Controls.Add(this.stringList);
            this.panel1.Controls.Add(this.stringButton);
            this.panel1.Controls.Add(this.SurveyList);
            this.panel1.Controls.Add(this.LastButton);
            this.panel1.Controls.Add(this.nextButton);
            this.panel1.Controls.Add(this.AddSurveyButton);
            this.panel1.Controls.Add(this.DeleteButton);
            this.panel1.Controls.Add(this.scaleBox);
            this.panel1.Controls.Add(this.ReverseCheck);
            this.panel1.Controls.Add(this.belmetoButton1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(4);
            this.panel1.Size = new System.Drawing.Size(320, 776);
            this.panel1.TabIndex = 1;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // machineList
            // 
            this.machineList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.machineList.FormattingEnabled = true;
            this.machineList.Location = new System.Drawing.Point(80, 5);
            this.machineList.Name = "machineList";
            this.machineList.Size = new System.Drawing.Size(150, 21);
            this.machineList.TabIndex = 0;
            this.machineList.SelectedIndexChanged += new System.EventHandler(this.machineList_SelectedIndexChanged);
            // 
            // MachineEditorButton
            // 
            this.MachineEditorButton.Location = new System.Drawing.Point(235, 4);
            this.MachineEditorButton.Name = "MachineEditorButton";
            this.MachineEditorButton.Size = new System.Drawing.Size(75, 23);
            this.MachineEditorButton.TabIndex = 1;
            this.MachineEditorButton.Text = "Edit...";
            this.MachineEditorButton.UseVisualStyleBackColor = true;
            this.MachineEditorButton.Click += new System.EventHandler(this.MachineEditor_Click);
            // 
            // stringList
            // 
            this.stringList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stringList.FormattingEnabled = true;
            this.stringList.Location = new System.Drawing.Point(80, 31);
            this.stringList.Name = "stringList";
            this.stringList.Size = new System.Drawing.Size(150, 21);
            this.stringList.TabIndex = 2;
            this.stringList.SelectedIndexChanged += new System.EventHandler(this.stringList_SelectedIndexChanged);
            this.stringList.SelectionChangeCommitted += new System.EventHandler(this.stringList_SelectionChangeCommitted);
            this.stringList.DropDown += new System.EventHandler(this.stringList_DropDown);
            this.stringList.DropDownClosed += new System.EventHandler(this.stringList_DropDownClosed);
            // 
            // stringButton
            // 
            this.stringButton.Location = new System.Drawing.Point(235, 30);
            this.stringButton.Name = "stringButton";
            this.stringButton.Size = new System.Drawing.Size(75, 23);
            this.stringButton.TabIndex = 3;
            this.stringButton.Text = "Open...";
            this.stringButton.UseVisualStyleBackColor = true;
            this.stringButton.Click += new System.EventHandler(this.stringButton_Click);
            // 
            // SurveyList
            // 
            this.SurveyList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SurveyList.FormattingEnabled = true;
            this.SurveyList.Location = new System.Drawing.Point(80, 81);
            this.SurveyList.Name = "SurveyList";
            this.SurveyList.Size = new System.Drawing.Size(230, 21);
            this.SurveyList.TabIndex = 4;
            this.SurveyList.SelectedIndexChanged += new System.EventHandler(this.SurveyList_SelectedIndexChanged);
            this.SurveyList.Click += new System.EventHandler(this.SurveyList_Click);
            // 
            // LastButton
            // 
            this.LastButton.Location = new System.Drawing.Point(80, 106);
            this.LastButton.Name = "LastButton";
            this.LastButton.Size = new System.Drawing.Size(35, 23);
            this.LastButton.TabIndex = 5;
            this.LastButton.Text = "<";
            this.LastButton.UseVisualStyleBackColor = true;
            this.LastButton.Click += new System.EventHandler(this.LastButton_Click);
            // 
            // nextButton
            // 
            this.nextButton.Location = new System.Drawing.Point(120, 106);
            this.nextButton.Name = "nextButton";
            this.nextButton.Size = new System.Drawing.Size(35, 23);
            this.nextButton.TabIndex = 6;
            this.nextButton.Text = ">";
            this.nextButton.UseVisualStyleBackColor = true;
            this.nextButton.Click += new System.EventHandler(this.nextButton_Click);
            // 
            // AddSurveyButton
            // 
            this.AddSurveyButton.Location = new System.Drawing.Point(160, 106);
            this.AddSurveyButton.Name = "AddSurveyButton";
            this.AddSurveyButton.Size = new System.Drawing.Size(70, 23);
            this.AddSurveyButton.TabIndex = 7;
            this.AddSurveyButton.Text = "Add";
            this.AddSurveyButton.UseVisualStyleBackColor = true;
            this.AddSurveyButton.Click += new System.EventHandler(this.AddSurveyButton_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Location = new System.Drawing.Point(235, 106);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(75, 23);
            this.DeleteButton.TabIndex = 8;
            this.DeleteButton.Text = "Delete";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // scaleBox
            // 
            this.scaleBox.Location = new System.Drawing.Point(80, 155);
            this.scaleBox.Name = "scaleBox";
            this.scaleBox.Size = new System.Drawing.Size(60, 20);
            this.scaleBox.TabIndex = 9;
            this.scaleBox.Text = "50";
            this.scaleBox.TextChanged += new System.EventHandler(this.scaleBox_TextChanged);
            // 
            // ReverseCheck
            // 
            this.ReverseCheck.AutoSize = true;
            this.ReverseCheck.Location = new System.Drawing.Point(150, 156);
            this.ReverseCheck.Name = "ReverseCheck";
            this.ReverseCheck.Size = new System.Drawing.Size(80, 17);
            this.ReverseCheck.TabIndex = 10;
            this.ReverseCheck.Text = "Reverse";
            this.ReverseCheck.UseVisualStyleBackColor = true;
            this.ReverseCheck.CheckedChanged += new System.EventHandler(this.ReverseCheck_CheckedChanged);
            // 
            // belmetoButton1
            // 
            this.belmetoButton1.Location = new System.Drawing.Point(235, 153);
            this.belmetoButton1.Name = "belmetoButton1";
            this.belmetoButton1.Size = new System.Drawing.Size(75, 23);
            this.belmetoButton1.TabIndex = 11;
            this.belmetoButton1.Text = "PDF Report";
            this.belmetoButton1.UseVisualStyleBackColor = true;
            this.belmetoButton1.Click += new System.EventHandler(this.belmetoButton1_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(70, 17);
            this.label2.TabIndex = 12;
            this.label2.Text = "Machine:";
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 35);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(70, 17);
            this.label27.TabIndex = 13;
            this.label27.Text = "Alignment:";
            // 
            // stringLabel
            // 
            this.stringLabel.Location = new System.Drawing.Point(80, 58);
            this.stringLabel.Name = "stringLabel";
            this.stringLabel.Size = new System.Drawing.Size(230, 17);
            this.stringLabel.TabIndex = 14;
            this.stringLabel.Text = "None";
            this.stringLabel.Click += new System.EventHandler(this.stringLabel_Click);
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(8, 85);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(70, 17);
            this.label21.TabIndex = 15;
            this.label21.Text = "Survey:";
            // 
            // fileLabel
            // 
            this.fileLabel.Location = new System.Drawing.Point(80, 134);
            this.fileLabel.Name = "fileLabel";
            this.fileLabel.Size = new System.Drawing.Size(230, 17);
            this.fileLabel.TabIndex = 16;
            this.fileLabel.Text = "";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(8, 158);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(70, 17);
            this.label24.TabIndex = 17;
            this.label24.Text = "Scale:";
            // 
            // label16
            // 
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label16.Location = new System.Drawing.Point(110, 188);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(100, 17);
            this.label16.TabIndex = 18;
            this.label16.Text = "Front";
            this.label16.Click += new System.EventHandler(this.label16_Click);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(215, 188);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 17);
            this.label4.TabIndex = 19;
            this.label4.Text = "Rear";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 208);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 17);
            this.label6.TabIndex = 20;
            this.label6.Text = "Chainage:";
            this.label6.Click += new System.EventHandler(this.label6_Click);
            // 
            // HeadCHLabel
            // 
            this.HeadCHLabel.Location = new System.Drawing.Point(110, 208);
            this.HeadCHLabel.Name = "HeadCHLabel";
            this.HeadCHLabel.Size = new System.Drawing.Size(100, 17);
            this.HeadCHLabel.TabIndex = 21;
            this.HeadCHLabel.Text = "0.000";
            // 
            // RearChLabel
            // 
            this.RearChLabel.Location = new System.Drawing.Point(215, 208);
            this.RearChLabel.Name = "RearChLabel";
            this.RearChLabel.Size = new System.Drawing.Size(100, 17);
            this.RearChLabel.TabIndex = 22;
            this.RearChLabel.Text = "0.000";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(8, 228);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(100, 17);
            this.label25.TabIndex = 23;
            this.label25.Text = "Tunnel CH:";
            // 
            // HeadTunnelCHLabel
            // 
            this.HeadTunnelCHLabel.Location = new System.Drawing.Point(110, 228);
            this.HeadTunnelCHLabel.Name = "HeadTunnelCHLabel";
            this.HeadTunnelCHLabel.Size = new System.Drawing.Size(100, 17);
            this.HeadTunnelCHLabel.TabIndex = 24;
            this.HeadTunnelCHLabel.Text = "0.000";
            // 
            // RearTunnelChainageLabel
            // 
            this.RearTunnelChainageLabel.Location = new System.Drawing.Point(215, 228);
            this.RearTunnelChainageLabel.Name = "RearTunnelChainageLabel";
            this.RearTunnelChainageLabel.Size = new System.Drawing.Size(100, 17);
            this.RearTunnelChainageLabel.TabIndex = 25;
            this.RearTunnelChainageLabel.Text = "0.000";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 248);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 17);
            this.label10.TabIndex = 26;
            this.label10.Text = "Offset:";
            // 
            // HeadOffsetLabel
            // 
            this.HeadOffsetLabel.Location = new System.Drawing.Point(110, 248);
            this.HeadOffsetLabel.Name = "HeadOffsetLabel";
            this.HeadOffsetLabel.Size = new System.Drawing.Size(100, 17);
            this.HeadOffsetLabel.TabIndex = 27;
            this.HeadOffsetLabel.Text = "0.000";
            this.HeadOffsetLabel.Click += new System.EventHandler(this.HeadOffsetLabel_Click);
            // 
            // RearOffsetLabel
            // 
            this.RearOffsetLabel.Location = new System.Drawing.Point(215, 248);
            this.RearOffsetLabel.Name = "RearOffsetLabel";
            this.RearOffsetLabel.Size = new System.Drawing.Size(100, 17);
            this.RearOffsetLabel.TabIndex = 28;
            this.RearOffsetLabel.Text = "0.000";
            this.RearOffsetLabel.Click += new System.EventHandler(this.RearOffsetLabel_Click);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(8, 268);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(100, 17);
            this.label12.TabIndex = 29;
            this.label12.Text = "Easting:";
            this.label12.Click += new System.EventHandler(this.label12_Click);
            // 
            // HeadEastLabel
            // 
            this.HeadEastLabel.Location = new System.Drawing.Point(110, 268);
            this.HeadEastLabel.Name = "HeadEastLabel";
            this.HeadEastLabel.Size = new System.Drawing.Size(100, 17);
            this.HeadEastLabel.TabIndex = 30;
            this.HeadEastLabel.Text = "0.000";
            this.HeadEastLabel.Click += new System.EventHandler(this.HeadEastLabel_Click);
            // 
            // RearEastLabel
            // 
            this.RearEastLabel.Location = new System.Drawing.Point(215, 268);
            this.RearEastLabel.Name = "RearEastLabel";
            this.RearEastLabel.Size = new System.Drawing.Size(100, 17);
            this.RearEastLabel.TabIndex = 31;
            this.RearEastLabel.Text = "0.000";
            this.RearEastLabel.Click += new System.EventHandler(this.RearEastLabel_Click);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(8, 288);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(100, 17);
            this.label19.TabIndex = 32;
            this.label19.Text = "Northing:";
            this.label19.Click += new System.EventHandler(this.label19_Click);
            // 
            // HeadNorthLabel
            // 
            this.HeadNorthLabel.Location = new System.Drawing.Point(110, 288);
            this.HeadNorthLabel.Name = "HeadNorthLabel";
            this.HeadNorthLabel.Size = new System.Drawing.Size(100, 17);
            this.HeadNorthLabel.TabIndex = 33;
            this.HeadNorthLabel.Text = "0.000";
            this.HeadNorthLabel.Click += new System.EventHandler(this.HeadNorthLabel_Click);
            // 
            // RearNorthLabel
            // 
            this.RearNorthLabel.Location = new System.Drawing.Point(215, 288);
            this.RearNorthLabel.Name = "RearNorthLabel";
            this.RearNorthLabel.Size = new System.Drawing.Size(100, 17);
            this.RearNorthLabel.TabIndex = 34;
            this.RearNorthLabel.Text = "0.000";
            this.RearNorthLabel.Click += new System.EventHandler(this.RearNorthLabel_Click);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(8, 308);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 17);
            this.label11.TabIndex = 35;
            this.label11.Text = "Level:";
            // 
            // HeadLevelLabel
            // 
            this.HeadLevelLabel.Location = new System.Drawing.Point(110, 308);
            this.HeadLevelLabel.Name = "HeadLevelLabel";
            this.HeadLevelLabel.Size = new System.Drawing.Size(100, 17);
            this.HeadLevelLabel.TabIndex = 36;
            this.HeadLevelLabel.Text = "0.000";
            this.HeadLevelLabel.Click += new System.EventHandler(this.HeadLevelLabel_Click);
            // 
            // RearLevelLabel
            // 
            this.RearLevelLabel.Location = new System.Drawing.Point(215, 308);
            this.RearLevelLabel.Name = "RearLevelLabel";
            this.RearLevelLabel.Size = new System.Drawing.Size(100, 17);
            this.RearLevelLabel.TabIndex = 37;
            this.RearLevelLabel.Text = "0.000";
            this.RearLevelLabel.Click += new System.EventHandler(this.RearLevelLabel_Click);
            // 
            // label28
            // 
            this.label28.Location = new System.Drawing.Point(8, 328);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(100, 17);
            this.label28.TabIndex = 38;
            this.label28.Text = "Hz Deviation:";
            // 
            // FrontHzLabel
            // 
            this.FrontHzLabel.Location = new System.Drawing.Point(110, 328);
            this.FrontHzLabel.Name = "FrontHzLabel";
            this.FrontHzLabel.Size = new System.Drawing.Size(100, 17);
            this.FrontHzLabel.TabIndex = 39;
            this.FrontHzLabel.Text = "0.000";
            // 
            // RearHzLabel
            // 
            this.RearHzLabel.Location = new System.Drawing.Point(215, 328);
            this.RearHzLabel.Name = "RearHzLabel";
            this.RearHzLabel.Size = new System.Drawing.Size(100, 17);
            this.RearHzLabel.TabIndex = 40;
            this.RearHzLabel.Text = "0.000";
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(8, 348);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(100, 17);
            this.label29.TabIndex = 41;
            this.label29.Text = "Vert Deviation:";
            // 
            // FrontVertLabel
            // 
            this.FrontVertLabel.Location = new System.Drawing.Point(110, 348);
            this.FrontVertLabel.Name = "FrontVertLabel";
            this.FrontVertLabel.Size = new System.Drawing.Size(100, 17);
            this.FrontVertLabel.TabIndex = 42;
            this.FrontVertLabel.Text = "0.000";
            // 
            // RearVertLabel
            // 
            this.RearVertLabel.Location = new System.Drawing.Point(215, 348);
            this.RearVertLabel.Name = "RearVertLabel";
            this.RearVertLabel.Size = new System.Drawing.Size(100, 17);
            this.RearVertLabel.TabIndex = 43;
            this.RearVertLabel.Text = "0.000";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(8, 376);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(200, 17);
            this.label3.TabIndex = 44;
            this.label3.Text = "Attitude";
            // 
            // rollLabel
            // 
            this.rollLabel.Location = new System.Drawing.Point(8, 396);
            this.rollLabel.Name = "rollLabel";
            this.rollLabel.Size = new System.Drawing.Size(100, 17);
            this.rollLabel.TabIndex = 45;
            this.rollLabel.Text = "Roll:";
            // 
            // RollResultLabel
            // 
            this.RollResultLabel.Location = new System.Drawing.Point(110, 396);
            this.RollResultLabel.Name = "RollResultLabel";
            this.RollResultLabel.Size = new System.Drawing.Size(150, 17);
            this.RollResultLabel.TabIndex = 46;
            this.RollResultLabel.Text = "0.0 mm/m";
            // 
            // PitchLabel
            // 
            this.PitchLabel.Location = new System.Drawing.Point(8, 416);
            this.PitchLabel.Name = "PitchLabel";
            this.PitchLabel.Size = new System.Drawing.Size(100, 17);
            this.PitchLabel.TabIndex = 47;
            this.PitchLabel.Text = "Pitch:";
            // 
            // PitchResultLabel
            // 
            this.PitchResultLabel.Location = new System.Drawing.Point(110, 416);
            this.PitchResultLabel.Name = "PitchResultLabel";
            this.PitchResultLabel.Size = new System.Drawing.Size(150, 17);
            this.PitchResultLabel.TabIndex = 48;
            this.PitchResultLabel.Text = "0.0 mm/m";
            // 
            // YawLabel
            // 
            this.YawLabel.Location = new System.Drawing.Point(8, 436);
            this.YawLabel.Name = "YawLabel";
            this.YawLabel.Size = new System.Drawing.Size(100, 17);
            this.YawLabel.TabIndex = 49;
            this.YawLabel.Text = "Yaw:";
            // 
            // YawResultLabel
            // 
            this.YawResultLabel.Location = new System.Drawing.Point(110, 436);
            this.YawResultLabel.Name = "YawResultLabel";
            this.YawResultLabel.Size = new System.Drawing.Size(150, 17);
            this.YawResultLabel.TabIndex = 50;
            this.YawResultLabel.Text = "0.0 mm/m";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(8, 464);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 17);
            this.label1.TabIndex = 51;
            this.label1.Text = "Transformation";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(8, 484);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 17);
            this.label9.TabIndex = 52;
            this.label9.Text = "Scale:";
            // 
            // ScaleResultLabel
            // 
            this.ScaleResultLabel.Location = new System.Drawing.Point(110, 484);
            this.ScaleResultLabel.Name = "ScaleResultLabel";
            this.ScaleResultLabel.Size = new System.Drawing.Size(150, 17);
            this.ScaleResultLabel.TabIndex = 53;
            this.ScaleResultLabel.Text = "0.000000";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(8, 504);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 17);
            this.label8.TabIndex = 54;
            this.label8.Text = "Omega:";
            // 
            // OmegaResultLabel
            // 
            this.OmegaResultLabel.Location = new System.Drawing.Point(110, 504);
            this.OmegaResultLabel.Name = "OmegaResultLabel";
            this.OmegaResultLabel.Size = new System.Drawing.Size(150, 17);
            this.OmegaResultLabel.TabIndex = 55;
            this.OmegaResultLabel.Text = "0.000000";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 524);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(100, 17);
            this.label7.TabIndex = 56;
            this.label7.Text = "Phi:";
            // 
            // PhiResultLabel
            // 
            this.PhiResultLabel.Location = new System.Drawing.Point(110, 524);
            this.PhiResultLabel.Name = "PhiResultLabel";
            this.PhiResultLabel.Size = new System.Drawing.Size(150, 17);
            this.PhiResultLabel.TabIndex = 57;
            this.PhiResultLabel.Text = "0.000000";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 544);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(100, 17);
            this.label15.TabIndex = 58;
            this.label15.Text = "Kappa:";
            // 
            // KappaResultLabel
            // 
            this.KappaResultLabel.Location = new System.Drawing.Point(110, 544);
            this.KappaResultLabel.Name = "KappaResultLabel";
            this.KappaResultLabel.Size = new System.Drawing.Size(150, 17);
            this.KappaResultLabel.TabIndex = 59;
            this.KappaResultLabel.Text = "0.000000";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 564);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(100, 17);
            this.label14.TabIndex = 60;
            this.label14.Text = "TX:";
            // 
            // TXResultLabel
            // 
            this.TXResultLabel.Location = new System.Drawing.Point(110, 564);
            this.TXResultLabel.Name = "TXResultLabel";
            this.TXResultLabel.Size = new System.Drawing.Size(150, 17);
            this.TXResultLabel.TabIndex = 61;
            this.TXResultLabel.Text = "0.000000";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 584);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(100, 17);
            this.label13.TabIndex = 62;
            this.label13.Text = "TY:";
            // 
            // TYResultLabel
            // 
            this.TYResultLabel.Location = new System.Drawing.Point(110, 584);
            this.TYResultLabel.Name = "TYResultLabel";
            this.TYResultLabel.Size = new System.Drawing.Size(150, 17);
            this.TYResultLabel.TabIndex = 63;
            this.TYResultLabel.Text = "0.000000";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(8, 604);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(100, 17);
            this.label17.TabIndex = 64;
            this.label17.Text = "TZ:";
            // 
            // TZResultLabel
            // 
            this.TZResultLabel.Location = new System.Drawing.Point(110, 604);
            this.TZResultLabel.Name = "TZResultLabel";
            this.TZResultLabel.Size = new System.Drawing.Size(150, 17);
            this.TZResultLabel.TabIndex = 65;
            this.TZResultLabel.Text = "0.000000";
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(8, 624);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(100, 17);
            this.label22.TabIndex = 66;
            this.label22.Text = "RX:";
            // 
            // RXLabel
            // 
            this.RXLabel.Location = new System.Drawing.Point(110, 624);
            this.RXLabel.Name = "RXLabel";
            this.RXLabel.Size = new System.Drawing.Size(150, 17);
            this.RXLabel.TabIndex = 67;
            this.RXLabel.Text = "0.000";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(8, 644);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(100, 17);
            this.label20.TabIndex = 68;
            this.label20.Text = "RY:";
            // 
            // RYLabel
            // 
            this.RYLabel.Location = new System.Drawing.Point(110, 644);
            this.RYLabel.Name = "RYLabel";
            this.RYLabel.Size = new System.Drawing.Size(150, 17);
            this.RYLabel.TabIndex = 69;
            this.RYLabel.Text = "0.000";
            // 
            // ChainageLabel
            // 
            this.ChainageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.ChainageLabel.Location = new System.Drawing.Point(8, 672);
            this.ChainageLabel.Name = "ChainageLabel";
            this.ChainageLabel.Size = new System.Drawing.Size(300, 17);
            this.ChainageLabel.TabIndex = 70;
            this.ChainageLabel.Text = "Alignment details @ CH: 0.000";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 692);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 17);
            this.label5.TabIndex = 71;
            this.label5.Text = "Level:";
            // 
            // AlgLevelLabel
            // 
            this.AlgLevelLabel.Location = new System.Drawing.Point(110, 692);
            this.AlgLevelLabel.Name = "AlgLevelLabel";
            this.AlgLevelLabel.Size = new System.Drawing.Size(150, 17);
            this.AlgLevelLabel.TabIndex = 72;
            this.AlgLevelLabel.Text = "0.000";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(8, 712);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(100, 17);
            this.label18.TabIndex = 73;
            this.label18.Text = "Cant:";
            // 
            // AlgCantLabel
            // 
            this.AlgCantLabel.Location = new System.Drawing.Point(110, 712);
            this.AlgCantLabel.Name = "AlgCantLabel";
            this.AlgCantLabel.Size = new System.Drawing.Size(150, 17);
            this.AlgCantLabel.TabIndex = 74;
            this.AlgCantLabel.Text = "0.000";
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(8, 732);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(100, 17);
            this.label30.TabIndex = 75;
            this.label30.Text = "Grade:";
            // 
            // vertGradeLabel
            // 
            this.vertGradeLabel.Location = new System.Drawing.Point(110, 732);
            this.vertGradeLabel.Name = "vertGradeLabel";
            this.vertGradeLabel.Size = new System.Drawing.Size(150, 17);
            this.vertGradeLabel.TabIndex = 76;
            this.vertGradeLabel.Text = "0.000";
            // 
            // splitter
            // 
            this.splitter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitter.Location = new System.Drawing.Point(320, 24);
            this.splitter.Name = "splitter";
            this.splitter.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitter.Panel1
            // 
            this.splitter.Panel1.Controls.Add(this.shapePic);
            this.splitter.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitter_Panel1_Paint);
            this.splitter.Panel1.Resize += new System.EventHandler(this.splitter_Panel1_Resize);
            // 
            // splitter.Panel2
            // 
            this.splitter.Panel2.Controls.Add(this.grid);
            this.splitter.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel2_Paint);
            this.splitter.Size = new System.Drawing.Size(960, 776);
            this.splitter.SplitterDistance = 560;
            this.splitter.TabIndex = 2;
            this.splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter_SplitterMoved);
            this.splitter.Paint += new System.Windows.Forms.PaintEventHandler(this.splitter_Paint);
            // 
            // shapePic
            // 
            this.shapePic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.shapePic.BackColor = System.Drawing.Color.White;
            this.shapePic.Location = new System.Drawing.Point(10, 10);
            this.shapePic.Name = "shapePic";
            this.shapePic.Size = new System.Drawing.Size(940, 540);
            this.shapePic.TabIndex = 0;
            this.shapePic.Paint += new System.Windows.Forms.PaintEventHandler(this.shapePic_Paint);
            this.shapePic.MouseClick += new System.Windows.Forms.MouseEventHandler(this.shapePic_MouseClick);
            this.shapePic.MouseMove += new System.Windows.Forms.MouseEventHandler(this.shapePic_MouseMove);
            this.shapePic.Resize += new System.EventHandler(this.shapePic_Resize);
            // 
            // grid
            // 
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IDCol,
            this.WorldXCol,
            this.WorldYCol,
            this.WorldZCol,
            this.WorldOffsetCol,
            this.WorldVAOffsetCol,
            this.TransOffCol,
            this.TransChCol,
            this.TransLevelCol,
            this.ControlXCol,
            this.SurveyedYCol,
            this.ControlZCol,
            this.ResXCol,
            this.ResYCol,
            this.ResZCol,
            this.WorldCHCol,
            this.OffX,
            this.OffY});
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 0);
            this.grid.Name = "grid";
            this.grid.Size = new System.Drawing.Size(960, 212);
            this.grid.TabIndex = 0;
            this.grid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellContentClick);
            this.grid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellEndEdit);
            this.grid.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellLeave);
            this.grid.CurrentCellChanged += new System.EventHandler(this.grid_CurrentCellChanged);
            this.grid.EditModeChanged += new System.EventHandler(this.grid_EditModeChanged);
            this.grid.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_RowEnter);
            this.grid.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grid_KeyUp);
            // 
            // IDCol
            // 
            this.IDCol.HeaderText = "Point ID";
            this.IDCol.Name = "IDCol";
            // 
            // WorldXCol
            // 
            this.WorldXCol.HeaderText = "Survey X";
            this.WorldXCol.Name = "WorldXCol";
            // 
            // WorldYCol
            // 
            this.WorldYCol.HeaderText = "Survey Y";
            this.WorldYCol.Name = "WorldYCol";
            // 
            // WorldZCol
            // 
            this.WorldZCol.HeaderText = "Survey Z";
            this.WorldZCol.Name = "WorldZCol";
            // 
            // WorldOffsetCol
            // 
            this.WorldOffsetCol.HeaderText = "Offset";
            this.WorldOffsetCol.Name = "WorldOffsetCol";
            // 
            // WorldVAOffsetCol
            // 
            this.WorldVAOffsetCol.HeaderText = "Ht Diff";
            this.WorldVAOffsetCol.Name = "WorldVAOffsetCol";
            // 
            // TransOffCol
            // 
            this.TransOffCol.HeaderText = "Trans Offset";
            this.TransOffCol.Name = "TransOffCol";
            // 
            // TransChCol
            // 
            this.TransChCol.HeaderText = "Trans CH";
            this.TransChCol.Name = "TransChCol";
            // 
            // TransLevelCol
            // 
            this.TransLevelCol.HeaderText = "Trans Level";
            this.TransLevelCol.Name = "TransLevelCol";
            // 
            // ControlXCol
            // 
            this.ControlXCol.HeaderText = "Control X";
            this.ControlXCol.Name = "ControlXCol";
            // 
            // SurveyedYCol
            // 
            this.SurveyedYCol.HeaderText = "Control Y";
            this.SurveyedYCol.Name = "SurveyedYCol";
            // 
            // ControlZCol
            // 
            this.ControlZCol.HeaderText = "Control Z";
            this.ControlZCol.Name = "ControlZCol";
            // 
            // ResXCol
            // 
            this.ResXCol.HeaderText = "Residual X";
            this.ResXCol.Name = "ResXCol";
            // 
            // ResYCol
            // 
            this.ResYCol.HeaderText = "Residual Y";
            this.ResYCol.Name = "ResYCol";
            // 
            // ResZCol
            // 
            this.ResZCol.HeaderText = "Residual Z";
            this.ResZCol.Name = "ResZCol";
            // 
            // WorldCHCol
            // 
            this.WorldCHCol.HeaderText = "Chainage";
            this.WorldCHCol.Name = "WorldCHCol";
            // 
            // OffX
            // 
            this.OffX.HeaderText = "Axis Offset X";
            this.OffX.Name = "OffX";
            // 
            // OffY
            // 
            this.OffY.HeaderText = "Axis Offset Y";
            this.OffY.Name = "OffY";
            // 
            // PrintDoc
            // 
            this.PrintDoc.DocumentName = "TBM Check";
            // 
            // printPreview
            // 
            this.printPreview.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreview.Document = this.PrintDoc;
            this.printPreview.Name = "printPreview";
            this.printPreview.Visible = false;
            this.printPreview.Load += new System.EventHandler(this.printPreview_Load);
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.PrintDoc;
            this.printDialog1.UseEXDialog = true;
            // 
            // TBMControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1280, 800);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "TBMControl";
            this.Text = "TBMControl";
            this.Load += new System.EventHandler(this.TBMControl_Load);
            this.ResizeEnd += new System.EventHandler(this.TBMControl_ResizeEnd);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.TBMControl_Paint);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitter.Panel1.ResumeLayout(false);
            this.splitter.Panel2.ResumeLayout(false);
            this.splitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
