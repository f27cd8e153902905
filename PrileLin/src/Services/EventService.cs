/*
 * Declares two enums. Action lists user commands, from picking and zooming through selection,
 * filtering and line editing. CameraMode lists the top-down, orbit, street-view and drive-through
 * views.
 */
using System;
using System.Windows.Forms;

namespace PrileLin.Services {

    public enum Action {
        PickPoint,
        ZoomWindow,
        ZoomRealTime,
        ZoomExtents,
        Pan,
        Rotate,
        DriveThrough,
        StreetView,
        LineToString,
        TakeSections,
        LiveSection,
        PointToPoint,
        AddPoint,
        ClearPoints,
        AddLine,
        ClearLines,
        SelectPoint,
        SelectByPolygon,
        DeselectByPolygon,
        SelectWithinClosedLine, 
        SelectAll, 
        DeselectAll,
        Filter, 
        ClearFilter, 
        Redraw,
        DragPoint,
        InsertPointOnLine,
        DeletePoint,
        BreakLines,
        DeleteLine
    }

    public enum CameraMode {
        TopDown,
        Orbit,
        StreetView,
        DriveThrough
    }
}
