// Stand-in for UnityStandardAssets.Vehicles.Car.CarAudio: one looping engine AudioSource whose pitch follows the car's speed.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof(CarController))]
    public class CarAudio : MonoBehaviour
    {
        public AudioClip engineClip;
        public float pitchMin = 1f;
        public float pitchMax = 3f;

        private CarController m_CarController;
        private AudioSource m_EngineSource;

        private void OnEnable()
        {
            m_CarController = GetComponent<CarController>();
            if (m_EngineSource == null)
            {
                GameObject go = new GameObject("EngineAudio");
                go.transform.SetParent(transform, false);
                m_EngineSource = go.AddComponent<AudioSource>();
                m_EngineSource.clip = engineClip;
                m_EngineSource.loop = true;
                m_EngineSource.spatialBlend = 1f;
            }
            m_EngineSource.Play();
        }

        private void OnDisable()
        {
            if (m_EngineSource != null) m_EngineSource.Stop();
        }

        private void Update()
        {
            if (m_EngineSource == null || m_CarController == null) return;
            float speedRatio = m_CarController.MaxSpeed > 0f ? Mathf.Abs(m_CarController.CurrentSpeed) / m_CarController.MaxSpeed : 0f;
            m_EngineSource.pitch = Mathf.Lerp(pitchMin, pitchMax, speedRatio);
        }
    }
}
