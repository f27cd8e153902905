/*
 * Wraps the WinForms message box. Each overload passes its arguments unchanged to the matching
 * MessageBox.Show and returns the button the user chose, so text, caption, buttons and icon behave
 * exactly as in the standard box.
 */
using System.Windows.Forms;

namespace PrileLin
{
    /// <summary>
    /// The program's message box: the standard one, with the program's captions.
    /// </summary>
    public static class BELMETOMessageBox
    {
        public static DialogResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static DialogResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return MessageBox.Show(text, caption, buttons);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
