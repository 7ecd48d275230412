/*
 * GLOBAL is 0 and FRIENDS is 1, so the default value selects GLOBAL.
 */
using UnityEngine;

public enum GPCollectionType {
	GLOBAL = 0,
	FRIENDS = 1,
}
