using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using GlmNet;
using PrileLin.Services;
using SharpGL;
using View = PrileLin.Views.View;

namespace PrileLin.Controls
{
    /// <summary>
    /// Scene of the DTM and point-cloud views. Model data is drawn relative to the centre of
    /// ModelBounds in X and Y (Z is kept), and so is the camera. The camera looks straight down in
    /// plan (2D, orthographic) until it is rotated; rotated it orbits its target in perspective
    /// (3D). Drive-through and street view put it at eye level instead. Each camera change that
    /// ends an action reloads the point clouds for the new view when the scene holds any.
    /// </summary>
    public class BELMETOScene : Scene
    {
        // Horizontal field of view of the perspective camera: the view is as wide as it is far.
        private const double HalfViewWidth = 0.5;

        // Camera: look-at point relative to the model centre, bearing of the view (clockwise from
        // north), tilt below the horizon, and the width shown at the target.
        private vec3 target;
        private float heading;
        private float pitch = (float)(Math.PI / 2);
        private float zoom = 1;
        private bool rotated;
        private bool driveThrough;
        private bool streetView;
        private vec3 eye;
        private (vec3 Target, float Heading, float Pitch, float Zoom, bool Rotated) savedCamera;

        // XY of the model centre, which the vertex data and the camera are relative to.
        private Point3D origin = new Point3D();

        // This scene's buffers for its render items, and its vertex arrays for the shared items.
        private readonly Dictionary<RenderItem, uint[]> renderItemBuffers = new Dictionary<RenderItem, uint[]>();
        private readonly Dictionary<SharedRenderItem, uint> sharedVaos = new Dictionary<SharedRenderItem, uint>();

        protected uint shaderUniformColor;
        protected int shaderUniformMatrixLoc;
        protected int shaderUniformColorLoc;
        protected int shaderUniformOffsetLoc;

        protected uint shaderTriangleBorder;
        protected int shaderTriangleBorderMatrixLoc;
        protected int shaderTriangleBorderOffsetLoc;
        protected int shaderTriangleBorderColorLoc;

        protected uint shaderOffsetRGB;
        protected int shaderOffsetRGBMatrixLoc;
        private int shaderOffsetRGBOffsetLoc;

        protected uint shaderCirclePoint;
        protected int shaderCirclePointMatrixLoc;
        protected int shaderCirclePointColorLoc;
        protected int shaderCirclePointRadiusLoc;

        public BELMETOScene()
        {
            RenderItems = new Dictionary<RenderItemType, RenderItem>();
        }

        #region Properties

        /// <summary>
        /// True while the camera looks straight down: not rotated, not driving, not in street view.
        /// </summary>
        public bool Is2D
        {
            get { return !rotated && !driveThrough && !streetView; }
        }

        /// <summary>
        /// Mouse position a mode keeps for its drags and windows.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float MouseStartX { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float MouseStartY { get; set; }

        /// <summary>
        /// Width in model units that the plan view shows; StartZoom is the width that fits the model.
        /// </summary>
        public float ProjectedZoom
        {
            get { return zoom; }
        }

        /// <summary>
        /// Distance from the orbiting camera to its target, which equals the width it shows there.
        /// </summary>
        public float CurrentZoom
        {
            get { return zoom; }
        }

        /// <summary>
        /// The camera, relative to the centre of ModelBounds in X and Y.
        /// </summary>
        public vec3 CameraPosition
        {
            get { return eye; }
        }

        /// <summary>
        /// Chainage of the drive-through camera.
        /// </summary>
        public double CurCH { get; private set; }

        /// <summary>
        /// Origin the foreground data is drawn relative to; null when there is none.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Point3D OffsetOrigin { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ZonePolygon SelectionPolygon { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<(Datasource, ShowSettings)> BackgroundModels { get; set; } = new List<(Datasource, ShowSettings)>();

        /// <summary>
        /// The scene's own overlays, at most one of each type.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Dictionary<RenderItemType, RenderItem> RenderItems { get; private set; }

        #endregion

        #region Set-up

