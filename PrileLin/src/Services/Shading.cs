/*
 * Produces hatch and fill patterns for a fill type. DrawShading paints in pixels straight onto a
 * GDI+ Graphics surface, while CalcShadingPoints returns line endpoints in the coordinates of a
 * Bounds. Both switch on FillType and build the cross patterns by running two single-direction
 * routines one after the other. Drawn lines use fixed pixel steps, and calculated lines divide the
 * area into 40 parts.
 */
using BELMETO.Models;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PrileLin.Services
{
    public static class Shading
    {
        /// <summary>
        /// Patterns cover the surface's visible clip area, and fill types not listed in the switch
        /// draw nothing.
        /// </summary>
        public static void DrawShading(FillType shadingType, Graphics g, Color shadingColor)
        {
            switch ((FillType)shadingType)
            {
                // NONE paints the same solid fill as SOLIDFILL instead of leaving the surface
                // untouched.
                case FillType.NONE:
                    DrawSolidFill(g, shadingColor);
                    break;
                case FillType.SOLIDFILL:
                    DrawSolidFill(g, shadingColor);
                    break;
                case FillType.HORIZONTALLINES:
                    DrawHorizontalLines(g, shadingColor);
                    break;
                case FillType.VERTICALLINES:
                    DrawVerticalLines(g, shadingColor);
                    break;
                case FillType.DIAGONALLEFT:
                    DrawDiagonalLeft(g, shadingColor);
                    break;
                case FillType.DIAGONALRIGHT:
                    DrawDiagonalRight(g, shadingColor);
                    break;
                case FillType.CROSSGRID:
                    DrawHorizontalLines(g, shadingColor);
                    DrawVerticalLines(g, shadingColor);
                    break;
                case FillType.DIAGONALCROSSGRID:
                    DrawDiagonalLeft(g, shadingColor);
                    DrawDiagonalRight(g, shadingColor);
                    break;
            }
        }

        private static void DrawSolidFill(Graphics g, Color shadingColor)
        {
            SolidBrush solidBrush = new SolidBrush(shadingColor);
            // The rectangle starts at the origin and takes only the width and height of the
            // visible clip bounds, truncated to whole pixels.
            Rectangle rectangle = new Rectangle(0, 0, (int)g.VisibleClipBounds.Size.Width, (int)g.VisibleClipBounds.Size.Height);
            g.FillRectangle(solidBrush, rectangle);
        }

        private static void DrawHorizontalLines(Graphics g, Color shadingColor)
        {
            Pen pen = new Pen(shadingColor, 1);
            // Lines are 5 pixels apart and the bound is inclusive, so a visible height of 12 gives
            // lines at y = 0, 5 and 10, while a height of 15 also draws y = 15.
            for (int i = 0; i <= g.VisibleClipBounds.Size.Height; i += 5)
            {
                g.DrawLine(pen, new PointF(0, i), new PointF(g.VisibleClipBounds.Size.Width, i));
            }
        }

        private static void DrawVerticalLines(Graphics g, Color shadingColor)
        {
            Pen pen = new Pen(shadingColor, 1);
            for (int i = 0; i <= g.VisibleClipBounds.Size.Width; i += 5)
            {
                g.DrawLine(pen, new PointF(i, 0), new PointF(i, g.VisibleClipBounds.Size.Height));
            }
        }

        private static void DrawDiagonalLeft(Graphics g, Color shadingColor)
        {
            Pen pen = new Pen(shadingColor, 1);
            // Lines are 8 pixels apart and each runs from the left edge at height H − i to the
            // bottom edge at x = i; with H = 100 and i = 8 that is (0, 92) to (8, 100).
            for (int i = 0; i <= System.Math.Max(g.VisibleClipBounds.Size.Width, g.VisibleClipBounds.Size.Height) * 2; i += 8)
            {
                g.DrawLine(pen, new PointF(0, g.VisibleClipBounds.Size.Height - i), new PointF(i, g.VisibleClipBounds.Size.Height));
            }
        }

        private static void DrawDiagonalRight(Graphics g, Color shadingColor)
        {
            Pen pen = new Pen(shadingColor, 1);
            // Each line joins (0, i) to (i, 0); the corner (W, H) is reached at i = W + H, which
            // twice the larger side always covers.
            for (int i = 0; i <= System.Math.Max(g.VisibleClipBounds.Size.Width, g.VisibleClipBounds.Size.Height) * 2; i += 8)
            {
                g.DrawLine(pen, new PointF(0, i), new PointF(i, 0));
            }
        }

        /// <summary>
        /// Points are added two per line, so entries 0 and 1, 2 and 3, and so on pair up. NONE,
        /// SOLIDFILL and unlisted types give an empty list. DIAGONALLEFT is computed by
        /// CalcDiagonalRight and DIAGONALRIGHT by CalcDiagonalLeft.
        /// </summary>
        public static List<Point2D> CalcShadingPoints(FillType shadingType, Bounds areaBounds)
        {
            List<Point2D> shadingPoints = new List<Point2D>();

            switch ((FillType)shadingType)
            {
                case FillType.HORIZONTALLINES:
                    CalcHorizontalLines(ref shadingPoints, areaBounds);
                    break;
                case FillType.VERTICALLINES:
                    CalcVerticalLines(ref shadingPoints, areaBounds);
                    break;
                case FillType.DIAGONALLEFT:
                    CalcDiagonalRight(ref shadingPoints, areaBounds);
                    break;
                case FillType.DIAGONALRIGHT:
                    CalcDiagonalLeft(ref shadingPoints, areaBounds);
                    break;
                case FillType.CROSSGRID:
                    CalcHorizontalLines(ref shadingPoints, areaBounds);
                    CalcVerticalLines(ref shadingPoints, areaBounds);
                    break;
                case FillType.DIAGONALCROSSGRID:
                    CalcDiagonalLeft(ref shadingPoints, areaBounds);
                    CalcDiagonalRight(ref shadingPoints, areaBounds);
                    break;
            }
            return shadingPoints;
        }

        private static void CalcHorizontalLines(ref List<Point2D> shadingPoints, Bounds areaBounds)
        {
            int divider = 40;
            // Forty lines start at Min.Y and step by a fortieth of the height, so the Max.Y edge
            // gets no line; with a height of 80 they sit at Min.Y + 0, 2, …, 78.
            double segmentSize = areaBounds.Size.Y / divider;

            for (
                int i = 0; i < divider; i++)
            {
                shadingPoints.Add(new Point2D(areaBounds.Min.X,
                                              areaBounds.Min.Y + (segmentSize * i)));
                shadingPoints.Add(new Point2D(areaBounds.Max.X,
                                              areaBounds.Min.Y + (segmentSize * i)));
            }
        }

        private static void CalcVerticalLines(ref List<Point2D> shadingPoints, Bounds areaBounds)
        {
            int divider = 40;
            // This uses the same spacing as the horizontal case, applied across the width, so the
            // Max.X edge gets no line.
            double segmentSize = areaBounds.Size.X / divider;

            for (
                int i = 0; i < divider; i++)
            {
                shadingPoints.Add(new Point2D(areaBounds.Min.X + (segmentSize * i),
                                              areaBounds.Min.Y));
                shadingPoints.Add(new Point2D(areaBounds.Min.X + (segmentSize * i),
                                              areaBounds.Max.Y));
            }
        }

        private static void CalcDiagonalLeft(ref List<Point2D> shadingPoints, Bounds areaBounds)
        {
            int divider = 40;
            // Spacing comes from the larger side and 80 lines are made, so far endpoints lie up to
            // about twice that side from the corner and are not clipped to the bounds.
            double segmentSize = System.Math.Max(areaBounds.Size.X, areaBounds.Size.Y) / divider;

            for(int i = 0; i < divider * 2; i++)
            {
                shadingPoints.Add(new Point2D(areaBounds.Min.X,
                   areaBounds.Max.Y - (segmentSize * i)));
                shadingPoints.Add(new Point2D(areaBounds.Min.X + (segmentSize * i),
                                              areaBounds.Max.Y));
            }
        }

        private static void CalcDiagonalRight(ref List<Point2D> shadingPoints, Bounds areaBounds)
        {
            int divider = 40;
            // Each line joins (Min.X, Min.Y + s·i) to (Min.X + s·i, Min.Y), where s is a fortieth
            // of the larger side.
            double segmentSize = System.Math.Max(areaBounds.Size.X, areaBounds.Size.Y) / divider;

            for (int i = 0; i < divider * 2; i++)
            {
                shadingPoints.Add(new Point2D(areaBounds.Min.X,
                                              areaBounds.Min.Y + (segmentSize * i)));
                shadingPoints.Add(new Point2D(areaBounds.Min.X + (segmentSize * i),
                                              areaBounds.Min.Y));
            }
        }
    }
}
