using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Currency = ShopParamItems.VirtualCurrency;
using Catalog = ShopParamItems.CatalogVersion;

namespace Example
{
    // Scene 1 "Lobby": the menu (panels, settings, language, PlayFab shop, ads, saved maps, single player and the multiplayer lobby).
    public static class LobbyScene
    {
        static bool s_ShowAdded;

        public static void Build()
        {
            var words = new List<Text>();
            Text Label(string name, Transform parent) { Text t = Make.Text(name, parent); words.Add(t); return t; }
            GameObject Go(string name, Transform parent, bool active = true) { return Make.Go(name, parent, active); }
            T Add<T>(string name, Transform parent, bool active = true) where T : Component { return Make.Add<T>(name, parent, active); }
            Dropdown Drop(string name, Transform parent, params string[] options)
            {
                Dropdown d = Add<Dropdown>(name, parent);
                d.options = options.Select(o => new Dropdown.OptionData(o)).ToList();
                return d;
            }

            Transform canvas = Go("Canvas", null).transform;
            Transform prefabs = Go("Prefabs", null, false).transform; // the rows and the EventSystem the scripts clone

            // Main menu, play menu and the other panels of MenuPanels.
            var panels = new MenuPanels
            {
                MainMenu = Go("MainMenu", canvas),
                LobbyMenu = Go("LobbyMenu", canvas, false),
                LoadingPanel = Go("LoadingPanel", canvas, false),
                ConnectPanel = Go("ConnectPanel", canvas, false),
                GooglePlayerIcon = Add<Image>("GooglePlayerIcon", canvas).gameObject,
                RegionPanel = Go("RegionPanel", canvas, false),
            };
            Transform main = panels.MainMenu.transform;
            panels.MainButtonPanel = Go("MainButtonPanel", main);
            panels.PlayMenuPanel = Go("PlayMenuPanel", main, false);
            foreach (string label in new[] { "PlayText", "ShopText", "SettingsText", "ExitText" }) Label(label, panels.MainButtonPanel.transform);
            Label("SinglePlayerText", panels.PlayMenuPanel.transform);
            Label("MultiplayerText", panels.PlayMenuPanel.transform);
            Image timeImage = Add<Image>("TimeImage", panels.PlayMenuPanel.transform);

            ConnectingFX connecting = Add<ConnectingFX>("ConnectingIcon", panels.ConnectPanel.transform);
            connecting.speed = 200f;
            connecting.size = 0.6f;
            connecting.loading = connecting.useSize = true;
            Label("ConnectingText", panels.ConnectPanel.transform);

            // Settings panel.
            Setting setting = Add<Setting>("SettingMenu", canvas, false);
            setting.FlagsObjects = new[] { Add<Image>("Flag", setting.transform) };
            setting.SensivitySlider = Add<Slider>("SensivitySlider", setting.transform);
            setting.SensivitySlider.minValue = 0.1f;
            setting.SensivitySlider.maxValue = 10f;
            setting.SensivitySlider.value = 1f;
            setting.AudioSlider = Add<Slider>("AudioSlider", setting.transform);
            setting.AudioSlider.maxValue = 100f;
            Make.Wire(setting);
            setting.AudioSlider.onValueChanged.AddListener(setting.ChangeSound);
            setting.SensivitySlider.onValueChanged.AddListener(v => setting.ChangeSensivity());
            foreach (string label in new[] { "SoundText", "SensitivityText", "QualityText", "LanguageText" }) Label(label, setting.transform);

            // Saved maps, one LoadInfo row per save.
            SavesList saves = Add<SavesList>("SavesPanel", canvas);
            Label("SavesText", saves.transform);
            saves.parentButton = Go("Content", saves.transform).transform;
            LoadInfo saveRow = Add<LoadInfo>("SaveInfo", prefabs);
            Make.Wire(saveRow, "saveList");
            saves.SaveInfo = saveRow.gameObject;
            Make.Wire(saves);

            // The shop: items, prices, buy/accept buttons, the character carousel.
            Shop shop = Add<Shop>("ShopMenu", canvas, false);
            Transform shopMenu = Go("MainShopMenu", shop.transform).transform;
            Transform items = Go("PanelsItems", shop.transform).transform;
            GameObject Button(string name, Transform parent, string label) { GameObject b = Go(name, parent); Label(label, b.transform); return b; }
            ShopParamItems Item(Transform parent, bool active, Catalog catalog, (string name, int price, Currency currency) spec)
            {
                ShopParamItems item = Add<ShopParamItems>(spec.name, parent, active);
                item.catalogVersion = catalog;
                item.Price = spec.price;
                item.virtualCurrency = spec.currency;
                item.objectName = spec.name;
                return item;
            }
            ShopParamItems[] Items(string panel, Catalog catalog, params (string, int, Currency)[] specs)
            {
                Transform parent = Go(panel, items).transform;
                return specs.Select((s, i) => Item(parent, i == 0, catalog, s)).ToArray();
            }
            shop.CarItems = Items("Cars", Catalog.Car, ("Car01", 3000, Currency.GM), ("Car02", 5, Currency.CR));
            shop.HelicopterItems = Items("Helicopters", Catalog.Helicopters, ("AirCraft01", 3500, Currency.GM), ("AirCraft02", 10, Currency.CR));
            shop.MotoItems = Items("Bikes", Catalog.Bikes, ("Bike01", 2000, Currency.GM), ("Bike02", 0, Currency.GM));
            shop.MotoItems[1].inCase = true;
            shop.PlayerItems = Items("Players", Catalog.Players, ("Playerskin1", 0, Currency.GM), ("Playerskin2", 1500, Currency.GM), ("Player43", 20, Currency.CR));
            shop.WeaponItems = Items("Weapons", Catalog.Weapons, ("Rifle", 0, Currency.GM), ("Pistol", 0, Currency.GM));
            // Skin 0 is the weapon's own look (its name is the owned weapon's key); the others are bought.
            foreach (ShopParamItems weapon in shop.WeaponItems)
                weapon.WeaponSkins = new[] { (weapon.name, 0, Currency.GM), (weapon.name + "Gold", 2500, Currency.GM), (weapon.name + "Camo", 5, Currency.CR) }
                    .Select((s, i) => new WeaponShopSkin { Weaponskin = Item(weapon.transform, i == 0, Catalog.Weapons, s) }).ToArray();
            shop.SCVirtualValute = new Sprite("GM");
            shop.CRVirtualValute = new Sprite("CR");
            shop.GMValuteColor = new Color(1f, 0.8f, 0f, 1f);
            shop.CRValuteColor = new Color(0f, 0.8f, 1f, 1f);
            foreach (var (kind, panel) in new[] { ("Car", "Cars"), ("Heli", "Helicopters"), ("Moto", "Bikes"), ("Player", "Players"), ("Weapon", "Weapons") })
            {
                Transform parent = items.Find(panel);
                Image valute = Add<Image>("valute" + kind, parent);
                valute.sprite = shop.SCVirtualValute; // the first item of each panel costs GM
                valute.color = shop.GMValuteColor;
                typeof(Shop).GetField("valute" + kind).SetValue(shop, valute);
                typeof(Shop).GetField("m_price" + kind).SetValue(shop, Make.Text("m_price" + kind, parent));
                GameObject inCase = Make.Text("inCase" + kind, parent, "In case").gameObject;
                inCase.SetActive(false);
                typeof(Shop).GetField("inCase" + kind).SetValue(shop, inCase);
                typeof(Shop).GetField("ButonBuy" + kind).SetValue(shop, Button("ButonBuy" + kind, parent, "BuyText"));
            }
            Transform players = items.Find("Players"), weapons = items.Find("Weapons");
            shop.ButonAcceptPlayer = Button("ButonAcceptPlayer", players, "AcceptText");
            shop.ButonAcceptWeapon = Button("ButonAcceptWeapon", weapons, "AcceptText");
            shop.DontAcceptPlayerImage = Add<Image>("DontAcceptPlayerImage", players);
            shop.AcceptPlayerImage = Add<Image>("AcceptPlayerImage", players);
            shop.AcceptWeaponIM = Add<Image>("AcceptWeaponIM", weapons);
            shop.AcceptWeaponIM.enabled = false;
            shop.YouHaveCar = Make.Text("YouHaveCar", shop.transform, "You already have it").gameObject;
            shop.YouHaveCar.SetActive(false);
            shop.YouDontHaveThisPlayer = Make.Text("YouDontHaveThisPlayer", shop.transform, "You do not have this player").gameObject;
            shop.YouDontHaveThisPlayer.SetActive(false);
            shop.i_InputKeyCode = Add<InputField>("KeyCodeInput", shopMenu);
            Make.Wire(shop);

            PlayerChanges carousel = Add<PlayerChanges>("PlayerCarousel", players);
            carousel.m_Players = Enumerable.Range(0, shop.PlayerItems.Length).Select(i => Go("Character" + i, carousel.transform, false)).ToArray();
            carousel.m_anim = carousel.gameObject.AddComponent<Animator>();
            carousel.m_anim.AddClipEvent("Rotate90", true, "RoundObject", 0.5f);
            carousel.m_anim.AddClipEvent("Rotate-90", true, "RoundObject", 0.5f);

            // PlayFab: the sign-in, the manager and the shop's PlayFab side.
            GameObject playFab = Go("PlayFab", null);
            PlayFabShop playFabShop = playFab.AddComponent<PlayFabShop>();
            playFab.AddComponent<PlayFabManager>().s_PlayerFabShop = playFabShop;
            playFab.AddComponent<PlayFabSingleTon>();
            shop.m_PlayFabShop = playFabShop;
            playFabShop.m_MyCoinsSC = new[] { Make.Text("CoinsGM", main, "0"), Make.Text("ShopCoinsGM", shopMenu, "0") };
            playFabShop.m_MyCoinsCR = new[] { Make.Text("CoinsCR", main, "0"), Make.Text("ShopCoinsCR", shopMenu, "0") };
            playFabShop.PurchaseItemLoading = Make.Text("PurchaseItemLoading", shop.transform, "Purchase...").gameObject;
            playFabShop.PurchaseItemLoading.SetActive(false);
            playFabShop.PanelsItems = items.gameObject;
            playFabShop.MainShopMenu = shopMenu.gameObject;
            playFabShop.couponsInputField = Add<InputField>("CouponInput", shopMenu);

            // The multiplayer lobby.
            Transform lobby = panels.LobbyMenu.transform;
            SavesAllFunctions savesAll = Add<SavesAllFunctions>("SavesAllFunctions", null);
            PhotonMultiplayer multi = Add<PhotonMultiplayer>("Multiplayer", null);
            multi.versionPhoton = "1.0";
            multi.m_SavesAllFunct = savesAll;
            multi.m_TouchPad = Add<TouchPad>("TouchPad", null, false);
            multi.m_ServerList = new List<GameObject>();
            multi.PlayerNameInputField = Add<InputField>("PlayerNameInput", main);
            multi.ServerNameInputField = Add<InputField>("ServerNameInput", lobby);
            multi.PasswrodFieldCreate = Add<InputField>("PasswordCreateInput", lobby);
            multi.GameModDropDown = Drop("GameModDropDown", lobby, "Free", "DeathMatch", "Survival", "Private");
            multi.FreeDropDown = Drop("FreeDropDown", lobby, World.MapScenes.Take(8).ToArray());
            multi.DeathMatchDropDown = Drop("DeathMatchDropDown", lobby, "dm_inferno");
            multi.SurvivalDropDown = Drop("SurvivalDropDown", lobby, "s_SandCastle");
            multi.DeathMatchDropDown.gameObject.SetActive(false);
            multi.SurvivalDropDown.gameObject.SetActive(false);
            multi.TimeDropdown = Drop("TimeDropdown", lobby, "Morning", "Day", "Evening", "Night");
            multi.PlayerCountSlider = Add<Slider>("PlayerCountSlider", lobby);
            multi.PlayerCountSlider.minValue = 2f;
            multi.PlayerCountSlider.maxValue = 10.4f;
            multi.PlayerCountSlider.value = 4f;
            multi.PlayerCountSlider.onValueChanged.AddListener(multi.ChangeMaxPlayerInRoomSlider);
            multi.PlayerCountTextSlider = Make.Text("PlayerCountText", lobby, "4");
            multi.PropsCountTextSlider = Make.Text("PropsCountText", lobby, "250");
            multi.PlayersInLobby = Make.Text("PlayersInLobby", lobby);
            multi.ServerList = Go("ServerList", lobby);
            multi.PasswordMenu = Go("PasswordMenu", lobby, false);
            multi.PasswrodFieldJoin = Add<InputField>("PasswordJoinInput", multi.PasswordMenu.transform);
            Label("CreateRoomText", lobby);
            Label("RefreshText", lobby);
            ServerInfo serverRow = Add<ServerInfo>("ServerInfo", prefabs);
            Make.Wire(serverRow, "PasswordImage");
            serverRow.PasswordImage = Add<Image>("PasswordImage", serverRow.transform, false).gameObject;
            multi.ServerInfo = serverRow.gameObject;

            MenuScript menu = Add<MenuScript>("Menu", null);
            menu.m_Shops = shop;
            menu.MenuPanels = panels;
            menu.SettingScript = setting;
            menu.Multiplayer = multi;
            menu.TimeSprites = new[] { "Morning", "Day", "Evening", "Night" }.Select(n => new Sprite(n)).ToArray();
            timeImage.sprite = menu.TimeSprites[0];

            LocalManager local = Add<LocalManager>("LocalManager", null);
            local.LanguageSprite = new[] { new Sprite("FlagRu"), new Sprite("FlagEn") };
            local.translate_text = words.ToArray();
            setting.FlagsObjects[0].sprite = local.LanguageSprite[1];

            EventSystemChecker checker = Add<EventSystemChecker>("EventSystemChecker", null);
            checker.eventSystem = Add<EventSystem>("EventSystem", prefabs).gameObject;

            if (!s_ShowAdded)
            {
                s_ShowAdded = true;
                Commands.ShowSections.Add(State);
            }
        }

