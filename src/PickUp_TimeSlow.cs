/*
 * Time-slow pickup whose effect is left entirely to the base pickup behaviour.
 */
using UnityEngine;

public class PickUp_TimeSlow : Pickups_Base
{

    public GameObject EffectSfx;
    public int EffectDistance = 100;

    public string Effect = "Buff_Freeze";

    public override void PickUpEffect(TankController v)
    {
        base.PickUpEffect(v);
    }

}
