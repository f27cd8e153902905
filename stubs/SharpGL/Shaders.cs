// Stand-in for SharpGL that draws nothing: shader programs and vertex buffers hold object names
// from their OpenGL and pass their calls on to it.
using System;
using System.Collections.Generic;

namespace SharpGL.Shaders
{
    public class ShaderProgram
    {
        public uint ShaderProgramObject { get; private set; }

        /// <summary>
        /// In this stub the attributeLocations argument is ignored and no compile or link status is
        /// checked, while SharpGL binds each listed location before linking and throws when a
        /// shader fails to compile or the program fails to link.
        /// </summary>
        public void Create(OpenGL gl, string vertexShaderSource, string fragmentShaderSource,
            Dictionary<uint, string> attributeLocations)
        {
            uint vertexShader = gl.CreateShader(OpenGL.GL_VERTEX_SHADER);
            gl.ShaderSource(vertexShader, vertexShaderSource);
            gl.CompileShader(vertexShader);
            uint fragmentShader = gl.CreateShader(OpenGL.GL_FRAGMENT_SHADER);
            gl.ShaderSource(fragmentShader, fragmentShaderSource);
            gl.CompileShader(fragmentShader);

            ShaderProgramObject = gl.CreateProgram();
            gl.AttachShader(ShaderProgramObject, vertexShader);
            gl.AttachShader(ShaderProgramObject, fragmentShader);
            gl.LinkProgram(ShaderProgramObject);
        }

        /// <summary>
        /// The body is empty in this stub, while SharpGL passes the location and name on to
        /// glBindAttribLocation.
        /// </summary>
        public void BindAttributeLocation(OpenGL gl, uint location, string attribute) { }

        /// <summary>Throws when the program was never created.</summary>
        public void AssertValid(OpenGL gl)
        {
            if (ShaderProgramObject == 0)
            {
                throw new InvalidOperationException("The shader program has not been created.");
            }
        }

        public void Bind(OpenGL gl)
        {
            gl.UseProgram(ShaderProgramObject);
        }

        public void Unbind(OpenGL gl)
        {
            gl.UseProgram(0);
        }

        public void SetUniformMatrix4(OpenGL gl, string uniformName, float[] matrix)
        {
            gl.UniformMatrix4(gl.GetUniformLocation(ShaderProgramObject, uniformName), 1, false, matrix);
        }
    }
}

namespace SharpGL.VertexBuffers
{
    public class VertexBufferArray
    {
        public uint VertexBufferArrayObject { get; private set; }

        public void Create(OpenGL gl)
        {
            uint[] names = new uint[1];
            gl.GenVertexArrays(1, names);
            VertexBufferArrayObject = names[0];
        }

        public void Bind(OpenGL gl)
        {
            gl.BindVertexArray(VertexBufferArrayObject);
        }

        public void Unbind(OpenGL gl)
        {
            gl.BindVertexArray(0);
        }

        public void Delete(OpenGL gl)
        {
            gl.DeleteVertexArrays(1, new[] { VertexBufferArrayObject });
            VertexBufferArrayObject = 0;
        }
    }

    public class VertexBuffer
    {
        public uint VertexBufferObject { get; private set; }

        public void Create(OpenGL gl)
        {
            uint[] names = new uint[1];
            gl.GenBuffers(1, names);
            VertexBufferObject = names[0];
        }

        public void Bind(OpenGL gl)
        {
            gl.BindBuffer(OpenGL.GL_ARRAY_BUFFER, VertexBufferObject);
        }

        public void Unbind(OpenGL gl)
        {
            gl.BindBuffer(OpenGL.GL_ARRAY_BUFFER, 0);
        }

        /// <summary>Fills the bound buffer and points the attribute at it.</summary>
        public void SetData(OpenGL gl, uint attributeIndex, float[] rawData, bool isNormalised, int stride)
        {
            gl.BufferData(OpenGL.GL_ARRAY_BUFFER, rawData, OpenGL.GL_STATIC_DRAW);
            gl.VertexAttribPointer(attributeIndex, stride, OpenGL.GL_FLOAT, isNormalised, 0, IntPtr.Zero);
            gl.EnableVertexAttribArray(attributeIndex);
        }

        public void Delete(OpenGL gl)
        {
            gl.DeleteBuffers(1, new[] { VertexBufferObject });
            VertexBufferObject = 0;
        }
    }
}
