// Stand-in for UnityStandardAssets.Characters.ThirdPerson.ThirdPersonCharacter: plain velocity walking, turning and jumping.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonCharacter : MonoBehaviour
    {
        [SerializeField] float m_MovingTurnSpeed = 360f;
        [SerializeField] float m_StationaryTurnSpeed = 180f;
        [SerializeField] float m_JumpPower = 6f;
        [SerializeField] float m_MoveSpeedMultiplier = 5f;
        [SerializeField] float m_GroundCheckDistance = 0.1f;

        private Rigidbody m_Rigidbody;
        private Animator m_Animator;
        private bool m_IsGrounded;
        private float m_TurnAmount;
        private float m_ForwardAmount;

        private void Awake()
        {
            m_Rigidbody = GetComponent<Rigidbody>();
            m_Animator = GetComponent<Animator>();
        }

        /// <summary>
        /// Crouching here only blocks the jump. The Standard Assets character also shrinks its
        /// capsule and moves by the Animator's root motion, while this stub sets the Rigidbody
        /// velocity straight from move times m_MoveSpeedMultiplier.
        /// </summary>
        public void Move(Vector3 move, bool crouch, bool jump)
        {
            if (move.magnitude > 1f) move.Normalize();
            m_IsGrounded = CheckGroundStatus();

            Vector3 local = transform.InverseTransformDirection(move);
            m_TurnAmount = (local.x == 0f && local.z == 0f) ? 0f : Mathf.Atan2(local.x, local.z);
            m_ForwardAmount = local.z;

            // Turn toward the move direction, faster when moving forward.
            float turnSpeed = Mathf.Lerp(m_StationaryTurnSpeed, m_MovingTurnSpeed, m_ForwardAmount);
            transform.Rotate(0f, m_TurnAmount * turnSpeed * Time.deltaTime, 0f);

            Vector3 horizontal = new Vector3(move.x, 0f, move.z) * m_MoveSpeedMultiplier;
            if (m_Rigidbody != null)
            {
                float up = m_Rigidbody.velocity.y;
                if (jump && !crouch && m_IsGrounded)
                {
                    up = m_JumpPower;
                    m_IsGrounded = false;
                }
                m_Rigidbody.velocity = new Vector3(horizontal.x, up, horizontal.z);
            }
            else
            {
                transform.position += horizontal * Time.deltaTime;
            }

            if (m_Animator != null)
            {
                m_Animator.SetFloat("Forward", m_ForwardAmount);
                m_Animator.SetFloat("Turn", m_TurnAmount);
            }
        }

        // A short downward ray from just above the feet; the character's own colliders are skipped.
        private bool CheckGroundStatus()
        {
            Vector3 origin = transform.position + Vector3.up * 0.1f;
            float left = 0.1f + m_GroundCheckDistance;
            RaycastHit hit;
            while (left > 0f && Physics.Raycast(origin, Vector3.down, out hit, left))
            {
                if (hit.transform != transform) return true;
                float step = hit.distance + 0.01f;
                origin += Vector3.down * step;
                left -= step;
            }
            return false;
        }
    }
}
