#version 330 core
// One colour for the whole draw; offset is taken off every position before worldMatrix, so that
// data stored relative to another origin lines up with the scene.

layout(location = 0) in vec3 in_position;

uniform mat4 worldMatrix;
uniform vec3 offset;

void main()
{
    gl_Position = worldMatrix * vec4(in_position - offset, 1.0);
}
