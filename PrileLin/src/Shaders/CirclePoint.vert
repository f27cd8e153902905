#version 330 core
// The position stays in model space: the geometry stage draws a circle round it.

layout(location = 0) in vec3 in_position;

void main()
{
    gl_Position = vec4(in_position, 1.0);
}
