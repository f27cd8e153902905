using BELMETO.Models;
using SharpGL;
using System;
using System.Drawing.Drawing2D;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PrileLin.Forms;

namespace PrileLin.Services
{
    /// <summary>
    ///     Common OpenGL functions.
    /// </summary>
    public static class OpenGLHelpers
    {
        /// <summary>
        ///     Registers a shader from a string.
        /// </summary>
        /// <param name="gl">A reference to the OpenGL object.</param>
        /// <param name="shaderSource">The shader source.</param>
        /// <param name="shaderType">Type of the shader.</param>
        /// <returns>The shader handle.</returns>
        public static uint RegisterShader(OpenGL gl, string shaderSource, uint shaderType, bool suppressErrors = false)
        {
            // Any exception from the GL calls is also turned into 0, so callers cannot tell a
            // thrown error from a failed compile.
            try
            {
                //	Create the shader .
                uint shaderHandle = gl.CreateShader(shaderType);
                //	Set the source.
                gl.ShaderSource(shaderHandle, shaderSource);
                //	Compile it.
                gl.CompileShader(shaderHandle);
                //	Check compilation.
                int[] compiled = new int[1] { 0 };
                // The compile status is written into compiled[0], and any value other than 1 is
                // treated as failure.
                gl.GetShader(shaderHandle, OpenGL.GL_COMPILE_STATUS, compiled);

                if (compiled[0] != 1)
                {
                    // With suppressErrors set, a failed compile returns 0 without reading the log
                    // or showing a message box.
                    if (suppressErrors)
                        return 0;

                    //	Get the info log length.
                    gl.GetShader(shaderHandle, OpenGL.GL_INFO_LOG_LENGTH, compiled);
                    //	Get the info log.
                    StringBuilder infoLog = new StringBuilder(compiled[0]);
                    // The same array is reused here: compiled[0] now holds the log length from the
                    // previous query, which sizes both the builder and the read.
                    gl.GetShaderInfoLog(shaderHandle, compiled[0], IntPtr.Zero, infoLog);
                     BELMETOMessageBox.Show(infoLog.ToString(), Program.Language["MB_0216"], MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    return 0;
                }
                // A nonzero handle is returned only when the compile status was 1.
                return shaderHandle;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        ///     Registers a shader program from passed-in vertex and fragment shaders.
        /// </summary>
        /// <param name="gl">The gl object.</param>
        /// <param name="vertexSource">The vertex source.</param>
        /// <param name="fragmentSource">The fragment source.</param>
        /// <returns>A shader program with registered vertex and fragment handles.</returns>
        public static uint RegisterShaderProgram(OpenGL gl, string vertexSource, string fragmentSource, bool suppressErrors = false)
        {
            try
            {
                //	Create the vertex shader.
                uint vertexShader = RegisterShader(gl, vertexSource, OpenGL.GL_VERTEX_SHADER, suppressErrors);
                // Each stage is checked before the next is compiled, so a failing vertex shader
                // stops here and shows at most one error box.
                if (vertexShader == 0)
                    return 0;
                //	Create the fragment shader.
                uint fragmentShader = RegisterShader(gl, fragmentSource, OpenGL.GL_FRAGMENT_SHADER, suppressErrors);
                if (fragmentShader == 0)
                    return 0;

                //	Create the shader program.
                uint shaderProgram = gl.CreateProgram();

                //	Attach the shaders to the program.
                gl.AttachShader(shaderProgram, vertexShader);
                gl.AttachShader(shaderProgram, fragmentShader);

                //	Link the program.
                gl.LinkProgram(shaderProgram);

                //	Check for link status.
                int[] linked = new int[1] { 0 };
                gl.GetProgram(shaderProgram, OpenGL.GL_LINK_STATUS, linked);

                //	Did the program link successfully?
                if (linked[0] != 1)
                {
                    // suppressErrors also silences link failures, not only compile failures.
                    if (suppressErrors)

                        return 0;
                    //	Get the info log length.
                    gl.GetProgram(shaderProgram, OpenGL.GL_INFO_LOG_LENGTH, linked);
                    //	Get the info log itself.
                    StringBuilder infoLog = new StringBuilder(linked[0]);
                    // linked[0] is reused here: it now holds the log length rather than the link
                    // status, and sizes both the builder and the read.
                    gl.GetProgramInfoLog(shaderProgram, linked[0], IntPtr.Zero, infoLog);
                    BELMETOMessageBox.Show(infoLog.ToString(), Program.Language["MB_0217"], MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    return 0;
                }
                return shaderProgram;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        ///     Registers a shader program from passed-in vertex, fragment and geometry shaders.
        /// </summary>
        /// <param name="gl">The gl object.</param>
        /// <param name="vertexSource">The vertex source.</param>
        /// <param name="fragmentSource">The fragment source.</param>
        /// <param name="geometrySource">The geometry source.</param>
        /// <returns>A shader program with registered vertex, fragment and geometry handles.</returns>
        public static uint RegisterShaderProgram(OpenGL gl, string vertexSource, string fragmentSource,
            string geometrySource, bool suppressErrors = false)
        {
            try
            {
                //	Create the vertex shader.
                uint vertexShader = RegisterShader(gl, vertexSource, OpenGL.GL_VERTEX_SHADER, suppressErrors);
                if (vertexShader == 0)
                    return 0;
                //	Create the fragment shader.
                uint fragmentShader = RegisterShader(gl, fragmentSource, OpenGL.GL_FRAGMENT_SHADER, suppressErrors);
                if (fragmentShader == 0)
                    return 0;
                //	Create the geometry shader.
                uint geometryShader = RegisterShader(gl, geometrySource, OpenGL.GL_GEOMETRY_SHADER, suppressErrors);
                // A failed geometry compile returns 0 before any program object is created.
                if (geometryShader == 0)
                    return 0;

                //	Create the shader program.
                uint shaderProgram = gl.CreateProgram();

                //	Attach the shaders to the program.
                gl.AttachShader(shaderProgram, vertexShader);
                gl.AttachShader(shaderProgram, fragmentShader);
                gl.AttachShader(shaderProgram, geometryShader);

                //	Link the program.
                gl.LinkProgram(shaderProgram);

                //	Check for link status.
                int[] linked = new int[1] { 0 };
                gl.GetProgram(shaderProgram, OpenGL.GL_LINK_STATUS, linked);

                //	Did the program link successfully?
                if (linked[0] != 1)
                {
                    // As in the two-shader overload, suppressErrors skips both the log read and
                    // the message box.
                    if (suppressErrors)
                        return 0;
                    //	Get the info log length.
                    gl.GetProgram(shaderProgram, OpenGL.GL_INFO_LOG_LENGTH, linked);
                    //	Get the info log itself.
                    StringBuilder infoLog = new StringBuilder(linked[0]);
                    gl.GetProgramInfoLog(shaderProgram, linked[0], IntPtr.Zero, infoLog);
                    BELMETOMessageBox.Show(infoLog.ToString(), Program.Language["MB_0217"], MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    return 0;
                }
                return shaderProgram;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        ///     Loads a shader source from a resource.
        /// </summary>
        /// <param name="shaderName">The shader name.</param>
        /// <returns>The text of the given shader.</returns>
        public static string LoadShaderSource(string shaderName)
        {
            //	Resolve the resource name.
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Folder separators become dots because manifest resource names use dots for folders.
            // For example, "Lines\basic.vert" resolves to "<assembly
            // name>.Shaders.Lines.basic.vert".
            string resolvedShaderName = shaderName.Replace(@"\", ".");
            // The name is prefixed with this assembly's simple name and ".Shaders.", so only
            // shaders embedded under a Shaders folder of the executing assembly can be found.
            string resourceName = assembly.GetName().Name + ".Shaders." + resolvedShaderName;

            //	Load the source stream.
            using (Stream shaderSourceStream = assembly.GetManifestResourceStream(resourceName))
            {
                // GetManifestResourceStream returns null when no resource matches, and
                // StreamReader then throws ArgumentNullException, so an unknown name ends in an
                // exception rather than empty text.
                using (StreamReader streamReader = new StreamReader(shaderSourceStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }
    }
}
