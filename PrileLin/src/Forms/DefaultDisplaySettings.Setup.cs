/*
 * Backs a modal display-settings dialog in which a tree on the left chooses the tab page on the
 * right, because each node's Tag holds the name of a page in tabControlSettings. One of the three
 * node builders fills the tree, and the Setup*Settings methods copy values from settings objects
 * into controls and into form fields (intensityColors, x, y, sweepAngle, layerName and the
 * overbreak and underbreak shading). settingsMode then decides which validate-and-save pair OK
 * runs and which defaults Reset reloads. The tree must be built before SetupAllSettings runs,
 * since that method may select Nodes[0] or a node found by Name. The tree's arrow keys are handled
 * here, and the tab control's left and right keys are swallowed, so pages change only through the
 * tree.
 */
using System.IO;
using PrileLin.Properties;
using PrileLin.Services;
using PrileLin.Settings;
using BELMETO.Models;
using BELMETO.Utilities;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO;

namespace PrileLin.Forms
{
    public partial class DefaultDisplaySettings : Form, ISetup
    {
        /// <summary>
        /// Builds the grouped tree. Each top-level group's Tag repeats its first child's page name,
        /// so selecting a group shows that child's page. The tunnel group is added only when
        /// Program.GetTunnel() is true. The Name strings are what Nodes.Find in SetupAllSettings
        /// matches window.LastOptionsNode against. No node is selected here; SetupAllSettings does
        /// that.
        /// </summary>
        private void SetupAllNodes()
        {
            // Clearing first lets the tree be rebuilt without duplicating groups.
            treeViewPages.Nodes.Clear();
            treeViewPages.Nodes.Add(new TreeNode(Program.Language["MN_GENERAL"],
                new TreeNode[] { new TreeNode(displayPage.Text) { Tag = displayPage.Name, Name = "generalDisplay" },
                                new TreeNode(visualIndicatorPage.Text) { Tag = visualIndicatorPage.Name, Name = "generalVisualIndicator" } }) { Tag = displayPage.Name, Name = "general" });
            treeViewPages.Nodes.Add(new TreeNode(Program.Language["DS_0040"],
                new TreeNode[] { new TreeNode(stringGraphicsPage.Text) { Tag = stringGraphicsPage.Name, Name = "alignmentStringGraphics" } }) { Tag = stringGraphicsPage.Name, Name = "alignment" });
            treeViewPages.Nodes.Add(new TreeNode(Program.Language["MW_0042"],
                new TreeNode[] {    new TreeNode(pointCloudPage.Text){ Tag = pointCloudPage.Name, Name = "pointCloudDisplay"},
                                    new TreeNode(intensityPage.Text){ Tag = intensityPage.Name, Name = "pointCloudIntensity"},
                                    new TreeNode(linePage.Text){ Tag = linePage.Name, Name = "pointCloudLines"},
                                    new TreeNode(pointPage.Text){ Tag = pointPage.Name, Name = "pointCloudPoints"},
                                    new TreeNode(driveThroughPage.Text){ Tag = driveThroughPage.Name, Name = "pointCloudDriveThrough"}}) { Tag = pointCloudPage.Name, Name = "pointCloud" });

            if (Program.GetTunnel())
            {
                // The shape-control child exists only when the parent view has a ShapeControl to
                // edit; all three parts of this chain are null-checked before use.
                if(parentView != null && parentView.Geometry != null && parentView.Geometry.ShapeControl != null)
                {
                    treeViewPages.Nodes.Add(new TreeNode(Program.Language["DS_0042"],
                            new TreeNode[] { new TreeNode(shapeControlPage.Text){ Tag = shapeControlPage.Name, Name = "tunnelShapeControl"},
                                        new TreeNode(bestFitPage.Text){ Tag = bestFitPage.Name, Name = "tunnelBestFit"},
                                        new TreeNode(overUnderbreakPage.Text){Tag = overUnderbreakPage.Name, Name = "tunnelOverUnderBreak"},
                                        new TreeNode(shapeDisplayPage.Text){ Tag = shapeDisplayPage.Name, Name = "tunnelShapeDisplay"} }) { Tag = shapeControlPage.Name, Name = "tunnel" });

                }
                else
                {
                    // Without a shape control the group's Tag points at bestFitPage, which is now
                    // its first child, so selecting the group still matches the page its title
                    // names.
                    treeViewPages.Nodes.Add(new TreeNode(Program.Language["DS_0042"],
                            new TreeNode[] { new TreeNode(bestFitPage.Text){ Tag = bestFitPage.Name, Name = "tunnelBestFit"},
                                        new TreeNode(overUnderbreakPage.Text){Tag = overUnderbreakPage.Name, Name = "tunnelOverUnderBreak"},
                                        new TreeNode(shapeDisplayPage.Text){ Tag = shapeDisplayPage.Name, Name = "tunnelShapeDisplay"} }) { Tag = bestFitPage.Name, Name = "tunnel" });

                }
            }

            // The section group is added in every case, so the All tree always has at least three
            // top-level nodes.
            treeViewPages.Nodes.Add(new TreeNode(Program.Language["TT_0022"],
                new TreeNode[] {    new TreeNode(sectionBoundsPage.Text){ Tag = sectionBoundsPage.Name, Name = "sectionBounds"},
                                    new TreeNode(sectionDisplayPage.Text){ Tag = sectionDisplayPage.Name, Name = "sectionDisplay"},
                                    new TreeNode(sectionPointsPage.Text){ Tag = sectionPointsPage.Name, Name = "sectionPoints"}}) { Tag = sectionBoundsPage.Name, Name = "section" });
        }

