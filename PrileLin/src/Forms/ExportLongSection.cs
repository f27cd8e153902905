/*
 * Dialog that collects a layer name and a long-section sort order for an export. The caller builds
 * it with an optional starting name, shows it, and after it closes reads Cancelled, LayerName and
 * SortOption. Only the two button handlers set those values. All visible text comes from
 * Program.Language at construction.
 */
using PrileLin.Controls;
using BELMETO.Models;
using System;
using System.Windows.Forms;

namespace PrileLin.Forms
{
    public partial class ExportLongSection : Form
    {
        public string LayerName { get; set; }
        public LongSectionSort SortOption { get; set; }
        public bool Cancelled { get; set; }
        /// <summary>
        /// The title bar has no close button, so the usual ways out are Export, Cancel, or Escape,
        /// which clicks Cancel as the CancelButton.
        /// </summary>
        public ExportLongSection(string layerName = "")
        {
            InitializeComponent();
            ControlBox = false;
            SetupText();
            entryLayerName.Text = layerName;
        }
        private void SetupText()
        {
            Text = Program.Language["EL_0001"];
            labelLayerName.Text = Program.Language["EL_0002"] + ":";
            labelSortBy.Text = Program.Language["EL_0003"] + ":";
            radioRadially.Text = Program.Language["EL_0004"];
            radioChainage.Text = Program.Language["CO_CHAINAGE"];
            radioHeight.Text = Program.Language["EL_0005"];
            buttonOk.Text = Program.Language["MW_0008"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            Cancelled = false;
            // An empty box falls back to "Layer1". Whitespace-only text is kept as typed.
            if (entryLayerName.Text == "")
            {
                LayerName = "Layer1";
            }
            else
            {
                LayerName = entryLayerName.Text;
            }

            // Chainage starts checked, and the three radios share one group box. If none were
            // checked, SortOption would keep its earlier value.
            if (radioChainage.Checked)
            {
                SortOption = LongSectionSort.CHAINAGE;
            }
            else if (radioHeight.Checked)
            {
                SortOption = LongSectionSort.HEIGHT;
            }
            else if (radioRadially.Checked)
            {
                SortOption = LongSectionSort.RADIALLY;
            }
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Cancelled = true;
            Close();
        }
    }
}
