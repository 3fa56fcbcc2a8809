/*
 * Registers a factory with Host for each named thing a map can spawn. Host calls the factory when
 * that name is requested, including from inside other factories: vehicles ask for CrashEffect,
 * cars for SkidTrail and tanks for TankShell, so those names must be registered before a vehicle
 * is built. Body supplies the shared root, with tag, layer, grounded box collider, Rigidbody and
 * PhotonView. Prop and Vehicle build on Body. The vehicles' driving, audio and rider scripts all
 * start disabled. Show adds a `show` section that reads the live objects back and reports only
 * driver scripts that are enabled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Vehicles.Car;

namespace Example
{
    // The props, vehicles, chairs, doors and mobs that the map spawns by name.
    public static class WorldPrefabs
    {
        public static void Register()
        {
            // A 1 by 1 by 1 box that Prop places so its underside rests on the root's origin.
            Host.RegisterPrefab("PropsBox", () => Prop("PropsBox", new Vector3(1f, 1f, 1f)).gameObject);
            Host.RegisterPrefab("PropsChair", Chair);
            // CrashEffect, SkidTrail and TankShell are the parts that other factories fetch by
            // name.
            Host.RegisterPrefab("CrashEffect", () => Make.Go("CrashEffect").AddComponent<ParticleSystem>().gameObject);
            Host.RegisterPrefab("SkidTrail", SkidTrail);
            Host.RegisterPrefab("TankShell", Shell);
            Host.RegisterPrefab("Car01", Car);
            Host.RegisterPrefab("Heli01", Helicopter);
            Host.RegisterPrefab("Bike01", Bike);
            Host.RegisterPrefab("CarTank01", Tank);
            Host.RegisterPrefab("AirCraft01", Plane);
            Host.RegisterPrefab("PropsDoor", Door);
            // The arguments are hit points, damage and NavMeshAgent speed: a Zombie has 100, 10
            // and 3, a MiniBoss 400, 25 and 2.5; these names match the mob classes that
            // WorldObjects gives the spawner.
            Host.RegisterPrefab("Zombie", () => Mob("Zombie", MobAIController.MobType.Zombie, 100f, 10f, 3f));
            Host.RegisterPrefab("Skeleton", () => Mob("Skeleton", MobAIController.MobType.SkeletonMelle, 60f, 8f, 3.5f));
            Host.RegisterPrefab("MiniBoss", () => Mob("MiniBoss", MobAIController.MobType.MiniBoos, 400f, 25f, 2.5f));
            // Makes `show` include this file's world section.
            Commands.ShowSections.Add(Show);
        }

        // A prop of the spawn menu: a Rigidbody on the "Item" layer, named after m_NameObject when it wakes.
        static ItemFunctions Prop(string name, Vector3 size)
        {
            // Every prop weighs 50 and uses the "Item" tag and layer.
            GameObject go = Body(name, "Item", "Item", size, 50f);
            ItemFunctions item = go.AddComponent<ItemFunctions>();
            item.m_NameObject = name;
            // This is the Rigidbody that Body has just added.
            item.m_Rigidibody = go.GetComponent<Rigidbody>();
            return item;
        }

        // A root with a tag, a layer, a box collider of that size standing on the root's origin, a Rigidbody and a PhotonView.
        static GameObject Body(string name, string tag, string layer, Vector3 size, float mass)
        {
            GameObject go = Make.Go(name);
            go.tag = tag;
            go.layer = LayerMask.NameToLayer(layer);
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = size;
            // Lifting the centre by half the height puts the collider's bottom on the origin: a
            // door of height 2.2 gets centre 1.1 and spans 0 to 2.2.
            box.center = new Vector3(0f, size.y / 2f, 0f);
            go.AddComponent<Rigidbody>().mass = mass;
            go.AddComponent<PhotonView>();
            return go;
        }

        // A chair for two: SitDownItem registers itself as ItemFunctions.s_SitDownItem and makes its seat points.
        static GameObject Chair()
        {
            // At 1.6 wide, the seat fits both sit points at x = -0.4 and 0.4.
            ItemFunctions item = Prop("PropsChair", new Vector3(1.6f, 1f, 0.8f));
            SitDownItem chair = item.gameObject.AddComponent<SitDownItem>();
            chair.m_maxPlayersSitDown = 2;
            chair.m_playerSitDownNow = new List<string>();
            // One position and one rotation per seat, matching m_maxPlayersSitDown; both are local
            // offsets half a unit above the root.
            chair.sitDownPointPosition = new[] { new Vector3(-0.4f, 0.5f, 0f), new Vector3(0.4f, 0.5f, 0f) };
            chair.sitDownPoinRotation = new[] { Quaternion.identity, Quaternion.identity };
            chair.AnimmationNumber = 2;
            return item.gameObject;
        }

        // A door: OpenDoor drives its Animator; the open clip hides the closed door's blocker (child 0), the close clip shows it.
        static GameObject Door()
        {
            ItemFunctions item = Prop("PropsDoor", new Vector3(1f, 2.2f, 0.2f));
            // The flag and the Rigidbody are both set kinematic, so physics never moves the door.
            item.m_ObjectIsKinematic = true;
            item.m_Rigidibody.isKinematic = true;
            // Created first, so it is child 0, the child that the clip events toggle and that Show
            // reads; it matches the body's box in size and centre.
            GameObject blocker = Make.Go("Blocker", item.transform);
            BoxCollider block = blocker.AddComponent<BoxCollider>();
            block.size = new Vector3(1f, 2.2f, 0.2f);
            block.center = new Vector3(0f, 1.1f, 0f);
            Animator anim = item.gameObject.AddComponent<Animator>();
            anim.AddClipEvent("DoorOpenOrClose_int", 1, "ActiveOrDisableObj", 0.5f, 0);
            anim.AddClipEvent("DoorOpenOrClose_int", 2, "ActiveOrDisableObj", 0f, 1);
            // Kept on ItemFunctions, which is how Show tells doors apart from plain props.
            item.s_OpenDoor = item.gameObject.AddComponent<OpenDoor>();
            return item.gameObject;
        }

        // The parts every vehicle shares: ItemFunctions with the vehicle's tag on the "Vechiles" layer, its Transport with the
        // seats and their name labels, the health and explosion values, and a crash effect.
        static T Vehicle<T>(string name, string tag, Vector3 size, float mass, int seats, float hp) where T : Transport
        {
            GameObject go = Body(name, tag, "Vechiles", size, mass);
            // Unlike Prop, this sets no m_NameObject on the ItemFunctions.
            go.AddComponent<ItemFunctions>().m_Rigidibody = go.GetComponent<Rigidbody>();
            T transport = go.AddComponent<T>();
            transport.maxPlayersInCar = seats;
            transport.playerInCar = new List<string>();
            Transform names = Make.Go("SeatNames", go.transform).transform;
            // The seat labels float half a unit above the collider's top: for the car, 1.2 + 0.5 =
            // 1.7.
            names.localPosition = new Vector3(0f, size.y + 0.5f, 0f);
            // One Text per seat, Seat0 up to Seat(seats - 1): four for a car, one for a bike.
            transport.m_TransportTextName = new TransoprtNames { slotName = Enumerable.Range(0, seats).Select(i => Make.Text("Seat" + i, names)).ToArray() };
            transport.MaxHP = hp;
            transport.explosionRadius = 10f;
            transport.maxDamage = 100f;
            // The explosion reaches objects on the Item, Vechiles and Players layers.
            transport.ExploerMask = LayerMask.GetMask("Item", "Vechiles", "Players");
            // Each vehicle gets its own CrashEffect instance from the registered factory.
            transport.CrashEffect = Host.Prefab("CrashEffect");
            return transport;
        }

        /// <summary>
        /// A WheelCollider child at a local position with the given radius.
        /// </summary>
        static WheelCollider Wheel(string name, Transform parent, Vector3 position, float radius)
        {
            WheelCollider wheel = Make.Add<WheelCollider>(name, parent);
            wheel.transform.localPosition = position;
            wheel.radius = radius;
            return wheel;
        }

        // A car for four with CarController, CarUserControl and CarAudio (off until a driver sits), four wheels with their meshes,
        // the front mudguards following the steering, suspension arms following the wheel meshes, and skid trails on the rear wheels.
        static GameObject Car()
        {
            // Size, mass 1000, four seats and 1000 HP.
            CarFunctions car = Vehicle<CarFunctions>("Car01", "Car", new Vector3(2f, 1.2f, 4.2f), 1000f, 4, 1000f);
            car.CameraTransformPivot = new Vector3(0f, 2.5f, -7f);
            CarController controller = car.gameObject.AddComponent<CarController>();
            car.gameObject.AddComponent<CarUserControl>().enabled = false;
            CarAudio audio = car.gameObject.AddComponent<CarAudio>();
            audio.engineClip = new AudioClip("CarEngine");
            audio.enabled = false;
            controller.enabled = false;
            string[] names = { "FrontLeft", "FrontRight", "RearLeft", "RearRight" };
            // The wheel centres sit at height 0.4, equal to the radius, so the wheels touch the
            // collider's bottom; indices 0 and 1 are front, 2 and 3 are rear, in the order of
            // names.
            Vector3[] places = { new Vector3(-0.9f, 0.4f, 1.4f), new Vector3(0.9f, 0.4f, 1.4f), new Vector3(-0.9f, 0.4f, -1.4f), new Vector3(0.9f, 0.4f, -1.4f) };
            var meshes = new GameObject[4];
            for (int i = 0; i < 4; i++)
            {
                // This writes into CarController's own array by index, so that array must already
                // hold four slots.
                controller.m_WheelColliders[i] = Wheel("Wheel" + names[i], car.transform, places[i], 0.4f);
                meshes[i] = Make.Go("WheelMesh" + names[i], car.transform);
                meshes[i].transform.localPosition = places[i];
                Suspension arm = Make.Add<Suspension>("Suspension" + names[i], car.transform);
                arm.transform.localPosition = places[i];
                arm.wheel = meshes[i];
                // Mudguards go on the two front wheels only; the rear wheels instead get
                // WheelEffects with a skid-trail prefab.
                if (i < 2)
                {
                    Mudguard mudguard = Make.Add<Mudguard>("Mudguard" + names[i], car.transform);
                    mudguard.transform.localPosition = places[i];
                    mudguard.carController = controller;
                }
                else controller.m_WheelColliders[i].gameObject.AddComponent<WheelEffects>().SkidTrailPrefab = Host.Prefab("SkidTrail").transform;
            }
            // The meshes keep the same index order as the wheel colliders.
            controller.m_WheelMeshes = meshes;
            return car.gameObject;
        }

        // A plane of the "Air" spawn buttons: an "AirCraft" item (no script of the map seats a pilot in it).
        static GameObject Plane()
        {
            // Built on Body with no Transport, so Show lists it among the props.
            GameObject go = Body("AirCraft01", "AirCraft", "Vechiles", new Vector3(9f, 2f, 8f), 1200f);
            go.AddComponent<ItemFunctions>().m_Rigidibody = go.GetComponent<Rigidbody>();
            return go;
        }

        // A helicopter for four; HelicopterController (off until a pilot sits) lifts the Rigidbody and plays the rotor sound.
        static GameObject Helicopter()
        {
            // Mass 1500, four seats and 800 HP.
            HelicopterFunctions heli = Vehicle<HelicopterFunctions>("Heli01", "Helicopter", new Vector3(2.5f, 2.5f, 7f), 1500f, 4, 800f);
            heli.CameraTransformPivot = new Vector3(0f, 4f, -12f);
            HelicopterController controller = heli.gameObject.AddComponent<HelicopterController>();
            controller.HelicopterSound = Make.Add<AudioSource>("HelicopterSound", heli.transform);
            controller.HelicopterSound.clip = new AudioClip("Rotor");
            // The controller drives the vehicle's root Rigidbody.
            controller.HelicopterModel = heli.GetComponent<Rigidbody>();
            controller.enabled = false;
            return heli.gameObject;
        }

        // A bike for its rider only: BikeController (the project's bike physics), BikeSound and the rider (Biker_Mecanim, skin)
        // shown and switched on for the rider; the inputs come from the HUD's controlHub.
        static GameObject Bike()
        {
            // Mass 200, one seat and 300 HP.
            BikeFunction bike = Vehicle<BikeFunction>("Bike01", "Bike", new Vector3(0.6f, 1.1f, 2.2f), 200f, 1, 300f);
            bike.CameraTransformPivot = new Vector3(0f, 2f, -5f);
            BikeController controller = bike.gameObject.AddComponent<BikeController>();
            // Both wheel centres sit at height 0.35, equal to their radius, 0.75 ahead of and
            // behind the root.
            controller.coll_frontWheel = Wheel("coll_front_wheel", bike.transform, new Vector3(0f, 0.35f, 0.75f), 0.35f);
            controller.coll_rearWheel = Wheel("coll_rear_wheel", bike.transform, new Vector3(0f, 0.35f, -0.75f), 0.35f);
            // Each wheel mesh is a child of its own collider.
            controller.meshFrontWheel = Make.Go("meshFrontWheel", controller.coll_frontWheel.transform);
            controller.meshRearWheel = Make.Go("meshRearWheel", controller.coll_rearWheel.transform);
            controller.CoM = Make.Go("CoM", bike.transform).transform;
            controller.normalCoM = -0.77f;
            controller.CoMWhenCrahsed = -0.2f;
            controller.crashAngle01 = 70f;
            controller.crashAngle02 = 290f;
            controller.crashAngle03 = 70f;
            controller.crashAngle04 = 290f;
            controller.EngineTorque = 85f;
            controller.frontBrakePower = 100f;
            controller.airRes = 1f;
            controller.MaxEngineRPM = 6000f;
            controller.EngineRedline = 6200f;
            controller.MinEngineRPM = 1000f;
            // Six gears, their ratios falling from 10 to 2.8.
            controller.GearRatio = new[] { 10f, 7f, 5f, 4f, 3.3f, 2.8f };
            controller.enabled = false;
            BikeSound sound = bike.gameObject.AddComponent<BikeSound>();
            sound.engineClip = new AudioClip("BikeEngine");
            sound.enabled = false;
            // The rider starts inactive and its script disabled.
            Biker_Mecanim rider = Make.Add<Biker_Mecanim>("Biker", bike.transform, false);
            rider.myAnimator = rider.gameObject.AddComponent<Animator>();
            rider.bikeController = controller;
            rider.enabled = false;
            bike.s_BikerMecanim = rider;
            bike.m_PlayerBikeMeshRender = Make.Add<SkinnedMeshRenderer>("BikerMesh", rider.transform);
            return bike.gameObject;
        }

        // A skid mark that a skidding wheel leaves behind; SkidTrail removes it m_PersistTime after it is let go.
        static GameObject SkidTrail()
        {
            GameObject trail = Make.Go("SkidTrail");
            // Set writes the field whatever its access level.
            Set(trail.AddComponent<SkidTrail>(), "m_PersistTime", 2f);
            return trail;
        }

        // A tank for two (spawned under the menu's "Car" prefix): RTCTankController, the turret's RTCTankGunController (firing
        // rockets) and RTCTankAudio's engine sources, all off until a driver sits; the player's RTCCamera follows it.
        static GameObject Tank()
        {
            // Mass 20000, two seats and 3000 HP.
            TankFunctions tank = Vehicle<TankFunctions>("CarTank01", "Tank", new Vector3(3.4f, 2f, 6.5f), 20000f, 2, 3000f);
            tank.CameraTransformPivot = new Vector3(0f, 4f, -10f);
            tank.gameObject.AddComponent<RTCTankController>().enabled = false;
            RTCTankAudio audio = tank.gameObject.AddComponent<RTCTankAudio>();
            audio.enabled = false;
            audio.engineStartUpAudioClip = new AudioClip("TankStartUp", 2f);
            audio.engineIdleAudioClip = new AudioClip("TankIdle");
            audio.engineRunningAudioClip = new AudioClip("TankRunning");
            RTCTankGunController gun = Make.Add<RTCTankGunController>("Turret", tank.transform);
            gun.transform.localPosition = new Vector3(0f, 2.2f, 0f);
            gun.barrel = Make.Go("Barrel", gun.transform);
            gun.barrelOut = Make.Go("BarrelOut", gun.barrel.transform).transform;
            // The barrel's exit point sits 5 units forward of the barrel.
            gun.barrelOut.localPosition = new Vector3(0f, 0f, 5f);
            // Each tank's gun holds its own shell instance, made by the TankShell factory.
            gun.bullet = Host.Prefab("TankShell");
            gun.enabled = false;
            tank.Gun = gun.transform;
            return tank.gameObject;
        }

        // The tank's shell: a Rocket that explodes on its first contact.
        static GameObject Shell()
        {
            GameObject shell = Make.Go("TankShell");
            // A trigger collider and no gravity, so the shell flies straight until it overlaps
            // something.
            shell.AddComponent<SphereCollider>().isTrigger = true;
            shell.AddComponent<Rigidbody>().useGravity = false;
            Rocket rocket = shell.AddComponent<Rocket>();
            // Unlike a vehicle explosion, the shell also reacts to the Default layer.
            rocket.m_MaskRocket = LayerMask.GetMask("Default", "Item", "Vechiles", "Players");
            // The explosion particles start as an inactive child.
            rocket.m_ExplosionParticles = Make.Add<ParticleSystem>("Explosion", shell.transform, false);
            return shell;
        }

        // A survival mob: MobAIController walks it (NavMeshAgent) to the nearest player and attacks through the clip events;
        // PlayerHealth (the mob health) takes the weapons' damage and plays "Dead" at 0.
        static GameObject Mob(string name, MobAIController.MobType type, float hp, float damage, float speed)
        {
            GameObject go = Make.Go(name);
            go.tag = "Mob";
            CapsuleCollider capsule = go.AddComponent<CapsuleCollider>();
            // A 1.8-high capsule centred at 0.9, so it stands on the root's origin.
            capsule.center = new Vector3(0f, 0.9f, 0f);
            capsule.height = 1.8f;
            capsule.radius = 0.4f;
            // Kinematic, so the Rigidbody never moves the mob; the NavMeshAgent moves it.
            go.AddComponent<Rigidbody>().isKinematic = true;
            go.AddComponent<PhotonView>();
            NavMeshAgent nav = go.AddComponent<NavMeshAgent>();
            nav.speed = speed;
            // Stopping at 1.5 keeps the agent inside the 2.5 attack radius set below.
            nav.stoppingDistance = 1.5f;
            Animator anim = go.AddComponent<Animator>();
            anim.SetFloat("SpeedMob", 1f);
            // Within one attack clip, the attack sound fires at 0.2, the damage at 0.5 and the
            // finish at 1.0.
            anim.AddClipEvent("Attack", 1, "AudioAttack", 0.2f);
            anim.AddClipEvent("Attack", 1, "AttackZombie", 0.5f);
            anim.AddClipEvent("Attack", 1, "FinishAttack", 1f);
            anim.AddClipEvent("Dead", true, "MobDeadAudio", 0.1f);
            MobAIController ai = go.AddComponent<MobAIController>();
            ai.mobtype = type;
            ai.m_damage = damage;
            ai.radius = 40f;
            ai.radius_Attack = 2.5f;
            ai.timerWithAttack = 1.5f;
            ai.m_ObjNavMeshObstacke = new List<GameObject>();
            ai.m_AudioSource = Make.Add<AudioSource>("MobAudio", go.transform);
            // Index 0 is the attack clip and 1 the death clip, each named after the mob, such as
            // "ZombieAttack".
            ai.m_AudioClip = new[] { new AudioClip(name + "Attack"), new AudioClip(name + "Dead") };
            go.AddComponent<PlayerHealth>().m_maxHP = hp;
            return go;
        }

        static void Set(object target, string field, object value)
        {
            // If no field has that name, GetField returns null and the SetValue call throws.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        // `show`: the vehicles' seats, HP and driver scripts, the chairs, doors, props and mobs.
        static string Show()
        {
            // Collects one line per live object, kind by kind in a fixed order.
            var lines = new List<string>();
            // The extra details appear only for an enabled BikeController, an enabled
            // HelicopterController, or a vehicle with a Mudguard, which only the car has;
            // DeltaAngle turns a local yaw of 350 into -10.
            foreach (Transport t in Host.Live<Transport>())
                lines.Add("  vehicle " + t.name + " at " + t.transform.position + " facing " + t.transform.eulerAngles.y.ToString("0") + ": HP " + (float)t.currentHP + (t.isDead ? " dead" : "")
                          + ", seats " + Seats(t.playerInCar) + (t.b_PlayerInCar ? ", driven" : "")
                          + ", on: " + string.Join(" ", t.GetComponentsInChildren<Behaviour>().Where(b => b.enabled && IsDriverScript(b)).Select(b => b.GetType().Name))
                          + (t.GetComponent<BikeController>() is BikeController b && b.enabled ? "; gear " + b.CurrentGear + ", rear torque " + b.coll_rearWheel.motorTorque
                             + ", front brake " + b.coll_frontWheel.brakeTorque + ", steer " + b.coll_frontWheel.steerAngle.ToString("0.0") : "")
                          + (t.GetComponent<HelicopterController>() is HelicopterController h && h.enabled ? "; engine " + h.EngineForce.ToString("0.0") : "")
                          + (t.GetComponentInChildren<Mudguard>() is Mudguard m ? "; mudguard " + Mathf.DeltaAngle(0f, m.transform.localEulerAngles.y).ToString("0")
                             + ", suspension " + t.GetComponentInChildren<Suspension>().transform.localPosition.y.ToString("0.00") : ""));
            foreach (SkidTrail m in Host.Live<SkidTrail>())
                lines.Add("  skid mark at " + m.transform.position + " under " + m.transform.parent.name);
            foreach (SitDownItem s in Host.Live<SitDownItem>())
                lines.Add("  chair " + s.name + ": seats " + Seats(s.m_playerSitDownNow) + (s.playerOwner != null ? ", " + s.playerOwner.name + " sits at " + s.myPlace : ""));
            foreach (OpenDoor d in Host.Live<OpenDoor>())
                lines.Add("  door " + d.name + ": " + d.OpenOrCloseDoor_int + (d.transform.GetChild(0).gameObject.activeSelf ? ", closed blocker" : ", open"));
            // Plain props are the items that are neither a vehicle, a chair nor a door, so the
            // plane is listed here.
            foreach (ItemFunctions i in Host.Live<ItemFunctions>().Where(i => i.GetComponent<Transport>() == null && i.s_SitDownItem == null && i.s_OpenDoor == null))
                lines.Add("  prop " + i.name + " at " + i.transform.position + (i.m_Take ? ", held" : "") + (i.m_ObjectIsKinematic ? ", frozen" : ""));
            // Matching on "CrashEffect(Clone)" leaves out other particle systems, such as a
            // shell's explosion.
            foreach (ParticleSystem p in Host.Live<ParticleSystem>().Where(p => p.name == "CrashEffect(Clone)"))
                lines.Add("  crash effect at " + p.transform.position);
            foreach (Rocket r in Host.Live<Rocket>())
                lines.Add("  rocket " + r.name + " at " + r.transform.position);
            // Every live PlayerHealth is reported as a mob.
            foreach (PlayerHealth m in Host.Live<PlayerHealth>())
                lines.Add("  mob " + m.name + " at " + m.transform.position + ": HP " + m.m_currentHP + (m.m_Dead ? " dead" : ""));
            // Returns null when nothing is live, otherwise a "world:" header followed by the
            // lines.
            return lines.Count == 0 ? null : "world:\n" + string.Join("\n", lines);
        }

        /// <summary>
        /// Empty seat names show as "-": ["", "P1"] becomes "[-, P1]".
        /// </summary>
        static string Seats(List<string> names) { return "[" + string.Join(", ", names.Select(n => n == "" ? "-" : n)) + "]"; }

        /// <summary>
        /// These are the scripts the builders leave disabled until someone drives; Show lists the
        /// ones that are enabled.
        /// </summary>
        static bool IsDriverScript(Behaviour b)
        {
            return b is CarController || b is CarUserControl || b is CarAudio || b is HelicopterController || b is BikeController
                   || b is BikeSound || b is Biker_Mecanim || b is RTCTankController || b is RTCTankGunController || b is RTCTankAudio;
        }
    }
}
