/*
 * Four action kinds numbered 0 to 3, with Undefined as an explicit member at 3.
 */
using UnityEngine;

public enum FB_RequestActionType {
	
	Send = 0,
	AskFor = 1,
	Turn = 2,
	Undefined = 3
}
