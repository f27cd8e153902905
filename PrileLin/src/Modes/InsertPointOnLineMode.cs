/*
 * Inserts a picked cloud point into the nearest line, while mouse moves and keys also drive a
 * cross-section display through ApplicationSettings.Section. DoMouseDown resolves a left click to
 * a cloud point and hands its position and colour to InsertPoint. InsertPoint scores every segment
 * of every line in plan (X and Y) and inserts a new vertex at the best index. It stores the chosen
 * line and a copy taken before the insert, which the Z key in DoKeyDown uses to restore the line.
 * Mouse moves and most key presses ask the parent view for a new cross section unless Shift has
 * locked it.
 */
using System;
using System.Linq;
using Point = System.Drawing.Point;
using Point3D = BELMETO.Models.Point3D;
using Vector = BELMETO.Maths.Vector;
using BELMETO.Models.Rendering;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Services;

namespace PrileLin.Modes
{
    public class InsertPointOnLineMode : InterfaceMode
    {
        #region Variables
        /// <summary>
        /// The line that received the last inserted point, and its copy from before the insert.
        /// </summary>
        Line currentLine;
        Line currentLineBackup;
        /// <summary>
        /// Index where the new vertex goes: i+1 for the segment starting at vertex i, or Count to
        /// append.
        /// </summary>
        int currentPointIndex;
        #endregion

        #region Constructor

        public InsertPointOnLineMode(Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.InsertPointOnLine;
            HelpText = Program.Language["MD_0011"];
            Program.MainForm.UpdateHelpText(HelpText);
            this.Scene = scene;
        }

        #endregion

        #region MouseFunctions
        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) //Escape if right click pressed
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                CloseMode();
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Cleared first so Z cannot restore a line from an earlier click once a new click
                // starts.
                currentLine = null;
                currentLineBackup = null;
                double tempX = 0, tempY = 0, tempZ = 0;
                byte tempR = 0, tempG = 0, tempB = 0;
                ushort intensity = 0;
                #region GetPoint

                // Clicks do nothing unless the parent view is a point-cloud view and the scene is
                // a PCScene of type ORIGINAL or SELECTION. A failed cloud search also returns
                // without inserting.
                if (!(Scene.ParentView is IPointCloudView pcView))
                    return;

                if (Scene is Controls.PCScene pcScene)
                {
                    if (Scene.Type == SceneType.ORIGINAL)
                    {
                        if (!OctreeInterop.FindClosestPoint(Scene.GetRayFromScreenPoint(e.X, e.Y), pcView.CurrentOctree, ref tempX, ref tempY, ref tempZ, ref tempR, ref tempG, ref tempB, ref intensity))
                            return;
                    }
                    else if (Scene.Type == SceneType.SELECTION)
                    {
                        // SELECTION scenes add the filtered and selected points and the selection
                        // and deselection zones to the search.
                        if (!OctreeInterop.FindClosePointFromSelection(Scene.GetRayFromScreenPoint(e.X, e.Y), pcScene.FilteredPoints, pcScene.SelectedPoints, Scene.ParentView.Geometry.SelectionZones, Scene.ParentView.Geometry.DeselectionZones, pcView.CurrentOctree, ref tempX, ref tempY, ref tempZ, ref tempR, ref tempG, ref tempB, ref intensity))
                            return;
                    }
                    else
                        return;

                    InsertPoint(tempX, tempY, tempZ, tempR, tempG, tempB);
                }

