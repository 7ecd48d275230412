/*
 * Tank entry: the prefab that becomes the player, plus its upgrade price multiplier.
 */
using System;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ShopItemTank : ShopItemReference
{
	public TankController Prefab;
	public ObscuredFloat UpgradePriceModificator = 1;
}
