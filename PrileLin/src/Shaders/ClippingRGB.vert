#version 330 core
// Per-vertex colour; the position stays in model space for the geometry stage to clip.

layout(location = 0) in vec3 in_position;
layout(location = 1) in vec3 in_color;

out vec3 vertex_color;

void main()
{
    vertex_color = in_color;
    gl_Position = vec4(in_position, 1.0);
}
