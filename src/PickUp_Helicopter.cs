/*
 * Helicopter pickup: reuses a live helicopter if one exists, otherwise spawns one, then plays an
 * effect and shows a localized message.
 */
using UnityEngine;
using I2.Loc;

public class PickUp_Helicopter : Pickups_Base {

    public AircraftAI HelicopterPrefab;
    public GameObject PickEffect;

    public  override  void PickUpEffect(TankController v)
    {
        // With a helicopter already airborne, collecting the pickup resets that aircraft's
        // LifeTimer to 100 instead of spawning a second one.
        if (AircraftAI.AirAlready)
        {
            AircraftAI ai = FindObjectOfType<AircraftAI>();

            if (ai != null)
            {
                ai.LifeTimer = 100f;
            }


        }
        else
        {
            GameObject fly = Instantiate(HelicopterPrefab.gameObject, new Vector3(25f, 5f, 25f), Quaternion.identity) as GameObject;
            AircraftAI ai = fly.GetComponent<AircraftAI>();

            if (ai != null)
            {
                // The new aircraft gets the pickup's position as its StartPosition.
                ai.StartPosition = transform.position;
            }
        }

        if (PickEffect != null)
            Instantiate(PickEffect.gameObject, transform.position, transform.rotation);


        Message(ScriptLocalization.Get("PickupHelicopterBackup"));
    }
}
