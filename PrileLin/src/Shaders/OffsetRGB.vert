#version 330 core
// Per-vertex colour; offset is taken off every position before worldMatrix, so that data stored
// relative to another origin lines up with the scene.

layout(location = 0) in vec3 in_position;
layout(location = 1) in vec3 in_color;

uniform mat4 worldMatrix;
uniform vec3 offset;

out vec3 pass_color;

void main()
{
    pass_color = in_color;
    gl_Position = worldMatrix * vec4(in_position - offset, 1.0);
}
