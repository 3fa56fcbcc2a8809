/*
 * Sets up one player character for local or networked play and then runs its input, weapons,
 * vehicles, spawning, menus, death and respawn. Awake splits the two roles: a copy owned by
 * another client loses its camera, audio listener, canvases and movement control and shows a name
 * tag and skin, while the local copy goes through AwakePL. Each frame Update first applies the
 * synced visibility and collider state for every copy, and only then handles keys for the local
 * owner or single-player. Entering a vehicle runs SitDownCar, then IESitDownCar, then
 * WhenSitDownInCar, and IEOutWithCar or OutWithCar undoes it. OnPhotonSerializeView streams the
 * weapon number, body visibility, in-vehicle flag and gravity-gun flag to the other copies.
 */
using UnityEngine;
using System.Collections;
using RootMotion.FinalIK;
using Photon;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;


public class PlayerSetup : Photon.MonoBehaviour
{
    /// <summary>
    /// Shared by every PlayerSetup: once AwakePL has created the touch pad and joystick virtual
    /// axes it stays true, so later local player objects skip creating them again.
    /// </summary>
    public static bool m_AxisRegister = false;

    [HideInInspector]
    public AudioListener audiListener;
    [HideInInspector]
    public PlayerShooting s_PlayerShooting;
    [HideInInspector]
    public PlayerHealth s_PlayerHealth;
    [HideInInspector]
    public GravygunFunctions s_GravygunFunctions;
    [HideInInspector]
    public ThirdPersonCharacter s_ThirdPersonCharacter;
    [HideInInspector]
    public ThirdPersonUserControl s_ThirdPesonUserControl;
    [HideInInspector]
    public PlayerOthers s_PlayerOther;
    [HideInInspector]
    public PlayerIK s_PlayerIK;
    [HideInInspector]
    public CapsuleCollider m_PlayerCapsuleCollider;
    [HideInInspector]
    public Rigidbody m_PlayerRig;
    [HideInInspector]
    public ControlPanel m_ControlPanel;
    /// <summary>
    /// Disabled on copies owned by other clients.
    /// </summary>
    public TouchPad m_TouchPad;
    public Joystick m_Joystcik;

    /// <summary>
    /// The free-look and auto cameras follow the occupied vehicle when it is not tagged "Tank"; the
    /// RTC camera is given every entered vehicle as its tank target.
    /// </summary>
    public FreeLookCam s_FreeLookCamCar;
    public AutoCam s_AutoCamCar;
    public RTCCamera s_RTCCamera;
    public FreeLookCam s_FreeLookCamPlayer;
    public Camera m_Camera;
    /// <summary>
    /// Detached from the player in AwakePL and active only while sitting in a vehicle that is not
    /// tagged "Tank".
    /// </summary>
    public GameObject m_CameraCar;
    public GameObject m_Player;
    public GameObject m_VisualPlayer;
    public GameObject m_CameraThird;
    /// <summary>
    /// Detached from the player for the local copy and destroyed on remote copies.
    /// </summary>
    public GameObject m_CanvasPlayer;
    [HideInInspector]
    public GameObject m_objectCar;
    public bool m_InCar;
    /// <summary>
    /// True while the escape menu is open; it blocks firing and the E key in Update.
    /// </summary>
    bool escape;
    /// <summary>
    /// True only when this player took the driver seat; it picks the seat flag passed to
    /// SitDownOrQuitInCar on exit.
    /// </summary>
    public bool m_ImDriver;



    public GameObject openItemCanvas;
    public GameObject closeItemCanvas;
    public GameObject ItemCanvas;

    float oldturnSpeed;
    public GameObject m_PivotCameraCar;
    [HideInInspector]
    public Animator anim;


    /// <summary>
    /// Indexed by weapon number: element 0 is the gravity gun and element n above 0 pairs with
    /// s_PlayerShooting.m_Weapon[n - 1].
    /// </summary>
    public WeaponInHand[] m_WeaponInHand;

    public EscapeMenu s_EscapeMenu;


    [HideInInspector]
    public int m_NubmerWeapon;

    /// <summary>
    /// Point the body turns toward while firing.
    /// </summary>
    public GameObject m_aim;

    AimIK m_AimIK;
    [HideInInspector]
    public bool m_Dead;
    /// <summary>
    /// Set only by ButtonOpenToolsMenu.
    /// </summary>
    public bool m_tab;

    /// <summary>
    /// Toggled by FireButton; while true, Update turns the body toward m_aim and keeps the Fire
    /// animation on.
    /// </summary>
    bool m_fire;
    /// <summary>
    /// Whether the visible body model is shown; applied every frame by SerializeViewTested and
    /// streamed to remote copies.
    /// </summary>
    bool m_visualPL = true;

    public GameObject YouDontHaveCar;


    /// <summary>
    /// Layer mask for the "Vechiles" layer, used by the first raycast in SitDownCar.
    /// </summary>
    int VechilesMask;
    int DoorMask;

    /// <summary>
    /// Gates the ad shown after death; it stays false for 25 seconds after an ad is shown.
    /// </summary>
    private bool m_ReklamaReload = true;

    /// <summary>
    /// Held state of the on-screen left and right steering buttons, turned into x in Update.
    /// </summary>
    bool left;
    bool right;
    [HideInInspector]
    public bool fireTankButton;


    [HideInInspector]
    public float x;
    [HideInInspector]
    public float y;


    /// <summary>
    /// Flipped together by CanvasClose; the CanvasImage methods also use elements 1 and 2, so at
    /// least three are needed.
    /// </summary>
    public GameObject[] CanvasScreeen;
    public Image[] CanvasImage;


    /// <summary>
    /// Cleared for 0.6 seconds after a networked spawn request, so SpawnObject(string) ignores
    /// calls during that time.
    /// </summary>
    bool m_ReadyToSpawn = true;
    public WeaponState s_WeaponState;

    /// <summary>
    /// Floating name tag: destroyed on the local copy and shown over remote ones.
    /// </summary>
    public TextMesh textName;

    public Text SaveNameText;

    public SkinnedMeshRenderer PlayerSkinnedrMeshRenderer;



    /// <summary>
    /// FireButton swaps these two: the rotate pad is used normally and the fire pad while fire mode
    /// is on.
    /// </summary>
    public TouchPad m_TouchPadRotateMain;
    public TouchPad m_TouchPadFire;


