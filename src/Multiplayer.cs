using UnityEngine;

/// <summary>
/// Marker component: its presence in a scene marks a multiplayer match.
/// </summary>
public class Multiplayer : MonoBehaviour
{
}
