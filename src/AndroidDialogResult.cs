/*
 * Six dialog outcomes numbered 0 to 5, so a default-initialized value reads as YES.
 */
using UnityEngine;

public enum AndroidDialogResult {
	
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4,
	CLOSED = 5
}
