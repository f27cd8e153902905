/*
 * Collects the points of one break line at a time in the scene's TempLine. Mouse presses add
 * points or finish the line, and plain mouse moves draw a rubber band to the cursor. Finishing
 * passes a line of two points or more to the parent view and then clears TempLine, so the next
 * line starts empty. Leaving the mode clears it too and tells the parent view.
 */
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using PrileLin.Controls;

namespace PrileLin.Modes
{
    /// <summary>
    /// Interface mode that draws a break line: each left click adds a point, the line follows the
    /// mouse, and a right click or Enter hands the line (two points or more) to the view's
    /// DoBreakLines and starts the next one. Escape leaves.
    /// </summary>
    public class BreakLineMode : InterfaceMode
    {
        public BreakLineMode(BELMETOScene scene)
        {
            Mode = InterfaceModes.BreakLine;
            HelpText = "Break line: left click adds a point, right click or Enter finishes the line, Esc leaves.";
            Scene = scene;
            // A fresh Line, so points left from another mode are not part of the first break line.
            Scene.TempLine = new Line();
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The screen position is turned into a scene point before it is added.
                Scene.AddLinePoint(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
            else if (e.Button == MouseButtons.Right)
            {
                FinishLine();
            }

            // Stored for every button, the middle one included, whose moves go to the base handler
            // below.
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // Control.MouseButtons is the live button state, so holding the middle button hands
            // the move to the base mode instead of stretching the line.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
            }
            else
            {
                Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }
        }

        public override void DoKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    CloseMode();
                    break;
                case Keys.Enter:
                    FinishLine();
                    break;
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            // The drawn temp line is removed before TempLine is replaced, so no stale line stays
            // on screen.
            Scene.UnloadRenderItem(RenderItemType.TempLine);
            Scene.TempLine = new Line();
            Scene.DoRender();

            // Passing false closes the mode without calling back into the view's
            // CloseCurrentInterfaceMode.
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

        private void FinishLine()
        {
            // A null TempLine makes the test false; a single clicked point is dropped without
            // calling DoBreakLines.
            if (Scene.TempLine?.Points.Count >= 2)
            {
                (Scene.ParentView as IPointCloudView)?.DoBreakLines(Scene.TempLine);
            }

            // The line is cleared whether or not it was used, so the next click starts a new line.
            Scene.UnloadRenderItem(RenderItemType.TempLine);
            Scene.TempLine = new Line();
            Scene.DoRender();
        }
    }
}
