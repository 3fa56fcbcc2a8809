/*
 * Sets up a play session and places the local player in it, either alone or in a shared networked
 * room. Awake registers the static instance, reads the single-player flag and applies gravity.
 * Start then spawns at once when already in a room, spawns after a short wait in single play, or
 * connects so the lobby and room callbacks can create or join a room and name the player. Spawning
 * reads mode, map and day from room properties or saved values, creates the player, deactivates
 * city vehicles and, in mode 3, starts mob waves on the master client. Network callbacks refresh
 * the connected player list, handle kick and chat RPCs, and return to scene 1 on disconnect.
 */
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GameManager : Photon.MonoBehaviour
{
    //the GameManager we can access this script on any object
    public static GameManager Instance { get; private set; }

    [HideInInspector] public PlayerSetup PlayerSetup;
    public Material[] m_PlayerMaterial;
    public bool single;
    [HideInInspector] public SaveAndLoad s_SaveAndLoad;
    public int currentPlayerskin;
    public GameObject[] RPVechiles;
    public Transform[] SpawnPosition;
    public GameObject[] MyVechiles = new GameObject[2];
    public GameObject[] MyTurrets = new GameObject[2];
    public int GameMode;
    public int GameMap;
    public int GameTimeDay = 1;
    public GameObject PlayerCanvas;
    public ManagerTime ManageTime;
    public SpawnMobManager s_SpawnMobManager;
    public float gravity = -9.81f;

    //This one for test scene
    public int GameModeTest = 1;

    public List<GameObject> connectedPlayers;

    private void Awake()
    {
        //this instance on a local so that we can access it easily 
        Instance = this;

        //this will help with saving/loading the game 
        s_SaveAndLoad = GetComponent<SaveAndLoad>();

        // Replaces the two-slot arrays from the field initializers and the inspector with three
        // empty slots each.
        MyVechiles = new GameObject[3];
        MyTurrets = new GameObject[3];

        if (SavesAllFunctions.Instance != null)
        {
            // Without that saves object, single keeps its inspector value.
            single = SavesAllFunctions.Local;
        }


        // Applies the serialized gravity value to the whole physics scene, so every rigidbody
        // falls along world Y at that rate.
        Physics.gravity = new Vector3(0, gravity, 0);
    }


    // Start is called before the first frame update
    private void Start()
    {
        if (!single)
        {
            // When already inside a live room, the player spawns immediately. Otherwise the client
            // connects, and OnJoinedLobby then creates or joins the room.
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                SpawnPlayer();
                GameTimeDay = RoomPropertyFunction.GetGameTimeDay();
            }
            else
            {
                PhotonNetwork.autoJoinLobby = true;
                PhotonNetwork.ConnectUsingSettings("1.0.0.3");
            }
        }
        else
        {
            // Single play shows the player canvas and waits half a second before spawning.
            StartCoroutine("StartSpawnPlayer");
        }


        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        if (ObscuredPrefs.HasKey("QualitySetting"))
        {
            QualitySettings.SetQualityLevel(ObscuredPrefs.GetInt("QualitySetting"));
        }

        // A non-empty LoadMap entry is loaded once and then cleared, so the next scene start does
        // not load it again.
        if (ObscuredPrefs.HasKey("LoadMap") && ObscuredPrefs.GetString("LoadMap") != string.Empty)
        {
            s_SaveAndLoad.Load(ObscuredPrefs.GetString("LoadMap"));
            ObscuredPrefs.SetString("LoadMap", string.Empty);
        }
    }

    private IEnumerator StartSpawnPlayer()
    {
        PlayerCanvas.SetActive(true);
        yield return new WaitForSeconds(.5f);
        SpawnPlayer();
    }

    private void OnJoinedLobby()
    {
        RoomOptions roomOptions = new RoomOptions();
        // The test room holds two players. Its properties put GameModeTest under C1, turn friendly
        // fire and building on, and cap props at 250.
        roomOptions.maxPlayers = 2;


        roomOptions.customRoomProperties = new ExitGames.Client.Photon.Hashtable();
        roomOptions.customRoomProperties.Add("CurrentProps", 0);
        roomOptions.customRoomProperties.Add("C1", GameModeTest);
        roomOptions.customRoomProperties.Add("FriendlyFire", true);
        roomOptions.customRoomProperties.Add("Buildin", true);
        roomOptions.customRoomProperties.Add("MaxProps", 250);


        PhotonNetwork.JoinOrCreateRoom("ROOOMNAME", roomOptions, TypedLobby.Default);
    }


    public void SpawnPlayer()
    {
        if (!single)
        {
            GameMode = RoomPropertyFunction.GetGameMode();
            GameMap = RoomPropertyFunction.GetGameMap();
            GameTimeDay = RoomPropertyFunction.GetGameTimeDay();
        }
        else
        {
            //RP mode
            GameMode = 1;
            // Single play always uses mode 1 together with the saved day value.
            GameTimeDay = SavesAllFunctions.TimeDay;
        }
        ManageTime.SetTimeDay(GameTimeDay);


        // The skin defaults to 0 when no CurrentPlayer entry is saved. The admin and Youtube flags
        // are set only when their saved value is exactly 1.
        currentPlayerskin = 0;
        bool Admin = false;
        bool Youtube = false;
        if (ObscuredPrefs.HasKey("ADMIN1") && ObscuredPrefs.GetInt("ADMIN1") == 1)
        {
            Admin = true;
        }

        if (ObscuredPrefs.HasKey("YOUTUBE1") && ObscuredPrefs.GetInt("YOUTUBE1") == 1)
        {
            Youtube = true;
        }

        if (ObscuredPrefs.HasKey("CurrentPlayer"))
        {
            currentPlayerskin = ObscuredPrefs.GetInt("CurrentPlayer");
        }

        GameObject obj = null;

        //Camera main destroy gameobject
        Destroy(Camera.main.gameObject);


        // Networked spawns pass the skin, admin and Youtube flags as instantiation data, so other
        // clients receive them with the player object. Offline spawns load the same prefab locally
        // without that data.
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            obj = PhotonNetwork.Instantiate(
                "PlayerFirst", GetRandomPlayerPosition(),
                Quaternion.identity, 0,
                new object[] {currentPlayerskin, Admin, Youtube});

            PlayerCanvas.SetActive(true);
        }
        else
        {
            obj = Instantiate(
                Resources.Load<GameObject>("PlayerFirst"), GetRandomPlayerPosition(), Quaternion.identity);
        }

        // Mode 5 leaves the city vehicles active; every other mode deactivates them.
        if (GameMode != 5)
        {
            SpawnCityVechiels();
        }


        // Mob waves run only in mode 3 multiplayer. The player list is first refreshed after 5
        // seconds, and the current master starts spawning right away.
        if (GameMode == 3)
        {
            if (!single)
            {
                s_SpawnMobManager.enabled = true;
                Invoke("UpdatePlayers", 5);

                if (PhotonNetwork.isMasterClient)
                {
                    OnMasterClientSwitched();
                }
            }
        }
    }

    /// <summary>
    /// Also runs as a Photon callback. When the master role moves, the new master re-enables the
    /// mob manager, restores the mob count and wave from room properties, and restarts the spawning
    /// coroutine.
    /// </summary>
    private void OnMasterClientSwitched()
    {
        if (GameMode == 3)
        {
            if (PhotonNetwork.isMasterClient)
            {
                s_SpawnMobManager.enabled = true;
                s_SpawnMobManager.monserCount = RoomPropertyFunction.GetCountMobs();
                s_SpawnMobManager.WaveCurrent = RoomPropertyFunction.GetCurrentWave();
                s_SpawnMobManager.StartCoroutine("SpawnMonster");

                Debug.Log("Swith");
            }
        }
    }

    public void SpawnCityVechiels()
    {
        // A null array is skipped.
        if (RPVechiles != null)
        {
            for (int i = 0; i < RPVechiles.Length; i++)
            {
                RPVechiles[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnJoinedRoom()
    {
        // The fallback name runs from Player1 to Player99999. A saved but empty name becomes
        // noname plus a number from 1 to 999999.
        PhotonNetwork.playerName = "Player" + Random.Range(1, 100000);
        if (ObscuredPrefs.HasKey("NamePlayer"))
        {
            string name = ObscuredPrefs.GetString("NamePlayer");

            if (name == string.Empty)
            {
                name = "noname" + Random.Range(1, 1000000);
            }

            PhotonNetwork.playerName = name;
        }

        StartCoroutine("SpawnPlayer");
    }

    public Vector3 GetRandomPlayerPosition()
    {
        // SpawnPosition must hold at least one entry. The x and z offsets each range from 2.5 to 4
        // units with a random sign, and y is raised by 2. For example, a spawn at (10,0,5) with
        // offsets -3 and 3.5 gives (7,2,8.5), so the player never lands within 2.5 units of the
        // spawn centre on either axis.
        int spawnIndex = Random.Range(0, SpawnPosition.Length);
        Vector3 randomPosition = new Vector3(Random.Range(2.5f, 4f) * (Random.Range(0, 2) == 1 ? -1 : 1), 2,
            Random.Range(2.5f, 4f) * (Random.Range(0, 2) == 1 ? -1 : 1));

        Vector3 pos = new Vector3(SpawnPosition[spawnIndex].transform.position.x + randomPosition.x,
            SpawnPosition[spawnIndex].transform.position.y + randomPosition.y, SpawnPosition[spawnIndex].transform.position.z + randomPosition.z);


        return pos;
    }

    private void Update()
    {
    }

    private void OnDisconnectedFromPhoton()
    {
        Debug.Log("DISCONENECT");

        // Returns to scene index 1 and destroys the saves object, if there is one.
        Application.LoadLevel(1);
        if (SavesAllFunctions.Instance != null)
        {
            Destroy(SavesAllFunctions.Instance.gameObject);
        }
    }


    [PunRPC]
    public void Kick(string name, PhotonMessageInfo info)
    {
        // Only the room's master or an admin may kick (as PlayerListFunction.KickPlayer offers it).
        bool senderAdmin = false;
        // Checks whether the sender owns a Player-tagged object whose PlayerMain has the admin
        // flag.
        foreach (GameObject o in GameObject.FindGameObjectsWithTag("Player"))
        {
            PlayerMain p = o.GetComponent<PlayerMain>();
            if (p != null && p.photonView.owner == info.sender && p.admin) senderAdmin = true;
        }
        // Only the client whose nickname matches acts, and only when the sender is master or
        // admin. It shows the kick notice and disconnects two seconds later, which leads to
        // OnDisconnectedFromPhoton.
        if (name == PlayerMain.Instance.photonView.owner.NickName && (info.sender.isMasterClient || senderAdmin))
        {
            global::PlayerCanvas.Instance.YouKick.SetActive(true);
            StartCoroutine(PlayerKicked());
        }
    }

    IEnumerator PlayerKicked()
    {
        yield return new WaitForSeconds(2);
        PhotonNetwork.Disconnect();
    }

    public void UpdatePlayers()
    {
        // The list is rebuilt from scratch on each call, so destroyed players drop out.
        connectedPlayers.Clear();

        GameObject[] result = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject o in result)
        {
            connectedPlayers.Add(o.gameObject);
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

    private IEnumerator OnPlayerConnectedOrDisconnected()
    {
        // The wait gives a joining player's objects time to appear, or a leaving player's objects
        // time to be removed, before the rescan.
        yield return new WaitForSeconds(3f);
        UpdatePlayers();
    }

    [PunRPC]

    public void NBA(string name)
    {
        // Only the named player hides their own chat canvas and chat button.
        if (name == PlayerMain.Instance.photonView.owner.NickName)
        {
            global::PlayerCanvas.Instance.ChatCanvas.gameObject.SetActive(false);
            global::PlayerCanvas.Instance.ChatButtonCanvas.gameObject.SetActive(false);
        }
    }
}
