using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

namespace Game.Tests
{
    public class PlayerTests : GameTest
    {
        // Single player as the menu starts it (the kept SavesAllFunctions with Local set), the player spawned.
        PlayerMain Single(int timeDay = 1)
        {
            SavesAllFunctions saves = Host.Build(() => Make.Add<SavesAllFunctions>("SavesAllFunctions"));
            Object.DontDestroyOnLoad(saves.gameObject);
            SavesAllFunctions.Local = true;
            SavesAllFunctions.TimeDay = timeDay;
            Host.LoadScene("f_GreenMap");
            Host.Seconds(1.5f);
            return PlayerMain.Instance;
        }

        // A room as the menu creates it (mode, map 3, prop limit, time of day), then its map.
        PlayerMain Online(int mode = 1, int maxProps = 250, int timeDay = 1)
        {
            SavesAllFunctions.Local = false;
            PhotonNetwork.playerName = "Tester";
            PhotonNetwork.ConnectUsingSettings("1.0");
            Host.Frame();
            PhotonNetwork.CreateRoom("Room", new RoomOptions { maxPlayers = 4, customRoomProperties = PhotonServer.RoomProperties(mode, 3, "", maxProps, timeDay) }, TypedLobby.Default);
            Host.Frame();
            Host.LoadScene("f_GreenMap");
            Host.Seconds(1f);
            return PlayerMain.Instance;
        }

        static PlayerCanvas Hud { get { return PlayerCanvas.Instance; } }

        static GameObject Named(string name)
        {
            return Host.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).FirstOrDefault(g => g.name == name);
        }

        // A target standing `distance` ahead of the player's camera, level with it: a body with Health and the given tag.
        static T Target<T>(PlayerMain player, float distance, string tag, float hp = 100f) where T : Health
        {
            Transform cam = player.m_MainCamera;
            Vector3 ahead = new Vector3(cam.forward.x, 0f, cam.forward.z).normalized;
            return Host.Build(() =>
            {
                GameObject go = Make.Go("Target");
                go.tag = tag;
                go.layer = LayerMask.NameToLayer("Vechiles");
                go.transform.position = cam.position + ahead * distance - Vector3.up;
                go.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
                go.AddComponent<Rigidbody>().useGravity = false;
                go.AddComponent<PhotonView>();
                T health = go.AddComponent<T>();
                health.MaxHP = hp;
                return health;
            });
        }

        static void LookLevel() { Host.Axis("Mouse Y", 7.5f); Host.Frame(); }

        // --- job 1: map start ---

        [Fact]
        public void SinglePlayerSpawnsAfterHalfASecondWithTheSavedQualityAndTimeOfDay()
        {
            ObscuredPrefs.SetInt("QualitySetting", 2);
            SavesAllFunctions.Local = true;
            SavesAllFunctions.TimeDay = 3;
            Object.DontDestroyOnLoad(Host.Build(() => Make.Add<SavesAllFunctions>("Saves")).gameObject);
            Host.LoadScene("f_GreenMap");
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
            ObscuredPrefs.SetInt("CurrentPlayer", 2);
            ObscuredPrefs.SetInt("ADMIN1", 1);
            PlayerMain player = Online(timeDay: 4);
            Assert.Equal(new object[] { 2, true, false }, player.photonView.instantiationData);
            Assert.True((bool)player.admin);
            Assert.StartsWith("PlayerSkin2", player.PlayerSkinnedrMeshRenderer.material.name);
            Assert.True(Find<ManagerTime>().NightPrefab.activeSelf);
        }

        [Fact]
        public void AMapStartedWithNoRoomJoinsTheTestRoom()
        {
            Host.LoadScene("f_GreenMap");
            Host.Seconds(0.2f);
            Assert.Equal("ROOOMNAME", PhotonNetwork.room.name);
            Assert.True(PlayerMain.Instance.photonView.isMine);
        }

        // --- job 2: player and HUD set-up ---

