/*
 * Lets the user draw a two-point line in the scene and selects every DTM line feature it crosses.
 * Left clicks add the line's ends through Scene.AddLinePoint. Mouse moves draw a rubber band from
 * the first end. The second click runs SelectByLine, which tests feature segments against the
 * drawn one and adds the points of each hit feature to the scene's selected set. Scene.TempLine is
 * the shared state: it holds zero, one or two points, and is replaced by a new Line after each
 * completed pick and on close. Right click or Escape ends the mode.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using BELMETO.Models.Rendering;
using PrileLin.Controls;
using BELMETO.Models;

namespace PrileLin.Modes
{
    /// <summary>
    /// Only a DTMScene gets a selection; on other scene types the clicks still draw the line, but
    /// SelectByLine changes nothing.
    /// </summary>
    public class CrossingLineMode : InterfaceMode
    {
        /// <summary>
        /// Shows the first-point prompt as soon as the mode is created.
        /// </summary>
        public CrossingLineMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.CrossingLine;
            HelpText = Program.Language["MD_0035"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // drawing a line

                if (Scene.TempLine == null || Scene.TempLine.Points == null || Scene.TempLine.Points.Count >= 2)
                    Scene.TempLine = new Line();

                // A TempLine that still holds two points from an earlier pick is replaced before
                // this add, so each pick starts from an empty line.
                Scene.AddLinePoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
                // Second point: the line is complete, so the prompt goes back to the first-point
                // text and features are selected. The preview is then removed before TempLine is
                // cleared for the next pick.
                if(Scene.TempLine.Points.Count == 2)
                {
                    HelpText = Program.Language["MD_0035"];
                    Program.MainForm.UpdateHelpText(HelpText);

                    SelectByLine();
                    Scene.UnloadRenderItem(RenderItemType.TempLine);
                    Scene.DoRender();
                    Scene.TempLine = new Line();
                }
                else if(Scene.TempLine.Points.Count == 1)
                {
                    // First point: the prompt changes to ask for the second end.
                    HelpText = Program.Language["MD_0036"];
                    Program.MainForm.UpdateHelpText(HelpText);
                }
            }

            // The click position is stored for every button, not only the left one.
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;

            if (e.Button == MouseButtons.Right)
                CloseMode(true);
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
                base.DoMouseMove(e);
            else
            {
                // The rubber band follows the cursor only while exactly one end is placed; with
                // the middle button held, the base class handles the move instead.
                if(Scene.TempLine?.Points?.Count == 1)
                    Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    CloseMode(true);
                    break;
            }
        }

        /// <summary>
        /// Removes the preview line and empties TempLine. When updateButton is true, it also asks
        /// the parent view to end this mode.
        /// </summary>
        public override void CloseMode(bool updateButton = true)
        {
            Scene.UnloadRenderItem(RenderItemType.TempLine);
            Scene.DoRender();
            Scene.TempLine = new Line();

            if (updateButton)
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
        }

        /// <summary>
        /// Runs only with a complete two-point line on a DTMScene whose foreground model has
        /// points; otherwise nothing changes. Selection is additive: points already in
        /// SelectedPointsList stay, and hits are added without duplicates.
        /// </summary>
        private void SelectByLine()
        {
            if (Scene.TempLine?.Points.Count != 2)
                return;

            DTMScene scene = Scene as DTMScene;
            if (scene != null)
            {
                var fmodel = scene.ForegroundModel;
                if (fmodel == null || fmodel.Points?.Count <= 0)
                    return;

                // Created on first use so that the later Contains and Add calls have a set to work
                // on.
                if (scene.SelectedPointsList == null)
                    scene.SelectedPointsList = new HashSet<DTMPoint>();

                if (scene.ForegroundModel.LineFeatures != null)
                {
                    // These are the ends of the drawn segment; with exactly two points, First and
                    // Last are the two clicks.
                    var startpoint = Scene.TempLine.Points.First();
                    var endpoint = Scene.TempLine.Points.Last();

                    foreach (var key1 in scene.ForegroundModel.LineFeatures.Keys)
                    {
                        var lines1 = scene.ForegroundModel.LineFeatures[key1];
                        if (lines1 == null)
                            continue;

                        //tiing/euro lines
                        if (lines1.FeatureItems != null)
                        {
                            foreach (var key2 in lines1.FeatureItems.Keys)
                            {
                                var lines2 = lines1.FeatureItems[key2];
                                if (lines2?.Count <= 0)
                                    continue;

                                foreach (var line in lines2)
                                {
                                    if (line?.Points?.Count <= 0)
                                        continue;

                                    DTMPoint endpt = null;
                                    bool found = false;
                                    // On a closed line the last point is paired with the first,
                                    // so the closing segment is tested too. A single-point closed
                                    // line tests that point against itself.
                                    for (int i = 0; i < line.Points.Count - (line.Closed ? 0 : 1); i++)
                                    {
                                        // For an open line of 4 points, i runs 0 to 2 and tests
                                        // segments 0-1, 1-2 and 2-3; the wrap to Points[0] is only
                                        // reached on a closed line.
                                        DTMPoint startpt = line.Points[i];
                                        if (i + 1 >= line.Points.Count)
                                            endpt = line.Points[0];
                                        else
                                            endpt = line.Points[i + 1];

                                        if (BELMETO.Maths.Intersection.IntersectLines(startpt, endpt, startpoint, endpoint))
                                        {
                                            found = true;
                                            break;  // Done
                                        }
                                    }
                                    // One crossing segment is enough to select the whole feature,
                                    // so every point of the line is added, not just the ends of
                                    // the segment that was hit.
                                    if (found)
                                    {
                                        foreach (var pt in line.Points)
                                        {
                                            if (!scene.SelectedPointsList.Contains(pt))
                                                scene.SelectedPointsList.Add(pt);
                                        }
                                    }
                                }
                            }
                        }

                        //cad lines
                        if (lines1.CADFeatureItems != null)
                        {
                            foreach (var key2 in lines1.CADFeatureItems.Keys)
                            {
                                var lines2 = lines1.CADFeatureItems[key2];
                                if (lines2?.Count <= 0)
                                    continue;

                                foreach (var line in lines2)
                                {
                                    // A CAD feature is a single segment from StartLine to EndLine.
                                    // Only features with both ends set are tested, and a hit adds
                                    // just those two points.
                                    if (line?.StartLine != null && line?.EndLine != null)
                                    {
                                        bool found = BELMETO.Maths.Intersection.IntersectLines(line.StartLine, line.EndLine, startpoint, endpoint);
                                        if (found)
                                        {
                                            if (!scene.SelectedPointsList.Contains(line.StartLine))
                                                scene.SelectedPointsList.Add(line.StartLine);

                                            if (!scene.SelectedPointsList.Contains(line.EndLine))
                                                scene.SelectedPointsList.Add(line.EndLine);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The selection is redrawn and rendered even when no feature was hit or the model
                // has no line features.
                scene.RedrawSelectedPoints();
                scene.DoRender();
            }
        }
    }
}