        /// <summary>
        /// Tunnel mode shows a flat list, with the Name keys of All mode that validation finds its
        /// pages by. It returns without clearing the tree when tunnel support is off. At least
        /// three nodes are always added, so Nodes[0] exists.
        /// </summary>
        private void SetupTunnelNodes()
        {
            if (!Program.GetTunnel())
                return;

            this.treeViewPages.Nodes.Clear();  

            // When present, the shape-control node comes first, so Nodes[0] below is shape
            // control; otherwise Nodes[0] is best fit.
            if(parentView != null && parentView.Geometry != null && parentView.Geometry.ShapeControl != null)
                this.treeViewPages.Nodes.Add(new TreeNode(shapeControlPage.Text) { Tag = shapeControlPage.Name, Name = "tunnelShapeControl" });

            this.treeViewPages.Nodes.Add(new TreeNode(bestFitPage.Text) { Tag = bestFitPage.Name, Name = "tunnelBestFit" });
            this.treeViewPages.Nodes.Add(new TreeNode(overUnderbreakPage.Text) { Tag = overUnderbreakPage.Name, Name = "tunnelOverUnderBreak" });
            this.treeViewPages.Nodes.Add(new TreeNode(shapeDisplayPage.Text) { Tag = shapeDisplayPage.Name, Name = "tunnelShapeDisplay" });

            this.treeViewPages.SelectedNode = this.treeViewPages.Nodes[0];
        }

        /// <summary>
        /// Section mode shows a flat list of the three section pages, with the Name keys of All
        /// mode that validation finds its pages by, and opens on the first.
        /// </summary>
        private void SetupSectionNodes()
        {
            this.treeViewPages.Nodes.Clear();
            this.treeViewPages.Nodes.Add(new TreeNode(sectionBoundsPage.Text) { Tag = sectionBoundsPage.Name, Name = "sectionBounds" });
            this.treeViewPages.Nodes.Add(new TreeNode(sectionDisplayPage.Text) { Tag = sectionDisplayPage.Name, Name = "sectionDisplay" });
            this.treeViewPages.Nodes.Add(new TreeNode(sectionPointsPage.Text) { Tag = sectionPointsPage.Name, Name = "sectionPoints" });

            this.treeViewPages.SelectedNode = this.treeViewPages.Nodes[0];
        }

