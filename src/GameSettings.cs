/*
 * Holds three global unlock flags, for upgrades, tanks and levels, stored as ObscuredBool and all
 * starting false.
 */
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;

public static class GameSettings
{
    public static ObscuredBool AllUpgradesOpened = false;
    public static ObscuredBool AllTanksOpened = false;
    public static ObscuredBool AllLevelsOpened = false;
}
