#version 330 core
// Per-vertex colour for overlays: drawn on the front depth so that they stay on top of the data.

layout(location = 0) in vec3 in_position;
layout(location = 1) in vec3 in_color;

uniform mat4 worldMatrix;

out vec3 pass_color;

void main()
{
    pass_color = in_color;
    vec4 position = worldMatrix * vec4(in_position, 1.0);
    gl_Position = vec4(position.xy, -position.w, position.w);
}
