namespace PrileLin.Forms
{
    partial class TBMEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelMachines = new System.Windows.Forms.Label();
            this.listMachines = new System.Windows.Forms.ListBox();
            this.groupMachine = new System.Windows.Forms.GroupBox();
            this.labelID = new System.Windows.Forms.Label();
            this.entryID = new System.Windows.Forms.TextBox();
            this.labelCentreOffsetX = new System.Windows.Forms.Label();
            this.entryCentreOffsetX = new System.Windows.Forms.TextBox();
            this.labelCentreOffsetY = new System.Windows.Forms.Label();
            this.entryCentreOffsetY = new System.Windows.Forms.TextBox();
            this.labelShieldRadius = new System.Windows.Forms.Label();
            this.entryShieldRadius = new System.Windows.Forms.TextBox();
            this.labelStartChainage = new System.Windows.Forms.Label();
            this.entryStartChainage = new System.Windows.Forms.TextBox();
            this.labelLength = new System.Windows.Forms.Label();
            this.entryLength = new System.Windows.Forms.TextBox();
            this.labelPoints = new System.Windows.Forms.Label();
            this.gridPoints = new System.Windows.Forms.DataGridView();
            this.columnID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnX = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnY = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelFile = new System.Windows.Forms.Label();
            this.buttonAddMachine = new PrileLin.Controls.BELMETOButton();
            this.buttonRemoveMachine = new PrileLin.Controls.BELMETOButton();
            this.buttonOpen = new PrileLin.Controls.BELMETOButton();
            this.buttonSaveAs = new PrileLin.Controls.BELMETOButton();
            this.buttonOk = new PrileLin.Controls.BELMETOButton();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.groupMachine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).BeginInit();
            this.SuspendLayout();
            // 
            // labelMachines
            // 
            this.labelMachines.AutoSize = true;
            this.labelMachines.Location = new System.Drawing.Point(12, 9);
            this.labelMachines.Name = "labelMachines";
            this.labelMachines.Size = new System.Drawing.Size(56, 13);
            this.labelMachines.TabIndex = 0;
            this.labelMachines.Text = "Machines:";
            // 
            // listMachines
            // 
            this.listMachines.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.listMachines.FormattingEnabled = true;
            this.listMachines.IntegralHeight = false;
            this.listMachines.Location = new System.Drawing.Point(12, 28);
            this.listMachines.Name = "listMachines";
            this.listMachines.Size = new System.Drawing.Size(160, 300);
            this.listMachines.TabIndex = 1;
            this.listMachines.SelectedIndexChanged += new System.EventHandler(this.listMachines_SelectedIndexChanged);
            // 
            // groupMachine
            // 
            this.groupMachine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupMachine.Controls.Add(this.labelID);
            this.groupMachine.Controls.Add(this.entryID);
            this.groupMachine.Controls.Add(this.labelCentreOffsetX);
            this.groupMachine.Controls.Add(this.entryCentreOffsetX);
            this.groupMachine.Controls.Add(this.labelCentreOffsetY);
            this.groupMachine.Controls.Add(this.entryCentreOffsetY);
            this.groupMachine.Controls.Add(this.labelShieldRadius);
            this.groupMachine.Controls.Add(this.entryShieldRadius);
            this.groupMachine.Controls.Add(this.labelStartChainage);
            this.groupMachine.Controls.Add(this.entryStartChainage);
            this.groupMachine.Controls.Add(this.labelLength);
            this.groupMachine.Controls.Add(this.entryLength);
            this.groupMachine.Controls.Add(this.labelPoints);
            this.groupMachine.Controls.Add(this.gridPoints);
            this.groupMachine.Location = new System.Drawing.Point(184, 9);
            this.groupMachine.Name = "groupMachine";
            this.groupMachine.Size = new System.Drawing.Size(424, 348);
            this.groupMachine.TabIndex = 2;
            this.groupMachine.TabStop = false;
            this.groupMachine.Text = "Machine";
            // 
            // labelID
            // 
            this.labelID.AutoSize = true;
            this.labelID.Location = new System.Drawing.Point(10, 25);
            this.labelID.Name = "labelID";
            this.labelID.Size = new System.Drawing.Size(90, 13);
            this.labelID.TabIndex = 0;
            this.labelID.Text = "TBM ID:";
            // 
            // entryID
            // 
            this.entryID.Location = new System.Drawing.Point(120, 22);
            this.entryID.Name = "entryID";
            this.entryID.Size = new System.Drawing.Size(150, 20);
            this.entryID.TabIndex = 1;
            // 
            // labelCentreOffsetX
            // 
            this.labelCentreOffsetX.AutoSize = true;
            this.labelCentreOffsetX.Location = new System.Drawing.Point(10, 51);
            this.labelCentreOffsetX.Name = "labelCentreOffsetX";
            this.labelCentreOffsetX.Size = new System.Drawing.Size(90, 13);
            this.labelCentreOffsetX.TabIndex = 2;
            this.labelCentreOffsetX.Text = "Centre Offset X:";
            // 
            // entryCentreOffsetX
            // 
            this.entryCentreOffsetX.Location = new System.Drawing.Point(120, 48);
            this.entryCentreOffsetX.Name = "entryCentreOffsetX";
            this.entryCentreOffsetX.Size = new System.Drawing.Size(150, 20);
            this.entryCentreOffsetX.TabIndex = 3;
            // 
            // labelCentreOffsetY
            // 
            this.labelCentreOffsetY.AutoSize = true;
            this.labelCentreOffsetY.Location = new System.Drawing.Point(10, 77);
            this.labelCentreOffsetY.Name = "labelCentreOffsetY";
            this.labelCentreOffsetY.Size = new System.Drawing.Size(90, 13);
            this.labelCentreOffsetY.TabIndex = 4;
            this.labelCentreOffsetY.Text = "Centre Offset Y:";
            // 
            // entryCentreOffsetY
            // 
            this.entryCentreOffsetY.Location = new System.Drawing.Point(120, 74);
            this.entryCentreOffsetY.Name = "entryCentreOffsetY";
            this.entryCentreOffsetY.Size = new System.Drawing.Size(150, 20);
            this.entryCentreOffsetY.TabIndex = 5;
            // 
            // labelShieldRadius
            // 
            this.labelShieldRadius.AutoSize = true;
            this.labelShieldRadius.Location = new System.Drawing.Point(10, 103);
            this.labelShieldRadius.Name = "labelShieldRadius";
            this.labelShieldRadius.Size = new System.Drawing.Size(90, 13);
            this.labelShieldRadius.TabIndex = 6;
            this.labelShieldRadius.Text = "Shield Radius:";
            // 
            // entryShieldRadius
            // 
            this.entryShieldRadius.Location = new System.Drawing.Point(120, 100);
            this.entryShieldRadius.Name = "entryShieldRadius";
            this.entryShieldRadius.Size = new System.Drawing.Size(150, 20);
            this.entryShieldRadius.TabIndex = 7;
            // 
            // labelStartChainage
            // 
            this.labelStartChainage.AutoSize = true;
            this.labelStartChainage.Location = new System.Drawing.Point(10, 129);
            this.labelStartChainage.Name = "labelStartChainage";
            this.labelStartChainage.Size = new System.Drawing.Size(90, 13);
            this.labelStartChainage.TabIndex = 8;
            this.labelStartChainage.Text = "Start Chainage:";
            // 
            // entryStartChainage
            // 
            this.entryStartChainage.Location = new System.Drawing.Point(120, 126);
            this.entryStartChainage.Name = "entryStartChainage";
            this.entryStartChainage.Size = new System.Drawing.Size(150, 20);
            this.entryStartChainage.TabIndex = 9;
            // 
            // labelLength
            // 
            this.labelLength.AutoSize = true;
            this.labelLength.Location = new System.Drawing.Point(10, 155);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(90, 13);
            this.labelLength.TabIndex = 10;
            this.labelLength.Text = "Length:";
            // 
            // entryLength
            // 
            this.entryLength.Location = new System.Drawing.Point(120, 152);
            this.entryLength.Name = "entryLength";
            this.entryLength.Size = new System.Drawing.Size(150, 20);
            this.entryLength.TabIndex = 11;
            // 
            // labelPoints
            // 
            this.labelPoints.AutoSize = true;
            this.labelPoints.Location = new System.Drawing.Point(10, 181);
            this.labelPoints.Name = "labelPoints";
            this.labelPoints.Size = new System.Drawing.Size(180, 13);
            this.labelPoints.TabIndex = 12;
            this.labelPoints.Text = "Control points (machine frame):";
            // 
            // gridPoints
            // 
            this.gridPoints.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridPoints.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridPoints.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnID,
            this.columnX,
            this.columnY,
            this.columnZ});
            this.gridPoints.Location = new System.Drawing.Point(10, 200);
            this.gridPoints.Name = "gridPoints";
            this.gridPoints.Size = new System.Drawing.Size(404, 138);
            this.gridPoints.TabIndex = 13;
            // 
            // columnID
            // 
            this.columnID.HeaderText = "Point ID";
            this.columnID.Name = "columnID";
            this.columnID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnX
            // 
            this.columnX.HeaderText = "X";
            this.columnX.Name = "columnX";
            this.columnX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnY
            // 
            this.columnY.HeaderText = "Y";
            this.columnY.Name = "columnY";
            this.columnY.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnZ
            // 
            this.columnZ.HeaderText = "Z";
            this.columnZ.Name = "columnZ";
            this.columnZ.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // labelFile
            // 
            this.labelFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFile.AutoEllipsis = true;
            this.labelFile.Location = new System.Drawing.Point(184, 362);
            this.labelFile.Name = "labelFile";
            this.labelFile.Size = new System.Drawing.Size(424, 17);
            this.labelFile.TabIndex = 3;
            // 
            // buttonAddMachine
            // 
            this.buttonAddMachine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonAddMachine.Location = new System.Drawing.Point(12, 334);
            this.buttonAddMachine.Name = "buttonAddMachine";
            this.buttonAddMachine.Size = new System.Drawing.Size(77, 23);
            this.buttonAddMachine.TabIndex = 4;
            this.buttonAddMachine.Text = "Add";
            this.buttonAddMachine.UseVisualStyleBackColor = true;
            this.buttonAddMachine.Click += new System.EventHandler(this.buttonAddMachine_Click);
            // 
            // buttonRemoveMachine
            // 
            this.buttonRemoveMachine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonRemoveMachine.Location = new System.Drawing.Point(95, 334);
            this.buttonRemoveMachine.Name = "buttonRemoveMachine";
            this.buttonRemoveMachine.Size = new System.Drawing.Size(77, 23);
            this.buttonRemoveMachine.TabIndex = 5;
            this.buttonRemoveMachine.Text = "Remove";
            this.buttonRemoveMachine.UseVisualStyleBackColor = true;
            this.buttonRemoveMachine.Click += new System.EventHandler(this.buttonRemoveMachine_Click);
            // 
            // buttonOpen
            // 
            this.buttonOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOpen.Location = new System.Drawing.Point(12, 385);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(77, 23);
            this.buttonOpen.TabIndex = 6;
            this.buttonOpen.Text = "Open...";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // buttonSaveAs
            // 
            this.buttonSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSaveAs.Location = new System.Drawing.Point(95, 385);
            this.buttonSaveAs.Name = "buttonSaveAs";
            this.buttonSaveAs.Size = new System.Drawing.Size(77, 23);
            this.buttonSaveAs.TabIndex = 7;
            this.buttonSaveAs.Text = "Save As...";
            this.buttonSaveAs.UseVisualStyleBackColor = true;
            this.buttonSaveAs.Click += new System.EventHandler(this.buttonSaveAs_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(452, 385);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 8;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(533, 385);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // TBMEditor
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(620, 420);
            this.Controls.Add(this.labelMachines);
            this.Controls.Add(this.listMachines);
            this.Controls.Add(this.groupMachine);
            this.Controls.Add(this.labelFile);
            this.Controls.Add(this.buttonAddMachine);
            this.Controls.Add(this.buttonRemoveMachine);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.buttonSaveAs);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.Name = "TBMEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TBM Machine Editor";
            this.groupMachine.ResumeLayout(false);
            this.groupMachine.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridPoints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label labelMachines;
        private System.Windows.Forms.ListBox listMachines;
        private System.Windows.Forms.GroupBox groupMachine;
        private System.Windows.Forms.Label labelID;
        private System.Windows.Forms.TextBox entryID;
        private System.Windows.Forms.Label labelCentreOffsetX;
        private System.Windows.Forms.TextBox entryCentreOffsetX;
        private System.Windows.Forms.Label labelCentreOffsetY;
        private System.Windows.Forms.TextBox entryCentreOffsetY;
        private System.Windows.Forms.Label labelShieldRadius;
        private System.Windows.Forms.TextBox entryShieldRadius;
        private System.Windows.Forms.Label labelStartChainage;
        private System.Windows.Forms.TextBox entryStartChainage;
        private System.Windows.Forms.Label labelLength;
        private System.Windows.Forms.TextBox entryLength;
        private System.Windows.Forms.Label labelPoints;
        private System.Windows.Forms.DataGridView gridPoints;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnID;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnX;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnY;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnZ;
        private System.Windows.Forms.Label labelFile;
        private PrileLin.Controls.BELMETOButton buttonAddMachine;
        private PrileLin.Controls.BELMETOButton buttonRemoveMachine;
        private PrileLin.Controls.BELMETOButton buttonOpen;
        private PrileLin.Controls.BELMETOButton buttonSaveAs;
        private PrileLin.Controls.BELMETOButton buttonOk;
        private PrileLin.Controls.BELMETOButton buttonCancel;
    }
}
