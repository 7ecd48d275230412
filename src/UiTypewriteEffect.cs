/*
 * Reveals the current text of the Text on its GameObject one character at a time. StartEffect
 * saves the text, clears it and starts a coroutine that adds a letter and then waits letterPause
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class UiTypewriteEffect : MonoBehaviour {
    private AudioSource _audio;
    public AudioClip sound;

    private AudioSource Audio {
        get
        {
            if (_audio == null) {
                _audio = GetComponent<AudioSource>();
                if (audio == null) {
                    _audio = gameObject.AddComponent<AudioSource>();
                }
            }
            return _audio;
        }
    }

    private UnityEngine.UI.Text TextField {
        get
        {
            return GetComponent<UnityEngine.UI.Text>();
        }
    }

    private string message;
    public float letterPause = 0.005f;


    public void StartEffect() {
        message = TextField.text;
        TextField.text = string.Empty;

        StartCoroutine(TypeText());
    }


    IEnumerator TypeText() {
        foreach (char letter in message.ToCharArray()) {
            TextField.text += letter;
            // The wait ends no earlier than the next frame, so at 0.005 seconds and 60 frames per
            // second each letter takes about one frame.
            yield return new WaitForSeconds(letterPause);
        }

    }
}
