/*
 * Runs the multiplayer menu: it restores or generates the player name, connects to the EU Photon
 * region, joins the default lobby and creates rooms from the mode, map, player, prop and
 * time-of-day choices made in the UI. Mode and map are kept as numbers in m_GameMode and
 * m_GameMap. They are written into the room properties "C1" and "C0" for the server list, and
 * OnJoinedRoom uses them to choose the scene. ChangeGameMap reads the dropdown that belongs to the
 * current mode, so ChangeGameMode calls it after switching. LoadingSingleScene loads the same maps
 * without a room and marks the session as local.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using CodeStage.AntiCheat.ObscuredTypes;

public class PhotonMultiplayer : Photon.MonoBehaviour {

    /// <summary>
    /// Passed to ConnectToRegion as the game version.
    /// </summary>
    public ObscuredString versionPhoton;
    public InputField ServerNameInputField;
    public InputField PasswrodFieldCreate;
    public InputField PlayerNameInputField;
    public Dropdown GameModDropDown;
    public Text PlayersInLobby;

    /// <summary>
    /// Modes 1 to 4 are named by GameModeInt, and modes 1 and 4 share FreeDropDown's map list and
    /// scenes.
    /// </summary>
    [SerializeField]
    public ObscuredInt m_GameMode = 1;
    /// <summary>
    /// Map number, 1-based within the current mode's dropdown.
    /// </summary>
    [SerializeField]
    public ObscuredInt m_GameMap = 1;
    /// <summary>
    /// Room size and prop limit used until the sliders change them, with defaults of 4 and 250.
    /// </summary>
    ObscuredInt CurrentPlayersInRoom = 4;
    ObscuredInt CurrentPropsInRoom = 250;
    public Dropdown TimeDropdown;
    /// <summary>
    /// Dropdown index plus one, stored in the room as "TimeDay".
    /// </summary>
    ObscuredInt m_TimeDay = 1;
    public GameObject ServerInfo;
    public GameObject ServerList;
    public TouchPad m_TouchPad;

    public Dropdown FreeDropDown;
    public Dropdown DeathMatchDropDown;
    public Dropdown SurvivalDropDown;

    public Slider PlayerCountSlider;

    public Text PlayerCountTextSlider;
    public Text PropsCountTextSlider;


    public GameObject PasswordMenu;
    public InputField PasswrodFieldJoin;

    /// <summary>
    /// Entries created by UpdateServerList, which destroys and rebuilds them on each refresh.
    /// </summary>
    public List<GameObject> m_ServerList;
    /// <summary>
    /// JoinWithPassword does nothing while this is null.
    /// </summary>
    [HideInInspector]
    public ServerInfo serverInfo;

    /// <summary>
    /// Set in Awake, so the last instance to wake replaces any earlier one.
    /// </summary>
    public static PhotonMultiplayer Instance { get; private set; }

    public SavesAllFunctions m_SavesAllFunct;

	void Awake () {

        Instance = this;

        // The virtual axes are static and are created only when either one is still null.
        if (TouchPad.m_HorizontalVirtualAxis == null || TouchPad.m_VerticalVirtualAxis == null)
            m_TouchPad.CreateVirtualAxes();

        // Keeps the save object alive across the scene loads that follow joining or loading a map.
        DontDestroyOnLoad(m_SavesAllFunct.transform.gameObject);

        // A saved name is reused; otherwise EnterName generates and saves one.
        if (ObscuredPrefs.HasKey("NamePlayer"))
        {
            PlayerNameInputField.text = ObscuredPrefs.GetString("NamePlayer");
            PhotonNetwork.playerName = ObscuredPrefs.GetString("NamePlayer");
        }
        else
        {
            EnterName();
        }

        // With ADMIN1 set to 1 the player slider limit is raised to 30, until ChangeGameMode
        // overwrites it with the mode's own limit.
        if (ObscuredPrefs.HasKey("ADMIN1") && ObscuredPrefs.GetInt("ADMIN1") == 1)
        {
            PlayerCountSlider.maxValue = 30;
        }
    }
	

    /// <summary>
    /// ConnectToLobby turns autoJoinLobby off, so the default lobby is joined here after reaching
    /// the master server. SavesAllFunctions.Local is cleared, which LoadingSingleScene sets for
    /// offline play.
    /// </summary>
    void OnConnectedToMaster()
    {
        PhotonNetwork.networkingPeer.OpJoinLobby(TypedLobby.Default);
        SavesAllFunctions.Local = false;
    }

    public void ConnectToLobby()
    {
        PhotonNetwork.autoJoinLobby = false;
        // The obscured version converts to a plain string for Photon.
        PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, versionPhoton);
    }

    public void DisconnectForLoby()
    {
        PhotonNetwork.Disconnect();
    }

    public void SetGameMap(int value)
    {
        m_GameMap = value;
    }

    public void CreateRoom()
    {
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.maxPlayers = (byte)CurrentPlayersInRoom;
        roomOptions.customRoomProperties = new ExitGames.Client.Photon.Hashtable();
        roomOptions.customRoomProperties.Add("MaxProps", (int)CurrentPropsInRoom);

        // Only mode 4 rooms carry the "CurrentMobs" and "CurrentWave" keys.
        if(m_GameMode == 4)
        {
            roomOptions.customRoomProperties.Add("CurrentMobs", (int)m_GameMode);
            roomOptions.customRoomProperties.Add("CurrentWave", (int)m_GameMode);
        }

        roomOptions.customRoomProperties.Add("C1", (int)m_GameMode);
        roomOptions.customRoomProperties.Add("C0", (int)m_GameMap);
        // An empty password field stores an empty string, which UpdateServerList treats as no
        // password.
        roomOptions.customRoomProperties.Add("Password", PasswrodFieldCreate.text);
        roomOptions.customRoomProperties.Add("CurrentProps", 0);
        roomOptions.customRoomProperties.Add("FriendlyFire", true);
        roomOptions.customRoomProperties.Add("Buildin", true);
        roomOptions.customRoomProperties.Add("TimeDay", (int)m_TimeDay);
        // Only these keys reach the lobby's room list. UpdateServerList casts C1, C0 and Password
        // from it, so dropping one of them makes that read fail.
        roomOptions.customRoomPropertiesForLobby = new string[] { "C1", "C0", "Password", "TimeDay"};
        PhotonNetwork.CreateRoom(ServerNameInputField.text, roomOptions, TypedLobby.Default);

    }

    public void ChangeMaxPlayerInRoomSlider(float value)
    {

        ObscuredInt number = 0;
        // Rounds the slider value, for example 7.6 becomes 8, then stores it and shows it on the
        // label.
        number = Mathf.RoundToInt(value);
        CurrentPlayersInRoom = number;
        PlayerCountTextSlider.text = string.Empty + number.ToString();

    }

    public void ChangeMaxPropsInRoomSlider(float value)
    {

        ObscuredInt number = 0;
        number = Mathf.RoundToInt(value);
        CurrentPropsInRoom = number;
        PropsCountTextSlider.text = string.Empty + number.ToString();

    }

    public void ChangeTimeDay()
    {
        // Dropdown index 0 becomes day value 1.
        m_TimeDay = TimeDropdown.value + 1;
    }

    public void ChangeGameMode()
    {

        // Dropdown indices are 0-based and mode numbers are 1-based.
        m_GameMode = GameModDropDown.value + 1;

        switch (m_GameMode)
        {
            case 1:
            case 4:

                // A top of 10.4 rounds to 10 players. Re-applying the stored count refreshes the
                // label under the new limit.
                PlayerCountSlider.maxValue = 10.4f;
                ChangeMaxPlayerInRoomSlider(CurrentPlayersInRoom);
                // Only the map dropdown for this mode stays visible.
                DeathMatchDropDown.gameObject.SetActive(false);
                SurvivalDropDown.gameObject.SetActive(false);
                FreeDropDown.gameObject.SetActive(true);

                break;
            case 2:

                // A top of 20.4 rounds to 20 players.
                PlayerCountSlider.maxValue = 20.4f;
                ChangeMaxPlayerInRoomSlider(CurrentPlayersInRoom);
                FreeDropDown.gameObject.SetActive(false);
                SurvivalDropDown.gameObject.SetActive(false);
                DeathMatchDropDown.gameObject.SetActive(true);

                break;
            case 3:

                // A top of 16.4 rounds to 16 players.
                PlayerCountSlider.maxValue = 16.4f;
                ChangeMaxPlayerInRoomSlider(CurrentPlayersInRoom);
                FreeDropDown.gameObject.SetActive(false);
                DeathMatchDropDown.gameObject.SetActive(false);
                SurvivalDropDown.gameObject.SetActive(true);
                break;
        }
        // Reads the map from the newly shown dropdown, so the map number matches the mode.
        ChangeGameMap();
    }

    public void ChangeGameMap()
    {

        // An unknown mode leaves m_GameMap unchanged.
        switch (m_GameMode)
        {
            case 1:
            case 4:
                m_GameMap = FreeDropDown.value + 1;
            break;

            case 2:
                m_GameMap = DeathMatchDropDown.value + 1;
                break;
            case 3:
                m_GameMap = SurvivalDropDown.value + 1;
                break;
        }
    }

    public void JoinWithPassword()
    {
        if (serverInfo != null)
        {
            serverInfo.JoinRoom();
            Debug.Log("JOP");
        }
    }

    public void EnterName()
    {
        // An empty name becomes "Player" plus a number from 1 to 99999, because the int Range
        // excludes its maximum, for example "Player4821". Either way the name is saved so Awake
        // restores it next time.
        if (PlayerNameInputField.text == string.Empty)
        {
            int randomNumber = Random.Range(1, 100000);
            PlayerNameInputField.text = "Player" +randomNumber;
            PhotonNetwork.playerName = "Player" + randomNumber;
            ObscuredPrefs.SetString("NamePlayer", PlayerNameInputField.text);
        }
        else
        {
            PhotonNetwork.playerName = PlayerNameInputField.text;
            ObscuredPrefs.SetString("NamePlayer", PlayerNameInputField.text);
        }

    }

    void OnJoinedRoom()
    {
       // Time is stopped around the load call and restarted after it. The scene comes from this
       // client's m_GameMode and m_GameMap, and a combination without a case loads nothing.
       Time.timeScale = 0;
            
       switch (m_GameMode)
        {
            case 1:
            case 4:

                // These numbers match GameMapInt, so the server list shows the name of the scene
                // loaded here.
                switch (m_GameMap)
                {
                    case 1:
                        // Map 2 in modes 1 and 4 loads s_SandCastle, which is also the only
                        // Survival map.
                        Loading.LoadSingle(LoadingScene.f_SandMountains);
                        break;
                    case 2:
                        Loading.LoadSingle(LoadingScene.s_SandCastle);
                        break;
                    case 3:
                        Loading.LoadSingle(LoadingScene.f_GreenMap);
                        break;
                    case 4:
                        Loading.LoadSingle(LoadingScene.f_SnowMountains);
                        break;
                    case 5:
                        Loading.LoadSingle(LoadingScene.f_SnowMap);
                        break;
                    case 6:
                        Loading.LoadSingle(LoadingScene.f_BattleGround);
                        break;
                    case 7:
                        Loading.LoadSingle(LoadingScene.f_DesertAirport);
                        break;
                    case 8:
                        Loading.LoadSingle(LoadingScene.f_ShoolClassRoom);
                        break;
                }
                break;
                
            // DeathMatch has only map 1.
            case 2:
                switch (m_GameMap)
                {
                    case 1:
                        Loading.LoadSingle(LoadingScene.dm_inferno);
                        break;
                }
                    break;

            case 3:
                switch (m_GameMap)
                {
                    case 1:
                        Loading.LoadSingle(LoadingScene.s_SandCastle);
                        break;
                }
                break;

        }

        Time.timeScale = 1;
    }


    public void LoadingSingleScene(int numberScene)
    {
        // Loads a map offline, with the same numbering as the Free map list and true as the second
        // argument.
        Time.timeScale = 0;

        switch (numberScene)
            {
                case 1:
                    Loading.LoadSingle(LoadingScene.f_SandMountains, true);
                    break;
                case 2:
                    Loading.LoadSingle(LoadingScene.s_SandCastle, true);
                    break;
                case 3:
                Loading.LoadSingle(LoadingScene.f_GreenMap, true);
                break;
                case 4:
                    Loading.LoadSingle(LoadingScene.f_SnowMountains, true);
                    break;
                case 5:
                    Loading.LoadSingle(LoadingScene.f_SnowMap, true);
                    break;
                case 6:
                    Loading.LoadSingle(LoadingScene.f_BattleGround, true);
                    break;
                case 7:
                    Loading.LoadSingle(LoadingScene.f_DesertAirport, true);
                    break;
                case 8:
                    Loading.LoadSingle(LoadingScene.f_ShoolClassRoom, true);
                    break;
            }

        Time.timeScale = 1;
        // Local stays true until OnConnectedToMaster clears it.
        SavesAllFunctions.Local = true;
        // Clears the saved "LoadMap" value.
        ObscuredPrefs.SetString("LoadMap", string.Empty);

    }


    public void UpdateServerList()
    {

        // countOfPlayers is Photon's count of players online in this application.
        PlayersInLobby.text = "ONLINE : " + PhotonNetwork.countOfPlayers;

        // Old entries are destroyed first, so each refresh shows only the current rooms.
        foreach (GameObject i in m_ServerList)
        {
            Destroy(i);
        }
        m_ServerList.Clear();

        foreach (RoomInfo info in PhotonNetwork.GetRoomList())
        {
            GameObject MyServerInfo = Instantiate(ServerInfo, transform.position, Quaternion.identity);
            MyServerInfo.transform.SetParent(ServerList.transform);
            // SetParent keeps world scale by default, so the local scale is reset to 1 to fit the
            // list.
            MyServerInfo.transform.localScale = new Vector3(1, 1, 1);

            ServerInfo SInfo = MyServerInfo.GetComponent<ServerInfo>();
            SInfo.NameServer.text = info.name;
            // Mode and map text come from the numeric properties through GameModeInt and
            // GameMapInt.
            SInfo.GameMode.text = GameModeInt((int)info.customProperties["C1"]);
            SInfo.GameMap.text = GameMapInt((int)info.customProperties["C0"], (int)info.customProperties["C1"]);
            SInfo.GameRoomInfo = info;

            // Only rooms with a non-empty password get the lock image and the stored password.
            if ((string)info.customProperties["Password"] != string.Empty)
            {
                SInfo.Password = (string)info.customProperties["Password"];
                SInfo.PasswordImage.SetActive(true);
            }

            SInfo.name = info.name;
            // Shows occupancy, for example "3/10".
            SInfo.playerNumber.text = info.playerCount + "/" + info.maxPlayers;

            m_ServerList.Add(MyServerInfo);
        }
    }

    public string GameModeInt(int ModNumber)
    {

        string GameMod = string.Empty;

            // An unknown number returns an empty string.
            switch (ModNumber)
            {
                case 1:
                    GameMod = "Free";
                break;
                case 2:
                    GameMod = "DeathMach";
                break;
                case 3:
                    GameMod = "Surivavl(Test)";
                break;
                case 4:
                GameMod = "Private";
                break;
            }

        return GameMod;
    }


    public string GameMapInt(int MapNumber, int ModNumber)
    {
        string MapName= string.Empty;

        // The map name depends on the mode: map 1 is f_SandMountains in modes 1 and 4, dm_inferno
        // in mode 2 and s_SandCastle in mode 3. Unmatched pairs give an empty string.
        switch (ModNumber)
        {
            case 1:
            case 4:
                switch (MapNumber)
                {
                    case 1:
                        MapName = "f_SandMountains";
                    break;
                    case 2:
                        MapName = "s_SandCastle";
                    break;
                    case 3:
                        MapName = "f_GreenMap";
                    break;
                    case 4:
                        MapName = "f_SnowMountains";
                        break;
                    case 5:
                        MapName = "f_SnowMap";
                        break;
                    case 6:
                        MapName = "f_BattleGround";
                        break;
                    case 7:
                        MapName = "f_DesertAirport";
                        break;
                    case 8:
                        MapName = "f_ShoolClassRoom";
                        break;
                }
            break;
            case 2:
                switch (MapNumber)
                {
                    case 1:
                        MapName = "dm_inferno";
                        break;
                }
                break;
            case 3:
                switch (MapNumber)
                {
                    case 1:
                        MapName = "s_SandCastle";
                        break;
                }
                break;
        }

        return MapName;
    }
}
