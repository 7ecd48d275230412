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
	/// Built on first read and cached, so it needs PhotonNetwork.room to be set by then.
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

	private void Start()
	{
		Multiplayer multiplayer = UnityEngine.Object.FindObjectOfType<Multiplayer>();
		if (multiplayer == null)
		{
			// Without a Multiplayer object the scoreboard switches itself off.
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
		// In the editor and Windows player, holding Tab shows the panel. This overrides any other
		// toggle every frame.
		if (Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			_scorePanel.SetActive(Input.GetKey(KeyCode.Tab));
		}
	}

	private void UpdateSingleColoumnTable()
	{
		_rightPart.SetActive(false);
		PhotonPlayer[] array = PhotonNetwork.playerList;
		if (array.Length > 1)
		{
			Array.Sort(array, PlayerTableSort);
		}
		SetPlayers(_table, array);
	}

	/// <summary>
	/// Players without the property count as 0 frags.
	/// </summary>
	private int GetFragCount(PhotonPlayer player)
	{
		ExitGames.Client.Photon.Hashtable customProperties = player.customProperties;
		if (customProperties.ContainsKey("Player.FragCount"))
		{
			return (int)customProperties["Player.FragCount"];
		}
		return 0;
	}

	/// <summary>
	/// Sorts by frags descending, then by name, then by ID. E.g. 3 and 5 frags give 5 - 3 = 2, so
	/// the 5-frag player comes first.
	/// </summary>
	private int PlayerTableSort(PhotonPlayer first, PhotonPlayer second)
	{
		int fragCount = GetFragCount(first);
		int fragCount2 = GetFragCount(second);
		int num = fragCount2 - fragCount;
		if (num == 0)
		{
			num = string.Compare(first.name, second.name);
		}
		if (num == 0)
		{
			num = first.ID - second.ID;
		}
		return num;
	}

	private void SetPlayers(GameObject coloumn, PhotonPlayer[] players)
	{
		SetRowCount(coloumn, players.Length);
		int num = 0;
		foreach (Transform item in coloumn.transform)
		{
			PhotonPlayer photonPlayer = players[num++];
			item.GetComponent<ScoreUiTableElement>().Data = photonPlayer;
		}
	}

	/// <summary>
	/// Clones the template row for missing rows and removes rows from the end when there are too
	/// many.
	/// </summary>
	private void SetRowCount(GameObject coloumn, int count)
	{
		Transform transform = coloumn.transform;
		int childCount = transform.childCount;
		if (childCount == count)
		{
			return;
		}
		int num = Math.Abs(count - childCount);
		for (int i = 0; i < num; i++)
		{
			if (childCount < count)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(_firstTableElement);
				gameObject.transform.SetParent(transform, false);
				gameObject.SetActive(true);
			}
			else if (childCount > count)
			{
				int index = transform.childCount - 1;
				GameObject gameObject2 = transform.GetChild(index).gameObject;
				// Detached first: Destroy waits for the end of the frame, and the rows are read now.
				gameObject2.transform.SetParent(null);
				UnityEngine.Object.Destroy(gameObject2);
			}
		}
	}
}
