namespace PrileLin.Forms
{
    partial class ExportLongSection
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
            this.radioHeight = new System.Windows.Forms.RadioButton();
            this.radioChainage = new System.Windows.Forms.RadioButton();
            this.radioRadially = new System.Windows.Forms.RadioButton();
            this.labelSortBy = new System.Windows.Forms.Label();
            this.entryLayerName = new System.Windows.Forms.TextBox();
            this.labelLayerName = new System.Windows.Forms.Label();
            this.buttonOk = new PrileLin.Controls.BELMETOButton();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.groupLayer = new System.Windows.Forms.GroupBox();
            this.groupLayer.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioHeight
            // 
            this.radioHeight.AutoSize = true;
            this.radioHeight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioHeight.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.radioHeight.Location = new System.Drawing.Point(30, 121);
            this.radioHeight.Name = "radioHeight";
            this.radioHeight.Size = new System.Drawing.Size(56, 17);
            this.radioHeight.TabIndex = 5;
            this.radioHeight.Text = "Height";
            this.radioHeight.UseVisualStyleBackColor = true;
            // 
            // radioChainage
            // 
            this.radioChainage.AutoSize = true;
            this.radioChainage.Checked = true;
            this.radioChainage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioChainage.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.radioChainage.Location = new System.Drawing.Point(30, 101);
            this.radioChainage.Name = "radioChainage";
            this.radioChainage.Size = new System.Drawing.Size(70, 17);
            this.radioChainage.TabIndex = 4;
            this.radioChainage.TabStop = true;
            this.radioChainage.Text = "Chainage";
            this.radioChainage.UseVisualStyleBackColor = true;
            // 
            // radioRadially
            // 
            this.radioRadially.AutoSize = true;
            this.radioRadially.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.radioRadially.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.radioRadially.Location = new System.Drawing.Point(30, 81);
            this.radioRadially.Name = "radioRadially";
            this.radioRadially.Size = new System.Drawing.Size(62, 17);
            this.radioRadially.TabIndex = 3;
            this.radioRadially.Text = "Radially";
            this.radioRadially.UseVisualStyleBackColor = true;
            // 
            // labelSortBy
            // 
            this.labelSortBy.AutoSize = true;
            this.labelSortBy.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelSortBy.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.labelSortBy.Location = new System.Drawing.Point(15, 66);
            this.labelSortBy.Name = "labelSortBy";
            this.labelSortBy.Size = new System.Drawing.Size(44, 13);
            this.labelSortBy.TabIndex = 2;
            this.labelSortBy.Text = "Sort By:";
            // 
            // entryLayerName
            // 
            this.entryLayerName.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryLayerName.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryLayerName.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryLayerName.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryLayerName.Location = new System.Drawing.Point(15, 36);
            this.entryLayerName.Name = "entryLayerName";
            this.entryLayerName.Size = new System.Drawing.Size(180, 20);
            this.entryLayerName.TabIndex = 1;
            // 
            // labelLayerName
            // 
            this.labelLayerName.AutoSize = true;
            this.labelLayerName.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelLayerName.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.labelLayerName.Location = new System.Drawing.Point(15, 20);
            this.labelLayerName.Name = "labelLayerName";
            this.labelLayerName.Size = new System.Drawing.Size(67, 13);
            this.labelLayerName.TabIndex = 0;
            this.labelLayerName.Text = "Layer Name:";
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(66, 180);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Export";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(147, 180);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // groupLayer
            // 
            this.groupLayer.Controls.Add(this.labelLayerName);
            this.groupLayer.Controls.Add(this.radioHeight);
            this.groupLayer.Controls.Add(this.entryLayerName);
            this.groupLayer.Controls.Add(this.labelSortBy);
            this.groupLayer.Controls.Add(this.radioChainage);
            this.groupLayer.Controls.Add(this.radioRadially);
            this.groupLayer.Location = new System.Drawing.Point(12, 12);
            this.groupLayer.Name = "groupLayer";
            this.groupLayer.Size = new System.Drawing.Size(210, 149);
            this.groupLayer.TabIndex = 6;
            this.groupLayer.TabStop = false;
            // 
            // ExportLongSection
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(234, 217);
            this.Controls.Add(this.groupLayer);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportLongSection";
            this.ShowIcon = false;
            this.Text = "Export Settings";
            this.groupLayer.ResumeLayout(false);
            this.groupLayer.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton radioHeight;
        private System.Windows.Forms.RadioButton radioChainage;
        private System.Windows.Forms.RadioButton radioRadially;
        private System.Windows.Forms.Label labelSortBy;
        private System.Windows.Forms.TextBox entryLayerName;
        private System.Windows.Forms.Label labelLayerName;
        private PrileLin.Controls.BELMETOButton buttonOk;
        private PrileLin.Controls.BELMETOButton buttonCancel;
        private System.Windows.Forms.GroupBox groupLayer;
    }
}
