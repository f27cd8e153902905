/*
 * Kinds of note, including None, origin coordinates, names and chainage.
 */
namespace PrileLin.Services {
    public enum NoteType {
        Note, OriginEast, OriginNorth, ViewDirection, None, Comment, ProjectName, Spl, ShapeName, TunnelChainage
    }

}