        // The menu's state that no Text shows: volume, quality, language, the shop items on view, the time of day, Photon.
        static string State()
        {
            if (Host.ActiveScene != "Lobby" || LocalManager.Instance == null) return null;
            string shop = string.Join(", ", Host.Live<ShopParamItems>().Select(i => i.name));
            ConnectingFX icon = Host.Live<ConnectingFX>().FirstOrDefault();
            PlayerChanges carousel = Host.Live<PlayerChanges>().FirstOrDefault();
            EventSystem events = Host.Live<EventSystem>().FirstOrDefault();
            return "menu: volume " + AudioListener.volume.ToString("0.##", CultureInfo.InvariantCulture)
                   + ", quality " + QualitySettings.names[QualitySettings.GetQualityLevel()]
                   + ", language " + LocalManager.Instance.language + ", time of day " + SavesAllFunctions.TimeDay
                   + (shop.Length > 0 ? ", shop shows " + shop : "")
                   + (carousel != null ? ", carousel player " + carousel.curent_Player + " yaw " + Mathf.Round(carousel.transform.eulerAngles.y) : "")
                   + (icon != null ? ", connecting icon " + Mathf.Round(icon.transform.eulerAngles.z) + "° size " + icon.transform.localScale.x.ToString("0.##", CultureInfo.InvariantCulture) : "")
                   + (events != null ? ", " + events.name : "")
                   + ", photon " + (PhotonNetwork.inRoom ? "in room " + PhotonNetwork.room.name : PhotonNetwork.insideLobby ? "in lobby" : PhotonNetwork.connected ? "connected" : "offline");
        }
    }
}
