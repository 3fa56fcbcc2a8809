// Stand-in for UnityEngine.MeshCollider: no mesh data, so the shape is a unit box scaled and turned with the object.

namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        internal override void WorldBox(out Vector3 c, out Vector3 e)
        {
            LocalBox(new Vector3(0f, 0f, 0f), new Vector3(0.5f, 0.5f, 0.5f), out c, out e);
        }
    }
}
