// Stand-in for Photon PUN 1.x: PhotonPlayer, rooms, RoomOptions, TypedLobby and ExitGames' Hashtable.
using System.Collections.Generic;

public class PhotonPlayer
{
    internal PhotonPlayer(int id, string name, bool isLocal)
    {
        ID = id;
        this.name = name;
        this.isLocal = isLocal;
    }

    public string name { get; internal set; }
    public int ID { get; private set; }
    public bool isLocal { get; private set; }
    public ExitGames.Client.Photon.Hashtable customProperties { get; } = new ExitGames.Client.Photon.Hashtable();

    /// <summary>Merges the given properties in; a null value removes its key.</summary>
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
    {
        // Changes stay in this local table and no callback is sent. In PUN the call also goes
        // through the server to the room's other clients, which then get
        // OnPhotonPlayerPropertiesChanged.
        if (propertiesToSet == null) return;
        foreach (KeyValuePair<object, object> pair in propertiesToSet)
        {
            if (pair.Value == null) customProperties.Remove(pair.Key);
            else customProperties[pair.Key] = pair.Value;
        }
    }
}

public class RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();

    internal RoomInfo(string name, int maxPlayers, bool open, bool visible)
    {
        this.name = name;
        this.maxPlayers = maxPlayers;
        this.open = open;
        this.visible = visible;
    }

    public string name { get; private set; }

    /// <summary>0 means no limit.</summary>
    public int maxPlayers { get; private set; }
    public int playerCount { get { return players.Count; } }
    public bool open { get; private set; }
    public bool visible { get; private set; }

    internal bool HasSpace { get { return maxPlayers <= 0 || players.Count < maxPlayers; } }
}

public class Room : RoomInfo
{
    internal PhotonPlayer master;

    /// <summary>The latest data each owned view wrote, by viewID.</summary>
    internal readonly Dictionary<int, object[]> viewData = new Dictionary<int, object[]>();

    internal Room(string name, int maxPlayers, bool open, bool visible) : base(name, maxPlayers, open, visible)
    {
    }
}

public class RoomOptions
{
    public bool isVisible = true;
    public bool isOpen = true;
    public bool cleanupCacheOnLeave = true;
    public int maxPlayers;
}

public class TypedLobby
{
}

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        /// <summary>Null for a missing key, as in Photon.</summary>
        public new object this[object key]
        {
            get { object value; TryGetValue(key, out value); return value; }
            set { base[key] = value; }
        }
    }
}
