using System.Windows.Forms;
using BELMETO.Models;
using PrileLin.Controls;
using PrileLin.Views;

namespace PrileLin.Modes
{
    // The modes of the cross-section view's tool buttons. Its scene is a SimpleSection, not a
    // BELMETOScene, so they work on the view's scene. The view itself pans with the middle button
    // and zooms with the wheel. CloseMode only clears what a mode draws; a mode that ends itself
    // (right click, or the second corner of a zoom window) asks the view to close it, which
    // unchecks its button.

    /// <summary>
    /// A left or right click selects the section point nearest the cursor (SimpleSection.SelectPoint:
    /// highlight, points grid row, the parent's current point; right click also its popup).
    /// </summary>
    public class SectionPickPointMode : InterfaceMode
    {
        private readonly CrossSectionView view;

        public SectionPickPointMode(CrossSectionView view)
        {
            Mode = InterfaceModes.PickPoint;
            HelpText = Program.Language["MD_0016"];
            Program.MainForm.UpdateHelpText(HelpText);
            this.view = view;
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
            {
                view.SectionScene.SelectPoint(e);
            }
        }
    }

    /// <summary>
    /// Two left clicks pick two section points; the line between them follows the mouse after
    /// the first, and the parent view shows its bearing and distance. A third click starts a new
    /// pair; a right click ends the mode.
    /// </summary>
    public class SectionPointToPointMode : InterfaceMode
    {
        private const string LineKey = "tLine";
        private readonly CrossSectionView view;

        public SectionPointToPointMode(CrossSectionView view)
        {
            Mode = InterfaceModes.PointToPoint;
            HelpText = Program.Language["MD_0017"];
            Program.MainForm.UpdateHelpText(HelpText);
            this.view = view;
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                view.CloseCurrentMode(Mode);
            }
            else if (e.Button == MouseButtons.Left)
            {
                view.SectionScene.AddLinePoint(e, LineKey);
                view.SectionScene.DoRender();
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            view.SectionScene.AddLineRubberBand(e, LineKey);
        }

        public override void CloseMode(bool updateButton = true)
        {
            SimpleSection scene = view.SectionScene;
            scene.TempLine = new Line();
            Program.MainForm.UnloadBufferFromDictionary(scene, scene.LineToolBuffers, LineKey);
            (scene.ParentView as IPointCloudView)?.CloseCogoOutput();
            scene.DoRender();
        }
    }

    /// <summary>
    /// A rectangle from the first left click to the mouse, drawn in the scene until the second
    /// click. What the second click does is up to the mode using it.
    /// </summary>
    public abstract class SectionRectangleMode : InterfaceMode
    {
        protected readonly CrossSectionView view;
        private bool started;
        private int startX, startY;

        protected SectionRectangleMode(CrossSectionView view)
        {
            this.view = view;
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                view.CloseCurrentMode(Mode);
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (started)
                {
                    started = false;
                    ClearRectangle(view.SectionScene);
                    Finish(startX, startY, e.X, e.Y);
                }
                else
                {
                    started = true;
                    startX = e.X;
                    startY = e.Y;
                }
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if (started)
            {
                DrawRectangle(view.SectionScene, startX, startY, e.X, e.Y);
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            started = false;
            ClearRectangle(view.SectionScene);
        }

        /// <summary>
        /// The second click, with both corners in pixels.
        /// </summary>
        protected abstract void Finish(int startX, int startY, int endX, int endY);

        /// <summary>
        /// Loads the scene's zoom window ("zoomW", four corners relative to the model centre, as
        /// the scene's other buffers are) between two pixel corners and shows it.
        /// </summary>
        internal static void DrawRectangle(SimpleSection scene, int startX, int startY, int endX, int endY)
        {
            CloudPoint a = scene.GetPointFromScreenPoint(startX, startY);
            CloudPoint b = scene.GetPointFromScreenPoint(endX, endY);
            Point3D center = scene.ModelBounds.Center;
            float z = (float)scene.ModelBounds.Max.Z;
            float ax = (float)(a.X - center.X), ay = (float)(a.Y - center.Y);
            float bx = (float)(b.X - center.X), by = (float)(b.Y - center.Y);
            float[] vertices = { ax, ay, z, bx, ay, z, bx, by, z, ax, by, z };
            Program.MainForm.UpdateBufferInDictionary(scene, scene.OneTimeBuffers, "zoomW", vertices, true, new float[vertices.Length], true, false);
            scene.ShowZoomWindow = true;
            scene.DoRender();
        }

        internal static void ClearRectangle(SimpleSection scene)
        {
            scene.ShowZoomWindow = false;
            Program.MainForm.UnloadBufferFromDictionary(scene, scene.OneTimeBuffers, "zoomW");
            scene.DoRender();
        }
    }

    /// <summary>
    /// The delete, select and deselect area buttons. The point-cloud area modes leave a cross
    /// section's points as they are (DeleteAreaMode returns for a cross-section scene and
    /// SelectAreaMode has no case for one), so here the rectangle is drawn and the second click
    /// ends it.
    /// </summary>
    public class SectionAreaMode : SectionRectangleMode
    {
        public SectionAreaMode(CrossSectionView view, InterfaceModes mode) : base(view)
        {
            Mode = mode;
            HelpText = Program.Language[mode == InterfaceModes.DeleteArea ? "MD_0031" : "MD_0033"];
            Program.MainForm.UpdateHelpText(HelpText);
        }

        protected override void Finish(int startX, int startY, int endX, int endY)
        {
        }
    }

    /// <summary>
    /// Two left clicks give the corners of the window to zoom to; the mode then ends. A right
    /// click ends it at once.
    /// </summary>
    public class SectionZoomWindowMode : MovementMode
    {
        private readonly CrossSectionView view;
        private bool started;
        private int startX, startY;

        public SectionZoomWindowMode(CrossSectionView view)
        {
            Mode = MovementModes.ZoomWindow;
            HelpText = Program.Language["MD_0024"];
            Program.MainForm.UpdateHelpText(HelpText);
            this.view = view;
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                view.CloseMovementMode();
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (started)
                {
                    view.SectionScene.ZoomToWindow(startX, startY, e.X, e.Y);
                    view.CloseMovementMode();
                }
                else
                {
                    started = true;
                    startX = e.X;
                    startY = e.Y;
                    HelpText = Program.Language["MD_0025"];
                    Program.MainForm.UpdateHelpText(HelpText);
                }
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            if (started)
            {
                SectionRectangleMode.DrawRectangle(view.SectionScene, startX, startY, e.X, e.Y);
            }
        }

        public override void CloseMode(bool updateButton = true)
        {
            started = false;
            SectionRectangleMode.ClearRectangle(view.SectionScene);
        }
    }

    /// <summary>
    /// A left drag moves the section with the mouse; a right click ends the mode.
    /// </summary>
    public class SectionPanMode : MovementMode
    {
        private readonly CrossSectionView view;

        public SectionPanMode(CrossSectionView view)
        {
            Mode = MovementModes.Pan;
            HelpText = Program.Language["MD_0021"];
            Program.MainForm.UpdateHelpText(HelpText);
            this.view = view;
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                view.CloseMovementMode();
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            SimpleSection scene = view.SectionScene;
            if (e.Button == MouseButtons.Left)
            {
                scene.Pan(e.X - scene.mouseStartX, scene.mouseStartY - e.Y);
                scene.DoRender();
            }
        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                view.SectionScene.PanFinal();
            }
        }
    }
}
