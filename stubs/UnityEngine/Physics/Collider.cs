// Stand-in for UnityEngine.Collider: a shape that gives world bounds (an axis-aligned box), no contact response.

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        [SerializeField] internal bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        // The Rigidbody on this object or its nearest parent, as in Unity.
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        // World centre and half extents of the axis-aligned box around the transformed shape.
        internal abstract void WorldBox(out Vector3 center, out Vector3 extents);

        internal void MinMax(out Vector3 min, out Vector3 max)
        {
            Vector3 c, e;
            WorldBox(out c, out e);
            min = c - e;
            max = c + e;
        }

        // Box shape of half size `half` at local `localCenter`, scaled, rotated and moved by the transform.
        internal void LocalBox(Vector3 localCenter, Vector3 half, out Vector3 center, out Vector3 extents)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Quaternion r = t.rotation;
            center = t.position + r * new Vector3(localCenter.x * s.x, localCenter.y * s.y, localCenter.z * s.z);
            Vector3 ax = r * new Vector3(half.x * s.x, 0f, 0f);
            Vector3 ay = r * new Vector3(0f, half.y * s.y, 0f);
            Vector3 az = r * new Vector3(0f, 0f, half.z * s.z);
            extents = new Vector3(
                System.Math.Abs(ax.x) + System.Math.Abs(ay.x) + System.Math.Abs(az.x),
                System.Math.Abs(ax.y) + System.Math.Abs(ay.y) + System.Math.Abs(az.y),
                System.Math.Abs(ax.z) + System.Math.Abs(ay.z) + System.Math.Abs(az.z));
        }

        internal Vector3 ScaledPoint(Vector3 local)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            return t.position + t.rotation * new Vector3(local.x * s.x, local.y * s.y, local.z * s.z);
        }

        internal float MaxAbsScale()
        {
            Vector3 s = transform.lossyScale;
            return System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
        }
    }
}
