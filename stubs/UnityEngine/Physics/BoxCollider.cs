// Stand-in for UnityEngine.BoxCollider: a box of `size` around `center` in the object's space.

namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        [SerializeField] internal Vector3 m_Center;
        [SerializeField] internal Vector3 m_Size = new Vector3(1f, 1f, 1f);

        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }

        internal override void WorldBox(out Vector3 c, out Vector3 e)
        {
            LocalBox(m_Center, m_Size * 0.5f, out c, out e);
        }
    }
}
