/*
 * Event handlers for the DTM view that manage the list of background models drawn behind the
 * foreground model, along with some toolbar actions: selecting points by range, measuring volumes,
 * opening editors and mirroring the string list. Each background entry pairs a datasource with its
 * ShowSettings. Edits from the checkbox list and colour panel replace an entry in
 * dtmScene.BackgroundModels at its index. Edits from the settings list view instead write every
 * row's Yes/No cells and swatch colour back onto each entry's settings. Nearly every handler that
 * changes models or their display ends with dtmScene.DoRender so the scene redraws.
 */
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Volumes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Modes;

namespace PrileLin.Views
{
    /// <summary>
    /// Provides the main architecture of the PrileLin system. Functions as 
    /// a control centre and acts as the view for the DTM
    /// </summary>
    public partial class DTMView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode,
        IControlMode, IDTMView, IDatasource, IFileControl
    {
        private void DTMView_Load(object sender, System.EventArgs e)
        {
            // The string list is switched with false once, when the view first loads.
            this.ToggleStringList(false);
        }

        private void backgroundModelList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // With no background list there is nothing to show, so the controls are left as they
            // were and nothing is redrawn.
            if (BackgroundModels == null)
                return;

            int index = backgroundModelList.SelectedIndex;
            // SelectedIndex is -1 when no row is selected, so the range test also covers an empty
            // selection.
            if ((index >= 0) && (index < BackgroundModels.Count))
            {
                (var m, var show) = BackgroundModels.ElementAt(index);

                // The checkbox rows have fixed meanings: 0 lines, 1 points, 2 triangles, 3
                // surfaces. The other handlers read them back in the same order.
                backgroundShowList.SetItemChecked(0, show.ShowLines);
                backgroundShowList.SetItemChecked(1, show.ShowPoints);
                backgroundShowList.SetItemChecked(2, show.ShowTriangles);
                backgroundShowList.SetItemChecked(3, show.ShowSurfaces);
                BMColourPanel.BackColor = show.ShowColor;
            }

            // The grid and the scene are refreshed even when the index is out of range.
            dataGridPoints.Refresh();
            dtmScene.DoRender();
        }

        private void backgroundShowList_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (BackgroundModels == null)
                return;

