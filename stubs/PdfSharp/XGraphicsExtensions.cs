// Stands in for the System.Drawing overloads of XGraphics in the GDI+ build of PDFsharp 1.50
// (PointF points, System.Drawing Font, Pen and Image), which PdfSharpCore does not have. Each
// overload converts its arguments and hands on to the PdfSharpCore method.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace PdfSharpCore.Drawing
{
    public static class XGraphicsExtensions
    {
        public static void DrawLine(this XGraphics gfx, XPen pen, PointF pt1, PointF pt2)
        {
            gfx.DrawLine(pen, ToXPoint(pt1), ToXPoint(pt2));
        }

        public static void DrawPolygon(this XGraphics gfx, XPen pen, XBrush brush, PointF[] points, XFillMode fillmode)
        {
            gfx.DrawPolygon(pen, brush, ToXPoints(points), fillmode);
        }

        public static void DrawString(this XGraphics gfx, string s, XFont font, XBrush brush, PointF point)
        {
            gfx.DrawString(s, font, brush, ToXPoint(point));
        }

        public static void DrawString(this XGraphics gfx, string s, XFont font, XBrush brush, PointF point, XStringFormat format)
        {
            gfx.DrawString(s, font, brush, ToXPoint(point), format);
        }

        public static void DrawString(this XGraphics gfx, string s, Font font, XBrush brush, double x, double y)
        {
            gfx.DrawString(s, ToXFont(font), brush, x, y);
        }

        public static void DrawString(this XGraphics gfx, string s, Font font, XBrush brush, double x, double y, XStringFormat format)
        {
            gfx.DrawString(s, ToXFont(font), brush, x, y, format);
        }

        public static void DrawRectangle(this XGraphics gfx, Pen pen, double x, double y, double width, double height)
        {
            gfx.DrawRectangle(ToXPen(pen), x, y, width, height);
        }

        /// <summary>Draws a System.Drawing image, handed on to PdfSharpCore as PNG data.</summary>
        public static void DrawImage(this XGraphics gfx, Image image, double x, double y, double width, double height)
        {
            byte[] png;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }
            XImage ximage = XImage.FromStream(() => new MemoryStream(png));
            gfx.DrawImage(ximage, x, y, width, height);
        }

        private static XPoint ToXPoint(PointF point)
        {
            return new XPoint(point.X, point.Y);
        }

        private static XPoint[] ToXPoints(PointF[] points)
        {
            return Array.ConvertAll(points, ToXPoint);
        }

        // The font's size is taken as page units (points), as the GDI+ build did.
        private static XFont ToXFont(Font font)
        {
            return new XFont(font.Name, font.Size, (XFontStyle)font.Style);
        }

        private static XPen ToXPen(Pen pen)
        {
            return new XPen(XColor.FromArgb(pen.Color.ToArgb()), pen.Width);
        }
    }
}
