/*
 * How an interval is measured: horizontally or along the slope.
 */
namespace PrileLin.Services {
    public enum IntervalMode {
        Horizontal, Slope
    }
}
