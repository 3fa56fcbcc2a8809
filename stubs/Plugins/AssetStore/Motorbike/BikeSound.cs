// Stand-in for the motorbike asset's BikeSound: one looping engine AudioSource whose pitch follows the bike's engine rpm.
using UnityEngine;

public class BikeSound : MonoBehaviour
{
    public AudioClip engineClip;
    public float pitchMin = 0.8f;
    public float pitchMax = 2.5f;

    private BikeController m_Bike;
    private AudioSource m_EngineSource;

    private void OnEnable()
    {
        m_Bike = GetComponent<BikeController>();
        if (m_EngineSource == null)
        {
            GameObject go = new GameObject("BikeEngineAudio");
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
        if (m_EngineSource == null || m_Bike == null) return;
        float rpmRatio = m_Bike.MaxEngineRPM > 0f ? m_Bike.EngineRPM / m_Bike.MaxEngineRPM : 0f;
        m_EngineSource.pitch = Mathf.Lerp(pitchMin, pitchMax, rpmRatio);
    }
}
