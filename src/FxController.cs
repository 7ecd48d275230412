/*
 * Plays a one-off effect: on start it may shake the camera and play a sound, then each frame dims
 * an attached light.
 */
using UnityEngine;

public class FxController : MonoBehaviour {

	private Light light;

	public bool Shake;
	public AudioClip Sound;

	public float FadeSpeed = 1f;

	// Use this for initialization
	void Start () {

		light = GetComponent<Light>();

	    if (!Shake)
	        return;

	    var shake = FindObjectOfType<_CameraShake>();

	    if (shake != null)
	    {
	        shake.DoShake(1, new Vector3(1, 1, 1), new Vector3(0.2f, 0.2f, 0.2f), 0.1f, 10, 0.1f, 1f);
	    }

	    if (Sound == null)
	        return;

	    // Sound needs the sound_enabled preference at 1, which is also its default when unset.
	    if (PlayerPrefs.GetInt("sound_enabled", 1) != 1)
	        return;

	    if (audio == null)
	        gameObject.AddComponent<AudioSource>();


	    if (audio != null)
	    {
	        audio.minDistance = 5f;
	        audio.maxDistance = 20f;
	        audio.PlayOneShot(Sound);
	    }
	}

	// Update is called once per frame
	void Update () {
	    // Intensity drops by FadeSpeed per second; with FadeSpeed 2, a light at intensity 4
	    // reaches 0 after two seconds.
	    if (light != null)
	        light.intensity -= 1f*FadeSpeed*Time.deltaTime;
	}
}