        /// <summary>
        /// Copies six settings objects into the controls. It is called with the live settings and,
        /// from Reset in All mode, with freshly built defaults; nothing is written back to the
        /// settings here. The final block chooses a starting node only while the tree has no
        /// selection.
        /// </summary>
        private void SetupAllSettings(WindowSettings window, PointCloudSettings pointCloud, TunnelSettings tunnel, LineSettings line, PointSettings point, SectionSettings section)
        {
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the value is outside the
            // control's Minimum and Maximum, and so does a SelectedIndex outside the item range,
            // so stored values must fit the designer's ranges and item lists.
            this.numericDecimal.Value = window.DecimalPlaces;

            this.comboTheme.SelectedIndex = window.Theme;
            // The language list is rebuilt on each call, so a Reset does not duplicate entries,
            // and "Default" is always item 0.
            this.comboLanguage.Items.Clear();
            this.comboLanguage.Items.Add("Default");
            // Only *.ini files in the Languages folder under SupportPath are offered. With a null
            // SupportPath or a missing folder, the list holds just "Default".
            if (window.SupportPath != null && Directory.Exists(window.SupportPath + @"//PrileLin//Languages"))
            {
                string[] files = Directory.GetFiles(window.SupportPath + @"//PrileLin//Languages");
                foreach (var file in files)
                {
                    if (file.EndsWith(".ini"))
                    {
                        string fileName = Path.GetFileNameWithoutExtension(file);
                        // A Default.ini file is skipped because "Default" was already added above;
                        // for example, "French.ini" adds "French".
                        if (fileName != "Default")
                        {
                            this.comboLanguage.Items.Add(Path.GetFileNameWithoutExtension(fileName));
                        }
                    }
                }
            }
            // A saved language whose file is no longer present falls back to "Default" rather than
            // leaving the combo without a selection.
            if (this.comboLanguage.Items.Contains(window.LanguageFile))
                this.comboLanguage.SelectedItem = window.LanguageFile;
            else
                this.comboLanguage.SelectedItem = "Default";

            this.picture2DIndicatorColor.BackColor = pointCloud.Indicator2DColor;
            this.numeric2DIndicatorLineWidth.Value = (decimal)pointCloud.Indicator2DLineWidth;
            this.checkShowAxis.Checked = pointCloud.ShowIndicatorAxis;
            this.picture3DIndicatorColor.BackColor = pointCloud.Indicator3DColor;
            // The opacity value is cast to an index, so the combo's item order must follow the
            // values of that type.
            this.combo3DIndicatorOpacity.SelectedIndex = (int)pointCloud.Indicator3DOpacity;
            this.entryIndicator3DSize.Text = pointCloud.Indicator3DSize.ToString();

            // ToList makes a new list, so adding or removing colours on the form does not change
            // the collection held by pointCloud.
            this.intensityColors = pointCloud.IntensityColors.ToList();
            this.entryMinimumIntensity.Text = pointCloud.IntensityConverter.MinIntensity.ToString();
            this.entryMaximumIntensity.Text = pointCloud.IntensityConverter.MaxIntensity.ToString();
            this.comboOutOfRange.SelectedIndex = pointCloud.IntensityConverter.OutOfRangeMode;
            this.comboNumColors.SelectedIndex = pointCloud.NumColors;

            this.pictureStringColor.BackColor = pointCloud.StringColor;
            this.numericStringThickness.Value = (decimal)pointCloud.StringThickness;
            this.numericOriPointSize.Value = (decimal)pointCloud.OriPointSize;
            this.comboOriPointColor.SelectedIndex = (int)pointCloud.OriPointColor;
            this.pictureOriBackgroundColor.BackColor = pointCloud.OriBackgroundColor;
            this.numericSelPointSize.Value = (decimal)pointCloud.SelPointSize;
            this.comboSelPointColor.SelectedIndex = (int)pointCloud.SelPointColor;
            this.pictureSelBackgroundColor.BackColor = pointCloud.SelBackgroundColor;
            // The snap setting is a bool shown as a two-item combo: index 1 means snap to user
            // data and index 0 means the other choice.
            if (window.SnapToUserData)
                this.comboSnapPointTo.SelectedIndex = 1;
            else
                this.comboSnapPointTo.SelectedIndex = 0;

            this.checkShowLinePoints.Checked = line.ShowPoints;
            this.checkUseLineColor.Checked = line.UseLineColor;
            this.pictureLinePointColor.BackColor = line.PointColor;
            this.numericLinePointSize.Value = (decimal)line.PointSize;

            this.checkUseFeatureColor.Checked = point.UseFeatureColor;
            this.picturePointColor.BackColor = point.PointColor;
            this.numericPointSize.Value = (decimal)point.PointSize;

            this.entryHorizontalOffset.Text = pointCloud.DriveThroughHorizontalOffset.ToString();
            this.entryVerticalOffset.Text = pointCloud.DriveThroughVerticalOffset.ToString();
            this.entryChainageStepSize.Text = pointCloud.ChainageStepSize.ToString();

            // The section and tunnel parts use the same methods that Reset calls in Section and
            // Tunnel mode, so all three modes fill those controls the same way.
            SetupSectionSettings(section);
            SetupTunnelSettings(tunnel);

            // The tunnel and section node builders already select Nodes[0], and during a Reset a
            // node is already selected, so in those cases the current page is kept.
            if (treeViewPages.SelectedNode == null)
            {
                if (window.LastOptionsNode == null)
                {
                    // Nodes[0] exists because the tree is built before this runs.
                    this.treeViewPages.SelectedNode = treeViewPages.Nodes[0];
                    return;
                }

                // The search covers every level by Name. For example, a saved "pointCloudLines" is
                // found under the "pointCloud" group, and its parent is expanded so that the
                // selected child is visible.
                var nodes = this.treeViewPages.Nodes.Find(window.LastOptionsNode, true);
                if (nodes != null && nodes.Length > 0)
                {
                    TreeNode node = nodes[0];
                    if (node.Parent != null)
                        node.Parent.Expand();
                    treeViewPages.SelectedNode = node;
                    return;
                }
                else
                {
                    // A saved name with no match falls back to the first node, for example
                    // "tunnelBestFit" when tunnel support is off and the tunnel group was never
                    // added.
                    this.treeViewPages.SelectedNode = treeViewPages.Nodes[0];
                    return;
                }
            }
        }

