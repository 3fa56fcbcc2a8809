// Stand-in for the Standard Assets sample PauseMenu: MenuOff restores the time scale and volume it found on waking.
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    private float m_TimeScaleRef = 1f;
    private float m_VolumeRef = 1f;

    private void Awake()
    {
        m_TimeScaleRef = Time.timeScale;
        m_VolumeRef = AudioListener.volume;
    }

    public void MenuOff()
    {
        Time.timeScale = m_TimeScaleRef;
        AudioListener.volume = m_VolumeRef;
    }
}
