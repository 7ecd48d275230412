/*
 * Upgrade entry: what it changes (Behaviour and BehaviourTarget with replacement values), which
 * tanks may take it, and a localization key for its text.
 */
using I2.Loc;
using System;
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class ShopItemUpgrade: ShopItemReference
{
	public enum UpgradeBehaviour{
		HEALTH,SPEED,CHANGEWEAPON,CHANGEAUTOWEAPON,REPLACEFIRECOUNT,CHANGEMINEWEAPONFIRECOUNT,UNHIDEOBJECTBYNAME
	}

	public enum UpgradeBehaviourTarget{
		ALL,BOUNCETURRETS,HOMINGMISSILE
	}

	public UpgradeBehaviour Behaviour;
	public UpgradeBehaviourTarget BehaviourTarget;
	
	public ObscuredInt IntToReplace;
	public ObscuredString StringToReplace;
	public GameObject RefabToReplace;
	
	public List<string> RequairedTankId;

	public string DescriptionId;

	public string Description {
		get {
			// Looked up through I2 Localization on every read, so it follows the current language.
			return ScriptLocalization.Get(DescriptionId);
		}

	}

}
