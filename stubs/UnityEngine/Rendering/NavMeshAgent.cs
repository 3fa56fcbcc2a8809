// Stand-in for UnityEngine.AI.NavMeshAgent: no navmesh; each frame it moves its transform straight toward the destination at `speed` and stops within stoppingDistance.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        [SerializeField] float m_Speed = 3.5f;
        [SerializeField] float m_StoppingDistance;

        [NonSerialized] bool m_HasPath;
        [NonSerialized] bool m_IsStopped;
        [NonSerialized] Vector3 m_Destination;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }
        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            // Always true in this stub, which has no navmesh; Unity returns false when the
            // destination cannot be requested.
            return true;
        }

        public void Stop() { m_IsStopped = true; }

        void Update()
        {
            if (!m_HasPath || m_IsStopped || Time.deltaTime <= 0f) return;
            Vector3 toTarget = m_Destination - transform.position;
            float distance = toTarget.magnitude;
            if (distance <= m_StoppingDistance) return;
            float step = Mathf.Min(m_Speed * Time.deltaTime, distance - m_StoppingDistance);
            transform.position += toTarget / distance * step;
        }
    }
}
