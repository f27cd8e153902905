using System.Drawing;
using System.Windows.Forms;

namespace PrileLin.Controls
{
    /// <summary>
    /// The values of ApplicationSettings.Window.Theme.
    /// </summary>
    public static class GUITheme
    {
        public const int Light = 0;
        public const int Dark = 1;
    }

    public class BELMETOButton : Button
    {
    }

    public class BELMETOCheckBox : CheckBox
    {
    }

    /// <summary>
    /// List box whose owner-drawn items follow the theme as BELMETOComboBox's do: the text in the
    /// theme's colour on the list's background, selected items in the highlight colours.
    /// </summary>
    public class BELMETOListBox : ListBox
    {
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                return;
            }
            bool selected = (e.State & DrawItemState.Selected) != 0;
            using (SolidBrush back = new SolidBrush(selected ? SystemColors.Highlight : BackColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
            }
            Brush text = selected ? SystemBrushes.HighlightText : ApplicationSettings.Window.Theme == GUITheme.Light ? Brushes.Black : Brushes.White;
            e.Graphics.DrawString(Items[e.Index].ToString(), Font, text, e.Bounds);
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// A tree view that draws its own nodes when its owner sets an owner-draw mode: each node's
    /// row in the tree's colours, the selected row highlighted, the text indented by its level.
    /// </summary>
    public class BELMETOTreeView : TreeView
    {
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            Rectangle row = new Rectangle(0, e.Bounds.Y, ClientSize.Width, e.Bounds.Height);
            using (var brush = new SolidBrush(selected ? SystemColors.Highlight : BackColor))
            {
                e.Graphics.FillRectangle(brush, row);
            }
            Rectangle text = new Rectangle(4 + e.Node.Level * Indent, row.Y, row.Width, row.Height);
            TextRenderer.DrawText(e.Graphics, e.Node.Text, Font, text, selected ? SystemColors.HighlightText : ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            base.OnDrawNode(e);
        }
    }

    public class BELMETOTextBox : TextBox
    {
    }

    public class BELMETOTabControl : TabControl
    {
    }

    /// <summary>
    /// A tab control whose pages are chosen by code only: the pages cover the whole control, so
    /// the tab headers are never seen or clicked.
    /// </summary>
    public class BELMETOWizardTabControl : TabControl
    {
        public override Rectangle DisplayRectangle
        {
            get { return ClientRectangle; }
        }
    }

    /// <summary>
    /// Draws menus and tool strips in the colours of the current theme (Properties.Settings).
    /// </summary>
    public class BELMETOToolStripRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            using (var brush = new SolidBrush(Properties.Settings.Default.BackgroundColor))
            {
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
            }
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            Color color = e.Item.Selected || e.Item.Pressed ? Properties.Settings.Default.LineColor : Properties.Settings.Default.BackgroundColor;
            using (var brush = new SolidBrush(color))
            {
                e.Graphics.FillRectangle(brush, new Rectangle(Point.Empty, e.Item.Size));
            }
        }

        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            e.TextColor = e.Item.Enabled ? Properties.Settings.Default.TextColor : Properties.Settings.Default.LineColor;
            base.OnRenderItemText(e);
        }
    }
}
