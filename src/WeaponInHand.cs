/*
 * Groups a weapon, its UI object and bullet Text, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WeaponInHand
{
    public GameObject Weapon;
    public GameObject WeaponImageUI;
    public Text BulletsUIText;
}
