/*
 * Paints a one-page TBM check sheet into shapePic from values already shown in the form's labels,
 * then copies the finished image to the clipboard. The paint handler projects each common survey
 * point onto the current alignment as an (offset, level) pair and draws the header, logos and
 * alignment details. It then draws a circular design ring and the tunnel shape with that point
 * cloud, followed by front and rear readings, roll, pitch and yaw icons and a centreline box. The
 * helpers below supply the ring radius, the machine outline vectors and the head chainage. The
 * survey-list handlers change the selected survey, and that selection change loads the survey data
 * through MatchData. Most numbers come from double.Parse on label text, so those labels must hold
 * numbers before a repaint reaches them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using BELMETO.Maths;
using System.Xml.Serialization;
using PrileLin.Controls;
using BELMETO.Models;

namespace PrileLin.Forms
{
    public partial class TBMControl : Form
    {
        /// <summary>
        /// Nothing is drawn unless CommonPoints has entries. Every label read with double.Parse
        /// below must hold a number, or the handler throws partway through painting.
        /// </summary>
        private void shapePic_Paint(object sender, PaintEventArgs e)
        {
            // create the output from the present values in
            // the UI and the values calculated

            double drawingDiag = Math.Sqrt(shapePic.Width * shapePic.Width + shapePic.Height * shapePic.Height);

            // Font sizes follow the picture diagonal. For example, an 800x600 picture has a
            // diagonal of 1000, which gives bold sizes 14, 12, 10 and 8 after truncation to int.
            Font ft1 = new Font("Arial", (int)(drawingDiag / 70), FontStyle.Bold);
            Font ft2 = new Font("Arial", (int)(drawingDiag / 80), FontStyle.Bold);
            Font ft3 = new Font("Arial", (int)(drawingDiag / 100), FontStyle.Bold);
            Font ft4 = new Font("Arial", (int)(drawingDiag / 120), FontStyle.Bold);

            // retirieve the gauge of the railwy tracks from the box repesentingthe current set machine
            double gauge = 4.38;
            // When machines are listed, gauge is replaced by the selected machine's TBMLength, or
            // by 0 if none is found. Gauge is the length that level and offset differences are
            // divided by to give mm/m further down.
            string currentMachineID = "";
            double machineGauge = 0;
            if (machineList.Items.Count > 0)
            {
                currentMachineID = machineList.Text;
                // MachineSet and the machine lookup are both null-checked here, so a missing
                // machine leaves gauge and machineGauge at 0.
                gauge = MachineSet?.GetCurrentMachine(currentMachineID)?.TBMLength ?? 0;
                // machineGauge holds the machine's CentreOffsetX and is used only to shift
                // mirrored offsets in the projection loop.
                machineGauge = MachineSet?.GetCurrentMachine(currentMachineID)?.CentreOffsetX ?? 0;
            }

            // get chainage from headchlabel


            if (CommonPoints != null && CommonPoints.Count > 0)
            {


                double scale = 50;//default scale value
                double.TryParse(scaleBox.Text, out scale);
                List<Point2D> cloudSubset = new List<Point2D>();
                // The head chainage is the section position for the alignment details, the
                // transformed shapes and the design level below.
                double chainage = double.Parse(HeadCHLabel.Text);

                ChainageLabel.Text = "Alignment details @ CH: " + chainage.ToString("0.000");

                double algLevel = 0;
                // A fresh Alignment stands in when no alignment is loaded, so the projection loop
                // still has an object to call Horizontal on.
                Alignment alg = new Alignment();

                if (Program.FileController.CurrentAlignment != null)
                {
                    alg = Program.FileController.CurrentAlignment;

                    double VertGrade = 0;
                    
                    
                    // GradeLevel returns the design level at the head chainage and passes the
                    // grade out through VertGrade. The grade label set here is parsed again for
                    // the vertical tendency.
                    algLevel = alg.Vertical.GradeLevel(chainage, out VertGrade);

                    AlgLevelLabel.Text = algLevel.ToString("0.000");
                    AlgCantLabel.Text = alg.GetCantAtChainage(chainage).ToString("0.000");
                    vertGradeLabel.Text = VertGrade.ToString("0.000");
                }



                // Each common point is reduced to a cross-section point: X is its horizontal
                // offset from the alignment and Y is its own Z.
                foreach (var data in CommonPoints)
                {
                    AlignmentVector5 av5 = new AlignmentVector5();
                    alg.Horizontal.GetChainageAndOffset(data.ArbitraryX, data.ArbitraryY, ref av5);

                    Point2D offsetZ = new Point2D();

                    double tunnelCH=0;
                    double Ch=0;

                    // need to reverse the sign if the offsetcentre offset is >0 ahd the chainages 
                    // are opposite to normal
                    if (double.TryParse(RearChLabel.Text, out tunnelCH) && double.TryParse(HeadCHLabel.Text, out Ch) && tunnelCH > Ch)
                    {
                        // When the rear chainage is larger than the head chainage, the offset is
                        // mirrored and moved by twice the centre offset. For example, offset 0.30
                        // with machineGauge 0.10 gives -0.30 + 0.20 = -0.10.
                        av5.offset = -av5.offset + (machineGauge*2);
                    }
                    offsetZ.X = av5.offset;
                    offsetZ.Y = data.ArbitraryZ;

                    cloudSubset.Add(offsetZ);
                }

                // draw in the tunnel shape points as collected
                
                SolidBrush blackBrush = new SolidBrush(Color.Black);
                Pen blackPen = new Pen(blackBrush, 2);

                // The frame is inset 4 px. The horizontal line at DRAWING_TOP closes the header
                // band, and the vertical line splits the header at half width.
                e.Graphics.DrawRectangle(blackPen, 4, 4, shapePic.Width - 4 - 2, shapePic.Height - 4 - 2);
                e.Graphics.DrawLine(blackPen, 4, DRAWING_TOP, shapePic.Width - 4, DRAWING_TOP);
                e.Graphics.DrawLine(blackPen, (shapePic.Width - 4) / 2, DRAWING_TOP, (shapePic.Width - 4) / 2, 4);

                // A separate copy of ft2 is made for the two titles and disposed straight after,
                // leaving ft2 itself for the FRONT and REAR captions.
                Font smallFont = new Font(ft2, ft2.Style);

                e.Graphics.DrawString("Survey Systems", smallFont, blackBrush, new Point(76, 6));
                e.Graphics.DrawString("TBM Check", smallFont, blackBrush, new Point(76, 36));

                smallFont.Dispose();


                // has a sepcific company logo been added?  If so use it
                if (companyLogoPath != "" && File.Exists(companyLogoPath))
                {
                    // The logo is scaled to 60 px high with its aspect ratio kept and
                    // right-aligned 4 px from the edge. For example, a 300x100 bitmap is drawn 180
                    // px wide. Both branches compute the same width.
                    Bitmap cbitmap = new Bitmap(companyLogoPath);

                    if (cbitmap != null)
                    {
                        int height = 60;
                        int width = 0;
                        if (cbitmap.Width > cbitmap.Height)
                        {
                            // existing width / existing height = output width / output height
                            // output width = ouputheight * existing width / existing height
                            width = cbitmap.Width * height / cbitmap.Height;
                            e.Graphics.DrawImage(cbitmap, shapePic.Width - width - 4, 6, width, height);
                        }
                        else
                        {
                            width = cbitmap.Width * height / cbitmap.Height;
                            e.Graphics.DrawImage(cbitmap, shapePic.Width - width - 4, 6, width, height);
                        }

                        // add the company Heading if required
                        if (companyHead != "")
                        {
                            // The heading is measured so that its right edge meets the left edge
                            // of the logo, using the width computed above.
                            smallFont = new Font(ft4, ft4.Style);
                            SizeF size = e.Graphics.MeasureString(companyHead, smallFont);
                            e.Graphics.DrawString(companyHead, smallFont, blackBrush, new Point(shapePic.Width - (int)(size.Width) - width - 4, 18));
                            smallFont.Dispose();
                        }

                        cbitmap.Dispose();

                    }
                }

                // A copy of the embedded logo resource is drawn 60x60 at the top left and disposed
                // once drawn.
                Bitmap loadBitmap = new Bitmap(PrileLin.Properties.Resources.BELMETOLogotransparent);
                e.Graphics.DrawImage(loadBitmap, 16, 6, 60, 60);
                loadBitmap.Dispose();

                smallFont = new Font(ft4, ft4.Style);
                // Without a project the contract name is empty.
                string[] workingDir = (ApplicationSettings.Window.ProjectPath ?? "").Split(Path.DirectorySeparatorChar);
                // The date text is measured once, and both the date and source-file lines start at
                // that same x, so they align on the left.
                SizeF textSize = e.Graphics.MeasureString("Calculation  Date: " + SurveyList.Text, smallFont);

                e.Graphics.DrawString("Calculation  Date: " + SurveyList.Text, smallFont, blackBrush, new Point(shapePic.Width - (int)(textSize.Width), 88));
                e.Graphics.DrawString("Source File: " + fileLabel.Text, smallFont, blackBrush, new Point(shapePic.Width - (int)(textSize.Width), 108));

                textSize = e.Graphics.MeasureString("Contract: " + workingDir.Last(), smallFont);
                // textPos records the leftmost x of the contract text counted back from 292 px.
                // The alignment-name check below lowers it when that text is wider.
                float textPos = shapePic.Width - (292 + (int)textSize.Width);
             
                // Without a loaded alignment, painting stops after the header. The shapes, the
                // indicators and the clipboard copy are not produced.
                if (Program.FileController.CurrentAlignment == null)
                {
                    return; ;
                }

                textSize = textSize = e.Graphics.MeasureString("Alignment: " + Program.FileController.CurrentAlignment.StringName, smallFont);
                e.Graphics.DrawString("Alignment: " + Program.FileController.CurrentAlignment.StringName, smallFont, blackBrush, new Point(292, 36));
                if ((shapePic.Width - (293 + (int)textSize.Width)) < textPos)
                {
                    textPos = shapePic.Width - (293 + (int)textSize.Width);
                }

                smallFont.Dispose();


                // create the shape along teh alignment
                BELMETO.Models.Shape newshape1 = falseShape.GetTansformedShape(alg, chainage);
                double scaleRadius = CalcScaleRadius();

                // adjust forteh the TBM cutter size

                newshape1.Elements.Clear();
                ShapeElement InnerShapeElement = new ShapeElement();
                ShapeElement OuterShapeElement = new ShapeElement();

                // The two elements run between the bottom and top points in opposite directions,
                // both centred on X 0. They are raised by the selected machine's CentreOffsetY.
                CreateCircularShapeElements(scaleRadius, ref InnerShapeElement, ref OuterShapeElement);

                newshape1.Elements.Add(InnerShapeElement);
                newshape1.Elements.Add(OuterShapeElement);



                MachineGraphics mGraphics = CalcMachineGraphics(scaleRadius*0.5);
                // The machine graphics are stored on the form as MainTBM as well as being passed
                // to DrawShape.
                this.MainTBM = mGraphics;

                // The design ring is drawn with the machine graphics. The tunnel shape at the same
                // chainage is then drawn with the projected point cloud.
                newshape1.DrawShape(e, shapePic, -1, false, false, null, null, mGraphics, 0, 0, 250, true);
                TunnelShape.GetTansformedShape(alg, chainage).DrawShape(e, shapePic, -1, false, false, cloudSubset, null, null, 0, 0, 200, false);

                smallFont = new Font(ft3, ft3.Style);
                float lhs = 10;
                float col2 = 150;
                // draw/label the face points
                e.Graphics.DrawString("FRONT", ft2, blackBrush, new PointF(lhs, 116));
                // The front readings sit at fixed distances from the top. The rear readings
                // further down are placed relative to the picture height, so they follow the
                // bottom edge.
                e.Graphics.DrawString("CH: " + HeadCHLabel.Text, smallFont, blackBrush, new PointF(col2, 88));
                e.Graphics.DrawString("TCH: " + HeadTunnelCHLabel.Text, smallFont, blackBrush, new PointF(col2, 118));
                e.Graphics.DrawString("Alt: " + HeadLevelLabel.Text, smallFont, blackBrush, new PointF(col2, 148));

                //draw in the tunnel viewport parallel to the viewable cloud
                e.Graphics.DrawLine(blackPen, 4, 185, shapePic.Width - 4, 185);

                // draw/label the rear points
                e.Graphics.DrawString("REAR", ft2, blackBrush, new PointF(lhs, shapePic.Height - 93));
                e.Graphics.DrawString("CH: " + RearChLabel.Text, smallFont, blackBrush, new PointF(col2, shapePic.Height - 120));
                e.Graphics.DrawString("TCH: " + RearTunnelChainageLabel.Text, smallFont, blackBrush, new PointF(col2, shapePic.Height - 90));
                e.Graphics.DrawString("Alt: " + RearLevelLabel.Text, smallFont, blackBrush, new PointF(col2, shapePic.Height - 60));


                e.Graphics.DrawLine(blackPen, 4, shapePic.Height - DRAWING_TOP - 85, shapePic.Width - 4, shapePic.Height - DRAWING_TOP - 85);

                ft2.Dispose();
                

                // create info for diecting TBM adjsutment
                // rollL in this case refers to reading up the tunnel to allow for 
                // clear understanding in the gradient sense
                int toplimit = (shapePic.Height - DRAWING_TOP);
                // The roll icon follows the sign of ResultPhi: zero or a positive value picks the
                // clockwise image.
                double ResultPhi = ThisTransformation.ResultPhi();

                e.Graphics.DrawString("Roll: " + RollResultLabel.Text, smallFont, blackBrush, new PointF(120, (int)(toplimit * 0.43) + 24));
                Bitmap rollImage = null;

                 if (ResultPhi >= 0)
                {
                    rollImage = new Bitmap(PrileLin.Properties.Resources.TBMRollCW);
                }
                
                else
                {
                    rollImage = new Bitmap(PrileLin.Properties.Resources.TBMRollACW);
                }

                

                // All indicator icons are square, one seventeenth of the diagonal; a 1000 px
                // diagonal gives 58 px.
                e.Graphics.DrawImage(rollImage, 16, (int)(toplimit * 0.4), (int)drawingDiag / 17, (int)drawingDiag / 17);
                rollImage.Dispose();
                
                
                double headlevel = 0;
                double rearlevel = 0;

                // get the veticle grade of te various points because we need to take it into account when tracking behind the curve

                if (double.TryParse(HeadCHLabel.Text, out headlevel))
                {
                    alg.Vertical.GradeLevel(headlevel);

                    if (double.TryParse(RearChLabel.Text, out rearlevel))
                    {
                        alg.Vertical.GradeLevel(rearlevel);
                    }
                }
                
                // Only the level-difference term is divided by gauge, and both terms are absolute
                // values. For example, grade 0.002 gives 2, while rear 10.050 and head 10.000 with
                // gauge 10 give 50/10 = 5, so dvalue = 2 - 5 = -3.0 and the clockwise pitch image
                // is shown.
                double dvalue = Math.Abs(double.Parse(vertGradeLabel.Text) * 1000) - Math.Abs((double.Parse(RearLevelLabel.Text) - double.Parse(HeadLevelLabel.Text)) * 1000) / gauge;


                e.Graphics.DrawString("Tendency To Alignment: ", smallFont, blackBrush, new PointF(16, (int)(toplimit * 0.48) + 20));
                e.Graphics.DrawString("Vert: " + dvalue.ToString("0.0") + "mm/m", smallFont, blackBrush, new PointF(120, (int)(toplimit * 0.53) + 56));

                rollImage = null;
                // A dvalue of zero or above picks the anticlockwise pitch image.
                if (dvalue >= 0)
                {
                    rollImage =  PrileLin.Properties.Resources.TBMPitchACW;
                }
                else
                {
                    rollImage = PrileLin.Properties.Resources.TBMPitchCW;
                }
                e.Graphics.DrawImage(rollImage, 16, (int)(toplimit * 0.52) + 16, (int)drawingDiag / 17, (int)drawingDiag / 17);
                rollImage.Dispose();

                // dyaw is the difference between the front and rear horizontal deviations per unit
                // of gauge, in mm/m. For example, front 0.020, rear -0.010 and gauge 10 give 0.03
                // / 10 * 1000 = 3.0, which picks the clockwise yaw image.
                double dyaw = (double.Parse(FrontHzLabel.Text) - double.Parse(RearHzLabel.Text)) / gauge * 1000;
                e.Graphics.DrawString("Hz: " + dyaw.ToString("0.0") + " mm/m", smallFont, blackBrush, new PointF(120, (int)(toplimit * 0.66) + 34));

                rollImage = null;
                if (dyaw >= 0)
                {
                    rollImage =  PrileLin.Properties.Resources.TBMYawCW;
                }
                else
                {
                    rollImage = PrileLin.Properties.Resources.TBMYawACW;
                }
                e.Graphics.DrawImage(rollImage, 16, (int)(toplimit * 0.66), (int)drawingDiag / 17, (int)drawingDiag / 17);
                rollImage.Dispose();


                // show the actual deviatiatons atthe time of sampling, rather than the theoretical deviation from the alignment
                e.Graphics.DrawString("Vert Deviation: " + RearVertLabel.Text, smallFont, blackBrush, new PointF(shapePic.Width / 2, shapePic.Height - 155 + 24));
                e.Graphics.DrawString("Hz Deviation: " + RearHzLabel.Text, smallFont, blackBrush, new PointF(shapePic.Width / 2, shapePic.Height - 95 + 24));

                e.Graphics.DrawString("Hz Deviation: " + FrontHzLabel.Text, smallFont, blackBrush, new PointF(shapePic.Width / 2, 142));
                e.Graphics.DrawString("Vert Deviation: " + FrontVertLabel.Text, smallFont, blackBrush, new PointF(shapePic.Width / 2, 102));

                bool ReverseArrows = ReverseCheck.Checked;

                Bitmap RearArrow = null;
                Bitmap FrontArrow = null;
                Bitmap UpArrow = null;
                Bitmap DownArrow = null;

                // The check box swaps which direction image is assigned to each of the four arrow
                // variables.
                if (ReverseArrows)
                {
                    RearArrow = new Bitmap(PrileLin.Properties.Resources.TBMDown);
                    FrontArrow = new Bitmap(PrileLin.Properties.Resources.TBMUp);
                    UpArrow = new Bitmap(PrileLin.Properties.Resources.TBMRight);
                    DownArrow = new Bitmap(PrileLin.Properties.Resources.TBMLeft);
                }
                else
                {
                    FrontArrow = new Bitmap(PrileLin.Properties.Resources.TBMDown);
                    RearArrow = new Bitmap(PrileLin.Properties.Resources.TBMUp);
                    DownArrow = new Bitmap(PrileLin.Properties.Resources.TBMRight);
                    UpArrow = new Bitmap(PrileLin.Properties.Resources.TBMLeft);
                }

                // The centreline box fills the right quarter of the picture. For a width of 800
                // the columns are at 600 and 700, and the dashed Hz and Vert guides are at 650 and
                // 750. Its header strip spans topline-20 to topline.
                int topline = 233;
                // draw in the centreline box
                
                int rightBox1 = shapePic.Width - (shapePic.Width / 4);

                int rightBox = shapePic.Width - (shapePic.Width / 8);
                int rightBoxWidth = shapePic.Width - rightBox;
                
                int labelOffset = (rightBox1 + rightBox) / 2;

                int centreOffset = rightBox + rightBoxWidth / 2;
                e.Graphics.DrawLine(blackPen, shapePic.Width - (shapePic.Width / 4), 185, shapePic.Width - (shapePic.Width / 4), shapePic.Height - DRAWING_TOP - 85);

                e.Graphics.DrawLine(blackPen, shapePic.Width - (shapePic.Width / 8), topline - 20, shapePic.Width - (shapePic.Width / 8), shapePic.Height - DRAWING_TOP - 85);

                e.Graphics.DrawLine(blackPen, shapePic.Width - (shapePic.Width / 4), topline, shapePic.Width - 4, topline);
                e.Graphics.DrawLine(blackPen, shapePic.Width - (shapePic.Width / 4), topline - 20, shapePic.Width - 4, topline - 20);


                Pen dashPen = new Pen(Color.Black);
                dashPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                e.Graphics.DrawLine(dashPen, labelOffset, topline, labelOffset, shapePic.Height - DRAWING_TOP - 85);
                e.Graphics.DrawLine(dashPen, centreOffset, topline, centreOffset, shapePic.Height - DRAWING_TOP - 85);

                Font tiny = new Font(ft4, ft4.Style);
                e.Graphics.DrawString("Hz", tiny, blackBrush, (float)labelOffset - 10, (float)topline - 20);
                e.Graphics.DrawString("Vert", tiny, blackBrush, (float)centreOffset - 20, (float)topline - 20);

                // The caption's x is averaged with integer division before the 40 px shift.
                e.Graphics.DrawString("TBM Path", tiny, blackBrush, (float)((labelOffset + centreOffset) / 2 - 40), topline - 40);

                dashPen.Dispose();

                try
                {
                    // Any exception from disposing the fonts is swallowed, so the rest of the
                    // cleanup and the clipboard copy still run.
                    ft1.Dispose();
                    ft2.Dispose();
                    ft3.Dispose();
                    ft4.Dispose();
                }
                catch
                {
                    // complete, ignore and carry on;
                }
                FrontArrow.Dispose();
                RearArrow.Dispose();
                DownArrow.Dispose();
                UpArrow.Dispose();

                blackBrush.Dispose();
                blackPen.Dispose();
                tiny.Dispose();

                // Each full repaint replaces Pic and puts that image on the clipboard.
                Pic = GetImage();
                Clipboard.SetImage(Pic);
            }
        }

        /// <summary>
        /// The radius is the largest of a 0.049 floor and the absolute front and rear deviations,
        /// stepped by 0.05 through RoundUpToNearest. For example, deviations 0.02, -0.12, 0.03 and
        /// 0.01 give a maximum of 0.12 before rounding.
        /// </summary>
        private double CalcScaleRadius()
        {
            double result = 0;


            // ignore gauge becase its a legacy cutting only vertical and horizontal,
            // its impossible logically to visualise anyway
            double[] dvals = { 0.049f, Math.Abs(double.Parse(FrontHzLabel.Text)), Math.Abs(double.Parse(RearHzLabel.Text)), Math.Abs(double.Parse(FrontVertLabel.Text)), Math.Abs(double.Parse(RearVertLabel.Text)) };

            // The bound 5 matches the five entries in dvals.
            for (int i = 0; i < 5; i++)
            {
                if (dvals[i] > result)
                {
                    result = dvals[i];
                }
            }

            // round up to nearest 5cm

            result = BELMETO.Maths.Vector.RoundUpToNearest(result, 0.05);

            return result;
        }

        /// <summary>
        /// With zero cant the offset passes through as (0, yOffset). Otherwise the cant becomes an
        /// angle and the point is rotated and raised by half the cant. For example, cant 0.1507
        /// gives asin(0.1) ≈ 0.1002 rad, so yOffset 2 gives X ≈ 0.201 and Y ≈ 1.990 + 0.075 =
        /// 2.065.
        /// </summary>
        private Point2D TunnelOffset(Alignment alg,double ch, double yOffset)
        {
            double cant= alg.GetCantAtChainage(ch);

            if (cant!=0)
            {
                Point2D offsetOffset = new Point2D(0, 0);

                double angle = CantToAngle(cant, 1.507);


                offsetOffset.X = Math.Tan(angle)*yOffset;          
                offsetOffset.Y = Math.Cos(angle) * yOffset + Math.Abs(cant/2);
                

                return offsetOffset;
            }

            return new Point2D(0,yOffset);
        }

        // method to convert cant at gauge to an angle
        
        private double CantToAngle (double Cant, double Gauge = 1.507)
        {
            // Math.Asin returns NaN when the absolute cant exceeds Gauge, and that NaN then flows
            // into any offset built from it.
            return Math.Asin(Cant / Gauge);
        }

        /// <summary>
        /// Returns null when no alignment is loaded or MachineSet holds no coordinate sets.
        /// Otherwise the front and rear points come from the deviation labels, lifted by the
        /// machine's CentreOffsetY.
        /// </summary>
        private MachineGraphics CalcMachineGraphics(double machineSize)
        {
            Alignment alg = null;

            machineSize = 0.05;

            if (Program.FileController.CurrentAlignment != null)
            {
                alg = Program.FileController.CurrentAlignment;
                
            }

            if (alg == null)
            {
                return null;
            }


            // correct for the fact teh survey and dtm is taken in the plane of the shield
            // but all attitude adjustments are given level to the track - ignoring 
            // digging geometry etc

            if (alg != null && double.Parse(HeadCHLabel.Text)!=0)
            {
                double chainage = 0;


                if (double.TryParse(HeadCHLabel.Text,out chainage))
                {
                    double cantOffset = -(alg.GetCantAtChainage(chainage) / 2) / 2;
                }
                
            }
            

            TBMControlPoints machine = new TBMControlPoints();
            string mname = "";
            if (machineList.Items.Count > 0)
            {
                mname = machineList.Text;
            }
            // With an empty machine list the lookup is made with an empty name, and the result is
            // read for CentreOffsetY below.
            machine = MachineSet.GetCurrentMachine(mname);

            if (alg != null && MachineSet != null && MachineSet.MachineCoordinateSets.Count > 0)
            {
                MachineGraphics returnobj = new MachineGraphics();

                returnobj.FrontVector.X = double.Parse(FrontHzLabel.Text);
                 returnobj.FrontVector.Y = double.Parse(FrontVertLabel.Text) + machine.CentreOffsetY;

                returnobj.RearVector.X = double.Parse(RearHzLabel.Text);
                returnobj.RearVector.Y = double.Parse(RearVertLabel.Text) + machine.CentreOffsetY;


                // vector based corrections here to not have to repeat modified vectors in all the calc methods
                returnobj.TopVector.X = returnobj.RearVector.X + ThisTransformation.ResultOmega() * machineSize * 50;
                returnobj.BottomVector.X = returnobj.RearVector.X - this.ThisTransformation.ResultOmega() * machineSize * 50;

                // Top, bottom, left and right sit one machineSize from the rear point, which makes
                // a cross around it.
                returnobj.TopVector.Y = returnobj.RearVector.Y + machineSize;

                returnobj.BottomVector.Y = returnobj.RearVector.Y - machineSize;
                returnobj.LeftVector.X = returnobj.RearVector.X - machineSize;
                returnobj.RightVector.X = returnobj.RearVector.X + machineSize;
                returnobj.RightVector.Y = returnobj.RearVector.Y + ThisTransformation.ResultRoll*2;
                returnobj.LeftVector.Y = returnobj.RearVector.Y - ThisTransformation.ResultRoll*2;


                // These are the last assignments to the left and right Y values and are the ones
                // returned. With omega 0.01 and size 0.05, right Y is rear Y - 0.005 and left Y is
                // rear Y + 0.005.
                returnobj.RightVector.Y = returnobj.RearVector.Y - ThisTransformation.ResultOmega() * machineSize*10;
                returnobj.LeftVector.Y = returnobj.RearVector.Y + ThisTransformation.ResultOmega() * machineSize*10;


                return returnobj;

            }

            return null;
        }

        /// <summary>
        /// Averages the chainages of CommonPoints, with an empty set or a zero sum giving 0; for
        /// example, 100 and 102 give 101.000. The label is then rewritten with the head chainage,
        /// and the head chainage parsed from HeadCHLabel is what is returned.
        /// </summary>
        private double MeanChainage()
        {
            double sumChainage = 0;
            int n = 0;
           double result = 0;

            double lowCh = double.PositiveInfinity;

            foreach (var item in CommonPoints)
            {
                n++;
                sumChainage += item.Chainage;

                if (item.Chainage<lowCh)
                {
                    lowCh = item.Chainage;
                }
            }


            // mean chainage
            if (sumChainage != 0 && n != 0)
            {
                result = sumChainage / n;
            }
            else
            {
                result = 0;
            }

            ChainageLabel.Text = "Alignment Details @ Ch: " + result.ToString("0.000");



            double headch =double.Parse(HeadCHLabel.Text);

            ChainageLabel.Text = "Alignment Details @ Ch: " + headch.ToString("0.000");

            return headch;
        }

        private void label19_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Needs a machine selected in machineList whose index exists in MachineCoordinateSets;
        /// with SelectedIndex -1, ElementAt throws.
        /// </summary>
        private void CreateCircularShapeElements(double radius, ref ShapeElement Element1, ref ShapeElement Element2)
        {
            Element1 = new ShapeElement();
            Element1.StartX = 0;
            Element1.EndX = 0;
            Element1.StartY = -radius + MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY; ;
            Element1.EndY = radius + MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY;
           Element1.Radius = radius;

            Element2 = new ShapeElement();
            Element2.StartX = 0;
            Element2.EndX = 0;
            Element2.StartY = (radius) + MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY;
            Element2.EndY = -(radius) + MachineSet.MachineCoordinateSets.ElementAt(machineList.SelectedIndex).CentreOffsetY;
            Element2.Radius = radius;
        }

        private void previewPanel_Paint(object sender, PaintEventArgs e)
        {

        }


        private void AddSurveyButton_Click(object sender, EventArgs e)
        {
            // Selecting the last item afterwards raises SelectedIndexChanged, which loads the
            // newest survey. With an empty list the index becomes -1 and the selection is cleared.
            OpenSurveyFiles();
            SurveyList_Click(sender, e);

            // select the last item
            SurveyList.SelectedIndex = SurveyList.Items.Count - 1;
        }


        private void SurveyList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index must fall inside ObsData.FileData. A cleared selection (-1) or an index
            // past the loaded files is ignored.
            if (SurveyList.SelectedIndex < ObsData.FileData.Count && SurveyList.SelectedIndex >= 0)
            {
                int i = SurveyList.SelectedIndex;
                // A new TBMDTM is built from the chosen file's data, and the label shows that
                // file's name without its extension before MatchData recomputes from it.
                SurveyData = new BELMETO.Models.TBMDTM(ObsData.FileData.ElementAt(i).Data);

                fileLabel.Text = Path.GetFileNameWithoutExtension(ObsData.FileData.ElementAt(i).OriginalFile);

                MatchData(true, true);
            }
        }

        private void SurveyList_Click(object sender, EventArgs e)
        {

        }

        private void LastButton_Click(object sender, EventArgs e)
        {
            if (SurveyList.Items.Count <= 0)
            {
                SurveyList.SelectedIndex = SurveyList.Items.Count - 1;
            }

            // Steps back one survey and wraps from the first to the last. For example, with three
            // items and index 0 selected, the index becomes 2.
            int ix = SurveyList.SelectedIndex - 1;
            if (ix < 0)
            {
                ix = SurveyList.Items.Count - 1;
            }
            SurveyList.SelectedIndex = ix;
        }

        private void nextButton_Click(object sender, EventArgs e)
        {
            if (SurveyList.Items.Count > 0)
            {
                // Steps forward and wraps to the first survey. For example, index 2 of 3 becomes
                // 0, and no selection (-1) also becomes 0.
                int ix = SurveyList.SelectedIndex + 1;
                if (ix >= SurveyList.Items.Count)
                {
                    ix = 0;
                }
                SurveyList.SelectedIndex = ix;
            }
        }
    }
}
