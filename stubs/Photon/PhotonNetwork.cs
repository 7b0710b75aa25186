// Photon PUN stand-in: the client, in the game's process. It talks to the Photon server stand-in
// (stubs/PhotonServer) over TCP on the address of the setting PHOTON_SERVER (default
// 127.0.0.1:5055), one JSON message a line. Incoming events are handled on the main loop once a
// frame; an event for a view that is not in the scene yet waits until it is.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;

public static class PhotonNetwork
{
    public static bool automaticallySyncScene;
    public static bool autoCleanUpPlayerObjects = true;
    public static PhotonLogLevel logLevel;
    public static string playerName = "";

    public static bool connected { get; private set; }
    public static Room room { get; private set; }
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(-1, "");
    public static bool isMasterClient { get { return room != null && player.ID == MasterId; } }

    internal static int MasterId;
    static TcpClient client;
    static StreamWriter writer;
    static ConcurrentQueue<JsonObject> incoming = new ConcurrentQueue<JsonObject>();
    static readonly List<JsonObject> waiting = new List<JsonObject>();
    static readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();
    static int nextSceneView, nextInstance, sceneOfViews = -1;

    static PhotonNetwork() { Engine.BeforeUpdate += Frame; }

    internal static PhotonPlayer Player(int id)
    {
        return room == null ? null : room.Players.FirstOrDefault(p => p.ID == id);
    }

    // ---------------------------------------------------------------- connection and rooms

