/*
 * The two control modes: drive-through and street view.
 */
namespace PrileLin.Modes {
    public enum ControlModes {
        DriveThrough,
        StreetView
    }
}
