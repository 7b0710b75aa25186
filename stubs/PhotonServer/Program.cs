// Photon server stand-in: a small console program on the loopback address and port of the setting
// PHOTON_SERVER (default 127.0.0.1:5055, or the first argument). Rooms (name, max players,
// visible), players numbered from 1 in each room, the first one the master client (the next
// lowest when the master leaves), events relayed to the others in the room, buffered events kept
// and handed to players who join later. One JSON message a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using System.Threading;

class Client
{
    public StreamWriter Writer;
    public Room Room;
    public int Id;
    public string Name = "";
    public void Send(JsonObject m) { try { Writer.WriteLine(m.ToJsonString()); } catch (Exception) { } }
}

class Room
{
    public string Name;
    public int Max, LastId;
    public bool Visible;
    public readonly List<Client> Players = new List<Client>();
    public readonly List<(int from, JsonObject data)> Buffered = new List<(int, JsonObject)>();
    public int Master { get { return Players.Count == 0 ? 0 : Players.Min(p => p.Id); } }
}

static class Program
{
    static readonly object gate = new object();
    static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();

    static int Main(string[] args)
    {
        string setting = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "127.0.0.1:5055";
        int colon = setting.LastIndexOf(':');
        // Messages travel over TCP as one JSON object a line; the real Photon server speaks its
        // own binary protocol, by default over UDP on port 5055.
        var listener = new TcpListener(IPAddress.Parse(setting.Substring(0, colon)), int.Parse(setting.Substring(colon + 1)));
        listener.Start();
        Console.WriteLine("Photon server stand-in listening on " + setting);
        while (true)
        {
            var tcp = listener.AcceptTcpClient();
            new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient tcp)
    {
        var stream = tcp.GetStream();
        var client = new Client { Writer = new StreamWriter(stream) { AutoFlush = true } };
        var reader = new StreamReader(stream);
        try
        {
            string line;
            while ((line = reader.ReadLine()) != null)
                lock (gate) Handle(client, JsonNode.Parse(line).AsObject());
        }
        catch (IOException) { }
        lock (gate) Leave(client);
        tcp.Close();
    }

    static void Handle(Client c, JsonObject m)
    {
        switch ((string)m["op"])
        {
            case "create":
                string name = (string)m["room"];
                if (c.Room != null || rooms.ContainsKey(name)) { c.Send(new JsonObject { ["ev"] = "createFailed" }); break; }
                var room = new Room { Name = name, Max = (int)m["max"], Visible = (bool)m["visible"] };
                rooms[name] = room;
                Join(c, room, (string)m["name"], true);
                break;
            case "join":
                rooms.TryGetValue((string)m["room"], out var wanted);
                if (c.Room != null || wanted == null || Full(wanted)) { c.Send(new JsonObject { ["ev"] = "joinFailed" }); break; }
                Join(c, wanted, (string)m["name"], false);
                break;
            case "random":
                // A room's open state is neither kept nor checked here, so random and named joins
                // can enter any room with space; Photon refuses joins to a room closed through
                // isOpen.
                var open = rooms.Values.FirstOrDefault(r => r.Visible && !Full(r));
                if (c.Room != null || open == null) { c.Send(new JsonObject { ["ev"] = "randomFailed" }); break; }
                Join(c, open, (string)m["name"], false);
                break;
            case "leave":
                Leave(c);
                break;
            case "ev":
                if (c.Room == null) break;
                var data = m["data"].AsObject();
                if ((bool)m["buffered"]) c.Room.Buffered.Add((c.Id, data));
                string to = (string)m["to"];
                foreach (var p in c.Room.Players)
                    if (p != c && (to != "master" || p.Id == c.Room.Master))
                        p.Send(new JsonObject { ["ev"] = "event", ["from"] = c.Id, ["data"] = data.DeepClone() });
                break;
        }
    }

    static bool Full(Room r) { return r.Max > 0 && r.Players.Count >= r.Max; }

    static void Join(Client c, Room room, string name, bool created)
    {
        c.Room = room;
        c.Id = ++room.LastId;
        c.Name = name ?? "";
        foreach (var p in room.Players) p.Send(new JsonObject { ["ev"] = "playerJoined", ["id"] = c.Id, ["name"] = c.Name });
        room.Players.Add(c);
        var players = new JsonArray(room.Players.Select(p => (JsonNode)new JsonObject { ["id"] = p.Id, ["name"] = p.Name }).ToArray());
        c.Send(new JsonObject
        {
            ["ev"] = "joined", ["room"] = room.Name, ["id"] = c.Id, ["master"] = room.Master, ["max"] = room.Max,
            ["created"] = created, ["players"] = players
        });
        foreach (var (from, data) in room.Buffered) c.Send(new JsonObject { ["ev"] = "event", ["from"] = from, ["data"] = data.DeepClone() });
    }

    /// <summary>A player who leaves has their buffered events dropped; the room goes when empty.</summary>
    static void Leave(Client c)
    {
        var room = c.Room;
        if (room == null) return;
        c.Room = null;
        room.Players.Remove(c);
        room.Buffered.RemoveAll(b => b.from == c.Id);
        if (room.Players.Count == 0) { rooms.Remove(room.Name); return; }
        foreach (var p in room.Players) p.Send(new JsonObject { ["ev"] = "playerLeft", ["id"] = c.Id, ["master"] = room.Master });
    }
}
