// Stand-in for Photon's client (PUN) with its cloud kept in this process: connecting succeeds at once,
// rooms live in a process-wide list, RPCs to All run here, RPCs to Others go to the other player, and
// callbacks go by name to every active script. PhotonCloud plays the other player's side.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object v; return TryGetValue(key, out v) ? v : null; }
            set { base[key] = value; }
        }
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return PhotonView.Get(this); } }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class RPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered }

public enum PeerState { Uninitialized, PeerCreated, Connecting, ConnectedToMaster, Joined, Disconnected }

public class PhotonPlayer
{
    static int lastId;
    public readonly int ID = ++lastId;
    public string name;
    public bool isLocal;
    public PhotonPlayer(bool isLocal, string name) { this.isLocal = isLocal; this.name = name; }
}

public class PhotonMessageInfo
{
    public PhotonPlayer sender;
    public PhotonView photonView;
    public double timestamp;
}

public class TypedLobby { }

public class RoomOptions
{
    public ExitGames.Client.Photon.Hashtable customRoomProperties;
    public int maxPlayers;
    public string[] customRoomPropertiesForLobby;
}

public class RoomInfo
{
    public string name;
    public int maxPlayers;
    public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal PhotonPlayer master;
    public int playerCount { get { return players.Count; } }
}

public class Room : RoomInfo
{
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable properties)
    {
        foreach (var p in properties) customProperties[p.Key] = p.Value;
    }
}

public class ServerSettings { public int ServerPort = 5055; }
/// <summary>
/// This gives the local tick count, not the server's clock as in PUN.
/// </summary>
public class NetworkingPeer { public int ServerTimeInMilliSeconds { get { return Environment.TickCount; } } }

public class PhotonView : UnityEngine.Component
{
    static int lastId;
    public int viewID = ++lastId;
    public int instantiationId, ownerId;
    public short prefix;
    public bool isSceneView = true;
    /// <summary>
    /// In this stub a view with ownerId 0 counts as mine on every client, while PUN gives views
    /// with no owner to the master client only.
    /// </summary>
    public bool isMine { get { return ownerId == 0 || ownerId == PhotonNetwork.player.ID; } }

    public static PhotonView Get(UnityEngine.Component component) { return component.GetComponent<PhotonView>(); }

    /// <summary>All runs the method here at once and goes to the other player in the room; Others only goes there.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        // Every target but Others runs here, including MasterClient on a client that is not
        // master; PUN runs a MasterClient RPC only on the master.
        if (target != PhotonTargets.Others && target != PhotonTargets.OthersBuffered)
            Run(PhotonNetwork.player, methodName, parameters);
        if (PhotonNetwork.otherPlayers.Length > 0)
            PhotonCloud.Sent.Add(name + "." + methodName + "(" + string.Join(", ", parameters) + ")");
    }

    internal void Run(PhotonPlayer sender, string methodName, object[] parameters)
    {
        var info = new PhotonMessageInfo { sender = sender, photonView = this };
        Engine.SendMessage(gameObject, methodName, parameters.Concat(new object[] { info }).ToArray());
    }
}

public static class GameObjectExtensions
{
    public static PhotonView GetPhotonView(this GameObject go) { return go.GetComponent<PhotonView>(); }
}

public static class PhotonNetwork
{
    static PeerState state = PeerState.PeerCreated;
    static int lastViewId = 1000;
    public static readonly PhotonPlayer player = new PhotonPlayer(true, string.Empty);
    public static readonly ServerSettings PhotonServerSettings = new ServerSettings();
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();
    public static Room room { get; internal set; }

    public static PeerState connectionStateDetailed { get { return state; } }
    public static bool connected { get { return state != PeerState.PeerCreated; } }
    public static bool connectedAndReady { get { return connected; } }
    public static bool inRoom { get { return room != null; } }
    public static bool isMasterClient { get { return inRoom && room.master == player; } }
    public static string playerName { get { return player.name; } set { player.name = value; } }
    public static PhotonPlayer[] otherPlayers { get { return inRoom ? room.players.Where(p => p != player).ToArray() : new PhotonPlayer[0]; } }

    /// <summary>
    /// The arguments are ignored and the state changes at once with no callback, unlike PUN, which
    /// connects asynchronously and reports by callback.
    /// </summary>
    public static bool ConnectToMaster(string masterServerAddress, int port, string appID, string gameVersion)
    {
        state = PeerState.ConnectedToMaster;
        return true;
    }

    public static RoomInfo[] GetRoomList() { return connected ? PhotonCloud.Rooms.ToArray() : new RoomInfo[0]; }

    public static bool CreateRoom(string roomName, RoomOptions options, TypedLobby lobby)
    {
        if (!connected || inRoom || PhotonCloud.Rooms.Any(r => r.name == roomName)) return false;
        var created = new Room { name = roomName, maxPlayers = options.maxPlayers, master = player };
        created.SetCustomProperties(options.customRoomProperties);
        PhotonCloud.Rooms.Add(created);
        return Enter(created);
    }

