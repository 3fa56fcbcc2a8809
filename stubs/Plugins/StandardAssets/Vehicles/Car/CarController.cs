// Stand-in for UnityStandardAssets.Vehicles.Car.CarController: sets the wheel colliders (which drive the car) and holds the car to its top speed.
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

            // The wheels drive and turn the car; its speed is held to the top speed.
            float top = m_Topspeed / 3.6f;
            if (m_Rigidbody != null && m_Rigidbody.velocity.magnitude > top) m_Rigidbody.velocity = m_Rigidbody.velocity.normalized * top;
        }
    }
}