        /// <summary>
        /// Fills the bounds, display and section-point controls from one SectionSettings. It has no
        /// early exit, so Reset in Section mode always restores every field here.
        /// </summary>
        private void SetupSectionSettings(SectionSettings section)
        {
            this.checkPerpToLine.Checked = section.UsePerpendicularSection;
            this.checkLockToAlignment.Checked = section.LockToAlignment;

            this.entrySectionLength.Text = section.Length.ToString();
            this.entrySectionSweepDistance.Text = section.SweepDistance.ToString();
            // The bearing goes through a NumericUpDown, so it must lie within that control's
            // range; the other distances go to text boxes as plain ToString output.
            this.numericSectionBearing.Value = (decimal)section.Bearing;
            this.entryLengthIncrement.Text = section.LengthIncrement.ToString();
            this.entrySweepIncrement.Text = section.SweepIncrement.ToString();
            this.entryBearingIncrement.Text = section.BearingIncrement.ToString();
            this.entrySectionVtSweepDistance.Text = section.VtSweepDistance.ToString();

            this.checkSectionShowBounds.Checked = section.ShowBounds;
            this.checkShowDirectionArrow.Checked = section.ShowDirectionArrow;
            this.pictureSectionBackgroundColor.BackColor = section.BackgroundColor;
            this.checkSectionShowPlotArea.Checked = section.ShowPlotArea;

            this.numericSectionPointSize.Value = (decimal)section.PointSize;
            this.checkSectionPointsUseOriginalColor.Checked = section.UsePointColor;
            this.pictureSectionPointColor.BackColor = section.PointColor;
            this.checkShowSectionClosestPoint.Checked = section.ShowClosest;
            this.numericSectionClosestPointSize.Value = (decimal)section.ClosestPointSize;
            this.checkSectionClosestPointUseColor.Checked = section.UseClosestPointColor;
            this.pictureSectionClosestPointColor.BackColor = section.ClosestPointColor;
        }

