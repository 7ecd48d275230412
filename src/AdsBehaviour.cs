using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using System.Linq;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class AdsBehaviour : MonoBehaviour
{
    public static AdsBehaviour Instance;

    public enum AdsCampingShowBehaviour
    {
        NextCampingAfreDisabledPrevious,
        Randomize
    }

    public AdsCampingShowBehaviour _adsCampingShowBehaviour;

    [HideInInspector] public List<AdsCamping> Campings;

    [Header("Level name for disable Ads")] public List<ObscuredString> DisabledForLevels;

    void Awake()
    {
        // Only the first instance survives scene loads; return keeps a duplicate from replacing
        // Instance or reloading campings.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        LoadAdsCampings();
    }

    void LoadAdsCampings()
    {
        // Campings assigned in the inspector take precedence; sibling components are collected
        // only when the list is empty.
        if (Campings.Count == 0)
        {
            Campings = GetComponents<AdsCamping>().ToList();
        }
    }

    public bool AnyCampingIsReady()
    {
        return GetReadyCamping() != null;
    }

    public bool CampingIsReady(AdsCamping camping)
    {
        if (camping == null)
        {
            Debug.Log("Camping isn ready, beacuse it is null");
            return false;
        }
        if (!camping.IsReady())
        {
            Debug.Log("Camping isn ready, some problems in SDK");
            return false;
        }
        return true;
    }

    bool IsDisabled()
    {
        foreach (var disabledForLevel in DisabledForLevels)
        {
            // Entries must match the loaded scene name exactly.
            if (disabledForLevel != Application.loadedLevelName) continue;
            Debug.Log("Disabled for this level");
            return true;
        }
        return false;
    }

    [ContextMenu("Show Ads")]
    public void ShowAds(bool nonSkipable = false, bool force = false)
    {
        // force bypasses only the per-level block; readiness is still checked.
        if (!force && IsDisabled()) return;

        Debug.Log("Show Ads Calling");
        switch (_adsCampingShowBehaviour)
        {
            case AdsCampingShowBehaviour.NextCampingAfreDisabledPrevious:
                // First ready camping in list order wins, so list order sets priority; nothing
                // shows when none is ready.
                var adsCamping = GetReadyCamping();
                if (adsCamping != null)
                    adsCamping.ShowAds(nonSkipable);
                break;
            case AdsCampingShowBehaviour.Randomize:
                // Integer Random.Range excludes the upper bound, giving 0..Count-1; an unready
                // pick is not retried.
                var campindId = Random.Range(0, Campings.Count);
                ShowAds(campindId,nonSkipable);
                break;
        }
    }

    /// <summary>
    /// Return ready camping or null
    /// </summary>
    public AdsCamping GetReadyCamping()
    {
        foreach (var adsCamping in Campings)
        {
            if (CampingIsReady(adsCamping))
            {
                return adsCamping;
            }
        }
        return null;
    }

    public void ShowAds(int campindId,bool nonSkipable)
    {
        var camping = Campings.ElementAtOrDefault(campindId);
        if (!CampingIsReady(camping))
            return;
        camping.ShowAds(nonSkipable);
    }
}
