// Replaces the GlmNet library with only the members the program calls: vec3, mat4 with
// to_array() and the product of two matrices, glm.ortho, glm.perspective and glm.lookAt. The
// maths follows the GLM and OpenGL conventions: right-handed, depth mapped to [-1, 1], and
// matrices stored column-major, so to_array() can go straight to glUniformMatrix4 without
// transposing.
using System;

namespace GlmNet
{
    public struct vec3
    {
        public float x;
        public float y;
        public float z;

        public vec3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct mat4
    {
        // Column-major: element (row r, column c) is at c * 4 + r. Null means the identity, so a
        // mat4 that was never set is the identity, as in GLM.
        private readonly float[] m;

        private mat4(float[] m)
        {
            this.m = m;
        }

        internal static mat4 Identity()
        {
            var m = new float[16];
            m[0] = m[5] = m[10] = m[15] = 1f;
            return new mat4(m);
        }

        internal static mat4 FromColumnMajor(float[] m)
        {
            return new mat4(m);
        }

        /// <summary>The sixteen elements, column by column.</summary>
        public float[] to_array()
        {
            return (float[])(m ?? Identity().m).Clone();
        }

        /// <summary>The matrix product a * b: b is applied first, then a.</summary>
        public static mat4 operator *(mat4 a, mat4 b)
        {
            float[] p = a.to_array(), q = b.to_array();
            var r = new float[16];
            for (int c = 0; c < 4; c++)
                for (int row = 0; row < 4; row++)
                {
                    float s = 0f;
                    for (int k = 0; k < 4; k++)
                        s += p[k * 4 + row] * q[c * 4 + k];
                    r[c * 4 + row] = s;
                }
            return new mat4(r);
        }
    }

    public static class glm
    {
        /// <summary>
        /// Orthographic projection mapping the box [left, right] x [bottom, top] x [-zNear, -zFar]
        /// in eye space onto the cube [-1, 1] on each axis.
        /// </summary>
        public static mat4 ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            var m = new float[16];
            m[0] = 2f / (right - left);
            m[5] = 2f / (top - bottom);
            m[10] = -2f / (zFar - zNear);
            m[12] = -(right + left) / (right - left);
            m[13] = -(top + bottom) / (top - bottom);
            m[14] = -(zFar + zNear) / (zFar - zNear);
            m[15] = 1f;
            return mat4.FromColumnMajor(m);
        }

        /// <summary>
        /// Perspective projection with a vertical field of view of fovy radians, mapping the
        /// frustum between the planes at zNear and zFar in front of the eye onto the cube [-1, 1].
        /// </summary>
        public static mat4 perspective(float fovy, float aspect, float zNear, float zFar)
        {
            float f = 1f / (float)Math.Tan(fovy / 2f);

            var m = new float[16];
            m[0] = f / aspect;
            m[5] = f;
            m[10] = -(zFar + zNear) / (zFar - zNear);
            m[11] = -1f;
            m[14] = -(2f * zFar * zNear) / (zFar - zNear);
            return mat4.FromColumnMajor(m);
        }

        /// <summary>
        /// View matrix for an eye at <paramref name="eye"/> looking at <paramref name="center"/>:
        /// the eye goes to the origin, the view direction to -z and <paramref name="up"/> towards
        /// +y. An eye on the centre, or an up parallel to the view direction, gives NaNs, as in GLM.
        /// </summary>
        public static mat4 lookAt(vec3 eye, vec3 center, vec3 up)
        {
            vec3 f = Normalize(Sub(center, eye));
            vec3 s = Normalize(Cross(f, up));
            vec3 u = Cross(s, f);

            var m = new float[16];
            m[0] = s.x; m[4] = s.y; m[8] = s.z;
            m[1] = u.x; m[5] = u.y; m[9] = u.z;
            m[2] = -f.x; m[6] = -f.y; m[10] = -f.z;
            m[12] = -Dot(s, eye);
            m[13] = -Dot(u, eye);
            m[14] = Dot(f, eye);
            m[15] = 1f;
            return mat4.FromColumnMajor(m);
        }

        private static vec3 Sub(vec3 a, vec3 b) => new vec3(a.x - b.x, a.y - b.y, a.z - b.z);

        private static float Dot(vec3 a, vec3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        private static vec3 Cross(vec3 a, vec3 b) =>
            new vec3(a.y * b.z - b.y * a.z, a.z * b.x - b.z * a.x, a.x * b.y - b.x * a.y);

        private static vec3 Normalize(vec3 v)
        {
            float k = 1f / (float)Math.Sqrt(Dot(v, v));
            return new vec3(v.x * k, v.y * k, v.z * k);
        }
    }
}
