/*
 * Runs the play scene. It reads from saved preferences whether the game is single player, and
 * connects to Photon to join or create a room when it is not already in one. After a short delay
 * it spawns the local player, either as a networked object or as a local instance. The spawned
 * player's PlayerSetup is cached, and SpawnObject uses it to route spawn requests and ChatMessage
 * uses it to show chat lines. A tag-based list of player objects is rebuilt after spawning and
 * whenever a Photon player joins or leaves, and a coroutine adds coins to saved preferences every
 * minute.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ExitGames.Client.Photon;
using System;
using UnityEngine.UI;

public class Manager : Photon.MonoBehaviour
{
    [HideInInspector]
    public bool m_tab;
    public Material[] m_PlayerMaterial;
    public string name;
    public CanvasWorld m_CanvasWorld;
    /// <summary>
    /// Assigned in Awake, so other components can reach this manager from their Start onward.
    /// </summary>
    public static Manager Instance
    {
        get;
        private set;
    }

    public float oldturnSpeed;

    public InputField _inputField;

    public PlayerSetup s_PlayerSetup;
    private GravygunFunctions s_GravygunFunctions;
    public GameObject PlayerCanvas;
    public bool single;
    public List<GameObject> connectedPlayers;
    public GameObject[] SpawnPositionDM;
    public SaveAndLoad s_SaveAndLoad;
    private GameObject m_Player;
    private SpawnMobManager s_SpawnMobManager;
    public Color m_PlayerColor;
    /// <summary>
    /// Read from room properties in PlayerSpawn when not single; SpawnPlayer uses 1, 2 or 3 to
    /// choose the spawn point and what follows the spawn.
    /// </summary>
    public int m_GameMode;
    public int m_GameMap;
    public GameObject[] m_Door;
    public GameObject[] m_DoorNewTransform;
    public GameObject[] m_MyVechiles = new GameObject[2];
    public int GameTimeDay = 1;
    void Awake()
    {
        s_SpawnMobManager = GetComponent<SpawnMobManager>();
        // When the key is missing, single keeps its inspector value; a stored 1 means single
        // player and any other stored value means multiplayer.
        if (PlayerPrefs.HasKey("SingleOrMulty"))
        {
            if (PlayerPrefs.GetInt("SingleOrMulty") == 1) single = true;
            else single = false;

        }
        Instance = this;
        // Marks Car1, Car2 and Car3 as 1 on every scene load.
        for (int i = 1; i <= 3; i++)
        {
            PlayerPrefs.SetInt("Car" + i, 1);
        }
    }
    void Start()
    {

        if (!single)
        {
            // Already inside an online room, so spawn right away; otherwise connect first, and
            // OnJoinedLobby then joins the room.
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                StartCoroutine(PlayerSpawn());
            }
            else
            {
                PhotonNetwork.autoJoinLobby = true;
                PhotonNetwork.ConnectUsingSettings("1.0");
            }
        }
        else
        {
            StartCoroutine(PlayerSpawn());
        }
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        StartCoroutine(MoneyTimeGive());
    }

    private void OnJoinedLobby()
    {
        RoomOptions myroomoptions = new RoomOptions();
        myroomoptions.maxPlayers = 8; // You can set the maximum number of players that could connect
        myroomoptions.customRoomProperties = new ExitGames.Client.Photon.Hashtable();
        // Room properties start with a prop limit of 250 and a current prop count of 0.
        myroomoptions.customRoomProperties.Add("MaxProps", 250);
        myroomoptions.customRoomProperties.Add("CurrentProps", 0);
        PhotonNetwork.JoinOrCreateRoom("Kresh", myroomoptions, TypedLobby.Default);
    }
    private void Update()
    {
       

    }
    private void OnJoinedRoom()
    {
        // A stored name wins; if none is stored and the field is still empty, a random name such
        // as Player417 is made, from a number between 1 and 999.
        if (PlayerPrefs.HasKey("NamePlayer"))
        {
            _inputField.text = PlayerPrefs.GetString("NamePlayer");
            PhotonNetwork.playerName = PlayerPrefs.GetString("NamePlayer");
        }

        if (_inputField.text == string.Empty)
        {
            int rname = UnityEngine.Random.Range(1, 1000);
            _inputField.text = "Player" + rname;
            PhotonNetwork.playerName = "Player" + rname;
        }
        m_CanvasWorld.PlayerListCanvas.SetActive(true);
    }

    /// <summary>
    /// Routes a spawn request by the prefix of its name: Props goes to ManagerSpawnObject, Npcs to
    /// ManagerSpawnNPCS, and Car, Heli, Bike or Tank to ManagerSpawnVechiles. The checks read
    /// characters by index, so callers pass names that begin with one of these prefixes. The first
    /// letters differ, so a name matches at most one branch.
    /// </summary>
    public void SpawnObject(string nameObject)
    {
        if(PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            // Online, nothing is spawned while the local player is dead; offline there is no such
            // check.
            if(!s_PlayerSetup.s_PlayerHealth.m_Dead)
            {
                if (nameObject[0] == 'P' && nameObject[1] == 'r' && nameObject[2] == 'o' && nameObject[3] == 'p' && nameObject[4] == 's')
                {
                    s_PlayerSetup.ManagerSpawnObject(nameObject);
                }
                if (nameObject[0] == 'C' && nameObject[1] == 'a' && nameObject[2] == 'r')
                {
                    s_PlayerSetup.ManagerSpawnVechiles(nameObject);
                }
                if (nameObject[0] == 'N' && nameObject[1] == 'p' && nameObject[2] == 'c' && nameObject[3] == 's')
                {
                    s_PlayerSetup.ManagerSpawnNPCS(nameObject);
                }
                if (nameObject[0] == 'H' && nameObject[1] == 'e' && nameObject[2] == 'l' && nameObject[3] == 'i')
                {
                    s_PlayerSetup.ManagerSpawnVechiles(nameObject);
                }
                if (nameObject[0] == 'B' && nameObject[1] == 'i' && nameObject[2] == 'k' && nameObject[3] == 'e')
                {
                    s_PlayerSetup.ManagerSpawnVechiles(nameObject);
                }
                if (nameObject[0] == 'T' && nameObject[1] == 'a' && nameObject[2] == 'n' && nameObject[3] == 'k')
                {
                    s_PlayerSetup.ManagerSpawnVechiles(nameObject);
                }
            }
        }
        else
        {
            if (nameObject[0] == 'P' && nameObject[1] == 'r' && nameObject[2] == 'o' && nameObject[3] == 'p' && nameObject[4] == 's')
            {
                s_PlayerSetup.ManagerSpawnObject(nameObject);
            }
            if (nameObject[0] == 'C' && nameObject[1] == 'a' && nameObject[2] == 'r')
            {
                s_PlayerSetup.ManagerSpawnVechiles(nameObject);
            }
            if (nameObject[0] == 'N' && nameObject[1] == 'p' && nameObject[2] == 'c' && nameObject[3] == 's')
            {
                s_PlayerSetup.ManagerSpawnNPCS(nameObject);
            }
            if (nameObject[0] == 'H' && nameObject[1] == 'e' && nameObject[2] == 'l' && nameObject[3] == 'i')
            {
                s_PlayerSetup.ManagerSpawnVechiles(nameObject);
            }
            if (nameObject[0] == 'B' && nameObject[1] == 'i' && nameObject[2] == 'k' && nameObject[3] == 'e')
            {
                s_PlayerSetup.ManagerSpawnVechiles(nameObject);
            }
            if (nameObject[0] == 'T' && nameObject[1] == 'a' && nameObject[2] == 'n' && nameObject[3] == 'k')
            {
                s_PlayerSetup.ManagerSpawnVechiles(nameObject);
            }
        }
    }
    IEnumerator PlayerSpawn()
    {
        // The two second wait comes before the room properties are read and before the player is
        // spawned.
        yield return new WaitForSeconds(2);
        if (!single)
        {
            m_GameMode = RoomPropertyFunction.GetGameModer();
            m_GameMap = RoomPropertyFunction.GetGameMap();
        }
        // The doors move to their alternate transforms in the single player s_SandCastle scene, or
        // online in game mode 1 on map 2. m_Door and m_DoorNewTransform are paired by index, so
        // the second array must be at least as long as the first.
        if (single && Application.loadedLevelName == "s_SandCastle")
        {
            for (int i = 0; i < m_Door.Length; i++)
            {
                m_Door[i].transform.rotation = m_DoorNewTransform[i].transform.rotation;
                m_Door[i].transform.position = m_DoorNewTransform[i].transform.position;
            }
        }
        if (m_GameMode == 1 && m_GameMap == 2)
        {
            for (int i = 0; i < m_Door.Length; i++)
            {
                m_Door[i].transform.rotation = m_DoorNewTransform[i].transform.rotation;
                m_Door[i].transform.position = m_DoorNewTransform[i].transform.position;
            }
        }
        SpawnPlayer("Player");
    }
    /// <summary>
    /// Reads the selected character and the ADMIN flag from ObscuredPrefs and passes them as
    /// instantiation data, so every client receives them with the networked player. Offline, the
    /// Player prefab is loaded from Resources and placed with GetRandomPlayerPosition.
    /// </summary>
    public void SpawnPlayer(string NameObject)
    {
        int CurrentPlayerSelect = 0;
        bool ADMIN = false;
        bool YOUTUBE = false;

        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("ADMIN1") && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("ADMIN1") == 1)
        {
            ADMIN = true;
        }

        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("YOUTUBE1") && CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("YOUTUBE1") == 1)
        {
            YOUTUBE = true;
        }
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.HasKey("CurrentPlayer"))
        {
            CurrentPlayerSelect = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CurrentPlayer");
        }

        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            // Mode 1 spawns near the origin, mode 2 spawns at a deathmatch point, and mode 3
            // spawns near the origin and starts the mob spawner on the master client only. The
            // player list is refreshed 2 seconds later in mode 1 and 5 seconds later in mode 3.
            switch (m_GameMode)
            {
                case 1:
                    m_Player = PhotonNetwork.Instantiate(NameObject, GetRandomPlayerPosition(), Quaternion.identity, 0, new object[] { CurrentPlayerSelect ,ADMIN});
                    Invoke("UpdatePlayers", 2);
                    break;
                case 2:
                    m_Player = PhotonNetwork.Instantiate(NameObject, GetRandomPlayerPositionDM(), Quaternion.identity, 0, new object[] { CurrentPlayerSelect, ADMIN });
                    break;
                case 3:
                    m_Player = PhotonNetwork.Instantiate(NameObject, GetRandomPlayerPosition(), Quaternion.identity, 0, new object[] { CurrentPlayerSelect, ADMIN });
                    Invoke("UpdatePlayers", 5);
                    if (PhotonNetwork.isMasterClient)
                    {
                        s_SpawnMobManager.enabled = true;
                        s_SpawnMobManager.StartCoroutine("SpawnMonster");
                    }
                    break;

            }
        }
        else
        {
            //offline
            m_Player = Instantiate(Resources.Load<GameObject>("Player"), GetRandomPlayerPosition(), Quaternion.identity);
            Invoke("UpdatePlayers", 2);
        }
        // This cached PlayerSetup is what SpawnObject and ChatMessage depend on.
        s_PlayerSetup = m_Player.GetComponent<PlayerSetup>();
        m_CanvasWorld.StartCanvas.SetActive(false);
        Destroy(m_CanvasWorld.Canvas);
    }

    /// <summary>
    /// Rebuilds the list from scratch from every object tagged Player, so destroyed players drop
    /// out and new ones are picked up.
    /// </summary>
    public void UpdatePlayers()
    {
        connectedPlayers.Clear();
        var players = GameObject.FindGameObjectsWithTag("Player");
  
        foreach (GameObject player in players)
        {
            connectedPlayers.Add(player.gameObject);
        }
    }
    public Vector3 GetRandomPlayerPosition()
    {
        // X and Z each get a size between 2.5 and 4 and a random sign, because the integer
        // Range(0, 2) yields 0 or 1. For example, 3.1 with a sign of -1 and 2.7 with a sign of 1
        // gives (-3.1, 2, 2.7).
        Vector3 position = new Vector3(UnityEngine.Random.Range(2.5f, 4) * (UnityEngine.Random.Range(0,2) == 1 ? -1 : 1), 2, UnityEngine.Random.Range(2.5f, 4) * (UnityEngine.Random.Range(0, 2) == 1 ? -1 : 1));
        return position;
    }

    public Vector3 GetRandomPlayerPositionDM()
    {
        // The integer Range excludes its upper bound, so the index stays inside the array.
        int spawnIndex = UnityEngine.Random.Range(0, SpawnPositionDM.Length);
        Vector3 position = SpawnPositionDM[spawnIndex].transform.position;
        return position;
    }

    public void EnterName()
    {
        PhotonNetwork.playerName = _inputField.text;
        // Saving the name lets OnJoinedRoom restore it on the next join.
        PlayerPrefs.SetString("NamePlayer", _inputField.text);
    }
    public void ChatMessage(string playerName, string textM)
    {
        // Empty text is ignored, and so is any message that arrives before the local player has
        // spawned.
        if(textM == string.Empty)
        {
            return;
        }
        if(s_PlayerSetup != null)
        {
            s_PlayerSetup.s_PlayerOther.CheckMessage();
            GameObject SpawnText = Instantiate(s_PlayerSetup.s_PlayerOther.m_SpawnTextMessage, s_PlayerSetup.s_PlayerOther.SpawnPosition.transform.position, Quaternion.identity);
            SpawnText.transform.SetParent(s_PlayerSetup.s_PlayerOther.SpawnPosition.transform);
            SpawnText.transform.localPosition = new Vector3(1, 1,1);
            SpawnText.transform.localScale = new Vector3(1, 1, 1);
            // The sender's name is wrapped in a rich-text color tag built from m_PlayerColor; red
            // gives "<color=#FF0000>Name</color>  : text".
            SpawnText.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(m_PlayerColor) + ">" + playerName + "</color>  : " +  textM;
            s_PlayerSetup.s_PlayerOther.AllMessageInChat.Add(SpawnText);
        }
    }
    private void OnDisconnectedFromPhoton()
    {
        Application.LoadLevel(1);
    }

    IEnumerator MoneyTimeGive()
    {
        while(true)
        {
            // Every 60 seconds 50 coins are added, so a saved 120 becomes 170; if nothing is saved
            // yet, the value starts at 50.
            yield return new WaitForSeconds(60);
            if(PlayerPrefs.HasKey("Coins"))
            {
                int Coins = PlayerPrefs.GetInt("Coins");
                PlayerPrefs.SetInt("Coins", Coins + 50);
            }
            else
            {
                PlayerPrefs.SetInt("Coins", 50);
            }
        }
        
    }
    private void OnMasterClientSwitched()
    {
        // When the master client changes in mode 3, the new master resumes mob spawning with the
        // mob count and wave stored in the room properties.
        if (m_GameMode == 3 && PhotonNetwork.isMasterClient)
        {
            s_SpawnMobManager.enabled = true;
            s_SpawnMobManager.monserCount = RoomPropertyFunction.GetCountMobs();
            s_SpawnMobManager.WaveCurrent = RoomPropertyFunction.GetCurrentWave();
            s_SpawnMobManager.StartCoroutine("SpawnMonster");
            Debug.Log("Swith");
        }
      
    }
    private void OnPhotonPlayerConnected()
    {
        StartCoroutine("OnPlayerConnectedOrDisconnected");
    }
    private void OnPhotonPlayerDisconnected()
    {
        StartCoroutine("OnPlayerConnectedOrDisconnected");
    }

    /// <summary>
    /// Waits 3 seconds before rescanning, giving a joining player's object time to appear and a
    /// leaving player's object time to be removed.
    /// </summary>
    IEnumerator OnPlayerConnectedOrDisconnected()
    {
        yield return new WaitForSeconds(3);
        UpdatePlayers();
    }

}
