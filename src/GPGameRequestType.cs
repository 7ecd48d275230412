/*
 * Request kinds start at 1, so a default value of 0 names neither TYPE_GIFT nor TYPE_WISH.
 */
using UnityEngine;

public enum GPGameRequestType {
	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
