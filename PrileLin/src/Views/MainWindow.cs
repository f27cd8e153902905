using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BELMETO.Models;
using BELMETO.Models.Rendering;
using PrileLin.Controls;
using SharpGL;
using SharpGL.VertexBuffers;

namespace PrileLin.Views
{
    /// <summary>
    /// The program's main window. It hosts any number of views as pages of TabControlMain and
    /// shows the menu strip of the selected one. It also owns the hidden OpenGL context whose
    /// buffers every scene shares (the models' render items), builds the named buffers of the
    /// scenes, and holds the locks that the drawing and the background workers share.
    /// </summary>
    public class MainWindow : ViewContainer
    {
        private readonly OpenGLControl vertexBufferControl;

        // Shared buffers of each render item in the store: vertices, then colours (0 when none).
        private readonly Dictionary<SharedRenderItem, uint[]> sharedBuffers = new Dictionary<SharedRenderItem, uint[]>();

        public MainWindow()
        {
            vertexBufferControl = new OpenGLControl { Visible = false, Size = new Size(1, 1) };
            Controls.Add(vertexBufferControl);

            ViewPanel.Visible = false;
            TabControlMain.SelectedIndexChanged += TabControlMain_SelectedIndexChanged;

            SetupTitle("");
        }

        #region Properties

        /// <summary>
        /// Held while IsClosed is read or set, so that no worker touches the closed window.
        /// </summary>
        public object CloseLock { get; } = new object();

        /// <summary>
        /// Set once the window is closing.
        /// </summary>
        public bool IsClosed { get; private set; }

        /// <summary>
        /// Held by every scene while it makes OpenGL calls.
        /// </summary>
        public object DrawLock { get; } = new object();

        /// <summary>
        /// The hidden context that holds the shared buffers; each scene shares its lists.
        /// </summary>
        public OpenGL VertexBufferStore
        {
            get { return vertexBufferControl.OpenGL; }
        }

        public int NumberOfViews
        {
            get { return TabControlMain.TabPages.Count; }
        }

        /// <summary>
        /// Raised when a shared render item is deleted, so that the scenes free their vertex
        /// arrays over it.
        /// </summary>
        internal event Action<SharedRenderItem> SharedRenderItemDeleted;

        #endregion

        #region Views

        public View CreateNewDTMView()
        {
            return AddView(new DTMView(), Program.Language["MW_0074"]);
        }

        public View CreateNewPointCloudView()
        {
            return AddView(new PointCloudView(), Program.Language["MW_0042"]);
        }

        /// <summary>
        /// Selects the page of a view and makes it the current view, with its menu strip.
        /// </summary>
        public void MakeViewActive(View view)
        {
            if (view?.Parent is TabPage page && TabControlMain.TabPages.Contains(page))
            {
                TabControlMain.SelectedTab = page;
                SetCurrentView(view);
            }
        }

        /// <summary>
        /// Takes a view's page out of the window and disposes of it.
        /// </summary>
        public void RemoveView(View view)
        {
            if (!(view?.Parent is TabPage page) || !TabControlMain.TabPages.Contains(page))
            {
                return;
            }

            TabControlMain.TabPages.Remove(page);
            page.Dispose();

            SetCurrentView(TabControlMain.SelectedTab?.Tag as View);
        }

        /// <summary>
        /// Hosts a new view on its own page, initializes it, registers it with the file
        /// controller and makes it current.
        /// </summary>
        private View AddView(View view, string title)
        {
            view.ViewContainer = this;
            view.Dock = DockStyle.Fill;

            var page = new TabPage(title) { Tag = view };
            page.Controls.Add(view);
            TabControlMain.TabPages.Add(page);
            TabControlMain.Visible = true;

            view.Initialize();
            Program.FileController.AddView(view);
            MakeViewActive(view);

            return view;
        }

        /// <summary>
        /// LandXML and MX GENIO files hold terrain models: from a point-cloud view their import
        /// goes through the first terrain view (a new one when there is none), which opens the
        /// file as File > Open does. Point clouds likewise go through the first point-cloud view.
        /// </summary>
        internal override void FileImportLandXML()
        {
            FirstView<IDTMView>(CreateNewDTMView).ImportLandXML();
        }

        internal override void FileImportGENIO()
        {
            FirstView<IDTMView>(CreateNewDTMView).ImportGENIO();
        }

        internal override void FileImportPointCloud()
        {
            FirstView<IPointCloudView>(CreateNewPointCloudView).ImportPointCloud(PointCloudFileFormat.ALL);
        }

        private T FirstView<T>(Func<View> createNew) where T : class
        {
            return CurrentView as T
                ?? TabControlMain.TabPages.Cast<TabPage>().Select(page => page.Tag).OfType<T>().FirstOrDefault()
                ?? (T)(object)createNew();
        }

