/*
 * Lets the user leave a select-within-closed-line mode: every press records its position, and a
 * right click or Escape ends the mode. All mouse moves and wheel events go to the base handlers.
 */
using System;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;

namespace PrileLin.Modes
{
    public class SelectWithinClosedLineMode : InterfaceMode
    {
        #region Construction
        public SelectWithinClosedLineMode(PrileLin.Controls.BELMETOScene scene)
        {
            Mode = InterfaceModes.SelectWithinClosedLine;
            HelpText =  Program.Language["MD_0027"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;
        }
        #endregion

        #region Methods

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // Every button press, not only a right click, updates the mouse start position.
            Scene.MouseStartX = e.X;
            Scene.MouseStartY = e.Y;
            if (e.Button == MouseButtons.Right)
            {
                CloseMode();
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {
            // Moves are forwarded whatever buttons are held, unlike the modes that test the middle
            // button first.
            base.DoMouseMove(e);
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
            // Redraws the scene before telling the parent view.
            Scene.DoRender();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode)?.CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }
        #endregion
    }
}
