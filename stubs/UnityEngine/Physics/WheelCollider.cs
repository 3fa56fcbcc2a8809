// Stand-in for UnityEngine.WheelCollider (with JointSpring, WheelFrictionCurve): keeps torques, steer angle and spring; rpm comes from its body's speed; on the ground it drives, brakes and steers its body.

namespace UnityEngine
{
    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
    }

    public class WheelCollider : Collider
    {
        [SerializeField] internal Vector3 m_Center;
        [SerializeField] internal float m_Radius = 0.5f;
        [SerializeField] internal float m_SuspensionDistance = 0.3f;
        [SerializeField] internal JointSpring m_SuspensionSpring = new JointSpring { spring = 35000f, damper = 4500f, targetPosition = 0.5f };
        [SerializeField] internal WheelFrictionCurve m_SidewaysFriction = new WheelFrictionCurve { stiffness = 1f };
        internal float m_Spin;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float suspensionDistance { get { return m_SuspensionDistance; } set { m_SuspensionDistance = value; } }
        public JointSpring suspensionSpring { get { return m_SuspensionSpring; } set { m_SuspensionSpring = value; } }
        public WheelFrictionCurve sidewaysFriction { get { return m_SidewaysFriction; } set { m_SidewaysFriction = value; } }
        public float motorTorque { get; set; }
        public float brakeTorque { get; set; }
        public float steerAngle { get; set; }

        // Revolutions per minute of a wheel rolling at the body's speed along the wheel's (steered) forward.
        public float rpm
        {
            get
            {
                Rigidbody body = attachedRigidbody;
                if (body == null || m_Radius <= 0f) return 0f;
                Vector3 forward = Quaternion.AngleAxis(steerAngle, transform.up) * transform.forward;
                float speed = Vector3.Dot(body.velocity, forward);
                return speed / (2f * (float)System.Math.PI * m_Radius) * 60f;
            }
        }

        // The wheel sits on the ground found below its centre within suspension travel plus radius,
        // else hangs at full suspension travel; it is turned by the steer angle and its spin.
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            Vector3 origin = ScaledPoint(m_Center);
            Vector3 up = transform.up;
            RaycastHit hit;
            if (Physics.Cast(origin, -up, m_SuspensionDistance + m_Radius, Physics.DefaultRaycastLayers, attachedRigidbody, out hit))
                pos = hit.point + up * m_Radius;
            else
                pos = origin - up * m_SuspensionDistance;
            quat = transform.rotation * Quaternion.Euler(m_Spin, steerAngle, 0f);
        }

        // On the ground the wheel pushes its body along its steered forward by motorTorque / radius, holds the motion
        // along it back by brakeTorque / radius, and takes away the sliding across it at the wheel (which turns the body).
        internal void Roll(float dt)
        {
            Rigidbody body = attachedRigidbody;
            RaycastHit hit;
            if (body == null || body.m_IsKinematic || m_Radius <= 0f
                || !Physics.Cast(ScaledPoint(m_Center), -transform.up, m_SuspensionDistance + m_Radius, Physics.DefaultRaycastLayers, body, out hit)) return;
            Vector3 up = transform.up;
            Vector3 forward = Quaternion.AngleAxis(steerAngle, up) * transform.forward;
            float mass = body.m_Mass > 0f ? body.m_Mass : 1f;
            float speed = Vector3.Dot(body.m_Velocity, forward);
            float pushed = speed + motorTorque / m_Radius / mass * dt;
            pushed -= System.Math.Sign(pushed) * System.Math.Min(System.Math.Abs(pushed), brakeTorque / m_Radius / mass * dt);
            body.m_Velocity += forward * (pushed - speed);

            Vector3 side = Vector3.Cross(up, forward);
            Vector3 arm = hit.point - body.transform.position;
            float lever = Vector3.Dot(Vector3.Cross(arm, side), up);
            float inertia = System.Math.Max(body.inertiaTensor.y, 1e-4f);
            float slide = Vector3.Dot(body.m_Velocity + Vector3.Cross(body.m_AngularVelocity, arm), side);
            float impulse = slide / (1f / mass + lever * lever / inertia);
            body.m_Velocity -= side * (impulse / mass);
            body.m_AngularVelocity -= up * (impulse * lever / inertia);
        }

        internal override void WorldBox(out Vector3 c, out Vector3 e)
        {
            c = ScaledPoint(m_Center);
            float r = System.Math.Abs(m_Radius);
            e = new Vector3(r, r, r);
        }
    }
}
