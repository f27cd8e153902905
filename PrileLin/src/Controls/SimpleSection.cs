/*
 * Draws a tunnel cross-section in an OpenGL scene and turns mouse positions into section picks,
 * line points and selection highlights. SetupDisplayData or UpdateDisplayData fills DisplayData,
 * which maps translated layer labels to visibility flags. Draw reads those flags to choose which
 * vertex buffers to render from the over-break and under-break dictionaries and the inherited
 * buffer dictionaries. The mouse handlers call GetPointFromScreenPoint to get section offset and
 * elevation from the view state that Initialize sets up. They then search CurrentSection along a
 * vertical ray and load the result into buffers that the next Draw shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Services;
using SharpGL;
using SharpGL.Shaders;
using SharpGL.VertexBuffers;
using GlmNet;
using static System.Math;
using PrileLin.Services;

namespace PrileLin.Controls
{
    /// <summary>
    /// A section view built on Scene. Its horizontal axis is offset across the section, its
    /// vertical axis is elevation, and everything is drawn on the plane at the model's maximum Z.
    /// </summary>
    public class SimpleSection : Scene
    {
        /// <summary>
        /// Shader used by Draw for overlay geometry such as the closest point, temporary line,
        /// selection circle, marker and zoom window, which are drawn with depth testing off.
        /// </summary>
        ShaderProgram rgb2DShader;
        /// <summary>
        /// Set once SetupShaders finishes, so that Initialize builds both shader programs only on
        /// its first call.
        /// </summary>
        bool shadersCreated;

        /// <summary>
        /// The section being shown. Picking, ray building and coordinate conversion all use its
        /// SectionCenter and Bearing, and CloseScene replaces it with an empty section.
        /// </summary>
        public CrossSection CurrentSection = new CrossSection();
        /// <summary>
        /// Each entry's list is read by Draw with item 0 cast to VertexBufferArray and item 3 cast
        /// to the vertex count; lists with fewer than four items are skipped.
        /// </summary>
        public Dictionary<string, List<object>> UnderBreakLines = new Dictionary<string, List<object>>();
        public Dictionary<string, List<object>> OverBreakLines = new Dictionary<string, List<object>>();
        /// <summary>
        /// Shading buffers follow the same list layout as the line dictionaries. Draw renders them
        /// as triangles or as lines depending on the configured fill type.
        /// </summary>
        public Dictionary<string, List<object>> UnderBreakShading = new Dictionary<string, List<object>>();
        public Dictionary<string, List<object>> OverBreakShading = new Dictionary<string, List<object>>();
        /// <summary>
        /// Maps each translated layer label to whether Draw renders it. A label that is missing
        /// counts as hidden, because Draw only draws a layer on a TryGetValue hit whose value is
        /// true.
        /// </summary>
        public Dictionary<string,bool> DisplayData = new Dictionary<string, bool>();
        /// <summary>
        /// Built alongside DisplayData with the same keys and the same default values; nothing in
        /// this class reads it back.
        /// </summary>
        public Dictionary<string, bool> ScaleToFit = new Dictionary<string, bool>();

        /// <summary>
        /// Translated labels read once per instance. They act as the keys of DisplayData and
        /// ScaleToFit, and Draw maps each one to fixed buffer keys such as "design" or "LRailFit".
        /// Dictionary.Add throws on a repeated key, so two labels that translate to the same text
        /// would make the display-data builders fail.
        /// </summary>
        string datum = Program.Language["CS_0006"];
        string design = Program.Language["TS_0134"];
        string fittedDesign = Program.Language["TS_0138"];
        string dynamicProfile = Program.Language["TS_0135"];
        string fittedDynamicProfile = Program.Language["TS_0139"];
        string underOverBreak = Program.Language["TS_0112"];
        string bestFit = Program.Language["CS_0008"];
        string fitted = Program.Language["CS_0007"];
        string rails = Program.Language["TS_0141"];
        string fittedRails = Program.Language["TS_0142"];
        
        public SimpleSection()
        {
            
        }

        /// <summary>
        /// Compiles and links both shader programs on the UI thread with this control's GL context
        /// current. Both programs use the same fragment shader and differ only in the vertex
        /// shader.
        /// </summary>
        void SetupShaders()
        {
            // The GL context belongs to the control's thread, so a call from another thread
            // re-enters through Invoke and then returns.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    SetupShaders();
                }));
                return;
            }

            // Another control's context may be current on this thread, so this one is made current
            // before any GL state or shader objects are created.
            if (Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
            {
                OpenGL.MakeCurrent();
                Win32.wglMakeCurrent(
                    OpenGL.RenderContextProvider.DeviceContextHandle,
                    OpenGL.RenderContextProvider.RenderContextHandle);
            }

            // The alpha value is 0 while RGB comes from the section background setting scaled from
            // 0–255 bytes to 0–1; for example, R = 128 gives about 0.502.
            OpenGL.ClearColor(ApplicationSettings.Section.BackgroundColor.R / 255.0f, ApplicationSettings.Section.BackgroundColor.G / 255.0f,
                ApplicationSettings.Section.BackgroundColor.B / 255.0f, 0.0f);

            string vertexShader2d = OpenGLHelpers.LoadShaderSource("2DShader.vert");
            string vertexShader = OpenGLHelpers.LoadShaderSource("ShaderRGB.vert");
            string fragmentShaderRGB = OpenGLHelpers.LoadShaderSource("ShaderRGB.frag");

            // Attribute slot 0 is bound to the position input and slot 1 to the colour input,
            // which are the slots the vertex buffer arrays bound in Draw supply.
            rgbShader = new ShaderProgram();
            rgbShader.Create(OpenGL, vertexShader, fragmentShaderRGB, null);
            rgbShader.BindAttributeLocation(OpenGL, 0, "in_position");
            rgbShader.BindAttributeLocation(OpenGL, 1, "in_color");
            rgbShader.AssertValid(OpenGL);
            
            // This program uses the 2D vertex shader with the same RGB fragment shader, for the
            // overlay pass in Draw.
            rgb2DShader = new ShaderProgram();
            rgb2DShader.Create(OpenGL, vertexShader2d, fragmentShaderRGB, null);
            rgb2DShader.BindAttributeLocation(OpenGL, 0, "in_position");
            rgb2DShader.BindAttributeLocation(OpenGL, 0, "in_color");
            rgb2DShader.AssertValid(OpenGL);
            
            // Only reached after both AssertValid calls, so the flag stays false if validation
            // throws, and the next Initialize tries again.
            shadersCreated = true;
        }
        
        /// <summary>
        /// Sets the orthographic projection and the look-down view for the given bounds. It
        /// optionally resets the view values or recomputes the zoom, and any exception is
        /// swallowed.
        /// </summary>
        public override void Initialize(Bounds bounds, bool reset = false, bool updateZoom = false)
        {
            try
            {
                // Shader creation is deferred to here because it needs the control's GL context to
                // exist.
                if (!shadersCreated)
                {
                    SetupShaders();
                }
                w = Width;
                h = Height;

                // Reset clears the view values through the base class before the zoom is
                // recomputed below.
                if (reset)
                {
                    ResetValues();
                }

                // Uses the non-short-circuit OR, so zoom is recomputed when either flag is set.
                if (reset | updateZoom)
                {
                    // StartZoom is the negated larger of the width extent and the height extent
                    // scaled by the control's aspect, so the view spans the whole section. With
                    // bounds 20 wide, the X term is 20, which gives -20 unless the Y term is
                    // larger.
                    StartZoom = -(float)Math.Max((bounds.Max.X - bounds.Min.X) * (w / w),
                        (bounds.Max.Y - bounds.Min.Y) * (w / h));
                    projZoomLevel = StartZoom;
                    projCurZoom = -projZoomLevel;

                    // The camera sits at curZoom on the Z axis. If the fitted extent is smaller
                    // than the model's top Z, the eye is placed one unit above Max.Z instead. For
                    // example, with Max.Z = 50 and StartZoom = -20, curZoom becomes 51 and
                    // ZoomLevel becomes -49.
                    if (-StartZoom >= bounds.Max.Z)
                    {
                        ZoomLevel = projZoomLevel;
                        curZoom = projCurZoom;
                    }
                    else
                    {
                        // Keeps the eye above the highest point so that the geometry drawn at
                        // Max.Z falls inside the near/far range of the projection.
                        ZoomLevel = -(float) bounds.Max.Z + 1;
                        curZoom = (float) bounds.Max.Z + 1;
                    }
                }

                // ModelBounds is used later by picking to centre coordinates and to build the
                // vertical search rays.
                ModelBounds = bounds;
                aspect = w / h;
                // projZoomLevel is negative and projCurZoom is its positive mirror, so the box is
                // symmetric. With StartZoom -20 it spans -10 to 10 horizontally and ±10/aspect
                // vertically. Depth runs from 0 to 10000.
                ProjectionMatrix = glm.ortho(projZoomLevel / 2, projCurZoom / 2, projZoomLevel / 2 / aspect, projCurZoom / 2 / aspect, 0f, 10000f);
                // Looks straight down the Z axis from (LastX, LastY, curZoom) to the same XY at
                // Max.Z with Y up, so panning only moves LastX and LastY.
                ViewMatrix = glm.lookAt(new vec3(LastX, LastY, curZoom), new vec3(LastX, LastY, (float) bounds.Max.Z), new vec3(0, 1, 0));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Replaces the section with an empty one so that later picks and ray builds do not use the
        /// closed section's data.
        /// </summary>
        public override void CloseScene()
        {
            CurrentSection = new CrossSection();
            base.CloseScene();
        }

        /// <summary>
        /// Rebuilds the layer flags from scratch for a new section, discarding any earlier user
        /// choices. Datum is always listed and on. Fitted layers and best fit start off, and the
        /// other layers start on when their data exists. A null section throws at the first
        /// property access.
        /// </summary>
        public void SetupDisplayData(CrossSection section)
        {
            CurrentSection = section;
            DisplayData = new Dictionary<string, bool>();
            ScaleToFit = new Dictionary<string, bool>();
            DisplayData.Add(datum, true);
            ScaleToFit.Add(datum, true);

            // A design layer needs both a shape and at least one point; it and its fitted version
            // are added together.
            if (section.DesignShape != null && section.DesignPoints.Count >= 1)
            {
                DisplayData.Add(design, true);
                ScaleToFit.Add(design, true);
                DisplayData.Add(fittedDesign, false);
                ScaleToFit.Add(fittedDesign, false);
            }

            if (section.DynamicShape != null && section.DynamicPoints.Count >= 1)
            {
                DisplayData.Add(dynamicProfile, true);
                ScaleToFit.Add(dynamicProfile, true);
                DisplayData.Add(fittedDynamicProfile, false);
                ScaleToFit.Add(fittedDynamicProfile, false);
            }

            // Under/over break is a single flag, and Draw uses it for all four break dictionaries.
            if (section.Clearances.Count >= 1)
            {
                DisplayData.Add(underOverBreak, true);
                ScaleToFit.Add(underOverBreak, true);
            }

            if (section.BestFitCircle.Count >= 1)
            {
                DisplayData.Add(bestFit, false);
                ScaleToFit.Add(bestFit, false);
            }

            // Rails are listed only when both sides have points. A null list makes the lifted
            // comparison false, which is treated as empty. Fitted rails are nested inside, so they
            // also require both plain rails.
            if (section.LeftRail?.Count >= 1)
            {
                if (section.RightRail?.Count >= 1)
                {
                    DisplayData.Add(rails, true);
                    ScaleToFit.Add(rails, true);

                    // Fitted rails need both fitted sides, in addition to the plain rails checked
                    // above.
                    if (section.FittedLeftRail?.Count >= 1)
                    {
                        if (section.FittedRightRail?.Count >= 1)
                        {
                            DisplayData.Add(fittedRails, false);
                            ScaleToFit.Add(fittedRails, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same layer rules as SetupDisplayData, but any flag the user already set for a label that
        /// still applies is kept. Labels the new section lacks are dropped, and new labels get
        /// their defaults.
        /// </summary>
        public void UpdateDisplayData(CrossSection section)
        {
            // A null section leaves the current section and flags untouched.
            if (section == null)
            {
                return;
            }
            CurrentSection = section;
            // The dictionaries are built locally and swapped in at the end, so DisplayData is
            // never seen half-filled.
            Dictionary<string, bool> display = new Dictionary<string, bool>();
            Dictionary<string, bool> scaleFit = new Dictionary<string, bool>();
            display.Add(datum, true);
            scaleFit.Add(datum, true);

            if (section.DesignShape != null && section.DesignPoints.Count >= 1)
            {
                display.Add(design, true);
                scaleFit.Add(design, true);
                display.Add(fittedDesign, false);
                scaleFit.Add(fittedDesign, false);
            }

            if (section.DynamicShape != null && section.DynamicPoints.Count >= 1)
            {
                display.Add(dynamicProfile, true);
                scaleFit.Add(dynamicProfile, true);
                display.Add(fittedDynamicProfile, false);
                scaleFit.Add(fittedDynamicProfile, false);
            }

            if (section.Clearances.Count >= 1)
            {
                display.Add(underOverBreak, true);
                scaleFit.Add(underOverBreak, true);
            }

            if (section.BestFitCircle.Count >= 1)
            {
                display.Add(bestFit, false);
                scaleFit.Add(bestFit, false);
            }

            if (section.LeftRail?.Count >= 1)
            {
                if (section.RightRail?.Count >= 1)
                {
                    display.Add(rails, true);
                    scaleFit.Add(rails, true);

                    if (section.FittedLeftRail?.Count >= 1)
                    {
                        if (section.FittedRightRail?.Count >= 1)
                        {
                            display.Add(fittedRails, false);
                            scaleFit.Add(fittedRails, false);
                        }
                    }
                }
            }

            // Copies old values over the defaults only for keys present in both dictionaries. For
            // example, if design was hidden before and the new section still has a design, it
            // stays hidden.
            for (int i = 0; i < display.Keys.Count; i++)
            {
                string key = display.Keys.ElementAt(i);
                if (DisplayData.ContainsKey(key))
                {
                    display[key] = DisplayData[key];
                }
            }
            for (int i = 0; i < scaleFit.Keys.Count; i++)
            {
                string key = scaleFit.Keys.ElementAt(i);
                if (ScaleToFit.ContainsKey(key))
                {
                    scaleFit[key] = ScaleToFit[key];
                }
            }

            // Replaces the flags, discarding entries for layers the new section no longer has.
            DisplayData = display;
            ScaleToFit = scaleFit;
        }

        /// <summary>
        /// Renders one frame in two passes. First, with the RGB shader and depth testing on, it
        /// draws break lines and shading, then primary lines, fitted lines and datum points.
        /// Second, with the 2D shader and depth testing off, it draws the overlays. Any exception
        /// is written to the console and the frame is left as drawn so far.
        /// </summary>
        public override void Draw()
        {
            try
            {
                // GL calls must run on the context's owning thread, so calls from other threads
                // are sent to the UI thread.
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        Draw();
                    }));
                    return;
                }

                // Holds the main form's draw lock for the whole frame, so rendering does not
                // interleave with other code that takes the same lock.
                lock (Program.MainForm.DrawLock)
                {
                    if (Win32.wglGetCurrentContext() != OpenGL.RenderContextProvider.RenderContextHandle)
                    {
                        OpenGL.MakeCurrent();
                        Win32.wglMakeCurrent(
                            OpenGL.RenderContextProvider.DeviceContextHandle,
                            OpenGL.RenderContextProvider.RenderContextHandle);
                    }

                    OpenGL.ClearColor(ApplicationSettings.Section.BackgroundColor.R / 255.0f, ApplicationSettings.Section.BackgroundColor.G / 255.0f,
                        ApplicationSettings.Section.BackgroundColor.B / 255.0f, 0.0f);
                    // Clears both colour and depth, because the first pass relies on depth
                    // testing.
                    OpenGL.Clear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);
                    
                    // If the shaders have not been built yet, the frame shows only the cleared
                    // background. The lock is released as the method returns.
                    if (rgbShader == null || rgb2DShader == null)
                    {
                        return;
                    }

                    // The world matrix is uploaded after Bind because SetUniformMatrix4 applies to
                    // the bound program.
                    rgbShader.Bind(OpenGL);
                    rgbShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                    
                    // Tell OpenGL to test the Z-buffer (i.e. enable depth).
                    OpenGL.Enable(OpenGL.GL_DEPTH_TEST);
                    
                    // Point size for the datum points, read from the section settings.
                    float width = (float)ApplicationSettings.Section.PointSize;

                    // Break geometry needs the layer flag and also the global over-break or
                    // under-break display settings below.
                    if (DisplayData.ContainsKey(underOverBreak) && DisplayData[underOverBreak])
                    {
                        //Over break lines
                        if (ApplicationSettings.Tunnel.DisplayOverbreak)
                        {
                            foreach (var key in OverBreakLines.Keys)
                            {
                                List<object> buf = OverBreakLines[key];
                                // Skips entries that lack the vertex count at index 3, which
                                // avoids an out-of-range read.
                                if (buf.Count >= 4)
                                {
                                    var vba = buf[0] as VertexBufferArray;
                                    int numPoints = (int)buf[3];

                                    vba.Bind(OpenGL);
                                    OpenGL.LineWidth(1f);
                                    OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, numPoints);
                                    vba.Unbind(OpenGL);
                                }
                            }
                            //Over break shading
                            if (ApplicationSettings.Tunnel.OverbreakShadingType != FillType.NOFILL)
                            {
                                foreach (var key in OverBreakShading.Keys)
                                {
                                    List<object> buf = OverBreakShading[key];
                                    if (buf.Count >= 4)
                                    {
                                        var vba = buf[0] as VertexBufferArray;
                                        int numPoints = (int)buf[3];

                                        vba.Bind(OpenGL);
                                        OpenGL.LineWidth(1f);
                                        // A solid fill draws the buffer as triangles. Any other
                                        // non-empty fill type draws it as line pairs, so the same
                                        // vertex count is read either way.
                                        OpenGL.DrawArrays(ApplicationSettings.Tunnel.OverbreakShadingType ==
                                        BELMETO.Models.FillType.SOLIDFILL ? OpenGL.GL_TRIANGLES : OpenGL.GL_LINES, 0,
                                            numPoints);
                                        vba.Unbind(OpenGL);
                                    }
                                }
                            }
                        }

                        //Under break
                        if (ApplicationSettings.Tunnel.DisplayUnderbreak)
                        {
                            // Under-break lines and shading mirror the over-break pass, using
                            // their own display setting and fill type.
                            foreach (var key in UnderBreakLines.Keys)
                            {
                                List<object> buf = UnderBreakLines[key];
                                if (buf.Count >= 4)
                                {
                                    var vba = buf[0] as VertexBufferArray;
                                    int numPoints = (int)buf[3];

                                    vba.Bind(OpenGL);
                                    OpenGL.LineWidth(1f);
                                    OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, numPoints);
                                    vba.Unbind(OpenGL);
                                }
                            }
                            
                            //Under break shading
                            if (ApplicationSettings.Tunnel.UnderbreakShadingType != BELMETO.Models.FillType.NOFILL)
                            {
                                foreach (var key in UnderBreakShading.Keys)
                                {
                                    List<object> buf = UnderBreakShading[key];
                                    if (buf.Count >= 4)
                                    {
                                        var vba = buf[0] as VertexBufferArray;
                                        int numPoints = (int)buf[3];

                                        vba.Bind(OpenGL);
                                        OpenGL.LineWidth(1f);
                                        OpenGL.DrawArrays(ApplicationSettings.Tunnel.UnderbreakShadingType ==
                                                          BELMETO.Models.FillType.SOLIDFILL
                                            ? OpenGL.GL_TRIANGLES
                                            : OpenGL.GL_LINES, 0, numPoints);
                                        vba.Unbind(OpenGL);
                                    }
                                }
                            }
                        }
                    }

                    //Primary lines
                    var items = new List<string>();
                    // Rails add two buffer keys for left and right, both controlled by one display
                    // flag.
                    if (DisplayData.TryGetValue(rails, out bool val) && val)
                    {
                        items.Add("LRail");
                        items.Add("RRail");
                    }
                    if (DisplayData.TryGetValue(design, out val) && val)
                    {
                        items.Add("design");
                    }
                    if (DisplayData.TryGetValue(dynamicProfile, out val) && val)
                    {
                        items.Add("dynamic");
                    }
                    if (DisplayData.TryGetValue(bestFit, out val) && val)
                    {
                        items.Add("BestFit");
                    }
                    // A layer that is switched on but has no buffer loaded is skipped quietly.
                    foreach (var item in items)
                    {
                        if (LineToolBuffers.ContainsKey(item))
                        {
                            List<object> buf = LineToolBuffers[item];
                            if (buf.Count >= 4)
                            {
                                var vba = buf[0] as VertexBufferArray;
                                int numPoints = (int)buf[3];

                                vba.Bind(OpenGL);
                                OpenGL.LineWidth(1f);
                                // Primary outlines are closed loops, so the last vertex joins back
                                // to the first.
                                OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, numPoints);
                                vba.Unbind(OpenGL);
                            }
                        }
                    }

                    //Fitted lines
                    items = new List<string>();
                    if (DisplayData.TryGetValue(fittedDesign, out val) && val)
                    {
                        items.Add("designFit");
                    }
                    if (DisplayData.TryGetValue(fittedDynamicProfile, out val) && val)
                    {
                        items.Add("dynamicFit");
                    }
                    if (DisplayData.TryGetValue(fittedRails, out val) && val)
                    {
                        items.Add("LRailFit");
                        items.Add("RRailFit");
                    }
                    // Fitted lines use the same buffer dictionary under the "Fit" keys.
                    foreach (var item in items)
                    {
                        if (LineToolBuffers.ContainsKey(item))
                        {
                            List<object> buf = LineToolBuffers[item];
                            if (buf.Count >= 4)
                            {
                                var vba = buf[0] as VertexBufferArray;
                                int numPoints = (int)buf[3];

                                vba.Bind(OpenGL);
                                OpenGL.LineWidth(1f);
                                // Fitted geometry is drawn as separate line pairs rather than as a
                                // loop, so the buffer must hold an even number of vertices to draw
                                // every segment.
                                OpenGL.DrawArrays(OpenGL.GL_LINES, 0, numPoints);
                                vba.Unbind(OpenGL);
                            }
                        }
                    }
                    
                    // Datum
                    if (DisplayData.TryGetValue(datum, out val) && val)
                    {
                        // All point buffers are drawn under the single datum flag.
                        foreach (var key in PointBuffers.Keys)
                        {
                            List<object> buf = PointBuffers[key];

                            if (buf.Count >= 4)
                            {
                                var vba = buf[0] as VertexBufferArray;
                                int numPoints = (int)buf[3];

                                vba.Bind(OpenGL);
                                OpenGL.PointSize(width);
                                OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, numPoints);
                                vba.Unbind(OpenGL);
                            }
                        }
                    }

                    rgbShader.Unbind(OpenGL);

                    // The overlay pass starts here. With depth testing off, the overlays paint
                    // over the section whatever their Z.
                    rgb2DShader.Bind(OpenGL);
                    rgb2DShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());
                    
                    // Tell OpenGL not to test the Z-buffer any longer
                    OpenGL.Disable(OpenGL.GL_DEPTH_TEST);

                    // The closest-point marker uses its own point size, separate from the datum
                    // point size.
                    if (OneTimeBuffers.ContainsKey("cPoint"))
                    {
                        List<object> buf = OneTimeBuffers["cPoint"];
                        if (buf.Count >= 4)
                        {
                            var vba = buf[0] as VertexBufferArray;
                            int numPoints = (int)buf[3];

                            vba.Bind(OpenGL);
                            OpenGL.PointSize((float)ApplicationSettings.Section.ClosestPointSize);
                            OpenGL.DrawArrays(OpenGL.GL_POINTS, 0, numPoints);
                            vba.Unbind(OpenGL);
                        }
                    }

                    // The temporary line being drawn. AddLinePoint and AddLineRubberBand load it
                    // under the key they are given, and this pass draws the key "tLine".
                    if (LineToolBuffers.ContainsKey("tLine"))
                    {
                        List<object> buf = LineToolBuffers["tLine"];
                        if (buf.Count >= 4)
                        {
                            var vba = buf[0] as VertexBufferArray;
                            int numPoints = (int)buf[3];

                            vba.Bind(OpenGL);
                            // Thickness is scaled by 5 with a floor of 1. The 0.5 thickness set in
                            // AddLinePoint gives a width of 2.5.
                            OpenGL.LineWidth((float) Max(TempLine.Thickness * 5, 1));
                            OpenGL.DrawArrays(TempLine.IsPoly ? OpenGL.GL_LINE_LOOP : OpenGL.GL_LINE_STRIP, 0, numPoints);
                            vba.Unbind(OpenGL);
                        }
                    }


                    // The selection circle built by SelectPoint is drawn as a closed loop of its
                    // 60 vertices.
                    if (OneTimeBuffers.ContainsKey("selPoint"))
                    {
                        List<object> buf = OneTimeBuffers["selPoint"];
                        if (buf.Count >= 4)
                        {
                            var vba = buf[0] as VertexBufferArray;
                            int numPoints = (int)buf[3];

                            vba.Bind(OpenGL);
                            OpenGL.LineWidth(1f);
                            OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, numPoints);
                            vba.Unbind(OpenGL);
                        }
                    }

                    // Marker buffer, drawn as separate line pairs.
                    if (OneTimeBuffers.ContainsKey("mMarker"))
                    {
                        List<object> buf = OneTimeBuffers["mMarker"];
                        if (buf.Count >= 4)
                        {
                            var vba = buf[0] as VertexBufferArray;
                            int numPoints = (int)buf[3];

                            vba.Bind(OpenGL);
                            OpenGL.LineWidth(1f);
                            OpenGL.DrawArrays(OpenGL.GL_LINES, 0, numPoints);
                            vba.Unbind(OpenGL);
                        }
                    }

                    // The zoom window is drawn only while ShowZoomWindow is set, as a closed loop
                    // of four corners.
                    if (ShowZoomWindow && OneTimeBuffers.ContainsKey("zoomW"))
                    {
                        List<object> buf = OneTimeBuffers["zoomW"];
                        if (buf.Count >= 4)
                        {
                            var vba = buf[0] as VertexBufferArray;
                            int numPoints = (int)buf[3];

                            vba.Bind(OpenGL);
                            OpenGL.LineWidth(1f);
                            OpenGL.DrawArrays(OpenGL.GL_LINE_LOOP, 0, 4);
                            vba.Unbind(OpenGL);
                        }
                    }

                    rgb2DShader.Unbind(OpenGL);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Removes the selection circle before zooming, because its radius was sized for the zoom
        /// level at which it was created.
        /// </summary>
        public override void Zoom(float zoom)
        {
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");
            base.Zoom(zoom);
        }

        /// <summary>
        /// Same reason as Zoom: the fixed-size selection circle would be the wrong size after the
        /// view changes.
        /// </summary>
        public override void ZoomToWindow(float startX, float startY, float endX, float endY)
        {
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");
            base.ZoomToWindow(startX, startY, endX, endY);
        }

        /// <summary>
        /// Converts a mouse position to section coordinates, with X as offset across the section
        /// and Y as elevation, using the current zoom, pan and model-bounds centre.
        /// </summary>
        public override CloudPoint GetPointFromScreenPoint(int screenX, int screenY)
        {
            CloudPoint projPoint = new CloudPoint();

            // Coordinates are taken relative to the control centre, so the middle of the control
            // maps to the pan position plus the bounds centre.
            vec3 pointPos = new vec3(screenX - w / 2, screenY - h / 2, curZoom);
            // projZoomLevel is negative, so the scale is positive world units per pixel. For
            // example, a zoom of -20 across 800 pixels gives 0.025 units per pixel, so a click 100
            // pixels right of centre adds 2.5 to X.
            float mappingScale = -(float) (projZoomLevel / w);
            var worldX = pointPos.x * mappingScale + LastX + (ModelBounds.Min.X + ModelBounds.Size.X / 2);
            // Screen Y grows downward, so the scaled value is negated to make an upward move raise
            // the elevation.
            var worldY = -(pointPos.y * mappingScale - LastY) + (ModelBounds.Min.Y + ModelBounds.Size.Y / 2);
            
            // Subtracting the section centre and adding it back leaves the world values unchanged,
            // so the result equals worldX and worldY.
            var x = worldX - CurrentSection.SectionCenter.X;
            var y = worldY - CurrentSection.SectionCenter.Y;
            
            projPoint.X = (float)(CurrentSection.SectionCenter.X + x);
            projPoint.Y = (float)(CurrentSection.SectionCenter.Y + y);

            return projPoint;
        }

        /// <summary>
        /// Builds a horizontal ray that crosses the section at right angles at the picked offset.
        /// It spans the sweep distance, half on each side, at the picked elevation.
        /// </summary>
        public override Ray GetRayFromScreenPoint(int screenX, int screenY)
        {
            CloudPoint projectedPoint = GetPointFromScreenPoint(screenX, screenY);
            double secCenterOffDist = 0;
            double secCenterOffBrg = 0;
            double ptX1 = 0;
            double ptY1 = 0;
            double ptX2 = 0;
            double ptY2 = 0;
            
            // Called with the section centre, its bearing and the picked offset. Its two outputs
            // become the start point of the next two calls.
            Trig.PRC(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing,
                projectedPoint.X, ref secCenterOffDist, ref secCenterOffBrg);
            // From that point, half the sweep distance at bearing +90° and -90° gives the two ray
            // ends, so the ray is SweepDistance long.
            Trig.PRC(secCenterOffDist, secCenterOffBrg, CurrentSection.Bearing + PI / 2,
                ApplicationSettings.Section.SweepDistance / 2, ref ptX1, ref ptY1);
            Trig.PRC(secCenterOffDist, secCenterOffBrg, CurrentSection.Bearing - PI / 2,
                ApplicationSettings.Section.SweepDistance / 2, ref ptX2, ref ptY2);
            Ray newRay = new Ray();
            // Both ends use the screen Y as their Z, so the ray is level at the picked elevation.
            newRay.Origin = new Point3D(ptX1, ptY1, projectedPoint.Y);
            newRay.End = new Point3D(ptX2, ptY2, projectedPoint.Y);
            newRay.Direction = newRay.End - newRay.Origin;
            return newRay;
        }

        /// <summary>
        /// Adds a clicked section point to TempLine and reloads its vertex buffer under the given
        /// key. Only clicks that hit a point in the section count, and the view's current point is
        /// updated with that hit.
        /// </summary>
        public override void AddLinePoint(MouseEventArgs e, string key)
        {
            double offDist = 0, offBrg = 0, projZ = 0;
            byte r = 0, g = 0, b = 0;

            // Only works inside a point-cloud view, which is needed for the point and line
            // callbacks below.
            if (!(ParentView is IPointCloudView parentView))
            {
                return;
            }

            // A section in progress on the parent view is cancelled before picking.
            if (ParentView is ICrossSection section)
            {
                section.CancelSection();
            }
            parentView.GetCurrentScene();
            CloudPoint pointPosition = GetPointFromScreenPoint(e.X, e.Y);
            // The ray runs down from the model's top Z to its bottom Z through the picked section
            // position. It is passed to CurrentSection.FindClosestPointOnRay to find a nearby
            // point.
            var ray = new Ray();
            ray.Origin = new Point3D(pointPosition.X, pointPosition.Y, ModelBounds.Max.Z);
            ray.End = new Point3D(pointPosition.X, pointPosition.Y, ModelBounds.Min.Z);
            ray.Direction = ray.End - ray.Origin;

            // If no point is found, TempLine and the buffers stay unchanged.
            if (!CurrentSection.FindClosestPointOnRay(ray, ref offDist, ref projZ, ref offBrg, ref r, ref g, ref b))
            {
                return;
            }
            double xDist = 0, yDist = 0, x = 0, y = 0;
            // Turns the hit's section values into plan coordinates by stepping along the bearing
            // and then at right angles, using the same chain of two calls as SelectPoint.
            Trig.PRC(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, offDist,
                ref xDist, ref yDist);
            Trig.PRC(xDist, yDist, CurrentSection.Bearing + PI / 2, offBrg, ref x, ref y);
            // The variables are reused: offDist becomes plan X, offBrg takes the elevation, and
            // projZ becomes plan Y. That is why UpdateCurrentPoint and Point3D below receive (x,
            // y, z) in that order.
            offDist = x;
            offBrg = projZ;
            projZ = y;
            parentView.UpdateCurrentPoint(offDist, projZ, offBrg, r, g, b);

            // TempLine may be null before the first click or after another tool has cleared it.
            if (TempLine == null)
            {
                TempLine = new Line();
            }
            // A line holds at most two points. Clicks one and two build a segment, and a third
            // click starts a new list with that point as its only entry.
            if (TempLine.Points.Count >= 2)
            {
                TempLine.Points = new List<Point3D>();
            }
            TempLine.Points.Add(new Point3D(offDist, projZ, offBrg));

            // Three floats per point for position and three for colour.
            var verticies = new float[TempLine.Points.Count * 3];
            var colors = new float[TempLine.Points.Count * 3];
            Point3D mCenter = ModelBounds.Center;

            var centerX = mCenter.X;
            var centerY = mCenter.Y;

            TempLine.Thickness = 0.5;
            TempLine.Color = Color.Black;

            for (int i = 0; i < TempLine.Points.Count; i++)
            {
                int ind = i * 3;
                var p = TempLine.Points[i];

                // Maps each stored plan point back to its offset across the section. That offset
                // and the point's Z, both shifted by the bounds centre, give the 2D vertex drawn
                // at Max.Z.
                Trig.DistanceAndOffsetFromLine(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, p.X, p.Y, ref x, ref y);
                var z = p.Z;
                verticies[ind] = (float)(x - centerX);
                verticies[ind + 1] = (float)(z - centerY);
                verticies[ind + 2] = (float)ModelBounds.Max.Z;
                colors[ind] = TempLine.Color.R / 255.0f;
                colors[ind + 1] = TempLine.Color.G / 255.0f;
                colors[ind + 2] = TempLine.Color.B / 255.0f;
                
                // The full arrays are reloaded on every pass of the loop, so the last load holds
                // every point.
                Program.MainForm.LoadBufferToDictionary(this, LineToolBuffers, key,
                    verticies, colors);
            }
        }

        /// <summary>
        /// While exactly one line point is placed, draws a two-vertex segment from that point to
        /// the cursor. It also reports the bearing and distance from the point to the cursor's plan
        /// position.
        /// </summary>
        public override void AddLineRubberBand(MouseEventArgs e, string key)
        {
            if (TempLine == null)
            {
                return;
            }

            // With no point or with two points there is no segment to stretch, so the buffer is
            // left alone.
            if (TempLine.Points.Count != 1)
            {
                return;
            }

            //Each point in a line segment takes three items for positions in a float array
            var verticies = new float[(TempLine.Points.Count + 1) * 3];
            var colors = new float[(TempLine.Points.Count + 1) * 3];
            Point3D mCenter = ModelBounds.Center;

            var centerX = mCenter.X;
            var centerY = mCenter.Y;

            var cRed = TempLine.Color.R / 255.0f;
            var cGreen = TempLine.Color.G / 255.0f;
            var cBlue = TempLine.Color.B / 255.0f;

            // The loop runs once because the count is exactly one, so writing to slots 0 to 2
            // fills the first vertex.
            for (int i = 0; i < TempLine.Points.Count; i++)
            {
                var p = TempLine.Points[i];
                double psDist = 0, psBrg = 0;

                Trig.DistanceAndOffsetFromLine(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, p.X,
                    p.Y, ref psDist, ref psBrg);

                verticies[0] = (float)(psDist - centerX);
                verticies[1] = (float)(p.Z - centerY);
                verticies[2] = (float)ModelBounds.Max.Z;
                colors[0] = TempLine.Color.R / 255.0f;
                colors[1] = TempLine.Color.G / 255.0f;
                colors[2] = TempLine.Color.B / 255.0f;
            }

            // (1 + 1 - 1) * 3 = 3, so the cursor position fills the second vertex in slots 3 to 5.
            var pointIndex = ((TempLine.Points.Count + 1) - 1) * 3;
            // GetPointFromScreenPoint already returns offset and elevation, so its X and Y are
            // used directly as the vertex after centring.
            CloudPoint pointPosition = GetPointFromScreenPoint(e.X, e.Y);
            double pX = pointPosition.X;
            double pY = pointPosition.Y;
            verticies[pointIndex] = (float)(pX - centerX);
            verticies[pointIndex + 1] = (float)(pY - centerY);
            verticies[pointIndex + 2] = (float)ModelBounds.Max.Z;
            colors[pointIndex] = cRed;
            colors[pointIndex + 1] = cGreen;
            colors[pointIndex + 2] = cBlue;

            double offDist = 0, 
                offBrg = 0, 
                ptOBrg = 0, 
                ptODist = 0;

            // Converts the cursor offset to plan coordinates along the section bearing. Bearing
            // and distance are then computed from the first line point to that position.
            Trig.PRC(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, pX, ref offDist, ref offBrg);
            Trig.RPC(TempLine.Points[0].X, TempLine.Points[0].Y, offDist, offBrg, ref ptOBrg, ref ptODist);

            (ParentView as IPointCloudView)?.UpdateBearingDistance(Conversions.GetBrgFromFormat(ApplicationSettings.Window.BrgFormat, ptOBrg),
                ptODist);

            // The buffer is replaced on every mouse move and redrawn straight away.
            Program.MainForm.LoadBufferToDictionary(this, LineToolBuffers, key, verticies,
                colors);
            DoRender();
        }

        /// <summary>
        /// Picks the section point under the cursor, and on success marks it with a circle, selects
        /// its grid row and updates the current point. A right-button click asks the view to show a
        /// popup. If nothing is found, or the scene is not a cross-section, the circle is removed.
        /// </summary>
        public override void SelectPoint(MouseEventArgs e, bool showPopup = false)
        {
            CloudPoint pointPosition = GetPointFromScreenPoint(e.X, e.Y);
            double offDist = 0, offBrg = 0, projZ = 0;
            byte r = 0, g = 0, b = 0;
            int ind = 0;

            if (ParentView is IPointCloudView parentView)
            {
                if (ParentView is ICrossSection parent)
                {
                    parent.CancelSection();
                }

                // Picking only runs for cross-section scenes with a section loaded; any other case
                // falls through to remove the highlight.
                if (CurrentSection != null && Type == SceneType.CROSSSECTION)
                {
                    var ray = new Ray();
                    ray.Origin = new Point3D(pointPosition.X, pointPosition.Y, ModelBounds.Max.Z);
                    ray.End = new Point3D(pointPosition.X, pointPosition.Y, ModelBounds.Min.Z);
                    ray.Direction = ray.End - ray.Origin;

                    // This overload also returns the point's index, which is used to select the
                    // matching row in the section grid.
                    if (CurrentSection.FindClosestPointOnRay(ray, ref offDist, ref projZ, ref offBrg, ref r, ref g, ref b, ref ind))
                    {
                        (ParentView as ICrossSection)?.SectionView?.SelectPointInGrid(ind);

                        // 60 vertices with three floats each, matching the 60 circle points
                        // requested below. The colour array stays at zero.
                        var highLightVerts = new float[60 * 3];
                        var highLightCols = new float[60 * 3];

                        var pointZis = (float)ModelBounds.Max.Z;

                        var mCenter = ModelBounds.Center;
                        // Gives pixels per world unit at the current zoom, so a radius of 14
                        // divided by it is about 14 pixels. For example, Width 800 over a size of
                        // 20 is 40 and Height 600 over a size of 10 is 60, so the minimum is 40.
                        // At the start zoom the ratio is 1, which gives a radius of 0.35. Zooming
                        // in to half the span doubles the scale and halves the radius.
                        var mappingScale = Min(Width / ModelBounds.Size.X, Height / ModelBounds.Size.Y) / (projZoomLevel / StartZoom);
                        var mScale = 14 / mappingScale;
                        var i = 0;
                        // The circle is centred on the hit's offset and elevation, shifted by the
                        // bounds centre like every other vertex.
                        var ccirc = Geometry.GenerateCircle(offDist - mCenter.X, projZ - mCenter.Y, mScale, 60);

                        foreach (var p in ccirc)
                        {
                            highLightVerts[i++] = (float)p.X;
                            highLightVerts[i++] = (float)p.Y;
                            highLightVerts[i++] = pointZis;
                        }
                        
                        // The circle is rendered before the plan conversion and callbacks below.
                        Program.MainForm.UpdateBufferInDictionary(this, OneTimeBuffers, "selPoint", highLightVerts,
                            true, highLightCols);
                        DoRender();
                        // Same conversion and variable swap as in AddLinePoint, so
                        // UpdateCurrentPoint gets plan X, plan Y and elevation.
                        double xDist = 0, yDist = 0, x = 0, y = 0;
                        Trig.PRC(CurrentSection.SectionCenter.X, CurrentSection.SectionCenter.Y, CurrentSection.Bearing, offDist, ref xDist, ref yDist);
                        Trig.PRC(xDist, yDist, CurrentSection.Bearing + System.Math.PI / 2, offBrg, ref x, ref y);
                        offDist = x;
                        offBrg = projZ;
                        projZ = y;

                        // The right mouse button sets showPopup in the call, whatever value the
                        // showPopup parameter was given.
                        bool popup = e.Button == MouseButtons.Right;
                        parentView.UpdateCurrentPoint(offDist, projZ, offBrg, r, g, b, showPopup: popup);
                        return;
                    }
                }
            }

            // Reached when the parent is not a point-cloud view, the scene is not a cross-section
            // or the pick missed, so any earlier highlight is cleared.
            Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, "selPoint");
            DoRender();
        }
    }
}
