/*
 * Lets the user edit, as plain text, the coordinate files behind the shapes of the view's shape
 * control. The shape keys are listed sorted in a combo box, and choosing one loads its file into
 * the text box. Reading the file also decides whether the editor and the save buttons are enabled.
 * Both save paths write the text, read a new Shape back from the file and pass it to the view when
 * the view is an ITunnel. After that, the tunnel redraws when its UpdateShape flag is set. Save As
 * also rebuilds the list so the new key can be picked.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using PrileLin.Controls;
using View = PrileLin.Views.View;

namespace PrileLin.Forms.Tunnel
{
    /// <summary>
    /// Edits the coordinate text of the shape files that the view's shape control uses. Save
    /// writes the shape's own file, Save As a new file that then takes the old one's place in the
    /// shape items; either way the shape is read again and handed to the view.
    /// </summary>
    public class ShapeCoordEditor : Form
    {
        /// <summary>
        /// Both the shapes and the tunnel updates come from this view; it may lack geometry or may
        /// not be an ITunnel.
        /// </summary>
        private readonly View view;
        private Label labelShape;
        private BELMETOComboBox comboShape;
        private TextBox entryCoordinates;
        private BELMETOButton buttonSave;
        private BELMETOButton buttonSaveAs;
        private BELMETOButton buttonClose;

        public ShapeCoordEditor(View view)
        {
            this.view = view;
            InitializeComponent();
            Text = Program.Language["TS_0140"];
            labelShape.Text = Program.Language["TS_0146"];
            buttonSave.Text = Program.Language["MB_SAVE"];
            buttonSaveAs.Text = Program.Language["MB_SAVEAS"];
            buttonClose.Text = Program.Language["MB_EXIT"];
            FillShapes(null);
        }

        /// <summary>
        /// Null when the view, its Geometry or the shape control is missing; callers test for that.
        /// </summary>
        private ShapeControl ShapeControl
        {
            get { return view?.Geometry?.ShapeControl; }
        }

        /// <summary>
        /// Null when nothing is selected, there is no shape control, or the key is no longer in
        /// Shapes.
        /// </summary>
        private Shape SelectedShape
        {
            get
            {
                string key = comboShape.SelectedItem as string;
                return key != null && ShapeControl != null && ShapeControl.Shapes.TryGetValue(key, out Shape shape) ? shape : null;
            }
        }

        private void FillShapes(string selectKey)
        {
            // Clearing also drops the selection, so the selection set below raises
            // SelectedIndexChanged and loads the text.
            comboShape.Items.Clear();
            if (ShapeControl?.Shapes != null)
            {
                foreach (string key in ShapeControl.Shapes.Keys.OrderBy(k => k))
                {
                    comboShape.Items.Add(key);
                }
            }
            // After Save As, the new file name is chosen when it is a key; otherwise the first key
            // is used.
            if (selectKey != null && comboShape.Items.Contains(selectKey))
            {
                comboShape.SelectedItem = selectKey;
            }
            else if (comboShape.Items.Count > 0)
            {
                comboShape.SelectedIndex = 0;
            }
            else
            {
                // With no items no selection event fires, so the editor is emptied and disabled
                // here directly.
                ShowSelectedShape();
            }
        }

        private void ShowSelectedShape()
        {
            Shape shape = SelectedShape;
            // The box is emptied first, so a missing file or a failed read never leaves the
            // previous shape's text behind.
            entryCoordinates.Text = "";
            bool readable = false;
            // A missing file disables the editor without a message; only a read that throws shows
            // one.
            if (shape != null && File.Exists(shape.FileName))
            {
                try
                {
                    entryCoordinates.Text = File.ReadAllText(shape.FileName);
                    readable = true;
                }
                catch (Exception ex)
                {
                    BELMETOMessageBox.Show(ex.Message, Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // Saving is offered only for text that was actually read, so a save never writes an
            // empty box over a file that could not be loaded.
            entryCoordinates.Enabled = readable;
            buttonSave.Enabled = readable;
            buttonSaveAs.Enabled = readable;
        }

        private void comboShape_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSelectedShape();
        }

        /// <summary>
        /// Writes the text to filePath and reads the shape back from it; null, after a message,
        /// when either fails.
        /// </summary>
        private Shape WriteShape(string filePath)
        {
            try
            {
                File.WriteAllText(filePath, entryCoordinates.Text);
                // When reading back throws, the file already holds the new text even though null
                // is returned.
                return new Shape(filePath, ApplicationSettings.Tunnel.Gauge);
            }
            catch (Exception ex)
            {
                BELMETOMessageBox.Show(ex.Message, Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        private void RedrawIfUsed(ITunnel tunnel)
        {
            // A tunnel whose UpdateShape flag is off is left as it is drawn, even after it has the
            // new shape.
            if (tunnel != null && tunnel.UpdateShape)
            {
                tunnel.RedrawShape();
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            Shape oldShape = SelectedShape;
            if (oldShape == null)
            {
                return;
            }
            // Save writes over the selected shape's own file.
            Shape newShape = WriteShape(oldShape.FileName);
            if (newShape == null)
            {
                return;
            }
            // When the view is not an ITunnel, the file is still written but nothing in the view
            // changes.
            ITunnel tunnel = view as ITunnel;
            tunnel?.UpdateShapeFile(newShape);
            RedrawIfUsed(tunnel);
        }

        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            Shape oldShape = SelectedShape;
            if (oldShape == null)
            {
                return;
            }
            using (SaveFileDialog saveDialog = new SaveFileDialog())
            {
                saveDialog.Filter = "Shape Files (*.SHP; *.NRGSHP;) | *.SHP; *.NRGSHP";
                // The dialog opens in the old file's folder with its name filled in, so pressing
                // OK at once overwrites the same file.
                saveDialog.InitialDirectory = Path.GetDirectoryName(oldShape.FileName);
                saveDialog.FileName = Path.GetFileName(oldShape.FileName);
                if (saveDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                Shape newShape = WriteShape(saveDialog.FileName);
                if (newShape == null)
                {
                    return;
                }
                ITunnel tunnel = view as ITunnel;
                // The old file name tells the tunnel which shape reference to replace with the new
                // one.
                tunnel?.UpdateShapeReference(oldShape.FileName, newShape);
                RedrawIfUsed(tunnel);
                // The list is rebuilt after the update, so a key added for the new file is there
                // to be selected.
                FillShapes(Path.GetFileName(newShape.FileName));
            }
        }

        /// <summary>
        /// Lays out the controls in code. The three buttons share one loop, 81 px apart (75 wide
        /// plus a 6 px gap), at x = 233, 314 and 395, anchored bottom right. Close carries
        /// DialogResult.Cancel and is the CancelButton, so Close or Esc ends the form.
        /// </summary>
        private void InitializeComponent()
        {
            labelShape = new Label();
            comboShape = new BELMETOComboBox();
            entryCoordinates = new TextBox();
            buttonSave = new BELMETOButton();
            buttonSaveAs = new BELMETOButton();
            buttonClose = new BELMETOButton();
            SuspendLayout();

            labelShape.AutoSize = true;
            labelShape.ForeColor = Properties.Settings.Default.TextColor;
            labelShape.Location = new Point(12, 15);
            labelShape.Name = "labelShape";

            comboShape.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboShape.BackColor = Properties.Settings.Default.BackgroundColor;
            comboShape.DropDownStyle = ComboBoxStyle.DropDownList;
            comboShape.ForeColor = Properties.Settings.Default.TextColor;
            comboShape.Location = new Point(110, 12);
            comboShape.Name = "comboShape";
            comboShape.Size = new Size(360, 21);
            comboShape.TabIndex = 0;
            comboShape.SelectedIndexChanged += new EventHandler(comboShape_SelectedIndexChanged);

            entryCoordinates.AcceptsReturn = true;
            entryCoordinates.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            entryCoordinates.Font = new Font(FontFamily.GenericMonospace, 9F);
            entryCoordinates.Location = new Point(15, 45);
            entryCoordinates.Multiline = true;
            entryCoordinates.Name = "entryCoordinates";
            entryCoordinates.ScrollBars = ScrollBars.Both;
            entryCoordinates.Size = new Size(455, 300);
            entryCoordinates.TabIndex = 1;
            entryCoordinates.WordWrap = false;

            BELMETOButton[] buttons = { buttonSave, buttonSaveAs, buttonClose };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
                buttons[i].BackColor = Color.WhiteSmoke;
                buttons[i].FlatStyle = FlatStyle.Popup;
                buttons[i].Location = new Point(233 + 81 * i, 358);
                buttons[i].Size = new Size(75, 24);
                buttons[i].TabIndex = 2 + i;
                buttons[i].UseVisualStyleBackColor = false;
            }
            buttonSave.Name = "buttonSave";
            buttonSave.Text = "Save";
            buttonSave.Click += new EventHandler(buttonSave_Click);
            buttonSaveAs.Name = "buttonSaveAs";
            buttonSaveAs.Text = "Save As";
            buttonSaveAs.Click += new EventHandler(buttonSaveAs_Click);
            buttonClose.DialogResult = DialogResult.Cancel;
            buttonClose.Name = "buttonClose";
            buttonClose.Text = "Close";

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Properties.Settings.Default.BackgroundColor;
            CancelButton = buttonClose;
            ClientSize = new Size(485, 395);
            Controls.Add(labelShape);
            Controls.Add(comboShape);
            Controls.Add(entryCoordinates);
            Controls.Add(buttonSave);
            Controls.Add(buttonSaveAs);
            Controls.Add(buttonClose);
            MinimizeBox = false;
            Name = "ShapeCoordEditor";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
