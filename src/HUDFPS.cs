using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attach this script to the Heads-Up Display (HUD)
/// </summary>
public class HUDFPS : MonoBehaviour {

    public float updateInterval = 0.5F;
	
	private Text text;

	void  Start ()
	{
        // A Text must be on this same object, since Update writes to it.
        text = GetComponent<Text>();
		timeleft = updateInterval;
	}

	// FPS Counter function
    float accum = 0; // FPS accumulated over the interval
    int frames = 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval

	void  Update ()
	{
		timeleft -= Time.deltaTime;
        accum += Time.timeScale/Time.deltaTime;
		++frames;

        // Interval ended - update FPS counter
        if (timeleft <= 0.0) {
            // Averages per-frame rates, so frames of 0.01 s and 0.03 s give (100 + 33.33) / 2 =
            // 66.67 FPS.
            float fps = accum/frames;
            string format = System.String.Format("{0:F2} FPS", fps);
			this.text.text = format;
			
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
	
}
