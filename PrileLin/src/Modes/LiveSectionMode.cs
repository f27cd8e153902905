/*
 * Lets the user draw a two-point section line on the scene. When the parent view implements
 * ICrossSection, it asks that view to build a cross section from the line. In 3D it then lets the
 * user hover over and drag faces of that section's clipping box. Left clicks add or hook line
 * points, optionally placing the second point from the current alignment. Mouse moves show a
 * rubber band, detect the hovered face, or extrude the box. Mouse up pushes box changes back to
 * the view. The fields dragging, alignmentDragging, intersectionIndex and sectionUpdated carry the
 * gesture state between these handlers.
 */
using PrileLin.Controls;
using PrileLin.Properties;
using BELMETO;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using SharpGL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace PrileLin.Modes
{

    public class LiveSectionMode : InterfaceMode
    {

        /// <summary>
        /// True while a drag is in progress: a 2D line hook, an alignment-placed second point, or a
        /// clipping-box face. It is cleared by left mouse up or by the next left click.
        /// </summary>
        bool dragging;
        /// <summary>
        /// Set when the second point came from the alignment; DoMouseUp then leaves dragging set,
        /// so the drag ends on the next left click instead.
        /// </summary>
        bool alignmentDragging;
        /// <summary>
        /// Face index returned by PlaneIntersection for the face under the cursor; 0 means no face
        /// is hovered.
        /// </summary>
        int intersectionIndex;
        /// <summary>
        /// Set after a successful extrusion and cleared on mouse up, so the section view's clipping
        /// box is updated only when the box actually changed.
        /// </summary>
        private bool sectionUpdated;
        /// <summary>
        /// The 2D hit test sets this to 0 for the first endpoint, 1 for the second and 2 for the
        /// midpoint; the starting value 4 is none of these.
        /// </summary>
        int hookID = 4;
        /// <summary>
        /// Passed by ref to PlaneIntersection and ExtrudeClippingBox, so the hit point carries over
        /// from hover into the drag.
        /// </summary>
        Point3D lastIntersection = new Point3D();
        /// <summary>
        /// Set to the ray origin only when hovering hits a face, then handed to ExtrudeClippingBox
        /// as the drag's camera reference.
        /// </summary>
        Point3D lastCameraPos = new Point3D();

        public LiveSectionMode(BELMETOScene scene) : base()
        {
            Mode = InterfaceModes.LiveSection;
            HelpText = Program.Language["MD_0012"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
            HelpPanel = new LiveSectionPanel(this)
            {
                Dock = DockStyle.Fill
            };
        }

        public override void DoMouseUp(MouseEventArgs e)
        {

            // A left release ends only a hook or face drag; an alignment drag stays active until
            // the next click.
            if (e.Button == MouseButtons.Left && dragging && !alignmentDragging)
            {

                dragging = false;

                // In 2D the section is rebuilt from the moved line. In 3D the view is told only if
                // an extrusion happened, and it is handed the current section, which may be null.
                if (Scene.Is2D)
                {
                    UpdateCrossSection(e);
                    sectionUpdated = false;
                }
                else
                {
                    if (sectionUpdated)
                    {
                        sectionUpdated = false;
                        if (Scene.ParentView is ICrossSection cs)
                        {
                            cs.UpdateSectionClippingBox(cs.SectionView?.SectionScene?.CurrentSection, Scene, e);
                        }
                    }
                }
            }

        }

        public override void DoMouseDown(MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
                // The context menu appears only when a live section exists and its chainage is not
                // 1e20; otherwise a right click leaves the mode.
                if (Scene.ParentView is ICrossSection crossSectionView && crossSectionView.SectionView != null && crossSectionView.SectionView.LiveSection != null && crossSectionView.SectionView.LiveSection.Chainage != 1e20)
                {

                    var contextMenu = new ContextMenuStrip { Renderer = new BELMETOToolStripRenderer() };
                    var closeMode = new ToolStripMenuItem(Program.Language["MD_EXIT"]);
                    closeMode.Click += (sender, args) => CloseMode();
                    var addToChainage = new ToolStripMenuItem(string.Format(Program.Language["CS_0020"], Program.Language["CO_CHAINAGES"]));

                    addToChainage.Click += (sender, args) => crossSectionView.SectionView.AddToChainage();

                    contextMenu.Items.Add(addToChainage);
                    contextMenu.Items.Add(closeMode);

                    contextMenu.Show(Program.MainForm.GetMousePos());
                }
                else
                {
                    CloseMode();
                }
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // A second left click during a drag ends it and rebuilds the section; this is how
                // alignment drags finish.
                if (dragging)
                {
                    dragging = false;
                    alignmentDragging = false;
                    UpdateCrossSection(e);
                }
                else if (intersectionIndex != 0)
                {
                    // Pressing while a face is hovered starts a face drag, handled by DoMouseMove.
                    dragging = true;
                }
                else if (Scene.TempLine.Points.Count == 2)
                {

                    // In 2D a click near an endpoint or the midpoint of the existing line grabs
                    // that hook instead of starting a new line.
                    if (Scene.Is2D)
                    {
                        var pointA = Scene.TempLine.Points.First();
                        var pointB = Scene.TempLine.Points.Last();
                        var midPoint = (pointA + pointB) / 2.0;

                        var mousePoint = Scene.GetPointFromScreenPoint(e.X, e.Y);
                        // Tolerance in scene units. The largest model extent divided by the scene
                        // width in pixels gives units per pixel, which is then scaled by 7, the
                        // zoom ratio and 2. For example, an extent of 1400 across 700 px gives 2,
                        // times 7 gives 14, and at zoom ratio 1 times 2 gives 28 units.
                        var idealLength = Math.Max(Scene.ModelBounds.Size.X, Scene.ModelBounds.Size.Y) / Scene.Width * 7.0 * (Scene.ProjectedZoom / Scene.StartZoom) * 2;

                        bool found = false;

                        var dist = Vector.FnDistance(pointA.X, pointA.Y, mousePoint.X, mousePoint.Y);
                        // Each hit tightens the tolerance to its own distance, so the nearest of
                        // A, B and the midpoint wins; with strict comparison, a tie keeps the
                        // earlier candidate.
                        if (dist < idealLength)
                        {
                            found = true;
                            hookID = 0;
                            idealLength = dist;
                        }


                        dist = Vector.FnDistance(pointB.X, pointB.Y, mousePoint.X, mousePoint.Y);
                        if (dist < idealLength)
                        {
                            found = true;
                            hookID = 1;
                            idealLength = dist;
                        }

                        dist = Vector.FnDistance(midPoint.X, midPoint.Y, mousePoint.X, mousePoint.Y);
                        if (dist < idealLength)
                        {
                            found = true;
                            hookID = 2;
                            idealLength = dist;
                        }

                        if (found)
                        {
                            dragging = true;
                            return;
                        }
                    }

                    // No hook was hit, so this click starts a new line; AddLinePoint discards the
                    // old two points.
                    dragging = false;

                    if (Program.FileController.CurrentAlignment != null && (ApplicationSettings.Section.LockToAlignment || (Scene.ParentView as ITunnel)?.TunnelMode == true))
                    {
                        AddLinePoint(e);
                        if (Scene.TempLine.Points.Count == 1)
                        {

                            HelpText = Program.Language["MD_0013"];
                            Program.MainForm.UpdateHelpText(HelpText);

                            var alignmentVector = new AlignmentVector5();
                            // The first point's chainage and offset are looked up on the
                            // horizontal alignment. The second point is placed at the same
                            // chainage with the offset negated, mirroring it across the alignment.
                            // For example, chainage 120 with offset 5 gives a second point at
                            // chainage 120, offset -5, with Z 0.
                            var found = Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(Scene.TempLine.Points.First().ToPoint2D(), ref alignmentVector);
                            if (found)
                            {
                                var pt = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(alignmentVector.chainage, alignmentVector.offset * -1);
                                Scene.TempLine.Points.Add(new Point3D(pt.X, pt.Y, 0));
                                dragging = true;
                                alignmentDragging = true;
                                hookID = 0;
                            }
                        }

                    }
                    else
                    {
                        // The help text set inside AddLinePoint is overwritten with MD_0014 here.
                        AddLinePoint(e);                        
                        HelpText = Program.Language["MD_0014"];
                        Program.MainForm.UpdateHelpText(HelpText);
                    }

                }
                else
                {

                    // Reached with fewer than two points, no hover and no drag. The
                    // alignment-mirrored second point is added only in 2D; in 3D points are always
                    // placed by clicking.
                    if (Program.FileController.CurrentAlignment != null)
                    {
                        if (ApplicationSettings.Section.LockToAlignment || (Scene.ParentView as ITunnel)?.TunnelMode == true)
                        {
                            if (Scene.Is2D)
                            {

                                AddLinePoint(e);
                                if (Scene.TempLine.Points.Count == 1)
                                {

                                    var alignmentVector = new AlignmentVector5();
                                    var found = Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(Scene.TempLine.Points.First().ToPoint2D(), ref alignmentVector);
                                    if (found)
                                    {
                                        var pt = Program.FileController.CurrentAlignment.Horizontal.CoordsAtChAndOffset(alignmentVector.chainage, alignmentVector.offset * -1);
                                        Scene.TempLine.Points.Add(new Point3D(pt.X, pt.Y, 0));
                                        dragging = true;
                                        alignmentDragging = true;
                                        hookID = 0;
                                    }

                                    HelpText = Program.Language["MD_0013"];
                                    Program.MainForm.UpdateHelpText(HelpText);

                                }

                            }
                            else
                            {
                                AddLinePoint(e);
                            }
                        }
                        else
                        {
                            AddLinePoint(e);
                        }
                    }
                    else
                    {
                        AddLinePoint(e);
                    }
                }



                // The start position is stored after every left click, so the face-drag deltas in
                // DoMouseMove are measured from this press.
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
                return;
            }

            if (e.Button == MouseButtons.Middle)
            {
                // Stores the anchor used when middle-button moves are handed to the base class.
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
            }


        }

        public override void DoMouseMove(MouseEventArgs e)
        {

            // Middle-button moves go to the base handler, before any line or box logic runs.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
                return;
            }

            // While a 2D hook or alignment point is being dragged, moves change nothing here.
            if (Scene.TempLine.Points.Count == 2 && dragging && intersectionIndex == 0)
            {
                // NOOP
            }
            else
            {

                if (Scene.TempLine.Points.Count == 1)
                {
                    // With one point placed, the rubber band follows the cursor.
                    Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
                }
                else if (intersectionIndex != 0 && dragging)
                {

                    // Face dragging works only in 3D with a complete two-point line.
                    if (Scene.Is2D)
                    {
                        return;
                    }

                    if (Scene.TempLine.Points.Count != 2) return;

                    if (Scene.ParentView is ICrossSection cs)
                    {
                        if (cs.SectionView?.SectionScene?.CurrentSection is CrossSection cross)
                        {
                            if (cross.ClippingBox != null)
                            {

                                // Deltas are measured from the press position and not updated
                                // while moving, so they grow over the whole drag. The dy value is
                                // flipped because screen Y grows downward.
                                var dx = e.X - Scene.MouseStartX;
                                var dy = Scene.MouseStartY - e.Y;


                                var ray = Scene.GetRayFromScreenPoint(e.X, e.Y);
                                // Panels, borders and the view are redrawn only when the extrusion
                                // reports a change, which also marks the section for the mouse-up
                                // update.
                                if (cross.ClippingBox.ExtrudeClippingBox(dx, dy, ref lastCameraPos, ref lastIntersection, ray, intersectionIndex))
                                {
                                    UpdateSectionPanels(intersectionIndex);
                                    UpdateSectionBorders();
                                    Scene.DoRender();
                                    sectionUpdated = true;
                                }

                            }
                        }
                    }
                }
                else
                {

                    if (Scene.Is2D)
                    {
                        return;
                    }

                    if (Scene.TempLine.Points.Count != 2) return;

                    if (Scene.ParentView is ICrossSection cs)
                    {
                        if (cs.SectionView?.SectionScene?.CurrentSection is CrossSection cross)
                        {
                            if (cross.ClippingBox != null)
                            {
                                var ray = Scene.GetRayFromScreenPoint(e.X, e.Y);
                                // Hover test: a change of face index redraws the panels with the
                                // new highlight. Re-rendering only on change avoids a render on
                                // every move.
                                var newIntersect = cross.ClippingBox.PlaneIntersection(ray, ref lastIntersection);
                                if (newIntersect != 0) lastCameraPos = ray.Origin;
                                if (intersectionIndex != newIntersect)
                                {
                                    intersectionIndex = newIntersect;
                                    UpdateSectionPanels(intersectionIndex);
                                    Scene.DoRender();
                                }
                            }
                        }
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

            switch (e.KeyCode)
            {
                case Keys.Escape:
                    CloseMode();
                    break;
            }
        }

        public override void UpdatePanel()
        {
            // Keeps the help panel's tunnel setting in step with the parent view.
            if (HelpPanel is LiveSectionPanel lsPanel)
            {
                if (Scene.ParentView is ITunnel tunnel)
                {
                    lsPanel.UpdateTunnelMode(tunnel.TunnelMode);
                }
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // The section is cancelled on the view and TempLine is replaced with an empty Line, so
            // later point counts start from zero.
            Scene.UnloadRenderItem(RenderItemType.TempLine);
            if (Scene.ParentView is ICrossSection cs)
            {
                cs.CancelSection();
            }
            Scene.TempLine = new Line();
            Scene.DoRender();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }


        private void AddLinePoint(MouseEventArgs e)
        {

            // A click after a complete line starts over. For example, with 2 points the list is
            // replaced and this click becomes point 1.
            if (Scene.TempLine.Points.Count >= 2)
            {
                Scene.TempLine.Points = new List<Point3D>();
            }

            Scene.AddLinePoint(Scene.GetPointFromScreenPoint(e.X, e.Y));



            if (Scene.TempLine.Points.Count == 1)
            {
                HelpText = Program.Language["MD_0014"];
                Program.MainForm.UpdateHelpText(HelpText);
            }
            else if (Scene.TempLine.Points.Count == 2)
            {

                HelpText = Program.Language["MD_0015"];
                Program.MainForm.UpdateHelpText(HelpText);

                // The second point triggers the section build straight away.
                UpdateCrossSection(e);
            }

        }

        private void UpdateCrossSection(MouseEventArgs e)
        {
            // Does nothing unless the parent view implements ICrossSection.
            if (Scene.ParentView is ICrossSection cs)
            {
                cs.GetCrossSection(Scene, e);
            }
        }

        private void UpdateSectionPanels(int highlightedFace = 0)
        {
            if (Scene.ParentView is ICrossSection cs)
            {
                if (cs.SectionView?.SectionScene?.CurrentSection is CrossSection cross)
                {
                    if (cross.ClippingBox != null)
                    {

                        var tempVertices = new float[] { };
                        var tempIndices = new float[] { };
                        var centerPos = Scene.ModelBounds.Center;
                        // The transparent face panels and their hooks are rebuilt around the model
                        // centre, with highlightedFace (0 for none) drawn using the given colour
                        // components. The local arrays only receive output.
                        cross.ClippingBox.SetTransparentBoundPanels(ref tempVertices, ref tempIndices, centerPos.X, centerPos.Y, 0, highlightedFace, 1f, 243f / 255f, 15f / 255f);
                        cross.ClippingBox.SetPanelHooks(ref tempVertices, ref tempIndices, centerPos.X, centerPos.Y, 0, highlightedFace);

                    }
                }
            }
        }

        private void UpdateSectionBorders()
        {
            if (Scene.ParentView is ICrossSection cs)
            {
                if (cs.SectionView?.SectionScene?.CurrentSection is CrossSection cross)
                {
                    if (cross.ClippingBox != null)
                    {
                        var tempVertices = new float[] { };
                        var tempIndices = new float[] { };
                        var centerPos = Scene.ModelBounds.Center;
                        // Rebuilds the box border lines after an extrusion, using the same centre
                        // and colour as the panels.
                        cross.ClippingBox.SetBoundsBorders(out tempVertices, out tempIndices, centerPos.X, centerPos.Y, 0, 1f, 243f / 255f, 15f / 255f);
                    }
                }
            }
        }

    }
}
