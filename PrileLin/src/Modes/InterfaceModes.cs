/*
 * Interactive tools for selecting, editing, measuring and sectioning. IInterfaceMode hosts the
 * active one, and IControlMode answers whether one may start.
 */
namespace PrileLin.Modes {
    public enum InterfaceModes {
        SelectPoint, 
        ManualSelection,
        SelectByPolygon,
        DeselectByPolygon,
        PickPoint,
        AddLine,
        AddPoint,
        LiveSection,
        PointToPoint,
        BreakLine,
        DragPoint,
        InsertPointOnLine,
        DeletePoint,
        LineToString,
        SelectWithinClosedLine,
        DeleteLine,
        DeleteArea,
        SelectArea,
        CrossingLine,
        VolumeByPolygon
    }
}
