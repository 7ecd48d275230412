using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the survival levels shown in the menu.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public List<SurvivalLevel> SurvivalLevels = new List<SurvivalLevel>();
}
