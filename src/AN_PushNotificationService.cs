/*
 * Selects one of three push services numbered 0 to 2, with Google as the default value.
 */
using UnityEngine;

public enum AN_PushNotificationService {
	Google = 0,
	OneSignal = 1,
	Parse = 2
}
