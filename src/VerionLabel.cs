using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Shows a fixed version label with rich-text colouring.
/// </summary>
public class VerionLabel : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Text> ().text = "v3.5<color=green>b</color>";
	}
}
