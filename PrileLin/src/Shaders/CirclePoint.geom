#version 330 core
// Draws each point as a level circle of the given radius in model units.

layout(points) in;
layout(line_strip, max_vertices = 33) out;

uniform mat4 worldMatrix;
uniform float radius;

const int segments = 32;

void main()
{
    vec3 center = gl_in[0].gl_Position.xyz;

    for (int i = 0; i <= segments; i++)
    {
        float angle = 6.28318530718 * float(i) / float(segments);
        gl_Position = worldMatrix * vec4(center.x + radius * cos(angle), center.y + radius * sin(angle), center.z, 1.0);
        EmitVertex();
    }

    EndPrimitive();
}
