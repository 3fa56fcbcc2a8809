// Stand-in for the PlayFab client request/result models (PlayFab.ClientModels) that the scripts use.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        public bool? CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
    }

    public class ItemInstance
    {
        public string ItemId;
        public string ItemInstanceId;
    }

    public class GetUserInventoryRequest
    {
    }

    public class GetUserInventoryResult
    {
        public List<ItemInstance> Inventory;
        public Dictionary<string, int> VirtualCurrency;
    }

    public class PurchaseItemRequest
    {
        public string ItemId;
        public string VirtualCurrency;
        public int Price;
        /// <summary>
        /// This stub ignores CatalogVersion; PlayFab uses it to pick the catalog, the primary one
        /// when null.
        /// </summary>
        public string CatalogVersion;
    }

    public class PurchaseItemResult
    {
        public List<ItemInstance> Items;
    }

    public class RedeemCouponRequest
    {
        public string CouponCode;
        public string CatalogVersion;
    }

    public class RedeemCouponResult
    {
        public List<ItemInstance> GrantedItems;
    }

    public class UnlockContainerItemRequest
    {
        public string ContainerItemId;
        public string CatalogVersion;
    }

    public class UnlockContainerItemResult
    {
        public List<ItemInstance> GrantedItems;
    }

    public class AddUserVirtualCurrencyRequest
    {
        public string VirtualCurrency;
        public int Amount;
    }

    public class ModifyUserVirtualCurrencyResult
    {
        public string VirtualCurrency;
        public int Balance;
        public int BalanceChange;
    }
}
