/*
 * Controls one player avatar in a Photon room or in single-player. Awake caches sibling
 * components. Start then takes one of two paths: for the local or single-player avatar it detaches
 * the cameras, locks the cursor, binds the weapon UI and starts the currency and visibility loops;
 * for a remote copy it turns off input and physics, shows the name tag and reads the skin from
 * instantiation data. Seats and vehicles are entered through a camera raycast, which sets m_InCar,
 * b_InObject or b_ImDriver, swaps cameras and canvases and records m_objectSitDown; the exit
 * methods read those values to undo the changes. The class also handles prop and vehicle spawning,
 * death, respawn with occasional ads, and OnPhotonSerializeView, which streams the IK position,
 * the weapon index and the in-car flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;
using AppodealAds.Unity.Api;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// Derives from Photon.MonoBehaviour so photonView is available. Every client holds one instance
/// per avatar in the room.
/// </summary>
public class PlayerMain : Photon.MonoBehaviour
{
    /// <summary>
    /// WeaponUpdates switches on this every frame. This class only reads it and never assigns it.
    /// </summary>
    public PlayerMain.WeaponState s_WeaponState;
    [HideInInspector]
    public Animator anim;
    [HideInInspector]
    public PlayerShooter s_PlayerShooter;
    [HideInInspector]
    public PlayerHealthFirst s_PlayerHealth;
    [HideInInspector]
    public PlayerGravyGun s_PlayerGravyGun;
    [HideInInspector]
    public ThirdPersonCharacter s_ThirdPersonCharacter;
    [HideInInspector]
    public ThirdPersonUserControl s_ThirdPesonUserControl;
    [HideInInspector]
    public PlayerOthers s_PlayerOther;
    [HideInInspector]
    public PlayerIK s_PlayerIK;
    public float currentSensivity = 2f;
    [HideInInspector]
    public CapsuleCollider m_PlayerCapsuleCollider;
    [HideInInspector]
    public Rigidbody m_RigidBody;
    private CapsuleCollider m_Capsule;
    [HideInInspector]
    public ObscuredBool admin = false;
    [HideInInspector]
    public int m_CurrentWeapon;
    [HideInInspector]
    public bool b_WeaponZoom = false;
    [HideInInspector]
    public bool readySerialise = false;
    public Transform m_MainCamera;
    [HideInInspector]
    public bool m_InCar;
    [HideInInspector]
    public bool b_InObject;
    [HideInInspector]
    public  bool b_ImDriver;
    /// <summary>
    /// Gate for RefreshPlayer's ad. It is cleared when an ad is shown and restored by
    /// RefreshReklama 50 seconds later, so respawns show at most one ad per 50 seconds.
    /// </summary>
    private ObscuredBool b_ReklamaReload = true;
    /// <summary>
    /// Cleared by StartToNextSpawn and set again 0.6 seconds later, which throttles SpawnObject.
    /// </summary>
    private ObscuredBool b_ReadyToSpawn = true;
    /// <summary>
    /// Room cap on spawned items, read in Start only when GameManager.Instance.single is false. In
    /// single-player it stays 0, and the online checks that compare against it are not reached
    /// there.
    /// </summary>
    private int maxProps;
    /// <summary>
    /// Built in Start only on the local path. A remote copy keeps mask 0, and a raycast with mask 0
    /// hits nothing.
    /// </summary>
    private int VechilesMask;
    private int SitDownObjectMask;
    /// <summary>
    /// One entry per weapon. Start pairs entry i with PlayerCanvas.Instance.weaponImage[i], so the
    /// canvas needs at least as many image slots as this array has entries.
    /// </summary>
    public WeaponFunctions[] WeaponsFunctions;
    private bool m_visualPL = true;
    /// <summary>
    /// Seat taken on an item. IESitDownObject sets it and writes the chosen seat index into its
    /// myPlace; OutWithObject2 clears it.
    /// </summary>
    private SitDownItem s_SitDownItem;
    //це для машині
    public GameObject m_objectSitDown;
    public FreeLookCam s_FreeLookCamCar;
    public AutoCam s_AutoCamCar;
    /// <summary>
    /// Found on the car camera in Start. WhenSitDownInCar enables it for cars and disables it for
    /// helicopters.
    /// </summary>
    private ProtectCameraFromWallClip s_ProtectCameraFromWallClip;
    //це для гравця
    public GameObject m_Player;
    public FreeLookCam s_FreeLookCamPlayer;
    public RTCCamera s_RTCCamera;
    public UnityEngine.UI.Text m_PlayerNameText;
    public SkinnedMeshRenderer PlayerSkinnedrMeshRenderer;
    /// <summary>
    /// Index into GameManager.Instance.m_PlayerMaterial. It comes from instantiation data slot 0
    /// online, or from the CurrentPlayer pref offline.
    /// </summary>
    public int currentSkinsPlayer;
    private bool m_ReadyToSpawn = true;
    /// <summary>
    /// Points at the avatar this client owns, or at the avatar in single-player. If another
    /// qualifying avatar runs Awake later, it replaces the earlier value.
    /// </summary>
    public static PlayerMain Instance { get; private set; }

    /// <summary>
    /// Caches components from the same GameObject. Later methods use these fields without null
    /// checks, so each component must exist on the avatar.
    /// </summary>
    private void Awake()
    {
        
        s_PlayerIK = GetComponent<PlayerIK>();
        // Remote copies never claim Instance, so other scripts that use it always reach the local
        // player.
        if (photonView.isMine || GameManager.Instance.single)
            Instance = this;
        s_PlayerGravyGun = GetComponent<PlayerGravyGun>();
        s_ThirdPersonCharacter = GetComponent<ThirdPersonCharacter>();
        s_ThirdPesonUserControl = GetComponent<ThirdPersonUserControl>();
        s_PlayerOther = GetComponent<PlayerOthers>();
        s_PlayerShooter = GetComponent<PlayerShooter>();
        s_PlayerHealth = GetComponent<PlayerHealthFirst>();
        m_RigidBody = GetComponent<Rigidbody>();
        m_Capsule = GetComponent<CapsuleCollider>();
        anim = GetComponent<Animator>();
        // Runs here rather than in Start, so the skin index and admin flag are already set when
        // Start applies the material.
        SetCurrentSkin();
    }
    //генератор стартовий даних
    private void Start()
    {
        // Local or single-player path. Remote copies take the else branch below.
        if (photonView.isMine || GameManager.Instance.single)
        {
            // Runs for the lifetime of the avatar, paying currency every 60 seconds.
            StartCoroutine(MoneyTimeGive());
            // Hides the player's own name tag, which the local player never sees.
            m_PlayerNameText.transform.parent.gameObject.SetActive(false);
            // Unparenting stops the three cameras from inheriting the avatar's movement and
            // rotation. The free-look camera then follows the avatar through SetTarget instead.
            s_FreeLookCamPlayer.transform.SetParent(null);
            s_FreeLookCamCar.transform.SetParent(null);
            s_RTCCamera.transform.SetParent(null);
            s_FreeLookCamPlayer.SetTarget(gameObject.transform);
            // Assigned only on this path. The seating and spawning raycasts all start from it.
            m_MainCamera = Camera.main.transform;
            s_ProtectCameraFromWallClip = s_FreeLookCamCar.gameObject.GetComponent<ProtectCameraFromWallClip>();
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
            // Sent to all clients, this one included, so every GameManager refreshes its player
            // list when a new local player starts.
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            { photonView.RPC("RPCUpdatePlayers", PhotonTargets.All); }
            //sets weapons
            PlayerSkinnedrMeshRenderer.material = GameManager.Instance.m_PlayerMaterial[GameManager.Instance.currentPlayerskin];

            if (SavesAllFunctions.Instance != null)
            {
                // Copies the canvas's image references into each weapon at the same index, so
                // weapon code can update the HUD.
                for (int i = 0; i < WeaponsFunctions.Length; i++)
                {
                    WeaponsFunctions[i].weaponImage.WeaponChangeImageUI = PlayerCanvas.Instance.weaponImage[i].WeaponChangeImageUI;
                    WeaponsFunctions[i].weaponImage.WeaponImageUi = PlayerCanvas.Instance.weaponImage[i].WeaponImageUi;
                }
            }
            else
            {
                for (int i = 0; i < WeaponsFunctions.Length; i++)
                {
                    WeaponsFunctions[i].weaponImage.WeaponChangeImageUI = PlayerCanvas.Instance.weaponImage[i].WeaponChangeImageUI;
                    WeaponsFunctions[i].weaponImage.WeaponImageUi = PlayerCanvas.Instance.weaponImage[i].WeaponImageUi;
                }
            }
            // Vehicle and item layers for the two raycasts in SitDownVechile.
            VechilesMask = LayerMask.GetMask("Vechiles");

            SitDownObjectMask = LayerMask.GetMask("Item");
            PlayerCanvas.Instance.SetStart();
            // Started by name, the same way every coroutine in this class is started except
            // MoneyTimeGive and the spawn and ad timers.
            StartCoroutine("SerialiseMy");
        }
        else if (!photonView.isMine)
        {
            // A remote copy is only a view of another player, so its camera, character motor and
            // input are all turned off.
            s_FreeLookCamPlayer.gameObject.SetActive(false);
            s_ThirdPersonCharacter.enabled = false;
            s_ThirdPesonUserControl.enabled = false;

            // Kinematic, so local physics does not push the remote body around.
            m_RigidBody.isKinematic = true;
            // Name tags are hidden in game mode 2 and shown in every other mode.
            if (GameManager.Instance.GameMode == 2)
                m_PlayerNameText.gameObject.SetActive(false);
            else
                m_PlayerNameText.gameObject.SetActive(true);
            m_PlayerNameText.text = photonView.owner.name;
            object[] data = photonView.instantiationData;
            // Instantiation data slot 0 holds the skin index, the same slot SetCurrentSkin reads.
            // The cast throws if the sender packed a different type there.
            currentSkinsPlayer = (int)data[0];
            PlayerSkinnedrMeshRenderer.material = GameManager.Instance.m_PlayerMaterial[currentSkinsPlayer];
            // Keeps the remote body and name tag hidden while the streamed m_InCar is true.
            StartCoroutine("SerialiseTest");
        }

        if (!GameManager.Instance.single)
        {
            // Only networked games read the room's item cap.
            maxProps = RoomPropertyFunction.GetMaxProps();
        }
        // Both paths equip the inspector-set weapon. Old and new index are the same here, so one
        // weapon is both deactivated and equipped.
        ChangeWeapon(m_CurrentWeapon);
        StartSetWeapon();
        s_PlayerShooter.anim = anim;
        // Last step: incoming stream data is applied only after the setup above is done.
        readySerialise = true;
    }

    /// <summary>
    /// Online, instantiation data is expected as [int skin, bool admin], and each cast throws if
    /// the type differs. Offline, both values come from ObscuredPrefs and keep their defaults when
    /// a key is missing. Admin is granted only when ADMIN1 is exactly 1.
    /// </summary>
    void SetCurrentSkin()
    {
        if (!GameManager.Instance.single)
        {
            object[] data = photonView.instantiationData;
            currentSkinsPlayer = (int)data[0];
            admin = (bool)data[1];
        }
        else
        {
            if (ObscuredPrefs.HasKey("CurrentPlayer")) { currentSkinsPlayer = ObscuredPrefs.GetInt("CurrentPlayer"); }
            if (ObscuredPrefs.HasKey("ADMIN1"))
            {
                if (ObscuredPrefs.GetInt("ADMIN1") == 1)
                {
                    admin = true;
                }
            }
        }
    }
    private void Awakee()
    {
        anim = GetComponent<Animator>();
        m_RigidBody = GetComponent<Rigidbody>();
        m_PlayerCapsuleCollider = GetComponent<CapsuleCollider>();
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (!photonView.isMine)
            {
                //State for remote avatars
                s_FreeLookCamPlayer.enabled = false;
                s_ThirdPersonCharacter.enabled = false;
                s_ThirdPesonUserControl.enabled = false;

                m_RigidBody.isKinematic = true;
                if (GameManager.Instance.GameMode == 2)
                    m_PlayerNameText.gameObject.SetActive(false);
                else
                    m_PlayerNameText.gameObject.SetActive(true);
                m_PlayerNameText.text = photonView.owner.name;
                object[] data = photonView.instantiationData;
                currentSkinsPlayer = (int)data[1];

            }
        }

    }
    /// <summary>
    /// If the master client's app pauses, the master role passes to masterClient.GetNext().
    /// MessageToSpawnObject requests are sent to the master client, so this keeps them from going
    /// to a paused app.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus && PhotonNetwork.isMasterClient)
            PhotonNetwork.SetMasterClient(PhotonNetwork.masterClient.GetNext());
    }
    /// <summary>
    /// In a networked game, remote copies only turn their name tag toward the camera and return.
    /// The local or single-player avatar runs input and then its weapon update.
    /// </summary>
    private void Update()
    {
        if (!GameManager.Instance.single)
        {
            if (!photonView.isMine)
            {
                // Points the tag's forward from the camera toward the avatar. World-space UI text
                // needs this direction to read the right way round.
                m_PlayerNameText.transform.forward = -(Camera.main.transform.position - transform.position).normalized;
                return;
            }
        }

        PlayerUpdateFunct();
        WeaponUpdates();
    }

    /// <summary>
    /// AIM toggles zoom only when the held weapon's own WeaponStatus is Sniper, whatever
    /// s_WeaponState holds. Each toggle passes the new value to the canvas zoom overlay.
    /// </summary>
    private void PlayerUpdateFunct()
    {
        if (CrossPlatformInputManager.GetButtonDown("AIM") && WeaponsFunctions[m_CurrentWeapon].WeaponStatus == WeaponFunctions.WeaponState.Sniper)
        {
            b_WeaponZoom = !b_WeaponZoom;
            PlayerCanvas.Instance.AWPZoom(b_WeaponZoom);
        }
    }

    /// <summary>
    /// The five firing states share PlayerShooter, GravyGun uses PlayerGravyGun, and any other
    /// value does nothing.
    /// </summary>
    private void WeaponUpdates()
    {
        switch (s_WeaponState)
        {
            case PlayerMain.WeaponState.Automate:
            case PlayerMain.WeaponState.Pistol:
            case PlayerMain.WeaponState.Sniper:
            case PlayerMain.WeaponState.Bazooka:
            case PlayerMain.WeaponState.Melle:
                s_PlayerShooter.UpdatePlayerShooter();
                break;
            case PlayerMain.WeaponState.GravyGun:
                s_PlayerGravyGun.UpdateGravyGun();
                break;
        }
    }

    /// <summary>
    /// Calls SetActiveWeapon on the current index, then ChangeWeapon on the new index with this
    /// controller; this method never writes m_CurrentWeapon itself. Reload is reset, and an active
    /// zoom is switched off. For example, with zoom on and a switch from index 3 to 1, b_WeaponZoom
    /// becomes false and AWPZoom(false) removes the overlay.
    /// </summary>
    public void ChangeWeapon(int Number)
    {
        WeaponsFunctions[m_CurrentWeapon].SetActiveWeapon();
        WeaponsFunctions[Number].ChangeWeapon(this, Number);
        s_PlayerShooter.ReloadWhenChangeWeapon();
        if (b_WeaponZoom)
        {
            b_WeaponZoom = !b_WeaponZoom;
            PlayerCanvas.Instance.AWPZoom(b_WeaponZoom);
        }
    }

    /// <summary>
    /// Used on respawn and when a remote copy receives a weapon index. m_CurrentWeapon is written
    /// first, so SetActiveWeapon and ChangeWeapon both act on the new weapon. With 6 weapons and
    /// weaponNum 2, only entry 2's GameObject stays active. The HUD icons are touched only for the
    /// local or single player, because remote copies never had their image references bound in
    /// Start.
    /// </summary>
    private void WeaponSet(int weaponNum)
    {
        m_CurrentWeapon = weaponNum;
        WeaponsFunctions[m_CurrentWeapon].SetActiveWeapon();
        WeaponsFunctions[weaponNum].ChangeWeapon(this, weaponNum);
        for (int i = 0; i < WeaponsFunctions.Length; i++)
        {
            WeaponsFunctions[i].gameObject.SetActive(weaponNum == i);
            if (!GameManager.Instance.single && !photonView.isMine) { continue; }

            WeaponsFunctions[i].weaponImage.WeaponImageUi.enabled = weaponNum == i;
        }
    }

    /// <summary>
    /// Remote procedure call sent by each new local player in Start. Every receiver rebuilds its
    /// player list.
    /// </summary>
    [PunRPC]
    public void RPCUpdatePlayers()
    {
        GameManager.Instance.UpdatePlayers();
    }

    /// <summary>
    /// Every avatar gives its weapons the shared Animator. Only the local or single-player avatar
    /// refills ammo through RefreshBolets.
    /// </summary>
    private void StartSetWeapon()
    {
        if (photonView.isMine || GameManager.Instance.single)
        {
            for (int i = 0; i < WeaponsFunctions.Length; i++)
            {
                WeaponsFunctions[i].anim = anim;
                WeaponsFunctions[i].RefreshBolets();
            }
        }
        else if (!photonView.isMine)
        {
            for (int i = 0; i < WeaponsFunctions.Length; i++)
            {
                WeaponsFunctions[i].anim = anim;
            }
        }
    }

    /// <summary>
    /// Enters when the player is neither in a vehicle nor seated, otherwise leaves after 0.2
    /// seconds. StopCoroutine by name only stops coroutines that were started by name, which is why
    /// both calls use strings; stopping first means repeated presses restart the timer instead of
    /// queuing several exits.
    /// </summary>
    public void CarButtonSitDown()
    {
        if (!m_InCar && !b_InObject)
        {
            SitDownVechile();
        }
        else
        {
            if (m_InCar)
            {
                StopCoroutine("IEOutWithCar");
                StartCoroutine("IEOutWithCar", 0.2f);
            }
            if (b_InObject)
            {
                StopCoroutine("IEOutWithObject");
                StartCoroutine("IEOutWithObject", 0.2f);
            }
        }
    }

    /// <summary>
    /// Dead players cannot sit. The camera ray checks vehicles within 10 units first, and items
    /// within 8 units only when no vehicle is hit.
    /// </summary>
    public void SitDownVechile()
    {
        if (s_PlayerHealth.isDead)
            return;
        Ray ray = new Ray(m_MainCamera.transform.position, m_MainCamera.transform.forward);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10f, VechilesMask) && !m_InCar)
        {
            StopCoroutine("IESitDownCar");
            StartCoroutine("IESitDownCar", hit.transform.gameObject);
        }
        else if (Physics.Raycast(ray, out hit, 8f, SitDownObjectMask) && !b_InObject)
        {
            StopCoroutine("IESitDownObject");
            // The coroutine receives the object that GetPerent returns for the hit transform, not
            // the collider's own object.
            StartCoroutine("IESitDownObject", hit.transform.GetPerent().gameObject);
        }
    }
    /// <summary>
    /// After 0.1 seconds, an item with an s_OpenDoor is routed to OpenOrCloseDoor and nobody sits.
    /// An item without a SitDownItem is ignored. Otherwise the first free seat is claimed,
    /// registered over the network and then taken locally.
    /// </summary>
    private IEnumerator IESitDownObject(GameObject hit)
    {
        yield return new WaitForSeconds(0.1f);
        if (hit.gameObject == null) { yield break; }
        else
        {
            ItemFunctions Funct = hit.transform.gameObject.GetComponent<ItemFunctions>();
            SitDownItem SitDownItem = Funct.s_SitDownItem != null ? Funct.s_SitDownItem : null;
            if (Funct.s_OpenDoor != null)
            {
                StopCoroutine("OpenOrCloseDoor");
                StartCoroutine("OpenOrCloseDoor", hit.gameObject);
                yield break;
            }
            else
            {
                if (SitDownItem == null) { yield break; }
                s_SitDownItem = SitDownItem;
                //зацикливание чтоб найти свободное место
                for (int i = 0; i < SitDownItem.m_maxPlayersSitDown; i++)
                {
                    // A seat is free when its name slot is empty. With m_maxPlayersSitDown 3 and
                    // slots ["A", "", ""], myPlace becomes 1. When every slot is taken, the check
                    // at the last index ends the coroutine.
                    if (SitDownItem.m_playerSitDownNow[i] == string.Empty)
                    {
                        // The seat index is written on the shared SitDownItem component.
                        s_SitDownItem.myPlace = i;
                        break;
                    }
                    if (SitDownItem.m_maxPlayersSitDown - 1 == i)
                    {
                        yield break;
                    }
                }
                //регестрация игрока 
                if (!GameManager.Instance.single)
                {
                    // Registers this player's name on every client before the local seating below.
                    SitDownItem.photonView.RPC("SitDownObjectRPC", PhotonTargets.All, PhotonNetwork.playerName);
                }
                yield return new WaitForSeconds(0.1f);
                b_InObject = true;
                // Seats the avatar, plays the item's sitting animation and drops anything the
                // gravity gun is holding.
                SitDownItem.PlayerSitDown(gameObject);
                m_objectSitDown = hit.transform.gameObject;
                anim.SetInteger("Body_SitdDownType_int", SitDownItem.AnimmationNumber);
                s_PlayerGravyGun.DropObject(false);
            }
        }
    }
    /// <summary>
    /// The driver seat is taken only when the item is not marked taken, the transport has no player
    /// flagged and driver slot 0 is empty. Otherwise the player joins as a passenger while
    /// PlayerInVechileCurrent is below maxPlayersInCar; for example, 3 against 4 admits the player
    /// and 4 against 4 does nothing.
    /// </summary>
    private IEnumerator IESitDownCar(GameObject hit)
    {
        yield return new WaitForSeconds(0.1f);
        if (hit.gameObject == null) { yield break; }
        else
        {
            ItemFunctions itemFunctions = hit.transform.gameObject.GetComponent<ItemFunctions>();
            Transport transport = hit.transform.gameObject.GetComponent<Transport>();

            if (itemFunctions.m_Take == false && transport.b_PlayerInCar == false && transport.playerInCar[0] == string.Empty)
            {
                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                {
                    PhotonView vehicleView = hit.transform.GetComponent<PhotonView>();
                    // Online, the driver asks for ownership of the vehicle's PhotonView before
                    // announcing the seat, so this client can become that view's owner.
                    if (!vehicleView.isMine) { vehicleView.RequestOwnership(); }
                    vehicleView.RPC("SitDownVechile", PhotonTargets.All, PhotonNetwork.playerName);
                    Debug.Log("SitDownDriver");
                }
                yield return new WaitForSeconds(0.1F);
                WhenSitDownInCar(hit.transform.gameObject, itemFunctions);
                transport.SitDownOrQuitInCar(true, true, gameObject);
                s_PlayerGravyGun.DropObject(false);
                b_ImDriver = true;
            }
            else if (transport.PlayerInVechileCurrent() < transport.maxPlayersInCar)
            {
                // Bikes take no passengers.
                if (hit.tag == "Bike") { yield break; }
                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                {

                    PhotonView vehicleView = hit.transform.GetComponent<PhotonView>();
                    vehicleView.RPC("SitDownVechile", PhotonTargets.All, PhotonNetwork.playerName);
                }
                yield return new WaitForSeconds(0.1F);
                WhenSitDownInCar(hit.transform.gameObject, itemFunctions);
                transport.SitDownOrQuitInCar(true, false, gameObject);
                // Passengers use sitting animation 1, which is fixed here rather than taken from
                // the vehicle.
                anim.SetInteger("Body_SitdDownType_int", 1);
                s_PlayerGravyGun.DropObject(false);
            }
        }
    }
    // спавн игрока если он залазит в машину 
    private void WhenSitDownInCar(
        GameObject hit, ItemFunctions itemfunct)
    {
        // Shared by driver and passenger entry. It removes the on-foot avatar from physics,
        // collision, camera and input, then sets up the camera for the vehicle's tag.
        m_InCar = true;
        m_RigidBody.isKinematic = true;
        s_FreeLookCamPlayer.gameObject.SetActive(false);
        PlayerCanvas.Instance.PlayerControlerCanvas.gameObject.SetActive(false);
        m_objectSitDown = hit.transform.gameObject;
        m_Capsule.enabled = false;
        s_ThirdPersonCharacter.enabled = false;
        s_ThirdPesonUserControl.enabled = false;
        m_RigidBody.velocity = Vector3.zero;
        // Car, helicopter and bike all follow with the AutoCam and keep the FreeLookCam object
        // active with its script disabled. Tanks use the RTCCamera. Any other tag leaves only the
        // on-foot parts turned off.
        switch (m_objectSitDown.tag)
        {
            case "Car":
                s_FreeLookCamCar.m_VechileType = FreeLookCam.VechileType.Car;
                PlayerCanvas.Instance.CarControlerCanvas.gameObject.SetActive(true);
                s_FreeLookCamCar.m_LookAngle = 0f;
                s_FreeLookCamCar.SetTarget(m_objectSitDown.transform);
                s_AutoCamCar.SetTarget(m_objectSitDown.transform);
                s_FreeLookCamCar.enabled = false;
                s_AutoCamCar.enabled = true;
                s_AutoCamCar.m_VechileType = AutoCam.VechileTypes.Car;
                // Cars and helicopters follow in FixedUpdate; bikes, below, follow in LateUpdate.
                s_AutoCamCar.m_UpdateType = AbstractTargetFollower.UpdateType.FixedUpdate;
                s_FreeLookCamCar.gameObject.SetActive(true);
                // Only cars set a camera pivot. All three vehicle types place the camera at their
                // own CameraTransformPivot.
                s_FreeLookCamCar.SetPivotTransform(itemfunct.s_CarFunct.CameraTransformPivot);
                s_ProtectCameraFromWallClip.enabled = true;
                s_FreeLookCamCar.m_Cam.localPosition = itemfunct.s_CarFunct.CameraTransformPivot;
                break;
            case "Helicopter":
                PlayerCanvas.Instance.HeliControlCanvas.gameObject.SetActive(true);
                s_AutoCamCar.m_VechileType = AutoCam.VechileTypes.Car;
                s_FreeLookCamCar.m_VechileType = FreeLookCam.VechileType.Car;
                s_FreeLookCamCar.m_LookAngle = 0f;
                s_FreeLookCamCar.SetTarget(m_objectSitDown.transform);
                s_AutoCamCar.SetTarget(m_objectSitDown.transform);
                s_FreeLookCamCar.enabled = false;
                s_AutoCamCar.enabled = true;
                s_AutoCamCar.m_UpdateType = AbstractTargetFollower.UpdateType.FixedUpdate;
                s_FreeLookCamCar.gameObject.SetActive(true);
                s_ProtectCameraFromWallClip.enabled = false;
                s_FreeLookCamCar.m_Cam.localPosition = itemfunct.s_HellicopterFunct.CameraTransformPivot;
                break;
            case "Bike":
                s_FreeLookCamCar.m_VechileType = FreeLookCam.VechileType.Bike;
                PlayerCanvas.Instance.BikeControlCanvas.gameObject.SetActive(true);
                s_FreeLookCamCar.m_LookAngle = 0f;
                s_FreeLookCamCar.SetTarget(m_objectSitDown.transform);
                s_AutoCamCar.SetTarget(m_objectSitDown.transform);
                s_FreeLookCamCar.enabled = false;
                s_AutoCamCar.enabled = true;
                s_AutoCamCar.m_UpdateType = AbstractTargetFollower.UpdateType.LateUpdate;
                s_FreeLookCamCar.gameObject.SetActive(true);
                // Lifts the bike 0.1 units, keeps only its yaw and zeroes its velocities, so the
                // rider starts upright and still.
                m_objectSitDown.transform.position += new Vector3(0, 0.1f, 0);
                m_objectSitDown.transform.rotation = Quaternion.Euler(0, m_objectSitDown.transform.localEulerAngles.y, 0);
                m_objectSitDown.GetComponent<Rigidbody>().velocity = Vector3.zero;
                m_objectSitDown.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                break;
            case "Tank":
                s_RTCCamera.tank = hit.transform;
                s_RTCCamera.gameObject.SetActive(true);
                PlayerCanvas.Instance.TankControlCanvas.gameObject.SetActive(true);
                break;

            default:
                break;
        }
    }
    /// <summary>
    /// Delayed entry point used by CarButtonSitDown.
    /// </summary>
    public IEnumerator IEOutWithCar(float time)
    {
        yield return new WaitForSeconds(time);
        OutWithCar2();
    }
    /// <summary>
    /// Reverses WhenSitDownInCar for the tag of m_objectSitDown, then releases the seat and,
    /// online, announces the exit with the ExitVechile RPC.
    /// </summary>
    public void OutWithCar2()
    {
        m_InCar = false;
        m_RigidBody.isKinematic = false;
        switch (m_objectSitDown.tag)
        {
            case "Car":
                PlayerCanvas.Instance.CarControlerCanvas.gameObject.SetActive(false);
                s_FreeLookCamCar.enabled = false;
                s_AutoCamCar.enabled = false;
                s_FreeLookCamCar.gameObject.SetActive(false);
                break;
            case "Helicopter":
                PlayerCanvas.Instance.HeliControlCanvas.gameObject.SetActive(false);
                s_FreeLookCamCar.enabled = false;
                s_AutoCamCar.enabled = false;
                s_FreeLookCamCar.gameObject.SetActive(false);
                break;
            case "Bike":
                PlayerCanvas.Instance.BikeControlCanvas.gameObject.SetActive(false);
                s_FreeLookCamCar.enabled = false;
                s_AutoCamCar.enabled = false;
                s_FreeLookCamCar.gameObject.SetActive(false);
                break;
            case "Tank":
                s_RTCCamera.gameObject.SetActive(false);
                PlayerCanvas.Instance.TankControlCanvas.gameObject.SetActive(false);
                break;
            default:
                break;
        }
        // The player camera starts at the vehicle's yaw, so the view does not snap on exit.
        s_FreeLookCamPlayer.m_LookAngle = m_objectSitDown.transform.eulerAngles.y;
        s_FreeLookCamPlayer.gameObject.SetActive(true);
        PlayerCanvas.Instance.PlayerControlerCanvas.gameObject.SetActive(true);
        s_ThirdPersonCharacter.enabled = true;
        s_ThirdPesonUserControl.enabled = true;
        m_Capsule.enabled = true;
        anim.SetInteger("Body_SitdDownType_int", 0);
        gameObject.transform.eulerAngles = Vector3.up * m_objectSitDown.transform.eulerAngles.y;
        // Places the avatar 3.25 units to the vehicle's left and 1.5 units up. A car at (0, 0, 0)
        // facing +Z, whose right is +X, puts the player at (-3.25, 1.5, 0).
        gameObject.transform.position =
        m_objectSitDown.transform.position - m_objectSitDown.transform.right * 3.25f
        + Vector3.up * 1.5f;
        ItemFunctions Funct = m_objectSitDown.GetComponent<ItemFunctions>();
        Transport transport = m_objectSitDown.GetComponent<Transport>();
        // A driver releases the driver seat. Both drivers and passengers clear the item's m_Take
        // flag.
        if (b_ImDriver)
        {
            transport.SitDownOrQuitInCar(false, true, null);
            Funct.m_Take = false;
            b_ImDriver = false;
        }
        else
        {
            Funct.m_Take = false;
            transport.SitDownOrQuitInCar(false, false, null);
        }
        if (!GameManager.Instance.single)
        {
            m_objectSitDown.GetComponent<PhotonView>().RPC("ExitVechile", PhotonTargets.All, PhotonNetwork.playerName);
        }
        // Refreshes the health slider now that the on-foot HUD is visible again.
        s_PlayerHealth.SetSlider();
    }
    public IEnumerator IEOutWithObject(float time)
    {
        yield return new WaitForSeconds(time);
        OutWithObject2();
    }
    /// <summary>
    /// Leaves a seated item. The ExitObjectRPC is sent only online and while s_SitDownItem is still
    /// set, which is why that field is cleared last.
    /// </summary>
    public void OutWithObject2()
    {
        b_InObject = false;
        SitDownItem SitDownItem = m_objectSitDown.GetComponent<SitDownItem>();
        if (!GameManager.Instance.single && s_SitDownItem != null)
        {
            SitDownItem.photonView.RPC("ExitObjectRPC", PhotonTargets.All, PhotonNetwork.playerName);
        }
        SitDownItem.PlayerSitDown(null);
        anim.SetInteger("Body_SitdDownType_int", 0);
        gameObject.transform.localEulerAngles = Vector3.up * m_objectSitDown.transform.eulerAngles.y;
        // Uses the same left-and-up offset as a vehicle exit, but writes local rotation and
        // position. These equal world values only when the avatar has no parent.
        gameObject.transform.localPosition =
        m_objectSitDown.transform.position - m_objectSitDown.transform.right * 3.25f
        + Vector3.up * 1.5f;
        s_SitDownItem = null;
        s_PlayerHealth.SetSlider();
    }
    /// <summary>
    /// Acts only when the item's m_Take is false. Online in game mode 1 it requests ownership of
    /// the door's view; in game mode 4 it stops unless it already owns the view; other modes go
    /// ahead as they are.
    /// </summary>
    private IEnumerator OpenOrCloseDoor(GameObject hit)
    {
        yield return new WaitForSeconds(0.1f);
        ItemFunctions Funct = hit.transform.gameObject.GetComponent<ItemFunctions>();
        if (Funct.m_Take == false)
        {
            if (!GameManager.Instance.single)
            {
                if (GameManager.Instance.GameMode == 1)
                {
                    if (!Funct.photonView.isMine) { Funct.photonView.RequestOwnership(); }
                }
                else if (GameManager.Instance.GameMode == 4)
                {
                    if (!Funct.photonView.isMine) { yield break; }
                }
            }
            yield return new WaitForSeconds(0.2f);
            // The door state cycles 0 to 1, 1 to 2 and 2 back to 1, so 0 occurs only before the
            // first use. Any other value leaves the door unchanged.
            if (Funct.s_OpenDoor.OpenOrCloseDoor_int == 0)
            {
                Funct.s_OpenDoor.OpenOrCloseDoor(1);
            }
            else if (Funct.s_OpenDoor.OpenOrCloseDoor_int == 1)
            {
                Funct.s_OpenDoor.OpenOrCloseDoor(2);
            }
            else if (Funct.s_OpenDoor.OpenOrCloseDoor_int == 2)
            {
                Funct.s_OpenDoor.OpenOrCloseDoor(1);
            }
        }
    }
    /// <summary>
    /// Exit path that receives the vehicle explicitly. It restores UI, camera and controls like
    /// OutWithCar2, but makes no Transport, ItemFunctions or RPC calls, and it always clears
    /// b_ImDriver.
    /// </summary>
    public void OutWithCar(GameObject car, Vector3 carvelocity)
    {
        // Stops if this component's GameObject has already been destroyed.
        if (gameObject == null) { return; }
        m_InCar = false;
        m_RigidBody.isKinematic = false;
        switch (m_objectSitDown.tag)
        {
            case "Car":
                PlayerCanvas.Instance.CarControlerCanvas.gameObject.SetActive(false);
                s_FreeLookCamCar.enabled = false;
                s_AutoCamCar.enabled = false;
                s_FreeLookCamCar.gameObject.SetActive(false);
                Debug.Log("QOUTWITH CAR");
                break;
            case "Helicopter":
                PlayerCanvas.Instance.HeliControlCanvas.gameObject.SetActive(false);
                s_FreeLookCamCar.enabled = false;
                s_AutoCamCar.enabled = false;
                s_FreeLookCamCar.gameObject.SetActive(false);
                break;
            case "Bike":
                PlayerCanvas.Instance.BikeControlCanvas.gameObject.SetActive(false);
                s_FreeLookCamCar.enabled = false;
                s_AutoCamCar.enabled = false;
                s_FreeLookCamCar.gameObject.SetActive(false);
                break;
            case "Tank":
                s_RTCCamera.gameObject.SetActive(false);
                PlayerCanvas.Instance.TankControlCanvas.gameObject.SetActive(false);
                break;
            default:
                break;
        }
        s_FreeLookCamPlayer.m_LookAngle = m_objectSitDown.transform.eulerAngles.y;
        s_FreeLookCamPlayer.gameObject.SetActive(true);
        PlayerCanvas.Instance.PlayerControlerCanvas.gameObject.SetActive(true);
        s_ThirdPersonCharacter.enabled = true;
        s_ThirdPesonUserControl.enabled = true;
        m_Capsule.enabled = true;
        anim.SetInteger("Body_SitdDownType_int", 0);
        gameObject.transform.eulerAngles = Vector3.up * car.transform.eulerAngles.y;
        // Places the avatar 2 units along world -X from the car, at the car's height, whichever
        // way the car faces.
        gameObject.transform.position =
        new Vector3(car.transform.position.x - 2, car.transform.position.y, car.transform.position.z);
        b_ImDriver = false;
        s_PlayerHealth.SetSlider();
    }
    /// <summary>
    /// Chat remote procedure call. The receiver shows the line with the admin flag of its copy of
    /// the sender's avatar, which came from instantiation data.
    /// </summary>
    [PunRPC]
    private void MessagePlayer(string playerName, string textM)
    {
        PlayerCanvas.Instance.ChatMessage(playerName, textM, admin, false, false, false);
    }
    /// <summary>
    /// Throttled by b_ReadyToSpawn. Online it also needs a living player and an item score below
    /// maxProps. The name's prefix picks the route: "Props" goes to ManagerSpawnObject, while
    /// "Car", "Bike", "Heli" and "Air" go to ManagerSpawnVechiles. A name starting with "Heli", for
    /// example, spawns a vehicle, and an unmatched name is ignored.
    /// </summary>
    public void SpawnObject(string nameObject)
    {
        if (b_ReadyToSpawn)
        {
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                if (!s_PlayerHealth.isDead)
                {
                    if (RoomPropertyFunction.GetItemScore() < maxProps)
                    {
                        if (nameObject[0] == 'P' && nameObject[1] == 'r' && nameObject[2] == 'o' && nameObject[3] == 'p' && nameObject[4] == 's')
                        {
                            // Game mode 5 does not allow props.
                            if (GameManager.Instance.GameMode == 5)
                                return;
                            ManagerSpawnObject(nameObject);
                        }
                        else if (nameObject[0] == 'C' && nameObject[1] == 'a' && nameObject[2] == 'r')
                        {
                            ManagerSpawnVechiles(nameObject);
                        }
                        else if (nameObject[0] == 'B' && nameObject[1] == 'i' && nameObject[2] == 'k' && nameObject[3] == 'e')
                        {
                            ManagerSpawnVechiles(nameObject);
                        }
                        else if (nameObject[0] == 'H' && nameObject[1] == 'e' && nameObject[2] == 'l' && nameObject[3] == 'i')
                        {
                            ManagerSpawnVechiles(nameObject);
                        }
                        else if (nameObject[0] == 'A' && nameObject[1] == 'i' && nameObject[2] == 'r')
                        {
                            ManagerSpawnVechiles(nameObject);
                        }
                    }
                }
            }
            else
            {
                // Offline, nothing checks death, the item cap or the game mode.
                if (nameObject[0] == 'P' && nameObject[1] == 'r' && nameObject[2] == 'o' && nameObject[3] == 'p' && nameObject[4] == 's')
                {
                    ManagerSpawnObject(nameObject);
                }
                else if (nameObject[0] == 'C' && nameObject[1] == 'a' && nameObject[2] == 'r')
                {
                    ManagerSpawnVechiles(nameObject);
                }
                else if (nameObject[0] == 'B' && nameObject[1] == 'i' && nameObject[2] == 'k' && nameObject[3] == 'e')
                {
                    ManagerSpawnVechiles(nameObject);
                }
                else if (nameObject[0] == 'H' && nameObject[1] == 'e' && nameObject[2] == 'l' && nameObject[3] == 'i')
                {
                    ManagerSpawnVechiles(nameObject);
                }
                else if (nameObject[0] == 'A' && nameObject[1] == 'i' && nameObject[2] == 'r')
                {
                    ManagerSpawnVechiles(nameObject);
                }
            }
        }
    }
    /// <summary>
    /// Online, vehicles go into the first empty slot of GameManager.Instance.MyVechiles, at the hit
    /// point within 40 units and raised by 3 units. The loop stops at the first empty slot whether
    /// or not anything spawned, so a full array spawns nothing. With two slots where slot 0 is
    /// filled, the vehicle lands in slot 1.
    /// </summary>
    public void ManagerSpawnVechiles(string nameObject)
    {
        if (!GameManager.Instance.single)
        {
            for (int i = 0; i < GameManager.Instance.MyVechiles.Length; i++)
            {
                if (GameManager.Instance.MyVechiles[i] == null)
                {
                    if (!m_InCar)
                    {
                        Ray ray = new Ray(m_MainCamera.transform.position, m_MainCamera.transform.forward);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, 40f))
                        {
                            // Uses the camera's full rotation, unlike props, which keep only its
                            // yaw.
                            GameManager.Instance.MyVechiles[i] =
                                PhotonNetwork.Instantiate(
                                    nameObject,
                                    hit.point + Vector3.up * 3.0f,
                                    s_FreeLookCamPlayer.transform.rotation, 0);
                        }
                    }
                    break;
                }
            }
        }
        else
        {
            // Offline vehicles are loaded from Resources and are neither tracked nor limited.
            if (!m_InCar)
            {
                Ray ray = new Ray(m_MainCamera.transform.position, m_MainCamera.transform.forward);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 40f))
                {
                    Instantiate(Resources.Load<GameObject>(nameObject),
                        hit.point + Vector3.up * 3.0f, s_FreeLookCamPlayer.transform.rotation);
                }
            }
        }
    }
    private IEnumerator DontHaveCar()
    {
        PlayerCanvas.Instance.YouDontHaveCarText.gameObject.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        PlayerCanvas.Instance.YouDontHaveCarText.gameObject.SetActive(false);
    }
    /// <summary>
    /// Closes the spawn gate. ReadyToSpawnObject opens it again after 0.6 seconds.
    /// </summary>
    public void StartToNextSpawn()
    {
        b_ReadyToSpawn = false;
        StartCoroutine(ReadyToSpawnObject());
    }
    private IEnumerator ReadyToSpawnObject()
    {
        yield return new WaitForSeconds(0.6f);
        b_ReadyToSpawn = true;
    }
    /// <summary>
    /// Props appear at the raycast hit point itself. Only the two online branches call
    /// StartToNextSpawn, so the throttle is not set offline or in other game modes.
    /// </summary>
    public void ManagerSpawnObject(string nameObject)
    {
        if (!m_InCar)
        {
            Ray ray = new Ray(m_MainCamera.transform.position, m_MainCamera.transform.forward);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 40f))
            {
                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                {
                    switch (GameManager.Instance.GameMode)
                    {
                        case 1:
                            // Game mode 1 creates props as room scene objects. The master client
                            // spawns one directly; any other client asks the master with an RPC.
                            if (PhotonNetwork.isMasterClient)
                            {
                                SpawnObjectMasterClient(nameObject, hit.point + Vector3.up * 0, s_FreeLookCamPlayer.transform.rotation);
                                StartToNextSpawn();
                            }
                            else
                            {
                                photonView.RPC("MessageToSpawnObject", PhotonTargets.MasterClient,
                                    nameObject, hit.point + Vector3.up * 0, s_FreeLookCamPlayer.transform.rotation);
                                StartToNextSpawn();
                            }
                            break;
                        // Game mode 4 lets each player create the prop as an object owned by that
                        // player.
                        case 4:
                            SpawnObjectPrivate(nameObject,
                                        hit.point + Vector3.up * 0, s_FreeLookCamPlayer.transform.rotation);
                            StartToNextSpawn();
                            break;
                    }

                }
                else
                {
                    // Offline the prop goes through SpawnObjectMasterClient, which loads it from
                    // Resources in single-player.
                    SpawnObjectMasterClient(nameObject, hit.point + Vector3.up * 0, s_FreeLookCamPlayer.transform.rotation);
                }
            }
        }
    }
    /// <summary>
    /// Runs on the master client. It accepts only names that start with "Props" under ordinal
    /// comparison, and it rechecks the item cap, since the requester's check ran earlier on another
    /// client.
    /// </summary>
    [PunRPC]
    public void MessageToSpawnObject(string nameObject, Vector3 objectPos, Quaternion rotate)
    {
        if (string.IsNullOrEmpty(nameObject) || !nameObject.StartsWith("Props", StringComparison.Ordinal))
            return;
        if (RoomPropertyFunction.GetItemScore() >= maxProps)
            return;
        SpawnObjectMasterClient(nameObject, objectPos, rotate);
    }
    /// <summary>
    /// Keeps only the yaw of the given rotation, so a rotation with Euler angles (20, 90, 5)
    /// becomes (0, 90, 0). Online it creates a room scene object and raises the room's item score;
    /// single-player loads the prefab from Resources and does not count it.
    /// </summary>
    public void SpawnObjectMasterClient(string nameObject, Vector3 objectPos, Quaternion rotate)
    {
        if (!GameManager.Instance.single)
        {
            PhotonNetwork.InstantiateSceneObject(
                nameObject, objectPos, Quaternion.Euler(0, rotate.eulerAngles.y, 0), 0, null);
            RoomPropertyFunction.AddItemScore();
        }
        else
        {
            Instantiate(
                Resources.Load<GameObject>(nameObject), objectPos, Quaternion.Euler(0, rotate.eulerAngles.y, 0));
        }
    }
    /// <summary>
    /// Creates a player-owned networked prop with yaw-only rotation. It counts toward the same room
    /// item score.
    /// </summary>
    public void SpawnObjectPrivate(string nameObject, Vector3 objectPos, Quaternion rotate)
    {
        PhotonNetwork.Instantiate(
            nameObject, objectPos, Quaternion.Euler(0, rotate.eulerAngles.y, 0), 0, null);
        RoomPropertyFunction.AddItemScore();
    }
    /// <summary>
    /// Remote procedure call that fires the weapon at index 4, the same number as
    /// WeaponState.Bazooka.
    /// </summary>
    [PunRPC]
    private void FireBazooka(Vector3 forward, Vector3 position)
    {

        WeaponsFunctions[4].FireBazooka(forward, position);
    }
    /// <summary>
    /// Stops the fire and reload animations, drops any held object and hides the controls and props
    /// menu, then starts the respawn screen sequence.
    /// </summary>
    public void Dead()
    {
        anim.SetBool("Fire", false);
        anim.SetBool("Reload_b", false);
        s_PlayerGravyGun.DropObject(false);
        PlayerCanvas.Instance.PlayerControlerCanvas.gameObject.SetActive(false);
        PlayerCanvas.Instance.PropsMenu.SetActive(false);
        StartCoroutine(RefreshPlayer());
    }
    /// <summary>
    /// After 3 seconds it shows the restart canvas and frees the cursor. After 0.2 more seconds it
    /// may show an ad, unless AdsBlock is 1 or the 50-second gate is closed.
    /// </summary>
    public IEnumerator RefreshPlayer()
    {
        yield return new WaitForSeconds(3f);
        PlayerCanvas.Instance.CanvasRestart.gameObject.SetActive(true);
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = true;
        yield return new WaitForSeconds(0.2f);
        if (b_ReklamaReload)
        {
            //reklama  RENDOM
            if (ObscuredPrefs.HasKey("AdsBlock"))
                if (ObscuredPrefs.GetInt("AdsBlock") == 1) { yield break; }
            Debug.Log("REKLAMA");
            // Random.Range with ints returns 1 to 99, so 9 of the 99 values try Appodeal.show(2)
            // and the other 90 try show(1). If that ad is not loaded, the gate stays open.
            int Rand = UnityEngine.Random.Range(1, 100);
            if (Rand < 10)
            {
                if (Appodeal.isLoaded(2))
                {
                    Appodeal.show(2);
                    b_ReklamaReload = false;
                    StartCoroutine(RefreshReklama());
                }
            }
            else
            {
                if (Appodeal.isLoaded(1))
                {
                    Appodeal.show(1);
                    b_ReklamaReload = false;
                    StartCoroutine(RefreshReklama());
                }
            }
        }
    }
    /// <summary>
    /// Restores cursor, UI, physics and health, then moves the avatar to GameManager's random
    /// position. Ammo is refilled before WeaponSet re-equips the current weapon.
    /// </summary>
    public void RespawnPlayer()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        PlayerCanvas.Instance.CanvasRestart.gameObject.SetActive(false);
        PlayerCanvas.Instance.PlayerControlerCanvas.gameObject.SetActive(true);
        anim.SetBool("Dead_b", false);
        m_RigidBody.isKinematic = false;
        s_PlayerHealth.currentHP = s_PlayerHealth.MaxHP;
        s_PlayerHealth.isDead = false;
        gameObject.transform.position = GameManager.Instance.GetRandomPlayerPosition();
        for (int i = 0; i < WeaponsFunctions.Length; i++)
        {
            WeaponsFunctions[i].RefreshBolets();
        }
        m_RigidBody.drag = 0;
        m_Capsule.enabled = true;
        s_PlayerHealth.ResetHealth();
        WeaponSet(m_CurrentWeapon);
    }
    /// <summary>
    /// Opens the ad gate again 50 seconds after an ad was shown.
    /// </summary>
    private IEnumerator RefreshReklama()
    {
        yield return new WaitForSeconds(50f);
        b_ReklamaReload = true;
    }
    #region NormaSerialise
    /// <summary>
    /// Remote copies check the streamed m_InCar every 0.25 seconds, hiding body, name tag and
    /// collider while it is true and showing them otherwise. Game mode 2 skips this. The loop runs
    /// until Unity stops the coroutine with the object.
    /// </summary>
    private IEnumerator SerialiseTest()
    {
        if (GameManager.Instance.GameMode == 2) { yield break; }
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            if (m_InCar)
            {
                m_Player.SetActive(false);
                m_PlayerNameText.transform.parent.gameObject.SetActive(false);
                m_Capsule.enabled = false;
            }
            else if (!m_InCar)
            {
                m_Capsule.enabled = true;
                m_PlayerNameText.transform.parent.gameObject.SetActive(true);
                m_Player.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same loop for the local avatar, without the name tag, which Start already hid.
    /// </summary>
    private IEnumerator SerialiseMy()
    {
        if (GameManager.Instance.GameMode == 2) { yield break; }
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            if (m_InCar)
            {
                m_Player.SetActive(false);
                m_Capsule.enabled = false;
            }
            else if (!m_InCar)
            {
                m_Capsule.enabled = true;
                m_Player.SetActive(true);
            }
        }
    }
    /// <summary>
    /// The owner writes the IK position, the weapon index and the in-car flag in that order, and
    /// readers must take them back in the same order. Received values are applied only after Start
    /// has set readySerialise.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(s_PlayerIK.pos);
            stream.SendNext(m_CurrentWeapon);
            stream.SendNext(m_InCar);
        }
        else
        {
            // The IK position received last is kept in oldPos before it is overwritten.
            if (readySerialise)
            {
                s_PlayerIK.oldPos = s_PlayerIK.pos;
                s_PlayerIK.pos = (Vector3)stream.ReceiveNext();
                m_CurrentWeapon = (int)stream.ReceiveNext();
                // A weapon is re-equipped only while the body is visible, that is, while not
                // hidden in a vehicle.
                if (m_Player.activeSelf)
                    WeaponSet(m_CurrentWeapon);

                m_InCar = (bool)stream.ReceiveNext();
            }
        }
    }
    #endregion

    /// <summary>
    /// Every 60 seconds it posts a chat notice if the PlayFab client is logged in, then calls
    /// AddVirtualCurrency for 300 "GM" in either case.
    /// </summary>
    private IEnumerator MoneyTimeGive()
    {
        while (true)
        {
            yield return new WaitForSeconds(60.0f);
            if (PlayFab.PlayFabClientAPI.IsClientLoggedIn())
                PlayerCanvas.Instance.ChatMessage("Money", " GM + 300", false, false, true, false);
            PlayFabFunction.AddVirtualCurrency("GM", 300);
        }
    }
    /// <summary>
    /// WeaponUpdates maps GravyGun to the gravity gun and the other five values to PlayerShooter.
    /// </summary>
    public enum WeaponState
    {
        GravyGun = 0,
        Automate = 1,
        Pistol = 2,
        Sniper = 3,
        Bazooka = 4,
        Melle = 5
    }
}
