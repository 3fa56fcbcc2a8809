using UnityEngine;
using UnityEngine.UI;

public class WeaponFunction : MonoBehaviour
{
	private int itemMask;
	public Camera m_Camera;
	public GameObject m_Character;
	private bool m_Get;

	private GameObject m_objecGet;

	private Rigidbody m_objectRig;

	public float m_distObject;

	public float m_MinLaunchForce = 15f;

	public float m_MaxLaunchForce = 30f;

	public float m_MaxChargeTime = 0.75f;

	public Slider m_ForgeSlider;

	private float m_CurrentLaunchForce;

	private float m_ChargeSpeed;

	public bool m_Fired;
	public bool GetButton;

	private void Start()
	{
		// Raycasts below only hit colliders on the "Item" layer.
		itemMask = LayerMask.GetMask("Item");
		Cursor.lockState = CursorLockMode.Locked;
		Cursor.visible = false;

		// Charge rate in force units per second. With the defaults, (30 - 15) / 0.75 gives 20, so
		// a full charge takes 0.75 s.
		m_ChargeSpeed = (m_MaxLaunchForce - m_MinLaunchForce) / m_MaxChargeTime;
		m_ForgeSlider.minValue = m_MinLaunchForce;
		m_ForgeSlider.maxValue = m_MaxLaunchForce;
	}

	private void Update()
	{
		Debug.DrawLine(m_Camera.transform.position, m_Camera.transform.position + m_Camera.transform.forward * 10f, Color.red);
		GetObjectTest();
		LaunchForceUpdate();

		if (Input.GetKeyDown(KeyCode.Mouse1) && m_Get)
		{
			GetButtonDownFire();
		}

		if (Input.GetKeyUp(KeyCode.Mouse1) && m_Get)
		{
			GetButtonUpFire();
		}






		if (Input.GetKey(KeyCode.X) && m_Get)
		{
			// X and Z push the held item farther or closer at 10 units per second. There is no
			// clamp.
			m_distObject += 10f * Time.deltaTime;
		}


		if (Input.GetKey(KeyCode.Z) && m_Get)
		{
			m_distObject -= 10f * Time.deltaTime;
		}
	}

	private void FixedUpdate()
	{
		if (m_objecGet != null && m_Get)
		{
			// Each physics step sets the held item's velocity toward a point m_distObject ahead of
			// the camera. Velocity is set directly rather than added as force.
			Vector3 targetPos = m_Camera.transform.position + m_Camera.transform.forward * m_distObject;

			Vector3 velocity = targetPos - m_objecGet.transform.position;

			Vector3 direction = velocity.normalized;

			float distance = velocity.magnitude;

			// The magnitude is reshaped as 2d + d². For example, d = 0.5 gives 1.25 and d = 2
			// gives 8, so far items snap back quickly and near ones settle gently.
			distance = distance * 2f + Mathf.Pow(distance, 2) * distance.CompareTo(0f);

			velocity = direction * distance;

			float currentDist = Vector3.Distance(m_Camera.transform.position, m_objecGet.transform.position);

			Vector3 camToObject = (m_objecGet.transform.position - m_Camera.transform.position).normalized;

			float distError = m_distObject - currentDist;

			// The same shaping applies to the radial error, but CompareTo keeps its sign. An item
			// 1 unit too far gets -3 along camera-to-object, pulling it inward.
			distError = distError * 2f + Mathf.Pow(distError, 2) * distError.CompareTo(0f);

			Vector3 correction = camToObject * distError;

			velocity += correction;

			m_objecGet.GetComponent<Rigidbody>().velocity = velocity;


		}

	}

	void GetObjectTest()

	{
		// Left click toggles holding. A 10-unit ray picks up the first Item hit, and a second
		// click drops it.
		if (Input.GetKeyDown(KeyCode.Mouse0) && !m_Get)
		{
			Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);

			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 10f, itemMask))
			{

				m_Get = true;



				m_objecGet = hit.transform.gameObject;
				m_objectRig = m_objecGet.GetComponent<Rigidbody>();

				// Hold distance starts at the item's pivot distance, not the hit point, so the
				// item does not jump on pickup.
				m_distObject = Vector3.Distance(m_Camera.transform.position, hit.transform.position);
			}
		}
		else if (Input.GetKeyDown(KeyCode.Mouse0) && m_Get)
		{
			m_Get = false;
			m_objectRig.freezeRotation = false;

			m_objecGet = null;
			// A charge in progress ends with the drop, so the next pickup is not thrown at once.
			m_Fired = true;
		}
	}

	void GetObject()

	{
		// Pickup variant that parents the item to m_Character and relies on kinematic mode instead
		// of the velocity-driven hold.
		if (Input.GetKeyDown(KeyCode.Mouse0) && !m_Get)
		{
			Ray ray = new Ray(m_Camera.transform.position, m_Camera.transform.forward);

			RaycastHit hit;
			if (Physics.Raycast(ray, out hit, 10f, itemMask))
			{

				m_Get = true;

				m_objecGet = hit.transform.gameObject;
				m_objectRig.isKinematic = true;

				hit.transform.SetParent(m_Character.transform);

				Debug.Log(string.Empty + hit.collider.name);
			}
		}
		else if (Input.GetKeyDown(KeyCode.Mouse0) && m_Get)
		{
			m_Get = false;
			m_objecGet.transform.SetParent(null);
			m_objectRig.isKinematic = false;

			m_objecGet = null;
		}
	}

	private void LaunchForceUpdate()
	{
		// The slider drops to the minimum every frame and only shows the charge while the button
		// is held.
		m_ForgeSlider.value = m_MinLaunchForce;

		// Reaching full charge throws the item immediately, without waiting for the button
		// release.
		if (m_CurrentLaunchForce >= m_MaxLaunchForce && !m_Fired)
		{

			m_CurrentLaunchForce = m_MaxLaunchForce;
			ForceObject();
		}
		else if (GetButton && !m_Fired)
		{
			m_CurrentLaunchForce += m_ChargeSpeed * Time.deltaTime;

			m_ForgeSlider.value = m_CurrentLaunchForce;
		}
	}

	public void GetButtonDownFire()
	{
		// A new press clears m_Fired and restarts charging from the minimum force.
		m_Fired = false;

		GetButton = true;

		m_CurrentLaunchForce = m_MinLaunchForce;
	}

	public void GetButtonUpFire()
	{
		// m_Fired blocks a second throw when the release comes after an auto-throw at full charge.
		if (!m_Fired)
		{
			GetButton = false;

			ForceObject();
		}
	}


	private void ForceObject()

	{
		if (m_Get)
		{
			m_Fired = true;

			m_Get = false;

			m_objecGet.transform.SetParent(null);
			m_objectRig.isKinematic = false;
			m_objectRig.freezeRotation = false;

			// The launch replaces the item's velocity with camera forward times the charged force.
			m_objectRig.velocity = m_Camera.transform.forward * m_CurrentLaunchForce;
			m_objecGet = null;

			m_CurrentLaunchForce = m_MinLaunchForce;
		}
	}
}
