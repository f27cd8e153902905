using System.Windows.Forms;

namespace PrileLin.Controls
{
    /// <summary>
    /// A button that stays pressed while checked. With CheckOnClick on, a press with the left
    /// button turns it over before the MouseDown handlers run, so they read the new state; with
    /// it off a click leaves Checked as it is, so the code decides.
    /// </summary>
    public class BELMETOToggleButton : CheckBox
    {
        private bool checkOnClick = true;

        public BELMETOToggleButton()
        {
            Appearance = Appearance.Button;
            AutoCheck = false;
        }

        public bool CheckOnClick
        {
            get { return checkOnClick; }
            set { checkOnClick = value; }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (checkOnClick && e.Button == MouseButtons.Left)
            {
                Checked = !Checked;
            }

            base.OnMouseDown(e);
        }
    }

    /// <summary>
    /// A tool strip item that hosts a BELMETOToggleButton. The button's MouseDown is raised as
    /// the item's own: .NET's ToolStripControlHost passes it on, Mono's does not, so there it is
    /// passed on here.
    /// </summary>
    public class BELMETOToolStripToggleButton : ToolStripControlHost
    {
        public BELMETOToolStripToggleButton() : base(new BELMETOToggleButton())
        {
            if (System.Type.GetType("Mono.Runtime") != null)
            {
                Control.MouseDown += (sender, e) => OnMouseDown(e);
            }
        }

        public BELMETOToggleButton BELMETOToggleButtonControl
        {
            get { return (BELMETOToggleButton)Control; }
        }
    }
}
