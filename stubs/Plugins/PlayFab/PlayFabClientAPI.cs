// Stand-in for PlayFab.PlayFabClientAPI: client calls answered by the in-process PlayFabServer, callbacks on a later frame.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        public static bool IsClientLoggedIn()
        {
            return PlayFabServer.LoggedIn != null;
        }

        /// <summary>
        /// Each call here ignores customData and extraHeaders; the real API returns customData on
        /// its result or error.
        /// </summary>
        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Respond(false, errorCallback, () =>
            {
                if (string.IsNullOrEmpty(request.CustomId))
                    return Fail(errorCallback, PlayFabErrorCode.InvalidParams, "CustomId is required");
                PlayFabServer.Account account;
                if (!PlayFabServer.Accounts.TryGetValue(request.CustomId, out account))
                {
                    if (request.CreateAccount != true)
                        return Fail(errorCallback, PlayFabErrorCode.AccountNotFound, "User not found");
                    // Ids count up in hex, so the first account gets "0000000000000001"; the real
                    // service assigns its own ids.
                    account = new PlayFabServer.Account { PlayFabId = (PlayFabServer.Accounts.Count + 1).ToString("X16") };
                    PlayFabServer.Accounts[request.CustomId] = account;
                }
                PlayFabServer.LoggedIn = account;
                var result = new LoginResult { PlayFabId = account.PlayFabId };
                // Only PlayFabId is filled; the real LoginResult also carries a session ticket and
                // whether the account was new.
                return () => resultCallback?.Invoke(result);
            });
        }

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Respond(true, errorCallback, () =>
            {
                var account = PlayFabServer.LoggedIn;
                var result = new GetUserInventoryResult
                {
                    Inventory = new List<ItemInstance>(account.Inventory),
                    VirtualCurrency = new Dictionary<string, int>()
                };
                foreach (var currency in PlayFabServer.Currencies)
                    result.VirtualCurrency[currency] = PlayFabServer.Balance(currency);
                return () => resultCallback?.Invoke(result);
            });
        }

        public static void PurchaseItem(PurchaseItemRequest request, Action<PurchaseItemResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Respond(true, errorCallback, () =>
            {
                var account = PlayFabServer.LoggedIn;
                // Any item id and any price are accepted and CatalogVersion is ignored; the real
                // service checks the item and its price against the catalog.
                if (string.IsNullOrEmpty(request.ItemId) || string.IsNullOrEmpty(request.VirtualCurrency))
                    return Fail(errorCallback, PlayFabErrorCode.InvalidParams, "ItemId and VirtualCurrency are required");
                int balance;
                account.Balances.TryGetValue(request.VirtualCurrency, out balance);
                if (balance < request.Price)
                    return Fail(errorCallback, PlayFabErrorCode.InsufficientFunds, "Insufficient funds: " + request.VirtualCurrency + " " + balance + " < " + request.Price);
                if (request.Price != 0)
                    account.Balances[request.VirtualCurrency] = balance - request.Price;
                var result = new PurchaseItemResult { Items = new List<ItemInstance> { PlayFabServer.Grant(account, request.ItemId) } };
                return () => resultCallback?.Invoke(result);
            });
        }

        public static void AddUserVirtualCurrency(AddUserVirtualCurrencyRequest request, Action<ModifyUserVirtualCurrencyResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Respond(true, errorCallback, () =>
            {
                var account = PlayFabServer.LoggedIn;
                // Any logged-in client may add currency here; the real client call is refused
                // unless the title allows it.
                if (string.IsNullOrEmpty(request.VirtualCurrency))
                    return Fail(errorCallback, PlayFabErrorCode.InvalidParams, "VirtualCurrency is required");
                int balance;
                account.Balances.TryGetValue(request.VirtualCurrency, out balance);
                balance += request.Amount;
                account.Balances[request.VirtualCurrency] = balance;
                var result = new ModifyUserVirtualCurrencyResult { VirtualCurrency = request.VirtualCurrency, Balance = balance, BalanceChange = request.Amount };
                return () => resultCallback?.Invoke(result);
            });
        }

        public static void RedeemCoupon(RedeemCouponRequest request, Action<RedeemCouponResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Respond(true, errorCallback, () =>
            {
                string[] items;
                // A code stays in Coupons after use, so it can be redeemed again; real coupon
                // codes are used up.
                if (!PlayFabServer.Coupons.TryGetValue(request.CouponCode, out items))
                    return Fail(errorCallback, PlayFabErrorCode.CouponCodeNotFound, "Coupon code not found: " + request.CouponCode);
                var result = new RedeemCouponResult { GrantedItems = new List<ItemInstance>() };
                foreach (var itemId in items)
                    result.GrantedItems.Add(PlayFabServer.Grant(PlayFabServer.LoggedIn, itemId));
                return () => resultCallback?.Invoke(result);
            });
        }

        public static void UnlockContainerItem(UnlockContainerItemRequest request, Action<UnlockContainerItemResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
        {
            Respond(true, errorCallback, () =>
            {
                var account = PlayFabServer.LoggedIn;
                string[] contents;
                var container = account.Inventory.Find(i => i.ItemId == request.ContainerItemId);
                if (container == null || !PlayFabServer.Containers.TryGetValue(request.ContainerItemId, out contents))
                    return Fail(errorCallback, PlayFabErrorCode.ItemNotOwned, "No container " + request.ContainerItemId + " in the inventory");
                account.Inventory.Remove(container);
                var granted = new List<ItemInstance>();
                foreach (var itemId in contents)
                    granted.Add(PlayFabServer.Grant(account, itemId));
                var result = new UnlockContainerItemResult { GrantedItems = granted };
                return () => resultCallback?.Invoke(result);
            });
        }

        static Action Fail(Action<PlayFabError> errorCallback, PlayFabErrorCode code, string message)
        {
            var error = new PlayFabError(code, message);
            return () => errorCallback?.Invoke(error);
        }

        // Handles the call on a later frame, like a web request: the service does its work, then the one callback runs.
        static void Respond(bool needsLogin, Action<PlayFabError> errorCallback, Func<Action> handle)
        {
            Host.Schedule(0f, () =>
            {
                if (needsLogin && PlayFabServer.LoggedIn == null)
                    Fail(errorCallback, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method")();
                else
                    handle()();
            });
        }
    }
}
