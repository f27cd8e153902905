using System;
using System.Drawing;
using System.Windows.Forms;

using PrileLin.Properties;

namespace PrileLin.Forms
{
    public partial class DefaultDisplaySettings
    {
        #region BoarderPoints

        private void InitializeComponentPart2()
        {
            // ReSharper disable once AssignNullToNotNullAttribute
            LabelOriBackgroundColor.ForeColor = Properties.Settings.Default.TextColor;
            LabelOriBackgroundColor.Location = new Point(3, 56);
            LabelOriBackgroundColor.Margin = new Padding(3);
            LabelOriBackgroundColor.Name = "LabelOriBackgroundColor";
            LabelOriBackgroundColor.Size = new Size(104, 21);
            LabelOriBackgroundColor.TabIndex = 2;
            LabelOriBackgroundColor.Text = "Background Color:";
            LabelOriBackgroundColor.TextAlign = ContentAlignment.MiddleLeft;

            pictureOriBackgroundColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pictureOriBackgroundColor.BackColor = Color.White;
            pictureOriBackgroundColor.BorderStyle = BorderStyle.FixedSingle;
            pictureOriBackgroundColor.Location = new Point(113, 56);
            pictureOriBackgroundColor.Name = "pictureOriBackgroundColor";
            pictureOriBackgroundColor.Size = new Size(341, 21);
            pictureOriBackgroundColor.TabIndex = 6;
            pictureOriBackgroundColor.TabStop = false;
            pictureOriBackgroundColor.Click += pictureBoxColor_Click;

            stringGraphicsPage.BackColor = Properties.Settings.Default.BackgroundColor;
            stringGraphicsPage.BorderStyle = BorderStyle.FixedSingle;
            stringGraphicsPage.Controls.Add(groupString);
            stringGraphicsPage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            stringGraphicsPage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            stringGraphicsPage.ForeColor = Properties.Settings.Default.TextColor;
            stringGraphicsPage.Location = new Point(4, 58);
            stringGraphicsPage.Name = "stringGraphicsPage";
            stringGraphicsPage.Padding = new Padding(3);
            stringGraphicsPage.Size = new Size(484, 300);
            stringGraphicsPage.TabIndex = 9;
            stringGraphicsPage.Text = "String Graphics";

            groupString.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupString.Controls.Add(tableString);
            groupString.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupString.ForeColor = Properties.Settings.Default.TextColor;
            groupString.Location = new Point(6, 6);
            groupString.Name = "groupString";
            groupString.Size = new Size(470, 90);
            groupString.TabIndex = 3;
            groupString.TabStop = false;
            groupString.Text = "String:";

            tableString.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableString.ColumnCount = 2;
            tableString.ColumnStyles.Add(new ColumnStyle());
            tableString.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableString.Controls.Add(pictureStringColor, 1, 0);
            tableString.Controls.Add(LabelStringColor, 0, 0);
            tableString.Controls.Add(numericStringThickness, 1, 1);
            tableString.Controls.Add(LabelStringThickness, 0, 1);
            tableString.Location = new Point(6, 19);
            tableString.Name = "tableString";
            tableString.RowCount = 2;
            tableString.RowStyles.Add(new RowStyle());
            tableString.RowStyles.Add(new RowStyle());
            tableString.Size = new Size(457, 52);
            tableString.TabIndex = 4;

            pictureStringColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pictureStringColor.BackColor = Color.White;
            pictureStringColor.BorderStyle = BorderStyle.FixedSingle;
            pictureStringColor.Cursor = Cursors.Default;
            pictureStringColor.Location = new Point(98, 3);
            pictureStringColor.Name = "pictureStringColor";
            pictureStringColor.Size = new Size(356, 20);
            pictureStringColor.TabIndex = 3;
            pictureStringColor.TabStop = false;
            pictureStringColor.Click += pictureBoxColor_Click;

            LabelStringColor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelStringColor.AutoSize = true;
            LabelStringColor.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            LabelStringColor.ForeColor = Properties.Settings.Default.TextColor;
            LabelStringColor.Location = new Point(3, 3);
            LabelStringColor.Margin = new Padding(3);
            LabelStringColor.Name = "LabelStringColor";
            LabelStringColor.Size = new Size(89, 20);
            LabelStringColor.TabIndex = 2;
            LabelStringColor.Text = "String Color:";
            LabelStringColor.TextAlign = ContentAlignment.MiddleLeft;

            numericStringThickness.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            numericStringThickness.BackColor = Properties.Settings.Default.BackgroundColor;
            numericStringThickness.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericStringThickness.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericStringThickness.ForeColor = Properties.Settings.Default.TextColor;
            numericStringThickness.Location = new Point(98, 29);
            numericStringThickness.Maximum = new decimal(new int[4] { 10, 0, 0, 0 });
            numericStringThickness.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
            numericStringThickness.Name = "numericStringThickness";
            numericStringThickness.Size = new Size(356, 20);
            numericStringThickness.TabIndex = 1;
            numericStringThickness.Value = new decimal(new int[4] { 1, 0, 0, 0 });

            LabelStringThickness.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelStringThickness.AutoSize = true;
            LabelStringThickness.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            LabelStringThickness.ForeColor = Properties.Settings.Default.TextColor;
            LabelStringThickness.Location = new Point(3, 26);
            LabelStringThickness.Margin = new Padding(3, 0, 3, 3);
            LabelStringThickness.Name = "LabelStringThickness";
            LabelStringThickness.Size = new Size(89, 23);
            LabelStringThickness.TabIndex = 0;
            LabelStringThickness.Text = "String Thickness:";
            LabelStringThickness.TextAlign = ContentAlignment.MiddleLeft;

            linePage.BackColor = Properties.Settings.Default.BackgroundColor;
            linePage.BorderStyle = BorderStyle.FixedSingle;
            linePage.Controls.Add(groupLinePoints);
            linePage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            linePage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            linePage.ForeColor = Properties.Settings.Default.TextColor;
            linePage.Location = new Point(4, 58);
            linePage.Name = "linePage";
            linePage.Padding = new Padding(3);
            linePage.Size = new Size(484, 300);
            linePage.TabIndex = 6;
            linePage.Text = "Lines";

            groupLinePoints.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupLinePoints.Controls.Add(tableLinePoints);
            groupLinePoints.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupLinePoints.ForeColor = Properties.Settings.Default.TextColor;
            groupLinePoints.Location = new Point(6, 6);
            groupLinePoints.Name = "groupLinePoints";
            groupLinePoints.Size = new Size(470, 152);
            groupLinePoints.TabIndex = 0;
            groupLinePoints.TabStop = false;
            groupLinePoints.Text = "Line Points:";

            tableLinePoints.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLinePoints.ColumnCount = 1;
            tableLinePoints.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLinePoints.Controls.Add(checkShowLinePoints, 0, 0);
            tableLinePoints.Controls.Add(checkUseLineColor, 0, 1);
            tableLinePoints.Controls.Add(tableLayoutPanel7, 0, 2);
            tableLinePoints.Location = new Point(6, 19);
            tableLinePoints.Name = "tableLinePoints";
            tableLinePoints.RowCount = 3;
            tableLinePoints.RowStyles.Add(new RowStyle());
            tableLinePoints.RowStyles.Add(new RowStyle());
            tableLinePoints.RowStyles.Add(new RowStyle());
            tableLinePoints.Size = new Size(458, 114);
            tableLinePoints.TabIndex = 8;

            checkShowLinePoints.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkShowLinePoints.BackColor = Color.FromArgb(191, 191, 191);
            checkShowLinePoints.Checked = false;
            checkShowLinePoints.Location = new Point(3, 3);
            checkShowLinePoints.Name = "checkShowLinePoints";
            checkShowLinePoints.Size = new Size(452, 23);
            checkShowLinePoints.TabIndex = 1;
            checkShowLinePoints.Text = "Show Points on Line";
            checkShowLinePoints.UseVisualStyleBackColor = true;

            checkUseLineColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkUseLineColor.BackColor = Color.FromArgb(191, 191, 191);
            checkUseLineColor.Checked = false;
            checkUseLineColor.Location = new Point(3, 32);
            checkUseLineColor.Name = "checkUseLineColor";
            checkUseLineColor.Size = new Size(452, 23);
            checkUseLineColor.TabIndex = 3;
            checkUseLineColor.Text = "Use Line Color for Points";
            checkUseLineColor.UseVisualStyleBackColor = true;

            tableLayoutPanel7.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel7.ColumnCount = 2;
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel7.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel7.Controls.Add(LabelLinePointsSize, 0, 1);
            tableLayoutPanel7.Controls.Add(LabelLinePointsColor, 0, 0);
            tableLayoutPanel7.Controls.Add(numericLinePointSize, 1, 1);
            tableLayoutPanel7.Controls.Add(pictureLinePointColor, 1, 0);
            tableLayoutPanel7.Location = new Point(0, 60);
            tableLayoutPanel7.Margin = new Padding(0);
            tableLayoutPanel7.Name = "tableLayoutPanel7";
            tableLayoutPanel7.RowCount = 2;
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel7.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            tableLayoutPanel7.Size = new Size(458, 52);
            tableLayoutPanel7.TabIndex = 4;

            LabelLinePointsSize.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelLinePointsSize.AutoSize = true;
            LabelLinePointsSize.Location = new Point(3, 26);
            LabelLinePointsSize.Margin = new Padding(3, 0, 3, 3);
            LabelLinePointsSize.Name = "LabelLinePointsSize";
            LabelLinePointsSize.Size = new Size(61, 23);
            LabelLinePointsSize.TabIndex = 5;
            LabelLinePointsSize.Text = "Point Size:";
            LabelLinePointsSize.TextAlign = ContentAlignment.MiddleLeft;

            LabelLinePointsColor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelLinePointsColor.AutoSize = true;
            LabelLinePointsColor.Location = new Point(3, 3);
            LabelLinePointsColor.Margin = new Padding(3);
            LabelLinePointsColor.Name = "LabelLinePointsColor";
            LabelLinePointsColor.Size = new Size(61, 20);
            LabelLinePointsColor.TabIndex = 4;
            LabelLinePointsColor.Text = "Point Color:";
            LabelLinePointsColor.TextAlign = ContentAlignment.MiddleLeft;

            numericLinePointSize.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            numericLinePointSize.BackColor = Properties.Settings.Default.BackgroundColor;
            numericLinePointSize.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericLinePointSize.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericLinePointSize.ForeColor = Properties.Settings.Default.TextColor;
            numericLinePointSize.Location = new Point(70, 29);
            numericLinePointSize.Maximum = new decimal(new int[4] { 10, 0, 0, 0 });
            numericLinePointSize.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
            numericLinePointSize.Name = "numericLinePointSize";
            numericLinePointSize.Size = new Size(385, 20);
            numericLinePointSize.TabIndex = 7;
            numericLinePointSize.Value = new decimal(new int[4] { 1, 0, 0, 0 });

            pictureLinePointColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            pictureLinePointColor.BackColor = Color.White;
            pictureLinePointColor.BorderStyle = BorderStyle.FixedSingle;
            pictureLinePointColor.Location = new Point(70, 3);
            pictureLinePointColor.Name = "pictureLinePointColor";
            pictureLinePointColor.Size = new Size(385, 20);
            pictureLinePointColor.TabIndex = 6;
            pictureLinePointColor.TabStop = false;
            pictureLinePointColor.Click += pictureBoxColor_Click;

            pointPage.BackColor = Properties.Settings.Default.BackgroundColor;
            pointPage.BorderStyle = BorderStyle.FixedSingle;
            pointPage.Controls.Add(groupPointDefaults);
            pointPage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            pointPage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            pointPage.ForeColor = Properties.Settings.Default.TextColor;
            pointPage.Location = new Point(4, 58);
            pointPage.Name = "pointPage";
            pointPage.Padding = new Padding(3);
            pointPage.Size = new Size(484, 300);
            pointPage.TabIndex = 7;
            pointPage.Text = "Points";

            groupPointDefaults.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupPointDefaults.Controls.Add(tablePointDefaults);
            groupPointDefaults.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupPointDefaults.ForeColor = Properties.Settings.Default.TextColor;
            groupPointDefaults.Location = new Point(6, 6);
            groupPointDefaults.Name = "groupPointDefaults";
            groupPointDefaults.Size = new Size(470, 121);
            groupPointDefaults.TabIndex = 0;
            groupPointDefaults.TabStop = false;
            groupPointDefaults.Text = "Point Defaults:";

            tablePointDefaults.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tablePointDefaults.ColumnCount = 1;
            tablePointDefaults.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tablePointDefaults.Controls.Add(tableLayoutPanel9, 0, 1);
            tablePointDefaults.Controls.Add(checkUseFeatureColor, 0, 0);
            tablePointDefaults.Location = new Point(6, 19);
            tablePointDefaults.Name = "tablePointDefaults";
            tablePointDefaults.RowCount = 2;
            tablePointDefaults.RowStyles.Add(new RowStyle());
            tablePointDefaults.RowStyles.Add(new RowStyle());
            tablePointDefaults.Size = new Size(458, 83);
            tablePointDefaults.TabIndex = 6;

            tableLayoutPanel9.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel9.ColumnCount = 2;
            tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel9.Controls.Add(picturePointColor, 1, 0);
            tableLayoutPanel9.Controls.Add(LabelPointPointColor, 0, 0);
            tableLayoutPanel9.Controls.Add(LabelPointPointSize, 0, 1);
            tableLayoutPanel9.Controls.Add(numericPointSize, 1, 1);
            tableLayoutPanel9.Location = new Point(0, 30);
            tableLayoutPanel9.Margin = new Padding(0);
            tableLayoutPanel9.Name = "tableLayoutPanel9";
            tableLayoutPanel9.RowCount = 2;
            tableLayoutPanel9.RowStyles.Add(new RowStyle());
            tableLayoutPanel9.RowStyles.Add(new RowStyle());
            tableLayoutPanel9.Size = new Size(458, 52);
            tableLayoutPanel9.TabIndex = 1;

            picturePointColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            picturePointColor.BackColor = Color.White;
            picturePointColor.BorderStyle = BorderStyle.FixedSingle;
            picturePointColor.Location = new Point(70, 3);
            picturePointColor.Name = "picturePointColor";
            picturePointColor.Size = new Size(385, 20);
            picturePointColor.TabIndex = 3;
            picturePointColor.TabStop = false;
            picturePointColor.Click += pictureBoxColor_Click;

            LabelPointPointColor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelPointPointColor.AutoSize = true;
            LabelPointPointColor.Location = new Point(3, 3);
            LabelPointPointColor.Margin = new Padding(3);
            LabelPointPointColor.Name = "LabelPointPointColor";
            LabelPointPointColor.Size = new Size(61, 20);
            LabelPointPointColor.TabIndex = 2;
            LabelPointPointColor.Text = "Point Color:";
            LabelPointPointColor.TextAlign = ContentAlignment.MiddleLeft;

            LabelPointPointSize.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelPointPointSize.AutoSize = true;
            LabelPointPointSize.Location = new Point(3, 26);
            LabelPointPointSize.Margin = new Padding(3, 0, 3, 3);
            LabelPointPointSize.Name = "LabelPointPointSize";
            LabelPointPointSize.Size = new Size(61, 23);
            LabelPointPointSize.TabIndex = 4;
            LabelPointPointSize.Text = "Point Size:";
            LabelPointPointSize.TextAlign = ContentAlignment.MiddleLeft;

            numericPointSize.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            numericPointSize.BackColor = Properties.Settings.Default.BackgroundColor;
            numericPointSize.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericPointSize.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numericPointSize.ForeColor = Properties.Settings.Default.TextColor;
            numericPointSize.Location = new Point(70, 29);
            numericPointSize.Maximum = new decimal(new int[4] { 10, 0, 0, 0 });
            numericPointSize.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
            numericPointSize.Name = "numericPointSize";
            numericPointSize.Size = new Size(385, 20);
            numericPointSize.TabIndex = 5;
            numericPointSize.Value = new decimal(new int[4] { 1, 0, 0, 0 });

            checkUseFeatureColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            checkUseFeatureColor.BackColor = Color.FromArgb(191, 191, 191);
            checkUseFeatureColor.Checked = true;
            checkUseFeatureColor.Location = new Point(3, 3);
            checkUseFeatureColor.Name = "checkUseFeatureColor";
            checkUseFeatureColor.Size = new Size(452, 23);
            checkUseFeatureColor.TabIndex = 1;
            checkUseFeatureColor.Text = "Use Feature Color";
            checkUseFeatureColor.UseVisualStyleBackColor = true;

            driveThroughPage.BackColor = Properties.Settings.Default.BackgroundColor;
            driveThroughPage.BorderStyle = BorderStyle.FixedSingle;
            driveThroughPage.Controls.Add(groupDriveThroughSettings);
            driveThroughPage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            driveThroughPage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            driveThroughPage.ForeColor = Properties.Settings.Default.TextColor;
            driveThroughPage.Location = new Point(4, 58);
            driveThroughPage.Name = "driveThroughPage";
            driveThroughPage.Padding = new Padding(3);
            driveThroughPage.Size = new Size(484, 300);
            driveThroughPage.TabIndex = 8;
            driveThroughPage.Text = "Drive Through";

            groupDriveThroughSettings.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupDriveThroughSettings.Controls.Add(tableDriveThrough);
            groupDriveThroughSettings.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupDriveThroughSettings.ForeColor = Properties.Settings.Default.TextColor;
            groupDriveThroughSettings.Location = new Point(6, 6);
            groupDriveThroughSettings.Name = "groupDriveThroughSettings";
            groupDriveThroughSettings.Size = new Size(470, 116);
            groupDriveThroughSettings.TabIndex = 0;
            groupDriveThroughSettings.TabStop = false;
            groupDriveThroughSettings.Text = "Drive Through Settings:";

            tableDriveThrough.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableDriveThrough.ColumnCount = 2;
            tableDriveThrough.ColumnStyles.Add(new ColumnStyle());
            tableDriveThrough.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableDriveThrough.Controls.Add(entryHorizontalOffset, 1, 0);
            tableDriveThrough.Controls.Add(LabelHorizontalOffset, 0, 0);
            tableDriveThrough.Controls.Add(LabelChainageStepSize, 0, 2);
            tableDriveThrough.Controls.Add(LabelVerticalOffset, 0, 1);
            tableDriveThrough.Controls.Add(entryChainageStepSize, 1, 2);
            tableDriveThrough.Controls.Add(entryVerticalOffset, 1, 1);
            tableDriveThrough.Location = new Point(6, 19);
            tableDriveThrough.Name = "tableDriveThrough";
            tableDriveThrough.RowCount = 3;
            tableDriveThrough.RowStyles.Add(new RowStyle());
            tableDriveThrough.RowStyles.Add(new RowStyle());
            tableDriveThrough.RowStyles.Add(new RowStyle());
            tableDriveThrough.Size = new Size(458, 78);
            tableDriveThrough.TabIndex = 6;

            entryHorizontalOffset.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entryHorizontalOffset.BackColor = Properties.Settings.Default.BackgroundColor;
            entryHorizontalOffset.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryHorizontalOffset.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryHorizontalOffset.ForeColor = Properties.Settings.Default.TextColor;
            entryHorizontalOffset.Location = new Point(112, 3);
            entryHorizontalOffset.Name = "entryHorizontalOffset";
            entryHorizontalOffset.Size = new Size(343, 20);
            entryHorizontalOffset.TabIndex = 3;

            LabelHorizontalOffset.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelHorizontalOffset.AutoSize = true;
            LabelHorizontalOffset.Location = new Point(3, 2);
            LabelHorizontalOffset.Margin = new Padding(3, 2, 3, 3);
            LabelHorizontalOffset.Name = "LabelHorizontalOffset";
            LabelHorizontalOffset.Size = new Size(103, 21);
            LabelHorizontalOffset.TabIndex = 0;
            LabelHorizontalOffset.Text = "Horizontal Offset:";
            LabelHorizontalOffset.TextAlign = ContentAlignment.MiddleLeft;

            LabelChainageStepSize.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelChainageStepSize.AutoSize = true;
            LabelChainageStepSize.Location = new Point(3, 54);
            LabelChainageStepSize.Margin = new Padding(3, 2, 3, 3);
            LabelChainageStepSize.Name = "LabelChainageStepSize";
            LabelChainageStepSize.Size = new Size(103, 21);
            LabelChainageStepSize.TabIndex = 2;
            LabelChainageStepSize.Text = "Chainage Step Size:";
            LabelChainageStepSize.TextAlign = ContentAlignment.MiddleLeft;

            LabelVerticalOffset.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            LabelVerticalOffset.AutoSize = true;
            LabelVerticalOffset.Location = new Point(3, 28);
            LabelVerticalOffset.Margin = new Padding(3, 2, 3, 3);
            LabelVerticalOffset.Name = "LabelVerticalOffset";
            LabelVerticalOffset.Size = new Size(103, 21);
            LabelVerticalOffset.TabIndex = 1;
            LabelVerticalOffset.Text = "Vertical Offset:";
            LabelVerticalOffset.TextAlign = ContentAlignment.MiddleLeft;

            entryChainageStepSize.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entryChainageStepSize.BackColor = Properties.Settings.Default.BackgroundColor;
            entryChainageStepSize.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryChainageStepSize.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryChainageStepSize.ForeColor = Properties.Settings.Default.TextColor;
            entryChainageStepSize.Location = new Point(112, 55);
            entryChainageStepSize.Name = "entryChainageStepSize";
            entryChainageStepSize.Size = new Size(343, 20);
            entryChainageStepSize.TabIndex = 5;

            entryVerticalOffset.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entryVerticalOffset.BackColor = Properties.Settings.Default.BackgroundColor;
            entryVerticalOffset.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryVerticalOffset.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryVerticalOffset.ForeColor = Properties.Settings.Default.TextColor;
            entryVerticalOffset.Location = new Point(112, 29);
            entryVerticalOffset.Name = "entryVerticalOffset";
            entryVerticalOffset.Size = new Size(343, 20);
            entryVerticalOffset.TabIndex = 4;

            visualIndicatorPage.BackColor = Properties.Settings.Default.BackgroundColor;
            visualIndicatorPage.BorderStyle = BorderStyle.FixedSingle;
            visualIndicatorPage.Controls.Add(group3DView);
            visualIndicatorPage.Controls.Add(group2DView);
            visualIndicatorPage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            visualIndicatorPage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            visualIndicatorPage.ForeColor = Properties.Settings.Default.TextColor;
            visualIndicatorPage.Location = new Point(4, 58);
            visualIndicatorPage.Name = "visualIndicatorPage";
            visualIndicatorPage.Padding = new Padding(3);
            visualIndicatorPage.Size = new Size(484, 300);
            visualIndicatorPage.TabIndex = 10;
            visualIndicatorPage.Text = "Visual Indicator";

            group3DView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            group3DView.Controls.Add(table3DView);
            group3DView.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            group3DView.ForeColor = Properties.Settings.Default.TextColor;
            group3DView.Location = new Point(6, 102);
            group3DView.Name = "group3DView";
            group3DView.Size = new Size(470, 148);
            group3DView.TabIndex = 1;
            group3DView.TabStop = false;
            group3DView.Text = "3D View:";

            table3DView.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            table3DView.ColumnCount = 1;
            table3DView.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            table3DView.Controls.Add(checkShowAxis, 0, 0);
            table3DView.Controls.Add(tableLayoutPanel1, 0, 1);
            table3DView.Location = new Point(6, 19);
            table3DView.Name = "table3DView";
            table3DView.RowCount = 2;
            table3DView.RowStyles.Add(new RowStyle());
            table3DView.RowStyles.Add(new RowStyle());
            table3DView.Size = new Size(458, 110);
            table3DView.TabIndex = 0;

            checkShowAxis.Anchor = AnchorStyles.Left;
            checkShowAxis.BackColor = Color.FromArgb(76, 76, 76);
            checkShowAxis.Checked = false;
            checkShowAxis.Location = new Point(3, 3);
            checkShowAxis.Name = "checkShowAxis";
            checkShowAxis.Size = new Size(416, 25);
            checkShowAxis.TabIndex = 0;
            checkShowAxis.Text = "Show Indicator Axis";
            checkShowAxis.UseVisualStyleBackColor = false;

            tableLayoutPanel1.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 112f));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            tableLayoutPanel1.Controls.Add(Label3DIndicatorColor, 0, 0);
            tableLayoutPanel1.Controls.Add(picture3DIndicatorColor, 1, 0);
            tableLayoutPanel1.Controls.Add(Label3DIndicatorOpacity, 0, 1);
            tableLayoutPanel1.Controls.Add(combo3DIndicatorOpacity, 1, 1);
            tableLayoutPanel1.Controls.Add(Label3DIndicatorSize, 0, 2);
            tableLayoutPanel1.Controls.Add(entryIndicator3DSize, 1, 2);
            tableLayoutPanel1.Location = new Point(0, 31);
            tableLayoutPanel1.Margin = new Padding(0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 3;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(458, 79);
            tableLayoutPanel1.TabIndex = 1;


            Label3DIndicatorColor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Label3DIndicatorColor.AutoSize = true;
            Label3DIndicatorColor.Location = new Point(3, 3);
            Label3DIndicatorColor.Margin = new Padding(3);
            Label3DIndicatorColor.Name = "Label3DIndicatorColor";
            Label3DIndicatorColor.Size = new Size(106, 20);
            Label3DIndicatorColor.TabIndex = 0;
            Label3DIndicatorColor.Text = "Indicator Color:";
            Label3DIndicatorColor.TextAlign = ContentAlignment.MiddleLeft;

            picture3DIndicatorColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            picture3DIndicatorColor.BackColor = Color.White;
            picture3DIndicatorColor.BorderStyle = BorderStyle.FixedSingle;
            picture3DIndicatorColor.Location = new Point(115, 3);
            picture3DIndicatorColor.Name = "picture3DIndicatorColor";
            picture3DIndicatorColor.Size = new Size(340, 20);
            picture3DIndicatorColor.TabIndex = 1;
            picture3DIndicatorColor.TabStop = false;
            picture3DIndicatorColor.Click += pictureBoxColor_Click;

            Label3DIndicatorOpacity.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Label3DIndicatorOpacity.AutoSize = true;
            Label3DIndicatorOpacity.Location = new Point(3, 27);
            Label3DIndicatorOpacity.Margin = new Padding(3, 1, 3, 3);
            Label3DIndicatorOpacity.Name = "Label3DIndicatorOpacity";
            Label3DIndicatorOpacity.Size = new Size(106, 23);
            Label3DIndicatorOpacity.TabIndex = 2;
            Label3DIndicatorOpacity.Text = "Indicator Opacity:";
            Label3DIndicatorOpacity.TextAlign = ContentAlignment.MiddleLeft;

            combo3DIndicatorOpacity.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            combo3DIndicatorOpacity.BackColor = Properties.Settings.Default.BackgroundColor;
            combo3DIndicatorOpacity.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            combo3DIndicatorOpacity.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            combo3DIndicatorOpacity.DrawMode = DrawMode.OwnerDrawFixed;
            combo3DIndicatorOpacity.DropDownStyle = ComboBoxStyle.DropDownList;
            combo3DIndicatorOpacity.FlatStyle = FlatStyle.Flat;
            combo3DIndicatorOpacity.ForeColor = Properties.Settings.Default.TextColor;
            combo3DIndicatorOpacity.FormattingEnabled = true;
            combo3DIndicatorOpacity.Items.AddRange(new object[4] { "100%", "75%", "50%", "25%" });
            combo3DIndicatorOpacity.Location = new Point(115, 29);
            combo3DIndicatorOpacity.Name = "combo3DIndicatorOpacity";
            combo3DIndicatorOpacity.Size = new Size(340, 21);
            combo3DIndicatorOpacity.TabIndex = 3;

            Label3DIndicatorSize.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Label3DIndicatorSize.AutoSize = true;
            Label3DIndicatorSize.Location = new Point(3, 55);
            Label3DIndicatorSize.Margin = new Padding(3, 2, 3, 3);
            Label3DIndicatorSize.Name = "Label3DIndicatorSize";
            Label3DIndicatorSize.Size = new Size(106, 21);
            Label3DIndicatorSize.TabIndex = 4;
            Label3DIndicatorSize.Text = "Indicator Size:";
            Label3DIndicatorSize.TextAlign = ContentAlignment.MiddleLeft;

            entryIndicator3DSize.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            entryIndicator3DSize.BackColor = Properties.Settings.Default.BackgroundColor;
            entryIndicator3DSize.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryIndicator3DSize.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            entryIndicator3DSize.ForeColor = Properties.Settings.Default.TextColor;
            entryIndicator3DSize.Location = new Point(115, 56);
            entryIndicator3DSize.Name = "entryIndicator3DSize";
            entryIndicator3DSize.Size = new Size(340, 20);
            entryIndicator3DSize.TabIndex = 5;

            group2DView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            group2DView.Controls.Add(table2DView);
            group2DView.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            group2DView.ForeColor = Properties.Settings.Default.TextColor;
            group2DView.Location = new Point(6, 6);
            group2DView.Name = "group2DView";
            group2DView.Size = new Size(470, 90);
            group2DView.TabIndex = 0;
            group2DView.TabStop = false;
            group2DView.Text = "2D View:";

            table2DView.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            table2DView.ColumnCount = 2;
            table2DView.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 112f));
            table2DView.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            table2DView.Controls.Add(Label2DIndicatorColor, 0, 0);
            table2DView.Controls.Add(Label2DIndicatorLineWidth, 0, 1);
            table2DView.Controls.Add(picture2DIndicatorColor, 1, 0);
            table2DView.Controls.Add(numeric2DIndicatorLineWidth, 1, 1);
            table2DView.Location = new Point(6, 19);
            table2DView.Name = "table2DView";
            table2DView.RowCount = 2;
            table2DView.RowStyles.Add(new RowStyle());
            table2DView.RowStyles.Add(new RowStyle());
            table2DView.Size = new Size(458, 52);
            table2DView.TabIndex = 0;

            Label2DIndicatorColor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Label2DIndicatorColor.AutoSize = true;
            Label2DIndicatorColor.Location = new Point(3, 3);
            Label2DIndicatorColor.Margin = new Padding(3);
            Label2DIndicatorColor.Name = "Label2DIndicatorColor";
            Label2DIndicatorColor.Size = new Size(106, 20);
            Label2DIndicatorColor.TabIndex = 0;
            Label2DIndicatorColor.Text = "Indicator Color:";
            Label2DIndicatorColor.TextAlign = ContentAlignment.MiddleLeft;

            Label2DIndicatorLineWidth.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Label2DIndicatorLineWidth.AutoSize = true;
            Label2DIndicatorLineWidth.Location = new Point(3, 26);
            Label2DIndicatorLineWidth.Margin = new Padding(3, 0, 3, 3);
            Label2DIndicatorLineWidth.Name = "Label2DIndicatorLineWidth";
            Label2DIndicatorLineWidth.Size = new Size(106, 23);
            Label2DIndicatorLineWidth.TabIndex = 1;
            Label2DIndicatorLineWidth.Text = "Indicator Line Width:";
            Label2DIndicatorLineWidth.TextAlign = ContentAlignment.MiddleLeft;

            picture2DIndicatorColor.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            picture2DIndicatorColor.BackColor = Color.White;
            picture2DIndicatorColor.BorderStyle = BorderStyle.FixedSingle;
            picture2DIndicatorColor.Location = new Point(115, 3);
            picture2DIndicatorColor.Name = "picture2DIndicatorColor";
            picture2DIndicatorColor.Size = new Size(340, 20);
            picture2DIndicatorColor.TabIndex = 2;
            picture2DIndicatorColor.TabStop = false;
            picture2DIndicatorColor.Click += pictureBoxColor_Click;

            numeric2DIndicatorLineWidth.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            numeric2DIndicatorLineWidth.BackColor = Properties.Settings.Default.BackgroundColor;
            numeric2DIndicatorLineWidth.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numeric2DIndicatorLineWidth.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            numeric2DIndicatorLineWidth.ForeColor = Properties.Settings.Default.TextColor;
            numeric2DIndicatorLineWidth.Location = new Point(115, 29);
            numeric2DIndicatorLineWidth.Maximum = new decimal(new int[4] { 10, 0, 0, 0 });
            numeric2DIndicatorLineWidth.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
            numeric2DIndicatorLineWidth.Name = "numeric2DIndicatorLineWidth";
            numeric2DIndicatorLineWidth.Size = new Size(340, 20);
            numeric2DIndicatorLineWidth.TabIndex = 3;
            numeric2DIndicatorLineWidth.Value = new decimal(new int[4] { 1, 0, 0, 0 });

            shapeDisplayPage.BackColor = Properties.Settings.Default.BackgroundColor;
            shapeDisplayPage.BorderStyle = BorderStyle.FixedSingle;
            shapeDisplayPage.Controls.Add(groupShapeDisplay);
            shapeDisplayPage.Controls.Add(groupShapeColor);
            shapeDisplayPage.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            shapeDisplayPage.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            shapeDisplayPage.ForeColor = Properties.Settings.Default.TextColor;
            shapeDisplayPage.Location = new Point(4, 58);
            shapeDisplayPage.Name = "shapeDisplayPage";
            shapeDisplayPage.Padding = new Padding(3);
            shapeDisplayPage.Size = new Size(484, 300);
            shapeDisplayPage.TabIndex = 11;
            shapeDisplayPage.Text = "Shape Display";

            groupShapeDisplay.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        }

        #endregion
    }
}
