// Stand-in for UnityStandardAssets.Vehicles.Car.CarController: sets the wheel colliders and pushes the car's Rigidbody plainly.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        // Wheels 0 and 1 steer (front), 2 and 3 take the handbrake (rear).
        [SerializeField] public WheelCollider[] m_WheelColliders = new WheelCollider[4];
        [SerializeField] public GameObject[] m_WheelMeshes = new GameObject[4];  // placed on their wheel's pose each move
        [SerializeField] private float m_MaximumSteerAngle = 25f;
        [SerializeField] private float m_FullTorqueOverAllWheels = 2500f;
        [SerializeField] private float m_ReverseTorque = 500f;
        [SerializeField] private float m_BrakeTorque = 20000f;
        [SerializeField] private float m_MaxHandbrakeTorque = 100000f;
        [SerializeField] private float m_Topspeed = 200f;   // km/h
        [SerializeField] private float m_WheelBase = 2.5f;  // metres between the axles, for turning

        private Rigidbody m_Rigidbody;
        private float m_SteerAngle;

        public float CurrentSteerAngle { get { return m_SteerAngle; } }
        public float CurrentSpeed { get { return m_Rigidbody != null ? m_Rigidbody.velocity.magnitude * 3.6f : 0f; } }
        public float MaxSpeed { get { return m_Topspeed; } }

        public void Start()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            if (m_Rigidbody == null) m_Rigidbody = GetComponent<Rigidbody>();

            steering = Mathf.Clamp(steering, -1f, 1f);
            accel = Mathf.Clamp(accel, 0f, 1f);
            footbrake = -1f * Mathf.Clamp(footbrake, -1f, 0f);
            handbrake = Mathf.Clamp(handbrake, 0f, 1f);

            m_SteerAngle = steering * m_MaximumSteerAngle;

            float forwardSpeed = m_Rigidbody != null ? Vector3.Dot(m_Rigidbody.velocity, transform.forward) : 0f;
            // The foot brake brakes while rolling forward and reverses once stopped.
            bool reversing = footbrake > 0f && forwardSpeed <= 0.1f;

            for (int i = 0; i < m_WheelColliders.Length; i++)
            {
                WheelCollider wheel = m_WheelColliders[i];
                if (wheel == null) continue;
                if (i < 2) wheel.steerAngle = m_SteerAngle;
                wheel.motorTorque = reversing ? -m_ReverseTorque * footbrake / m_WheelColliders.Length
                                              : accel * m_FullTorqueOverAllWheels / m_WheelColliders.Length;
                float brake = reversing ? 0f : footbrake * m_BrakeTorque;
                if (i >= 2 && handbrake > 0f) brake = Mathf.Max(brake, handbrake * m_MaxHandbrakeTorque);
                wheel.brakeTorque = brake;
                Vector3 position;
                Quaternion quat;
                wheel.GetWorldPose(out position, out quat);
                if (i < m_WheelMeshes.Length && m_WheelMeshes[i] != null)
                {
                    m_WheelMeshes[i].transform.position = position;
                    m_WheelMeshes[i].transform.rotation = quat;
                }
                // A wheel skids while its handbrake locks it on a rolling car; its WheelEffects leaves a skid trail.
                WheelEffects effects = wheel.GetComponent<WheelEffects>();
                if (effects != null && brake > 0f && i >= 2 && handbrake > 0f && Mathf.Abs(forwardSpeed) > 1f) effects.EmitTyreSmoke();
                else if (effects != null) effects.EndSkidTrail();
            }

            if (m_Rigidbody == null || m_Rigidbody.isKinematic) return;

            float mass = Mathf.Max(m_Rigidbody.mass, 0.0001f);
            float dt = Time.deltaTime;
            if (reversing)
            {
                forwardSpeed -= footbrake * m_ReverseTorque / mass * dt;
            }
            else
            {
                forwardSpeed += accel * m_FullTorqueOverAllWheels / mass * dt;
                float braking = (footbrake * m_BrakeTorque + handbrake * m_MaxHandbrakeTorque) / mass * dt;
                forwardSpeed = Mathf.MoveTowards(forwardSpeed, 0f, braking);
            }
            float top = m_Topspeed / 3.6f;
            forwardSpeed = Mathf.Clamp(forwardSpeed, -top, top);

            // Bicycle model: yaw rate = speed * tan(steer) / wheel base.
            float yawRate = forwardSpeed * Mathf.Tan(m_SteerAngle * Mathf.Deg2Rad) / m_WheelBase * Mathf.Rad2Deg;
            transform.Rotate(0f, yawRate * dt, 0f, Space.World);

            Vector3 velocity = transform.forward * forwardSpeed;
            velocity.y = m_Rigidbody.velocity.y;
            m_Rigidbody.velocity = velocity;
        }
    }
}
