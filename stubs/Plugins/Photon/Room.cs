// Stand-in for Photon PUN's RoomInfo and Room: a room of the in-process stand-in server.
using System.Collections.Generic;
using ExitGames.Client.Photon;

public class RoomInfo
{
    protected readonly string roomName;
    protected readonly Hashtable properties;
    protected readonly int maxPlayerCount;
    private readonly int listedPlayerCount;

    internal RoomInfo(string name, Hashtable customProperties, int playerCount, int maxPlayers)
    {
        roomName = name;
        properties = customProperties ?? new Hashtable();
        listedPlayerCount = playerCount;
        maxPlayerCount = maxPlayers;
    }

    public string name { get { return roomName; } }
    public Hashtable customProperties { get { return properties; } }
    public virtual int playerCount { get { return listedPlayerCount; } }
    public int maxPlayers { get { return maxPlayerCount; } }
}

public class Room : RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal PhotonPlayer master;
    internal int lastActorId;

    internal Room(string name, Hashtable customProperties, int maxPlayers)
        : base(name, customProperties, 0, maxPlayers)
    {
    }

    public override int playerCount { get { return players.Count; } }

    internal bool IsFull { get { return maxPlayerCount > 0 && players.Count >= maxPlayerCount; } }

    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        if (propertiesToSet == null) return;
        foreach (KeyValuePair<object, object> pair in propertiesToSet)
        {
            if (pair.Value == null) properties.Remove(pair.Key);
            else properties[pair.Key] = pair.Value;
        }
    }

    internal RoomInfo Listing()
    {
        Hashtable copy = new Hashtable();
        foreach (KeyValuePair<object, object> pair in properties) copy[pair.Key] = pair.Value;
        return new RoomInfo(roomName, copy, players.Count, maxPlayerCount);
    }
}
