/*
 * Renders a point-cloud octree and its background datasources through SharpGL inside a WinForms
 * control derived from BELMETOScene. InitializeShaders compiles four extra shader programs and
 * caches their uniform locations. Draw then writes the world matrix into each compiled program and
 * draws the background, the foreground octree nodes and the overlay items kept in RenderItems.
 * UpdatePointClouds runs the shared WorkerPool render worker to choose octree nodes and build
 * their render items, and calls DoRender when the work finishes without cancellation.
 * RedrawSelectedPoints and RedrawFilteredPoints drop zone-covered points, build position and
 * colour buffers per the colour setting, and load them as render items that later draws pick up.
 * Every GL call runs on the UI thread, under Program.MainForm.DrawLock, with this control's
 * context made current.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Services;
using PrileLin.Services;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using SharpGL;
using PrileLin.Modes;
using GlmNet;
using PrileLin.Views;
using System.ComponentModel;
using SharpGL.Enumerations;

namespace PrileLin.Controls
{
    public class PCScene : BELMETOScene
    {
        /// <summary>
        /// Program handle for the plain RGB point shader. Like every handle below, it stays 0 until
        /// InitializeShaders assigns it, and Draw and RenderForeground skip any program whose
        /// handle is still 0.
        /// </summary>
        private protected uint shaderRGB;
        /// <summary>
        /// Location of the "worldMatrix" uniform in shaderRGB. It is looked up once at
        /// initialization and rewritten on every Draw.
        /// </summary>
        private protected int shaderRGBMatrixLoc;

        /// <summary>
        /// Program handle for the RGBA shader pair. Draw writes the world matrix into it as well,
        /// through shaderRGBAMatrixLoc.
        /// </summary>
        private protected uint shaderRGBA;
        private protected int shaderRGBAMatrixLoc;

        /// <summary>
        /// Program built from 2DShader.vert together with the same fragment source used by
        /// shaderRGB.
        /// </summary>
        private protected uint shader2DRGB;
        private protected int shader2DRGBMatrixLoc;

        /// <summary>
        /// Program with vertex, geometry and fragment stages. RenderForeground selects it instead
        /// of shaderRGB when the foreground must be cut to a live cross-section clipping box.
        /// </summary>
        private protected uint shaderClippingRGB;
        private protected int shaderClippingRGBMatrixLoc;

        /// <summary>
        /// Receive the XY coordinates of the four clipping-box corners, each shifted by the
        /// foreground model's TightBounds centre before upload.
        /// </summary>
        private protected int shaderClippingRGBPoly1Loc;
        private protected int shaderClippingRGBPoly2Loc;
        private protected int shaderClippingRGBPoly3Loc;
        private protected int shaderClippingRGBPoly4Loc;

        /// <summary>
        /// Locations of the "min" and "max" uniforms. RenderForeground fills each with a full vec3:
        /// X and Y shifted by the model centre, Z sent unshifted.
        /// </summary>
        private protected int shaderClippingRGBMinZLoc;
        private protected int shaderClippingRGBMaxZLoc;

        /// <summary>
        /// Designer container, created in InitializeComponent and disposed in Dispose when
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Octree drawn as the main cloud. When it is null, RenderForeground draws nothing and the
        /// render worker skips the foreground search. CloseScene unloads its render data but leaves
        /// this reference set.
        /// </summary>
        public Octree ForegroundModel { get; set; }
        /// <summary>
        /// Raw filtered point list. GetActiveFilteredPoints removes the zone-covered points before
        /// RedrawFilteredPoints turns the rest into buffers.
        /// </summary>
        public List<CloudPoint> FilteredPoints { get; set; }
        /// <summary>
        /// Raw selected point list. It is filtered by GetActiveSelectedPoints and drawn through the
        /// SelectedPoints render item.
        /// </summary>
        public List<CloudPoint> SelectedPoints { get; set; }
        /// <summary>
        /// Running total that RedrawSelectedPoints and RedrawFilteredPoints add to when called with
        /// countPoints true. Nothing here resets it.
        /// </summary>
        public long PointsCount { get; set; }

        public PCScene()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the parent view and compiles this class's shader programs under DrawLock, then
        /// hands over to the base initialization. It returns the base result, or false if anything
        /// throws.
        /// </summary>
        public override bool InitializeShaders(PrileLin.Views.View parentView)
        {
            // Called from a worker thread, the method re-runs itself on the UI thread through
            // Invoke. Invoke blocks until that call ends, so the captured returnValue holds the
            // real result when it is returned.
            if (this.InvokeRequired)
            {
                bool returnValue = false;
                this.Invoke(new MethodInvoker(delegate () { returnValue = this.InitializeShaders(parentView); }));
                return returnValue;
            }

            try
            {
                // Assigned before the lock, so ParentView is set even when compilation later
                // fails.
                this.ParentView = parentView;
                // DrawLock is shared with Draw and CloseScene, so compiling shaders can never
                // interleave with a frame being drawn or with teardown.
                lock (Program.MainForm.DrawLock)
                {
                    // GL calls act on the thread's current context. Several scenes can share the
                    // thread, so the context is switched only when another one is current.
                    if (SharpGL.Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
                    {
                        OpenGL.MakeCurrent();
                    }

                    // Register the shaders.
                    shaderRGB = OpenGLHelpers.RegisterShaderProgram(this.OpenGL, OpenGLHelpers.LoadShaderSource("ShaderRGB.vert"), OpenGLHelpers.LoadShaderSource("ShaderRGB.frag"), false);
                    // A uniform location belongs to one program, so each lookup names the program
                    // it was compiled into.
                    shaderRGBMatrixLoc = OpenGL.GetUniformLocation(shaderRGB, "worldMatrix");
                    shaderRGBA = OpenGLHelpers.RegisterShaderProgram(this.OpenGL, OpenGLHelpers.LoadShaderSource("ShaderRGBA.vert"), OpenGLHelpers.LoadShaderSource("ShaderRGBA.frag"), false);
                    shaderRGBAMatrixLoc = OpenGL.GetUniformLocation(shaderRGBA, "worldMatrix");

                    shader2DRGB = OpenGLHelpers.RegisterShaderProgram(this.OpenGL, OpenGLHelpers.LoadShaderSource("2DShader.vert"), OpenGLHelpers.LoadShaderSource("ShaderRGB.frag"), false);
                    shader2DRGBMatrixLoc = OpenGL.GetUniformLocation(shader2DRGB, "worldMatrix");

                    // This overload takes a third source, the geometry stage, after the vertex and
                    // fragment sources.
                    shaderClippingRGB = OpenGLHelpers.RegisterShaderProgram(this.OpenGL, OpenGLHelpers.LoadShaderSource("ClippingRGB.vert"), OpenGLHelpers.LoadShaderSource("ClippingRGB.frag"), OpenGLHelpers.LoadShaderSource("ClippingRGB.geom"), false);
                    shaderClippingRGBMatrixLoc = OpenGL.GetUniformLocation(shaderClippingRGB, "worldMatrix");
                    shaderClippingRGBPoly1Loc = OpenGL.GetUniformLocation(shaderClippingRGB, "poly1");
                    shaderClippingRGBPoly2Loc = OpenGL.GetUniformLocation(shaderClippingRGB, "poly2");
                    shaderClippingRGBPoly3Loc = OpenGL.GetUniformLocation(shaderClippingRGB, "poly3");
                    shaderClippingRGBPoly4Loc = OpenGL.GetUniformLocation(shaderClippingRGB, "poly4");
                    // The uniform names in the shader are "min" and "max", although the fields are
                    // named MinZ and MaxZ.
                    shaderClippingRGBMinZLoc = OpenGL.GetUniformLocation(shaderClippingRGB, "min");
                    shaderClippingRGBMaxZLoc = OpenGL.GetUniformLocation(shaderClippingRGB, "max");
                }

                // Runs only after this class's programs exist, so the base setup follows a
                // successful compile. The base result decides the return value.
                return base.InitializeShaders(parentView);
            }
            catch (Exception)
            {
                // Any failure while loading, compiling or locating uniforms ends up here. The
                // caller only sees false, and the handles not yet assigned stay 0.
                return false;
            }
        }

        /// <summary>
        /// Releases GPU resources on the UI thread under DrawLock: first the foreground model, then
        /// each background model, then every render item. Exceptions are swallowed, so a failure
        /// part-way leaves the rest in place.
        /// </summary>
        public override void CloseScene()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate () { this.CloseScene(); }));
                return;
            }

            try
            {
                lock (Program.MainForm.DrawLock)
                {
                    if (SharpGL.Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
                    {
                        OpenGL.MakeCurrent();
                    }

                    // Only the GPU side of the foreground is unloaded here. The ForegroundModel
                    // property keeps its value.
                    UnloadModelFromScene(this.ForegroundModel);

                    if (BackgroundModels != null)
                    {
                        foreach ((Datasource, ShowSettings) backgroundModel in BackgroundModels)
                        {
                            UnloadModelFromScene(backgroundModel.Item1);
                        }
                        // Clearing and then nulling BackgroundModels makes Draw and both
                        // UpdatePointClouds overloads skip the background until a new list is
                        // assigned.
                        BackgroundModels.Clear();
                        BackgroundModels = null;
                    }

                    // The index i is never incremented. Each pass deletes and removes the key at
                    // position 0, so the loop ends when the dictionary is empty. With three items
                    // the count goes 3, 2, 1, 0. Removing inside a foreach over the same
                    // dictionary would throw instead.
                    int i = 0;
                    while (i < RenderItems.Keys.Count)
                    {
                        var key = RenderItems.Keys.ElementAt(i);
                        DeleteRenderItem(RenderItems[key]);
                        RenderItems.Remove(key);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Draws one frame. It clears the buffers, refreshes the world matrix in each compiled
        /// program, draws background models, then the foreground, then the overlay render items in
        /// a fixed order. Each overlay picks its own program and uniforms. Any exception aborts the
        /// rest of the frame without being reported.
        /// </summary>
        public override void Draw()
        {
            try
            {
                // Draw can be requested from any thread. The call is forwarded to the UI thread
                // and this invocation returns straight away after it.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate () { this.Draw(); }));
                    return;
                }

                lock (Program.MainForm.DrawLock)
                {
                    if (SharpGL.Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
                    {
                        OpenGL.MakeCurrent();
                    }

                    // Set the clear color.
                    Color backgroundColor = ApplicationSettings.PointCloud.GetBackgroundColor(Type);
                    // Colour bytes are scaled to 0..1 with alpha forced to 1. A background R of
                    // 128 becomes about 0.502.
                    OpenGL.ClearColor((float)backgroundColor.R / 255.0f, (float)backgroundColor.G / 255.0f, (float)backgroundColor.B / 255.0f, 1.0f);

                    //  Clear the color and depth buffer.
                    OpenGL.Clear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);

                    //  Enable the depth test.
                    OpenGL.Enable(OpenGL.GL_DEPTH_TEST);

                    int pointSize = ApplicationSettings.PointCloud.GetPointSize(Type);

                    // The matrix is flattened once and the same array is sent to every program
                    // below.
                    float[] worldMatrix = WorldMatrix.to_array();
                    // Uniform values are stored per program, so each program has to be made
                    // current with UseProgram before its matrix is written. Handles that are 0 are
                    // skipped.
                    if (shaderUniformColor != 0)
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.UniformMatrix4(shaderUniformMatrixLoc, 1, false, worldMatrix);
                    }
                    if (shaderTriangleBorder != 0)
                    {
                        OpenGL.UseProgram(shaderTriangleBorder);
                        OpenGL.UniformMatrix4(shaderTriangleBorderMatrixLoc, 1, false, worldMatrix);
                    }
                    if (shaderOffsetRGB != 0)
                    {
                        OpenGL.UseProgram(shaderOffsetRGB);
                        OpenGL.UniformMatrix4(shaderOffsetRGBMatrixLoc, 1, false, worldMatrix);
                    }
                    if (shaderClippingRGB != 0)
                    {
                        OpenGL.UseProgram(shaderClippingRGB);
                        OpenGL.UniformMatrix4(shaderClippingRGBMatrixLoc, 1, false, worldMatrix);
                    }
                    if (shaderRGB != 0)
                    {
                        OpenGL.UseProgram(shaderRGB);
                        OpenGL.UniformMatrix4(shaderRGBMatrixLoc, 1, false, worldMatrix);
                    }
                    if (shaderRGBA != 0)
                    {
                        OpenGL.UseProgram(shaderRGBA);
                        OpenGL.UniformMatrix4(shaderRGBAMatrixLoc, 1, false, worldMatrix);
                    }
                    // Unbinding leaves no program active, so every later drawing step must select
                    // its own.
                    OpenGL.UseProgram(0);

                    // Draw the Background Models using the RGB shader
                    if (BackgroundModels != null)
                    {
                        // Each entry pairs a datasource with its show settings. Null datasources
                        // are skipped, and only DTM and Octree types are drawn.
                        foreach ((Datasource, ShowSettings) backgroundModel in BackgroundModels)
                        {
                            if (backgroundModel.Item1 != null)
                            {
                                if (backgroundModel.Item1 is DTM dtm)
                                {
                                    RenderBackground(dtm, backgroundModel.Item2);
                                }
                                else if (backgroundModel.Item1 is Octree octree)
                                {
                                    RenderBackground(octree, backgroundModel.Item2);
                                }
                            }
                        }
                    }
                    // Drawn after the background, with the depth test still enabled, so depth
                    // decides the overlap between the two.
                    RenderForeground();

                    // Render offset string
                    if (ApplicationSettings.PointCloud.GetShowString(Type) && Program.FileController.CurrentAlignment != null && Program.FileController.CurrentAlignment.RenderItem != null)
                    {
                        // A null ModelOffset is replaced by a new Point3D, so the subtraction
                        // below always has two operands.
                        Point3D currentOrigin = Program.FileController.CurrentAlignment.ModelOffset;
                        if (currentOrigin == null)
                        {
                            currentOrigin = new Point3D();
                        }

                        if (OffsetOrigin != null)
                        {
                            // The difference becomes the shader's offset uniform. With
                            // OffsetOrigin (1000, 2000, 0) and origin (990, 1995, 0) the uniform
                            // receives (10, 5, 0).
                            Point3D offset = OffsetOrigin - currentOrigin;
                            vec3 pointVec = new vec3((float)offset.X, (float)offset.Y, (float)offset.Z);
                            OpenGL.UseProgram(shaderUniformColor);
                            OpenGL.Uniform3(shaderUniformOffsetLoc, pointVec.x, pointVec.y, pointVec.z);
                            Color c = ApplicationSettings.PointCloud.StringColor;
                            OpenGL.Uniform4(shaderUniformColorLoc, (float)c.R / 255.0f, (float)c.G / 255.0f, (float)c.B / 255.0f, 1.0f);
                            // The line is drawn only when BindOrCreateVAO reports success. The
                            // vertex count is the first entry of the item's Count, or 0 when it
                            // has none.
                            if (BindOrCreateVAO(Program.FileController.CurrentAlignment.RenderItem))
                            {
                                OpenGL.DrawArrays(OpenGL.GL_LINE_STRIP, 0, Program.FileController.CurrentAlignment.RenderItem.Count.FirstOrDefault());
                            }
                        }
                    }

                    // Render Selection Polygon Lines
                    if (SelectionPolygon != null && RenderItems.TryGetValue(RenderItemType.SelectionPolygon, out RenderItem selectionPolygonRenderItem))
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.Uniform4(shaderUniformColorLoc, 0, 0, 0, 0);
                        OpenGL.Uniform3(shaderUniformOffsetLoc, 0, 0, 0);
                        OpenGL.LineWidth(1);
                        OpenGL.BindVertexArray(selectionPolygonRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_LINE_STRIP, 0, selectionPolygonRenderItem.Count);
                    }

                    // Render Temp Line
                    if (TempLine != null && RenderItems.TryGetValue(RenderItemType.TempLine, out RenderItem tempLineRenderItem))
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.Uniform3(shaderUniformOffsetLoc, 0, 0, 0);
                        OpenGL.Uniform4(shaderUniformColorLoc, (float)TempLine.Color.R / 255.0f, (float)TempLine.Color.G / 255.0f, (float)TempLine.Color.B / 255.0f, 1);
                        OpenGL.LineWidth(1);
                        OpenGL.BindVertexArray(tempLineRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_LINE_STRIP, 0, tempLineRenderItem.Count);

                        if (ApplicationSettings.Line.ShowPoints)
                        {
                            // When UseLineColor is set, the line colour uniform stays in place, so
                            // the points share the line colour.
                            if (!ApplicationSettings.Line.UseLineColor)
                            {
                                OpenGL.Uniform4(shaderUniformColorLoc, (float)ApplicationSettings.Line.PointColor.R / 255.0f, (float)ApplicationSettings.Line.PointColor.G / 255.0f, (float)ApplicationSettings.Line.PointColor.B / 255.0f, 1);
                            }
                            OpenGL.PointSize(ApplicationSettings.Line.PointSize);
                            OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, tempLineRenderItem.Count);
                        }
                    }

                    // Render Point Indicator
                    if (RenderItems.TryGetValue(RenderItemType.PointIndicator, out RenderItem pointIndicatorRenderItem) && this.Is2D && shaderCirclePoint != 0)
                    {
                        OpenGL.UseProgram(shaderCirclePoint);
                        OpenGL.UniformMatrix4(shaderCirclePointMatrixLoc, 1, false, worldMatrix);
                        System.Drawing.Color c = ApplicationSettings.PointCloud.Indicator2DColor;
                        OpenGL.Uniform4(shaderCirclePointColorLoc, (float)c.R / 255.0f, (float)c.G / 255.0f, (float)c.B / 255.0f, 1.0f);
                        // Width / Size.X and Height / Size.Y are pixels per model unit across the
                        // model bounds, and the smaller one is used. It is divided by the zoom
                        // ratio and the result divides 14. For example, an 800x600 control over a
                        // 400x200 model gives min(2, 3) = 2; at a zoom ratio of 1 the radius is 7,
                        // and at a ratio of 2 it is 14.
                        float indicatorSize = 14.0f / (float)(Math.Min((double)Width / (double)ModelBounds.Size.X, (double)Height / (double)ModelBounds.Size.Y) / (this.ProjectedZoom / this.StartZoom));
                        OpenGL.Uniform1(shaderCirclePointRadiusLoc, indicatorSize);
                        OpenGL.LineWidth(1);
                        OpenGL.BindVertexArray(pointIndicatorRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, 1);
                    }

                    // Render Selection
                    if (RenderItems.TryGetValue(RenderItemType.SelectedPoints, out RenderItem selectedPointsRenderItem))
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.Uniform4(shaderUniformColorLoc, 1.0f, 0.5f, 1.0f, 1.0f);
                        OpenGL.Uniform3(shaderUniformOffsetLoc, 0, 0, 0);
                        OpenGL.PointSize(3.0f);
                        OpenGL.BindVertexArray(selectedPointsRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, selectedPointsRenderItem.Count);
                    }

                    // Render Zoom Window
                    if (RenderItems.TryGetValue(RenderItemType.ZoomWindow, out RenderItem zoomWindowRenderItem))
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.Uniform4(shaderUniformColorLoc, 0, 0, 0, 1);
                        OpenGL.Uniform3(shaderUniformOffsetLoc, 0, 0, 0);
                        OpenGL.LineWidth(1);
                        OpenGL.BindVertexArray(zoomWindowRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, zoomWindowRenderItem.Count);
                    }

                    // Restores the depth test and unbinds the VAO and program, so the next frame
                    // or scene starts with nothing bound.
                    OpenGL.Enable(OpenGL.GL_DEPTH_TEST);
                    OpenGL.BindVertexArray(0);
                    OpenGL.UseProgram(0);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Selects the clipping program or the plain RGB program, then draws the foreground
        /// octree's nodes that belong to this scene as points. Clipping is chosen only in 3D with
        /// ClipOutsideSection on, the parent in LiveSection mode, a two-point TempLine, and a valid
        /// clipping box from the cross-section view.
        /// </summary>
        private void RenderForeground()
        {
            if (ForegroundModel != null)
            {
                bool renderClippingBox = false;
                ClippingBox currentClippingBox = null;
                if (shaderClippingRGB != 0 && !Is2D && ApplicationSettings.Section.ClipOutsideSection)
                {
                    // im and im2 refer to the same object, and only one null test guards both.
                    IInterfaceMode im = this.ParentView as IInterfaceMode;
                    IInterfaceMode im2 = im;
                    if (im != null)
                    {
                        if (im2.CurrentInterfaceMode != null)
                        {
                            if (im2.CurrentInterfaceMode.Mode == InterfaceModes.LiveSection)
                            {
                                // A null TempLine gives a null count, which never equals 2, so no
                                // clipping is applied.
                                if (TempLine?.PointCount == 2)
                                {
                                    if (this.ParentView is ICrossSection cs)
                                    {
                                        // Any missing link in this chain gives null, and the plain
                                        // RGB program is used instead.
                                        currentClippingBox = cs?.SectionView?.SectionScene?.CurrentSection?.ClippingBox;
                                        if (currentClippingBox != null && currentClippingBox.IsValid)
                                        {
                                            renderClippingBox = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Uploads the box relative to the model centre. Corner (105, 210) with centre
                // (100, 200) is sent as (5, 10). Points must hold at least four corners.
                if (renderClippingBox && currentClippingBox != null)
                {
                    OpenGL.UseProgram(shaderClippingRGB);
                    Point3D center = ForegroundModel.TightBounds.Center;
                    OpenGL.Uniform2(shaderClippingRGBPoly1Loc, (float)(currentClippingBox.Points[0].X - center.X), (float)(currentClippingBox.Points[0].Y - center.Y));
                    OpenGL.Uniform2(shaderClippingRGBPoly2Loc, (float)(currentClippingBox.Points[1].X - center.X), (float)(currentClippingBox.Points[1].Y - center.Y));
                    OpenGL.Uniform2(shaderClippingRGBPoly3Loc, (float)(currentClippingBox.Points[2].X - center.X), (float)(currentClippingBox.Points[2].Y - center.Y));
                    OpenGL.Uniform2(shaderClippingRGBPoly4Loc, (float)(currentClippingBox.Points[3].X - center.X), (float)(currentClippingBox.Points[3].Y - center.Y));
                    OpenGL.Uniform3(shaderClippingRGBMinZLoc, (float)(currentClippingBox.Bounds.Min.X - center.X), (float)(currentClippingBox.Bounds.Min.Y - center.Y), (float)(currentClippingBox.Bounds.Min.Z));
                    OpenGL.Uniform3(shaderClippingRGBMaxZLoc, (float)(currentClippingBox.Bounds.Max.X - center.X), (float)(currentClippingBox.Bounds.Max.Y - center.Y), (float)(currentClippingBox.Bounds.Max.Z));
                    //Use Clipping RGB
                }
                else
                {
                    // With no clipping and no compiled RGB program, nothing is drawn. This early
                    // return also skips the final VAO unbind.
                    if (shaderRGB == 0)
                    {
                        return;
                    }
                    OpenGL.UseProgram(shaderRGB);
                }

                // The point size is read from settings for this scene type and applies to every
                // node drawn below.
                int pointSize = ApplicationSettings.PointCloud.GetPointSize(Type);
                OpenGL.PointSize(pointSize);
                // Selection scenes draw render items built for them in SelectedSceneNodes, keyed
                // by this scene. Those VAOs are bound directly. Other scene types go through
                // SceneNodes, and BindOrCreateVAO there can create a VAO on first use.
                if (Type == SceneType.SELECTION)
                {
                    if (ForegroundModel.SelectedSceneNodes.TryGetValue(this, out List<(OctreeNode, RenderItem)> renderInfos) && renderInfos != null && renderInfos.Count > 0)
                    {
                        foreach ((OctreeNode, RenderItem) sceneRenderItem in renderInfos)
                        {
                            if (sceneRenderItem.Item2 != null)
                            {
                                OpenGL.BindVertexArray(sceneRenderItem.Item2.Vao);
                                OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, sceneRenderItem.Item2.Count);
                            }
                        }
                    }
                }
                else
                {
                    if (ForegroundModel.SceneNodes.TryGetValue(this, out List<OctreeNode> sceneNodes) && sceneNodes != null & sceneNodes.Count > 0)
                    {
                        foreach (OctreeNode sNode in sceneNodes)
                        {
                            if (sNode.RenderItem != null && BindOrCreateVAO(sNode.RenderItem))
                            {
                                OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, sNode.RenderItem.Count.FirstOrDefault());
                            }
                        }
                    }
                }
            }
            // Runs whether or not a foreground model exists, leaving no VAO bound.
            OpenGL.BindVertexArray(0);
        }

        /// <summary>
        /// Rebuilds the render items for the nodes chosen by spacing and visible area. A running
        /// render job is cancelled, and messages are pumped until the worker is idle. New DoWork
        /// and completion delegates are then stored in WorkerPool, subscribed, and started.
        /// </summary>
        public override void UpdatePointClouds(double spacing, BELMETO.Models.Bounds visibleArea)
        {
            if (WorkerPool.RenderWorker.IsBusy)
            {
                WorkerPool.RenderWorker.CancelAsync();
                while (WorkerPool.RenderWorker.IsBusy)
                {
                    // DoEvents keeps processing UI messages while waiting, so other handlers can
                    // run during this loop.
                    Application.DoEvents();
                }
            }

            // Runs on the worker thread. The node search comes first, then a cancellation check,
            // then render-item updates for the chosen nodes. The event args are handed to every
            // helper.
            WorkerPool.RenderWorkerDoWork = delegate (object sender, DoWorkEventArgs e)
            {
                if (ForegroundModel != null)
                {
                    List<OctreeNode> nodesToLoad = new List<OctreeNode>();
                    GeometryExtensionMethods.FindNodesToLoad(ForegroundModel.Root, spacing, visibleArea, e, ref nodesToLoad);
                    // Stops before any update when a newer request cancelled this one, so no
                    // render items are built for a node set that is already stale.
                    if (WorkerPool.RenderWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Selection scenes rebuild their items against the parent's selection and
                    // deselection zones. Other scene types rebuild the ordinary node items.
                    if (Type == SceneType.SELECTION)
                    {
                        GeometryExtensionMethods.UpdateSelectedRenderItems(ForegroundModel, this, nodesToLoad, ParentView.Geometry.SelectionZones, ParentView.Geometry.DeselectionZones, e);
                    }
                    else
                    {
                        GeometryExtensionMethods.UpdateOriginalRenderItems(ForegroundModel, this, nodesToLoad, e);
                    }
                }

                // Each background octree gets its own node search and update. Background DTMs are
                // not processed here.
                if (BackgroundModels != null)
                {
                    foreach ((Datasource, ShowSettings) background in BackgroundModels)
                    {
                        if (background.Item1 is Octree node)
                        {
                            List<OctreeNode> nodesToLoad = new List<OctreeNode>();
                            GeometryExtensionMethods.FindNodesToLoad(node.Root, spacing, visibleArea, e, ref nodesToLoad);
                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            GeometryExtensionMethods.UpdateOriginalRenderItems(node, this, nodesToLoad, e);
                        }
                    }
                }
            };

            // Runs when the worker ends. Both delegates are unsubscribed first so the next request
            // attaches its own delegates alone. DoRender then runs under CloseLock unless the main
            // form has closed or the job was cancelled.
            WorkerPool.RenderWorkerCompleted = delegate (object sender, RunWorkerCompletedEventArgs e)
            {
                WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
                WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;

                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed || e.Cancelled)
                    {
                        return;
                    }

                    DoRender();
                }
            };

            // The delegates are subscribed only after being assigned above. The worker is idle at
            // this point, which RunWorkerAsync needs, because it throws while the worker is busy.
            WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
            WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;
            WorkerPool.RenderWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Same flow as the other overload, but nodes are chosen from the camera distance, the
        /// viewport width and the camera position instead of spacing and a visible area.
        /// </summary>
        public override void UpdatePointClouds(double distance, int width, Point3D cameraPos)
        {
            if (WorkerPool.RenderWorker.IsBusy)
            {
                WorkerPool.RenderWorker.CancelAsync();
                while (WorkerPool.RenderWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }

            WorkerPool.RenderWorkerDoWork = delegate (object sender, DoWorkEventArgs e)
            {
                if (ForegroundModel != null)
                {
                    List<OctreeNode> nodesToLoad = new List<OctreeNode>();
                    GeometryExtensionMethods.FindNodesToLoad(ForegroundModel.Root, distance, width, cameraPos, e, ref nodesToLoad);
                    if (WorkerPool.RenderWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (Type == SceneType.SELECTION)
                    {
                        GeometryExtensionMethods.UpdateSelectedRenderItems(ForegroundModel, this, nodesToLoad, ParentView.Geometry.SelectionZones, ParentView.Geometry.DeselectionZones, e);
                    }
                    else
                    {
                        GeometryExtensionMethods.UpdateOriginalRenderItems(ForegroundModel, this, nodesToLoad, e);
                    }
                }

                if (BackgroundModels != null)
                {
                    foreach ((Datasource, ShowSettings) background in BackgroundModels)
                    {
                        if (background.Item1 is Octree node)
                        {
                            List<OctreeNode> nodesToLoad = new List<OctreeNode>();
                            GeometryExtensionMethods.FindNodesToLoad(node.Root, distance, width, cameraPos, e, ref nodesToLoad);
                            if (WorkerPool.RenderWorker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            GeometryExtensionMethods.UpdateOriginalRenderItems(node, this, nodesToLoad, e);
                        }
                    }
                }
            };

            WorkerPool.RenderWorkerCompleted = delegate (object sender, RunWorkerCompletedEventArgs e)
            {
                WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
                WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;

                lock (Program.MainForm.CloseLock)
                {
                    if (Program.MainForm.IsClosed || e.Cancelled)
                    {
                        return;
                    }

                    DoRender();
                }
            };

            WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
            WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;
            WorkerPool.RenderWorker.RunWorkerAsync();
        }

        /// <summary>
        /// A non-null foreground is enough to report point clouds. Otherwise the base class
        /// decides.
        /// </summary>
        public override bool ContainsPointClouds()
        {
            if (ForegroundModel != null)
            {
                return true;
            }

            return base.ContainsPointClouds();
        }

        /// <summary>
        /// Turns the closed selection polygon into a zone and hands it to the view. The base class
        /// runs first. The polygon is read before it is unloaded and nulled at the end, so this
        /// order must be kept.
        /// </summary>
        public override void FinalizePolygonSelection()
        {
            base.FinalizePolygonSelection();
            if (ForegroundModel != null)
            {
                ZonePolygon zone = new ZonePolygon();
                foreach (Point2D pt in SelectionPolygon.Points)
                {
                    zone.Points.Add(pt);
                }

                // Zone bounds are derived against ModelBounds.
                zone.CalculateBounds(ModelBounds);

                if (ParentView is IInterfaceMode imView)
                {
                    // Without a current mode, the comparison with null is false, so the zone
                    // counts as a selection zone.
                    zone.IsDeselectionZone = (imView.CurrentInterfaceMode?.Mode == InterfaceModes.DeselectByPolygon);
                }

                if (ParentView is IPointCloudView pcView)
                {
                    pcView.AddZoneToScene(zone);
                }
            }

            this.UnloadRenderItem(RenderItemType.SelectionPolygon);
            this.SelectionPolygon = null;
            this.DoRender();
        }

        /// <summary>
        /// Rebuilds the SelectedPoints render item. An empty raw list or an empty filtered list
        /// unloads the item and re-renders. Otherwise each kept point becomes three floats of
        /// position and three of colour, chosen by the colour type. For example, point (1005.5,
        /// 2003, 12) with OffsetOrigin (1000, 2000) is stored as (5.5, 3, 12).
        /// </summary>
        public void RedrawSelectedPoints(bool countPoints = false)
        {
            if (SelectedPoints == null || SelectedPoints.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.SelectedPoints);
                DoRender();
                return;
            }

            List<CloudPoint> selectedPoints = GetActiveSelectedPoints();
            if (selectedPoints == null || selectedPoints.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.SelectedPoints);
                DoRender();
                return;
            }

            var offset = OffsetOrigin;
            float[] selPointBuf = new float[0];
            float[] selColorBuf = new float[0];
            int r = 0;
            int g = 0;
            int b = 0;
            // Multiplier that scales 0..255 colour bytes to 0..1. A value of 128 becomes about
            // 0.502.
            float colorDiv = 1 / 255f;
            ColorType colorType = ApplicationSettings.PointCloud.GetColorType(Type);
            // Shared write index. Each point writes slots i, i+1 and i+2 in both buffers, so the
            // two arrays stay aligned point by point.
            int i = 0;

            switch (colorType)
            {
                // Uses the point's own colour bytes. Only X and Y are shifted by the offset
                // origin; Z keeps its raw value.
                case ColorType.RGB:
                    {
                        selPointBuf = new float[selectedPoints.Count * 3];
                        selColorBuf = new float[selectedPoints.Count * 3];

                        for (int j = 0; j < selectedPoints.Count; j++)
                        {
                            var selpt = selectedPoints[j];
                            selPointBuf[i] = (float)(selpt.X - offset.X);
                            selColorBuf[i++] = selpt.R * colorDiv;
                            selPointBuf[i] = (float)(selpt.Y - offset.Y);
                            selColorBuf[i++] = selpt.G * colorDiv;
                            selPointBuf[i] = (float)selpt.Z;
                            selColorBuf[i++] = selpt.B * colorDiv;
                        }
                        break;
                    }
                case ColorType.HeightMap:
                    {
                        selPointBuf = new float[selectedPoints.Count * 3];
                        selColorBuf = new float[selectedPoints.Count * 3];
                        var heightMin = ModelBounds.Min.Z;
                        var heightMax = ModelBounds.Max.Z;
                        for (int j = 0; j < selectedPoints.Count; j++)
                        {
                            var selpt = selectedPoints[j];
                            // Maps the point's Z, taken within the model's Z range, to r, g and b
                            // through the ref arguments.
                            Conversions.GetHeightMapFromPoint(ModelBounds.Min.Z, ModelBounds.Max.Z, selpt.Z, ref r, ref g, ref b);
                            selPointBuf[i] = (float)(selpt.X - offset.X);
                            selColorBuf[i++] = r * colorDiv;
                            selPointBuf[i] = (float)(selpt.Y - offset.Y);
                            selColorBuf[i++] = g * colorDiv;
                            selPointBuf[i] = (float)selpt.Z;
                            selColorBuf[i++] = b * colorDiv;
                        }
                        break;
                    }
                case ColorType.GrayScale:
                    {
                        selPointBuf = new float[selectedPoints.Count * 3];
                        selColorBuf = new float[selectedPoints.Count * 3];
                        for (int j = 0; j < selectedPoints.Count; j++)
                        {
                            var selpt = selectedPoints[j];
                            // One gray value fills all three channels.
                            float gsA = Conversions.GetGrayScaleFromColor(selpt.R, selpt.G, selpt.B) * colorDiv;
                            selPointBuf[i] = (float)(selpt.X - offset.X);
                            selColorBuf[i++] = gsA;
                            selPointBuf[i] = (float)(selpt.Y - offset.Y);
                            selColorBuf[i++] = gsA;
                            selPointBuf[i] = (float)selpt.Z;
                            selColorBuf[i++] = gsA;
                        }
                        break;
                    }
                // Lists are used because out-of-range points can be skipped, so the output size
                // isn't known in advance.
                case ColorType.Intensity:
                    {
                        List<float> points = new List<float>();
                        List<float> colors = new List<float>();
                        ushort intensity = 0;
                        int minI = ApplicationSettings.PointCloud.IntensityConverter.MinIntensity;
                        int maxI = ApplicationSettings.PointCloud.IntensityConverter.MaxIntensity;
                        // Out-of-range mode 0 keeps the point's own RGB, mode 1 uses the first or
                        // last colour of the intensity list, and any other value drops the point.
                        int outOfRange = ApplicationSettings.PointCloud.IntensityConverter.OutOfRangeMode;
                        // On an empty colour list, FirstOrDefault and LastOrDefault return the
                        // default tuple, whose colours are default Color values.
                        Color firstIntensityColor = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.FirstOrDefault().Item1;
                        Color lastIntensityColor = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.LastOrDefault().Item2;
                        for (int j = 0; j < selectedPoints.Count; j++)
                        {
                            var selpt = selectedPoints[j];
                            intensity = selpt.Intensity;
                            // With minI 100 and maxI 2000, intensity 50 is below range and in mode
                            // 1 takes the first list colour. Intensity 2500 takes the last colour.
                            if (intensity < minI || intensity > maxI)
                            {
                                if (outOfRange == 0)
                                {
                                    points.Add((float)(selpt.X - offset.X));
                                    points.Add((float)(selpt.Y - offset.Y));
                                    points.Add((float)selpt.Z);
                                    colors.Add(selpt.R * colorDiv);
                                    colors.Add(selpt.G * colorDiv);
                                    colors.Add(selpt.B * colorDiv);
                                }
                                else if (outOfRange == 1)
                                {
                                    points.Add((float)(selpt.X - offset.X));
                                    points.Add((float)(selpt.Y - offset.Y));
                                    points.Add((float)selpt.Z);
                                    if (intensity < minI)
                                    {
                                        colors.Add(firstIntensityColor.R * colorDiv);
                                        colors.Add(firstIntensityColor.G * colorDiv);
                                        colors.Add(firstIntensityColor.B * colorDiv);
                                    }
                                    else
                                    {
                                        colors.Add(lastIntensityColor.R * colorDiv);
                                        colors.Add(lastIntensityColor.G * colorDiv);
                                        colors.Add(lastIntensityColor.B * colorDiv);
                                    }
                                }
                            }
                            else
                            {
                                points.Add((float)(selpt.X - offset.X));
                                points.Add((float)(selpt.Y - offset.Y));
                                points.Add((float)selpt.Z);
                                // In-range intensities get their colour from the converter through
                                // the ref arguments.
                                ApplicationSettings.PointCloud.IntensityConverter.GetIntensityColor(intensity, ref r, ref g, ref b);
                                colors.Add(r * colorDiv);
                                colors.Add(g * colorDiv);
                                colors.Add(b * colorDiv);
                            }
                        }
                        selPointBuf = points.ToArray();
                        selColorBuf = colors.ToArray();
                        break;
                    }
            }

            // Three floats per point, so 30 floats give 10 points. In intensity mode this can be
            // fewer than the number of active points.
            int count = selPointBuf.Length / 3;
            if (countPoints)
            {
                PointsCount += count;
            }
            // Stored under the SelectedPoints key that Draw looks up on the next frame.
            LoadRenderItem(RenderItemType.SelectedPoints, count, selPointBuf, selColorBuf);

            DoRender();
        }

        /// <summary>
        /// Returns the selected points not masked by zones. A point is dropped when it lies in XY
        /// inside a selection zone whose Filtered flag is false, or inside any deselection zone. An
        /// exception returns the points collected up to that moment.
        /// </summary>
        public List<CloudPoint> GetActiveSelectedPoints()
        {
            List<CloudPoint> activePoints = new List<CloudPoint>();
            try
            {
                // An empty list, or a view without geometry, returns an empty list. A null
                // ParentView throws here, and the catch below returns the empty list.
                if (SelectedPoints == null || SelectedPoints.Count <= 0 || ParentView.Geometry == null)
                {
                    return activePoints;
                }

                foreach (CloudPoint sp in SelectedPoints)
                {
                    bool keep = true;
                    // The first matching zone is enough, so the search breaks out at once.
                    foreach (ZonePolygon p in ParentView.Geometry.SelectionZones)
                    {
                        if (!p.Filtered && p.InPoly2D(sp.X, sp.Y))
                        {
                            keep = false;
                            break;
                        }
                    }

                    if (keep)
                    {
                        foreach (ZonePolygon p in ParentView.Geometry.DeselectionZones)
                        {
                            if (p.InPoly2D(sp.X, sp.Y))
                            {
                                keep = false;
                                break;
                            }
                        }

                        if (keep)
                        {
                            activePoints.Add(sp);
                        }
                    }
                }

                return activePoints;
            }
            catch
            {
                return activePoints;
            }
        }

        /// <summary>
        /// Applies the same zone rule as GetActiveSelectedPoints to FilteredPoints. A null
        /// ParentView is handled by the null-conditional check instead of through the catch.
        /// </summary>
        public List<CloudPoint> GetActiveFilteredPoints()
        {
            List<CloudPoint> activePoints = new List<CloudPoint>();
            try
            {
                if (FilteredPoints == null || FilteredPoints.Count <= 0 || ParentView?.Geometry == null)
                {
                    return activePoints;
                }

                foreach (CloudPoint fp in FilteredPoints)
                {
                    bool keep = true;
                    foreach (ZonePolygon p in ParentView.Geometry.SelectionZones)
                    {
                        if (!p.Filtered && p.InPoly2D(fp.X, fp.Y))
                        {
                            keep = false;
                            break;
                        }
                    }

                    if (keep)
                    {
                        foreach (ZonePolygon p in ParentView.Geometry.DeselectionZones)
                        {
                            if (p.InPoly2D(fp.X, fp.Y))
                            {
                                keep = false;
                                break;
                            }
                        }

                        if (keep)
                        {
                            activePoints.Add(fp);
                        }
                    }
                }

                return activePoints;
            }
            catch
            {
                return activePoints;
            }
        }

        /// <summary>
        /// Mirrors RedrawSelectedPoints for FilteredPoints, using the same offset, colour and
        /// intensity rules. The result is stored under the FilteredPoints render item key.
        /// </summary>
        public void RedrawFilteredPoints(bool countPoints = false)
        {
            if (FilteredPoints == null || FilteredPoints.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.FilteredPoints);
                DoRender();
                return;
            }

            List<CloudPoint> filteredPoints = GetActiveFilteredPoints();
            if (filteredPoints == null || filteredPoints.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.FilteredPoints);
                DoRender();
                return;
            }

            var offset = OffsetOrigin;
            float[] filtPointBuf = new float[0];
            float[] filtColorBuf = new float[0];
            int r = 0;
            int g = 0;
            int b = 0;
            float colorDiv = 1 / 255f;
            ColorType colorType = ApplicationSettings.PointCloud.GetColorType(Type);
            int i = 0;

            switch (colorType)
            {
                case ColorType.RGB:
                    {
                        filtPointBuf = new float[filteredPoints.Count * 3];
                        filtColorBuf = new float[filteredPoints.Count * 3];

                        for (int j = 0; j < filteredPoints.Count; j++)
                        {
                            var fpt = filteredPoints[j];
                            filtPointBuf[i] = (float)(fpt.X - offset.X);
                            filtColorBuf[i++] = fpt.R * colorDiv;
                            filtPointBuf[i] = (float)(fpt.Y - offset.Y);
                            filtColorBuf[i++] = fpt.G * colorDiv;
                            filtPointBuf[i] = (float)fpt.Z;
                            filtColorBuf[i++] = fpt.B * colorDiv;
                        }
                        break;
                    }
                case ColorType.HeightMap:
                    {
                        filtPointBuf = new float[filteredPoints.Count * 3];
                        filtColorBuf = new float[filteredPoints.Count * 3];
                        var heightMin = ModelBounds.Min.Z;
                        var heightMax = ModelBounds.Max.Z;
                        for (int j = 0; j < filteredPoints.Count; j++)
                        {
                            var fpt = filteredPoints[j];
                            Conversions.GetHeightMapFromPoint(ModelBounds.Min.Z, ModelBounds.Max.Z, fpt.Z, ref r, ref g, ref b);
                            filtPointBuf[i] = (float)(fpt.X - offset.X);
                            filtColorBuf[i++] = r * colorDiv;
                            filtPointBuf[i] = (float)(fpt.Y - offset.Y);
                            filtColorBuf[i++] = g * colorDiv;
                            filtPointBuf[i] = (float)fpt.Z;
                            filtColorBuf[i++] = b * colorDiv;
                        }
                        break;
                    }
                case ColorType.GrayScale:
                    {
                        filtPointBuf = new float[filteredPoints.Count * 3];
                        filtColorBuf = new float[filteredPoints.Count * 3];
                        for (int j = 0; j < filteredPoints.Count; j++)
                        {
                            var fpt = filteredPoints[j];
                            float gsA = Conversions.GetGrayScaleFromColor(fpt.R, fpt.G, fpt.B) * colorDiv;
                            filtPointBuf[i] = (float)(fpt.X - offset.X);
                            filtColorBuf[i++] = gsA;
                            filtPointBuf[i] = (float)(fpt.Y - offset.Y);
                            filtColorBuf[i++] = gsA;
                            filtPointBuf[i] = (float)fpt.Z;
                            filtColorBuf[i++] = gsA;
                        }
                        break;
                    }
                case ColorType.Intensity:
                    {
                        List<float> points = new List<float>();
                        List<float> colors = new List<float>();
                        ushort intensity = 0;
                        int minI = ApplicationSettings.PointCloud.IntensityConverter.MinIntensity;
                        int maxI = ApplicationSettings.PointCloud.IntensityConverter.MaxIntensity;
                        int outOfRange = ApplicationSettings.PointCloud.IntensityConverter.OutOfRangeMode;
                        Color firstIntensityColor = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.FirstOrDefault().Item1;
                        Color lastIntensityColor = ApplicationSettings.PointCloud.IntensityConverter.IntensityColorList.LastOrDefault().Item2;
                        for (int j = 0; j < filteredPoints.Count; j++)
                        {
                            var fpt = filteredPoints[j];
                            intensity = fpt.Intensity;
                            if (intensity < minI || intensity > maxI)
                            {
                                if (outOfRange == 0)
                                {
                                    points.Add((float)(fpt.X - offset.X));
                                    points.Add((float)(fpt.Y - offset.Y));
                                    points.Add((float)fpt.Z);
                                    colors.Add(fpt.R * colorDiv);
                                    colors.Add(fpt.G * colorDiv);
                                    colors.Add(fpt.B * colorDiv);
                                }
                                else if (outOfRange == 1)
                                {
                                    points.Add((float)(fpt.X - offset.X));
                                    points.Add((float)(fpt.Y - offset.Y));
                                    points.Add((float)fpt.Z);
                                    if (intensity < minI)
                                    {
                                        colors.Add(firstIntensityColor.R * colorDiv);
                                        colors.Add(firstIntensityColor.G * colorDiv);
                                        colors.Add(firstIntensityColor.B * colorDiv);
                                    }
                                    else
                                    {
                                        colors.Add(lastIntensityColor.R * colorDiv);
                                        colors.Add(lastIntensityColor.G * colorDiv);
                                        colors.Add(lastIntensityColor.B * colorDiv);
                                    }
                                }
                            }
                            else
                            {
                                points.Add((float)(fpt.X - offset.X));
                                points.Add((float)(fpt.Y - offset.Y));
                                points.Add((float)fpt.Z);
                                ApplicationSettings.PointCloud.IntensityConverter.GetIntensityColor(intensity, ref r, ref g, ref b);
                                colors.Add(r * colorDiv);
                                colors.Add(g * colorDiv);
                                colors.Add(b * colorDiv);
                            }
                        }
                        filtPointBuf = points.ToArray();
                        filtColorBuf = colors.ToArray();
                        break;
                    }
            }

            // As in the selected version, the count comes from the buffer length, so points
            // dropped in intensity mode are not counted.
            int count = filtPointBuf.Length / 3;
            if (countPoints)
            {
                PointsCount += count;
            }
            LoadRenderItem(RenderItemType.FilteredPoints, count, filtPointBuf, filtColorBuf);
            DoRender();
        }

        /// <summary>
        /// Picks the cloud point under the mouse with a ray from the screen position and records it
        /// as a new coded point. The current point display is updated, and the point goes into the
        /// view's geometry and scene.
        /// </summary>
        public override void AddPoint(MouseEventArgs e)
        {
            double x = 0;
            double y = 0;
            double z = 0;
            byte r = 0;
            byte g = 0;
            byte b = 0;
            ushort intensity = 0;
            // Only point-cloud views can pick points. Any other parent view ends the call.
            if (!(ParentView is IPointCloudView pcView))
            {
                return;
            }
            // Any section in progress is cancelled before the pick.
            if (ParentView is ICrossSection csView)
            {
                csView.CancelSection();
            }
            // Selection scenes search only the filtered and selected points that pass the zones.
            // Other scene types search the whole current octree. A failed search returns without
            // changing anything.
            if (this.Type == SceneType.SELECTION)
            {
                if (!OctreeInterop.FindClosePointFromSelection(GetRayFromScreenPoint(e.X, e.Y), FilteredPoints, SelectedPoints, ParentView.Geometry.SelectionZones, ParentView.Geometry.DeselectionZones, pcView.CurrentOctree, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity))
                {
                    return;
                }
            }
            else
            {
                if (!OctreeInterop.FindClosestPoint(GetRayFromScreenPoint(e.X, e.Y), pcView.CurrentOctree, ref x, ref y, ref z, ref r, ref g, ref b, ref intensity))
                {
                    return;
                }
            }

            // Sends the picked coordinates and colour bytes to the view's current-point display.
            pcView.UpdateCurrentPoint(x, y, z, r, g, b, false, "", false);
            Feature lastPointFeature = ApplicationSettings.Feature.LastPointFeature;
            CodedPoint cp = new CodedPoint(x, y, z, 0, 0, 0, "", 0.2f);
            // When a last-used feature exists, its colour and code replace the defaults given to
            // the constructor.
            if (lastPointFeature != null)
            {
                cp.Color = Color.FromArgb(lastPointFeature.R, lastPointFeature.G, lastPointFeature.B);
                cp.Code = lastPointFeature.Code;
            }
            // Thickness is overwritten in every case from the current point width setting.
            cp.Thickness = (float)ApplicationSettings.Feature.CurrentPointWidth;
            // The ID is the point count before Add. With three points already stored, the new
            // point gets ID 3, which is also its index after Add.
            cp.SetID(ParentView.Geometry.Points.Count);
            ParentView.Geometry.Points.Add(cp);
            pcView.AddPointToScene(cp);
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer container only on the disposing path. The base Dispose runs in
        /// both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
