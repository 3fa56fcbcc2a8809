// Stand-in for Photon PUN's PhotonNetwork: this process's one client of the in-process stand-in server (PhotonServer); callbacks arrive afterwards through Host.Schedule(0f), as from the network.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using ExitGames.Client.Photon;

public static class PhotonNetwork
{
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();

    private static bool isConnected;
    private static bool connecting;
    private static bool joining;

    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(true, -1, string.Empty);
    public static bool offlineMode { get; set; }
    public static bool autoJoinLobby { get; set; } = true;
    public static Room room { get; private set; }
    public static bool insideLobby { get; private set; }

    public static string playerName
    {
        get { return player.NickName; }
        set { player.NickName = value; }
    }

    public static bool connected { get { return isConnected || offlineMode; } }
    public static bool inRoom { get { return room != null; } }
    public static PhotonPlayer masterClient { get { return offlineMode ? player : room == null ? null : room.master; } }
    public static bool isMasterClient { get { return offlineMode || (room != null && room.master == player); } }

    public static PhotonPlayer[] playerList
    {
        get { return room == null ? new PhotonPlayer[] { player } : room.players.ToArray(); }
    }

    // Everyone on the server: the players of its rooms, plus this client while it is outside a room.
    public static int countOfPlayers
    {
        get
        {
            if (!isConnected) return 0;
            int count = room == null ? 1 : 0;
            foreach (Room r in PhotonServer.rooms) count += r.playerCount;
            return count;
        }
    }

