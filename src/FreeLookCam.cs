using System;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Cameras;


public class FreeLookCam : PivotBasedCameraRig
{
    public enum VechileType
    {
        Default,
        Car,
        Bike
    }

	[SerializeField] private float m_MoveSpeed = 1f;                                // How fast the rig will move to keep up with the target's position.
	/// <summary>
	/// m_TiltMin is applied negated, so with the defaults the tilt stays between -45 and 75
	/// degrees.
	/// </summary>
	[Range(0f, 10f)] public float m_TurnSpeed = 1.5f;   // How fast the rig will rotate from user input.
	[SerializeField] private float m_TurnSmoothing = 0.1f;                // How much smoothing to apply to the turn input, to reduce mouse-turn jerkiness
	[SerializeField] private float m_TiltMax = 75f;                         // The maximum value of the x axis rotation of the pivot.
	[SerializeField] private float m_TiltMin = 45f;                         // The minimum value of the x axis rotation of the pivot.

    [HideInInspector]
    public Camera m_Camera;

	[SerializeField] private bool m_LockCursor = false;                     // Whether the cursor should be hidden and locked.
	[SerializeField] private bool m_VerticalAutoReturn = false;             // set wether or not the vertical axis should auto return

    private Animator anim;

	public float m_LookAngle;                   // The rig's y axis rotation.
	public float m_TiltAngle;                   // The pivot's x axis rotation.
	private const float k_LookDistance = 100f;  // How far in front of the pivot the character's look target is.
	private Vector3 m_PivotEulers;
	private Quaternion m_PivotTargetRot;
	private Quaternion m_TransformTargetRot;

    public FreeLookCam.VechileType m_VechileType;
    public bool isCar;

    protected override void Awake ()
	{
		base.Awake();
		// Lock or unlock the cursor.
		Cursor.lockState = m_LockCursor ? CursorLockMode.Locked : CursorLockMode.None;
		Cursor.visible = !m_LockCursor;
		// Only the y and z of this starting rotation are kept. Tilt replaces x on every update.
		m_PivotEulers = m_Pivot.rotation.eulerAngles;

		m_PivotTargetRot = m_Pivot.transform.localRotation;
		m_TransformTargetRot = transform.localRotation;
	}

    void Start()
    {
        if (!isCar)
        {
            // The camera reference is only taken for non-vehicle rigs.
            m_Camera = m_Cam.GetComponent<Camera>();
        }
    }

    public void SetAnimator()
    {
        if (m_Target != null)
        {
            // The animator is only read when this is called, not when the target changes.
            anim = m_Target.gameObject.GetComponent<Animator>();
        }
    }

	protected void Update()
	{
		HandleRotationMovement();
		// Releasing the left mouse button locks and hides the cursor again when locking is
		// enabled.
		if (m_LockCursor && Input.GetMouseButtonUp(0))  {
			Cursor.lockState = m_LockCursor ? CursorLockMode.Locked : CursorLockMode.None;
			Cursor.visible = !m_LockCursor;
		}
        if (PlayerMain.Instance != null)
        {
            UpdateCamTypeInCar();
        }
	}

    private void UpdateCamTypeInCar()
    {
        if (isCar)
        {
            switch (m_VechileType)
            {
                case VechileType.Car:
                    if (PlayerMain.Instance.b_ImDriver)
                    {
                        // The move speed is overwritten every frame for cars. As a driver, the rig
                        // moves in FixedUpdate.
                        m_UpdateType = UpdateType.FixedUpdate;
                        m_MoveSpeed = 100f;
                    }
                    else
                    {
                        m_MoveSpeed = 200f;
                        m_UpdateType = UpdateType.LateUpdate;
                    }
                    break;
                case VechileType.Bike:
                    m_UpdateType = UpdateType.LateUpdate;
                    break;
                default:
                    break;
            }
        }
    }

	void OnEnable()
	{
	}

	protected override void FollowTarget(float deltaTime)
	{
		// This only moves the rig. Rotation comes from input in Update.
		if (m_Target == null) return;
		// Move the rig towards target position.
		transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime*m_MoveSpeed);
	}

	private void HandleRotationMovement()  {
		// While the game is paused, look input is ignored and the rig holds its rotation.
		if(Time.timeScale < float.Epsilon)
			return;


         float x = CrossPlatformInputManager.GetAxis("Mouse X");
         float y = CrossPlatformInputManager.GetAxis("Mouse Y");

		// Adjust the look angle by an amount proportional to the turn speed and horizontal input.
		m_LookAngle += x*m_TurnSpeed;

		// Rotate the rig (the root object) around Y axis only:
		m_TransformTargetRot = Quaternion.Euler(0f, m_LookAngle, 0f);

      
         if(m_VerticalAutoReturn)  {
            // For tilt input, we need to behave differently depending on whether we're using mouse or touch input:
            // on mobile, vertical input is directly mapped to tilt value, so it springs back automatically when the look input is released
            // we have to test whether above or below zero because we want to auto-return to zero even if min and max are not symmetrical.

            m_TiltAngle = y > 0 ? Mathf.Lerp(0, -m_TiltMin, y) : Mathf.Lerp(0, m_TiltMax, -y);
         }  else  {
            // on platforms with a mouse, we adjust the current angle based on Y mouse input and turn speed
            m_TiltAngle -= y*m_TurnSpeed;
			
            // and make sure the new value is within the tilt range
            m_TiltAngle = Mathf.Clamp(m_TiltAngle, -m_TiltMin, m_TiltMax);
         } 

		// Tilt input around X is applied to the pivot (the child of this object)
		m_PivotTargetRot = Quaternion.Euler(m_TiltAngle, m_PivotEulers.y, m_PivotEulers.z);

		if (m_TurnSmoothing > 0)  {
			// The Slerp factor is smoothing times frame time. At 0.1 and 60 fps, that closes about
			// 0.17% of the gap per frame.
			m_Pivot.localRotation = Quaternion.Slerp(m_Pivot.localRotation, m_PivotTargetRot, m_TurnSmoothing * Time.deltaTime);
			transform.localRotation = Quaternion.Slerp(transform.localRotation, m_TransformTargetRot, m_TurnSmoothing * Time.deltaTime);
		}  else  {
			m_Pivot.localRotation = m_PivotTargetRot;
			transform.localRotation = m_TransformTargetRot;
		}
	}
}
