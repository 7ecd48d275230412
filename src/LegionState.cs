namespace Logic
{
    /// <summary>
    /// Where the game is: NONE before it is known, then the main menu or a level.
    /// </summary>
    public enum LegionState
    {
        NONE,
        MainMenu,
        Level
    }
}
