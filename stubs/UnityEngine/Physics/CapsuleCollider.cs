// Stand-in for UnityEngine.CapsuleCollider: a capsule of `radius` and `height` along axis `direction` (0 x, 1 y, 2 z).

namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        [SerializeField] internal Vector3 m_Center;
        [SerializeField] internal float m_Radius = 0.5f;
        [SerializeField] internal float m_Height = 2f;
        /// <summary>
        /// Unity's CapsuleCollider exposes the axis as the public direction property, but this stub
        /// has no such property.
        /// </summary>
        [SerializeField] internal int m_Direction = 1;

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }

        internal override void WorldBox(out Vector3 c, out Vector3 e)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            float sx = System.Math.Abs(s.x), sy = System.Math.Abs(s.y), sz = System.Math.Abs(s.z);
            Vector3 axis;
            float axisScale, sideScale;
            if (m_Direction == 0) { axis = new Vector3(1f, 0f, 0f); axisScale = sx; sideScale = System.Math.Max(sy, sz); }
            else if (m_Direction == 2) { axis = new Vector3(0f, 0f, 1f); axisScale = sz; sideScale = System.Math.Max(sx, sy); }
            else { axis = new Vector3(0f, 1f, 0f); axisScale = sy; sideScale = System.Math.Max(sx, sz); }
            float r = System.Math.Abs(m_Radius) * sideScale;
            float half = System.Math.Max(System.Math.Abs(m_Height) * axisScale * 0.5f, r);
            c = ScaledPoint(m_Center);
            Vector3 seg = t.rotation * (axis * (half - r));
            e = new Vector3(System.Math.Abs(seg.x) + r, System.Math.Abs(seg.y) + r, System.Math.Abs(seg.z) + r);
        }
    }
}
