/*
 * Keeps one ad component alive across scene loads and starts the Unity Ads service with the stored
 * game id on Start. ShowAds checks the UseAds flag and then the scene name, and shows an ad only
 * if the service reports one ready.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.Advertisements;
using CodeStage.AntiCheat.ObscuredTypes;

public class Ads : MonoBehaviour {
    public ObscuredString AdsID = "YOUR_UNITY_ADS_GAME_ID";
    public ObscuredBool UseAds = true;

	// Use this for initialization
	void Awake ()
    {
        // A newly loaded copy that finds the persisting instance destroys its own object and stops
        // before DontDestroyOnLoad.
        var scripts = FindObjectsOfType<Ads>();
        if (scripts.Count() > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this);
	}

    // Use this for initialization
    void Start()
    {
        Advertisement.Initialize(AdsID);
    }

    bool CanShowAds()
    {
        string currentLevelBundle = Application.loadedLevelName;
        // Ads are blocked in these three named scenes, and any other scene name allows them.
        if (currentLevelBundle == "level1" || currentLevelBundle == "level2" || currentLevelBundle == "level3")
        {
            return false;
        }

        return true;
    }

    public void ShowAds()
    {
        if (!UseAds) return;
        if (!CanShowAds())
        {
            Debug.Log("dont show ads");
            return;
        }
        ShowProcess();
    }

    public void ShowProcess()
    {
        Debug.Log("Show ads");
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
