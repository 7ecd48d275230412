/*
 * Plays UI sounds for pointer events on its GameObject: a hover clip on enter and a click clip on
 * click. Both are skipped when PlaySounds is off or the clip is unset, and the other pointer and
 * select handlers are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(AudioSource))]
public class UiButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler {

    public const bool ADD_AUDIO_SOURCE = true;

    [Header("Audio effects")]
    public AudioClip OnClickAudio;
    public AudioClip OnPointedAudio;

    [Header("Settings")]
    AudioSource _audioSource;
    public bool PlaySounds = true;

    // Use this for initialization
    void Start () {
        // RequireComponent keeps an AudioSource on the object, so the add below runs only if none
        // is found.
        _audioSource = audio;
        if (_audioSource == null) {
            _audioSource = gameObject.AddComponent<AudioSource>();
            // The added source does not play by itself when it is created.
            _audioSource.playOnAwake = false;
        }
	}
	
	// Update is called once per frame
	void Update () {

	}

    public  void OnPointerEnter(PointerEventData evd){
        if (!PlaySounds) { return; }
        if (OnPointedAudio != null) {
            // PlayOneShot lets clips overlap instead of cutting each other off.
            audio.PlayOneShot(OnPointedAudio);
        }
    }

    public  void OnPointerExit(PointerEventData evd) {
        
    }

    public void OnPointerClick(PointerEventData evd) {
        if (!PlaySounds) { return; }
        if (OnClickAudio != null) {
            audio.PlayOneShot(OnClickAudio);
        }
    }

    public  void OnPointerDown(PointerEventData evd) {
      
    }

    public  void OnPointerUp(PointerEventData evd) {
      
    }

    public  void OnSelect(BaseEventData evd) {
     
    }
}
