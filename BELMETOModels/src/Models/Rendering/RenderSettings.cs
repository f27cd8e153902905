using System.Drawing;

namespace BELMETO.Models.Rendering
{
    /// <summary>
    /// The overlays a scene keeps one render item for.
    /// </summary>
    public enum RenderItemType
    {
        TempLine,
        PointIndicator,
        PointIndicatorAxis,
        SelectedPoints,
        FilteredPoints,
        HighlightedPoints,
        SelectionPolygon,
        ZoomWindow
    }

    /// <summary>
    /// How a background model is drawn: its colour and which of its parts are shown.
    /// </summary>
    public class ShowSettings
    {
        public Color ShowColor { get; set; }
        public bool ShowLines { get; set; }
        public bool ShowPoints { get; set; }
        public bool ShowTriangles { get; set; }
        public bool ShowSurfaces { get; set; }
    }
}
