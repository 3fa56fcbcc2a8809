using UnityEngine;
using UnityStandardAssets.Cameras;


[ExecuteInEditMode]
public class AutoCam : PivotBasedCameraRig {

    public enum VechileTypes
    {
        Default,
        Car,
        Bike

    }
	
	[SerializeField] public bool m_FollowVelocity = false;               
	[SerializeField] private float m_MoveSpeed = 3f;                     // How fast the rig will move to keep up with target's position.
	[SerializeField] private float m_TurnSpeed = 1f;                     // How fast the rig will turn to keep up with target's rotation.
	[SerializeField] private float m_RollSpeed = 0.2f;                   // How fast the rig will roll (around Z axis) to match target's roll.
	[SerializeField] private bool m_FollowTilt = true;                   // Whether the rig will tilt (around X axis) with the target.
	[SerializeField] private float m_SpinTurnLimit = 90;                 // The threshold beyond which the camera stops following the target's rotation. (used in situations where a car spins out, for example)
	[SerializeField] private float m_TargetVelocityLowerLimit = 4f;      // the minimum velocity above which the camera turns towards the object's velocity, rather than the object's facing direction
	[SerializeField] private float m_SmoothTurnTime = 0.2f;              // the smoothing for the camera's rotation

	[HideInInspector] public float m_LastFlatAngle;                      // The relative angle of the target, for determining spin threshold
	private float m_CurrentTurnAmount;                                   // How much to turn the camera
	private float m_TurnSpeedVelocityChange;                             // The change in the turn speed velocity
	private Vector3 m_RollUp = Vector3.up;                               // The roll of the camera around the z axis ( generally this will always just be up )




    public AutoCam.VechileTypes m_VechileType;
    public bool isCar;

    /// <summary>
    /// The camera does nothing without a target rigidbody, even in follow-rotation mode.
    /// </summary>
    protected override void FollowTarget(float deltaTime)
	{
		if (targetRigidbody == null)
		{
			return;
		}

		// if no target, or no time passed then we quit early, as there is nothing to do
		if (!(deltaTime > 0) || m_Target == null)
		{
			return;
		}

		// initialise some vars, we'll be modifying these in a moment
		var targetForward = m_Target.forward;
		var targetUp = m_Target.up;

		if (m_FollowVelocity && Application.isPlaying)
		{
			// in follow velocity mode, the camera's rotation is aligned towards the object's velocity direction
			// but only if the object is traveling faster than a given threshold.

			if (targetRigidbody.velocity.magnitude > m_TargetVelocityLowerLimit)
			{
				// velocity is high enough, so we'll use the target's velocty
				targetForward = targetRigidbody.velocity.normalized;
				// In velocity mode the up vector is always world up. Below the speed limit the
				// target's facing direction is still used.
				targetUp = Vector3.up;
			}
			else
			{
				targetUp = Vector3.up;
			}
			m_CurrentTurnAmount = Mathf.SmoothDamp(m_CurrentTurnAmount, 1, ref m_TurnSpeedVelocityChange, m_SmoothTurnTime);
		}
		else
		{
			// we're in 'follow rotation' mode, where the camera rig's rotation follows the object's rotation.

			// This section allows the camera to stop following the target's rotation when the target is spinning too fast.
			// eg when a car has been knocked into a spin. The camera will resume following the rotation
			// of the target when the target's angular velocity slows below the threshold.
			var currentFlatAngle = Mathf.Atan2(targetForward.x, targetForward.z) * Mathf.Rad2Deg;
			if (m_SpinTurnLimit > 0)
			{
				var targetSpinSpeed = Mathf.Abs(Mathf.DeltaAngle(m_LastFlatAngle, currentFlatAngle)) / deltaTime;
				// With a limit of 90, a spin of 67.5 deg/s or less gives a turn amount of 1, 90
				// deg/s or more gives 0, and 78.75 deg/s gives 0.5.
				var desiredTurnAmount = Mathf.InverseLerp(m_SpinTurnLimit, m_SpinTurnLimit*0.75f, targetSpinSpeed);
				// A falling turn amount settles within about 0.1 s so a spin is dropped quickly. A
				// rising one takes about 1 s so following resumes gently.
				var turnReactSpeed = (m_CurrentTurnAmount > desiredTurnAmount ? .1f : 1f);
				if (Application.isPlaying)
				{
					m_CurrentTurnAmount = Mathf.SmoothDamp(m_CurrentTurnAmount, desiredTurnAmount,
					                                      ref m_TurnSpeedVelocityChange, turnReactSpeed);
				}
				else
				{
					// for editor mode, smoothdamp won't work because it uses deltaTime internally
					m_CurrentTurnAmount = desiredTurnAmount;
				}
			}
			else
			{
				m_CurrentTurnAmount = 1;
			}
			// This is only updated in follow-rotation mode. After switching from velocity mode,
			// the first spin speed is measured from an older angle.
			m_LastFlatAngle = currentFlatAngle;
		}

		// camera position moves towards target position:
		transform.position = Vector3.Lerp(transform.position, m_Target.position, deltaTime*m_MoveSpeed);

        // camera's rotation is split into two parts, which can have independend speed settings:
        // rotating towards the target's forward direction (which encompasses its 'yaw' and 'pitch')
        if (!m_FollowTilt)
        {
            targetForward.y = 0;
            // A target pointing straight up or down flattens to a zero vector. The camera's own
            // forward is used then, so LookRotation gets a usable direction.
            if (targetForward.sqrMagnitude < float.Epsilon)
            {
                targetForward = transform.forward;
            }
        }
        // The look rotation uses the roll-up from the previous step, and the roll-up is advanced
        // only afterwards. A roll speed of 0 locks the up vector to world up.
        var rollRotation = Quaternion.LookRotation(targetForward, m_RollUp);
        m_RollUp = m_RollSpeed > 0 ? Vector3.Slerp(m_RollUp, targetUp, m_RollSpeed * deltaTime) : Vector3.up;
        transform.rotation = Quaternion.Lerp(transform.rotation, rollRotation, m_TurnSpeed*m_CurrentTurnAmount*deltaTime);
	}

    protected void Update()
    {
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
                case VechileTypes.Car:
                    if (PlayerMain.Instance.b_ImDriver)
                    {
                        // These values are rewritten every frame and override the inspector ones.
                        // With 100 and a fixed step of 0.02, the Lerp factor is 2. Lerp clamps it
                        // to 1, so the rig snaps to the target.
                        m_UpdateType = UpdateType.FixedUpdate;
                        m_MoveSpeed = 100f;
                        m_TurnSpeed = 10;
                    }
                    else
                    {
                        m_MoveSpeed = 200f;
                        m_TurnSpeed = 20;
                        m_UpdateType = UpdateType.LateUpdate;
                    }
                    break;
                case VechileTypes.Bike:
                    m_UpdateType = UpdateType.LateUpdate;
                    break;
                default:
                    break;
            }
        }
    }

	
}
