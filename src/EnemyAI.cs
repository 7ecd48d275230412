using UnityEngine;

/// <summary>
/// An enemy vehicle.
/// </summary>
public class EnemyAI : Vehicle_AI_Base
{
    /// <summary>
    /// Called by survival when it places this enemy: turns it to face the player's tank.
    /// </summary>
    public void OnSpawn()
    {
        TankController tank = FindObjectOfType<TankController>();
        if (tank != null)
        {
            transform.LookAt(tank.transform);
        }
    }
}