        /// <summary>
        /// Builds the shader programs in this scene's context and ties the scene to its view.
        /// False when a program could not be built.
        /// </summary>
        public virtual bool InitializeShaders(View parentView)
        {
            if (InvokeRequired)
            {
                bool result = false;
                Invoke(new MethodInvoker(() => { result = InitializeShaders(parentView); }));
                return result;
            }

            ParentView = parentView;

            if (Program.MainForm != null)
            {
                Program.MainForm.SharedRenderItemDeleted -= ForgetSharedRenderItem;
                Program.MainForm.SharedRenderItemDeleted += ForgetSharedRenderItem;
            }

            try
            {
                lock (Program.MainForm.DrawLock)
                {
                    MakeContextCurrent();

                    string colorFragment = OpenGLHelpers.LoadShaderSource("UniformColor.frag");

                    shaderUniformColor = OpenGLHelpers.RegisterShaderProgram(OpenGL, OpenGLHelpers.LoadShaderSource("UniformColor.vert"), colorFragment);
                    shaderUniformMatrixLoc = OpenGL.GetUniformLocation(shaderUniformColor, "worldMatrix");
                    shaderUniformColorLoc = OpenGL.GetUniformLocation(shaderUniformColor, "color");
                    shaderUniformOffsetLoc = OpenGL.GetUniformLocation(shaderUniformColor, "offset");

                    shaderTriangleBorder = OpenGLHelpers.RegisterShaderProgram(OpenGL, OpenGLHelpers.LoadShaderSource("UniformColor.vert"), colorFragment, OpenGLHelpers.LoadShaderSource("TriangleBorder.geom"));
                    shaderTriangleBorderMatrixLoc = OpenGL.GetUniformLocation(shaderTriangleBorder, "worldMatrix");
                    shaderTriangleBorderOffsetLoc = OpenGL.GetUniformLocation(shaderTriangleBorder, "offset");
                    shaderTriangleBorderColorLoc = OpenGL.GetUniformLocation(shaderTriangleBorder, "color");

                    shaderOffsetRGB = OpenGLHelpers.RegisterShaderProgram(OpenGL, OpenGLHelpers.LoadShaderSource("OffsetRGB.vert"), OpenGLHelpers.LoadShaderSource("ShaderRGB.frag"));
                    shaderOffsetRGBMatrixLoc = OpenGL.GetUniformLocation(shaderOffsetRGB, "worldMatrix");
                    shaderOffsetRGBOffsetLoc = OpenGL.GetUniformLocation(shaderOffsetRGB, "offset");

                    shaderCirclePoint = OpenGLHelpers.RegisterShaderProgram(OpenGL, OpenGLHelpers.LoadShaderSource("CirclePoint.vert"), colorFragment, OpenGLHelpers.LoadShaderSource("CirclePoint.geom"));
                    shaderCirclePointMatrixLoc = OpenGL.GetUniformLocation(shaderCirclePoint, "worldMatrix");
                    shaderCirclePointColorLoc = OpenGL.GetUniformLocation(shaderCirclePoint, "color");
                    shaderCirclePointRadiusLoc = OpenGL.GetUniformLocation(shaderCirclePoint, "radius");
                }
            }
            catch (Exception)
            {
                return false;
            }

            return shaderUniformColor != 0 && shaderTriangleBorder != 0 && shaderOffsetRGB != 0 && shaderCirclePoint != 0;
        }

        /// <summary>
        /// Takes the bounds of the model to show, draws relative to their centre and fits the plan
        /// view to them.
        /// </summary>
        public void InitializeBounds(Bounds bounds)
        {
            ModelBounds = bounds;
            origin = ModelBounds.IsValid ? new Point3D(ModelBounds.Center.X, ModelBounds.Center.Y, 0) : new Point3D();
            OffsetOrigin = ModelBounds.IsValid ? ModelBounds.Center : null;
            ResetZoom(true, false);
        }

        #endregion

        #region Camera

        /// <summary>
        /// Fits the view to ModelBounds. With resetRotation the camera goes back to the plan view;
        /// with keepPan it stays on its target instead of the model centre.
        /// </summary>
        public void ResetZoom(bool resetRotation, bool keepPan)
        {
            if (resetRotation)
            {
                heading = 0;
                pitch = (float)(Math.PI / 2);
                rotated = false;
            }

            w = Math.Max(Width, 1);
            h = Math.Max(Height, 1);
            aspect = w / h;

            float width = ModelBounds.IsValid ? (float)Math.Max(ModelBounds.Size.X, ModelBounds.Size.Y * aspect) : 100f;
            StartZoom = zoom = width > 0 ? width : 1f;

            if (!keepPan)
            {
                target = new vec3(0, 0, ModelBounds.IsValid ? (float)ModelBounds.Center.Z : 0f);
            }

            RefreshView();
        }

        /// <summary>
        /// Centres the view on a point of the model, keeping the zoom.
        /// </summary>
        public void MoveToLocation(double x, double y)
        {
            target = new vec3((float)(x - origin.X), (float)(y - origin.Y), target.z);
            RefreshView();
        }

        /// <summary>
        /// Zooms about the mouse: each wheel notch away shows 1/1.2 of the width, and the point
        /// under the mouse stays in place in plan.
        /// </summary>
        public void Zoom(MouseEventArgs e)
        {
            if (e.Delta == 0 || driveThrough || streetView)
            {
                return;
            }

            float factor = (float)Math.Pow(1.2, -e.Delta / (double)SystemInformation.MouseWheelScrollDelta);

            if (Is2D)
            {
                vec3 fixedPoint = PlanePoint(e.X, e.Y);
                target = new vec3(fixedPoint.x + (target.x - fixedPoint.x) * factor, fixedPoint.y + (target.y - fixedPoint.y) * factor, target.z);
            }

            zoom *= factor;
            RefreshView();
        }

        /// <summary>
        /// Plan view only: shows the window between two pixel corners.
        /// </summary>
        public override void ZoomToWindow(float startX, float startY, float endX, float endY)
        {
            UnloadRenderItem(RenderItemType.ZoomWindow);

            if (!Is2D)
            {
                return;
            }

            vec3 a = PlanePoint((int)startX, (int)startY);
            vec3 b = PlanePoint((int)endX, (int)endY);
            float width = Math.Max(Math.Abs(b.x - a.x), Math.Abs(b.y - a.y) * aspect);

            target = new vec3((a.x + b.x) / 2, (a.y + b.y) / 2, target.z);
            if (width > 0)
            {
                zoom = width;
            }

            RefreshView();
        }

