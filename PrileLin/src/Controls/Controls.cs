/*
 * Provides two WinForms controls with adjusted behaviour. The grid paints itself double-buffered
 * and, at paint time, restyles its background, headers and cells from the application-wide theme
 * setting whenever that setting differs from the last one it applied. It also records the current
 * cell's text when Enter or Escape ends an edit. The group box postpones its size-changed handling
 * to a later turn of the message loop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrileLin.Controls
{
    public class BELMETODataGridView : DataGridView
    {
        /// <summary>
        /// Last theme value applied to the styles, compared against the live setting on each paint.
        /// </summary>
        private int theme;
        /// <summary>
        /// Formatted value captured just before an Enter-committed edit ends; set to null when
        /// Escape cancels an edit.
        /// </summary>
        public string FormattedText { get; set; }

        public string EditedFormattedText { get; set; }

        /// <summary>
        /// Forces styling on the first paint, because the constructor already stores the current
        /// theme and the comparison alone would skip it.
        /// </summary>
        public bool first = true;

        public BELMETODataGridView()
        {
            theme = ApplicationSettings.Window.Theme;

            // These three styles together make the control paint fully in its own handler into an
            // off-screen buffer, reducing flicker.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int t = ApplicationSettings.Window.Theme;

            // Restyling happens only when the theme changes, so repeated paints with an unchanged
            // setting skip all the style assignments. A theme that is neither Light nor Dark
            // leaves the previous styles in place.
            if (theme != t || first)
            {
                theme = t;

                first = false;

                if (theme == GUITheme.Light)
                {
                    this.BackgroundColor = Color.FromArgb(255, 255, 255);
                    this.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(235, 235, 235);
                    this.ColumnHeadersDefaultCellStyle.ForeColor = Color.Black;
                    this.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(195, 200, 205);
                    this.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.Black;
                    this.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    this.RowHeadersDefaultCellStyle.BackColor = Color.FromArgb(235, 235, 235);
                    this.RowHeadersDefaultCellStyle.ForeColor = Color.Black;
                    this.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(195, 200, 205);
                    this.RowHeadersDefaultCellStyle.SelectionForeColor = Color.Black;
                    this.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    this.DefaultCellStyle.BackColor = Color.FromArgb(255, 255, 255);
                    this.DefaultCellStyle.ForeColor = Color.Black;
                    this.DefaultCellStyle.SelectionBackColor = Color.FromArgb(215, 220, 225);
                    this.DefaultCellStyle.SelectionForeColor = Color.Black;
                    this.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
                else if (theme == GUITheme.Dark)
                {
                    this.BackgroundColor = Color.FromArgb(34, 41, 51);
                    this.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(34, 41, 51);
                    this.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
                    this.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(80, 85, 90);
                    this.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.White;
                    this.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    this.RowHeadersDefaultCellStyle.BackColor = Color.FromArgb(34, 41, 51);
                    this.RowHeadersDefaultCellStyle.ForeColor = Color.White;
                    this.RowHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(80, 85, 90);
                    this.RowHeadersDefaultCellStyle.SelectionForeColor = Color.White;
                    this.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                    this.DefaultCellStyle.BackColor = Color.FromArgb(59, 68, 83);
                    this.DefaultCellStyle.ForeColor = Color.White;
                    this.DefaultCellStyle.SelectionBackColor = Color.FromArgb(100, 105, 110);
                    this.DefaultCellStyle.SelectionForeColor = Color.White;
                    this.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
            }

            base.OnPaint(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            if (keyData == Keys.Enter)
            {
                if (this.IsCurrentCellInEditMode)
                {
                    // Both values are read before EndEdit, while the cell is still in edit mode
                    // and the edited text is still available.
                    FormattedText = CurrentCell.FormattedValue.ToString();
                    EditedFormattedText = CurrentCell.EditedFormattedValue.ToString();
                    EndEdit();
                    // Returning true marks the key as handled, so the base handling for Enter does
                    // not run.
                    return true;
                }
            }
            else if (keyData == Keys.Escape)
            {
                if (this.IsCurrentCellInEditMode)
                {
                    // Null values let callers tell a cancelled edit from a committed one.
                    FormattedText = null;
                    EditedFormattedText = null;
                    // CancelEdit discards the typed value, then EndEdit leaves edit mode.
                    CancelEdit();
                    EndEdit();
                    return true;
                }
            }
            else if (keyData == Keys.I)
            {
                Keys modKeys = Control.ModifierKeys;
            }
            return base.ProcessDialogKey(keyData);
        }
       
        private void InitializeComponent()
        {
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            this.SelectionMode = DataGridViewSelectionMode.CellSelect;
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }

    public class BELMETOGroupBox : GroupBox
    {
        protected override void OnSizeChanged(EventArgs e)
        {
            // Reading Handle creates the window handle if needed, which BeginInvoke requires.
            IntPtr handle = this.Handle;

            // Base handling is queued rather than run immediately, so it happens after the current
            // resize processing finishes.
            this.BeginInvoke(new MethodInvoker(() => base.OnSizeChanged(e)));
        }
    }
}
