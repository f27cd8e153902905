/*
 * Contract for the host of control modes. It keeps the active mode, closes it for a scene type,
 * checks or enables each mode's button, and answers whether an interface or movement mode may
 * start.
 */
using System;
using PrileLin.Controls;
using PrileLin.Modes;
using BELMETO.Models;

namespace PrileLin {
    public interface IControlMode {
        ControlMode CurrentControlMode { get; set; }
        void UncheckLastControlMode();
        void CloseCurrentControlMode(SceneType type, ControlModes mode);
        void CheckModeButton(ControlModes mode, Boolean isChecked);
        void EnableDisableButton(ControlModes mode, Boolean enabled);
        Boolean CanActivateMode(InterfaceModes mode);
        Boolean CanActivateMode(MovementModes mode);
    }
}
