using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerGravyGun : Photon.MonoBehaviour
{
	private void Awake()
	{
		this.PlayerMain = base.GetComponent<PlayerMain>();
	}

	private void Start()
	{
		// PointTransform, its rigidbody and the camera exist only for the local or single-player
		// owner. Remote copies must not reach code that uses them.
		if (this.photonView.isMine || GameManager.Instance.single)
		{
			this.PointTransform = new GameObject().transform;
			this.PointTransform.name = "BuldingTranform";
			this.PointTransform.gameObject.AddComponent<Rigidbody>();
			this.PointTransformRig = this.PointTransform.gameObject.GetComponent<Rigidbody>();
			this.PointTransformRig.useGravity = false;
			// The launch charge rises from Min to Max over MaxChargeTime: (30 - 15) / 0.75 = 20
			// force units per second.
			this.ChargeSpeed = (this.MaxLaunchForce - this.MinLaunchForce) / this.MaxChargeTime;
			this.m_Camera = this.PlayerMain.s_FreeLookCamPlayer.m_Cam.GetComponent<Camera>();
		}
		// laserLine is set on every copy because remote players draw the beam too.
		this.laserLine = this.gunEnd.GetComponent<LineRenderer>();
	}

	private void Update()
	{
		// Remote copies only draw the beam from the synced point and skip input. The lerp factor
		// of Time.deltaTime·9 moves only part of the way between the last two received points.
		if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !this.photonView.isMine)
		{
			if (this.m_GetObj)
			{
				this.laserLine.SetPosition(0, this.gunEnd.position);
				this.laserLine.SetPosition(1, Vector3.Lerp(this.pointOldPos, this.pointPos, Time.deltaTime * 9f));
			}
			return;
		}
		if (Input.GetKeyDown(KeyCode.L))
		{
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		if (Input.GetKeyDown(KeyCode.J))
		{
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}

	public void UpdateGravyGun()
	{
		this.LaunchForceUpdate();
		if (Input.GetKey(KeyCode.Q))
		{
			this.DeleteObject();
		}
		if (Input.GetKeyUp(KeyCode.Q))
		{
			this.StopDeleteObject();
		}
		if (this.LeftCtrlb && this.objectGet)
		{
			this.RotateObject();
		}
		// Unless rotate mode is on, a held item yaws with mouse X. LookAngle is smoothed at
		// 10·deltaTime per frame.
		if (this.objectGet != null && this.m_GetObj && this.objectGet.tag == "Item" && !this.LeftCtrlb)
		{
			float mouseX = CrossPlatformInputManager.GetAxis("Mouse X");
			this.LookAngle += mouseX * this.PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed;
			this.PointTransform.rotation = Quaternion.Slerp(this.PointTransform.rotation, Quaternion.Euler(this.PointTransform.eulerAngles.x, this.LookAngle, this.PointTransform.eulerAngles.z), 10f * Time.deltaTime);
		}
		if (this.objectGet != null && this.m_GetObj)
		{
			this.laserLine.SetPosition(0, this.gunEnd.position);
			this.laserLine.SetPosition(1, this.PointTransform.position);
			this.distObject += Input.mouseScrollDelta.y;
			// The hold distance is kept between 1 and 100 units from the camera.
			this.distObject = Mathf.Clamp(this.distObject, 1f, 100f);
		}
		if (Input.GetKeyDown(KeyCode.F) && this.m_GetObj && this.objectGet != null)
		{
			this.DropObject(true);
			this.objectItemFunction.SetObjectKinematick(true);
		}
		if (this.ScrolPlus && this.m_GetObj && this.objectGet != null)
		{
			this.distObject += 10f * Time.deltaTime;
			this.distObject = Mathf.Clamp(this.distObject, 1f, 100f);
		}
		if (this.ScrolMinus && this.m_GetObj && this.objectGet != null)
		{
			this.distObject -= 10f * Time.deltaTime;
			this.distObject = Mathf.Clamp(this.distObject, 1f, 100f);
		}
		if (Input.GetKeyDown(KeyCode.Delete))
		{
			this.FindObject();
		}
	}

	private Transform GetPerent(Transform tr)
	{
		return (tr.parent != null) ? this.GetPerent(tr.parent) : tr;
	}

	private void RotateObject()
	{
		// Angular velocity is cleared so manual rotation is not fought by leftover spin. Rotation
		// axes are the camera's right and up, turned into PointTransform's local space.
		this.objectRig.angularVelocity = Vector3.zero;
		Vector3 pitchAxis = this.PointTransform.transform.InverseTransformDirection(this.m_Camera.transform.TransformDirection(Vector3.right)).normalized;
		this.PointTransform.transform.Rotate(pitchAxis, CrossPlatformInputManager.GetAxisRaw("Mouse Y"));
		Vector3 yawAxis = this.PointTransform.transform.InverseTransformDirection(this.m_Camera.transform.TransformDirection(Vector3.up)).normalized;
		this.PointTransform.transform.Rotate(yawAxis, -CrossPlatformInputManager.GetAxisRaw("Mouse X"));
	}

	public void LeftCtrl()
	{
		if (!GameManager.Instance.single && !this.photonView.isMine)
		{
			return;
		}
		this.LeftCtrlb = false;
		if (this.objectGet)
		{
			// LookAngle is resynced from the current rotation so the mouse-X yaw does not snap
			// back after rotate mode ends.
			this.LookAngle = this.PointTransform.transform.eulerAngles.y;
		}
		this.PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed = this.PlayerMain.currentSensivity;
		this.PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed = this.PlayerMain.currentSensivity;
	}

	private void FixedUpdate()
	{
		if (!GameManager.Instance.single && !this.photonView.isMine)
		{
			return;
		}
		if (this.objectGet != null && this.m_GetObj)
		{
			Vector3 targetPos = this.m_Camera.transform.position + this.m_Camera.transform.forward * this.distObject;
			Vector3 velocity = targetPos - this.PointTransform.position;
			Vector3 direction = velocity.normalized;
			float distance = velocity.magnitude;
			// Speed toward the target is 2d + d², so it grows quadratically with the gap: 1 unit
			// gives 3, 5 units give 35. CompareTo(0) is 0 only for a zero gap and 1 otherwise,
			// because a magnitude is never negative.
			distance = distance * 2f + Mathf.Pow(distance, 2f) * distance.CompareTo(0f);
			velocity = direction * distance;
			float currentDist = Vector3.Distance(this.m_Camera.transform.position, this.PointTransform.position);
			Vector3 camToPoint = (this.PointTransform.position - this.m_Camera.transform.position).normalized;
			float distError = this.distObject - currentDist;
			// The same 2e + e² shaping is applied to the radial error along the camera-to-point
			// line. CompareTo keeps the sign, so a negative error pulls the point inward: -2 gives
			// -4 + 4·(-1) = -8.
			distError = distError * 2f + Mathf.Pow(distError, 2f) * distError.CompareTo(0f);
			Vector3 correction = camToPoint * distError;
			velocity += correction;
			this.PointTransformRig.velocity = velocity;
		}
	}

	private IEnumerator IEGetObject(ItemFunctions itemFunctions)
	{
		yield return new WaitForSeconds(0.4f);
		// Applied only while that object is still held: one dropped or thrown meanwhile stays free.
		if (this.objectGet != null && this.objectItemFunction == itemFunctions)
		{
			itemFunctions.GetObject(base.gameObject);
			itemFunctions.SetObjectKinematick(true);
		}
	}

	public GameObject FindObject()
	{
		GameObject result = null;
		Ray ray = new Ray(this.m_Camera.transform.position, this.m_Camera.transform.forward);
		base.StartCoroutine(this.ShotEffect());
		this.laserLine.SetPosition(0, this.gunEnd.position);
		Vector3 point = this.m_Camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
		RaycastHit raycastHit;
		if (Physics.Raycast(point, this.m_Camera.transform.forward, out raycastHit, 50f))
		{
			result = raycastHit.transform.gameObject;
		}
		return result;
	}

	public void GetObject()
	{
		if (!this.m_GetObj && !this.PlayerMain.s_PlayerHealth.isDead)
		{
			Ray ray = new Ray(this.m_Camera.transform.position, this.m_Camera.transform.forward);
			base.StartCoroutine(this.ShotEffect());
			this.laserLine.SetPosition(0, this.gunEnd.position);
			Vector3 point = this.m_Camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
			RaycastHit raycastHit;
			if (Physics.Raycast(point, this.m_Camera.transform.forward, out raycastHit, 50f))
			{
				this.laserLine.SetPosition(1, raycastHit.point);
				// The Bus and FireBus names are excluded before the tag check, so they can never
				// be grabbed even when their tag matches.
				if (raycastHit.transform.name == "Bus" || raycastHit.transform.name == "FireBus")
				{
					return;
				}
				if (raycastHit.transform.tag == "Item" || raycastHit.transform.tag == "Car" || raycastHit.transform.tag == "Helicopter" || raycastHit.transform.tag == "Bike" || raycastHit.transform.tag == "Tank" || raycastHit.transform.tag == "Ship")
				{
					ItemFunctions itemFunctions = raycastHit.transform.gameObject.GetComponent<ItemFunctions>();
					if (this.GetObjectOrNo(raycastHit.transform.gameObject, itemFunctions, false))
					{
						this.PointTransform.position = raycastHit.point;
						this.PointTransform.rotation = base.transform.rotation;
						this.objectGet = raycastHit.transform.gameObject;
						this.m_GetObj = true;
						this.distObject = Vector3.Distance(this.m_Camera.transform.position, raycastHit.point);
						this.objectRig = raycastHit.transform.GetComponent<Rigidbody>();
						this.objectRig.isKinematic = true;
						// The target is parented to the kinematic PointTransform so it follows the
						// point that FixedUpdate drives by velocity.
						this.objectRig.transform.parent = this.PointTransform.transform;
						this.LookAngle = this.PointTransform.transform.eulerAngles.y;
						this.objectItemFunction = itemFunctions;
						if (raycastHit.transform.tag == "Item")
						{
							this.objectRig.freezeRotation = true;
						}
						// Remote-owned objects need an ownership request first. Locally owned or
						// offline objects are grabbed at once.
						if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !itemFunctions.photonView.isMine)
						{
							itemFunctions.photonView.RequestOwnership();
							// Ownership transfer is asynchronous. The grab is applied after 0.4 s,
							// and any pending delayed grab is restarted so only the latest target
							// is applied.
							base.StopCoroutine("IEGetObject");
							base.StartCoroutine("IEGetObject", itemFunctions);
						}
						else
						{
							itemFunctions.GetObject(base.gameObject);
							itemFunctions.SetObjectKinematick(true);
						}
					}
				}
			}
			else
			{
				this.laserLine.SetPosition(1, point + this.m_Camera.transform.forward * 30f);
			}
		}
		else if (this.m_GetObj)
		{
			this.DropObject(false);
		}
	}

	private IEnumerator ShotEffect()
	{
		this.laserLine.enabled = true;
		yield return new WaitForSeconds(0.1f);
		// The beam stays on after the 0.1 s flash only while something is held.
		if (!this.m_GetObj)
		{
			this.laserLine.enabled = false;
		}
	}

	private bool GetObjectOrNo(GameObject obj, ItemFunctions itemFunct, bool delete)
	{
		bool result = false;
		// For items, only game modes 1 and 4 can return true. Mode 1 needs the item not taken, and
		// mode 4 needs local ownership. Vehicles need no player inside; a ship (grabbed) or turret
		// (deleted) has no seat to check. Any other tag gives false.
		if (obj.tag == "Item")
		{
			switch (GameManager.Instance.GameMode)
			{
			case 1:
				if (!itemFunct.m_Take)
				{
					result = true;
				}
				break;
			case 4:
				if (itemFunct.photonView.isMine)
				{
					result = true;
				}
				break;
			}
			return result;
		}
		if (obj.tag == "Car" && !itemFunct.s_CarFunct.b_PlayerInCar)
		{
			return result = true;
		}
		if (obj.tag == "Helicopter" && !itemFunct.s_HellicopterFunct.b_PlayerInCar)
		{
			return result = true;
		}
		if (obj.tag == "Bike" && !itemFunct.s_BikeFunct.b_PlayerInCar)
		{
			return result = true;
		}
		if (obj.tag == "Tank" && !itemFunct.s_TankFunct.b_PlayerInCar)
		{
			return result = true;
		}
		if (obj.tag == "Ship" || obj.tag == "Turel")
		{
			return result = true;
		}
		return result;
	}

	public void DropObject(bool isKinematick)
	{
		if (this.m_GetObj && this.objectGet != null)
		{
			this.m_GetObj = false;
			this.objectRig.freezeRotation = false;
			this.objectRig.constraints = RigidbodyConstraints.None;
			if (!isKinematick)
			{
				this.objectItemFunction.SetObjectKinematick(false);
			}
			this.objectItemFunction.DropObject();
			this.objectRig.transform.parent = null;
			this.objectRig.isKinematic = false;
			this.objectRig.useGravity = true;
			this.objectGet = null;
			this.objectRig = null;
			this.LeftCtrlb = false;
			this.laserLine.enabled = false;
			this.PointTransform.rotation = Quaternion.identity;
			// If a charge was in progress, it is cancelled so LaunchForceUpdate cannot auto-throw a
			// dropped object.
			if (!this.Fired)
			{
				this.GetButton = false;
				this.CurrentLaunchForce = this.MinLaunchForce;
				this.Fired = true;
			}
		}
		else if (this.m_GetObj && this.objectGet == null)
		{
			if (this.objectRig != null)
			{
				this.objectRig.transform.parent = null;
				this.objectRig.isKinematic = false;
				this.objectRig.useGravity = true;
			}
			this.m_GetObj = false;
			this.objectGet = null;
			this.objectRig = null;
			this.LeftCtrlb = false;
			if (!this.Fired)
			{
				this.GetButton = false;
				this.CurrentLaunchForce = this.MinLaunchForce;
				this.Fired = true;
			}
		}
		// Camera turn speed is restored on every drop because rotate mode sets it to zero.
		this.LeftCtrl();
	}

	private void LaunchForceUpdate()
	{
		// Once the charge reaches Max, the throw fires by itself, so holding the button never
		// pushes the force past Max.
		if (this.CurrentLaunchForce >= this.MaxLaunchForce && !this.Fired)
		{
			this.CurrentLaunchForce = this.MaxLaunchForce;
			this.ForceObjcet();
		}
		else if (this.GetButton && !this.Fired)
		{
			this.CurrentLaunchForce += this.ChargeSpeed * Time.deltaTime;
		}
	}

	public void GetButtonDownFire()
	{
		if (this.m_GetObj && this.objectGet != null)
		{
			this.Fired = false;
			this.GetButton = true;
			this.CurrentLaunchForce = this.MinLaunchForce;
		}
	}

	public void GetButtonUpFire()
	{
		if (this.m_GetObj)
		{
			this.ForceObjcet();
		}
	}

	public void ForceObjcet()
	{
		if (!this.Fired)
		{
			this.GetButton = false;
			// Fired is set before the state is cleared, so both a button release and an auto-fire
			// at max charge throw only once. A delete in progress sets m_GetObj with nothing held.
			if (this.m_GetObj && this.objectGet != null)
			{
				this.objectRig.transform.parent = null;
				this.objectRig.useGravity = true;
				this.Fired = true;
				this.m_GetObj = false;
				this.objectRig.isKinematic = false;
				this.objectRig.freezeRotation = false;
				// Launch speed is 1.5 times the charged force, so it runs from 22.5 up to 45 along
				// the camera's forward direction.
				this.objectRig.velocity = this.m_Camera.transform.forward * this.CurrentLaunchForce * 1.5f;
				this.objectItemFunction.DropObject();
				this.objectItemFunction.SetObjectKinematick(false);
				this.objectGet = null;
				this.objectRig = null;
				this.LeftCtrlb = false;
				this.laserLine.enabled = false;
				this.CurrentLaunchForce = this.MinLaunchForce;
				this.PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed = this.PlayerMain.currentSensivity;
				this.AudioSource.PlayOneShot(this.GravyAudioClips[0]);
			}
		}
	}

	public void DeleteObject()
	{
		if (!this.m_GetObj && !this.PlayerMain.s_PlayerHealth.isDead)
		{
			Ray ray = new Ray(this.m_Camera.transform.position, this.m_Camera.transform.forward);
			Debug.Log("GetObject1");
			RaycastHit raycastHit;
			if (Physics.Raycast(ray, out raycastHit, 20f))
			{
				Transform root = MyExtensions.GetPerent(raycastHit.transform);
				if (root.name == "Bus" || root.name == "FireBus")
				{
					return;
				}
				if (root.transform.tag == "Item" || root.transform.tag == "Car" || root.transform.tag == "Helicopter" || root.transform.tag == "Bike" || root.transform.tag == "Tank" || root.transform.tag == "Turel")
				{
					ItemFunctions itemFunctions = root.transform.gameObject.GetComponent<ItemFunctions>();
					if (this.GetObjectOrNo(root.transform.gameObject, itemFunctions, true))
					{
						if (!GameManager.Instance.single && !itemFunctions.photonView.isMine)
						{
							itemFunctions.photonView.RequestOwnership();
						}
						GameObject delObject = root.transform.gameObject;
						this.m_delObject = true;
						// m_GetObj is set during a delete so the grab path treats the gun as busy.
						// OnPhotonSerializeView still sends false while m_delObject is set, so
						// remote players see no beam.
						this.m_GetObj = true;
						base.StartCoroutine("DeleteIE", delObject);
					}
				}
			}
		}
	}

	private IEnumerator DeleteIE(GameObject delObject)
	{
		int deleteTicks = 0;
		while (delObject != null && this.m_delObject)
		{
			yield return new WaitForSeconds(0.15f);
			if (!this.m_delObject)
			{
				yield break;
			}
			Ray rayDel = new Ray(this.m_Camera.transform.position, this.m_Camera.transform.forward);
			RaycastHit RaycastHit;
			// Both raycasts are identical, so the second one only repeats a miss.
			if (Physics.Raycast(rayDel, out RaycastHit, 20f) || Physics.Raycast(rayDel, out RaycastHit, 20f))
			{
				Transform rootTransform = MyExtensions.GetPerent(RaycastHit.transform).transform;
				if (rootTransform.gameObject == delObject && (rootTransform.tag == "Item" || rootTransform.tag == "Car" || rootTransform.tag == "Helicopter" || rootTransform.tag == "Bike" || rootTransform.tag == "Tank" || rootTransform.tag == "Turel") && !this.PlayerMain.s_PlayerHealth.isDead)
				{
					deleteTicks++;
					// The target is deleted only after three consecutive 0.15 s ticks on the same
					// root object, about 0.45 s of aiming. Looking away or hitting nothing ends
					// the attempt.
					if (deleteTicks == 3)
					{
						if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
						{
							PhotonNetwork.Destroy(rootTransform.gameObject);
						}
						else
						{
							UnityEngine.Object.Destroy(rootTransform.gameObject);
						}
						this.AudioSource.PlayOneShot(this.GravyAudioClips[2]);
						delObject = null;
						this.m_delObject = false;
						this.m_GetObj = false;
						this.objectItemFunction = null;
					}
					continue;
				}
				delObject = null;
				this.m_delObject = false;
				this.m_GetObj = false;
				this.objectItemFunction = null;
				continue;
			}
			this.m_GetObj = false;
			this.m_delObject = false;
			this.objectItemFunction = null;
			delObject = null;
		}
	}

	public void StopDeleteObject()
	{
		if (this.m_delObject)
		{
			base.StopCoroutine("DeleteIE");
			this.m_delObject = false;
			this.m_GetObj = false;
		}
	}

	public void ScrollObjectMinusUp()
	{
		this.ScrolMinus = false;
	}

	public void ScrollObectMinusDown()
	{
		this.ScrolMinus = true;
	}

	public void ScrollObjectPlusUp()
	{
		this.ScrolPlus = false;
	}

	public void ScrollObectPlusDown()
	{
		this.ScrolPlus = true;
	}

	public void RotateObjectDown()
	{
		if (!this.LeftCtrlb)
		{
			if (this.m_GetObj && this.objectGet != null)
			{
				// Camera turning is frozen so the mouse rotates the object instead.
				this.PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed = 0f;
				this.PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed = 0f;
				this.LeftCtrlb = true;
			}
		}
		else
		{
			this.LeftCtrl();
		}
	}

	public void KinematickObject()
	{
		if (this.m_GetObj && this.objectGet != null)
		{
			ItemFunctions itemFunctions = this.objectGet.GetComponent<ItemFunctions>();
			// The component is fetched before DropObject because DropObject clears objectGet.
			this.DropObject(true);
			itemFunctions.SetObjectKinematick(true);
			this.AudioSource.PlayOneShot(this.GravyAudioClips[1]);
		}
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// Nothing is read or written until the player is ready. Write and read order must match: a
		// bool, then a Vector3.
		if (!this.PlayerMain.readySerialise)
		{
			return;
		}
		if (stream.isWriting)
		{
			if (!this.m_delObject)
			{
				stream.SendNext(this.m_GetObj);
			}
			else
			{
				bool holding = false;
				stream.SendNext(holding);
			}
			Vector3 position = this.PointTransform.position;
			stream.SendNext(position);
		}
		else
		{
			this.m_GetObj = (bool)stream.ReceiveNext();
			// The previous point is kept as the start of the remote lerp.
			this.pointOldPos = this.pointPos;
			this.pointPos = (Vector3)stream.ReceiveNext();
			if (this.m_GetObj)
			{
				this.laserLine.enabled = true;
			}
			else
			{
				this.laserLine.enabled = false;
			}
		}
	}

	[HideInInspector]
	public Camera m_Camera;

	private bool m_GetObj;

	private bool LeftCtrlb;

	private GameObject objectGet;

	private Rigidbody objectRig;

	private ItemFunctions objectItemFunction;

	private float LookAngle;

	private float distObject;

	public Image CanvasDelObj;

	private PlayerMain PlayerMain;

	public AudioSource AudioSource;

	public AudioClip[] GravyAudioClips;

	public Transform PointTransform;

	private Vector3 pointPos;

	private Vector3 pointOldPos;

	private Rigidbody PointTransformRig;

	private float CurrentLaunchForce;

	private float MinLaunchForce = 15f;

	private float MaxLaunchForce = 30f;

	private float ChargeSpeed;

	private float MaxChargeTime = 0.75f;

	private bool Fired;

	private bool GetButton;

	private bool ScrolMinus;

	private bool ScrolPlus;

	[HideInInspector]
	public bool m_delObject;

	public Transform gunEnd;

	private LineRenderer laserLine;
}
