// Stand-in for the Photon cloud: the in-process server's rooms and the other players, with the host-facing members the example and tests use.
using System;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;

public static class PhotonServer
{
    internal static readonly List<Room> rooms = new List<Room>();
    internal static readonly List<GameObject> instantiated = new List<GameObject>();
    private static readonly Dictionary<int, int> lastViewIds = new Dictionary<int, int>();
    private static int generation;

    // Clears the server and the client: no rooms, disconnected, a fresh local player; pending callbacks are dropped.
    public static void Reset()
    {
        generation++;
        rooms.Clear();
        instantiated.Clear();
        lastViewIds.Clear();
        PhotonNetwork.ResetClient();
    }

    // A room of another player: playerCount players already in it (unnamed, IDs 1..playerCount).
    public static Room AddRoom(string name, int playerCount, int maxPlayers, Hashtable customProperties)
    {
        Room room = new Room(name, customProperties ?? new Hashtable(), maxPlayers);
        for (int i = 0; i < playerCount; i++)
            room.players.Add(new PhotonPlayer(false, ++room.lastActorId, string.Empty));
        room.master = room.players.Count > 0 ? room.players[0] : null;
        rooms.Add(room);
        return room;
    }

    // The custom properties PhotonMultiplayer.CreateRoom gives a room (mode "C1", map "C0", password, ...).
    public static Hashtable RoomProperties(int mode, int map, string password = "", int maxProps = 250, int timeDay = 1)
    {
        Hashtable properties = new Hashtable();
        properties.Add("MaxProps", maxProps);
        if (mode == 4)
        {
            properties.Add("CurrentMobs", mode);
            properties.Add("CurrentWave", mode);
        }
        properties.Add("C1", mode);
        properties.Add("C0", map);
        properties.Add("Password", password ?? string.Empty);
        properties.Add("CurrentProps", 0);
        properties.Add("FriendlyFire", true);
        properties.Add("Buildin", true);
        properties.Add("TimeDay", timeDay);
        return properties;
    }

    // Another player enters the local player's room; OnPhotonPlayerConnected follows on the next frame. Null when not in a room or the room is full.
    public static PhotonPlayer PlayerJoin(string name)
    {
        Room room = PhotonNetwork.room;
        if (room == null || room.IsFull) return null;
        PhotonPlayer other = new PhotonPlayer(false, ++room.lastActorId, name);
        room.players.Add(other);
        Later(() => Host.Broadcast("OnPhotonPlayerConnected", other));
        return other;
    }

    // Another player of that name leaves the local player's room; OnPhotonPlayerDisconnected (and OnMasterClientSwitched if it was master) follow.
    public static bool PlayerLeave(string name)
    {
        Room room = PhotonNetwork.room;
        PhotonPlayer other = room == null ? null : room.players.Find(p => !p.isLocal && p.NickName == name);
        if (other == null) return false;
        room.players.Remove(other);
        bool wasMaster = room.master == other;
        if (wasMaster) room.master = room.players.Count > 0 ? room.players[0] : null;
        Later(() =>
        {
            Host.Broadcast("OnPhotonPlayerDisconnected", other);
            if (wasMaster && room.master != null && PhotonNetwork.room == room) Host.Broadcast("OnMasterClientSwitched", room.master);
        });
        return true;
    }

    internal static void Later(Action action, UnityEngine.Object owner = null)
    {
        int scheduledIn = generation;
        Host.Schedule(0f, () => { if (scheduledIn == generation) action(); }, owner);
    }

    internal static Room FindRoom(string name)
    {
        return rooms.Find(r => r.name == name);
    }

    internal static void SwitchMaster(Room room, PhotonPlayer newMaster)
    {
        if (room.master == newMaster) return;
        room.master = newMaster;
        if (PhotonNetwork.room == room) Host.Broadcast("OnMasterClientSwitched", newMaster);
    }

    // Loads the Resources prefab and clones it; every PhotonView of the clone gets a new view id, the owner (null for a scene object) and the data before Awake.
    internal static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, PhotonPlayer owner, object[] data)
    {
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder.");
            return null;
        }
        if (prefab.GetComponent<PhotonView>() == null)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Prefab must have a PhotonView component.");
            return null;
        }
        int actor = owner == null ? 0 : Math.Max(owner.ID, 0);
        GameObject clone = Host.Instantiate(prefab, position, rotation, go =>
        {
            foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>(true))
            {
                view.viewID = AllocateViewId(actor);
                view.owner = owner;
                view.instantiationData = data;
            }
        }) as GameObject;
        instantiated.Add(clone);
        return clone;
    }

    private static int AllocateViewId(int actor)
    {
        int last;
        lastViewIds.TryGetValue(actor, out last);
        lastViewIds[actor] = last + 1;
        return actor * 1000 + last + 1;
    }

    internal static void DestroyInstantiated()
    {
        foreach (GameObject go in instantiated)
            if (go != null) UnityEngine.Object.Destroy(go);
        instantiated.Clear();
    }
}
