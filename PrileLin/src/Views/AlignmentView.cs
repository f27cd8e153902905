using System.Windows.Forms;
using BELMETO.Models;

namespace PrileLin.Views
{
    /// <summary>
    /// The view hosted by the alignment editor: it lists the alignments added to it by name and
    /// file.
    /// </summary>
    public class AlignmentView : View
    {
        private readonly ListBox listAlignments;

        public AlignmentView()
        {
            listAlignments = new ListBox();
            listAlignments.Dock = DockStyle.Fill;
            listAlignments.IntegralHeight = false;
            listAlignments.Name = "listAlignments";
            Controls.Add(listAlignments);
        }

        /// <summary>
        /// Adds the alignment to the view; null adds nothing.
        /// </summary>
        public void AddAlignment(Alignment alignment)
        {
            if (alignment == null)
            {
                return;
            }

            listAlignments.Items.Add(alignment.StringName + "  (" + alignment.StringFile + ")");
        }
    }
}
