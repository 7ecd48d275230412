/*
 * PERMISSION_GRANTED is 0 and PERMISSION_DENIED is -1, so a default-initialized field reads as
 * granted.
 */
using UnityEngine;

public enum AN_PermissionState {

	PERMISSION_GRANTED = 0,
	PERMISSION_DENIED = -1
}
