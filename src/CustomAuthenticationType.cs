/*
 * Stored as a byte, with None at byte.MaxValue (255) and 0 left for Custom.
 */
using UnityEngine;

public enum CustomAuthenticationType : byte
{
    Custom = 0,
    Steam = 1,
    Facebook = 2,
    None = byte.MaxValue
}
