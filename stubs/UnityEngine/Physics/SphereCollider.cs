// Stand-in for UnityEngine.SphereCollider: a sphere of `radius` (times the largest scale) around `center`.

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        [SerializeField] internal Vector3 m_Center;
        [SerializeField] internal float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal override void WorldBox(out Vector3 c, out Vector3 e)
        {
            c = ScaledPoint(m_Center);
            float r = System.Math.Abs(m_Radius) * MaxAbsScale();
            e = new Vector3(r, r, r);
        }
    }
}
