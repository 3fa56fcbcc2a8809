/*
 * Switches the scene between four times of day. It first deactivates every time-of-day object and
 * both lights, then enables one prefab and its light.
 */
using UnityEngine;

public class ManagerTime : MonoBehaviour {

    public GameObject MorningPrefab;
    public GameObject DayPrefab;
    public GameObject DayLight;
    public GameObject EveningPrefab;
    public GameObject NightPrefab;
    public GameObject NightLight;

    public void SetTimeDay(int timeDay)
    {
        MorningPrefab.SetActive(false);
        NightPrefab.SetActive(false);
        DayPrefab.SetActive(false);
        EveningPrefab.SetActive(false);
        NightLight.SetActive(false);
        DayLight.SetActive(false);
        // Values 1 to 3 use DayLight and 4 uses NightLight; any other value leaves everything off.
        switch (timeDay)
        {
            case 1:
                MorningPrefab.SetActive(true);
                DayLight.SetActive(true);
                break;
            case 2:
                DayPrefab.SetActive(true);
                DayLight.SetActive(true);
                break;
            case 3:
                EveningPrefab.SetActive(true);
                DayLight.SetActive(true);
                break;
            case 4:
                NightPrefab.SetActive(true);
                NightLight.SetActive(true);
                break;

        }
    }
}
