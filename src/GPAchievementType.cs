/*
 * Standard achievements are 0 and incremental ones are 1, so the default value is TYPE_STANDARD.
 */
using UnityEngine;

public enum GPAchievementType {
	TYPE_STANDARD = 0,
	TYPE_INCREMENTAL = 1
}