        /// <summary>
        /// Returns at once when tunnel support is off, which leaves every tunnel control and field
        /// as it was. The shape-control block runs only when the parent view has a ShapeControl;
        /// the best-fit, over/underbreak and shape-display values below it are always filled.
        /// </summary>
        private void SetupTunnelSettings(TunnelSettings tunnel)
        {
            if (!Program.GetTunnel())
                return;

            // Exactly one radio is checked. The visibility switch further down reads these radios
            // back.
            if (tunnel.IsSingleShape)
            {
                this.radioSingleShape.Checked = true;
            }
            else
            {
                this.radioMultipleShapes.Checked = true;
            }

            if(parentView != null && parentView.Geometry != null && parentView.Geometry.ShapeControl != null)
            {
                var shapeControl = parentView.Geometry.ShapeControl;
                // Runs before X, Y, Angle, Shapes and ShapeItems are read. Its gauge comes from
                // ApplicationSettings.Tunnel, not from the tunnel argument, so a Reset with
                // default tunnel settings still uses the current gauge and project path.
                shapeControl.SetupShapes(ApplicationSettings.Window.ProjectPath + "/Pictures/", ApplicationSettings.Tunnel.Gauge);

                // These working copies are edited by buttonControlParams_Click, which compares
                // against them to decide whether RedrawShape is set.
                this.x = shapeControl.X;
                this.y = shapeControl.Y;
                this.sweepAngle = shapeControl.Angle;
                this.layerName = shapeControl.LayerName;

                // The grid column lists and the single-shape combos are cleared together, so
                // repeated calls (for example from Reset) do not duplicate entries.
                this.colDesign.Items.Clear();
                this.colDynamic.Items.Clear();
                this.colMorph.Items.Clear();

                this.comboDesignShape.Items.Clear();
                this.comboDynamicProfile.Items.Clear();

                // The morph column stores the localized yes/no text, not a bool, so anything that
                // reads the grid back has to compare against these same strings.
                colMorph.Items.Add(Program.Language["MB_YES"]);
                colMorph.Items.Add(Program.Language["MB_NO"]);

                // The MW_0056 text is item 0 of every shape list and stands for the stored value
                // "None"; the row-filling code below maps "None" to it.
                colDesign.Items.Add(Program.Language["MW_0056"]);
                colDynamic.Items.Add(Program.Language["MW_0056"]);

                comboDesignShape.Items.Add(Program.Language["MW_0056"]);
                comboDynamicProfile.Items.Add(Program.Language["MW_0056"]);

                // Every shape key goes into all four lists, so grid cells and combos can show any
                // shape the shape control knows.
                foreach (string key in shapeControl.Shapes.Keys)
                {
                    colDesign.Items.Add(key);
                    colDynamic.Items.Add(key);

                    comboDesignShape.Items.Add(key);
                    comboDynamicProfile.Items.Add(key);
                }

                dataGridShapeControl.Rows.Clear();
                foreach (ShapeControlItem item in shapeControl.ShapeItems)
                {
                    string chainage = "";
                    string design = Program.Language["MW_0056"];
                    string dynamic = Program.Language["MW_0056"];

                    // A chainage equal to UPData.NULLDATA is shown as an empty cell rather than as
                    // the sentinel number.
                    if (item.Chainage != UPData.NULLDATA)
                        chainage = item.Chainage.ToString();

                    if (item.Design != "None")
                        design = item.Design;

                    if (item.DynamicProfile != "None")
                        dynamic = item.DynamicProfile;

                    dataGridShapeControl.Rows.Add(chainage, design, dynamic, (item.MorphShape ? Program.Language["MB_YES"] : Program.Language["MB_NO"]));
                }

                // The single-shape combos start from the first item. A name missing from the combo
                // lists falls back to the MW_0056 text, which IndexOf finds at 0. For example, a
                // Design of "None" selects index 0.
                if (shapeControl.ShapeItems.Count > 0)
                {
                    ShapeControlItem item = shapeControl.ShapeItems.First();

                    string designName = Program.Language["MW_0056"];
                    string dynamicName = Program.Language["MW_0056"];

                    if (item.Design != "None" && this.comboDesignShape.Items.Contains(item.Design))
                    {
                        designName = item.Design;
                    }

                    if (item.DynamicProfile != "None" && this.comboDynamicProfile.Items.Contains(item.DynamicProfile))
                    {
                        dynamicName = item.DynamicProfile;
                    }

                    this.comboDesignShape.SelectedIndex = this.comboDesignShape.Items.IndexOf(designName);
                    this.comboDynamicProfile.SelectedIndex = this.comboDynamicProfile.Items.IndexOf(dynamicName);
                }
                else
                {
                    this.comboDesignShape.SelectedIndex = 0;
                    this.comboDynamicProfile.SelectedIndex = 0;
                }

                // Shows the single or multiple shapes group to match the radio set at the top of
                // this method.
                if (this.radioSingleShape.Checked)
                {
                    this.groupSingleShape.Visible = true;
                    this.groupMultipleShapes.Visible = false;
                }
                else if (this.radioMultipleShapes.Checked)
                {
                    this.groupMultipleShapes.Visible = true;
                    this.groupSingleShape.Visible = false;
                }
            }

            this.checkHoldVertical.Checked = tunnel.HoldVerticalAlignment;
            // The NULLDATA sentinel is shown as an empty box, the same as the chainage cells
            // above.
            this.entryExcludeClearances.Text = tunnel.ExcludeClearences == UPData.NULLDATA ? "" : tunnel.ExcludeClearences.ToString();
            this.comboBestFitMethod.SelectedIndex = tunnel.BestFitMethod;
            this.entryTolerance.Text = tunnel.Tolerance.ToString();
            this.pictureWithinTolerance.BackColor = tunnel.WithinTolerance;
            this.pictureOutOfTolerance.BackColor = tunnel.OutOfTolerance;
            this.checkApplyCurveFitting.Checked = tunnel.ApplyCurveFitting;
            this.entryStepSizeCalculation.Text = tunnel.StepSize.ToString();

            this.checkDisplayOverbreak.Checked = tunnel.DisplayOverbreak;
            // The shading types and colours live in fields because the two panels draw them in
            // their Paint handlers; the Invalidate calls below make the panels redraw with the new
            // values.
            this.overbreakType = tunnel.OverbreakShadingType;
            this.overbreakColor = tunnel.OverbreakShadingColor;
            this.checkDisplayUnderbreak.Checked = tunnel.DisplayUnderbreak;
            this.underbreakType = tunnel.UnderbreakShadingType;
            this.underbreakColor = tunnel.UnderbreakShadingColor;
            this.panelUnderbreakShading.Invalidate();
            this.panelOverbreakShading.Invalidate();

            this.pictureShapeColor.BackColor = tunnel.ShapeColor;
            this.comboShapeOpacity.SelectedIndex = (int)tunnel.ShapeOpacity;

            this.pictureRailColor.BackColor = tunnel.RailColor;
            this.pictureIntervalColor.BackColor = tunnel.IntervalColor;
            this.checkShowRails.Checked = tunnel.ShowRails;
            this.checkShowInterval.Checked = tunnel.ShowIntervals;
            this.entryChainageInterval.Text = tunnel.ChainageInterval.ToString();
        }

