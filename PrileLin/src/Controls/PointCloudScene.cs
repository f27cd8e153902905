/*
 * Draws a point-cloud view with one shader program that takes a position and an RGB colour per
 * vertex. Each buffer list it draws holds the vertex array object at index 0 and the vertex count
 * at index 3. Buffers are added and removed through MainForm's LoadBufferToDictionary and
 * UnloadBufferFromDictionary. All GL work runs under MainForm.DrawLock with this scene's context
 * made current.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BELMETO.Models;
using PrileLin.Services;
using SharpGL;
using SharpGL.Shaders;
using SharpGL.VertexBuffers;
using View = PrileLin.Views.View;

namespace PrileLin.Controls
{
    /// <summary>
    /// Point-cloud scene that draws the view's user data from named buffers (the buffer lists of
    /// MainWindow.LoadBufferToDictionary), with vertices relative to the centre of ModelBounds:
    /// loaded nodes and coded points as points, lines and other one-off data as line strips.
    /// </summary>
    public class PointCloudScene : BELMETOScene
    {
        /// <summary>
        /// Prefix of the OneTimeBuffers keys that hold zone rings; RedrawZoneBorders removes every
        /// key that starts with it.
        /// </summary>
        private const string ZoneKey = "zone";

        /// <summary>
        /// Coded-point buffers, drawn as points after the cloud's own point buffers and freed by
        /// CloseScene.
        /// </summary>
        public Dictionary<string, List<object>> CodedPointBuffers = new Dictionary<string, List<object>>();

        public override bool InitializeShaders(View parentView)
        {
            bool built = base.InitializeShaders(parentView);

            lock (Program.MainForm.DrawLock)
            {
                MakeContextCurrent();
                rgbShader = new ShaderProgram();
                rgbShader.Create(OpenGL, OpenGLHelpers.LoadShaderSource("ShaderRGB.vert"), OpenGLHelpers.LoadShaderSource("ShaderRGB.frag"), null);
                // Attribute 0 carries the vertex position and attribute 1 its colour, matching the
                // two arrays LoadBufferToDictionary is given.
                rgbShader.BindAttributeLocation(OpenGL, 0, "in_position");
                rgbShader.BindAttributeLocation(OpenGL, 1, "in_color");
            }

            return built;
        }

        /// <summary>
        /// Draws the borders of the view's selection zones (green) and deselection zones (red) as
        /// closed rings at the top of the model.
        /// </summary>
        public void RedrawZoneBorders()
        {
            // The keys are copied with ToList first, because unloading removes entries from the
            // dictionary being enumerated.
            foreach (string key in OneTimeBuffers.Keys.Where(k => k.StartsWith(ZoneKey)).ToList())
            {
                Program.MainForm.UnloadBufferFromDictionary(this, OneTimeBuffers, key);
            }

            ViewData geometry = ParentView?.Geometry;
            if (geometry != null && ModelBounds.IsValid)
            {
                int index = 0;
                foreach (ZonePolygon zone in geometry.SelectionZones.Concat(geometry.DeselectionZones))
                {
                    // A zone needs at least two vertices to draw a line; null zones and zones
                    // without a point list are skipped as well.
                    if (zone?.Points == null || zone.Points.Count < 2)
                    {
                        continue;
                    }

                    Color color = zone.IsDeselectionZone ? Color.Red : Color.Lime;
                    // The first vertex is appended so the line strip closes: a four-vertex zone
                    // gives five ring points, 15 vertex floats and 15 colour floats.
                    var ring = zone.Points.Concat(new[] { zone.Points[0] }).ToList();
                    var vertices = new float[ring.Count * 3];
                    var colors = new float[ring.Count * 3];
                    int k = 0;
                    // Vertices and colours are filled in step, R with X, G with Y and B with Z, so
                    // colors[k] is written before k moves on.
                    foreach (Point2D p in ring)
                    {
                        colors[k] = color.R / 255f;
                        vertices[k++] = (float)(p.X - ModelBounds.Center.X);
                        colors[k] = color.G / 255f;
                        vertices[k++] = (float)(p.Y - ModelBounds.Center.Y);
                        colors[k] = color.B / 255f;
                        // Every vertex gets the top Z of MaxBounds, so the ring lies level with
                        // the top of the model.
                        vertices[k++] = (float)MaxBounds.Max.Z;
                    }

                    // Keys run zone0, zone1 and so on over the drawn zones only; skipped zones
                    // take no number.
                    Program.MainForm.LoadBufferToDictionary(this, OneTimeBuffers, ZoneKey + index++, vertices, colors);
                }
            }

            DoRender();
        }

        public override void Draw()
        {
            if (InvokeRequired)
            {
                // Invoke waits for the UI thread, so a call from another thread returns only after
                // the frame has been drawn.
                Invoke(new System.Windows.Forms.MethodInvoker(Draw));
                return;
            }

            lock (Program.MainForm.DrawLock)
            {
                MakeContextCurrent();

                Color background = ApplicationSettings.PointCloud.GetBackgroundColor(Type);
                OpenGL.ClearColor(background.R / 255f, background.G / 255f, background.B / 255f, 1f);
                OpenGL.Clear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);

                // Until the shader exists, only the cleared background is shown.
                if (rgbShader == null)
                {
                    return;
                }

                OpenGL.Enable(OpenGL.GL_DEPTH_TEST);
                rgbShader.Bind(OpenGL);
                rgbShader.SetUniformMatrix4(OpenGL, "worldMatrix", WorldMatrix.to_array());

                // Point buffers use the configured point size for this scene type; the line strips
                // that follow use a width of 1.
                OpenGL.PointSize(ApplicationSettings.PointCloud.GetPointSize(Type));
                DrawBuffers(PointBuffers, OpenGL.GL_POINTS);
                DrawBuffers(CodedPointBuffers, OpenGL.GL_POINTS);
                OpenGL.LineWidth(1f);
                DrawBuffers(LineToolBuffers, OpenGL.GL_LINE_STRIP);
                DrawBuffers(OneTimeBuffers, OpenGL.GL_LINE_STRIP);

                rgbShader.Unbind(OpenGL);
            }
        }

        public override void CloseScene()
        {
            // Each pass takes the first remaining key, so the loop ends only once unloading has
            // removed every entry.
            while (CodedPointBuffers.Count > 0)
            {
                Program.MainForm.UnloadBufferFromDictionary(this, CodedPointBuffers, CodedPointBuffers.Keys.First());
            }

            base.CloseScene();
        }

        private void DrawBuffers(Dictionary<string, List<object>> buffers, uint mode)
        {
            foreach (List<object> buffer in buffers.Values)
            {
                // Lists shorter than four entries, or without a vertex array at index 0, are
                // skipped; index 3 holds the vertex count as an int.
                if (buffer.Count >= 4 && buffer[0] is VertexBufferArray array)
                {
                    array.Bind(OpenGL);
                    OpenGL.DrawArrays(mode, 0, (int)buffer[3]);
                    array.Unbind(OpenGL);
                }
            }
        }
    }
}
