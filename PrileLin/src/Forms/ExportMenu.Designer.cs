namespace PrileLin.Forms
{
    partial class ExportMenu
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
            this.buttonExport = new PrileLin.Controls.BELMETOButton();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.checkExportPoints = new PrileLin.Controls.BELMETOCheckBox();
            this.checkExportSelectedPoints = new PrileLin.Controls.BELMETOCheckBox();
            this.checkExportLines = new PrileLin.Controls.BELMETOCheckBox();
            this.panel1 = new System.Windows.Forms.GroupBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonExport
            // 
            this.buttonExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonExport.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonExport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonExport.Location = new System.Drawing.Point(68, 134);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 24);
            this.buttonExport.TabIndex = 0;
            this.buttonExport.Text = "Export";
            this.buttonExport.UseVisualStyleBackColor = false;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(149, 134);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 24);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // checkExportPoints
            // 
            this.checkExportPoints.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkExportPoints.Checked = false;
            this.checkExportPoints.Location = new System.Drawing.Point(15, 45);
            this.checkExportPoints.Name = "checkExportPoints";
            this.checkExportPoints.Size = new System.Drawing.Size(127, 17);
            this.checkExportPoints.TabIndex = 2;
            this.checkExportPoints.Text = "Export Point Features";
            this.checkExportPoints.UseVisualStyleBackColor = true;
            // 
            // checkExportSelectedPoints
            // 
            this.checkExportSelectedPoints.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(191)))), ((int)(((byte)(191)))));
            this.checkExportSelectedPoints.Checked = false;
            this.checkExportSelectedPoints.Location = new System.Drawing.Point(15, 75);
            this.checkExportSelectedPoints.Name = "checkExportSelectedPoints";
            this.checkExportSelectedPoints.Size = new System.Drawing.Size(133, 17);
            this.checkExportSelectedPoints.TabIndex = 1;
            this.checkExportSelectedPoints.Text = "Export Selected Points";
            this.checkExportSelectedPoints.UseVisualStyleBackColor = true;
            // 
            // checkExportLines
            // 
            this.checkExportLines.BackColor = System.Drawing.Color.White;
            this.checkExportLines.Checked = false;
            this.checkExportLines.ForeColor = System.Drawing.Color.White;
            this.checkExportLines.Location = new System.Drawing.Point(15, 15);
            this.checkExportLines.Name = "checkExportLines";
            this.checkExportLines.Size = new System.Drawing.Size(123, 17);
            this.checkExportLines.TabIndex = 0;
            this.checkExportLines.Text = "Export Line Features";
            this.checkExportLines.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.checkExportPoints);
            this.panel1.Controls.Add(this.checkExportSelectedPoints);
            this.panel1.Controls.Add(this.checkExportLines);
            this.panel1.Location = new System.Drawing.Point(15, 15);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(209, 109);
            this.panel1.TabIndex = 2;
            this.panel1.TabStop = false;
            // 
            // ExportMenu
            // 
            this.AcceptButton = this.buttonExport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(239, 170);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonExport);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ExportMenu";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Export";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private PrileLin.Controls.BELMETOButton buttonExport;
        private PrileLin.Controls.BELMETOButton buttonCancel;
        private PrileLin.Controls.BELMETOCheckBox checkExportLines;
        private PrileLin.Controls.BELMETOCheckBox checkExportSelectedPoints;
        private PrileLin.Controls.BELMETOCheckBox checkExportPoints;
        private System.Windows.Forms.GroupBox panel1;
    }
}
