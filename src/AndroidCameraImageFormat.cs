/*
 * Image encoding choice, where JPG is 0 and is therefore the default value.
 */
using UnityEngine;

public enum AndroidCameraImageFormat {
	JPG = 0,
	PNG = 1
}
