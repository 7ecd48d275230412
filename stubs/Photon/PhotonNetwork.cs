// Stand-in for Photon PUN 1.x: PhotonNetwork backed by a server kept inside this process, so the lobby,
// rooms, RPCs and OnPhotonSerializeView run without a network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class PhotonNetwork
{
    const string DefaultName = "Player";
    static readonly List<Room> rooms = new List<Room>();
    static ConnectionState _state;
    static Room _room;
    static PhotonPlayer _player;
    static PhotonPump _pump;
    static int _attempt, _nextId;

    static PhotonNetwork()
    {
        EngineHost.Resetting += Reset;
        Reset();
    }

    static void Reset()
    {
        _attempt++;
        _state = ConnectionState.Disconnected;
        _room = null;
        rooms.Clear();
        _player = new PhotonPlayer(1, DefaultName, true);
        _nextId = 2;
        _pump = null;
        isMessageQueueRunning = true;
    }

    public static bool connected { get { return _state == ConnectionState.Connected; } }
    public static ConnectionState connectionState { get { return _state; } }
    public static Room room { get { return _room; } }
    public static PhotonPlayer player { get { return _player; } }
    public static string playerName { get { return _player.name; } set { _player.name = value; } }
    public static bool isMasterClient { get { return _room != null && _room.master == _player; } }

    /// <summary>Kept only: nothing here queues, so pausing holds nothing back.</summary>
    public static bool isMessageQueueRunning { get; set; }

    /// <summary>The local player first, then the room's others; a new array each call.</summary>
    public static PhotonPlayer[] playerList
    {
        get
        {
            var list = new List<PhotonPlayer> { _player };
            if (_room != null) list.AddRange(_room.players.Where(p => p != _player));
            return list.ToArray();
        }
    }

    /// <summary>Connecting now, Connected on the next frame.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (_state != ConnectionState.Disconnected) return false;
        _state = ConnectionState.Connecting;
        if (_pump == null)
        {
            var go = new GameObject("PhotonMono");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _pump = go.AddComponent<PhotonPump>();
        }
        _pump.StartCoroutine(FinishConnect(++_attempt));
        return true;
    }

    static IEnumerator FinishConnect(int attempt)
    {
        yield return null;
        if (attempt == _attempt && _state == ConnectionState.Connecting) _state = ConnectionState.Connected;
    }

    /// <summary>Leaves the room (an emptied room is removed from the server) and disconnects.</summary>
    public static void Disconnect()
    {
        if (_room != null)
        {
            _room.players.Remove(_player);
            if (_room.master == _player) _room.master = _room.players.FirstOrDefault();
            if (_room.players.Count == 0) rooms.Remove(_room);
            _room = null;
        }
        _attempt++;
        _state = ConnectionState.Disconnected;
    }

    public static RoomInfo[] GetRoomList()
    {
        return rooms.ToArray();
    }

    public static bool JoinRandomRoom()
    {
        if (!connected || _room != null) return false;
        Room found = rooms.FirstOrDefault(r => r.open && r.visible && r.HasSpace);
        if (found == null) Send("OnPhotonRandomJoinFailed", null);
        else Join(found, false);
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!connected || _room != null) return false;
        if (string.IsNullOrEmpty(roomName)) roomName = Guid.NewGuid().ToString("N");
        if (rooms.Any(r => r.name == roomName))
        {
            Send("OnPhotonCreateRoomFailed", null);
            return false;
        }
        RoomOptions o = roomOptions ?? new RoomOptions();
        var created = new Room(roomName, o.maxPlayers, o.isOpen, o.isVisible);
        rooms.Add(created);
        Join(created, true);
        return true;
    }

    static void Join(Room target, bool created)
    {
        target.players.Add(_player);
        if (target.master == null) target.master = _player;
        _room = target;
        if (created) Send("OnCreatedRoom", null);
        Send("OnJoinedRoom", null);
    }

    internal static PhotonPlayer AddRemote(string name)
    {
        if (_room == null) throw new InvalidOperationException("PhotonServer.AddPlayer needs a joined room.");
        if (!_room.HasSpace) return null;
        var p = new PhotonPlayer(_nextId++, name, false);
        _room.players.Add(p);
        Send("OnPhotonPlayerConnected", p);
        return p;
    }

    /// <summary>Sends a message to every active GameObject's scripts, as PUN's callbacks reach them.</summary>
    static void Send(string message, object value)
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            if (go == null) continue;
            if (value == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
            else go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>Owned views write their state to the server; the others read the latest from it.</summary>
    internal static void Serialize()
    {
        if (_room == null) return;
        PhotonView[] views = UnityEngine.Object.FindObjectsOfType<PhotonView>().Where(v => v.observed != null).ToArray();
        foreach (PhotonView view in views.Where(v => v.isMine))
        {
            var stream = new PhotonStream(true, null);
            CallSerialize(view, stream, _player);
            object[] data = stream.ToArray();
            if (data.Length > 0) _room.viewData[view.viewID] = data;
        }
        foreach (PhotonView view in views.Where(v => !v.isMine))
        {
            object[] data;
            if (_room.viewData.TryGetValue(view.viewID, out data))
                CallSerialize(view, new PhotonStream(false, data), _room.players.FirstOrDefault(p => p.ID == view.ownerId));
        }
    }

    static void CallSerialize(PhotonView view, PhotonStream stream, PhotonPlayer sender)
    {
        MethodInfo m = PhotonView.FindMethod(view.observed.GetType(), "OnPhotonSerializeView", x => x.GetParameters().Length == 2);
        var info = new PhotonMessageInfo { sender = sender, timestamp = Time.realtimeSinceStartup };
        if (m != null) m.Invoke(view.observed, BindingFlags.DoNotWrapExceptions, null, new object[] { stream, info }, null);
    }
}

/// <summary>Stand-in only, not in PUN: lets tests and the start bring another client's player into the joined room.</summary>
public static class PhotonServer
{
    /// <summary>The new player (also sent as OnPhotonPlayerConnected), or null when the room is full.</summary>
    public static PhotonPlayer AddPlayer(string name)
    {
        return PhotonNetwork.AddRemote(name);
    }
}

/// <summary>The hidden kept object that finishes connecting and pumps view data every frame.</summary>
internal sealed class PhotonPump : MonoBehaviour
{
    private void Update()
    {
        PhotonNetwork.Serialize();
    }
}
