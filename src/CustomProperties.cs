/*
 * String keys for per-player and per-room custom properties. Each value is written and read under
 * the same constant, and the Player. or Room. prefix groups the keys by owner.
 */
using UnityEngine;

public static class CustomProperties
{
    public const string PLAYER_RANK = "Player.Rank";
    public const string PLAYER_HEALTH = "Player.Health";
    public const string PLAYER_STATE = "Player.State"; 
    /// <summary>
    /// The constant name and the key text differ here (DEATH_SCORE maps to Player.DeathCount), so
    /// refer to keys by constant rather than by spelling.
    /// </summary>
    public const string DEATH_SCORE = "Player.DeathCount";
    public const string FRAG_SCORE = "Player.FragCount";
    public const string IS_WASTED_ONCE = "Player.Wasted";
    public const string WEAPON_ID = "Player.WeaponId";
    public const string DEATH_STATUS = "Player.Death";
    public const string WEAPON_GADGETS = "Player.WeaponGadgets";
    public const string TEAM_ID = "Player.Team";
    public const string MAP = "Room.MapName";
    public const string PLAYER_ID = "Player.ID";
}
