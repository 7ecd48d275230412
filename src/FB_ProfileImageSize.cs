/*
 * Members have lowercase names, so ToString() yields exactly large, normal, small or square.
 */
using UnityEngine;

public enum FB_ProfileImageSize {
	large = 0,
	normal = 1,
	small = 2,
	square = 3
}