        /// <summary>
        /// Draws the zoom window from the mode's start point to the mouse, as four edges.
        /// </summary>
        public void UpdateZoomWindow(MouseEventArgs e)
        {
            vec3 a = PlanePoint((int)MouseStartX, (int)MouseStartY);
            vec3 b = PlanePoint(e.X, e.Y);
            float z = OverlayZ;

            var corners = new[] { new vec3(a.x, a.y, z), new vec3(b.x, a.y, z), new vec3(b.x, b.y, z), new vec3(a.x, b.y, z) };
            var vertices = new float[8 * 3];
            int k = 0;
            for (int i = 0; i < 4; i++)
            {
                foreach (vec3 corner in new[] { corners[i], corners[(i + 1) % 4] })
                {
                    vertices[k++] = corner.x;
                    vertices[k++] = corner.y;
                    vertices[k++] = corner.z;
                }
            }

            LoadRenderItem(RenderItemType.ZoomWindow, 8, vertices);
            DoRender();
        }

        /// <summary>
        /// Drags the model with the mouse from the mode's start point; the start moves along.
        /// </summary>
        public void Pan(MouseEventArgs e)
        {
            if (driveThrough || streetView)
            {
                return;
            }

            float dx = e.X - MouseStartX;
            float dy = e.Y - MouseStartY;
            float unitsPerPixel = zoom / Math.Max(w, 1f);
            Camera(out vec3 forward, out vec3 up, out vec3 right);

            target = Add(target, Add(Scale(right, -dx * unitsPerPixel), Scale(up, dy * unitsPerPixel)));
            MouseStartX = e.X;
            MouseStartY = e.Y;

            UpdateCamera();
            DoRender();
        }

        /// <summary>
        /// Ends a drag: the point clouds are loaded for the view it left.
        /// </summary>
        public override void PanFinal()
        {
            RefreshView();
        }

        /// <summary>
        /// Turns the camera with the mouse from the mode's start point: across changes the
        /// heading, up and down the tilt. In plan this starts the 3D view.
        /// </summary>
        public void Rotate(MouseEventArgs e)
        {
            float dx = e.X - MouseStartX;
            float dy = e.Y - MouseStartY;
            MouseStartX = e.X;
            MouseStartY = e.Y;

            if (dx == 0 && dy == 0)
            {
                return;
            }

            heading += dx * 0.01f;
            if (driveThrough || streetView)
            {
                pitch = Clamp(pitch + dy * 0.01f, -1.5f, 1.5f);
            }
            else
            {
                pitch = Clamp(pitch - dy * 0.01f, 0.05f, (float)(Math.PI / 2));
                rotated = true;
            }

            UpdateCamera();
            DoRender();
        }

        #endregion

        #region Drive-through and street view

        /// <summary>
        /// Puts the camera on the current alignment at its first chainage. False without an
        /// alignment.
        /// </summary>
        public bool StartDriveThrough()
        {
            Alignment alignment = Program.FileController.CurrentAlignment;
            if (alignment?.Horizontal?.Elements == null || alignment.Horizontal.Elements.Count <= 0)
            {
                return false;
            }

            SaveCamera();
            streetView = false;
            driveThrough = true;
            pitch = 0;
            UpdateDriveThrough(alignment.Horizontal.Elements.First().Chainage);
            return true;
        }

        /// <summary>
        /// Moves the drive-through camera to a chainage: on the alignment at the drive-through
        /// offsets, looking along it.
        /// </summary>
        public void UpdateDriveThrough(double ch)
        {
            Alignment alignment = Program.FileController.CurrentAlignment;
            CurCH = ch;
            if (!driveThrough || alignment?.Horizontal == null)
            {
                return;
            }

            double offset = ApplicationSettings.PointCloud.DriveThroughHorizontalOffset;
            Point2D here = alignment.Horizontal.CoordsAtChAndOffset(ch, offset);
            Point2D ahead = alignment.Horizontal.CoordsAtChAndOffset(ch + 1, offset);
            double level = alignment.Vertical?.Elements?.Count > 0 ? alignment.Vertical.GradeLevel(ch) : target.z;

            heading = (float)Math.Atan2(ahead.X - here.X, ahead.Y - here.Y);
            eye = new vec3((float)(here.X - origin.X), (float)(here.Y - origin.Y), (float)(level + ApplicationSettings.PointCloud.DriveThroughVerticalOffset));
            RefreshView();
        }

        /// <summary>
        /// Gives the camera back the view it had before the drive-through.
        /// </summary>
        public void EndDriveThrough()
        {
            if (driveThrough)
            {
                driveThrough = false;
                RestoreCamera();
            }
        }

