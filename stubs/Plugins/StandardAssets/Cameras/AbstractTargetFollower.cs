// Stand-in for UnityStandardAssets.Cameras.AbstractTargetFollower: follows a target in the chosen update step.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        public enum UpdateType
        {
            FixedUpdate,
            LateUpdate,
            ManualUpdate,
        }

        [SerializeField] protected Transform m_Target;
        public bool m_AutoTargetPlayer = true;
        public UpdateType m_UpdateType;

        protected Rigidbody targetRigidbody;

        protected virtual void Start()
        {
            if (m_AutoTargetPlayer)
            {
                FindAndTargetPlayer();
            }
            if (m_Target == null) return;
            targetRigidbody = m_Target.GetComponent<Rigidbody>();
        }

        private void FixedUpdate()
        {
            if (m_AutoTargetPlayer && (m_Target == null || !m_Target.gameObject.activeSelf))
            {
                FindAndTargetPlayer();
            }
            if (m_UpdateType == UpdateType.FixedUpdate)
            {
                FollowTarget(Time.deltaTime);
            }
        }

        private void LateUpdate()
        {
            if (m_AutoTargetPlayer && (m_Target == null || !m_Target.gameObject.activeSelf))
            {
                FindAndTargetPlayer();
            }
            if (m_UpdateType == UpdateType.LateUpdate)
            {
                FollowTarget(Time.deltaTime);
            }
        }

        public void ManualUpdate()
        {
            if (m_AutoTargetPlayer && (m_Target == null || !m_Target.gameObject.activeSelf))
            {
                FindAndTargetPlayer();
            }
            if (m_UpdateType == UpdateType.ManualUpdate)
            {
                FollowTarget(Time.deltaTime);
            }
        }

        protected abstract void FollowTarget(float deltaTime);

        public void FindAndTargetPlayer()
        {
            GameObject targetObj = GameObject.FindGameObjectWithTag("Player");
            if (targetObj)
            {
                SetTarget(targetObj.transform);
            }
        }

        public virtual void SetTarget(Transform newTransform)
        {
            m_Target = newTransform;
            targetRigidbody = newTransform != null ? newTransform.GetComponent<Rigidbody>() : null;
        }

        public void ChangeUpdateType(UpdateType updateType)
        {
            m_UpdateType = updateType;
        }

        public Transform Target
        {
            get { return m_Target; }
        }
    }
}
