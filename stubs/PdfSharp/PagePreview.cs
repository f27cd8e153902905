// Stands in for PdfSharp.Forms.PagePreview and its Zoom enum from the GDI+ build of PDFsharp 1.50,
// which PdfSharpCore does not have. It shows a blank white page of PageSize at the chosen zoom,
// with scroll bars. The render function still runs on each paint, on a PDF page that is thrown
// away, so what it sets on its form happens as with the original; the PDF file itself is made
// by the caller's own save.
using System;
using System.Drawing;
using System.Windows.Forms;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;

namespace PdfSharpCore.Forms
{
    /// <summary>Zoom of a PagePreview: a percentage from 10 to 800, or a fitting mode.</summary>
    public enum Zoom
    {
        FullPage = -2,
    }

    public class PagePreview : UserControl
    {
        private const int MinPercent = 10;
        private const int MaxPercent = 800;
        // Gap in pixels between the page and the edge of the view.
        private const int PageGap = 10;
        // Pixels per point at 100 percent (96 dpi).
        private const double PixelsPerPoint = 96.0 / 72.0;

        private readonly Panel canvas;
        private readonly HScrollBar hScrollBar;
        private readonly VScrollBar vScrollBar;
        private XSize pageSize = new XSize(595, 842);
        private Zoom zoom = (Zoom)100;
        private int zoomPercent = 100;
        private Action<XGraphics> renderFunction;

        public PagePreview()
        {
            this.canvas = new DoubleBufferedPanel { Dock = DockStyle.Fill, BackColor = SystemColors.ControlDark };
            this.vScrollBar = new VScrollBar { Dock = DockStyle.Right };
            this.hScrollBar = new HScrollBar { Dock = DockStyle.Bottom };
            this.Controls.Add(this.canvas);
            this.Controls.Add(this.vScrollBar);
            this.Controls.Add(this.hScrollBar);

            this.canvas.Paint += this.Canvas_Paint;
            this.canvas.Resize += (s, e) => this.UpdateLayout();
            this.vScrollBar.ValueChanged += (s, e) => this.canvas.Invalidate();
            this.hScrollBar.ValueChanged += (s, e) => this.canvas.Invalidate();
        }

        /// <summary>The page size in points.</summary>
        public XSize PageSize
        {
            get { return this.pageSize; }
            set { this.pageSize = value; this.UpdateLayout(); }
        }

        /// <summary>The zoom as a percentage; FullPage reads back the percentage it chose.</summary>
        public int ZoomPercent
        {
            get { return this.zoomPercent; }
            set
            {
                if (value < MinPercent || value > MaxPercent)
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The zoom must lie between 10 and 800 percent.");
                this.zoom = (Zoom)value;
                this.UpdateLayout();
            }
        }

        public Zoom Zoom
        {
            get { return this.zoom; }
            set { this.zoom = value; this.UpdateLayout(); }
        }

        public VScrollBar VScrollBar { get { return this.vScrollBar; } }

        public HScrollBar HScrollBar { get { return this.hScrollBar; } }

        public void SetRenderFunction(Action<XGraphics> renderEvent)
        {
            this.renderFunction = renderEvent;
            this.canvas.Invalidate();
        }

        private Size PagePixels
        {
            get
            {
                double factor = PixelsPerPoint * this.zoomPercent / 100.0;
                return new Size((int)(this.pageSize.Width * factor), (int)(this.pageSize.Height * factor));
            }
        }

        private void UpdateLayout()
        {
            Size view = this.canvas.ClientSize;
            if (this.zoom == Zoom.FullPage)
            {
                double fitX = (view.Width - 2.0 * PageGap) / (this.pageSize.Width * PixelsPerPoint);
                double fitY = (view.Height - 2.0 * PageGap) / (this.pageSize.Height * PixelsPerPoint);
                int percent = (int)(100 * Math.Min(fitX, fitY));
                this.zoomPercent = Math.Max(MinPercent, Math.Min(MaxPercent, percent));
            }
            else
            {
                this.zoomPercent = (int)this.zoom;
            }

            Size page = this.PagePixels;
            SetRange(this.hScrollBar, page.Width + 2 * PageGap, view.Width);
            SetRange(this.vScrollBar, page.Height + 2 * PageGap, view.Height);
            this.canvas.Invalidate();
        }

        // A bar whose content fits the view gets Maximum 0, which means nothing to scroll.
        private static void SetRange(ScrollBar bar, int content, int view)
        {
            if (content > view && view > 0)
            {
                bar.Minimum = 0;
                bar.Maximum = content;
                bar.LargeChange = view;
                bar.SmallChange = Math.Max(1, view / 10);
                bar.Value = Math.Min(bar.Value, content - view);
                bar.Enabled = true;
            }
            else
            {
                bar.Value = 0;
                bar.Maximum = 0;
                bar.Enabled = false;
            }
        }

        private void Canvas_Paint(object sender, PaintEventArgs e)
        {
            Size view = this.canvas.ClientSize;
            Size page = this.PagePixels;
            // A page narrower than the view is centred; a wider one follows the scroll bar.
            int x = page.Width + 2 * PageGap <= view.Width ? (view.Width - page.Width) / 2 : PageGap - this.hScrollBar.Value;
            int y = page.Height + 2 * PageGap <= view.Height ? (view.Height - page.Height) / 2 : PageGap - this.vScrollBar.Value;

            e.Graphics.FillRectangle(Brushes.White, x, y, page.Width, page.Height);
            e.Graphics.DrawRectangle(Pens.Black, x, y, page.Width, page.Height);

            if (this.renderFunction != null)
            {
                using (PdfDocument document = new PdfDocument())
                {
                    PdfPage pdfPage = document.AddPage();
                    pdfPage.Width = this.pageSize.Width;
                    pdfPage.Height = this.pageSize.Height;
                    using (XGraphics gfx = XGraphics.FromPdfPage(pdfPage))
                    {
                        this.renderFunction(gfx);
                    }
                }
            }
        }

        private sealed class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel()
            {
                this.DoubleBuffered = true;
                this.ResizeRedraw = true;
            }
        }
    }
}
