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
        }

        public BELMETOToggleButton BELMETOToggleButtonControl
        {
            get { return (BELMETOToggleButton)Control; }
        }
    }
}
