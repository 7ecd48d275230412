using UnityEngine;

/// <summary>
/// Destroy object after  'time' in seconds
/// </summary>
public class DestroyByTime : MonoBehaviour
{
    public float time = 1;

    void Start()
    {
        // Scheduled once in Start, so later changes to time are ignored.
        Destroy(gameObject, time);
    }
}
