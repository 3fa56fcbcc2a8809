/*
 * Builds a map scene's objects in code. It lays a flat static ground, a starting camera and four
 * trigger walls around the play area, then a time-of-day manager whose parts all start hidden. The
 * GameManager is wired with a PhotonView, a save component, player materials, two spawn points,
 * the HUD that Hud assembles and that time manager. Last come the event-system checker and
 * WorldObjects.Build, which must run after GameManager exists because it finds GameManager with
 * FindObjectOfType and hands it the mob spawner.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The map scenes that LoadingScene names: one builder serves them all.
    public static class MapScene
    {
        public static void Build()
        {
            GameObject ground = Make.Go("Ground");
            ground.isStatic = true;
            BoxCollider floor = ground.AddComponent<BoxCollider>();
            // A box 1 high centred at y = -0.5 puts its top face at y = 0, the height the spawn
            // points use; 400 by 400 spans -200 to 200 on x and z.
            floor.center = new Vector3(0f, -0.5f, 0f);
            floor.size = new Vector3(400f, 1f, 400f);

            // The scene's camera until the player's own takes over.
            GameObject view = Make.Go("Main Camera");
            view.transform.position = new Vector3(0f, 10f, -20f);
            PlayerPrefabs.MainCamera(view);

            // The map's edge: a player touching it respawns, an item or vehicle is removed.
            for (int i = 0; i < 4; i++)
            {
                Border border = Make.Add<Border>("Border" + i);
                // Turning (0, 25.01, 100) by 90° steps about y gives (0, 25.01, 100), (100, 25.01,
                // 0), (0, 25.01, -100) and (-100, 25.01, 0), so four 200-wide walls close a 200 by
                // 200 square inside the larger ground.
                border.transform.position = Quaternion.Euler(0f, 90f * i, 0f) * new Vector3(0f, 25.01f, 100f);
                border.transform.rotation = Quaternion.Euler(0f, 90f * i, 0f);
                BoxCollider wall = border.gameObject.AddComponent<BoxCollider>();
                // 50 high around a centre at 25.01, each wall spans about y 0.01 to 50.01.
                wall.size = new Vector3(200f, 50f, 2f);
                wall.isTrigger = true;
            }

            // Created before GameManager so it can be handed over as ManageTime below.
            ManagerTime time = Make.Wire(Make.Add<ManagerTime>("ManagerTime"));
            foreach (GameObject part in new[] { time.MorningPrefab, time.EveningPrefab, time.NightPrefab, time.NightLight }) part.SetActive(false);

            GameManager manager = Make.Add<GameManager>("GameManager");
            manager.gameObject.AddComponent<PhotonView>().viewID = 1;
            // The save component starts with an empty list rather than null.
            manager.gameObject.AddComponent<SaveAndLoad>().objsSave = new List<Transform>();
            manager.m_PlayerMaterial = Make.Many<Material>("PlayerSkin", null, 44);
            // An empty array rather than null.
            manager.RPVechiles = new GameObject[0];
            // Two points 20 apart on the line z = -30, level with the ground's top face.
            manager.SpawnPosition = new[] { SpawnPoint("SpawnPoint0", 0f, -30f), SpawnPoint("SpawnPoint1", 20f, -30f) };
            manager.PlayerCanvas = Hud();
            manager.ManageTime = time;
            manager.connectedPlayers = new List<GameObject>();

            Make.Add<EventSystemChecker>("EventSystemChecker").eventSystem = Host.Prefab("EventSystem");
            WorldObjects.Build();
        }

        /// <summary>
        /// A bare object that serves only as a world position for spawning.
        /// </summary>
        static Transform SpawnPoint(string name, float x, float z)
        {
            Transform point = Make.Go(name).transform;
            point.position = new Vector3(x, 0f, z);
            return point;
        }

        // The player's HUD (PlayerCanvas), hidden until GameManager spawns the player.
        static GameObject Hud()
        {
            PlayerCanvas hud = Make.Add<PlayerCanvas>("PlayerCanvas", null, false);
            hud.gameObject.AddComponent<ControlPanel>();
            hud.gameObject.AddComponent<controlHub>();
            Transform root = hud.transform;

            // On foot: the look pad, the move stick, the weapon images and panel, the spawn menu.
            Transform controls = hud.PlayerControlerCanvas = Make.Go("PlayerControlerCanvas", root).transform;
            hud.m_TouchPad = Make.Add<TouchPad>("TouchPad", controls);
            // Built with its RectTransform from the start and parented with worldPositionStays
            // false, so it keeps its local layout under the controls.
            Joystick stick = new GameObject("Joystick", typeof(RectTransform)).AddComponent<Joystick>();
            stick.transform.SetParent(controls, false);
            stick.radius = 100f;
            stick.JoyModel = Make.Go("JoyModel", stick.transform);
            stick.JoySphere = Make.Go("JoySphere", stick.transform);
            hud.m_Joystick = stick;
            hud.m_WeaponMenu = Make.Go("WeaponMenu", controls, false);
            string[] weapons = { "GravityGun", "Rifle", "Pistol", "Sniper", "RPG" };
            // One WeaponImage per name, in the order of the array: each pairs an on-screen image
            // under the controls with a change button in the weapon menu.
            hud.weaponImage = weapons.Select(w => new WeaponImage
            {
                WeaponImageUi = Icon(w + "Image", controls, w),
                WeaponChangeImageUI = Icon(w + "Button", hud.m_WeaponMenu.transform, w).gameObject
            }).ToArray();
            // Only the first entry, GravityGun, keeps its image visible; the other four start
            // disabled.
            foreach (WeaponImage image in hud.weaponImage.Skip(1)) image.WeaponImageUi.enabled = false;
            hud.disableCanvasObj = new[] { Make.Go("PropsButton", controls).transform, Make.Go("GravityGunButtons", controls).transform };
            hud.PropsMenu = Make.Go("PropsMenu", controls, false);
            Make.Text("PropsBox", hud.PropsMenu.transform, "PropsBox");
            // The entries use the same names that WorldPrefabs registers for the car, bike,
            // helicopter and plane, each paired with a text object in the props menu.
            hud.PropsMenu.AddComponent<CheckForHave>().m_CheckItemCar = new[] { "Car01", "Bike01", "Heli01", "AirCraft01" }
                .Select(n => new CheckItem { nameObject = n, m_object = Make.Text(n, hud.PropsMenu.transform, n).gameObject }).ToArray();
            hud.ChatButtonCanvas = Make.Text("ChatButton", controls, "CHAT").transform;

            // In a vehicle: each kind's controls; the car's look pad swaps AutoCam and FreeLookCam.
            hud.CarControlerCanvas = Panel("CarControlerCanvas", root, "CAR CONTROLS");
            Make.Add<TouchPad>("CarTouchPad", hud.CarControlerCanvas).inCar = true;
            hud.HeliControlCanvas = Panel("HeliControlCanvas", root, "HELICOPTER CONTROLS");
            hud.BikeControlCanvas = Panel("BikeControlCanvas", root, "BIKE CONTROLS");
            hud.TankControlCanvas = Panel("TankControlCanvas", root, "TANK CONTROLS");

            // Chat: the full panel (closed) with its input, the overlay with the last lines.
            hud.ChatCanvas = Make.Go("ChatCanvas", root, false).transform;
            hud.ChatSpawnPos = Make.Go("ChatSpawnPos", hud.ChatCanvas).transform;
            hud.ChatSlider = Make.Add<Scrollbar>("ChatSlider", hud.ChatCanvas);
            hud.m_ChatInput = Make.Add<InputField>("ChatInput", hud.ChatCanvas);
            hud.ChatLocalCanvas = Make.Go("ChatLocalCanvas", root).transform;
            hud.ChatSpawnPosLocal = Make.Go("ChatSpawnPosLocal", hud.ChatLocalCanvas).transform;

            // The escape menu and its panels: graphics, the room's player list, save.
            hud.OptionMenuCanvas = Panel("OptionMenuCanvas", root, "OPTIONS");
            hud.GraphicsMenuCanvas = Make.Go("GraphicsMenuCanvas", root, false).transform;
            hud.ToggleDepth = Toggle("ToggleDepth", hud.GraphicsMenuCanvas);
            hud.ToggleSSAO = Toggle("ToggleSSAO", hud.GraphicsMenuCanvas);
            hud.ToggleBloom = Toggle("ToggleBloom", hud.GraphicsMenuCanvas);
            hud.RoomMenuCanvas = Make.Go("RoomMenuCanvas", root, false).transform;
            hud.SpawnTranformPlayerInRoom = Make.Go("PlayerList", hud.RoomMenuCanvas).transform;
            hud.SaveMenuCanvas = Make.Go("SaveMenuCanvas", root, false).transform;
            InputField saveName = Make.Add<InputField>("SaveName", hud.SaveMenuCanvas);
            // The input field draws its text in the same Text that the HUD holds as SaveNameText.
            saveName.textComponent = hud.SaveNameText = Make.Text("SaveNameText", saveName.transform);

            hud.m_ImageBloodEffect = Make.Add<Image>("BloodEffect", root);
            // Alpha 0 leaves the blood overlay invisible until its colour is changed.
            hud.m_ImageBloodEffect.color = new Color(1f, 1f, 1f, 0f);
            hud.CanvasRestart = Panel("CanvasRestart", root, "RESPAWN").gameObject;
            hud.YouKick = Panel("YouKick", root, "YOU HAVE BEEN KICKED").gameObject;
            hud.YouDontHaveCarText = Panel("YouDontHaveCarText", root, "YOU DON'T HAVE THIS VEHICLE");
            hud.PlayerKickText = Panel("PlayerKickText", root, "PLAYER KICKED");
            hud.pricel = Icon("pricel", root, "Crosshair").gameObject;
            hud.pricelAWP = Icon("pricelAWP", root, "SniperScope").gameObject;
            // Of the two crosshairs, only the plain one starts visible.
            hud.pricelAWP.SetActive(false);
            Make.Wire(hud, "m_TouchPad", "m_Joystick");
            return hud.gameObject;
        }

        /// <summary>
        /// An Image whose sprite is created from the given name.
        /// </summary>
        static Image Icon(string name, Transform parent, string sprite)
        {
            Image image = Make.Add<Image>(name, parent);
            image.sprite = new Sprite(sprite);
            return image;
        }

        // A hidden panel, labelled so that `show` names it when it opens.
        static Transform Panel(string name, Transform parent, string label)
        {
            // The panel is the label's own object, so callers that need a GameObject take the
            // returned transform's gameObject.
            Text text = Make.Text(name, parent, label);
            text.gameObject.SetActive(false);
            return text.transform;
        }

        /// <summary>
        /// Each graphics toggle starts switched on.
        /// </summary>
        static Toggle Toggle(string name, Transform parent)
        {
            Toggle toggle = Make.Add<Toggle>(name, parent);
            toggle.isOn = true;
            return toggle;
        }
    }
}
