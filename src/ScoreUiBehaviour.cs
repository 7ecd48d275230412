/*
 * Drives the in-game scoreboard panel that lists Photon players. While the panel is active, Update
 * refreshes the player count, title and server name and rebuilds the table. Players are sorted by
 * frags, the row count is matched by cloning or removing rows, and each row gets its player. The
 * object deactivates itself when the scene has no Multiplayer object. On the editor or Windows
 * player, the panel is shown only while Tab is held.
 */
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScoreUiBehaviour : MonoBehaviour
{
	public GameObject _scorePanel;

	public GameObject _table;

	public GameObject _rightTable;

	public GameObject _rightPart;

	public GameObject _firstTableElement;

	public Text _gameTitle;

	public Text _playerCountLabel;

	public Text _gameTimeField;

	public Text _serverName;

	[SerializeField]
	[Header("Settings for Team Squad:")]
	private GameObject _teamSquadPanel;

	[SerializeField]
	private Text _team1Score;

	[SerializeField]
	private Text _team2Score;

	[SerializeField]
	private RectTransform _team1IconPlayerTemplate;

	[SerializeField]
	private RectTransform _team2IconPlayerTemplate;

	[SerializeField]
	private Color _playerColorIcon = Color.blue;

	[SerializeField]
	private Color _oppositeColorIcon = Color.red;

	[SerializeField]
	private Color _disabledColorIcon = Color.gray;

	private List<PhotonPlayer> _playerTeammates;

	private List<PhotonPlayer> _oppositeTeammates;

	private List<GameObject> _playerIcons = new List<GameObject>();

	private List<GameObject> _oppositeIcons = new List<GameObject>();

	private string _roomName = string.Empty;

	/// <summary>
	/// Built on first read and cached with the "GameRoom" prefix stripped, so room "GameRoom4072"
	/// shows as "4072". It is not rebuilt if the room changes.
	/// </summary>
	private string RoomName
	{
		get
		{
			if (_roomName == string.Empty)
			{
				_roomName = "<color=white>" + ScriptLocalization.Get("Server") + ":</color> " + PhotonNetwork.room.name.Replace("GameRoom", string.Empty);
			}
			return _roomName;
		}
	}

	/// <summary>
	/// Without a Multiplayer object, the whole scoreboard object is deactivated.
	/// </summary>
	private void Start()
	{
		Multiplayer multiplayer = UnityEngine.Object.FindObjectOfType<Multiplayer>();
		if (multiplayer == null)
		{
			base.gameObject.SetActive(false);
			return;
		}
		StateScorePanel(false);
		_rightPart.SetActive(false);
	}

	public void EnableDisableScorePanel()
	{
		_scorePanel.SetActive(!_scorePanel.GetActive());
	}

	public void StateScorePanel(bool state)
	{
		_scorePanel.SetActive(state);
	}

	private void Update()
	{
		if (_scorePanel.GetActive())
		{
			PhotonPlayer[] playerList = PhotonNetwork.playerList;
			_playerCountLabel.text = "<color=white>" + ScriptLocalization.Get("Players") + ":</color> " + playerList.Length + "/" + PhotonNetwork.room.maxPlayers;
			_gameTitle.text = "Death Match";
			UpdateSingleColoumnTable();
			_serverName.text = RoomName;
		}
		// Runs after the refresh each frame, so on these platforms the Tab state overrides any
		// change from EnableDisableScorePanel or StateScorePanel.
		if (Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			_scorePanel.SetActive(Input.GetKey(KeyCode.Tab));
		}
	}

	private void UpdateSingleColoumnTable()
	{
		_rightPart.SetActive(false);
		PhotonPlayer[] players = PhotonNetwork.playerList;
		if (players.Length > 1)
		{
			Array.Sort(players, PlayerTableSort);
		}
		SetPlayers(_table, players);
	}

	/// <summary>
	/// A player without the frag property counts as 0 frags when sorted.
	/// </summary>
	private int GetFragCount(PhotonPlayer player)
	{
		ExitGames.Client.Photon.Hashtable customProperties = player.customProperties;
		if (customProperties.ContainsKey(CustomProperties.FRAG_SCORE))
		{
			return (int)customProperties[CustomProperties.FRAG_SCORE];
		}
		return 0;
	}

	/// <summary>
	/// Orders by frags descending, then by name, then by Photon ID ascending. Frags of 5 and 3 give
	/// 3 - 5 = -2, so the player with 5 comes first.
	/// </summary>
	private int PlayerTableSort(PhotonPlayer first, PhotonPlayer second)
	{
		int result = GetFragCount(second) - GetFragCount(first);
		if (result == 0)
		{
			result = string.Compare(first.name, second.name);
		}
		if (result == 0)
		{
			result = first.ID - second.ID;
		}
		return result;
	}

	/// <summary>
	/// Relies on SetRowCount leaving exactly one child per player, so the index walks the players
	/// in child order.
	/// </summary>
	private void SetPlayers(GameObject coloumn, PhotonPlayer[] players)
	{
		SetRowCount(coloumn, players.Length);
		int index = 0;
		foreach (Transform item in coloumn.transform)
		{
			item.GetComponent<ScoreUiTableElement>().Data = players[index++];
		}
	}

	/// <summary>
	/// Adds clones of _firstTableElement or removes trailing rows until the child count equals
	/// count. Going from 3 rows to 5 adds two, and going from 5 to 2 removes the last three.
	/// </summary>
	private void SetRowCount(GameObject coloumn, int count)
	{
		Transform rows = coloumn.transform;
		int childCount = rows.childCount;
		if (childCount == count)
		{
			return;
		}
		// childCount is read once before the loop, so the branch taken stays the same for every
		// pass.
		int difference = Math.Abs(count - childCount);
		for (int i = 0; i < difference; i++)
		{
			if (childCount < count)
			{
				GameObject row = UnityEngine.Object.Instantiate(_firstTableElement);
				row.transform.SetParent(rows, false);
				row.SetActive(true);
			}
			else if (childCount > count)
			{
				GameObject row = rows.GetChild(rows.childCount - 1).gameObject;
				// Detached first: Destroy waits for the end of the frame, and the rows are read now.
				row.transform.SetParent(null);
				UnityEngine.Object.Destroy(row);
			}
		}
	}
}
