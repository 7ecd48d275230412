// Stand-in for Photon PUN 1.x: PhotonView with local RPCs, PhotonStream, PhotonMessageInfo, PhotonTargets,
// PunRPC and Photon.MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum PhotonTargets
{
    All,
    Others,
    MasterClient,
    AllBuffered,
    OthersBuffered,
    AllViaServer,
    AllBufferedViaServer
}

[AttributeUsage(AttributeTargets.Method)]
public sealed class PunRPC : Attribute
{
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID;

    /// <summary>The component whose OnPhotonSerializeView is called every frame while in a room.</summary>
    public Component observed;

    /// <summary>Stand-in field: the owning player's ID; 0 or the local ID means this client owns it.</summary>
    public int ownerId;

    public bool isMine { get { return ownerId == 0 || ownerId == PhotonNetwork.player.ID; } }

    /// <summary>Runs the [PunRPC] method on this object's scripts when the targets include this client.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        bool here = target != PhotonTargets.Others && target != PhotonTargets.OthersBuffered
            && (target != PhotonTargets.MasterClient || PhotonNetwork.isMasterClient);
        if (!here) return;
        object[] args = parameters ?? new object[0];
        bool found = false;
        foreach (UnityEngine.MonoBehaviour script in GetComponents<UnityEngine.MonoBehaviour>())
        {
            MethodInfo m = FindMethod(script.GetType(), methodName,
                x => x.IsDefined(typeof(PunRPC), true) && x.GetParameters().Length == args.Length);
            if (m == null) continue;
            found = true;
            m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
        if (!found) Debug.LogError("PhotonView " + viewID + " has no [PunRPC] method " + methodName);
    }

    /// <summary>A method of the type or its bases by name, private ones included.</summary>
    internal static MethodInfo FindMethod(Type type, string name, Func<MethodInfo, bool> match)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name == name && match(m)) return m;
            }
        }
        return null;
    }
}

public class PhotonStream
{
    readonly List<object> _data;
    readonly bool _write;
    int _read;

    public PhotonStream(bool write, object[] incomingData)
    {
        _write = write;
        _data = incomingData == null ? new List<object>() : new List<object>(incomingData);
    }

    public bool isWriting { get { return _write; } }
    public bool isReading { get { return !_write; } }

    public void SendNext(object obj)
    {
        if (_write) _data.Add(obj);
    }

    /// <summary>The next value, or null past the end.</summary>
    public object ReceiveNext()
    {
        return !_write && _read < _data.Count ? _data[_read++] : null;
    }

    public object[] ToArray()
    {
        return _data.ToArray();
    }
}

public class PhotonMessageInfo
{
    public PhotonPlayer sender;
    public double timestamp;
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }
}
