/*
 * Two request states, where Pending is 0 and is therefore the default value.
 */
using UnityEngine;

public enum FB_AppRequestState  {
	Pending = 0,
	Deleted = 1,
}
