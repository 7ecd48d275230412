using System;

/// <summary>
/// A world of levels, listed in LevelManager.Worlds.
/// </summary>
[Serializable]
public class World
{
    public string Name;
}
