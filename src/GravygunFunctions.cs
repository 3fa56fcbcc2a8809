/*Responsible script for most gravy gun functions. Uncludes getting, spinning and dropping the object. */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

//We check if we are playing online. If so we check if we are controller of the player
public class GravygunFunctions : Photon.MonoBehaviour {

    /// <summary>
    /// Line from m_RayTransform to the hold point. Its end point is moved along local z to follow
    /// the hold distance, and deleting hides it.
    /// </summary>
    [HideInInspector]
	public LineRenderer m_gravyRay;
	/// <summary>
	/// Shown only while something is held, and turned each frame to face PointTransform.
	/// </summary>
	public GameObject m_RayTransform;
    /// <summary>
    /// Fill image for a pending delete. It grows by Time.deltaTime / 0.75 per UpdateGravyGun call,
    /// so it fills in about 0.75 s, matching the three 0.25 s checks in DeleteIE, and drops to zero
    /// when no delete is pending.
    /// </summary>
    public Image m_CanvasDelObj;
	
    private Transform m_Camera;                       //Reference to the main camera
    
    /// <summary>
    /// True while an object is held and also while a delete is pending. GetObject drops instead of
    /// grabbing whenever this is set.
    /// </summary>
    [HideInInspector]
    public bool m_Get = false;
    /// <summary>
    /// Keeps DeleteIE looping; StopDeleteObject and every exit path of DeleteIE clear it.
    /// </summary>
    private bool m_delObject = false;
    private PlayerSetup m_PlayerSetup;  //Check if player is driving
    
    /// <summary>
    /// While true, RotateObject turns the anchor with the mouse, and the yaw steering in
    /// UpdateGravyGun is skipped.
    /// </summary>
    private bool m_LeftCtrl = false;                  //Variable for rotate button
    public Rigidbody m_objectRig;                     //Our rigidbody we gonna grab
    /// <summary>
    /// The grabbed GameObject. UpdateGravyGun treats it turning null while m_Get is set as a signal
    /// to clear the grab state.
    /// </summary>
    public GameObject m_objecGet;
    private float m_LookAngle;                        //We renew looking angle when pressing leftctrl and mouse x/y
    /// <summary>
    /// Target distance from the camera that FixedUpdate holds the anchor at, kept between 3 and 100
    /// by every place that changes it.
    /// </summary>
    public float m_distObject;                        //Distance from object to camera, we sum it with PointDistance
	public float m_maxDistObject;
    private ItemsFunctions m_objectItemFunction;
    
    //Launch object when button left
    public Slider m_ForgeSlider;                      //UI slider to show current launch force
    /// <summary>
    /// Grows at m_ChargeSpeed while the fire button is held. ForceObjcet scales the throw by it.
    /// </summary>
    private float m_CurrentLaunchForce;               //Our forge that changes all the time while holding
    private float m_ChargeSpeed;                      //Speed of changing currentForce
    private float m_MinLaunchForce = 15f;             //Minimum of Object Force
    private float m_MaxLaunchForce = 30f;             //Max of Object Force
    private float m_MaxChargeTime = 0.75f;            //Max time of charge
    /// <summary>
    /// True when no charge is in progress. GetButtonDownFire clears it; a throw or a drop sets it
    /// again.
    /// </summary>
    private bool m_Fired;                             //Was Force applied to object

    //ObjSounds
    private AudioSource audioSource3D;
    public AudioClip deleteSound;
    public AudioClip forceObjectSound;

    //Boolean for LeftCtrl button
    private bool GetButton;
    
    //For resize button
    private bool m_Size = true;

    //We need to stop object on console commands
    private int ItemMask;                            //To detect only item layer for ConsoleCommand.cs
    private int VechilesMask;

	//Scroll Delay
	private bool m_ScrolPlus;
    private bool m_ScrolMinus;

