/*
 * Asks the user for one line of text in a modal window centred on the screen, and returns what was
 * typed. Each call builds a new form with a label, a text box and an Ok button, then blocks until
 * the form closes.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PrileLin
{
    public static class Prompt
    {
        public static string ShowDialog(string text, string caption, string defaultValue)
        {
            Form prompt = new Form()
            {
                Width = 500,
                Height = 150,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                Text = caption,
                StartPosition = FormStartPosition.CenterScreen,
                BackColor = Color.White,
                ShowIcon = false,
                MinimizeBox = false,
                MaximizeBox = false,
                SizeGripStyle = SizeGripStyle.Hide
            };

            Label textLabel = new Label() { Left = 50, Top = 20, Text = text };

            TextBox textBox = new TextBox() { Left = 50, Top = 50, Width = 400, Text = defaultValue };

            // Setting DialogResult makes a click close the modal form with OK. AcceptButton below
            // lets the Enter key do the same.
            Button confirmation = new Button() { Text = "Ok", Left = 350, Width = 100, Top = 70, DialogResult = DialogResult.OK, FlatStyle = FlatStyle.Flat };

            confirmation.Click += (sender, e) => { prompt.Close(); };

            prompt.Controls.Add(textBox);
            prompt.Controls.Add(confirmation);
            prompt.Controls.Add(textLabel);
            prompt.AcceptButton = confirmation;

            // Closing the form any other way, such as with the title-bar button, returns an empty
            // string.
            return prompt.ShowDialog() == DialogResult.OK ? textBox.Text : "";
        }
    }
}
