/*
 * Moves an existing line vertex or coded point, using one of two workflows chosen by Scene.Is2D.
 * In 2D, a left press picks the nearest item and sets dragging; mouse moves then copy the cursor's
 * X and Y into it, and the release snaps it to the nearest cloud point along the ray. In 3D, a
 * first left click picks and highlights the item and sets startSelected, and a second left click
 * places it on the cloud point found under the cursor. Both workflows keep copies taken at pick
 * time, which Z uses to put the item back. Every change is pushed to the view through
 * AddLineToScene or AddPointToScene, followed by UpdateCurrentPoint.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Point = System.Drawing.Point;
using Point3D = BELMETO.Models.Point3D;
using Vector = BELMETO.Maths.Vector;
using BELMETO.Models.Rendering;
using BELMETO.Models;
using BELMETO.Services;

namespace PrileLin.Modes
{
    public class DragPointMode : InterfaceMode
    {
        #region Variables

        /// <summary>
        /// The item being moved. After a pick, the line pair and the coded point are never both
        /// set.
        /// </summary>
        Line currentLine;
        Point3D currentLinePoint;
        CodedPoint currentCodedPoint;
        /// <summary>
        /// True only in 2D, from the picking press until the left release; DoMouseMove moves the
        /// item only while it is set.
        /// </summary>
        bool dragging;

        /// <summary>
        /// True in 3D between the picking click and the placing click; it decides which half of the
        /// left-click branch in DoMouseDown runs.
        /// </summary>
        bool startSelected;

        /// <summary>
        /// Copies taken when the item is picked; Z copies their coordinates back.
        /// </summary>
        Line currentLineBackup;
        Point3D currentLinePointBackup;
        CodedPoint currentCodedPointBackup;

        #endregion

        #region Constructor

        public DragPointMode(Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.DragPoint;
            this.Scene = scene;
            // A different help text key is shown for 2D and 3D because the two workflows take
            // different mouse steps.
            if(Scene.Is2D)
                HelpText = Program.Language["MD_0028"];
            else
                HelpText = Program.Language["MD_0010"];
            Program.MainForm.UpdateHelpText(HelpText);
        }

        #endregion
        
        public override void DoMouseUp(MouseEventArgs e)
        {
            // Only a left release ends a 2D drag; other buttons go to the base class.
            if (e.Button == MouseButtons.Left)
            {
                if (dragging)
                {
                    double tempX = 0, tempY = 0, tempZ = 0;
                    byte tempR = 0, tempG = 0, tempB = 0;
                    ushort intensity = 0;

                    // dragging is cleared before any lookup, so a failed snap still ends the drag
                    // and leaves the item where the last mouse move put it.
                    dragging = false;

                    if (!(Scene.ParentView is IPointCloudView pcView))
                        return;

                    // The snap searches pcView.CurrentOctree along the ray under the release
                    // position and, unlike the moves, also sets Z. If nothing is found, the method
                    // returns without a final view update.
                    if (!OctreeInterop.FindClosestPoint(Scene.GetRayFromScreenPoint(e.X, e.Y), pcView.CurrentOctree, ref tempX, ref tempY, ref tempZ, ref tempR, ref tempG, ref tempB, ref intensity))
                        return;
                    if(currentLinePoint != null)
                    {
                        currentLinePoint.X = tempX;
                        currentLinePoint.Y = tempY;
                        currentLinePoint.Z = tempZ;
                        // The whole edited line is handed to the view again, followed by the moved
                        // vertex's position and the line's colour and code.
                        pcView.AddLineToScene(currentLine);
                        pcView.UpdateCurrentPoint(currentLinePoint.X, currentLinePoint.Y, currentLinePoint.Z, currentLine.Color.R, currentLine.Color.G, currentLine.Color.B, true, currentLine.Code);
                    }
                    else if(currentCodedPoint != null)
                    {
                        currentCodedPoint.X = tempX;
                        currentCodedPoint.Y = tempY;
                        currentCodedPoint.Z = tempZ;

                        pcView.AddPointToScene(currentCodedPoint);

                        pcView.UpdateCurrentPoint(currentCodedPoint.X, currentCodedPoint.Y, currentCodedPoint.Z, currentCodedPoint.Color.R, currentCodedPoint.Color.G, currentCodedPoint.Color.B, true, currentCodedPoint.Code);
                    }
                }
            }
            else
            {
                base.DoMouseUp(e);
            }
        }

        
        public override void DoMouseDown(MouseEventArgs e)
        {
            // Right click records the press position and leaves the mode, so an unplaced 3D
            // selection is dropped by CloseMode.
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                CloseMode();
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Second click in 3D: the item picked earlier is moved to the cloud point under
                // the cursor.
                if (startSelected)
                {
                    double tempX = 0, tempY = 0, tempZ = 0;
                    byte tempR = 0, tempG = 0, tempB = 0;
                    ushort intensity = 0;

                    // Without a point-cloud parent view, the click is ignored and startSelected
                    // stays set, so a later click can still place the item.
                    if (!(Scene.ParentView is IPointCloudView pcView))
                        return;
                    
                    #region GetPoint
                    // Scenes other than SELECTION search CurrentOctree directly, while SELECTION
                    // scenes also pass the filtered and selected points and the selection and
                    // deselection zones. A failed search returns before startSelected is cleared,
                    // so the user can simply click again.
                    if (Scene is Controls.PCScene pcScene)
                    {
                        if (pcScene.Type != SceneType.SELECTION)
                        {
                            if (!OctreeInterop.FindClosestPoint(Scene.GetRayFromScreenPoint(e.X, e.Y), pcView.CurrentOctree, ref tempX, ref tempY, ref tempZ, ref tempR, ref tempG, ref tempB, ref intensity))
                                return;
                        }
                        else
                        {
                            if (!OctreeInterop.FindClosePointFromSelection(Scene.GetRayFromScreenPoint(e.X, e.Y), pcScene.FilteredPoints, pcScene.SelectedPoints, Scene.ParentView.Geometry.SelectionZones, Scene.ParentView.Geometry.DeselectionZones, pcView.CurrentOctree, ref tempX, ref tempY, ref tempZ, ref tempR, ref tempG, ref tempB, ref intensity))
                                return;
                        }
                    }
                    #endregion


                   // All three coordinates are overwritten, so the placed item also takes the
                   // cloud point's Z.
                   if (currentLinePoint != null)
                    {
                        currentLinePoint.X = tempX;
                        currentLinePoint.Y = tempY;
                        currentLinePoint.Z = tempZ;
                        pcView.AddLineToScene(currentLine);
                        pcView.UpdateCurrentPoint(currentLinePoint.X, currentLinePoint.Y, currentLinePoint.Z, currentLine.Color.R, currentLine.Color.G, currentLine.Color.B, true, currentLine.Code);
                    }
                    else if (currentCodedPoint != null)
                    {
                        currentCodedPoint.X = tempX;
                        currentCodedPoint.Y = tempY;
                        currentCodedPoint.Z = tempZ;

                        pcView.AddPointToScene(currentCodedPoint);

                        pcView.UpdateCurrentPoint(currentCodedPoint.X, currentCodedPoint.Y, currentCodedPoint.Z, currentCodedPoint.Color.R, currentCodedPoint.Color.G, currentCodedPoint.Color.B, true, currentCodedPoint.Code);
                    }
                    // The highlight marker is removed, the help text is switched and startSelected
                    // is cleared, so the next left click picks a new item.
                    Scene.UnloadRenderItem(RenderItemType.HighlightedPoints);
                    Scene.DoRender();
                    HelpText = Program.Language["MD_0028"];
                    Program.MainForm.UpdateHelpText(HelpText);
                    startSelected = false;
                }
                else
                {
                    // First click: clears the previous pick, the backups and the drag flag, then
                    // looks for the item nearest to the click ray.
                    double distance = double.MaxValue;

                    currentLine = null;
                    currentLinePoint = null;
                    currentCodedPoint = null;
                    currentLineBackup = null;
                    currentLinePointBackup = null;
                    currentCodedPointBackup = null;
                    dragging = false;
                    #region GetPoint
                    Scene.GetPointFromScreenPoint(e.X, e.Y);
                    // Items are scored against this ray rather than against a cloud point, so
                    // picking an existing item works the same way in 2D and 3D without searching
                    // the cloud.
                    Ray r = Scene.GetRayFromScreenPoint(e.X, e.Y);
                    #endregion

                    #region Find Closest Point

                    //choose closest point from 3D points
                    foreach (Line line in Scene.ParentView.Geometry.Lines)
                    {
                        foreach (Point3D pt in line.Points)
                        {
                            // Each vertex is scored by Vector.ClosestDistanceOnALine using the
                            // ray's Origin and End and the vertex. Only a strictly smaller score
                            // replaces the current best, so ties keep the first item found.
                            var dist = Vector.ClosestDistanceOnALine(r.Origin.X, r.Origin.Y, r.Origin.Z, r.End.X, r.End.Y, r.End.Z, pt.X, pt.Y, pt.Z);
                            if (dist < distance)
                            {
                                currentLine = line;
                                currentLinePoint = pt;
                                distance = dist;
                            }
                        }
                    }

                    //choose closest coded point
                    foreach (CodedPoint point in Scene.ParentView.Geometry.Points)
                    {

                        // Coded points are scored after all line vertices and win only when
                        // strictly closer, which also clears the line pair.
                        var dist = Vector.ClosestDistanceOnALine(r.Origin.X, r.Origin.Y, r.Origin.Z, r.End.X, r.End.Y, r.End.Z, point.X, point.Y, point.Z);
                        if (dist < distance)
                        {
                            currentLine = null;
                            currentLinePoint = null;
                            currentCodedPoint = point;
                            distance = dist;
                        }
                    }
                    #endregion

                    // 2D starts the drag at once on this press; 3D instead highlights the item and
                    // waits for a second click.
                    if (Scene.Is2D)
                    {
                        //if closest point is point of a line
                        if (currentLine != null && currentLinePoint != null)
                        {
                            // Backups are copied before any move so Z can restore the position
                            // held at pick time.
                            currentLineBackup = currentLine.Copy();
                            currentLinePointBackup = currentLinePoint.Copy();

                            dragging = true;
                            (Scene.ParentView as IPointCloudView)?.UpdateCurrentPoint(currentLinePoint.X, currentLinePoint.Y, currentLinePoint.Z, currentLine.Color.R, currentLine.Color.G, currentLine.Color.B, true, currentLine.Code); ;
                        }//if closest point is a coded point
                        else if (currentCodedPoint != null)
                        {
                            currentCodedPointBackup = currentCodedPoint.Copy();
                            dragging = true;
                            (Scene.ParentView as IPointCloudView)?.UpdateCurrentPoint(currentCodedPoint.X, currentCodedPoint.Y, currentCodedPoint.Z, currentCodedPoint.Color.R, currentCodedPoint.Color.G, currentCodedPoint.Color.B, true, currentCodedPoint.Code);
                        }
                    }
                    else
                    {
                        //if closest point is point of a line
                        if (currentLine != null && currentLinePoint != null)
                        {
                            currentLineBackup = currentLine.Copy();
                            currentLinePointBackup = currentLinePoint.Copy();

                            startSelected = true;
                            (Scene.ParentView as IPointCloudView)?.UpdateCurrentPoint(currentLinePoint.X, currentLinePoint.Y, currentLinePoint.Z, currentLine.Color.R, currentLine.Color.G, currentLine.Color.B, true, currentLine.Code);

                            // The highlight position is shifted by the centre of ModelBounds in X
                            // and Y only, and Z is passed unchanged. Example: a vertex at (1005,
                            // 2010, 50) with a centre at X 1000 and Y 2000 is highlighted at (5,
                            // 10, 50).
                            Point3D c = Scene.ModelBounds.Center;
                            Scene.LoadRenderItem(RenderItemType.HighlightedPoints, 1, new float[] { (float)(currentLinePoint.X - c.X), (float)(currentLinePoint.Y - c.Y), (float)(currentLinePoint.Z) }, null);
                            Scene.DoRender();
                            HelpText = Program.Language["MD_0029"];
                            Program.MainForm.UpdateHelpText(HelpText);
                        }//if closest point is a coded point
                        else if (currentCodedPoint != null)
                        {
                            // Same steps as the vertex branch, including the X/Y centre offset for
                            // the highlight.
                            currentCodedPointBackup = currentCodedPoint.Copy();

                            startSelected = true;
                            (Scene.ParentView as IPointCloudView)?.UpdateCurrentPoint(currentCodedPoint.X, currentCodedPoint.Y, currentCodedPoint.Z, currentCodedPoint.Color.R, currentCodedPoint.Color.G, currentCodedPoint.Color.B, true, currentCodedPoint.Code);

                            Point3D c = Scene.ModelBounds.Center;
                            Scene.LoadRenderItem(RenderItemType.HighlightedPoints, 1, new float[] { (float)(currentCodedPoint.X - c.X), (float)(currentCodedPoint.Y - c.Y), (float)(currentCodedPoint.Z) }, null);
                            Scene.DoRender();
                            HelpText = Program.Language["MD_0029"];
                            Program.MainForm.UpdateHelpText(HelpText);
                        }
                    }
                }
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // Middle press only records the start position for the drag that base.DoMouseMove
                // handles.
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // A held middle button goes to the base class and takes precedence over dragging;
            // otherwise moves matter only during a 2D drag.
            if ((Control.MouseButtons & MouseButtons.Middle) == MouseButtons.Middle)
            {
                base.DoMouseMove(e);
            }
            else if (dragging)
            {
                // Only X and Y follow the cursor during the drag; Z keeps its value until the
                // release snap sets it.
                Point3D c = Scene.GetPointFromScreenPoint(e.X, e.Y);
                if (currentLinePoint != null && currentLine != null)
                {
                    currentLinePoint.X = c.X;
                    currentLinePoint.Y = c.Y;

                    if (!(Scene.ParentView is IPointCloudView pcView))
                        return;
                    // The line is resent and the scene rendered on every move, so the vertex
                    // follows the cursor live.
                    pcView.AddLineToScene(currentLine);
                    pcView.UpdateCurrentPoint(currentLinePoint.X, currentLinePoint.Y, currentLinePoint.Z, currentLine.Color.R, currentLine.Color.G, currentLine.Color.B, true, currentLine.Code);
                }
                else if (currentCodedPoint != null)
                {
                    currentCodedPoint.X = c.X;
                    currentCodedPoint.Y = c.Y;

                    if (!(Scene.ParentView is IPointCloudView pcView))
                        return;
                    pcView.AddPointToScene(currentCodedPoint);

                    pcView.UpdateCurrentPoint(currentCodedPoint.X, currentCodedPoint.Y, currentCodedPoint.Z, currentCodedPoint.Color.R, currentCodedPoint.Color.G, currentCodedPoint.Color.B, true, currentCodedPoint.Code);
                }
                Scene.DoRender();
            }
        }

        public override void DoMouseWheel(MouseEventArgs e)
        {
            base.DoMouseWheel(e);
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    CloseMode();
                    break;
                case Keys.Z:
                    //move the dragged point back to its original position
                    if (currentLine != null && currentLinePoint != null)
                    {
                        // Coordinates are copied from the backup into the same objects, so the
                        // Line keeps its vertex references. The selection is not cleared, so Z can
                        // be pressed again, and startSelected is left as it is, so in 3D the next
                        // left click still places the item.
                        currentLinePoint.X = currentLinePointBackup.X;
                        currentLinePoint.Y = currentLinePointBackup.Y;
                        currentLinePoint.Z = currentLinePointBackup.Z;
                        if (!(Scene.ParentView is IPointCloudView pcView))
                            return;
                        pcView.AddLineToScene(currentLine);

                        pcView.UpdateCurrentPoint(currentLinePoint.X, currentLinePoint.Y, currentLinePoint.Z, currentLine.Color.R, currentLine.Color.G, currentLine.Color.B, true, currentLine.Code);
                        // The highlight from a pending 3D placement is removed and the scene is
                        // rendered.
                        Scene.UnloadRenderItem(RenderItemType.HighlightedPoints);
                        Scene.DoRender();
                    }
                    else if (currentCodedPoint != null)
                    {
                        // The coded point is restored in place from its backup and handed to the
                        // view again.
                        currentCodedPoint.X = currentCodedPointBackup.X;
                        currentCodedPoint.Y = currentCodedPointBackup.Y;
                        currentCodedPoint.Z = currentCodedPointBackup.Z;
                        if (!(Scene.ParentView is IPointCloudView pcView))
                            return;
                        pcView.AddPointToScene(currentCodedPoint);

                        pcView.UpdateCurrentPoint(currentCodedPoint.X, currentCodedPoint.Y, currentCodedPoint.Z, currentCodedPoint.Color.R, currentCodedPoint.Color.G, currentCodedPoint.Color.B, true, currentCodedPoint.Code);
                    }
                    break;
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Removes any highlight left by an unfinished 3D placement before rendering, then
            // notifies the parent view only when updateButton is true.
            Scene.UnloadRenderItem(RenderItemType.HighlightedPoints);
            Scene.DoRender();
            if (updateButton)
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
        }
    }
}