        /// <summary>
        /// Focus goes to the tree once the form is visible, so the arrow keys go to
        /// treeViewPages_KeyDown from the start.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            treeViewPages.Focus();
        }

        /// <summary>
        /// Validates and saves only the part that matches settingsMode. If validation fails,
        /// DialogResult is left unset, so the modal dialog stays open for correction. A mode not
        /// listed closes with OK and saves nothing.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            switch (settingsMode)
            {
                case SettingsMode.All:
                    if (ValidateAllSettings())
                    {
                        SaveAllSettings();
                        DialogResult = DialogResult.OK;
                    }
                    break;
                case SettingsMode.Tunnel:
                    if (ValidateTunnelSettings())
                    {
                        SaveTunnelSettings();
                        DialogResult = DialogResult.OK;
                    }
                    break;
                case SettingsMode.Section:
                    if (ValidateSectionSettings())
                    {
                        SaveSectionSettings();
                        DialogResult = DialogResult.OK;
                    }
                    break;
                default:
                    DialogResult = DialogResult.OK;
                    break;
            }
        }

        /// <summary>
        /// Setting DialogResult on a modal form already ends it; the Close call also covers use as
        /// a non-modal form.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// A common event to change the backcolor of a picturebox
        /// </summary>
        private void pictureBoxColor_Click(object sender, EventArgs e)
        {
            // The handler is shared by the colour picture boxes. The chosen colour lives only in
            // BackColor until a save reads it back.
            PictureBox picture = sender as PictureBox;
            if (picture == null)
                return;
            // The dialog opens on the current colour, so cancelling leaves BackColor unchanged.
            ColorDialog colorDialog = new ColorDialog() { Color = picture.BackColor };
            // From backcolor to colorpicker
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                picture.BackColor = colorDialog.Color;
            }
        }

        /// <summary>
        /// After a Yes/No confirmation, this reloads defaults into the controls for the current
        /// mode only. Nothing is saved until OK, so Cancel still discards the reset values.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            if (BELMETOMessageBox.Show(Program.Language["MB_0155"], Program.Language["DS_0038"], MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            switch (settingsMode)
            {
                case SettingsMode.All:
                    SetupAllSettings(ApplicationSettings.Window.DefaultDisplaySettings(), ApplicationSettings.PointCloud.DefaultDisplaySettings(), ApplicationSettings.Tunnel.DefaultDisplaySettings(), ApplicationSettings.Line.DefaultDisplaySettings(), ApplicationSettings.Point.DefaultDisplaySettings(), ApplicationSettings.Section.DefaultDisplaySettings());
                    break;
                case SettingsMode.Tunnel:
                    SetupTunnelSettings(ApplicationSettings.Tunnel.DefaultDisplaySettings());
                    break;
                case SettingsMode.Section:
                    SetupSectionSettings(ApplicationSettings.Section.DefaultDisplaySettings());
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Left and right are swallowed so the tab control cannot change pages on its own and fall
        /// out of step with the tree.
        /// </summary>
        private void tabControlSettings_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                e.Handled = true;
        }

        /// <summary>
        /// Switches to the tab named by the node's Tag and rebuilds the window title. Every node
        /// built in this file carries a Tag, which the ToString call below needs.
        /// </summary>
        private void treeViewPages_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node == null)
                return;

            var key = e.Node.Tag.ToString();
            // A Tag with no matching page leaves the current tab showing instead of throwing.
            if (tabControlSettings.TabPages.ContainsKey(key))
                tabControlSettings.SelectedTab = this.tabControlSettings.TabPages[key];

            string title = "";
            switch (settingsMode)
            {
                case SettingsMode.All:
                    title = Program.Language["MN_OPTIONS"];
                    // A top-level group shows the page of its first child, so the title names that
                    // child. For example, selecting the General group gives "Options  -  General
                    // -  Display", using the localized texts.
                    if (e.Node.Parent == null)
                        title += "  -  " + e.Node.Text + "  -  " + e.Node.Nodes[0]?.Text;
                    else
                        title += "  -  " + e.Node.Parent.Text + "  -  " + e.Node.Text;
                    break;
                case SettingsMode.Tunnel:
                    // The tunnel and section trees are flat, so the title is the mode's caption
                    // plus the node text.
                    title = Program.Language["MW_0049"] + "  -  " + e.Node.Text;
                    break;
                case SettingsMode.Section:
                    title = Program.Language["MW_0048"] + "  -  " + e.Node.Text;
                    break;
                default:
                    break;
            }

            this.Text = title;
            // Focus returns to the tree after a mouse selection, so the arrow keys keep working
            // through the custom handler.
            treeViewPages.Focus();
        }

        /// <summary>
        /// Replaces the tree's own key handling. e.Handled is set for every key, not only arrows.
        /// On a leaf, Left and Right step to the previous or next visible node. On a parent, Right
        /// first expands and then steps into the first child, and Left first collapses and then
        /// steps up. Up and Down always step to the previous or next visible node.
        /// </summary>
        private void treeViewPages_KeyDown(object sender, KeyEventArgs e)
        {
            TreeNode selectedNode = treeViewPages.SelectedNode;

            // With no selection there is nothing to move from, so the key is swallowed.
            if (selectedNode == null)
            {
                e.Handled = true;
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Left:
                    if (selectedNode.Nodes == null || selectedNode.Nodes.Count == 0)
                    {
                        if (selectedNode.PrevVisibleNode != null)
                            treeViewPages.SelectedNode = selectedNode.PrevVisibleNode;
                    }
                    else
                    {
                        if (!selectedNode.IsExpanded)
                        {
                            if (selectedNode.PrevVisibleNode != null)
                                treeViewPages.SelectedNode = selectedNode.PrevVisibleNode;
                        }
                        else
                        {
                            selectedNode.Collapse();
                        }
                    }
                    break;
                case Keys.Right:
                    if (selectedNode.Nodes == null || selectedNode.Nodes.Count == 0)
                    {
                        if (selectedNode.NextVisibleNode != null)
                            treeViewPages.SelectedNode = selectedNode.NextVisibleNode;
                    }
                    else
                    {
                        if (!selectedNode.IsExpanded)
                        {
                            selectedNode.Expand();
                        }
                        else
                        {
                            if (selectedNode.NextVisibleNode != null)
                                treeViewPages.SelectedNode = selectedNode.NextVisibleNode;
                        }
                    }
                    break;
                case Keys.Up:
                    if (selectedNode.PrevVisibleNode != null)
                        treeViewPages.SelectedNode = selectedNode.PrevVisibleNode;
                    break;
                case Keys.Down:
                    if (selectedNode.NextVisibleNode != null)
                        treeViewPages.SelectedNode = selectedNode.NextVisibleNode;
                    break;
                default:
                    break;
            }

            e.Handled = true;
        }

        /// <summary>
        /// The overbreak field values change only when the dialog returns OK. The using block
        /// disposes the dialog in every case.
        /// </summary>
        private void panelOverbreakShading_Click(object sender, EventArgs e)
        {
            using (ShadingDialog dialog = new ShadingDialog(overbreakColor, overbreakType))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    overbreakType = dialog.ShadingType;
                    overbreakColor = dialog.ShadingColor;
                    this.panelOverbreakShading.Invalidate();
                }
            }
        }

        /// <summary>
        /// Draws from the fields, not from the settings object, so the panel shows edits that have
        /// not been saved.
        /// </summary>
        private void panelOverbreakShading_Paint(object sender, PaintEventArgs e)
        {
            Shading.DrawShading(overbreakType, e.Graphics, overbreakColor);
        }

        /// <summary>
        /// Same as the overbreak handler, but for the underbreak fields and panel.
        /// </summary>
        private void panelUnderbreakShading_Click(object sender, EventArgs e)
        {
            using (ShadingDialog dialog = new ShadingDialog(underbreakColor, underbreakType))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    underbreakColor = dialog.ShadingColor;
                    underbreakType = dialog.ShadingType;
                    this.panelUnderbreakShading.Invalidate();
                }
            }
        }

        private void panelUnderbreakShading_Paint(object sender, PaintEventArgs e)
        {
            Shading.DrawShading(underbreakType, e.Graphics, underbreakColor);
        }

        /// <summary>
        /// Both this handler and DefaultValuesNeeded write the same defaults: empty chainage, the
        /// MW_0056 "none" text for both shapes, and morph set to No.
        /// </summary>
        private void dataGridShapeControl_UserAddedRow(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells[colChainage.Name].Value = "";
            e.Row.Cells[colDesign.Name].Value = Program.Language["MW_0056"];
            e.Row.Cells[colDynamic.Name].Value = Program.Language["MW_0056"];
            e.Row.Cells[colMorph.Name].Value = Program.Language["MB_NO"];
        }

        private void dataGridShapeControl_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            e.Row.Cells[colChainage.Name].Value = "";
            e.Row.Cells[colDesign.Name].Value = Program.Language["MW_0056"];
            e.Row.Cells[colDynamic.Name].Value = Program.Language["MW_0056"];
            e.Row.Cells[colMorph.Name].Value = Program.Language["MB_NO"];
        }

        /// <summary>
        /// Opens the dropdown as soon as a combo-box cell is entered, so a single click is enough
        /// to choose a shape or yes/no.
        /// </summary>
        private void dataGridShapeControl_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Check to make sure that the cell clicked is valid
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
                return;

            var dgv = sender as DataGridView;

            if (dgv.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                // BeginEdit creates EditingControl, which for a combo-box column is a ComboBox, so
                // the cast and the DroppedDown call depend on it running first.
                dgv.BeginEdit(true);
                ((ComboBox)dgv.EditingControl).DroppedDown = true;
            }
        }

        /// <summary>
        /// Edits the centre and sweep angle held in form fields. The shape control is only checked
        /// for presence; the dialog works on the fields.
        /// </summary>
        private void buttonControlParams_Click(object sender, EventArgs e)
        {
            ShapeControl shapeControl = parentView?.Geometry.ShapeControl;

            if (shapeControl == null)
                return;

            using (ShapeInterpolationSettings form = new ShapeInterpolationSettings(this.x, this.y, this.sweepAngle))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // RedrawShape is set only when a value actually changed, and nothing here sets
                    // it back to false. For example, moving x from 10 to 12 sets it, while OK with
                    // no changes leaves it as it was.
                    if(this.x != form.CentreX || this.y != form.CentreY || this.sweepAngle != form.SweepAngle)
                        RedrawShape = true;

                    this.x = form.CentreX;
                    this.y = form.CentreY;
                    this.sweepAngle = form.SweepAngle;
                }
            }
        }
    }
}
