/*
 * Only bundles scene references and has no behaviour; Serializable lets a MonoBehaviour field of
 * this type show and save them in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EscapeMenu
{
    public GameObject Escape;
    public GameObject CanvasRestart;
    public GameObject YouKick;
    public GameObject PlayerStatusCanvas;
    public GameObject PlayerControl;
    public GameObject CarControl;
    public GameObject HeliControl;
    public GameObject BikeControl;
    public GameObject TankControl;
    public GameObject RTCMAINCamera;
    public GameObject m_WeaponMenu;
    public GameObject m_SpawnKickPlayer;
    public Transform m_TransformKickPlayer;
    /// <summary>
    /// Starts empty rather than null until it is filled.
    /// </summary>
    public List<GameObject> m_ListPlayerKick = new List<GameObject>();
}
