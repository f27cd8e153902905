/*
 * Lets the user place points in a scene. Each left click adds a point through the scene and
 * records the current point feature among the panel's recents. A right click or Escape ends the
 * mode, and Z removes the last point in the view's geometry. In point cloud views, mouse moves and
 * keys also refresh the cross-section and adjust its length, bearing and sweep distance as in the
 * line tool, with Control on a mouse move locking it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using PrileLin.Controls;
using PrileLin.Settings;

namespace PrileLin.Modes
{
    public class AddPointMode : InterfaceMode
    {
        #region Construction
        public AddPointMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.AddPoint;
            HelpPanel = new AddPointPanel(this);
            HelpPanel.Dock = DockStyle.Fill;
            HelpText = Program.Language["MD_0006"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }
        #endregion

        #region Methods

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                CloseMode();
            }
            else if (e.Button == MouseButtons.Left)
            {
                // The scene receives the raw mouse event rather than a converted world point.
                Scene.AddPoint(e);
                // The recents are updated, and the panel reloaded, only when a point feature is
                // selected.
                if (ApplicationSettings.Feature.CurrentPointFeature != null)
                {
                    ApplicationSettings.Feature.AddRecentFeature(ApplicationSettings.Feature.CurrentPointFeature as PointFeature);
                    (HelpPanel as AddPointPanel).ReloadRecents();
                }

                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // Uses the live button state, so moves made while the middle button is held go to the
            // base handler. Unlike the line tool, this mode draws no rubber band.
            if ((Control.MouseButtons & MouseButtons.Middle) != MouseButtons.None)
            {
                base.DoMouseMove(e);
            }
            else
            {
                if (Scene.ParentView is IPointCloudView)
                {
                    // Only Control on its own locks the section. Any other modifier state unlocks
                    // it and recomputes the section under the cursor.
                    if (Control.ModifierKeys == Keys.Control)
                    {
                        ApplicationSettings.Section.SectionLocked = true;
                    }
                    else
                    {
                        ApplicationSettings.Section.SectionLocked = false;
                        (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, e);
                    }
                }
            }
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            SectionSettings ss = ApplicationSettings.Section;
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.A:
                    ss.Length += ss.LengthIncrement;
                    break;
                case Keys.Right:
                case Keys.D:
                    // Length and sweep distance shrink only while they stay above zero, and the
                    // bearing wraps once into 0 to 360, as in the line tool.
                    if (ss.Length > ss.LengthIncrement)
                    {
                        ss.Length -= ss.LengthIncrement;
                    }
                    break;
                case Keys.Up:
                case Keys.W:
                    if (e.Shift || e.Control)
                    {
                        ss.SweepDistance += ss.SweepIncrement;
                    }
                    else
                    {
                        ss.Bearing -= ss.BearingIncrement;
                        if (ss.Bearing > 360)
                        {
                            ss.Bearing = ss.Bearing - 360;
                        }
                        else if (ss.Bearing < 0)
                        {
                            ss.Bearing = 360 + ss.Bearing;
                        }
                    }
                    break;
                case Keys.Down:
                case Keys.S:
                    if (e.Shift || e.Control)
                    {
                        if (ss.SweepDistance > ss.SweepIncrement)
                        {
                            ss.SweepDistance -= ss.SweepIncrement;
                        }
                    }
                    else
                    {
                        ss.Bearing += ss.BearingIncrement;
                        if (ss.Bearing > 360)
                        {
                            ss.Bearing = ss.Bearing - 360;
                        }
                        else if (ss.Bearing < 0)
                        {
                            ss.Bearing = 360 + ss.Bearing;
                        }
                    }
                    break;
                case Keys.Escape:
                    CloseMode();
                    break;
                case Keys.Z:
                    // Z removes the last point in the view's geometry, whatever added it.
                    if (Scene.ParentView.Geometry.Points.Count > 0)
                    {
                        Scene.ParentView.Geometry.Points.Remove(Scene.ParentView.Geometry.Points.Last());
                        Scene.DoRender();
                    }
                    break;
            }
            // This mode has no Shift case on key down, so Shift does not lock the section here,
            // although releasing Shift still unlocks it.
            if (ApplicationSettings.Section.SectionLocked)
            {
                return;
            }
            var mousePos = Program.MainForm.GetMousePos();
            var scenePos = Scene.PointToClient(mousePos);
            // The section is refreshed only when the cursor lies inside the scene.
            if (!Scene.ClientRectangle.Contains(scenePos))
            {
                return;
            }
            (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, new MouseEventArgs(MouseButtons.None, 0, scenePos.X, scenePos.Y, 0));
        }

        public override void DoKeyUp(KeyEventArgs e)
        {
            SectionSettings ss = ApplicationSettings.Section;
            switch (e.KeyCode)
            {
                case Keys.ShiftKey:
                    ApplicationSettings.Section.SectionLocked = false;
                    break;
            }
            if (ApplicationSettings.Section.SectionLocked)
            {
                return;
            }
            var mousePos = Program.MainForm.GetMousePos();
            var scenePos = Scene.PointToClient(mousePos);
            if (!Scene.ClientRectangle.Contains(scenePos))
            {
                return;
            }
            (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, new MouseEventArgs(MouseButtons.None, 0, scenePos.X, scenePos.Y, 0));
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Ending the mode redraws the scene and, unless updateButton is false, tells the
            // parent view.
            Scene.DoRender();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

        #endregion
    }
}
