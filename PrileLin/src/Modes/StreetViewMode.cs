using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELMETO.Models;
using PrileLin.Controls;

namespace PrileLin.Modes
{
    /// <summary>
    /// Control mode that walks the camera at eye height over the model, starting at the centre of
    /// the view. W/S or the up and down arrows (and the wheel) walk forwards and backwards, A/D or
    /// the left and right arrows sideways, 1 m a step or the chainage step size with Shift; a middle
    /// drag looks around. The selection and polygon modes and every movement mode are banned.
    /// </summary>
    public class StreetViewMode : ControlMode
    {
        public StreetViewMode(BELMETOScene scene)
        {
            Mode = ControlModes.StreetView;
            HelpText = "Street view: W, S, A, D or the arrow keys walk (Shift: by the chainage step), a middle drag looks around, Esc leaves.";
            this.scene = scene;

            BannedInterfaceModes = new List<InterfaceModes>
            {
                InterfaceModes.DeselectByPolygon,
                InterfaceModes.SelectByPolygon,
                InterfaceModes.BreakLine,
                InterfaceModes.ManualSelection,
                InterfaceModes.DeleteArea,
                InterfaceModes.CrossingLine
            };

            BannedMovementModes = new List<MovementModes>
            {
                MovementModes.Pan,
                MovementModes.Rotate,
                MovementModes.ZoomRealTime,
                MovementModes.ZoomWindow
            };

            CloudPoint start = scene.GetPointFromScreenPoint(scene.Width / 2, scene.Height / 2);
            X = start.X;
            Y = start.Y;
            Z = start.Z;
            scene.UpdateStreetView(X, Y, Z);
        }

        /// <summary>
        /// Where the walker stands, in model coordinates.
        /// </summary>
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public override void DoMouseDown(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            if (e.Button == MouseButtons.Middle)
            {
                scene.MouseStartX = e.X;
                scene.MouseStartY = e.Y;
            }
            else if (interfaceMode != null)
            {
                interfaceMode.DoMouseDown(e);
            }
            else if (e.Button == MouseButtons.Right)
            {
                CloseMode();
            }
        }

        public override void DoMouseMove(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                scene.Rotate(e);
            }
            else
            {
                interfaceMode?.DoMouseMove(e);
            }
        }

        /// <summary>
        /// The wheel walks forwards (away) and backwards (towards the user).
        /// </summary>
        public override void DoMouseWheel(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            Walk(Math.Sign(e.Delta), 0);
        }

        public override void DoKeyDown(KeyEventArgs e, InterfaceMode interfaceMode = null)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    if (interfaceMode != null && interfaceMode.Mode != InterfaceModes.PickPoint)
                    {
                        interfaceMode.DoKeyDown(e);
                    }
                    else
                    {
                        CloseMode();
                    }

                    break;
                case Keys.W:
                case Keys.Up:
                    Walk(1, 0);
                    break;
                case Keys.S:
                case Keys.Down:
                    Walk(-1, 0);
                    break;
                case Keys.A:
                case Keys.Left:
                    Walk(0, -1);
                    break;
                case Keys.D:
                case Keys.Right:
                    Walk(0, 1);
                    break;
                default:
                    interfaceMode?.DoKeyDown(e);
                    break;
            }
        }

        /// <summary>
        /// The camera gets back the view it had; with updateButton the view is told.
        /// </summary>
        public override void CloseMode(InterfaceMode interfaceMode = null, bool updateButton = true)
        {
            scene.EndStreetView();

            if (updateButton && scene.ParentView is IControlMode viewParent)
            {
                viewParent.CloseCurrentControlMode(scene.Type, Mode);
            }
        }

        /// <summary>
        /// Steps along the level direction the camera looks (forward) and square to it (right).
        /// </summary>
        private void Walk(int forward, int right)
        {
            if (forward == 0 && right == 0)
            {
                return;
            }

            Ray sight = scene.GetRayFromScreenPoint(scene.Width / 2, scene.Height / 2);
            double dx = sight.End.X - sight.Origin.X;
            double dy = sight.End.Y - sight.Origin.Y;
            double length = Math.Sqrt(dx * dx + dy * dy);
            if (length <= 0)
            {
                return;
            }

            double step = Control.ModifierKeys == Keys.Shift ? ApplicationSettings.PointCloud.ChainageStepSize : 1.0;
            dx *= step / length;
            dy *= step / length;

            X += forward * dx + right * dy;
            Y += forward * dy - right * dx;
            scene.UpdateStreetView(X, Y, Z);
        }
    }
}
