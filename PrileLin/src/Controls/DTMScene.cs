/*
 * Provides a map-terrain scene control that draws a foreground triangulated terrain model, any
 * background terrain or octree point-cloud models, and interaction overlays (selected and
 * highlighted points, selection polygon, temporary line, 2D point indicator, current alignment
 * string, zoom window) through OpenGL shader programs. Draw and CloseScene both run on the UI
 * thread under the main form's DrawLock and make this control's render context current before
 * touching GL state. The two UpdatePointClouds overloads gather octree nodes on a shared
 * background worker and call DoRender when it finishes. Polygon selection adds foreground points
 * to SelectedPointsList, and polygon volume reports cut and fill against the first background
 * model; both then clear the selection polygon.
 */
namespace PrileLin.Controls
{
    using PrileLin.Services;
    using GlmNet;
    using BELMETO;
    using BELMETO.Models;
    using BELMETO.Models.Rendering;
    using BELMETO.Services;
    using BELMETO.Volumes;
    using SharpGL;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Timers;
    using System.Windows.Forms;

    public class DTMScene : BELMETOScene
    {
        /// <summary>
        /// Designer container; InitializeComponent creates it and Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Terrain drawn in the foreground; when its bounds are valid, Draw takes the scene's
        /// OffsetOrigin from its ModelOffset, and picking, selection and volume work on it.
        /// </summary>
        public DTM ForegroundModel { get; set; }

        /// <summary>
        /// Points picked by polygon selection; RedrawSelectedPoints turns this set into the
        /// SelectedPoints render item, and a null or empty set removes that item.
        /// </summary>
        public HashSet<DTMPoint> SelectedPointsList { get; set; }

        /// <summary>
        /// Points drawn in the highlight colour by RedrawHighlightedPoints; RedrawSelectedPoints
        /// clears this set before it rebuilds the selection.
        /// </summary>
        public HashSet<DTMPoint> HighlightedPointsList { get; set; }

        public DTMScene()
        {
            //
            // This call is required by the Windows Form Designer.
            //
            InitializeComponent();
        }

        #region Scene Helper Methods

