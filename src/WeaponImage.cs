/*
 * Pairs an Image with a GameObject for the Inspector and has no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class WeaponImage
{
    public Image WeaponImageUi;
    public GameObject WeaponChangeImageUI;
}
