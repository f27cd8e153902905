// Stand-in for SharpGL that draws nothing: the OpenGL calls the program makes are accepted and
// ignored, object names are handed out from a counter, and the last clear colour is kept so that
// OpenGLControl can paint it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;

namespace SharpGL
{
    /// <summary>An OpenGL context whose calls draw nothing.</summary>
    public class OpenGL
    {
        public const uint GL_POINTS = 0x0000;
        public const uint GL_LINES = 0x0001;
        public const uint GL_LINE_LOOP = 0x0002;
        public const uint GL_LINE_STRIP = 0x0003;
        public const uint GL_TRIANGLES = 0x0004;
        public const uint GL_DEPTH_BUFFER_BIT = 0x00000100;
        public const uint GL_COLOR_BUFFER_BIT = 0x00004000;
        public const uint GL_DEPTH_TEST = 0x0B71;
        public const uint GL_FLOAT = 0x1406;
        public const uint GL_ARRAY_BUFFER = 0x8892;
        public const uint GL_STATIC_DRAW = 0x88E4;
        public const uint GL_FRAGMENT_SHADER = 0x8B30;
        public const uint GL_VERTEX_SHADER = 0x8B31;
        public const uint GL_COMPILE_STATUS = 0x8B81;
        public const uint GL_LINK_STATUS = 0x8B82;
        public const uint GL_INFO_LOG_LENGTH = 0x8B84;
        public const uint GL_GEOMETRY_SHADER = 0x8DD9;

        // Names are unique across all contexts, as contexts may share their objects.
        static int lastName;

        readonly Dictionary<string, int> locations = new Dictionary<string, int>();
        float clearRed, clearGreen, clearBlue;

        public OpenGL()
        {
            RenderContextProvider = new RenderContextProvider(NewHandle(), NewHandle());
        }

        public RenderContextProvider RenderContextProvider { get; }

        /// <summary>The last colour given to ClearColor, opaque.</summary>
        internal Color ClearColour
        {
            get
            {
                return Color.FromArgb(ToByte(clearRed), ToByte(clearGreen), ToByte(clearBlue));
            }
        }

        public void MakeCurrent()
        {
            Win32.wglMakeCurrent(RenderContextProvider.DeviceContextHandle, RenderContextProvider.RenderContextHandle);
        }

        /// <summary>
        /// Only red, green and blue are kept and alpha is ignored; SharpGL hands all four to
        /// glClearColor, and Clear here clears nothing.
        /// </summary>
        public void ClearColor(float red, float green, float blue, float alpha)
        {
            clearRed = red;
            clearGreen = green;
            clearBlue = blue;
        }

        public void Clear(uint mask) { }
        public void Enable(uint cap) { }
        public void Disable(uint cap) { }
        public void DepthFunc(Enumerations.DepthFunction function) { }
        public void LineWidth(float width) { }
        public void PointSize(float size) { }
        public void DrawArrays(uint mode, int first, int count) { }

        // Shaders and programs.
        public uint CreateShader(uint type) { return NewName(); }
        public void ShaderSource(uint shader, string source) { }
        public void CompileShader(uint shader) { }
        public uint CreateProgram() { return NewName(); }
        public void AttachShader(uint program, uint shader) { }
        public void LinkProgram(uint program) { }
        public void UseProgram(uint program) { }

        /// <summary>Every compile and link succeeds with an empty log.</summary>
        public void GetShader(uint shader, uint parameterName, int[] parameters)
        {
            // Compile and link status always read 1 and log length 0, whatever the source; real
            // OpenGL reports a failed compile or link as 0.
            parameters[0] = StatusValue(parameterName);
        }

        public void GetProgram(uint program, uint parameterName, int[] parameters)
        {
            parameters[0] = StatusValue(parameterName);
        }

        public void GetShaderInfoLog(uint shader, int bufSize, IntPtr length, StringBuilder infoLog) { }
        public void GetProgramInfoLog(uint program, int bufSize, IntPtr length, StringBuilder infoLog) { }

