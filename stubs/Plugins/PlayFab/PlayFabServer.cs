// Stand-in for the PlayFab service itself: the accounts, inventories and balances the client API works on (host-facing).
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabServer
    {
        internal class Account
        {
            public string PlayFabId;
            public readonly List<ItemInstance> Inventory = new List<ItemInstance>();
            public readonly Dictionary<string, int> Balances = new Dictionary<string, int>();
        }

        internal static readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        internal static readonly Dictionary<string, string[]> Containers = new Dictionary<string, string[]>();
        internal static readonly Dictionary<string, string[]> Coupons = new Dictionary<string, string[]>();
        internal static readonly string[] Currencies = { "GM", "CR" };   // the title's virtual currencies
        internal static Account LoggedIn;
        static int nextInstance;

        public static void Reset()
        {
            Accounts.Clear();
            Containers.Clear();
            Coupons.Clear();
            LoggedIn = null;
            nextInstance = 0;
        }

        // Declares a catalog item as a container that unlocks into the given item ids (the stand-in holds none otherwise).
        public static void AddContainer(string itemId, params string[] contents)
        {
            Containers[itemId] = contents;
        }

        // Declares a coupon code that grants the given item ids (the stand-in holds none otherwise).
        public static void AddCoupon(string code, params string[] itemIds)
        {
            Coupons[code] = itemIds;
        }

        public static int Balance(string currency)
        {
            int balance;
            return LoggedIn != null && LoggedIn.Balances.TryGetValue(currency, out balance) ? balance : 0;
        }

        public static bool Owns(string itemId)
        {
            return LoggedIn != null && LoggedIn.Inventory.Exists(i => i.ItemId == itemId);
        }

        internal static ItemInstance Grant(Account account, string itemId)
        {
            nextInstance++;
            var item = new ItemInstance { ItemId = itemId, ItemInstanceId = nextInstance.ToString("X16") };
            account.Inventory.Add(item);
            return item;
        }
    }
}
