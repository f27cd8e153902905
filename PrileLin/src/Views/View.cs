using System.ComponentModel;
using System.Windows.Forms;
using Action = PrileLin.Services.Action;

namespace PrileLin.Views
{
    /// <summary>
    /// Base of the views a ViewContainer hosts. Each view keeps its own user geometry (lines,
    /// points, zones, shapes) and answers the container's menu and tool-bar actions.
    /// </summary>
    public class View : UserControl
    {
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewData Geometry { get; set; } = new ViewData();

        /// <summary>
        /// The window hosting the view; null while it is hosted by none.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewContainer ViewContainer { get; set; }

        /// <summary>
        /// Sets the view up once it is hosted: its scenes, modes and first model.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Carries out a menu or tool-bar action; a view ignores those it does not offer.
        /// </summary>
        public virtual void DoToolBarAction(Action action)
        {
        }
    }
}
