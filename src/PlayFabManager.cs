/*
 * Keeps the shop reachable through Instance, which the latest Awake sets.
 */
using UnityEngine;

public class PlayFabManager : MonoBehaviour
{
    public static PlayFabManager Instance { get; private set; }

    public PlayFabShop s_PlayerFabShop;

    void Awake()
    {
        Instance = this;
    }
}
