/*
 * Handles the cross-section viewer's UI events. It rebuilds the chainage combo and the draw and
 * scale-to-fit list boxes from the scene's state, and routes mouse input on the section scene to
 * middle-button panning, wheel zoom, the current movement mode or the current interface mode.
 * Toolbar buttons switch between those modes. Navigation treats LiveSection as a position before
 * the first entry of CrossSectionList, and keeps the previous/next buttons, the combo text and the
 * drawn section in step. Closing the form detaches the scene's handlers, clears its temporary
 * buffers and hands the section back to its parent view, while menu handlers export section points
 * to .lsc or .SEC files after licence and data checks.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using PrileLin.Forms;
using PrileLin.Modes;
using PrileLin.Services;
using PrileLin.Controls;
using BELMETO.Services;
using PrileLin.Views;
using System.Linq.Expressions;

namespace PrileLin.Views
{
    public partial class CrossSectionView : View, ISetup
    {
        #region Interface

        /// <summary>
        /// Setup the mode for the cross-section viewer interface.
        /// </summary>
        public void SetupMode()
        {
            // When stored sections exist, the combo lists the live entry first (if there is one)
            // and then each stored chainage. So when a live section exists, a stored section's
            // combo index is its list index plus one.
            if (CrossSectionList.Count >= 1)
            {
                comboChainage.Items.Clear();

                if (LiveSection != null)
                {
                    // The item added is the liveSection label, not the section object.
                    // comboChainage_SelectedIndexChanged compares the selected text against that
                    // same label.
                    comboChainage.Items.Add(liveSection);

                    // The add-to-chainages button shows only when the live section's chainage is
                    // not 1e+20. The same test is repeated in the branch below and in
                    // comboChainage_SelectedIndexChanged.
                    if (LiveSection.Chainage != 1e+20)
                    {
                        buttonAddToChainages.Visible = true;
                    }
                    else
                    {
                        buttonAddToChainages.Visible = false;
                    }
                }
                else
                {
                    buttonAddToChainages.Visible = false;
                }

                foreach (BELMETO.Models.CrossSection Section in CrossSectionList)
                {
                    // Items are formatted strings. Two sections whose chainages format to the same
                    // text therefore appear as equal entries, and text matching elsewhere picks
                    // the first.
                    comboChainage.Items.Add(ApplicationSettings.Window.GetDecimalString(Section.Chainage));
                }

                // This is a reference comparison: when the scene shows the live section, its label
                // sits at index 0.
                if (SectionScene.CurrentSection == LiveSection)
                {
                    comboChainage.SelectedIndex = 0;
                }
                else
                {
                    // Selection by formatted text relies on the current section's chainage
                    // formatting to one of the strings just added. The selection change raises
                    // comboChainage_SelectedIndexChanged, which does not redraw because the text
                    // matches the current section, but does recompute the previous/next buttons.
                    comboChainage.SelectedItem = ApplicationSettings.Window.GetDecimalString(SectionScene.CurrentSection.Chainage);
                }

                LabelChainage.Visible = true;
                comboChainage.Visible = true;
            }
            else if (LiveSection != null)
            {
                // With no stored sections but a live one, the combo holds only the live label.
                // Selecting index 0 raises comboChainage_SelectedIndexChanged, which redraws only
                // if the live section is not already current.
                comboChainage.Items.Clear();
                comboChainage.Items.Add(liveSection);
                comboChainage.SelectedIndex = 0;

                LabelChainage.Visible = true;
                comboChainage.Visible = true;

                if (LiveSection.Chainage != 1e+20)
                {
                    buttonAddToChainages.Visible = true;
                }
                else
                {
                    buttonAddToChainages.Visible = false;
                }
            }
            else
            {
                // With neither stored nor live sections, all chainage controls are hidden.
                LabelChainage.Visible = false;
                comboChainage.Visible = false;
                buttonAddToChainages.Visible = false;
            }

            // Without both dictionaries there is nothing to sync the list boxes from, so the info
            // table is hidden and the rest of the method is skipped.
            if (SectionScene.DisplayData == null || SectionScene.ScaleToFit == null)
            {
                tableSectionInfo.Visible = false;
                return;
            }

            // These flags record whether each list box differs from its dictionary. A list box is
            // cleared and refilled only when it differs, which avoids the SetSelected calls that
            // can raise its SelectedIndexChanged handler and so Redraw or ReScale.
            bool DrawNotSame = false;
            bool ScaleNotSame = false;

            // The comparison is positional: key i of the dictionary pairs with row i of the list
            // box. This matches because the rebuild below adds one row per key in the dictionary's
            // enumeration order.
            if (SectionScene.DisplayData.Keys.Count == listBoxDraw.Items.Count)
            {
                for (int i = 0; i < SectionScene.DisplayData.Keys.Count; i++)
                {
                    string Chainage = SectionScene.DisplayData.Keys.ElementAt(i);

                    // The datum key is listed under the current section's name rather than its own
                    // text. Checking it first stops the generic test below from flagging it just
                    // because the key text is absent from the rows.
                    if (Chainage == datum && listBoxDraw.Items.Contains(SectionScene.CurrentSection.Name) && listBoxDraw.GetSelected(i) == SectionScene.DisplayData[Chainage])
                    {
                        continue;
                    }

                    // Any other key must appear as a row, and row i's selected state must equal
                    // the stored flag; the first mismatch marks the list for rebuilding. Example:
                    // keys A and B with flags true and false against rows A and B, with only A
                    // selected, give no mismatch.
                    if (!listBoxDraw.Items.Contains(Chainage) || listBoxDraw.GetSelected(i) != SectionScene.DisplayData[Chainage])
                    {
                        DrawNotSame = true;
                        break;
                    }
                }
            }
            else
            {
                // A different row count always forces a rebuild.
                DrawNotSame = true;
            }

            // The same positional check is made for the scale-to-fit list box against the
            // ScaleToFit dictionary.
            if (SectionScene.ScaleToFit.Keys.Count == listBoxScaleToFit.Items.Count)
            {
                for (int i = 0; i < SectionScene.ScaleToFit.Keys.Count; i++)
                {
                    string Chainage = SectionScene.ScaleToFit.Keys.ElementAt(i);

                    if (Chainage == datum && listBoxScaleToFit.Items.Contains(SectionScene.CurrentSection.Name) && listBoxScaleToFit.GetSelected(i) == SectionScene.ScaleToFit[Chainage])
                    {
                        continue;
                    }

                    if (!listBoxScaleToFit.Items.Contains(Chainage) || listBoxScaleToFit.GetSelected(i) != SectionScene.ScaleToFit[Chainage])
                    {
                        ScaleNotSame = true;
                        break;
                    }
                }
            }
            else
            {
                ScaleNotSame = true;
            }

            if (DrawNotSame)
            {
                // On rebuild, each key becomes a row in dictionary order. The datum key is shown
                // as the current section's name, and each row's selection is copied from the
                // dictionary value.
                listBoxDraw.Items.Clear();
                if (SectionScene.DisplayData.Keys.Count >= 1)
                {
                    for (int i = 0; i < SectionScene.DisplayData.Keys.Count; i++)
                    {
                        string Chainage = SectionScene.DisplayData.Keys.ElementAt(i);

                        if (Chainage == datum)
                        {
                            listBoxDraw.Items.Add(SectionScene.CurrentSection.Name);
                        }
                        else
                        {
                            listBoxDraw.Items.Add(Chainage);
                        }
                        
                        // Index i equals the new row's index only because the list was just
                        // cleared and exactly one row is added per key.
                        listBoxDraw.SetSelected(i, SectionScene.DisplayData[Chainage]);
                    }
                }
            }

            if (ScaleNotSame)
            {
                // Mirrors the draw rebuild for the scale-to-fit rows, including the datum row
                // shown by the current section's name.
                listBoxScaleToFit.Items.Clear();
                if (SectionScene.ScaleToFit.Keys.Count >= 1)
                {
                    for (int i = 0; i < SectionScene.ScaleToFit.Keys.Count; i++)
                    {
                        string Chainage = SectionScene.ScaleToFit.Keys.ElementAt(i);
                        
                        if (Chainage == datum)
                        {
                            listBoxScaleToFit.Items.Add(SectionScene.CurrentSection.Name);
                        }
                        else
                        {
                            listBoxScaleToFit.Items.Add(Chainage);
                        }

                        listBoxScaleToFit.SetSelected(i, SectionScene.ScaleToFit[Chainage]);
                    }
                }
            }

            // The info table shows only when the current section has a design shape or a dynamic
            // shape.
            if (SectionScene.CurrentSection.DesignShape == null && SectionScene.CurrentSection.DynamicShape == null)
            {
                tableSectionInfo.Visible = false;
            }
            else
            {
                tableSectionInfo.Visible = true;
            }

            // Both list boxes are scrolled back to their first row, whether or not they were
            // rebuilt.
            listBoxDraw.TopIndex = 0;
            listBoxScaleToFit.TopIndex = 0;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Process when the form is closed.
        /// </summary>
        private void CrossSectionForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Teardown returns the scene to a neutral state before the parent takes it back. The
            // scene is undocked, its temporary line is replaced by an empty one, and the buffers
            // keyed tLine and scale are unloaded through the main form.
            SectionScene.Dock = DockStyle.None;
            
            SectionScene.TempLine = new BELMETO.Models.Line();
            Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.LineToolBuffers, "tLine");
            Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.OneTimeBuffers, "scale");
            
            // Reset and then DoRender redraw the scene at its reset view before it leaves this
            // form.
            SectionScene.Reset();
            SectionScene.DoRender();

            // Each -= removes one subscription of this form's handler, so later scene events no
            // longer reach the closed form.
            SectionScene.OpenGLInitialized -= CrossSection_OpenGLInitialized;
            SectionScene.MouseMove -= CrossSection_MouseMove;
            SectionScene.MouseUp -= CrossSection_MouseUp;
            SectionScene.MouseDown -= CrossSection_MouseDown;
            SectionScene.MouseWheel -= CrossSection_MouseWheel;

            (SectionScene.ParentView as ICrossSection)?.ReturnCrossSection();
        }

        /// <summary>
        /// Process when the form is loaded.
        /// </summary>
        private void CrossSectionForm_Load(object sender, EventArgs e)
        {
            // The form starts in pick-point mode, with the button checked to match. The scene is
            // then reset and rendered.
            buttonPickPoint.Checked = true;
            CurrentInterfaceMode = new SectionPickPointMode(this);
            SectionScene.Reset();
            SectionScene.DoRender();
        }

        /// <summary>
        /// Process when the form is closing.
        /// </summary>
        private void CrossSectionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The client size is saved to the section settings while closing, before FormClosed
            // runs its teardown.
            ApplicationSettings.Section.Width = ClientSize.Width;
            ApplicationSettings.Section.Height = ClientSize.Height;
        }

        /// <summary>
        /// Process when selection occurs in the draw listbox.
        /// </summary>
        private void listBoxDraw_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each selection change in the draw list triggers a full Redraw.
            Redraw();
        }

        /// <summary>
        /// Process when the select all draw items button is clicked.
        /// </summary>
        /// <remarks>
        /// Checks all draw items.
        /// </remarks>
        private void buttonDrawAll_Click(object sender, EventArgs e)
        {
            // Needed records whether any row changed state, so Redraw runs at most once, and not
            // at all when every row was already selected.
            bool Needed = false;
            // The handler is detached during the loop; otherwise each SetSelected would call
            // Redraw once per row. It is reattached before the single Redraw below.
            listBoxDraw.SelectedIndexChanged -= listBoxDraw_SelectedIndexChanged;
            
            if (listBoxDraw.Items != null && listBoxDraw.Items.Count >= 1)
            {
                for (int i = 0; i < listBoxDraw.Items.Count; i++)
                {
                    if (!listBoxDraw.GetSelected(i))
                    {
                        Needed = true;
                    }

                    listBoxDraw.SetSelected(i, true);
                }
            }

            listBoxDraw.SelectedIndexChanged += listBoxDraw_SelectedIndexChanged;

            if (Needed)
            {
                Redraw();
            }
        }

        /// <summary>
        /// Process when the select none draw items button is clicked.
        /// </summary>
        /// <remarks>
        /// Unchecks all draw items.
        /// </remarks>
        private void buttonDrawNone_Click(object sender, EventArgs e)
        {
            // Same pattern as Draw All: with the handler off, every row is cleared, the handler is
            // put back, and Redraw runs once only if some row had been selected.
            bool Needed = false;
            listBoxDraw.SelectedIndexChanged -= listBoxDraw_SelectedIndexChanged;
            
            if (listBoxDraw.Items != null && listBoxDraw.Items.Count >= 1)
            {
                for (int i = 0; i < listBoxDraw.Items.Count; i++)
                {
                    if (listBoxDraw.GetSelected(i))
                    {
                        Needed = true;
                    }

                    listBoxDraw.SetSelected(i, false);
                }
            }

            listBoxDraw.SelectedIndexChanged += listBoxDraw_SelectedIndexChanged;

            if (Needed)
            {
                Redraw();
            }
        }

        /// <summary>
        /// Process when selection occurs in the scale to fit listbox.
        /// </summary>
        private void listBoxScaleToFit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Scale-to-fit selection changes call ReScale rather than Redraw.
            ReScale();
        }

        /// <summary>
        /// Process when the select all scale to fit items button is clicked.
        /// </summary>
        /// <remarks>
        /// Checks all scale to fit items.
        /// </remarks>
        private void buttonScaleToFitAll_Click(object sender, EventArgs e)
        {
            // As with the draw buttons, ReScale runs once, and only when at least one row was
            // unselected before the loop.
            bool Needed = false;
            listBoxScaleToFit.SelectedIndexChanged -= listBoxScaleToFit_SelectedIndexChanged;

            if (listBoxScaleToFit.Items != null && listBoxScaleToFit.Items.Count >= 1)
            {
                for (int i = 0; i < listBoxScaleToFit.Items.Count; i++)
                {
                    if (!listBoxScaleToFit.GetSelected(i))
                    {
                        Needed = true;
                    }

                    listBoxScaleToFit.SetSelected(i, true);
                }
            }

            listBoxScaleToFit.SelectedIndexChanged += listBoxScaleToFit_SelectedIndexChanged;
            
            if (Needed)
            {
                ReScale();
            }
        }

        /// <summary>
        /// Process when the select none scale to fit items button is clicked.
        /// </summary>
        /// <remarks>
        /// Unchecks all scale to fit items.
        /// </remarks>
        private void buttonScaleToFitNone_Click(object sender, EventArgs e)
        {
            // Every scale-to-fit row is cleared with the handler detached, then ReScale runs once
            // if any row had been selected.
            bool Needed = false;
            listBoxScaleToFit.SelectedIndexChanged -= listBoxScaleToFit_SelectedIndexChanged;

            if (listBoxScaleToFit.Items != null && listBoxScaleToFit.Items.Count >= 1)
            {
                for (int i = 0; i < listBoxScaleToFit.Items.Count; i++)
                {
                    if (listBoxScaleToFit.GetSelected(i))
                    {
                        Needed = true;
                    }

                    listBoxScaleToFit.SetSelected(i, false);
                }
            }

            listBoxScaleToFit.SelectedIndexChanged += listBoxScaleToFit_SelectedIndexChanged;

            if (Needed)
            {
                ReScale();
            }
        }

        /// <summary>
        /// Process when OpenGL has been initialised.
        /// </summary>
        private void CrossSection_OpenGLInitialized(object sender, EventArgs e)
        {
            // Once OpenGL is ready, the scene is initialised to the current section's bounds with
            // false. The resize handler passes true instead.
            SectionScene.Initialize(SectionScene.CurrentSection.SectionBounds, false);
        }

        /// <summary>
        /// Process when the mouse is moved within the section scene area.
        /// </summary>
        private void CrossSection_MouseMove(object sender, MouseEventArgs e)
        {
            // A held middle button pans regardless of the active modes; neither mode sees the move
            // while it is down.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                Point p = e.Location;

                float offsetX = 0;
                float offsetY = 0;

                // Y is subtracted the other way round so that moving the mouse up gives a positive
                // offset. Example: start (100,200) and cursor (130,180) give offsets 30 and 20.
                offsetX = (p.X - SectionScene.mouseStartX);
                offsetY = (SectionScene.mouseStartY - p.Y);

                // mouseStartX and mouseStartY are not updated here, so each call passes the offset
                // from the drag's start, not from the previous move. PanFinal on middle-button
                // release ends the drag.
                SectionScene.Pan(offsetX, offsetY);
                SectionScene.DoRender();
            }
            else if (CurrentMovementMode != null)
            {
                // A movement mode takes the move in preference to the interface mode; only one of
                // them receives it.
                CurrentMovementMode.DoMouseMove(e);
            }
            else if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoMouseMove(e);
            }

            // After dispatch, the cursor is always converted to scene coordinates and reported as
            // X and Y through the parent view's container.
            BELMETO.Models.CloudPoint Projection = SectionScene.GetPointFromScreenPoint(e.X, e.Y);
            string Coords = Program.Language["CO_X"] + ": " + ApplicationSettings.Window.GetDecimalString(Projection.X) + ", " + Program.Language["CO_Y"] + ": " + ApplicationSettings.Window.GetDecimalString(Projection.Y);

            // Chainage and offset are reported only when the section's chainage is not 1e+20 and
            // the parent view has geometry. Otherwise a text with not-available values is sent.
            if (SectionScene.CurrentSection.Chainage != 1e+20 && SectionScene.ParentView.Geometry != null)
            {
                double Chainage = SectionScene.CurrentSection.Chainage;
                // The offset is the horizontal distance from the section's string centre. A cursor
                // at X 12.5 with centre X 10.0 gives 2.5, and positions left of the centre give
                // negative values.
                double Offset = Projection.X - SectionScene.CurrentSection.StringCenter.X;

                string ShapeName = "";
                if (SectionScene.CurrentSection.DesignShape != null)
                {
                    // The shape name is the design shape's file name without folder or extension,
                    // or empty when there is no design shape.
                    ShapeName = Path.GetFileNameWithoutExtension(SectionScene.CurrentSection.DesignShape.FileName);
                }

                SectionScene?.ParentView?.ViewContainer?.UpdateChOffset(Chainage, Offset, ShapeName);
            }
            else
            {
                SectionScene?.ParentView?.ViewContainer?.UpdateChOffset(Program.Language["CO_CH"] + ": " + Program.Language.NA + ", " + Program.Language["CO_OFF"] + ": " + Program.Language.NA);
            }

            SectionScene?.ParentView?.ViewContainer?.UpdateCoords(Coords);
        }

        /// <summary>
        /// Process when the mouse wheel is moved within the section scene area.
        /// </summary>
        private void CrossSection_MouseWheel(object sender, MouseEventArgs e)
        {
            // The scene takes focus on every wheel movement, but zoom applies only when no left,
            // right or middle button is held.
            SectionScene.Focus();

            if ((Control.MouseButtons & MouseButtons.Left) == 0 &&
                (Control.MouseButtons & MouseButtons.Right) == 0 &&
                (Control.MouseButtons & MouseButtons.Middle) == 0)
            {
                // Ticks counts whole wheel notches: a delta of 240 at 120 per notch gives 2. A
                // partial delta below one notch gives 0, which reaches the second branch and
                // passes Pow(0.99, 0), a factor of 1.
                int Ticks = e.Delta / SystemInformation.MouseWheelScrollDelta;

                // Each notch is four 1% steps. Wheel back (negative) uses 1.01 per step and wheel
                // forward uses 0.99, so two notches forward pass about 0.923 and two back pass
                // about 1.083.
                if (Ticks < 0)
                {
                    SectionScene.Zoom((float)Math.Pow(1.01f, Math.Abs(Ticks * 4)));
                }
                else
                {
                    SectionScene.Zoom((float)Math.Pow(0.99f, Math.Abs(Ticks * 4)));
                }

                SectionScene.DoRender();
            }
        }

        /// <summary>
        /// Process when the mouse is released within the section scene area.
        /// </summary>
        private void CrossSection_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the middle button ends a pan through PanFinal and returns, so modes never
            // see middle-button releases.
            if (e.Button == MouseButtons.Middle)
            {
                SectionScene.PanFinal();

                return;
            }

            // Any other release goes to the movement mode if one is active, else to the interface
            // mode.
            if (CurrentMovementMode != null)
            {
                CurrentMovementMode.DoMouseUp(e);
            }
            else if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoMouseUp(e); 
            }
        }

        /// <summary>
        /// Process when the mouse is depressed within the section scene area.
        /// </summary>
        private void CrossSection_MouseDown(object sender, MouseEventArgs e)
        {
            // In pick-point mode with the section locked in settings, a press is handed to the
            // parent view's SectionClick. Neither mode receives it, even when a movement mode is
            // active.
            if (CurrentInterfaceMode != null && CurrentInterfaceMode.Mode == InterfaceModes.PickPoint && ApplicationSettings.Section.SectionLocked)
            {
                (SectionScene.ParentView as ICrossSection)?.SectionClick(sender, e);
            }
            else if (CurrentMovementMode != null)
            {
                // Otherwise the movement mode has priority over the interface mode, as in the move
                // and release handlers.
                CurrentMovementMode.DoMouseDown(e);
            }
            else if (CurrentInterfaceMode != null)
            {
                CurrentInterfaceMode.DoMouseDown(e);
            }
        }

        /// <summary>
        /// Process when the cross-section form has resized.
        /// </summary>
        private void CrossSection_Resized(object sender, EventArgs e)
        {
            // On resize, the scene is reinitialised to the current section's bounds with true and
            // rendered again.
            SectionScene.Initialize(SectionScene.CurrentSection.SectionBounds, true);
            SectionScene.DoRender();
        }

        /// <summary>
        /// Process when a key is released for the cross-sections form.
        /// </summary>
        private void CrossSectionForm_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Process when the pick point mode button is clicked.
        /// </summary>
        private void buttonPickPoint_Click(object sender, EventArgs e)
        {
            // Only the checked state is handled. The other mode buttons are cleared, this one is
            // rechecked, and a new pick-point mode replaces the interface mode, while any movement
            // mode is left in place.
            if (buttonPickPoint.Checked)
            {
                UncheckModeButtons();
                buttonPickPoint.Checked = true;
                CurrentInterfaceMode = new SectionPickPointMode(this);
            }
        }

        /// <summary>
        /// Process when the zoom window mode button is clicked.
        /// </summary>
        private void buttonZoomWindow_Click(object sender, EventArgs e)
        {
            // Zoom window is a movement mode. It replaces any other movement button and coexists
            // with the interface mode, receiving mouse events ahead of it; unchecking the button
            // closes the movement mode.
            if (buttonZoomWindow.Checked)
            {
                UncheckMovementButtons();
                buttonZoomWindow.Checked = true;
                CurrentMovementMode = new SectionZoomWindowMode(this);
            }
            else
            {
                CloseMovementMode();
            }
        }

        /// <summary>
        /// Process when the zoom real time mode button is clicked.
        /// </summary>
        private void buttonZoomRealTime_Click(object sender, EventArgs e)
        {
            if (buttonZoomRealTime.Checked)
            {
                UncheckMovementButtons();
                buttonZoomRealTime.Checked = true;
            }
            else
            {
                CloseMovementMode();
            }
        }

        /// <summary>
        /// Process when the zoom extents button is clicked.
        /// </summary>
        private void buttonZoomExtents_Click(object sender, EventArgs e)
        {
            // Zoom extents is a one-shot action: Reset and render, with no mode change.
            SectionScene.Reset();
            SectionScene.DoRender();
        }

        /// <summary>
        /// Process when the pan mode button is clicked.
        /// </summary>
        private void buttonPan_Click(object sender, EventArgs e)
        {
            // Pan replaces any movement mode in the same way as zoom window, and receives mouse
            // events ahead of the interface mode while active.
            if (buttonPan.Checked)
            {
                UncheckMovementButtons();
                buttonPan.Checked = true;
                CurrentMovementMode = new SectionPanMode(this);
            }
            else
            {
                CloseMovementMode();
            }
        }

        /// <summary>
        /// Process when the point to point mode button is clicked.
        /// </summary>
        private void buttonPointToPoint_Click(object sender, EventArgs e)
        {
            // Point to point is an interface mode. The movement mode is closed first so that mouse
            // events are not intercepted before the new mode. Pick point is unchecked and the
            // parent view's cogo output is opened before the mode is created.
            if (buttonPointToPoint.Checked)
            {
                UncheckMovementButtons();
                CloseMovementMode();
                UncheckModeButtons();
                buttonPickPoint.Checked = false;

                buttonPointToPoint.Checked = true;
                (SectionScene.ParentView as IPointCloudView)?.OpenCogoOutput();
                CurrentInterfaceMode = new SectionPointToPointMode(this);
            }
            else
            {
                // Unchecking the button ends the point-to-point mode through CloseCurrentMode.
                CloseCurrentMode(InterfaceModes.PointToPoint);
            }
        }

        /// <summary>
        /// Process when the delete area mode button is clicked.
        /// </summary>
        private void buttonDeleteArea_Click(object sender, EventArgs e)
        {
            // The area buttons share SectionAreaMode, chosen by the mode value. The current
            // interface mode is closed by its own Mode value before the new one replaces it, so
            // CurrentInterfaceMode must be non-null when the button is checked.
            if (buttonDeleteArea.Checked)
            {
                UncheckMovementButtons();
                CloseMovementMode();
                CloseCurrentMode(CurrentInterfaceMode.Mode);
                buttonPickPoint.Checked = false;

                buttonDeleteArea.Checked = true;
                CurrentInterfaceMode = new SectionAreaMode(this, InterfaceModes.DeleteArea);
            }
            else
            {
                CloseCurrentMode(InterfaceModes.DeleteArea);
            }
        }

        /// <summary>
        /// Process when the select area mode button is clicked.
        /// </summary>
        private void buttonSelectArea_Click(object sender, EventArgs e)
        {
            // Same sequence as delete area, with SelectArea passed to the new mode.
            if (buttonSelectArea.Checked)
            {
                UncheckMovementButtons();
                CloseMovementMode();
                CloseCurrentMode(CurrentInterfaceMode.Mode);
                buttonPickPoint.Checked = false;

                buttonSelectArea.Checked = true;
                CurrentInterfaceMode = new SectionAreaMode(this, InterfaceModes.SelectArea);
            }
            else
            {
                CloseCurrentMode(InterfaceModes.SelectArea);
            }
        }

        /// <summary>
        /// Process when the deselect area mode button is clicked.
        /// </summary>
        private void buttonDeselectArea_Click(object sender, EventArgs e)
        {
            // Same sequence as the other area buttons: movement closed, current interface mode
            // closed, pick point unchecked, then the new area mode created.
            if (buttonDeselectArea.Checked)
            {
                UncheckMovementButtons();
                CloseMovementMode();
                CloseCurrentMode(CurrentInterfaceMode.Mode);
                buttonPickPoint.Checked = false;

                buttonDeselectArea.Checked = true;
                CurrentInterfaceMode = new SectionAreaMode(this, InterfaceModes.SelectArea);
            }
            else
            {
                CloseCurrentMode(InterfaceModes.SelectArea);
            }
        }

        /// <summary>
        /// Process when the previous section button is clicked.
        /// </summary>
        private void buttonPrevSection_Click(object sender, EventArgs e)
        {
            // Navigation order is LiveSection first, then CrossSectionList in order. From the live
            // section nothing is earlier, so Previous is disabled and the live section is drawn
            // again.
            if (SectionScene.CurrentSection == LiveSection)
            {
                buttonPrevSection.Enabled = false;
                if (CrossSectionList.Count >= 1)
                {
                    buttonNextSection.Enabled = true;
                }
                else
                {
                    buttonNextSection.Enabled = false;                
                }

                DrawSection(LiveSection);
                comboChainage.Text = liveSection;
            }
            else
            {
                // The position in the stored list determines the step back and the button states
                // that follow.
                int Index = CrossSectionList.IndexOf(SectionScene.CurrentSection);

                // From the first stored section, Previous goes to the live section when one
                // exists. This branch returns early and leaves both buttons set for the live
                // position.
                if (Index == 0 && LiveSection != null)
                {
                    DrawSection(LiveSection);
                    buttonPrevSection.Enabled = true;
                    if (CrossSectionList.Count >= 1)
                    {
                        buttonNextSection.Enabled = true;
                    }
                    else
                    {
                        buttonNextSection.Enabled = false;                
                    }
                    comboChainage.Text = liveSection;
                    return;
                }
                // Otherwise it steps back one. At index 0 with no live section the index stays 0
                // and the first section is drawn again.
                if (Index >= 1)
                {
                    Index -= 1;
                }

                DrawSection(CrossSectionList[Index]);

                // Previous stays enabled while an earlier stored section or a live section exists.
                // Example: index 0 with no live section disables it, and index 2 enables it.
                if (Index == 0 && LiveSection != null)
                {
                    buttonPrevSection.Enabled = true;
                }
                else if (Index == 0)
                {
                    buttonPrevSection.Enabled = false;
                }
                else
                {
                    buttonPrevSection.Enabled = true;
                }

                // Next is enabled when a stored section follows: with 3 sections, index 1 enables
                // it and index 2 disables it.
                if (CrossSectionList.Count > Index + 1)
                {
                    buttonNextSection.Enabled = true;
                }
                else
                {
                    buttonNextSection.Enabled = false;
                }

                // The combo text is set from the newly drawn section's formatted chainage so it
                // shows what is on screen.
                comboChainage.Text = ApplicationSettings.Window.GetDecimalString(SectionScene.CurrentSection.Chainage);
            }
        }
        
        /// <summary>
        /// Process when the next section button is clicked.
        /// </summary>
        private void buttonNextSection_Click(object sender, EventArgs e)
        {
            // From the live section, Next moves to the first stored section, and stays enabled
            // only when a second one exists.
            if (SectionScene.CurrentSection == LiveSection)
            {
                if (CrossSectionList.Count >= 1)
                {
                    DrawSection(CrossSectionList.First());
                    buttonPrevSection.Enabled = true;
                    if (CrossSectionList.Count >= 2)
                    {
                        buttonNextSection.Enabled = true;
                    }
                    else
                    {
                        buttonNextSection.Enabled = false;
                    }
                    comboChainage.Text = ApplicationSettings.Window.GetDecimalString(SectionScene.CurrentSection.Chainage);
                }
                else
                {
                    // With no stored sections, both buttons are disabled and the combo keeps the
                    // live label.
                    buttonNextSection.Enabled = false;
                    buttonPrevSection.Enabled = false;
                    comboChainage.Text = liveSection;
                }
            }
            else
            {
                int Index = CrossSectionList.IndexOf(SectionScene.CurrentSection);

                // Steps forward unless already on the last section, in which case the last section
                // is drawn again.
                if (Index < CrossSectionList.Count - 1)
                {
                    Index += 1;
                }

                DrawSection(CrossSectionList[Index]);

                // At index 0, Previous depends on whether a live section precedes it; at any later
                // index it is enabled.
                if (Index == 0 && LiveSection == null)
                {
                    buttonPrevSection.Enabled = false;
                }
                else if (Index == 0)
                {
                    buttonPrevSection.Enabled = true;
                }
                else
                {
                    buttonPrevSection.Enabled = true;
                }

                if (CrossSectionList.Count > Index + 1)
                {
                    buttonNextSection.Enabled = true;
                }
                else
                {
                    buttonNextSection.Enabled = false;
                }

                comboChainage.Text = ApplicationSettings.Window.GetDecimalString(SectionScene.CurrentSection.Chainage);
            }
        }

        /// <summary>
        /// Process when the tunnel settings button is clicked.
        /// </summary>
        private void buttonTunnelSettings_Click(object sender, EventArgs e)
        {
            // Tunnel settings open only when Program.GetTunnel returns true; otherwise the click
            // does nothing.
            if (Program.GetTunnel())
            {
                Program.MainForm.UpdateDefaultDisplaySettings(SettingsMode.Tunnel);
            }
        }

        /// <summary>
        /// Process when export long section is clicked.
        /// </summary>
        private void menuExportLongSection_Click(object sender, EventArgs e)
        {
            // The export checks, in order, the licence, a parent that is an IPointCloudView with a
            // current octree, and points in the current section. A failed check shows a message,
            // except a non point-cloud parent, which returns silently.
            if (!Program.GetCrossection())
            {
                BELMETOMessageBox.Show(Program.Language.SectionsLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            IPointCloudView PointCloudView = SectionScene.ParentView as IPointCloudView;
            if (PointCloudView == null) return;

            if (PointCloudView.CurrentOctree == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (SectionScene.CurrentSection.OriginalPoints.Count <= 0)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The export dialog is given the octree name and supplies the layer name and sort
            // option. A cancelled dialog ends the export before any file is chosen.
            ExportLongSection ExportForm = new ExportLongSection(PointCloudView.CurrentOctree.Name);
            ExportForm.ShowDialog();

            if (ExportForm.Cancelled)
            {
                return;
            }

            SaveFileDialog SaveDialog = new SaveFileDialog();
            SaveDialog.Title = Program.Language["MB_0049"];
            SaveDialog.Filter = "Long section File (*.lsc;) | *.lsc;";
            // The save dialog starts in the project path only when one is set.
            if (ApplicationSettings.Window.ProjectPath != null)
            {
                SaveDialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
            }

            if (SaveDialog.ShowDialog() == DialogResult.OK)
            {
                // Only the current section's OriginalPoints are written, together with the scene's
                // model bounds. The returned flag chooses the success or failure message.
                bool Success = BELMETO.Export.ExportLongSection.ExportToLongSection(ExportForm.LayerName, SaveDialog.FileName, SectionScene.CurrentSection.OriginalPoints, SectionScene.ModelBounds, ExportForm.SortOption);

                if (Success)
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0045"], Program.Language["MB_0046"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// Writes stored sections' points, or the live section's as a fallback, to a .SEC section
        /// file in the alignment's directory under a layer name the user enters.
        /// </summary>
        private void MenuSectionFile_Click(object sender, EventArgs e)
        {
            // Same licence and point-cloud checks as the long-section export.
            if (!Program.GetCrossection())
            {
                BELMETOMessageBox.Show(Program.Language.SectionsLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            IPointCloudView PointCloudView = SectionScene.ParentView as IPointCloudView;
            if (PointCloudView == null) return;

            if (PointCloudView.CurrentOctree == null)
            {
                BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Only sections with points and a chainage other than 1e+20 are written. The live
            // section is used only when no stored section qualifies, never together with them.
            List<BELMETO.Models.CrossSection> Sections = new List<BELMETO.Models.CrossSection>();
            foreach(var Section in CrossSectionList)
            {
                if(Section.OriginalPoints.Count >0 && Section.Chainage != 1e+20)
                {
                    Sections.Add(Section);
                }
            }
            if(Sections.Count <=0)
            {
                if (LiveSection != null && LiveSection.OriginalPoints.Count > 0 && LiveSection.Chainage != 1e+20)
                {
                    Sections.Add(LiveSection);
                }
                else
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            // The current alignment supplies the save folder. A missing alignment or an empty
            // directory ends the command without a message.
            if (Program.FileController.CurrentAlignment == null) return;
            BELMETO.Models.Alignment Alignment = Program.FileController.CurrentAlignment;

            string Dir = Alignment.Directory(); 

            if (Dir == "")
            {
                return;
            }

            SaveFileDialog SaveDialog = new SaveFileDialog();
            SaveDialog.Title = Program.Language["MB_0049"];
            SaveDialog.Filter = "Section File (*.SEC;) | *.SEC;";
            SaveDialog.InitialDirectory = Dir;
            if (SaveDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The layer name is asked for after the file has been chosen. An empty value gets a
            // warning, and nothing is written.
            string LongSectionName = "";
            using (UserPrompt Prompt = new UserPrompt(Program.Language["MB_0148"], Program.Language["MB_0149"]))
            {
                Prompt.ShowDialog();
                LongSectionName = Prompt.Value;
            }
            if(LongSectionName == "")
            {
                BELMETOMessageBox.Show(Program.Language["MB_0161"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            string Filename = SaveDialog.FileName;
            // The file is written only when the alignment has horizontal elements; otherwise a
            // warning is shown and the chosen file is not created.
            if (Alignment.Horizontal.Elements.Count > 0)
            {
                using (StreamWriter Writer = new StreamWriter(Filename))
                {
                    // The output is a header line, a layers block declaring the single layer, and
                    // a points block with one row per point across all chosen sections.
                    Writer.WriteLine(";BELMETO Section File Version 2");
                    Writer.WriteLine("[layers]");
                    Writer.WriteLine(LongSectionName + " =");
                    Writer.WriteLine("[points]");
                    foreach (var Section in Sections)
                    {
                        foreach (var Point in Section.OriginalPoints)
                        {
                            // Each row holds the layer name, then Y before X, then an empty field,
                            // then the point's chainage: the section's less the point's Z, which
                            // is positive back along the alignment. For example, chainage 100.0
                            // and Z 2.5 give 97.5 in the last field.
                            Writer.WriteLine("\"" + LongSectionName + "\"," + Point.Y + "," + Point.X + ",\"\"," + (Section.Chainage - Point.Z));
                        }
                    }
                    Writer.Close();

                    BELMETOMessageBox.Show(Program.Language["MB_0043"], Program.Language["MB_0044"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                BELMETOMessageBox.Show(Program.Language["MB_0162"], Program.Language.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

        }

        /// <summary>
        /// Process when section settings is clicked.
        /// </summary>
        private void sectionSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the shared display settings on the section page.
            Program.MainForm.UpdateDefaultDisplaySettings(PrileLin.Services.SettingsMode.Section);
        }

        /// <summary>
        /// Process when sections on alignment is clicked.
        /// </summary>
        private void sectionsOnAlignmentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's checked state is copied into the section settings on each click.
            ApplicationSettings.Section.LockToAlignment = MenuSectionsOnAlignment.Checked;
        }

        /// <summary>
        /// Process when exit is clicked.
        /// </summary>
        private void menuExit_Click(object sender, EventArgs e)
        {
            Exit();
        }

        /// <summary>
        /// Process when item selection occurs.
        /// </summary>
        private void comboChainage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null selection, as after the combo is cleared, is ignored.
            if (comboChainage.SelectedItem == null)
            {
                return;
            }

            // The selected text is matched back to a section: the live label means LiveSection,
            // and any other text is compared with each stored section's formatted chainage.
            string Chainage = comboChainage.SelectedItem.ToString();

            
            if (Chainage == liveSection)
            {
                // The section is redrawn only on a real change, because SetupMode and the
                // navigation buttons also set the combo to the section already shown.
                if (LiveSection != SectionScene.CurrentSection)
                {
                    DrawSection(LiveSection);
                }
                buttonPrevSection.Enabled = false;
                buttonNextSection.Enabled = CrossSectionList.Count >= 1;
                // Add-to-chainages shows for the live section unless its chainage is 1e+20, the
                // same rule as in SetupMode.
                buttonAddToChainages.Visible = !(LiveSection.Chainage == 1e+20);
            }
            else
            {
                buttonAddToChainages.Visible = false;
                if (Chainage != ApplicationSettings.Window.GetDecimalString(SectionScene.CurrentSection.Chainage))
                {
                    // The first stored section whose formatted chainage equals the text is drawn.
                    // If none matches, the current section stays.
                    foreach (BELMETO.Models.CrossSection Section in CrossSectionList)
                    {
                        if (Chainage == ApplicationSettings.Window.GetDecimalString(Section.Chainage))
                        {
                            DrawSection(Section);
                            break;
                        }
                    }
                }

                // Button states are recomputed from the current section's position. Previous is
                // enabled if a live section exists or the index is above 0, and Next if a section
                // follows; for example, index 3 of 4 enables Previous and disables Next.
                int Index = CrossSectionList.IndexOf(SectionScene.CurrentSection);
                buttonPrevSection.Enabled = LiveSection != null || Index > 0;
                buttonNextSection.Enabled = CrossSectionList.Count > Index + 1;
            }
        }

        /// <summary>
        /// Process when button to add cross-section to the chainage list is clicked.
        /// </summary>
        private void buttonAddToChainages_Click(object sender, EventArgs e)
        {
            AddToChainage();
        }

        /// <summary>
        /// Process when the new menu item is clicked.
        /// </summary>
        private void MenuNew_Click(object sender, EventArgs e)
        {
            // Sections are removed only when the user answers Yes; No and Cancel leave them as
            // they are.
            if (CrossSectionList.Count >= 0 || LiveSection != null)
            {
                if (BELMETOMessageBox.Show(Program.Language["MB_0131"], Program.Language["MB_0074"], MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    RemoveAllSections();
                }
            }
        }
        /// <summary>
        /// Opens the report setup dialog and redraws the scale only when it closes with OK.
        /// </summary>
        private void printSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (SectionReportSetup Form = new SectionReportSetup())
            {
                if (Form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    RedrawScale();
                }
            }
        }

        /// <summary>
        /// Process when the print report menu item is clicked.
        /// </summary>
        private void MenuPrintReport_Click(object sender, EventArgs e)
        {
            PrintReport();
        }


        /// <summary>
        /// Process when the print wriggle results menu item is clicked.
        /// </summary>
        private void MenuPrintResults_Click(object sender, EventArgs e)
        {
            PrintWriggleResults();
        }

        #endregion


    }
}
