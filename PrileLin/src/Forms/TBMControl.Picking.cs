/*
 * Lets the user pick survey points on the tunnel cross-section picture by relating screen pixels
 * to offset-elevation coordinates at the current head chainage. The mouse handler and
 * FindNearestPoint both read the head chainage from HeadCHLabel and the current alignment,
 * transform TunnelShape to that chainage, and use its bounds with Vector.CalcUnscaledCoords to
 * turn pixels into section coordinates. FindNearestPoint compares CommonPoints in that plane,
 * selects the matching SurveyData row in the grid and marks it on shapePic. ShowPoint marks a
 * point chosen by index the same way. Both markers are drawn straight over the cached Pic image,
 * so a later repaint of shapePic replaces them.
 */
using BELMETO;
using System;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using IniParser;
using IniParser.Model;
using PrileLin.Controls;
using BELMETO.Models;
using BELMETO.Maths;

namespace PrileLin.Forms
{
    public partial class TBMControl : Form
    {
        #region Cursor

        /// <summary>
        /// Converts the cursor position into section coordinates on each move, returning early when
        /// there is no shape, no alignment or the head chainage label is not numeric.
        /// </summary>
        private void shapePic_MouseMove(object sender, MouseEventArgs e)
        {
            if (TunnelShape == null) return;
            {
                double arbitraryScreenX = 0;
                double arbitraryScreenY = 0;

                var currentAlignment = Program.FileController.CurrentAlignment;
                if (currentAlignment == null) return;
                {
                    double currentChainage = 0;
                    if (!double.TryParse(HeadCHLabel.Text, out currentChainage)) return;
                    {
                        // A two-element circular shape is built from the scale radius, exactly as
                        // FindNearestPoint does.
                        BELMETO.Models.Shape arbitraryShape = new BELMETO.Models.Shape();
                        var radius = CalcScaleRadius();
                        arbitraryShape.Elements.Clear();
                        ShapeElement leftSection = new ShapeElement();
                        ShapeElement rightSection = new ShapeElement();

                        CreateCircularShapeElements(radius, ref leftSection, ref rightSection);

                        arbitraryShape.Elements.Add(leftSection);
                        arbitraryShape.Elements.Add(rightSection);

                        // Bounds are recomputed before the transform; the transformed shape's
                        // ShapeBounds then define the pixel-to-section mapping.
                        TunnelShape.CalcShapeBounds();
                        Shape transformedShape = TunnelShape.GetTansformedShape(currentAlignment, currentChainage);

                        // Inverse of CalcScaledCoords: the pixel under the cursor becomes an
                        // offset and elevation within the bounds, using the same 200 argument as
                        // the drawing calls so both mappings agree.
                        Vector.CalcUnscaledCoords(shapePic.Width, shapePic.Height, e.X, e.Y,transformedShape.ShapeBounds, ref arbitraryScreenX, ref arbitraryScreenY, 200);
                    }
                }
            }
        }
        #endregion

        #region Tools

