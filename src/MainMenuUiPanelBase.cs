/*
 * Base for panel scripts; it gives lazy access to the scene's MainMenuUiBehaviour and an empty
 * ReturnBack hook for subclasses.
 */
using UnityEngine;
public class MainMenuUiPanelBase : MonoBehaviour {

    private MainMenuUiBehaviour _manuController;

    public MainMenuUiBehaviour MainMenuUi {
        get {
            // The search runs again on each access for as long as nothing has been found.
            if (_manuController == null) {
                _manuController = FindObjectOfType<MainMenuUiBehaviour>();
            }
            return _manuController;
        }
    }

    public virtual void ReturnBack() {

    }

}
