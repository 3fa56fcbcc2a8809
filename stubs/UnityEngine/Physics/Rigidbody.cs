// Stand-in for UnityEngine.Rigidbody: plain integration of velocity with gravity and drag; forces apply at the next physics step.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        [SerializeField] internal float m_Mass = 1f;
        [SerializeField] internal float m_Drag;
        [SerializeField] internal float m_AngularDrag = 0.05f;
        [SerializeField] internal bool m_UseGravity = true;
        [SerializeField] internal bool m_IsKinematic;
        [SerializeField] internal RigidbodyConstraints m_Constraints;
        [SerializeField] internal RigidbodyInterpolation m_Interpolation;
        internal Vector3 m_Velocity;
        internal Vector3 m_AngularVelocity;
        internal Vector3 m_CenterOfMass;
        internal Vector3 m_InertiaTensor;
        internal bool m_InertiaSet;
        // Waiting for the next step: acceleration to apply over dt, and velocity change to apply at once.
        internal Vector3 m_PendingAcceleration;
        internal Vector3 m_PendingVelocityChange;

        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }
        public float mass { get { return m_Mass; } set { m_Mass = value; } }
        public float drag { get { return m_Drag; } set { m_Drag = value; } }
        public float angularDrag { get { return m_AngularDrag; } set { m_AngularDrag = value; } }
        public bool useGravity { get { return m_UseGravity; } set { m_UseGravity = value; } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public RigidbodyConstraints constraints { get { return m_Constraints; } set { m_Constraints = value; } }
        public RigidbodyInterpolation interpolation { get { return m_Interpolation; } set { m_Interpolation = value; } }
        public Vector3 centerOfMass { get { return m_CenterOfMass; } set { m_CenterOfMass = value; } }

        public bool freezeRotation
        {
            get { return (m_Constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set
            {
                if (value) m_Constraints |= RigidbodyConstraints.FreezeRotation;
                else m_Constraints &= ~RigidbodyConstraints.FreezeRotation;
            }
        }

        // Until set, the tensor of a solid box of the body's mass filling its colliders' bounds.
        public Vector3 inertiaTensor
        {
            get
            {
                if (m_InertiaSet) return m_InertiaTensor;
                Vector3 min, max;
                if (!BodyBounds(out min, out max)) return new Vector3(m_Mass / 6f, m_Mass / 6f, m_Mass / 6f);
                float x = max.x - min.x, y = max.y - min.y, z = max.z - min.z;
                float k = m_Mass / 12f;
                return new Vector3(k * (y * y + z * z), k * (x * x + z * z), k * (x * x + y * y));
            }
            set { m_InertiaTensor = value; m_InertiaSet = true; }
        }

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            float m = m_Mass > 0f ? m_Mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: m_PendingAcceleration += force / m; break;
                case ForceMode.Acceleration: m_PendingAcceleration += force; break;
                case ForceMode.Impulse: m_PendingVelocityChange += force / m; break;
                default: m_PendingVelocityChange += force; break;
            }
        }

        // Unity's form: full force at the explosion point falling off linearly to zero at the radius
        // (a radius of 0 means no falloff), measured to the closest point of the body's bounds; the
        // push points from the explosion (lowered by upwardsModifier) to that point.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius,
            float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 target = transform.position;
            Vector3 min, max;
            if (BodyBounds(out min, out max))
                target = new Vector3(Clamp(explosionPosition.x, min.x, max.x), Clamp(explosionPosition.y, min.y, max.y), Clamp(explosionPosition.z, min.z, max.z));
            float distance = (target - explosionPosition).magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 from = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
            Vector3 dir = target - from;
            if (dir.sqrMagnitude < 1e-12f) dir = transform.position - from;
            if (dir.sqrMagnitude < 1e-12f) dir = new Vector3(0f, 1f, 0f);
            AddForce(dir.normalized * (explosionForce * falloff), mode);
        }

        static float Clamp(float v, float lo, float hi) { return v < lo ? lo : (v > hi ? hi : v); }

        // Union of the bounds of the live, enabled, non-trigger colliders that belong to this body.
        internal bool BodyBounds(out Vector3 min, out Vector3 max)
        {
            return Physics.Union(Physics.BodyColliders(Host.Live<Collider>(), this), out min, out max);
        }

        // One fixed step: pending forces, gravity, drag, constraints, then the move and the rest on a static collider below.
        internal void Integrate(float dt, List<Collider> own, List<Collider> statics)
        {
            Vector3 v = m_Velocity + m_PendingAcceleration * dt + m_PendingVelocityChange;
            if (m_UseGravity) v += Physics.gravity * dt;
            v *= 1f / (1f + m_Drag * dt);
            Vector3 w = m_AngularVelocity * (1f / (1f + m_AngularDrag * dt));
            m_PendingAcceleration = m_PendingVelocityChange = new Vector3(0f, 0f, 0f);
            RigidbodyConstraints k = m_Constraints;
            if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
            if ((k & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
            if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
            if ((k & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
            if ((k & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
            if ((k & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;

            Vector3 oldMin, oldMax;
            bool hasBounds = Physics.Union(own, out oldMin, out oldMax);

            Transform t = transform;
            float angle = w.magnitude * dt;
            if (angle > 0f)
                t.rotation = Quaternion.AngleAxis(angle * (180f / (float)System.Math.PI), w / w.magnitude) * t.rotation;
            t.position = t.position + v * dt;

            if (hasBounds && v.y < 0f)
            {
                Vector3 min, max;
                Physics.Union(own, out min, out max);
                bool rest = false;
                float top = 0f;
                foreach (Collider s in statics)
                {
                    Vector3 smin, smax;
                    s.MinMax(out smin, out smax);
                    if (max.x <= smin.x || min.x >= smax.x || max.z <= smin.z || min.z >= smax.z) continue;
                    // Only a surface the body was above (or up to 0.1 m inside) before this move and would now sink below.
                    if (oldMin.y < smax.y - 0.1f || min.y >= smax.y) continue;
                    if (!rest || smax.y > top) { top = smax.y; rest = true; }
                }
                if (rest)
                {
                    t.position = t.position + new Vector3(0f, top - min.y, 0f);
                    v.y = 0f;
                }
            }
            m_Velocity = v;
            m_AngularVelocity = w;
        }
    }
}