    /// <summary>
    /// The gameVersion is ignored in this stub, unlike PUN, which keeps clients of different game
    /// versions apart.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        return Connect();
    }

    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion)
    {
        return Connect();
    }

    private static bool Connect()
    {
        if (isConnected || connecting)
        {
            Debug.LogWarning("Connect failed: the client is already connected or connecting.");
            return false;
        }
        connecting = true;
        PhotonServer.Later(() =>
        {
            if (!connecting) return;
            connecting = false;
            isConnected = true;
            ArriveOnMaster();
        });
        return true;
    }

    // On the master server the client reports OnConnectedToMaster, then joins the default lobby when autoJoinLobby is set.
    private static void ArriveOnMaster()
    {
        Host.Broadcast("OnConnectedToMaster");
        if (autoJoinLobby)
        {
            insideLobby = true;
            Host.Broadcast("OnJoinedLobby");
        }
    }

    public static bool JoinLobby()
    {
        if (!isConnected || room != null || joining) return false;
        PhotonServer.Later(() =>
        {
            if (!isConnected || room != null) return;
            insideLobby = true;
            Host.Broadcast("OnJoinedLobby");
        });
        return true;
    }

    public static RoomInfo[] GetRoomList()
    {
        List<RoomInfo> list = new List<RoomInfo>();
        if (!insideLobby) return list.ToArray();
        foreach (Room r in PhotonServer.rooms)
            list.Add(r.Listing());
        return list.ToArray();
    }

    /// <summary>
    /// The typedLobby argument is ignored here, unlike PUN, which lists the new room in that lobby.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!CanEnterRoom("CreateRoom")) return false;
        PhotonServer.Later(() => ServeCreate(roomName, roomOptions));
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!CanEnterRoom("JoinRoom")) return false;
        PhotonServer.Later(() => ServeJoin(roomName, null, false));
        return true;
    }

    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!CanEnterRoom("JoinOrCreateRoom")) return false;
        PhotonServer.Later(() => ServeJoin(roomName, roomOptions, true));
        return true;
    }

    private static bool CanEnterRoom(string operation)
    {
        if (connected && room == null && !joining)
        {
            joining = true;
            return true;
        }
        Debug.LogError(operation + " failed: the client is not connected, or is already in or entering a room.");
        return false;
    }

    private static void ServeJoin(string roomName, RoomOptions roomOptions, bool mayCreate)
    {
        joining = false;
        if (!connected || room != null) return;
        Room r = PhotonServer.FindRoom(roomName);
        if (r == null && mayCreate) ServeCreate(roomName, roomOptions);
        else if (r == null) Fail("OnPhotonJoinRoomFailed", 32758, "Game does not exist");
        else if (r.IsFull) Fail("OnPhotonJoinRoomFailed", 32765, "Game full");
        else Enter(r, false);
    }

    private static void ServeCreate(string roomName, RoomOptions roomOptions)
    {
        joining = false;
        if (!connected || room != null) return;
        if (string.IsNullOrEmpty(roomName)) roomName = Guid.NewGuid().ToString();
        if (PhotonServer.FindRoom(roomName) != null)
        {
            Fail("OnPhotonCreateRoomFailed", 32766, "A game with the specified id already exist.");
            return;
        }
        Hashtable properties = new Hashtable();
        if (roomOptions != null && roomOptions.customRoomProperties != null)
            foreach (KeyValuePair<object, object> pair in roomOptions.customRoomProperties) properties[pair.Key] = pair.Value;
        Room r = new Room(roomName, properties, roomOptions == null ? 0 : roomOptions.maxPlayers);
        if (!offlineMode) PhotonServer.rooms.Add(r);
        Enter(r, true);
    }

    private static void Fail(string callback, short code, string message)
    {
        Host.Broadcast(callback, (object)new object[] { code, message });
    }

    // The local player enters; it is the master of a room it creates (or finds empty).
    private static void Enter(Room r, bool created)
    {
        insideLobby = false;
        player.ID = ++r.lastActorId;
        r.players.Add(player);
        if (r.master == null) r.master = player;
        room = r;
        if (created) Host.Broadcast("OnCreatedRoom");
        Host.Broadcast("OnJoinedRoom");
    }

    // Takes the local player out of its room (the master passes on, an empty room closes) and destroys what it network-instantiated.
    private static void LeftRoomCleanup()
    {
        Room r = room;
        room = null;
        r.players.Remove(player);
        if (r.master == player) r.master = r.players.Count > 0 ? r.players[0] : null;
        if (r.players.Count == 0) PhotonServer.rooms.Remove(r);
        player.ID = -1;
        PhotonServer.DestroyInstantiated();
    }

    public static void Disconnect()
    {
        if (!connected && !connecting) return;
        PhotonServer.Later(() =>
        {
            if (room != null) LeftRoomCleanup();
            insideLobby = false;
            isConnected = false;
            connecting = false;
            joining = false;
            offlineMode = false;
            Host.Broadcast("OnDisconnectedFromPhoton");
        });
    }

    public static bool SetMasterClient(PhotonPlayer masterClientPlayer)
    {
        Room r = room;
        if (r == null || !isMasterClient || masterClientPlayer == null || !r.players.Contains(masterClientPlayer)) return false;
        PhotonServer.Later(() =>
        {
            if (room == r && r.players.Contains(masterClientPlayer)) PhotonServer.SwitchMaster(r, masterClientPlayer);
        });
        return true;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        return Instantiate(prefabName, position, rotation, group, null);
    }

    /// <summary>
    /// The group argument is ignored in this stub, while PUN uses it as the interest group for the
    /// object's network updates.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        if (room == null && !offlineMode)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room.");
            return null;
        }
        return PhotonServer.Spawn(prefabName, position, rotation, player, data);
    }

    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        if (room == null && !offlineMode)
        {
            Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client should be in a room.");
            return null;
        }
        if (!isMasterClient)
        {
            Debug.LogError("Failed to InstantiateSceneObject prefab: " + prefabName + ". Client is not the MasterClient in this room.");
            return null;
        }
        return PhotonServer.Spawn(prefabName, position, rotation, null, data);
    }

    // In a room only the owner (or the master, for scene objects) may network-destroy; the object goes at the end of the frame.
    public static void Destroy(GameObject targetGo)
    {
        if (targetGo == null) return;
        PhotonView view = targetGo.GetComponent<PhotonView>();
        if (room != null && view != null && !view.isMine)
        {
            Debug.LogError("Failed to network-destroy " + targetGo.name + ": the client is neither its owner nor the master client.");
            return;
        }
        PhotonServer.instantiated.Remove(targetGo);
        UnityEngine.Object.Destroy(targetGo);
    }

    /// <summary>
    /// This stub only loads the scene locally. PUN also pauses the message queue during the load,
    /// and with automaticallySyncScene set it makes the other clients load the same level.
    /// </summary>
    public static void LoadLevel(string levelName)
    {
        SceneManager.LoadScene(levelName);
    }

    internal static void ResetClient()
    {
        player = new PhotonPlayer(true, -1, string.Empty);
        offlineMode = false;
        autoJoinLobby = true;
        room = null;
        insideLobby = false;
        isConnected = false;
        connecting = false;
        joining = false;
    }
}
