using UnityEngine;

/// <summary>
/// A level button for a survival level.
/// </summary>
public class LevelSurvivalButton : LevelButton
{
    public SurvivalLevel Level;
}
