/*
 * Activity result codes where RESULT_OK is -1 and RESULT_CANCELED is 0, so a default value reads
 * as canceled.
 */
using UnityEngine;

public enum AdroidActivityResultCodes {
	RESULT_OK = -1,
	RESULT_CANCELED = 0,
	RESULT_FIRST_USER = 1	
}
