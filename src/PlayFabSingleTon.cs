using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Signs in to PlayFab with the device's id, once per run, and then raises ActionPlayerConnected.
/// When the menu is opened again after the sign-in, it raises it again so the new menu refreshes.
/// </summary>
public class PlayFabSingleTon : MonoBehaviour
{
    public static event Action ActionPlayerConnected;

    void Start()
    {
        if (PlayFabClientAPI.IsClientLoggedIn())
        {
            PlayerConnected();
            return;
        }

        var request = new LoginWithCustomIDRequest
        {
            CustomId = SystemInfo.deviceUniqueIdentifier,
            CreateAccount = true
        };
        PlayFabClientAPI.LoginWithCustomID(request, (result) =>
        {
            Debug.Log("PVUELog - PlayFab login: " + result.PlayFabId);
            PlayerConnected();
        }, PlayFabFunction.OnPlayFabError);
    }

    void PlayerConnected()
    {
        if (ActionPlayerConnected != null)
            ActionPlayerConnected();
    }
}
