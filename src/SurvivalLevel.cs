using System;
using UnityEngine;

/// <summary>
/// One survival level in LevelManager.SurvivalLevels. An empty RequaredLevelForUnlock means it is
/// always open.
/// </summary>
[Serializable]
public class SurvivalLevel
{
    public string RequaredLevelForUnlock = string.Empty;
    public string MenuTextName = string.Empty;
    public Color SurvivalColor = Color.white;
    public Sprite Icon;
    public string RecordHashId = string.Empty;
}