            // The list box row number is used directly as the position in the background list, so
            // both lists must stay in the same order.
            int index = backgroundModelList.SelectedIndex;
            if ((index >= 0) && (index < BackgroundModels.Count))
            {
                (var m, var dat) = dtmScene.BackgroundModels.ElementAt(index);
                // The entry's current colour is kept because the checkbox list only holds the four
                // show flags.
                Color colour = dtmScene.BackgroundModels[index].Item2.ShowColor;

                // The entry is replaced rather than edited: a new tuple with fresh settings goes
                // in at index, and the old one, now moved to index + 1, is removed next. For
                // example, [A, B, C] with index 1 becomes [A, B', B, C] and then [A, B', C].
                dtmScene.BackgroundModels.Insert(index, (m, new BELMETO.Models.Rendering.ShowSettings
                {
                    ShowColor = colour,
                    ShowLines = backgroundShowList.GetItemChecked(0),
                    ShowPoints = backgroundShowList.GetItemChecked(1),
                    ShowTriangles = backgroundShowList.GetItemChecked(2),
                    ShowSurfaces = backgroundShowList.GetItemChecked(3)
                }));
                // Without this removal the old entry would remain after the new one and the model
                // would be listed twice.
                dtmScene.BackgroundModels.RemoveAt(index + 1);

                dtmScene.DoRender();
            }
        }

        private void openBackgroundButtton_Click(object sender, System.EventArgs e)
        {
            // The file controller loads the chosen files and is passed this view. The scene is
            // then redrawn to show whatever was added.
            Program.FileController.LoadBackgroundModels(this);
            dtmScene.DoRender();
        }

        private void moveToForegroundButton_Click(object sender, System.EventArgs e)
        {
            int index = backgroundModelList.SelectedIndex;

            // A change is made only when a background model is selected, and only after the user
            // confirms.
            if ((dtmScene.BackgroundModels != null) && (dtmScene.BackgroundModels.Count > 0) && (index >= 0) && (index < BackgroundModels.Count))
            {
                if (MessageBox.Show("Move background model to foreground?", "Background Models", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    (BELMETO.Models.Datasource ds, var show) = (null, new BELMETO.Models.Rendering.ShowSettings());

                    // The current foreground is kept in a local before it is unloaded, so it can
                    // be discarded or moved to the background once the swap is done.
                    BELMETO.Models.DTM oldForeground = dtmScene.ForegroundModel;
                    UnloadModel(dtmScene.ForegroundModel);

                    (ds, show) = BackgroundModels.ElementAt(index);

                    // The selected entry is taken out of the scene's background list, if present,
                    // so the model is not held as both foreground and background.
                    if (dtmScene.BackgroundModels.Contains((ds, show)))
                        dtmScene.BackgroundModels.Remove((ds, show));

                    LoadForegroundModel(ds);

                    // An empty old foreground is dropped from the file controller. Otherwise it
                    // joins the background list, so the two models trade places.
                    if (oldForeground.IsEmpty)
                    {
                        Program.FileController.RemoveFile(oldForeground);
                    }
                    else
                    {
                        LoadBackgroundModel(oldForeground);
                    }

                    // The model tree is rebuilt last, after both lists have their final contents.
                    UpdateModelTree();
                }
            }
        }

        private void backgroundModelColour_Click(object sender, System.EventArgs e)
        {

            // The colour dialog is offered only while at least one background model exists. The
            // selection is checked after the dialog closes.
            if ((BackgroundModels != null) && (BackgroundModels.Count > 0))
            {
                ColorDialog dlg = new ColorDialog();

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    int index = backgroundModelList.SelectedIndex;
                    if ((index >= 0) && (index < BackgroundModels.Count))
                    {
                        BELMETO.Models.Datasource ds = dtmScene.BackgroundModels.ElementAt(index).Item1;
                        // The same insert-then-remove replacement as the checkbox handler is used.
                        // Here the colour comes from the dialog and the four flags are read from
                        // the checkbox list.
                        dtmScene.BackgroundModels.Insert(index, (ds, new BELMETO.Models.Rendering.ShowSettings
                        {
                            ShowColor = dlg.Color,
                            ShowLines = backgroundShowList.GetItemChecked(0),
                            ShowPoints = backgroundShowList.GetItemChecked(1),
                            ShowTriangles = backgroundShowList.GetItemChecked(2),
                            ShowSurfaces = backgroundShowList.GetItemChecked(3)
                        }));
                        dtmScene.BackgroundModels.RemoveAt(index + 1);
						dtmScene.DoRender();

						// The colour panel is updated to match the selected entry's new colour.
						BMColourPanel.BackColor = dlg.Color;
					}
                }
            }

        }

        private void dtmScene_Load_1(object sender, System.EventArgs e)
        {

        }

        private void backgroundModelSettings_Click(object sender , System.EventArgs e)
        {
            // The settings panel is not shown at all when the scene has no background models.
            if ((dtmScene.BackgroundModels == null) || (dtmScene.BackgroundModels.Count == 0))
                return;

            // The panel is placed 5 pixels right of the settings button, shifted by the splitter
            // width, and aligned with the top of the lower split panel.
            BMPanel.Left = backgroundModelSettings.Left + backgroundModelSettings.Width + 5 + splitter1.Width;
            BMPanel.Top = splitContainer4.Panel2.Top; 

            // Rows are rebuilt from scratch each time, so row i always matches background entry i.
            // The mouse-down handler depends on this.
            BMListView.Items.Clear();

            // i tracks the row just added, so its sub-items can be reached by index.
            int i = 0;
            foreach(var m in BackgroundModels)
            {
                BMListView.Items.Add(m.Item1.Name);

                // Sub-item columns are 1 points, 2 lines, 3 triangles, 4 surfaces and 5 colour.
                // Each flag cell starts as "No" and becomes "Yes" when the flag is set.
                BMListView.Items[i].SubItems.Add("No");
                if (m.Item2.ShowPoints) BMListView.Items[i].SubItems[1].Text = "Yes"; 

                BMListView.Items[i].SubItems.Add("No");
                if (m.Item2.ShowLines) BMListView.Items[i].SubItems[2].Text = "Yes"; 

                BMListView.Items[i].SubItems.Add("No");
                if (m.Item2.ShowTriangles)
                    BMListView.Items[i].SubItems[3].Text = "Yes";

                BMListView.Items[i].SubItems.Add("No");
                if (m.Item2.ShowSurfaces)
                    BMListView.Items[i].SubItems[4].Text = "Yes";

                // Per-cell colours take effect only when the row style is switched off. Otherwise
                // the swatch cell would draw in the row's colours.
                BMListView.Items[i].UseItemStyleForSubItems = false;
                // The swatch text is drawn in its own background colour, so the cell shows as a
                // solid block of the model's colour.
                BMListView.Items[i].SubItems.Add("---");
                BMListView.Items[i].SubItems[5].BackColor = m.Item2.ShowColor;
                BMListView.Items[i].SubItems[5].ForeColor = m.Item2.ShowColor;

                i++;
            }
            // Each click toggles the panel, so a second click hides it. The rows are still rebuilt
            // first.
            this.BMPanel.Visible = !this.BMPanel.Visible;
        }

        private void BMPanel_Paint(object sender, PaintEventArgs e)
        {
            // The same green solid border is drawn around this panel, the splitter and the
            // toolbar.
            ControlPaint.DrawBorder(e.Graphics, this.BMPanel.ClientRectangle, Color.FromArgb(99, 185, 77), ButtonBorderStyle.Solid);
        }

        private void BMPanel_MouseLeave(object sender, EventArgs e)
        {
        }

        private void splitter1_SplitterMoved(object sender, SplitterEventArgs e)
        {

        }

        private void splitter1_Paint(object sender, PaintEventArgs e)
        {
            ControlPaint.DrawBorder(e.Graphics, this.splitter1.ClientRectangle, Color.FromArgb(99, 185, 77), ButtonBorderStyle.Solid);
        }

        private void BMListView_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void BMListView_MouseLeave(object sender, EventArgs e)
        {
        }

        private void dtmScene_MouseMove_1(object sender, MouseEventArgs e)
        {
        }

        private void dataGridPoints_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void splitter1_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void BMListView_Click(object sender, EventArgs e)
        {

        }

        private void BMListView_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicks that miss a row or a cell are ignored.
            ListViewHitTestInfo info = BMListView.HitTest(e.X, e.Y);
            if ((info.Item == null) || (info.SubItem == null))
                return;
            int rowNo = info.Item.Index;

            // The row count can exceed the number of background models, so only rows that map to a
            // model are handled.
            if (rowNo < dtmScene.BackgroundModels.Count)
            {
                // Column 5 holds the colour swatch and opens a colour dialog. Any other cell
                // reading "Yes" or "No" flips. The name column matches neither and is left
                // unchanged.
                if (info.Item.SubItems.IndexOf(info.SubItem) == 5)
                {
                    ColorDialog dlg = new ColorDialog();

                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        // Back and fore colours are set alike so the swatch stays solid. Nothing
                        // reaches the model until the loop below.
                        BMListView.Items[rowNo].UseItemStyleForSubItems = false;
                        BMListView.Items[rowNo].SubItems[5].BackColor = dlg.Color;
                        BMListView.Items[rowNo].SubItems[5].ForeColor = dlg.Color;

                        BMListView.Refresh();
                    }
                }
                else
                {
                    if (info.SubItem.Text.Equals("Yes"))
                        info.SubItem.Text = "No";
                    else if (info.SubItem.Text.Equals("No"))
                        info.SubItem.Text = "Yes";
                }

                // Every row is written back, not only the clicked one, limited to the shorter of
                // the two lists. The flags are derived from the "Yes" text in columns 1 to 4, and
                // the colour from column 5's background.
                for (int i = 0; (i < dtmScene.BackgroundModels.Count) && (i < BMListView.Items.Count); i++)
                {

                    // This sets properties on each entry's existing settings object instead of
                    // replacing the tuple, as the other handlers do.
                    dtmScene.BackgroundModels[i].Item2.ShowColor = BMListView.Items[i].SubItems[5].BackColor;
                    dtmScene.BackgroundModels[i].Item2.ShowPoints = BMListView.Items[i].SubItems[1].Text == "Yes";
                    dtmScene.BackgroundModels[i].Item2.ShowLines = BMListView.Items[i].SubItems[2].Text == "Yes";
                    dtmScene.BackgroundModels[i].Item2.ShowTriangles = BMListView.Items[i].SubItems[3].Text == "Yes";
                    dtmScene.BackgroundModels[i].Item2.ShowSurfaces = BMListView.Items[i].SubItems[4].Text == "Yes";
                }

                dtmScene.DoRender();
            }
        }

        private void backgroundShowList_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void stringList2_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void stringList2_MouseUp(object sender, MouseEventArgs e)
        {
            // The shared string list mouse-up logic runs first, then stringList2's selection is
            // copied into listBoxStringList at matching indices.
            listBoxStringList_MouseUp(sender, e);

            // DontChange is true only while the selection is copied. After it is reset, the
            // selection-changed handler is called once explicitly.
            DontChange = true;

            listBoxStringList.ClearSelected();

            foreach (int index in stringList2.SelectedIndices)
            {
                // Each selected index in stringList2 must also exist in listBoxStringList, which
                // assumes the two lists hold items in the same order.
                listBoxStringList.SetSelected(index, true);
            }

            DontChange = false;

            listBoxStringList_SelectedIndexChanged(sender, e);
        }

        private void ExactOption_CheckedChanged_1(object sender, EventArgs e)
        {
            // Switching between exact and partial matching reruns the search, so the results
            // follow the new option without retyping.
            EntryStringListSearch_TextChanged(sender, e);
        }

        private void PartialOption_CheckedChanged(object sender, EventArgs e)
        {
            EntryStringListSearch_TextChanged(sender, e);
        }

        private void stringList2_ColumnClick(object sender, ColumnClickEventArgs e)
        {

        }

        private void SelectRangeButton_Click(object sender, System.EventArgs e)
        {
            //Checks that foreground model exists and contains points
            if ((this.dtmScene.ForegroundModel != null) && (this.dtmScene.ForegroundModel.Points.Count > 0))
            {
                // The dialog starts out filled with the foreground model's bounding box, so
                // accepting it unchanged selects every point.
                using (var dlg = new SelectByRangeDlg(dtmScene.ForegroundModel.Bounds.Min.X, dtmScene.ForegroundModel.Bounds.Min.Y,
                    dtmScene.ForegroundModel.Bounds.Min.Z, dtmScene.ForegroundModel.Bounds.Max.X, dtmScene.ForegroundModel.Bounds.Max.Y, dtmScene.ForegroundModel.Bounds.Max.Z))
                {
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        double minEasting = dlg.MinEasting;
                        double minNorthing = dlg.MinNorthing;
                        double minLevel = dlg.MinLevel;

                        double maxEasting = dlg.MaxEasting;
                        double maxNorthing = dlg.MaxNorthing;
                        double maxLevel = dlg.MaxLevel;

                        // The selection set is created on first use. Points that are already
                        // selected stay selected, so each range adds to the selection.
                        if (this.dtmScene.SelectedPointsList == null)
                            this.dtmScene.SelectedPointsList = new HashSet<BELMETO.Models.DTMPoint>();

                        foreach (BELMETO.Models.DTMPoint p in this.dtmScene.ForegroundModel.Points)
                        {
                            // Easting and northing are tested against the box by FnInBox, and
                            // level against an inclusive min/max range. A point at exactly
                            // maxLevel is included.
                            if (BELMETO.Maths.Intersection.FnInBox(minEasting, minNorthing, maxEasting, maxNorthing, p.X, p.Y) &&
                                (p.Z >= minLevel) && (p.Z <= maxLevel))
                            {
                                // The check avoids duplicates, though HashSet.Add would also
                                // ignore a point it already holds.
                                if (!this.dtmScene.SelectedPointsList.Contains(p))
                                    this.dtmScene.SelectedPointsList.Add(p);
                            }
                        }
                        // Only the selection highlight is redrawn, not the whole scene.
                        this.dtmScene.RedrawSelectedPoints();
                    }
                }
            }
        }

        private void stringList2_Click(object sender, EventArgs e)
        {

        }

        private void statButton_Click(object sender, System.EventArgs e)
        {
            // The search is refreshed with true, the same call the calc buttons use.
            UpdateStringListSearch(true);
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void SelectClearButton_Click(object sender, System.EventArgs e)
        {
            // All selections are cleared.
            DeselectAll();
        }

        private void SelectPolyButton_Click(object sender, System.EventArgs e)
        {
            // The button is a toggle. Checking it starts polygon selection, and unchecking it
            // closes that interface mode in the original scene.
            if (SelectPolyButton.Checked)
                SelectByPolygon();
            else
                CloseCurrentInterfaceMode(BELMETO.Models.SceneType.ORIGINAL, Modes.InterfaceModes.SelectByPolygon);
        }

        private void label3_Click(object sender, EventArgs e)
        {

        }

        private void label4_Click(object sender, EventArgs e)
        {

        }

        private void label5_Click(object sender, EventArgs e)
        {

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
            // The border is drawn around panelToolBar's client area, whatever control raised this
            // paint event.
            ControlPaint.DrawBorder(e.Graphics, this.panelToolBar.ClientRectangle,
                            Color.FromArgb(99, 185, 77), ButtonBorderStyle.Solid);
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        private void QVolButton_Click(object sender, System.EventArgs e)
        {
            //Calculates the volume of the foreground compared to the first background model
            //Checks that a background model exists
            if (backgroundModelList.Items.Count > 0)
            {
                // The volume is always measured against the first background model, index 0. Other
                // background models are not used.
                int index = 0;

                // A wait cursor is shown during the calculation, and every exit path below resets
                // it to the default.
                Program.MainForm.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                (var m, var show) = BackgroundModels.ElementAt(index);

                // The background entry is a Datasource, so it must be cast. Volume needs a DTM
                // with at least one triangle, and any other datasource is silently skipped.
                var modelDTM = m as BELMETO.Models.DTM;

                if (modelDTM == null)
                {
                    Program.MainForm.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }
                if ((modelDTM.Triangles == null) || (modelDTM.Triangles.Count <= 0))
                {
                    Program.MainForm.Cursor = System.Windows.Forms.Cursors.Default;
                    return;
                }

                // Cut and fill come from comparing the foreground against that background surface.
                // They are formatted with the window's decimal settings.
                BELMETO.Volumes.VolumeResult result = dtmScene.ForegroundModel.CalculateVolume(modelDTM);

                string sVolume = "Cut: " + ApplicationSettings.Window.GetDecimalString(result.Cut)
                    + "\nFill:  " + ApplicationSettings.Window.GetDecimalString(result.Fill);

                // The cursor is reset before the message box appears, so the user does not see a
                // busy cursor while reading the result.
                Program.MainForm.Cursor = System.Windows.Forms.Cursors.Default;
                MessageBox.Show(sVolume);
            }
        }

        private void PolyVolButton_Click(object sender, System.EventArgs e)
        {
            // Like the polygon select button, this toggle starts polygon volume mode when checked
            // and closes it when unchecked.
            if (PolyVolButton.Checked)
                VolumeByPolygon();
            else
                CloseCurrentInterfaceMode(BELMETO.Models.SceneType.ORIGINAL, Modes.InterfaceModes.VolumeByPolygon);
        }
        private void AlignmentButton_Click(object sender, System.EventArgs e)
        {
        //If an alignment is loaded:
            if (Program.FileController.CurrentAlignment != null)
            {
            //Open the alignment editor
                Forms.AlignmentEditor alignmentEditController = new Forms.AlignmentEditor(Program.FileController.CurrentAlignment);
                // The editor is modal and opens only when an alignment is loaded. It is given the
                // controller's current alignment.
                alignmentEditController.ShowDialog();
            }
        }

        private void ExactMatchCheck_Click(object sender, EventArgs e)
        {
            // Clicking the exact-match box reruns the search the same way as the option buttons.
            EntryStringListSearch_TextChanged(sender, e);
        }

        private void calcButton_Click(object sender, EventArgs e)
        {
            UpdateStringListSearch(true);
        }

        private void calcButton_Click_1(object sender, EventArgs e)
        {
            UpdateStringListSearch(true);
        }

        private void PileButton_Click(object sender, EventArgs e)
        {
            //Creates a design layout based on the current model and then calculates the volume
            if (dtmScene.ForegroundModel.Triangles.Count > 0)
            {
                // A base model is built from the foreground, and cut and fill are measured between
                // the two. This needs the foreground to have triangles.
                BELMETO.Models.DTM newDTM = dtmScene.ForegroundModel.CreateBaseModel();

                BELMETO.Volumes.VolumeResult result = dtmScene.ForegroundModel.CalculateVolume(newDTM);

                // The result uses the same Cut/Fill layout and decimal formatting as the quick
                // volume button.
                System.Windows.Forms.MessageBox.Show("Cut: " + ApplicationSettings.Window.GetDecimalString(result.Cut)
                    + "\nFill:  " + ApplicationSettings.Window.GetDecimalString(result.Fill));
            }
        }

        private void TBMButton_Click(object sender, EventArgs e)
        {
            // The TBM form is shown modally. The view waits until it closes.
            Forms.TBMControl tbmForm = new Forms.TBMControl();
            tbmForm.ShowDialog();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
          // Designer components are disposed only when called from Dispose, not from a finalizer,
          // before the base class cleans up.
          if (disposing && (components != null))
          {
            components.Dispose();
          }

          base.Dispose(disposing);
        }
    }
}
