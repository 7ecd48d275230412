using System;
using UnityEngine;

/// <summary>
/// One tab of a PanelBase: its name and the panel it shows.
/// </summary>
[Serializable]
public class PanelTab
{
    public string Name;
    public GameObject Panel;
}
