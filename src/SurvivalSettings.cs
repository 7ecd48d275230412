/*
 * Inspector values for survival mode: minimum enemy level, music, and a record name string.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class SurvivalSettings : MonoBehaviour
{

	public int SurvivalEnemyMinimumLevel;
	public AudioClip SurvivalMusic;
	public ObscuredString SurvivalRecorsString = "SurvivalRecord";

}
