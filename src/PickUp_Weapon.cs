/*
 * Weapon pickup whose override has an empty body, so no base effect runs.
 */
using UnityEngine;

public class PickUp_Weapon : Pickups_Base
{

    public override void PickUpEffect(TankController v)
    {
    }
}
