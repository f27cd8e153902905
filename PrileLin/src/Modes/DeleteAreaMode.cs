/*
 * Lets the user delete point-cloud points inside a screen rectangle picked with two left clicks.
 * showRect tracks whether the first corner is placed. The first click stores that corner in
 * Scene.MouseStartX/Y and starts the zoom-window preview on mouse move, and the second click
 * passes both corners to DeleteArea. DeleteArea turns them into a model-space ClippingBox and asks
 * the parent view to remove the enclosed points from its octree. Right click or Escape ends the
 * mode.
 */
using System;
using System.Windows.Forms;
using BELMETO.Models.Rendering;
using PrileLin.Controls;
using BELMETO.Models;

namespace PrileLin.Modes
{
    public class DeleteAreaMode : InterfaceMode
    {
        /// <summary>
        /// True between the first and second corner clicks.
        /// </summary>
        private bool showRect = false;

        public DeleteAreaMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.DeleteArea;
            HelpText = Program.Language["MD_0031"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                CloseMode(true);
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // Second click: the stored start and this click are opposite corners of the
                // rectangle, and the prompt returns to the first-corner text.
                if (showRect)
                {
                    showRect = false;
                    DeleteArea((int)Scene.MouseStartX, (int)Scene.MouseStartY, e.X, e.Y);
                    HelpText = Program.Language["MD_0031"];
                    Program.MainForm.UpdateHelpText(HelpText);
                }
                else
                {
                    HelpText = Program.Language["MD_0032"]; 
                    showRect = true;
                    Program.MainForm.UpdateHelpText(HelpText);
                }

                // Stored after both clicks; after a deletion, the next first click overwrites it
                // again.
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
            }
            else if(e.Button == MouseButtons.Middle)
            {
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
                base.DoMouseMove(e);
            else
            {
                // The preview rectangle follows the cursor only while a first corner is placed.
                if (showRect)
                    Scene.UpdateZoomWindow(e);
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
                    CloseMode(true);
                    break;
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            Scene.UnloadRenderItem(RenderItemType.ZoomWindow);
            Scene.DoRender();
            if (updateButton)
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, InterfaceModes.DeleteArea);
        }

        /// <summary>
        /// Only POINTCLOUD and SELECTION scenes delete anything; CROSSSECTION returns early, and
        /// other types fall through unchanged.
        /// </summary>
        private void DeleteArea(int startX, int startY, int endX, int endY)
        {
            ClippingBox box = new ClippingBox();
            var startPt = Scene.GetPointFromScreenPoint(startX, startY);
            var endPt = Scene.GetPointFromScreenPoint(endX, endY);

            if (Scene.Type == SceneType.CROSSSECTION)
                return;

            if (Scene.Type == SceneType.POINTCLOUD || Scene.Type == SceneType.SELECTION)
            {
                // The corners go around the rectangle in order. For example, start (2,5) and end
                // (8,1) give (2,5), (2,1), (8,1), (8,5), all at Z 0.
                box.Points.Add(new Point3D(startPt.X, startPt.Y, 0));
                box.Points.Add(new Point3D(startPt.X, endPt.Y, 0));
                box.Points.Add(new Point3D(endPt.X, endPt.Y, 0));
                box.Points.Add(new Point3D(endPt.X, startPt.Y, 0));

                // The box is given the scene's model minimum and maximum Z. Points are deleted
                // only if ParentView implements IPointCloudView.
                box.UpdateBounds(Scene.ModelBounds.Min.Z, Scene.ModelBounds.Max.Z);
                (Scene.ParentView as IPointCloudView)?.DeletePointsFromOctree(box);
            }
        }
    }
}
