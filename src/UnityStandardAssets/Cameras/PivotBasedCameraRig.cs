using UnityEngine;


namespace UnityStandardAssets.Cameras
{
    public abstract class PivotBasedCameraRig : AbstractTargetFollower
    {
        [HideInInspector]
        public Transform m_Cam;                  // the transform of the camera itself
        protected Transform m_Pivot;                   // the point at which the camera pivots around
        protected Vector3 m_LastTargetPosition;


        // Use this for initialization
        protected virtual void Awake()
        {
            // Needs a Camera in the children. The camera's parent is taken as the pivot, so the
            // camera must sit under a pivot transform.
            m_Cam = GetComponentInChildren<Camera>().transform;
            m_Pivot = m_Cam.parent;
        }

        /// <summary>
        /// Moves the pivot in its parent's space, which shifts the point the camera orbits.
        /// </summary>
        public void SetPivotTransform(Vector3 localPosition)
        {
            m_Pivot.localPosition = localPosition;
        }
    }
}
