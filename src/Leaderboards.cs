/*
 * Holds a leaderboard ID constant, while its UI opening and per-frame methods are empty.
 */
using UnityEngine;

public class Leaderboards : MonoBehaviour
{
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	public void OpenUI()
	{
	}

	private void Update()
	{
	}
}
