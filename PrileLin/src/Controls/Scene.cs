using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using GlmNet;
using SharpGL;
using SharpGL.Shaders;
using View = PrileLin.Views.View;

namespace PrileLin.Controls
{
    /// <summary>
    /// An OpenGL scene of a view. It keeps the vertex buffers it draws, keyed by name, in the
    /// layout MainWindow.LoadBufferToDictionary builds: vertex array at index 0, vertex and colour
    /// buffers at 1 and 2, vertex count at 3. Its camera is a plan (2D) orthographic view centred on
    /// the model bounds: vertex data is stored relative to the centre of ModelBounds, LastX and
    /// LastY pan the camera from there and projZoomLevel is minus the width it shows in model
    /// units.
    /// </summary>
    public class Scene : OpenGLControl
    {
        public ShaderProgram rgbShader;

        /// <summary>
        /// Control width and height in pixels and their ratio, as the projection was last built.
        /// </summary>
        public float w = 1, h = 1, aspect = 1;

        /// <summary>
        /// Zoom that fits the model, and the current zoom as minus and plus the shown width.
        /// </summary>
        public float StartZoom = -1, projZoomLevel = -1, projCurZoom = 1;

        /// <summary>
        /// Camera height as a negative level (ZoomLevel) and as a level (curZoom).
        /// </summary>
        public float ZoomLevel = -1, curZoom = 1;

        /// <summary>
        /// Camera position relative to the centre of ModelBounds.
        /// </summary>
        public float LastX, LastY;

        /// <summary>
        /// Mouse position of the last button press, set before the MouseDown event is raised.
        /// </summary>
        public float mouseStartX, mouseStartY;

        public bool ShowZoomWindow;

        public mat4 ProjectionMatrix = glm.ortho(-1, 1, -1, 1, -1, 1);
        public mat4 ViewMatrix = glm.lookAt(new vec3(0, 0, 1), new vec3(0, 0, 0), new vec3(0, 1, 0));

        // Camera position when the current pan started.
        private float panStartX, panStartY;

        private Bounds modelBounds = new Bounds();
        private Line tempLine = new Line();
        private Bounds maxBounds = new Bounds();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public View ParentView { get; set; }

        public SceneType Type { get; set; }

        /// <summary>
        /// Bounds of the model the camera is fitted to. Setting it also grows MaxBounds.
        /// </summary>
        [Browsable(false)]
        public Bounds ModelBounds
        {
            get { return modelBounds; }
            set
            {
                modelBounds = value ?? new Bounds();
                maxBounds.Update(modelBounds);
            }
        }

        /// <summary>
        /// Every model bounds this scene was given since it was last closed.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bounds MaxBounds
        {
            get { return maxBounds.IsValid ? maxBounds : modelBounds; }
        }

        /// <summary>
        /// The line a mode is drawing. The modes read its points at any time, so it is never null:
        /// the designer files assign null, which gives an empty line.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Line TempLine
        {
            get { return tempLine; }
            set { tempLine = value ?? new Line(); }
        }

        public Dictionary<string, List<object>> PointBuffers = new Dictionary<string, List<object>>();
        public Dictionary<string, List<object>> LineToolBuffers = new Dictionary<string, List<object>>();
        public Dictionary<string, List<object>> OneTimeBuffers = new Dictionary<string, List<object>>();

        /// <summary>
        /// Projection times view: the matrix the shaders take as worldMatrix.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public mat4 WorldMatrix
        {
            get { return ProjectionMatrix * ViewMatrix; }
        }

        /// <summary>
        /// Model units per pixel at the current zoom.
        /// </summary>
        protected float UnitsPerPixel
        {
            get { return -projZoomLevel / Math.Max(w, 1f); }
        }

        /// <summary>
        /// Takes the control size and the bounds; with reset the pan is cleared, and with reset or
        /// updateZoom the zoom is fitted to the bounds.
        /// </summary>
        public virtual void Initialize(Bounds bounds, bool reset = false, bool updateZoom = false)
        {
            w = Math.Max(Width, 1);
            h = Math.Max(Height, 1);
            aspect = w / h;
            ModelBounds = bounds;

            if (reset)
            {
                ResetValues();
            }

            if (reset || updateZoom)
            {
                FitZoom();
            }

            UpdateMatrices();
        }

        /// <summary>
        /// Clears the pan and the zoom.
        /// </summary>
        public void ResetValues()
        {
            LastX = LastY = panStartX = panStartY = 0;
            StartZoom = projZoomLevel = ZoomLevel = -1;
            projCurZoom = curZoom = 1;
        }

        /// <summary>
        /// Fits the camera to ModelBounds again, as at the start.
        /// </summary>
        public void Reset()
        {
            Initialize(ModelBounds, true);
        }

        /// <summary>
        /// Scales the shown width by factor: above 1 zooms out, below 1 zooms in.
        /// </summary>
        public virtual void Zoom(float factor)
        {
            if (factor <= 0 || float.IsNaN(factor) || float.IsInfinity(factor))
            {
                return;
            }

            projZoomLevel *= factor;
            projCurZoom = -projZoomLevel;
            UpdateMatrices();
        }

