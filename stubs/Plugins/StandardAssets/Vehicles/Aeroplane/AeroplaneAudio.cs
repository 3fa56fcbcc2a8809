// Stand-in for UnityStandardAssets.Vehicles.Aeroplane.AeroplaneAudio: one looping engine AudioSource whose pitch follows the throttle.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    public class AeroplaneAudio : MonoBehaviour
    {
        public AudioClip m_EngineSound;
        public float m_EngineMinThrottlePitch = 0.4f;
        public float m_EngineMaxThrottlePitch = 2f;

        private AeroplaneController m_Plane;
        private AudioSource m_EngineSoundSource;

        private void OnEnable()
        {
            m_Plane = GetComponent<AeroplaneController>();
            if (m_EngineSoundSource == null)
            {
                GameObject go = new GameObject("EngineAudio");
            go.transform.SetParent(transform, false);
            m_EngineSoundSource = go.AddComponent<AudioSource>();
                m_EngineSoundSource.clip = m_EngineSound;
                m_EngineSoundSource.loop = true;
                m_EngineSoundSource.spatialBlend = 1f;
            }
            m_EngineSoundSource.Play();
        }

        private void OnDisable()
        {
            if (m_EngineSoundSource != null) m_EngineSoundSource.Stop();
        }

        private void Update()
        {
            if (m_EngineSoundSource == null || m_Plane == null) return;
            m_EngineSoundSource.pitch = Mathf.Lerp(m_EngineMinThrottlePitch, m_EngineMaxThrottlePitch, m_Plane.Throttle);
        }
    }
}
