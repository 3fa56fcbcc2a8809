// Stand-in for UnityEngine.Physics: ray and sphere queries against collider bounds, trigger messages, and the Rigidbody step.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Lacks Unity's RaycastAll, SphereCast, CheckSphere, OverlapBox, IgnoreCollision and the other
    /// queries.
    /// </summary>
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;

        static readonly Vector3 DefaultGravity = new Vector3(0f, -9.81f, 0f);
        static Vector3 s_Gravity = DefaultGravity;
        public static Vector3 gravity { get { return s_Gravity; } set { s_Gravity = value; } }

        /// <summary>
        /// The ray is tested against each collider's axis-aligned world box, not its true shape as
        /// in Unity, so the hit point and normal are those of the box. There is also no
        /// QueryTriggerInteraction argument.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, maxDistance, layerMask, null, out hitInfo);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo,
            float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray.origin, ray.direction, maxDistance, layerMask, null, out hitInfo);
        }

        // Colliders whose bounds come within radius of position.
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            // Unity tests the true collider shapes, but this measures the distance to each
            // collider's axis-aligned world box.
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Host.Live<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector3 min, max;
                c.MinMax(out min, out max);
                float dx = Gap(position.x, min.x, max.x), dy = Gap(position.y, min.y, max.y), dz = Gap(position.z, min.z, max.z);
                if (dx * dx + dy * dy + dz * dz <= radius * radius) found.Add(c);
            }
            return found.ToArray();
        }

        static float Gap(float v, float lo, float hi) { return v < lo ? lo - v : (v > hi ? v - hi : 0f); }

        // Nearest hit of the ray against the bounds of the live colliders (triggers too) on the mask;
        // a collider whose bounds hold the origin is not hit, as in Unity. Colliders of `ignore` are skipped.
        internal static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, Rigidbody ignore, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float len = direction.magnitude;
            if (len <= 0f) return false;
            float[] o = { origin.x, origin.y, origin.z };
            float[] d = { direction.x / len, direction.y / len, direction.z / len };
            bool found = false;
            foreach (Collider c in Host.Live<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (ignore != null && c.attachedRigidbody == ignore) continue;
                Vector3 min3, max3;
                c.MinMax(out min3, out max3);
                float[] lo = { min3.x, min3.y, min3.z };
                float[] hi = { max3.x, max3.y, max3.z };
                float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
                int axis = -1;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (System.Math.Abs(d[i]) < 1e-9f)
                    {
                        if (o[i] < lo[i] || o[i] > hi[i]) miss = true;
                        continue;
                    }
                    float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                    if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
                    if (t1 > tNear) { tNear = t1; axis = i; }
                    if (t2 < tFar) tFar = t2;
                    if (tNear > tFar) miss = true;
                }
                if (miss || axis < 0 || tNear < 0f || tNear > maxDistance) continue;
                if (found && tNear >= hitInfo.m_Distance) continue;
                float[] n = { 0f, 0f, 0f };
                n[axis] = d[axis] > 0f ? -1f : 1f;
                hitInfo.m_Distance = tNear;
                hitInfo.m_Point = new Vector3(o[0] + d[0] * tNear, o[1] + d[1] * tNear, o[2] + d[2] * tNear);
                hitInfo.m_Normal = new Vector3(n[0], n[1], n[2]);
                hitInfo.m_Collider = c;
                found = true;
            }
            return found;
        }

        internal static IEnumerable<Collider> BodyColliders(IEnumerable<Collider> colliders, Rigidbody body)
        {
            foreach (Collider c in colliders)
                if (c.enabled && !c.isTrigger && c.attachedRigidbody == body) yield return c;
        }

        internal static bool Union(IEnumerable<Collider> colliders, out Vector3 min, out Vector3 max)
        {
            min = max = new Vector3(0f, 0f, 0f);
            bool any = false;
            foreach (Collider c in colliders)
            {
                Vector3 a, b;
                c.MinMax(out a, out b);
                if (!any) { min = a; max = b; any = true; continue; }
                min = new Vector3(System.Math.Min(min.x, a.x), System.Math.Min(min.y, a.y), System.Math.Min(min.z, a.z));
                max = new Vector3(System.Math.Max(max.x, b.x), System.Math.Max(max.y, b.y), System.Math.Max(max.z, b.z));
            }
            return any;
        }

        struct Pair
        {
            public Collider a, b;
            public long key;
        }

        static List<Pair> s_Pairs = new List<Pair>();

        // Called by the core once per fixed step after FixedUpdate.
        internal static void Step(float dt)
        {
            List<Collider> cols = new List<Collider>();
            foreach (Collider c in Host.Live<Collider>())
                if (c.enabled) cols.Add(c);
            List<Rigidbody> owners = new List<Rigidbody>();
            List<Collider> statics = new List<Collider>();
            foreach (Collider c in cols)
            {
                Rigidbody r = c.attachedRigidbody;
                owners.Add(r);
                if (r == null && !c.isTrigger) statics.Add(c);
            }

            foreach (Collider c in cols)
                if (c is WheelCollider w) w.Roll(dt);
            foreach (Rigidbody body in new List<Rigidbody>(Host.Live<Rigidbody>()))
            {
                if (body.m_IsKinematic)
                {
                    body.m_PendingAcceleration = body.m_PendingVelocityChange = new Vector3(0f, 0f, 0f);
                    continue;
                }
                List<Collider> own = new List<Collider>();
                for (int i = 0; i < cols.Count; i++)
                    if (!cols[i].isTrigger && owners[i] == body) own.Add(cols[i]);
                body.Integrate(dt, own, statics);
            }

            foreach (Collider c in cols)
            {
                WheelCollider w = c as WheelCollider;
                if (w != null) w.m_Spin = (w.m_Spin + w.rpm / 60f * 360f * dt) % 360f;
            }

            Vector3[] mins = new Vector3[cols.Count], maxs = new Vector3[cols.Count];
            for (int i = 0; i < cols.Count; i++) cols[i].MinMax(out mins[i], out maxs[i]);
            List<Pair> now = new List<Pair>();
            HashSet<long> nowKeys = new HashSet<long>();
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    // Unity sends trigger messages only when one of the pair has a Rigidbody. Here
                    // any overlapping pair that includes a trigger counts, even two static
                    // colliders, and the test uses world boxes.
                    if (!cols[i].isTrigger && !cols[j].isTrigger) continue;
                    if (owners[i] != null && owners[i] == owners[j]) continue;
                    if (maxs[i].x < mins[j].x || mins[i].x > maxs[j].x || maxs[i].y < mins[j].y || mins[i].y > maxs[j].y
                        || maxs[i].z < mins[j].z || mins[i].z > maxs[j].z) continue;
                    Pair p = new Pair { a = cols[i], b = cols[j], key = Key(cols[i], cols[j]) };
                    now.Add(p);
                    nowKeys.Add(p.key);
                }
            }
            HashSet<long> before = new HashSet<long>();
            foreach (Pair p in s_Pairs) before.Add(p.key);
            List<Pair> gone = new List<Pair>();
            foreach (Pair p in s_Pairs)
                if (!nowKeys.Contains(p.key)) gone.Add(p);
            s_Pairs = now;

            // Only trigger messages are sent. There are no OnCollisionEnter, OnCollisionStay or
            // OnCollisionExit messages, which Unity sends for solid contacts.
            foreach (Pair p in now)
                Notify(p, before.Contains(p.key) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (Pair p in gone)
                Notify(p, "OnTriggerExit");
        }

        static long Key(Collider a, Collider b)
        {
            long x = a.GetInstanceID(), y = b.GetInstanceID();
            if (x > y) { long t = x; x = y; y = t; }
            return (x << 32) ^ (y & 0xffffffffL);
        }

        static void Notify(Pair p, string message)
        {
            Send(p.a, p.b, message);
            Send(p.b, p.a, message);
        }

        // To the collider's object, and to its Rigidbody's object when that is another one.
        static void Send(Collider self, Collider other, string message)
        {
            if (ReferenceEquals(self, null)) return;
            GameObject go = self.gameObject;
            if (go == null) return;
            Host.Send(go, message, other);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != go) Host.Send(body.gameObject, message, other);
        }

        // Called by Host.Reset: forgets trigger contacts and restores the default gravity.
        internal static void Reset()
        {
            s_Pairs = new List<Pair>();
            s_Gravity = DefaultGravity;
        }
    }
}
