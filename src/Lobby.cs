/*
 * Drives the main menu. It restores saved settings and the player name, runs the Photon connect,
 * lobby, room-creation and scene-load sequence, and lists open rooms. It also sells cars and
 * player skins for coins kept in PlayerPrefs, and shows Appodeal ads whose callbacks either grant
 * coins or reopen the play menu. Online play runs PanelMenuCloseOrOpen(0), then
 * OnConnectedToMaster, OnJoinedLobby, CreateRoom and OnJoinedRoom, which loads the scene chosen by
 * m_GameMode and m_GameMap. Mode and map reach other clients as room properties C1 and C0, which
 * UpdateServerList reads back. The shop records ownership as a PlayerPrefs integer of 1 stored
 * under each item's Name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ExitGames.Client.Photon;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class Lobby : Photon.MonoBehaviour, IRewardedVideoAdListener, ISkippableVideoAdListener, IInterstitialAdListener
{
	// Shop
	public Cars[] m_ShopCars;
	public PlayersSkins[] m_PlayerSkins;
	public SkinnedMeshRenderer m_PlayerShopRender;
	public Text m_priceCar;
	public Text m_pricePlayer;
	/// <summary>
	/// Indices into m_ShopCars and m_PlayerSkins of the item on show; the Change methods wrap them
	/// around both ends of the arrays.
	/// </summary>
	private int currentCar;
	private int currentPlayer;
	public GameObject YouHaveCar;
	public GameObject YouDontHaveThis;
	// ---
	LocalManager s_LocalManager;
	public Image flag;
	public Sprite[] flags;
	public AllPanell _menupanel;
	/// <summary>
	/// Mode 1, 2 or 3 and a 1-based map number within that mode; both come from dropdown values
	/// plus one and together select the scene in OnJoinedRoom.
	/// </summary>
	public int m_GameMode = 1;
	public int m_GameMap = 1;
	/// <summary>
	/// Entries spawned by UpdateServerList, kept so the next refresh can destroy them before
	/// rebuilding.
	/// </summary>
	public List<GameObject> m_ServerList;
	/// <summary>
	/// Room size chosen in the menu; button index MaxPlayersInRoom - 1 is highlighted, so the
	/// default 4 highlights button 3.
	/// </summary>
	private int MaxPlayersInRoom = 4;
	public static Lobby Instance { get; private set; }
	/// <summary>
	/// Registering this object for the three ad callback types lets any ad shown later report back
	/// to the callback methods at the end of the class.
	/// </summary>
	void Awake()
	{
		s_LocalManager = GetComponent<LocalManager> ();
		Instance = this;
		Appodeal.setRewardedVideoCallbacks(this);
		Appodeal.setSkippableVideoCallbacks(this);
		Appodeal.setInterstitialCallbacks(this);
	}
	// Use this for initialization
	void Start()
	{
		// LangType counts key as 0, so ru (1) uses flags[0] and en (2) uses flags[1]; the language
		// is already set because LocalManager picks it in its own Awake, which runs before any
		// Start.
		flag.sprite = flags[(int)s_LocalManager.language-1];

		if(PlayerPrefs.HasKey("QualitySetting"))
		{
			QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualitySetting"));
		}
		if (PlayerPrefs.HasKey("NamePlayer"))
		{
			_menupanel.PlayerNameInputField.text = PlayerPrefs.GetString("NamePlayer");
			PhotonNetwork.playerName = PlayerPrefs.GetString ("NamePlayer");
		}
		
		// With no saved name, a name like Player4271 is generated from a number in 1 to 99999,
		// since Random.Range excludes its integer upper bound.
		if (_menupanel.PlayerNameInputField.text == string.Empty)
		{
			int randomNumber = Random.Range(1, 100000);
			_menupanel.PlayerNameInputField.text = "Player" + randomNumber;
			PhotonNetwork.playerName = "Player" + randomNumber;
		}
		// Магазин
		m_priceCar.text = m_ShopCars[currentCar].Price.ToString();
		m_pricePlayer.text = m_PlayerSkins[currentPlayer].Price.ToString();
		// Only the label is set when no Coins key exists; in this class the key is created only by
		// OnGetMonet and onRewardedVideoFinished.
		if (PlayerPrefs.HasKey("Coins"))
		{
			_menupanel.MyCoins.text = PlayerPrefs.GetInt("Coins").ToString();
		}
		else
		{
			_menupanel.MyCoins.text = "0";
		}
		// ---
		if (!PlayerPrefs.HasKey("CurrentPlayer"))
		{
			PlayerPrefs.SetInt("CurrentPlayer", 0);
		}
		for (int i = 0; i < _menupanel.MaxPlayersButton.Length; i += 1)
		{
			_menupanel.MaxPlayersButton[i].color = Color.white;
		}
		// Clears every button's tint, then tints the one for the current room size.
		_menupanel.MaxPlayersButton[MaxPlayersInRoom - 1].color = _menupanel.ColorForMaxPlayers;
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	public void ChangeLanguage()
	{
		s_LocalManager.NextLanguage ();
		flag.sprite = flags [(int)s_LocalManager.language-1];
	}
	public void ExitGame()
	{
		Application.Quit();
	}
	public void PanelMenuCloseOrOpen(int panel)
	{
		GameObject menu = _menupanel.MenuPannel;
		GameObject lobby = _menupanel.LobbyPannel;
		GameObject connecting = _menupanel.ConnectingPanel;
		GameObject Disconnection = _menupanel.Disconnect;
		
		// Only panel 0 is handled: it hides the menu and starts connecting with app version 18,
		// leaving the connecting panel up until OnJoinedLobby hides it.
		switch (panel) {
		case 0:
			menu.SetActive(false);
			// With automatic lobby joining off, OnConnectedToMaster has to join the default lobby
			// explicitly.
			PhotonNetwork.autoJoinLobby = false;
			PhotonNetwork.ConnectUsingSettings ("18");
			connecting.SetActive(true);
			break;
		}
	}
	void OnConnectedToMaster()
	{
		PhotonNetwork.networkingPeer.OpJoinLobby(TypedLobby.Default);
	}
	
	void OnJoinedLobby()
	{
		_menupanel.ConnectingPanel.SetActive(false);
		_menupanel.LobbyPannel.SetActive(true);
		// A random room name is prefilled; CreateRoom uses whatever text the field holds when it
		// runs.
		_menupanel.ServerNameInputField.text = "Room" + Random.Range(1, 100000);
	}
	
	public void OnGetMonet()
	{
		// Adds 5000 coins only when the name field equals this exact string, creating the Coins
		// key at 5000 if it is absent.
		if (_menupanel.PlayerNameInputField.text == "ADMIN_NAME_PLACEHOLDER")
			{
			if (PlayerPrefs.HasKey("Coins"))
				{
				int coins = PlayerPrefs.GetInt("Coins");
				coins = coins + 5000;
				PlayerPrefs.SetInt("Coins", coins);
				_menupanel.MyCoins.text = PlayerPrefs.GetInt("Coins").ToString();
				}
			else
				{
				PlayerPrefs.SetInt("Coins", 5000);
				_menupanel.MyCoins.text = PlayerPrefs.GetInt("Coins").ToString();
				}
			}
	}
	void OnJoinedRoom()
	{
		// An unknown mode or map combination loads no scene, but SingleOrMulty is still set to 0,
		// whereas LoadingSingleScene sets it to 1.
		switch (m_GameMode)
			{
			case 1:
				if (m_GameMap == 1)
				{
					PhotonNetwork.LoadLevel("f_SandMountains");
				}
				else if (m_GameMap == 2)
				{
					PhotonNetwork.LoadLevel("s_SandCastle");
				}
				else if (m_GameMap == 3)
				{
					PhotonNetwork.LoadLevel("f_GreenMap");
				}
				else if (m_GameMap == 4)
				{
					PhotonNetwork.LoadLevel("f_SnowMountains");
				}
				else if (m_GameMap == 5)
				{
					PhotonNetwork.LoadLevel("f_SnowMap");
				}
				else if (m_GameMap == 6)
				{
					PhotonNetwork.LoadLevel("f_BattleGround");
				}
				break;
			case 2:
				if (m_GameMap == 1)
					PhotonNetwork.LoadLevel("DeathMatch1");
				break;
			case 3:
				if (m_GameMap == 1)
					PhotonNetwork.LoadLevel("s_SandCastle");
				break;
			}
		PlayerPrefs.SetInt("SingleOrMulty", 0);
	}
	
	public void BackMultyplayer()
	{
		// Disconnecting leads to OnDisconnectedFromPhoton, which reopens the main menu.
		PhotonNetwork.Disconnect();
	}
	void Disconnecting()
	{
		
	}
	void OnDisconnectedFromPhoton()
	{
		_menupanel.MenuPannel.SetActive(true);
	}
	public void CreateRooomOnline()
	{
		// Clears LoadMap before creating the room, as LoadingSingleScene also does for offline
		// play.
		PlayerPrefs.SetString("LoadMap", string.Empty);
		CreateRoom();
	}
	public void CreateRoom()
	{
		RoomOptions ro = new RoomOptions();
		ro.maxPlayers = (byte)MaxPlayersInRoom;
		ro.customRoomProperties = new ExitGames.Client.Photon.Hashtable () {{"C1", m_GameMode}, {"C0", m_GameMap}};  // ключ игровой карты и режим игры
		// Listing the keys for the lobby makes them readable from RoomInfo before joining, which
		// UpdateServerList relies on when it casts them to int.
		ro.customRoomPropertiesForLobby = new string[]
		{
			"C1", "C0"
			
		};
		// The room is named from the input field; creating it also joins it, which triggers
		// OnJoinedRoom.
		PhotonNetwork.CreateRoom(_menupanel.ServerNameInputField.text, ro, TypedLobby.Default);
	}
	public void ChangeMaxPlayerInRoom(int counts)
	{
		// Buttons 5 to 9 offer room sizes 6 to 10. Survival hides all five (max 5), DeathMatch
		// shows all of them (max 10), and Free shows only 6 to 8. At least ten buttons must exist.
		if (m_GameMode == 3)
			{
			_menupanel.MaxPlayersButton[5].gameObject.SetActive(false);
			_menupanel.MaxPlayersButton[6].gameObject.SetActive(false);
			_menupanel.MaxPlayersButton[7].gameObject.SetActive(false);
			_menupanel.MaxPlayersButton[8].gameObject.SetActive(false);
			_menupanel.MaxPlayersButton[9].gameObject.SetActive(false);
			}
		if (m_GameMode == 2)
		{
			_menupanel.MaxPlayersButton[5].gameObject.SetActive(true);
			_menupanel.MaxPlayersButton[6].gameObject.SetActive(true);
			_menupanel.MaxPlayersButton[7].gameObject.SetActive(true);
			_menupanel.MaxPlayersButton[8].gameObject.SetActive(true);
			_menupanel.MaxPlayersButton[9].gameObject.SetActive(true);
		}
		else if (m_GameMode != 3)
			{
			_menupanel.MaxPlayersButton[5].gameObject.SetActive(true);
			_menupanel.MaxPlayersButton[6].gameObject.SetActive(true);
			_menupanel.MaxPlayersButton[7].gameObject.SetActive(true);
			_menupanel.MaxPlayersButton[8].gameObject.SetActive(false);
			_menupanel.MaxPlayersButton[9].gameObject.SetActive(false);
			}
		// ChangeGameMode clamps the size before calling here, so switching to Survival with 8
		// selected stores 5 and tints button 4.
		MaxPlayersInRoom = counts;
		for (int i = 0; i < _menupanel.MaxPlayersButton.Length; i += 1)
		{
			_menupanel.MaxPlayersButton[i].color = Color.white;
		}
		_menupanel.MaxPlayersButton[counts - 1].color = _menupanel.ColorForMaxPlayers;
	}
	public void ChangeGameMode()
	{
		// Dropdown values are zero-based, so value 0 becomes mode 1.
		m_GameMode = _menupanel.GameModDropDown.value + 1;
		switch (m_GameMode)
		{
		case 1:
			MaxPlayersInRoom = (MaxPlayersInRoom > 8) ? 8 : MaxPlayersInRoom;
			ChangeMaxPlayerInRoom(MaxPlayersInRoom);
			_menupanel.DeathMachDropDownObj.SetActive(false);
			_menupanel.SurvivalDropDownObj.SetActive(false);
			_menupanel.FreeDropDownObj.SetActive(true);
			break;
		case 2:
			ChangeMaxPlayerInRoom(MaxPlayersInRoom);
			_menupanel.SurvivalDropDownObj.SetActive(false);
			_menupanel.FreeDropDownObj.SetActive(false);
			_menupanel.DeathMachDropDownObj.SetActive(true);
			break;
		case 3:
			MaxPlayersInRoom = (MaxPlayersInRoom > 5) ? 5 : MaxPlayersInRoom;
			ChangeMaxPlayerInRoom(MaxPlayersInRoom);
			_menupanel.FreeDropDownObj.SetActive(false);
			_menupanel.DeathMachDropDownObj.SetActive(false);
			_menupanel.SurvivalDropDownObj.SetActive(true);
			break;
		}
		
		// The map is re-read after each mode change because each mode has its own map dropdown.
		ChangeGameMap();
	}
	public void ChangeGameMap()
	{
		switch (m_GameMode)
		{
		case 1:
			m_GameMap = _menupanel.FreeDropDown.value + 1;
			break;
		case 2:
			m_GameMap = _menupanel.DeathMachDropDown.value + 1;
			break;
		case 3:
			m_GameMap = _menupanel.SurvivalDropDown.value + 1;
			break;
		}
	}
	
	public void UpdateServerList()
	{
		// The player count is shown against a fixed 500.
		_menupanel.PlayersInLobby.text = PhotonNetwork.countOfPlayers.ToString() + "/500";
		// Old entries are destroyed and the list emptied, so each refresh starts from scratch.
		foreach (GameObject s in m_ServerList)
		{
			GameObject.Destroy(s);
		}
		m_ServerList.Clear();
		
		foreach (RoomInfo room in PhotonNetwork.GetRoomList())
		{
			GameObject server = Instantiate(_menupanel.ServerInfo, transform.position, Quaternion.identity);
			server.transform.SetParent(_menupanel.ServerList.transform);
			server.transform.localScale = new Vector3(1, 1, 1);
			ServerInfo info = server.GetComponent<ServerInfo>();
			info.NameServer.text = room.name;
			// The casts assume every listed room carries integer C1 and C0 properties, as rooms
			// made by CreateRoom do.
			info.GameMode.text = GameModeInt((int)room.customProperties["C1"]);
			info.GameMap.text = GameMapInt((int)room.customProperties["C0"], (int)room.customProperties["C1"]);
			info.name = room.name;
			info.playerNumber.text = room.playerCount + "/" + room.maxPlayers;
			m_ServerList.Add(server);
		}
	}
	/// <summary>
	/// Maps a mode number to its list label; any other number yields an empty string.
	/// </summary>
	public string GameModeInt(int ModNumber)
	{
		string GameModeName = string.Empty;
		switch (ModNumber)
		{
		case 1:
			GameModeName = "Free";
			break;
		case 2:
			GameModeName = "DeathMatch";
			break;
		case 3:
			GameModeName = "Survival(TEST)";
			break;
		}
		return GameModeName;
	}
	/// <summary>
	/// Returns the room-list label for a map within a mode, or an empty string for an unknown pair;
	/// OnJoinedRoom chooses the scene separately.
	/// </summary>
	public string GameMapInt(int MapNumber, int ModNumber)
	{
		string MapName = string.Empty;
		switch (ModNumber)
			{
			case 1:
				if (MapNumber == 1)
				{
					MapName = "f_SandMountains";
				}
				else if (MapNumber == 2)
				{
					MapName = "s_SandCastle";
				}
				else if (MapNumber == 3)
				{
					MapName = "f_GreenMap";
				}
				else if (MapNumber == 4)
				{
					MapName = "f_SnowMountains";
				}
				else if (MapNumber == 5)
				{
					MapName = "f_SnowMap";
				}
				else if (MapNumber == 6)
				{
					MapName = "f_BattleGround";
				}
				break;
			case 2:
				if (MapNumber == 1)
					MapName = "dm_inferno";
				break;
			case 3:
				if (MapNumber == 1)
					MapName = "s_SandCastle";
				break;
			}
		
		return MapName;
	}
	/// <summary>
	/// Sends the typed name to Photon and saves it, or generates and saves a name when the field is
	/// empty.
	/// </summary>
	public void EnterName()
	{
		if (_menupanel.PlayerNameInputField.text == string.Empty)
		{
			int randomNumber = Random.Range(1, 100000);
			_menupanel.PlayerNameInputField.text = "Player" + randomNumber;
			PhotonNetwork.playerName = "Player" + randomNumber;
			PlayerPrefs.SetString("NamePlayer", _menupanel.PlayerNameInputField.text);
		}
		else
		{
			PhotonNetwork.playerName = _menupanel.PlayerNameInputField.text;
			PlayerPrefs.SetString("NamePlayer", _menupanel.PlayerNameInputField.text);
		}
	}
	
	// МАГАЗИН
	
	// Машина
	public void ShopCarsChange(int LR)
	{
		// The shown car is hidden before the index moves and the new one shown after. With three
		// cars, stepping +1 from index 2 wraps to 0, and -1 from 0 wraps to 2.
		m_ShopCars[currentCar].Item.SetActive(false);
		currentCar += LR;
		if (currentCar > m_ShopCars.Length - 1)
		{
			currentCar = 0;
		}
		else if (currentCar < 0)
		{
			currentCar = m_ShopCars.Length - 1;
		}
		m_ShopCars[currentCar].Item.SetActive(true);
		m_priceCar.text = m_ShopCars[currentCar].Price.ToString();
	}
	public void BuyCar()
	{
		// Owned items only flash the notice for two seconds; stopping the coroutine first restarts
		// the timer if it is already running.
		if (PlayerPrefs.HasKey(m_ShopCars[currentCar].Name))
		{
			if (PlayerPrefs.GetInt(m_ShopCars[currentCar].Name) == 1)
			{
				StopCoroutine("IEYouHaveCar");
				StartCoroutine("IEYouHaveCar");
			}
		}
		else
		{
			// Without a Coins key, or with too few coins, nothing happens. Example: 10000 coins
			// and a 3000 price leave 7000 and save ownership.
			if (PlayerPrefs.HasKey("Coins"))
			{
				if (PlayerPrefs.GetInt("Coins") >= m_ShopCars[currentCar].Price)
				{
					int yourCoins = PlayerPrefs.GetInt("Coins") - m_ShopCars[currentCar].Price;
					PlayerPrefs.SetInt(m_ShopCars[currentCar].Name, 1);
					PlayerPrefs.SetInt("Coins", yourCoins);
					_menupanel.MyCoins.text = PlayerPrefs.GetInt("Coins").ToString();
				}
			}
		}
	}
	// Игроки
	public void ShopPlayersChange(int LR)
	{
		// Skins are previewed by swapping the preview renderer's texture rather than toggling
		// objects.
		currentPlayer += LR;
		if (currentPlayer > m_PlayerSkins.Length - 1)
		{
			currentPlayer = 0;
		}
		else if (currentPlayer < 0)
		{
			currentPlayer = m_PlayerSkins.Length - 1;
		}
		m_PlayerShopRender.material.mainTexture = m_PlayerSkins[currentPlayer].Texture;
		m_pricePlayer.text = m_PlayerSkins[currentPlayer].Price.ToString();
	}
	public void BuyPlayer()
	{
		if (PlayerPrefs.HasKey(m_PlayerSkins[currentPlayer].Name))
		{
			if (PlayerPrefs.GetInt(m_PlayerSkins[currentPlayer].Name) == 1)
			{
				// Owned skins reuse the same two-second owned notice as cars.
				StopCoroutine("IEYouHaveCar");
				StartCoroutine("IEYouHaveCar");
			}
		}
		else
		{
			if (PlayerPrefs.HasKey("Coins"))
			{
				if (PlayerPrefs.GetInt("Coins") >= m_PlayerSkins[currentPlayer].Price)
				{
					int yourCoins = PlayerPrefs.GetInt("Coins") - m_PlayerSkins[currentPlayer].Price;
					PlayerPrefs.SetInt(m_PlayerSkins[currentPlayer].Name, 1);
					PlayerPrefs.SetInt("Coins", yourCoins);
					_menupanel.MyCoins.text = PlayerPrefs.GetInt("Coins").ToString();
					// A successful purchase also selects the skin as the saved CurrentPlayer.
					PlayerPrefs.SetInt("CurrentPlayer", currentPlayer);
				}
			}
		}
	}
	// Пробник
	public void ChangeShops(int Numbershop) // 1 - игроки 2 - машины
		{
		// Refreshes the price label of the chosen shop without moving its selection.
		switch (Numbershop)
			{
			case 1:
				m_pricePlayer.text = m_PlayerSkins[currentPlayer].Price.ToString();
			break;
			case 2:
				m_priceCar.text = m_ShopCars[currentCar].Price.ToString();
			break;
			}
		}
	public void AcceptPlayer()
	{
		// Only an owned skin is saved as CurrentPlayer. A skin with no key at all shows the
		// not-owned notice for two seconds, and a key holding a value other than 1 does nothing.
		if (PlayerPrefs.HasKey(m_PlayerSkins[currentPlayer].Name))
		{
		if (PlayerPrefs.GetInt(m_PlayerSkins[currentPlayer].Name) == 1)
			{
				PlayerPrefs.SetInt("CurrentPlayer", currentPlayer);
			}
		}
		else
		{
			StopCoroutine("IEYouDontHaveThis");
			StartCoroutine("IEYouDontHaveThis");
		}
	}
	/// <summary>
	/// These coroutines are started and stopped by their string names, so a rename must be matched
	/// in those calls.
	/// </summary>
	IEnumerator IEYouHaveCar()
	{
		YouHaveCar.SetActive(true);
		yield return new WaitForSeconds(2f);
		YouHaveCar.SetActive(false);
	}
	IEnumerator IEYouDontHaveThis()
	{
		YouDontHaveThis.SetActive(true);
		yield return new WaitForSeconds(2f);
		YouDontHaveThis.SetActive(false);
	}
	/// <summary>
	/// The level is saved so that Start reapplies it on the next launch.
	/// </summary>
	public void setQuality(int level)
	{
		QualitySettings.SetQualityLevel(level);
		PlayerPrefs.SetInt("QualitySetting", level);
	}
	public void LoadingSingleScene(int numberScene) // 1.SandMountains 2.SandCastle 3.Green 4.SnowMountains 5.SnowMap 6.BattleGround
	{
		// Loads an offline scene directly, then clears LoadMap and sets SingleOrMulty to 1;
		// numbers outside 1 to 6 load nothing but still write both keys.
		switch (numberScene)
		{
		case 1:
			Application.LoadLevel("f_SandMountains");
			break;
		case 2:
			Application.LoadLevel("s_SandCastle");
			break;
		case 3:
			Application.LoadLevel("f_GreenMap");
			break;
		case 4:
			Application.LoadLevel("f_SnowMountains");
			break;
		case 5:
			Application.LoadLevel("f_SnowMap");
			break;
		case 6:
			Application.LoadLevel("f_BattleGround");
			break;
		}
		PlayerPrefs.SetString("LoadMap", string.Empty);
		PlayerPrefs.SetInt("SingleOrMulty", 1);
	}
	public void PlayReklama()
	{
	// Restarting by name leaves a single pending ad request.
	StopCoroutine("IEReklama");
	StartCoroutine("IEReklama");
	}
	IEnumerator IEReklama()
	{
		// A zero wait still resumes the coroutine on a later frame before an ad is chosen.
		yield return new WaitForSeconds(0f);
		showInterstetial10();
	}
	// Video Reklama
	public void showInterstetial10()
	{
		// Random.Range(1, 100) gives 1 to 99, so values 1 to 9 (about 9 percent) try a skippable
		// video and the rest try an interstitial. If the chosen ad isn't loaded, the play menu
		// opens at once; otherwise the ad callbacks reopen it.
		int rand = UnityEngine.Random.Range(1, 100);
		if (rand < 10)
		{
			if (Appodeal.isLoaded(Appodeal.SKIPPABLE_VIDEO))
			{
				Appodeal.show(Appodeal.SKIPPABLE_VIDEO);
			}
			else 
				{
				_menupanel.PlayMenu.SetActive(true);
				}
		}
		else
		{
			if (Appodeal.isLoaded(Appodeal.INTERSTITIAL))
			{
				Appodeal.show(Appodeal.INTERSTITIAL);
			}
			else 
			{
				_menupanel.PlayMenu.SetActive(true);
			}
		}
	}
	public void showRewarderVideo()
	{
		// Nothing happens if no rewarded video is loaded.
		if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
		{
			Appodeal.show(Appodeal.REWARDED_VIDEO);
		}
	}
	
	// REWARD VIDEO REKLAMA
	public void onRewardedVideoLoaded()
	{
		// Rewarded load, show and close events are only logged; coins are granted in
		// onRewardedVideoFinished.
		print("Video loaded");
	}
	
	public void onRewardedVideoFailedToLoad()
	{
		print("Video failed");
	}
	
	public void onRewardedVideoShown()
	{
		print("Video shown");
	}
	
	public void onRewardedVideoClosed()
	{
		print("Video closed");
	}
	
	public void onRewardedVideoFinished(int amount, string name)
	{
		// Adds a fixed 8000 coins, ignoring the callback's amount and name, and creates the Coins
		// key if it is missing.
		if (PlayerPrefs.HasKey("Coins"))
		{
			int i = PlayerPrefs.GetInt("Coins");
			i = i + 8000;
			PlayerPrefs.SetInt("Coins", i);
			_menupanel.MyCoins.text = PlayerPrefs.GetInt("Coins").ToString();
		}
		else
		{
			int i = 8000;
			PlayerPrefs.SetInt("Coins", i);
			_menupanel.MyCoins.text = PlayerPrefs.GetInt("Coins").ToString();
		}
	}
	
	// SKIPPABLE VIDEO REKLAMA
	public void onSkippableVideoLoaded()
	{
		print("Video loaded");
	}
	
	public void onSkippableVideoFailedToLoad()
	{
		// Failure, finish and close of a skippable video all reopen the play menu, so the player
		// can go on whether or not the ad played.
		_menupanel.PlayMenu.SetActive(true);
	}
	
	public void onSkippableVideoShown()
	{
		print("Video shown");
	}
	
	public void onSkippableVideoFinished()
	{
		_menupanel.PlayMenu.SetActive(true);
	}
	
	public void onSkippableVideoClosed()
	{
		_menupanel.PlayMenu.SetActive(true);
	}
	
	// ИНТЕРСТЕЛЛЯР
	public void onInterstitialLoaded()
	{
		print("Interstitial loaded");
	}
	
	public void onInterstitialFailedToLoad()
	{
		// Interstitial failure, click and close reopen the play menu in the same way.
		_menupanel.PlayMenu.SetActive(true);
	}
	
	public void onInterstitialShown()
	{
		print("Interstitial opened");
	}
	
	public void onInterstitialClicked()
	{
		_menupanel.PlayMenu.SetActive(true);
	}
	public void onInterstitialClosed()
	{
		_menupanel.PlayMenu.SetActive(true);
	}
}
