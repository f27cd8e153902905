using System;
using System.IO;
using System.Windows.Forms;

namespace PrileLin.Forms
{
    /// <summary>
    /// Edits the project details printed on the TBM check sheet: the company header text and the
    /// logo image file. The caller sets both before showing the dialog and reads them back after
    /// OK.
    /// </summary>
    public partial class ProjDetails : Form
    {
        public ProjDetails()
        {
            InitializeComponent();
            buttonOk.Text = Program.Language["MB_OK"];
            buttonCancel.Text = Program.Language["MB_CANCEL"];
        }

        public string HeaderText
        {
            get { return entryHeader.Text; }
            set { entryHeader.Text = value; }
        }

        /// <summary>
        /// Empty when the sheet shows no company logo.
        /// </summary>
        public string ImageFile
        {
            get { return entryImage.Text; }
            set { entryImage.Text = value; }
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = labelImage.Text.TrimEnd(':');
                ofd.Filter = "Image Files (*.bmp; *.jpg; *.jpeg; *.png; *.gif)|*.bmp;*.jpg;*.jpeg;*.png;*.gif|All Files (*.*)|*.*";
                ofd.Multiselect = false;
                if (ImageFile != "" && File.Exists(ImageFile))
                {
                    ofd.InitialDirectory = Path.GetDirectoryName(ImageFile);
                }

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    ImageFile = ofd.FileName;
                }
            }
        }
    }
}
