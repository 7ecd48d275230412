using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ColonyAds : AdsCamping
{
    public ObscuredString AppVersion = "1.0";
    public ObscuredString AppId;
    public string[] ZoneIds;
    /// <summary>
    /// Only the first zone id is used, so ZoneIds needs at least one entry.
    /// </summary>
    public string _currentZoneId
    {
        get { return ZoneIds.First(); }
    }
    protected override void Start()
    {
        // Configured once on Start with every zone id.
        AdColony.Configure(AppVersion, AppId, ZoneIds);
    }
    public override void ShowAds(bool nonSkipable)
    {
        base.ShowAds(nonSkipable);

        Debug.Log("Show Colony Ads");
        if (AdColony.IsVideoAvailable(_currentZoneId))
        {
            AdColony.ShowVideoAd(_currentZoneId);
        }
    }

    public override bool IsReady()
    {
        return AdColony.IsVideoAvailable(_currentZoneId);
    }
}
