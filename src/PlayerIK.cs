using UnityEngine;

/// <summary>
/// pos is where the player aims. Other players get it, and the previous one in oldPos, from
/// PlayerMain.OnPhotonSerializeView.
/// </summary>
public class PlayerIK : MonoBehaviour
{
    [HideInInspector]
    public Vector3 pos;
    [HideInInspector]
    public Vector3 oldPos;
}
