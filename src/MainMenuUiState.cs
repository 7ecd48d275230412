/*
 * Holds the current main-menu state and a flag that says whether the next panel change should
 * fade; MainMenuUiBehaviour reads both every frame.
 */
using UnityEngine;

public class MainMenuUiState : MonoBehaviour {

    private bool _changeStateWithFadeout = true;

    public bool DebugModule = true;

    public enum UserInterfaceState {
        /// <summary>
        /// Nothing is the default value of uiState and maps to no panel.
        /// </summary>
        Nothing,
        Connection,
        MainMenu,
        Multiplayer,
        PlayGame,
        WeaponCustomization,
        WeaponShop,
        WeaponPreview,
        Inventory,
        Settings,
        Statistics,
    }

    private UserInterfaceState uiState;
    public UserInterfaceState UiState {
        get {
            return uiState;
        }
        set {

            // Setting the same state again skips OnUiStateChanged.
            if (value == uiState) {
                return;
            }

            uiState = value;
            OnUiStateChanged(uiState);
        }
    }

    void OnUiStateChanged(UserInterfaceState newState) {
    }

    public void ChangeState(UserInterfaceState newState, bool changeStateWithFadeout = true) {
        // The flag is set before the state so both are in place for the next read; for example,
        // ChangeState(Settings, false) opens Settings without a fade, and the menu behaviour then
        // sets the flag back to true.
        SetFadeoutChangeState(changeStateWithFadeout);
        UiState = newState;

        if (!DebugModule) {
            return;
        }
    }


    public void SetFadeoutChangeState(bool changeStateWithFadeout) {
        _changeStateWithFadeout = changeStateWithFadeout;
    }

    public bool GetFadeoutChangeState() {
        return _changeStateWithFadeout;
    }
}
