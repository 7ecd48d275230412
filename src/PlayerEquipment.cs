/*
 * Swaps the scene's player tank for the prefab of the shop tank the player picked, except in
 * multiplayer scenes. Start launches a coroutine that checks each frame until GetPlayer finds a
 * TankController, then EquipPlayer spawns the chosen prefab at that tank's position and rotation
 * and destroys the old object. The chosen id is kept in ObscuredPrefs under "PlayerTank".
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerEquipment : MonoBehaviour
{
	public string DefaultTank {
		get {
			if (ObscuredPrefs.HasKey ("PlayerTank")) {
				return ObscuredPrefs.GetString("PlayerTank");
			}
			// With nothing saved, this falls back to the first entry of Shop.Tanks, so a Shop with
			// at least one tank is required.
			return GameObject.FindObjectOfType<Shop>().Tanks.First().Id;
		}
		set{
			ObscuredPrefs.SetString ("PlayerTank", value);
			// EquipPlayer throws when no player tank is in the scene, so set this only after one
			// exists.
			EquipPlayer ();
		}
	}

	// Use this for initialization
	void Awake ()
	{
    }
	
	void Start ()
	{
		StartCoroutine (EquipRoute ());
	}


	IEnumerator EquipRoute(){

		TankController player = null;

		
		// If Multiplayer.cs exists, return! 
		Multiplayer Multiplayer = FindObjectOfType<Multiplayer>();
		if (Multiplayer != null) {
			Debug.Log("Multiplayer return equipment");
			yield break;		
		}
		
		// Yielding once per pass retries on the next frame, so the swap waits for a player that
		// spawns after Start.
		while (player == null) {
			
			player = GetPlayer ();
			 
			yield return false;
		}

		
		EquipPlayer (player);

		yield break;
	}
	
	private TankController GetPlayer ()
	{
		TankController player = null;
		TankController[] Players = FindObjectsOfType<TankController> ();
		
		while (Players == null) {
			return player;
		}
		
		Multiplayer MP = FindObjectOfType<Multiplayer> ();
		if (MP != null) {
			foreach (var item in Players) {
				// With several local tanks, the last match is kept.
				if (item.photonView.isMine) {
					player = item;
				}
			}
		} else {
			// Null when the scene has no TankController yet, so the coroutine keeps polling.
			player = Players.FirstOrDefault ();
			
		}
		
		return player;
	}


	public void DestroyPlayerQuipments ()
	{
		if (!Application.isEditor)
			return;
		ObscuredPrefs.DeleteKey ("PlayerTank");
	}


	public void EquipPlayer (TankController player = null)
	{
		// The argument is ignored in favour of a new lookup.
		player = GetPlayer ();
		
		if (player == null) 
		{
			throw new NullReferenceException ("Player is null");
		}
		
		
		ShopItemTank tank = GetPlayerMainTank ();
		if (tank == null) {
			throw new NullReferenceException ("tank is null " + DefaultTank);
		}

		Instantiate (tank.Prefab.gameObject, player.transform.position, player.transform.rotation);
		Destroy (player.gameObject);
		

	}
	
	public ShopItemTank GetPlayerMainTank ()
	{

		Shop shop = FindObjectOfType<Shop> ();
		var playerTank = shop.GetItemTank (DefaultTank);


		return playerTank;
	}
}
