/*
 * Handles the events of the points grid in the DTM view. The grid runs in virtual mode:
 * CellValueNeeded works out each cell's text from the foreground model's SortedPoints by row
 * index, and the column's Tag, a PointProperties value, picks the field to show. Editing goes
 * through a pair of grid properties: CellLeave records the cell's displayed text and its edited
 * text, and CellEndEdit compares the two, writes a change into the model with UpdatePointFromGrid,
 * gathers the affected features, has the model rebuild and renders again. Pressing Down on the
 * last row appends a blank FalsePoint, and selecting one cell moves the 3D point indicator.
 * Right-click menus and Ctrl shortcuts call the insert, delete, paste, fill-down and centering
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

using BELMETO.Models;
using BELMETO.Models.Rendering;
using BELMETO.Maths;
using BELMETO.Services;

using PrileLin.Services;
using PrileLin.Controls;

namespace PrileLin.Views
{
    public partial class DTMView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IDTMView, IDatasource, IFileControl
    {
        #region ================================== Events

        #region ================== dataGridPoints

        /// <summary>
        /// Supplies one cell's value on demand. It also recolours the whole row for every cell it
        /// serves, so the row's colours always follow the point's current selection state and type.
        /// Columns whose Tag is not a PointProperties get no value. A value left unset by a branch
        /// below leaves the cell blank.
        /// </summary>
        private void dataGridPoints_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            // Read once for all the background-model columns. With no list selection this is -1,
            // so indexing BackgroundModels throws inside those branches and their catch handles
            // it.
            int selectedBackgroundModel = backgroundModelList.SelectedIndex;
            (Datasource datasource, ShowSettings settings) selectedItem = (null, new ShowSettings());
            // The grid may have more rows than the model has points, so rows at or beyond the
            // point count get no value. The same is true when there is no foreground model or its
            // point list is empty.
            if (dtmScene.ForegroundModel == null || dtmScene.ForegroundModel.Points?.Count <= 0 || e.RowIndex >= dtmScene.ForegroundModel.Points.Count)
            {
                return;
            }

            // Rows map to SortedPoints, not to the raw Points list, so the row order is the sorted
            // order.
            DTMPoint point = dtmScene.ForegroundModel.SortedPoints[e.RowIndex];
            PointProperties property;
            // The column's Tag decides which point field the cell shows. Columns without a
            // PointProperties tag are not point data and are left untouched.
            if (dataGridPoints.Columns[e.ColumnIndex].Tag is PointProperties)
            {
                property = (PointProperties)dataGridPoints.Columns[e.ColumnIndex].Tag;
            }
            else
            {
                return;
            }

            // A FalsePoint is a blank row that is still being filled in. It shows only its number,
            // label and two note fields, and every other column is forced to an empty string.
            if (point.Type == PointType.FalsePoint && property != PointProperties.PtNum && property != PointProperties.Label && property != PointProperties.Notes1 && property != PointProperties.Notes2)
            {
                e.Value = "";
                return; // don't return any value
            }

            // Selected points take precedence over type colouring, so a selected station shows the
            // selection colour rather than its station colour.
            if (dtmScene.SelectedPointsList != null && dtmScene.SelectedPointsList.Contains(point))
            {
                dataGridPoints.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(255, 128, 255);
                dataGridPoints.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Black;
            }
            else
            {
                switch (point.Type)
                {
                    case PointType.OccupiedStation:
                        dataGridPoints.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(255, 128, 128);
                        dataGridPoints.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Black;
                        break;
                    case PointType.ReferenceStation:
                        dataGridPoints.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(0, 128, 255);
                        dataGridPoints.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Black;
                        break;
                    case PointType.ReferenceObservation:
                        dataGridPoints.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.FromArgb(0, 255, 128);
                        dataGridPoints.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Black;
                        break;
                    default:
                        // Any other point type gets a fresh copy of the grid's default style. This
                        // clears colours left behind by an earlier type or selection on the same
                        // row.
                        dataGridPoints.Rows[e.RowIndex].DefaultCellStyle = dataGridPoints.DefaultCellStyle.Clone();
                        break;
                }
            }

            switch (property)
            {
                case PointProperties.Command:

                    // The command text comes from the language table by point type. Types not
                    // listed here, FalsePoint included, leave the cell blank.
                    switch (point.Type)
                    {
                        case PointType.Coordinate:
                            e.Value = Program.Language["DM_0001"];
                            break;
                        case PointType.Observation:
                            e.Value = Program.Language["DM_0002"];
                            break;
                        case PointType.OccupiedStation:
                            e.Value = Program.Language["DM_0003"];
                            break;
                        case PointType.ReferenceStation:
                            e.Value = Program.Language["DM_0004"];
                            break;
                        case PointType.ReferenceObservation:
                            e.Value = Program.Language["DM_0005"];
                            break;
                        case PointType.AzimuthCorrection:
                            e.Value = Program.Language["DM_0006"];
                            break;
                        default:
                            break;
                    }
                    break;

                case PointProperties.PtNum: // pointID
                    e.Value = point.PointID;
                    break;

                case PointProperties.HCR: // bearing
                    // The type check and the runtime type check must both pass. A point tagged
                    // Observation that is not an ObservationPoint shows nothing rather than
                    // failing the cast.
                    if (point.Type == PointType.Observation || point.Type == PointType.ReferenceObservation)
                    {
                        if (point is ObservationPoint)
                        {
                            // HCR is passed to RadToDMS, so it is held in radians and shown in
                            // degrees, minutes and seconds form.
                            e.Value = Trig.RadToDMS((point as ObservationPoint).HCR);
                        }
                    }
                    else if (point.Type == PointType.AzimuthCorrection)
                    {
                        // Azimuth corrections carry their own HCR, so the bearing column fills for
                        // them too, but the zenith and slope-distance columns stay blank.
                        if (point is AzimuthCorrection)
                        {
                            e.Value = Trig.RadToDMS((point as AzimuthCorrection).HCR);
                        }
                    }
                    break;

                case PointProperties.VCR: // zenith
                    if (point.Type == PointType.Observation || point.Type == PointType.ReferenceObservation)
                    {
                        if (point is ObservationPoint)
                        {
                            e.Value = Trig.RadToDMS((point as ObservationPoint).VCR);
                        }
                    }
                    break;

                case PointProperties.SD:
                    if (point.Type == PointType.Observation || point.Type == PointType.ReferenceObservation)
                    {
                        if (point is ObservationPoint)
                        {
                            e.Value = ApplicationSettings.Window.GetDecimalString((point as ObservationPoint).SD);
                        }
                    }
                    break;

                case PointProperties.TgtHt:
                    if (point.Type == PointType.Observation || point.Type == PointType.ReferenceObservation)
                    {
                        if (point is ObservationPoint)
                        {
                            e.Value = ApplicationSettings.Window.GetDecimalString((point as ObservationPoint).TargetHeight);
                        }
                    }
                    else if (point.Type == PointType.OccupiedStation || point.Type == PointType.ReferenceStation)
                    {
                        if (point is StationPoint)
                        {
                            e.Value = ApplicationSettings.Window.GetDecimalString((point as StationPoint).ObjectHeight);
                        }
                    }
                    break;

                case PointProperties.Label: // label
                    e.Value = point.PointLabel;
                    break;

                case PointProperties.Notes1: // notes 1
                    // Notes may be null or shorter than needed. The null-conditional comparison is
                    // false in both cases, so the cell stays blank instead of throwing.
                    if (point.Notes?.Length >= 1)
                    {
                        e.Value = point.Notes[0];
                    }
                    break;

                case PointProperties.Notes2: // notes 2
                    if (point.Notes?.Length >= 2)
                    {
                        e.Value = point.Notes[1];
                    }
                    break;

                case PointProperties.X: // easting
                    e.Value = ApplicationSettings.Window.GetDecimalString(point.X);
                    break;

                case PointProperties.Y: // northing 
                    e.Value = ApplicationSettings.Window.GetDecimalString(point.Y);
                    break;

                case PointProperties.Z: // depth / level
                    e.Value = ApplicationSettings.Window.GetDecimalString(point.Z);
                    break;

                case PointProperties.Chainage:
                    // The alignment columns fill only when an alignment is loaded and stay blank
                    // otherwise. Each column makes its own GetChainageAndOffset call for the same
                    // point.
                    if (Program.FileController.CurrentAlignment != null)
                    {
                        try
                        {
                            AlignmentVector5 result = new AlignmentVector5();
                            // A false return means the point could not be placed against the
                            // horizontal alignment. That case and any exception both show "?".
                            if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(point, ref result) == true)
                            {
                                // The chainage is the distance along the alignment of the point's
                                // projection.
                                e.Value = ApplicationSettings.Window.GetDecimalString(result.chainage);
                            }
                            else
                            {
                                e.Value = "?";
                            }
                        }
                        catch
                        {
                            e.Value = "?";
                        }
                    }
                    break;

                case PointProperties.Offset:
                    if (Program.FileController.CurrentAlignment != null)
                    {
                        try
                        {
                            AlignmentVector5 result = new AlignmentVector5();
                            if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(point, ref result) == true)
                            {
                                // Same projection as the chainage column; only the offset field of
                                // the result is shown.
                                e.Value = ApplicationSettings.Window.GetDecimalString(result.offset);
                            }
                            else
                            {
                                e.Value = "?";
                            }
                        }
                        catch
                        {
                            e.Value = "?";
                        }
                    }
                    break;

                case PointProperties.HzRadius:
                    if (Program.FileController.CurrentAlignment != null)
                    {
                        try
                        {
                            AlignmentVector5 result = new AlignmentVector5();
                            if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(point, ref result) == true)
                            {
                                // Shows the horizontal radius that the projection reports at the
                                // point's position.
                                e.Value = ApplicationSettings.Window.GetDecimalString(result.radius);
                            }
                            else
                            {
                                e.Value = "?";
                            }
                        }
                        catch
                        {
                            e.Value = "?";
                        }
                    }
                    break;

                case PointProperties.VertAlignLevel:
                    if (Program.FileController.CurrentAlignment != null)
                    {
                        try
                        {
                            AlignmentVector5 result = new AlignmentVector5();
                            // The design level needs a chainage, so the horizontal projection must
                            // succeed first.
                            if (Program.FileController.CurrentAlignment.Horizontal.GetChainageAndOffset(point, ref result) == true)
                            {
                                if (Program.FileController.CurrentAlignment.Vertical != null)
                                {
                                    // GradeLevel is looked up at the projected chainage. For
                                    // example, a point projecting to chainage 120.0 shows the
                                    // vertical alignment's level at 120.0, whatever the point's
                                    // own Z is.
                                    e.Value = ApplicationSettings.Window.GetDecimalString(Program.FileController.CurrentAlignment.Vertical.GradeLevel(result.chainage));
                                }
                                else
                                {
                                    e.Value = "?";
                                }
                            }
                            else
                            {
                                e.Value = "?";
                            }
                        }
                        catch
                        {
                            e.Value = "?";
                        }
                    }
                    break;

                case PointProperties.HzDistToBMPoint:
                    try
                    {
                        // A non-DTM background datasource leaves the cell blank. An invalid
                        // selection index throws and drops to the catch.
                        selectedItem = BackgroundModels[selectedBackgroundModel];
                        if (selectedItem.datasource is DTM)
                        {
                            DTM bgModel = new DTM();
                            bgModel = (selectedItem.datasource as DTM);
                            Point3D closestPoint = new Point3D();
                            closestPoint = bgModel.GetClosestPoint(point);
                            // Plan distance only: X and Y of the point against X and Y of the
                            // nearest background point, with Z ignored.
                            e.Value = ApplicationSettings.Window.GetDecimalString(Vector.FnDistance(closestPoint.X, closestPoint.Y, point.X, point.Y));
                        }
                    }
                    catch
                    {
                        // The catch writes "?" only when a value was already set before the
                        // failure. A failure before any assignment leaves the cell blank.
                        if (e.Value != null)
                        {
                            e.Value = "?";
                        }
                    }
                    break;

                case PointProperties.ThreeDDistToBMPoint:
                    try
                    {
                        selectedItem = BackgroundModels[selectedBackgroundModel];
                        if (selectedItem.datasource is DTM)
                        {
                            DTM bgModel = new DTM();
                            bgModel = (selectedItem.datasource as DTM);
                            Point3D closestPoint = new Point3D();
                            closestPoint = bgModel.GetClosestPoint(point);
                            // Unlike the column above, this distance includes the height
                            // difference to the same nearest background point.
                            e.Value = ApplicationSettings.Window.GetDecimalString(closestPoint.DistanceTo(point));
                        }
                    }
                    catch
                    {
                        if (e.Value != null)
                        {
                            e.Value = "?";
                        }
                    }

                    break;

                case PointProperties.HtDiffToBMPoint:
                    try
                    {
                        selectedItem = BackgroundModels[selectedBackgroundModel];
                        if (selectedItem.datasource is DTM)
                        {
                            DTM bgModel = new DTM();
                            bgModel = (selectedItem.datasource as DTM);
                            Point3D closestPoint = new Point3D();
                            closestPoint = bgModel.GetClosestPoint(point);
                            // Sign convention is point minus background. For example, a point at Z
                            // 12.5 whose nearest background point is at 12.0 shows 0.5, and a
                            // point below it shows a negative value.
                            e.Value = ApplicationSettings.Window.GetDecimalString(point.Z - closestPoint.Z);
                        }
                    }
                    catch
                    {
                        if (e.Value != null)
                        {
                            e.Value = "?";
                        }
                    }
                    break;

                case PointProperties.HtDiffBMModel:
                    try
                    {
                        selectedItem = BackgroundModels[selectedBackgroundModel];
                        if (selectedItem.datasource is DTM)
                        {
                            DTM bgModel = new DTM();
                            bgModel = (selectedItem.datasource as DTM);
                            // A background model with no triangles yields the raw number -999,
                            // unformatted, instead of "?".
                            if (bgModel.Triangles.Count == 0)
                            {
                                e.Value = -999;
                            }
                            else
                            {
                                // The level is interpolated from the background triangles at the
                                // point's X and Y. A result of -999 is treated as no level, so the
                                // cell shows "?".
                                double result = bgModel.CalcLevelFromTriangles(point.X, point.Y);
                                if (result == -999)
                                {
                                    e.Value = "?";
                                }
                                else
                                {
                                    // Point level minus the interpolated surface level. For
                                    // example, a point at 10.2 over a surface level of 10.0 shows
                                    // 0.2.
                                    e.Value = ApplicationSettings.Window.GetDecimalString((point.Z - result));
                                }
                            }
                        }
                    }
                    catch
                    {
                        if (e.Value != null)
                        {
                            e.Value = "?";
                        }
                    }
                    break;

                case PointProperties.BMModelLevel:
                    try
                    {
                        selectedItem = BackgroundModels[selectedBackgroundModel];
                        if (selectedItem.datasource is DTM)
                        {
                            DTM bgModel = new DTM();
                            bgModel = (selectedItem.datasource as DTM);
                            if (bgModel.Triangles.Count == 0)
                            {
                                e.Value = -999;
                            }
                            else
                            {
                                // Same surface interpolation as the column above, but the surface
                                // level itself is shown rather than a difference.
                                double result = bgModel.CalcLevelFromTriangles(point.X, point.Y);
                                if (result == -999)
                                {
                                    e.Value = "?";
                                }
                                else
                                {
                                    e.Value = ApplicationSettings.Window.GetDecimalString(result);
                                }
                            }
                        }
                    }
                    catch
                    {
                        if (e.Value != null)
                        {
                            e.Value = "?";
                        }
                    }
                    break;

                // Three columns share one nearest-point lookup, and the property then picks the X,
                // Y or Z of that background point.
                case PointProperties.EastBMPoint:
                case PointProperties.NorthBMPoint:
                case PointProperties.LevelBMPoint:
                    try
                    {
                        selectedItem = BackgroundModels[selectedBackgroundModel];
                        if (selectedItem.datasource is DTM)
                        {
                            DTM bgModel = new DTM();
                            bgModel = (selectedItem.datasource as DTM);
                            Point3D bgPoint = new Point3D();
                            bgPoint = bgModel.GetClosestPoint(point);

                            // A null nearest point, for example from a model with no points to
                            // search, shows "?".
                            if (bgPoint != null)
                            {
                                if (property == PointProperties.EastBMPoint)
                                {
                                    e.Value = ApplicationSettings.Window.GetDecimalString(bgPoint.X);
                                }
                                else if (property == PointProperties.NorthBMPoint)
                                {
                                    e.Value = ApplicationSettings.Window.GetDecimalString(bgPoint.Y);
                                }
                                else
                                {
                                    e.Value = ApplicationSettings.Window.GetDecimalString(bgPoint.Z);
                                }
                            }
                            else
                            {
                                e.Value = "?";
                            }
                        }
                    }
                    catch
                    {
                        if (e.Value != null)
                        {
                            e.Value = "?";
                        }
                    }
                    break;

                default:
                    break;

            }
        }

        /// <summary>
        /// Records the cell's displayed text and the text in its editor. CellEndEdit compares these
        /// two stored strings to decide whether the edit changed anything.
        /// </summary>
        private void dataGridPoints_CellLeave(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = dataGridPoints[e.ColumnIndex, e.RowIndex];
            dataGridPoints.FormattedText = cell.FormattedValue.ToString();
            dataGridPoints.EditedFormattedText = cell.EditedFormattedValue.ToString();
        }

        /// <summary>
        /// A right-click on a column header opens a menu listing every column, each ticked when
        /// visible. The menu is rebuilt on each click, so the ticks always reflect the current
        /// visibility.
        /// </summary>
        private void dataGridPoints_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) //ContextColumns
            {
                // show a list of available columns to show / hide
                ContextMenuStrip cms = new ContextMenuStrip();
                cms.Renderer = new BELMETOToolStripRenderer();
                for (int ic = 0; ic < dataGridPoints.Columns.Count; ic++)
                {
                    // Declared inside the loop, so each click handler keeps its own column and
                    // menu item rather than the last ones.
                    DataGridViewColumn col = dataGridPoints.Columns[ic];
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(col.HeaderText);
                    menuItem.Checked = col.Visible;
                    menuItem.Click += new EventHandler((s, args) =>
                    {
                        // Sets visibility to the opposite of the tick shown when the menu opened,
                        // which toggles the column.
                        col.Visible = !menuItem.Checked;
                        dataGridPoints.Refresh();
                    });
                    cms.Items.Add(menuItem);
                }
                cms.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Each editing control gets an empty context menu in place of its own. Right-clicking
        /// inside a cell being edited then offers no items.
        /// </summary>
        private void dataGridPoints_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.ContextMenuStrip = new ContextMenuStrip();
        }

        /// <summary>
        /// Builds the right-click menu for data cells: copy, paste, insert, delete, fill down and
        /// center on point. The action handlers are the grid helper methods and hold no logic of
        /// their own.
        /// </summary>
        private void dataGridPoints_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks report an index of -1, so the menu opens only for a right-click on an
            // actual cell.
            if (!(e.RowIndex >= 0 & e.ColumnIndex >= 0) || e.Button != MouseButtons.Right)
                return; // show the context menu (copy + paste) only on a row + cell, not the whole grid

            ContextMenuStrip cms = new ContextMenuStrip() { Renderer = new BELMETOToolStripRenderer() };
            ToolStripMenuItem sub = new ToolStripMenuItem(Program.Language["MB_COPY"]); // the sub menu button

            sub.Click += new EventHandler((s, args) => {
                // GetClipboardContent covers the grid's selected cells and returns null when
                // nothing is selected. In that case the clipboard is left as it was.
                DataObject dataObj = dataGridPoints.GetClipboardContent();
                if (dataObj != null)
                {
                    Clipboard.SetDataObject(dataObj);
                }
            });

            cms.Items.Add(sub);

            // The same variable is reused for each item. Every handler is attached before the next
            // assignment and does not read the variable, so each item keeps its own action.
            sub = new ToolStripMenuItem(Program.Language["MB_PASTE"]); // the sub menu button

            sub.Click += new EventHandler((s, args) =>
            {
                PasteDataIntoGrid();
            });

            cms.Items.Add(sub);

            cms.Items.Add(new ToolStripSeparator()); // separator

            sub = new ToolStripMenuItem(Program.Language["DS_0048"]) { }; // the sub menu button

            sub.Click += new EventHandler((s, args) => {
                InsertPointIntoGrid();
            });

            cms.Items.Add(sub);

            sub = new ToolStripMenuItem(Program.Language["DS_0049"]) { }; // the sub menu button

            sub.Click += new EventHandler((s, args) => {
                DeletePointsFromGrid();
            });

            cms.Items.Add(sub);

            sub = new ToolStripMenuItem(Program.Language["DS_0058"]) { }; // the sub menu button

            sub.Click += new EventHandler((s, args) => {
                FillDownOnGrid();
            });

            cms.Items.Add(sub);

            cms.Items.Add(new ToolStripSeparator()); // separator

            sub = new ToolStripMenuItem(Program.Language["DS_0059"]) { }; // the sub menu button

            sub.Click += new EventHandler((s, args) => {
                CenterOnGridPoint();
            });

            cms.Items.Add(sub);

            cms.Show(Cursor.Position);
        }
        #endregion

        #region ================== dataGridPoints

        /// <summary>
        /// Draws the row number into each row header, centred, using the configured text colour.
        /// The number is 1-based: the first row, index 0, shows "1".
        /// </summary>
        private void dataGridPoints_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            StringFormat RowHeaderCentring = new StringFormat();
            RowHeaderCentring.Alignment = StringAlignment.Center;
            RowHeaderCentring.LineAlignment = StringAlignment.Center;
            Rectangle HeaderBounds = new Rectangle(e.RowBounds.Left, e.RowBounds.Top,
                                                      dataGridPoints.RowHeadersWidth, e.RowBounds.Height);
            using (SolidBrush sb = new SolidBrush(PrileLin.Properties.Settings.Default.TextColor))
            { e.Graphics.DrawString((e.RowIndex + 1).ToString(), dataGridPoints.Font, sb, HeaderBounds, RowHeaderCentring); }
        }

        /// <summary>
        /// Only a single selected cell moves the point indicator. Multi-cell selections leave it
        /// where it is. Rows are read against SortedPoints here.
        /// </summary>
        private void dataGridPoints_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridPoints.SelectedCells.Count == 1)
            {
                try
                {
                    // The grid is in single-cell context here, so the lone selected cell's row
                    // identifies the point in SortedPoints.
                    int selectedRow = dataGridPoints.SelectedCells[0].RowIndex;
                    if (dtmScene.ForegroundModel != null && dtmScene.ForegroundModel.Points.Count > selectedRow)
                    {
                        var point = dtmScene.ForegroundModel.SortedPoints[selectedRow];
                        if (point != null && point.Type != PointType.FalsePoint)
                        {
                            // X and Y are shifted by the model's offset before narrowing to float.
                            // Z is passed unshifted, so the indicator sits at the point's height
                            // in the offset scene.
                            float[] pos = new float[3] { (float)(point.X - dtmScene.ForegroundModel.ModelOffset.X), (float)(point.Y - dtmScene.ForegroundModel.ModelOffset.Y), (float)point.Z };

                            dtmScene.LoadRenderItem(RenderItemType.PointIndicator, 1, pos);
                            dtmScene.DoRender();
                        }
                        else
                        {
                            // A blank FalsePoint row has no position, so the indicator is removed
                            // rather than left on the previously selected point.
                            dtmScene.UnloadRenderItem(RenderItemType.PointIndicator); // blank point
                            dtmScene.DoRender();
                        }
                    }
                }
                catch
                {
                    var sortedModel = dtmScene.ForegroundModel.Points.OrderBy(p => p.PointLabel);
                }
            }
        }

        /// <summary>
        /// Enter opens the current cell for editing instead of moving to the next row. Down on the
        /// last row grows the model so new points can be entered.
        /// </summary>
        private void dataGridPoints_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Enter)
            {
                if (!dataGridPoints.IsCurrentCellInEditMode) // if it's not in edit mode, start the edit!
                {
                    // Passing true selects the cell's existing text, so typing replaces it.
                    // Marking the key handled stops the grid's default Enter move.
                    dataGridPoints.BeginEdit(true);
                    e.Handled = true;
                }
            }

            // instead of the defualt arrow down key press event proccessing, handle row add/manipulation
            else if (e.KeyData == Keys.Down)
            {
                if (dtmScene.ForegroundModel == null)
                    return; // exit, no dtm to process


                if (dataGridPoints.CurrentCell != null)
                {
                    // store the current row+col indices to amend relative to a new row (row indices are not updated until after processing has finished
                    int intRow = dataGridPoints.CurrentCell.RowIndex;
                    int intCol = dataGridPoints.CurrentCell.ColumnIndex;

                    // if the current row is the last row in the grid, add a new blank line!
                    if (intRow >= dtmScene.ForegroundModel.Points.Count - 1)
                    {

                        // create a new blank line in the grid, add to the dtm collection
                        DTMPoint newPoint = new DTMPoint();
                        // The new row starts as a FalsePoint, so it shows blank, is excluded from
                        // the point indicator and is filled through the FalsePoint branch of
                        // CellEndEdit.
                        newPoint.Type = PointType.FalsePoint;
                        dtmScene.ForegroundModel.Points.Add(newPoint);
                        // In virtual mode the grid learns about the extra point only through
                        // RowCount, which must be set before the new row can become current.
                        dataGridPoints.RowCount = dtmScene.ForegroundModel.Points.Count;
                        dataGridPoints.Invalidate(); // redraws the filled color

                        // move down a row from the current cell
                        dataGridPoints.CurrentCell = dataGridPoints[intCol, intRow + 1];
                    }
                }
            }
        }

        /// <summary>
        /// Writes a finished edit into the model and rebuilds the affected parts of the DTM.
        /// Nothing happens unless the texts stored by CellLeave exist and differ, so leaving a cell
        /// without changing it costs no rebuild.
        /// </summary>
        private void dataGridPoints_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridPoints.FormattedText != null && dataGridPoints.EditedFormattedText != null)
            {
                DataGridViewCell cell = dataGridPoints[e.ColumnIndex, e.RowIndex];

                if (dataGridPoints.FormattedText != dataGridPoints.EditedFormattedText)
                {
                    List<PointFeatureCollection> pointFeatures = new List<PointFeatureCollection>();
                    List<LineFeatureCollection> lineFeatures = new List<LineFeatureCollection>();
                    List<TriangleSurface> surfaceFeatures = new List<TriangleSurface>();

                    PointProperties property;
                    if (dataGridPoints.Columns[e.ColumnIndex].Tag is PointProperties)
                    {
                        property = (PointProperties)dataGridPoints.Columns[e.ColumnIndex].Tag;
                    }
                    else
                    {
                        return;
                    }
                    bool levelDTM = false;
                    bool forceZoomExtents = false;

                    // This row is read from the unsorted Points list, and the same row index is
                    // passed to UpdatePointFromGrid.
                    var point = dtmScene.ForegroundModel.Points[e.RowIndex];
                    // Three paths follow: completing a blank point, renaming a point, and changing
                    // any other field. Each decides which features to gather and whether the
                    // bounds need updating.
                    if (point.Type == PointType.FalsePoint) // if false point, try to update from point id, else label, then other.. this is so the point doesn't animate about once a single value updated
                    {
                        if (dtmScene.ForegroundModel.UpdatePointFromGrid(e.RowIndex, dataGridPoints.EditedFormattedText, property))
                        {
                            // dtm features
                            point.GetPointFeatures(ref pointFeatures);
                            point.GetLineFeatures(ref lineFeatures);

                            // bounds calculation
                            if (dtmScene.ForegroundModel.Bounds.IsValid == false)
                            {
                                forceZoomExtents = true;
                            }

                            // Update reports whether the point widened the bounds. Only then is
                            // the model flagged to recompute them.
                            if (dtmScene.ForegroundModel.Bounds.Update(point))
                            {
                                dtmScene.ForegroundModel.UpdateBounds = true;
                            }

                            levelDTM = true;
                            dataGridPoints.Invalidate();
                        }
                    }
                    else if (property == PointProperties.Label) // dont update bounds or move point since it's just a name
                    {
                        // Features are collected before and after the rename into the same lists,
                        // so UpdateModel gets what the point reports under both its old and its
                        // new label. A rename does not touch the bounds.
                        point.GetPointFeatures(ref pointFeatures);
                        point.GetLineFeatures(ref lineFeatures);

                        if (dtmScene.ForegroundModel.UpdatePointFromGrid(e.RowIndex, dataGridPoints.EditedFormattedText, property))
                        {
                            point.GetPointFeatures(ref pointFeatures);
                            point.GetLineFeatures(ref lineFeatures);

                            levelDTM = true;
                            dataGridPoints.Invalidate();
                        }
                    }
                    else // trying to update x, y, z etc, grab triangles to rebuild
                    {
                        // Surfaces touching the point are taken before the change, at its old
                        // value, and again afterwards. The rebuild then covers triangles on both
                        // sides of a moved point.
                        point.GetSurfaces(ref surfaceFeatures);
                        if (dtmScene.ForegroundModel.UpdatePointFromGrid(e.RowIndex, dataGridPoints.EditedFormattedText, property))
                        {
                            // dtm features
                            point.GetPointFeatures(ref pointFeatures);
                            point.GetLineFeatures(ref lineFeatures);
                            point.GetSurfaces(ref surfaceFeatures);
                            levelDTM = true;

                            // bounds calculation
                            if (dtmScene.ForegroundModel.Bounds.Update(point))
                            {
                                dtmScene.ForegroundModel.UpdateBounds = true;
                            }

                            dataGridPoints.Invalidate();
                        }
                    }

                    // Set only when UpdatePointFromGrid accepted the text, so rejected input
                    // leaves the model and the display unchanged.
                    if (levelDTM)
                    {
                        // set up to update the dtm with new rebuilt triangles (recalculate)
                        dtmScene.ForegroundModel.UpdateModel(pointFeatures, lineFeatures, surfaceFeatures);

                        // render the new triangles to the screen to show updated dtm
                        dtmScene.DoRender();
                    }

                    // Runs after the render, so the view is framed on a model that already
                    // includes the new point.
                    if (forceZoomExtents)
                    {
                        ZoomExtents();
                    }
                }
            }
        }

        private void dataGridPoints_KeyUp(object sender, KeyEventArgs e)

        {
            if ((int)e.KeyData == ((int)Keys.I | (int)Keys.Control))
            {
                InsertPointIntoGrid();
            }

            else if ((int)e.KeyData == ((int)Keys.D | (int)Keys.Control))
            {
                DeletePointsFromGrid();
            }

            else if ((int)e.KeyData == ((int)Keys.V | (int)Keys.Control))
            {
                PasteDataIntoGrid();
            }
        }
        #endregion

        #endregion
    }
}
