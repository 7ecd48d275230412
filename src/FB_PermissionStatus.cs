/*
 * Granted is 0 and Declined takes 1 implicitly, so the default value is Granted.
 */
using UnityEngine;

public enum FB_PermissionStatus {
	Granted = 0,
	Declined
}