        /// <summary>
        /// Unloads the foreground model through the file controller and then releases every render
        /// item of this scene; if the controller refuses the unload, the scene is left untouched.
        /// </summary>
        public override void CloseScene()
        {
            // Calls from other threads are marshalled to the UI thread with a blocking Invoke, so
            // GL work only happens on the thread that owns the control.
            if (InvokeRequired)
            {
                _ = Invoke((MethodInvoker)delegate { CloseScene(); });
                return;
            }

            // Any exception during shutdown is swallowed, so a failed unload leaves the scene in
            // whatever partial state it reached.
            try
            {
                // DrawLock is also taken by Draw, so a frame can't be rendered halfway through the
                // unload.
                lock (Program.MainForm.DrawLock)
                {
                    // this should not be need but we do need to ensure the scene
                    // shows with the correct context so the unload works as expected
                    if (Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
                    {
                        OpenGL.MakeCurrent();
                    }

                    // A false result stops the close here, before any GL resources are released.
                    if (!Program.FileController.UnloadFile(ForegroundModel))
                    {
                        return;
                    }

                    UnloadModelFromScene(ForegroundModel);

                    // i is never incremented and stays at zero, so the loop only ends once the
                    // UnloadRenderItem calls have emptied RenderItems; each pass unloads whatever
                    // key is first at that moment.
                    for (int i = 0; i < RenderItems.Keys.Count;)
                    {
                        UnloadRenderItem(RenderItems.Keys.ElementAt(i));
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Renders one frame in a fixed order: background models, foreground terrain, selected
        /// points, highlighted points, selection polygon, temporary line, 2D indicator, alignment
        /// string, zoom window. Because depth testing is off in 2D, later items are painted over
        /// earlier ones there. Exceptions are swallowed, so a failing frame just leaves the buffer
        /// as far as it got.
        /// </summary>
        public override void Draw()
        {
            try
            {
                if (InvokeRequired)
                {
                    _ = Invoke((MethodInvoker)delegate { Draw(); });
                    return;
                }

                // Shared with CloseScene so drawing never overlaps resource release.
                lock (Program.MainForm.DrawLock)
                {
                    // this should not be need but we do need to ensure the scene
                    // shows with the correct context
                    if (Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
                    {
                        OpenGL.MakeCurrent();
                    }

                    // The colour setting uses 0-255 bytes, while GL wants 0-1 floats, hence the
                    // division by 255; alpha is cleared to 0.
                    OpenGL.ClearColor(ApplicationSettings.DTM.BackgroundColor.R / 255.0f,
                                 ApplicationSettings.DTM.BackgroundColor.G / 255.0f,
                                 ApplicationSettings.DTM.BackgroundColor.B / 255.0f,
                                 0);

                    OpenGL.Clear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);

                    // 2D views draw flat without depth testing; in 3D LessThanOrEqual lets a later
                    // draw at the same depth still show, which the overlays below depend on.
                    if (Is2D)
                    {
                        OpenGL.Disable(OpenGL.GL_DEPTH_TEST);
                    }
                    else
                    {
                        OpenGL.Enable(OpenGL.GL_DEPTH_TEST);
                        OpenGL.DepthFunc(SharpGL.Enumerations.DepthFunction.LessThanOrEqual);
                    }

                    // Reset every frame, so the offset is null whenever there is no foreground
                    // model or its bounds are invalid; the alignment drawing and the selected
                    // point buffers both read it.
                    OffsetOrigin = null;

                    if (ForegroundModel != null
                        && ForegroundModel.Bounds.IsValid)
                    {
                        OffsetOrigin = ForegroundModel.ModelOffset;
                    }

                    // The world matrix is flattened once and uploaded to each shader program that
                    // exists; a program id of 0 means the shader wasn't created, and that program
                    // is skipped.
                    var worldMatrixArray = WorldMatrix.to_array();

                    // configure the shaders to use the latest world view matrix
                    if (shaderUniformColor != 0)
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.UniformMatrix4(shaderUniformMatrixLoc, 1, false, worldMatrixArray);
                    }

                    if (shaderTriangleBorder != 0)
                    {
                        OpenGL.UseProgram(shaderTriangleBorder);
                        OpenGL.UniformMatrix4(shaderTriangleBorderMatrixLoc, 1, false, worldMatrixArray);
                    }

                    if (shaderOffsetRGB != 0)
                    {
                        OpenGL.UseProgram(shaderOffsetRGB);
                        OpenGL.UniformMatrix4(shaderOffsetRGBMatrixLoc, 1, false, worldMatrixArray);
                    }

                    // Leaves no program bound after the matrix uploads; each later draw selects
                    // the program it needs.
                    OpenGL.UseProgram(0);

                    if (BackgroundModels != null)
                    {
                        // Only DTM and Octree background entries are drawn; other datasource types
                        // and null entries are passed over.
                        foreach ((Datasource, ShowSettings) mdl in BackgroundModels)
                        {
                            if (mdl.Item1 != null)
                            {
                                if (mdl.Item1 is DTM b)
                                {
                                    RenderBackground(b, mdl.Item2);
                                }
                                else if (mdl.Item1 is Octree o)
                                {
                                    RenderBackground(o, mdl.Item2);
                                }
                            }
                        }
                    }

                    // Foreground is drawn after the backgrounds, so in 2D it covers them.
                    RenderForeground();

                    // Selected points are shown as 8-pixel points in a fixed pink-violet colour,
                    // with a zero offset since their buffer already holds coordinates relative to
                    // OffsetOrigin.
                    if (ApplicationSettings.DTM.ShowPoints
                        && RenderItems.TryGetValue(RenderItemType.SelectedPoints, out RenderItem selectedPointsRenderItem))
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.Uniform4(shaderUniformColorLoc, 1.0f, 0.5f, 1.0f, 1.0f);
                        OpenGL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                        OpenGL.PointSize(8);
                        OpenGL.BindVertexArray(selectedPointsRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, selectedPointsRenderItem.Count);
                    }

                    // Highlighted points use the same size as selected points but are blue, and
                    // they are drawn after them, so a point in both sets shows blue.
                    if (ApplicationSettings.DTM.ShowPoints
                        && RenderItems.TryGetValue(RenderItemType.HighlightedPoints, out RenderItem highlightedPointsRenderItem))
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.Uniform4(shaderUniformColorLoc, 0.0f, 0.0f, 1.0f, 1.0f);
                        OpenGL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                        OpenGL.PointSize(8);
                        OpenGL.BindVertexArray(highlightedPointsRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, highlightedPointsRenderItem.Count);
                    }

                    // The in-progress selection polygon is drawn as an open line strip, one vertex
                    // per polygon point.
                    if (SelectionPolygon != null
                        && RenderItems.TryGetValue(RenderItemType.SelectionPolygon, out RenderItem selectionRenderItem))
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.Uniform4(shaderUniformColorLoc, 0.0f, 0.0f, 0.0f, 0.0f);
                        OpenGL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                        OpenGL.LineWidth(1.0f);
                        OpenGL.BindVertexArray(selectionRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_LINE_STRIP, 0, selectionRenderItem.Count);
                    }

                    // The temporary line takes its colour from TempLine itself; it is drawn first
                    // as a strip and then, if line points are enabled, the same vertices are drawn
                    // again as points.
                    if (TempLine != null
                        && RenderItems.TryGetValue(RenderItemType.TempLine, out RenderItem tempLineRenderItem))
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                        OpenGL.Uniform4(shaderUniformColorLoc, TempLine.Color.R / 255.0f, TempLine.Color.G / 255.0f, TempLine.Color.B / 255.0f, 1.0f);
                        OpenGL.LineWidth(1.0f);
                        OpenGL.BindVertexArray(tempLineRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_LINE_STRIP, 0, tempLineRenderItem.Count);

                        if (ApplicationSettings.Line.ShowPoints)
                        {
                            // Points keep the line colour still loaded in the uniform unless
                            // UseLineColor is off, in which case the configured point colour
                            // replaces it.
                            if (!ApplicationSettings.Line.UseLineColor)
                            {
                                OpenGL.Uniform4(shaderUniformColorLoc, ApplicationSettings.Line.PointColor.R / 255.0f, ApplicationSettings.Line.PointColor.G / 255.0f, ApplicationSettings.Line.PointColor.B / 255.0f, 1.0f);
                            }

                            OpenGL.PointSize(ApplicationSettings.Line.PointSize);
                            OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, tempLineRenderItem.Count);
                        }
                    }

                    // The point indicator is drawn only in 2D, with its own circle-point shader,
                    // which needs the world matrix uploaded here because the loop above doesn't
                    // cover it.
                    if (Is2D
                        && shaderCirclePoint != 0
                        && RenderItems.TryGetValue(RenderItemType.PointIndicator, out RenderItem indicatorRenderItem))
                    {
                        OpenGL.UseProgram(shaderCirclePoint);
                        OpenGL.UniformMatrix4(shaderCirclePointMatrixLoc, 1, false, worldMatrixArray);
                        OpenGL.Uniform4(shaderCirclePointColorLoc, ApplicationSettings.PointCloud.Indicator2DColor.R / 255.0f,
                                    ApplicationSettings.PointCloud.Indicator2DColor.G / 255.0f,
                                    ApplicationSettings.PointCloud.Indicator2DColor.B / 255.0f,
                            1.0f);

                        // Radius is 14 divided by the current pixels-per-unit scale, so the circle
                        // keeps roughly the same size on screen as the user zooms. Example: Width
                        // 800, Height 600, ModelBounds size 400 by 200 gives min(2, 3) = 2; with
                        // ProjectedZoom / StartZoom = 2 that is 2 / 2 = 1, so the radius is 14 / 1
                        // = 14.
                        var pointSize = 14.0f / (float)(Math.Min((Width / ModelBounds.Size.X), (Height / ModelBounds.Size.Y)) / (ProjectedZoom / StartZoom));
                        OpenGL.Uniform1(shaderCirclePointRadiusLoc, pointSize);

                        OpenGL.LineWidth(1.0f);
                        OpenGL.BindVertexArray(indicatorRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, indicatorRenderItem.Count);
                    }

                    // The current alignment is drawn only when string display is on and it has a
                    // render item.
                    if (ApplicationSettings.DTM.ShowString
                        && Program.FileController.CurrentAlignment != null
                        && Program.FileController.CurrentAlignment.RenderItem != null)
                    {
                        var alignmentModelOffset = Program.FileController.CurrentAlignment.ModelOffset;

                        // An alignment with no model offset is treated as a default Point3D for
                        // the subtraction below.
                        if (alignmentModelOffset == null)
                        {
                            alignmentModelOffset = new Point3D();
                        }

                        // Without a foreground OffsetOrigin the alignment is not drawn at all,
                        // because its shift relative to the foreground can't be formed.
                        if (OffsetOrigin != null)
                        {
                            // The alignment buffer is relative to its own offset, so the
                            // difference moves it into the foreground's frame. Example:
                            // OffsetOrigin (1000, 2000, 0) and alignment offset (900, 2000, 0)
                            // give a shader offset of (100, 0, 0).
                            var offset = OffsetOrigin - alignmentModelOffset;

                            var offsetValues = new vec3((float)offset.X,
                                                        (float)offset.Y,
                                                        (float)offset.Z);

                            OpenGL.UseProgram(shaderUniformColor);
                            OpenGL.Uniform3(shaderUniformOffsetLoc, offsetValues.x, offsetValues.y, offsetValues.z);
                            OpenGL.Uniform4(shaderUniformColorLoc, ApplicationSettings.PointCloud.StringColor.R / 255.0f,
                                            ApplicationSettings.PointCloud.StringColor.G / 255.0f,
                                            ApplicationSettings.PointCloud.StringColor.B / 255.0f,
                                            1.0f);

                            // Only the first entry of the alignment's Count list is used, so the
                            // string is drawn as a single strip.
                            if (BindOrCreateVAO(Program.FileController.CurrentAlignment.RenderItem))
                            {
                                OpenGL.DrawArrays(OpenGL.GL_LINE_STRIP, 0, Program.FileController.CurrentAlignment.RenderItem.Count.FirstOrDefault());
                            }
                        }
                    }

                    // The zoom window rectangle exists only in 2D and is drawn as separate
                    // GL_LINES segments, so its vertices come in pairs.
                    if (Is2D
                        && shaderUniformColor != 0
                        && RenderItems.TryGetValue(RenderItemType.ZoomWindow, out RenderItem windowRenderItem))
                    {
                        OpenGL.UseProgram(shaderUniformColor);
                        OpenGL.Uniform4(shaderUniformColorLoc, 0.0f, 0.0f, 0.0f, 1.0f);
                        OpenGL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                        OpenGL.LineWidth(1.0f);
                        OpenGL.BindVertexArray(windowRenderItem.Vao);
                        OpenGL.DrawArrays(OpenGL.GL_LINES, 0, windowRenderItem.Count);
                    }

                    // unbind to make sure other rendering things do not
                    // screw with our VAO
                    OpenGL.BindVertexArray(0);
                    OpenGL.UseProgram(0);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Draws the foreground terrain in layers: filled contourable surfaces, then triangle
        /// borders, then line features, then points. It is reached only from Draw, inside DrawLock,
        /// after the world matrices have been uploaded. Nothing is drawn unless the model has at
        /// least one point; surfaces are needed for the first two layers.
        /// </summary>
        private void RenderForeground()
        {
            if (ForegroundModel != null)
            {
                if (ForegroundModel.Points?.Count > 0)
                {
                    if (ForegroundModel.Surfaces != null)
                    {
                        // Only surfaces flagged Contour are filled, each in its own RGB colour;
                        // non-contourable surfaces appear only as borders below.
                        if ((ApplicationSettings.DTM.ShowSurfaces)
                            && shaderUniformColor != 0)
                        {
                            OpenGL.UseProgram(shaderUniformColor);
                            OpenGL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);

                            foreach (TriangleSurface surface in ForegroundModel.Surfaces)
                            {
                                if (surface.RenderItem != null
                                    && surface.Contour)
                                {
                                    // BindOrCreateVAO must succeed before the draw, so a surface
                                    // whose buffer can't be bound is skipped for this frame.
                                    if (BindOrCreateVAO(surface.RenderItem))
                                    {
                                        OpenGL.Uniform4(shaderUniformColorLoc, surface.R / 255.0f, surface.G / 255.0f, surface.B / 255.0f, 1.0f);
                                        OpenGL.DrawArrays(OpenGL.GL_TRIANGLES, 0, surface.RenderItem.Count.FirstOrDefault());
                                    }
                                }
                            }
                        }

                        // Borders reuse the surface triangle buffers with the border shader, so
                        // the same vertices are drawn twice: once filled, once outlined.
                        if (shaderTriangleBorder != 0)
                        {
                            OpenGL.UseProgram(shaderTriangleBorder);

                            // In 3D, where depth testing is on, the border shader gets a Z offset
                            // of -0.01 so the outlines sit apart from the filled faces; 2D has no
                            // depth test, so no offset is used.
                            if (Is2D)
                            {
                                OpenGL.Uniform3(shaderTriangleBorderOffsetLoc, 0.0f, 0.0f, 0.0f);
                            }
                            else
                            {
                                OpenGL.Uniform3(shaderTriangleBorderOffsetLoc, 0.0f, 0.0f, -0.01f);
                            }

                            // Contourable triangle borders are dark green and non-contourable ones
                            // dark blue; each group has its own setting and its own pass over the
                            // surfaces.
                            if (ApplicationSettings.DTM.ShowContourableTriangles)
                            {
                                OpenGL.Uniform4(shaderTriangleBorderColorLoc, 0, 0.5f, 0, 1.0f);

                                foreach (TriangleSurface surface in ForegroundModel.Surfaces)
                                {
                                    if (surface.RenderItem != null
                                        && surface.Contour)
                                    {
                                        if (BindOrCreateVAO(surface.RenderItem))
                                        {
                                            OpenGL.DrawArrays(OpenGL.GL_TRIANGLES, 0, surface.RenderItem.Count.FirstOrDefault());
                                        }
                                    }
                                }
                            }

                            if (ApplicationSettings.DTM.ShowNonContourableTriangles)
                            {
                                OpenGL.Uniform4(shaderTriangleBorderColorLoc, 0, 0, 0.5f, 1.0f);

                                foreach (TriangleSurface surface in ForegroundModel.Surfaces)
                                {
                                    if (surface.RenderItem != null
                                        && !surface.Contour)
                                    {
                                        if (BindOrCreateVAO(surface.RenderItem))
                                        {
                                            OpenGL.DrawArrays(OpenGL.GL_TRIANGLES, 0, surface.RenderItem.Count.FirstOrDefault());
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (shaderUniformColor != 0)
                    {
                        // Line features and points are drawn with the uniform-colour shader, using
                        // the same 2D/3D Z offset rule as the borders.
                        OpenGL.UseProgram(shaderUniformColor); // re-use for other render items

                        if (Is2D)
                        {
                            OpenGL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, 0.0f);
                        }
                        else
                        {
                            OpenGL.Uniform3(shaderUniformOffsetLoc, 0.0f, 0.0f, -0.01f);
                        }

                        if ((ApplicationSettings.DTM.ShowBreakLines || ApplicationSettings.DTM.ShowLineFeatures) && ForegroundModel.LineFeatures != null)
                        {
                            OpenGL.LineWidth(1.0f);

                            foreach (var key in ForegroundModel.LineFeatures.Keys)
                            {
                                var feat = ForegroundModel.LineFeatures[key];

                                // The filter shows a breakline only when ShowBreakLines is on, and
                                // any other line type only when ShowLineFeatures is on; with both
                                // on, every feature that has a render item is drawn.
                                if (feat.RenderItem != null
                                    && ((feat.Feature.BreakLineType != BreakLineType.BreakLine || ApplicationSettings.DTM.ShowBreakLines)
                                    && (feat.Feature.BreakLineType == BreakLineType.BreakLine || ApplicationSettings.DTM.ShowLineFeatures)))
                                {
                                    if (BindOrCreateVAO(feat.RenderItem))
                                    {
                                        // the RenderItem is a list of offsets (starting indexes within the vao , and the lengths of each line within the vao
                                        OpenGL.Uniform4(shaderUniformColorLoc, feat.Feature.R / 255.0f, feat.Feature.G / 255.0f, feat.Feature.B / 255.0f, 1.0f);

                                        // Count holds one vertex count per line, stored back to
                                        // back in the VAO, so a running start index draws each
                                        // line as its own strip. Example: counts [3, 5] draw
                                        // vertices 0 to 2, then 3 to 7.
                                        var offset = 0;

                                        foreach (var count in feat.RenderItem.Count)
                                        {
                                            OpenGL.DrawArrays(OpenGL.GL_LINE_STRIP, offset, count);
                                            offset += count;
                                        }
                                    }
                                }
                            }
                        }

                        // Points share one colour and a 2-pixel size; they come from point
                        // features and from the vertices of line features, with the same
                        // start-and-count walk used for lines.
                        if (ApplicationSettings.DTM.ShowPoints)
                        {
                            OpenGL.Uniform4(shaderUniformColorLoc, ApplicationSettings.DTM.PointColor.R / 255.0f, ApplicationSettings.DTM.PointColor.G / 255.0f, ApplicationSettings.DTM.PointColor.B / 255.0f, 1.0f);
                            OpenGL.PointSize(2);

                            if (ForegroundModel.PointFeatures != null)
                            {
                                foreach (var key in ForegroundModel.PointFeatures.Keys)
                                {
                                    var feat = ForegroundModel.PointFeatures[key];

                                    if (feat.RenderItem != null)
                                    {
                                        if (BindOrCreateVAO(feat.RenderItem))
                                        {
                                            // the RenderItem is a list of offsets (starting indexes within the vao , and the lengths of each line within the vao
                                            var offset = 0;

                                            foreach (var count in feat.RenderItem.Count)
                                            {
                                                OpenGL.DrawArrays(OpenGL.GL_POINTS, offset, count);
                                                offset += count;
                                            }
                                        }
                                    }
                                }
                            }

                            // Line feature vertices are drawn as points whenever ShowPoints is on,
                            // even if the line itself was filtered out above.
                            if (ForegroundModel.LineFeatures != null)
                            {
                                foreach (var key in ForegroundModel.LineFeatures.Keys)
                                {
                                    var feat = ForegroundModel.LineFeatures[key];

                                    if (feat.RenderItem != null)
                                    {
                                        if (BindOrCreateVAO(feat.RenderItem))
                                        {
                                            // the RenderItem is a list of offsets (starting indexes within the vao , and the lengths of each line within the vao
                                            var offset = 0;

                                            foreach (var count in feat.RenderItem.Count)
                                            {
                                                OpenGL.DrawArrays(OpenGL.GL_POINTS, offset, count);
                                                offset += count;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // unbind to make sure other rendering things do not
            // screw with our VAO
            OpenGL.BindVertexArray(0);
        }

        /// <summary>
        /// Gathers the octree nodes needed for the given spacing and visible area on the shared
        /// render worker, then requests a render when the job completes.
        /// </summary>
        public override void UpdatePointClouds(double spacing,
                                               Bounds visibleArea)
        {
            // allows the class to be called recusively
            while (WorkerPool.RenderWorker.IsBusy)
            {
                WorkerPool.RenderWorker.CancelAsync();

                while (WorkerPool.RenderWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }

            // Runs on the worker thread: each octree background model gathers its nodes for this
            // view and then updates its render items; cancellation is checked between the two
            // steps and ends the whole job.
            WorkerPool.RenderWorkerDoWork = delegate (object sender,
                                                        DoWorkEventArgs e)
                                            {
                                                if (BackgroundModels != null)
                                                {
                                                    foreach ((Datasource, ShowSettings) mdl in BackgroundModels)
                                                    {
                                                        if (mdl.Item1 is Octree o)
                                                        {
                                                            var nodesToRender = new List<OctreeNode>();
                                                            o.Root.FindNodesToLoad(spacing, visibleArea, e, ref nodesToRender);

                                                            if (WorkerPool.RenderWorker.CancellationPending)
                                                            {
                                                                e.Cancel = true;
                                                                return;
                                                            }

                                                            o.UpdateOriginalRenderItems(this, nodesToRender, e);
                                                        }
                                                    }
                                                }
                                            };

            // Runs when the job ends: both handlers are removed first, so the next call can attach
            // fresh ones without them piling up on the shared worker.
            WorkerPool.RenderWorkerCompleted = delegate (object sender,
                                                         RunWorkerCompletedEventArgs e)
                                                {
                                                    WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
                                                    WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;

                                                    // CloseLock with the IsClosed check keeps a late
                                                    // completion from rendering into a form that is
                                                    // closing; cancelled jobs also skip the render.
                                                    lock (Program.MainForm.CloseLock)
                                                    {
                                                        if (Program.MainForm.IsClosed
                                                            || e.Cancelled)
                                                        {
                                                            return;
                                                        }

                                                        DoRender();
                                                    }
                                                };

            // Handlers are attached just before the start, and only once the previous job has
            // stopped, so exactly one pair is live per run.
            WorkerPool.RenderWorker.DoWork += WorkerPool.RenderWorkerDoWork;
            WorkerPool.RenderWorker.RunWorkerCompleted += WorkerPool.RenderWorkerCompleted;
            WorkerPool.RenderWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Same flow as the spacing overload, but node choice is driven by view distance, viewport
        /// width and camera position.
        /// </summary>
        public override void UpdatePointClouds(double distance,
                                               int width,
                                               Point3D cameraPos)
        {
            // allows the class to be called recusively
            while (WorkerPool.RenderWorker.IsBusy)
            {
                WorkerPool.RenderWorker.CancelAsync();

                while (WorkerPool.RenderWorker.IsBusy)
                {
                    Application.DoEvents();
                }
            }

            WorkerPool.RenderWorkerDoWork = delegate (object sender,
                                                        DoWorkEventArgs e)
                                            {
                                                if (BackgroundModels != null)
                                                {
                                                    foreach ((Datasource, ShowSettings) mdl in BackgroundModels)
                                                    {
                                                        if (mdl.Item1 is Octree o)
                                                        {
                                                            var nodesToRender = new List<OctreeNode>();
                                                            o.Root.FindNodesToLoad(distance, width, cameraPos, e, ref nodesToRender);

                                                            if (WorkerPool.RenderWorker.CancellationPending)
                                                            {
                                                                e.Cancel = true;
                                                                return;
                                                            }

                                                            o.UpdateOriginalRenderItems(this, nodesToRender, e);
                                                        }
                                                    }
                                                }
                                            };

            WorkerPool.RenderWorkerCompleted = delegate (object sender,
                                                         RunWorkerCompletedEventArgs e)
                                                {
                                                    WorkerPool.RenderWorker.DoWork -= WorkerPool.RenderWorkerDoWork;
                                                    WorkerPool.RenderWorker.RunWorkerCompleted -= WorkerPool.RenderWorkerCompleted;

                                                    lock (Program.MainForm.CloseLock)
                                                    {
                                                        if (Program.MainForm.IsClosed
                                                            || e.Cancelled)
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
        /// Picks against the foreground model when there is one; otherwise the base scene's lookup
        /// decides.
        /// </summary>
        public override Point3D FindClosestModelPoint(Point2D point)
        {
            if (ForegroundModel != null)
            {
                return ForegroundModel.GetClosestPoint(point);
            }

            return base.FindClosestModelPoint(point);
        }

        /// <summary>
        /// Ray version of the pick: it uses the foreground model the same way, and falls back to
        /// the base scene when there is none.
        /// </summary>
        public override Point3D FindClosestModelPoint(Ray ray)
        {
            if (ForegroundModel != null)
            {
                return ForegroundModel.GetClosestPoint(ray);
            }

            return base.FindClosestModelPoint(ray);
        }

        /// <summary>
        /// Adds every foreground point whose X and Y lie inside the selection polygon to the
        /// selection. A non-empty existing selection is extended; a null or empty one is replaced
        /// by a new set. The points are then redrawn, the polygon and its render item are dropped,
        /// and the scene is re-rendered.
        /// </summary>
        public override void FinalizePolygonSelection()
        {
            base.FinalizePolygonSelection();

            Program.MainForm.Cursor = Cursors.WaitCursor;

            // go through all the models and find any points that are found in the selection polygon
            if (ForegroundModel != null)
            {
                if (SelectedPointsList != null
                    && SelectedPointsList.Count > 0)
                {
                    // Containment is tested in plan (X, Y) only, so Z has no effect on selection.
                    foreach (DTMPoint p in ForegroundModel.Points)
                    {
                        if (!SelectedPointsList.Contains(p)
                            && SelectionPolygon.InPoly2D(p.X, p.Y))
                        {
                            SelectedPointsList.Add(p);
                        }
                    }
                }
                else
                {
                    SelectedPointsList = new HashSet<DTMPoint>();

                    foreach (DTMPoint p in ForegroundModel.Points)
                    {
                        if (SelectionPolygon.InPoly2D(p.X, p.Y))
                        {
                            SelectedPointsList.Add(p);
                        }
                    }
                }
            }

            RedrawSelectedPoints();

            UnloadRenderItem(RenderItemType.SelectionPolygon);
            SelectionPolygon = null;
            DoRender();

            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Takes the foreground triangles whose centroids lie inside the selection polygon and
        /// compares them with the first background model if it is a DTM with triangles, then shows
        /// the cut and fill in a message box. Without a foreground triangulation or a suitable
        /// background model, no volume is shown; in every case the polygon is cleared and the scene
        /// re-rendered.
        /// </summary>
        public override void FinalizePolygonVolume()
        {
            base.FinalizePolygonVolume();

            Program.MainForm.Cursor = Cursors.WaitCursor;

            if (ForegroundModel != null
                && ForegroundModel.Triangles != null
                && ForegroundModel.Triangles.Count > 0)
            {
                if (BackgroundModels != null)
                {
                    var tmpShowSettings = new ShowSettings();
                    // Index into BackgroundModels; it stays 0, so only the first background entry
                    // is compared.
                    var active = 0;

                    if (BackgroundModels.Count > 0
                        && BackgroundModels != null)
                    {
                        var foreDTM = new DTM();

                        foreach (Triangle t in ForegroundModel.Triangles)
                        {
                            // A triangle counts as inside when its centroid does, so triangles
                            // crossing the polygon edge are either wholly in or wholly out.
                            var tCenter = BELMETO.Maths.Triangle.TriangleCentre(t.Point1.X, t.Point1.Y, t.Point2.X, t.Point2.Y, t.Point3.X, t.Point3.Y);

                            if (SelectionPolygon.InPoly2D(tCenter.X, tCenter.Y))
                            {
                                foreDTM.Triangles.Add(t);
                            }
                        }

                        Program.MainForm.Cursor = Cursors.WaitCursor;

                        var mdl = BackgroundModels.ElementAt(active).Item1;

                        if (mdl is DTM backDTM
                            && backDTM.Triangles != null
                            && backDTM.Triangles.Count > 0)
                        {
                            // The volume is taken from the clipped foreground against the full
                            // background model.
                            var result = foreDTM.CalculateVolume(backDTM);
                            var volText = $"Cut: {ApplicationSettings.Window.GetDecimalString(result.Cut)}\nFill:  {ApplicationSettings.Window.GetDecimalString(result.Fill)}";

                            Program.MainForm.Cursor = Cursors.Default;

                            _ = MessageBox.Show(volText);
                        }
                    }
                }
            }

            UnloadRenderItem(RenderItemType.SelectionPolygon);
            SelectionPolygon = null;
            DoRender();

            Program.MainForm.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds the SelectedPoints vertex buffer from SelectedPointsList, three floats per
        /// point. Highlights are cleared first, but their render item is left as it was. A null or
        /// empty selection removes the render item and re-renders.
        /// </summary>
        public void RedrawSelectedPoints()
        {
            if (HighlightedPointsList != null)
            {
                HighlightedPointsList.Clear();
            }

            if (SelectedPointsList == null
                || SelectedPointsList.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.SelectedPoints);
                DoRender();
                return;
            }

            // X and Y are shifted by OffsetOrigin to match the foreground buffers, while Z is kept
            // as is; this matches the zero offset Draw uses for these points.
            var modelBounds = OffsetOrigin;
            var pointsCount = SelectedPointsList.Count;

            var PointsData = new float[pointsCount * 3];
            var i = 0;
            foreach (DTMPoint pt in SelectedPointsList)
            {
                PointsData[i++] = (float)(pt.X - modelBounds.X);
                PointsData[i++] = (float)(pt.Y - modelBounds.Y);
                PointsData[i++] = (float)pt.Z;
            }

            LoadRenderItem(RenderItemType.SelectedPoints, pointsCount, PointsData);

            DoRender();
        }

        /// <summary>
        /// Rebuilds the HighlightedPoints buffer the same way as the selection; a null set does
        /// nothing, and an empty set removes the render item and re-renders.
        /// </summary>
        public void RedrawHighlightedPoints()
        {
            if (HighlightedPointsList == null)
            {
                return;
            }

            if (HighlightedPointsList.Count <= 0)
            {
                UnloadRenderItem(RenderItemType.HighlightedPoints);
                DoRender();
                return;
            }

            var modelBounds = OffsetOrigin;
            var pointsCount = HighlightedPointsList.Count;

            var PointsData = new float[pointsCount * 3];
            var i = 0;
            foreach (DTMPoint pt in HighlightedPointsList)
            {
                PointsData[i++] = (float)(pt.X - modelBounds.X);
                PointsData[i++] = (float)(pt.Y - modelBounds.Y);
                PointsData[i++] = (float)pt.Z;
            }

            LoadRenderItem(RenderItemType.HighlightedPoints, pointsCount, PointsData);

            DoRender();
        }

        #endregion Scene Helper Methods

        #region Form Events

        /// <summary>
        /// Mouse input adds no point in this scene, since the override body is empty.
        /// </summary>
        public override void AddPoint(MouseEventArgs e)
        {
        }

        #region clean up

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal; base disposal runs in
            // both cases.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion clean up

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion Component Designer generated code

        #endregion Form Events
    }
}
