namespace PrileLin.Forms
{
    partial class DefaultDisplaySettings
    {
        private void InitializeComponentPart4()
        {
            //
            // tableLayoutPanel5
            //
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 116F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.LabelUnderbreakShading, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.panelUnderbreakShading, 1, 0);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 29);
            this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(460, 26);
            this.tableLayoutPanel5.TabIndex = 1;
            //
            // LabelUnderbreakShading
            //
            this.LabelUnderbreakShading.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelUnderbreakShading.AutoSize = true;
            this.LabelUnderbreakShading.Location = new System.Drawing.Point(3, 3);
            this.LabelUnderbreakShading.Margin = new System.Windows.Forms.Padding(3);
            this.LabelUnderbreakShading.Name = "LabelUnderbreakShading";
            this.LabelUnderbreakShading.Size = new System.Drawing.Size(110, 20);
            this.LabelUnderbreakShading.TabIndex = 0;
            this.LabelUnderbreakShading.Text = "Underbreak Shading:";
            this.LabelUnderbreakShading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // panelUnderbreakShading
            //
            this.panelUnderbreakShading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panelUnderbreakShading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelUnderbreakShading.Location = new System.Drawing.Point(119, 3);
            this.panelUnderbreakShading.Name = "panelUnderbreakShading";
            this.panelUnderbreakShading.Size = new System.Drawing.Size(338, 20);
            this.panelUnderbreakShading.TabIndex = 1;
            this.panelUnderbreakShading.Click += new System.EventHandler(this.panelUnderbreakShading_Click);
            this.panelUnderbreakShading.Paint += new System.Windows.Forms.PaintEventHandler(this.panelUnderbreakShading_Paint);
            //
            // groupOverbreak
            //
            this.groupOverbreak.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupOverbreak.Controls.Add(this.tableOverbreak);
            this.groupOverbreak.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupOverbreak.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupOverbreak.Location = new System.Drawing.Point(6, 105);
            this.groupOverbreak.Name = "groupOverbreak";
            this.groupOverbreak.Size = new System.Drawing.Size(472, 93);
            this.groupOverbreak.TabIndex = 1;
            this.groupOverbreak.TabStop = false;
            this.groupOverbreak.Text = "Overbreak:";
            //
            // tableOverbreak
            //
            this.tableOverbreak.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableOverbreak.ColumnCount = 1;
            this.tableOverbreak.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableOverbreak.Controls.Add(this.checkDisplayOverbreak, 0, 0);
            this.tableOverbreak.Controls.Add(this.tableLayoutPanel6, 0, 1);
            this.tableOverbreak.Location = new System.Drawing.Point(6, 19);
            this.tableOverbreak.Name = "tableOverbreak";
            this.tableOverbreak.RowCount = 2;
            this.tableOverbreak.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableOverbreak.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableOverbreak.Size = new System.Drawing.Size(460, 55);
            this.tableOverbreak.TabIndex = 0;
            //
            // checkDisplayOverbreak
            //
            this.checkDisplayOverbreak.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkDisplayOverbreak.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkDisplayOverbreak.Checked = false;
            this.checkDisplayOverbreak.Location = new System.Drawing.Point(3, 3);
            this.checkDisplayOverbreak.Name = "checkDisplayOverbreak";
            this.checkDisplayOverbreak.Size = new System.Drawing.Size(454, 23);
            this.checkDisplayOverbreak.TabIndex = 0;
            this.checkDisplayOverbreak.Text = "Display Overbreak";
            this.checkDisplayOverbreak.UseVisualStyleBackColor = false;
            //
            // tableLayoutPanel6
            //
            this.tableLayoutPanel6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 116F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Controls.Add(this.LabelOverbreakShading, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.panelOverbreakShading, 1, 0);
            this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 29);
            this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(460, 26);
            this.tableLayoutPanel6.TabIndex = 1;
            //
            // LabelOverbreakShading
            //
            this.LabelOverbreakShading.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelOverbreakShading.AutoSize = true;
            this.LabelOverbreakShading.Location = new System.Drawing.Point(3, 3);
            this.LabelOverbreakShading.Margin = new System.Windows.Forms.Padding(3);
            this.LabelOverbreakShading.Name = "LabelOverbreakShading";
            this.LabelOverbreakShading.Size = new System.Drawing.Size(110, 20);
            this.LabelOverbreakShading.TabIndex = 0;
            this.LabelOverbreakShading.Text = "Overbreak Shading:";
            this.LabelOverbreakShading.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // panelOverbreakShading
            //
            this.panelOverbreakShading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.panelOverbreakShading.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelOverbreakShading.Location = new System.Drawing.Point(119, 3);
            this.panelOverbreakShading.Name = "panelOverbreakShading";
            this.panelOverbreakShading.Size = new System.Drawing.Size(338, 20);
            this.panelOverbreakShading.TabIndex = 1;
            this.panelOverbreakShading.Click += new System.EventHandler(this.panelOverbreakShading_Click);
            this.panelOverbreakShading.Paint += new System.Windows.Forms.PaintEventHandler(this.panelOverbreakShading_Paint);
            //
            // groupUnderOverShape
            //
            this.groupUnderOverShape.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupUnderOverShape.Controls.Add(this.tableUnderOverShape);
            this.groupUnderOverShape.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupUnderOverShape.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupUnderOverShape.Location = new System.Drawing.Point(6, 6);
            this.groupUnderOverShape.Name = "groupUnderOverShape";
            this.groupUnderOverShape.Size = new System.Drawing.Size(472, 93);
            this.groupUnderOverShape.TabIndex = 0;
            this.groupUnderOverShape.TabStop = false;
            this.groupUnderOverShape.Text = "Shape:";
            //
            // tableUnderOverShape
            //
            this.tableUnderOverShape.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableUnderOverShape.ColumnCount = 1;
            this.tableUnderOverShape.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 460F));
            this.tableUnderOverShape.Controls.Add(this.checkApplyCurveFitting, 0, 0);
            this.tableUnderOverShape.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableUnderOverShape.Location = new System.Drawing.Point(6, 19);
            this.tableUnderOverShape.Name = "tableUnderOverShape";
            this.tableUnderOverShape.RowCount = 2;
            this.tableUnderOverShape.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableUnderOverShape.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableUnderOverShape.Size = new System.Drawing.Size(460, 55);
            this.tableUnderOverShape.TabIndex = 0;
            //
            // checkApplyCurveFitting
            //
            this.checkApplyCurveFitting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkApplyCurveFitting.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkApplyCurveFitting.Checked = false;
            this.checkApplyCurveFitting.Location = new System.Drawing.Point(3, 3);
            this.checkApplyCurveFitting.Name = "checkApplyCurveFitting";
            this.checkApplyCurveFitting.Size = new System.Drawing.Size(454, 23);
            this.checkApplyCurveFitting.TabIndex = 0;
            this.checkApplyCurveFitting.Text = "Apply Curve Fitting";
            this.checkApplyCurveFitting.UseVisualStyleBackColor = false;
            //
            // tableLayoutPanel4
            //
            this.tableLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.AutoSize));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.LabelStepSizeCalculation, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.entryStepSizeCalculation, 1, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 29);
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(460, 26);
            this.tableLayoutPanel4.TabIndex = 1;
            //
            // LabelStepSizeCalculation
            //
            this.LabelStepSizeCalculation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelStepSizeCalculation.AutoSize = true;
            this.LabelStepSizeCalculation.Location = new System.Drawing.Point(3, 2);
            this.LabelStepSizeCalculation.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.LabelStepSizeCalculation.Name = "LabelStepSizeCalculation";
            this.LabelStepSizeCalculation.Size = new System.Drawing.Size(110, 21);
            this.LabelStepSizeCalculation.TabIndex = 0;
            this.LabelStepSizeCalculation.Text = "Step Size Calculation:";
            this.LabelStepSizeCalculation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // entryStepSizeCalculation
            //
            this.entryStepSizeCalculation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.entryStepSizeCalculation.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryStepSizeCalculation.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryStepSizeCalculation.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryStepSizeCalculation.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryStepSizeCalculation.Location = new System.Drawing.Point(119, 3);
            this.entryStepSizeCalculation.Name = "entryStepSizeCalculation";
            this.entryStepSizeCalculation.Size = new System.Drawing.Size(338, 20);
            this.entryStepSizeCalculation.TabIndex = 1;
            //
            // sectionBoundsPage
            //
            this.sectionBoundsPage.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.sectionBoundsPage.Controls.Add(this.groupSectionIncrements);
            this.sectionBoundsPage.Controls.Add(this.groupSectionBounds);
            this.sectionBoundsPage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sectionBoundsPage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sectionBoundsPage.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.sectionBoundsPage.Location = new System.Drawing.Point(4, 58);
            this.sectionBoundsPage.Name = "sectionBoundsPage";
            this.sectionBoundsPage.Padding = new System.Windows.Forms.Padding(3);
            this.sectionBoundsPage.Size = new System.Drawing.Size(484, 300);
            this.sectionBoundsPage.TabIndex = 16;
            this.sectionBoundsPage.Text = "Section Bounds";
            //
            // groupSectionIncrements
            //
            this.groupSectionIncrements.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSectionIncrements.Controls.Add(this.tableLayoutPanel10);
            this.groupSectionIncrements.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupSectionIncrements.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupSectionIncrements.Location = new System.Drawing.Point(6, 212);
            this.groupSectionIncrements.Name = "groupSectionIncrements";
            this.groupSectionIncrements.Size = new System.Drawing.Size(472, 115);
            this.groupSectionIncrements.TabIndex = 1;
            this.groupSectionIncrements.TabStop = false;
            this.groupSectionIncrements.Text = "Add Line / Point Increments:";
            //
            // tableLayoutPanel10
            //
            this.tableLayoutPanel10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel10.ColumnCount = 2;
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 108F));
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel10.Controls.Add(this.LabelLengthIncrement, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.LabelSweepIncrement, 0, 1);
            this.tableLayoutPanel10.Controls.Add(this.LabelBearingIncrement, 0, 2);
            this.tableLayoutPanel10.Controls.Add(this.entryLengthIncrement, 1, 0);
            this.tableLayoutPanel10.Controls.Add(this.entrySweepIncrement, 1, 1);
            this.tableLayoutPanel10.Controls.Add(this.entryBearingIncrement, 1, 2);
            this.tableLayoutPanel10.Location = new System.Drawing.Point(6, 18);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.RowCount = 3;
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.Size = new System.Drawing.Size(460, 78);
            this.tableLayoutPanel10.TabIndex = 0;
            //
            // LabelLengthIncrement
            //
            this.LabelLengthIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelLengthIncrement.AutoSize = true;
            this.LabelLengthIncrement.Location = new System.Drawing.Point(3, 2);
            this.LabelLengthIncrement.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.LabelLengthIncrement.Name = "LabelLengthIncrement";
            this.LabelLengthIncrement.Size = new System.Drawing.Size(102, 21);
            this.LabelLengthIncrement.TabIndex = 0;
            this.LabelLengthIncrement.Text = "Length Increment:";
            this.LabelLengthIncrement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // LabelSweepIncrement
            //
            this.LabelSweepIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelSweepIncrement.AutoSize = true;
            this.LabelSweepIncrement.Location = new System.Drawing.Point(3, 28);
            this.LabelSweepIncrement.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.LabelSweepIncrement.Name = "LabelSweepIncrement";
            this.LabelSweepIncrement.Size = new System.Drawing.Size(102, 21);
            this.LabelSweepIncrement.TabIndex = 1;
            this.LabelSweepIncrement.Text = "Sweep Increment:";
            this.LabelSweepIncrement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // LabelBearingIncrement
            //
            this.LabelBearingIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelBearingIncrement.AutoSize = true;
            this.LabelBearingIncrement.Location = new System.Drawing.Point(3, 54);
            this.LabelBearingIncrement.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.LabelBearingIncrement.Name = "LabelBearingIncrement";
            this.LabelBearingIncrement.Size = new System.Drawing.Size(102, 21);
            this.LabelBearingIncrement.TabIndex = 2;
            this.LabelBearingIncrement.Text = "Bearing Increment:";
            this.LabelBearingIncrement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // entryLengthIncrement
            //
            this.entryLengthIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.entryLengthIncrement.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryLengthIncrement.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryLengthIncrement.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryLengthIncrement.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryLengthIncrement.Location = new System.Drawing.Point(111, 3);
            this.entryLengthIncrement.Name = "entryLengthIncrement";
            this.entryLengthIncrement.Size = new System.Drawing.Size(346, 20);
            this.entryLengthIncrement.TabIndex = 3;
            //
            // entrySweepIncrement
            //
            this.entrySweepIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.entrySweepIncrement.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entrySweepIncrement.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySweepIncrement.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySweepIncrement.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entrySweepIncrement.Location = new System.Drawing.Point(111, 29);
            this.entrySweepIncrement.Name = "entrySweepIncrement";
            this.entrySweepIncrement.Size = new System.Drawing.Size(346, 20);
            this.entrySweepIncrement.TabIndex = 4;
            //
            // entryBearingIncrement
            //
            this.entryBearingIncrement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.entryBearingIncrement.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entryBearingIncrement.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryBearingIncrement.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entryBearingIncrement.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entryBearingIncrement.Location = new System.Drawing.Point(111, 55);
            this.entryBearingIncrement.Name = "entryBearingIncrement";
            this.entryBearingIncrement.Size = new System.Drawing.Size(346, 20);
            this.entryBearingIncrement.TabIndex = 5;
            //
            // groupSectionBounds
            //
            this.groupSectionBounds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSectionBounds.AutoSize = true;
            this.groupSectionBounds.Controls.Add(this.tableSectionBounds);
            this.groupSectionBounds.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupSectionBounds.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupSectionBounds.Location = new System.Drawing.Point(6, 6);
            this.groupSectionBounds.Name = "groupSectionBounds";
            this.groupSectionBounds.Size = new System.Drawing.Size(472, 200);
            this.groupSectionBounds.TabIndex = 0;
            this.groupSectionBounds.TabStop = false;
            this.groupSectionBounds.Text = "Section Bounds:";
            //
            // tableSectionBounds
            //
            this.tableSectionBounds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableSectionBounds.AutoSize = true;
            this.tableSectionBounds.ColumnCount = 1;
            this.tableSectionBounds.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableSectionBounds.Controls.Add(this.checkPerpToLine, 0, 0);
            this.tableSectionBounds.Controls.Add(this.checkLockToAlignment, 0, 1);
            this.tableSectionBounds.Controls.Add(this.tableLayoutPanel8, 0, 2);
            this.tableSectionBounds.Location = new System.Drawing.Point(6, 19);
            this.tableSectionBounds.Name = "tableSectionBounds";
            this.tableSectionBounds.RowCount = 3;
            this.tableSectionBounds.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionBounds.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionBounds.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionBounds.Size = new System.Drawing.Size(460, 162);
            this.tableSectionBounds.TabIndex = 0;
            //
            // checkPerpToLine
            //
            this.checkPerpToLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkPerpToLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkPerpToLine.Checked = false;
            this.checkPerpToLine.Location = new System.Drawing.Point(3, 3);
            this.checkPerpToLine.Name = "checkPerpToLine";
            this.checkPerpToLine.Size = new System.Drawing.Size(454, 23);
            this.checkPerpToLine.TabIndex = 0;
            this.checkPerpToLine.Text = "Perpendicular to Add Line";
            this.checkPerpToLine.UseVisualStyleBackColor = false;
            //
            // checkLockToAlignment
            //
            this.checkLockToAlignment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkLockToAlignment.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkLockToAlignment.Checked = false;
            this.checkLockToAlignment.Location = new System.Drawing.Point(3, 32);
            this.checkLockToAlignment.Name = "checkLockToAlignment";
            this.checkLockToAlignment.Size = new System.Drawing.Size(454, 23);
            this.checkLockToAlignment.TabIndex = 1;
            this.checkLockToAlignment.Text = "Lock To Alignment";
            this.checkLockToAlignment.UseVisualStyleBackColor = false;
            //
            // tableLayoutPanel8
            //
            this.tableLayoutPanel8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel8.AutoSize = true;
            this.tableLayoutPanel8.ColumnCount = 2;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 108F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.Controls.Add(this.LabelSectionLength, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.LabelSectionSweepDistance, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.LabelSectionBearing, 0, 2);
            this.tableLayoutPanel8.Controls.Add(this.entrySectionLength, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.entrySectionSweepDistance, 1, 1);
            this.tableLayoutPanel8.Controls.Add(this.numericSectionBearing, 1, 2);
            this.tableLayoutPanel8.Controls.Add(this.LabelSectionVtSweepDistance, 0, 3);
            this.tableLayoutPanel8.Controls.Add(this.entrySectionVtSweepDistance, 1, 3);
            this.tableLayoutPanel8.Location = new System.Drawing.Point(0, 58);
            this.tableLayoutPanel8.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 4;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.Size = new System.Drawing.Size(460, 104);
            this.tableLayoutPanel8.TabIndex = 2;
            //
            // LabelSectionLength
            //
            this.LabelSectionLength.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelSectionLength.AutoSize = true;
            this.LabelSectionLength.Location = new System.Drawing.Point(3, 2);
            this.LabelSectionLength.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.LabelSectionLength.Name = "LabelSectionLength";
            this.LabelSectionLength.Size = new System.Drawing.Size(102, 21);
            this.LabelSectionLength.TabIndex = 0;
            this.LabelSectionLength.Text = "Section Length:";
            this.LabelSectionLength.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // LabelSectionSweepDistance
            //
            this.LabelSectionSweepDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelSectionSweepDistance.AutoSize = true;
            this.LabelSectionSweepDistance.Location = new System.Drawing.Point(3, 28);
            this.LabelSectionSweepDistance.Margin = new System.Windows.Forms.Padding(3, 2, 3, 3);
            this.LabelSectionSweepDistance.Name = "LabelSectionSweepDistance";
            this.LabelSectionSweepDistance.Size = new System.Drawing.Size(102, 21);
            this.LabelSectionSweepDistance.TabIndex = 1;
            this.LabelSectionSweepDistance.Text = "Sweep Distance:";
            this.LabelSectionSweepDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // LabelSectionBearing
            //
            this.LabelSectionBearing.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelSectionBearing.AutoSize = true;
            this.LabelSectionBearing.Location = new System.Drawing.Point(3, 52);
            this.LabelSectionBearing.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.LabelSectionBearing.Name = "LabelSectionBearing";
            this.LabelSectionBearing.Size = new System.Drawing.Size(102, 23);
            this.LabelSectionBearing.TabIndex = 2;
            this.LabelSectionBearing.Text = "Section Bearing:";
            this.LabelSectionBearing.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // entrySectionLength
            //
            this.entrySectionLength.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.entrySectionLength.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entrySectionLength.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySectionLength.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySectionLength.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entrySectionLength.Location = new System.Drawing.Point(111, 3);
            this.entrySectionLength.Name = "entrySectionLength";
            this.entrySectionLength.Size = new System.Drawing.Size(346, 20);
            this.entrySectionLength.TabIndex = 3;
            //
            // entrySectionSweepDistance
            //
            this.entrySectionSweepDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.entrySectionSweepDistance.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entrySectionSweepDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySectionSweepDistance.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySectionSweepDistance.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entrySectionSweepDistance.Location = new System.Drawing.Point(111, 29);
            this.entrySectionSweepDistance.Name = "entrySectionSweepDistance";
            this.entrySectionSweepDistance.Size = new System.Drawing.Size(346, 20);
            this.entrySectionSweepDistance.TabIndex = 4;
            //
            // numericSectionBearing
            //
            this.numericSectionBearing.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numericSectionBearing.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.numericSectionBearing.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericSectionBearing.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericSectionBearing.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.numericSectionBearing.Location = new System.Drawing.Point(111, 55);
            this.numericSectionBearing.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
            this.numericSectionBearing.Name = "numericSectionBearing";
            this.numericSectionBearing.Size = new System.Drawing.Size(346, 20);
            this.numericSectionBearing.TabIndex = 5;
            //
            // LabelSectionVtSweepDistance
            //
            this.LabelSectionVtSweepDistance.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.LabelSectionVtSweepDistance.AutoSize = true;
            this.LabelSectionVtSweepDistance.Location = new System.Drawing.Point(3, 84);
            this.LabelSectionVtSweepDistance.Name = "LabelSectionVtSweepDistance";
            this.LabelSectionVtSweepDistance.Size = new System.Drawing.Size(101, 13);
            this.LabelSectionVtSweepDistance.TabIndex = 6;
            this.LabelSectionVtSweepDistance.Text = "Vt Sweep Distance:";
            this.LabelSectionVtSweepDistance.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LabelSectionVtSweepDistance.Visible = false;
            //
            // entrySectionVtSweepDistance
            //
            this.entrySectionVtSweepDistance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.entrySectionVtSweepDistance.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.entrySectionVtSweepDistance.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySectionVtSweepDistance.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.entrySectionVtSweepDistance.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.entrySectionVtSweepDistance.Location = new System.Drawing.Point(111, 81);
            this.entrySectionVtSweepDistance.Name = "entrySectionVtSweepDistance";
            this.entrySectionVtSweepDistance.Size = new System.Drawing.Size(346, 20);
            this.entrySectionVtSweepDistance.TabIndex = 7;
            this.entrySectionVtSweepDistance.Visible = false;
            //
            // sectionDisplayPage
            //
            this.sectionDisplayPage.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.sectionDisplayPage.Controls.Add(this.groupSectionPrint);
            this.sectionDisplayPage.Controls.Add(this.groupSectionDisplay);
            this.sectionDisplayPage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sectionDisplayPage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sectionDisplayPage.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.sectionDisplayPage.Location = new System.Drawing.Point(4, 58);
            this.sectionDisplayPage.Name = "sectionDisplayPage";
            this.sectionDisplayPage.Padding = new System.Windows.Forms.Padding(3);
            this.sectionDisplayPage.Size = new System.Drawing.Size(484, 300);
            this.sectionDisplayPage.TabIndex = 17;
            this.sectionDisplayPage.Text = "Section Display";
            //
            // groupSectionPrint
            //
            this.groupSectionPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSectionPrint.Controls.Add(this.tableSectionPrint);
            this.groupSectionPrint.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupSectionPrint.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupSectionPrint.Location = new System.Drawing.Point(6, 134);
            this.groupSectionPrint.Name = "groupSectionPrint";
            this.groupSectionPrint.Size = new System.Drawing.Size(472, 67);
            this.groupSectionPrint.TabIndex = 1;
            this.groupSectionPrint.TabStop = false;
            this.groupSectionPrint.Text = "Print:";
            this.groupSectionPrint.Visible = false;
            //
            // tableSectionPrint
            //
            this.tableSectionPrint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableSectionPrint.ColumnCount = 1;
            this.tableSectionPrint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableSectionPrint.Controls.Add(this.checkSectionShowPlotArea, 0, 0);
            this.tableSectionPrint.Location = new System.Drawing.Point(6, 19);
            this.tableSectionPrint.Name = "tableSectionPrint";
            this.tableSectionPrint.RowCount = 1;
            this.tableSectionPrint.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionPrint.Size = new System.Drawing.Size(460, 29);
            this.tableSectionPrint.TabIndex = 0;
            //
            // checkSectionShowPlotArea
            //
            this.checkSectionShowPlotArea.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkSectionShowPlotArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkSectionShowPlotArea.Checked = false;
            this.checkSectionShowPlotArea.Location = new System.Drawing.Point(3, 3);
            this.checkSectionShowPlotArea.Name = "checkSectionShowPlotArea";
            this.checkSectionShowPlotArea.Size = new System.Drawing.Size(454, 23);
            this.checkSectionShowPlotArea.TabIndex = 0;
            this.checkSectionShowPlotArea.Text = "Show Plot Area";
            this.checkSectionShowPlotArea.UseVisualStyleBackColor = false;
            //
            // groupSectionDisplay
            //
            this.groupSectionDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSectionDisplay.Controls.Add(this.tableSectionDisplay);
            this.groupSectionDisplay.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupSectionDisplay.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupSectionDisplay.Location = new System.Drawing.Point(6, 6);
            this.groupSectionDisplay.Name = "groupSectionDisplay";
            this.groupSectionDisplay.Size = new System.Drawing.Size(472, 122);
            this.groupSectionDisplay.TabIndex = 0;
            this.groupSectionDisplay.TabStop = false;
            this.groupSectionDisplay.Text = "Display";
            //
            // tableSectionDisplay
            //
            this.tableSectionDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableSectionDisplay.ColumnCount = 1;
            this.tableSectionDisplay.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableSectionDisplay.Controls.Add(this.checkSectionShowBounds, 0, 0);
            this.tableSectionDisplay.Controls.Add(this.checkShowDirectionArrow, 0, 1);
            this.tableSectionDisplay.Controls.Add(this.tableLayoutPanel15, 0, 2);
            this.tableSectionDisplay.Location = new System.Drawing.Point(6, 19);
            this.tableSectionDisplay.Name = "tableSectionDisplay";
            this.tableSectionDisplay.RowCount = 3;
            this.tableSectionDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionDisplay.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionDisplay.Size = new System.Drawing.Size(460, 84);
            this.tableSectionDisplay.TabIndex = 0;
            //
            // checkSectionShowBounds
            //
            this.checkSectionShowBounds.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkSectionShowBounds.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkSectionShowBounds.Checked = false;
            this.checkSectionShowBounds.Location = new System.Drawing.Point(3, 3);
            this.checkSectionShowBounds.Name = "checkSectionShowBounds";
            this.checkSectionShowBounds.Size = new System.Drawing.Size(454, 23);
            this.checkSectionShowBounds.TabIndex = 0;
            this.checkSectionShowBounds.Text = "Show Bounds";
            this.checkSectionShowBounds.UseVisualStyleBackColor = false;
            //
            // checkShowDirectionArrow
            //
            this.checkShowDirectionArrow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkShowDirectionArrow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkShowDirectionArrow.Checked = false;
            this.checkShowDirectionArrow.Location = new System.Drawing.Point(3, 32);
            this.checkShowDirectionArrow.Name = "checkShowDirectionArrow";
            this.checkShowDirectionArrow.Size = new System.Drawing.Size(454, 23);
            this.checkShowDirectionArrow.TabIndex = 1;
            this.checkShowDirectionArrow.Text = "Show Direction Arrow";
            this.checkShowDirectionArrow.UseVisualStyleBackColor = false;
            //
            // tableLayoutPanel15
            //
            this.tableLayoutPanel15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel15.ColumnCount = 2;
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 101F));
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel15.Controls.Add(this.LabelSectionBackgroundColor, 0, 0);
            this.tableLayoutPanel15.Controls.Add(this.pictureSectionBackgroundColor, 1, 0);
            this.tableLayoutPanel15.Location = new System.Drawing.Point(0, 58);
            this.tableLayoutPanel15.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel15.Name = "tableLayoutPanel15";
            this.tableLayoutPanel15.RowCount = 1;
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel15.Size = new System.Drawing.Size(460, 26);
            this.tableLayoutPanel15.TabIndex = 2;
            //
            // LabelSectionBackgroundColor
            //
            this.LabelSectionBackgroundColor.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelSectionBackgroundColor.AutoSize = true;
            this.LabelSectionBackgroundColor.Location = new System.Drawing.Point(3, 3);
            this.LabelSectionBackgroundColor.Margin = new System.Windows.Forms.Padding(3);
            this.LabelSectionBackgroundColor.Name = "LabelSectionBackgroundColor";
            this.LabelSectionBackgroundColor.Size = new System.Drawing.Size(95, 20);
            this.LabelSectionBackgroundColor.TabIndex = 0;
            this.LabelSectionBackgroundColor.Text = "Background Color:";
            this.LabelSectionBackgroundColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // pictureSectionBackgroundColor
            //
            this.pictureSectionBackgroundColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureSectionBackgroundColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureSectionBackgroundColor.Location = new System.Drawing.Point(104, 3);
            this.pictureSectionBackgroundColor.Name = "pictureSectionBackgroundColor";
            this.pictureSectionBackgroundColor.Size = new System.Drawing.Size(353, 20);
            this.pictureSectionBackgroundColor.TabIndex = 1;
            this.pictureSectionBackgroundColor.TabStop = false;
            this.pictureSectionBackgroundColor.Click += new System.EventHandler(this.pictureBoxColor_Click);
            //
            // sectionPointsPage
            //
            this.sectionPointsPage.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.sectionPointsPage.Controls.Add(this.groupSectionClosestPoint);
            this.sectionPointsPage.Controls.Add(this.groupSectionPoints);
            this.sectionPointsPage.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sectionPointsPage.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.sectionPointsPage.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.sectionPointsPage.Location = new System.Drawing.Point(4, 58);
            this.sectionPointsPage.Name = "sectionPointsPage";
            this.sectionPointsPage.Padding = new System.Windows.Forms.Padding(3);
            this.sectionPointsPage.Size = new System.Drawing.Size(484, 300);
            this.sectionPointsPage.TabIndex = 18;
            this.sectionPointsPage.Text = "Section Points";
            //
            // groupSectionClosestPoint
            //
            this.groupSectionClosestPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupSectionClosestPoint.Controls.Add(this.tableSectionClosestPoint);
            this.groupSectionClosestPoint.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.groupSectionClosestPoint.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupSectionClosestPoint.Location = new System.Drawing.Point(6, 131);
            this.groupSectionClosestPoint.Name = "groupSectionClosestPoint";
            this.groupSectionClosestPoint.Size = new System.Drawing.Size(472, 148);
            this.groupSectionClosestPoint.TabIndex = 1;
            this.groupSectionClosestPoint.TabStop = false;
            this.groupSectionClosestPoint.Text = "Closest Point:";
            //
            // tableSectionClosestPoint
            //
            this.tableSectionClosestPoint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableSectionClosestPoint.ColumnCount = 1;
            this.tableSectionClosestPoint.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableSectionClosestPoint.Controls.Add(this.checkShowSectionClosestPoint, 0, 0);
            this.tableSectionClosestPoint.Controls.Add(this.tableLayoutPanel13, 0, 1);
            this.tableSectionClosestPoint.Controls.Add(this.checkSectionClosestPointUseColor, 0, 2);
            this.tableSectionClosestPoint.Controls.Add(this.tableLayoutPanel14, 0, 3);
            this.tableSectionClosestPoint.Location = new System.Drawing.Point(6, 19);
            this.tableSectionClosestPoint.Name = "tableSectionClosestPoint";
            this.tableSectionClosestPoint.RowCount = 4;
            this.tableSectionClosestPoint.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionClosestPoint.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionClosestPoint.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionClosestPoint.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableSectionClosestPoint.Size = new System.Drawing.Size(460, 110);
            this.tableSectionClosestPoint.TabIndex = 0;
            //
            // checkShowSectionClosestPoint
            //
            this.checkShowSectionClosestPoint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkShowSectionClosestPoint.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkShowSectionClosestPoint.Checked = false;
            this.checkShowSectionClosestPoint.Location = new System.Drawing.Point(3, 3);
            this.checkShowSectionClosestPoint.Name = "checkShowSectionClosestPoint";
            this.checkShowSectionClosestPoint.Size = new System.Drawing.Size(454, 23);
            this.checkShowSectionClosestPoint.TabIndex = 0;
            this.checkShowSectionClosestPoint.Text = "Show Closest Point";
            this.checkShowSectionClosestPoint.UseVisualStyleBackColor = false;
            //
            // tableLayoutPanel13
            //
            this.tableLayoutPanel13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel13.ColumnCount = 2;
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel13.Controls.Add(this.LabelSectionClosestPointSize, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.numericSectionClosestPointSize, 1, 0);
            this.tableLayoutPanel13.Location = new System.Drawing.Point(0, 29);
            this.tableLayoutPanel13.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.RowCount = 1;
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.Size = new System.Drawing.Size(460, 26);
            this.tableLayoutPanel13.TabIndex = 1;
            //
            // LabelSectionClosestPointSize
            //
            this.LabelSectionClosestPointSize.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelSectionClosestPointSize.AutoSize = true;
            this.LabelSectionClosestPointSize.Location = new System.Drawing.Point(3, 1);
            this.LabelSectionClosestPointSize.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.LabelSectionClosestPointSize.Name = "LabelSectionClosestPointSize";
            this.LabelSectionClosestPointSize.Size = new System.Drawing.Size(94, 22);
            this.LabelSectionClosestPointSize.TabIndex = 0;
            this.LabelSectionClosestPointSize.Text = "Closest Point Size:";
            this.LabelSectionClosestPointSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // numericSectionClosestPointSize
            //
            this.numericSectionClosestPointSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.numericSectionClosestPointSize.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.numericSectionClosestPointSize.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::PrileLin.Properties.Settings.Default, "BackgroundColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericSectionClosestPointSize.DataBindings.Add(new System.Windows.Forms.Binding("ForeColor", global::PrileLin.Properties.Settings.Default, "TextColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.numericSectionClosestPointSize.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.numericSectionClosestPointSize.Location = new System.Drawing.Point(103, 3);
            this.numericSectionClosestPointSize.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.numericSectionClosestPointSize.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericSectionClosestPointSize.Name = "numericSectionClosestPointSize";
            this.numericSectionClosestPointSize.Size = new System.Drawing.Size(354, 20);
            this.numericSectionClosestPointSize.TabIndex = 1;
            this.numericSectionClosestPointSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            //
            // checkSectionClosestPointUseColor
            //
            this.checkSectionClosestPointUseColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.checkSectionClosestPointUseColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.checkSectionClosestPointUseColor.Checked = false;
            this.checkSectionClosestPointUseColor.Location = new System.Drawing.Point(3, 58);
            this.checkSectionClosestPointUseColor.Name = "checkSectionClosestPointUseColor";
            this.checkSectionClosestPointUseColor.Size = new System.Drawing.Size(454, 23);
            this.checkSectionClosestPointUseColor.TabIndex = 2;
            this.checkSectionClosestPointUseColor.Text = "Use Original Color:";
            this.checkSectionClosestPointUseColor.UseVisualStyleBackColor = false;
        }
    }
}
