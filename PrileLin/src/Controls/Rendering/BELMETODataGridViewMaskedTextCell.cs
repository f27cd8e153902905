using System;
using System.Windows.Forms;

namespace PrileLin.Controls.Rendering
{
    /// <summary>
    /// A text cell edited through a BELMETODataGridViewMaskedTextBox with the cell's Mask.
    /// </summary>
    public class BELMETODataGridViewMaskedTextCell : DataGridViewTextBoxCell
    {
        public string Mask { get; set; } = "";

        public override Type EditType
        {
            get { return typeof(BELMETODataGridViewMaskedTextBox); }
        }

        public override object Clone()
        {
            var cell = (BELMETODataGridViewMaskedTextCell)base.Clone();
            cell.Mask = Mask;
            return cell;
        }
    }

    /// <summary>
    /// A grid column of BELMETODataGridViewMaskedTextCell cells.
    /// </summary>
    public class BELMETODataGridViewMaskedTextColumn : DataGridViewColumn
    {
        public BELMETODataGridViewMaskedTextColumn() : base(new BELMETODataGridViewMaskedTextCell())
        {
        }
    }
}