        /// <summary>
        /// Returns the SurveyData.Points index of the common point closest to a screen position, or
        /// -1 when the shape, alignment or head chainage is missing or no survey point carries the
        /// nearest id. As side effects it selects that grid row and marks the point on shapePic.
        /// </summary>
        private int FindNearestPoint(int screenX, int screenY)
        {
            if (TunnelShape == null) return -1;
            {
                double arbitraryScreenX = 0;
                double arbitraryScreenY = 0;

                var currentAlignment = Program.FileController.CurrentAlignment;
                if (currentAlignment == null) return -1;
                {
                    double currentChainage = 0;
                    if (!double.TryParse(HeadCHLabel.Text, out currentChainage)) return -1;
                    {
                        BELMETO.Models.Shape arbitraryShape = new BELMETO.Models.Shape();
                        var radius = CalcScaleRadius();
                        arbitraryShape.Elements.Clear();
                        ShapeElement leftSection = new ShapeElement();
                        ShapeElement rightSection = new ShapeElement();

                        CreateCircularShapeElements(radius, ref leftSection, ref rightSection);

                        arbitraryShape.Elements.Add(leftSection);
                        arbitraryShape.Elements.Add(rightSection);

                        TunnelShape.CalcShapeBounds();
                        Shape transformedShape = TunnelShape.GetTansformedShape(currentAlignment, currentChainage);

                        // From here arbitraryScreenX and arbitraryScreenY hold the cursor as
                        // offset and elevation, not pixels.
                        Vector.CalcUnscaledCoords(shapePic.Width, shapePic.Height, screenX, screenY, transformedShape.ShapeBounds, ref arbitraryScreenX, ref arbitraryScreenY, 200);


                        currentAlignment.Horizontal.CoordsAtChAndOffset(currentChainage, arbitraryScreenX);


                        double nearestOffset = double.PositiveInfinity;
                        int nearestPointidx = -1;
                        int visualIdx = -1;
                        double nearestLocX = 0; double nearestLocZ = 0;
                        string nearestPointId = "";
                        // Each common point is projected onto the horizontal alignment from its
                        // plan coordinates, so it lies in the same offset-elevation plane as the
                        // cursor.
                        foreach (var el in CommonPoints)
                        {
                            visualIdx++;

                            AlignmentVector5 nearestCoords = new AlignmentVector5();
                            currentAlignment.Horizontal.GetChainageAndOffset(el.ArbitraryX, el.ArbitraryY, ref nearestCoords);
                            double currentOffset = 0;
                            // The machine centre offset only feeds the mirroring below; it stays 0
                            // when the list is empty or no machine matches.
                            if (machineList.Items.Count > 0)
                            {
                                var currentMachine = MachineSet?.GetCurrentMachine(machineList.Text);
                                currentOffset = (currentMachine?.CentreOffsetX) ?? 0;

                            }
                            double rear = 0; double head = 0;
                            // When the rear chainage label exceeds the head chainage label, the
                            // offset is mirrored about the machine centre: offset 1.5 with centre
                            // 0.2 becomes -1.5 + 0.4 = -1.1, still 1.3 from the centre.
                            if (double.TryParse(RearChLabel.Text, out rear) && double.TryParse(HeadCHLabel.Text, out head) && rear > head)
                            {
                                nearestCoords.offset = -nearestCoords.offset + currentOffset * 2;
                            }


                            var thisDistance = Vector.FnDistance(nearestCoords.offset, el.ArbitraryZ, arbitraryScreenX, arbitraryScreenY);
                            // Because the test is <=, the later point in CommonPoints wins when
                            // distances are equal.
                            if (thisDistance <= nearestOffset)
                            {
                                nearestOffset = thisDistance;
                                nearestLocX = nearestCoords.offset;
                                nearestLocZ = el.ArbitraryZ;
                                nearestPointId = el.PointID;

                            }

                        }

                        // The match is by PointID, and the resulting SurveyData index is used
                        // directly as a grid row index below.
                        visualIdx = -1;
                        foreach (var el in SurveyData.Points)
                        {
                            visualIdx++;
                            if (el.PointID == nearestPointId)
                            {
                                nearestPointidx = visualIdx;
                                break;
                            }
                        }



                        grid.MultiSelect = false;
                        // The range check guards against a grid with fewer rows than points;
                        // scrolling brings the chosen row to the top.
                        if (nearestPointidx > -1 && nearestPointidx < grid.Rows.Count)
                        {
                            grid.Rows[nearestPointidx].Selected = true;
                            grid.FirstDisplayedScrollingRowIndex = nearestPointidx;
                        }


                        if (Pic != null)
                        {
                            if ((nearestPointidx > -1) & (nearestPointidx < SurveyData.Points.Count))
                            {

                                Pen lp = new Pen(Color.Black);


                                // Converts the nearest point back to pixels; subtracting 5 centres
                                // the 10x10 marker on it.
                                Vector.CalcScaledCoords(shapePic.Width, shapePic.Height, nearestLocX, nearestLocZ, transformedShape.ShapeBounds, ref arbitraryScreenX, ref arbitraryScreenY, 200);
                                Rectangle obj = new Rectangle(new Point((int)arbitraryScreenX - 5, (int)arbitraryScreenY - 5), new Size(10, 10));


                                // Drawing through CreateGraphics is not retained: clearing and
                                // redrawing Pic first erases any earlier marker, and the next
                                // repaint of shapePic removes this one.
                                Graphics g = shapePic.CreateGraphics();
                                g.Clear(Color.White);
                                g.DrawImage(Pic, new PointF(0, 0));
                                g.DrawRectangle(lp, obj);
                                g.Dispose();
                            }

                        }


                        return nearestPointidx;
                    }

                }
            }
        }

        /// <summary>
        /// Marks the survey point at idx like FindNearestPoint does, but projects its own X and Y.
        /// Nothing is drawn when idx is out of range, Pic or the alignment is missing, or the head
        /// chainage does not parse.
        /// </summary>
        private void ShowPoint(int idx)
        {
            var currentAlignment = Program.FileController.CurrentAlignment;
            if ((Pic != null) && (idx > -1) && (idx < SurveyData.Points.Count) && (currentAlignment != null))
            {
                double head = 0;
                if (!double.TryParse(HeadCHLabel.Text, out head)) return;
                Shape transformedShape = TunnelShape.GetTansformedShape(currentAlignment, head);

                DTMPoint p = SurveyData.Points.ElementAt(idx);
                AlignmentVector5 coords = new AlignmentVector5();
                // The marker is drawn only when GetChainageAndOffset reports success.
                if(currentAlignment.Horizontal.GetChainageAndOffset(new Point2D(p.X,p.Y),ref coords))
                {
                    double currentOffset = 0;
                    if (machineList.Items.Count > 0)
                    {
                        var currentMachine = MachineSet?.GetCurrentMachine(machineList.Text);
                        currentOffset = (currentMachine?.CentreOffsetX) ?? 0;

                    }
                    double rear = 0;double head1 = 0;
                    // Same mirroring rule as FindNearestPoint, so the marker lands where that
                    // method would place the point.
                    if (double.TryParse(RearChLabel.Text, out rear) && double.TryParse(HeadCHLabel.Text, out head1) && rear > head1)
                    {
                        coords.offset = -coords.offset + currentOffset * 2;
                    }
                    Pen lp = new Pen(Color.Black);
                    double x = 0; double y = 0;
                    Vector.CalcScaledCoords(shapePic.Width, shapePic.Height, coords.offset, p.Z, transformedShape.ShapeBounds, ref x, ref y, 200);
                    Rectangle obj = new Rectangle(new Point((int)x - 5, (int)y - 5), new Size(10, 10));
                    Graphics g = shapePic.CreateGraphics();
                    g.Clear(Color.White);
                    g.DrawImage(Pic, new PointF(0, 0));
                    g.DrawRectangle(lp, obj);
                    g.Dispose();
                }
                
                
            }
        }

        #endregion Tools

        #region ResizingWindow

        private void shapePic_Resize(object sender, EventArgs e)
        {
        }

        #endregion ResizingWindow

        #region Options

        /// <summary>
        /// Invalidating shapePic queues a repaint so the section is redrawn with the changed
        /// option.
        /// </summary>
        private void ReverseCheck_CheckedChanged(object sender, EventArgs e)
        {
            shapePic.Invalidate();
        }

        #endregion Options

        /// <summary>
        /// Designer components are released only on explicit disposal; when disposing is false,
        /// managed objects are left alone before the base Form cleans up.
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
