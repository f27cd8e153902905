/*
 * Dialog for picking a date and time. Only the OK button's click fills DateTimeResult, so it stays
 * empty when Cancel closes the dialog.
 */
using System;
using System.Windows.Forms;

namespace PrileLin.Forms
{
    public partial class DateAndTimePrompt : Form
    {        
        public string DateTimeResult = "";

        public DateAndTimePrompt()
        {
            InitializeComponent();          
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            // ToString() here uses the current culture's default format, not the picker's
            // CustomFormat.
            DateTimeResult = DT.Value.ToString();
        }

        private void DateAndTimePrompt_Load(object sender, EventArgs e)
        {
            DT.CustomFormat = "dddd, dd MMMM yyyy HH:mm:ss";
        }
    }
}