                #endregion
            }
            else if (e.Button == MouseButtons.Middle)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) == MouseButtons.Middle)
            {
                base.DoMouseMove(e);
            }
            else
            {
                // Holding exactly Shift, with no other modifier, locks the section so moves stop
                // rebuilding it. Any other move unlocks it and rebuilds the section at the cursor.
                if (Control.ModifierKeys == Keys.Shift)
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

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }
        #endregion


        public override void DoKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.A:
                case Keys.Left:
                    // Length grows without limit but shrinks only while it is larger than one
                    // increment. Example: Length 3 with increment 1 goes to 2, then 1, then stays
                    // at 1.
                    ApplicationSettings.Section.Length += ApplicationSettings.Section.LengthIncrement;
                    break;
                case Keys.D:
                case Keys.Right:
                    if (ApplicationSettings.Section.Length > ApplicationSettings.Section.LengthIncrement)
                    {
                        ApplicationSettings.Section.Length -= ApplicationSettings.Section.LengthIncrement;
                    }

                    break;
                case Keys.W:
                case Keys.Up:
                    // With Shift or Control the key changes SweepDistance; otherwise it turns the
                    // bearing, with W and Up subtracting the increment and S and Down adding it.
                    if (e.Shift || e.Control)
                    {
                        ApplicationSettings.Section.SweepDistance += ApplicationSettings.Section.SweepIncrement;
                    }
                    else
                    {
                        ApplicationSettings.Section.Bearing -= ApplicationSettings.Section.BearingIncrement;
                        // A single 360 correction keeps the bearing within 0 to 360 inclusive
                        // while the increment is below 360. Example: 5 minus 10 gives -5, which
                        // becomes 355.
                        if (ApplicationSettings.Section.Bearing > 360.0)
                        {
                            ApplicationSettings.Section.Bearing -= 360.0;
                        }
                        else if (ApplicationSettings.Section.Bearing < 0.0)
                        {
                            ApplicationSettings.Section.Bearing += 360.0;
                        }
                    }
                    break;
                case Keys.S:
                case Keys.Down:
                    if (e.Shift || e.Control)
                    {
                        // SweepDistance is lowered only while it is greater than one increment,
                        // the same rule as for Length.
                        if (ApplicationSettings.Section.SweepDistance > ApplicationSettings.Section.SweepIncrement)
                        {
                            ApplicationSettings.Section.SweepDistance -= ApplicationSettings.Section.SweepIncrement;
                        }
                    }
                    else
                    {
                        // Example: 355 plus an increment of 10 gives 365, which the check below
                        // turns into 5.
                        ApplicationSettings.Section.Bearing += ApplicationSettings.Section.BearingIncrement;
                        if (ApplicationSettings.Section.Bearing > 360.0)
                        {
                            ApplicationSettings.Section.Bearing -= 360.0;
                        }
                        else if (ApplicationSettings.Section.Bearing < 0.0)
                        {
                            ApplicationSettings.Section.Bearing += 360.0;
                        }
                    }

                    break;
                case Keys.ShiftKey:
                    // Pressing Shift locks at once, so the refresh below is skipped for this key.
                    ApplicationSettings.Section.SectionLocked = true;
                    break;
                case Keys.Escape:
                    // CloseMode releases any lock, so Escape still reaches the section refresh
                    // below.
                    CloseMode();
                    break;
                case Keys.Z:
                    //restore the line as it was before the point was inserted
                    if (currentLine == null || currentLineBackup == null)
                        return;
                    // The vertex list is rebuilt inside the same Line object from copies of the
                    // backup. The backup is kept, so repeated Z gives the same result.
                    currentLine.Points.Clear();
                    foreach (BELMETO.Models.Point3D pt in currentLineBackup.Points)
                        currentLine.Points.Add(pt.Copy());
                    (Scene.ParentView as IPointCloudView)?.AddLineToScene(currentLine);
                    break;
            }

            // After any key, an unlocked section is rebuilt at the current mouse position, but
            // only when the mouse is inside the scene. A button-less MouseEventArgs is built from
            // that position because no mouse event is available here.
            if (ApplicationSettings.Section.SectionLocked)
            {
                return;
            }
            
            Point pos = Scene.PointToClient(Program.MainForm.GetMousePos());
            if (!Scene.ClientRectangle.Contains(pos))
            {
                return;
            }

            (Scene.ParentView as ICrossSection)?.GetCrossSection(Scene, new MouseEventArgs(MouseButtons.None, 0, pos.X, pos.Y, 0));
        }

        /// <summary>
        /// Scores each candidate by plan distance from (x, y), keeps the lowest, and inserts a
        /// vertex with the given z into that line; r, g and b go only to UpdateCurrentPoint. Lines
        /// with no vertices give no candidates, so after DoMouseDown's reset, nothing is inserted
        /// when no line gives one.
        /// </summary>
        public void InsertPoint(double x, double y, double z, byte r, byte g, byte b)
        {
            double distance = double.MaxValue;
            foreach (Line line in Scene.ParentView.Geometry.Lines)
            {
                double offset = 0.0, distToStart = 0.0;
                for (int i = 0; i < line.Points.Count - 1; i++)
                {
                    Point3D a = line.Points[i];
                    Point3D b2 = line.Points[i + 1];
                    double lineLength = Vector.FnDistance(a.X, a.Y, b2.X, b2.Y);
                    double bearing = 0.0, reducedBearing = 0.0;
                    // RPC fills bearing from a and b2, and DistanceAndOffsetFromLine uses a and
                    // that bearing to fill distToStart and offset for the click. Only the size of
                    // the offset is kept.
                    BELMETO.Maths.Trig.RPC(a.X, a.Y, b2.X, b2.Y, ref bearing, ref reducedBearing, 1.0);
                    BELMETO.Maths.Trig.DistanceAndOffsetFromLine(a.X, a.Y, bearing, x, y, ref distToStart, ref offset);
                    offset = Math.Abs(offset);
                    // A click whose distToStart falls before the segment start or beyond its
                    // length gets a penalty equal to the plan distance to the nearer end. Example
                    // with a=(0,0), b2=(10,0) and a click at (12,1): if distToStart is 12 and
                    // offset is 1, the score becomes 1 + min(12.04, 2.24) = 3.24.
                    if (distToStart > lineLength || distToStart < 0.0)
                    {
                        offset += Math.Min(Vector.FnDistance(a.X, a.Y, x, y), Vector.FnDistance(b2.X, b2.Y, x, y));
                    }
                    // Only a strictly lower score wins, so on ties the earlier segment or line
                    // keeps the insert. A fresh copy of the winning line is taken each time as the
                    // undo backup.
                    if (offset < distance)
                    {
                        currentPointIndex = i + 1;
                        currentLine = line;
                        currentLineBackup = line.Copy();
                        distance = offset;
                    }
                }
                // A closed line (IsPoly) also scores its closing segment from the last vertex to
                // the first. Index Count appends the new vertex, which places it between those
                // two.
                if (line.IsPoly && line.Points.Count >= 2)
                {
                    Point3D a = line.Points.Last();
                    Point3D b2 = line.Points.First();
                    double lineLength = Vector.FnDistance(a.X, a.Y, b2.X, b2.Y);
                    double bearing = 0.0, reducedBearing = 0.0;
                    BELMETO.Maths.Trig.RPC(a.X, a.Y, b2.X, b2.Y, ref bearing, ref reducedBearing, 1.0);
                    BELMETO.Maths.Trig.DistanceAndOffsetFromLine(a.X, a.Y, bearing, x, y, ref distToStart, ref offset);
                    offset = Math.Abs(offset);
                    if (distToStart > lineLength || distToStart < 0.0)
                    {
                        offset += Math.Min(Vector.FnDistance(a.X, a.Y, x, y), Vector.FnDistance(b2.X, b2.Y, x, y));
                    }
                    if (offset < distance)
                    {
                        currentPointIndex = line.Points.Count;
                        currentLine = line;
                        currentLineBackup = line.Copy();
                        distance = offset;
                    }
                }
                // A one-vertex line has no segment, so it is scored by plain distance to that
                // vertex and the point is appended after it.
                if (line.Points.Count == 1)
                {
                    offset = Vector.FnDistance(line.Points.First().X, line.Points.First().Y, x, y);
                    if (offset < distance)
                    {
                        currentPointIndex = line.Points.Count;
                        currentLine = line;
                        currentLineBackup = line.Copy();
                        distance = offset;
                    }
                }
            }
            if (currentLine != null)
            {
                // The insert happens before the view check, so the geometry changes even when the
                // parent view is not a point-cloud view.
                currentLine.Points.Insert(currentPointIndex, new BELMETO.Models.Point3D(x, y, z));
                if (!(Scene.ParentView is IPointCloudView pcView))
                    return;
                pcView.AddLineToScene(currentLine);

                pcView.UpdateCurrentPoint(x, y, z, r, g, b, true, currentLine.Code);
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Releases a Shift lock so it does not stay set in ApplicationSettings after the mode
            // ends, then renders and notifies the parent view only when updateButton is true.
            ApplicationSettings.Section.SectionLocked = false;
            Scene.DoRender();
            if (updateButton)
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
        }
    }
}