    /// <summary>
    /// Index into Manager.Instance.m_PlayerMaterial; the local copy reads it from PlayerPrefs and a
    /// remote copy from its instantiation data, and it is passed on to vehicle seats.
    /// </summary>
    public int currentSkinsPlayer;

    /// <summary>
    /// The enum values 0 to 4 are the same numbers used by ChangeWeapon, by m_WeaponInHand indices
    /// and by the animator's "WeaponState" integer.
    /// </summary>
    [HideInInspector]
    public enum WeaponState
    {
        GravyGun,
        Automate,
        Pistol,
        Sniper,
        Bazooka
    }

    /// <summary>
    /// Caches the sibling components first, because every path below and all later methods read
    /// these fields.
    /// </summary>
    void Awake()
    {
        s_PlayerOther = GetComponent<PlayerOthers>();
        s_PlayerShooting = GetComponent<PlayerShooting>();
        s_PlayerHealth = GetComponent<PlayerHealth>();
        s_GravygunFunctions = GetComponent<GravygunFunctions>();
        s_ThirdPersonCharacter = GetComponent<ThirdPersonCharacter>();
        s_ThirdPesonUserControl = GetComponent<ThirdPersonUserControl>();
        s_PlayerIK = GetComponent<PlayerIK>();

        anim = GetComponent<Animator>();
        m_AimIK = GetComponent<AimIK>();

        m_PlayerRig = GetComponent<Rigidbody>();
        m_PlayerCapsuleCollider = GetComponent<CapsuleCollider>();

        m_ControlPanel = GetComponent<ControlPanel>();

        // "Networked" means a room is joined outside offline mode; this same test recurs
        // throughout, and anything else is treated as single-player with this copy as the local
        // player.
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (!photonView.isMine)
            {

                // A remote copy keeps none of the owner-only view parts, so only the local
                // player's camera and audio listener stay active in the scene.
                m_Camera.enabled = false;
                audiListener = m_Camera.gameObject.GetComponent<AudioListener>();
                s_FreeLookCamPlayer.enabled = false;

                Destroy(audiListener);
                Destroy(m_CameraCar);
                Destroy(m_CanvasPlayer);
                Destroy(s_EscapeMenu.RTCMAINCamera);
                s_ThirdPersonCharacter.enabled = false;
                s_ThirdPesonUserControl.enabled = false;

                // Kinematic, so physics on this machine does not move the remote body.
                m_PlayerRig.isKinematic = true;
                m_TouchPad.enabled = false;
                m_Joystcik.enabled = false;

                // In game mode 2 the tag starts hidden, but SerializeViewTested later sets it
                // active again whenever this player is not in a vehicle.
                if (Manager.Instance.m_GameMode == 2)
                {
                    textName.gameObject.SetActive(false);
                }
                else
                {
                    textName.gameObject.SetActive(true);
                }
                textName.text = photonView.owner.name;

                // The owner supplies this data when the object is instantiated; element 1 must be
                // a boxed int skin index, so a value of 3 selects m_PlayerMaterial[3].
                object[] objs = photonView.instantiationData;

                currentSkinsPlayer = (int)objs[1];

                PlayerSkinnedrMeshRenderer.material = Manager.Instance.m_PlayerMaterial[currentSkinsPlayer];
            }
            else
            {
                AwakePL();
            }
        }
        else
        {
            AwakePL();

        }
        // Computed for remote and local copies alike.
        VechilesMask = LayerMask.GetMask("Vechiles");
    }

    /// <summary>
    /// Prepares the local player's view and input; Awake calls it for the owned copy in networked
    /// play and for every copy in single-player.
    /// </summary>
    public void AwakePL()
    {
        Destroy(textName.gameObject);

        // Unparenting keeps the canvas and cameras in the scene but stops them from moving and
        // rotating with the player body.
        m_CanvasPlayer.transform.SetParent(null);
        m_CameraCar.transform.SetParent(null);
        m_CameraCar.SetActive(false);
        m_CameraThird.transform.SetParent(null);
        s_FreeLookCamPlayer.SetTarget(gameObject.transform);
        s_EscapeMenu.RTCMAINCamera.transform.SetParent(null);
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;




        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            // Sent to all clients, this one included, so each one runs
            // Manager.Instance.UpdatePlayers.
            photonView.RPC("RPCUpdatePlayers", PhotonTargets.All);
        }

        if (!m_AxisRegister)
        {
            m_TouchPad.CreateVirtualAxes();
            m_Joystcik.CreateVirtualAxes();
            m_AxisRegister = true;
        }


        // PlayerPrefs.GetInt returns 0 when "CurrentPlayer" was never saved, so the first material
        // is the fallback.
        PlayerSkinnedrMeshRenderer.material = Manager.Instance.m_PlayerMaterial[PlayerPrefs.GetInt("CurrentPlayer")];

        currentSkinsPlayer = PlayerPrefs.GetInt("CurrentPlayer");
        Debug.Log("currentSkinsPlayter" + PlayerPrefs.GetInt("CurrentPlayer"));
    }

    /// <summary>
    /// Only the networked owner picks a starting weapon here: mode 2 starts with weapon 4 (Bazooka)
    /// and mode 3 with weapon 1 (Automate); other modes and single-player keep whatever weapon
    /// state is already set.
    /// </summary>
    void Start()
    {
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (!photonView.isMine)
            {
                return;
            }
            if (Manager.Instance.m_GameMode == 2)
            {
                ChangeWeapon(4);
            }
            if (Manager.Instance.m_GameMode == 3)
            {
                ChangeWeapon(1);
            }
        }
    }

    /// <summary>
    /// Entry point that respects the spawn cooldown; it returns silently while m_ReadyToSpawn is
    /// false.
    /// </summary>
    public void SpawnObject(string nameObject)
    {
        if (m_ReadyToSpawn)
        {
            Manager.Instance.SpawnObject(nameObject);
        }
    }

    void Update()
    {
        // Runs before the ownership check, so remote copies still apply the streamed visibility
        // and collider state each frame.
        SerializeViewTested();

        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (Manager.Instance.s_PlayerSetup != null && Camera.main.gameObject.activeSelf == true && Manager.Instance.s_PlayerSetup.gameObject.activeSelf == true)
            {
                if (!photonView.isMine)
                {
                    // The "=-" assigns the negated vector, so the tag's forward axis points from
                    // the main camera toward this player and follows the local viewer.
                    textName.transform.forward =- (Camera.main.transform.position - transform.position).normalized;
                }
            }
        }



        // Remote copies stop here; everything below is input for the owner or single-player.
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (!photonView.isMine)
            {
                return;
            }
        }



        // Because of the else-if, a single press either opens the item canvas and frees the
        // cursor, or closes it and locks the cursor again.
        if (Input.GetKeyDown(KeyCode.Tab) && openItemCanvas.activeSelf == true)
        {
            openItemCanvas.SetActive(false);
            ItemCanvas.SetActive(true);
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        else if (Input.GetKeyDown(KeyCode.Tab))
        {
            ItemCanvas.SetActive(false);
            openItemCanvas.SetActive(true);
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Resume();
        }


        // Picks the vehicle camera's update timing: bikes follow velocity in LateUpdate, other
        // non-tank vehicles stop following velocity and update in FixedUpdate, tanks leave it
        // unchanged, and on foot it goes back to LateUpdate. The calls go through the manager's
        // registered PlayerSetup, not through this one.
        if (m_ImDriver)
        {

            if (m_objectCar != null)
            {
                if (m_objectCar.tag == "Bike")
                {
                    s_AutoCamCar.m_FollowVelocity = true;
                    Manager.Instance.s_PlayerSetup.s_AutoCamCar.ChangeUpdateType(AbstractTargetFollower.UpdateType.LateUpdate);
                }
                else if (m_objectCar.tag != "Tank")
                {
                    s_AutoCamCar.m_FollowVelocity = false;
                    Manager.Instance.s_PlayerSetup.s_AutoCamCar.ChangeUpdateType(AbstractTargetFollower.UpdateType.FixedUpdate);
                }
            }



        }
        else
        {
            Manager.Instance.s_PlayerSetup.s_AutoCamCar.ChangeUpdateType(AbstractTargetFollower.UpdateType.LateUpdate);
        }


        if (!escape)
        {
            switch (s_WeaponState)
            {
                case (WeaponState.Automate):
                case (WeaponState.Pistol):
                case (WeaponState.Sniper):
                case (WeaponState.Bazooka):

                    if (m_fire)
                    {
                        GetKeyMouse0();
                    }
                    break;
                case (WeaponState.GravyGun):
                    // With the gravity gun selected, the Fire animation is cleared every frame.
                    anim.SetBool("Fire", false);
                    break;
            }
        }

        if (Input.GetKeyDown(KeyCode.E) && !escape)
        {
            if (!m_InCar)
            {
                SitDownCar();
            }
            else
            {
                // Stopping by name before starting makes a repeated press restart the exit rather
                // than run two at once; this only works because the coroutine is also started by
                // name.
                StopCoroutine("IEOutWithCar");
                StartCoroutine("IEOutWithCar");
            }
        }

        // x moves toward -1 or 1 at 7 units per second and back to 0 at 9 per second. At 60 fps
        // one step is about 0.117, so a full turn takes about 0.14 s. With both buttons held, x =
        // 0 goes to -0.117 and then back to 0 in the same frame.
        if (m_InCar == true)
        {
            if (left == true)
            {
                x = Mathf.MoveTowards(x, -1, Time.deltaTime * 7);
            }

            if (right == true)
            {
                x = Mathf.MoveTowards(x, 1, Time.deltaTime * 7);
            }

            if (left == false && right == false)
            {
                x = Mathf.MoveTowards(x, 0, Time.deltaTime * 9);
            }

        }




    }

    /// <summary>
    /// Flips the weapon menu between shown and hidden.
    /// </summary>
    public void m_WeaponMenuOpenOrClose()
    {
        s_EscapeMenu.m_WeaponMenu.SetActive(!s_EscapeMenu.m_WeaponMenu.activeSelf);
    }

    /// <summary>
    /// Touch version of the E key, except that it does not check the escape menu.
    /// </summary>
    public void CarButton()
    {
        if (!m_InCar)
        {
            SitDownCar();
        }
        else
        {
            StopCoroutine("IEOutWithCar");
            StartCoroutine("IEOutWithCar");
        }


    }

    /// <summary>
    /// Toggles fire mode: turning it on slows the free-look camera to turn speed 1 and hands input
    /// to the fire pad; turning it off restores speed 2, the rotate pad, and clears the Fire
    /// animation.
    /// </summary>
    public void FireButton()
    {
        if (!m_fire)
        {
            m_fire = true;
            s_FreeLookCamPlayer.m_TurnSpeed = 1;
            m_TouchPadRotateMain.enabled = false;
            m_TouchPadFire.enabled = true;
        }
        else
        {
            m_fire = false;
            anim.SetBool("Fire", false);
            m_TouchPadFire.enabled = false;
            m_TouchPadRotateMain.enabled = true;
            s_FreeLookCamPlayer.m_TurnSpeed = 2;
        }
    }



    /// <summary>
    /// 0 selects the gravity gun; 1 to 4 select the matching gun and release anything the gravity
    /// gun holds. Numbers outside 0 to 4 change nothing, and the reload is called in every case.
    /// </summary>
    public void ChangeWeapon(int Number)
    {

        if (Number == 0)
        {
            anim.SetBool("Fire", false);
            s_WeaponState = WeaponState.GravyGun;
            WeaponSet(0);
        }

        if (Number == 1)
        {
            s_WeaponState = WeaponState.Automate;
            WeaponSet(1);
            s_GravygunFunctions.ForceObjcet();
            s_GravygunFunctions.DropObject(false);
            s_GravygunFunctions.LeftCtrl();
        }

        if (Number == 2)
        {
            s_WeaponState = WeaponState.Pistol;
            WeaponSet(2);
            s_GravygunFunctions.ForceObjcet();
            s_GravygunFunctions.DropObject(false);
            s_GravygunFunctions.LeftCtrl();
        }

        if (Number == 3)
        {
            s_WeaponState = WeaponState.Sniper;
            WeaponSet(3);
            s_GravygunFunctions.ForceObjcet();
            s_GravygunFunctions.DropObject(false);
            s_GravygunFunctions.LeftCtrl();
        }

        if (Number == 4)
        {
            s_WeaponState = WeaponState.Bazooka;
            WeaponSet(4);
            s_GravygunFunctions.ForceObjcet();
            s_GravygunFunctions.DropObject(false);
            s_GravygunFunctions.LeftCtrl();
        }

        s_PlayerShooting.ReloadWhenChangeWeapon();
    }

    /// <summary>
    /// Only the yaw of the aim direction is kept, so the body turns flat without tilting. Lerp by
    /// deltaTime * 5 covers about 8% of the remaining angle per frame at 60 fps.
    /// </summary>
    void GetKeyMouse0()
    {
        var forward = (m_aim.transform.position - transform.position).normalized;

        var vec3 = Quaternion.LookRotation(forward).eulerAngles;


        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, vec3.y, 0), Time.deltaTime * 5);

        anim.SetBool("Fire", true);
    }


    /// <summary>
    /// Starts RefreshPlayer before disabling this component; a disabled MonoBehaviour still runs
    /// its coroutines, so the restart screen appears while Update has stopped.
    /// </summary>
    public void Dead()
    {
        anim.SetBool("Fire", false);
        anim.SetBool("Reload", false);
        s_GravygunFunctions.DropObject(false);
        s_ThirdPersonCharacter.enabled = false;
        s_ThirdPesonUserControl.enabled = false;
        m_PlayerRig.velocity = Vector3.zero;
        m_PlayerRig.drag = 1;
        StartCoroutine(RefreshPlayer());
        enabled = false;
    }


    /// <summary>
    /// Waits 0.75 seconds, then hands the death over to PlayerHealth.OnDeath.
    /// </summary>
    public IEnumerator IEDead()
    {
        yield return new WaitForSeconds(0.75f);
        s_PlayerHealth.OnDeath();

    }

    /// <summary>
    /// Re-enables the movement components and this component, which Dead had turned off.
    /// </summary>
    public void ActivateControl()
    {
        s_ThirdPersonCharacter.enabled = true;
        s_ThirdPesonUserControl.enabled = true;
        enabled = true;
    }

    /// <summary>
    /// Three seconds after death it shows the restart canvas and frees the cursor; 0.2 seconds
    /// later it may show an ad.
    /// </summary>
    public IEnumerator RefreshPlayer()
    {
        yield return new WaitForSeconds(3);
        s_EscapeMenu.CanvasRestart.SetActive(true);
        Cursor.lockState = CursorLockMode.Confined;
        Cursor.visible = true;

        yield return new WaitForSeconds(0.2f);

        if (m_ReklamaReload == true)
        {

            // Random.Range with int arguments excludes the upper bound, so random falls in 1 to 98
            // and only values 1 to 9 (9 of 98 outcomes) take the first ad type.
            int random = Random.Range(1, 100);
            if (random < 10)
            {
                // If the chosen ad is not loaded, m_ReklamaReload stays true, so the next death
                // tries again.
                if (AppodealAds.Unity.Api.Appodeal.isLoaded(2))
                {
                    AppodealAds.Unity.Api.Appodeal.show(2);
                    m_ReklamaReload = false;
                    StartCoroutine(RefreshReklama());
                }
            }
            else
            {
                if (AppodealAds.Unity.Api.Appodeal.isLoaded(1))
                {
                    AppodealAds.Unity.Api.Appodeal.show(1);
                    m_ReklamaReload = false;
                    StartCoroutine(RefreshReklama());
                }
            }
        }
    }

    IEnumerator RefreshReklama()
    {
        yield return new WaitForSeconds(25f);
        m_ReklamaReload = true;
    }

    /// <summary>
    /// Besides HUD and models, it maps weapon number n above 0 to shooting index n - 1; for the
    /// gravity gun (0) m_CurrentWP keeps its previous value.
    /// </summary>
    void WeaponSet(int weaponNum)
    {

        m_NubmerWeapon = weaponNum;
        if (weaponNum > 0)
        {
            s_PlayerShooting.m_CurrentWP = weaponNum - 1;
        }

        // Every model is hidden first and only the selected one is shown again. HUD icons are
        // touched only for the owner or single-player, because remote copies reach this method
        // from the network stream.
        for (int i = 0; i < m_WeaponInHand.Length; i++)
        {

            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                if (photonView.isMine)
                {
                    m_WeaponInHand[i].WeaponImageUI.SetActive(false);
                }
            }
            else
            {
                m_WeaponInHand[i].WeaponImageUI.SetActive(false);
            }

            m_WeaponInHand[i].Weapon.SetActive(false);

            if (weaponNum == i)
            {
                m_WeaponInHand[i].Weapon.SetActive(true);


                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                {

                    if (photonView.isMine)
                    {
                        m_WeaponInHand[i].WeaponImageUI.SetActive(true);
                        if (i == 0)
                        {
                            m_WeaponInHand[i].BulletsUIText.text = "00";
                        }
                        else
                        {
                            // Ammo text is "0" plus the count, so 7 shows as "07" and 30 as "030";
                            // the gravity gun always shows "00".
                            m_WeaponInHand[i].BulletsUIText.text = "0" + s_PlayerShooting.m_Weapon[s_PlayerShooting.m_CurrentWP].boletsСurent;
                        }
                    }
                }
                else
                {

                    m_WeaponInHand[i].WeaponImageUI.SetActive(true);
                    if (i == 0)
                    {
                        m_WeaponInHand[i].BulletsUIText.text = "00";
                    }
                    else
                    {
                        m_WeaponInHand[i].BulletsUIText.text = "0" + s_PlayerShooting.m_Weapon[s_PlayerShooting.m_CurrentWP].boletsСurent;
                    }
                }
            }
        }
        anim.SetInteger("WeaponState", weaponNum);
    }

    /// <summary>
    /// Does nothing while dead. The ray starts 0.06 below the camera and reaches 10 units along its
    /// view.
    /// </summary>
    void SitDownCar()
    {

        if (s_PlayerHealth.m_Dead == true)
        {
            return;
        }

        Ray ray = new Ray(m_Camera.transform.position - Vector3.up * 0.06f, m_Camera.transform.forward);
        RaycastHit hit;
        // Vehicles are checked first on their own layer. Only when none is hit does a ray against
        // every layer open or close an object tagged "Door".
        if (Physics.Raycast(ray, out hit, 10, VechilesMask))
        {
            if (!m_InCar)
            {
                StopCoroutine("IESitDownCar");
                StartCoroutine("IESitDownCar", hit.transform.gameObject);
            }
        }
        else if (Physics.Raycast(ray, out hit, 10))
        {
            if (!m_InCar)
            {
                if (hit.collider.tag == "Door")
                {
                    StopCoroutine("IEOpenOrClosedDoor");
                    StartCoroutine("IEOpenOrClosedDoor", hit.transform.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// After 0.1 seconds, a door that is not marked as taken is toggled; in networked play
    /// ownership is requested first if needed, and the change is made 0.2 seconds later.
    /// </summary>
    IEnumerator IEOpenOrClosedDoor(GameObject hit)
    {
        yield return new WaitForSeconds(0.1f);
        ItemsFunctions itemFunctions = hit.transform.gameObject.GetComponent<ItemsFunctions>();
        if (!itemFunctions.m_Take)
        {
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                if (!itemFunctions.photonView.isMine)
                {
                    itemFunctions.photonView.RequestOwnership();
                }
            }
            yield return new WaitForSeconds(0.2f);
            // State 0 goes to 1, then it alternates 1 → 2 → 1, so a door never returns to 0 once
            // it has been used.
            if (itemFunctions.OpenOrCloseDoor == 0)
            {
                itemFunctions.OpenOrClodeDoor(1);
            }
            else if (itemFunctions.OpenOrCloseDoor == 1)
            {
                itemFunctions.OpenOrClodeDoor(2);
            }
            else if (itemFunctions.OpenOrCloseDoor == 2)
            {
                itemFunctions.OpenOrClodeDoor(1);
            }
        }
    }

    /// <summary>
    /// Either takes the driver seat or joins as a passenger, after a 0.1 second delay, unless the
    /// vehicle is dead.
    /// </summary>
    IEnumerator IESitDownCar(GameObject hit)
    {
        yield return new WaitForSeconds(0.1f);
        ItemsFunctions itemFunctions = hit.transform.gameObject.GetComponent<ItemsFunctions>();
        if (!itemFunctions.m_Dead)
        {
            // && binds tighter than ||, so the driver seat is taken when the vehicle is free,
            // empty and alive, or when this client already owns its view.
            if (!itemFunctions.m_Take && !itemFunctions.m_PlayerInCar && !itemFunctions.m_Dead || itemFunctions.photonView.isMine)
            {
                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                {
                    // The driver requests ownership before broadcasting SitDownCar with this
                    // player's name.
                    PhotonView car = hit.transform.GetComponent<PhotonView>();
                    if (!car.isMine)
                    {
                        car.RequestOwnership();
                    }

                    car.RPC("SitDownCar", PhotonTargets.All, PhotonNetwork.playerName);
                }
                yield return new WaitForSeconds(0.1f);

                WhenSitDownInCar(hit.transform.gameObject, itemFunctions);

                itemFunctions.SitDownOrQuitInCar(true, true, gameObject, currentSkinsPlayer);

                s_GravygunFunctions.DropObject(false);
                m_ImDriver = true;
            }
            else if (itemFunctions.PlayerInCarCurrent() < itemFunctions.m_maxPlayersInCar)
            {
                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                {
                    PhotonView car = hit.transform.GetComponent<PhotonView>();
                    {
                        car.RPC("SitDownCar", PhotonTargets.All, PhotonNetwork.playerName);
                    }
                }
                yield return new WaitForSeconds(0.1f);

                WhenSitDownInCar(hit.transform.gameObject, itemFunctions);
           

                itemFunctions.SitDownOrQuitInCar(true, false, gameObject, currentSkinsPlayer);
                s_GravygunFunctions.DropObject(false);
            }
        }
    }

    /// <summary>
    /// Exit triggered by this player. The vehicle is copied into a local first, because m_objectCar
    /// is cleared later and the tag checks at the end still need it.
    /// </summary>
    public IEnumerator IEOutWithCar()
    {

        GameObject objVechiles = m_objectCar;

        yield return new WaitForSeconds(0.2f);

        m_InCar = false;
        m_CameraCar.SetActive(false);

        // The player is placed 2 units to the vehicle's left, facing its yaw, and starts at half
        // its velocity, so a car moving at 20 m/s drops the player at 10 m/s.
        gameObject.transform.eulerAngles = Vector3.up * m_objectCar.transform.eulerAngles.y;
        gameObject.transform.position = m_objectCar.transform.position - m_objectCar.transform.right * 2;

        m_PlayerRig.velocity = m_objectCar.GetComponent<Rigidbody>().velocity / 2;


        m_Camera.enabled = true;
        m_CameraThird.SetActive(true);

        m_visualPL = true;

        s_EscapeMenu.PlayerStatusCanvas.SetActive(true);

        s_FreeLookCamCar.enabled = false;
        s_AutoCamCar.enabled = false;

        s_ThirdPersonCharacter.enabled = true;
        s_ThirdPesonUserControl.enabled = true;
        ItemsFunctions itemFunctions = m_objectCar.GetComponent<ItemsFunctions>();

        if (m_ImDriver)
        {

            // The seat flag matches the seat that was taken, and m_ImDriver is cleared only for
            // the driver.
            itemFunctions.SitDownOrQuitInCar(false, true, null, currentSkinsPlayer);
            m_ImDriver = false;
        }
        else
        {

            itemFunctions.SitDownOrQuitInCar(false, false, null, currentSkinsPlayer);
        }

        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            m_objectCar.GetComponent<PhotonView>().RPC("ExitCar", PhotonTargets.All, PhotonNetwork.playerName);
        }

        m_PlayerRig.isKinematic = false;

        m_objectCar = null;

        if (objVechiles.tag == "Car")
        {

            s_EscapeMenu.CarControl.SetActive(false);
        }

        if (objVechiles.tag == "Helicopter")
        {
            s_EscapeMenu.HeliControl.SetActive(false);
        }

        if (objVechiles.tag == "Bike")
        {
            BikeController bikeCont = objVechiles.GetComponent<BikeController>();

            // Zero torque and 1500 brake torque on both wheels make the empty bike come to a stop.
            bikeCont.coll_rearWheel.motorTorque = 0;
            bikeCont.coll_rearWheel.brakeTorque = 1500;
            bikeCont.coll_frontWheel.motorTorque = 0;
            bikeCont.coll_frontWheel.brakeTorque = 1500;


            s_EscapeMenu.BikeControl.SetActive(false);
        }

        if (objVechiles.tag == "Tank")
        {
            s_EscapeMenu.RTCMAINCamera.SetActive(false);
            s_EscapeMenu.TankControl.SetActive(false);
        }
        s_EscapeMenu.PlayerControl.SetActive(true);

    }

    /// <summary>
    /// Reverse of the exit: it hides the player, makes the body kinematic, turns off on-foot
    /// control, and shows the control panel for the vehicle's tag.
    /// </summary>
    void WhenSitDownInCar(GameObject hit, ItemsFunctions itemfunct)
    {
        m_InCar = true;


        m_PlayerRig.isKinematic = true;


        m_Camera.enabled = false;
        m_CameraThird.SetActive(false);
        m_objectCar = hit.transform.gameObject;


        // Vehicles not tagged "Tank" get the car camera rig, posed by the pivot position and Euler
        // angles stored on the vehicle; tanks use the RTC camera turned on below.
        if (m_objectCar.tag != "Tank")
        {
            s_FreeLookCamCar.SetTarget(hit.transform);
            s_AutoCamCar.SetTarget(hit.transform);
            m_CameraCar.SetActive(true);
            m_PivotCameraCar.transform.localPosition = itemfunct.CameraTransformPivot;
            m_PivotCameraCar.transform.localRotation = Quaternion.Euler(itemfunct.CameraQuaternionPivot.x, itemfunct.CameraQuaternionPivot.y, itemfunct.CameraQuaternionPivot.z);
        }

        s_RTCCamera.tank = hit.transform;
        


        // Clears every position and rotation lock on the vehicle's Rigidbody.
        m_objectCar.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        // Hides the body through the flag, which SerializeViewTested applies and the stream sends
        // to other clients.
        m_visualPL = false;


        s_EscapeMenu.PlayerStatusCanvas.SetActive(false);

        s_FreeLookCamCar.m_LookAngle = 0;
        s_FreeLookCamCar.enabled = false;
        s_AutoCamCar.enabled = true;

        s_ThirdPersonCharacter.enabled = false;
        s_ThirdPesonUserControl.enabled = false;


        m_PlayerRig.velocity = Vector3.zero;

        s_EscapeMenu.PlayerControl.SetActive(false);

        if (m_objectCar.tag == "Tank")
        {
            s_EscapeMenu.RTCMAINCamera.SetActive(true);
            s_EscapeMenu.TankControl.SetActive(true);
        }

        if (m_objectCar.tag == "Car")
        {

            s_EscapeMenu.CarControl.SetActive(true);
        }

        if (m_objectCar.tag == "Helicopter")
        {
            s_EscapeMenu.HeliControl.SetActive(true);
        }

        if (m_objectCar.tag == "Bike")
        {
            s_EscapeMenu.BikeControl.SetActive(true);


            // A bike is lifted by 0.1, turned upright keeping only its yaw, and has its motion
            // zeroed before riding.
            m_objectCar.transform.position += new Vector3(0, 0.1f, 0);
            m_objectCar.transform.rotation = Quaternion.Euler(0, m_objectCar.transform.localEulerAngles.y, 0);

            m_objectCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
            m_objectCar.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Exit driven from outside with a given vehicle and velocity. Unlike IEOutWithCar it makes no
    /// SitDownOrQuitInCar or ExitCar calls and does not clear m_ImDriver. It places the player 2
    /// units along world -X and touches the cameras only when m_Camera still exists.
    /// </summary>
    public void OutWithCar(GameObject car, Vector3 carvelocity)
    {
        GameObject obj = m_objectCar;

        m_InCar = false;

        if (m_Camera != null)
        {
            m_CameraCar.SetActive(false);
        }

        gameObject.transform.eulerAngles = Vector3.up * car.transform.eulerAngles.y;
        gameObject.transform.position = new Vector3(car.transform.position.x - 2, car.transform.position.y, car.transform.position.z);

        m_PlayerRig.velocity = carvelocity / 2;

        if (m_Camera != null)
        {
            m_Camera.enabled = true;
            m_CameraThird.SetActive(true);
        }

        m_visualPL = true;


        s_EscapeMenu.PlayerStatusCanvas.SetActive(true);

        s_FreeLookCamCar.enabled = false;
        s_AutoCamCar.enabled = false;

        s_ThirdPersonCharacter.enabled = true;
        s_ThirdPesonUserControl.enabled = true;

        m_PlayerRig.isKinematic = false;

        m_objectCar = null;
        if (obj.tag == "Tank")
        {
            s_EscapeMenu.RTCMAINCamera.SetActive(false);
            s_EscapeMenu.TankControl.SetActive(false);
        }

        if (obj.tag == "Car")
        {
            s_EscapeMenu.CarControl.SetActive(false);

        }

        if (obj.tag == "Helicopter")
        {
            s_EscapeMenu.HeliControl.SetActive(false);
        }

        if (obj.tag == "Bike")
        {
            s_EscapeMenu.BikeControl.SetActive(false);
        }

        s_EscapeMenu.PlayerControl.SetActive(true);

    }





    /// <summary>
    /// In networked play the object becomes a room-owned scene object and adds to the item score;
    /// otherwise it is loaded by name from Resources, so nameObject must be a Resources prefab
    /// path.
    /// </summary>
    private void SpawnObject(string nameObject, Vector3 objectPos)
    {
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            PhotonNetwork.InstantiateSceneObject(nameObject, objectPos, transform.rotation, 0, null);
            RoomPropertyFunction.AddItemScore();
        }
        else
        {
            Instantiate(Resources.Load<GameObject>(nameObject), objectPos, transform.rotation);
        }
    }

    /// <summary>
    /// Spawns 3 units above the point the camera looks at, up to 40 units away, and only on foot.
    /// Non-master clients ask the master through MessageToSpawnObject; both networked paths close
    /// the 0.6 second cooldown, but single-player has none.
    /// </summary>
    public void ManagerSpawnObject(string nameObject)
    {
        if (!m_InCar)
        {
            Ray ray = new Ray(m_Camera.transform.position - Vector3.up * 0.06f, m_Camera.transform.forward);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 40))
            {
                if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
                {
                    if (PhotonNetwork.isMasterClient)
                    {
                        SpawnObject(nameObject, hit.point + Vector3.up * 3);
                        m_ReadyToSpawn = false;
                        StartCoroutine(ReadyToSpawnObject());
                    }
                    else
                    {
                        photonView.RPC("MessageToSpawnObject", PhotonTargets.MasterClient, nameObject, hit.point + Vector3.up * 3);
                        m_ReadyToSpawn = false;
                        StartCoroutine(ReadyToSpawnObject());
                    }
                }
                else
                {
                    SpawnObject(nameObject, hit.point + Vector3.up * 3);
                }
            }
        }
    }


    IEnumerator ReadyToSpawnObject()
    {
        yield return new WaitForSeconds(0.6f);
        m_ReadyToSpawn = true;

    }

    /// <summary>
    /// A vehicle spawns only when PlayerPrefs holds 1 under its name; a missing key or any other
    /// value shows the "don't have" message for 2 seconds.
    /// </summary>
    public void ManagerSpawnVechiles(string nameObject)
    {
        if (PlayerPrefs.HasKey(nameObject))
        {
            if (PlayerPrefs.GetInt(nameObject) != 1)
            {
                StopCoroutine("DontHaveCar");
                StartCoroutine("DontHaveCar");
                return;
            }
        }
        else
        {
            StopCoroutine("DontHaveCar");
            StartCoroutine("DontHaveCar");
            return;
        }

        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            int i = 0;
            // Uses only the first empty slot in the manager's vehicle list and stops there whether
            // or not the raycast hit; with every slot filled, nothing spawns.
            for (i = 0; i < Manager.Instance.m_MyVechiles.Length; i++)
            {
                if (Manager.Instance.m_MyVechiles[i] == null)
                {
                    if (!m_InCar)
                    {
                        Ray ray = new Ray(m_Camera.transform.position - Vector3.up * 0.06f, m_Camera.transform.forward);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit, 40))
                        {
                            Manager.Instance.m_MyVechiles[i] = PhotonNetwork.Instantiate(nameObject, hit.point + Vector3.up * 3, transform.rotation, 0);
                            Manager.Instance.m_MyVechiles[i].GetComponent<ItemsFunctions>().WhenSpawnObject();
                        }
                    }
                    break;
                }
            }
        }
        else
        {
            if (!m_InCar)
            {
                Ray ray = new Ray(m_Camera.transform.position - Vector3.up * 0.06f, m_Camera.transform.forward);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 40))
                {
                    GameObject obj = Instantiate(Resources.Load<GameObject>(nameObject), hit.point + Vector3.up * 3, transform.rotation);
                    obj.GetComponent<ItemsFunctions>().WhenSpawnObject();
                }
            }
        }
    }

    /// <summary>
    /// Spawns only when the ray hits an object tagged "Ground", 1.5 units above the hit point, and
    /// only on foot.
    /// </summary>
    public void ManagerSpawnNPCS(string nameObject)
    {
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
        {
            if (!m_InCar)
            {
                Ray ray = new Ray(m_Camera.transform.position - Vector3.up * 0.06f, m_Camera.transform.forward);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 40))
                {
                    if (hit.transform.tag == "Ground")
                    {
                        PhotonNetwork.Instantiate(nameObject, hit.point + Vector3.up * 1.5f, transform.rotation, 0);
                    }
                }
            }
        }
        else
        {
            if (!m_InCar)
            {
                Ray ray = new Ray(m_Camera.transform.position - Vector3.up * 0.06f, m_Camera.transform.forward);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 40))
                {
                    if (hit.transform.tag == "Ground")
                    {
                        Instantiate(Resources.Load<GameObject>(nameObject), hit.point + Vector3.up * 1.5f, transform.rotation);
                    }
                }
            }
        }
    }

    IEnumerator DontHaveCar()
    {
        YouDontHaveCar.SetActive(true);
        yield return new WaitForSeconds(2);
        YouDontHaveCar.SetActive(false);
    }

    /// <summary>
    /// Received on the master client from ManagerSpawnObject, which then spawns the room object on
    /// the sender's behalf.
    /// </summary>
    [PunRPC]
    void MessageToSpawnObject(string nameObject, Vector3 objectPos)
    {
        SpawnObject(nameObject, objectPos);
    }

    /// <summary>
    /// Runs every frame for all copies: it shows or hides the body from m_visualPL and turns the
    /// capsule collider off while in a vehicle. On remote copies it hides the name tag in a vehicle
    /// and shows it otherwise.
    /// </summary>
    void SerializeViewTested()
    {
        
        if (m_visualPL == false)
        {
            m_VisualPlayer.SetActive(false);
        }
        else
        {
            m_VisualPlayer.SetActive(true);
        }

        if (m_InCar == true)
        {
            m_PlayerCapsuleCollider.enabled = false;

            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                if (!photonView.isMine)
                {
                    textName.gameObject.SetActive(false);
                }
            }

        }
        else
        {
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
            {
                if (!photonView.isMine)
                {
                    textName.gameObject.SetActive(true);
                }
            }
             m_PlayerCapsuleCollider.enabled = true;
        }
    }

    /// <summary>
    /// The read order must match the write order exactly: int, bool, bool, bool.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream,
    PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(m_NubmerWeapon);
            stream.SendNext(m_visualPL);
            stream.SendNext(m_InCar);
            stream.SendNext(s_GravygunFunctions.m_Get);
        }
        else
        {
            int oldnumberWeapon = m_NubmerWeapon;
            m_NubmerWeapon = (int)stream.ReceiveNext();
            m_visualPL = (bool)stream.ReceiveNext();
            m_InCar = (bool)stream.ReceiveNext();
            s_GravygunFunctions.m_Get = (bool)stream.ReceiveNext();

            // WeaponSet runs only when the number changes, so models are not toggled again on
            // every packet.
            if (m_NubmerWeapon != oldnumberWeapon)
            {
                WeaponSet(m_NubmerWeapon);
            }
        }
    }

    /// <summary>
    /// Toggles the escape menu and cursor. On closing, the status canvas comes back only on foot,
    /// because it stays hidden while in a vehicle.
    /// </summary>
    public void Resume()
    {
        if (escape)
        {
            if (!m_InCar)
            {
                s_EscapeMenu.PlayerStatusCanvas.SetActive(true);
            }
            s_EscapeMenu.Escape.SetActive(false);
            escape = false;
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else
        {
            s_EscapeMenu.PlayerStatusCanvas.SetActive(false);
            s_EscapeMenu.Escape.SetActive(true);
            escape = true;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
    }

    /// <summary>
    /// Rebuilds the kick list with one entry per player in the room.
    /// </summary>
    public void Refresh()
    {
        foreach (GameObject obj in s_EscapeMenu.m_ListPlayerKick)
        {
            Destroy(obj);
        }

        s_EscapeMenu.m_ListPlayerKick.Clear();

        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            GameObject spawnPlayerKick = Instantiate(s_EscapeMenu.m_SpawnKickPlayer, transform.position, Quaternion.identity);

            // SetParent keeps world scale by default, so the local scale is reset to 1 under the
            // list container.
            spawnPlayerKick.transform.SetParent(s_EscapeMenu.m_TransformKickPlayer.transform);
            spawnPlayerKick.transform.localScale = new Vector3(1, 1, 1);
            PlayerListFunction s_PlayerKick = spawnPlayerKick.GetComponent<PlayerListFunction>();

            s_PlayerKick.pLayerName.text = PhotonNetwork.playerList[i].name;

            s_EscapeMenu.m_ListPlayerKick.Add(spawnPlayerKick);
        }


    }

    /// <summary>
    /// Acts only when the name matches this client's player name and the master client sent it;
    /// every client with that name reacts, so two players sharing a name are both kicked.
    /// </summary>
    [PunRPC]
    public void KickPlayer(string name, PhotonMessageInfo info)
    {
        if (name == PhotonNetwork.playerName && info.sender.isMasterClient)
        {
            CanvasImage01();
            s_EscapeMenu.YouKick.SetActive(true);
            StopCoroutine("PlayerKicked");
            StartCoroutine("PlayerKicked");
        }
    }


    IEnumerator PlayerKicked()
    {
        yield return new WaitForSeconds(2);
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Single-player loads scene index 1; networked play disconnects instead.
    /// </summary>
    public void PlayerDisconnect()
    {
        s_GravygunFunctions.DropObject(false);
        if (Manager.Instance.single)
        {
            Application.LoadLevel(1);
        }
        else
        {
            PhotonNetwork.Disconnect();
        }
    }



    public void CarButtonDownLeft()
    {
        left = true;
    }

    public void CarButtonUpLeft()
    {
        left = false;
    }

    public void CarButtonDownRight()
    {
        right = true;
    }

    public void CarButtonUpRight()
    {
        right = false;
    }

    public void TankButtonFireDown()
    {
        fireTankButton = true;
    }

    public void TankButtonFireUp()
    {
        fireTankButton = false;
    }

    public void CarButtonDownForward()
    {
        y = 1;
    }

    /// <summary>
    /// Releasing either the forward or the back button sets y to 0, even while the other one is
    /// still held.
    /// </summary>
    public void CarButtonUpForward()
    {
        y = 0;
    }

    public void CarButtonDownBack()
    {
        y = -1;
    }

    public void CarButtonUpBack()
    {
        y = 0;
    }

    /// <summary>
    /// Reverses Dead: it restores control, full health and full ammo for every weapon, and clears
    /// the blood overlay. Modes 1 and 3 and mode 2 draw spawn points from different lists; any
    /// other mode keeps the current position.
    /// </summary>
    public void RespawnPlayer()
    {
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        s_EscapeMenu.CanvasRestart.SetActive(false);
        anim.SetBool("Dead", false);
        m_PlayerRig.isKinematic = false;
        ActivateControl();
        s_PlayerHealth.m_currentHP = s_PlayerHealth.m_maxHP;
        s_PlayerHealth.m_Dead = false;
        switch (Manager.Instance.m_GameMode)
        {
            case 1:
            case 3:
                m_Player.transform.position = Manager.Instance.GetRandomPlayerPosition();
                break;
            case 2:
                m_Player.transform.position = Manager.Instance.GetRandomPlayerPositionDM();
                break;
        }

        for (int j = 0; j < s_PlayerShooting.m_Weapon.Length; j++)
        {
            s_PlayerShooting.m_Weapon[j].boletsСurent = s_PlayerShooting.m_Weapon[j].boletsMax;
        }
        m_PlayerRig.drag = 0;

        // The +1 skips m_WeaponInHand[0], the gravity gun, so the text matches shooting weapon
        // m_CurrentWP.
        m_WeaponInHand[s_PlayerShooting.m_CurrentWP + 1].BulletsUIText.text = "0" + s_PlayerShooting.m_Weapon[s_PlayerShooting.m_CurrentWP].boletsСurent;
        s_PlayerHealth.m_ImageBloodEffect.color = new Color(1, 1, 1, 0);
    }

    /// <summary>
    /// Flips each screen canvas between shown and hidden.
    /// </summary>
    public void CanvasClose()
    {
        for (int i = 0; i < CanvasScreeen.Length; i++)
        {
            CanvasScreeen[i].SetActive(!CanvasScreeen[i].activeSelf);
        }
    }

    /// <summary>
    /// Makes every listed image nearly transparent and hides screen canvases 1 and 2; CanvasImage1
    /// undoes this.
    /// </summary>
    public void CanvasImage01()
    {
        for (int i = 0; i < CanvasImage.Length; i++)
        {
            CanvasImage[i].color = new Color(1, 1, 1, 0.00001f);
        }
        CanvasScreeen[1].SetActive(false);
        CanvasScreeen[2].SetActive(false);
    }

    public void CanvasImage1()
    {
        for (int i = 0; i < CanvasImage.Length; i++)
        {
            CanvasImage[i].color = new Color(1, 1, 1, 1);
        }
        CanvasScreeen[1].SetActive(true);
        CanvasScreeen[2].SetActive(true);
    }

    public void PlayerQuitForSingle()
    {
        Application.LoadLevel(1);
    }


    /// <summary>
    /// Saves only when a name has been entered and the game mode is 1, then clears the name field.
    /// </summary>
    public void SaveMap()
    {
        if (SaveNameText.text != string.Empty && Manager.Instance.m_GameMode == 1)
        {
            Manager.Instance.s_SaveAndLoad.Save(SaveNameText.text);
            SaveNameText.text = string.Empty;
        }
    }


    /// <summary>
    /// Called on every client from AwakePL when a networked local player appears.
    /// </summary>
    [PunRPC]
    public void RPCUpdatePlayers()
    {
        Manager.Instance.UpdatePlayers();
    }


    /// <summary>
    /// Button version of the Tab toggle: it records the state in m_tab and leaves the cursor
    /// unchanged.
    /// </summary>
    public void ButtonOpenToolsMenu()
    {
        if (openItemCanvas.activeSelf == true)
        {
            openItemCanvas.SetActive(false);
            ItemCanvas.SetActive(true);
            m_tab = true;
        }
        else
        {
            ItemCanvas.SetActive(false);
            openItemCanvas.SetActive(true);
            m_tab = false;
        }
    }


}
