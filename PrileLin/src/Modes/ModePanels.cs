/*
 * Supplies the side panels of three drawing modes, each a UserControl that implements ISetup. The
 * add-line and add-point panels fill their lists from ApplicationSettings.Feature. Choosing an
 * entry writes it back there as the current feature, which is how the panels steer the modes.
 * SetupMenu and ReloadRecents reload the lists after those settings change. The live-section panel
 * only shows text.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using PrileLin.Settings;

namespace PrileLin.Modes
{
    /// <summary>
    /// Help panel of the add-line mode: the line code to draw with, the recently used codes, and
    /// whether a left click continues the nearest existing line.
    /// </summary>
    public class AddLinePanel : UserControl, ISetup
    {
        private readonly CheckBox continueCheck = new CheckBox { Dock = DockStyle.Top, Text = "Continue line" };
        private readonly ComboBox codeCombo = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ListBox recentList = new ListBox { Dock = DockStyle.Fill };

        public AddLinePanel(AddLineMode mode)
        {
            // The Fill control is added first and the Top ones after it, so the docked controls
            // stack checkbox, combo, list from the top down.
            Controls.Add(recentList);
            Controls.Add(codeCombo);
            Controls.Add(continueCheck);
            // Both the combo and the recent list go through Select, so picking from either one
            // changes the same current feature.
            codeCombo.SelectedIndexChanged += (s, e) => Select(codeCombo.SelectedItem as LineFeature);
            recentList.SelectedIndexChanged += (s, e) => Select(recentList.SelectedItem as LineFeature);
            SetupMenu();
        }

        /// <summary>
        /// Read by the mode when a left click decides whether to extend the nearest existing line.
        /// </summary>
        public bool ContinueLine => continueCheck.Checked;

        private void Select(LineFeature feature)
        {
            // Clearing a list raises a change with no selection; the null test keeps that from
            // touching the settings.
            if (feature != null)
            {
                ApplicationSettings.Feature.CurrentLineFeature = feature;
                // Choosing a feature also resets the current width to that feature's own Width.
                ApplicationSettings.Feature.CurrentLineWidth = feature.Width;
            }
        }

        public void ReloadRecents()
        {
            recentList.Items.Clear();
            recentList.Items.AddRange(ApplicationSettings.Feature.RecentLineFeatures.ToArray<object>());
        }

        public void SetupText()
        {
        }

        public void SetupMenu()
        {
            codeCombo.Items.Clear();
            codeCombo.Items.AddRange(ApplicationSettings.Feature.LineFeatures.ToArray<object>());
            // This raises SelectedIndexChanged, so Select runs and CurrentLineWidth is set again
            // from the current feature.
            codeCombo.SelectedItem = ApplicationSettings.Feature.CurrentLineFeature;
            // The recent list is also reloaded, so one SetupMenu call refreshes the whole panel.
            ReloadRecents();
        }
    }

    /// <summary>
    /// Help panel of the add-point mode: the recently used point codes, one of which becomes the
    /// code of the next point.
    /// </summary>
    public class AddPointPanel : UserControl, ISetup
    {
        private readonly ListBox recentList = new ListBox { Dock = DockStyle.Fill };

        public AddPointPanel(AddPointMode mode)
        {
            Controls.Add(recentList);
            recentList.SelectedIndexChanged += (s, e) =>
            {
                // Selections that are not a PointFeature, such as none after a Clear, are ignored.
                if (recentList.SelectedItem is PointFeature feature)
                {
                    ApplicationSettings.Feature.CurrentPointFeature = feature;
                }
            };
            // The list is filled at once, so the panel opens with the current recent codes.
            ReloadRecents();
        }

        public void ReloadRecents()
        {
            recentList.Items.Clear();
            recentList.Items.AddRange(ApplicationSettings.Feature.RecentPointFeatures.ToArray<object>());
        }

        public void SetupText()
        {
        }

        public void SetupMenu()
        {
            ReloadRecents();
        }
    }

    /// <summary>
    /// Help panel of the live-section mode: the help text, and whether the section is taken in
    /// tunnel mode.
    /// </summary>
    public class LiveSectionPanel : UserControl, ISetup
    {
        private readonly Label helpLabel = new Label { Dock = DockStyle.Fill };
        /// <summary>
        /// The bold label is added after the Fill label, so it docks as a 20 px strip above the
        /// help text.
        /// </summary>
        private readonly Label tunnelLabel = new Label { Dock = DockStyle.Top, Height = 20, Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold) };

        public LiveSectionPanel(LiveSectionMode mode)
        {
            Controls.Add(helpLabel);
            Controls.Add(tunnelLabel);
            helpLabel.Text = mode.HelpText;
            // The panel starts in section mode until the mode reports otherwise.
            UpdateTunnelMode(false);
        }

        public void UpdateTunnelMode(bool tunnelMode)
        {
            tunnelLabel.Text = tunnelMode ? "Tunnel mode" : "Section mode";
        }

        public void SetupText()
        {
        }

        public void SetupMenu()
        {
        }
    }
}
