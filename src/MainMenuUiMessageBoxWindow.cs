/*
 * Handles one message window. SetupMessage fills its header and body, shows or hides the exit
 * button and stores the okay and cancel callbacks. Each button handler runs its callback and then
 * asks the MainMenuUiMessageBox found in Start to close every window.
 */
using UnityEngine;

public class MainMenuUiMessageBoxWindow : MonoBehaviour {
    private BB_AudioSys _audioSystem;
    private MainMenuUiMessageBox _messageBox;

    public MainMenuUiMessageBoxType MessageWindowType;
    public UnityEngine.UI.Text HeaderText;
    public UnityEngine.UI.Text MessageText;
	public UnityEngine.UI.Button _exitButton;
    public System.Action OnButtonMessageAction;
    public System.Action OnButtonMessageCancle;

    // Audio
    public AudioClip _acceptSound;
    public void Start() {
        _audioSystem = FindObjectOfType<BB_AudioSys>();
        _messageBox = FindObjectOfType<MainMenuUiMessageBox>();

        if (_messageBox == null) {
            throw new System.NullReferenceException("message box controller is empty");
        }
    }
    public void SetupMessage(string header, string message, System.Action onButtonMessage, System.Action onButtonCancle, bool showExitButton) {
        HeaderText.text = header;
        MessageText.text = message;

		if(_exitButton != null){
			_exitButton.gameObject.SetActive(showExitButton);
		}

        OnButtonMessageAction = onButtonMessage;
        OnButtonMessageCancle = onButtonCancle;

        // The typewriter effect is optional and reads the body text set above, so it must run
        // after MessageText.text is assigned.
        UiTypewriteEffect ute = MessageText.GetComponent<UiTypewriteEffect>();
        if (ute != null) {
            ute.StartEffect();
        }
    }


    public void OnCallClose() {
        if (OnButtonMessageCancle != null) {
            OnButtonMessageCancle();
            // Cleared after it runs, so a second click before the next SetupMessage does not run
            // it twice.
            OnButtonMessageCancle = null;
        }

        DisableMenu();
    }
    public void OnCallOkay() {
        if (OnButtonMessageAction != null) {
            OnButtonMessageAction();
            OnButtonMessageAction = null;
        }
        if (_acceptSound != null) {
            _audioSystem.Play(_acceptSound, _audioSystem.transform, 1);
        }
        DisableMenu();
    }

    /// <summary>
    /// Closes the whole box through the controller, not just this window.
    /// </summary>
    public void DisableMenu(){
        _messageBox.OnMessageBoxClose();
    }
}
