/*
 * Lets the user draw lines in a scene by clicking vertices into the scene's temporary line, with a
 * rubber band following the cursor, and then storing that line in the parent view's geometry. A
 * left click either adds a vertex or, when the help panel's ContinueLine option is on, starts the
 * temporary line at the nearest existing vertex. A right click opens the finalize dialog, or snaps
 * to a vertex when the temporary line has no points yet. FinishLine either appends the new
 * vertices to the line they were snapped to, when they started at that line's last vertex and the
 * codes match, or adds a new line. In point cloud views, mouse moves and key presses also refresh
 * a cross-section whose length, bearing and sweep distance the keys adjust, unless the section is
 * locked with Control or Shift.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Settings;

namespace PrileLin.Modes
{
    public class AddLineMode : InterfaceMode
    {
        /// <summary>
        /// StartLine: the temp line began at a vertex that is not the end of its line.
        /// ContinueLine: it began at a line's last vertex. None until ContinueLine runs, and again
        /// once a line is finished.
        /// </summary>
        private enum SubMode
        {
            StartLine,
            ContinueLine,
            None
        }
        private SubMode subMode = SubMode.None;
        /// <summary>
        /// Set in ContinueLine only when the nearest vertex found so far is a line's last vertex.
        /// FinishLine reads it only while subMode is ContinueLine, so a value left over after a
        /// line is finished is ignored.
        /// </summary>
        private Line closestLine { get; set; }
        #region Construction
        public AddLineMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.AddLine;
            HelpPanel = new AddLinePanel(this) { Dock = DockStyle.Fill };
            HelpText = Program.Language["MD_0004"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }
        #endregion

        #region Methods

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                HelpText = Program.Language["MD_0005"];
                Program.MainForm.UpdateHelpText(HelpText);
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                // An existing but empty temporary line means no vertex has been placed yet. The
                // right click then picks a starting vertex from the existing lines instead of
                // finishing anything, and with no lines at all the click is ignored.
                if (Scene.TempLine != null && Scene.TempLine.Points != null && Scene.TempLine.Points.Count == 0)
                {
                    if (Scene.ParentView.Geometry.Lines != null && Scene.ParentView.Geometry.Lines.Count > 0)
                    {
                        ContinueLine(e);
                    }
                    else
                    {
                        return;
                    }
                }
                else if (FinalizeLineTool())
                {
                    // FinalizeLineTool returned true because the dialog was cancelled or a new
                    // line was chosen, so the mode stays active.
                    return;
                }
                else
                {
                    // The dialog was exited, or finishing chose not to start a new line, so the
                    // mode ends.
                    CloseMode();
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                HelpText = Program.Language["MD_0005"];
                Program.MainForm.UpdateHelpText(HelpText);
                // With the panel's continue option on, every left click restarts the temporary
                // line at the nearest existing vertex, dropping any vertices placed so far. It
                // returns before the press position is recorded.
                if ((HelpPanel as AddLinePanel).ContinueLine)
                {
                    ContinueLine(e);
                    return;
                }
                else
                {
                    // Otherwise the click is turned into a world point and appended to the
                    // temporary line.
                    Scene.AddLinePoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
                }
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // A middle press only records its position; moves made while the middle button is
                // held are passed to the base handler.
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
            // Tests the live button state rather than e.Button, so any move made while the middle
            // button is held skips the rubber band and the section update.
            if ((Control.MouseButtons & MouseButtons.Middle) != MouseButtons.None)
            {
                base.DoMouseMove(e);
            }
            else
            {
                // Updates the rubber band with the cursor's world point.
                Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
                if (Scene.ParentView is IPointCloudView)
                {
                    // Exact equality means only Control on its own locks the section. Control with
                    // Shift or Alt falls to the else branch, which unlocks the section and
                    // recomputes it at the cursor.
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
            // Holding Shift repeats KeyDown, and once the section is locked these repeats are
            // dropped before anything is refreshed.
            if ((e.KeyCode == Keys.ShiftKey) && ApplicationSettings.Section.SectionLocked)
            {
                return;
            }
            SectionSettings ss = ApplicationSettings.Section;
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.A:
                    // Left and A lengthen the section by one increment, with no upper limit.
                    ss.Length += ss.LengthIncrement;
                    break;
                case Keys.Right:
                case Keys.D:
                    // Shortening happens only while the result stays above zero: with Length 5 and
                    // increment 2 it goes 5, 3, 1 and then stays at 1.
                    if (ss.Length > ss.LengthIncrement)
                    {
                        ss.Length -= ss.LengthIncrement;
                    }
                    break;
                case Keys.Up:
                case Keys.W:
                    // With Shift or Control held, Up and W change the sweep distance instead of
                    // the bearing.
                    if (e.Shift || e.Control)
                    {
                        ss.SweepDistance += ss.SweepIncrement;
                    }
                    else
                    {
                        // Up decreases the bearing and Down increases it. A single wrap keeps it
                        // within 0 to 360: bearing 2 with increment 5 gives -3, then 357.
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
                        // As with Length, this key never takes the sweep distance to or below
                        // zero.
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
                case Keys.Enter:
                    // Enter stores the line open; C stores it closed, with IsPoly set.
                    FinishLine(false);
                    break;
                case Keys.C:
                    FinishLine(true);
                    break;
                case Keys.Z:
                    // Z removes the last vertex of the temporary line.
                    if (Scene.TempLine != null && Scene.TempLine.Points.Count > 0)
                    {
                        Scene.TempLine.Points.Remove(Scene.TempLine.Points.Last());
                        if (Scene.TempLine.Points.Count < 1)
                        {
                            // With no vertices left, the mode goes back to its start help text and
                            // drops the temporary line's rendering.
                            HelpText = Program.Language["MD_0004"];
                            Program.MainForm.UpdateHelpText(HelpText);
                            Scene.UnloadRenderItem(RenderItemType.TempLine);
                            Scene.DoRender();
                        }
                        else
                        {
                            // Key events carry no position, so the cursor is read from the main
                            // form and converted to scene coordinates to redraw the rubber band
                            // from the new last vertex.
                            var pos = Program.MainForm.GetMousePos();
                            var clientPos = Scene.PointToClient(pos);
                            Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(clientPos.X, clientPos.Y));
                        }
                    }

                    break;
                case Keys.ShiftKey:
                    ApplicationSettings.Section.SectionLocked = true;
                    break;
            }
            // A locked section, or a perpendicular section once the line has a vertex, is left as
            // it is. Otherwise the section is refreshed at the cursor so key adjustments show at
            // once.
            if (ApplicationSettings.Section.SectionLocked || (ApplicationSettings.Section.UsePerpendicularSection && Scene.TempLine.Points.Count >= 1))
            {
                return;
            }
            var mousePos = Program.MainForm.GetMousePos();
            var scenePos = Scene.PointToClient(mousePos);
            // Key events can arrive while the cursor is outside the scene, and no section is
            // computed for such positions.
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
                    // Releasing Shift clears the lock whatever set it, including a Control lock
                    // from a mouse move, and then redraws the section at the cursor.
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

        private void ContinueLine(MouseEventArgs e)
        {
            // Casts a ray through the clicked pixel and looks for the stored vertex nearest to it.
            // The comparison is strict, so on a tie the first vertex found wins.
            var ray = Scene.GetRayFromScreenPoint(e.X, e.Y);
            double distance = double.MaxValue;
            var point = new Point3D();
            string code = "";
            bool atEnd = false;
            foreach (var line in Scene.ParentView.Geometry.Lines)
            {
                foreach (var pnt in line.Points)
                {
                    // The returned value is used as the vertex's distance to the ray and is
                    // minimized across every vertex of every line.
                    double t = Vector.ClosestDistanceOnALine(ray.Origin.X, ray.Origin.Y, ray.Origin.Z,
                        ray.End.X, ray.End.Y, ray.End.Z,
                        pnt.X, pnt.Y, pnt.Z);
                    if (t < distance)
                    {
                        // Copying keeps the temporary line from sharing the stored vertex object.
                        point = pnt.Copy();
                        distance = t;
                        code = line.Code;
                        // atEnd always describes the current nearest vertex, so after the loop it
                        // tells whether the overall nearest vertex ends its line.
                        if (pnt == line.Points.Last())
                        {
                            this.closestLine = line;
                            atEnd = true;
                        }
                        else
                        {
                            atEnd = false;
                        }
                    }
                }
            }
            if (atEnd)
            {
                this.subMode = SubMode.ContinueLine;
            }
            else
            {
                this.subMode = SubMode.StartLine;
            }
            // The temporary line is replaced, so any vertices already placed are dropped. Its
            // first vertex is the snapped point and its start label is the code of that point's
            // line; with no vertices anywhere, the point stays a default Point3D and the label
            // stays empty.
            Scene.TempLine = new Line();
            Scene.TempLine.Points = new System.Collections.Generic.List<Point3D>();
            Scene.TempLine.Points.Add(point);
            Scene.TempLine.startLabel = code;
        }

        private bool FinalizeLineTool()
        {
            // Shows the dialog modally. The return value tells DoMouseDown whether to keep the
            // mode open.
            FinalizeLineDialog d = new FinalizeLineDialog(Scene.ParentView);
            d.ShowDialog();
            if (d.Exit)
            {
                return false;
            }
            else if (d.Cancelled)
            {
                return true;
            }
            else
            {
                // The dialog's choices are saved to the settings before the line is finished.
                ApplicationSettings.Line.StartNew = d.StartNew;
                ApplicationSettings.Line.IsPoly = d.IsPoly;

                var startNew = d.StartNew;

                // With no vertices nothing is stored, but the start-new choice still decides
                // whether the mode stays open.
                if (Scene.TempLine.Points.Count > 0)
                {
                    FinishLine(d.IsPoly);
                    return startNew;
                }
                else
                {
                    return startNew;
                }
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Drops the temporary line's rendering, unlocks the section and leaves an empty
            // temporary line. Passing updateButton as false skips telling the parent view.
            Scene.UnloadRenderItem(RenderItemType.TempLine);
            ApplicationSettings.Section.SectionLocked = false;
            Scene.TempLine = new Line();
            Scene.DoRender();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

        public void FinishLine(bool closed)
        {
            // The current line feature is added to the recents before the empty check, so pressing
            // Enter on an empty line still records it.
            if (ApplicationSettings.Feature.CurrentLineFeature != null)
            {
                ApplicationSettings.Feature.AddRecentFeature(ApplicationSettings.Feature.CurrentLineFeature as LineFeature);
            }
            if (Scene.TempLine.Points.Count <= 0)
            {
                return;
            }
            Scene.TempLine.IsPoly = closed;
            // The new line takes its code, colour and width from the last used line feature. When
            // there is none, it gets an empty code, black and width 0.2.
            var feature = ApplicationSettings.Feature.LastLineFeature;
            if (feature != null)
            {
                Scene.TempLine.Code = feature.Code;
                Scene.TempLine.Color = System.Drawing.Color.FromArgb(feature.R, feature.G, feature.B);
                Scene.TempLine.Thickness = feature.Width;
            }
            else
            {
                Scene.TempLine.Code = "";
                Scene.TempLine.Color = System.Drawing.Color.FromArgb(0, 0, 0);
                Scene.TempLine.Thickness = 0.2;
            }
            // A line started at another line's last vertex is merged into that line only when the
            // two codes are the same.
            if (this.subMode == SubMode.ContinueLine && this.closestLine != null)
            {
                if (this.closestLine.Code == Scene.TempLine.Code)
                {
                    // Index 0 is the copied end vertex already stored in closestLine, so only the
                    // later vertices are appended: a temporary line [E, P1, P2] adds P1 and P2.
                    // The existing line's open or closed state is replaced by this one.
                    this.closestLine.Points.AddRange(Scene.TempLine.Points.GetRange(1, (Scene.TempLine.Points.Count - 1)));
                    this.closestLine.IsPoly = closed;

                    (Scene.ParentView as IPointCloudView)?.RedrawLines();
                }
                else
                {
                    // When the codes differ, the temporary line, including its snapped first
                    // vertex, becomes a separate new line.
                    var line = Scene.TempLine.Copy();
                    // The ID is the line count before the add, so a view holding 3 lines gives the
                    // new one ID 3.
                    line.SetID(Scene.ParentView.Geometry.Lines.Count);
                    Scene.ParentView.Geometry.Lines.Add(line);

                    (Scene.ParentView as IPointCloudView)?.AddLineToScene(line);
                }
            }
            else
            {
                var line = Scene.TempLine.Copy();
                line.SetID(Scene.ParentView.Geometry.Lines.Count);
                Scene.ParentView.Geometry.Lines.Add(line);

                (Scene.ParentView as IPointCloudView)?.AddLineToScene(line);
            }

            // Resetting the temporary line and subMode means the next click starts a fresh line.
            Scene.TempLine = new Line();
            this.subMode = SubMode.None;
            Scene.UnloadRenderItem(RenderItemType.TempLine);
            Scene.DoRender();
            (HelpPanel as AddLinePanel).ReloadRecents();
            HelpText = Program.Language["MD_0004"];
            Program.MainForm.UpdateHelpText(HelpText);
        }
        #endregion
    }
}
