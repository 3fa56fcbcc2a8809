/*
 * Keeps the latest instance and static values for weapon skin ids and time of day behind simple
 * get and set methods; skins are stored both statically and in this instance's field.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class SavesAllFunctions : MonoBehaviour {

    public static SavesAllFunctions Instance { get; private set; }

    public static bool Local;
    public static int TimeDay = 1;

    public ObscuredInt[] weapons;
    public static ObscuredInt[] CurrentWeaponSkins;

    void Awake()
    {
        Instance = this;
    }

    void Start () {
       
    }

    public void ChangeCurrentWeaponSkins(ObscuredInt[] skins)
    {
        CurrentWeaponSkins = skins;
        weapons = skins;
    }

    public ObscuredInt[] returnSkins()
    {
        return CurrentWeaponSkins;
    }

    public void ChangeTimeDay(int time)
    {
        TimeDay = time;
    }

    public int GetTimeDay()
    {
        return TimeDay;
    }

   
	void Update () {
	
	}

    public void PlayerDisconnect()
    {
        // Destroys only this component; its GameObject and the static values remain.
        Destroy(this);
    }
}
