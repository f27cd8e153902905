/*
 * Contract for selecting the point closest to a mouse event.
 */
using System.Windows.Forms;

namespace PrileLin {
    public interface IDatasource {
        void SelectClosestPoint(MouseEventArgs e);
    }
}
