/*
 * Lets the user pick an alignment and build an ascending chainage list with no exact duplicates.
 * The constructor sorts a copy of the given chainages. The add, range, remove and clear handlers
 * edit that private list, then FillList redraws the ListBox from it, so list rows and list entries
 * share indices. Picking a name loads that name's .nst file into Alignment and resets the range
 * boxes to its ends. OK refuses a null Alignment, then copies the list and compares it with the
 * initial copies to set the update flags.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Views;
using BELMETO.Models;

namespace PrileLin.Forms
{
    /// <summary>
    /// Chooses the alignment and the chainages at which the point-cloud view cuts its batch of
    /// sections. The alignments are the names under the project's "Alignment Strings" folder; a
    /// newly chosen one is loaded from "&lt;name&gt;\&lt;name&gt;.nst" there. Chainages are added one by one
    /// or as a range at an interval. After OK the caller reads UpdateAlignment and Alignment,
    /// UpdateChainages and Chainages (ascending), and String, the alignment's name.
    /// </summary>
    public class TakeSections : Form
    {
        private Label labelAlignment;
        private ComboBox comboAlignment;
        private Label labelPoints;
        private GroupBox groupRange;
        private Label labelStart;
        private Label labelEnd;
        private Label labelInterval;
        private TextBox entryStart;
        private TextBox entryEnd;
        private TextBox entryInterval;
        private BELMETOButton buttonGenerate;
        private GroupBox groupChainages;
        private TextBox entryChainage;
        private BELMETOButton buttonAdd;
        private ListBox listChainages;
        private BELMETOButton buttonRemove;
        private BELMETOButton buttonClear;
        private BELMETOButton buttonOk;
        private BELMETOButton buttonCancel;

        /// <summary>
        /// Sorted copy of the chainages given, left untouched so OK can compare the edited list
        /// against it.
        /// </summary>
        private readonly List<double> initialChainages;
        /// <summary>
        /// Working list, kept ascending and without exact duplicates by AddChainage; the ListBox
        /// shows it row for row.
        /// </summary>
        private readonly List<double> chainages;
        private readonly Alignment initialAlignment;
        /// <summary>
        /// Set by any pick in the combo; OK needs it to report a new alignment.
        /// </summary>
        private bool alignmentChosen;

        /// <summary>True when another alignment was chosen; Alignment then holds it, loaded.</summary>
        public bool UpdateAlignment { get; private set; }
        /// <summary>True when the chainage list differs from the one given.</summary>
        public bool UpdateChainages { get; private set; }
        public Alignment Alignment { get; private set; }
        public List<double> Chainages { get; private set; }
        /// <summary>The name of the alignment the sections are taken on.</summary>
        public string String { get; private set; }

        /// <param name="view">The view that takes the sections.</param>
        /// <param name="alignments">Alignment names offered.</param>
        /// <param name="alignment">The current alignment.</param>
        /// <param name="chainages">Chainages of the sections already taken.</param>
        /// <param name="numPoints">Points in the cloud the sections are cut from.</param>
        public TakeSections(PointCloudView view, List<string> alignments, Alignment alignment, List<double> chainages, long numPoints)
        {
            InitializeComponent();
            SetupText();

            initialAlignment = alignment;
            Alignment = alignment;
            String = alignment?.StringName ?? "";
            // Sorted here so that the SequenceEqual in OK compares two ascending lists.
            initialChainages = chainages.OrderBy(ch => ch).ToList();
            // A second copy, so edits never reach initialChainages.
            this.chainages = initialChainages.ToList();

            comboAlignment.Items.AddRange(alignments.Cast<object>().ToArray());
            if (alignment != null && alignments.Contains(alignment.StringName))
            {
                comboAlignment.SelectedItem = alignment.StringName;
            }
            // Subscribed only after the preselection above, so setting SelectedItem does not
            // trigger a load or clear Alignment.
            comboAlignment.SelectedIndexChanged += comboAlignment_SelectedIndexChanged;

            // N0 formats with the current culture's group separator, for example 1234567 as
            // "1,234,567" under en-US.
            labelPoints.Text = "Points: " + numPoints.ToString("N0");
            SetRangeFromAlignment(alignment);
            FillList();
        }

        private void SetupText()
        {
            // Runs after InitializeComponent and overwrites the designer captions, some with
            // entries from Program.Language.
            Text = Program.Language["MW_0047"];
            labelAlignment.Text = "Alignment:";
            groupRange.Text = Program.Language["CO_CHAINAGES"];
            labelStart.Text = "Start:";
            labelEnd.Text = "End:";
            labelInterval.Text = "Interval:";
            buttonGenerate.Text = "Add Range";
            groupChainages.Text = Program.Language["CO_CHAINAGE"];
            buttonAdd.Text = "Add";
            buttonRemove.Text = "Remove";
            buttonClear.Text = Program.Language["MB_CLEAR"];
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        /// <summary>The range starts as the alignment's first and last horizontal chainages.</summary>
        private void SetRangeFromAlignment(Alignment alignment)
        {
            // With no alignment or no horizontal elements, the start and end boxes keep their
            // current text.
            var elements = alignment?.Horizontal?.Elements;
            if (elements == null || elements.Count <= 0)
            {
                return;
            }
            entryStart.Text = ApplicationSettings.Window.GetDecimalString(elements.First().Chainage);
            entryEnd.Text = ApplicationSettings.Window.GetDecimalString(elements.Last().Chainage);
        }

        private void FillList()
        {
            listChainages.BeginUpdate();
            // A full redraw keeps each row's index equal to its index in chainages, which the
            // remove handler relies on.
            listChainages.Items.Clear();
            foreach (double ch in chainages)
            {
                listChainages.Items.Add(ApplicationSettings.Window.GetDecimalString(ch));
            }
            listChainages.EndUpdate();
        }

        private void AddChainage(double ch)
        {
            // Exact double equality: 100 and 100.0000001 are both kept.
            if (!chainages.Contains(ch))
            {
                chainages.Add(ch);
                // Sorting after each insert keeps the list ascending.
                chainages.Sort();
            }
        }

        private bool TryRead(TextBox entry, out double value)
        {
            // Parses with the current culture. On failure the box is reported and focused, and the
            // caller stops.
            if (double.TryParse(entry.Text, out value))
            {
                return true;
            }
            BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entry.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            entry.Focus();
            return false;
        }

        private void comboAlignment_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = comboAlignment.SelectedItem as string;
            if (name == null)
            {
                return;
            }

            // Alignment is cleared before loading, so a missing or unreadable file leaves it null
            // and OK refuses to close.
            alignmentChosen = true;
            Alignment = null;
            String = name;

            // With a null ProjectPath the path is relative ("Alignment Strings\name\name.nst") and
            // resolves against the current directory.
            string path = Path.Combine(ApplicationSettings.Window.ProjectPath ?? "", "Alignment Strings", name, name + ".nst");
            if (!File.Exists(path))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0024"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Loaded into a fresh object that is assigned only after LoadNST returns. An
                // exception therefore leaves Alignment null and the range boxes unchanged.
                Alignment alignment = new Alignment();
                alignment.LoadNST(path);
                Alignment = alignment;
                SetRangeFromAlignment(alignment);
            }
            catch
            {
                BELMETOMessageBox.Show(Program.Language["MB_0024"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Adds start, start + interval, ... up to end; the end itself is added when the interval
        /// reaches it to within a millimetre. For example 100 to 125 at 10 adds 100, 110, 120.
        /// </summary>
        private void buttonGenerate_Click(object sender, EventArgs e)
        {
            // Short-circuiting stops at the first box that fails, so only one message is shown.
            if (!TryRead(entryStart, out double start) || !TryRead(entryEnd, out double end) || !TryRead(entryInterval, out double interval))
            {
                return;
            }
            // The count below divides by the interval, so only positive values go on.
            if (interval <= 0)
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, entryInterval.Text), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Swapping makes 125 to 100 give the same chainages as 100 to 125.
            if (end < start)
            {
                double temp = start;
                start = end;
                end = temp;
            }

            // The tolerance is 0.001 of an interval. Example: (125 - 100) / 10 = 2.5, plus 0.001
            // is 2.501, floored to 2, so i runs 0 to 2 and adds 100, 110 and 120. For 100 to 130,
            // a quotient just under 3 still floors to 3, so 130 is included.
            int count = (int)Math.Floor((end - start) / interval + 0.001);
            for (int i = 0; i <= count; i++)
            {
                // Rounding to 6 decimals removes drift such as 110.00000000000001, so the value
                // equals a typed 110 in AddChainage's exact comparison.
                AddChainage(Math.Round(start + i * interval, 6));
            }
            FillList();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (!TryRead(entryChainage, out double ch))
            {
                return;
            }
            AddChainage(ch);
            FillList();
            // Selecting the text and refocusing lets the next chainage be typed at once.
            entryChainage.SelectAll();
            entryChainage.Focus();
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // The list shows the chainages in the same order as the field holds them.
            foreach (int index in listChainages.SelectedIndices.Cast<int>().OrderByDescending(i => i))
            {
                // Indices run highest first, so each RemoveAt leaves the lower indices still to
                // remove in place. In ascending order, removing index 2 and then index 5 would
                // delete the entry that was at 6.
                chainages.RemoveAt(index);
            }
            FillList();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            chainages.Clear();
            FillList();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Null when no alignment was given or the last pick failed to load.
            if (Alignment == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0063"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // True only after a successful pick. Each load makes a new object, so picking the
            // initial name again still counts as a change.
            UpdateAlignment = alignmentChosen && !ReferenceEquals(Alignment, initialAlignment);
            Chainages = chainages.ToList();
            // Compares element by element in order; both lists are ascending, so any add or remove
            // makes them differ.
            UpdateChainages = !Chainages.SequenceEqual(initialChainages);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Builds the controls. Cancel has its own DialogResult and is the form's CancelButton, so
        /// Cancel and Esc close the dialog with no handler, and the output properties keep their
        /// constructor values.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelAlignment = new System.Windows.Forms.Label();
            this.comboAlignment = new System.Windows.Forms.ComboBox();
            this.labelPoints = new System.Windows.Forms.Label();
            this.groupRange = new System.Windows.Forms.GroupBox();
            this.labelStart = new System.Windows.Forms.Label();
            this.labelEnd = new System.Windows.Forms.Label();
            this.labelInterval = new System.Windows.Forms.Label();
            this.entryStart = new System.Windows.Forms.TextBox();
            this.entryEnd = new System.Windows.Forms.TextBox();
            this.entryInterval = new System.Windows.Forms.TextBox();
            this.buttonGenerate = new PrileLin.Controls.BELMETOButton();
            this.groupChainages = new System.Windows.Forms.GroupBox();
            this.entryChainage = new System.Windows.Forms.TextBox();
            this.buttonAdd = new PrileLin.Controls.BELMETOButton();
            this.listChainages = new System.Windows.Forms.ListBox();
            this.buttonRemove = new PrileLin.Controls.BELMETOButton();
            this.buttonClear = new PrileLin.Controls.BELMETOButton();
            this.buttonOk = new PrileLin.Controls.BELMETOButton();
            this.buttonCancel = new PrileLin.Controls.BELMETOButton();
            this.groupRange.SuspendLayout();
            this.groupChainages.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelAlignment
            // 
            this.labelAlignment.AutoSize = true;
            this.labelAlignment.Location = new System.Drawing.Point(12, 15);
            this.labelAlignment.Name = "labelAlignment";
            this.labelAlignment.Size = new System.Drawing.Size(56, 13);
            this.labelAlignment.TabIndex = 0;
            this.labelAlignment.Text = "Alignment:";
            // 
            // comboAlignment
            // 
            this.comboAlignment.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboAlignment.Location = new System.Drawing.Point(90, 12);
            this.comboAlignment.Name = "comboAlignment";
            this.comboAlignment.Size = new System.Drawing.Size(222, 21);
            this.comboAlignment.TabIndex = 1;
            // 
            // labelPoints
            // 
            this.labelPoints.AutoSize = true;
            this.labelPoints.Location = new System.Drawing.Point(12, 42);
            this.labelPoints.Name = "labelPoints";
            this.labelPoints.Size = new System.Drawing.Size(39, 13);
            this.labelPoints.TabIndex = 2;
            // 
            // labelStart
            // 
            this.labelStart.AutoSize = true;
            this.labelStart.Location = new System.Drawing.Point(10, 24);
            this.labelStart.Name = "labelStart";
            this.labelStart.TabIndex = 0;
            this.labelStart.Text = "Start:";
            // 
            // entryStart
            // 
            this.entryStart.Location = new System.Drawing.Point(78, 21);
            this.entryStart.Name = "entryStart";
            this.entryStart.Size = new System.Drawing.Size(110, 20);
            this.entryStart.TabIndex = 1;
            // 
            // labelEnd
            // 
            this.labelEnd.AutoSize = true;
            this.labelEnd.Location = new System.Drawing.Point(10, 50);
            this.labelEnd.Name = "labelEnd";
            this.labelEnd.TabIndex = 2;
            this.labelEnd.Text = "End:";
            // 
            // entryEnd
            // 
            this.entryEnd.Location = new System.Drawing.Point(78, 47);
            this.entryEnd.Name = "entryEnd";
            this.entryEnd.Size = new System.Drawing.Size(110, 20);
            this.entryEnd.TabIndex = 3;
            // 
            // labelInterval
            // 
            this.labelInterval.AutoSize = true;
            this.labelInterval.Location = new System.Drawing.Point(10, 76);
            this.labelInterval.Name = "labelInterval";
            this.labelInterval.TabIndex = 4;
            this.labelInterval.Text = "Interval:";
            // 
            // entryInterval
            // 
            this.entryInterval.Location = new System.Drawing.Point(78, 73);
            this.entryInterval.Name = "entryInterval";
            this.entryInterval.Size = new System.Drawing.Size(110, 20);
            this.entryInterval.TabIndex = 5;
            this.entryInterval.Text = "10";
            // 
            // buttonGenerate
            // 
            this.buttonGenerate.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonGenerate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGenerate.Location = new System.Drawing.Point(200, 70);
            this.buttonGenerate.Name = "buttonGenerate";
            this.buttonGenerate.Size = new System.Drawing.Size(90, 25);
            this.buttonGenerate.TabIndex = 6;
            this.buttonGenerate.Text = "Add Range";
            this.buttonGenerate.UseVisualStyleBackColor = false;
            this.buttonGenerate.Click += new System.EventHandler(this.buttonGenerate_Click);
            // 
            // groupRange
            // 
            this.groupRange.Controls.Add(this.labelStart);
            this.groupRange.Controls.Add(this.entryStart);
            this.groupRange.Controls.Add(this.labelEnd);
            this.groupRange.Controls.Add(this.entryEnd);
            this.groupRange.Controls.Add(this.labelInterval);
            this.groupRange.Controls.Add(this.entryInterval);
            this.groupRange.Controls.Add(this.buttonGenerate);
            this.groupRange.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupRange.Location = new System.Drawing.Point(12, 64);
            this.groupRange.Name = "groupRange";
            this.groupRange.Size = new System.Drawing.Size(300, 105);
            this.groupRange.TabIndex = 3;
            this.groupRange.TabStop = false;
            // 
            // entryChainage
            // 
            this.entryChainage.Location = new System.Drawing.Point(10, 22);
            this.entryChainage.Name = "entryChainage";
            this.entryChainage.Size = new System.Drawing.Size(178, 20);
            this.entryChainage.TabIndex = 0;
            // 
            // buttonAdd
            // 
            this.buttonAdd.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonAdd.Location = new System.Drawing.Point(200, 19);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(90, 25);
            this.buttonAdd.TabIndex = 1;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = false;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // listChainages
            // 
            this.listChainages.IntegralHeight = false;
            this.listChainages.Location = new System.Drawing.Point(10, 50);
            this.listChainages.Name = "listChainages";
            this.listChainages.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listChainages.Size = new System.Drawing.Size(178, 160);
            this.listChainages.TabIndex = 2;
            // 
            // buttonRemove
            // 
            this.buttonRemove.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRemove.Location = new System.Drawing.Point(200, 50);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(90, 25);
            this.buttonRemove.TabIndex = 3;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = false;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonClear
            // 
            this.buttonClear.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClear.Location = new System.Drawing.Point(200, 81);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(90, 25);
            this.buttonClear.TabIndex = 4;
            this.buttonClear.Text = "Clear";
            this.buttonClear.UseVisualStyleBackColor = false;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // groupChainages
            // 
            this.groupChainages.Controls.Add(this.entryChainage);
            this.groupChainages.Controls.Add(this.buttonAdd);
            this.groupChainages.Controls.Add(this.listChainages);
            this.groupChainages.Controls.Add(this.buttonRemove);
            this.groupChainages.Controls.Add(this.buttonClear);
            this.groupChainages.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.groupChainages.Location = new System.Drawing.Point(12, 175);
            this.groupChainages.Name = "groupChainages";
            this.groupChainages.Size = new System.Drawing.Size(300, 220);
            this.groupChainages.TabIndex = 4;
            this.groupChainages.TabStop = false;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Location = new System.Drawing.Point(156, 405);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 25);
            this.buttonOk.TabIndex = 5;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = false;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Location = new System.Drawing.Point(237, 405);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 25);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // TakeSections
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = global::PrileLin.Properties.Settings.Default.BackgroundColor;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 442);
            this.Controls.Add(this.labelAlignment);
            this.Controls.Add(this.comboAlignment);
            this.Controls.Add(this.labelPoints);
            this.Controls.Add(this.groupRange);
            this.Controls.Add(this.groupChainages);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.ForeColor = global::PrileLin.Properties.Settings.Default.TextColor;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TakeSections";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Take Sections";
            this.groupRange.ResumeLayout(false);
            this.groupRange.PerformLayout();
            this.groupChainages.ResumeLayout(false);
            this.groupChainages.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
