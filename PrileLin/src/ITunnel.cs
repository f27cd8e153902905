/*
 * Contract for tunnel display: TunnelMode and UpdateShape flags, plus redrawing and updating the
 * shape's colour, triangles, interval and file, and references held under an old shape name.
 */
using System;

namespace PrileLin {
    public interface ITunnel {

        Boolean TunnelMode { get; set; }
        Boolean UpdateShape { get; set; }

        void RedrawShape();
        void UpdateShapeColor();
        void UpdateShapeTriangles();
        void UpdateShapeInterval();
        void UpdateShapeFile(BELMETO.Models.Shape newShape);
        void UpdateShapeReference(string oldShapeName, BELMETO.Models.Shape newShape);
    }
}