        /// <summary>
        /// Stands the street-view camera at a point, at eye height (the drive-through vertical
        /// offset) above it, keeping its heading.
        /// </summary>
        public void UpdateStreetView(double x, double y, double z)
        {
            if (!streetView)
            {
                if (driveThrough)
                {
                    driveThrough = false;
                }
                else
                {
                    SaveCamera();
                }

                streetView = true;
                pitch = 0;
            }

            eye = new vec3((float)(x - origin.X), (float)(y - origin.Y), (float)(z + ApplicationSettings.PointCloud.DriveThroughVerticalOffset));
            RefreshView();
        }

        /// <summary>
        /// Gives the camera back the view it had before the street view.
        /// </summary>
        public void EndStreetView()
        {
            if (streetView)
            {
                streetView = false;
                RestoreCamera();
            }
        }

        #endregion

        #region Picking

        /// <summary>
        /// The model point under a pixel: where its line of sight meets the level of the camera
        /// target (in plan, the point at that level).
        /// </summary>
        public override CloudPoint GetPointFromScreenPoint(int screenX, int screenY)
        {
            vec3 p = PlanePoint(screenX, screenY);
            return new CloudPoint(p.x + origin.X, p.y + origin.Y, p.z);
        }

        /// <summary>
        /// The line of sight through a pixel in model coordinates: in plan from above the model to
        /// below it, in perspective from the camera out to its far plane.
        /// </summary>
        public override Ray GetRayFromScreenPoint(int screenX, int screenY)
        {
            SightLine(screenX, screenY, out vec3 start, out vec3 end);
            return new Ray
            {
                Origin = new Point3D(start.x + origin.X, start.y + origin.Y, start.z),
                End = new Point3D(end.x + origin.X, end.y + origin.Y, end.z)
            };
        }

        /// <summary>
        /// The background DTM point nearest to a plan point, or null.
        /// </summary>
        public virtual Point3D FindClosestModelPoint(Point2D point)
        {
            Point3D best = null;
            double bestDistance = double.MaxValue;

            foreach (DTM dtm in BackgroundDTMs())
            {
                Point3D candidate = dtm.GetClosestPoint(point);
                if (candidate == null)
                {
                    continue;
                }

                double distance = Math.Pow(candidate.X - point.X, 2) + Math.Pow(candidate.Y - point.Y, 2);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = candidate;
                }
            }

            return best;
        }

        /// <summary>
        /// The background DTM point nearest to a line of sight, or null.
        /// </summary>
        public virtual Point3D FindClosestModelPoint(Ray ray)
        {
            Point3D best = null;
            double bestDistance = double.MaxValue;

            foreach (DTM dtm in BackgroundDTMs())
            {
                Point3D candidate = dtm.GetClosestPoint(ray);
                if (candidate == null)
                {
                    continue;
                }

                double distance = DistanceToRay(candidate, ray);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = candidate;
                }
            }

