/*
 * Contract for receiving key-down and key-up events.
 */
using System.Windows.Forms;

namespace PrileLin {
    public interface IKeyboard {
        void DoKeyDown(object sender, KeyEventArgs e);
        void DoKeyUp(object sender, KeyEventArgs e);
    }
}
