// Stand-in for AdColony: a configured zone always has a video; showing one only logs the zone.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    static readonly HashSet<string> _zones = new HashSet<string>();

    static AdColony()
    {
        EngineHost.Resetting += () => _zones.Clear();
    }

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        _zones.Clear();
        if (zoneIds != null) _zones.UnionWith(zoneIds);
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        return zoneId != null && _zones.Contains(zoneId);
    }

    public static bool ShowVideoAd(string zoneId)
    {
        if (!IsVideoAvailable(zoneId)) return false;
        Debug.Log("AdColony: showing zone " + zoneId);
        return true;
    }
}
