// Stand-in for Stan's Assets Android Native: SA_Singleton and AndroidGoogleAnalytics, which only logs
// what it would send.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    /// <summary>The scene's T, else a new kept GameObject holding one.</summary>
    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            if (_instance == null)
            {
                var go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }
}

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public void StartTracking()
    {
        Debug.Log("GA tracking started");
    }

    public void SetTrackerID(string id)
    {
        Debug.Log("GA tracker: " + id);
    }

    public void SendView(string screen)
    {
        Debug.Log("GA view: " + screen);
    }

    public void SendEvent(string category, string action, string label)
    {
        Debug.Log("GA event: " + category + "/" + action + "/" + label);
    }
}
