// Stand-in for UnityStandardAssets.Vehicles.Aeroplane.AeroplaneController: plain flight: throttle sets speed; above take-off speed it flies where the inputs point it, below it rolls on the ground.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    [RequireComponent(typeof(Rigidbody))]
    public class AeroplaneController : MonoBehaviour
    {
        [SerializeField] private float m_MaxSpeed = 60f;          // m/s at full throttle
        [SerializeField] private float m_Acceleration = 8f;       // m/s per second toward the throttle's speed
        [SerializeField] private float m_TakeOffSpeed = 25f;      // from this speed on, lift cancels gravity
        [SerializeField] private float m_ThrottleChangeSpeed = 0.3f;
        [SerializeField] private float m_RollRate = 90f;          // degrees per second at full input
        [SerializeField] private float m_PitchRate = 45f;
        [SerializeField] private float m_YawRate = 30f;
        [SerializeField] private float m_AirBrakesEffect = 3f;

        private Rigidbody m_Rigidbody;

        public float Throttle { get; private set; }
        public bool AirBrakes { get; private set; }
        public float ForwardSpeed { get; private set; }
        public float EnginePower { get { return Throttle * m_MaxSpeed; } }
        public float MaxEnginePower { get { return m_MaxSpeed; } }
        public float RollInput { get; private set; }
        public float PitchInput { get; private set; }
        public float YawInput { get; private set; }

        private void Start()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
        }

        public void Move(float rollInput, float pitchInput, float yawInput, float throttleInput, bool airBrakes)
        {
            if (m_Rigidbody == null) m_Rigidbody = GetComponent<Rigidbody>();
            RollInput = Mathf.Clamp(rollInput, -1f, 1f);
            PitchInput = Mathf.Clamp(pitchInput, -1f, 1f);
            YawInput = Mathf.Clamp(yawInput, -1f, 1f);
            AirBrakes = airBrakes;

            float dt = Time.deltaTime;
            Throttle = Mathf.Clamp01(Throttle + throttleInput * m_ThrottleChangeSpeed * dt);

            if (m_Rigidbody == null || m_Rigidbody.isKinematic) return;

            ForwardSpeed = Mathf.Max(0f, Vector3.Dot(m_Rigidbody.velocity, transform.forward));
            float targetSpeed = Throttle * m_MaxSpeed;
            float change = m_Acceleration * (AirBrakes ? m_AirBrakesEffect : 1f) * dt;
            ForwardSpeed = Mathf.MoveTowards(ForwardSpeed, targetSpeed, change);

            // Below take-off speed the plane rolls on the ground: yaw and roll input steer it, and gravity
            // keeps its vertical speed. From take-off speed on, it flies where its nose points.
            bool flying = ForwardSpeed >= m_TakeOffSpeed;
            if (flying)
            {
                transform.Rotate(PitchInput * m_PitchRate * dt, YawInput * m_YawRate * dt, -RollInput * m_RollRate * dt);
            }
            else
            {
                transform.Rotate(0f, Mathf.Clamp(YawInput + RollInput, -1f, 1f) * m_YawRate * dt, 0f, Space.World);
            }

            Vector3 velocity;
            if (flying)
            {
                velocity = transform.forward * ForwardSpeed;
            }
            else
            {
                velocity = Vector3.Scale(transform.forward, new Vector3(1f, 0f, 1f)).normalized * ForwardSpeed;
                velocity.y = m_Rigidbody.velocity.y;
            }
            m_Rigidbody.velocity = velocity;
            m_Rigidbody.useGravity = !flying;
        }
    }
}