        private void SetCurrentView(View view)
        {
            CurrentView = view;
            SetupMenu();
            MenuPC.Enabled = view is IPointCloudView;
        }

        private void TabControlMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetCurrentView(TabControlMain.SelectedTab?.Tag as View);
        }

        /// <summary>
        /// The window opens with an empty DTM view.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (NumberOfViews == 0)
            {
                CreateNewDTMView();
            }
        }

        /// <summary>
        /// Before the window closes, each loaded file with unsaved changes is unloaded as File >
        /// Close does, which asks to save it: Cancel keeps the window open.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            foreach (Datasource file in Program.FileController.CurrentFiles.ToList())
            {
                if (file.SaveRequired && !Program.FileController.UnloadFile(file))
                {
                    e.Cancel = true;
                    break;
                }
            }

            base.OnFormClosing(e);

            if (!e.Cancel)
            {
                lock (CloseLock)
                {
                    IsClosed = true;
                }
            }
        }

        #endregion

        #region Shared render items

        /// <summary>
        /// Uploads vertices (and colours) into the shared store: the item then draws as strips of
        /// the given lengths in every scene. A null item or vertex array is ignored.
        /// </summary>
        public void CreateSharedRenderItem(SharedRenderItem item, List<int> lengths, float[] vertices, float[] colors = null)
        {
            if (item == null || vertices == null)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => CreateSharedRenderItem(item, lengths, vertices, colors)));
                return;
            }

            DeleteSharedRenderItem(item);

            lock (DrawLock)
            {
                OpenGL gl = VertexBufferStore;
                MakeCurrent(gl);

                var buffers = new uint[2];
                gl.GenBuffers(colors != null ? 2 : 1, buffers);
                Upload(gl, buffers[0], vertices);
                if (colors != null)
                {
                    Upload(gl, buffers[1], colors);
                }

                // The store keeps a vertex array of its own with the same layout as the scenes'.
                var array = new uint[1];
                gl.GenVertexArrays(1, array);
                gl.BindVertexArray(array[0]);
                Point(gl, buffers[0], 0);
                if (colors != null)
                {
                    Point(gl, buffers[1], 1);
                }

                gl.BindVertexArray(0);
                gl.BindBuffer(OpenGL.GL_ARRAY_BUFFER, 0);

                item.Vao = array[0];
                item.Count = lengths ?? new List<int> { vertices.Length / 3 };
                sharedBuffers[item] = buffers;
            }
        }

        /// <summary>
        /// Frees an item of the shared store; the scenes drop their vertex arrays over it. Null
        /// and items not in the store are ignored.
        /// </summary>
        public void DeleteSharedRenderItem(SharedRenderItem item)
        {
            if (item == null)
            {
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => DeleteSharedRenderItem(item)));
                return;
            }

            uint[] buffers;
            lock (DrawLock)
            {
                if (!sharedBuffers.TryGetValue(item, out buffers))
                {
                    return;
                }

                sharedBuffers.Remove(item);

                OpenGL gl = VertexBufferStore;
                MakeCurrent(gl);
                gl.DeleteVertexArrays(1, new[] { item.Vao });
                gl.DeleteBuffers(2, buffers);
                item.Vao = 0;
            }

            SharedRenderItemDeleted?.Invoke(item);
        }

        /// <summary>
        /// The shared buffers of an item: vertices, and colours (0 when it has none).
        /// </summary>
        internal bool TryGetSharedBuffers(SharedRenderItem item, out uint vertexBuffer, out uint colorBuffer)
        {
            lock (DrawLock)
            {
                if (item != null && sharedBuffers.TryGetValue(item, out uint[] buffers))
                {
                    vertexBuffer = buffers[0];
                    colorBuffer = buffers[1];
                    return true;
                }
            }

            vertexBuffer = colorBuffer = 0;
            return false;
        }

        #endregion

        #region Scene buffers

        /// <summary>
        /// Builds a scene buffer under a key, replacing any there: [0] the vertex array, [1] the
        /// vertex buffer (attribute 0), [2] the colour buffer (attribute 1, null without colours),
        /// [3] the vertex count. Empty vertices leave the key out. With render the scene redraws.
        /// </summary>
        public void LoadBufferToDictionary(Scene scene, Dictionary<string, List<object>> buffers, string key, float[] vertices, float[] colors, bool render = false)
        {
            if (scene == null || buffers == null || key == null)
            {
                return;
            }

            if (scene.InvokeRequired)
            {
                scene.Invoke(new MethodInvoker(() => LoadBufferToDictionary(scene, buffers, key, vertices, colors, render)));
                return;
            }

            UnloadBufferFromDictionary(scene, buffers, key);

            if (vertices != null && vertices.Length >= 3)
            {
                lock (DrawLock)
                {
                    OpenGL gl = scene.OpenGL;
                    MakeCurrent(gl);

                    var array = new VertexBufferArray();
                    array.Create(gl);
                    array.Bind(gl);

                    var vertexBuffer = new VertexBuffer();
                    vertexBuffer.Create(gl);
                    vertexBuffer.Bind(gl);
                    vertexBuffer.SetData(gl, 0, vertices, false, 3);

                    VertexBuffer colorBuffer = null;
                    if (colors != null)
                    {
                        colorBuffer = new VertexBuffer();
                        colorBuffer.Create(gl);
                        colorBuffer.Bind(gl);
                        colorBuffer.SetData(gl, 1, colors, false, 3);
                    }

                    array.Unbind(gl);

                    buffers[key] = new List<object> { array, vertexBuffer, colorBuffer, vertices.Length / 3 };
                }
            }

            if (render)
            {
                scene.DoRender();
            }
        }

        /// <summary>
        /// Frees a scene buffer and removes its key. A missing key is ignored.
        /// </summary>
        public void UnloadBufferFromDictionary(Scene scene, Dictionary<string, List<object>> buffers, string key)
        {
            if (scene == null || buffers == null || key == null || !buffers.TryGetValue(key, out List<object> buffer))
            {
                return;
            }

            if (scene.InvokeRequired)
            {
                scene.Invoke(new MethodInvoker(() => UnloadBufferFromDictionary(scene, buffers, key)));
                return;
            }

            lock (DrawLock)
            {
                buffers.Remove(key);

                OpenGL gl = scene.OpenGL;
                MakeCurrent(gl);
                foreach (object part in buffer)
                {
                    if (part is VertexBufferArray array)
                    {
                        array.Delete(gl);
                    }
                    else if (part is VertexBuffer vertexBuffer)
                    {
                        vertexBuffer.Delete(gl);
                    }
                }
            }
        }

        /// <summary>
        /// Refills the vertices and/or the colours of a scene buffer. A missing key, or vertices of
        /// another count, builds the buffer anew.
        /// </summary>
        public void UpdateBufferInDictionary(Scene scene, Dictionary<string, List<object>> buffers, string key, float[] vertices, bool updateVertices, float[] colors, bool updateColors = true, bool render = false)
        {
            if (scene == null || buffers == null || key == null)
            {
                return;
            }

            if (scene.InvokeRequired)
            {
                scene.Invoke(new MethodInvoker(() => UpdateBufferInDictionary(scene, buffers, key, vertices, updateVertices, colors, updateColors, render)));
                return;
            }

            buffers.TryGetValue(key, out List<object> buffer);
            bool newVertexCount = updateVertices && vertices != null && buffer?.Count >= 4 && (int)buffer[3] != vertices.Length / 3;

            if (buffer == null || buffer.Count < 4 || !(buffer[0] is VertexBufferArray) || newVertexCount)
            {
                if (vertices != null)
                {
                    LoadBufferToDictionary(scene, buffers, key, vertices, colors, render);
                }

                return;
            }

            lock (DrawLock)
            {
                OpenGL gl = scene.OpenGL;
                MakeCurrent(gl);

                var array = (VertexBufferArray)buffer[0];
                array.Bind(gl);

                if (updateVertices && vertices != null && buffer[1] is VertexBuffer vertexBuffer)
                {
                    vertexBuffer.Bind(gl);
                    vertexBuffer.SetData(gl, 0, vertices, false, 3);
                }

                if (updateColors && colors != null)
                {
                    if (!(buffer[2] is VertexBuffer colorBuffer))
                    {
                        colorBuffer = new VertexBuffer();
                        colorBuffer.Create(gl);
                        buffer[2] = colorBuffer;
                    }

                    colorBuffer.Bind(gl);
                    colorBuffer.SetData(gl, 1, colors, false, 3);
                }

                array.Unbind(gl);
            }

            if (render)
            {
                scene.DoRender();
            }
        }

        #endregion

        private static void MakeCurrent(OpenGL gl)
        {
            if (Win32.wglGetCurrentContext() != gl.RenderContextProvider.RenderContextHandle)
            {
                gl.MakeCurrent();
            }
        }

        private static void Upload(OpenGL gl, uint buffer, float[] data)
        {
            gl.BindBuffer(OpenGL.GL_ARRAY_BUFFER, buffer);
            gl.BufferData(OpenGL.GL_ARRAY_BUFFER, data, OpenGL.GL_STATIC_DRAW);
        }

        private static void Point(OpenGL gl, uint buffer, uint attribute)
        {
            gl.BindBuffer(OpenGL.GL_ARRAY_BUFFER, buffer);
            gl.VertexAttribPointer(attribute, 3, OpenGL.GL_FLOAT, false, 0, IntPtr.Zero);
            gl.EnableVertexAttribArray(attribute);
        }
    }
}