    /// <summary>
    /// Limits GetObject's raycast to the Item and Vechiles layers.
    /// </summary>
    private int ItemAndVechilesMask;

    //Point object position without scrolling
    public Transform PointTransform;
    private Rigidbody PointTransformRig;
    private Transform parent;

    /// <summary>
    /// Only the owner, or offline play, runs AwakePL, so remote copies never build the ray, the
    /// camera reference or the anchor. The masks are set on every copy.
    /// </summary>
    private void Start() {
        m_PlayerSetup = GetComponent<PlayerSetup>();

		if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode) {
			if (photonView.isMine) {
				AwakePL ();
			}
		} else {
			AwakePL ();
		}

        ItemAndVechilesMask = LayerMask.GetMask("Item","Vechiles");             //Mask for create raycast for client
		ItemMask = LayerMask.GetMask("Item");
		VechilesMask = LayerMask.GetMask ("Vechiles");
    }

	/// <summary>
	/// Sets up the local player's state that UpdateGravyGun, FixedUpdate and GetObject rely on.
	/// </summary>
	private void AwakePL() {
		m_gravyRay = m_RayTransform.GetComponent<LineRenderer>();       //Raycast to faster hold object at point
		m_gravyRay.enabled = true;
        audioSource3D = GetComponent<AudioSource>();

        m_Camera = m_PlayerSetup.s_FreeLookCamPlayer.m_Cam;

        // Worked example: (30 - 15) / 0.75 = 20 force per second, so a full charge from 15 to 30
        // takes 0.75 s.
        m_ChargeSpeed = (m_MaxLaunchForce - m_MinLaunchForce) / m_MaxChargeTime;
        m_ForgeSlider.minValue = m_MinLaunchForce;
        m_ForgeSlider.maxValue = m_MaxLaunchForce;

        // A new empty GameObject at the world origin becomes the anchor. Its Rigidbody has gravity
        // off, so only the velocity set in FixedUpdate moves it.
        PointTransform = new GameObject().transform;
        PointTransform.name = "BuldingTranform";
        PointTransform.gameObject.AddComponent<Rigidbody>();
        PointTransformRig = PointTransform.gameObject.GetComponent<Rigidbody>();
        PointTransformRig.useGravity = false;
    }

    /// <summary>
    /// Only cursor handling happens here: L locks and hides the cursor, J frees and shows it.
    /// Everything else runs in UpdateGravyGun.
    /// </summary>
    private void Update() {
		if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode) {
			if (!photonView.isMine) {  // if we're online, and this is not our local player,    
				return;
			}
		}			

        if (Input.GetKeyDown(KeyCode.L)) {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        if (Input.GetKeyDown(KeyCode.J)) {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
    }

    /// <summary>
    /// Not a Unity message, so it only runs when something calls it. Ray visibility is applied on
    /// every copy before the ownership check, so remote players still show or hide their ray.
    /// </summary>
    public void UpdateGravyGun() {
        if (m_Get)
        {
            m_RayTransform.SetActive(true);
        }
        else
        {
            m_RayTransform.SetActive(false);
        }

		if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode) {
			if (!photonView.isMine) {  
				return;
			}
		}			

        // Runs before the grab logic, so a full charge can throw the object in this frame.
        LaunchForceUpdate();

		//Spin Object
        if (Input.GetKeyDown(KeyCode.LeftControl) && m_Get && m_objecGet != null) {
			m_PlayerSetup.s_FreeLookCamPlayer.m_TurnSpeed = 0f;
			if (m_objecGet)
			{
				ItemsFunctions itemFunction = m_objecGet.GetComponent<ItemsFunctions>();
				itemFunction.SetObjectKinematick(true);
			}
			m_LeftCtrl = true;
        }

        if (m_LeftCtrl && m_objecGet) {
            RotateObject();
        }

        // The held object was destroyed elsewhere. DropObject(false) takes its null branch to
        // clear the leftover state.
        if (m_Get && m_objecGet == null)
        {
            DropObject(false);
        }

        //Resize object 
        if (Input.GetKeyDown(KeyCode.Equals))
        {
            m_Size = true;
        }
        if (Input.GetKeyDown(KeyCode.Minus))
        {
            m_Size = false;
        }

        //Resize object depth
        if (Input.GetKey(KeyCode.Z) && m_Get && m_objecGet != null && m_Size && m_objecGet.tag == "Item")
        {
            // Vector3.forward / 0.5f grows scale by 2 units per second, which is about 0.033 per
            // frame at 60 fps. The bound is checked before the step, so the last step can carry z
            // up to one frame's increment past MaxScale.z. Only objects tagged Item are resized.
            if (m_objecGet.gameObject.transform.localScale.z < m_objectItemFunction.MaxScale.z)
            {
                m_objecGet.transform.localScale += Vector3.forward / 0.5f * Time.deltaTime;
            }
        }
        if (Input.GetKey(KeyCode.Z) && m_Get && m_objecGet != null && !m_Size && m_objecGet.tag == "Item")  //Scale Negative
        {
            // Shrinks at the same 2 units per second when m_Size is false (Minus key), down to
            // MinScale.z.
            if (m_objecGet.gameObject.transform.localScale.z > m_objectItemFunction.MinScale.z)            
            {
                m_objecGet.transform.localScale -= Vector3.forward / 0.5f * Time.deltaTime;
            }
        }

        //Width
        if (Input.GetKey(KeyCode.X) && m_Get && m_objecGet != null && m_Size && m_objecGet.tag == "Item")
        {
            // Width follows the same rule along x, with the X key.
            if (m_objecGet.gameObject.transform.localScale.x < m_objectItemFunction.MaxScale.x)
            {
                m_objecGet.transform.localScale += Vector3.right / 0.5f * Time.deltaTime;
            }
        }
        if (Input.GetKey(KeyCode.X) && m_Get && m_objecGet != null && !m_Size && m_objecGet.tag == "Item")  //Scale Negative
        {
            if (m_objecGet.gameObject.transform.localScale.x > m_objectItemFunction.MinScale.x)
            {
                m_objecGet.transform.localScale -= Vector3.right / 0.5f * Time.deltaTime;
            }
        }

        //Height
        if (Input.GetKey(KeyCode.Y) && m_Get && m_objecGet != null && m_Size && m_objecGet.tag == "Item")
        {
            // Height follows the same rule along y, with the Y key.
            if (m_objecGet.gameObject.transform.localScale.y < m_objectItemFunction.MaxScale.y)
            {
                m_objecGet.transform.localScale += Vector3.up / 0.5f * Time.deltaTime;
            }
        }
        if (Input.GetKey(KeyCode.Y) && m_Get && m_objecGet != null && !m_Size && m_objecGet.tag == "Item")  //Scale Negative
        {
            if (m_objecGet.gameObject.transform.localScale.y > m_objectItemFunction.MinScale.y)
            {
                m_objecGet.transform.localScale -= Vector3.up / 0.5f * Time.deltaTime;
            }
        }
        
        // The ray stays hidden during a delete, and the image fills toward 1.
        if (m_delObject) {
            m_CanvasDelObj.fillAmount += Time.deltaTime / 0.75f;
            m_gravyRay.enabled = false;
        } else {
            m_CanvasDelObj.fillAmount = 0f;
        }
        
        //Make object kinematik
        if (Input.GetKeyDown(KeyCode.F) && m_Get && m_objecGet != null) {
            // F flips the item's kinematic flag and then releases it. DropObject(true) skips the
            // call that would reset the flag.
            ItemsFunctions itemFunctions = m_objecGet.GetComponent<ItemsFunctions>();
            itemFunctions.SetObjectKinematick(!itemFunctions.m_ObjectIsKinematic);
			DropObject (true);
        }
        
        //Wheel point object to right
        if (m_objecGet != null && m_Get && m_objecGet.tag == "Item" && !m_LeftCtrl) {
            // Horizontal mouse movement adds twice the axis value to m_LookAngle. The Slerp below
            // moves 10 * deltaTime of the way, which is about a sixth per frame at 60 fps, so the
            // yaw eases toward the target.
            float mouseX = CrossPlatformInputManager.GetAxis("Mouse X");
            m_LookAngle += mouseX * 2f;
			PointTransform.transform.rotation = 
				Quaternion.Slerp (PointTransform.transform.rotation, 
					Quaternion.Euler (new Vector3(PointTransform.transform.eulerAngles.x, m_LookAngle, PointTransform.transform.eulerAngles.z)), 
					10f*Time.deltaTime); //Rotate smoothly
        }

        //Update position of object
        if (m_objecGet != null && m_Get) {
            // Each scroll notch moves the target distance by one unit. The clamp keeps it between
            // 3 and 100.
            m_distObject += Input.mouseScrollDelta.y;
            m_distObject = Mathf.Clamp (m_distObject, 3f, 100f);

            // The ray's far end sits 3.11 units short of the hold distance along its local z.
            m_gravyRay.SetPosition(1, new Vector3(0f, 0f, m_distObject - 3.11f));
            // Aims the ray at the anchor's actual position rather than at the target point, so it
            // tracks the object as it lags behind.
            m_RayTransform.transform.rotation = Quaternion.LookRotation(PointTransform.transform.position - m_RayTransform.transform.position);
        }

        //UpdateScrollObjectPlusDown
        if (m_ScrolPlus && m_Get && m_objecGet != null) {
			// On-screen plus button: the distance grows 10 units per second, so 0.5 s of holding
			// adds 5 units.
			m_distObject += 10f * Time.deltaTime;
			m_distObject = Mathf.Clamp (m_distObject, 3f, 100f);

			m_gravyRay.SetPosition(1, new Vector3(0f, 0f, m_distObject - 3.11f));
            m_RayTransform.transform.rotation = Quaternion.LookRotation(PointTransform.transform.position - m_RayTransform.transform.position);
        }
        //UpdateScrollObjectMinusDown
        if (m_ScrolMinus && m_Get && m_objecGet != null) {
			// On-screen minus button, with the same rate and clamp.
			m_distObject -= 10f * Time.deltaTime;
			m_distObject = Mathf.Clamp (m_distObject, 3f, 100f);

			m_gravyRay.SetPosition(1, new Vector3(0f, 0f, m_distObject - 3.11f));
            m_RayTransform.transform.rotation = Quaternion.LookRotation(PointTransform.transform.position - m_RayTransform.transform.position);
        }
    }

	//Functions for GravyGunButtons.cs
    public void RotateObjectDown() {
        // Works as a toggle for a button. The first press enters rotate mode while something is
        // held, and the next press leaves it through LeftCtrl.
        if (!m_LeftCtrl)
        {
            if (m_Get && m_objecGet != null)
            {
                m_PlayerSetup.s_FreeLookCamPlayer.m_TurnSpeed = 0f;
                m_LeftCtrl = true;
            }
        }
        else LeftCtrl();
    }
    /// <summary>
    /// Leaves rotate mode and sets m_LookAngle to the anchor's current yaw, so the yaw Slerp keeps
    /// the orientation RotateObject produced. Camera turn speed goes back to 2.
    /// </summary>
    public void LeftCtrl()
    {
        m_LeftCtrl = false;
        if (m_objecGet) m_LookAngle = PointTransform.transform.eulerAngles.y;
        m_PlayerSetup.s_FreeLookCamPlayer.m_TurnSpeed = 2f;
    }

    /// <summary>
    /// These four methods only set or clear the scroll flags. UpdateGravyGun applies the movement.
    /// </summary>
    public void ScrollObjectMinusUp() {
		m_ScrolMinus = false;
	}

    public void ScrollObectMinusDown() {
        m_ScrolMinus = true;
    }

    public void ScrollObjectPlusUp() {
		m_ScrolPlus = false;
	}

    public void ScrollObectPlusDown() {
        m_ScrolPlus = true;
    }

    /// <summary>
    /// Freezes the held item in place by making it kinematic and then releasing it without undoing
    /// that.
    /// </summary>
    public void KinematickObject() {
        if (m_Get && m_objecGet != null) {
			ItemsFunctions itemFunctions = m_objecGet.GetComponent<ItemsFunctions>();
			itemFunctions.SetObjectKinematick (true);
            DropObject (true);
        }
    }

	//Additional scripts
    public void StopDeleteObject()
    {
        // Cancels a pending delete. Stopping by name works because DeleteObject started DeleteIE
        // by name. m_Get is cleared so GetObject can grab again.
        if (m_delObject)
        {
            StopCoroutine("DeleteIE");
            m_delObject = false;
            m_Get = false;
        }
    }
    public void DeleteObject() {
        // Only when nothing is held and the player is alive. The 20-unit ray has no layer mask, so
        // the first hit of any layer decides.
        if (!m_Get && !m_PlayerSetup.s_PlayerHealth.m_Dead) {
            Ray rayDel = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
            RaycastHit hitDel;

            if (Physics.Raycast(rayDel, out hitDel, 20) || Physics.Raycast(rayDel, out hitDel, 20))
            {
                if (hitDel.transform.tag == "Item" || hitDel.transform.tag == "Car" || hitDel.transform.tag == "Helicopter" || hitDel.transform.tag == "Bike" || hitDel.transform.tag == "Tank")
                {
                    ItemsFunctions itemFunction = hitDel.transform.gameObject.GetComponent<ItemsFunctions>();
                    // Objects already taken, or with a player inside, cannot be deleted.
                    if (!itemFunction.m_Take && !itemFunction.m_PlayerInCar)
                    {
                        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode) {
                            // Online, ownership is requested so that this client can later destroy
                            // the object over the network.
                            if (!itemFunction.photonView.isMine) itemFunction.photonView.RequestOwnership();
                        }

                        GameObject delObject = hitDel.transform.gameObject;

                        m_delObject = true;
                        m_Get = true;
                        m_CanvasDelObj.fillAmount = 0f;
                        // m_Get is set along with m_delObject, so grabbing is blocked until the
                        // delete ends.
                        StartCoroutine("DeleteIE", delObject);
                    }
                }
            }
        }
    }

    //For DelObject()
    private IEnumerator DeleteIE(GameObject delObject) {
        // Counts 0.25 s checks where the camera still hits the same tagged object with the player
        // alive. The third check, about 0.75 s in, destroys it. Any miss, change of target or
        // death ends the attempt and clears m_Get.
        int i = 0;
        // The loop ends when delObject is nulled by any outcome, or when StopDeleteObject clears
        // m_delObject.
        while (delObject != null&&m_delObject) {
            yield return new WaitForSeconds (0.25f);
            if (m_delObject)
            {
                Ray rayDel = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
                RaycastHit hitDel;

                if (Physics.Raycast(rayDel, out hitDel, 20) || Physics.Raycast(rayDel, out hitDel, 20))
                {
                    if (hitDel.transform.gameObject == delObject)
                    {
                        if (hitDel.transform.tag == "Item" || hitDel.transform.tag == "Car" || hitDel.transform.tag == "Helicopter" || hitDel.transform.tag == "Bike" || hitDel.transform.tag == "Tank")
                        {
                            if (!m_PlayerSetup.s_PlayerHealth.m_Dead)
                            {
                                i++;
                                if (i == 3)
                                {
                                    if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode) {
                                        // Online objects are destroyed through PhotonNetwork, so
                                        // the removal reaches other clients.
                                        PhotonNetwork.Destroy(hitDel.transform.gameObject);
                                    }
                                    else Destroy(hitDel.transform.gameObject);

                                    audioSource3D.PlayOneShot(deleteSound);
                                    delObject = null;
                                    m_delObject = false;
                                    m_Get = false;
                                    m_objectItemFunction = null;
                                }
                            }
                            else
                            {
                                delObject = null;
                                m_delObject = false;
                                m_Get = false;
                                m_objectItemFunction = null;
                            }
                        }
                        else
                        {
                            delObject = null;
                            m_delObject = false;
                            m_Get = false;
                            m_objectItemFunction = null;
                        }
                    }
                    else
                    {
                        delObject = null;
                        m_delObject = false;
                        m_Get = false;
                        m_objectItemFunction = null;
                    }
                } 
                else
                {
                    m_Get = false;
                    m_delObject = false;
                    delObject = null;
                    m_objectItemFunction = null;
                }
            }
        }
    }

    /// <summary>
    /// Converts the camera's right and up axes into the anchor's local space, so mouse Y pitches
    /// and mouse X yaws relative to the view, whatever the anchor's orientation. Angular velocity
    /// is zeroed first.
    /// </summary>
    private void RotateObject() {
		m_objectRig.angularVelocity = Vector3.zero;

		Vector3 axisX = PointTransform.transform.InverseTransformDirection(m_Camera.transform.TransformDirection(Vector3.right)).normalized; 
		PointTransform.transform.Rotate(axisX, CrossPlatformInputManager.GetAxisRaw("Mouse Y"));

		Vector3 axisY = PointTransform.transform.InverseTransformDirection(m_Camera.transform.TransformDirection(Vector3.up)).normalized; 
		PointTransform.transform.Rotate(axisY, -CrossPlatformInputManager.GetAxisRaw("Mouse X"));
    }

    /// <summary>
    /// Physics step for the anchor, local owner only. It sets a velocity toward the point
    /// m_distObject ahead of the camera.
    /// </summary>
    private void FixedUpdate() {
        if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode) {
            if (!photonView.isMine) {
                return;
            }
        }			

        if (m_objecGet != null && m_Get) {
			//Get direction to point transform
			Vector3 targetPos = m_Camera.transform.position + m_Camera.transform.forward * m_distObject;
			Vector3 direction = targetPos - PointTransform.position;

			Vector3 directionNormalized = direction.normalized;
			float magnitude = direction.magnitude;
			// Shapes the gap d as 2d + d². A 0.5 unit gap gives 1.25 units/s and a 2 unit gap
			// gives 8, so large gaps close much faster. CompareTo(0) gives the sign: 1 for any
			// positive gap, 0 when there is none.
			magnitude = (magnitude*2) + (Mathf.Pow(magnitude, 2)*magnitude.CompareTo(0));
			direction = directionNormalized*magnitude;

			float currentDist = Vector3.Distance (m_Camera.transform.position, PointTransform.position);
			Vector3 camToPoint = (PointTransform.position - m_Camera.transform.position).normalized;
			// Radial correction with the same shaping, keeping the anchor at m_distObject from the
			// camera. Because of the sign factor, a negative error such as -1 gives -2 - 1 = -3
			// and pulls inward.
			float distError = (m_distObject - currentDist);
			distError = (distError*2) + (Mathf.Pow(distError, 2)*distError.CompareTo(0));
			Vector3 correction = camToPoint*distError;

			direction = direction + correction;

			// The velocity is set rather than added, so each step replaces the last one's motion.
			PointTransformRig.velocity = direction;
        }
    }

    /// <summary>
    /// Toggle: grabs what the camera points at within 30 units when nothing is held, and otherwise
    /// drops it.
    /// </summary>
    public void GetObject() {
        if (!m_Get && !m_PlayerSetup.s_PlayerHealth.m_Dead) {
			Ray muzzleRay = new Ray (m_Camera.transform.position, m_Camera.transform.forward);
            RaycastHit hitGet;                             //Raycast to get object/Objects which can be gragget

			if (Physics.Raycast (muzzleRay, out hitGet, 30, ItemAndVechilesMask)) {
                if (hitGet.transform.tag == "Item" || hitGet.transform.tag == "Car" || hitGet.transform.tag == "Helicopter" || hitGet.transform.tag == "Bike" || hitGet.transform.tag == "Tank") {
                    ItemsFunctions itemFunction = hitGet.transform.gameObject.GetComponent<ItemsFunctions>();

                    // Skips objects already taken, occupied or dead.
                    if (!itemFunction.m_Take && !itemFunction.m_PlayerInCar && !itemFunction.m_Dead) {
                        // The anchor starts at the hit point and takes the player's rotation, so
                        // the object keeps its offset from the grab point after parenting.
                        PointTransform.transform.position = hitGet.point;
                        PointTransform.transform.rotation = transform.rotation;
						
                        m_objecGet = hitGet.transform.gameObject;
                        m_Get = true;
						m_gravyRay.enabled = true;
						// FixedUpdate holds this initial camera-to-hit distance until scrolling
						// changes it.
						m_distObject = Vector3.Distance (m_Camera.transform.position, hitGet.point);
                        m_objectRig = hitGet.transform.GetComponent<Rigidbody>();
                        // Kinematic and parented to the anchor, the object moves only with the
                        // anchor.
                        m_objectRig.isKinematic = true;
                        m_objectRig.transform.parent = PointTransform.transform;

                        m_LookAngle = PointTransform.transform.eulerAngles.y;
                        m_objectItemFunction = itemFunction;

                        // Only Items get frozen rotation. Vehicles keep theirs free.
                        if (hitGet.transform.tag == "Item")
                        {
                            m_objectRig.freezeRotation = true;
                        }

						// Online, for an object owned by someone else, ownership is requested and
						// the item's own grab setup waits in IEGetObject. Any earlier pending wait
						// is cancelled first.
						if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !itemFunction.photonView.isMine) {
							itemFunction.photonView.RequestOwnership();
							StopCoroutine ("IEGetObject");
							StartCoroutine ("IEGetObject", itemFunction);
						} else {
							itemFunction.GetObject(gameObject);
							itemFunction.SetObjectKinematick(true);
							m_RayTransform.SetActive(true);
						}
                    }
                }
            }
        } else if (m_Get) {
            DropObject(false);
        }
    }

	/// <summary>
	/// Waits 0.125 s before the item-side grab calls, per the comment below.
	/// </summary>
	private IEnumerator IEGetObject(ItemsFunctions itemFunctions) {
		//Sync item position
		yield return new WaitForSeconds(0.125f);

		itemFunctions.GetObject(gameObject);
        itemFunctions.SetObjectKinematick(true);
		m_RayTransform.SetActive(true);
	}

    /// <summary>
    /// isKinematick true leaves the item's kinematic setting as it is. The second branch cleans up
    /// after a held object that was destroyed.
    /// </summary>
    public void DropObject(bool isKinematick) {
        if (m_Get && m_objecGet != null)
        {
            Debug.Log("DROPObject");
            m_Get = false;
            m_objectRig.freezeRotation = false;
            m_objectRig.constraints = RigidbodyConstraints.None;
            // The item's own kinematic flag is reset only on a plain drop.
            if(!isKinematick)m_objectItemFunction.SetObjectKinematick(false);
            m_objectItemFunction.DropObject();
            
            m_objectRig.transform.parent = null;
            m_objectRig.isKinematic = false;
            m_objectRig.useGravity = true;
            m_objecGet = null;
            m_objectRig = null;
            m_gravyRay.enabled = false;
            m_RayTransform.SetActive(false);
            m_LeftCtrl = false;
            PointTransform.transform.rotation = Quaternion.identity;

            // A charge in progress is cancelled, so LaunchForceUpdate cannot throw after the drop.
            if (!m_Fired) {
                GetButton = false;
                m_CurrentLaunchForce = m_MinLaunchForce;
                m_Fired = true;
            }
        }
        else if (m_Get && m_objecGet == null)
        {
            // The Rigidbody reference can still exist when the GameObject field is null, so it is
            // restored if present.
            if (m_objectRig != null)
            {
                m_objectRig.transform.parent = null;
                m_objectRig.isKinematic = false;
                m_objectRig.useGravity = true;
            }
            m_Get = false;
            m_objecGet = null;
            m_objectRig = null;
            m_gravyRay.enabled = false;
            m_RayTransform.SetActive(false);
            m_LeftCtrl = false;

            if (!m_Fired)
            {
                GetButton = false;
                m_CurrentLaunchForce = m_MinLaunchForce;
                m_Fired = true;
            }
        }

		// Runs on every call, even when nothing was held, so rotate mode always ends and camera
		// turn speed goes back to 2.
		LeftCtrl ();
    }

    /// <summary>
    /// The slider is reset to the minimum every frame and raised only while charging. For example,
    /// holding for 0.5 s adds 20 * 0.5 = 10, giving 25. At 0.75 s it reaches 30, and the object is
    /// thrown automatically.
    /// </summary>
    private void LaunchForceUpdate() {
        m_ForgeSlider.value = m_MinLaunchForce;
        if (m_CurrentLaunchForce >= m_MaxLaunchForce && !m_Fired)
        {
            m_CurrentLaunchForce = m_MaxLaunchForce;
            ForceObjcet();
        }
        else if (GetButton && !m_Fired)
        {
            m_CurrentLaunchForce += m_ChargeSpeed * Time.deltaTime;
            m_ForgeSlider.value = m_CurrentLaunchForce;
        }
    }

    /// <summary>
    /// Starts a charge only while something is held.
    /// </summary>
    public void GetButtonDownFire()
    {
       if (m_Get)
       {
           m_Fired = false;
           GetButton = true;
           m_CurrentLaunchForce = m_MinLaunchForce;
       }
    }
    /// <summary>
    /// Releasing the button throws with the force charged so far.
    /// </summary>
    public void GetButtonUpFire()
    {
        if (m_Get)
        {
            ForceObjcet();
        }
    }

    /// <summary>
    /// Throws only during an active charge (m_Fired false). The charge ends even if nothing is
    /// held.
    /// </summary>
    public void ForceObjcet()
    {
        if (!m_Fired)
        {
            GetButton = false;

            if (m_Get)
            {
                m_objectRig.transform.parent = null;
                m_objectRig.useGravity = true;
                m_Fired = true;
                m_Get = false;
                m_objectRig.isKinematic = false;
                m_objectRig.freezeRotation = false;
				// The throw speed is 1.5 times the charge along the camera's forward direction, so
				// from 22.5 at minimum to 45 at full charge.
				m_objectRig.velocity = m_Camera.transform.forward * m_CurrentLaunchForce*1.5f; //Launch

				m_objectItemFunction.DropObject();
				m_objectItemFunction.SetObjectKinematick(false);
				m_objecGet = null;
                m_objectRig = null;
                m_RayTransform.SetActive(false);
                m_LeftCtrl = false;
                m_CurrentLaunchForce = m_MinLaunchForce;
                m_PlayerSetup.s_FreeLookCamPlayer.m_TurnSpeed = 2f;
                audioSource3D.PlayOneShot(forceObjectSound);
            }
        }
    }

    /// <summary>
    /// Sends DropObjectWhenDisconect to all clients through the last grabbed item's photonView.
    /// </summary>
    public void DropObjectWhenDisconect() {
		m_objectItemFunction.photonView.RPC("DropObjectWhenDisconect", PhotonTargets.All);
	}
}
