/*
 * Lets a DataGridView edit a cell through a masked text box, with the grid hosting this control as
 * its editing control. Each text change is pushed straight back into the current cell. The mask
 * starts empty and is copied from the current cell when the grid applies a cell style, so cells of
 * the masked cell type use their own mask while other cells edit as free text. Colours follow the
 * application theme once, at construction.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PrileLin.Controls.Rendering {
    public class BELMETODataGridViewMaskedTextBox : MaskedTextBox, IDataGridViewEditingControl {
        DataGridView dataGridView;
        bool valueChanged;
        int rowIndex;
        public BELMETODataGridViewMaskedTextBox() {
            Mask = "";
            // In overwrite mode a typed character replaces the one at the mask position instead of
            // shifting later characters.
            InsertKeyMode = InsertKeyMode.Overwrite;
            BorderStyle = BorderStyle.None;
            if (ApplicationSettings.Window.Theme == GUITheme.Light) {
                BackColor = Color.FromArgb(255, 255, 255);
                ForeColor = Color.Black;
            }
            else {
                BackColor = Color.FromArgb(59, 68, 83);
                ForeColor = Color.White;
            }
        }

        public DataGridView EditingControlDataGridView {
            get {
                return dataGridView;
            }
            set {
                dataGridView = value;
            }
        }
        public object EditingControlFormattedValue {
            get {
                return Text;
            }
            set {
                // Values that are not strings are ignored, and the current text is left unchanged.
                if (value is String) {
                    Text = value.ToString();
                }
            }
        }
        public int EditingControlRowIndex {
            get {
                return rowIndex;
            }
            set {
                rowIndex = value;
            }
        }
        public bool EditingControlValueChanged {
            get {
                return valueChanged;
            }
            set {
                valueChanged = value;
            }
        }
        public Cursor EditingPanelCursor {
            get {
                return Cursor;
            }
        }
        public bool RepositionEditingControlOnValueChange {
            get {
                return false;
            }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle) {
            this.Font = dataGridViewCellStyle.Font;
            
            BELMETODataGridViewMaskedTextCell currentCell;
            // Expects EditingControlDataGridView to have been set by the grid before the style is
            // applied.
            if((currentCell = dataGridView.CurrentCell as BELMETODataGridViewMaskedTextCell) != null) {
                Mask = currentCell.Mask;
            }

        }

        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey) {
            // Masking with KeyCode drops Shift, Ctrl and Alt, so Shift+Left also stays here for
            // caret movement, while any other key, such as Up, Down, Tab or Enter, goes to the
            // grid.
            Keys k = key & Keys.KeyCode;
            if(k == Keys.Right || k == Keys.Left || k == Keys.Home || k == Keys.End) {
                return true;
            }
            return false;
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll) {
            if (selectAll) {
                SelectAll();
            }
            else {
                SelectionStart = 0;
                SelectionLength = 0;
            }
            
        }

        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);

            // Every keystroke marks the cell dirty and writes the text into the cell value at
            // once, without waiting for a commit. The null check covers text changes made before
            // the grid attaches this control.
            EditingControlValueChanged = true;
            if (EditingControlDataGridView != null) {
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
                EditingControlDataGridView.CurrentCell.Value = Text;
            }
        }
    }
}
