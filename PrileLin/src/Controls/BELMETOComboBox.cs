/*
 * Paints each entry of a combo box in light or dark colours chosen by the application theme. The
 * constructor switches to fixed-height owner drawing and hooks the item handler. That handler
 * reads the theme again for every item it paints, so a theme change shows on the next redraw
 * without rebuilding the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PrileLin.Controls {
    public class BELMETOComboBox : ComboBox {
        /// <summary>
        /// The font and both brushes are reassigned on every draw, so they only hold the values
        /// used for the last item.
        /// </summary>
        Font font;
        Brush backgroundColor;
        Brush textColor;
        public BELMETOComboBox() {
            base.SetStyle(
                            ControlStyles.SupportsTransparentBackColor |
                            ControlStyles.ResizeRedraw, true);
            base.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;
            base.DrawMode = DrawMode.OwnerDrawFixed;
            base.DrawItem += new DrawItemEventHandler(BELMETOComboBox_DrawItem);
        }

        private void BELMETOComboBox_DrawItem(object sender, DrawItemEventArgs e) {
            ComboBox box = sender as ComboBox;
            // WinForms passes index -1 when there is no item to draw, for example in the edit area
            // when nothing is selected.
            if (e.Index < 0 || e.Index > box.Items.Count)
                return;
            font = box.Font;
            if(ApplicationSettings.Window.Theme == GUITheme.Light) {
                textColor = Brushes.Black;
                // An item is shaded as highlighted only while the list is open and the item has
                // focus, so the closed box shows its text on the plain background.
                if (e.State.HasFlag(DrawItemState.Focus) && box.DroppedDown) {
                    backgroundColor = new SolidBrush(Color.FromArgb(220, 220, 220));
                }
                else {
                    backgroundColor = new SolidBrush(Color.FromArgb(255, 255, 255));
                }
            }
            else {
                textColor = Brushes.White;
                if (e.State.HasFlag(DrawItemState.Focus) && box.DroppedDown) {
                    backgroundColor = new SolidBrush(Color.FromArgb(183, 183, 183));
                }
                else {
                    backgroundColor = new SolidBrush(Color.FromArgb(34, 41, 51));
                }
            }

            e.Graphics.FillRectangle(backgroundColor, e.Bounds);

            String text = box.Items[e.Index].ToString();
            e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            e.Graphics.DrawString(text, font, textColor, e.Bounds);
        }

        public override bool Equals(object obj) {
            // Returns false for null or for any object of another runtime type, subclasses
            // included, before deferring to the base comparison.
            if (obj == null || obj.GetType() != GetType())
                return false;
            return base.Equals(obj);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }

}
