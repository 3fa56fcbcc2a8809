// Shared part of the engine-sound stand-ins (CarAudio, BikeSound): one looping engine AudioSource whose pitch follows a 0..1 ratio.
using UnityEngine;

public abstract class EngineSound : MonoBehaviour
{
    public AudioClip engineClip;
    public float pitchMin = 1f;
    public float pitchMax = 3f;

    private AudioSource m_EngineSource;

    // The engine's load, 0 at idle to 1 at full: speed or rpm over its maximum.
    protected abstract float EngineRatio();

    private void OnEnable()
    {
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
        if (m_EngineSource != null) m_EngineSource.pitch = Mathf.Lerp(pitchMin, pitchMax, EngineRatio());
    }
}
