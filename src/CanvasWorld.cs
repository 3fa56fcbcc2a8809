/*
 * Groups three canvas objects so the inspector can assign them together.
 */
using UnityEngine;
[System.Serializable]
public class CanvasWorld
{
    public GameObject StartCanvas;
    public GameObject PlayerListCanvas;
    public GameObject Canvas;
}
