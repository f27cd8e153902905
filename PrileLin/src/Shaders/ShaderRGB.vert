#version 330 core
// Per-vertex colour: position (attribute 0) and colour (attribute 1), taken through worldMatrix.

layout(location = 0) in vec3 in_position;
layout(location = 1) in vec3 in_color;

uniform mat4 worldMatrix;

out vec3 pass_color;

void main()
{
    pass_color = in_color;
    gl_Position = worldMatrix * vec4(in_position, 1.0);
}
