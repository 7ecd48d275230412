/*
 * Holds the shop's catalogue in Inspector lists and looks entries up by id: tanks, upgrades, and
 * ids counted as owned from the start.
 */
using System.Collections.Generic;
using UnityEngine;

public class Shop : MonoBehaviour
{
    public List<string> AlwaysHaveItem;
    public List<ShopItemUpgrade> UpgradesList;
    public List<ShopItemTank> Tanks;


	// Use this for initialization
	void Start ()
	{
    }
	
	// Update is called once per frame
	void Update ()
	{
	}



	public ShopItemUpgrade GetUpgradeItem (string itemId)
	{
		// Linear search: the first entry with a matching Id wins, and null means no match, which
		// callers must handle.
		foreach (var item in UpgradesList) {
			if (item.Id == itemId)
				return item;
		}

		return null;
	}

	public ShopItemTank GetItemTank (string itemId)
	{
		foreach (var item in Tanks) {
			if (item.Id == itemId)
				return item;
		}
		
		return null;
	}

	public bool itemIsDefault (string itemId)
	{
		foreach (var item in AlwaysHaveItem) {
			if (item == itemId)
				return true;
		}
		return false;
	}
}