            return best;
        }

        #endregion

        #region Line and polygon tools

        /// <summary>
        /// Adds a point to the temporary line and draws it.
        /// </summary>
        public void AddLinePoint(Point3D point)
        {
            if (point == null)
            {
                return;
            }

            if (TempLine == null)
            {
                TempLine = new Line();
            }

            TempLine.Points.Add(point);
            DrawPoints(RenderItemType.TempLine, TempLine.Points);
        }

        /// <summary>
        /// Draws the temporary line with the mouse point added to its end.
        /// </summary>
        public void AddLineRubberBand(Point3D point)
        {
            if (TempLine == null || TempLine.Points.Count <= 0 || point == null)
            {
                return;
            }

            DrawPoints(RenderItemType.TempLine, TempLine.Points.Concat(new[] { point }).ToList());
        }

        /// <summary>
        /// Adds a corner to the selection polygon and draws it.
        /// </summary>
        public void AddPolygonPoint(Point3D point)
        {
            if (point == null)
            {
                return;
            }

            if (SelectionPolygon == null)
            {
                SelectionPolygon = new ZonePolygon();
            }

            SelectionPolygon.Points.Add(new Point2D(point.X, point.Y));
            DrawPoints(RenderItemType.SelectionPolygon, SelectionPolygon.Points.Select(p => new Point3D(p.X, p.Y, OverlayZ)).ToList());
        }

        /// <summary>
        /// Draws the selection polygon closed through the mouse point.
        /// </summary>
        public void AddPolygonRubberBand(Point3D point)
        {
            if (SelectionPolygon == null || SelectionPolygon.Points.Count <= 0 || point == null)
            {
                return;
            }

            var ring = SelectionPolygon.Points.Select(p => new Point3D(p.X, p.Y, OverlayZ)).ToList();
            ring.Add(new Point3D(point.X, point.Y, OverlayZ));
            ring.Add(ring[0]);
            DrawPoints(RenderItemType.SelectionPolygon, ring);
        }

        /// <summary>
        /// Called when the selection polygon is complete; the scenes select with it.
        /// </summary>
        public virtual void FinalizePolygonSelection()
        {
        }

        /// <summary>
        /// Called when the volume polygon is complete; the DTM scene measures with it.
        /// </summary>
        public virtual void FinalizePolygonVolume()
        {
        }

        /// <summary>
        /// Adds a point picked with the mouse to the view's user points.
        /// </summary>
        public virtual void AddPoint(MouseEventArgs e)
        {
        }

        #endregion

        #region Point clouds

        /// <summary>
        /// True when a background model is a point cloud.
        /// </summary>
        public virtual bool ContainsPointClouds()
        {
            return BackgroundModels?.Any(m => m.Item1 is Octree) == true;
        }

        /// <summary>
        /// Loads the point-cloud nodes the current view needs: in plan those in the shown area that
        /// are not finer than a pixel, in 3D by distance from the camera.
        /// </summary>
        public void UpdatePointClouds()
        {
            if (!ContainsPointClouds())
            {
                DoRender();
                return;
            }

            if (Is2D)
            {
                float halfWidth = zoom / 2;
                float halfHeight = halfWidth / aspect;
                double bottom = ModelBounds.IsValid ? ModelBounds.Min.Z : target.z;
                double top = ModelBounds.IsValid ? ModelBounds.Max.Z : target.z;
                var visibleArea = new Bounds(
                    new Point3D(target.x - halfWidth + origin.X, target.y - halfHeight + origin.Y, bottom),
                    new Point3D(target.x + halfWidth + origin.X, target.y + halfHeight + origin.Y, top));

                UpdatePointClouds(zoom / Math.Max(w, 1f), visibleArea);
            }
            else
            {
                // At unit distance from the camera the view is 2 * HalfViewWidth units wide over
                // Width pixels (Bounds.CalcSpacingFromDistance takes the width at unit distance).
                UpdatePointClouds(2 * HalfViewWidth, Math.Max(Width, 1), new Point3D(eye.x + origin.X, eye.y + origin.Y, eye.z));
            }
        }

        /// <summary>
        /// Loads the nodes of the given spacing in the visible area. A plain scene has none.
        /// </summary>
        public virtual void UpdatePointClouds(double spacing, Bounds visibleArea)
        {
            DoRender();
        }

        /// <summary>
        /// Loads the nodes wanted at their distance from the camera. A plain scene has none.
        /// </summary>
        public virtual void UpdatePointClouds(double distance, int width, Point3D cameraPos)
        {
            DoRender();
        }

        #endregion

        #region Render items

        /// <summary>
        /// Replaces the overlay of a type with new vertices (and colours).
        /// </summary>
        public void LoadRenderItem(RenderItemType type, int count, float[] vertices, float[] colors = null)
        {
            UnloadRenderItem(type);

            if (vertices == null || count <= 0)
            {
                return;
            }

            var item = new RenderItem();
            CreateRenderItem(item, count, vertices, colors);
            RenderItems[type] = item;
        }

        /// <summary>
        /// Frees the overlay of a type and removes it.
        /// </summary>
        public void UnloadRenderItem(RenderItemType type)
        {
            if (RenderItems.TryGetValue(type, out RenderItem item))
            {
                DeleteRenderItem(item);
                RenderItems.Remove(type);
            }
        }

        /// <summary>
        /// Uploads vertices (attribute 0) and colours (attribute 1) into a vertex array of this
        /// scene's context and points the item at it.
        /// </summary>
        public void CreateRenderItem(RenderItem item, int count, float[] vertices, float[] colors)
        {
            if (item == null || vertices == null)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => CreateRenderItem(item, count, vertices, colors)));
                return;
            }

            DeleteRenderItem(item);

            lock (Program.MainForm.DrawLock)
            {
                MakeContextCurrent();

                uint[] names = new uint[3];
                var array = new uint[1];
                OpenGL.GenVertexArrays(1, array);
                names[0] = array[0];
                OpenGL.BindVertexArray(names[0]);

                var buffers = new uint[colors != null ? 2 : 1];
                OpenGL.GenBuffers(buffers.Length, buffers);
                Array.Copy(buffers, 0, names, 1, buffers.Length);
                BindAttribute(buffers[0], 0, vertices);
                if (colors != null)
                {
                    BindAttribute(buffers[1], 1, colors);
                }

                OpenGL.BindVertexArray(0);

                item.Vao = names[0];
                item.Count = count;
                renderItemBuffers[item] = names;
            }
        }

        /// <summary>
        /// Frees the vertex array and buffers of an item of this scene. Null is ignored.
        /// </summary>
        public void DeleteRenderItem(RenderItem item)
        {
            if (item == null)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => DeleteRenderItem(item)));
                return;
            }

            lock (Program.MainForm.DrawLock)
            {
                if (!renderItemBuffers.TryGetValue(item, out uint[] names))
                {
                    return;
                }

                MakeContextCurrent();
                renderItemBuffers.Remove(item);
                OpenGL.DeleteVertexArrays(1, new[] { names[0] });
                OpenGL.DeleteBuffers(2, new[] { names[1], names[2] });
                item.Vao = 0;
                item.Count = 0;
            }
        }

        /// <summary>
        /// Binds this scene's vertex array for an item of the shared store, creating it over the
        /// shared buffers the first time. False when the store no longer holds the item.
        /// </summary>
        public bool BindOrCreateVAO(SharedRenderItem item)
        {
            if (item == null)
            {
                return false;
            }

            if (!Program.MainForm.TryGetSharedBuffers(item, out uint vertexBuffer, out uint colorBuffer))
            {
                ForgetSharedRenderItem(item);
                return false;
            }

            if (!sharedVaos.TryGetValue(item, out uint vao))
            {
                var array = new uint[1];
                OpenGL.GenVertexArrays(1, array);
                vao = array[0];
                OpenGL.BindVertexArray(vao);
                BindAttribute(vertexBuffer, 0, null);
                if (colorBuffer != 0)
                {
                    BindAttribute(colorBuffer, 1, null);
                }

                sharedVaos[item] = vao;
            }

            OpenGL.BindVertexArray(vao);
            return true;
        }

        /// <summary>
        /// Draws a background DTM in its show colour: surfaces, lines and points as its settings
        /// ask.
        /// </summary>
        public void RenderBackground(DTM dtm, ShowSettings showSettings)
        {
            if (dtm == null || showSettings == null || shaderUniformColor == 0)
            {
                return;
            }

            var color = showSettings.ShowColor;
            Point3D offset = DataOffset(dtm.ModelOffset);

            OpenGL.UseProgram(shaderUniformColor);
            OpenGL.Uniform3(shaderUniformOffsetLoc, (float)offset.X, (float)offset.Y, 0f);
            OpenGL.Uniform4(shaderUniformColorLoc, color.R / 255f, color.G / 255f, color.B / 255f, 1f);

            if ((showSettings.ShowSurfaces || showSettings.ShowTriangles) && dtm.Surfaces != null)
            {
                foreach (TriangleSurface surface in dtm.Surfaces)
                {
                    if (BindOrCreateVAO(surface.RenderItem))
                    {
                        if (showSettings.ShowSurfaces)
                        {
                            OpenGL.DrawArrays(OpenGL.GL_TRIANGLES, 0, surface.RenderItem.Count.FirstOrDefault());
                        }
                    }
                }

                if (showSettings.ShowTriangles && shaderTriangleBorder != 0)
                {
                    OpenGL.UseProgram(shaderTriangleBorder);
                    OpenGL.Uniform3(shaderTriangleBorderOffsetLoc, (float)offset.X, (float)offset.Y, Is2D ? 0f : -0.01f);
                    OpenGL.Uniform4(shaderTriangleBorderColorLoc, color.R / 255f, color.G / 255f, color.B / 255f, 1f);
                    foreach (TriangleSurface surface in dtm.Surfaces)
                    {
                        if (BindOrCreateVAO(surface.RenderItem))
                        {
                            OpenGL.DrawArrays(OpenGL.GL_TRIANGLES, 0, surface.RenderItem.Count.FirstOrDefault());
                        }
                    }

                    OpenGL.UseProgram(shaderUniformColor);
                }
            }

            if (showSettings.ShowLines && dtm.LineFeatures != null)
            {
                foreach (LineFeatureCollection feature in dtm.LineFeatures.Values)
                {
                    if (BindOrCreateVAO(feature.RenderItem))
                    {
                        DrawStrips(OpenGL.GL_LINE_STRIP, feature.RenderItem.Count);
                    }
                }
            }

            if (showSettings.ShowPoints && dtm.PointFeatures != null)
            {
                OpenGL.PointSize(2);
                foreach (PointFeatureCollection feature in dtm.PointFeatures.Values)
                {
                    if (BindOrCreateVAO(feature.RenderItem))
                    {
                        DrawStrips(OpenGL.GL_POINTS, feature.RenderItem.Count);
                    }
                }
            }

            OpenGL.BindVertexArray(0);
            OpenGL.UseProgram(0);
        }

        /// <summary>
        /// Draws the nodes of a background point cloud that are loaded for this scene, in their own
        /// colours.
        /// </summary>
        public void RenderBackground(Octree octree, ShowSettings showSettings)
        {
            if (shaderOffsetRGB == 0 || octree?.SceneNodes == null || !octree.SceneNodes.TryGetValue(this, out List<OctreeNode> nodes) || nodes == null)
            {
                return;
            }

            Point3D offset = DataOffset(octree.TightBounds?.Center);
            OpenGL.UseProgram(shaderOffsetRGB);
            OpenGL.Uniform3(shaderOffsetRGBOffsetLoc, (float)offset.X, (float)offset.Y, 0f);
            OpenGL.PointSize(ApplicationSettings.PointCloud.GetPointSize(Type));

            foreach (OctreeNode node in nodes.ToList())
            {
                if (node?.RenderItem != null && BindOrCreateVAO(node.RenderItem))
                {
                    OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, node.RenderItem.Count.FirstOrDefault());
                }
            }

            OpenGL.BindVertexArray(0);
            OpenGL.UseProgram(0);
        }

        /// <summary>
        /// Takes a model out of this scene: the point-cloud nodes only it used are freed, and its
        /// vertex arrays over the shared items are dropped.
        /// </summary>
        public void UnloadModelFromScene(Datasource model)
        {
            if (model is Octree octree)
            {
                if (octree.SceneNodes != null && octree.SceneNodes.TryGetValue(this, out List<OctreeNode> nodes))
                {
                    octree.SceneNodes.Remove(this);
                    foreach (OctreeNode node in nodes ?? new List<OctreeNode>())
                    {
                        if (!octree.SceneNodes.Values.Any(other => other != null && other.Contains(node)))
                        {
                            ForgetSharedRenderItem(node.RenderItem);
                            node.UnloadNode();
                        }
                    }
                }

                if (octree.SelectedSceneNodes != null && octree.SelectedSceneNodes.TryGetValue(this, out List<(OctreeNode, RenderItem)> selected))
                {
                    octree.SelectedSceneNodes.Remove(this);
                    foreach ((OctreeNode, RenderItem) entry in selected ?? new List<(OctreeNode, RenderItem)>())
                    {
                        DeleteRenderItem(entry.Item2);
                    }
                }
            }
            else if (model is DTM dtm)
            {
                foreach (TriangleSurface surface in dtm.Surfaces ?? new List<TriangleSurface>())
                {
                    ForgetSharedRenderItem(surface.RenderItem);
                }

                foreach (LineFeatureCollection feature in dtm.LineFeatures?.Values ?? Enumerable.Empty<LineFeatureCollection>())
                {
                    ForgetSharedRenderItem(feature.RenderItem);
                }

                foreach (PointFeatureCollection feature in dtm.PointFeatures?.Values ?? Enumerable.Empty<PointFeatureCollection>())
                {
                    ForgetSharedRenderItem(feature.RenderItem);
                }
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && Program.MainForm != null)
            {
                Program.MainForm.SharedRenderItemDeleted -= ForgetSharedRenderItem;
            }

            base.Dispose(disposing);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            w = Math.Max(Width, 1);
            h = Math.Max(Height, 1);
            aspect = w / h;
            UpdateCamera();
            base.OnSizeChanged(e);
        }

        #region Helpers

        /// <summary>
        /// Level that overlays are drawn at: the top of the model.
        /// </summary>
        private float OverlayZ
        {
            get { return ModelBounds.IsValid ? (float)ModelBounds.Max.Z : target.z; }
        }

        /// <summary>
        /// Rebuilds the matrices, then loads the point clouds for the new view (which draws when
        /// done) or draws at once.
        /// </summary>
        private void RefreshView()
        {
            UpdateCamera();
            if (ContainsPointClouds())
            {
                UpdatePointClouds();
            }
            else
            {
                DoRender();
            }
        }

        /// <summary>
        /// The unit vectors of the camera: where it looks, its up and its right.
        /// </summary>
        private void Camera(out vec3 forward, out vec3 up, out vec3 right)
        {
            double sh = Math.Sin(heading), ch = Math.Cos(heading);
            double sp = Math.Sin(pitch), cp = Math.Cos(pitch);

            forward = new vec3((float)(cp * sh), (float)(cp * ch), (float)-sp);
            up = new vec3((float)(sp * sh), (float)(sp * ch), (float)cp);
            right = new vec3((float)ch, (float)-sh, 0f);
        }

        /// <summary>
        /// Builds the projection and view of the camera and places the eye.
        /// </summary>
        private void UpdateCamera()
        {
            Camera(out vec3 forward, out vec3 up, out vec3 right);
            float depth = Depth;

            if (driveThrough || streetView)
            {
                ProjectionMatrix = glm.perspective(VerticalFieldOfView, aspect, 0.1f, depth);
                ViewMatrix = glm.lookAt(eye, Add(eye, forward), up);
            }
            else if (Is2D)
            {
                eye = Add(target, Scale(forward, -depth / 2));
                ProjectionMatrix = glm.ortho(-zoom / 2, zoom / 2, -zoom / 2 / aspect, zoom / 2 / aspect, 0f, depth);
                ViewMatrix = glm.lookAt(eye, target, up);
            }
            else
            {
                eye = Add(target, Scale(forward, -zoom));
                ProjectionMatrix = glm.perspective(VerticalFieldOfView, aspect, zoom / 1000f, zoom + depth);
                ViewMatrix = glm.lookAt(eye, target, up);
            }
        }

        private float VerticalFieldOfView
        {
            get { return (float)(2 * Math.Atan(HalfViewWidth / aspect)); }
        }

        /// <summary>
        /// A length that spans the model and the view many times over, for clipping planes.
        /// </summary>
        private float Depth
        {
            get
            {
                double size = ModelBounds.IsValid ? Math.Max(ModelBounds.Size.X, Math.Max(ModelBounds.Size.Y, ModelBounds.Size.Z)) : 0;
                return (float)Math.Max(size, zoom) * 10f + 100f;
            }
        }

        /// <summary>
        /// The line of sight through a pixel, relative to the model centre.
        /// </summary>
        private void SightLine(int screenX, int screenY, out vec3 start, out vec3 end)
        {
            Camera(out vec3 forward, out vec3 up, out vec3 right);
            float nx = 2f * screenX / Math.Max(w, 1f) - 1f;
            float ny = 1f - 2f * screenY / Math.Max(h, 1f);
            float depth = Depth;

            if (Is2D)
            {
                vec3 onPlane = Add(target, Add(Scale(right, nx * zoom / 2), Scale(up, ny * zoom / 2 / aspect)));
                start = Add(onPlane, Scale(forward, -depth / 2));
                end = Add(onPlane, Scale(forward, depth / 2));
            }
            else
            {
                vec3 direction = Add(forward, Add(Scale(right, (float)(nx * HalfViewWidth)), Scale(up, (float)(ny * HalfViewWidth / aspect))));
                start = eye;
                end = Add(eye, Scale(direction, depth));
            }
        }

        /// <summary>
        /// Where the line of sight through a pixel meets the level of the camera target, relative
        /// to the model centre. A line that never comes down to it ends at the target distance.
        /// </summary>
        private vec3 PlanePoint(int screenX, int screenY)
        {
            SightLine(screenX, screenY, out vec3 start, out vec3 end);
            float dz = end.z - start.z;
            float level = (driveThrough || streetView) ? eye.z - (float)ApplicationSettings.PointCloud.DriveThroughVerticalOffset : target.z;

            if (Math.Abs(dz) > 1e-9f)
            {
                float t = (level - start.z) / dz;
                if (t > 0 && t <= 1)
                {
                    return Add(start, Scale(Sub(end, start), t));
                }
            }

            vec3 direction = Sub(end, start);
            float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
            return length > 0 ? Add(start, Scale(direction, zoom / length)) : start;
        }

        /// <summary>
        /// Uploads points, relative to the model centre, as the overlay of a type and draws.
        /// </summary>
        private void DrawPoints(RenderItemType type, List<Point3D> points)
        {
            var vertices = new float[points.Count * 3];
            int k = 0;
            foreach (Point3D p in points)
            {
                vertices[k++] = (float)(p.X - origin.X);
                vertices[k++] = (float)(p.Y - origin.Y);
                vertices[k++] = (float)p.Z;
            }

            LoadRenderItem(type, points.Count, vertices);
            DoRender();
        }

        /// <summary>
        /// Shader offset (subtracted from each vertex) that moves data stored relative to
        /// dataOrigin to this scene's origin.
        /// </summary>
        private Point3D DataOffset(Point3D dataOrigin)
        {
            return dataOrigin == null ? new Point3D() : new Point3D(origin.X - dataOrigin.X, origin.Y - dataOrigin.Y, 0);
        }

        private void DrawStrips(uint mode, List<int> counts)
        {
            int first = 0;
            foreach (int count in counts ?? new List<int>())
            {
                OpenGL.DrawArrays(mode, first, count);
                first += count;
            }
        }

        private void BindAttribute(uint buffer, uint index, float[] data)
        {
            OpenGL.BindBuffer(SharpGL.OpenGL.GL_ARRAY_BUFFER, buffer);
            if (data != null)
            {
                OpenGL.BufferData(SharpGL.OpenGL.GL_ARRAY_BUFFER, data, SharpGL.OpenGL.GL_STATIC_DRAW);
            }

            OpenGL.VertexAttribPointer(index, 3, SharpGL.OpenGL.GL_FLOAT, false, 0, IntPtr.Zero);
            OpenGL.EnableVertexAttribArray(index);
        }

        /// <summary>
        /// Frees this scene's vertex array over a shared item.
        /// </summary>
        private void ForgetSharedRenderItem(SharedRenderItem item)
        {
            if (item == null || !sharedVaos.TryGetValue(item, out uint vao))
            {
                return;
            }

            sharedVaos.Remove(item);
            if (IsDisposed)
            {
                return;
            }

            MethodInvoker delete = () =>
            {
                lock (Program.MainForm.DrawLock)
                {
                    MakeContextCurrent();
                    OpenGL.DeleteVertexArrays(1, new[] { vao });
                }
            };

            if (InvokeRequired)
            {
                BeginInvoke(delete);
            }
            else
            {
                delete();
            }
        }

        private IEnumerable<DTM> BackgroundDTMs()
        {
            return BackgroundModels?.Select(m => m.Item1).OfType<DTM>() ?? Enumerable.Empty<DTM>();
        }

        private static double DistanceToRay(Point3D p, Ray ray)
        {
            double dx = ray.End.X - ray.Origin.X, dy = ray.End.Y - ray.Origin.Y, dz = ray.End.Z - ray.Origin.Z;
            double px = p.X - ray.Origin.X, py = p.Y - ray.Origin.Y, pz = p.Z - ray.Origin.Z;
            double length = dx * dx + dy * dy + dz * dz;
            double t = length > 0 ? (px * dx + py * dy + pz * dz) / length : 0;
            double ex = px - t * dx, ey = py - t * dy, ez = pz - t * dz;
            return Math.Sqrt(ex * ex + ey * ey + ez * ez);
        }

        private void SaveCamera()
        {
            savedCamera = (target, heading, pitch, zoom, rotated);
        }

        private void RestoreCamera()
        {
            (target, heading, pitch, zoom, rotated) = savedCamera;
            RefreshView();
        }

        private static float Clamp(float value, float min, float max)
        {
            return Math.Max(min, Math.Min(max, value));
        }

        private static vec3 Add(vec3 a, vec3 b)
        {
            return new vec3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        private static vec3 Sub(vec3 a, vec3 b)
        {
            return new vec3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        private static vec3 Scale(vec3 a, float s)
        {
            return new vec3(a.x * s, a.y * s, a.z * s);
        }

        #endregion
    }
}