        [Fact]
        public void PlayerSetUpDetachesTheCamerasAndAppliesTheSavedSettings()
        {
            ObscuredPrefs.SetFloat("Sensivity", 3.27f);
            ObscuredPrefs.SetBool("Depth", false);
            PlayerMain player = Single();
            Assert.Null(player.s_FreeLookCamPlayer.transform.parent);
            Assert.Null(player.s_FreeLookCamCar.transform.parent);
            Assert.Equal(3.2f, player.currentSensivity, 3);
            Assert.Equal(3.2f, player.s_FreeLookCamCar.m_TurnSpeed, 3);
            Assert.False(Hud.ToggleDepth.isOn);
            Assert.False(Camera.main.GetComponent<DepthOfFieldDeprecated>().enabled);
            Assert.True(Camera.main.GetComponent<BloomOptimized>().enabled);
            Assert.Same(Hud.weaponImage[0].WeaponImageUi, player.WeaponsFunctions[0].weaponImage.WeaponImageUi);
            Assert.True(Hud.weaponImage[0].WeaponImageUi.enabled);
            Assert.False(Hud.ChatButtonCanvas.gameObject.activeSelf);
            player.transform.position += new Vector3(5f, 0f, 0f);
            Host.Seconds(1f);
            Assert.InRange(Vector3.Distance(player.s_FreeLookCamPlayer.transform.position, player.transform.position), 0f, 0.1f);
        }

        [Fact]
        public void GameMode2HidesTheListedHudObjectsAndARoomKeepsTheChatButton()
        {
            Online(mode: 2);
            Assert.All(Hud.disableCanvasObj, t => Assert.False(t.gameObject.activeSelf));
            Assert.True(Hud.ChatButtonCanvas.gameObject.activeSelf);
        }

        // --- job 3: move and look ---

        [Fact]
        public void TheAxesMoveThePlayerAlongTheCameraAndTheMouseTurnsTheCamera()
        {
            PlayerMain player = Single();
            Vector3 start = player.transform.position;
            Do("axis Vertical 1", "wait 1", "axis Vertical 0");
            Assert.InRange(player.transform.position.z - start.z, 4f, 6f);
            Do("axis Mouse X 45");
            Assert.Equal(90f, player.s_FreeLookCamPlayer.transform.eulerAngles.y, 1);
        }

        // --- job 4: spawn from the menu ---

        [Fact]
        public void SpawnMenuPlacesPropsAndVehiclesWhereTheCameraLooks()
        {
            PlayerMain player = Single();
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.5");
            Transform box = Find<ItemFunctions>("PropsBox").transform;
            RaycastHit hit;
            Physics.Raycast(player.m_MainCamera.position, player.m_MainCamera.forward, out hit, 40f);
            Assert.Same(box, hit.transform);
            Assert.InRange(box.position.z - player.transform.position.z, 5f, 10f);
            Do("call PlayerCanvas.SpawnObject Car01", "call PlayerCanvas.SpawnObject PropsNothing", "wait 0.5");
            Assert.NotNull(Find<CarFunctions>());
            Assert.Equal(2, Host.Live<ItemFunctions>().Count(i => i.name == "PropsBox" || i.tag == "Car"));
        }

        [Fact]
        public void InARoomEachPropCountsAndMaxPropsStopsTheNext()
        {
            Online(maxProps: 1);
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.7");
            Assert.Equal(1, RoomPropertyFunction.GetItemScore());
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.7");
            Assert.Single(Host.Live<ItemFunctions>(), i => i.name == "PropsBox");
            Assert.Equal(1, RoomPropertyFunction.GetItemScore());
        }

        // --- job 5: gravity gun ---

