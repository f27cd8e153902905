/*
 * Copies the settings form's control values into ApplicationSettings.Tunnel and
 * ApplicationSettings.Section. Before each value is overwritten, the old and new values are
 * compared, and the change flags (UpdateSectionShape, RedrawShape, RedrawShading,
 * UpdateSectionPoints and others) are raised so the caller can refresh only what changed. The
 * tunnel save also rebuilds the shape control's item list, either from the single-shape combos or
 * from the grid rows. ImportShapes loads shape files into the parent view's shape dictionary and
 * offers them in the grid columns and combos. UpdateIntensityColors rebuilds a row of clickable
 * gradient panels; editing a panel's colour writes back to intensityColors and rebuilds the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BELMETO.Models;
using PrileLin.Views;
using PrileLin.Forms;
using static PrileLin.Program;


namespace PrileLin.Forms
{
    public partial class DefaultDisplaySettings : Form, ISetup
    {
        /// <summary>
        /// This method only ever sets change flags to true and never clears them, so flags raised
        /// earlier stay raised.
        /// </summary>
        private void SaveTunnelSettings()
        {
            // GetTunnel's result gates the whole save: when it is false nothing is written, not
            // even IsSingleShape.
            if (!GetTunnel()){
                return;
            }
            ApplicationSettings.Tunnel.IsSingleShape = radioSingleShape.Checked;
            // Shape items are rebuilt only when the parent view, its geometry and its shape
            // control all exist; otherwise they are left as they are, but the tunnel settings
            // further down are still saved.
            if (parentView != null && parentView.Geometry != null && parentView.Geometry.ShapeControl != null)
            {
                var shapeControl = parentView.Geometry.ShapeControl;
                shapeControl.X = x;
                shapeControl.Y = y;
                shapeControl.Angle = sweepAngle;
                shapeControl.LayerName = layerName;
                // The new list is built from scratch and compared with the existing ShapeItems
                // before it replaces them.
                List<ShapeControlItem> shapeControlItems = new List<ShapeControlItem>();
                if (radioSingleShape.Checked)
                {
                    ShapeControlItem newShapeControlItem = new ShapeControlItem();
                    // Single-shape mode yields exactly one item with chainage 1e+20 and no morph;
                    // 1e+20 is also the value a grid row gets when its chainage cannot be parsed.
                    newShapeControlItem.Chainage = 1e+20;
                    newShapeControlItem.MorphShape = false;
                    string design = comboDesignShape.SelectedItem?.ToString();
                    string dynamic = comboDynamicProfile.SelectedItem?.ToString();
                    // The localized MW_0056 entry and no selection both map to "None", as does a
                    // name missing from Shapes, so an item never names a shape absent from the
                    // dictionary; for example, a stale name left in the combo after its shape is
                    // gone is saved as "None".
                    if(design == Program.Language["MW_0056"] || design == null)
                    {
                        newShapeControlItem.Design = "None";
                    }
                    else if(shapeControl.Shapes.ContainsKey(design))
                    {
                        newShapeControlItem.Design = design;
                    }
                    else
                    {
                        newShapeControlItem.Design = "None";
                    }
                    // Same resolution rule as the design name, applied to the dynamic profile.
                    if(dynamic == Program.Language["MW_0056"] || dynamic == null)
                    {
                        newShapeControlItem.DynamicProfile = "None";
                    }
                    else if (shapeControl.Shapes.ContainsKey(dynamic))
                    {
                        newShapeControlItem.DynamicProfile = dynamic;
                    }
                    else
                    {
                        newShapeControlItem.DynamicProfile = "None";
                    }                  
                    shapeControlItems.Add(newShapeControlItem);
                }
                else if (radioMultipleShapes.Checked)
                {
                    // Rows are read in grid order and that order becomes the item order; the
                    // grid's placeholder new row is skipped.
                    foreach (DataGridViewRow row in dataGridShapeControl.Rows)
                    {
                        if (!row.IsNewRow)
                        {
                            double chainage;
                            // An empty or non-numeric chainage cell does not reject the row; the
                            // row is kept with chainage 1e+20.
                            if(!double.TryParse(row.Cells[colChainage.Name].Value?.ToString(), out chainage))
                            {
                                chainage = 1e+20;
                            }
                            string design = (string)row.Cells[colDesign.Name].Value;
                            string dynamic = (string)row.Cells[colDynamic.Name].Value;
                            // Only the localized "yes" text counts as morph; any other value means
                            // no morph.
                            bool morph = row.Cells[colMorph.Name].Value.ToString() == Program.Language["MB_YES"];
                            ShapeControlItem newShapeControlItem = new ShapeControlItem();
                            newShapeControlItem.Chainage = chainage;
                            if (design == Program.Language["MW_0056"] || design == null)
                            {
                                newShapeControlItem.Design = "None";
                            }
                            else if (shapeControl.Shapes.ContainsKey(design))
                            {
                                newShapeControlItem.Design = design;
                            }
                            else
                            {
                                newShapeControlItem.Design = "None";
                            }
                            if (dynamic == Program.Language["MW_0056"] || dynamic == null)
                            {
                                newShapeControlItem.DynamicProfile = "None";
                            }
                            else if (shapeControl.Shapes.ContainsKey(dynamic))
                            {
                                newShapeControlItem.DynamicProfile = dynamic;
                            }
                            else
                            {
                                newShapeControlItem.DynamicProfile = "None";
                            }
                            newShapeControlItem.MorphShape = morph;
                            shapeControlItems.Add(newShapeControlItem);
                        }
                    }
                }
                // With equal counts, items are compared position by position and the first
                // difference raises both flags; with different counts, both flags are raised
                // without comparing. For example, two stored items and three new ones always count
                // as a change, and so does swapping two rows that are otherwise identical.
                if(shapeControlItems.Count == shapeControl.ShapeItems.Count)
                {
                    for(int i = 0; i < shapeControlItems.Count; i++)
                    {
                        ShapeControlItem newShapeControlItem = shapeControlItems[i];
                        ShapeControlItem shapeControlItem = shapeControl.ShapeItems[i];
                        if(newShapeControlItem.Chainage != shapeControlItem.Chainage || 
                            newShapeControlItem.Design != shapeControlItem.Design ||
                            newShapeControlItem.DynamicProfile != shapeControlItem.DynamicProfile ||
                            newShapeControlItem.MorphShape != shapeControlItem.MorphShape)
                        {
                            UpdateSectionShape = true;
                            RedrawShape = true;
                            break;
                        }
                    }
                }
                else
                {
                    UpdateSectionShape = true;
                    RedrawShape = true;
                }
                // The assignment must follow the comparison, which needs the old list;
                // SetupSegments then runs on the new items.
                shapeControl.ShapeItems = shapeControlItems;
                //  Update shape items
                shapeControl.SetupSegments();
            }
            // TryParse yields 0 when it fails, so a blank or invalid field is saved as 0 here;
            // only the clearance value is adjusted afterwards.
            double excludeClearances;
            double.TryParse(entryExcludeClearances.Text, out excludeClearances);
            double tolerance;
            double.TryParse(entryTolerance.Text, out tolerance);
            double stepSize;
            double.TryParse(entryStepSizeCalculation.Text, out stepSize);

            // Every comparison runs before its matching assignment; swapping the two would hide
            // the change and no flag would be raised.
            if (ApplicationSettings.Tunnel.HoldVerticalAlignment != checkHoldVertical.Checked)
            {
                UpdateSectionBestFit = true;
            }
            ApplicationSettings.Tunnel.HoldVerticalAlignment = checkHoldVertical.Checked;

            // Only spaces are stripped before the blank check. For example, "" or "  " or "0" all
            // become 1e+20, so the stored clearance is never 0.
            if (entryExcludeClearances.Text.Replace(" ", "") == "" || excludeClearances == 0)
            {
                excludeClearances = 1e+20;
            }
            // The comparison uses the adjusted value, so entering 0 when 1e+20 is already stored
            // raises no flag.
            if(ApplicationSettings.Tunnel.ExcludeClearences != excludeClearances)
            {
                UpdateSectionShape = true;
            }
            ApplicationSettings.Tunnel.ExcludeClearences = excludeClearances;
            ApplicationSettings.Tunnel.Tolerance = tolerance;
            ApplicationSettings.Tunnel.WithinTolerance = pictureWithinTolerance.BackColor;
            ApplicationSettings.Tunnel.OutOfTolerance = pictureOutOfTolerance.BackColor;
            // The method is stored as the combo's index, which is -1 when nothing is selected.
            if (ApplicationSettings.Tunnel.BestFitMethod != comboBestFitMethod.SelectedIndex)
            {
                UpdateSectionBestFit = true;
            }
            ApplicationSettings.Tunnel.BestFitMethod = comboBestFitMethod.SelectedIndex;

            // A change in shading type or colour only triggers a shading redraw; the display
            // toggles written below raise no flag.
            if(ApplicationSettings.Tunnel.OverbreakShadingType != overbreakType ||
                ApplicationSettings.Tunnel.UnderbreakShadingType != underbreakType ||
                ApplicationSettings.Tunnel.OverbreakShadingColor != overbreakColor ||
                ApplicationSettings.Tunnel.UnderbreakShadingColor != underbreakColor)
            {
                RedrawShading = true;
            }

            // A change to curve fitting or to the step size raises UpdateSectionShape.
            if(ApplicationSettings.Tunnel.ApplyCurveFitting != checkApplyCurveFitting.Checked ||
                ApplicationSettings.Tunnel.StepSize != stepSize)
            {
                UpdateSectionShape = true;
            }

            ApplicationSettings.Tunnel.ApplyCurveFitting = checkApplyCurveFitting.Checked;
            ApplicationSettings.Tunnel.StepSize = stepSize;
            ApplicationSettings.Tunnel.OverbreakShadingType = overbreakType;
            ApplicationSettings.Tunnel.OverbreakShadingColor = overbreakColor;
            ApplicationSettings.Tunnel.UnderbreakShadingType = underbreakType;
            ApplicationSettings.Tunnel.UnderbreakShadingColor = underbreakColor;
            ApplicationSettings.Tunnel.DisplayOverbreak = checkDisplayOverbreak.Checked;
            ApplicationSettings.Tunnel.DisplayUnderbreak = checkDisplayUnderbreak.Checked;
            // The opacity comes from the combo's index cast to the enum, so the combo's item order
            // must match OpacityPercent's values.
            OpacityPercent opacity = (OpacityPercent)comboShapeOpacity.SelectedIndex;
            double intervalLength;
            double.TryParse(entryChainageInterval.Text, out intervalLength);
            if (ApplicationSettings.Tunnel.ShapeColor != pictureShapeColor.BackColor ||
                opacity != ApplicationSettings.Tunnel.ShapeOpacity)
            {
                UpdateShapeColor = true;
            }
            if (pictureRailColor.BackColor != ApplicationSettings.Tunnel.RailColor)
            {
                UpdateRailColor = true;
            }
            if (pictureIntervalColor.BackColor != ApplicationSettings.Tunnel.IntervalColor)
            {
                UpdateIntervalColor = true;
            }
            // Turning rails or interval marks on or off raises the general Redraw flag instead of
            // a colour flag.
            if (checkShowRails.Checked != ApplicationSettings.Tunnel.ShowRails ||
                checkShowInterval.Checked != ApplicationSettings.Tunnel.ShowIntervals)
            {
                Redraw = true;
            }
            if(intervalLength != ApplicationSettings.Tunnel.ChainageInterval)
            {
                RedrawShape = true;
            }
            // When the parent view is an ITunnel reporting UpdateShape, shading and section shape
            // are refreshed even if nothing changed; the null-conditional makes a missing or
            // non-ITunnel view count as false.
            if((parentView as ITunnel)?.UpdateShape == true)
            {
                RedrawShading = true;
                UpdateSectionShape = true;
            }
            // All of these writes come after the comparisons above, which read the old values.
            ApplicationSettings.Tunnel.ShapeColor = pictureShapeColor.BackColor;
            ApplicationSettings.Tunnel.ShapeOpacity = opacity;
            ApplicationSettings.Tunnel.RailColor = pictureRailColor.BackColor;
            ApplicationSettings.Tunnel.IntervalColor = pictureIntervalColor.BackColor;
            ApplicationSettings.Tunnel.ShowRails = checkShowRails.Checked;
            ApplicationSettings.Tunnel.ShowIntervals = checkShowInterval.Checked;
            ApplicationSettings.Tunnel.ChainageInterval = intervalLength;
        }

        /// <summary>
        /// Saves the section view settings. Text fields parse to 0 on failure, and only the point
        /// and closest-point colour settings raise flags; every other value is written without one.
        /// </summary>
        private void SaveSectionSettings()
        {
            double length;
            double.TryParse(entrySectionLength.Text, out length);
            double sweepDistance;
            double.TryParse(entrySectionSweepDistance.Text, out sweepDistance);
            double lengthIncrement;
            double.TryParse(entryLengthIncrement.Text, out lengthIncrement);
            double sweepIncrement;
            double.TryParse(entrySweepIncrement.Text, out sweepIncrement);
            double bearingIncrement;
            double.TryParse(entryBearingIncrement.Text, out bearingIncrement);
            double vtSweepDistance;
            double.TryParse(entrySectionVtSweepDistance.Text, out vtSweepDistance);

            // The points flag is raised when the use-original-colour box is toggled, or when the
            // box stays unchecked and the point colour changes; a colour change while the box is
            // checked raises nothing.
            if (ApplicationSettings.Section.UsePointColor != checkSectionPointsUseOriginalColor.Checked)
            {
                UpdateSectionPoints = true;
            }
            else if (!ApplicationSettings.Section.UsePointColor &&
                ApplicationSettings.Section.PointColor != pictureSectionPointColor.BackColor)
            {
                UpdateSectionPoints = true;
            }
            // Same rule as the section points, applied to the closest-point marker and its flag.
            if (ApplicationSettings.Section.UseClosestPointColor != checkSectionClosestPointUseColor.Checked)
            {
                UpdateSectionClosestPoint = true;
            }
            else if (!ApplicationSettings.Section.UseClosestPointColor &&
                ApplicationSettings.Section.ClosestPointColor != pictureSectionClosestPointColor.BackColor)
            {
                UpdateSectionClosestPoint = true;
            }

            ApplicationSettings.Section.UsePerpendicularSection = checkPerpToLine.Checked;
            ApplicationSettings.Section.LockToAlignment = checkLockToAlignment.Checked;
            ApplicationSettings.Section.Length = length;
            ApplicationSettings.Section.SweepDistance = sweepDistance;
            // NumericUpDown values are decimal, so they are cast to double here and to int for the
            // point sizes below.
            ApplicationSettings.Section.Bearing = (double)numericSectionBearing.Value;
            ApplicationSettings.Section.VtSweepDistance = vtSweepDistance;
            ApplicationSettings.Section.LengthIncrement = lengthIncrement;
            ApplicationSettings.Section.SweepIncrement = sweepIncrement;
            ApplicationSettings.Section.BearingIncrement = bearingIncrement;
            ApplicationSettings.Section.ShowBounds = checkSectionShowBounds.Checked;
            ApplicationSettings.Section.ShowDirectionArrow = checkShowDirectionArrow.Checked;
            ApplicationSettings.Section.BackgroundColor = pictureSectionBackgroundColor.BackColor;
            ApplicationSettings.Section.ShowPlotArea = checkSectionShowPlotArea.Checked;
            ApplicationSettings.Section.PointSize = (int)numericSectionPointSize.Value;
            // These overwrite the values the flag checks above just read, so they must stay after
            // those checks.
            ApplicationSettings.Section.UsePointColor = checkSectionPointsUseOriginalColor.Checked;
            ApplicationSettings.Section.PointColor = pictureSectionPointColor.BackColor;
            ApplicationSettings.Section.ShowClosest = checkShowSectionClosestPoint.Checked;
            ApplicationSettings.Section.ClosestPointSize = (int)numericSectionClosestPointSize.Value;
            ApplicationSettings.Section.UseClosestPointColor = checkSectionClosestPointUseColor.Checked;
            ApplicationSettings.Section.ClosestPointColor = pictureSectionClosestPointColor.BackColor;
        }

        /// <summary>
        /// Each chosen file is loaded as a Shape using the current Gauge and is keyed by its file
        /// name with extension. An existing key is replaced in place and the selection lists stay
        /// as they are; a new key is added to the dictionary and to all four selection lists.
        /// </summary>
        private void ImportShapes()
        {
            OpenFileDialog importDialog = new OpenFileDialog();
            importDialog.Filter = "Shape Files (*.SHP; *.NRGSHP;) | *.SHP; *.NRGSHP";
            importDialog.Title = Program.Language["MB_0133"];
            importDialog.Multiselect = true;

            // The dialog starts in the project's Pictures folder if it exists, else in the project
            // folder, else wherever the dialog defaults.
            if (ApplicationSettings.Window.ProjectPath != null)
            {
                string picturesPath = ApplicationSettings.Window.ProjectPath + "\\Pictures";
                if (System.IO.Directory.Exists(picturesPath))
                {
                    importDialog.InitialDirectory = picturesPath;
                }
                else if (System.IO.Directory.Exists(ApplicationSettings.Window.ProjectPath))
                {
                    importDialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
                }
            }
            if (importDialog.ShowDialog() == DialogResult.OK)
            {
                foreach (string fileName in importDialog.FileNames)
                {
                    string shapeName = Path.GetFileName(fileName);
                    // Keys ignore the folder, so two selected files with the same name from
                    // different folders leave only the one loaded last.
                    if (parentView.Geometry.ShapeControl.Shapes.ContainsKey(shapeName))
                    {
                        parentView.Geometry.ShapeControl.Shapes[shapeName] = 
                            new Shape(fileName, ApplicationSettings.Tunnel.Gauge);
                    }
                    else
                    {
                        parentView.Geometry.ShapeControl.Shapes.Add(shapeName, 
                            new Shape(fileName, ApplicationSettings.Tunnel.Gauge));
                        colDesign.Items.Add(shapeName);
                        colDynamic.Items.Add(shapeName);
                        comboDesignShape.Items.Add(shapeName);
                        comboDynamicProfile.Items.Add(shapeName);
                    }
                }
            }
        }

        /// <summary>
        /// Combo indices 0 to 4 map to 2 to 6 colours; any other index returns without touching the
        /// table. The table is cleared and rebuilt on every call.
        /// </summary>
        private void UpdateIntensityColors()
        {
            if(comboNumColors.SelectedIndex < 0 || 
                comboNumColors.SelectedIndex > 4)
            {
                return;
            }
            // For example, index 0 gives 2 colours and index 4 gives 6.
            int numColors = comboNumColors.SelectedIndex + 2;
            // The returned indices point into intensityColors, and the panel count follows their
            // Count rather than numColors.
            var colorIndices = ApplicationSettings.PointCloud.IntensityConverter.GenerateColorIndices(numColors);
            tableIntensityColors.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tableIntensityColors.Controls.Clear();
            tableIntensityColors.RowStyles.Clear();
            tableIntensityColors.ColumnStyles.Clear();
            tableIntensityColors.RowCount = 1;
            tableIntensityColors.ColumnCount = numColors;
            tableIntensityColors.RowStyles.Add(new RowStyle(SizeType.Absolute, 48f));
            for (int j = 0; j < colorIndices.Count; j++)
            {
                // Each column gets an equal percentage share, so the panels split the width
                // evenly.
                tableIntensityColors.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 1f / colorIndices.Count));
            }
            // Each entry gives the start and end colours of one panel's gradient, looked up by the
            // panel's position.
            var colorList = ApplicationSettings.PointCloud.IntensityConverter.GenerateColorList(colorIndices, intensityColors);
            for (int j = 0; j < colorIndices.Count; j++)
            {
                Panel panel = new Panel();
                // Tag holds the panel's position so the shared handlers know which colour index
                // and gradient pair belong to the sender.
                panel.Tag = j;
                panel.Margin = new Padding(0);
                panel.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
                // BackColor stays visible only where the Paint handler does not draw the gradient.
                panel.BackColor = intensityColors[colorIndices[j]];
                panel.Click += (sender, args) =>
                {
                    Panel senderPanel = sender as Panel;
                    ColorDialog changeColorDialog = new ColorDialog();
                    changeColorDialog.Color = senderPanel.BackColor;
                    if (changeColorDialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    // The chosen colour is written back through the same index mapping, and the
                    // whole table is rebuilt so the neighbouring gradients pick it up too;
                    // cancelling the dialog changes nothing.
                    intensityColors[colorIndices[(int)senderPanel.Tag]] = changeColorDialog.Color;
                    UpdateIntensityColors();
                };
                panel.Paint += (sender, args) =>
                {
                    // A panel with zero width or height makes the LinearGradientBrush constructor
                    // throw; the catch lets painting continue, leaving only the BackColor.
                    try
                    {
                        Panel senderPanel = sender as Panel;
                        // An angle of 0 gives a left-to-right gradient from Item1 to Item2 across
                        // the panel.
                        using (var brush =
                            new LinearGradientBrush(senderPanel.ClientRectangle,
                            colorList[(int)senderPanel.Tag].Item1, colorList[(int)senderPanel.Tag].Item2, 0f))
                        {
                            args.Graphics.FillRectangle(brush, senderPanel.ClientRectangle);
                        }
                    }
                    catch { }
                };
                // The panels fill the single row, one per column in index order.
                tableIntensityColors.Controls.Add(panel, j, 0);
            }
        }


        /// <summary>
        /// Disposes the designer's component container only on an explicit dispose, then lets the
        /// base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
