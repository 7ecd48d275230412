/*
 * Keeps the main-menu panels in line with the current menu state. Every frame it reads the state
 * from the MainMenuUiState found in Awake, maps that state to a panel name, and opens that panel
 * while closing the others in PanelsList. Panels are matched by the name of their GameObject, and
 * a panel's AdditionPanels stay open alongside it. A screen fade starts only when the chosen panel
 * is not already active, so repeating the same open every frame fades once per change. This class
 * also uses up the fade flag held by MainMenuUiState and sets it back to true after a frame
 * without a fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuUiBehaviour : MonoBehaviour {
    /// <summary>
    /// Passed to ScreenFade.FadeOut each time a hidden panel is opened with fade.
    /// </summary>
    public const float FADEOUTSPEED = 1.0f;

    private MainMenuUiState _uiStateBehaviour;
    public List<MainMenuUiPanel> PanelsList;

    protected void Awake() {
        _uiStateBehaviour = FindObjectOfType<MainMenuUiState>();
    }
    private void Update() {
        UpdateState();
    }

    private void UpdateState() {
        // Awake looks up the state object only once, so if the scene has none, every frame throws
        // here.
        if (_uiStateBehaviour == null) {
            throw new System.NullReferenceException("MainMenuUiState controller is missed");
        }

        bool changeStateWithFadeout = _uiStateBehaviour.GetFadeoutChangeState();

        // States with no case below, such as Nothing, leave the name empty, and OpenPanel then
        // returns at once, so the visible panels stay as they are.
        string needed = string.Empty;
        switch (_uiStateBehaviour.UiState) {
            case MainMenuUiState.UserInterfaceState.Connection:
                needed = "LoadingMain";
                break;
            case MainMenuUiState.UserInterfaceState.MainMenu:
                needed = "MainMenu";
                break;
            case MainMenuUiState.UserInterfaceState.PlayGame:
                needed = "LoadingLevel";
                break;
            case MainMenuUiState.UserInterfaceState.Multiplayer:
                needed = "Multiplayer";
                break;
            case MainMenuUiState.UserInterfaceState.WeaponCustomization:
                needed = "WeaponCustomization";
                break;
            case MainMenuUiState.UserInterfaceState.WeaponShop:
                needed = "WeaponShop";
                break;
            case MainMenuUiState.UserInterfaceState.WeaponPreview:
                needed = "WeaponPreview";
                break;
            case MainMenuUiState.UserInterfaceState.Inventory:
                needed = "Inventory";
                break;
            case MainMenuUiState.UserInterfaceState.Settings:
                needed = "Settings";
                break;
            case MainMenuUiState.UserInterfaceState.Statistics:
                needed = "Statistics";
                break;
        }


        OpenPanel(needed, true, changeStateWithFadeout);

        // A no-fade request lasts only one frame: the flag goes back to true, so later opens fade
        // unless ChangeState asks otherwise again.
        if (!changeStateWithFadeout) {
            _uiStateBehaviour.SetFadeoutChangeState(true);
        }
    }
    /// <summary>
    /// Forced by default, so panels marked IgnoreHidding are closed too.
    /// </summary>
    void CloseAllPanels(bool force = true) {
        foreach (MainMenuUiPanel mmup in PanelsList) {
            mmup.ClosePanel(force);
        }
    }
    /// <summary>
    /// Returns the first panel whose GameObject name equals panelId, so names must differ within
    /// PanelsList; a miss logs an error and returns null.
    /// </summary>
    public MainMenuUiPanel GetPanelById(string panelId) {
        foreach (MainMenuUiPanel mmup in PanelsList) {
            if (mmup.GetPanelId() == panelId) {
                return mmup;
            }
        }
        Debug.LogError("Cant find ui panel by name: " + panelId);
        return null;
    }

    /// <summary>
    /// Returns the selected panel, or null at once for a null or empty id.
    /// </summary>
    MainMenuUiPanel OpenPanel(string panelId, bool closeAllOtherPanels = true, bool fadeOut = true, bool force = false) {
        if (string.IsNullOrEmpty(panelId)) {
            return null;
        }

        MainMenuUiPanel selectedPanel = GetPanelById(panelId);
        if (selectedPanel == null) {
            // A name with no matching panel in PanelsList is fatal here rather than ignored.
            throw new System.NullReferenceException("Currend panel by ID: " + panelId + " is null");
        }

        foreach (MainMenuUiPanel mmup in PanelsList) {
            // When closeAllOtherPanels is false, every panel falls to the else branch and is
            // opened.
            if (mmup.GetPanelId() != panelId && closeAllOtherPanels) {

                bool skipThisPanel = false;
                // A panel listed in the selected panel's AdditionPanels is opened instead of
                // closed; for example, if the WeaponShop entry lists the Inventory panel object,
                // both stay visible.
                foreach (GameObject go in selectedPanel.AdditionPanels) {
                    if (go.gameObject == mmup.Panel.gameObject) {
                        mmup.OpenPanel(force);
                        skipThisPanel = true;
                    }
                }
                if (!skipThisPanel) {
                    mmup.ClosePanel(force);
                }
            }
            else {
                // Checking the active state first means the fade runs only on the frame when the
                // panel goes from hidden to shown.
                if (fadeOut && !mmup.GetPanelState()) {
                    ScreenFade.FadeOut(FADEOUTSPEED);
                }

                mmup.OpenPanel(force);
            }
        }

        return selectedPanel;
    }
}
