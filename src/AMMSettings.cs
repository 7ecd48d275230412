/*
 * Holds the version string as a compile-time constant other code can read.
 */
using UnityEngine;


public class AMMSettings {

	public const string VERSION_NUMBER = "1.5";
}