    public static bool JoinRoom(string roomName)
    {
        var found = PhotonCloud.Rooms.FirstOrDefault(r => r.name == roomName);
        if (!connected || inRoom || found == null || (found.maxPlayers > 0 && found.playerCount >= found.maxPlayers)) return false;
        return Enter(found);
    }

    static bool Enter(Room entered)
    {
        entered.players.Add(player);
        room = entered;
        state = PeerState.Joined;
        // Only OnJoinedRoom is sent, and right away; PUN also sends OnCreatedRoom to a room's
        // creator, and both come later from the server.
        Engine.Broadcast("OnJoinedRoom");
        return true;
    }

    public static bool LeaveRoom()
    {
        if (!inRoom) return false;
        PhotonCloud.Leave(room, player);
        room = null;
        state = PeerState.ConnectedToMaster;
        Engine.Broadcast("OnLeftRoom");
        return true;
    }

    public static void Disconnect()
    {
        LeaveRoom();
        state = PeerState.PeerCreated;
    }

    public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
    {
        if (!inRoom) return false;
        room.master = masterClientPlayer;
        Engine.Broadcast("OnMasterClientSwitched", masterClientPlayer);
        return true;
    }

    public static void FetchServerTimestamp() { }
    public static int AllocateViewID() { return ++lastViewId; }
    public static void UnAllocateViewID(int viewID) { }
    /// <summary>
    /// This destroys the object only here; PUN also removes it for the other players.
    /// </summary>
    public static void Destroy(GameObject targetGo) { UnityEngine.Object.Destroy(targetGo); }
}

/// <summary>The cloud's side, for the host and tests: the other player's rooms, joining, RPCs, mastership and leaving.</summary>
public static class PhotonCloud
{
    public static readonly List<Room> Rooms = new List<Room>();
    /// <summary>RPCs that went to the other player, as "View.Method(args)".</summary>
    public static readonly List<string> Sent = new List<string>();
    static PhotonPlayer Other { get { return PhotonNetwork.otherPlayers.FirstOrDefault(); } }

    public static void Reset() { PhotonNetwork.Disconnect(); Rooms.Clear(); Sent.Clear(); }

    /// <summary>Another player's room, waiting in the lobby.</summary>
    public static void OpenRoom(string roomName, string nick, ExitGames.Client.Photon.Hashtable properties)
    {
        var other = new PhotonPlayer(false, nick);
        var opened = new Room { name = roomName, maxPlayers = 2, master = other };
        opened.players.Add(other);
        opened.SetCustomProperties(properties);
        Rooms.Add(opened);
    }

    /// <summary>Another player joins the room this player is in.</summary>
    public static bool Join(string nick)
    {
        if (!PhotonNetwork.inRoom || Other != null) return false;
        var other = new PhotonPlayer(false, nick);
        PhotonNetwork.room.players.Add(other);
        Engine.Broadcast("OnPhotonPlayerConnected", other);
        return true;
    }

    /// <summary>An RPC from the other player reaches the view on the named object here.</summary>
    public static bool Rpc(string objectName, string method, params object[] parameters)
    {
        var go = GameObject.Find(objectName);
        var view = go == null ? null : go.GetPhotonView();
        if (Other == null || view == null) return false;
        view.Run(Other, method, parameters);
        return true;
    }

    /// <summary>The other player, being master, hands mastership to this player.</summary>
    public static bool GiveMaster()
    {
        if (Other == null || PhotonNetwork.room.master != Other) return false;
        return PhotonNetwork.SetMasterClient(PhotonNetwork.player);
    }

    public static bool LeaveOther()
    {
        var other = Other;
        if (other == null) return false;
        Leave(PhotonNetwork.room, other);
        Engine.Broadcast("OnPhotonPlayerDisconnected", other);
        return true;
    }

    internal static void Leave(Room room, PhotonPlayer leaving)
    {
        room.players.Remove(leaving);
        if (room.playerCount == 0) Rooms.Remove(room);
        else if (room.master == leaving)
        {
            room.master = room.players[0];
            if (room.master == PhotonNetwork.player) Engine.Broadcast("OnMasterClientSwitched", room.master);
        }
    }
}

/// <summary>Sends OnClick to the object clicked, and keeps what the pointer was on.</summary>
public class InputToEvent : UnityEngine.MonoBehaviour
{
    public static GameObject goPointedAt;
    public static Vector3 inputHitPos;

    void Update()
    {
        RaycastHit hit;
        if (Input.GetButtonDown("Fire1") && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
        {
            goPointedAt = hit.transform.gameObject;
            inputHitPos = hit.point;
        }
        if (Input.GetButtonUp("Fire1") && goPointedAt != null) Engine.SendMessage(goPointedAt, "OnClick");
    }
}
