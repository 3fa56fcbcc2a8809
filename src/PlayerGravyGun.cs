/*
 * Implements a gravity gun that grabs, holds, rotates, throws, freezes and deletes physics objects
 * aimed at from the screen centre, and syncs its beam over Photon. A grab parents the target to a
 * gravity-free helper body and makes the target kinematic. FixedUpdate steers the helper's
 * velocity toward a point distObject units in front of the camera, and the held object trails that
 * point. The input handlers, the charge logic, the delete coroutine and serialization share the
 * flags m_GetObj, Fired, GetButton, LeftCtrlb and m_delObject. Remote copies use only the received
 * holding flag and point position, to draw the laser.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerGravyGun : Photon.MonoBehaviour
{
	private void Awake()
	{
		// Cached in Awake so that Start and the handlers can reach the camera, health and
		// sensitivity through it.
		PlayerMain = GetComponent<PlayerMain>();
	}

	private void Start()
	{
		if (photonView.isMine || GameManager.Instance.single)
		{
			// The helper point and its Rigidbody are created only on the owning or single-player
			// instance; the owner-only guards in Update and FixedUpdate keep remote copies away
			// from it.
			PointTransform = new GameObject().transform;
			PointTransform.name = "BuldingTranform";
			PointTransform.gameObject.AddComponent<Rigidbody>();
			PointTransformRig = PointTransform.gameObject.GetComponent<Rigidbody>();
			// Without gravity the helper moves only by the velocity FixedUpdate assigns, so the
			// held object does not fall.
			PointTransformRig.useGravity = false;
			// With the defaults, (30 - 15) / 0.75 = 20 force units per second, so a held charge
			// climbs from minimum to maximum in 0.75 s.
			ChargeSpeed = (MaxLaunchForce - MinLaunchForce) / MaxChargeTime;
			m_Camera = PlayerMain.s_FreeLookCamPlayer.m_Cam.GetComponent<Camera>();
		}
		// Fetched on every instance, remote ones included, because remote copies draw the beam
		// too.
		laserLine = gunEnd.GetComponent<LineRenderer>();
	}

	private void Update()
	{
		// Remote copies in an online room only draw the beam from the gun end toward a point
		// between the last two received positions, and they skip the cursor keys.
		if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !photonView.isMine)
		{
			if (m_GetObj)
			{
				laserLine.SetPosition(0, gunEnd.position);
				laserLine.SetPosition(1, Vector3.Lerp(pointOldPos, pointPos, Time.deltaTime * 9f));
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
		// The charge runs first, so an auto-throw at maximum force happens before this frame's
		// other handlers look at the held object.
		LaunchForceUpdate();
		// DeleteObject is called every frame while Q is held, but it starts work only when nothing
		// is held, and starting a delete sets m_GetObj. One hold therefore starts one delete
		// coroutine, and releasing Q cancels it.
		if (Input.GetKey(KeyCode.Q))
		{
			DeleteObject();
		}
		if (Input.GetKeyUp(KeyCode.Q))
		{
			StopDeleteObject();
		}
		if (LeftCtrlb && objectGet)
		{
			RotateObject();
		}
		// Outside rotate mode, an item's yaw follows horizontal mouse movement, eased toward
		// LookAngle at 10 × deltaTime per frame; pitch and roll are kept.
		if (objectGet != null && m_GetObj && objectGet.tag == "Item" && !LeftCtrlb)
		{
			float mouseX = CrossPlatformInputManager.GetAxis("Mouse X");
			LookAngle += mouseX * PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed;
			PointTransform.rotation = Quaternion.Slerp(PointTransform.rotation, Quaternion.Euler(PointTransform.eulerAngles.x, LookAngle, PointTransform.eulerAngles.z), 10f * Time.deltaTime);
		}
		if (objectGet != null && m_GetObj)
		{
			laserLine.SetPosition(0, gunEnd.position);
			laserLine.SetPosition(1, PointTransform.position);
			// The scroll wheel moves the hold point nearer or farther, always clamped to 1 to 100
			// units.
			distObject += Input.mouseScrollDelta.y;
			distObject = Mathf.Clamp(distObject, 1f, 100f);
		}
		if (Input.GetKeyDown(KeyCode.F) && m_GetObj && objectGet != null)
		{
			// F releases the object but leaves it kinematic, so it stays where it was let go.
			DropObject(true);
			objectItemFunction.SetObjectKinematick(true);
		}
		if (ScrolPlus && m_GetObj && objectGet != null)
		{
			// Held scroll buttons change the distance by 10 units per second, clamped to the same
			// range.
			distObject += 10f * Time.deltaTime;
			distObject = Mathf.Clamp(distObject, 1f, 100f);
		}
		if (ScrolMinus && m_GetObj && objectGet != null)
		{
			distObject -= 10f * Time.deltaTime;
			distObject = Mathf.Clamp(distObject, 1f, 100f);
		}
		if (Input.GetKeyDown(KeyCode.Delete))
		{
			// The returned object is not used here; the call still flashes the beam.
			FindObject();
		}
	}

	private Transform GetPerent(Transform tr)
	{
		// Walks up the parents recursively and returns the topmost ancestor, or tr itself when it
		// has no parent.
		return (tr.parent != null) ? GetPerent(tr.parent) : tr;
	}

	private void RotateObject()
	{
		objectRig.angularVelocity = Vector3.zero;
		// Transform.Rotate with an axis turns in local space by default, so the camera's right and
		// up axes are first converted into the helper's local space. Mouse Y then pitches and
		// mouse X yaws the object as seen from the camera, whatever its current orientation.
		Vector3 pitchAxis = PointTransform.transform.InverseTransformDirection(m_Camera.transform.TransformDirection(Vector3.right)).normalized;
		PointTransform.transform.Rotate(pitchAxis, CrossPlatformInputManager.GetAxisRaw("Mouse Y"));
		Vector3 yawAxis = PointTransform.transform.InverseTransformDirection(m_Camera.transform.TransformDirection(Vector3.up)).normalized;
		PointTransform.transform.Rotate(yawAxis, -CrossPlatformInputManager.GetAxisRaw("Mouse X"));
	}

	public void LeftCtrl()
	{
		// Leaves rotate mode and restores camera turn speed; a remote instance in multiplayer
		// returns unchanged.
		if (!GameManager.Instance.single && !photonView.isMine)
		{
			return;
		}
		LeftCtrlb = false;
		if (objectGet)
		{
			// Taking the current yaw as the new LookAngle stops the item-yaw follow in
			// UpdateGravyGun from swinging the object back to its heading before rotation.
			LookAngle = PointTransform.transform.eulerAngles.y;
		}
		PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed = PlayerMain.currentSensivity;
		PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed = PlayerMain.currentSensivity;
	}

	private void FixedUpdate()
	{
		if (!GameManager.Instance.single && !photonView.isMine)
		{
			return;
		}
		if (objectGet != null && m_GetObj)
		{
			// The helper's velocity is set directly each physics step. The first term aims at the
			// target point with speed 2d + d², where d is the gap: d = 1 gives 3, and d = 3 gives
			// 15. CompareTo gives 1 here, or 0 at zero gap, because a magnitude is never negative.
			Vector3 targetPos = m_Camera.transform.position + m_Camera.transform.forward * distObject;
			Vector3 velocity = targetPos - PointTransform.position;
			Vector3 direction = velocity.normalized;
			float distance = velocity.magnitude;
			distance = distance * 2f + Mathf.Pow(distance, 2f) * distance.CompareTo(0f);
			velocity = direction * distance;
			float currentDist = Vector3.Distance(m_Camera.transform.position, PointTransform.position);
			Vector3 camToPoint = (PointTransform.position - m_Camera.transform.position).normalized;
			// A second term corrects the radial distance from the camera with the same shaping,
			// but signed. An error of -2 (too far) gives -4 + 4 × -1 = -8, pulling the point
			// toward the camera along camToPoint; an error of +1 gives 3 outward.
			float distError = distObject - currentDist;
			distError = distError * 2f + Mathf.Pow(distError, 2f) * distError.CompareTo(0f);
			Vector3 correction = camToPoint * distError;
			velocity += correction;
			PointTransformRig.velocity = velocity;
		}
	}

	private IEnumerator IEGetObject(ItemFunctions itemFunctions)
	{
		// Waits 0.4 s after the ownership request in GetObject before the item is told it is
		// grabbed and made kinematic.
		yield return new WaitForSeconds(0.4f);
		// Applied only while that object is still held: one dropped or thrown meanwhile stays free.
		if (objectGet != null && objectItemFunction == itemFunctions)
		{
			itemFunctions.GetObject(gameObject);
			itemFunctions.SetObjectKinematick(true);
		}
	}

	public GameObject FindObject()
	{
		GameObject result = null;
		Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
		StartCoroutine(ShotEffect());
		laserLine.SetPosition(0, gunEnd.position);
		// The cast starts at the viewport centre at depth 0 and runs along the camera's forward
		// axis for up to 50 units. It returns null on a miss, otherwise the hit transform's
		// object.
		Vector3 point = m_Camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
		RaycastHit raycastHit;
		if (Physics.Raycast(point, m_Camera.transform.forward, out raycastHit, 50f))
		{
			result = raycastHit.transform.gameObject;
		}
		return result;
	}

	public void GetObject()
	{
		// Works as a toggle: with nothing held and the player alive, it tries to grab what the
		// crosshair points at. While holding, or while a delete runs, it drops instead.
		if (!m_GetObj && !PlayerMain.s_PlayerHealth.isDead)
		{
			Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
			StartCoroutine(ShotEffect());
			laserLine.SetPosition(0, gunEnd.position);
			Vector3 point = m_Camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
			RaycastHit raycastHit;
			if (Physics.Raycast(point, m_Camera.transform.forward, out raycastHit, 50f))
			{
				// The beam ends at the hit point; on a miss it ends 30 units ahead instead.
				laserLine.SetPosition(1, raycastHit.point);
				if (raycastHit.transform.name == "Bus" || raycastHit.transform.name == "FireBus")
				{
					return;
				}
				if (raycastHit.transform.tag == "Item" || raycastHit.transform.tag == "Car" || raycastHit.transform.tag == "Helicopter" || raycastHit.transform.tag == "Bike" || raycastHit.transform.tag == "Tank" || raycastHit.transform.tag == "Ship")
				{
					ItemFunctions itemFunctions = raycastHit.transform.gameObject.GetComponent<ItemFunctions>();
					if (GetObjectOrNo(raycastHit.transform.gameObject, itemFunctions, false))
					{
						// The helper jumps to the hit point and distObject takes the current
						// distance, so a grab does not yank the object. Parented and kinematic,
						// the object moves with the helper.
						PointTransform.position = raycastHit.point;
						PointTransform.rotation = transform.rotation;
						objectGet = raycastHit.transform.gameObject;
						m_GetObj = true;
						distObject = Vector3.Distance(m_Camera.transform.position, raycastHit.point);
						objectRig = raycastHit.transform.GetComponent<Rigidbody>();
						objectRig.isKinematic = true;
						objectRig.transform.parent = PointTransform.transform;
						LookAngle = PointTransform.transform.eulerAngles.y;
						objectItemFunction = itemFunctions;
						if (raycastHit.transform.tag == "Item")
						{
							// Items also freeze rotation, so physics does not turn them while the
							// yaw follow and rotate mode drive them.
							objectRig.freezeRotation = true;
						}
						// When another client owns the item, ownership is requested and the grab
						// notice is delayed through IEGetObject. The coroutine is started by name
						// so that StopCoroutine with the same string can cancel one still pending
						// from an earlier grab.
						if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !itemFunctions.photonView.isMine)
						{
							itemFunctions.photonView.RequestOwnership();
							StopCoroutine("IEGetObject");
							StartCoroutine("IEGetObject", itemFunctions);
						}
						else
						{
							itemFunctions.GetObject(gameObject);
							itemFunctions.SetObjectKinematick(true);
						}
					}
				}
			}
			else
			{
				laserLine.SetPosition(1, point + m_Camera.transform.forward * 30f);
			}
		}
		else if (m_GetObj)
		{
			DropObject(false);
		}
	}

	private IEnumerator ShotEffect()
	{
		// Flashes the beam for 0.1 s; it stays on if a grab succeeded in the meantime.
		laserLine.enabled = true;
		yield return new WaitForSeconds(0.1f);
		if (!m_GetObj)
		{
			laserLine.enabled = false;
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
		if (m_GetObj && objectGet != null)
		{
			m_GetObj = false;
			objectRig.freezeRotation = false;
			objectRig.constraints = RigidbodyConstraints.None;
			// With false, ItemFunctions is told to make the object dynamic; callers passing true
			// (the F key, KinematickObject) set it kinematic afterwards themselves.
			if (!isKinematick)
			{
				objectItemFunction.SetObjectKinematick(false);
			}
			objectItemFunction.DropObject();
			objectRig.transform.parent = null;
			objectRig.isKinematic = false;
			objectRig.useGravity = true;
			objectGet = null;
			objectRig = null;
			LeftCtrlb = false;
			laserLine.enabled = false;
			PointTransform.rotation = Quaternion.identity;
			// If a charge was in progress, it is cancelled so LaunchForceUpdate cannot auto-throw a
			// dropped object.
			if (!Fired)
			{
				GetButton = false;
				CurrentLaunchForce = MinLaunchForce;
				Fired = true;
			}
		}
		else if (m_GetObj && objectGet == null)
		{
			// This branch covers m_GetObj set with no held object, as during a delete; the
			// Rigidbody is released only if it still exists.
			if (objectRig != null)
			{
				objectRig.transform.parent = null;
				objectRig.isKinematic = false;
				objectRig.useGravity = true;
			}
			m_GetObj = false;
			objectGet = null;
			objectRig = null;
			LeftCtrlb = false;
			if (!Fired)
			{
				GetButton = false;
				CurrentLaunchForce = MinLaunchForce;
				Fired = true;
			}
		}
		// Runs on every path, so rotate mode ends and camera turn speed returns to the sensitivity
		// even when nothing was held.
		LeftCtrl();
	}

	private void LaunchForceUpdate()
	{
		if (CurrentLaunchForce >= MaxLaunchForce && !Fired)
		{
			// Clamps to the maximum and throws without waiting for the button release.
			CurrentLaunchForce = MaxLaunchForce;
			ForceObjcet();
		}
		else if (GetButton && !Fired)
		{
			CurrentLaunchForce += ChargeSpeed * Time.deltaTime;
		}
	}

	public void GetButtonDownFire()
	{
		if (m_GetObj && objectGet != null)
		{
			// Charging starts only with an object held; Fired = false marks a pending throw that
			// ForceObjcet or DropObject will settle.
			Fired = false;
			GetButton = true;
			CurrentLaunchForce = MinLaunchForce;
		}
	}

	public void GetButtonUpFire()
	{
		if (m_GetObj)
		{
			ForceObjcet();
		}
	}

	public void ForceObjcet()
	{
		if (!Fired)
		{
			GetButton = false;
			// Fired is set before the state is cleared, so both a button release and an auto-fire
			// at max charge throw only once. A delete in progress sets m_GetObj with nothing held.
			if (m_GetObj && objectGet != null)
			{
				objectRig.transform.parent = null;
				objectRig.useGravity = true;
				Fired = true;
				m_GetObj = false;
				objectRig.isKinematic = false;
				objectRig.freezeRotation = false;
				// Launch speed is 1.5 × the charge along the camera's view: an instant release
				// gives 15 × 1.5 = 22.5, and a full charge gives 30 × 1.5 = 45.
				objectRig.velocity = m_Camera.transform.forward * CurrentLaunchForce * 1.5f;
				objectItemFunction.DropObject();
				objectItemFunction.SetObjectKinematick(false);
				objectGet = null;
				objectRig = null;
				LeftCtrlb = false;
				laserLine.enabled = false;
				CurrentLaunchForce = MinLaunchForce;
				// Restores camera turn speed here, because a throw does not go through LeftCtrl.
				PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed = PlayerMain.currentSensivity;
				AudioSource.PlayOneShot(GravyAudioClips[0]);
			}
		}
	}

	public void DeleteObject()
	{
		if (!m_GetObj && !PlayerMain.s_PlayerHealth.isDead)
		{
			Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
			Debug.Log("GetObject1");
			RaycastHit raycastHit;
			// Reach is 20 units, shorter than the 50 used to grab. Names and tags are checked on
			// the transform that MyExtensions.GetPerent returns for the hit, not on the hit
			// itself.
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
					if (GetObjectOrNo(root.transform.gameObject, itemFunctions, true))
					{
						if (!GameManager.Instance.single && !itemFunctions.photonView.isMine)
						{
							// Online, ownership is requested, but the delete starts without
							// waiting for it.
							itemFunctions.photonView.RequestOwnership();
						}
						GameObject delObject = root.transform.gameObject;
						// Setting m_GetObj blocks grabs and repeat deletes until the coroutine
						// ends; m_delObject makes serialization send false, so remote copies show
						// no beam.
						m_delObject = true;
						m_GetObj = true;
						StartCoroutine("DeleteIE", delObject);
					}
				}
			}
		}
	}

	private IEnumerator DeleteIE(GameObject delObject)
	{
		int deleteTicks = 0;
		while (delObject != null && m_delObject)
		{
			// Each check first waits 0.15 s, so the third consecutive hit, about 0.45 s in,
			// destroys the object.
			yield return new WaitForSeconds(0.15f);
			if (!m_delObject)
			{
				yield break;
			}
			Ray rayDel = new Ray(m_Camera.transform.position, m_Camera.transform.forward);
			RaycastHit RaycastHit;
			if (Physics.Raycast(rayDel, out RaycastHit, 20f) || Physics.Raycast(rayDel, out RaycastHit, 20f))
			{
				Transform rootTransform = MyExtensions.GetPerent(RaycastHit.transform).transform;
				if (rootTransform.gameObject == delObject && (rootTransform.tag == "Item" || rootTransform.tag == "Car" || rootTransform.tag == "Helicopter" || rootTransform.tag == "Bike" || rootTransform.tag == "Tank" || rootTransform.tag == "Turel") && !PlayerMain.s_PlayerHealth.isDead)
				{
					deleteTicks++;
					if (deleteTicks == 3)
					{
						if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode)
						{
							// In an online room the destroy goes through PhotonNetwork so other
							// clients remove the object too; offline only the local object is
							// destroyed.
							PhotonNetwork.Destroy(rootTransform.gameObject);
						}
						else
						{
							UnityEngine.Object.Destroy(rootTransform.gameObject);
						}
						AudioSource.PlayOneShot(GravyAudioClips[2]);
						delObject = null;
						m_delObject = false;
						m_GetObj = false;
						objectItemFunction = null;
					}
					continue;
				}
				// Aiming at a different object, a disallowed tag or a dead player cancels the
				// delete and frees the gun.
				delObject = null;
				m_delObject = false;
				m_GetObj = false;
				objectItemFunction = null;
				continue;
			}
			// A miss cancels the same way.
			m_GetObj = false;
			m_delObject = false;
			objectItemFunction = null;
			delObject = null;
		}
	}

	public void StopDeleteObject()
	{
		if (m_delObject)
		{
			// The coroutine was started by name, so it is stopped by name; clearing both flags
			// frees the gun for the next grab or delete.
			StopCoroutine("DeleteIE");
			m_delObject = false;
			m_GetObj = false;
		}
	}

	public void ScrollObjectMinusUp()
	{
		// The scroll buttons only set flags, which UpdateGravyGun applies each frame while they
		// are set.
		ScrolMinus = false;
	}

	public void ScrollObectMinusDown()
	{
		ScrolMinus = true;
	}

	public void ScrollObjectPlusUp()
	{
		ScrolPlus = false;
	}

	public void ScrollObectPlusDown()
	{
		ScrolPlus = true;
	}

	public void RotateObjectDown()
	{
		// Toggles rotate mode. Entering needs a held object and zeroes the camera turn speed so
		// the mouse turns the object instead; a second press leaves through LeftCtrl.
		if (!LeftCtrlb)
		{
			if (m_GetObj && objectGet != null)
			{
				PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed = 0f;
				PlayerMain.s_FreeLookCamPlayer.m_TurnSpeed = 0f;
				LeftCtrlb = true;
			}
		}
		else
		{
			LeftCtrl();
		}
	}

	public void KinematickObject()
	{
		if (m_GetObj && objectGet != null)
		{
			// Fetched before DropObject, which clears objectGet. The object is released and then
			// made kinematic, so it freezes in place.
			ItemFunctions itemFunctions = objectGet.GetComponent<ItemFunctions>();
			DropObject(true);
			itemFunctions.SetObjectKinematick(true);
			AudioSource.PlayOneShot(GravyAudioClips[1]);
		}
	}

	public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		// Nothing is written or read until PlayerMain reports it is ready.
		if (!PlayerMain.readySerialise)
		{
			return;
		}
		if (stream.isWriting)
		{
			// Reads must come in the same order as the writes: the holding flag, then the point
			// position. A delete in progress sends false, so remote copies show no beam.
			if (!m_delObject)
			{
				stream.SendNext(m_GetObj);
			}
			else
			{
				bool holding = false;
				stream.SendNext(holding);
			}
			Vector3 position = PointTransform.position;
			stream.SendNext(position);
		}
		else
		{
			m_GetObj = (bool)stream.ReceiveNext();
			// Keeping the previous position lets Update draw the beam between the last two
			// received points.
			pointOldPos = pointPos;
			pointPos = (Vector3)stream.ReceiveNext();
			if (m_GetObj)
			{
				laserLine.enabled = true;
			}
			else
			{
				laserLine.enabled = false;
			}
		}
	}

	[HideInInspector]
	public Camera m_Camera;

	/// <summary>
	/// True while an object is held and also while a delete runs; on remote copies it holds the
	/// received flag.
	/// </summary>
	private bool m_GetObj;

	/// <summary>
	/// Rotate-mode flag; RotateObjectDown sets it, and LeftCtrl and each release clear it.
	/// </summary>
	private bool LeftCtrlb;

	private GameObject objectGet;

	private Rigidbody objectRig;

	private ItemFunctions objectItemFunction;

	/// <summary>
	/// Target yaw in degrees for held items outside rotate mode.
	/// </summary>
	private float LookAngle;

	/// <summary>
	/// Hold distance from the camera, kept within 1 to 100 units.
	/// </summary>
	private float distObject;

	public Image CanvasDelObj;

	private PlayerMain PlayerMain;

	public AudioSource AudioSource;

	public AudioClip[] GravyAudioClips;

	/// <summary>
	/// Helper point created in Start; the held object is parented to it, and FixedUpdate steers its
	/// Rigidbody's velocity.
	/// </summary>
	public Transform PointTransform;

	/// <summary>
	/// Last received point position; pointOldPos keeps the one before. Both are used only on remote
	/// copies.
	/// </summary>
	private Vector3 pointPos;

	private Vector3 pointOldPos;

	private Rigidbody PointTransformRig;

	private float CurrentLaunchForce;

	private float MinLaunchForce = 15f;

	private float MaxLaunchForce = 30f;

	private float ChargeSpeed;

	private float MaxChargeTime = 0.75f;

	/// <summary>
	/// GetButtonDownFire sets it false to mark a pending throw; a throw, or a drop during a charge,
	/// sets it back to true.
	/// </summary>
	private bool Fired;

	private bool GetButton;

	private bool ScrolMinus;

	private bool ScrolPlus;

	/// <summary>
	/// True while a delete is counting hits.
	/// </summary>
	[HideInInspector]
	public bool m_delObject;

	/// <summary>
	/// Beam origin; its LineRenderer is the beam.
	/// </summary>
	public Transform gunEnd;

	private LineRenderer laserLine;
}
