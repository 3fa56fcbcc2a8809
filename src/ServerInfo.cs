/*
 * Holds one listed room's data and joins it through Photon when its entry is picked. CheckJoinRoom
 * either joins at once or, for a room with a password, records itself on the PhotonMultiplayer
 * singleton and opens the password menu, so a later JoinRoom call can compare the typed text.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ServerInfo : MonoBehaviour
{
    public ObscuredString Password = "";
    public Text NameServer;
    public Text playerNumber;
    public Text GameMode;
    public Text GameMap;
    public string name;
    public GameObject PasswordImage;
    public RoomInfo GameRoomInfo;
    public TimeDay TimeDay;

    public void CheckJoinRoom()
    {
        
        if (Password != "")
        {
            PhotonMultiplayer.Instance.serverInfo = this;
            PhotonMultiplayer.Instance.PasswordMenu.SetActive(true);
        }
        else
        {
            JoinRoom();
        }

    }
    public void JoinRoom()
    {
        RoomInfo room = GameRoomInfo;
        // Nothing happens while the room is full, and nothing happens when a typed password does
        // not match.
        if (room.playerCount != room.maxPlayers)
        {
            ObscuredPrefs.SetString("LoadMap", "");
            // C1 and C0 must hold int values, and they are copied before the join call is made.
            PhotonMultiplayer.Instance.m_GameMode = (int)room.customProperties["C1"];
            PhotonMultiplayer.Instance.m_GameMap = (int)room.customProperties["C0"];
            if (Password == "")
            {

                PhotonNetwork.JoinRoom(name);
            }
            else if (PhotonMultiplayer.Instance.PasswrodFieldJoin.text == Password)
            {
             
                PhotonNetwork.JoinRoom(name);
            }
        }
         
    }
    public void SetTimeDay(int time)
    {
    }
}

[System.Serializable]
public class TimeDay
{

    public Sprite Morning;
    public Sprite Day;
    public Sprite Evening;
    public Sprite Night;
}
