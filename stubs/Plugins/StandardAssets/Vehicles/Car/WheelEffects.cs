// Stand-in for UnityStandardAssets.Vehicles.Car.WheelEffects: a skidding wheel drags a skid trail; when the skid ends the trail is left behind.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class WheelEffects : MonoBehaviour
    {
        public Transform SkidTrailPrefab;
        public static Transform skidTrailsDetachedParent;

        private Transform m_SkidTrail;

        public bool skidding { get; private set; }

        /// <summary>
        /// Here only the trail starts; Standard Assets also emits a smoke particle on every call.
        /// </summary>
        public void EmitTyreSmoke()
        {
            if (skidding) return;
            skidding = true;
            m_SkidTrail = Instantiate(SkidTrailPrefab);
            m_SkidTrail.parent = transform;
            m_SkidTrail.localPosition = -Vector3.up * GetComponent<WheelCollider>().radius;
        }

        public void EndSkidTrail()
        {
            if (!skidding) return;
            skidding = false;
            if (skidTrailsDetachedParent == null) skidTrailsDetachedParent = new GameObject("Skid Trails - Detached").transform;
            m_SkidTrail.parent = skidTrailsDetachedParent;
        }
    }
}
