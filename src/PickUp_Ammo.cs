/*
 * Ammo pickup that runs the shared base effect and then logs a reload message.
 */
using UnityEngine;

public class PickUp_Ammo : Pickups_Base {

	public  override  void PickUpEffect(TankController v)
	{	
        
        base.PickUpEffect(v);
		Debug.Log("Ammo Reload!");
	}
}
