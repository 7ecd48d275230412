using UnityEngine;

/// <summary>
/// Base of all pickups: the player's tank entering the trigger picks it up.
/// </summary>
public class Pickups_Base : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player")
            return;

        TankController tank = col.transform.root.GetComponent<TankController>();
        if (tank != null)
        {
            PickUpEffect(tank);
        }
    }

    /// <summary>
    /// Shared handling: the pickup is used up and removed.
    /// </summary>
    public virtual void PickUpEffect(TankController v)
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Shows a message to the player.
    /// </summary>
    protected void Message(string text)
    {
        Debug.Log(text);
    }
}
