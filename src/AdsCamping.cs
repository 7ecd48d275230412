using UnityEngine;

/// <summary>
/// Base provider: never ready and shows nothing unless a subclass overrides.
/// </summary>
public class AdsCamping : MonoBehaviour
{
    protected virtual void Start()
    {
        
    }
    public virtual void ShowAds(bool nonSkipable)
    {
        
    }

    public virtual bool IsReady()
    {
        return false;
    }
}
