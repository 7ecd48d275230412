/*
 * Five connection stages numbered 0 to 4, with Disconnected as the default value.
 */
using UnityEngine;

public enum ConnectionState
{
    Disconnected = 0,
    Connecting = 1,
    Connected = 2,
    Disconnecting = 3,
    InitializingApplication = 4
}
