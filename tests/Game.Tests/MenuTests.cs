using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using PlayFab;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        // The splash's first frame initialises the ads; then the menu scene, signed in to PlayFab.
        void Menu()
        {
            Host.LoadScene("Splash");
            // Lobby is loaded right after the splash's first frame instead of waiting the five-odd
            // seconds the splash needs to load it on its own (see
            // SplashShowsProgressThenLoadsTheMenu).
            Host.Frame();
            Host.LoadScene("Lobby");
            Host.Seconds(0.1f);
        }

        /// <summary>
        /// Find gives null when no live Text has that name, so a missing label fails here with a
        /// NullReferenceException rather than an assertion.
        /// </summary>
        static string Text(string name) { return Find<Text>(name).text; }
        /// <summary>
        /// GetComponentsInChildren(true) includes inactive objects, which reaches labels on panels
        /// that are switched off. First throws when no name matches.
        /// </summary>
        static Text Hidden(string name) { return Host.Roots.SelectMany(r => r.GetComponentsInChildren<Text>(true)).First(t => t.name == name); }
        /// <summary>
        /// Without the true argument, inactive objects are skipped, so a name under a switched-off
        /// parent counts as not shown.
        /// </summary>
        static bool Shown(string name) { return Host.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>()).Any(t => t.name == name); }

        void ToLobby()
        {
            Do("call MainButtonPanel.SetActive false", "call PlayMenuPanel.SetActive true", "call MenuScript.OpenSettingMenu PlayMenuPanel",
               "call ConnectPanel.SetActive true", "call PhotonMultiplayer.ConnectToLobby", "wait 0.1");
        }

        [Fact]
        public void SplashShowsProgressThenLoadsTheMenu()
        {
            Host.LoadScene("Splash");
            Slider slider = Find<Slider>("LoadingSlider");
            // The slider stays at 0 for 4.5 s. Three frames later it shows partial progress, and a
            // second after that the menu scene has taken over.
            Host.Seconds(4.5f);
            Assert.Equal(0f, slider.value);
            Host.Frames(3);
            Assert.InRange(slider.value, 0.2f, 1f);
            Host.Seconds(1f);
            Assert.Equal("Lobby", Host.ActiveScene);
        }

        [Fact]
        public void MenuStartShowsVolumePricesCachedBalancesNameAndTranslations()
        {
            // Both prefs are set before any scene loads, as an earlier session would leave them,
            // so the menu's start must read them back.
            ObscuredPrefs.SetInt("CoinsSC", 1200);
            ObscuredPrefs.SetFloat("MainVolume", 0.25f);
            Host.LoadScene("Lobby");
            Host.Frame();
            Assert.Equal("1200", Text("CoinsGM"));   // the cached balance, until PlayFab answers with the new account's 0
            // Menu() loads Splash and Lobby again, so the values below are read after PlayFab has
            // answered.
            Menu();
            Assert.Equal("25", Hidden("AudioVolumeText").text);
            Assert.Equal(0.25f, AudioListener.volume);
            Assert.Equal("3000", Hidden("m_priceCar").text);
            Assert.Equal("0", Text("CoinsGM"));
            Assert.Matches("^Player[0-9]+$", Find<InputField>("PlayerNameInput").text);
            Assert.Equal(Find<InputField>("PlayerNameInput").text, PhotonNetwork.playerName);
            // The save folder is relative to the current directory, which GameTest points at the
            // test's temp folder.
            Assert.True(Directory.Exists("Assets/SavePc"));
            Assert.Equal("Play", Text("PlayText"));
            Assert.Equal(1, ObscuredPrefs.GetInt("Rifle"));
        }

        [Fact]
        public void PlayFabSignInShowsTheBalancesAndMarksOwnedItems()
        {
            Menu();
            Assert.True(Logged("PlayFab login"));
            // BonusMoneyGM adds 3500 GM (see the ads test) and Car01 costs the 3000 shown at
            // start, which leaves the 500 read after the reload.
            Do("call MenuScript.BonusMoneyGM", "wait 0.1", "call ShopMenu.SetActive true", "call Shop.BuyCar", "wait 0.2");
            Assert.True(PlayFabServer.Owns("Car01"));
            // PlayerPrefs are wiped before the reload, so the balance and the Car01 flag must be
            // rebuilt from the PlayFab account.
            PlayerPrefs.DeleteAll();
            Host.LoadScene("Lobby");
            Host.Seconds(0.1f);
            Assert.Equal("500", Text("CoinsGM"));
            Assert.Equal(1, ObscuredPrefs.GetInt("Car01"));
        }

        [Fact]
        public void SettingsNavigateAndKeepVolumeSensitivityQualityAndLanguage()
        {
            Menu();
            Do("call MenuScript.OpenSettingMenu MainMenu", "call GooglePlayerIcon.SetActive false", "call SettingMenu.SetActive true");
            Assert.False(Shown("MainMenu"));
            // The sound value 42.4 must be stored as 42: the volume is checked to three decimals,
            // so 0.424 would fail against 0.42. The typed sensitivity 3.47 must show as 3.4, cut
            // to one decimal rather than rounded to 3.5.
            Do("call Setting.ChangeSound 42.4", "type SensivitySlider 3.47", "call Setting.ChangeSensivity", "call Setting.setQuality 1", "call Setting.ChangeLanguage");
            Assert.Equal("42", Text("AudioVolumeText"));
            Assert.Equal(0.42f, AudioListener.volume, 3);
            Assert.Equal("3.4", Text("currentSensivityText"));
            Assert.Equal(1, QualitySettings.GetQualityLevel());
            Assert.Equal("Настройки", Hidden("SettingsText").text);
            Assert.Equal("FlagRu", Find<Image>("Flag").sprite.name);
            Assert.Equal((int)LocalManager.LangType.ru, PlayerPrefs.GetInt("lang"));
            Do("call SettingMenu.SetActive false", "call MenuScript.ExitSettingMenu");
            Assert.True(Shown("MainMenu") && Shown("GooglePlayerIcon"));

            // The reload skips Menu(), so the settings must come back from what was stored rather
            // than from the old scene's objects. The panel is switched on to reach its slider and
            // labels.
            Host.LoadScene("Lobby");
            Do("call SettingMenu.SetActive true");
            Assert.Equal(3.4f, Find<Slider>("SensivitySlider").value, 3);
            Assert.Equal("FlagRu", Find<Image>("Flag").sprite.name);
            Assert.Equal("Звук", Text("SoundText"));
            Assert.Equal("42", Text("AudioVolumeText"));
        }

        [Fact]
        public void EnterNameKeepsTheTypedNameOrGeneratesOne()
        {
            Menu();
            Do("type PlayerNameInput Sam", "call PhotonMultiplayer.EnterName");
            Assert.Equal("Sam", PhotonNetwork.playerName);
            Assert.Equal("Sam", ObscuredPrefs.GetString("NamePlayer"));
            // The second entry is empty, so it must fall back to a generated Player name.
            Do("type PlayerNameInput ", "call PhotonMultiplayer.EnterName");
            Assert.Matches("^Player[0-9]+$", PhotonNetwork.playerName);
            Host.LoadScene("Lobby");
            Assert.Equal(PhotonNetwork.playerName, Find<InputField>("PlayerNameInput").text);
        }

        [Fact]
        public void ShopBuyIsRefusedThenAcceptedOnceEnoughWasEarned()
        {
            Menu();
            // One step on shows a car priced 5 in CR. A second step shows the car bought below as
            // Car01, which the 0 GM of a new account cannot pay for.
            Do("call ShopMenu.SetActive true", "call Shop.ShopChangeCar 1");
            Assert.Equal("5", Text("m_priceCar"));
            Assert.Equal("CR", Find<Image>("valuteCar").sprite.name);
            Do("call Shop.ShopChangeCar 1", "call Shop.BuyCar", "wait 0.2");
            Assert.True(Logged("InsufficientFunds"));
            Assert.True(Shown("ButonBuyCar"));
            // After the 3500 GM bonus the same purchase goes through, leaving 500, and the buy
            // button and loading panel are gone.
            Do("call MenuScript.BonusMoneyGM", "wait 0.1", "call Shop.BuyCar", "wait 0.2");
            Assert.True(PlayFabServer.Owns("Car01"));
            Assert.False(Shown("ButonBuyCar"));
            Assert.Equal("500", Text("ShopCoinsGM"));
            Assert.True(Shown("MainShopMenu") && !Shown("PurchaseItemLoading"));
        }

        [Fact]
        public void ShopBuysHelicoptersBikesAndPlayersAndAcceptsOwnedPlayersOnly()
        {
            Menu();
            Do("call ShopMenu.SetActive true", "call MenuScript.BonusMoneyGM", "wait 0.1", "call Shop.BuyHeli", "wait 0.2");
            Assert.True(PlayFabServer.Owns("AirCraft01"));
            Assert.False(Shown("ButonBuyHeli"));
            Do("call Shop.ShopChangeMoto 1");
            Assert.True(Shown("inCaseMoto") && !Shown("ButonBuyMoto"));
            Do("call Shop.ShopChangePlayer 1", "call Shop.AcceptPlayer");
            Assert.Equal(0, ObscuredPrefs.GetInt("CurrentPlayer"));
            Assert.True(Find<Image>("DontAcceptPlayerImage").enabled);
            // Buying the skin also selects it: CurrentPlayer becomes 1 without a separate accept.
            Do("call MenuScript.BonusMoneyGM", "wait 0.1", "call Shop.BuyPlayer", "wait 0.2");
            Assert.True(PlayFabServer.Owns("Playerskin2"));
            Assert.Equal(1, ObscuredPrefs.GetInt("CurrentPlayer"));
            Assert.True(Find<Image>("AcceptPlayerImage").enabled);
            // Stepping back to player 0 lets it be accepted again.
            Do("call Shop.ShopChangePlayer -1", "call Shop.AcceptPlayer");
            Assert.Equal(0, ObscuredPrefs.GetInt("CurrentPlayer"));
        }

        [Fact]
        public void PlayerAfterAnInCasePlayerShowsItsPriceAgain()
        {
            Menu();
            // Marks the second player inCase in the shop data before the shop opens. Stepping past
            // it to the next player must bring the price and buy button back instead of keeping
            // the in-case view.
            Find<MenuScript>().m_Shops.PlayerItems[1].inCase = true;
            Do("call ShopMenu.SetActive true", "call Shop.ShopChangePlayer 1");
            Assert.True(Shown("inCasePlayer") && !Shown("m_pricePlayer") && !Shown("ButonBuyPlayer"));
            Do("call Shop.ShopChangePlayer 1");
            Assert.True(!Shown("inCasePlayer") && Shown("m_pricePlayer") && Shown("ButonBuyPlayer"));
        }

        [Fact]
        public void UnboughtWeaponSkinShowsBuyUntilBoughtThenAccept()
        {
            Menu();
            Do("call ShopMenu.SetActive true", "call Shop.ShopChangeWeaponSkin 1");
            Assert.Equal("2500", Text("m_priceWeapon"));
            Assert.True(Shown("ButonBuyWeapon") && !Shown("ButonAcceptWeapon"));
            Do("call MenuScript.BonusMoneyGM", "wait 0.1", "call Shop.BuyPlayFabWeapon", "wait 0.2");
            Assert.True(PlayFabServer.Owns("RifleGold"));
            Assert.True(Shown("ButonAcceptWeapon") && !Shown("ButonBuyWeapon"));
            Do("call Shop.AcceptWeaponSkin", "call Shop.OnLoadSkin");
            Assert.Equal(1, ObscuredPrefs.GetInt("CurrentWeapon0"));
            Assert.Equal(1, (int)SavesAllFunctions.CurrentWeaponSkins[0]);
            // Stepping on shows an unbought skin with Buy again; a further step lands on an owned
            // one, where Accept is back.
            Do("call Shop.ShopChangeWeaponSkin 1");
            Assert.True(Shown("ButonBuyWeapon") && !Shown("ButonAcceptWeapon"));
            Do("call Shop.ShopChangeWeaponSkin 1");
            Assert.True(Shown("ButonAcceptWeapon"));
        }

        [Fact]
        public void CoinSkinNeedsCoinsAndAnOwnedSkinIsNotBoughtAgain()
        {
            Menu();
            // Weapon 1, stepped back one skin, offers a coin-priced skin. With no Coins pref at
            // all, the purchase does nothing.
            Do("call ShopMenu.SetActive true", "call Shop.ShopChangeWeaponf 1", "call Shop.ShopChangeWeaponSkin -1", "call Shop.BuyWeapons");
            Assert.False(ObscuredPrefs.HasKey("PistolCamo"));
            // 7 coins cover the price: the skin is saved, CurrentWeapon1 becomes 2, and 5 coins
            // are taken, leaving 2.
            ObscuredPrefs.SetInt("Coins", 7);
            Do("call Shop.BuyWeapons");
            Assert.Equal(1, ObscuredPrefs.GetInt("PistolCamo"));
            Assert.Equal(2, ObscuredPrefs.GetInt("CurrentWeapon1"));
            Assert.Equal(2, ObscuredPrefs.GetInt("Coins"));
            // Buying the owned skin again costs nothing and shows the YouHaveCar notice, which is
            // gone after 2.1 s.
            Do("call Shop.BuyWeapons");
            Assert.Equal(2, ObscuredPrefs.GetInt("Coins"));
            Assert.True(Shown("YouHaveCar"));
            Do("wait 2.1");
            Assert.False(Shown("YouHaveCar"));
        }

        [Fact]
        public void WrongKeyCodeCouponAndUnknownContainerChangeNothing()
        {
            Menu();
            Do("call ShopMenu.SetActive true", "type KeyCodeInput 1234-5678-9012-3456", "call Shop.EnterKeyCode");
            Assert.False(ObscuredPrefs.HasKey("ADMIN1") || ObscuredPrefs.HasKey("Coins"));
            Assert.Equal("1234-5678-9012-3456", Find<InputField>("KeyCodeInput").text);
            // FREECAR was never added to the server, so the coupon is refused.
            Do("type CouponInput FREECAR", "call PlayFabShop.EnterCoupon", "wait 0.1");
            Assert.True(Logged("[AndroidMessage] Failed"));
            Do("call PlayFabShop.PurchaContainer Chest01", "wait 0.2");
            Assert.True(Logged("The error is: 'ItemNotOwned'"));
            Assert.True(Shown("MainShopMenu") && !Shown("PurchaseItemLoading"));
            // A container added to the server with Car02 inside is opened once: the car is granted
            // and the container used up.
            PlayFabServer.AddContainer("Chest02", "Car02");
            Do("call PlayFabShop.PurchaContainer Chest02", "wait 0.2");
            Assert.True(Logged("SUCCES UNLOCK") && PlayFabServer.Owns("Car02") && !PlayFabServer.Owns("Chest02"));
            // A coupon the server knows grants its item, here Bike02.
            PlayFabServer.AddCoupon("FREEBIKE", "Bike02");
            Do("type CouponInput FREEBIKE", "call PlayFabShop.EnterCoupon", "wait 0.1");
            Assert.True(Logged("[AndroidMessage] Dummy Purchase success: Bike02") && PlayFabServer.Owns("Bike02"));
        }

        [Fact]
        public void AdsAreSkippedWhenBlockedAndRewardedVideosAddCurrency()
        {
            Menu();
            // Either kind of ad counts, since the test only needs one to have opened.
            Do("call MenuScript.PlayReklama", "wait 0.1");
            Assert.True(Logged("Interstitial opened") || Logged("Video shown"));
            // The log is cleared so that Assert.Empty sees only what the blocked call writes; any
            // line at all, not just an ad, fails it.
            Log.Clear();
            ObscuredPrefs.SetInt("AdsBlock", 1);
            Do("call MenuScript.PlayReklama", "wait 0.1");
            Assert.Empty(Log);
            // Rewarded bonuses still pay with ads blocked: from the new account's 0 they reach 1
            // CR and 3500 GM, both on screen and on the server.
            Do("call MenuScript.BonusCrystal", "wait 0.1", "call MenuScript.BonusMoneyGM", "wait 0.1");
            Assert.Equal("1", Text("CoinsCR"));
            Assert.Equal("3500", Text("CoinsGM"));
            Assert.Equal(3500, PlayFabServer.Balance("GM"));
        }

        [Fact]
        public void TimeOfDayChosenInTheMenuReachesTheMap()
        {
            Menu();
            // Each ChangeTimeDay call steps the image. One call shows Day, four in all show
            // Morning, and six in all give the evening that the map then switches on.
            Do("call MainButtonPanel.SetActive false", "call PlayMenuPanel.SetActive true", "call MenuScript.ChangeTimeDay TimeImage");
            Assert.Equal("Day", Find<Image>("TimeImage").sprite.name);
            Do("call MenuScript.ChangeTimeDay TimeImage", "call MenuScript.ChangeTimeDay TimeImage", "call MenuScript.ChangeTimeDay TimeImage");
            Assert.Equal("Morning", Find<Image>("TimeImage").sprite.name);
            // Single-player map 1 is f_SandMountains here, just as map 3 is f_GreenMap below.
            Do("call MenuScript.ChangeTimeDay TimeImage", "call MenuScript.ChangeTimeDay TimeImage", "call PhotonMultiplayer.LoadingSingleScene 1", "wait 1");
            Assert.Equal("f_SandMountains", Host.ActiveScene);
            ManagerTime time = Find<ManagerTime>();
            Assert.True(time.EveningPrefab.activeSelf && !time.MorningPrefab.activeSelf);
        }

        [Fact]
        public void SavedMapsAreListedDeletedAndLoadedInSinglePlayer()
        {
            Directory.CreateDirectory("Assets/SavePc");
            // Base's root f_GreenMap is listed as that map, while Old's root GameSceneMultiplayer
            // is expected to be listed as f_SandMountains.
            File.WriteAllText("Assets/SavePc/Base.xml", "<f_GreenMap />");
            File.WriteAllText("Assets/SavePc/Old.xml", "<GameSceneMultiplayer />");
            Menu();
            // The rows are sorted by object name so the check does not depend on the order they
            // were spawned in.
            LoadInfo[] rows = Host.Live<LoadInfo>().OrderBy(r => r.name).ToArray();
            Assert.Equal(new[] { "Base", "Old" }, rows.Select(r => r.name_Load.text));
            Assert.Equal(new[] { "f_GreenMap", "f_SandMountains" }, rows.Select(r => r.mapName.text));
            // A frame passes before the checks, since a destroyed row is only gone at the end of
            // the frame.
            rows[1].DeleteMap();
            Host.Frame();
            Assert.False(File.Exists("Assets/SavePc/Old.xml"));
            Assert.Single(Host.Live<LoadInfo>());
            // LoadMap runs on the one row left, Base, and with no lobby joined it starts a local
            // game.
            Do("call LoadInfo.LoadMap");
            Assert.Equal("f_GreenMap", Host.ActiveScene);
            Assert.Equal("Base", ObscuredPrefs.GetString("LoadMap"));
            Assert.True(SavesAllFunctions.Local);
        }

        [Fact]
        public void SaveLoadedInTheLobbyCreatesARoomForItsMap()
        {
            Directory.CreateDirectory("Assets/SavePc");
            // The save holds one PropsBox item, so loading it must spawn exactly one
            // ItemFunctions.
            File.WriteAllText("Assets/SavePc/Castle.xml", "<s_SandCastle><PropsBox Px=\"1\" Py=\"0\" Pz=\"1\" Mass=\"50\" Gravity=\"True\" Kinematic=\"False\" /></s_SandCastle>");
            Menu();
            ToLobby();
            // Loaded while in the lobby, the save opens a room for its map instead of a local
            // game, with C0 set to 2.
            Do("call LoadInfo.LoadMap", "wait 0.2");
            Assert.Equal("s_SandCastle", Host.ActiveScene);
            Assert.Equal(2, (int)PhotonNetwork.room.customProperties["C0"]);
            Assert.Single(Host.Live<ItemFunctions>());
            Assert.False(SavesAllFunctions.Local);
            // The save stays with that room: a plain room created later starts empty.
            Do("call PlayerCanvas.PlayerDisconnect", "wait 0.2");
            ToLobby();
            Do("call PhotonMultiplayer.CreateRoom", "wait 0.2");
            Assert.Equal("f_SandMountains", Host.ActiveScene);
            Assert.Empty(Host.Live<ItemFunctions>());
        }

        [Fact]
        public void SinglePlayerLoadsTheMapThroughTheLoadingScene()
        {
            Menu();
            // LoadingScene is active straight after the call, before any frame runs.
            Do("call PhotonMultiplayer.LoadingSingleScene 3");
            Assert.Equal("LoadingScene", Host.ActiveScene);
            Host.Frames(3);
            Assert.InRange(Find<Slider>("LoadingSlider").value, 0.2f, 1f);
            Host.Seconds(0.2f);
            Assert.Equal("f_GreenMap", Host.ActiveScene);
            Assert.True(SavesAllFunctions.Local);
            Assert.NotNull(SavesAllFunctions.Instance);
        }

        [Fact]
        public void LobbyCreatesARoomWithTheChosenOptions()
        {
            Menu();
            ToLobby();
            Assert.True(Shown("LobbyMenu") && !Shown("ConnectPanel"));
            // A fresh room name is generated into the field when the lobby opens.
            Assert.Matches("^Room[0-9]+$", Find<InputField>("ServerNameInput").text);
            // Traced values: the 12.2 passed for players becomes 12 players, the TimeDropdown
            // index 3 is stored as TimeDay 4, and 300 props pass through unchanged.
            Do("type GameModDropDown 1", "call PhotonMultiplayer.ChangeGameMode", "call PhotonMultiplayer.ChangeMaxPlayerInRoomSlider 12.2",
               "call PhotonMultiplayer.ChangeMaxPropsInRoomSlider 300", "type TimeDropdown 3", "call PhotonMultiplayer.ChangeTimeDay",
               "type ServerNameInput Arena", "call PhotonMultiplayer.CreateRoom", "wait 0.2");
            Assert.Equal("dm_inferno", Host.ActiveScene);
            Room room = PhotonNetwork.room;
            Assert.Equal("Arena", room.name);
            Assert.Equal(12, room.maxPlayers);
            Assert.Equal(new object[] { 2, 1, 300, 4 }, new[] { "C1", "C0", "MaxProps", "TimeDay" }.Select(k => room.customProperties[k]));
        }

        [Fact]
        public void ServerListJoinsOnlyOpenRoomsWithTheRightPasswordAndBacksOut()
        {
            Menu();
            ToLobby();
            // Two rooms are added: one already at its 4-player limit and one with a password. The
            // lobby count of 6 is one more than their 4 + 1 players.
            PhotonServer.AddRoom("Full", 4, 4, PhotonServer.RoomProperties(1, 1));
            PhotonServer.AddRoom("Locked", 1, 8, PhotonServer.RoomProperties(3, 1, "pw"));
            Do("call PhotonMultiplayer.UpdateServerList", "wait 0.1");
            ServerInfo[] rows = Host.Live<ServerInfo>().ToArray();
            // Rows follow the server's order, Full first and Locked last, which the Last() call
            // below relies on.
            Assert.Equal(new[] { "Full|4/4|Free|f_SandMountains|False", "Locked|1/8|Surivavl(Test)|s_SandCastle|True" },
                         rows.Select(r => r.NameServer.text + "|" + r.playerNumber.text + "|" + r.GameMode.text + "|" + r.GameMap.text + "|" + r.PasswordImage.activeSelf));
            Assert.Equal("ONLINE : 6", Text("PlayersInLobby"));
            // The full room must refuse the join, and a wrong password keeps the password menu up
            // with no room joined.
            rows[0].CheckJoinRoom();
            Do("wait 0.1");
            Assert.Null(PhotonNetwork.room);
            rows[1].CheckJoinRoom();
            Do("wait 0.1", "type PasswordJoinInput nope", "call PhotonMultiplayer.JoinWithPassword", "wait 0.1");
            Assert.True(Shown("PasswordMenu"));
            Assert.Null(PhotonNetwork.room);
            // Backing out returns to the main buttons and disconnects, so the lobby must be
            // reached again before the right password is tried.
            Do("call MenuScript.BackMultyplayer", "wait 0.1");
            Assert.True(Shown("MainButtonPanel") && !Shown("LobbyMenu") && !Shown("PlayMenuPanel"));
            Assert.False(PhotonNetwork.connected);

            ToLobby();
            Do("call PhotonMultiplayer.UpdateServerList", "wait 0.1");
            Host.Live<ServerInfo>().Last().CheckJoinRoom();
            Do("type PasswordJoinInput pw", "call PhotonMultiplayer.JoinWithPassword", "wait 0.2");
            Assert.Equal("s_SandCastle", Host.ActiveScene);
            Assert.Equal("Locked", PhotonNetwork.room.name);
            Do("wait 3");
            Assert.False(PhotonNetwork.isMasterClient);   // the room's creator stays its master and spawns the mobs
            Assert.Null(Find<MobAIController>());
        }

        [Fact]
        public void LeavingTheLobbyWithNoMenuToReturnToDisconnects()
        {
            Menu();
            // Unlike ToLobby, PlayMenuPanel is never opened, so there is no menu to go back to and
            // backing out must disconnect.
            Do("call MainButtonPanel.SetActive false", "call ConnectPanel.SetActive true", "call PhotonMultiplayer.ConnectToLobby", "wait 0.1");
            Do("call MenuScript.BackMultyplayer", "wait 0.1");
            Assert.False(PhotonNetwork.connected);
            Assert.True(Shown("MainButtonPanel") && !Shown("LobbyMenu"));
        }

        [Fact]
        public void ConnectingIconSpinsAtItsSpeedAndTakesItsSize()
        {
            Menu();
            Do("call ConnectPanel.SetActive true", "wait 0.5");
            Transform icon = Find<ConnectingFX>().transform;
            Assert.Equal(0.6f, icon.localScale.x, 3);
            Assert.InRange(icon.eulerAngles.z, 100f, 112f);
        }

        [Fact]
        public void EventSystemCheckerAddsOneOnlyWhenTheSceneHasNone()
        {
            Menu();
            // The checker added its own copy, hence the (Clone) name.
            Assert.Equal("EventSystem(Clone)", Assert.Single(Host.Live<EventSystem>()).name);
            Host.LoadScene("Lobby");
            // The EventSystem is added right after the load, before any frame runs, so the checker
            // finds one and must not add another; the earlier clone must not survive the reload.
            new GameObject("SceneEventSystem").AddComponent<EventSystem>();
            Host.Frames(2);
            Assert.Equal("SceneEventSystem", Assert.Single(Host.Live<EventSystem>()).name);
        }

        [Fact]
        public void CharacterCarouselPlacesWrapsAndSnaps()
        {
            Menu();
            Do("call ShopMenu.SetActive true");
            PlayerChanges carousel = Find<PlayerChanges>();
            Assert.True(Vector3.Distance(carousel.m_Players[1].transform.position, new Vector3(3.897f, 0.3f, -2.25f)) < 0.001f);
            Assert.All(carousel.m_Players, p => Assert.True(p.activeSelf));
            // Stepping back from player 0 wraps around to 2.
            Do("call PlayerChanges.ChangePlayer -1");
            Assert.Equal(2, carousel.curent_Player);
            // The yaw is set to 88.7°, short of a full turn. After the step from 2 wraps to 0 and
            // both turn flags are set, the yaw must settle at 90 to three decimals.
            carousel.transform.rotation = Quaternion.Euler(0f, 88.7f, 0f);
            Do("call PlayerChanges.ChangePlayer 1", "wait 0.6");
            Assert.Equal(0, carousel.curent_Player);
            Assert.True(carousel.m_anim.GetBool("Rotate-90") && carousel.m_anim.GetBool("Rotate90"));
            Assert.Equal(90f, carousel.transform.eulerAngles.y, 3);
        }
    }
}
