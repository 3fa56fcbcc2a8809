// Stand-in for UnityStandardAssets.Cameras.ProtectCameraFromWallClip: pulls the camera in front of the nearest wall between pivot and camera.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class ProtectCameraFromWallClip : MonoBehaviour
    {
        public float closestDistance = 0.5f;
        public string dontClipTag = "Player";

        private Transform m_Cam;
        private Transform m_Pivot;
        private Vector3 m_WantedLocalPosition;
        private Vector3 m_LastSetLocalPosition;

        private void Start()
        {
            Camera cam = GetComponentInChildren<Camera>();
            if (cam == null) return;
            m_Cam = cam.transform;
            m_Pivot = m_Cam.parent;
            m_WantedLocalPosition = m_Cam.localPosition;
            m_LastSetLocalPosition = m_WantedLocalPosition;
        }

        private void LateUpdate()
        {
            if (m_Cam == null || m_Pivot == null) return;

            // Someone else placed the camera since the last frame: that is the new wanted offset.
            if (m_Cam.localPosition != m_LastSetLocalPosition)
            {
                m_WantedLocalPosition = m_Cam.localPosition;
            }

            float wantedDistance = m_WantedLocalPosition.magnitude;
            float distance = wantedDistance;
            if (wantedDistance > 0f)
            {
                Vector3 direction = m_Pivot.TransformDirection(m_WantedLocalPosition / wantedDistance);
                float hitDistance = NearestWall(m_Pivot.position, direction, wantedDistance);
                if (hitDistance < wantedDistance)
                {
                    // The camera snaps to this distance at once, and the wall test is a thin ray;
                    // the Standard Assets script casts a sphere and eases the camera with
                    // SmoothDamp.
                    distance = Mathf.Max(hitDistance - closestDistance, 0f);
                }
            }

            m_Cam.localPosition = wantedDistance > 0f ? m_WantedLocalPosition * (distance / wantedDistance) : m_WantedLocalPosition;
            m_LastSetLocalPosition = m_Cam.localPosition;
        }

        // Distance to the first solid collider along the ray that is not tagged dontClipTag, or maxDistance.
        private float NearestWall(Vector3 origin, Vector3 direction, float maxDistance)
        {
            float travelled = 0f;
            RaycastHit hit;
            while (travelled < maxDistance && Physics.Raycast(origin + direction * travelled, direction, out hit, maxDistance - travelled))
            {
                if (!hit.collider.isTrigger && !hit.collider.CompareTag(dontClipTag) && !hit.transform.CompareTag(dontClipTag))
                {
                    return travelled + hit.distance;
                }
                travelled += hit.distance + 0.01f;
            }
            return maxDistance;
        }
    }
}
