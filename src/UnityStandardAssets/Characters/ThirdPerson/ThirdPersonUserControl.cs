using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    [RequireComponent(typeof (ThirdPersonCharacter))]
    public class ThirdPersonUserControl : Photon.MonoBehaviour
    {
        private ThirdPersonCharacter m_Character; // A reference to the ThirdPersonCharacter on the object
        private Transform m_Cam;                  // A reference to the main camera in the scenes transform
        private Vector3 m_CamForward;             // The current forward direction of the camera
        private Vector3 m_Move;
        private bool m_Jump;

        private PlayerSetup s_PlayerSetup;
        private void Start()
        {
            s_PlayerSetup = GetComponent<PlayerSetup>();
            // get the transform of the main camera


            if (Camera.main != null)
            {
                m_Cam = Camera.main.transform;
            }
            else
            {
                Debug.LogWarning(
                    "Warning: no main camera found. Third person character needs a Camera tagged \"MainCamera\", for camera-relative controls.");

                // we use self-relative controls in this case, which probably isn't what the user wants, but hey, we warned them!
            }

            // get the third person character ( this should never be null due to require component )
            m_Character = GetComponent<ThirdPersonCharacter>();
        }

        void Update()
        {
            // In an online room, only the owning client reads input. Other copies do nothing here.
            // Offline or with no room, input is always read.
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !photonView.isMine)
            {
                return;
            }

                // GetButtonDown is true for a single frame, and FixedUpdate may not run on that
                // frame. The press is latched here until FixedUpdate consumes it.
                if (!m_Jump)
                {
                    m_Jump = CrossPlatformInputManager.GetButtonDown("Jump");
                }
            
            
        }

        // Fixed update is called in sync with physics
        private void FixedUpdate()
        {
            // Same ownership rule as Update, so remote copies never push movement into the
            // character.
            if (PhotonNetwork.room != null && !PhotonNetwork.offlineMode && !photonView.isMine)
            {
                return;
            }

            // read inputs
            float h = CrossPlatformInputManager.GetAxis("Horizontal");
            float v = CrossPlatformInputManager.GetAxis("Vertical");
            // Crouch reads the C key directly, not through cross-platform input.
            bool crouch = Input.GetKey(KeyCode.C);
            // calculate move direction to pass to character
            if (m_Cam != null)
            {
                // calculate camera relative direction to move:
                m_CamForward = Vector3.Scale(m_Cam.forward, new Vector3(1, 0, 1)).normalized;
                // Camera forward is flattened to the ground plane, so pitching the camera doesn't
                // tilt or slow movement. With both axes at 1, the diagonal has a length of about
                // 1.41.
                m_Move = v*m_CamForward + h*m_Cam.right;
            }
            else
            {
                // we use world-relative directions in the case of no main camera
                m_Move = v*Vector3.forward + h*Vector3.right;
            }

            // pass all parameters to the character control script
            m_Character.Move(m_Move, crouch, m_Jump);
            // Cleared after use so one press produces exactly one jump.
            m_Jump = false;
        }
    }
}
