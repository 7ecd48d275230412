/*
 * Two capture modes, where Thumbnail is 0 and is therefore the default value.
 */
using UnityEngine;

public enum AN_CameraCaptureType {
	Thumbnail = 0,
	FullSizePhoto = 1,

}
