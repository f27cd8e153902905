#version 330 core
// Per-vertex colour with one transparency for the whole draw.

layout(location = 0) in vec3 in_position;
layout(location = 1) in vec3 in_color;

uniform mat4 worldMatrix;
uniform float alpha = 1.0;

out vec4 pass_color;

void main()
{
    pass_color = vec4(in_color, alpha);
    gl_Position = worldMatrix * vec4(in_position, 1.0);
}
