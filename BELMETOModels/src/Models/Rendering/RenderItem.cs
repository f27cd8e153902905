using System.Collections.Generic;

namespace BELMETO.Models.Rendering
{
    /// <summary>
    /// Handle of a vertex buffer that a scene draws: the vertex array and its vertex count.
    /// </summary>
    public class RenderItem
    {
        public uint Vao { get; set; }
        public int Count { get; set; }
    }

    /// <summary>
    /// Handle of a vertex buffer kept in the shared rendering context, drawn as line or triangle
    /// strips of the given lengths.
    /// </summary>
    public class SharedRenderItem
    {
        public uint Vao { get; set; }
        public List<int> Count { get; set; }
    }
}
