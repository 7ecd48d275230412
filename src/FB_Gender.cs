/*
 * Values start at 1, so a default-initialized field of 0 is neither Male nor Female.
 */
using UnityEngine;

public enum FB_Gender  {
	Male = 1,
	Female = 2
}
