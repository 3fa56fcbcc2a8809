// Stand-in for UnityStandardAssets.Vehicles.Aeroplane.AeroplaneUserControl2Axis: horizontal rolls, vertical pitches, Fire1 air-brakes, else full throttle.
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    [RequireComponent(typeof(AeroplaneController))]
    public class AeroplaneUserControl2Axis : MonoBehaviour
    {
        private AeroplaneController m_Aeroplane;

        private void Awake()
        {
            m_Aeroplane = GetComponent<AeroplaneController>();
        }

        private void FixedUpdate()
        {
            float roll = CrossPlatformInputManager.GetAxis("Horizontal");
            float pitch = CrossPlatformInputManager.GetAxis("Vertical");
            bool airBrakes = CrossPlatformInputManager.GetButton("Fire1");
            float throttle = airBrakes ? -1f : 1f;
            m_Aeroplane.Move(roll, pitch, 0f, throttle, airBrakes);
        }
    }
}
