/*
 * An empty component that adds no data or behaviour to its GameObject.
 */
using UnityEngine;

public class ControlPanel : MonoBehaviour
{
}
