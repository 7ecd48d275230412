/*
 * Shows one message window at a time over a background image. ShowMessageBox activates the root,
 * hides every window, turns on the first window in MessageBoxesList whose type matches, and hands
 * it the texts and callbacks. Windows report back through OnMessageBoxClose, which hides them all
 * and deactivates the root. A BB_AudioSys must be in the scene; it plays the optional show sound.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuUiMessageBox : MonoBehaviour {

    private BB_AudioSys _audioSystem;

    public GameObject MessageBoxRoot;
    public UnityEngine.UI.Image BackgroundImage;
    private UnityEngine.Animator BackgroundAnimator;
    public List<MainMenuUiMessageBoxWindow> MessageBoxesList;
    // AudioSources
    public AudioClip _showSound;

    void Start() {
        _audioSystem = FindObjectOfType<BB_AudioSys>();
        if (_audioSystem == null) {
            throw new System.NullReferenceException("No audio system for sounds!");
        }

        if (MessageBoxRoot != null) {
            BackgroundAnimator = MessageBoxRoot.GetComponent<UnityEngine.Animator>();
        }

        if (BackgroundAnimator == null) {
            Debug.LogError("back ground is null");
        }

        // Starts hidden, so no window is visible until ShowMessageBox is called.
        StateMessageBox(false);
    }

    public void OnMessageBoxClose() {
        StateMessageBox(false);
    }

    public void StateMessageBox(bool state) {
        // Closing hides the windows first and then the root; opening only activates the root.
        if (!state) {
            CloseAllMessageBoxes();
        }

        MessageBoxRoot.gameObject.SetActive(state);

    }

    public void ShowMessageBox(string header, string message, MainMenuUiMessageBoxType type, System.Action onMessageClickOkay = null, System.Action onMessageClickCancle = null, bool showExitButton = true) {
        MainMenuUiMessageBoxWindow window = null;

        StateMessageBox(true);
        // CloseAllMessageBoxes disables the background, so it has to run before the background is
        // enabled again below.
        CloseAllMessageBoxes();
        if (!BackgroundImage.gameObject.activeSelf) {

            BackgroundImage.gameObject.SetActive(true);
        }
        BackgroundImage.enabled = true;

        foreach (MainMenuUiMessageBoxWindow messageWindow in MessageBoxesList) {
            // Only the first window of the matching type is used, and a type with no window throws
            // instead of showing nothing.
            if (messageWindow.MessageWindowType == type) {
                messageWindow.gameObject.SetActive(true);
                window = messageWindow;
                break;
            }
        }

        if (window == null) {
            throw new System.NullReferenceException("Window isnt found! : " + type.ToString());
        }

        window.SetupMessage(header, message, onMessageClickOkay, onMessageClickCancle, showExitButton);
        if (_showSound != null) {
            _audioSystem.Play(_showSound, _audioSystem.transform, 1);
        }
    }

    /// <summary>
    /// Hides the windows and the background but leaves MessageBoxRoot active, unlike
    /// OnMessageBoxClose.
    /// </summary>
    public void CloseCurrentmessageBox() {
        CloseAllMessageBoxes();
    }

    void CloseAllMessageBoxes() {
        BackgroundImage.enabled = false;
        foreach (MainMenuUiMessageBoxWindow window in MessageBoxesList) {
            window.gameObject.SetActive(false);
        }
    }
    void Update() {

    }




}
