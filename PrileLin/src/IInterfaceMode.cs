/*
 * Contract for the host of interface modes: the active mode, closing it for a scene type, and
 * checking or enabling each mode's button.
 */
using PrileLin.Controls;
using PrileLin.Modes;
using BELMETO.Models;

namespace PrileLin {
    public interface IInterfaceMode {
        InterfaceMode CurrentInterfaceMode { get; set; }
        void UncheckLastInterfaceMode();
        void CloseCurrentInterfaceMode(SceneType type, InterfaceModes mode);
        void CheckModeButton(InterfaceModes mode, bool isChecked);
        void EnableDisableButton(InterfaceModes mode, bool enabled);
    }
}
