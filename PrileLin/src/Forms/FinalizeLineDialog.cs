/*
 * Asks how a finished line should end and which line feature code it uses. The constructor sets
 * the captions, fills the code combo and the recent list from ApplicationSettings.Feature, and
 * seeds the ending controls from ApplicationSettings.Line. A code can be chosen by picking it in
 * the combo, by typing it and leaving the combo, or by clicking a recent entry. All three routes
 * end in comboCode_SelectedIndexChanged, which writes the feature settings and redraws the preview
 * line in a point cloud view. The Accept, Cancel and exit buttons set the public result fields and
 * close the form.
 */
using PrileLin.Controls;
using PrileLin.Views;
using View = PrileLin.Views.View;
using BELMETO.Models;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PrileLin.Forms {
    /// <summary>
    /// Shown when a traced line is finished. Callers read Cancelled, Exit, StartNew and IsPoly
    /// after it closes. A code choice is written straight to ApplicationSettings.Feature as the
    /// selection changes, so it stays in effect even when the dialog is cancelled.
    /// </summary>
    public class FinalizeLineDialog : Form {
        private System.ComponentModel.IContainer components;
        private BELMETOButton buttonCancel;
        private BELMETOButton buttonAccept;
        private RadioButton radioClosePoly;
        private RadioButton radioFinish;
        private BELMETOCheckBox checkStartLine;
        private GroupBox groupLineStyle;
        private BELMETOComboBox comboCode;
        private Label labelCode;
        private GroupBox groupLineEnding;
        private Label labelRecents;
        private BELMETOListBox listboxRecentFeatures;
        private BELMETOButton buttonExitMode;

        /// <summary>
        /// StartNew and IsPoly are only set by Accept. Otherwise they keep their default of false.
        /// </summary>
        public bool StartNew { get; set; }
        public bool IsPoly { get; set; }

        /// <summary>
        /// Only the exit-mode button sets Exit. Cancelled starts true, so any close other than
        /// Accept reports cancelled, including Escape through CancelButton.
        /// </summary>
        public bool Exit = false;
        public bool Cancelled = true;

        /// <summary>
        /// Null while SetupLineFeature runs. The handlers act on it only when it is an
        /// IPointCloudView.
        /// </summary>
        private View currentView;

        public FinalizeLineDialog(View currentView) {
            InitializeComponent();
            // With no control box there is no title-bar close, so the form closes through its
            // buttons, or through Enter and Escape via AcceptButton and CancelButton.
            ControlBox = false;
            SetupText();
            // This runs before currentView is assigned, so preselecting a feature here updates the
            // settings but skips the view redraw.
            SetupLineFeature();

            this.currentView = currentView;
            // The saved line settings only seed the controls. Accept copies them into StartNew and
            // IsPoly, and they are never written back here.
            radioClosePoly.Checked = ApplicationSettings.Line.IsPoly;
            radioFinish.Checked = !ApplicationSettings.Line.IsPoly;
            checkStartLine.Checked = ApplicationSettings.Line.StartNew;
        }

        /// <summary>
        /// Replaces the designer's English captions with strings looked up by key in
        /// Program.Language. The trailing colons are added here.
        /// </summary>
        private void SetupText() {
            Text = Program.Language["LD_0001"];
            groupLineStyle.Text = Program.Language["LD_0002"] + ":";
            labelCode.Text = Program.Language["CO_CODE"] + ":";
            labelRecents.Text = Program.Language["LD_0003"] + ":";
            groupLineEnding.Text = Program.Language["LD_0004"] + ":";
            radioFinish.Text = Program.Language["LD_0005"];
            radioClosePoly.Text = Program.Language["LD_0006"];
            checkStartLine.Text = Program.Language["LD_0007"];
            buttonExitMode.Text = Program.Language["MD_EXIT"];
            buttonAccept.Text = Program.Language["MB_ACCEPT"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        private void SetupLineFeature() {
            // Clearing first leaves the combo holding only the current line features.
            comboCode.Items.Clear();
            foreach (LineFeature lineFeature in ApplicationSettings.Feature.LineFeatures) {
                comboCode.Items.Add(lineFeature);
            }
            // The last feature is only preselected if it is still among the line features.
            // Otherwise the combo starts with no selection.
            if (ApplicationSettings.Feature.LastLineFeature != null && ApplicationSettings.Feature.LineFeatures.Contains(ApplicationSettings.Feature.LastLineFeature)) {
                comboCode.SelectedItem = ApplicationSettings.Feature.LastLineFeature;
            }

            // This also removes the placeholder entries added at design time.
            listboxRecentFeatures.Items.Clear();
            foreach (LineFeature lineFeature in ApplicationSettings.Feature.RecentLineFeatures) {
                listboxRecentFeatures.Items.Add(lineFeature);
            }
            // With no selection, the recent list's handler returns without change, so opening the
            // dialog applies no recent feature.
            listboxRecentFeatures.SelectedIndex = -1;
        }

        /// <summary>
        /// The control values are copied only here, so changing the controls and then cancelling
        /// leaves StartNew and IsPoly as they were.
        /// </summary>
        private void buttonAccept_Click(object sender, EventArgs e) {
            StartNew = checkStartLine.Checked;
            IsPoly = radioClosePoly.Checked;
            Cancelled = false;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e) {
            Cancelled = true;
            Close();
        }

        private void comboCode_SelectedIndexChanged(object sender, EventArgs e) {
            // An index of -1, for example typed text that matches no item, leaves the feature
            // settings as they are.
            if (comboCode.SelectedIndex != -1) {
                // This is an exact type match. Any other item clears the current feature and falls
                // back to a width of 0.2, while leaving LastLineFeature unchanged.
                if (comboCode.SelectedItem.GetType() == typeof(LineFeature)) {
                    var feature = comboCode.SelectedItem as LineFeature;
                    ApplicationSettings.Feature.CurrentLineFeature = feature;
                    ApplicationSettings.Feature.LastLineFeature = feature;
                    // Example: picking a feature whose Width is 0.5 sets CurrentLineWidth to 0.5.
                    ApplicationSettings.Feature.CurrentLineWidth = feature.Width;
                }
                else {
                    ApplicationSettings.Feature.CurrentLineFeature = null;
                    ApplicationSettings.Feature.CurrentLineWidth = 0.2;
                }
            }
            // The redraw runs even with no selection, so the preview matches the current settings.
            // Focus then returns to the scene.
            if (currentView is IPointCloudView view) {
                view.RedrawTempLine();
                // The null-conditional skips the focus call when the view returns no scene.
                view.GetCurrentScene()?.Focus();
            }
        }

        private void comboCode_Leave(object sender, EventArgs e) {
            // Typed text is matched by ToString against all line features, and the match is added
            // to the combo if it is not already there. If nothing matches, the text is kept and
            // nothing is selected.
            if (comboCode.SelectedItem == null) {
                if (comboCode.Text != "") {
                    foreach (LineFeature feature in ApplicationSettings.Feature.LineFeatures) {
                        // The comparison is ordinal and case-sensitive, and the first match in
                        // LineFeatures wins.
                        if (feature.ToString() == comboCode.Text) {
                            if (comboCode.Items.Contains(feature)) {
                                comboCode.SelectedItem = feature;
                                break;
                            }
                            // The match is added before it is selected because the combo can only
                            // select an item it holds.
                            comboCode.Items.Add(feature);
                            comboCode.SelectedItem = feature;
                            break;
                        }
                    }
                }
                else if (ApplicationSettings.Feature.LastLineFeature != null && comboCode.Items.Contains(ApplicationSettings.Feature.LastLineFeature)) {
                    // With empty text, the last feature is restored if the combo holds it.
                    // Otherwise the first item is chosen, so leaving an empty, non-empty list
                    // reselects something.
                    comboCode.SelectedItem = ApplicationSettings.Feature.LastLineFeature;
                }
                else if (comboCode.Items.Count > 0) {
                    comboCode.SelectedItem = comboCode.Items[0];
                }
                else {
                    comboCode.Text = "";
                }
            }
            else {
                // Resets any edited text back to the selected item's display string, so a partial
                // edit does not stay visible.
                comboCode.Text = comboCode.SelectedItem.ToString();
            }
            (currentView as IPointCloudView)?.GetCurrentScene()?.Focus();
        }

        private void comboCode_KeyDown(object sender, KeyEventArgs e) {
            // Any key closes the drop-down, whatever key it is.
            comboCode.DroppedDown = false;
        }

        private void listboxRecentFeatures_SelectedIndexChanged(object sender, EventArgs e) {
            if (listboxRecentFeatures.SelectedIndex != -1) {
                // A selected index with a null item is ignored.
                if (listboxRecentFeatures.SelectedItem == null) {
                    return;
                }

                var feature = listboxRecentFeatures.SelectedItem as LineFeature;
                // A recent entry is only applied if the combo also holds it. Selecting it through
                // the combo goes through comboCode_SelectedIndexChanged, which updates the
                // settings.
                if (comboCode.Items.Contains(feature)) {
                    // Setting SelectedItem fires comboCode_SelectedIndexChanged, so the settings
                    // update and the redraw both happen there.
                    comboCode.SelectedItem = feature;
                }
            }
        }

        private void buttonExitMode_Click(object sender, EventArgs e) {
            // Cancelled stays true, so an exit also reads as cancelled.
            Exit = true;
            // Closing with Exit set tells the caller to leave the mode, not just this line.
            Close();
        }

        protected override void Dispose(bool disposing) {
            // The components container is disposed only when disposing is true and it exists.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The colors are bound to Properties.Settings.Default with
        /// OnPropertyChanged, so they follow setting changes while the dialog is open. The English
        /// texts set here are overwritten by SetupText in the constructor.
        /// </summary>
        private void InitializeComponent() {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FinalizeLineDialog));
            buttonCancel = new BELMETOButton();
            buttonAccept = new BELMETOButton();
            checkStartLine = new BELMETOCheckBox();
            radioClosePoly = new RadioButton();
            radioFinish = new RadioButton();
            groupLineStyle = new GroupBox();
            labelRecents = new Label();
            listboxRecentFeatures = new BELMETOListBox();
            comboCode = new BELMETOComboBox();
            labelCode = new Label();
            groupLineEnding = new GroupBox();
            buttonExitMode = new BELMETOButton();
            groupLineStyle.SuspendLayout();
            groupLineEnding.SuspendLayout();
            SuspendLayout();

            buttonCancel.Anchor = AnchorStyles.Bottom;
            buttonCancel.BackColor = Color.WhiteSmoke;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Popup;
            buttonCancel.Location = new Point(123, 361);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(96, 24);
            buttonCancel.TabIndex = 0;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = false;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);

            buttonAccept.Anchor = AnchorStyles.Bottom;
            buttonAccept.BackColor = Color.WhiteSmoke;
            buttonAccept.FlatStyle = FlatStyle.Popup;
            buttonAccept.Location = new Point(11, 361);
            buttonAccept.Name = "buttonAccept";
            buttonAccept.Size = new Size(96, 24);
            buttonAccept.TabIndex = 1;
            buttonAccept.Text = "Accept";
            buttonAccept.UseVisualStyleBackColor = false;
            buttonAccept.Click += new EventHandler(buttonAccept_Click);

            checkStartLine.BackColor = Color.FromArgb(191, 191, 191);
            checkStartLine.Checked = false;
            checkStartLine.Location = new Point(15, 75);
            checkStartLine.Name = "checkStartLine";
            checkStartLine.Size = new Size(90, 17);
            checkStartLine.TabIndex = 3;
            checkStartLine.Text = "Start new line";
            checkStartLine.UseVisualStyleBackColor = true;

            radioClosePoly.AutoSize = true;
            radioClosePoly.Location = new Point(15, 45);
            radioClosePoly.Name = "radioClosePoly";
            radioClosePoly.Size = new Size(183, 17);
            radioClosePoly.TabIndex = 2;
            radioClosePoly.TabStop = true;
            radioClosePoly.Text = "Finish and Close Polygon (Key: C)";
            radioClosePoly.UseVisualStyleBackColor = true;

            radioFinish.AutoSize = true;
            radioFinish.Checked = true;
            radioFinish.Location = new Point(15, 25);
            radioFinish.Name = "radioFinish";
            radioFinish.Size = new Size(110, 17);
            radioFinish.TabIndex = 0;
            radioFinish.TabStop = true;
            radioFinish.Text = "Finish (Key: Enter)";
            radioFinish.UseVisualStyleBackColor = true;

            groupLineStyle.Controls.Add(labelRecents);
            groupLineStyle.Controls.Add(listboxRecentFeatures);
            groupLineStyle.Controls.Add(comboCode);
            groupLineStyle.Controls.Add(labelCode);
            groupLineStyle.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupLineStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            groupLineStyle.ForeColor = Properties.Settings.Default.TextColor;
            groupLineStyle.Location = new Point(12, 12);
            groupLineStyle.Name = "groupLineStyle";
            groupLineStyle.Size = new Size(208, 204);
            groupLineStyle.TabIndex = 3;
            groupLineStyle.TabStop = false;
            groupLineStyle.Text = "Line Style:";

            labelRecents.AutoSize = true;
            labelRecents.Location = new Point(15, 55);
            labelRecents.Name = "labelRecents";
            labelRecents.Size = new Size(50, 13);
            labelRecents.TabIndex = 3;
            labelRecents.Text = "Recents:";

            listboxRecentFeatures.BackColor = Properties.Settings.Default.BackgroundColor;
            listboxRecentFeatures.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            listboxRecentFeatures.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            listboxRecentFeatures.DrawMode = DrawMode.OwnerDrawVariable;
            listboxRecentFeatures.ForeColor = Properties.Settings.Default.TextColor;
            listboxRecentFeatures.FormattingEnabled = true;
            listboxRecentFeatures.ItemHeight = 22;
            listboxRecentFeatures.Items.AddRange(new object[] { "Line1", "Line2", "Line3", "Line4", "Line5" });
            listboxRecentFeatures.Location = new Point(14, 71);
            listboxRecentFeatures.Name = "listboxRecentFeatures";
            listboxRecentFeatures.Size = new Size(183, 118);
            listboxRecentFeatures.TabIndex = 2;
            listboxRecentFeatures.SelectedIndexChanged += new EventHandler(listboxRecentFeatures_SelectedIndexChanged);

            comboCode.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            comboCode.AutoCompleteSource = AutoCompleteSource.ListItems;
            comboCode.BackColor = Properties.Settings.Default.BackgroundColor;
            comboCode.DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            comboCode.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            comboCode.DrawMode = DrawMode.OwnerDrawFixed;
            comboCode.FlatStyle = FlatStyle.Flat;
            comboCode.ForeColor = Properties.Settings.Default.TextColor;
            comboCode.FormattingEnabled = true;
            comboCode.Location = new Point(56, 22);
            comboCode.Name = "comboCode";
            comboCode.Size = new Size(141, 21);
            comboCode.TabIndex = 1;
            comboCode.SelectedIndexChanged += new EventHandler(comboCode_SelectedIndexChanged);
            comboCode.KeyDown += new KeyEventHandler(comboCode_KeyDown);
            comboCode.Leave += new EventHandler(comboCode_Leave);

            labelCode.AutoSize = true;
            labelCode.Location = new Point(15, 25);
            labelCode.Name = "labelCode";
            labelCode.Size = new Size(35, 13);
            labelCode.TabIndex = 0;
            labelCode.Text = "Code:";

            groupLineEnding.Controls.Add(checkStartLine);
            groupLineEnding.Controls.Add(radioFinish);
            groupLineEnding.Controls.Add(radioClosePoly);
            groupLineEnding.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            groupLineEnding.ForeColor = Properties.Settings.Default.TextColor;
            groupLineEnding.Location = new Point(11, 222);
            groupLineEnding.Name = "groupLineEnding";
            groupLineEnding.Size = new Size(209, 100);
            groupLineEnding.TabIndex = 4;
            groupLineEnding.TabStop = false;
            groupLineEnding.Text = "Line Ending:";

            buttonExitMode.Location = new Point(11, 328);
            buttonExitMode.Name = "buttonExitMode";
            buttonExitMode.Size = new Size(208, 23);
            buttonExitMode.TabIndex = 5;
            buttonExitMode.Text = "Exit Mode";
            buttonExitMode.UseVisualStyleBackColor = true;
            buttonExitMode.Click += new EventHandler(buttonExitMode_Click);

            AcceptButton = buttonAccept;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Properties.Settings.Default.BackgroundColor;
            CancelButton = buttonCancel;
            ClientSize = new Size(232, 397);
            Controls.Add(buttonExitMode);
            Controls.Add(groupLineEnding);
            Controls.Add(groupLineStyle);
            Controls.Add(buttonAccept);
            Controls.Add(buttonCancel);
            DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "FinalizeLineDialog";
            SizeGripStyle = SizeGripStyle.Hide;
            Text = "Line Creation";
            groupLineStyle.ResumeLayout(false);
            groupLineStyle.PerformLayout();
            groupLineEnding.ResumeLayout(false);
            groupLineEnding.PerformLayout();
            ResumeLayout(false);
        }
    }
}
