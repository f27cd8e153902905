/*
 * Contract for setting up displayed text and the menu.
 */
namespace PrileLin {
    public interface ISetup {
        void SetupText();
        void SetupMenu();
    }
}
