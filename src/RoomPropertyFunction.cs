/*
 * Static helpers that read and update the current Photon room's custom properties by literal key
 * strings. Each getter returns the stored int, or a fixed default when the key is missing. Each
 * Add or Remove reads through its getter, moves the value by one and writes back only that key
 * with SetCustomProperties. All of them dereference PhotonNetwork.room, so they must run while in
 * a room. Stored values must be boxed ints for the casts to succeed.
 */
using System.Collections;
using UnityEngine;

public class RoomPropertyFunction : MonoBehaviour
{
    public static int GetItemScore()
    {
        // The default is 0 when the key is missing, so the first AddItemScore stores 1 and a
        // RemoveItemScore with no key stores -1.
        int value = 0;
        if (PhotonNetwork.room.customProperties.ContainsKey("CurrentProps"))
        {
            value = (int)PhotonNetwork.room.customProperties["CurrentProps"];
            return value;
        }
        return value;
    }
    public static void AddItemScore()
    {
        // The new value is based on this client's copy of the room properties, that is, on the
        // value it last received.
        int value = GetItemScore()+1;
        ExitGames.Client.Photon.Hashtable table = new ExitGames.Client.Photon.Hashtable();
        table.Add("CurrentProps", value);
        PhotonNetwork.room.SetCustomProperties(table);
    }
    public static void RemoveItemScore()
    {
        int value = GetItemScore() - 1;
        ExitGames.Client.Photon.Hashtable table = new ExitGames.Client.Photon.Hashtable();
        table.Add("CurrentProps", value);
        PhotonNetwork.room.SetCustomProperties(table);
    }
    /// <summary>
    /// Reads the same C1 key as GetGameMode, with the same default of 1.
    /// </summary>
    public static int GetGameModer()
    {
        int value = 1;
        if (PhotonNetwork.room.customProperties.ContainsKey("C1"))
        {
            value = (int)PhotonNetwork.room.customProperties["C1"];
            return value;

        }
        return value;
    } 
    public static int GetGameMap()
    {
        int value = 1;
        if (PhotonNetwork.room.customProperties.ContainsKey("C0"))
        {
            value = (int)PhotonNetwork.room.customProperties["C0"];
            return value;

        }
        return value;
    }
    public static void AddMobCount()
    {
        // GetCountMobs returns 1 when the key is missing, so the first call stores 2, not 1.
        int value = GetCountMobs()+1;
        ExitGames.Client.Photon.Hashtable table = new ExitGames.Client.Photon.Hashtable();
        table.Add("CurrentMobs", value);
        PhotonNetwork.room.SetCustomProperties(table);
    }
    public static void RemoveMobCount()
    {
        // With no key stored yet, this writes 0.
        int value = GetCountMobs()-1;
        ExitGames.Client.Photon.Hashtable table = new ExitGames.Client.Photon.Hashtable();
        table.Add("CurrentMobs", value);
        PhotonNetwork.room.SetCustomProperties(table);
    }
    public static int GetCountMobs()
    {
        int value = 1;
        if (PhotonNetwork.room.customProperties.ContainsKey("CurrentMobs"))
        {
            value = (int)PhotonNetwork.room.customProperties["CurrentMobs"];
            return value;
        }
        return value;
    }
    public static void AddWaveCount()
    {
        // Counting starts from the default of 1, so the first call with no key stores 2.
        int value = GetCurrentWave() + 1;
        ExitGames.Client.Photon.Hashtable table = new ExitGames.Client.Photon.Hashtable();
        table.Add("CurrentWave", value);
        PhotonNetwork.room.SetCustomProperties(table);
    }
    public static void RemoveWaveCount()
    {
        int value = GetCurrentWave() - 1;
        ExitGames.Client.Photon.Hashtable table = new ExitGames.Client.Photon.Hashtable();
        table.Add("CurrentWave", value);
        PhotonNetwork.room.SetCustomProperties(table);
    }
    public static int GetCurrentWave()
    {
        int value = 1;
        if (PhotonNetwork.room.customProperties.ContainsKey("CurrentWave"))
        {
            value = (int)PhotonNetwork.room.customProperties["CurrentWave"];
            return value;
        }
        return value;
    }
    public static int GetGameTimeDay()
    {
        int value = 1;
        if (PhotonNetwork.room.customProperties.ContainsKey("TimeDay"))
        {
            value = (int)PhotonNetwork.room.customProperties["TimeDay"];
            return value;
        }
        return value;
    }
    public static int GetGameMode()
    {
        int value = 1;
        if (PhotonNetwork.room.customProperties.ContainsKey("C1"))
        {
            value = (int)PhotonNetwork.room.customProperties["C1"];
            return value;
        }
        return value;
    }
    public static int GetMaxProps()
    {
        // Unlike the mob and wave counters, this getter defaults to 0.
        int value = 0;
        if (PhotonNetwork.room.customProperties.ContainsKey("MaxProps"))
        {
            value = (int)PhotonNetwork.room.customProperties["MaxProps"];
            return value;
        }
        return value;
    }
}
