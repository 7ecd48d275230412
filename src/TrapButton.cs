/*
 * Networked trap button that fires its cannons while a player stands on it; the master client ties
 * its active material to the first cannon's reload state and sends it to others.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;


public class TrapButton : Photon.MonoBehaviour
{
    #region Private
    private Multiplayer _multiplayer;
    #endregion

    public MeshRenderer ButtonRenderer;
    public Material ActiveButtonMaterial;
    public Material DisabledButtonMaterial;
    public List<AutoCannon> TrapWeapons;



    private bool isActive = true;

    public bool IsActive
    {
        get { return isActive; }
        set
        {
            // The material is swapped only when the value changes, so the per-frame assignments in
            // Update do not reassign it.
            if (value != isActive)
                ButtonRenderer.material = value ? ActiveButtonMaterial : DisabledButtonMaterial;

            isActive = value;
        }
    }

    void Start()
    {
        _multiplayer = FindObjectOfType<Multiplayer>();
    }

    void Update()
    {

        // First throws if TrapWeapons is empty; only the first cannon decides the button state.
        var weapon = TrapWeapons.First();

        if (_multiplayer == null)
        {
            IsActive = !weapon.IsReloading();
        }
        else if (PhotonNetwork.isMasterClient)
            IsActive = !weapon.IsReloading();

    }


    #region Collider Section

    void OnTriggerEnter(Collider col)
    {
        // Offline, only a Player triggers the click sound; online, any collider does.
        if (_multiplayer == null && col.tag != "Player")
            return;


        if (audio != null)
            audio.Play();
    }

    void OnTriggerStay(Collider col)
    {
        if (col.tag != "Player")
            return;

        // Runs every physics step while a player stays inside, so each cannon fires repeatedly
        // with the tank on the collider's root as owner.
        var owner = col.transform.root.GetComponent<TankController>();
        ActivateWeapons(owner);
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag != "Player")
            return;


        DisableWeapons();
    }

    #endregion

    public void ActivateWeapons(TankController owner)
    {
        foreach (AutoCannon weapon in TrapWeapons)
        {
            weapon.mainTank = owner;
            weapon.Fire(weapon.transform.forward * 10);
        }
    }

    public void DisableWeapons()
    {
    }

    #region Serivalization



    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(IsActive);
        }
        else
        {
            // Non-master clients take the state sent by the master, which also updates their
            // material.
            IsActive = (bool)stream.ReceiveNext();

        }
    }

    #endregion
}
