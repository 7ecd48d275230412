using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Class where ads source initializer.
/// </summary>
public class VungleAds : AdsCamping
{
    public ObscuredString AppAndroidId;
    public ObscuredString AppIOsId;
    public ObscuredString AppWindownId;

    bool _isAdIsAvalible = true;

    //Initializing ads source
    protected override void Start()
    {
        // With all three ids empty the source reports not ready for the whole session, since
        // nothing else sets the flag back here.
        if (AppAndroidId == string.Empty && AppIOsId == string.Empty && AppWindownId == string.Empty)
        {
            _isAdIsAvalible = false;

            return;
        }
    }

    //Method that shows ads every time when called
    public override void ShowAds(bool nonSkipable)
    {
        base.ShowAds(nonSkipable);

        Debug.Log("Show Colony Ads");

        // Clearing the flag makes IsReady false until AdIsAvalible runs again, so only one ad
        // counts as running.
        if (_isAdIsAvalible)
        {
            //We set it as false because only 1 ad can be running at the same time
            _isAdIsAvalible = false;
        }
    }

    void AdIsAvalible()
    {
        _isAdIsAvalible = true;
    }

    //Method that checks if this ads method is ready for invoking
    public override bool IsReady()
    {
        // Reflects only the local flag, not the ad network's own readiness.
        return _isAdIsAvalible;
    }
}
