/*
 * Three purchase kinds numbered 0 to 2, and a default-initialized value is Consumable.
 */
using UnityEngine;

public enum AN_InAppType {
	Consumable = 0,
	NonConsumable = 1,
	Subscription = 2
}