        /// <summary>
        /// Centres the camera on a window given by two pixel corners and zooms to show all of it.
        /// </summary>
        public virtual void ZoomToWindow(float startX, float startY, float endX, float endY)
        {
            float scale = UnitsPerPixel;
            float dx = Math.Abs(endX - startX) * scale;
            float dy = Math.Abs(endY - startY) * scale;

            LastX += ((startX + endX) / 2 - w / 2) * scale;
            LastY -= ((startY + endY) / 2 - h / 2) * scale;
            panStartX = LastX;
            panStartY = LastY;

            float width = Math.Max(dx, dy * aspect);
            if (width > 0)
            {
                projZoomLevel = -width;
                projCurZoom = width;
            }

            UpdateMatrices();
        }

        /// <summary>
        /// Moves the camera by a drag of offsetX, offsetY pixels from the press (offsetY positive
        /// upwards), so that the model follows the mouse.
        /// </summary>
        public void Pan(float offsetX, float offsetY)
        {
            float scale = UnitsPerPixel;
            LastX = panStartX - offsetX * scale;
            LastY = panStartY - offsetY * scale;
            UpdateMatrices();
        }

        /// <summary>
        /// Ends a drag: the next one starts from the camera position it left.
        /// </summary>
        public virtual void PanFinal()
        {
            panStartX = LastX;
            panStartY = LastY;
        }

        /// <summary>
        /// The section (or plan) coordinates under a pixel: X across, Y up.
        /// </summary>
        public virtual CloudPoint GetPointFromScreenPoint(int screenX, int screenY)
        {
            float scale = UnitsPerPixel;
            Point3D center = ModelBounds.IsValid ? ModelBounds.Center : new Point3D();

            double x = (screenX - w / 2) * scale + LastX + center.X;
            double y = -(screenY - h / 2) * scale + LastY + center.Y;

            return new CloudPoint(x, y, ModelBounds.IsValid ? ModelBounds.Max.Z : 0);
        }

        /// <summary>
        /// The line of sight through a pixel, from the top of the model down to its bottom.
        /// </summary>
        public virtual Ray GetRayFromScreenPoint(int screenX, int screenY)
        {
            CloudPoint point = GetPointFromScreenPoint(screenX, screenY);
            double top = ModelBounds.IsValid ? ModelBounds.Max.Z : 0;
            double bottom = ModelBounds.IsValid ? ModelBounds.Min.Z : 0;

            return new Ray
            {
                Origin = new Point3D(point.X, point.Y, top),
                End = new Point3D(point.X, point.Y, bottom)
            };
        }

        /// <summary>
        /// Draws the frame. A plain scene draws nothing but its background.
        /// </summary>
        public virtual void Draw()
        {
            lock (Program.MainForm.DrawLock)
            {
                MakeContextCurrent();
                OpenGL.Clear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);
            }
        }

        /// <summary>
        /// Frees every buffer of the scene and forgets the bounds it was given.
        /// </summary>
        public virtual void CloseScene()
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(CloseScene));
                return;
            }

            foreach (Dictionary<string, List<object>> buffers in new[] { PointBuffers, LineToolBuffers, OneTimeBuffers })
            {
                while (buffers.Count > 0)
                {
                    Program.MainForm.UnloadBufferFromDictionary(this, buffers, buffers.Keys.First());
                }
            }

            maxBounds = new Bounds();
        }

        /// <summary>
        /// Adds a point picked with the mouse to the measuring line drawn under key.
        /// </summary>
        public virtual void AddLinePoint(MouseEventArgs e, string key)
        {
        }

        /// <summary>
        /// Draws the measuring line under key from its last point to the mouse.
        /// </summary>
        public virtual void AddLineRubberBand(MouseEventArgs e, string key)
        {
        }

        /// <summary>
        /// Selects the point under the mouse.
        /// </summary>
        public virtual void SelectPoint(MouseEventArgs e, bool showPopup = false)
        {
        }

        /// <summary>
        /// Makes this control's OpenGL the current context of the calling thread.
        /// </summary>
        protected void MakeContextCurrent()
        {
            if (Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
            {
                OpenGL.MakeCurrent();
            }
        }

        /// <summary>
        /// Rebuilds the orthographic projection and the view from the zoom and the pan. The camera
        /// sits at curZoom and looks down at the top of the model.
        /// </summary>
        protected void UpdateMatrices()
        {
            float top = ModelBounds.IsValid ? (float)ModelBounds.Max.Z : 0f;
            float eye = Math.Max(curZoom, top + 1);

            ProjectionMatrix = glm.ortho(projZoomLevel / 2, projCurZoom / 2, projZoomLevel / 2 / aspect, projCurZoom / 2 / aspect, 0f, 10000f);
            ViewMatrix = glm.lookAt(new vec3(LastX, LastY, eye), new vec3(LastX, LastY, top), new vec3(0, 1, 0));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseStartX = e.X;
            mouseStartY = e.Y;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Sets the zoom to show the whole of ModelBounds, and the camera height above its top.
        /// </summary>
        private void FitZoom()
        {
            Bounds bounds = ModelBounds;
            float width = bounds.IsValid ? (float)Math.Max(bounds.Size.X, bounds.Size.Y * aspect) : 1f;
            if (width <= 0)
            {
                width = 1f;
            }

            StartZoom = projZoomLevel = -width;
            projCurZoom = width;

            float top = bounds.IsValid ? (float)bounds.Max.Z : 0f;
            curZoom = Math.Max(width, top + 1);
            ZoomLevel = -curZoom;
        }
    }
}
