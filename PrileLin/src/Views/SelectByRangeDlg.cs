/*
 * A dialog for editing a minimum and maximum easting, northing and level as text. The six-argument
 * constructor fills the six text boxes and keeps a copy of the same values in private fields, so
 * the Set Max/Min button can restore them after the user edits. The public properties read and
 * write the boxes directly: setters format with ApplicationSettings.Window.GetDecimalString and
 * getters parse with double.TryParse. A caller reads the properties after the dialog is closed by
 * its OK or Cancel button. The Chainage & Offset tab holds no controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrileLin.Controls;

namespace PrileLin.Views {
    public class SelectByRangeDlg : Form {
        private System.ComponentModel.IContainer components = null;
        private BELMETOTabControl rangeTab;
        private TabPage coordTab;
        private Label label6;
        private BELMETOTextBox minNBox;
        private Label label5;
        private BELMETOTextBox minLBox;
        private Label label4;
        private BELMETOTextBox maxEBox;
        private Label label3;
        private BELMETOTextBox maxLBox;
        private Label label2;
        private BELMETOTextBox maxNBox;
        private Label label1;
        private BELMETOTextBox minEBox;
        private TabPage CHOffset;
        private Panel panel1;
        private BELMETOButton boundsButton;
        private BELMETOButton OKButton;
        private BELMETOButton belmetoButton1;
        /// <summary>
        /// These six fields hold the bounds given to the six-argument constructor. With the
        /// parameterless constructor they stay 0, so the bounds button then resets every box to the
        /// formatted text of zero.
        /// </summary>
        private double oMinX = 0;
        private double oMinY = 0;
        private double oMinZ = 0;
        private double oMaxX = 0;
        private double oMaxY = 0;
        private double oMaxZ = 0;

        public SelectByRangeDlg() {
            InitializeComponent();
        }
        /// <summary>
        /// Make a new selectByRangeDlg with min/max values for easting, northing, elevation.
        /// </summary>
        /// <param name="MinE">Minimum Easting</param>
        /// <param name="MinN">Minimum Northing</param>
        /// <param name="MinL">Minimum Level</param>
        /// <param name="MaxE">Maximum Easting</param>
        /// <param name="MaxN">Maximum Northing</param>
        /// <param name="MaxL">Maximum Level</param>
        public SelectByRangeDlg(double MinE, double MinN, double MinL, double MaxE, double MaxN, double MaxL) {
            InitializeComponent();
            // The setters write into text boxes that InitializeComponent creates, so it must run
            // before any of these assignments.
            MinEasting = MinE;
            MinNorthing = MinN;
            MinLevel = MinL;
            MaxEasting = MaxE;
            MaxNorthing = MaxN;
            MaxLevel = MaxL;
            oMinX = MinE;
            oMinY = MinN;
            oMinZ = MinL;
            oMaxX = MaxE;
            oMaxY = MaxN;
            oMaxZ = MaxL;
        }
        public double MinEasting {
            get {
                double result = 0;
                // When parsing fails, result stays 0, so empty or non-numeric text such as "abc"
                // reads back as 0 and can't be told apart from a typed zero. Parsing uses the
                // current culture, as GetDecimalString's output presumably must.
                double.TryParse(minEBox.Text, out result);
                return result;
            }
            set {
                minEBox.Text = ApplicationSettings.Window.GetDecimalString(value);
            }
        }
        public double MinNorthing {
            get {
                double result = 0;
                double.TryParse(minNBox.Text, out result);
                return result;
            }
            set {
                minNBox.Text = ApplicationSettings.Window.GetDecimalString(value);
            }
        }
        public double MinLevel {
            get {
                double result = 0;
                double.TryParse(minLBox.Text, out result);
                return result;
            }
            set {
                minLBox.Text = ApplicationSettings.Window.GetDecimalString(value);
            }
        }
        public double MaxEasting {
            get {
                double result = 0;
                double.TryParse(maxEBox.Text, out result);
                return result;
            }
            set {
                maxEBox.Text = ApplicationSettings.Window.GetDecimalString(value);
            }
        }
        public double MaxNorthing {
            get {
                double result = 0;
                double.TryParse(maxNBox.Text, out result);
                return result;
            }
            set {
                maxNBox.Text = ApplicationSettings.Window.GetDecimalString(value);
            }
        }
        public double MaxLevel {
            get {
                double result = 0;
                double.TryParse(maxLBox.Text, out result);
                return result;
            }
            set {
                maxLBox.Text = ApplicationSettings.Window.GetDecimalString(value);
            }
        }

        /// <summary>
        /// Overwrites all six boxes with the constructor's saved values and discards whatever the
        /// user typed, giving the same text the property setters produced at construction.
        /// </summary>
        private void boundsButton_Click(object sender, EventArgs e) {
            minEBox.Text = ApplicationSettings.Window.GetDecimalString(oMinX);
            minNBox.Text = ApplicationSettings.Window.GetDecimalString(oMinY);
            minLBox.Text = ApplicationSettings.Window.GetDecimalString(oMinZ);
            maxEBox.Text = ApplicationSettings.Window.GetDecimalString(oMaxX);
            maxNBox.Text = ApplicationSettings.Window.GetDecimalString(oMaxY);
            maxLBox.Text = ApplicationSettings.Window.GetDecimalString(oMaxZ);
        }

        /// <summary>
        /// Frees the components container only on an explicit dispose and when it exists, then lets
        /// Form release the window and child controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the control tree: panel1 holds the tab control and the OK and Cancel buttons, and
        /// the coordinate boxes sit on the first tab. Layout is suspended while children are added
        /// and resumed at the end. The two buttons' DialogResult values close the form with OK or
        /// Cancel, and ControlBox is false, so the title bar has no close button.
        /// </summary>
        private void InitializeComponent() {
            this.panel1 = new Panel();
            this.rangeTab = new BELMETOTabControl();
            this.coordTab = new TabPage();
            this.label6 = new Label();
            this.minNBox = new BELMETOTextBox();
            this.label5 = new Label();
            this.minLBox = new BELMETOTextBox();
            this.label4 = new Label();
            this.maxEBox = new BELMETOTextBox();
            this.label3 = new Label();
            this.maxLBox = new BELMETOTextBox();
            this.label2 = new Label();
            this.maxNBox = new BELMETOTextBox();
            this.label1 = new Label();
            this.minEBox = new BELMETOTextBox();
            this.CHOffset = new TabPage();
            this.belmetoButton1 = new BELMETOButton();
            this.OKButton = new BELMETOButton();
            this.boundsButton = new BELMETOButton();
            this.panel1.SuspendLayout();
            this.rangeTab.SuspendLayout();
            this.coordTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = Color.FromArgb(59, 68, 83);
            this.panel1.Controls.Add(this.rangeTab);
            this.panel1.Controls.Add(this.belmetoButton1);
            this.panel1.Controls.Add(this.OKButton);
            this.panel1.Location = new Point(4, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(484, 195);
            this.panel1.TabIndex = 0;
            // 
            // rangeTab
            // 
            this.rangeTab.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.rangeTab.Controls.Add(this.coordTab);
            this.rangeTab.Controls.Add(this.CHOffset);
            this.rangeTab.Location = new Point(0, 0);
            this.rangeTab.Name = "rangeTab";
            this.rangeTab.SelectedIndex = 0;
            this.rangeTab.Size = new Size(481, 159);
            this.rangeTab.TabIndex = 2;
            // 
            // coordTab
            // 
            this.coordTab.BackColor = Color.FromArgb(59, 68, 83);
            this.coordTab.BorderStyle = BorderStyle.FixedSingle;
            this.coordTab.Controls.Add(this.boundsButton);
            this.coordTab.Controls.Add(this.label6);
            this.coordTab.Controls.Add(this.minNBox);
            this.coordTab.Controls.Add(this.label5);
            this.coordTab.Controls.Add(this.minLBox);
            this.coordTab.Controls.Add(this.label4);
            this.coordTab.Controls.Add(this.maxEBox);
            this.coordTab.Controls.Add(this.label3);
            this.coordTab.Controls.Add(this.maxLBox);
            this.coordTab.Controls.Add(this.label2);
            this.coordTab.Controls.Add(this.maxNBox);
            this.coordTab.Controls.Add(this.label1);
            this.coordTab.Controls.Add(this.minEBox);
            this.coordTab.Location = new Point(4, 25);
            this.coordTab.Name = "coordTab";
            this.coordTab.Padding = new Padding(3);
            this.coordTab.Size = new Size(473, 130);
            this.coordTab.TabIndex = 0;
            this.coordTab.Text = "Coordinates";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = Color.White;
            this.label6.Location = new Point(15, 57);
            this.label6.Name = "label6";
            this.label6.Size = new Size(53, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Min North";
            // 
            // minNBox
            // 
            this.minNBox.BackColor = Color.White;
            this.minNBox.Cursor = Cursors.IBeam;
            this.minNBox.Location = new Point(69, 57);
            this.minNBox.Name = "minNBox";
            this.minNBox.Size = new Size(103, 22);
            this.minNBox.TabIndex = 2;
            this.minNBox.Text = "0.000";
            this.minNBox.TextAlign = HorizontalAlignment.Left;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(15, 95);
            this.label5.Name = "label5";
            this.label5.Size = new Size(53, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Min Level";
            // 
            // minLBox
            // 
            this.minLBox.BackColor = Color.White;
            this.minLBox.Cursor = Cursors.IBeam;
            this.minLBox.Location = new Point(69, 95);
            this.minLBox.Name = "minLBox";
            this.minLBox.Size = new Size(103, 22);
            this.minLBox.TabIndex = 3;
            this.minLBox.Text = "0.000";
            this.minLBox.TextAlign = HorizontalAlignment.Left;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = Color.White;
            this.label4.Location = new Point(193, 23);
            this.label4.Name = "label4";
            this.label4.Size = new Size(51, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Max East";
            // 
            // maxEBox
            // 
            this.maxEBox.BackColor = Color.White;
            this.maxEBox.Cursor = Cursors.IBeam;
            this.maxEBox.Location = new Point(250, 23);
            this.maxEBox.Name = "maxEBox";
            this.maxEBox.Size = new Size(103, 22);
            this.maxEBox.TabIndex = 4;
            this.maxEBox.Text = "0.000";
            this.maxEBox.TextAlign = HorizontalAlignment.Left;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(193, 95);
            this.label3.Name = "label3";
            this.label3.Size = new Size(56, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Max Level";
            // 
            // maxLBox
            // 
            this.maxLBox.BackColor = Color.White;
            this.maxLBox.Cursor = Cursors.IBeam;
            this.maxLBox.Location = new Point(250, 95);
            this.maxLBox.Name = "maxLBox";
            this.maxLBox.Size = new Size(103, 22);
            this.maxLBox.TabIndex = 6;
            this.maxLBox.Text = "0.000";
            this.maxLBox.TextAlign = HorizontalAlignment.Left;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(193, 59);
            this.label2.Name = "label2";
            this.label2.Size = new Size(56, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Max North";
            // 
            // maxNBox
            // 
            this.maxNBox.BackColor = Color.White;
            this.maxNBox.Cursor = Cursors.IBeam;
            this.maxNBox.Location = new Point(250, 59);
            this.maxNBox.Name = "maxNBox";
            this.maxNBox.Size = new Size(103, 22);
            this.maxNBox.TabIndex = 5;
            this.maxNBox.Text = "0.000";
            this.maxNBox.TextAlign = HorizontalAlignment.Left;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(15, 23);
            this.label1.Name = "label1";
            this.label1.Size = new Size(48, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Min East";
            // 
            // minEBox
            // 
            this.minEBox.BackColor = Color.White;
            this.minEBox.Cursor = Cursors.IBeam;
            this.minEBox.Location = new Point(69, 23);
            this.minEBox.Name = "minEBox";
            this.minEBox.Size = new Size(103, 22);
            this.minEBox.TabIndex = 0;
            this.minEBox.Text = "0.000";
            this.minEBox.TextAlign = HorizontalAlignment.Left;
            // 
            // CHOffset
            // 
            this.CHOffset.BackColor = Color.FromArgb(59, 68, 83);
            this.CHOffset.Location = new Point(4, 25);
            this.CHOffset.Name = "CHOffset";
            this.CHOffset.Padding = new Padding(3);
            this.CHOffset.Size = new Size(473, 130);
            this.CHOffset.TabIndex = 1;
            this.CHOffset.Text = "Chainage & Offset";
            // 
            // belmetoButton1
            // 
            this.belmetoButton1.DialogResult = DialogResult.Cancel;
            this.belmetoButton1.Location = new Point(254, 165);
            this.belmetoButton1.Name = "belmetoButton1";
            this.belmetoButton1.Size = new Size(75, 23);
            this.belmetoButton1.TabIndex = 1;
            this.belmetoButton1.Text = "Cancel";
            this.belmetoButton1.UseVisualStyleBackColor = true;
            // 
            // OKButton
            // 
            this.OKButton.DialogResult = DialogResult.OK;
            this.OKButton.Location = new Point(161, 165);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new Size(75, 23);
            this.OKButton.TabIndex = 0;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            // 
            // boundsButton
            // 
            this.boundsButton.Location = new Point(373, 23);
            this.boundsButton.Name = "boundsButton";
            this.boundsButton.Size = new Size(75, 23);
            this.boundsButton.TabIndex = 12;
            this.boundsButton.Text = "Set Max/Min";
            this.boundsButton.UseVisualStyleBackColor = true;
            this.boundsButton.Click += new EventHandler(this.boundsButton_Click);
            // 
            // SelectByRangeDlg
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(31, 41, 51);
            this.ClientSize = new Size(489, 204);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Name = "SelectByRangeDlg";
            this.Text = "Select By Range";
            this.panel1.ResumeLayout(false);
            this.rangeTab.ResumeLayout(false);
            this.coordTab.ResumeLayout(false);
            this.coordTab.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
