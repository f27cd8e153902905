// Stand-in for SharpGL that draws nothing: the control raises its events as a rendering control
// would and paints only the last clear colour its OpenGL was given.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SharpGL.Version;

namespace SharpGL
{
    public delegate void RenderEventHandler(object sender, RenderEventArgs args);

    public class RenderEventArgs : EventArgs
    {
        public RenderEventArgs(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; }
    }

    /// <summary>
    /// A control with an OpenGL. OpenGLInitialized is raised once, when the handle is first
    /// created; Resized on every size change; OpenGLDraw on each paint and DoRender, after which
    /// the clear colour is painted.
    /// </summary>
    public class OpenGLControl : UserControl, ISupportInitialize
    {
        bool initialized;
        bool rendering;

        public OpenGLControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw, true);
        }

        public event EventHandler OpenGLInitialized;
        public event RenderEventHandler OpenGLDraw;
        public event EventHandler Resized;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpenGL OpenGL { get; } = new OpenGL();

        public bool DrawFPS { get; set; }
        public int FrameRate { get; set; }
        public RenderContextType RenderContextType { get; set; }
        public OpenGLVersion OpenGLVersion { get; set; }
        public RenderTrigger RenderTrigger { get; set; }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        /// <summary>
        /// Raises OpenGLDraw and paints the result now. From another thread the frame is posted to
        /// the control's thread.
        /// </summary>
        public void DoRender()
        {
            if (IsDisposed || !IsHandleCreated)
            {
                return;
            }
            if (InvokeRequired)
            {
                try
                {
                    BeginInvoke(new MethodInvoker(DoRender));
                }
                catch (InvalidOperationException)
                {
                    // The handle went away meanwhile.
                }
                return;
            }
            using (Graphics graphics = CreateGraphics())
            {
                Render(graphics);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (!initialized)
            {
                initialized = true;
                OpenGL.MakeCurrent();
                OpenGLInitialized?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            Resized?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Painted with the frame in OnPaint.
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Render(e.Graphics);
            base.OnPaint(e);
        }

        void Render(Graphics graphics)
        {
            // A handler that asks for another frame while drawing gets none.
            if (rendering)
            {
                return;
            }
            rendering = true;
            try
            {
                OpenGLDraw?.Invoke(this, new RenderEventArgs(graphics));
                graphics.Clear(OpenGL.ClearColour);
            }
            finally
            {
                rendering = false;
            }
        }
    }
}
