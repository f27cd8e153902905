/*
 * Lets the user delete a drawn line by clicking near it in the point cloud view. A left click is
 * turned into a 3D point through an octree ray query, and the picked point's X and Y select the
 * line with the nearest vertex. That line is shown as highlighted points while a Yes/No dialog
 * asks for confirmation, and a Yes removes it from the view's geometry. Right click and Escape
 * leave the mode through CloseMode, which clears the highlight and, when asked to, tells the
 * parent view that the mode has ended.
 */
namespace PrileLin.Modes
{
    using Forms;
    using Controls;
    using BELMETO.Maths;
    using BELMETO.Services;
    using BELMETO.Models;
    using BELMETO.Models.Rendering;

    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Mode to delete a line picked in the point cloud viewer.
    /// </summary>
    public class DeleteLineMode : InterfaceMode
    {
        /******************************************************************************************/
        public DeleteLineMode(BELMETOScene scene)
        {
            // The mode identity and help text are set before the scene is stored; CloseMode later
            // passes Mode back to the parent view.
            this.Mode = InterfaceModes.DeleteLine;
            this.HelpText = Program.Language["MD_0030"];

            Program.MainForm.UpdateHelpText(this.HelpText);
            this.Scene = scene;
        }
        /******************************************************************************************/
        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }
        /******************************************************************************************/
        public override void DoMouseDown(MouseEventArgs e)
        {
            // The right button records the cursor position as the scene's mouse start and then
            // exits the mode.
            if (e.Button == MouseButtons.Right)
            {
                this.Scene.MouseStartX = e.Location.X;
                this.Scene.MouseStartY = e.Location.Y;

                this.CloseMode();
            }
            else if (e.Button == MouseButtons.Left)
            {
                // These ref arguments are filled by the octree query; only x and y are read
                // afterwards, and the colour and refTIC values are ignored.
                double x = 0;
                double y = 0;
                double z = 0;

                byte blue = 0;
                byte green = 0;
                byte red = 0;
                ushort refTIC = 0;

                // Any highlight left over from an earlier click is cleared before the new pick.
                this.Scene.UnloadRenderItem(RenderItemType.HighlightedPoints);
                this.Scene.DoRender();

                PCScene pcScene = this.Scene as PCScene;
                if (pcScene != null)
                {
                    // The original scene is searched through the whole foreground model. The
                    // selection scene is limited to filtered and selected points and the selection
                    // and deselection zones. Any other scene type ends the click, as does a ray
                    // that hits no point.
                    switch (this.Scene.Type)
                    {
                        case SceneType.ORIGINAL:
                            if (!OctreeInterop.FindClosestPoint(
                                this.Scene.GetRayFromScreenPoint(e.X, e.Y),
                                pcScene.ForegroundModel,
                                ref x,
                                ref y,
                                ref z,
                                ref blue,
                                ref green,
                                ref red,
                                ref refTIC))
                            {
                                return;
                            }

                            break;


                        case SceneType.SELECTION:

                            if (!OctreeInterop.FindClosePointFromSelection(
                                Scene.GetRayFromScreenPoint(e.X, e.Y),
                                pcScene.FilteredPoints,
                                pcScene.SelectedPoints,
                                this.Scene.ParentView.Geometry.SelectionZones,
                                this.Scene.ParentView.Geometry.DeselectionZones,
                                pcScene.ForegroundModel,
                                ref x,
                                ref y,
                                ref z,
                                ref blue,
                                ref green,
                                ref red,
                                ref refTIC))
                            {
                                return;
                            }

                            break;

                        default:
                            return;
                    }
                }

                // Every vertex of every line is compared in plan (X, Y) against the picked point,
                // with Z ignored, and the line that owns the single closest vertex wins. For
                // example, with a pick at (10, 5), a vertex of line A at (12, 5) and a vertex of
                // line B at (10, 6), line B is chosen if FnDistance gives the plan distance (2
                // versus 1). On a tie, the earlier vertex is kept.
                double distToLine = double.MaxValue;
                Line currentLine = null;
                foreach (Line line in this.Scene.ParentView.Geometry.Lines)
                {
                    double dist = 0;
                    foreach (Point3D point in line.Points)
                    {
                        dist = Vector.FnDistance(x, y, point.X, point.Y);
                        if (dist < distToLine)
                        {
                            currentLine = line;
                            distToLine = dist;
                        }
                    }
                }

                // Reached when there are no lines or none of them has any points.
                if (currentLine == null)
                {
                    return;
                }

                // Three floats are stored per vertex. X and Y are shifted by the model bounds
                // centre, but Z is not. For example, with centre (1000, 2000), the point (1005,
                // 2003, 50) becomes (5, 3, 50).
                int ii = 0;
                float[] vertex = new float[currentLine.Points.Count * 3];

                // load render item
                Point3D center = this.Scene.ModelBounds.Center;
                double xCenter = center.X;
                double yCenter = center.Y;
                for (int i = 0; i < currentLine.Points.Count; i++)
                {
                    Point3D point = currentLine.Points[i];
                    vertex[ii++] = (float)(point.X - xCenter);
                    vertex[ii++] = (float)(point.Y - yCenter);
                    vertex[ii++] = (float)point.Z;
                }

                // The vertex count passed is vertex.Length / 3, which equals the line's point
                // count.
                this.Scene.LoadRenderItem(RenderItemType.HighlightedPoints, vertex.Length / 3, vertex, null);
                this.Scene.DoRender();

                // The dialog blocks until the user answers, so the highlighted line stays visible
                // while they decide.
                DialogResult result = BELMETOMessageBox.Show(
                    string.Format(Program.Language["MB_0215"], currentLine.Code),
                    Program.Language["TT_0111"],
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation);


                // unload render items
                this.Scene.UnloadRenderItem(RenderItemType.HighlightedPoints);
                // The highlight is cleared whatever the answer is, so it is already gone before a
                // No returns.
                this.Scene.DoRender();

                if (result != DialogResult.Yes)
                {
                    return;
                }

                // Only the chosen Line instance is removed, and the view is then redrawn without
                // it.
                this.Scene.ParentView.Geometry.Lines.Remove(currentLine);

                this.Scene.DoRender();
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // The middle button only records the mouse start position.
                this.Scene.MouseStartX = e.X;
                this.Scene.MouseStartY = e.Y;
            }
        }
        /******************************************************************************************/
        public override void DoMouseMove(MouseEventArgs e)
        {
            base.DoMouseMove(e);
        }
        /******************************************************************************************/
        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }
        /******************************************************************************************/
        public override void DoKeyDown(KeyEventArgs e)
        {
            //*********************************************************
            // Esc: Exits mode
            Keys key = e.KeyCode;

            if (key == Keys.Escape)
            {
                // Escape exits the same way as a right click, but without updating the mouse
                // start.
                this.CloseMode();
            }
        }
        /******************************************************************************************/
        public override void CloseMode(bool updateButton = true)
        {
            // unload render items
            this.Scene.UnloadRenderItem(RenderItemType.HighlightedPoints);
            // The highlight is cleared first so that no highlighted points stay on screen after
            // the mode ends.
            this.Scene.DoRender();

            // Passing false skips the call back to the parent view.
            if (updateButton)
            {
                (this.Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(this.Scene.Type, this.Mode);
            }
        }
    }
}
