/*
 * End-to-end tests that drive the player on the f_GreenMap scene, either single-player or in a
 * simulated Photon room, and check the resulting game state. Single and Online set the static
 * SavesAllFunctions flags first, because the map reads them when it starts. Each test then feeds
 * input or scripted commands through Do, advances simulated time and asserts on the player, HUD,
 * saved ObscuredPrefs and network state. Target and Named build or look up the objects the weapon
 * and menu tests act on. Many asserts sit just before and after a timer expires, so the exact wait
 * lengths are part of what is checked.
 */
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : GameTest
    {
        // Single player as the menu starts it (the kept SavesAllFunctions with Local set), the player spawned.
        PlayerMain Single(int timeDay = 1)
        {
            // The saves object is built before the scene loads and kept across loads with
            // DontDestroyOnLoad, so it exists when f_GreenMap starts.
            SavesAllFunctions saves = Host.Build(() => Make.Add<SavesAllFunctions>("SavesAllFunctions"));
            Object.DontDestroyOnLoad(saves.gameObject);
            // Local and TimeDay are static and must be set before LoadScene, since the map chooses
            // single-player spawning and time of day as it starts.
            SavesAllFunctions.Local = true;
            SavesAllFunctions.TimeDay = timeDay;
            Host.LoadScene("f_GreenMap");
            // The wait of 1.5 seconds covers the spawn delay: the first map-start test shows the
            // player appears between 0.4 and 0.6 seconds after the load.
            Host.Seconds(1.5f);
            return PlayerMain.Instance;
        }

        // A room as the menu creates it (mode, map 3, prop limit, time of day), or another player's that this one joins, then its map.
        PlayerMain Online(int mode = 1, int maxProps = 250, int timeDay = 1, bool join = false)
        {
            // Clearing Local is what makes the map network-instantiate the player instead of
            // spawning it locally. It has to be done explicitly because a previous Single call may
            // have left it true.
            SavesAllFunctions.Local = false;
            PhotonNetwork.playerName = "Tester";
            PhotonNetwork.ConnectUsingSettings("1.0");
            // One frame passes between connecting and the room request so the connection can
            // advance first.
            Host.Frame();
            // Join and create pass the same room properties (mode, map 3, an empty string, prop
            // limit, time of day), so the map sees the same settings either way. When joining, the
            // room already exists, so this client is not its creator.
            if (join) PhotonNetwork.JoinRoom(PhotonServer.AddRoom("Room", 1, 4, PhotonServer.RoomProperties(mode, 3, "", maxProps, timeDay)).name);
            else PhotonNetwork.CreateRoom("Room", new RoomOptions { maxPlayers = 4, customRoomProperties = PhotonServer.RoomProperties(mode, 3, "", maxProps, timeDay) }, TypedLobby.Default);
            // A frame after the room call lets the join or create finish before the map loads and
            // reads the room's properties.
            Host.Frame();
            Host.LoadScene("f_GreenMap");
            Host.Seconds(1f);
            return PlayerMain.Instance;
        }

        /// <summary>
        /// Shorthand for the HUD singleton. It is read fresh on each access, so it follows the HUD
        /// of the scene currently loaded.
        /// </summary>
        static PlayerCanvas Hud { get { return PlayerCanvas.Instance; } }

        /// <summary>
        /// Searches every root and includes inactive children, so it can find hidden menu buttons
        /// such as Bike01 that an active-only lookup would miss. It returns the first object with a
        /// matching name, or null when there is none.
        /// </summary>
        static GameObject Named(string name)
        {
            return Host.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
        }

        // A target standing `distance` ahead of the player's camera, level with it: a body with Health and the given tag.
        static T Target<T>(PlayerMain player, float distance, string tag, float hp = 100f) where T : Health
        {
            // The spawn point is worked out from the camera when Target is called, so a later
            // camera turn makes the shot miss the target.
            Transform cam = player.m_MainCamera;
            // Forward is flattened to the horizontal plane, so the distance is measured along the
            // ground whatever the camera pitch is.
            Vector3 ahead = new Vector3(cam.forward.x, 0f, cam.forward.z).normalized;
            return Host.Build(() =>
            {
                GameObject go = Make.Go("Target");
                go.tag = tag;
                go.layer = LayerMask.NameToLayer("Vechiles");
                // Example: with distance 10 the box centre is 10 units ahead and 1 unit below the
                // camera. The 4-unit box spans from 3 below to 1 above camera height, so a shot
                // along the camera line hits it.
                go.transform.position = cam.position + ahead * distance - Vector3.up;
                go.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
                // Gravity is off so the target stays where it was placed until a hit moves it; the
                // rocket test relies on its velocity being zero before the explosion.
                go.AddComponent<Rigidbody>().useGravity = false;
                go.AddComponent<PhotonView>();
                T health = go.AddComponent<T>();
                health.MaxHP = hp;
                return health;
            });
        }

        /// <summary>
        /// Applies one frame of Mouse Y input. The weapon tests call it before firing at a Target
        /// so the camera line runs toward the box.
        /// </summary>
        static void LookLevel() { Host.Axis("Mouse Y", 7.5f); Host.Frame(); }

        // Map start

        [Fact]
        public void SinglePlayerSpawnsAfterHalfASecondWithTheSavedQualityAndTimeOfDay()
        {
            // Saved quality 2 and TimeDay 3 should show up once the map starts: quality level 2,
            // the evening prefab and day light on, the morning prefab and night light off.
            ObscuredPrefs.SetInt("QualitySetting", 2);
            SavesAllFunctions.Local = true;
            SavesAllFunctions.TimeDay = 3;
            Object.DontDestroyOnLoad(Host.Build(() => Make.Add<SavesAllFunctions>("Saves")).gameObject);
            Host.LoadScene("f_GreenMap");
            // The player must not exist at 0.4 seconds but must exist by 0.6 seconds, which pins
            // the spawn delay to about half a second.
            Host.Seconds(0.4f);
            Assert.Null(Find<PlayerMain>());
            Host.Seconds(0.2f);
            Assert.NotNull(Find<PlayerMain>());
            Assert.Equal(2, QualitySettings.GetQualityLevel());
            ManagerTime time = Find<ManagerTime>();
            Assert.True(time.EveningPrefab.activeSelf && time.DayLight.activeSelf);
            Assert.False(time.MorningPrefab.activeSelf || time.NightLight.activeSelf);
        }

        [Fact]
        public void InARoomThePlayerIsNetworkInstantiatedWithSkinAndAdminAndTheRoomsTimeOfDay()
        {
            // CurrentPlayer 2 should reach the player through its instantiation data { 2, false,
            // false }, which selects the PlayerSkin2 material and leaves admin off.
            ObscuredPrefs.SetInt("CurrentPlayer", 2);
            ObscuredPrefs.SetBool("Depth", false);
            PlayerMain player = Online(timeDay: 4);
            Assert.False(Camera.main.GetComponent<DepthOfFieldDeprecated>().enabled);
            Assert.Equal(new object[] { 2, false, false }, player.photonView.instantiationData);
            Assert.False((bool)player.admin);
            Assert.StartsWith("PlayerSkin2", player.PlayerSkinnedrMeshRenderer.material.name);
            Assert.True(Find<ManagerTime>().NightPrefab.activeSelf);
        }

        [Fact]
        public void AMapStartedWithNoRoomJoinsTheTestRoom()
        {
            // Neither Single nor Online runs here, so the test checks what the map does by itself
            // when no room was set up: it ends in a room named ROOOMNAME and owns the player's
            // view.
            Host.LoadScene("f_GreenMap");
            Host.Seconds(0.2f);
            Assert.Equal("ROOOMNAME", PhotonNetwork.room.name);
            Assert.True(PlayerMain.Instance.photonView.isMine);
        }

        // Player and HUD set-up

        [Fact]
        public void PlayerSetUpDetachesTheCamerasAndAppliesTheSavedSettings()
        {
            // A saved sensitivity of 3.27 is expected to become 3.2 on the player and on both
            // free-look cameras. Since 4.56 becomes 4.5 in the settings test, the value is cut to
            // one decimal, not rounded.
            ObscuredPrefs.SetFloat("Sensivity", 3.27f);
            ObscuredPrefs.SetBool("Depth", false);
            PlayerMain player = Single();
            // Both free-look cameras are expected to have no parent after set-up, yet the player
            // camera still follows: after the player moves 5 units, it is within 0.1 of the player
            // one second later.
            Assert.Null(player.s_FreeLookCamPlayer.transform.parent);
            Assert.Null(player.s_FreeLookCamCar.transform.parent);
            Assert.Equal(3.2f, player.currentSensivity, 3);
            Assert.Equal(3.2f, player.s_FreeLookCamCar.m_TurnSpeed, 3);
            Assert.Equal(3.2f, player.s_FreeLookCamPlayer.m_TurnSpeed, 3);
            Assert.False(Hud.ToggleDepth.isOn);
            Assert.False(Camera.main.GetComponent<DepthOfFieldDeprecated>().enabled);
            Assert.True(Camera.main.GetComponent<BloomOptimized>().enabled);
            // The HUD's first weapon image and weapon 0's image must be the same component, so the
            // HUD and the weapon share one UI image.
            Assert.Same(Hud.weaponImage[0].WeaponImageUi, player.WeaponsFunctions[0].weaponImage.WeaponImageUi);
            Assert.True(Hud.weaponImage[0].WeaponImageUi.enabled);
            // In single-player the chat button stays hidden; the game-mode-2 test checks the
            // opposite in a room.
            Assert.False(Hud.ChatButtonCanvas.gameObject.activeSelf);
            player.transform.position += new Vector3(5f, 0f, 0f);
            Host.Seconds(1f);
            Assert.InRange(Vector3.Distance(player.s_FreeLookCamPlayer.transform.position, player.transform.position), 0f, 0.1f);
        }

        [Fact]
        public void GameMode2HidesTheListedHudObjectsAndARoomKeepsTheChatButton()
        {
            Online(mode: 2);
            // With mode 2, every object in disableCanvasObj must end up inactive.
            Assert.All(Hud.disableCanvasObj, t => Assert.False(t.gameObject.activeSelf));
            Assert.True(Hud.ChatButtonCanvas.gameObject.activeSelf);
        }

        // Move and look

        [Fact]
        public void TheAxesMoveThePlayerAlongTheCameraAndTheMouseTurnsTheCamera()
        {
            PlayerMain player = Single();
            Vector3 start = player.transform.position;
            // Vertical held at 1 for one second moves the player 4 to 6 units along +z, which
            // matches the camera's forward at spawn.
            Do("axis Vertical 1", "wait 1", "axis Vertical 0");
            Assert.InRange(player.transform.position.z - start.z, 4f, 6f);
            // A Mouse X input of 45 is expected to leave the player camera at a yaw of 90 degrees.
            Do("axis Mouse X 45");
            Assert.Equal(90f, player.s_FreeLookCamPlayer.transform.eulerAngles.y, 1);
        }

        // Spawn from the menu

        [Fact]
        public void SpawnMenuPlacesPropsAndVehiclesWhereTheCameraLooks()
        {
            PlayerMain player = Single();
            // The spawned box must be the first thing hit by a 40-unit ray from the camera, and 5
            // to 10 units ahead of the player along z.
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.5");
            Transform box = Find<ItemFunctions>("PropsBox").transform;
            RaycastHit hit;
            Physics.Raycast(player.m_MainCamera.position, player.m_MainCamera.forward, out hit, 40f);
            Assert.Same(box, hit.transform);
            Assert.InRange(box.position.z - player.transform.position.z, 5f, 10f);
            Do("call PlayerCanvas.SpawnObject Car01", "call PlayerCanvas.SpawnObject Bike01", "call PlayerCanvas.SpawnObject Heli01",
               "call PlayerCanvas.SpawnObject AirCraft01", "call PlayerCanvas.SpawnObject PropsNothing", "wait 0.5");
            Assert.True(Find<CarFunctions>() && Find<BikeFunction>() && Find<HelicopterFunctions>());
            // After the five further spawns, the test expects exactly five ItemFunctions more than
            // 5 units ahead of the player.
            Assert.Equal(5, Host.Live<ItemFunctions>().Count(i => i.transform.position.z > player.transform.position.z + 5f));
        }

        [Fact]
        public void InARoomEachPropCountsAndMaxPropsStopsTheNext()
        {
            // With the room's prop limit at 1, the first box raises the room item score to 1. The
            // second spawn is refused, so one box remains and the score stays at 1.
            Online(maxProps: 1);
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.7");
            Assert.Equal(1, RoomPropertyFunction.GetItemScore());
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.7");
            Assert.Single(Host.Live<ItemFunctions>(), i => i.name == "PropsBox");
            Assert.Equal(1, RoomPropertyFunction.GetItemScore());
        }

        // Gravity gun

        [Fact]
        public void GravityGunHoldsMovesFreezesThrowsAndDeletes()
        {
            PlayerMain player = Single();
            // The grabbed box is moved through its parent transform, so every distance in this
            // test is measured from the camera to box.transform.parent.
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.5", "call PlayerCanvas.GetObject", "wait 0.5");
            Rigidbody box = Find<ItemFunctions>("PropsBox").GetComponent<Rigidbody>();
            Transform cam = player.m_MainCamera;
            Assert.Contains("holding PropsBox", Commands.Show());
            float held = Vector3.Distance(cam.position, box.transform.parent.position);
            // Holding the minus scroll for half a second, then releasing it, pulls the held box
            // in; a second later it is 5 to 5.4 units nearer the camera.
            Do("call PlayerCanvas.ScrollObectMinusDown", "wait 0.5", "call PlayerCanvas.ScrollObjectMinusUp", "wait 1");
            float nearer = Vector3.Distance(cam.position, box.transform.parent.position);
            Assert.InRange(held - nearer, 5f, 5.4f);
            // Rotate mode sets the camera turn speed to 0 so mouse input turns the prop instead;
            // the second RotateObject call restores a turn speed of 2.
            Do("call PlayerCanvas.RotateObject");
            Assert.Equal(0f, player.s_FreeLookCamPlayer.m_TurnSpeed);
            // Scrolling by 2 pushes the held box 2 units farther out, measured against the
            // distance after the pull-in.
            Do("scroll 2", "wait 1");
            Assert.Equal(nearer + 2f, Vector3.Distance(cam.position, box.transform.parent.position), 1);
            // Key F freezes the prop where it is: it becomes kinematic and is released from its
            // parent.
            Do("call PlayerCanvas.RotateObject", "key F");
            Assert.Equal(2f, player.s_FreeLookCamPlayer.m_TurnSpeed);
            Assert.True(box.isKinematic && box.transform.parent == null);
            // Grabbing again, then holding fire for 0.3 seconds and releasing, throws the box at
            // 22.5 to 45 units per second along the camera's forward (dot product above 0.99).
            Do("call PlayerCanvas.GetObject", "call PlayerCanvas.GetButtonDownFire", "wait 0.3", "call PlayerCanvas.GetButtonUpFire");
            Assert.InRange(box.velocity.magnitude, 22.5f, 45f);
            Assert.True(Vector3.Dot(box.velocity.normalized, cam.forward) > 0.99f);
            // Holding Q while firing deletes the prop being aimed at: the count of boxes goes from
            // 2 back to 1. The fire calls go straight to the HUD while Q is still held.
            Do("wait 1", "call PlayerCanvas.SpawnObject PropsBox", "wait 0.5", "hold Q", "wait 0.3");
            Assert.Equal(2, Host.Live<ItemFunctions>().Count(i => i.name == "PropsBox"));
            Hud.GetButtonDownFire();
            Hud.GetButtonUpFire();
            Do("wait 0.3", "release Q");
            Assert.Single(Host.Live<ItemFunctions>(), i => i.name == "PropsBox");
        }

        [Fact]
        public void GravityGunHoldingAPropDeletesNothingAndStillDropsIt()
        {
            Single();
            // The second box is grabbed, pushed 12 units out, and the view is turned back to the
            // first box. Holding Q while carrying a prop must delete nothing, so both boxes
            // remain.
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.5", "axis Mouse X 45", "wait 0.5", "call PlayerCanvas.SpawnObject PropsBox", "wait 0.5",
               "call PlayerCanvas.GetObject", "wait 0.2", "scroll 12", "wait 0.5", "axis Mouse X -45", "wait 1.5", "hold Q", "wait 0.6", "release Q");
            Assert.Equal(2, Host.Live<ItemFunctions>().Count(i => i.name == "PropsBox"));
            // Here GetObject acts as a drop, since the box is already held, and the holding state
            // must clear.
            Do("call PlayerCanvas.GetObject");
            Assert.DoesNotContain("holding", Commands.Show());
        }

        [Fact]
        public void GravityGunDroppingARemotePropBeforeTheDelayedGrabLeavesItFree()
        {
            Online();
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.7");
            // Once another player becomes master client, the box belongs to someone else, so the
            // grab is delayed.
            PhotonNetwork.SetMasterClient(PhotonServer.PlayerJoin("Bob"));
            // The second GetObject, 0.1 seconds after the first, drops the box before the delayed
            // grab lands. The box must then be neither taken nor kinematic.
            Do("wait 0.1", "call PlayerCanvas.GetObject", "wait 0.1", "call PlayerCanvas.GetObject", "wait 0.5");
            ItemFunctions box = Find<ItemFunctions>("PropsBox");
            Assert.False(box.m_Take || box.m_Rigidibody.isKinematic);
        }

        [Fact]
        public void GravityGunRefusesABusAndAnOccupiedVehicle()
        {
            PlayerMain player = Single();
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.5");
            // Renaming the box to Bus is enough to make it refused, so the refusal depends on the
            // object's name.
            Find<ItemFunctions>("PropsBox").name = "Bus";
            Do("call PlayerCanvas.GetObject", "wait 0.2");
            Assert.DoesNotContain("holding", Commands.Show());
            Object.Destroy(Named("Bus"));
            Do("call PlayerCanvas.SpawnObject Car01", "wait 1");
            // A car counts as occupied when b_PlayerInCar is set, and the gravity gun must then
            // refuse to hold it.
            Find<CarFunctions>().b_PlayerInCar = true;
            Do("call PlayerCanvas.GetObject", "wait 0.2");
            Assert.DoesNotContain("holding", Commands.Show());
        }

        // Weapons

        [Fact]
        public void RifleFiresWhileHeldDamagesAndCountsRoundsAndTheSniperZooms()
        {
            PlayerMain player = Single();
            LookLevel();
            Health target = Target<Health>(player, 10f, "Player");
            // Holding fire for 0.45 seconds drops the rifle from 30 rounds (the full count
            // restored on respawn) to 25. The five hits take the 100-HP target to 0, and the ammo
            // text shows "25".
            Do("call PlayerCanvas.OpenOrCloseWeaponPanel WeaponMenu", "call PlayerCanvas.ChangeWeapon 1", "hold Mouse0", "wait 0.45", "release Mouse0");
            WeaponShootOption rifle = (WeaponShootOption)player.WeaponsFunctions[1];
            Assert.Equal(25, rifle.WeaponSpecific.boletsСurent);
            Assert.Equal("25", rifle.BulletsUiText.text);
            Assert.Equal(0f, (float)target.currentHP);
            // Weapon 3 with AIM narrows the field of view to 5.5 and shows pricelAWP; pressing AIM
            // again brings it back to 60.
            Do("call PlayerCanvas.ChangeWeapon 3", "button AIM");
            Assert.Equal(5.5f, Camera.main.fieldOfView);
            Assert.True(Hud.pricelAWP.activeSelf);
            Do("button AIM");
            Assert.Equal(60f, Camera.main.fieldOfView);
        }

        [Fact]
        public void InSinglePlayerTheRifleAndARocketDamageAMob()
        {
            PlayerMain player = Single();
            Transform cam = player.m_MainCamera;
            Vector3 ahead = new Vector3(cam.forward.x, 0f, cam.forward.z).normalized;
            // The Zombie prefab is placed on the ground 8 units ahead of the camera, and its
            // PlayerHealth is read.
            PlayerHealth mob = Host.Build(() => Object.Instantiate(Resources.Load<GameObject>("Zombie"), new Vector3(cam.position.x, 0f, cam.position.z) + ahead * 8f, Quaternion.identity)).GetComponent<PlayerHealth>();
            Do("call PlayerCanvas.ChangeWeapon 1", "key Mouse0", "wait 0.1");
            // One rifle shot leaves the zombie at 80 HP, and a rocket half a second later must
            // take it lower.
            Assert.Equal(80f, mob.m_currentHP);
            Do("call PlayerCanvas.ChangeWeapon 4", "key Mouse0", "wait 0.5");
            Assert.True(mob.m_currentHP < 80f);
        }

        [Fact]
        public void RpgRocketExplodesDamagingAndPushingAVehicleThenReloads()
        {
            PlayerMain player = Single();
            LookLevel();
            // A 2000-HP target tagged Car, 20 units away, must be damaged but not destroyed
            // (between 1 and 1999 HP) and pushed by the blast.
            Health car = Target<Health>(player, 20f, "Car", 2000f);
            Do("call PlayerCanvas.ChangeWeapon 4", "key Mouse0", "wait 0.5");
            Assert.InRange((float)car.currentHP, 1f, 1999f);
            Assert.True(car.GetComponent<Rigidbody>().velocity.magnitude > 0f);
            WeaponShootOption rpg = (WeaponShootOption)player.WeaponsFunctions[4];
            // The rocket launcher holds one round: it is empty right after firing and reloaded to
            // 1 after 1.5 more seconds, 2 seconds after the shot.
            Assert.Equal(0, rpg.WeaponSpecific.boletsСurent);
            Do("wait 1.5");
            Assert.Equal(1, rpg.WeaponSpecific.boletsСurent);
        }

        [Fact]
        public void ARocketDamagesATank()
        {
            PlayerMain player = Single();
            LookLevel();
            Health tank = Target<Health>(player, 20f, "Tank", 2000f);
            Do("call PlayerCanvas.ChangeWeapon 4", "key Mouse0", "wait 0.5");
            Assert.True(tank.currentHP < 2000f);
        }

        [Fact]
        public void AShotAtTheGroundLeavesAHitImpact()
        {
            Single();
            // A single shot from weapon 2 at spawn must create a HitImpact(Clone) object, which
            // Named finds even if it is inactive.
            Do("call PlayerCanvas.ChangeWeapon 2", "key Mouse0");
            Assert.NotNull(Named("HitImpact(Clone)"));
        }

        // Health

        [Fact]
        public void DamageBloodsTheScreenRegeneratesAndDeathOffersRestartAndAnAd()
        {
            PlayerMain player = Single();
            PlayerHealthFirst health = player.s_PlayerHealth;
            // The player starts at 200 HP, so 45 damage leaves 155. The blood overlay's alpha is
            // expected to be 1 - 210/255, about 0.176.
            Do("call PlayerHealthFirst.TakeDamage 45 0");
            Assert.Equal(155f, (float)health.currentHP);
            Assert.Equal(1f - 210f / 255f, Hud.m_ImageBloodEffect.color.a, 3);
            // Regeneration waits: after 6.5 seconds, HP is still exactly 155. By 7.5 seconds it
            // has risen by 3 to 7, to between 158 and 162.
            Do("wait 6.5");
            Assert.Equal(155f, (float)health.currentHP);
            Do("wait 1");
            Assert.InRange((float)health.currentHP, 158f, 162f);
            // A 200-HP hit kills the player. At 2.9 seconds the controls are hidden and the
            // restart screen is not yet shown.
            Do("call PlayerHealthFirst.TakeDamage 200 0", "wait 2.9");
            Assert.True(health.isDead && !Hud.PlayerControlerCanvas.gameObject.activeSelf && !Hud.CanvasRestart.activeSelf);
            Do("wait 0.4");
            // The restart screen and a log containing REKLAMA come between 2.9 and 3.3 seconds
            // after death.
            Assert.True(Hud.CanvasRestart.activeSelf && Logged("REKLAMA"));
            // The rifle's rounds are set to 3 before respawn, so the following assert proves that
            // respawn refills them to 30.
            player.WeaponsFunctions[1].GetComponent<WeaponShootOption>().WeaponSpecific.boletsСurent = 3;
            Do("call PlayerCanvas.PlayerRespawn", "wait 1");
            Assert.Equal(200f, (float)health.currentHP);
            Assert.Equal(0f, Hud.m_ImageBloodEffect.color.a, 3);
            Assert.False(health.isDead || Hud.CanvasRestart.activeSelf);
            Assert.Equal(30, ((WeaponShootOption)player.WeaponsFunctions[1]).WeaponSpecific.boletsСurent);
            // Respawn restores 200 HP, clears the blood overlay and places the player between z
            // -35 and -25; the border test expects the same range.
            Assert.InRange(player.transform.position.z, -35f, -25f);
            Log.Clear();
            // With AdsBlock saved as 1, the next death still shows the restart screen but logs no
            // REKLAMA line.
            ObscuredPrefs.SetInt("AdsBlock", 1);
            Do("call PlayerHealthFirst.TakeDamage 200 0", "wait 3.3");
            Assert.True(Hud.CanvasRestart.activeSelf && !Logged("REKLAMA"));
        }

        [Fact]
        public void TheBorderRespawnsAPlayerAndRemovesAProp()
        {
            PlayerMain player = Single();
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.2");
            // The box is placed at x 99.5 and the player at z 99.5. Within 0.1 seconds the border
            // removes the box and respawns the player in the respawn range.
            Find<ItemFunctions>("PropsBox").transform.position = new Vector3(99.5f, 1f, 0f);
            player.transform.position = new Vector3(0f, 0f, 99.5f);
            Do("wait 0.1");
            Assert.Null(Find<ItemFunctions>("PropsBox"));
            Assert.InRange(player.transform.position.z, -35f, -25f);
        }

        // Chat

        [Fact]
        public void ChatMessagesShowTwiceWithTheirTagsAndLeaveAfter10And90Seconds()
        {
            Online();
            // Opening the chat shows the full chat canvas and hides the local overlay.
            Do("call PlayerCanvas.ChatOpen");
            Assert.True(Hud.ChatCanvas.gameObject.activeSelf && !Hud.ChatLocalCanvas.gameObject.activeSelf);
            Do("call PlayerCanvas.EnterMessage hello there", "call PlayerCanvas.ChatOpen", "player Bob join", "wait 0.1");
            // Each line appears in both the local overlay and the full chat. The sender's name is
            // wrapped in a red colour tag, and joins are reported as "<name> Connected".
            Assert.Equal(new[] { "<color=#FF0000>Tester</color> : hello there", "Bob Connected" },
                Hud.ChatSpawnPosLocal.Cast<Transform>().Select(t => t.GetComponent<Text>().text));
            Assert.Equal(2, Hud.ChatSpawnPos.childCount);
            // The first two lines were posted about 0.1 seconds before the 9.9-second wait. By
            // then they are already gone from the overlay and only "Bob Disconnect" is left; 0.2
            // seconds later it too is gone. The full chat keeps all 3 lines, since its lines last
            // 90 seconds (see the last test).
            Do("player Bob leave", "wait 9.9");
            Assert.Equal("Bob Disconnect", Hud.ChatSpawnPosLocal.GetChild(0).GetComponent<Text>().text);
            Assert.Equal(3, Hud.ChatSpawnPos.childCount);
            Do("wait 0.2");
            Assert.Equal(0, Hud.ChatSpawnPosLocal.childCount);
            Assert.Equal(3, Hud.ChatSpawnPos.childCount);
        }

        [Fact]
        public void EveryMinuteALoggedInPlayerGetsGM300WithAMoneyLine()
        {
            // The login callbacks are empty; the test only needs a logged-in PlayFab session
            // before entering the room.
            PlayFab.PlayFabClientAPI.LoginWithCustomID(new PlayFab.ClientModels.LoginWithCustomIDRequest { CustomId = "me", CreateAccount = true }, r => { }, e => { });
            Online();
            // No GM is paid at 59 seconds; by 60.1 seconds the balance is 300 and a yellow money
            // line tops the local chat.
            Do("wait 59");
            Assert.Equal(0, PlayFab.PlayFabServer.Balance("GM"));
            Do("wait 1.1");
            Assert.Equal(300, PlayFab.PlayFabServer.Balance("GM"));
            Assert.Equal("<color=#FFEB04>[GameMoney]Money</color>  GM + 300", Hud.ChatSpawnPosLocal.GetChild(0).GetComponent<Text>().text);
        }

        // Player list, kick and mute

        [Fact]
        public void ThePlayerListKicksTheNamedPlayerOutOfTheRoom()
        {
            Online();
            Do("player Bob join", "call RoomMenuCanvas.SetActive true", "call PlayerCanvas.Refresh");
            PlayerListFunction[] rows = Hud.SpawnTranformPlayerInRoom.GetComponentsInChildren<PlayerListFunction>();
            // Rows list this player first, then Bob. Without the admin key, each row uses the
            // PlayerKick prefab, as the (Clone) name prefix shows.
            Assert.Equal(new[] { "Tester", "Bob" }, rows.Select(r => r.pLayerName.text));
            Assert.All(rows, r => Assert.StartsWith("PlayerKick(", r.name));
            // The plain KickPlayer call shows no kick screen within a second; only KickPlayerR
            // leads to the kick.
            Do("call PlayerListFunction.KickPlayer", "wait 1");
            Assert.False(Hud.YouKick.activeSelf);
            Do("call PlayerListFunction.KickPlayerR", "wait 1.9");
            // The kicked client first shows YouKick while still in the room. It has left the room
            // by 2.1 seconds, and the Lobby scene is active.
            Assert.True(Hud.YouKick.activeSelf && PhotonNetwork.inRoom);
            Do("wait 0.2");
            Assert.False(PhotonNetwork.inRoom);
            Assert.Equal("Lobby", Host.ActiveScene);
        }

        [Fact]
        public void AKickFromAMemberWhoIsNeitherMasterNorAdminIsRefused()
        {
            // Joining another player's room makes this client neither master nor admin, so its
            // KickPlayerR on row 1 must have no effect after 2.1 seconds.
            PlayerMain player = Online(join: true);
            Do("call RoomMenuCanvas.SetActive true", "call PlayerCanvas.Refresh");
            Hud.SpawnTranformPlayerInRoom.GetComponentsInChildren<PlayerListFunction>()[1].KickPlayerR();
            Do("wait 2.1");
            Assert.True(PhotonNetwork.inRoom && !Hud.YouKick.activeSelf);
            // With admin set, a Kick RPC naming Tester, sent to this client, takes it out of the
            // room within 2.1 seconds.
            player.admin = true;
            GameManager.Instance.photonView.RPC("Kick", PhotonNetwork.player, "Tester");
            Do("wait 2.1");
            Assert.False(PhotonNetwork.inRoom);
        }

        [Fact]
        public void WithoutTheAdminKeyRowsArePlainMuteIsRefusedAndAnAdminsMuteClosesTheChat()
        {
            Online();
            Do("call RoomMenuCanvas.SetActive true", "call PlayerCanvas.Refresh", "call PlayerCanvas.EnterMessage hi");
            // The row still uses the PlayerKick prefab, and this player's own message appears with
            // its colour-tagged name.
            Assert.StartsWith("PlayerKick(", Find<PlayerListFunction>().name);
            Assert.Contains(">Tester</color> : hi", Hud.ChatSpawnPosLocal.GetChild(0).GetComponent<Text>().text);
            // Muting through PlayerNBA is refused for a non-admin: the chat stays open and the
            // player row remains.
            Do("call PlayerCanvas.ChatOpen", "call PlayerListFunction.PlayerNBA");
            Assert.True(Hud.ChatCanvas.gameObject.activeSelf && Find<PlayerListFunction>());
            // An admin of another client mutes this player: the RPC reaches GameManager.NBA here.
            GameManager.Instance.photonView.RPC("NBA", PhotonNetwork.player, "Tester");
            // The NBA RPC hides both the chat canvas and the chat button.
            Assert.False(Hud.ChatCanvas.gameObject.activeSelf || Hud.ChatButtonCanvas.gameObject.activeSelf);
        }

        // Save the map

        [Fact]
        public void SaveMapWritesTheItemsWithTheirWeldedPartsAndTheMenusSavedMapsLoadThemBack()
        {
            Single();
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.7", "call PlayerCanvas.SpawnObject PropsBox", "wait 0.2");
            ItemFunctions[] boxes = Host.Live<ItemFunctions>().Where(i => i.name == "PropsBox").ToArray();
            // Parenting the second box under the first and tagging it WeldObject makes it a welded
            // part that the save must keep under its parent.
            boxes[1].transform.SetParent(boxes[0].transform);
            boxes[1].tag = "WeldObject";
            Vector3 at = boxes[0].transform.position;
            Do("call PlayerCanvas.OpenOrCloseWeaponPanel SaveMenuCanvas", "type SaveName mymap", "call PlayerCanvas.SaveMap");
            // The save is written to Assets/SavePc/<name>.xml, with an element named after each
            // item and a Px attribute. The name field is cleared afterwards.
            Assert.Contains("<PropsBox Px=", File.ReadAllText("Assets/SavePc/mymap.xml"));
            Assert.Equal("", Hud.SaveNameText.text);
            Do("call PlayerCanvas.PlayerDisconnect", "wait 0.1");
            // Back in the Lobby, the saved-maps list has an entry named after the save, showing
            // the map it was made on.
            Assert.Equal("f_GreenMap", Named("mymap").GetComponent<LoadInfo>().mapName.text);
            Do("call LoadInfo.LoadMap", "wait 0.1");
            Assert.Equal("f_GreenMap", Host.ActiveScene);
            // Loading rebuilds the scene with one top-level PropsBox within 0.01 of the saved
            // position. The welded box comes back as its child.
            ItemFunctions loaded = Host.Live<ItemFunctions>().Single(i => i.name == "PropsBox" && i.transform.parent == null);
            Assert.InRange(Vector3.Distance(at, loaded.transform.position), 0f, 0.01f);
            Assert.Equal("PropsBox", loaded.transform.GetChild(0).name);
        }

        // In-game settings

        [Fact]
        public void SettingsChangeQualityEffectsAndSensitivityAndAreSaved()
        {
            PlayerMain player = Single();
            // Quality and SSAO take effect at once and are written to ObscuredPrefs. Sensitivity
            // is saved exactly as given (4.56), but the player gets it cut to one decimal (4.5).
            Do("call PlayerCanvas.setQuality 3", "call PlayerCanvas.SetSSAO false", "call PlayerCanvas.ChangeSensivity 4.56");
            Assert.Equal(3, QualitySettings.GetQualityLevel());
            Assert.Equal(3, ObscuredPrefs.GetInt("QualitySetting"));
            Assert.False(ObscuredPrefs.GetBool("SSAO") || Hud.ToggleSSAO.isOn);
            // SSAO must be turned off on every object tagged MainCamera, not only on Camera.main.
            Assert.All(GameObject.FindGameObjectsWithTag("MainCamera"), c => Assert.False(c.GetComponent<ScreenSpaceAmbientOcclusion>().enabled));
            Assert.Equal(4.5f, player.currentSensivity, 3);
            Assert.Equal(4.56f, ObscuredPrefs.GetFloat("Sensivity"), 3);
        }

        // Escape menu and leave

        [Fact]
        public void EscapeTogglesTheMenuAndLeavingSinglePlayerReturnsToTheLobby()
        {
            Single();
            // The saves object is kept before leaving so the test can check that leaving
            // single-player destroys it. The == null check uses Unity's destroyed-object test.
            SavesAllFunctions saves = SavesAllFunctions.Instance;
            Do("key Escape");
            Assert.True(Hud.OptionMenuCanvas.gameObject.activeSelf);
            // Escape opens the option menu, and the Escaper button closes it.
            Do("button Escaper");
            Assert.False(Hud.OptionMenuCanvas.gameObject.activeSelf);
            Do("call PlayerCanvas.PlayerDisconnect", "wait 0.1");
            Assert.Equal("Lobby", Host.ActiveScene);
            Assert.True(saves == null);
        }

        [Fact]
        public void LeavingARoomDisconnectsAndReturnsToTheLobby()
        {
            Online();
            Do("call PlayerCanvas.PlayerDisconnect", "wait 0.1");
            // Leaving a room also disconnects from Photon, as well as loading the Lobby.
            Assert.False(PhotonNetwork.connected);
            Assert.Equal("Lobby", Host.ActiveScene);
        }

        // The map's and the player's scene components

        [Fact]
        public void CheckForHaveHidesTheSpawnButtonsOfVehiclesNotOwned()
        {
            // Car01 is saved as owned and Bike01 as not owned. Heli01 and AirCraft01 have no saved
            // value, and their spawn buttons must be hidden as well. PropsBox stays visible.
            ObscuredPrefs.SetInt("Car01", 1);
            ObscuredPrefs.SetInt("Bike01", 0);
            Single();
            Do("call PlayerCanvas.OpenOrCloseWeaponPanel PropsMenu");
            Assert.True(Named("Car01").activeSelf && Named("PropsBox").activeSelf);
            Assert.False(Named("Bike01").activeSelf || Named("Heli01").activeSelf || Named("AirCraft01").activeSelf);
            // After it runs, no CheckForHave component is left in the scene.
            Assert.Null(Find<CheckForHave>());
        }

        [Fact]
        public void TheJoystickMovesAndTheTouchPadsLookAndSwapTheCarCameras()
        {
            PlayerMain player = Single();
            Vector3 start = player.transform.position;
            // Dragging the joystick 100 up for one second moves the player as far as a Vertical
            // axis of 1 does: 4 to 6 units along z.
            Do("call Joystick.OnPointerDown 0,0", "call Joystick.OnDrag 0,100", "wait 1", "call Joystick.OnPointerUp 0,0");
            Assert.InRange(player.transform.position.z - start.z, 4f, 6f);
            // A touch-pad drag of 50 to the right sets the player camera's look angle to 20.
            Do("call TouchPad.OnDrag 50,0", "wait 0.2");
            Assert.Equal(20f, player.s_FreeLookCamPlayer.m_LookAngle, 1);
            Hud.CarControlerCanvas.gameObject.SetActive(true);
            player.s_FreeLookCamCar.gameObject.SetActive(true);
            TouchPad carPad = Find<TouchPad>("CarTouchPad");
            // Pressing the car touch pad switches from the auto camera to the free-look car
            // camera, and releasing it switches back.
            carPad.OnPointerDown(new PointerEventData(null));
            Assert.True(player.s_FreeLookCamCar.enabled && !player.s_AutoCamCar.enabled);
            carPad.OnPointerUp(new PointerEventData(null));
            Assert.True(!player.s_FreeLookCamCar.enabled && player.s_AutoCamCar.enabled);
        }

        [Fact]
        public void PadsThatCreateTheirAxesReleaseThemWhenDestroyedSoTheNextCopiesDrive()
        {
            // The virtual axes are static, so they are saved here and restored in finally to keep
            // other tests unaffected by the pads built below.
            var saved = new[] { Joystick.m_HorizontalVirtualAxis, Joystick.m_VerticalVirtualAxis, TouchPad.m_HorizontalVirtualAxis, TouchPad.m_VerticalVirtualAxis };
            try
            {
                foreach (float sign in new[] { 1f, -1f })
                {
                    // Each pass builds a fresh joystick and pad that register the same axis names.
                    // The second pass only works if destroying the first pass's pads released
                    // those names.
                    Joystick stick = Host.Build(() => new GameObject("Stick", typeof(RectTransform)).AddComponent<Joystick>());
                    stick.create = true;
                    stick.horizontalAxisName = "StickX";
                    stick.verticalAxisName = "StickY";
                    stick.radius = 100f;
                    stick.JoyModel = Make.Go("JoyModel", stick.transform);
                    TouchPad pad = Host.Build(() => Make.Add<TouchPad>("Pad"));
                    pad.create = true;
                    pad.horizontalAxisName = "PadX";
                    pad.verticalAxisName = "PadY";
                    Host.Frame();
                    stick.OnPointerDown(new PointerEventData(null));
                    // The stick's radius is 100, so a drag of 100 * sign gives StickY exactly
                    // sign. A pad delta of 50 * sign gives PadX 5 * sign.
                    stick.OnDrag(new PointerEventData(null) { position = new Vector2(0f, 100f * sign) });
                    pad.OnDrag(new PointerEventData(null) { delta = new Vector2(50f * sign, 0f) });
                    Host.Frame();
                    Assert.Equal(sign, CrossPlatformInputManager.GetAxis("StickY"));
                    Assert.Equal(5f * sign, CrossPlatformInputManager.GetAxis("PadX"));
                    Object.Destroy(stick.gameObject);
                    Object.Destroy(pad.gameObject);
                    // One frame after the destroys lets the pads release their axes before the
                    // next pass registers them again.
                    Host.Frame();
                }
            }
            finally
            {
                Joystick.m_HorizontalVirtualAxis = saved[0];
                Joystick.m_VerticalVirtualAxis = saved[1];
                TouchPad.m_HorizontalVirtualAxis = saved[2];
                TouchPad.m_VerticalVirtualAxis = saved[3];
            }
        }

        [Fact]
        public void LodPlayerTakesTheVisibleLevelsAnimatorUntilTheBodyIsHidden()
        {
            PlayerMain player = Single();
            // At spawn only the base LOD group, the log containing "LOAdGroup)", is expected to
            // log; the groups logging "LOAdGroup1)" and "LOAdGroup2)" stay silent.
            Assert.True(Logged("LOAdGroup)") && !Logged("LOAdGroup1)") && !Logged("LOAdGroup2)"));
            player.m_InCar = true;
            Do("wait 0.3");
            // Once the player is in a car, the body is hidden, and after that no LOD group logs
            // within 0.3 seconds.
            Log.Clear();
            Do("wait 0.3");
            Assert.False(player.m_Player.activeSelf || Logged("LOAdGroup"));
        }

        [Fact]
        public void IKControllerAimsTheLookAtTheAimTarget()
        {
            PlayerMain player = Single();
            // AimTarget is a child of the player, and the animator's IK must report looking
            // exactly at its position.
            Vector3 target = player.transform.Find("AimTarget").position;
            Assert.Contains("looking at " + target, player.anim.Describe());
            // The aim target turns with the hand's parent (the player), so the hand keeps its local rotation.
            player.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            Host.Frame();
            Assert.Contains("RightHand local rotation " + Vector3.zero, player.anim.Describe());
        }

        [Fact]
        public void AChatLineRemovesItselfAtTheEndOfItsClip()
        {
            // The ChatText prefab removes itself after its clip ends: it still exists at 89.9
            // seconds and is gone by 90.1 seconds.
            GameObject line = Host.Build(() => Object.Instantiate(Resources.Load<GameObject>("ChatText")));
            Host.Seconds(89.9f);
            Assert.True(line != null);
            Host.Seconds(0.2f);
            Assert.True(line == null);
        }
    }
}
