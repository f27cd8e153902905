/*
 * Moves a drive-through view along the current alignment's chainage. driveThroughCh holds the
 * position. The wheel and key handlers change it, clamp it between the chainages of the first and
 * last horizontal elements, and pass it to scene.UpdateDriveThrough. Ctrl plus the wheel changes
 * the shared vertical offset setting instead. Clicks and keys go to an active interface mode when
 * there is one. Right-click or Escape without an interface mode ends the mode through CloseMode,
 * which ends the scene's drive-through and tells the parent view.
 */
using BELMETO.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;

namespace PrileLin.Modes
{
    public class DriveThroughMode : ControlMode
    {
        /// <summary>
        /// Current chainage. It starts at the first horizontal element's chainage and is kept
        /// within the first-to-last element range by every handler that moves it.
        /// </summary>
        public double driveThroughCh = 0;

        public DriveThroughMode(PrileLin.Controls.BELMETOScene scene)
        {
            Mode = ControlModes.DriveThrough;
            this.HelpText = Program.Language["MD_0001"];

            this.scene = scene;

            // Set the drivethroughch to be the first point of the control line by default.
            HorizontalElement firstHorElement = Program.FileController.CurrentAlignment.Horizontal.Elements.FirstOrDefault();
            // Requires the alignment to have at least one horizontal element, because
            // FirstOrDefault gives null on an empty list.
            driveThroughCh = firstHorElement.Chainage;

            // While driving through, the polygon, manual selection, delete-area, break-line and
            // crossing-line interface modes are listed as banned, as are all four camera movement
            // modes below.
            BannedInterfaceModes = new List<InterfaceModes>()
            {
                InterfaceModes.DeselectByPolygon,
                InterfaceModes.SelectByPolygon, 
                InterfaceModes.BreakLine, 
                InterfaceModes.ManualSelection, 
                InterfaceModes.DeleteArea,
                InterfaceModes.CrossingLine
            };

            BannedMovementModes = new List<MovementModes>()
            {
                MovementModes.Pan,
                MovementModes.Rotate,
                MovementModes.ZoomRealTime,
                MovementModes.ZoomWindow
            };
        }

        public override void DoMouseUp(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            
        }