        [Fact]
        public void GravityGunHoldsMovesFreezesThrowsAndDeletes()
        {
            PlayerMain player = Single();
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.5", "call PlayerCanvas.GetObject", "wait 0.5");
            Rigidbody box = Find<ItemFunctions>("PropsBox").GetComponent<Rigidbody>();
            Transform cam = player.m_MainCamera;
            Assert.Contains("holding PropsBox", Commands.Show());
            float held = Vector3.Distance(cam.position, box.transform.parent.position);
            Do("call PlayerCanvas.ScrollObectPlusDown", "wait 0.5", "call PlayerCanvas.ScrollObjectPlusUp", "wait 1");
            Assert.Equal(held + 5f, Vector3.Distance(cam.position, box.transform.parent.position), 0);
            Do("call PlayerCanvas.RotateObject");
            Assert.Equal(0f, player.s_FreeLookCamPlayer.m_TurnSpeed);
            Do("call PlayerCanvas.RotateObject", "call PlayerCanvas.KinematickObject");
            Assert.Equal(2f, player.s_FreeLookCamPlayer.m_TurnSpeed);
            Assert.True(box.isKinematic && box.transform.parent == null);
            Do("call PlayerCanvas.GetObject", "call PlayerCanvas.GetButtonDownFire", "wait 0.3", "call PlayerCanvas.GetButtonUpFire");
            Assert.InRange(box.velocity.magnitude, 22.5f, 45f);
            Assert.True(Vector3.Dot(box.velocity.normalized, cam.forward) > 0.99f);
            Do("wait 1", "call PlayerCanvas.SpawnObject PropsBox", "wait 0.5", "hold Q", "wait 0.3");
            Assert.Equal(2, Host.Live<ItemFunctions>().Count(i => i.name == "PropsBox"));
            Do("wait 0.3", "release Q");
            Assert.Single(Host.Live<ItemFunctions>(), i => i.name == "PropsBox");
        }

        [Fact]
        public void GravityGunRefusesABusAndAnOccupiedVehicle()
        {
            PlayerMain player = Single();
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.5");
            Find<ItemFunctions>("PropsBox").name = "Bus";
            Do("call PlayerCanvas.GetObject", "wait 0.2");
            Assert.DoesNotContain("holding", Commands.Show());
            Object.Destroy(Named("Bus"));
            Do("call PlayerCanvas.SpawnObject Car01", "wait 1");
            Find<CarFunctions>().b_PlayerInCar = true;
            Do("call PlayerCanvas.GetObject", "wait 0.2");
            Assert.DoesNotContain("holding", Commands.Show());
        }

        // --- job 6: weapons ---

        [Fact]
        public void RifleFiresWhileHeldDamagesAndCountsRoundsAndTheSniperZooms()
        {
            PlayerMain player = Single();
            LookLevel();
            Health target = Target<Health>(player, 10f, "Player");
            Do("call PlayerCanvas.OpenOrCloseWeaponPanel WeaponMenu", "call PlayerCanvas.ChangeWeapon 1", "hold Mouse0", "wait 0.45", "release Mouse0");
            WeaponShootOption rifle = (WeaponShootOption)player.WeaponsFunctions[1];
            Assert.Equal(25, rifle.WeaponSpecific.boletsСurent);
            Assert.Equal("25", rifle.BulletsUiText.text);
            Assert.Equal(0f, (float)target.currentHP);
            Do("call PlayerCanvas.ChangeWeapon 3", "button AIM");
            Assert.Equal(5.5f, Camera.main.fieldOfView);
            Assert.True(Hud.pricelAWP.activeSelf);
            Do("button AIM");
            Assert.Equal(60f, Camera.main.fieldOfView);
        }

        [Fact]
        public void RpgRocketExplodesDamagingAndPushingAVehicleThenReloads()
        {
            PlayerMain player = Single();
            LookLevel();
            Health car = Target<Health>(player, 20f, "Car", 2000f);
            Do("call PlayerCanvas.ChangeWeapon 4", "key Mouse0", "wait 0.5");
            Assert.InRange((float)car.currentHP, 1f, 1999f);
            Assert.True(car.GetComponent<Rigidbody>().velocity.magnitude > 0f);
            WeaponShootOption rpg = (WeaponShootOption)player.WeaponsFunctions[4];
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
            Do("call PlayerCanvas.ChangeWeapon 2", "key Mouse0");
            Assert.NotNull(Named("HitImpact(Clone)"));
        }
    }
}
