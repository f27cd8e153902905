#version 330 core
// Keeps only the points inside the live-section box: in plan inside the quadrilateral poly1 to
// poly4 (corners in order, either way round), and in level between min.z and max.z.

layout(points) in;
layout(points, max_vertices = 1) out;

uniform mat4 worldMatrix;
uniform vec2 poly1;
uniform vec2 poly2;
uniform vec2 poly3;
uniform vec2 poly4;
uniform vec3 min;
uniform vec3 max;

in vec3 vertex_color[];
out vec3 pass_color;

float side(vec2 a, vec2 b, vec2 p)
{
    return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
}

void main()
{
    vec3 p = gl_in[0].gl_Position.xyz;

    float s1 = side(poly1, poly2, p.xy);
    float s2 = side(poly2, poly3, p.xy);
    float s3 = side(poly3, poly4, p.xy);
    float s4 = side(poly4, poly1, p.xy);

    bool inside = (s1 >= 0.0 && s2 >= 0.0 && s3 >= 0.0 && s4 >= 0.0)
        || (s1 <= 0.0 && s2 <= 0.0 && s3 <= 0.0 && s4 <= 0.0);

    if (inside && p.z >= min.z && p.z <= max.z)
    {
        pass_color = vertex_color[0];
        gl_Position = worldMatrix * vec4(p, 1.0);
        EmitVertex();
        EndPrimitive();
    }
}
