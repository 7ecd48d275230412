using UnityEngine;

public class Analytics : MonoBehaviour {
    public Analytics()
    {
    }

    public static bool GameplayAnalitics = true; //false if u needn't it

    // Use this for initialization
    void Start()
    {
        // Tracking starts before the tracker id is set, in this order.
        SA_Singleton<AndroidGoogleAnalytics>.instance.StartTracking();
        SA_Singleton<AndroidGoogleAnalytics>.instance.SetTrackerID("UA-XXXXXXXX-X");
    }

    void OnLevelWasLoaded(int level)
    {
        // Views are only sent outside the editor, one per loaded scene, named "level " plus the
        // scene name.
        if (!Application.isEditor)
        {
            SA_Singleton<AndroidGoogleAnalytics>.instance.SendView("level " + Application.loadedLevelName);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
