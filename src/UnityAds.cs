using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : AdsCamping
{
    public ObscuredString GameId;

    [Header("Видео, которые нельзя прпоустить")]
    public ObscuredString RewardedVideoZone = "rewardedVideoZone";

    protected override void Start()
    {
        // false turns test mode off.
        Advertisement.Initialize(GameId, false);
    }

    public override void ShowAds(bool nonSkipable)
    {
        base.ShowAds(nonSkipable);

        Debug.Log("Show Unity Ads");

        if (Advertisement.IsReady())
        {
            // Non-skippable requests use the rewarded zone; null asks for the default zone.
            Advertisement.Show(nonSkipable ? RewardedVideoZone : null);
        }
    }

    public override bool IsReady()
    {
        return Advertisement.IsReady();
    }
}
