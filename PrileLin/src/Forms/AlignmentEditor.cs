/*
 * Hosts an AlignmentView in a form; the constructor that takes an Alignment hands it to the view,
 * which exists only after InitializeComponent has run.
 */
using System;
using System.Windows.Forms;

using BELMETO.Models;
using System.Xml.Serialization;
using PrileLin.Views;

namespace PrileLin.Forms
{
    public partial class AlignmentEditor : Form
    {
        public AlignmentEditor()
        {
            InitializeComponent();
        }

        public AlignmentEditor(Alignment AlignmentToEdit)
        {
            InitializeComponent();
            AlignmentView.AddAlignment(AlignmentToEdit);
        }

        private void AlignmentView_Load(object sender, EventArgs e)
        {

        }
    }
}
