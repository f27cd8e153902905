namespace PrileLin.Forms
{ 
    partial class ReportPictureBoxVariables
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelBotLeft1 = new System.Windows.Forms.Label();
            this.comboBottomLeft1 = new System.Windows.Forms.ComboBox();
            this.LabelBotLeft2 = new System.Windows.Forms.Label();
            this.comboBottomLeft2 = new System.Windows.Forms.ComboBox();
            this.entryBottomLeft1 = new System.Windows.Forms.TextBox();
            this.entryBottomLeft2 = new System.Windows.Forms.TextBox();
            this.entryMiddleRight = new System.Windows.Forms.TextBox();
            this.comboMiddleRight = new System.Windows.Forms.ComboBox();
            this.LabelMiddleRight = new System.Windows.Forms.Label();
            this.entryTopRight = new System.Windows.Forms.TextBox();
            this.comboTopRight = new System.Windows.Forms.ComboBox();
            this.LabelTopRight = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.comboTitle = new System.Windows.Forms.ComboBox();
            this.entryTitle = new System.Windows.Forms.TextBox();
            this.buttonOk = new PrileLin.Controls.BELMETOButton();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.SuspendLayout();
            // 
            // LabelBotLeft1
            // 
            this.LabelBotLeft1.AutoSize = true;
            this.LabelBotLeft1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LabelBotLeft1.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelBotLeft1.Location = new System.Drawing.Point(15, 20);
            this.LabelBotLeft1.Name = "LabelBotLeft1";
            this.LabelBotLeft1.Size = new System.Drawing.Size(73, 13);
            this.LabelBotLeft1.TabIndex = 0;
            this.LabelBotLeft1.Text = "Bottom Left 1:";
            // 
            // comboBottomLeft1
            // 
            this.comboBottomLeft1.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboBottomLeft1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBottomLeft1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBottomLeft1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBottomLeft1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBottomLeft1.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.comboBottomLeft1.FormattingEnabled = true;
            this.comboBottomLeft1.Items.AddRange(new object[] {
            "None",
            "Comment",
            "Project Name",
            "SPL",
            "Shape Name",
            "Tunnel Chainage"});
            this.comboBottomLeft1.Location = new System.Drawing.Point(100, 17);
            this.comboBottomLeft1.Name = "comboBottomLeft1";
            this.comboBottomLeft1.Size = new System.Drawing.Size(100, 21);
            this.comboBottomLeft1.TabIndex = 1;
            // 
            // LabelBotLeft2
            // 
            this.LabelBotLeft2.AutoSize = true;
            this.LabelBotLeft2.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LabelBotLeft2.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelBotLeft2.Location = new System.Drawing.Point(15, 50);
            this.LabelBotLeft2.Name = "LabelBotLeft2";
            this.LabelBotLeft2.Size = new System.Drawing.Size(73, 13);
            this.LabelBotLeft2.TabIndex = 2;
            this.LabelBotLeft2.Text = "Bottom Left 2:";
            // 
            // comboBottomLeft2
            // 
            this.comboBottomLeft2.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboBottomLeft2.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBottomLeft2.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboBottomLeft2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBottomLeft2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboBottomLeft2.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.comboBottomLeft2.FormattingEnabled = true;
            this.comboBottomLeft2.Items.AddRange(new object[] {
            "None",
            "Comment",
            "Project Name",
            "SPL",
            "Shape Name",
            "Tunnel Chainage"});
            this.comboBottomLeft2.Location = new System.Drawing.Point(100, 47);
            this.comboBottomLeft2.Name = "comboBottomLeft2";
            this.comboBottomLeft2.Size = new System.Drawing.Size(100, 21);
            this.comboBottomLeft2.TabIndex = 3;
            // 
            // entryBottomLeft1
            // 
            this.entryBottomLeft1.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryBottomLeft1.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryBottomLeft1.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryBottomLeft1.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryBottomLeft1.Location = new System.Drawing.Point(210, 17);
            this.entryBottomLeft1.Name = "entryBottomLeft1";
            this.entryBottomLeft1.ReadOnly = true;
            this.entryBottomLeft1.Size = new System.Drawing.Size(100, 20);
            this.entryBottomLeft1.TabIndex = 4;
            // 
            // entryBottomLeft2
            // 
            this.entryBottomLeft2.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryBottomLeft2.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryBottomLeft2.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryBottomLeft2.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryBottomLeft2.Location = new System.Drawing.Point(210, 47);
            this.entryBottomLeft2.Name = "entryBottomLeft2";
            this.entryBottomLeft2.ReadOnly = true;
            this.entryBottomLeft2.Size = new System.Drawing.Size(100, 20);
            this.entryBottomLeft2.TabIndex = 5;
            // 
            // entryMiddleRight
            // 
            this.entryMiddleRight.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryMiddleRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMiddleRight.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryMiddleRight.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryMiddleRight.Location = new System.Drawing.Point(210, 77);
            this.entryMiddleRight.Name = "entryMiddleRight";
            this.entryMiddleRight.ReadOnly = true;
            this.entryMiddleRight.Size = new System.Drawing.Size(100, 20);
            this.entryMiddleRight.TabIndex = 8;
            // 
            // comboMiddleRight
            // 
            this.comboMiddleRight.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboMiddleRight.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMiddleRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboMiddleRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMiddleRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboMiddleRight.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.comboMiddleRight.FormattingEnabled = true;
            this.comboMiddleRight.Items.AddRange(new object[] {
            "None",
            "Comment",
            "Project Name",
            "SPL",
            "Shape Name",
            "Tunnel Chainage"});
            this.comboMiddleRight.Location = new System.Drawing.Point(100, 77);
            this.comboMiddleRight.Name = "comboMiddleRight";
            this.comboMiddleRight.Size = new System.Drawing.Size(100, 21);
            this.comboMiddleRight.TabIndex = 7;
            // 
            // LabelMiddleRight
            // 
            this.LabelMiddleRight.AutoSize = true;
            this.LabelMiddleRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LabelMiddleRight.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelMiddleRight.Location = new System.Drawing.Point(15, 80);
            this.LabelMiddleRight.Name = "LabelMiddleRight";
            this.LabelMiddleRight.Size = new System.Drawing.Size(69, 13);
            this.LabelMiddleRight.TabIndex = 6;
            this.LabelMiddleRight.Text = "Middle Right:";
            // 
            // entryTopRight
            // 
            this.entryTopRight.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryTopRight.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryTopRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryTopRight.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryTopRight.Location = new System.Drawing.Point(210, 107);
            this.entryTopRight.Name = "entryTopRight";
            this.entryTopRight.ReadOnly = true;
            this.entryTopRight.Size = new System.Drawing.Size(100, 20);
            this.entryTopRight.TabIndex = 11;
            // 
            // comboTopRight
            // 
            this.comboTopRight.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboTopRight.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboTopRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboTopRight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTopRight.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboTopRight.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.comboTopRight.FormattingEnabled = true;
            this.comboTopRight.Items.AddRange(new object[] {
            "None",
            "Comment",
            "Project Name",
            "SPL",
            "Shape Name",
            "Tunnel Chainage"});
            this.comboTopRight.Location = new System.Drawing.Point(100, 107);
            this.comboTopRight.Name = "comboTopRight";
            this.comboTopRight.Size = new System.Drawing.Size(100, 21);
            this.comboTopRight.TabIndex = 10;
            // 
            // LabelTopRight
            // 
            this.LabelTopRight.AutoSize = true;
            this.LabelTopRight.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.LabelTopRight.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.LabelTopRight.Location = new System.Drawing.Point(15, 110);
            this.LabelTopRight.Name = "LabelTopRight";
            this.LabelTopRight.Size = new System.Drawing.Size(57, 13);
            this.LabelTopRight.TabIndex = 9;
            this.LabelTopRight.Text = "Top Right:";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.labelTitle.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.labelTitle.Location = new System.Drawing.Point(15, 140);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(30, 13);
            this.labelTitle.TabIndex = 12;
            this.labelTitle.Text = "Title:";
            // 
            // comboTitle
            // 
            this.comboTitle.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.comboTitle.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboTitle.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.comboTitle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboTitle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.comboTitle.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.comboTitle.FormattingEnabled = true;
            this.comboTitle.Items.AddRange(new object[] {
            "None",
            "Comment",
            "Project Name",
            "SPL",
            "Shape Name",
            "Tunnel Chainage"});
            this.comboTitle.Location = new System.Drawing.Point(100, 137);
            this.comboTitle.Name = "comboTitle";
            this.comboTitle.Size = new System.Drawing.Size(100, 21);
            this.comboTitle.TabIndex = 13;
            // 
            // entryTitle
            // 
            this.entryTitle.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryTitle.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryTitle.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryTitle.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryTitle.Location = new System.Drawing.Point(210, 138);
            this.entryTitle.Name = "entryTitle";
            this.entryTitle.ReadOnly = true;
            this.entryTitle.Size = new System.Drawing.Size(100, 20);
            this.entryTitle.TabIndex = 14;
            // 
            // buttonOk
            // 
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonOk.Location = new System.Drawing.Point(78, 173);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 15;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCancel.Location = new System.Drawing.Point(175, 173);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 16;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ReportPictureBoxVariables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.ClientSize = new System.Drawing.Size(329, 208);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.entryTitle);
            this.Controls.Add(this.comboTitle);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.entryTopRight);
            this.Controls.Add(this.comboTopRight);
            this.Controls.Add(this.LabelTopRight);
            this.Controls.Add(this.entryMiddleRight);
            this.Controls.Add(this.comboMiddleRight);
            this.Controls.Add(this.LabelMiddleRight);
            this.Controls.Add(this.entryBottomLeft2);
            this.Controls.Add(this.entryBottomLeft1);
            this.Controls.Add(this.comboBottomLeft2);
            this.Controls.Add(this.LabelBotLeft2);
            this.Controls.Add(this.comboBottomLeft1);
            this.Controls.Add(this.LabelBotLeft1);
            this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportPictureBoxVariables";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Edit Variables";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LabelBotLeft1;
        private System.Windows.Forms.ComboBox comboBottomLeft1;
        private System.Windows.Forms.Label LabelBotLeft2;
        private System.Windows.Forms.ComboBox comboBottomLeft2;
        private System.Windows.Forms.TextBox entryBottomLeft1;
        private System.Windows.Forms.TextBox entryBottomLeft2;
        private System.Windows.Forms.TextBox entryMiddleRight;
        private System.Windows.Forms.ComboBox comboMiddleRight;
        private System.Windows.Forms.Label LabelMiddleRight;
        private System.Windows.Forms.TextBox entryTopRight;
        private System.Windows.Forms.ComboBox comboTopRight;
        private System.Windows.Forms.Label LabelTopRight;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.ComboBox comboTitle;
        private System.Windows.Forms.TextBox entryTitle;
        private Controls.BELMETOButton buttonOk;
        private Controls.BELMETOButton buttonCancel;
    }
}
