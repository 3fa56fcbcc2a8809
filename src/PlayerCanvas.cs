/*
 * Drives the in-game HUD as a singleton that other scripts reach through Instance, and most of its
 * UI button handlers just forward to PlayerMain.Instance or its s_PlayerGravyGun. It owns the chat
 * display, where every line is spawned twice: once into the full chat panel, kept for 90 seconds,
 * and once into a local overlay, kept for 10 seconds. It also owns the room player list, rebuilt
 * from Photon's player list. Graphics and sensitivity settings go through ObscuredPrefs and are
 * reapplied by SetStart. Vehicle buttons only set fields (left, right, y, fireTankButton), and
 * Update eases x toward the steering target each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.ImageEffects;

#pragma warning disable 0252, 0108

public class PlayerCanvas : MonoBehaviour {
    /// <summary>
    /// Rows currently shown in the room player list. Refresh destroys them and rebuilds the list,
    /// so this list owns those objects.
    /// </summary>
    public List<GameObject> m_ListPlayerInRoom = new List<GameObject>();
    public GameObject Escape;

    /// <summary>
    /// Set in Awake; if more than one PlayerCanvas wakes, the last one wins.
    /// </summary>
    public static PlayerCanvas Instance { get; private set; }

    public GameObject PlayerStatusCanvas;

    [Header("Canvas Controllers")]

    public Transform PlayerControlerCanvas;
    public Transform CarControlerCanvas;
    public Transform HeliControlCanvas;
    public Transform BikeControlCanvas;
    public Transform TankControlCanvas;

    [Header("")]

    public GameObject CanvasRestart;
    public GameObject YouKick;
    public TouchPad m_TouchPad;
    public Joystick m_Joystick;
    public Image CanvasDelObj;
    public GameObject PropsMenu;
    public TouchPad MaintouchPad;
    public TouchPad FireTouchPad;
    public GameObject m_WeaponMenu;
    public WeaponImage[] weaponImage;
    public Transform ChatSpawnPos;
    public Transform ChatSpawnPosLocal;
    public Transform ChatCanvas;
    public Transform ChatLocalCanvas;
    public Scrollbar ChatSlider;
    public InputField m_ChatInput;
    public Transform OptionMenuCanvas;
    public Transform GraphicsMenuCanvas;
    public Transform RoomMenuCanvas;
    public Transform SaveMenuCanvas;
    public Transform SpawnTranformPlayerInRoom;
    public Transform PlayerWeaponPanelsCanvas;
    public Toggle ToggleDepth;
    public Toggle ToggleBloom;
    public Toggle ToggleSSAO;
    /// <summary>
    /// Hidden by SetStart when GameMode is 2.
    /// </summary>
    public Transform[] disableCanvasObj;
    public Transform ChatButtonCanvas;
    public Transform CanvasAdminConsole;
    public Transform YouDontHaveCarText;
    public Transform PlayerKickText;
    public Text SaveNameText;
    public Image m_ImageBloodEffect;

    /// <summary>
    /// Held state of the steering buttons, set by the Car button handlers and turned into x by
    /// Update while in a car.
    /// </summary>
    private bool left, right;


    /// <summary>
    /// x eases between -1 and 1 in Update; y jumps straight to -1, 0 or 1 from the forward/back
    /// buttons.
    /// </summary>
    [HideInInspector] public float x, y;
    [HideInInspector] public bool fireTankButton;
    [HideInInspector] public ControlPanel m_ControlPanel;
    [HideInInspector] public controlHub m_ControlHub;
  


    void Awake()
    {
        Instance = this;
        m_ControlPanel = GetComponent<ControlPanel>();
        m_ControlHub = GetComponent<controlHub>();
    }

    /// <summary>
    /// Static, so it outlives scene reloads and new PlayerCanvas instances; Start registers the
    /// virtual axes at most once per run through this path.
    /// </summary>
    static public bool m_AxisRegister = false;

    private void Start()
    {
        if (!m_AxisRegister)
        {
            // Axes are created only while the static axis references are still null, so an
            // existing registration is reused.
            if (TouchPad.m_HorizontalVirtualAxis == null || TouchPad.m_VerticalVirtualAxis == null)
            {
                m_TouchPad.CreateVirtualAxes();
            }

            if (Joystick.m_HorizontalVirtualAxis == null || TouchPad.m_VerticalVirtualAxis == null)
            {
                m_Joystick.CreateVirtualAxes();
            }

            m_AxisRegister = true;
        }
    }




    /// <summary>
    /// Dereferences PlayerMain.Instance and GameManager.Instance without checks, so both must exist
    /// before this is called.
    /// </summary>
    public void SetStart()
    {
        if (ObscuredPrefs.HasKey("Sensivity"))
        {
            float value = ObscuredPrefs.GetFloat("Sensivity");
            // Truncates to one decimal toward zero: 2.37 becomes 23.7, then 23, then 2.3.
            value = (int)(value * 10) / 10f;
            PlayerMain.Instance.currentSensivity = value;
            PlayerMain.Instance.s_FreeLookCamCar.m_TurnSpeed = value;
            PlayerMain.Instance.s_FreeLookCamPlayer.m_TurnSpeed = value;
        }
        else
        {
            // No saved value, so both cameras get the default turn speed of 2.
            PlayerMain.Instance.currentSensivity = 2;
            PlayerMain.Instance.s_FreeLookCamCar.m_TurnSpeed = 2f;
            PlayerMain.Instance.s_FreeLookCamPlayer.m_TurnSpeed = 2f;
        }

        // Graphics settings are touched only when a value was saved; otherwise the toggles and
        // camera effects keep their scene defaults.
        if (ObscuredPrefs.HasKey("Depth"))
        {
            bool Depth = ObscuredPrefs.GetBool("Depth");

            ToggleDepth.isOn = Depth;
            // SetDepth writes the value back to the prefs and applies it to every active camera
            // tagged MainCamera.
            SetDepth(Depth);
        }
        if (ObscuredPrefs.HasKey("SSAO"))
        {
            bool SSAO = ObscuredPrefs.GetBool("SSAO");

            ToggleSSAO.isOn = SSAO;
            SetSSAO(SSAO);
        }
        if (ObscuredPrefs.HasKey("Bloom"))
        {
            bool Bloom = ObscuredPrefs.GetBool("Bloom");

            ToggleBloom.isOn = Bloom;
            SetBloom(Bloom);

        }
        switch (GameManager.Instance.GameMode)
        {

            // Game mode 2 hides every object in disableCanvasObj; other modes leave them as they
            // are.
            case 2:
                {
                    for (int i = 0; i < disableCanvasObj.Length; i++)
                        disableCanvasObj[i].gameObject.SetActive(false);

                    break;
                }

            default:
                break;
        }

        if (GameManager.Instance.single)
            ChatButtonCanvas.gameObject.SetActive(false);
    }

    public void OpenOrCloseWeaponPanel(GameObject _object)
    {

        _object.SetActive(!_object.activeSelf);
    }

    // Update is called once per frame
    void Update()
    {

        // If any of the four menus is open, Escape closes all of them; if none is open, it opens
        // the options menu.
        if (Input.GetKeyDown(KeyCode.Escape) || CrossPlatformInputManager.GetButtonDown("Escaper"))
        {
            if (!OptionMenuCanvas.gameObject.activeSelf && (GraphicsMenuCanvas.gameObject.activeSelf || RoomMenuCanvas.gameObject.activeSelf || SaveMenuCanvas.gameObject.activeSelf) || OptionMenuCanvas.gameObject.activeSelf)
            {
                OptionMenuCanvas.gameObject.SetActive(false);
                GraphicsMenuCanvas.gameObject.SetActive(false);
                RoomMenuCanvas.gameObject.SetActive(false);
                SaveMenuCanvas.gameObject.SetActive(false);
            }
            else if (!OptionMenuCanvas.gameObject.activeSelf)
            {
                if (!GraphicsMenuCanvas.gameObject.activeSelf && !RoomMenuCanvas.gameObject.activeSelf && !SaveMenuCanvas.gameObject.activeSelf)
                {
                    OptionMenuCanvas.gameObject.SetActive(true);
                }
            }      
        }

        // The menu handling above still runs without a player; everything below needs
        // PlayerMain.Instance.
        if (PlayerMain.Instance == null)
        { return; }

        // Steering eases at 7 units per second, so at 60 fps each frame moves x by about 0.117 and
        // it reaches ±1 from 0 in about 9 frames. With both buttons held, the two equal steps
        // cancel and x stays roughly where it was.
        if (PlayerMain.Instance.m_InCar)
        {
            if (left)
                x = Mathf.MoveTowards(x, -1, Time.deltaTime * 7);
            if (right)
                x = Mathf.MoveTowards(x, 1, Time.deltaTime * 7);
            // Recentring is faster, at 9 units per second, so x falls from 1 to 0 in about 0.11
            // seconds.
            if (!left && !right)
            {
                x = Mathf.MoveTowards(x, 0, Time.deltaTime * 9);
            }
        }
       
        if (CrossPlatformInputManager.GetButtonDown("SitDown"))
        {
            PlayerMain.Instance.CarButtonSitDown();
        }
    }
    public GameObject pricel;
    public GameObject pricelAWP;

    /// <summary>
    /// Swaps the normal crosshair for the scope overlay. The player camera's field of view drops
    /// from 60 to 5.5, about 11 times narrower, and turn speed is fixed at 0.25 while zoomed.
    /// </summary>
    public void AWPZoom(bool active)
    {
        if (active)
        {
            pricel.SetActive(false);
            PlayerMain.Instance.s_FreeLookCamPlayer.m_Camera.fieldOfView = 5.5f;
            PlayerMain.Instance.s_FreeLookCamPlayer.m_TurnSpeed = 0.25f;
            pricelAWP.SetActive(true);
        }
        else
        {
            pricelAWP.SetActive(false);
            // Unzooming restores a fixed 60 rather than the field of view held before zooming, and
            // takes turn speed from currentSensivity. A sensitivity change made while zoomed
            // therefore takes effect here.
            PlayerMain.Instance.s_FreeLookCamPlayer.m_Camera.fieldOfView = 60;
            PlayerMain.Instance.s_FreeLookCamPlayer.m_TurnSpeed = PlayerMain.Instance.currentSensivity;
            pricel.SetActive(true);
        }
    }

    /// <summary>
    /// This and the handlers below each pass one UI event to PlayerMain.Instance or its
    /// s_PlayerGravyGun, so PlayerMain.Instance must exist whenever they fire.
    /// </summary>
    public void ChangeWeapon(int Number)
    {
        PlayerMain.Instance.ChangeWeapon(Number);
    }

    public void SpawnObject(string nameObject)
    {

        PlayerMain.Instance.SpawnObject(nameObject);
    }

    public void SitDownCar()
    {
        PlayerMain.Instance.CarButtonSitDown();
    }

    public void GetObject()
    {
        PlayerMain.Instance.s_PlayerGravyGun.GetObject();
    }
    public void GetButtonDownFire()
    {
        PlayerMain.Instance.s_PlayerGravyGun.GetButtonDownFire();
    }
    public void GetButtonUpFire()
    {
        PlayerMain.Instance.s_PlayerGravyGun.GetButtonUpFire();
    }

    public void KinematickObject()
    {
        PlayerMain.Instance.s_PlayerGravyGun.KinematickObject();
    }

    public void RotateObject()
    {
        PlayerMain.Instance.s_PlayerGravyGun.RotateObjectDown();
    }
    public void DeleteObject()
    {
        PlayerMain.Instance.s_PlayerGravyGun.DeleteObject();
    }
    public void StopDeleteObject()
    {
        PlayerMain.Instance.s_PlayerGravyGun.StopDeleteObject();
    }

    public void ScrollObjectMinusUp()
    {
        PlayerMain.Instance.s_PlayerGravyGun.ScrollObjectMinusUp();
    }

    public void ScrollObectMinusDown()
    {
        PlayerMain.Instance.s_PlayerGravyGun.ScrollObectMinusDown();
    }

    public void ScrollObjectPlusUp()
    {
        PlayerMain.Instance.s_PlayerGravyGun.ScrollObjectPlusUp();
    }

    public void ScrollObectPlusDown()
    {
        PlayerMain.Instance.s_PlayerGravyGun.ScrollObectPlusDown();
    }

    public void FriendlyFire(bool active)
    {
    }

    public void Immortality( bool active)
    {
    }


    //------------------------------------------
    // All Chat Function
    //------------------------------------------
    public void ChatMessage(string playerName, string textM, bool admin = false, bool proffesion = false, bool gamemoney = false, bool youtuber = false)
    {
        
        // An empty message is dropped before anything is spawned.
        if (textM == string.Empty) 
            return;
        
        CheckMessage();

        // The "ChatText" prefab is loaded from Resources and must carry a Text component. This
        // copy goes into the full chat panel.
        GameObject newMessage = Instantiate(Resources.Load<GameObject>("ChatText"), ChatSpawnPos.position, Quaternion.identity);
        newMessage.transform.SetParent(ChatSpawnPos);
        // SetParent keeps the world transform, so local position and scale are reset to place the
        // line in the panel's own space.
        newMessage.transform.localPosition = new Vector3(1, 1, 1);
        newMessage.transform.localScale = new Vector3(1, 1, 1);

        // The first true flag wins, in the order admin, youtuber, gamemoney, profession, plain.
        // With admin and gamemoney both true, the line gets a green [ADMIN] prefix. Only the admin
        // and plain forms insert " : " after the name.
        if (admin)
            newMessage.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">[ADMIN]" + playerName + "</color> : " + textM;
        else if (youtuber)
            newMessage.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">[YOUTUBER]" + playerName + "</color> " + textM;
        else if (gamemoney)
            newMessage.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.yellow) + ">[GameMoney]" + playerName + "</color> " + textM;
        else if (proffesion)
            newMessage.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.magenta) + ">[PROFESSION]" + playerName + "</color> " + textM;
        else
            newMessage.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.red) + ">" + playerName + "</color> : " + textM;

        //-------------------------------

        GameObject newMessage2 = Instantiate(Resources.Load<GameObject>("ChatText"), ChatSpawnPosLocal.position, Quaternion.identity);
        // The same text again for the local overlay, which ChatOpen shows only while the full
        // panel is closed.
        newMessage2.transform.SetParent(ChatSpawnPosLocal);
        newMessage2.transform.localPosition = new Vector3(1, 1, 1);
        newMessage2.transform.localScale = new Vector3(1, 1, 1);
        if (admin)
            newMessage2.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">[ADMIN]" + playerName + "</color> : " + textM;
        else if (youtuber)
            newMessage2.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.green) + ">[YOUTUBER]" + playerName + "</color> " + textM;
          else if (gamemoney)
            newMessage2.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.yellow) + ">[GameMoney]" + playerName + "</color> " + textM;
        else if (proffesion)
            newMessage2.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.magenta) + ">[PROFESSION]" + playerName + "</color> " + textM;
        else
            newMessage2.GetComponent<Text>().text = "<color=#" + ColorUtility.ToHtmlStringRGB(Color.red) + ">" + playerName + "</color> : " + textM;


        // The overlay copy lives 10 seconds and the panel copy 90, so the overlay shows only
        // recent lines.
        StartCoroutine(DeleteMessage(newMessage2, 10f));
        StartCoroutine(DeleteMessage(newMessage, 90f));
    }

    public void CheckMessage()
    {
    }
    /// <summary>
    /// The wait runs on this component, so if its GameObject is deactivated or destroyed first, the
    /// coroutine stops and the message stays.
    /// </summary>
    IEnumerator DeleteMessage(GameObject message, float timeDelete)
    {
        yield return new WaitForSeconds(timeDelete);
        Destroy(message);
    }

    public void ChatOpen()
    {
        // Resets the chat scrollbar to 0 on every open or close.
        ChatSlider.value = 0;
        ChatCanvas.gameObject.SetActive(!ChatCanvas.gameObject.activeSelf);

        // The overlay is visible exactly when the full panel is hidden.
        if (ChatCanvas.gameObject.activeSelf)
            ChatLocalCanvas.gameObject.SetActive(false);
        else
            ChatLocalCanvas.gameObject.SetActive(true);
    }

    public void EnterMessage(string message)
    {
        CheckMessage();
        // The input is cleared before sending, so the field is empty as soon as the message goes
        // out.
        m_ChatInput.text = string.Empty;
        // PhotonTargets.All includes the sending client, so the RPC also reaches the sender's own
        // PlayerMain, sending the local player name with the message.
        PlayerMain.Instance.photonView.RPC("MessagePlayer", PhotonTargets.All, PhotonNetwork.playerName, message);
    }
    /// <summary>
    /// Photon room callback for a joining player. It posts a system line into both chat areas with
    /// the same 10- and 90-second lifetimes as ChatMessage.
    /// </summary>
    void OnPhotonPlayerConnected(PhotonPlayer player)
    {
    
        CheckMessage();

        GameObject newMessage = Instantiate(Resources.Load<GameObject>("ChatText"), ChatSpawnPos.transform.position, Quaternion.identity);
        GameObject newMessage2 = Instantiate(Resources.Load<GameObject>("ChatText"), ChatSpawnPosLocal.transform.position, Quaternion.identity);

        newMessage.transform.SetParent(ChatSpawnPos);
        newMessage2.transform.SetParent(ChatSpawnPosLocal);

        newMessage.transform.localPosition = new Vector3(1, 1, 1);
        newMessage2.transform.localPosition = new Vector3(1, 1, 1);

        newMessage.transform.localScale = new Vector3(1, 1, 1);
        newMessage2.transform.localScale = new Vector3(1, 1, 1);

        newMessage.GetComponent<Text>().text = player.name + " Connected";
        newMessage2.GetComponent<Text>().text = player.name + " Connected";

        StartCoroutine(DeleteMessage(newMessage2, 10f));
        StartCoroutine(DeleteMessage(newMessage, 90f));
    }
    /// <summary>
    /// Same as the connect callback, but the line ends in " Disconnect".
    /// </summary>
    void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        CheckMessage();

        GameObject newMessage = Instantiate(Resources.Load<GameObject>("ChatText"), ChatSpawnPos.transform.position, Quaternion.identity);
        GameObject newMessage2 = Instantiate(Resources.Load<GameObject>("ChatText"), ChatSpawnPosLocal.transform.position, Quaternion.identity);

        newMessage.transform.SetParent(ChatSpawnPos);
        newMessage2.transform.SetParent(ChatSpawnPosLocal);

        newMessage.transform.localPosition = new Vector3(1, 1, 1);
        newMessage2.transform.localPosition = new Vector3(1, 1, 1);

        newMessage.transform.localScale = new Vector3(1, 1, 1);
        newMessage2.transform.localScale = new Vector3(1, 1, 1);

        newMessage.GetComponent<Text>().text = player.name + " Disconnect";
        newMessage2.GetComponent<Text>().text = player.name + " Disconnect";

        StartCoroutine(DeleteMessage(newMessage2, 10f));
        StartCoroutine(DeleteMessage(newMessage, 90f));
    }



    public void Refresh()
    {
        // Old rows are destroyed and the list cleared first, so repeated refreshes never duplicate
        // players.
        foreach (GameObject o in m_ListPlayerInRoom)
        {
            Destroy(o);
        }
        m_ListPlayerInRoom.Clear();

        // Admins get the "PlayerKickAdmin" row prefab and everyone else gets "PlayerKick"; both
        // must carry PlayerListFunction.
        if (!CheckSS())
        {
            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
                GameObject newPlayer = Instantiate(Resources.Load<GameObject>("PlayerKick"), transform.position, Quaternion.identity);
                newPlayer.transform.SetParent(SpawnTranformPlayerInRoom);
                // SetParent keeps world scale, so scale is reset to 1 to match the list layout.
                newPlayer.transform.localScale = new Vector3(1, 1, 1);

                PlayerListFunction PlayerInfo = newPlayer.GetComponent<PlayerListFunction>();
                // The row stores the Photon player ID and shows the name, one row per entry in
                // PhotonNetwork.playerList.
                PlayerInfo.PlayerID = PhotonNetwork.playerList[i].ID;
                PlayerInfo.pLayerName.text = PhotonNetwork.playerList[i].name;
                m_ListPlayerInRoom.Add(newPlayer);
            }
        }
        else
            for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
            {
                GameObject newPlayer = Instantiate(Resources.Load<GameObject>("PlayerKickAdmin"), transform.position, Quaternion.identity);
                newPlayer.transform.SetParent(SpawnTranformPlayerInRoom);
                newPlayer.transform.localScale = new Vector3(1, 1, 1);

                PlayerListFunction PlayerInfo = newPlayer.GetComponent<PlayerListFunction>();
                PlayerInfo.PlayerID = PhotonNetwork.playerList[i].ID;
                PlayerInfo.pLayerName.text = PhotonNetwork.playerList[i].name;

                m_ListPlayerInRoom.Add(newPlayer);
            }

    }

    public void PlayerRespawn()
    {
        PlayerMain.Instance.RespawnPlayer();
    }

    public void PlayerDisconnect()
    {
        // The held object is dropped before leaving in either mode.
        PlayerMain.Instance.s_PlayerGravyGun.DropObject(false);
        if (GameManager.Instance.single)
        {
            // Single-player reloads scene index 1 and removes the SavesAllFunctions object, if one
            // exists.
            Application.LoadLevel(1);
            if (SavesAllFunctions.Instance != null)
                Destroy(SavesAllFunctions.Instance.gameObject);
        }
        else
        {
            // In multiplayer only the Photon connection is closed here.
            PhotonNetwork.Disconnect();
        }
    }

    public void setQuality(int level)
    {
        QualitySettings.SetQualityLevel(level);
        // The chosen level is also stored under "QualitySetting".
        ObscuredPrefs.SetInt("QualitySetting", level);
    }

    public GameObject[] FindCameras()
    {
        // Only active objects tagged MainCamera are returned, so a camera activated later misses
        // the effect settings until the toggle is set again.
        GameObject[] cameras = GameObject.FindGameObjectsWithTag("MainCamera");

        return cameras;
    }

    public void SetDepth(bool active)
    {
        // The pref is written and then read back, so the toggle and every camera match the stored
        // value. Each tagged camera needs a DepthOfFieldDeprecated component.
        ObscuredPrefs.SetBool("Depth", active);
        if (ObscuredPrefs.HasKey("Depth"))
        {
            ToggleDepth.isOn = ObscuredPrefs.GetBool("Depth");

            GameObject[] cameras = FindCameras();
            for (int i = 0; i < cameras.Length; i++)
            {
                cameras[i].GetComponent<DepthOfFieldDeprecated>().enabled = ToggleDepth.isOn;
            }
        }
    }
    public void SetSSAO(bool active)
    {
        // Same flow as SetDepth; each tagged camera needs ScreenSpaceAmbientOcclusion.
        ObscuredPrefs.SetBool("SSAO", active);
        if (ObscuredPrefs.HasKey("SSAO"))
        {
            ToggleSSAO.isOn = ObscuredPrefs.GetBool("SSAO");

            GameObject[] cameras = FindCameras();
            for (int i = 0; i < cameras.Length; i++)
            {
                cameras[i].GetComponent<ScreenSpaceAmbientOcclusion>().enabled = ToggleSSAO.isOn;
            }
        }
    }
    public void SetBloom(bool active)
    {
        // Same flow as SetDepth; each tagged camera needs BloomOptimized.
        ObscuredPrefs.SetBool("Bloom", active);
        if (ObscuredPrefs.HasKey("Bloom"))
        {
            ToggleBloom.isOn = ObscuredPrefs.GetBool("Bloom");

            GameObject[] cameras = FindCameras();
            for (int i = 0; i < cameras.Length; i++)
            {
                cameras[i].GetComponent<BloomOptimized>().enabled = ToggleBloom.isOn;
            }
        }
    }


    public void ChangeSensivity(float value)
    {
        // The raw value is stored, while the runtime value is truncated to one decimal, as in
        // SetStart.
        ObscuredPrefs.SetFloat("Sensivity", value);
        value = (int)(value * 10) / 10f;
        // Only currentSensivity changes here; AWPZoom(false) and the next SetStart copy it into
        // camera turn speed.
        PlayerMain.Instance.currentSensivity = value;
    }

   
    public void BuildGun()
    {
    }
 
    public void SaveMap()
    {
        // Saving is allowed only in game modes 1 and 4.
        if (GameManager.Instance.GameMode != 1 && GameManager.Instance.GameMode != 4)
            return;

        // An empty save name is ignored, and after a save the name field is cleared.
        if (SaveNameText.text != string.Empty)
        {
            GameManager.Instance.s_SaveAndLoad.Save(SaveNameText.text);
            SaveNameText.text = string.Empty;
        }
    }

    /// <summary>
    /// Returns PlayerMain.Instance.admin; Refresh uses it to choose the row prefab.
    /// </summary>
    public bool CheckSS()
    {
        if (PlayerMain.Instance.admin == true)
        {
            return true;
        }
        return false;
    }

    public void ButtonOmniGun()
    {
    }

    #region Helicopter

    /// <summary>
    /// Releasing either forward or back sets y to 0 even while the other is still held. For
    /// example, press forward, then back (y is -1), then release forward, and y becomes 0.
    /// </summary>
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
    public void CarButtonDownForward()
    {
        y = 1;
    }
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

    #endregion



    #region Tank

    public void TankButtonFireDown()
    {
        // Stays true from press to release.
        fireTankButton = true;
    }
    public void TankButtonFireUp()
    {
        fireTankButton = false;
    }

    #endregion
}
