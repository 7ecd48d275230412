/*
 * Base shop entry whose ownership is the presence of an ObscuredPrefs key "item_" + Id + postfix;
 * the postfix keeps per-tank upgrade ownership apart.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ShopItemReference
{
	public string Id;
	public ObscuredInt Price;
	public Sprite Icon;

	public void DestroySaveThisItem (string postfix = "")
	{
		string saveString = "item_" +Id+postfix;
		if (ObscuredPrefs.HasKey (saveString)) {
			ObscuredPrefs.DeleteKey(saveString);
		}
	}

	public bool HaveThisItem (string postfix = "")
	{
		// Id "Tank1" and GameSettings.AllTanksOpened count as owned whatever is saved.
		if (ObscuredPrefs.HasKey ("item_" + Id+postfix) || Id == "Tank1" || GameSettings.AllTanksOpened)
			return true;
		return false;
	}
	
	public void UlockItem (string postfix = "")
	{
		ObscuredPrefs.SetInt("item_" +Id+postfix, 1);
	}
}
