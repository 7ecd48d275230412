/*
 * Inspector entry for one menu panel: its GameObject, whose name serves as its id, the extra
 * objects shown with it, and whether normal opening and closing should leave it alone.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MainMenuUiPanel {
    public GameObject Panel;
    [Header("Panels will be showed with this panel")]
    public List<GameObject> AdditionPanels;
    public bool IgnoreHidding;


    public void PanelState(bool state, bool force = false) {
        // Panels marked IgnoreHidding change only when force is true.
        if (!IgnoreHidding || force) {
            if (Panel.gameObject.activeSelf != state) {
                Panel.gameObject.SetActive(state);
            }

            // Opening also activates the AdditionPanels, while closing leaves them as they are.
            if (state) {
                foreach (GameObject go in AdditionPanels) {
                    go.gameObject.SetActive(state);
                }
            }
        }
    }
    public void OpenPanel(bool force = false) {
        PanelState(true, force);
    }
    public void ClosePanel(bool force = false) {
        PanelState(false, force);
    }

    public string GetPanelId() {
        return Panel.name;
    }

    public bool GetPanelState() {
        return Panel.activeSelf;
    }
}
