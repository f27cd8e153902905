/*
 * Measures between two points picked on the scene's TempLine. Left clicks place up to two points,
 * and a third click starts over. After the first point, a rubber band follows the cursor. Once two
 * points exist, a bearing and distances are computed and sent to an IPointCloudView parent, both
 * as a bearing/distance pair and as a column-aligned text block. Right click or Escape closes the
 * mode, clearing the line and the view's output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using BELMETO;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Models.Rendering;

namespace PrileLin.Modes
{
    public class PointToPointMode : InterfaceMode
    {
        public PointToPointMode(BELMETOScene scene)
            : base()
        {

            Mode = InterfaceModes.PointToPoint;
            HelpText = Program.Language["MD_0017"];
            Program.MainForm.UpdateHelpText(HelpText);
            Scene = scene;

        }

        public override void DoMouseUp(MouseEventArgs e)
        {
            base.DoMouseUp(e);
        }

        public override void DoMouseDown(MouseEventArgs e)
        {
            // Every button press stores its position; right ends the mode and left places a point.
            if (e.Button == MouseButtons.Right)
            {
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                CloseMode();
                return;
            }
            else if (e.Button == MouseButtons.Left)
            {
                AddLinePoint(e);
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
                return;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // The stored position anchors middle-button moves handed to the base class.
                Scene.MouseStartX = e.Location.X;
                Scene.MouseStartY = e.Location.Y;
            }
        }

        public override void DoMouseMove(MouseEventArgs e)
        {

            // Middle-button moves go to the base handler, and no rubber band is drawn.
            if ((Control.MouseButtons & MouseButtons.Middle) != 0)
            {
                base.DoMouseMove(e);
                return;
            }

            // The rubber band is shown only between the first and second clicks.
            if (Scene.TempLine.Points.Count == 1)
            {
                Scene.AddLineRubberBand(Scene.GetPointFromScreenPoint(e.X, e.Y));
            }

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
            Scene.UnloadRenderItem(RenderItemType.TempLine);

            // Clears the measurement text shown by a point-cloud parent view.
            if (Scene.ParentView is IPointCloudView cloud)
            {
                cloud.CloseCogoOutput();
            }

            Scene.TempLine = new Line();
            Scene.DoRender();
            if (updateButton)
            {
                (Scene.ParentView as IInterfaceMode).CloseCurrentInterfaceMode(Scene.Type, Mode);
            }
        }

        private void AddLinePoint(MouseEventArgs e)
        {

            // A click after a complete pair starts a new measurement. For example, 2 points are
            // cleared and this click becomes point 1.
            if (Scene.TempLine.Points.Count >= 2)
            {
                Scene.TempLine.Points = new List<Point3D>();
            }

            Scene.AddLinePoint(Scene.GetPointFromScreenPoint(e.X, e.Y));

            // Rendering here shows the new point before any output is computed.
            Scene.DoRender();


            if (Scene.TempLine.Points.Count == 1)
            {
                HelpText = Program.Language["MD_0018"];
                Program.MainForm.UpdateHelpText(HelpText);
            }
            else if (Scene.TempLine.Points.Count == 2)
            {
                UpdatePointToPointInfo(e);
                // After the second point, the prompt returns to the first-point text, ready for
                // the next pair.
                HelpText = Program.Language["MD_0017"];
                Program.MainForm.UpdateHelpText(HelpText);
            }

        }

        private void UpdatePointToPointInfo(MouseEventArgs e)
        {

            // Both points are required; with fewer, nothing is sent to the view.
            if (Scene.TempLine == null) return;
            if (Scene.TempLine.Points.Count < 2) return;

            var brg = 0.0;
            var dist = 0.0;

            var pt1 = Scene.TempLine.Points[0];
            var pt2 = Scene.TempLine.Points[1];

            // RPC fills brg and dist from the plan coordinates. In 3D, dist is then replaced with
            // the slope distance that includes Z.
            BELMETO.Maths.Trig.RPC(pt1.X, pt1.Y, pt2.X, pt2.Y, ref brg, ref dist, 1);

            if (!Scene.Is2D)
            {
                dist = Vector.Fn3DDistance(pt1.X, pt1.Y, pt1.Z, pt2.X, pt2.Y, pt2.Z);
            }

            string bearingString = "";
            int maxCount = 0;
            int angleCount = 0;
            int distCount = 0;
            int deltaXYCount = 0;
            int deltaZCount = 0;
            int ratioCount = 0;

            // maxCount starts as the bearing column width. It is 9 for DMS. For radians or grads
            // it is the digit count of the whole part; for example, 2.35 rad gives "2", a width of
            // 1. An unrecognised format leaves an empty bearing and width 0.
            switch (ApplicationSettings.Window.BrgFormat)
            {
                case "Degrees":
                    bearingString = Trig.DegToDMS(Trig.RadToDeg(brg));
                    maxCount = 9;
                    break;
                case "Rads":
                    bearingString = Math.Round(brg, 3).ToString("0.000");
                    maxCount = System.Linq.Enumerable.Count(Math.Floor(brg).ToString());
                    break;
                case "Grads":
                    bearingString = Math.Round(Trig.RadToGrad(brg), 3).ToString("0.000");
                    maxCount = System.Linq.Enumerable.Count(Math.Floor(Trig.RadToGrad(brg)).ToString());
                    break;
            }

            angleCount = maxCount;

            if (Scene.ParentView is IPointCloudView cloud)
            {
                cloud.UpdateBearingDistance(bearingString, dist);
            }

            // The gradient is horizontal over vertical distance; for example, 10 m across and 2 m
            // down gives 5, shown after "1:".
            double horzDist = Math.Sqrt((pt1.X - pt2.X) * (pt1.X - pt2.X) + (pt1.Y - pt2.Y) * (pt1.Y - pt2.Y));
            double totalDist = Math.Sqrt((pt1.X - pt2.X) * (pt1.X - pt2.X) + (pt1.Y - pt2.Y) * (pt1.Y - pt2.Y) + (pt1.Z - pt2.Z) * (pt1.Z - pt2.Z));
            double elevDist = Math.Abs(pt1.Z - pt2.Z);
            double gradient = horzDist / elevDist;

            // Each count is the number of characters in a value's whole part. maxCount becomes the
            // largest, and each value is left-padded by maxCount minus its own count so the
            // decimal points line up. For example, 123.456 and 4.500 get 0 and 2 spaces.
            distCount = Math.Floor(horzDist).ToString().Count();
            deltaXYCount = Math.Floor(totalDist).ToString().Count();
            deltaZCount = Math.Floor(elevDist).ToString().Count();
            ratioCount = Math.Floor(gradient).ToString().Count();

            List<int> maxcounted = new List<int>();
            maxcounted.Add(distCount);
            maxcounted.Add(deltaXYCount);
            maxcounted.Add(deltaZCount);
            maxcounted.Add(ratioCount);

            maxcounted.ForEach(n => { if (n > maxCount) { maxCount = n; } });

            var horzStr = Program.Language["PC_0006"] + ":   ";
            var totalStr = Program.Language["PC_0008"] + ":   ";
            var deltaZStr = Program.Language["PC_0009"] + ":   ";
            var deltaZXYStr = Program.Language["PC_0010"] + ":   ";
            var ratstr = Program.Language["PC_0011"] + " 1:    ";

            int longestStrLenght = 0;
            // Labels are padded to the longest label so all value columns start at the same
            // position.
            if (horzStr.Length > longestStrLenght) longestStrLenght = horzStr.Length;
            if (totalStr.Length > longestStrLenght) longestStrLenght = totalStr.Length;
            if (deltaZStr.Length > longestStrLenght) longestStrLenght = deltaZStr.Length;
            if (deltaZXYStr.Length > longestStrLenght) longestStrLenght = deltaZXYStr.Length;
            if (ratstr.Length > longestStrLenght) longestStrLenght = ratstr.Length;

            while (horzStr.Length < longestStrLenght)
            {
                horzStr = horzStr + " ";
            }

            while (totalStr.Length < longestStrLenght)
            {
                totalStr = totalStr + " ";
            }

            while (deltaZStr.Length < longestStrLenght)
            {
                deltaZStr = deltaZStr + " ";
            }

            while (deltaZXYStr.Length < longestStrLenght)
            {
                deltaZXYStr = deltaZXYStr + " ";
            }

            while (ratstr.Length < longestStrLenght)
            {
                ratstr = ratstr + " ";
            }

            var output = "";

            // Lines are joined with CRLF, and the last line has no trailing break.
            output = output + horzStr + new string(' ', maxCount - angleCount) + bearingString + "\r\n";
            output = output + totalStr + new string(' ', maxCount - distCount) + Math.Round(horzDist, 3).ToString("0.000") + "\r\n";
            output = output + deltaZStr + new string(' ', maxCount - deltaXYCount) + Math.Round(totalDist, 3).ToString("0.000") + "\r\n";
            output = output + deltaZXYStr + new string(' ', maxCount - deltaZCount) + Math.Round(elevDist, 3).ToString("0.000") + "\r\n";
            output = output + ratstr + new string(' ', maxCount - ratioCount) + Math.Round(gradient, 3).ToString("0.000");

            // The text block is sent only when the parent view is a point-cloud view.
            if (Scene.ParentView is IPointCloudView cloud2)
            {
                cloud2.UpdateCogoOutput(output);
            }
        }


    }
}
