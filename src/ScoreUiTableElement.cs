/*
 * Displays one scoreboard row for the PhotonPlayer assigned to Data, refreshing the name, frag
 * count and death count every frame from that player's custom properties.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScoreUiTableElement : MonoBehaviour
{
	public PhotonPlayer Data
	{
		get;
		set;
	}

	public Color currentPlayerColor;

	public Color otherPlayersColor;

	public Image rankImage;

	public Text rankText;

	public Text nicknameTextField;

	public Text fragScoreTextField;

	public Text deathScoreTextField;

	public Image rowBackground;

	/// <summary>
	/// Nothing is updated until Data is assigned.
	/// </summary>
	private void Update()
	{
		if (Data != null)
		{
			fragScoreTextField.text = GetScore(CustomProperties.FRAG_SCORE).ToString();
			deathScoreTextField.text = GetScore(CustomProperties.DEATH_SCORE).ToString();
			nicknameTextField.text = Data.name;
			// The local player's row uses currentPlayerColor for the background and
			// otherPlayersColor for the text. Other rows swap the two.
			rowBackground.color = ((!Data.isLocal) ? otherPlayersColor : currentPlayerColor);
			Color color = ((!Data.isLocal) ? currentPlayerColor : otherPlayersColor);
			nicknameTextField.color = color;
			fragScoreTextField.color = color;
			deathScoreTextField.color = color;
		}
	}

	/// <summary>
	/// A property that has not been set yet reads as 0. A stored value that is not an int makes the
	/// cast throw.
	/// </summary>
	private int GetScore(string propertyName)
	{
		ExitGames.Client.Photon.Hashtable customProperties = Data.customProperties;
		if (customProperties.ContainsKey(propertyName))
		{
			return (int)customProperties[propertyName];
		}
		return 0;
	}
}
