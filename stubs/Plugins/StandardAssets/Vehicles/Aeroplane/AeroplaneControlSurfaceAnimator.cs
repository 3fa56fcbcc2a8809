// Stand-in for UnityStandardAssets.Vehicles.Aeroplane.AeroplaneControlSurfaceAnimator: turns the control-surface transforms by the plane's inputs.
using System;
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneControlSurfaceAnimator : MonoBehaviour
    {
        [Serializable]
        public class ControlSurface
        {
            public enum Type
            {
                Aileron,
                Elevator,
                Rudder,
            }

            public Transform transform;
            public float amount = 20f;   // degrees at full input
            public Type type;
            [HideInInspector] public Quaternion originalLocalRotation;
        }

        [SerializeField] private ControlSurface[] m_ControlSurfaces = new ControlSurface[0];

        private AeroplaneController m_Plane;

        private void Start()
        {
            m_Plane = GetComponent<AeroplaneController>();
            foreach (ControlSurface surface in m_ControlSurfaces)
            {
                if (surface.transform != null) surface.originalLocalRotation = surface.transform.localRotation;
            }
        }

        private void Update()
        {
            if (m_Plane == null) return;
            foreach (ControlSurface surface in m_ControlSurfaces)
            {
                if (surface.transform == null) continue;
                Quaternion turn;
                switch (surface.type)
                {
                    case ControlSurface.Type.Aileron:
                        turn = Quaternion.Euler(surface.amount * m_Plane.RollInput, 0f, 0f);
                        break;
                    case ControlSurface.Type.Elevator:
                        turn = Quaternion.Euler(surface.amount * -m_Plane.PitchInput, 0f, 0f);
                        break;
                    default:
                        turn = Quaternion.Euler(0f, surface.amount * m_Plane.YawInput, 0f);
                        break;
                }
                surface.transform.localRotation = surface.originalLocalRotation * turn;
            }
        }
    }
}
