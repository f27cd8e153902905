/*
 * Contract for the host of movement modes: the active mode, checking or enabling mode buttons, and
 * unchecking or closing the current mode with an optional newMovement flag that defaults to false.
 */
using PrileLin.Controls;
using PrileLin.Modes;
using BELMETO.Models;
using System;

namespace PrileLin {
    public interface IMovementMode {
        MovementMode CurrentMovementMode { get; set; }
        void UncheckLastMovementMode(Boolean newMovement = false);
        void CloseCurrentMovementMode(SceneType type, Boolean newMovement = false);
        void CheckModeButton(MovementModes mode, Boolean isChecked);
        void EnableDisableButton(MovementModes mode, Boolean enabled);
    }
}
