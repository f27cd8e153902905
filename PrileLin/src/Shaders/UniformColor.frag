#version 330 core
// The colour of the whole draw.

uniform vec4 color;

out vec4 out_color;

void main()
{
    out_color = color;
}
