// Stand-in for UnityStandardAssets.Cameras.AbstractTargetFollower: the base of the camera rigs (FreeLookCam, AutoCam), which move after a target in the fixed step or after the frame's updates.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        public enum UpdateType { FixedUpdate, LateUpdate }

        [SerializeField] protected Transform m_Target;
        // With no target, or an inactive one, the rig takes the object tagged "Player".
        public bool m_AutoTargetPlayer = true;
        // The step in which FollowTarget runs.
        public UpdateType m_UpdateType;

        protected Rigidbody targetRigidbody;

        public Transform Target { get { return m_Target; } }

        public void SetTarget(Transform target)
        {
            m_Target = target;
            targetRigidbody = target != null ? target.GetComponent<Rigidbody>() : null;
        }

        public void ChangeUpdateType(UpdateType updateType) { m_UpdateType = updateType; }

        protected abstract void FollowTarget(float deltaTime);

        void Start()
        {
            if (m_AutoTargetPlayer) TakePlayer();
            if (m_Target != null) targetRigidbody = m_Target.GetComponent<Rigidbody>();
        }

        void FixedUpdate() { Step(UpdateType.FixedUpdate); }

        void LateUpdate() { Step(UpdateType.LateUpdate); }

        void Step(UpdateType step)
        {
            if (m_AutoTargetPlayer && (m_Target == null || !m_Target.gameObject.activeSelf)) TakePlayer();
            if (m_UpdateType == step) FollowTarget(Time.deltaTime);
        }

        void TakePlayer()
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player != null) SetTarget(player.transform);
        }
    }
}
