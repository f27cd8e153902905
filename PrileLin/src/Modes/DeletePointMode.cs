/*
 * Deletes the line vertex or coded point nearest to a left click, and lets Z restore the most
 * recent deletion. DoMouseDown turns the click into a model position and scans every vertex of
 * Geometry.Lines, then every entry of Geometry.Points, for the smallest distance. It removes the
 * winner and keeps copies of it in the backup fields. DoKeyDown reads those same fields for the
 * undo, so only the last click can be undone. Right click and Escape leave the mode through
 * CloseMode, and middle-button drags are passed to the base class.
 */
using System;
using System.Collections.Generic;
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
    public class DeletePointMode : InterfaceMode
    {
        #region Variables

        /// <summary>
        /// The item picked by the last left click. After a pick, the line pair and the coded point
        /// are never both set, because a closer coded point clears the line pair.
        /// </summary>
        Line currentLine;
        Point3D currentLinePoint;
        CodedPoint currentCodedPoint;
        /// <summary>
        /// Copies taken before removal, which the Z undo reads to put the item back.
        /// </summary>
        Line currentLineBackup;
        Point3D currentLinePointBackup;
        CodedPoint currentCodedPointBackup;

        #endregion

        #region Constructor

        public DeletePointMode(Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.DeletePoint;
            HelpText = Program.Language["MD_0008"];
            Program.MainForm.UpdateHelpText(HelpText);
            this.Scene = scene;
        }

        #endregion


        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // Right click records the press position on the scene and leaves the mode.
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                CloseMode();
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Starts at MaxValue so the first candidate always wins. Later candidates replace
                // it only when strictly closer, so ties keep the earlier item.
                double distance = double.MaxValue;

                // The previous selection and backups are dropped before picking, so even a click
                // that finds nothing ends the chance to undo the earlier deletion.
                currentLine = null;
                currentLinePoint = null;
                currentCodedPoint = null;
                currentLineBackup = null;
                currentLinePointBackup = null;
                currentCodedPointBackup = null;

                // Receive the picked position from whichever lookup runs below.
                double tempX = 0, tempY = 0, tempZ = 0;
                byte tempR = 0, tempG = 0, tempB = 0;
                ushort intensity = 0;
                bool is2D = Scene.Is2D;
                #region GetPoint
                // In 2D only X and Y of the screen point are taken and tempZ stays 0; the distance
                // tests below then ignore Z as well.
                if (is2D)
                {
                    Point3D p = Scene.GetPointFromScreenPoint(e.X, e.Y);
                    tempX = p.X;
                    tempY = p.Y;
                }
                else
                {
                    if (Scene is Controls.PCScene pcScene)
                    {
                        // In 3D the click becomes a ray. ORIGINAL scenes search the
                        // ForegroundModel octree, and SELECTION scenes also pass the filtered
                        // points, selected points and selection and deselection zones. A failed
                        // search returns before anything is removed.
                        if (Scene.Type == SceneType.ORIGINAL)
                        {
                            if (!OctreeInterop.FindClosestPoint(Scene.GetRayFromScreenPoint(e.X, e.Y), pcScene.ForegroundModel, ref tempX, ref tempY, ref tempZ, ref tempR, ref tempG, ref tempB, ref intensity))
                                return;
                        }
                        else if (Scene.Type == SceneType.SELECTION)
                        {
                            if (!OctreeInterop.FindClosePointFromSelection(Scene.GetRayFromScreenPoint(e.X, e.Y), pcScene.FilteredPoints, pcScene.SelectedPoints, Scene.ParentView.Geometry.SelectionZones, Scene.ParentView.Geometry.DeselectionZones, pcScene.ForegroundModel, ref tempX, ref tempY, ref tempZ, ref tempR, ref tempG, ref tempB, ref intensity))
                                return;
                        }
                    }
                }
                #endregion

                #region Find Closest Point

                //choose closest point from 3D points
                foreach (Line line in Scene.ParentView.Geometry.Lines)
                {
                    // Each vertex is compared with the picked position. Example in 2D: a pick at
                    // (3,4) with vertices (0,0) and (3,5) gives distances 5 and 1, so (3,5) and
                    // its line are chosen.
                    foreach (Point3D pt in line.Points)
                    {
                        var dist = 0.0;
                        if (is2D)
                            dist = Vector.FnDistance(tempX, tempY, pt.X, pt.Y);
                        else
                            dist = Vector.Fn3DDistance(tempX, tempY, tempZ, pt.X, pt.Y, pt.Z);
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

                    // Coded points are checked after all line vertices, so a coded point replaces
                    // a line vertex only when strictly closer, and the line pair is then cleared.
                    var dist = 0.0;
                    if (is2D)
                        dist = Vector.FnDistance(tempX, tempY, point.X, point.Y);
                    else
                        dist = Vector.Fn3DDistance(tempX, tempY, tempZ, point.X, point.Y, point.Z);
                    if (dist < distance)
                    {
                        currentLine = null;
                        currentLinePoint = null;
                        currentCodedPoint = point;
                        distance = dist;
                    }
                }
                #endregion

                //if closest point is point of a line
                if (currentLine != null && currentLinePoint != null)
                {
                    // Copies are taken before the removal so Z can rebuild the line's vertex list.
                    currentLineBackup = currentLine.Copy();
                    currentLinePointBackup = currentLinePoint.Copy();

                    (Scene.ParentView as IPointCloudView)?.UpdateCurrentPoint(currentLinePoint.X, currentLinePoint.Y, currentLinePoint.Z, currentLine.Color.R, currentLine.Color.G, currentLine.Color.B, true, currentLine.Code);

                    // Removing the last vertex drops the whole line from Geometry.Lines; otherwise
                    // the shortened line is sent to the view again.
                    currentLine.Points.Remove(currentLinePoint);
                    if (currentLine.Points.Count <= 0)
                    {
                        Scene.ParentView.Geometry.Lines.Remove(currentLine);
                        Scene.DoRender();
                    }
                    else
                    {
                        (Scene.ParentView as IPointCloudView)?.AddLineToScene(currentLine);
                    }
                }//if closest point is a coded point
                else if (currentCodedPoint != null)
                {
                    // The copy is taken before the point leaves Geometry.Points, and RedrawPoints
                    // then refreshes the point display.
                    currentCodedPointBackup = currentCodedPoint.Copy();

                    (Scene.ParentView as IPointCloudView)?.UpdateCurrentPoint(currentCodedPoint.X, currentCodedPoint.Y, currentCodedPoint.Z, currentCodedPoint.Color.R, currentCodedPoint.Color.G, currentCodedPoint.Color.B, true, currentCodedPoint.Code);

                    Scene.ParentView.Geometry.Points.Remove(currentCodedPoint);
                    (Scene.ParentView as IPointCloudView)?.RedrawPoints();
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
            // Only middle-button drags reach the base class; other moves are ignored in this mode.
            if ((Control.MouseButtons & MouseButtons.Middle) == MouseButtons.Middle)
            {
                base.DoMouseMove(e);
            }
            else
            {
                return;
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
                    //undelete the point that has been deleted and re-add it
                    if (currentLine != null && currentLinePoint != null)
                    {
                        // The vertices are rebuilt inside the same Line object from copies of the
                        // backup, so other references to that line stay valid. A line that was
                        // removed for being empty is appended again at the end of Geometry.Lines.
                        currentLine.Points.Clear();
                        foreach (Point3D pt in currentLineBackup.Points)
                            currentLine.Points.Add(pt.Copy());
                        if (!Scene.ParentView.Geometry.Lines.Contains(currentLine))
                        {
                            Scene.ParentView.Geometry.Lines.Add(currentLine);
                        }
                        (Scene.ParentView as IPointCloudView)?.AddLineToScene(currentLine);
                        // Clearing the selection makes a second Z do nothing until another
                        // deletion happens.
                        currentLine = null;
                        currentLinePoint = null;
                        Scene.DoRender();
                    }
                    else if (currentCodedPoint != null)
                    {
                        // A copy of the backup goes back into Geometry.Points, and
                        // currentCodedPoint is cleared so this undo runs only once.
                        Scene.ParentView.Geometry.Points.Add(currentCodedPointBackup.Copy());
                        (Scene.ParentView as IPointCloudView)?.AddPointToScene(currentCodedPoint);

                        currentCodedPoint = null;
                        Scene.DoRender();
                    }
                    break;
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Renders once more, and notifies the parent view that this mode has closed only when
            // updateButton is true.
            Scene.DoRender();
            if (updateButton)
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
        }
    }
}
