// Photon PUN stand-in: PhotonView. A view id (scene views get theirs from the scene, in order, as
// the editor gives them; network-instantiated objects get ids that every client agrees on), an
// owner, isMine, and RPC by method name.
using System.Linq;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    public int viewID;
    /// <summary>The owner's player number; 0 for a scene object (owned by the master client).</summary>
    public int ownerId;
    public int group;

    public PhotonPlayer owner { get { return PhotonNetwork.Player(ownerId == 0 ? PhotonNetwork.MasterId : ownerId); } }

    public bool isMine
    {
        get
        {
            if (PhotonNetwork.room == null) return true;
            return ownerId == 0 ? PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.player.ID;
        }
    }

    void Awake() { PhotonNetwork.ViewAwake(this); }
    void OnDestroy() { PhotonNetwork.ViewGone(this); }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonNetwork.SendRpc(this, methodName, target, parameters ?? new object[0]);
    }

    internal void RunRpc(string methodName, object[] parameters)
    {
        bool found = false;
        foreach (var b in GetComponents<MonoBehaviour>().ToList()) found |= Engine.Call(b, methodName, parameters);
        if (!found) Debug.LogError("PhotonView " + viewID + ": no RPC method " + methodName);
    }
}
