using System.Windows.Forms;

namespace PrileLin.Controls
{
    /// <summary>
    /// A button that stays pressed while checked. With CheckOnClick off a click leaves Checked
    /// as it is, so the code decides.
    /// </summary>
    public class BELMETOToggleButton : CheckBox
    {
        public BELMETOToggleButton()
        {
            Appearance = Appearance.Button;
        }

        public bool CheckOnClick
        {
            get { return AutoCheck; }
            set { AutoCheck = value; }
        }
    }

    /// <summary>
    /// A tool strip item that hosts a BELMETOToggleButton.
    /// </summary>
    public class BELMETOToolStripToggleButton : ToolStripControlHost
    {
        public BELMETOToolStripToggleButton() : base(new BELMETOToggleButton())
        {
            // The views listen to the item's MouseDown; Mono's ToolStripControlHost does not pass
            // the hosted button's MouseDown on, so it is raised here.
            Control.MouseDown += (sender, e) => OnMouseDown(e);
        }

        public BELMETOToggleButton BELMETOToggleButtonControl
        {
            get { return (BELMETOToggleButton)Control; }
        }
    }
}
