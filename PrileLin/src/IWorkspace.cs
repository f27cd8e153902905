/*
 * Loads or saves a workspace by file name, each call returning a bool.
 */
namespace PrileLin {
    public interface IWorkspace {
        bool LoadWorkspace(string fileName);
        bool SaveWorkspace(string fileName);
    }
}