        /// <summary>Each name gets its own location, the same one on every call.</summary>
        public int GetUniformLocation(uint program, string name) { return Location(name); }

        public void Uniform1(int location, float v0) { }
        public void Uniform2(int location, float v0, float v1) { }
        public void Uniform3(int location, float v0, float v1, float v2) { }
        public void Uniform4(int location, float v0, float v1, float v2, float v3) { }
        public void UniformMatrix4(int location, int count, bool transpose, float[] value) { }

        // Vertex arrays and buffers.
        public void GenVertexArrays(int n, uint[] arrays) { FillNames(n, arrays); }
        public void BindVertexArray(uint array) { }
        public void DeleteVertexArrays(int n, uint[] arrays) { }
        public void GenBuffers(int n, uint[] buffers) { FillNames(n, buffers); }
        public void BindBuffer(uint target, uint buffer) { }
        public void BufferData(uint target, float[] data, uint usage) { }
        public void DeleteBuffers(int n, uint[] buffers) { }
        public void VertexAttribPointer(uint index, int size, uint type, bool normalized, int stride, IntPtr pointer) { }
        public void EnableVertexAttribArray(uint index) { }

        static uint NewName()
        {
            return (uint)Interlocked.Increment(ref lastName);
        }

        static IntPtr NewHandle()
        {
            return new IntPtr(Interlocked.Increment(ref lastName));
        }

        static void FillNames(int n, uint[] names)
        {
            for (int i = 0; i < n && i < names.Length; i++)
            {
                names[i] = NewName();
            }
        }

        static int StatusValue(uint parameterName)
        {
            return parameterName == GL_INFO_LOG_LENGTH ? 0 : 1;
        }

        /// <summary>
        /// Locations are numbered per context in order of first request, shared by all programs and
        /// never -1; real OpenGL gives -1 for a name that is not an active uniform of the program.
        /// </summary>
        int Location(string name)
        {
            lock (locations)
            {
                if (!locations.TryGetValue(name ?? string.Empty, out int location))
                {
                    location = locations.Count;
                    locations.Add(name ?? string.Empty, location);
                }
                return location;
            }
        }

        static int ToByte(float value)
        {
            return (int)Math.Round(Math.Max(0f, Math.Min(1f, value)) * 255f);
        }
    }

    /// <summary>The handles of a context. They are never passed to a real driver.</summary>
    public class RenderContextProvider
    {
        internal RenderContextProvider(IntPtr deviceContextHandle, IntPtr renderContextHandle)
        {
            DeviceContextHandle = deviceContextHandle;
            RenderContextHandle = renderContextHandle;
        }

        public IntPtr DeviceContextHandle { get; }
        public IntPtr RenderContextHandle { get; }
    }

    /// <summary>The WGL calls the program makes. The current context is kept per thread.</summary>
    public static class Win32
    {
        [ThreadStatic]
        static IntPtr currentContext;

        public static IntPtr wglGetCurrentContext()
        {
            return currentContext;
        }

        public static bool wglMakeCurrent(IntPtr hdc, IntPtr hrc)
        {
            // The handle is stored unchecked and true is returned; the real wglMakeCurrent fails
            // on a handle that is not a valid context.
            currentContext = hrc;
            return true;
        }

        public static bool wglShareLists(IntPtr hrc1, IntPtr hrc2)
        {
            // Nothing is shared here; the real call makes the two contexts share their objects.
            return true;
        }
    }

    public enum RenderContextType
    {
        NativeWindow
    }

    public enum RenderTrigger
    {
        Manual
    }
}

namespace SharpGL.Version
{
    public enum OpenGLVersion
    {
        OpenGL3_3
    }
}

namespace SharpGL.Enumerations
{
    public enum DepthFunction : uint
    {
        LessThanOrEqual = 0x0203
    }
}
