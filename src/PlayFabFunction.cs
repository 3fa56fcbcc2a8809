/*
 * Gives static PlayFab helpers: AddVirtualCurrency sends a currency change only after login and
 * logs the new balance. OnPlayFabError is the failure callback that it and the login code share.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

public static class PlayFabFunction
{
    /// <summary>
    /// Adds amount to the logged-in player's balance of currency; does nothing before login.
    /// </summary>
    public static void AddVirtualCurrency(string currency, int amount)
    {
        if (!PlayFabClientAPI.IsClientLoggedIn())
            return;

        var request = new AddUserVirtualCurrencyRequest
        {
            VirtualCurrency = currency,
            Amount = amount
        };
        // The answer comes later; adding 50 to a balance of 100 logs "+ 50 = 150".
        PlayFabClientAPI.AddUserVirtualCurrency(request,
            (result) => { Debug.Log("PVUELog - " + result.VirtualCurrency + " + " + result.BalanceChange + " = " + result.Balance); },
            OnPlayFabError);
    }

    public static void OnPlayFabError(PlayFabError error)
    {
        Debug.LogError("PVUELog - PlayFab error: " + error.GenerateErrorReport());
    }
}