        public override void DoMouseDown(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            // A left click does something only when an interface mode is active. A right click
            // goes to that mode, or closes the drive-through when there is none.
            if(e.Button == MouseButtons.Left && interfaceMode != null)
            {
                interfaceMode.DoMouseDown(e);
            }
            else if(e.Button == MouseButtons.Right)
            {
                if (interfaceMode != null)
                    interfaceMode.DoMouseDown(e);
                else
                    CloseMode();
            }

            else if(e.Button == MouseButtons.Middle)
            {
                // A middle press records the start position on the scene for the middle-drag
                // rotation that DoMouseMove performs.
                this.scene.MouseStartX = e.Location.X;
                this.scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            // Holding the middle button rotates and takes precedence over forwarding the move to
            // the interface mode.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
                this.scene.Rotate(e);

            else if (interfaceMode != null)
                interfaceMode.DoMouseMove(e);
        }

        public override void DoMouseWheel(MouseEventArgs e, InterfaceMode interfaceMode = null)
        {
            // Adjust drivethroughch
            if (e.Delta < 0)
            {
                // The == test matches Ctrl alone, so Ctrl+Shift falls through to the 1 m step.
                // Ctrl changes only the vertical offset by 0.5 and re-renders at the same
                // chainage; the return skips the chainage clamp.
                if (Control.ModifierKeys == Keys.Control) // Adjust vertical down
                {
                    ApplicationSettings.PointCloud.DriveThroughVerticalOffset -= 0.5;
                    this.scene.UpdateDriveThrough(driveThroughCh);
                    return;
                }
                if (Control.ModifierKeys == Keys.Shift) // Adjust Ch down by ChStepSize
                {
                    // Example: at chainage 100 with a step size of 20, Shift plus wheel down gives
                    // 80, while the wheel alone gives 99.
                    this.driveThroughCh -= ApplicationSettings.PointCloud.ChainageStepSize;
                }
                else // Adjust Ch down 1m
                {
                    this.driveThroughCh -= 1;
                }
                // Clamps at the start. From chainage 0.4 at a first chainage of 0, a 1 m step down
                // would give -0.6 and becomes 0.
                if (this.driveThroughCh < Program.FileController.CurrentAlignment.Horizontal.Elements.First().Chainage) // Don't go below the start of the Control Line
                    this.driveThroughCh = Program.FileController.CurrentAlignment.Horizontal.Elements.First().Chainage;
                this.scene.UpdateDriveThrough(this.driveThroughCh);
            }
            else
            {
                if (Control.ModifierKeys == Keys.Control)  // Adjust vertical up
                {
                    ApplicationSettings.PointCloud.DriveThroughVerticalOffset += 0.5;
                    this.scene.UpdateDriveThrough(driveThroughCh);
                    return;
                }
                if (Control.ModifierKeys == Keys.Shift) // Adjust Ch up by ChStepSize
                {
                    this.driveThroughCh += ApplicationSettings.PointCloud.ChainageStepSize;
                }
                else // Adjust Ch up 1m
                {
                    this.driveThroughCh += 1;
                }

                // The upper clamp uses >= and stops just short of the last chainage. With a last
                // chainage of 500, moving up 1 from 499.5 gives 499.99999.
                if (this.driveThroughCh >= Program.FileController.CurrentAlignment.Horizontal.Elements.Last().Chainage) // Don't go past the end of the Control Line
                    this.driveThroughCh = Program.FileController.CurrentAlignment.Horizontal.Elements.Last().Chainage - 0.00001;
                this.scene.UpdateDriveThrough(this.driveThroughCh);
            }         
        }

        public override void DoKeyDown(KeyEventArgs e, InterfaceMode interfaceMode = null)
        {
            switch(e.KeyCode)
            {
                // End drivethrough
                case Keys.Escape:
                    // Escape goes to an active interface mode other than PickPoint. With no
                    // interface mode, or with PickPoint active, it ends the drive-through.
                    if (interfaceMode != null && interfaceMode.Mode != InterfaceModes.PickPoint) // For rogue selections
                        interfaceMode.DoKeyDown(e);
                    else
                        CloseMode();
                    break;

                // Move down one step along Ch
                case Keys.S:
                case Keys.Down:
                    HorizontalElement firstElement = Program.FileController.CurrentAlignment.Horizontal.Elements.FirstOrDefault();

                    // Exact equality. Already at the start, the handler returns without
                    // re-rendering. Otherwise it steps down and clamps, so 5 minus a step of 20
                    // with a start of 0 gives 0.
                    if (this.driveThroughCh == firstElement.Chainage)
                        return;

                    this.driveThroughCh -= ApplicationSettings.PointCloud.ChainageStepSize;
                    if (this.driveThroughCh < firstElement.Chainage)
                        this.driveThroughCh = firstElement.Chainage;

                    this.scene.UpdateDriveThrough(this.driveThroughCh);
                    break;

                // Move up one step along Ch
                case Keys.W:
                case Keys.Up:
                    HorizontalElement lastElement = Program.FileController.CurrentAlignment.Horizontal.Elements.LastOrDefault();
                    // After a wheel move leaves the position at last minus 0.00001, this test
                    // fails. The step is then added and the value is clamped to exactly the last
                    // chainage.
                    if (this.driveThroughCh == lastElement.Chainage) // Don't go past the end of the Control Line
                        return;

                    this.driveThroughCh += ApplicationSettings.PointCloud.ChainageStepSize;
                    if(this.driveThroughCh > lastElement.Chainage)
                        this.driveThroughCh = lastElement.Chainage;
                    this.scene.UpdateDriveThrough(this.driveThroughCh);
                    break;

                default:
                    // Every other key goes to the interface mode when there is one.
                    if (interfaceMode != null)
                        interfaceMode.DoKeyDown(e);
                    break;
            }
        }

        public override void CloseMode(InterfaceMode interfaceMode = null, bool updateButton = true)
        {
            // The scene's drive-through always ends. The parent is notified only when updateButton
            // is true and the parent view implements IControlMode.
            this.scene.EndDriveThrough();
            if (updateButton)
            {
                if (this.scene.ParentView is IControlMode viewParent)
                    viewParent.CloseCurrentControlMode(this.scene.Type, Mode);
            }
        } // End of CloseMode
    }
}
