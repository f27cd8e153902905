/*
 * Prompts for one line of text: the constructor builds the controls, then sets the caption, the
 * localized button labels and the starting text. Each text change re-checks whether OK may be
 * pressed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PrileLin.Controls;

namespace PrileLin
{
    /// <summary>
    /// Asks the user for one line of text. Value holds the text after OK and "" after Cancel.
    /// </summary>
    public class UserPrompt : Form
    {
        private Label labelText;
        private TextBox entryValue;
        private BELMETOButton buttonOK;
        private BELMETOButton buttonCancel;
        private readonly bool allowEmpty;

        /// <summary>
        /// Starts as "" so that closing the form without either button also leaves it empty.
        /// </summary>
        public string Value { get; private set; } = "";

        /// <summary>
        /// Any text, an empty one included, is accepted.
        /// </summary>
        public UserPrompt(string text, string caption) : this(text, caption, "", true)
        {
        }

        /// <summary>
        /// The entry starts with defaultValue. Without allowEmpty, OK stays disabled while the
        /// entry is blank.
        /// </summary>
        public UserPrompt(string text, string caption, string defaultValue, bool allowEmpty)
        {
            // Set before the text assignment below, because setting the entry's text fires
            // TextChanged, which reads this flag.
            this.allowEmpty = allowEmpty;
            InitializeComponent();
            Text = caption;
            labelText.Text = text;
            // Runs after InitializeComponent so these labels replace the fixed "OK" and "Cancel"
            // it sets.
            buttonOK.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
            entryValue.Text = defaultValue ?? "";
            // Assigning "" to an already empty box raises no TextChanged, so without this call OK
            // would stay enabled.
            UpdateOK();
        }

        private void UpdateOK()
        {
            // Trim makes whitespace count as blank: "  " disables OK unless allowEmpty is set,
            // though Value keeps the untrimmed text.
            buttonOK.Enabled = allowEmpty || entryValue.Text.Trim() != "";
        }

        private void entryValue_TextChanged(object sender, EventArgs e)
        {
            UpdateOK();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Value = entryValue.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Value = "";
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            labelText = new Label();
            entryValue = new TextBox();
            buttonOK = new BELMETOButton();
            buttonCancel = new BELMETOButton();
            SuspendLayout();

            labelText.AutoSize = true;
            labelText.DataBindings.Add(new Binding("ForeColor", Properties.Settings.Default, "TextColor", true, DataSourceUpdateMode.OnPropertyChanged));
            labelText.ForeColor = Properties.Settings.Default.TextColor;
            labelText.Location = new Point(12, 15);
            labelText.Name = "labelText";
            labelText.TabIndex = 0;

            entryValue.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            entryValue.Location = new Point(15, 40);
            entryValue.Name = "entryValue";
            entryValue.Size = new Size(350, 20);
            entryValue.TabIndex = 1;
            entryValue.TextChanged += new EventHandler(entryValue_TextChanged);

            buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonOK.BackColor = Color.WhiteSmoke;
            buttonOK.FlatStyle = FlatStyle.Popup;
            buttonOK.Location = new Point(209, 75);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 24);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = false;
            buttonOK.Click += new EventHandler(buttonOK_Click);

            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.BackColor = Color.WhiteSmoke;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.FlatStyle = FlatStyle.Popup;
            buttonCancel.Location = new Point(290, 75);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 24);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = false;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);

            AcceptButton = buttonOK;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Properties.Settings.Default.BackgroundColor;
            CancelButton = buttonCancel;
            ClientSize = new Size(380, 110);
            Controls.Add(labelText);
            Controls.Add(entryValue);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            DataBindings.Add(new Binding("BackColor", Properties.Settings.Default, "BackgroundColor", true, DataSourceUpdateMode.OnPropertyChanged));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UserPrompt";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
