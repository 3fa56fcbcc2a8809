/*
 * Hides each listed object at start unless its saved obscured preference equals 1, then destroys
 * this component so the check runs only once.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


[System.Serializable]
public class CheckItem
{
    public string nameObject;
    public GameObject m_object;
}
public class CheckForHave : MonoBehaviour {
    public CheckItem[] m_CheckItemCar;

    void Start () {
        for (int i = 0; i < m_CheckItemCar.Length; i++)
        {
            if (ObscuredPrefs.HasKey(m_CheckItemCar[i].nameObject))
            {
                if (ObscuredPrefs.GetInt(m_CheckItemCar[i].nameObject) != 1)
                {
                    m_CheckItemCar[i].m_object.SetActive(false);
                }
            }
            else {
                // A missing key is treated like any value other than 1, so the object is hidden
                // here too.
                m_CheckItemCar[i].m_object.SetActive(false);
            }
        }
        Destroy(this);
    }
    
    void Update () {
	
	}
}
