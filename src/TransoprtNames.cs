/*
 * Groups the UI text slots that show names for a transport.
 */
using UnityEngine.UI;

[System.Serializable]
public class TransoprtNames
{
    public Text[] slotName;
}
