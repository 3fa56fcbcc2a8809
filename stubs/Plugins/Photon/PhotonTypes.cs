// Stand-in for Photon PUN's small types (PhotonTargets, CloudRegionCode, PunRPC, PhotonStream, PhotonMessageInfo, TypedLobby, RoomOptions, NetworkingPeer).
using System;
using System.Collections.Generic;

/// <summary>
/// This stub lacks PUN's Others and OthersBuffered targets, and CloudRegionCode below keeps only eu
/// of PUN's many regions.
/// </summary>
public enum PhotonTargets { All, MasterClient, AllBuffered, AllViaServer, AllBufferedViaServer }

public enum CloudRegionCode { eu }

[AttributeUsage(AttributeTargets.Method, Inherited = true)]
public class PunRPC : Attribute
{
}

public class PhotonStream
{
    private readonly bool write;
    private readonly List<object> data;
    private int readIndex;

    public PhotonStream(bool write, object[] incomingData)
    {
        this.write = write;
        data = incomingData == null ? new List<object>() : new List<object>(incomingData);
    }

    public bool isWriting { get { return write; } }

    public void SendNext(object obj)
    {
        if (write) data.Add(obj);
    }

    public object ReceiveNext()
    {
        return write || readIndex >= data.Count ? null : data[readIndex++];
    }
}

public struct PhotonMessageInfo
{
    public PhotonPlayer sender;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RoomOptions
{
    public byte maxPlayers;
    public ExitGames.Client.Photon.Hashtable customRoomProperties;
    public string[] customRoomPropertiesForLobby = new string[0];
}

public class NetworkingPeer
{
    public bool OpJoinLobby(TypedLobby lobby)
    {
        return PhotonNetwork.JoinLobby();
    }
}
