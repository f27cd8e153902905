/*
 * Handles the shape-control table and the settings pages of the display settings form. Import
 * reads an .SHC file into a ShapeControl, copies its placement (X, Y, Angle, LayerName) into the
 * form's fields, and fills the grid and its two shape columns. Export builds a new ShapeControl
 * from those fields and the grid rows and writes it to a file. ValidateAllSettings checks the text
 * entries in a fixed order and stops at the first bad one, opening its page and focusing the
 * entry. SaveAllSettings copies the controls into ApplicationSettings and compares old and new
 * values first to raise the Update/Redraw flags. It parses without checking the result, so an
 * unparsable entry becomes 0; running ValidateAllSettings before it keeps such entries out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WinDrawingColors = System.Drawing.Color;

using BELMETO.Models;

namespace PrileLin.Forms
{
    public partial class DefaultDisplaySettings : Form, ISetup
    {
        private void buttonImportControl_Click(object sender, EventArgs e)
        {
            // A new dialog is built on every click, so no folder or filter carries over from an
            // earlier import.
            OpenFileDialog OpenFileDialogShapeControl = new OpenFileDialog();
            OpenFileDialogShapeControl.Filter = "Shape Control Files (*.SHC;) | *.SHC";
            OpenFileDialogShapeControl.Title = Program.Language["MB_0133"];
            // The start folder is picked in this order: the current alignment's folder when both a
            // geometry and an alignment are loaded, then the project's Pictures subfolder, then
            // the project folder itself. If none applies, the dialog's own default is used.
            if (parentView.Geometry != null && Program.FileController.CurrentAlignment != null)
            {
                // Set initial directory to the same folder path as the current alignment
                string directoryPath = Path.GetDirectoryName(Program.FileController.CurrentAlignment.StringFile);
                OpenFileDialogShapeControl.InitialDirectory = directoryPath;
            }
            else
            {
                // With no project path set, no start folder is chosen on this branch.
                if (ApplicationSettings.Window.ProjectPath != null)
                {
                    string projectPicturesPath = ApplicationSettings.Window.ProjectPath + "\\Pictures";
                    if (Directory.Exists(projectPicturesPath))
                        OpenFileDialogShapeControl.InitialDirectory = projectPicturesPath;
                    else if (Directory.Exists(ApplicationSettings.Window.ProjectPath))
                        OpenFileDialogShapeControl.InitialDirectory = ApplicationSettings.Window.ProjectPath;
                }
            }
            // The control is created before the dialog opens. If the user cancels, it is discarded
            // and the form, grid and fields stay as they were.
            ShapeControl shapeControl = new ShapeControl();
            if (OpenFileDialogShapeControl.ShowDialog() == DialogResult.OK)
            {
                // Shapes are loaded from the project's Pictures folder before Import reads the
                // chosen file, and both calls get the tunnel gauge. A null ProjectPath
                // concatenates as an empty string, giving "/Pictures/".
                shapeControl.SetupShapes(ApplicationSettings.Window.ProjectPath + "/Pictures/", ApplicationSettings.Tunnel.Gauge);
                shapeControl.Import(OpenFileDialogShapeControl.FileName, ApplicationSettings.Tunnel.Gauge);

                // The imported placement is kept in form fields so a later export writes the same
                // X, Y, angle and layer.
                this.x = shapeControl.X;
                this.y = shapeControl.Y;
                this.sweepAngle = shapeControl.Angle;
                this.layerName = shapeControl.LayerName;

                this.RedrawShape = true;
                // Both combo columns are rebuilt from scratch. The first entry is always the
                // localized MW_0056 text, which the grid uses in place of the stored "None",
                // followed by every shape key.
                colDesign.Items.Clear();
                colDynamic.Items.Clear();
                colDesign.Items.Add(Program.Language["MW_0056"]);
                colDynamic.Items.Add(Program.Language["MW_0056"]);
                foreach (string key in shapeControl.Shapes.Keys)
                {
                    colDesign.Items.Add(key);
                    colDynamic.Items.Add(key);
                }
                // Existing rows are replaced, not merged, so an import discards any unsaved grid
                // edits.
                dataGridShapeControl.Rows.Clear();
                foreach (ShapeControlItem s in shapeControl.ShapeItems)
                {
                    // A null or "None" design or profile is shown as the localized MW_0056 text,
                    // and any other name is shown as is. For example, Design "None" and
                    // DynamicProfile "P2" show as the MW_0056 text and "P2".
                    string de = Program.Language["MW_0056"];
                    string dy = Program.Language["MW_0056"];
                    if (s.Design != "None" && s.Design != null)
                        de = s.Design;
                    if (s.DynamicProfile != "None" && s.DynamicProfile != null)
                        dy = s.DynamicProfile;
                    // Cells are added in the order chainage, design, dynamic, morph. Export reads
                    // them back by column name, so this order must match the grid's column order.
                    dataGridShapeControl.Rows.Add(new object[]
                    {
                        s.Chainage,
                        de,
                        dy,
                        s.MorphShape ? Program.Language["MB_YES"] : Program.Language["MB_NO"]
                    });
                }
            }
        }

        private void buttonExportControl_Click(object sender, EventArgs e)
        {
            // The geometry's ShapeControl may be null. In that case the new control keeps the
            // Shapes it was constructed with.
            var geometry = parentView.Geometry?.ShapeControl;
            // Placement comes from the form fields filled by the last import, not from the
            // geometry.
            var shapeControl = new ShapeControl()
            {
                X = x,
                Y = y,
                Angle = sweepAngle,
                LayerName = layerName
            };
            if (geometry != null)
                shapeControl.Shapes = geometry.Shapes;
            // Only an empty layer name triggers the prompt; a null name passes through unchanged.
            // Cancelling the prompt ends the export before any file dialog opens.
            if (shapeControl.LayerName == "")
            {
                UserPrompt input = new UserPrompt(Program.Language["MB_0141"], Program.Language["MB_0142"], "", false);
                if (input.ShowDialog() == DialogResult.OK)
                {
                    // The entered name is stored on both the exported control and the live
                    // geometry. The geometry keeps it even if the save dialog is later cancelled.
                    shapeControl.LayerName = input.Value;
                    if (geometry != null)
                        geometry.LayerName = input.Value;
                }
                else
                {
                    return;
                }
            }
            foreach (DataGridViewRow row in dataGridShapeControl.Rows)
            {
                // The grid's blank new-entry row is skipped, so only committed rows are exported.
                if (!row.IsNewRow)
                {
                    // A blank or unparsable chainage is written as 1e20 rather than rejecting the
                    // row.
                    if (!double.TryParse(row.Cells[colChainage.Name].Value?.ToString(), out double ch))
                        ch = 1e20;

                    // An empty cell is treated like the localized MW_0056 choice, which maps to
                    // "None" below.
                    string de = (string)row.Cells[colDesign.Name].Value ?? Program.Language["MW_0056"];
                    string dy = (string)row.Cells[colDynamic.Name].Value ?? Program.Language["MW_0056"];
                    // Morph is true only when the cell text equals the localized yes text.
                    // Anything else, including an empty cell, is false.
                    bool mo = row.Cells[colMorph.Name].Value?.ToString() == Program.Language["MB_YES"];

                    var shapeItem = new ShapeControlItem();
                    shapeItem.Chainage = ch;
                    // Design becomes "None" when the cell shows the MW_0056 text or names a shape
                    // missing from Shapes. For example, cell "B" with Shapes keys {A} is written
                    // as "None", so the file never refers to an unknown shape.
                    if (de == Program.Language["MW_0056"])
                        shapeItem.Design = "None";
                    else if (shapeControl.Shapes.ContainsKey(de))
                        shapeItem.Design = de;
                    else
                        shapeItem.Design = "None";
                    // Same mapping as the design column, applied to the dynamic profile.
                    if (dy == Program.Language["MW_0056"])
                        shapeItem.DynamicProfile = "None";
                    else if (shapeControl.Shapes.ContainsKey(dy))
                        shapeItem.DynamicProfile = dy;
                    else
                        shapeItem.DynamicProfile = "None";
                    shapeItem.MorphShape = mo;

                    // Items are appended in grid order with no sorting by chainage.
                    shapeControl.ShapeItems.Add(shapeItem);
                }
            }

            // The start folder is chosen as on import, except the last fallback sets the project
            // folder without checking that it exists.
            SaveFileDialog SaveFileDialogShapeControl = new SaveFileDialog();
            SaveFileDialogShapeControl.Filter = "Shape Control Files (*.SHC;) | *.SHC";
            SaveFileDialogShapeControl.Title = Program.Language["MB_0140"];
            if (parentView.Geometry != null && Program.FileController.CurrentAlignment != null)
            {
                // Set initial directory to the same folder path as the current alignment
                string directoryPath = Path.GetDirectoryName(Program.FileController.CurrentAlignment.StringFile);
                SaveFileDialogShapeControl.InitialDirectory = directoryPath;
            }
            else
            {
                if (ApplicationSettings.Window.ProjectPath != null)
                {
                    string projectPicturesPath = ApplicationSettings.Window.ProjectPath + "\\Pictures";
                    if (Directory.Exists(projectPicturesPath))
                        SaveFileDialogShapeControl.InitialDirectory = projectPicturesPath;
                    else
                        SaveFileDialogShapeControl.InitialDirectory = ApplicationSettings.Window.ProjectPath;
                }
            }

            // Nothing is written unless the user confirms a file name.
            if (SaveFileDialogShapeControl.ShowDialog() == DialogResult.OK)
            {
                shapeControl.Export(SaveFileDialogShapeControl.FileName);
            }
        }

        private void buttonClearControl_Click(object sender, EventArgs e)
        {
            // The clear only happens after a Yes confirmation. It replaces the geometry's items
            // with a new empty list and empties the grid, but leaves shapes and placement
            // untouched.
            if (BELMETOMessageBox.Show(Program.Language["MB_0138"], Program.Language["MB_0139"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                parentView.Geometry.ShapeControl.ShapeItems = new List<ShapeControlItem>();
                this.RedrawShape = true;
                dataGridShapeControl.Rows.Clear();
            }
        }

        /// <summary>
        /// Both import buttons run the same ImportShapes routine.
        /// </summary>
        private void buttonImportShape_Click(object sender, EventArgs e)
        {
            ImportShapes();
        }

        private void buttonSingleImportShape_Click(object sender, EventArgs e)
        {
            ImportShapes();
        }

        /// <summary>
        /// Owner-drawn tooltip: the bounds are filled with the tooltip's back colour first, then
        /// the text is drawn on top.
        /// </summary>
        private void displayTooltip_Draw(object sender, DrawToolTipEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(displayTooltip.BackColor))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }

            // The text is inset 3 px right and 2 px down, wraps at word breaks, and ends in an
            // ellipsis if it overflows the bounds.
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, new Point(e.Bounds.X + 3, e.Bounds.Y + 2), displayTooltip.ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.TextBoxControl | TextFormatFlags.EndEllipsis);
        }

        private void radioSingleShape_CheckedChanged(object sender, EventArgs e)
        {
            // This handler also fires when the radio becomes unchecked. Acting only on the checked
            // state makes each switch apply once, from the newly selected radio.
            if (radioSingleShape.Checked)
            {
                groupSingleShape.Visible = true;
                groupMultipleShapes.Visible = false;
            }
        }

        private void radioMultipleShapes_CheckedChanged(object sender, EventArgs e)
        {
            if (radioMultipleShapes.Checked)
            {
                groupMultipleShapes.Visible = true;
                groupSingleShape.Visible = false;
            }
        }

        private void dataGridShapeControl_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header cells report index -1, so the menu opens only for a right-click on a real
            // cell. The row is remembered for the insert and delete menu items.
            if (e.Button == MouseButtons.Right && (e.ColumnIndex >= 0 && e.RowIndex >= 0))
            {
                lastSelectedRow = e.RowIndex;
                dataGridRightClickMenuStrip.Show(Program.MainForm.GetMousePos());
            }
        }

        private void ContextMenuInsertRow_Click(object sender, EventArgs e)
        {
            // lastSelectedRow can be stale after rows were removed, so an index at or past the row
            // count is ignored.
            if (lastSelectedRow >= dataGridShapeControl.Rows.Count)
                return;
            // The new row is inserted at the remembered index and pushes that row down. It has a
            // blank chainage, the MW_0056 text in both shape columns, and "no" for morph, which
            // export turns into 1e20, "None", "None", false.
            dataGridShapeControl.Rows.Insert(lastSelectedRow, "", Program.Language["MW_0056"], Program.Language["MW_0056"], Program.Language["MB_NO"]);
            dataGridShapeControl.Invalidate();
        }

        private void ContextMenuDeleteRow_Click(object sender, EventArgs e)
        {
            // The same bounds check as insert. An out-of-range index does nothing.
            if (lastSelectedRow < dataGridShapeControl.Rows.Count)
                dataGridShapeControl.Rows.RemoveAt(lastSelectedRow);
            else
                return;
            dataGridShapeControl.Invalidate();
        }
        private void buttonSaveSettings_Click(object sender, EventArgs e)
        {
            // This persists ApplicationSettings as they currently are; it does not call
            // SaveAllSettings first, so unapplied control values are not included.
            ApplicationSettings.SaveSettings();
            BELMETOMessageBox.Show(Program.Language["MB_0212"], Program.Language["MB_0043"], MessageBoxButtons.OK);
        }

        private void comboNumColors_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the colour count rebuilds the intensity colour list that SaveAllSettings
            // later copies into the settings.
            UpdateIntensityColors();
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins. Each failure shows a warning,
        /// selects the tree page found by node name, focuses the offending entry, and returns
        /// false. The Find(...)[0] calls expect each named node to exist somewhere in the tree.
        /// </summary>
        private bool ValidateAllSettings()
        {
            //Point Cloud Settings
            if (!double.TryParse(entryIndicator3DSize.Text, out double length))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0157"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("generalVisualIndicator", true)[0];
                entryIndicator3DSize.Focus();
                return false;
            }
            else
            {
                // Indicator size must be strictly positive; 0 is rejected.
                if (length <= 0)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0154"], Program.Language["DS_0037"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    treeViewPages.SelectedNode = treeViewPages.Nodes.Find("generalVisualIndicator", true)[0];
                    entryIndicator3DSize.Focus();
                    return false;
                }
            }

            if (!double.TryParse(entryMinimumIntensity.Text, out double min))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["DS_0051"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudIntensity", true)[0];
                entryMinimumIntensity.Focus();
                return false;
            }
            else
            {
                // The minimum intensity may be 0 but not negative.
                if (min < 0)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0154"], Program.Language["DS_0051"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudIntensity", true)[0];
                    entryMinimumIntensity.Focus();
                    return false;
                }
            }

            if (!double.TryParse(entryMaximumIntensity.Text, out double max))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["DS_0052"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudIntensity", true)[0];
                entryMaximumIntensity.Focus();
                return false;
            }
            else
            {
                if (max < 0)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0154"], Program.Language["DS_0052"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudIntensity", true)[0];
                    entryMaximumIntensity.Focus();
                    return false;
                }
                // The maximum must be strictly greater than the minimum. For example, min 10 and
                // max 10 is rejected, while 10 and 11 pass.
                if (max <= min)
                {
                    BELMETOMessageBox.Show(Program.Language["MB_0213"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudIntensity", true)[0];
                    entryMaximumIntensity.Focus();
                    return false;
                }
            }

            // The drive-through offsets only need to parse; negative and zero values are accepted.
            if (!double.TryParse(entryHorizontalOffset.Text, out length))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0097"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudDriveThrough", true)[0];
                entryHorizontalOffset.Focus();
                return false;
            }

            if (!double.TryParse(entryVerticalOffset.Text, out length))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0098"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudDriveThrough", true)[0];
                entryVerticalOffset.Focus();
                return false;
            }

            if (!double.TryParse(entryChainageStepSize.Text, out length))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0099"], Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudDriveThrough", true)[0];
                entryChainageStepSize.Focus();
                return false;
            }
            else
            {
                // The chainage step must be strictly positive.
                if (length <= 0)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0100"], Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    treeViewPages.SelectedNode = treeViewPages.Nodes.Find("pointCloudDriveThrough", true)[0];
                    entryChainageStepSize.Focus();
                    return false;
                }
            }

            //Tunnel Settings
            if (!ValidateTunnelSettings())
                return false;

            //Section Settings
            if (!ValidateSectionSettings())

                return false;

            return true;
        }

        private bool ValidateTunnelSettings()
        {
            // When Program.GetTunnel() is false, the tunnel entries are not checked at all and
            // validation passes.
            if (!Program.GetTunnel())
                return true;
            // A blank or spaces-only clearance entry is accepted; otherwise the text must parse as
            // a number.
            if (!double.TryParse(entryExcludeClearances.Text, out double length) && entryExcludeClearances.Text.Replace(" ", "") != "")
            {
                BELMETOMessageBox.Show(Program.Language["MB_0104"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelBestFit", true)[0];
                entryExcludeClearances.Focus();
                return false;
            }

            // Tolerance only needs to parse; there is no range check.
            if (!double.TryParse(entryTolerance.Text, out length))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0105"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelBestFit", true)[0];
                entryTolerance.Focus();
                return false;
            }


            if (!double.TryParse(entryStepSizeCalculation.Text, out length))
            {
                BELMETOMessageBox.Show(Program.Language["MB_0106"], Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelOverUnderBreak", true)[0];
                entryStepSizeCalculation.Focus();
                return false;
            }
            else
            {
                // The calculation step size must be strictly positive.
                if (length <= 0)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0154"], Program.Language["TS_0114"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelOverUnderBreak", true)[0];
                    entryStepSizeCalculation.Focus();
                    return false;
                }
            }

            if (!double.TryParse(entryChainageInterval.Text, out length))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language["MB_0108"], Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelShapeDisplay", true)[0];
                entryChainageInterval.Focus();
                return false;
            }
            else
            {
                // The chainage interval must be strictly positive.
                if (length <= 0)
                {
                    BELMETOMessageBox.Show(string.Format(Program.Language["MB_0109"], Program.Language["CO_CHAINAGE"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    treeViewPages.SelectedNode = treeViewPages.Nodes.Find("tunnelShapeDisplay", true)[0];
                    entryChainageInterval.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every section entry only has to parse as a number. Zero and negative values pass, and
        /// all failures open the sectionBounds page.
        /// </summary>
        private bool ValidateSectionSettings()
        {
            //Section Settings
            if (!double.TryParse(entrySectionLength.Text, out double length))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["GU_0006"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entrySectionLength.Focus();
                return false;
            }
            if (!double.TryParse(entrySectionSweepDistance.Text, out length))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["GU_0004"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entrySectionSweepDistance.Focus();
                return false;
            }
            if (!double.TryParse(entrySectionVtSweepDistance.Text, out length))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["GU_0045"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entrySectionVtSweepDistance.Focus();
                return false;
            }
            if (!double.TryParse(entryLengthIncrement.Text, out length))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["GU_0014"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entryLengthIncrement.Focus();
                return false;
            }
            if (!double.TryParse(entrySweepIncrement.Text, out length))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["GU_0015"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entrySweepIncrement.Focus();
                return false;
            }
            if (!double.TryParse(entryBearingIncrement.Text, out length))
            {
                BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["GU_0016"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                treeViewPages.SelectedNode = treeViewPages.Nodes.Find("sectionBounds", true)[0];
                entryBearingIncrement.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each group reads the new value, compares it with the stored setting to raise an Update
        /// or Redraw flag, and then overwrites the setting. The comparison must come before the
        /// assignment, or the flags would never be set.
        /// </summary>
        private void SaveAllSettings()
        {
            //Window Settings
            int decimalPlaces = (int)numericDecimal.Value;
            int themeSelection = comboTheme.SelectedIndex;
            string selectedLanguage = comboLanguage.SelectedItem.ToString();

            if (decimalPlaces != ApplicationSettings.Window.DecimalPlaces)
                UpdateDecimals = true;
            if (themeSelection != ApplicationSettings.Window.Theme)
                UpdateTheme = true;
            if (selectedLanguage != ApplicationSettings.Window.LanguageFile)
                UpdateLanguage = true;

            // The controls are read again here rather than reusing the locals above; the values
            // are the same.
            ApplicationSettings.Window.DecimalPlaces = (int)numericDecimal.Value;
            ApplicationSettings.Window.Theme = comboTheme.SelectedIndex;
            ApplicationSettings.Window.LanguageFile = comboLanguage.SelectedItem.ToString();

            //Point Cloud Settings
            double size;
            // An unparsable size is saved as 0.
            double.TryParse(entryIndicator3DSize.Text, out size);
            // The combo index is cast straight to the enum, so item order in the combo must follow
            // the OpacityPercent order.
            OpacityPercent opacity = (OpacityPercent)combo3DIndicatorOpacity.SelectedIndex;

            // Only colour, opacity or 3D size changes set UpdateIndicator. Line width and axis
            // visibility are saved without raising it.
            if (ApplicationSettings.PointCloud.Indicator2DColor != picture2DIndicatorColor.BackColor ||
                ApplicationSettings.PointCloud.Indicator3DColor != picture3DIndicatorColor.BackColor ||
                ApplicationSettings.PointCloud.Indicator3DOpacity != opacity ||
                ApplicationSettings.PointCloud.Indicator3DSize != size)
            {
                UpdateIndicator = true;
            }

            ApplicationSettings.PointCloud.Indicator2DColor = picture2DIndicatorColor.BackColor;
            ApplicationSettings.PointCloud.Indicator2DLineWidth = (float)numeric2DIndicatorLineWidth.Value;
            ApplicationSettings.PointCloud.ShowIndicatorAxis = checkShowAxis.Checked;

            ApplicationSettings.PointCloud.Indicator3DColor = picture3DIndicatorColor.BackColor;
            ApplicationSettings.PointCloud.Indicator3DOpacity = opacity;
            ApplicationSettings.PointCloud.Indicator3DSize = size;

            if (ApplicationSettings.PointCloud.StringColor != pictureStringColor.BackColor)
                RedrawString = true;

            ApplicationSettings.PointCloud.StringColor = pictureStringColor.BackColor;
            ApplicationSettings.PointCloud.StringThickness = (int)numericStringThickness.Value;

            // As with opacity, the combo indexes are cast directly to ColorType.
            ColorType oriColor = (ColorType)comboOriPointColor.SelectedIndex;
            ColorType selColor = (ColorType)comboSelPointColor.SelectedIndex;
            if (ApplicationSettings.PointCloud.OriPointColor != oriColor)
                RedrawOri = true;
            if (ApplicationSettings.PointCloud.SelPointColor != selColor)
                RedrawSel = true;

            ApplicationSettings.PointCloud.OriPointSize = (int)numericOriPointSize.Value;
            ApplicationSettings.PointCloud.OriPointColor = oriColor;
            ApplicationSettings.PointCloud.OriBackgroundColor = pictureOriBackgroundColor.BackColor;
            ApplicationSettings.PointCloud.SelPointSize = (int)numericSelPointSize.Value;
            ApplicationSettings.PointCloud.SelPointColor = selColor;
            ApplicationSettings.PointCloud.SelBackgroundColor = pictureSelBackgroundColor.BackColor;

            // Index 1 of the snap combo means snap to user data; any other index stores false.
            ApplicationSettings.Window.SnapToUserData = comboSnapPointTo.SelectedIndex == 1;

            // Lines are redrawn when the line-colour toggle changes, or when the point colour
            // changes while that toggle is off. A colour change with the toggle on sets no flag.
            if (ApplicationSettings.Line.UseLineColor != checkUseLineColor.Checked ||
                (!checkUseLineColor.Checked && ApplicationSettings.Line.PointColor != pictureLinePointColor.BackColor))
                RedrawLines = true;

            ApplicationSettings.Line.ShowPoints = checkShowLinePoints.Checked;
            ApplicationSettings.Line.UseLineColor = checkUseLineColor.Checked;
            ApplicationSettings.Line.PointColor = pictureLinePointColor.BackColor;
            ApplicationSettings.Line.PointSize = (int)numericLinePointSize.Value;

            // Same rule as for lines, using the feature-colour toggle and the point colour.
            if (ApplicationSettings.Point.UseFeatureColor != checkUseFeatureColor.Checked ||
                (!checkUseFeatureColor.Checked && ApplicationSettings.Point.PointColor != picturePointColor.BackColor))
                RedrawPoints = true;

            ApplicationSettings.Point.UseFeatureColor = checkUseFeatureColor.Checked;
            ApplicationSettings.Point.PointColor = picturePointColor.BackColor;
            ApplicationSettings.Point.PointSize = (int)numericPointSize.Value;

            double.TryParse(entryHorizontalOffset.Text, out double h);
            double.TryParse(entryVerticalOffset.Text, out double v);
            double.TryParse(entryChainageStepSize.Text, out double step);

            // Only offset changes set RedrawDriveThrough. A new chainage step is saved without a
            // redraw.
            if (ApplicationSettings.PointCloud.DriveThroughHorizontalOffset != h ||
                ApplicationSettings.PointCloud.DriveThroughVerticalOffset != v)
                RedrawDriveThrough = true;

            ApplicationSettings.PointCloud.DriveThroughHorizontalOffset = h;
            ApplicationSettings.PointCloud.DriveThroughVerticalOffset = v;
            ApplicationSettings.PointCloud.ChainageStepSize = step;

            // The bounds are parsed as doubles but stored and compared as truncated ints. For
            // example, 12.7 compares and saves as 12.
            double.TryParse(entryMinimumIntensity.Text, out double min);
            double.TryParse(entryMaximumIntensity.Text, out double max);

            // Intensity changes are only checked when the original or selected points are coloured
            // by intensity. Otherwise no flag is raised, but the values below are still saved.
            if (ApplicationSettings.PointCloud.OriPointColor == ColorType.Intensity ||
                ApplicationSettings.PointCloud.SelPointColor == ColorType.Intensity)
            {
                bool intensityChange = false;
                if (ApplicationSettings.PointCloud.IntensityConverter.MinIntensity != (int)min ||
                    ApplicationSettings.PointCloud.IntensityConverter.MaxIntensity != (int)max)
                    intensityChange = true;
                else if (ApplicationSettings.PointCloud.IntensityConverter.OutOfRangeMode != comboOutOfRange.SelectedIndex ||
                    ApplicationSettings.PointCloud.NumColors != comboNumColors.SelectedIndex)
                    intensityChange = true;
                else if (intensityColors.Count != ApplicationSettings.PointCloud.IntensityColors.Count)
                    intensityChange = true;
                else
                {
                    // Colours are compared by R, G and B only, so a change in alpha alone counts
                    // as no change.
                    for (int i = 0; i < intensityColors.Count; i++)
                    {
                        WinDrawingColors uiColor = intensityColors[i];
                        WinDrawingColors appColor = ApplicationSettings.PointCloud.IntensityColors[i];
                        if (uiColor.R != appColor.R ||
                            uiColor.G != appColor.G ||
                            uiColor.B != appColor.B)
                        {
                            intensityChange = true;
                            break;
                        }
                    }
                }

                // Each view is redrawn only if its own colour mode is intensity.
                if (intensityChange && ApplicationSettings.PointCloud.OriPointColor == ColorType.Intensity)
                    RedrawOri = true;
                if (intensityChange && ApplicationSettings.PointCloud.SelPointColor == ColorType.Intensity)
                    RedrawSel = true;
            }

            ApplicationSettings.PointCloud.IntensityConverter.MinIntensity = (int)min;
            ApplicationSettings.PointCloud.IntensityConverter.MaxIntensity = (int)max;
            ApplicationSettings.PointCloud.IntensityConverter.OutOfRangeMode = comboOutOfRange.SelectedIndex;
            ApplicationSettings.PointCloud.NumColors = comboNumColors.SelectedIndex;
            // A copy is stored so later edits to intensityColors on the form do not change the
            // saved settings.
            ApplicationSettings.PointCloud.IntensityColors = new List<WinDrawingColors>(intensityColors);
            // The colour list is rebuilt from the saved colours using NumColors + 2 indices. For
            // example, combo index 3 gives 5 indices. It is set before GenerateIntensityFraction
            // runs on the next line.
            ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList = ApplicationSettings.PointCloud.IntensityConverter.GenerateColorList(ApplicationSettings.PointCloud.IntensityConverter.GenerateColorIndices(ApplicationSettings.PointCloud.NumColors + 2), ApplicationSettings.PointCloud.IntensityColors);
            ApplicationSettings.PointCloud.IntensityConverter.GenerateIntensityFraction();

            // The name of the open page is saved, and the tunnel and section groups are saved
            // after it.
            ApplicationSettings.Window.LastOptionsNode = treeViewPages.SelectedNode.Name;
            //Tunnel Settings
            SaveTunnelSettings();

            //Section Settings
            SaveSectionSettings();
        }
    }
}
