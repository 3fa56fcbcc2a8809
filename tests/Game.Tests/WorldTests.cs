/*
 * Runs end-to-end checks on the world scenes. Each test starts a session through Single (local) or
 * Online (a Photon room made with a game mode and map 3), loads f_GreenMap and waits for the
 * player to land. It then feeds timed input steps through Do and checks the state of vehicles,
 * seats, doors, items and mobs. Spawn links the steps: it spawns a prefab from the player canvas,
 * walks toward it and returns the spawned component for later steps. The waits between steps
 * decide when each check reads state, so shortening one can move a check ahead of the effect it
 * expects.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

namespace Game.Tests
{
    public class WorldTests : GameTest
    {
        // Single player as the menu starts it (the kept SavesAllFunctions with Local set), the player spawned and landed.
        static PlayerMain Single()
        {
            // Marked DontDestroyOnLoad so the built SavesAllFunctions object outlives the scene
            // change that LoadScene triggers below, instead of being unloaded with the scene that
            // was current when it was built.
            Object.DontDestroyOnLoad(Host.Build(() => Make.Add<SavesAllFunctions>("SavesAllFunctions")).gameObject);
            // Local is static, and Online sets it to false, so each session helper sets it
            // explicitly rather than inheriting whatever value the previous test left.
            SavesAllFunctions.Local = true;
            Host.LoadScene("f_GreenMap");
            // 1.2 s gives the player time to spawn and land before PlayerMain.Instance is read; a
            // read taken too early would return a player still in the air or none at all.
            Host.Seconds(1.2f);
            return PlayerMain.Instance;
        }

        // A room as the menu creates it (game mode, map 3), then its map, the player landed.
        static PlayerMain Online(int mode = 1)
        {
            SavesAllFunctions.Local = false;
            PhotonNetwork.playerName = "Tester";
            // Connects with game version "1.0". The Host.Frame after the connect and after
            // CreateRoom lets the harness advance one frame before the next network call.
            PhotonNetwork.ConnectUsingSettings("1.0");
            Host.Frame();
            // The mode argument defaults to 1, and the survival test passes 3. The map argument is
            // fixed at 3, and maxPlayers caps the room at four.
            PhotonNetwork.CreateRoom("Room", new RoomOptions { maxPlayers = 4, customRoomProperties = PhotonServer.RoomProperties(mode, 3) }, TypedLobby.Default);
            Host.Frame();
            Host.LoadScene("f_GreenMap");
            Host.Seconds(1f);
            return PlayerMain.Instance;
        }

        /// <summary>
        /// Shorthand for the canvas singleton, read fresh on each use so it follows the scene that
        /// is currently loaded.
        /// </summary>
        static PlayerCanvas Hud { get { return PlayerCanvas.Instance; } }

        // Spawns from the player's menu (it lands where the camera looks, about 11 m ahead) and walks 4 m (5 m) toward it.
        T Spawn<T>(string name, string walk = "wait 0.8") where T : Component
        {
            // The spawned object lands about 11 m ahead, and the default 0.8 s walk covers about 4
            // m, so the player stops roughly 11 − 4 = 7 m short of it, still facing it. Vertical
            // is set back to 0 so later steps start from rest, and the final 0.3 s lets the player
            // settle.
            Do("call PlayerCanvas.SpawnObject " + name, "wait 1", "axis Vertical 1", walk, "axis Vertical 0", "wait 0.3");
            // Enumerable.Last throws when Host.Live yields no T, so a spawn that failed stops the
            // test here instead of at a later null.
            return Host.Live<T>().Last();
        }

        // Vehicles as driver and passenger

        [Fact]
        public void TheDriverEntersTheCarItLooksAtWithItsCameraAndControlsAndLeavesBesideIt()
        {
            PlayerMain player = Online();
            CarFunctions car = Spawn<CarFunctions>("Car01");
            // The player is the first one in, so it becomes the driver and its name fills seat 0
            // of the four-name array.
            Do("button SitDown", "wait 0.5");
            Assert.True(player.m_InCar && player.b_ImDriver);
            Assert.Equal(new[] { "Tester", "", "", "" }, car.playerInCar);
            Assert.True(car.GetComponent<CarController>().enabled && car.GetComponent<CarUserControl>().enabled && car.GetComponent<CarAudio>().enabled);
            Assert.True(Hud.CarControlerCanvas.gameObject.activeSelf && player.s_FreeLookCamCar.gameObject.activeSelf);
            Assert.False(Hud.PlayerControlerCanvas.gameObject.activeSelf || player.s_FreeLookCamPlayer.gameObject.activeSelf);
            // On entering, the car camera is moved to the car's own pivot point, which is why its
            // local position must equal CameraTransformPivot.
            Assert.Equal(car.CameraTransformPivot, player.s_FreeLookCamCar.m_Cam.localPosition);

            // A second SitDown press while inside leaves the car, undoing every switch checked
            // above.
            Do("button SitDown", "wait 0.5");
            Assert.False(player.m_InCar || player.b_ImDriver || car.b_PlayerInCar);
            Assert.Equal(new[] { "", "", "", "" }, car.playerInCar);
            Assert.False(car.GetComponent<CarController>().enabled || car.GetComponent<CarUserControl>().enabled || car.GetComponent<CarAudio>().enabled);
            Assert.True(Hud.PlayerControlerCanvas.gameObject.activeSelf && player.s_FreeLookCamPlayer.gameObject.activeSelf);
            Assert.False(Hud.CarControlerCanvas.gameObject.activeSelf);
            // The 3–4 m range places the player beside the car, neither inside its body nor thrown
            // far away.
            Assert.InRange(Vector3.Distance(player.transform.position, car.transform.position), 3f, 4f);
            // Requires that no exception was recorded while entering or leaving.
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void APassengerTakesTheNextSeatAndALeavingPlayersSeatIsFreedAndPacked()
        {
            PlayerMain player = Online();
            Do("player Bob join");
            CarFunctions car = Spawn<CarFunctions>("Car01");
            // Bob is seated through an RPC to all before Tester presses SitDown. Bob therefore
            // holds seat 0 and the driver role, while Tester gets seat 1 and leaves the car
            // controller off.
            car.photonView.RPC("SitDownVechile", PhotonTargets.All, "Bob");
            Do("button SitDown", "wait 0.5");
            Assert.True(player.m_InCar);
            Assert.False(player.b_ImDriver || car.GetComponent<CarController>().enabled);
            // Sit type 1 is the car seat pose. The chair test expects 2, and 0 means standing.
            Assert.Equal(1, player.anim.GetInteger("Body_SitdDownType_int"));
            Assert.Equal(new[] { "Bob", "Tester", "", "" }, car.playerInCar);
            // Getting out, or being put out when the car goes, ends the sitting pose.
            Do("button SitDown", "wait 0.5");
            Assert.Equal(0, player.anim.GetInteger("Body_SitdDownType_int"));
            // The mouse axes turn the camera before the next SitDown, since the player now stands
            // beside the car and entering picks what the camera looks at. Once Bob leaves, Tester
            // moves from seat 1 down to seat 0.
            Do("axis Mouse X 45", "axis Mouse Y -5", "button SitDown", "wait 0.5", "player Bob leave", "wait 0.1");
            Assert.Equal(new[] { "Tester", "", "", "" }, car.playerInCar);
            // 5 s covers the delay between the car's death and its removal, after which the player
            // has been put out of it.
            Do("call CarFunctions.TakeDamage 1000 0", "wait 5");
            Assert.False(player.m_InCar);
            Assert.Equal(0, player.anim.GetInteger("Body_SitdDownType_int"));
        }

        [Fact]
        public void ABikeTakesNoPassenger()
        {
            PlayerMain player = Online();
            Do("player Bob join");
            BikeFunction bike = Spawn<BikeFunction>("Bike01");
            // A bike has a single seat, so once Bob holds it, Tester's SitDown finds no free
            // place.
            bike.photonView.RPC("SitDownVechile", PhotonTargets.All, "Bob");
            Do("button SitDown", "wait 0.5");
            Assert.False(player.m_InCar);
            Assert.Equal(new[] { "Bob" }, bike.playerInCar);
        }

        [Theory]
        [InlineData("Heli01")]
        [InlineData("Bike01")]
        [InlineData("CarTank01")]
        public void HelicopterBikeAndTankSwitchTheirOwnScriptsCameraAndControlsForTheDriver(string name)
        {
            PlayerMain player = Single();
            Transport vehicle = Spawn<Transport>(name);
            // Passing true to GetComponentsInChildren also finds scripts on inactive children. The
            // filter collects every type any of the three vehicles uses, and each vehicle supplies
            // only its own.
            Behaviour[] scripts = vehicle.GetComponentsInChildren<Behaviour>(true).Where(b => b is HelicopterController || b is BikeController
                || b is BikeSound || b is Biker_Mecanim || b is RTCTankController || b is RTCTankGunController || b is RTCTankAudio).ToArray();
            // Any name other than Heli01 or Bike01 falls through to the tank canvas.
            Transform controls = name == "Heli01" ? Hud.HeliControlCanvas : name == "Bike01" ? Hud.BikeControlCanvas : Hud.TankControlCanvas;
            Do("button SitDown", "wait 0.5");
            Assert.True(player.m_InCar && player.b_ImDriver && controls.gameObject.activeSelf);
            // Each script must be both enabled and on an active object. The script's type name is
            // the failure message, so a failure names the script that stayed off.
            Assert.All(scripts, b => Assert.True(b.enabled && b.gameObject.activeInHierarchy, b.GetType().Name));
            // Type patterns limit each extra check to its own vehicle case.
            if (vehicle is HelicopterFunctions heli) Assert.Equal(heli.CameraTransformPivot, player.s_FreeLookCamCar.m_Cam.localPosition);
            // Assert.Same requires the bike's rider renderer to hold the very first player
            // material from GameManager, not a copy of it.
            if (vehicle is BikeFunction bike) Assert.Same(GameManager.Instance.m_PlayerMaterial[0], bike.m_PlayerBikeMeshRender.material);
            if (vehicle is TankFunctions tank)
            {
                // The tank drives the RTC camera aimed at its own transform rather than the
                // free-look car camera.
                Assert.True(player.s_RTCCamera.gameObject.activeSelf && player.s_RTCCamera.tank == tank.transform);
                Assert.True(tank.GetComponent<RTCTankAudio>().engineIdleAudio.isPlaying);
            }

            Do("button SitDown", "wait 0.5");
            // The RTC camera must be off for all three vehicles after leaving, including the two
            // that never used it.
            Assert.False(player.m_InCar || controls.gameObject.activeSelf || player.s_RTCCamera.gameObject.activeSelf);
            // Each script passes if it is disabled or its object is inactive, so a vehicle may
            // switch a script off either way.
            Assert.All(scripts, b => Assert.False(b.enabled && b.gameObject.activeInHierarchy, b.GetType().Name));
            Assert.True(Hud.PlayerControlerCanvas.gameObject.activeSelf && player.s_FreeLookCamPlayer.gameObject.activeSelf);
            Assert.Empty(Host.Exceptions);
        }

        // Driving

        [Fact]
        public void TheTouchButtonsAndTheAxesDriveTheCarTheDriverSitsIn()
        {
            Single();
            CarFunctions car = Spawn<CarFunctions>("Car01");
            Do("button SitDown", "wait 0.5");
            Vector3 start = car.transform.position;
            // The forward button is held for 1 s. The dot product measures travel along the car's
            // own forward only, so sideways drift does not count toward the 0.5–5 m range.
            Do("call PlayerCanvas.CarButtonDownForward", "wait 1", "call PlayerCanvas.CarButtonUpForward");
            Assert.InRange(Vector3.Dot(car.transform.position - start, car.transform.forward), 0.5f, 5f);
            float yaw = car.transform.eulerAngles.y;
            Do("call PlayerCanvas.CarButtonDownLeft", "axis Vertical 1", "wait 0.5", "axis Vertical 0", "call PlayerCanvas.CarButtonUpLeft");
            // A negative DeltaAngle means the yaw decreased, which is a turn to the left. For
            // example, a yaw going from 90 to 85 gives −5.
            Assert.True(Mathf.DeltaAngle(yaw, car.transform.eulerAngles.y) < -1f);
            Assert.True(car.GetComponent<CarController>().CurrentSteerAngle < 0f);
        }

        [Fact]
        public void JumpLiftsTheHelicopterAndTheTanksFireButtonShoots()
        {
            Single();
            HelicopterFunctions heli = Spawn<HelicopterFunctions>("Heli01");
            // Space held for 2.5 s lifts the helicopter, and then Vertical 1 for 0.5 s pushes it
            // forward.
            Do("button SitDown", "wait 0.5", "hold Space", "wait 2.5", "release Space", "axis Vertical 1", "wait 0.5", "axis Vertical 0");
            Assert.True(heli.transform.position.y > 1f);
            // velocity.z is read on the world z axis, not along the helicopter's own forward.
            Assert.True(heli.GetComponent<Rigidbody>().velocity.z > 1f);
            // The player leaves the helicopter before the tank is spawned, since SitDown while
            // inside would leave the current vehicle instead of entering the tank.
            Do("button SitDown", "wait 2");
            Spawn<TankFunctions>("CarTank01");
            // Fire is pressed and released with no wait, so a Rocket must already exist right
            // after the press.
            Do("button SitDown", "wait 0.5", "call PlayerCanvas.TankButtonFireDown", "call PlayerCanvas.TankButtonFireUp");
            Assert.NotNull(Host.Live<Rocket>().FirstOrDefault());
        }

        [Fact]
        public void TheBikesThrottleBrakeAndSteeringComeFromTheControlHub()
        {
            Single();
            BikeFunction bike = Spawn<BikeFunction>("Bike01");
            BikeController controller = bike.GetComponent<BikeController>();
            Do("button SitDown", "wait 0.5", "axis Horizontal 1", "wait 0.1");
            // At rest, full Horizontal gives a steer angle of 20°, checked to one decimal place.
            Assert.Equal(20f, controller.coll_frontWheel.steerAngle, 1);
            Do("axis Horizontal 0", "axis Vertical 0.5", "wait 0.1");
            // Half throttle gives 85 × 20 × 0.5 = 850 on the rear wheel's motor torque.
            Assert.Equal(85f * 20f * 0.5f, controller.coll_rearWheel.motorTorque);
            // The HUD's forward and right buttons drive the bike ahead and turn it; the brake slows it.
            Vector3 start = bike.transform.position;
            float yaw = bike.transform.eulerAngles.y;
            // Vertical is cleared first so that only the HUD buttons drive the bike: forward for 1
            // s, then right for 0.3 s.
            Do("axis Vertical 0", "call PlayerCanvas.CarButtonDownForward", "wait 1", "call PlayerCanvas.CarButtonDownRight", "wait 0.3");
            Assert.True(Vector3.Dot(bike.transform.position - start, bike.transform.forward) > 3f);
            // A positive DeltaAngle means the yaw increased, which is a turn to the right.
            Assert.True(Mathf.DeltaAngle(yaw, bike.transform.eulerAngles.y) > 1f);
            float speed = bike.GetComponent<Rigidbody>().velocity.magnitude;
            Do("call PlayerCanvas.CarButtonUpRight", "call PlayerCanvas.CarButtonDownBack", "wait 0.1");
            // The back button puts 100 × 30 = 3000 of brake torque on the front wheel, cuts the
            // rear motor torque to 0, and must lower the speed by more than 1 m/s within 0.1 s.
            Assert.Equal(100f * 30f, controller.coll_frontWheel.brakeTorque);
            Assert.Equal(0f, controller.coll_rearWheel.motorTorque);
            Assert.True(bike.GetComponent<Rigidbody>().velocity.magnitude < speed - 1f);
        }

        [Fact]
        public void TheBikeShiftsUpAndLimitsTheSteeringAtSpeed()
        {
            Single();
            BikeFunction bike = Spawn<BikeFunction>("Bike01");
            BikeController controller = bike.GetComponent<BikeController>();
            Do("button SitDown", "wait 0.5");
            // The speed is set directly to 25 m/s so the gear and the steering limit are read at
            // speed without driving up to it.
            bike.GetComponent<Rigidbody>().velocity = bike.transform.forward * 25f;
            Do("axis Horizontal 1", "wait 0.1");
            Assert.Equal(1, controller.CurrentGear);
            // At this speed the full left input yields only 2–4° of steering, against 20° at rest.
            Assert.InRange(controller.coll_frontWheel.steerAngle, 2f, 4f);
        }

        [Fact]
        public void FullThrottlePitchedBackStiffensTheRearSpringAndTheRearBrakeTakesSideGripFromBothWheels()
        {
            Single();
            BikeController controller = Spawn<BikeFunction>("Bike01").GetComponent<BikeController>();
            Do("button SitDown", "wait 0.5");
            float normal = controller.coll_rearWheel.suspensionSpring.spring;
            // A −20° turn about x raises the bike's nose, which is the pitched-back pose that the
            // full-throttle check needs.
            controller.transform.rotation = Quaternion.Euler(-20f, 0f, 0f);
            Do("axis Vertical 1", "wait 0.1", "axis Vertical 0");
            Assert.True(controller.coll_rearWheel.suspensionSpring.spring > normal);
            // Space is the rear brake. Within 0.2 s it must bring the sideways stiffness of both
            // wheels below 1.
            Do("hold Space", "wait 0.2");
            Assert.True(controller.coll_rearWheel.sidewaysFriction.stiffness < 1f);
            Assert.True(controller.coll_frontWheel.sidewaysFriction.stiffness < 1f);
        }

        [Fact]
        public void FrontBrakingWithoutEspHoldsTheCentreOfMassAtMostAtMinusAPointOneAndSoftensTheFrontSpring()
        {
            Single();
            BikeController controller = Spawn<BikeFunction>("Bike01").GetComponent<BikeController>();
            Do("button SitDown", "wait 0.5");
            float normal = controller.coll_frontWheel.suspensionSpring.spring;
            // ESP is turned off before braking, because the held centre-of-mass limit is the case
            // without it.
            controller.ESP = false;
            controller.GetComponent<Rigidbody>().velocity = controller.transform.forward * 25f;
            Do("axis Vertical -0.1", "wait 1.2");
            // After 1.2 s of light front braking at 25 m/s, the centre of mass must sit at y −0.1,
            // checked to three decimals.
            Assert.Equal(-0.1f, controller.CoM.localPosition.y, 3);
            Do("axis Vertical 0", "wait 0.06");
            // 0.06 s after the brake is released, the front spring is still softer than the value
            // read before braking.
            Assert.True(controller.coll_frontWheel.suspensionSpring.spring < normal);
        }

        [Fact]
        public void TheCarsMudguardsFollowTheSteeringTheSuspensionItsWheelAndASkidMarkLeftBehindGoesAfterItsPersistTime()
        {
            Single();
            CarFunctions car = Spawn<CarFunctions>("Car01");
            // Transform.Find returns null when no child has the given name, which would make the
            // checks below throw.
            Transform mudguard = car.transform.Find("MudguardFrontLeft"), arm = car.transform.Find("SuspensionRearLeft");
            Do("button SitDown", "wait 0.5", "call PlayerCanvas.CarButtonDownLeft", "axis Vertical 1", "wait 0.5");
            // DeltaAngle from 0 turns a local y angle of 335 into −25, the expected mudguard angle
            // at full left steering.
            Assert.Equal(-25f, Mathf.DeltaAngle(0f, mudguard.localEulerAngles.y), 1);
            // Lifting the car 2 m takes the wheels off the ground. 0.05 s later the rear-left arm,
            // following its wheel, must sit at local y 0.1.
            car.transform.position += Vector3.up * 2f;
            Do("wait 0.05");
            Assert.Equal(0.1f, arm.localPosition.y, 2);
            // A short handbrake after 1 s of throttle leaves two skid trails, both moved under the
            // "Skid Trails - Detached" parent once the skidding ends.
            Do("call PlayerCanvas.CarButtonUpLeft", "wait 1", "hold Space", "wait 0.1", "release Space", "axis Vertical 0", "wait 0.1");
            SkidTrail[] marks = Host.Live<SkidTrail>().ToArray();
            Assert.Equal(2, marks.Length);
            Assert.All(marks, m => Assert.Equal("Skid Trails - Detached", m.transform.parent.name));
            // The trails still exist 1.7 s later and are gone 0.3 s after that, so their persist
            // time ends between these two checks.
            Do("wait 1.7");
            Assert.Equal(2, Host.Live<SkidTrail>().Count());
            Do("wait 0.3");
            Assert.Empty(Host.Live<SkidTrail>());
        }

        // Vehicle damage and explosion

        [Fact]
        public void ShotsLowerTheCarsHpAndAtZeroItExplodesIsRemovedAndPutsThePlayerOut()
        {
            PlayerMain player = Single();
            CarFunctions car = Spawn<CarFunctions>("Car01");
            // One shot with weapon 1 leaves the car at 980 HP, and the later TakeDamage 980 brings
            // it to exactly zero.
            Do("call PlayerCanvas.ChangeWeapon 1", "key Mouse0", "wait 0.1");
            Assert.Equal(980f, (float)car.currentHP);
            Do("call PlayerCanvas.ChangeWeapon 0", "button SitDown", "wait 0.5", "call CarFunctions.TakeDamage 980 0", "wait 0.9");
            // At 0.9 s after the damage the car is dead but still holds the player, and no crash
            // effect exists yet.
            Assert.True(car.isDead && player.m_InCar);
            Assert.Null(Host.Live<ParticleSystem>().FirstOrDefault(p => p.name == "CrashEffect(Clone)"));
            Do("wait 0.2");
            // By 1.1 s the CrashEffect clone has appeared, so the effect starts between 0.9 and
            // 1.1 s after death.
            Assert.NotNull(Host.Live<ParticleSystem>().FirstOrDefault(p => p.name == "CrashEffect(Clone)"));
            Do("wait 4");
            // car == null relies on Unity's overloaded equality, which reports a destroyed object
            // as null.
            Assert.True(car == null);
            Assert.False(player.m_InCar);
            Assert.True(Hud.PlayerControlerCanvas.gameObject.activeSelf && !Hud.CarControlerCanvas.gameObject.activeSelf);
        }

        [Fact]
        public void TheExplosionHurtsAndPushesThePlayersAndVehiclesAround()
        {
            PlayerMain player = Single();
            HelicopterFunctions heli = Spawn<HelicopterFunctions>("Heli01");
            // This car is spawned without the walk, so it lands near the helicopter and the
            // player, close enough for its explosion to reach them.
            Do("call PlayerCanvas.SpawnObject Car01", "wait 1");
            Do("call CarFunctions.TakeDamage 1000 0", "wait 1.1");
            // The two ranges require that the explosion did damage without killing either the
            // player or the helicopter.
            Assert.InRange((float)player.s_PlayerHealth.currentHP, 1f, 199f);
            Assert.InRange((float)heli.currentHP, 1f, 799f);
            Assert.True(heli.GetComponent<Rigidbody>().velocity.magnitude > 1f);
        }

        // A bare helicopter body with the older vehicle script, ItemsFunctions.
        static ItemsFunctions OldHelicopter(float x)
        {
            // Builds a helicopter body by hand, without a prefab. Its tag, its Vechiles layer and
            // m_TankMask set to that same layer let one explosion find the other body.
            return Host.Build(() =>
            {
                GameObject go = Make.Go("OldHeli");
                go.tag = "Helicopter";
                go.layer = LayerMask.NameToLayer("Vechiles");
                go.transform.position = new Vector3(x, 0f, 0f);
                go.AddComponent<BoxCollider>();
                go.AddComponent<Rigidbody>();
                go.AddComponent<PhotonView>();
                ItemsFunctions item = go.AddComponent<ItemsFunctions>();
                item.m_TankMask = LayerMask.GetMask("Vechiles");
                // Item_Explosion is given an empty GameObject named Boom, so the explosion has
                // something to spawn.
                item.Item_Explosion = Make.Go("Boom");
                return item;
            });
        }

        [Fact]
        public void AnOlderVehicleThatExplodesOfflineDamagesTheVehicleBesideItWhichMayExplodeInTurn()
        {
            Host.Build(() => Make.Add<Manager>("Manager")); // the older world's Manager, no player setup in it
            ItemsFunctions first = OldHelicopter(0f), second = OldHelicopter(3f);
            // The second body gets 100 HP, so the first one's explosion must bring it below zero.
            second.VechilesHP = 100f;
            first.TakeDamage(1000f);
            // The assertions run with no wait, so the chain of explosions must complete within the
            // single TakeDamage call.
            Assert.True(first.m_Dead && second.m_Dead);
            Assert.True(second.VechilesHP < 0f);
        }

        [Fact]
        public void ARocketHitsABodyOnceHoweverItsCollidersLieInTheOverlap()
        {
            Single();
            TankFunctions tank = Spawn<TankFunctions>("CarTank01");
            // The box spawned in between puts the tank's added collider apart from its first one in the overlap.
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 1");
            // Armor adds a second collider on the tank, so one shell overlap can find two
            // colliders that belong to the same body.
            Host.Build(() => Make.Add<BoxCollider>("Armor", tank.transform));
            // The shell is placed 2.1 m above the tank's origin, inside the overlap reach.
            Object.Instantiate(Host.Prefab("TankShell"), tank.transform.position + Vector3.up * 2.1f, Quaternion.identity);
            Do("wait 0.1");
            // The HP window admits the damage of one hit and fails if the extra collider makes the
            // rocket hit the tank a second time.
            Assert.InRange((float)tank.currentHP, 2000f, 2999f);
        }

        [Fact]
        public void AHelicoptersCopyReadsOccupancyHpAndSeatNamesBeforeTheEngineForce()
        {
            Online();
            HelicopterFunctions heli = Spawn<HelicopterFunctions>("Heli01");
            // A reading stream (false) whose values follow the write order: occupied flag, HP, a
            // flag, four seat names, then engine force. An occupied copy turns kinematic so it
            // follows the owner's state.
            heli.OnPhotonSerializeView(new PhotonStream(false, new object[] { true, 700f, false, "Bob", "", "", "", 12f }), new PhotonMessageInfo());
            Assert.True(heli.b_PlayerInCar && heli.GetComponent<Rigidbody>().isKinematic);
            Assert.Equal(700f, (float)heli.currentHP);
            Assert.Equal(new[] { "Bob", "", "", "" }, heli.playerInCar);
            Assert.Equal(12f, heli.GetComponent<HelicopterController>().EngineForce);
            heli.OnPhotonSerializeView(new PhotonStream(false, new object[] { false, 700f, false, "", "", "", "", 0f }), new PhotonMessageInfo());
            // Once the copy is unoccupied, it is no longer kinematic and its own physics take
            // over.
            Assert.False(heli.GetComponent<Rigidbody>().isKinematic);
        }

        // Seats

        [Fact]
        public void APlayerSitsOnTheChairsFirstFreePlaceAndStandsUpAgain()
        {
            PlayerMain player = Online();
            Do("player Bob join");
            // The change is made on the prefab, so the chair spawned next carries the 90° yaw on
            // its second seat point.
            Host.Prefab("PropsChair").GetComponent<SitDownItem>().sitDownPoinRotation[1] = Quaternion.Euler(0f, 90f, 0f);
            SitDownItem chair = Spawn<SitDownItem>("PropsChair");
            // Bob takes the first place, which leaves place 1 for Tester.
            chair.photonView.RPC("SitDownObjectRPC", PhotonTargets.All, "Bob");
            // Vertical 1 is held for 1 s after sitting. The position checks that follow show that
            // walking input does not move a seated player.
            Do("button SitDown", "wait 0.5", "axis Vertical 1", "wait 1");
            Assert.True(player.b_InObject);
            Assert.Equal(1, chair.myPlace);
            Assert.Equal(chair.sitDownPoints[1].transform.position, player.transform.position);
            Assert.Equal(chair.sitDownPoints[1].transform.rotation, player.transform.rotation);
            Assert.Equal(90f, Mathf.DeltaAngle(chair.transform.eulerAngles.y, player.transform.eulerAngles.y), 1);
            Assert.Equal(new[] { "Bob", "Tester" }, chair.m_playerSitDownNow);
            Assert.Equal(2, player.anim.GetInteger("Body_SitdDownType_int"));
            Do("button SitDown", "wait 0.5");
            Assert.False(player.b_InObject);
            Assert.Equal(new[] { "Bob", "" }, chair.m_playerSitDownNow);
            Assert.Equal(0, player.anim.GetInteger("Body_SitdDownType_int"));
            // Vertical is still 1 from the sitting step, so once standing the player walks 1–5 m
            // off within 0.5 s.
            Vector3 beside = player.transform.position;
            Do("wait 0.5");
            Assert.InRange(Vector3.Distance(beside, player.transform.position), 1f, 5f);
        }

        [Fact]
        public void AFullChairTakesNobody()
        {
            PlayerMain player = Online();
            SitDownItem chair = Spawn<SitDownItem>("PropsChair");
            chair.photonView.RPC("SitDownObjectRPC", PhotonTargets.All, "Bob");
            // Two RPCs fill both places of the two-seat chair before Tester tries to sit.
            chair.photonView.RPC("SitDownObjectRPC", PhotonTargets.All, "Ann");
            Do("button SitDown", "wait 0.5");
            Assert.False(player.b_InObject);
            Assert.Equal(new[] { "Bob", "Ann" }, chair.m_playerSitDownNow);
        }

        // Doors

        [Fact]
        public void SitDownAtADoorCyclesItOpenClosedOpenAndItsClipsToggleTheBlocker()
        {
            Single();
            // The longer 1 s walk stops the player about 5 m out, closer to the door than the
            // default walk.
            OpenDoor door = Spawn<OpenDoor>("PropsDoor", "wait 1");
            GameObject blocker = door.transform.GetChild(0).gameObject;
            Do("button SitDown", "wait 0.5");
            // The first press sets state 1, and the animator's DoorOpenOrClose_int mirrors it. The
            // blocker is still active at this moment, and its clip turns it off within the next
            // 0.5 s.
            Assert.Equal(1, door.OpenOrCloseDoor_int);
            Assert.Equal(1, door.GetComponent<Animator>().GetInteger("DoorOpenOrClose_int"));
            Assert.True(blocker.activeSelf);
            Do("wait 0.5");
            Assert.False(blocker.activeSelf);
            Do("button SitDown", "wait 0.5");
            Assert.Equal(2, door.OpenOrCloseDoor_int);
            Assert.True(blocker.activeSelf);
            // The third press returns to state 1, so the door alternates between 1 and 2 rather
            // than counting up.
            Do("button SitDown", "wait 0.5");
            Assert.Equal(1, door.OpenOrCloseDoor_int);
        }

        // Items

        [Fact]
        public void AnItemIsNamedKeepsItsHeldAndFrozenFlagsAndLowersTheRoomsPropCountWhenItGoes()
        {
            Online();
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.5");
            ItemFunctions box = Find<ItemFunctions>("PropsBox");
            // Spawning one box raises the room's item count from 0 to 1, and the box's removal
            // below brings it back to 0.
            Assert.Equal(1, RoomPropertyFunction.GetItemScore());
            Do("call PlayerCanvas.GetObject", "wait 0.3");
            Assert.True(box.m_Take);
            // While the box is held, gravity is off.
            Assert.False(box.m_Rigidibody.useGravity);
            Do("call PlayerCanvas.KinematickObject");
            Assert.False(box.m_Take);
            // Freezing the box ends the hold, makes it kinematic and turns gravity back on.
            Assert.True(box.m_ObjectIsKinematic && box.m_Rigidibody.isKinematic && box.m_Rigidibody.useGravity);
            // Q held for 0.7 s removes the box, and box == null uses Unity's equality for
            // destroyed objects.
            Do("hold Q", "wait 0.7", "release Q");
            Assert.True(box == null);
            Assert.Equal(0, RoomPropertyFunction.GetItemScore());
        }

        [Fact]
        public void AnItemsCopyTakesTheSyncedFlagsAndAnUnknownTagThrows()
        {
            Single();
            Do("call PlayerCanvas.SpawnObject PropsBox", "wait 0.5");
            ItemFunctions box = Find<ItemFunctions>("PropsBox");
            // A reading stream whose two flags are the held flag and the frozen flag. A held copy
            // is kinematic with gravity off.
            box.OnPhotonSerializeView(new PhotonStream(false, new object[] { true, true }), new PhotonMessageInfo());
            Assert.True(box.m_Take && box.m_Rigidibody.isKinematic && !box.m_Rigidibody.useGravity);
            box.OnPhotonSerializeView(new PhotonStream(false, new object[] { false, false }), new PhotonMessageInfo());
            Assert.True(!box.m_Rigidibody.isKinematic && box.m_Rigidibody.useGravity);
            // A new GameObject named Crate has no known tag, so adding ItemFunctions records an
            // exception whose message names the object.
            Host.Build(() => Make.Go("Crate").AddComponent<ItemFunctions>());
            Assert.Contains(Host.Exceptions, e => e.Message == "unknown tag on Crate");
        }

        // Survival

        [Fact]
        public void SurvivalSpawnsMobsThatWalkToThePlayerAttackAndDieOfTheirDamage()
        {
            // A fixed seed makes the mob's choice of spawn position repeat on every run.
            Random.InitState(1);
            // Mode 3 is the survival room, which starts the mob spawner.
            PlayerMain player = Online(3);
            Do("wait 1");
            MobAIController mob = Find<MobAIController>();
            Assert.Contains(Find<SpawnMobManager>().SpawnPosition, p => p.position == mob.transform.position);
            Do("wait 7");
            Assert.Same(player.gameObject, mob.nearPlayer);
            // After 7 s the mob has chosen the player as its target, stopped 1.4–1.6 m away, and
            // hit the player below 200 HP.
            Assert.InRange(Vector3.Distance(mob.transform.position, player.transform.position), 1.4f, 1.6f);
            Assert.True((float)player.s_PlayerHealth.currentHP < 200f);
            PlayerHealth health = mob.GetComponent<PlayerHealth>();
            health.photonView.RPC("TakeDamageMob", PhotonTargets.All, 1000f, player.photonView.viewID);
            // Checked with no wait, so the local call of the RPC must take effect within the RPC
            // call itself.
            Assert.True(health.m_Dead && mob.anim.GetBool("Dead"));
        }

        [Fact]
        public void RifleAndRocketDamageReachAMobsHealthAndKillIt()
        {
            PlayerMain player = Online();
            Transform cam = player.m_MainCamera;
            // The camera's forward is flattened onto the ground plane, so the zombie spawns 8 m
            // ahead at y 0 whatever the camera's pitch.
            Vector3 ahead = new Vector3(cam.forward.x, 0f, cam.forward.z).normalized;
            PlayerHealth mob = PhotonNetwork.Instantiate("Zombie", new Vector3(cam.position.x, 0f, cam.position.z) + ahead * 8f, Quaternion.identity, 0).GetComponent<PlayerHealth>();
            Do("call PlayerCanvas.ChangeWeapon 1", "key Mouse0", "wait 0.1");
            // One shot with weapon 1 leaves the zombie at 80 HP.
            Assert.Equal(80f, mob.m_currentHP);
            // Weapon 4, fired once, must kill the zombie within 0.5 s.
            Do("call PlayerCanvas.ChangeWeapon 4", "key Mouse0", "wait 0.5");
            Assert.True(mob.m_currentHP <= 0f && mob.m_Dead && mob.GetComponent<Animator>().GetBool("Dead"));
        }
    }
}
