/*
 * View movements: zoom window, real-time zoom, pan and rotate.
 */
namespace PrileLin.Modes {
    public enum MovementModes {
        ZoomWindow,
        ZoomRealTime,
        Pan,
        Rotate
    }
}
