using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the worlds and the survival levels shown in the menu.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public List<World> Worlds = new List<World>();
    public int SelectedWorld;
    public List<SurvivalLevel> SurvivalLevels = new List<SurvivalLevel>();

    /// <summary>
    /// The selected world, or null when SelectedWorld is out of range.
    /// </summary>
    public World GetSelectedWorld()
    {
        if (SelectedWorld >= 0 && SelectedWorld < Worlds.Count)
        {
            return Worlds[SelectedWorld];
        }
        return null;
    }
}
