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
        [NonSerialized] Vector3 m_Velocity;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }
        public float stoppingDistance { get { return m_StoppingDistance; } set { m_StoppingDistance = value; } }
        public bool isStopped { get { return m_IsStopped; } set { m_IsStopped = value; } }
        public Vector3 velocity { get { return m_Velocity; } }

        public Vector3 destination { get { return m_Destination; } set { SetDestination(value); } }

        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public void Stop() { m_IsStopped = true; }

        public void Resume() { m_IsStopped = false; }

        void Update()
        {
            m_Velocity = Vector3.zero;
            if (!m_HasPath || m_IsStopped || Time.deltaTime <= 0f) return;
            Vector3 toTarget = m_Destination - transform.position;
            float distance = toTarget.magnitude;
            if (distance <= m_StoppingDistance) return;
            float step = Mathf.Min(m_Speed * Time.deltaTime, distance - m_StoppingDistance);
            Vector3 move = toTarget / distance * step;
            transform.position += move;
            m_Velocity = move / Time.deltaTime;
        }
    }
}
