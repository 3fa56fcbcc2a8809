/*
 * Connects the settings menu widgets to saved preferences. Sensitivity and volume are read from
 * ObscuredPrefs into sliders and labels, and the slider callbacks write them back. Language and
 * quality changes go to LocalManager and QualitySettings.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class Setting : MonoBehaviour
{
    public Image[] FlagsObjects;
    public Slider SensivitySlider;
    public Text currentSensivityText;
    public Slider AudioSlider;
    public Text AudioVolumeText;

    void Start()
    {
        SpriteLanguageChange();
        if (ObscuredPrefs.HasKey("Sensivity"))
        {
            float s = ObscuredPrefs.GetFloat("Sensivity");
            // Truncates to one decimal: 2.37 becomes (int)23.7 = 23, then 2.3.
            s = (int)(s * 10) / 10f;
            SensivitySlider.value = s;
            currentSensivityText.text = "" + s;
        }
    }

    public void OnStartVolume()
    {
        // Volume is stored as a 0–1 fraction but shown as 0–100. When no key is saved it defaults
        // to 100, which is full volume.
        float NumVolume = ObscuredPrefs.HasKey("MainVolume")?ObscuredPrefs.GetFloat("MainVolume") *100f:100;
        AudioVolumeText.text = "" + NumVolume;
        AudioSlider.value = NumVolume;
        AudioListener.volume = NumVolume   / 100f;
    }

    public void setQuality(int level)
    {
        QualitySettings.SetQualityLevel(level);
        ObscuredPrefs.SetInt("QualitySetting", level);
    }

    public void ChangeSensivity()
    {
        float s = SensivitySlider.value;
        ObscuredPrefs.SetFloat("Sensivity", s);
        s = (int)(s * 10) / 10f;
        currentSensivityText.text = ""+s;
    }

    public void ChangeLanguage()
    {
        // The language must advance before the flags are refreshed, or the flags would show the
        // previous language.
        LocalManager.Instance.NextLanguage();
        SpriteLanguageChange();
    }
    public void SpriteLanguageChange()
    {
        for (int i = 0; i < FlagsObjects.Length; i++)
        {
            FlagsObjects[i].sprite = LocalManager.Instance.GetFlag();
        }
    }
    public void ChangeSound(float value)
    {
       
          
        // Rounds to a whole percent, so 47.6 becomes 48. That gives a listener volume of 0.48,
        // which is also the value saved.
        float roundInt = Mathf.RoundToInt(value);
        AudioSlider.value = roundInt;
        AudioVolumeText.text = ""+roundInt;
        AudioListener.volume = roundInt / 100f;

        ObscuredPrefs.SetFloat("MainVolume", (roundInt / 100f));

    }


}
