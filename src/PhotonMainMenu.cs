/*
 * Connects the main menu to Photon and sends the player into a multiplayer scene. Update calls
 * PhotonBase_Autoconnect every frame, and while disconnected it retries the connection on a timer.
 * PlayGame joins a random room, and if that fails, a room with a generated name is created.
 * Whichever of the created or joined callbacks fires first starts MoveToGameScene, which waits for
 * the room, pauses the network message queue and loads LoadMapName.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using ExitGames.Client.Photon;
using I2.Loc;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhotonMainMenu : Photon.MonoBehaviour
{
	public enum CustomProperties
	{
		MAP
	}

	[Range(0f, 8f)]
	public int PhotonBase_ServerIdx;

	[Range(2f, 32f)]
	public int PhotonBase_MaxPlayers = 16;

	[Range(1f, 5f)]
	public float PhotonBase_reConnectionTime = 1f;

	public string PhotonBase_connectSettings = "1.0";

	public bool PhotonBase_autoReconnect = true;

	/// <summary>
	/// Set after ConnectionCompleted runs, and cleared while disconnected so that it runs again
	/// after the next connection.
	/// </summary>
	private bool _parametrsSended;

	/// <summary>
	/// Seconds since the last reconnect attempt, counted only while in the Disconnected state.
	/// </summary>
	private float _time;

	private bool _movingToGameScene;

	public string LoadMapName = "MultiplayerMap";

	private void Start()
	{
	}

	private void Update()
	{
		PhotonBase_Autoconnect();
	}

	/// <summary>
	/// While disconnected with auto reconnect on, tries to connect every
	/// PhotonBase_reConnectionTime seconds: with 1 second at 60 frames per second, about once every
	/// 60 frames. Attempts start only from the Disconnected state, not while a connection is in
	/// progress.
	/// </summary>
	public void PhotonBase_Autoconnect()
	{
		if (!PhotonNetwork.connected && PhotonBase_autoReconnect)
		{
			_parametrsSended = false;
			if (PhotonNetwork.connectionState == ConnectionState.Disconnected)
			{
				_time += Time.deltaTime;
				if (_time > PhotonBase_reConnectionTime)
				{
					_time = 0f;
					// Exceptions from the connect call are logged, so the retry timer keeps
					// running on later frames.
					try
					{
						PhotonBase_Connect();
					}
					catch (Exception exception)
					{
						Debug.Log(exception);
					}
				}
			}
		}
		else if (!_parametrsSended)
		{
			// Reached when connected or when auto reconnect is off, and runs once until the flag
			// is cleared again.
			ConnectionCompleted();
			_parametrsSended = true;
		}
	}

	public void OnCustomAuthenticationFailed(string debugMessage)
	{
		Debug.LogError("OnCustomAuthenticationFailed: " + debugMessage);
	}

	public void PhotonBase_Connect()
	{
		PhotonNetwork.ConnectUsingSettings(PhotonBase_connectSettings);
	}

	private void OnFailedToConnectToPhoton(object parameters)
	{
	}

	private void ConnectionCompleted()
	{
	}

	private bool CanStartPlay()
	{
		if (PhotonNetwork.connected)
		{
			return true;
		}
		Debug.Log("Not connected");
		return false;
	}

	public void PlayGame()
	{
		Debug.Log("Player Game");
		if (!CanStartPlay())
		{
			return;
		}
		Debug.Log("OK");
		// Success arrives through OnJoinedRoom. Failure arrives through OnPhotonRandomJoinFailed,
		// which creates a room instead.
		PhotonNetwork.JoinRandomRoom();
	}

	public void OnPhotonRandomJoinFailed()
	{
		Debug.Log("OnPhotonRandomJoinFailed");
		CreateCustomRoom();
	}

	private void OnJoinedRoom()
	{
		Debug.Log("OnJoinedRoom");
		StartCoroutine(WaitForMapName());
	}

	/// <summary>
	/// Builds a four-digit suffix from Random.Range(0, 9), so each digit is 0 to 8, e.g. "4072". It
	/// retries until no room in the client's current room list is named "GameRoom" plus that
	/// suffix.
	/// </summary>
	private string GetUniqueRoomId()
	{
		string roomId = string.Empty;
		bool isUnique = false;
		while (!isUnique)
		{
			roomId = UnityEngine.Random.Range(0, 9) + string.Empty + UnityEngine.Random.Range(0, 9) + string.Empty + UnityEngine.Random.Range(0, 9) + string.Empty + UnityEngine.Random.Range(0, 9);
			bool isTaken = false;
			foreach (RoomInfo roomInfo in PhotonNetwork.GetRoomList())
			{
				if (roomInfo.name == "GameRoom" + roomId)
				{
					isTaken = true;
					break;
				}
			}
			if (!isTaken)
			{
				isUnique = true;
			}
		}
		return roomId;
	}

	/// <summary>
	/// Creates an open room with the configured player limit. cleanupCacheOnLeave removes a leaving
	/// player's cached events.
	/// </summary>
	private void CreateCustomRoom(bool visible = true)
	{
		string roomName = "GameRoom" + GetUniqueRoomId();
		Debug.Log("Create new room: " + roomName);
		PhotonNetwork.CreateRoom(roomName, new RoomOptions
		{
			isVisible = visible,
			cleanupCacheOnLeave = true,
			isOpen = true,
			maxPlayers = PhotonBase_MaxPlayers
		}, null);
	}

	private void OnCreatedRoom()
	{
		Debug.Log("OnCreateRoom");
		StartCoroutine(MoveToGameScene(LoadMapName));
	}

	/// <summary>
	/// Hands off to MoveToGameScene with LoadMapName, and the outer coroutine finishes at once.
	/// </summary>
	private IEnumerator WaitForMapName()
	{
		StartCoroutine(MoveToGameScene(LoadMapName));
		yield break;
	}

	private IEnumerator MoveToGameScene(string level)
	{
		// The room's creator gets OnCreatedRoom and then OnJoinedRoom; only the first one moves.
		if (_movingToGameScene)
		{
			yield break;
		}
		_movingToGameScene = true;
		Debug.Log("MoveToGameScene: " + level);
		// PhotonNetwork.room is polled once per frame until it is set.
		while (PhotonNetwork.room == null)
		{
			yield return 0;
		}
		// Stops dispatching incoming network messages, so none are handled while the scene loads.
		PhotonNetwork.isMessageQueueRunning = false;
		OnLoadScene(level);
	}

	private void OnLoadScene(string level)
	{
		Application.LoadLevel(level);
	}
}
