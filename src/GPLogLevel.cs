/*
 * Log levels rise in value from VERBOSE to ERROR, so a test such as level >= WARNING keeps both
 * warnings and errors.
 */
using UnityEngine;

public enum GPLogLevel {
	VERBOSE = 0,
	INFO = 1,
	WARNING = 2,
	ERROR = 3
}