    public static bool ConnectUsingSettings(string gameVersion)
    {
        // Unlike PUN, which connects in the background to the server named in its settings and
        // reports through later callbacks, this stub connects synchronously to PHOTON_SERVER and
        // broadcasts success or failure before returning.
        string setting = Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "127.0.0.1:5055";
        int colon = setting.LastIndexOf(':');
        try
        {
            client = new TcpClient();
            client.Connect(setting.Substring(0, colon), int.Parse(setting.Substring(colon + 1)));
        }
        catch (SocketException)
        {
            client = null;
            Broadcast("OnFailedToConnectToPhoton");
            return false;
        }
        var stream = client.GetStream();
        writer = new StreamWriter(stream) { AutoFlush = true };
        var reader = new StreamReader(stream);
        // Each connection has its own queue, so nothing of an old connection reaches a new one.
        var queue = incoming = new ConcurrentQueue<JsonObject>();
        waiting.Clear();
        var thread = new Thread(() =>
        {
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null) queue.Enqueue(JsonNode.Parse(line).AsObject());
            }
            catch (Exception) { }
            queue.Enqueue(new JsonObject { ["ev"] = "closed" });
        }) { IsBackground = true };
        thread.Start();
        connected = true;
        Send(new JsonObject { ["op"] = "hello", ["version"] = gameVersion });
        Broadcast("OnConnectedToPhoton");
        return true;
    }

    public static void Disconnect()
    {
        // Disconnecting is immediate here and OnDisconnectedFromPhoton is broadcast at once, while
        // PUN reports it through a later callback.
        if (client == null) return;
        try { client.Close(); } catch (Exception) { }
        client = null;
        writer = null;
        incoming = new ConcurrentQueue<JsonObject>();
        bool was = connected;
        connected = false;
        room = null;
        player = new PhotonPlayer(-1, playerName);
        if (was) Broadcast("OnDisconnectedFromPhoton");
    }

    public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
    {
        if (!connected) return false;
        Send(new JsonObject
        {
            ["op"] = "create", ["room"] = roomName, ["max"] = options == null ? 0 : (int)options.maxPlayers,
            ["visible"] = options == null || options.isVisible, ["name"] = playerName
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!connected) return false;
        Send(new JsonObject { ["op"] = "join", ["room"] = roomName, ["name"] = playerName });
        return true;
    }

    public static bool JoinRandomRoom()
    {
        if (!connected) return false;
        Send(new JsonObject { ["op"] = "random", ["name"] = playerName });
        return true;
    }

    static void Send(JsonObject message)
    {
        if (writer == null) return;
        try { writer.WriteLine(message.ToJsonString()); }
        catch (IOException) { }
    }

    static void Broadcast(string message, params object[] args)
    {
        foreach (var b in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>().ToList())
            if (b) Engine.Call(b, message, args);
    }

    // ---------------------------------------------------------------- views and instantiation

    internal static void ViewAwake(PhotonView view)
    {
        if (view.viewID == 0)
        {
            if (sceneOfViews != Engine.LoadCount) { sceneOfViews = Engine.LoadCount; nextSceneView = 0; }
            view.viewID = (Application.loadedLevel + 1) * 1000 + ++nextSceneView;
        }
        views[view.viewID] = view;
    }

    internal static void ViewGone(PhotonView view)
    {
        if (views.TryGetValue(view.viewID, out var v) && v == (object)view) views.Remove(view.viewID);
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        // Outside a room the prefab is still spawned locally, whereas PUN logs an error and
        // returns null when not in a room.
        return Spawn(prefabName, position, rotation, room == null ? -1 : player.ID);
    }

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data)
    {
        // Outside a room any client spawns the scene object locally, whereas PUN refuses with an
        // error when not in a room.
        if (room != null && !isMasterClient) return null;
        return Spawn(prefabName, position, rotation, 0);
    }

    static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int owner)
    {
        var prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null) { Debug.LogError("PhotonNetwork: no resource " + prefabName); return null; }
        int baseId = owner == 0 ? 50000 : Math.Max(owner, 1) * 100000;
        var ids = Views(prefab).Select(v => baseId + ++nextInstance).ToList();
        var go = Clone(prefab, ids, Math.Max(owner, 0), position, rotation);
        if (room != null)
            Send(Event("inst", true, "others", new JsonObject
            {
                ["prefab"] = prefabName, ["pos"] = Pack(position), ["rot"] = Pack(rotation), ["ids"] = new JsonArray(ids.Select(i => (JsonNode)i).ToArray()), ["owner"] = owner
            }));
        return go;
    }

    static List<PhotonView> Views(GameObject go)
    {
        var list = new List<PhotonView>(go.GetComponents<PhotonView>());
        foreach (Transform c in go.transform) list.AddRange(Views(c.gameObject));
        return list;
    }

    /// <summary>As PUN does: the prefab's views carry the agreed ids while it is cloned, so they hold them from Awake on.</summary>
    static GameObject Clone(GameObject prefab, List<int> ids, int owner, Vector3 position, Quaternion rotation)
    {
        var prefabViews = Views(prefab);
        for (int i = 0; i < prefabViews.Count; i++) { prefabViews[i].viewID = ids[i]; prefabViews[i].ownerId = owner; }
        var go = UnityEngine.Object.Instantiate(prefab, position, rotation);
        foreach (var v in prefabViews) { v.viewID = 0; v.ownerId = 0; }
        return go;
    }

    public static void Destroy(GameObject go)
    {
        var view = go.GetComponent<PhotonView>();
        if (room != null && view != null && view.isMine)
            Send(Event("destroy", true, "others", new JsonObject { ["view"] = view.viewID }));
        UnityEngine.Object.Destroy(go);
    }

    // ---------------------------------------------------------------- RPCs and serialization

    internal static void SendRpc(PhotonView view, string method, PhotonTargets target, object[] args)
    {
        bool buffered = target == PhotonTargets.AllBuffered || target == PhotonTargets.OthersBuffered || target == PhotonTargets.AllBufferedViaServer;
        bool local = target == PhotonTargets.All || target == PhotonTargets.AllBuffered || target == PhotonTargets.AllViaServer
            || target == PhotonTargets.AllBufferedViaServer || (target == PhotonTargets.MasterClient && (room == null || isMasterClient));
        // Sent before it runs here, so the others get it before anything that running it sends.
        if (room != null && !(target == PhotonTargets.MasterClient && isMasterClient))
        {
            var data = new JsonObject { ["view"] = view.viewID, ["method"] = method, ["args"] = new JsonArray(args.Select(Pack).ToArray()) };
            Send(Event("rpc", buffered, target == PhotonTargets.MasterClient ? "master" : "others", data));
        }
        if (local) view.RunRpc(method, args);
    }

    static JsonObject Event(string kind, bool buffered, string to, JsonObject data)
    {
        data["kind"] = kind;
        return new JsonObject { ["op"] = "ev", ["to"] = to, ["buffered"] = buffered, ["data"] = data };
    }

    static JsonNode Pack(object v)
    {
        switch (v)
        {
            case int i: return new JsonArray("i", i);
            case float f: return new JsonArray("f", f);
            case bool b: return new JsonArray("b", b);
            case string s: return new JsonArray("s", s);
            case Vector3 p: return new JsonArray("v", p.x, p.y, p.z);
            case Quaternion q: return new JsonArray("q", q.x, q.y, q.z, q.w);
            // Only int, float, bool, string, Vector3 and Quaternion can be sent, and anything
            // else, null included, throws, while PUN also serializes types such as byte, double,
            // arrays and Vector2.
            default: throw new ArgumentException("PhotonNetwork: can not send " + v?.GetType());
        }
    }

    static object Unpack(JsonNode n)
    {
        var a = n.AsArray();
        float F(int i) { return a[i].GetValue<float>(); }
        switch (a[0].GetValue<string>())
        {
            case "i": return a[1].GetValue<int>();
            case "f": return F(1);
            case "b": return a[1].GetValue<bool>();
            case "s": return a[1].GetValue<string>();
            case "v": return new Vector3(F(1), F(2), F(3));
            default: return new Quaternion(F(1), F(2), F(3), F(4));
        }
    }

    /// <summary>About ten times a second, the owner's views write their state for the others.</summary>
    static void Serialize()
    {
        if (room == null || Time.frameCount % 6 != 0) return;
        foreach (var view in views.Values.ToList())
        {
            if (!view || !view.gameObject.activeInHierarchy || !view.isMine) continue;
            var parts = new JsonArray();
            foreach (var b in view.GetComponents<UnityEngine.MonoBehaviour>())
            {
                var stream = new PhotonStream(true, null);
                if (!Engine.Call(b, "OnPhotonSerializeView", stream, new PhotonMessageInfo { sender = player })) continue;
                parts.Add(new JsonArray(stream.written.Select(Pack).ToArray()));
            }
            if (parts.Count > 0 && parts.Any(p => p.AsArray().Count > 0))
                Send(Event("ser", false, "others", new JsonObject { ["view"] = view.viewID, ["parts"] = parts }));
        }
    }

    // ---------------------------------------------------------------- incoming

    static void Frame()
    {
        while (incoming.TryDequeue(out var m)) Handle(m);
        for (int i = 0; i < waiting.Count; i++)
            if (Deliver(waiting[i])) waiting.RemoveAt(i--);
        Serialize();
    }

    static void Handle(JsonObject m)
    {
        string ev = (string)m["ev"];
        switch (ev)
        {
            case "joined":
                room = new Room { name = (string)m["room"], maxPlayers = (int)m["max"] };
                foreach (var p in m["players"].AsArray()) room.Players.Add(new PhotonPlayer((int)p["id"], (string)p["name"]));
                player = Player((int)m["id"]);
                MasterId = (int)m["master"];
                if ((bool)m["created"]) Broadcast("OnCreatedRoom");
                Broadcast("OnJoinedRoom");
                break;
            case "createFailed": Broadcast("OnPhotonCreateRoomFailed", new object[] { new object[0] }); break;
            case "joinFailed": Broadcast("OnPhotonJoinRoomFailed", new object[] { new object[0] }); break;
            case "randomFailed": Broadcast("OnPhotonRandomJoinFailed", new object[] { new object[0] }); break;
            case "playerJoined":
                if (room == null) break;
                var joined = new PhotonPlayer((int)m["id"], (string)m["name"]);
                room.Players.Add(joined);
                Broadcast("OnPhotonPlayerConnected", joined);
                break;
            case "playerLeft":
                if (room == null) break;
                var left = Player((int)m["id"]);
                room.Players.Remove(left);
                int oldMaster = MasterId;
                MasterId = (int)m["master"];
                if (autoCleanUpPlayerObjects)
                    foreach (var v in views.Values.Where(v => v && v.ownerId == left.ID).ToList()) UnityEngine.Object.Destroy(v.gameObject);
                Broadcast("OnPhotonPlayerDisconnected", left);
                if (oldMaster != MasterId) Broadcast("OnMasterClientSwitched", Player(MasterId));
                break;
            case "event":
                var data = m["data"].AsObject();
                // An event for a view not yet in the scene is kept and retried every frame,
                // whereas PUN drops an RPC for an unknown view with a warning.
                if (!Deliver(data)) waiting.Add(data);
                break;
            case "closed":
                if (client != null) Disconnect();
                break;
        }
    }

    /// <summary>Runs one relayed event; false while its view is not in the scene yet.</summary>
    static bool Deliver(JsonObject data)
    {
        switch ((string)data["kind"])
        {
            case "inst":
                var ids = data["ids"].AsArray().Select(n => (int)n).ToList();
                if (ids.Count > 0 && views.ContainsKey(ids[0])) return true;
                var prefab = Resources.Load<GameObject>((string)data["prefab"]);
                if (prefab == null) return true;
                Clone(prefab, ids, (int)data["owner"], (Vector3)Unpack(data["pos"]), (Quaternion)Unpack(data["rot"]));
                return true;
        }
        if (!views.TryGetValue((int)data["view"], out var view) || !view) return false;
        switch ((string)data["kind"])
        {
            case "rpc":
                view.RunRpc((string)data["method"], data["args"].AsArray().Select(Unpack).ToArray());
                break;
            case "destroy":
                UnityEngine.Object.Destroy(view.gameObject);
                break;
            case "ser":
                var parts = data["parts"].AsArray();
                int i = 0;
                foreach (var b in view.GetComponents<UnityEngine.MonoBehaviour>())
                {
                    if (!Engine.HasMethod(b, "OnPhotonSerializeView", 2) || i >= parts.Count) continue;
                    var stream = new PhotonStream(false, parts[i++].AsArray().Select(Unpack));
                    // The receiving side gets an empty PhotonMessageInfo, so its sender is unset,
                    // unlike PUN, which fills in the sending player.
                    Engine.Call(b, "OnPhotonSerializeView", stream, new PhotonMessageInfo());
                }
                break;
        }
        return true;
    }
}
