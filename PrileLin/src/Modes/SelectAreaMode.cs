/*
 * Lets the user mark out a screen rectangle with two left clicks. The first click stores a corner
 * in the scene's mouse start position and shows a zoom-window rectangle that follows the cursor.
 * The second click passes both corners to SelectArea. The isSelection flag given at construction
 * decides whether the area is a selection or a deselection zone.
 */
using System;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;

namespace PrileLin.Modes
{
    internal class SelectAreaMode : InterfaceMode
    {
        /// <summary>
        /// True for a selection area, false for a deselection area.
        /// </summary>
        private bool selection;
        /// <summary>
        /// True between the first and second left click of a rectangle.
        /// </summary>
        private bool showRect;
        
        public SelectAreaMode(PrileLin.Controls.BELMETOScene scene, bool isSelection)
        {
            Mode = InterfaceModes.SelectArea;
            HelpText = Program.Language["MD_0033"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
            selection = isSelection;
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
                CloseMode();
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (showRect)
                {
                    showRect = false;
                    // The stored first corner and this click are the rectangle's opposite corners.
                    SelectArea((int)Scene.MouseStartX, (int)Scene.MouseStartY, e.X, e.Y);
                    HelpText = Program.Language["MD_0033"];
                    Program.MainForm.UpdateHelpText(HelpText);
                }
                else
                {
                    HelpText = Program.Language["MD_0034"];
                    showRect = true;
                    Program.MainForm.UpdateHelpText(HelpText);
                }
                // The second click also becomes the mouse start position, but showRect is now
                // false, so the next click starts a new rectangle.
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // A middle press also overwrites the stored position, so pressing it between the
                // two clicks replaces the first corner.
                Scene.MouseStartX = e.X;
                Scene.MouseStartY = e.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != MouseButtons.None)
            {
                base.DoMouseMove(e);
            }
            else if (showRect)
            {
                // Redraws the rectangle from the first corner to the cursor.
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
                    CloseMode();
                    break;
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // Removes the rectangle's rendering before redrawing.
            Scene.UnloadRenderItem(RenderItemType.ZoomWindow);
            Scene.DoRender();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, InterfaceModes.SelectArea);
            }
        }
        private void SelectArea(int startX, int startY, int endX, int endY)
        {
            ZonePolygon selectionArea = new ZonePolygon();
            // The zone is marked for deselection when the mode was created with isSelection false.
            selectionArea.IsDeselectionZone = !selection;
            // Both screen corners are converted to world points.
            var startPWS = Scene.GetPointFromScreenPoint(startX, startY);
            var endPWS = Scene.GetPointFromScreenPoint(endX, endY);
            switch (Scene.Type)
            {
            }
        }
    }
}
