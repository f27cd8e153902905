/*
 * Turns a line drawn in the point cloud view into an alignment string saved as an .nst file. A
 * left click picks a 3D point through an octree ray query on the view's current octree, and the
 * line (of at least two points) whose vertex lies nearest in plan is highlighted.
 * SaveLineAsAlignment then asks for a name, builds the file path under the project folder, handles
 * overwriting, and writes the file. Any alignment it returns is passed to the file controller.
 * Right click and Escape leave the mode through CloseMode, which clears the highlight and can
 * notify the parent view.
 */
namespace PrileLin.Modes
{
    using System;
    using System.Windows.Forms;

    using BELMETO.Maths;
    using BELMETO.Models;
    using BELMETO.Services;
    using BELMETO.Models.Rendering;

    using Controls;
    using Forms;

    /// <summary>
    /// Line to string mode: Converts a Line drawn in the point cloud to an Alignment/string (NST) file.
    /// </summary>
    public class LineToStringMode : InterfaceMode
    {
        /******************************************************************************************/
        public LineToStringMode(BELMETOScene scene)
        {
            // The mode identity and help text are set before the scene is stored; CloseMode later
            // passes Mode back to the parent view.
            this.Mode = InterfaceModes.LineToString;
            this.HelpText = Program.Language["MD_0026"];

            Program.MainForm.UpdateHelpText(this.HelpText);
            this.Scene = scene;
        }
        /******************************************************************************************/
        public override void DoMouseUp(MouseEventArgs e) { base.DoMouseUp(e); }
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
                // afterwards.
                double x = 0;
                double y = 0;
                double z = 0;

                byte blue = 0;
                byte green = 0;
                byte red = 0;
                ushort refTIC = 0;

                // The highlight from the previous conversion stays on screen until this next left
                // click or until CloseMode.
                this.Scene.UnloadRenderItem(RenderItemType.HighlightedPoints);
                this.Scene.DoRender();

                IPointCloudView pointCloudView = this.Scene.ParentView as IPointCloudView;
                // The whole pick and save sequence runs only when the parent view is a point cloud
                // view, because the octree comes from that view.
                if (pointCloudView != null)
                {
                    switch (this.Scene.Type)
                    {
                        // The original scene queries the view's current octree directly.
                        case SceneType.ORIGINAL:
                            if (!OctreeInterop.FindClosestPoint(
                                this.Scene.GetRayFromScreenPoint(e.X, e.Y),
                                pointCloudView.CurrentOctree,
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

                            // The selection query needs the PCScene's filtered and selected point
                            // sets, so any other scene class ends the click.
                            PCScene pcScene = this.Scene as PCScene;
                            if (pcScene == null)
                            {
                                return;
                            }

                            if (!OctreeInterop.FindClosePointFromSelection(
                                this.Scene.GetRayFromScreenPoint(e.X, e.Y),
                                pcScene.FilteredPoints,
                                pcScene.SelectedPoints,
                                this.Scene.ParentView.Geometry.SelectionZones,
                                this.Scene.ParentView.Geometry.DeselectionZones,
                                pointCloudView.CurrentOctree,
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

                        // Any other scene type, or a ray that hits no point, ends the click
                        // without changes.
                        default:
                            return;
                    }

                    // The nearest line is chosen by the single closest vertex in plan (X, Y), with
                    // Z ignored and the minimum tracked across all lines.
                    double distToLine = double.MaxValue;
                    Line currentLine = null;

                    foreach (Line line in this.Scene.ParentView.Geometry.Lines)
                    {
                        // Lines with fewer than two points are skipped, so one point alone can
                        // never be converted.
                        if (line.Points.Count < 2)
                        {
                            continue;
                        }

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

                    // Reached when no line has two or more points.
                    if (currentLine == null)
                    {
                        return;
                    }

                    // Three floats are stored per vertex. X and Y are shifted by the model bounds
                    // centre, but Z is not. For example, with centre (1000, 2000), the point
                    // (1005, 2003, 50) becomes (5, 3, 50).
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

                    this.Scene.LoadRenderItem(RenderItemType.HighlightedPoints, vertex.Length / 3, vertex, null);
                    this.Scene.DoRender();

                    // A null result means the user cancelled, declined to overwrite, or an error
                    // was already shown.
                    Alignment alignment = this.SaveLineAsAlignment(currentLine);

                    if (alignment == null)
                    {
                        return;
                    }

                    // The file controller is only told about the alignment after it has been
                    // written to disk.
                    Program.FileController.UpdateAlignment(alignment);
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // The middle button only records the mouse start position.
                this.Scene.MouseStartX = e.Location.X;
                this.Scene.MouseStartY = e.Location.Y;
            }
        }
        /******************************************************************************************/
        public override void DoMouseMove(MouseEventArgs e) { base.DoMouseMove(e); }
        /******************************************************************************************/
        public override void DoMouseWheel(MouseEventArgs e) { base.DoMouseWheel(e); }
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
            // The highlight left after a conversion is removed here when the mode ends.
            this.Scene.DoRender();

            // Passing false skips the call back to the parent view.
            if (updateButton)
            {
                (this.Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(this.Scene.Type, this.Mode);
            }
        }
        /******************************************************************************************/
        public Alignment SaveLineAsAlignment(Line currentLine)
        {
            try
            {
                if (currentLine == null)
                {
                    return null;
                }

                // The prompt is pre-filled with the line's code, and whatever the user enters
                // names both the folder and the file.
                UserPrompt userPrompt = new UserPrompt(Program.Language["MB_0205"], Program.Language["MB_0206"], currentLine.Code, false);
                if (userPrompt.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
                String value = userPrompt.Value;

                // For the value "A1", the folder is ProjectPath//Alignment Strings//A1// and the
                // file is A1.nst inside it.
                String folderPath = ApplicationSettings.Window.ProjectPath + "//" + "Alignment Strings" + "//" + value + "//";

                // The folder is created before the overwrite check, so declining to overwrite
                // still leaves the folder in place.
                if (!System.IO.Directory.Exists(folderPath))
                {
                    System.IO.Directory.CreateDirectory(folderPath);
                }

                string filePath = folderPath + value + ".nst";

                // if the file already exists prompt if the user wants to overwrite it
                if (System.IO.File.Exists(filePath))
                {
                    // Only Yes continues; No and Cancel both return null and leave the existing
                    // file untouched.
                    if (BELMETOMessageBox.Show(
                        Program.Language["MB_0030"],
                        Program.Language["MB_0031"],
                        MessageBoxButtons.YesNoCancel,
                        MessageBoxIcon.Warning) != DialogResult.Yes)
                    {
                        return null;
                    }

                    // The old file is deleted before the new alignment is written to the same
                    // path.
                    System.IO.File.Delete(filePath);
                }

                // The alignment is built from the line's points and the target path, and SaveNST
                // then writes it to that path.
                Alignment alignment = new Alignment();
                alignment.LineToString(currentLine.Points, filePath);
                alignment.SaveNST(filePath);

                return alignment;
            }
            catch (Exception ex)
            {
                // Any exception, such as one from creating the folder or writing the file, is
                // shown to the user. The method then returns null.
                BELMETOMessageBox.Show(
                    ex.Message,
                    Program.Language.Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                // Callers treat this null the same as a cancellation, so nothing is sent to the
                // file controller.
                return null;
            }
        }
    }
}
