/*
 * Plays a tank's engine sounds through child objects that each carry a 3D AudioSource. On enable a
 * one-shot start-up sound is created and removed once its clip ends, then looping idle and running
 * sources are created; on disable those two looping sources are destroyed.
 */
using UnityEngine;

public class RTCTankAudio : MonoBehaviour
{
    private RTCTankController s_TankController;

    private bool m_StartedSound;

    public AudioSource engineStartUpAudio;
    public AudioSource engineIdleAudio;
    public AudioSource engineRunningAudio;

    public AudioClip engineStartUpAudioClip;
    public AudioClip engineIdleAudioClip;
    public AudioClip engineRunningAudioClip;

    private void StartSound()
    {

    }

    void Update()
    {

    }

    private void OnEnable()
    {
        EngineStart();
        // Both loops start playing at once, idle at half volume and running silent.
        SoundsInit();
    }

    private void OnDisable()
    {
        StopSound();
    }

    private void StopSound()
    {
        // Only the looping sources are destroyed here; the start-up source destroys itself after
        // its clip length.
        Destroy(engineIdleAudio.gameObject);
        Destroy(engineRunningAudio.gameObject);
        m_StartedSound = false;
    }

    private void EngineStart()
    {
        engineStartUpAudio = CreateAudioSource("engineStartUpAudio", 5, 0, engineStartUpAudioClip, false, true, true);
    }

    private void SoundsInit()
    {
        engineIdleAudio = CreateAudioSource("engineIdleAudio", 5, 0.5f, engineIdleAudioClip, true, true, false);
        engineRunningAudio = CreateAudioSource("engineRunningAudio", 5, 0, engineRunningAudioClip, true, true, false);
    }

    /// <summary>
    /// Builds a child object at this transform's position and rotation, adds a fully 3D AudioSource
    /// (spatialBlend 1) with the given settings, optionally plays it, and optionally destroys it
    /// after audioClip.length seconds.
    /// </summary>
    public AudioSource CreateAudioSource(string audioName, float minDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        GameObject newAudio = new GameObject(audioName);
        newAudio.transform.position = transform.position;
        newAudio.transform.rotation = transform.rotation;
        newAudio.transform.parent = transform;

        newAudio.AddComponent<AudioSource>();

        newAudio.GetComponent<AudioSource>().minDistance = minDistance;
        newAudio.GetComponent<AudioSource>().volume = volume;
        newAudio.GetComponent<AudioSource>().clip = audioClip;
        newAudio.GetComponent<AudioSource>().loop = loop;
        newAudio.GetComponent<AudioSource>().spatialBlend = 1;

        if (playNow)
            newAudio.GetComponent<AudioSource>().Play();

        if (destroyAfterFinished)
            Destroy(newAudio, audioClip.length);

        return newAudio.GetComponent<AudioSource>();
    }
}
