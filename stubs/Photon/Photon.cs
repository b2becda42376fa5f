// Stand-in for the networking library (its client and, in this process, its server): rooms by
// name with players in join order, custom properties and a player cap; networked instantiation,
// ownership and RPCs. Not the library; a plain replacement so that the game's scripts run here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace ExitGames.Client.Photon
{
    /// <summary>Reading a missing key gives null.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key] { get => TryGetValue(key, out var v) ? v : null; set => base[key] = value; }
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All }

public struct PhotonMessageInfo { }

public class PhotonPlayer
{
    public int ID { get; internal set; }
}

public class RoomOptions
{
    public bool isVisible = true;
    public int maxPlayers;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

/// <summary>Values are read back in the order in which they were sent.</summary>
public class PhotonStream
{
    readonly Queue<object> data;
    public PhotonStream(bool isWriting, Queue<object> data) { this.isWriting = isWriting; this.data = data; }
    public bool isWriting { get; }
    public void SendNext(object obj) => data.Enqueue(obj);
    public object ReceiveNext() => data.Dequeue();
}

public class Room
{
    internal List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal int maxPlayers, lastId;
    public string name { get; internal set; }
    public Hashtable customProperties { get; } = new Hashtable();

    /// <summary>Merged at once; the change is reported on the next frame.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (var pair in propertiesToSet.ToList()) customProperties[pair.Key] = pair.Value;
        PhotonNetwork.Later(() => { if (PhotonNetwork.room == this) PhotonNetwork.SendAll("OnPhotonCustomRoomPropertiesChanged", propertiesToSet); });
    }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    /// <summary>The owner's player ID; 0 for a view placed in the scene, which the master client owns.</summary>
    public int ownerId;
    public bool isMine => ownerId == 0 ? PhotonNetwork.isMasterClient : PhotonNetwork.local != null && PhotonNetwork.local.ID == ownerId;

    /// <summary>Runs, on this client and at once, every RPC method of that name on this view's object.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        foreach (var script in GetComponents(typeof(UnityEngine.MonoBehaviour)))
            for (var t = script.GetType(); t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && m.IsDefined(typeof(PunRPC)))
                        Host.Invoke(script, m, parameters);
    }
}

public static class PhotonViewExtensions
{
    public static PhotonView GetPhotonView(this GameObject go) => go.GetComponent<PhotonView>();
}

public static class PhotonNetwork
{
    static readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();
    static bool connected;
    internal static PhotonPlayer local;

    public static Room room { get; private set; }
    public static PhotonPlayer[] playerList => room == null ? new PhotonPlayer[0] : room.players.ToArray();
    /// <summary>The earliest player still in the room.</summary>
    public static bool isMasterClient => room != null && room.players[0] == local;

    internal static void Later(Action action) => Host.Network.Enqueue(action);
    internal static void SendAll(string message, object value = null)
    {
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) g.SendMessage(message, value);
    }

    public static void ConnectUsingSettings(string gameVersion)
    {
        connected = true;
        Later(() => { if (connected) SendAll("OnJoinedLobby"); });
    }

    public static void JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        Later(() =>
        {
            if (!connected) return;
            local = Enter(roomName, roomOptions.maxPlayers);
            room = local == null ? null : rooms[roomName];
            SendAll(local == null ? "OnPhotonJoinRoomFailed" : "OnJoinedRoom");
        });
    }

    static PhotonPlayer Enter(string roomName, int maxPlayers)
    {
        if (string.IsNullOrEmpty(roomName) || rooms.TryGetValue(roomName, out var r) && r.maxPlayers > 0 && r.players.Count >= r.maxPlayers)
        {
            Debug.Log("Error: joining room '" + roomName + "' failed: the name is empty or the room is full.");
            return null;
        }
        if (r == null) rooms[roomName] = r = new Room { name = roomName, maxPlayers = maxPlayers };
        var player = new PhotonPlayer { ID = ++r.lastId };
        r.players.Add(player);
        return player;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        if (room == null)
        {
            Debug.Log("Error: cannot instantiate '" + prefabName + "' outside a room.");
            return null;
        }
        return Spawn(local, prefabName, position, rotation);
    }

    public static void Destroy(GameObject targetGo)
    {
        if (targetGo.GetPhotonView().isMine) UnityEngine.Object.Destroy(targetGo);
    }

    public static void LeaveRoom()
    {
        if (room == null) return;
        room.players.Remove(local);
        if (room.players.Count == 0) rooms.Remove(room.name);
        room = null;
        local = null;
    }

    public static void LeaveLobby() { }

    public static void Disconnect()
    {
        LeaveRoom();
        connected = false;
    }

    /// <summary>Host side: forgets every room and this client's connection.</summary>
    public static void Reset()
    {
        rooms.Clear();
        room = null;
        local = null;
        connected = false;
    }

    /// <summary>Host side: another client's player joins the room; null when it is refused.</summary>
    public static PhotonPlayer JoinOther(string roomName)
    {
        var player = Enter(roomName, 0);
        if (player != null && room != null && room.name == roomName) Later(() => SendAll("OnPhotonPlayerConnected", player));
        return player;
    }

    /// <summary>Host side: a networked prefab instantiated by another client's player.</summary>
    public static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        var g = UnityEngine.Object.Instantiate(Host.Prefabs[prefabName], position, rotation);
        foreach (var view in g.GetComponentsInChildren<PhotonView>()) view.ownerId = owner.ID;
        return g;
    }
}
