// Photon PUN stand-in: the small types the game's scripts name (targets, attributes, room options,
// players, rooms, the serialization stream) and Photon.MonoBehaviour / Photon.PunBehaviour.
using System;
using System.Collections.Generic;

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

public enum PhotonLogLevel { ErrorsOnly, Informational, Full }

[AttributeUsage(AttributeTargets.Method)]
public sealed class PunRPC : Attribute { }

public class RoomOptions
{
    public byte maxPlayers;
    public bool isVisible = true;
    public bool isOpen = true;
}

public class TypedLobby { }

public class PhotonPlayer
{
    public int ID { get; internal set; }
    public string name { get; set; }
    public bool isMasterClient { get { return PhotonNetwork.MasterId == ID && ID > 0; } }
    internal PhotonPlayer(int id, string name) { ID = id; this.name = name; }
}

public class Room
{
    public string name { get; internal set; }
    public int playerCount { get { return Players.Count; } }
    public int maxPlayers { get; internal set; }
    internal readonly List<PhotonPlayer> Players = new List<PhotonPlayer>();
}

public class PhotonStream
{
    readonly Queue<object> values;
    public bool isWriting { get; private set; }
    internal readonly List<object> written = new List<object>();
    internal PhotonStream(bool writing, IEnumerable<object> data)
    {
        isWriting = writing;
        values = new Queue<object>(data ?? new object[0]);
    }
    /// <summary>
    /// Stores the value even in read mode, and ReceiveNext reads even in write mode; PUN's own
    /// stream logs an error in both cases instead.
    /// </summary>
    public void SendNext(object value) { written.Add(value); }
    public object ReceiveNext() { return values.Dequeue(); }
}

public struct PhotonMessageInfo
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

    public class PunBehaviour : MonoBehaviour { }
}
