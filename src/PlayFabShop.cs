/*
 * Mirrors the player's PlayFab virtual currency balances and owned items into UI texts and
 * ObscuredPrefs, and runs item purchases, container purchases and unlocks, and coupon redemption.
 * Start shows balances cached from earlier runs. When the PlayFab singleton reports a connection,
 * balances and inventory are fetched again from the server. Purchases show a loading panel, check
 * the inventory for the item, then buy it and invoke the purch callback. Container purchases chain
 * into an unlock before the loading panel closes.
 */
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine.UI;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayFabShop : MonoBehaviour {


	public Text[] m_MyCoinsSC;
	public Text[] m_MyCoinsCR;
	public GameObject PurchaseItemLoading;
	public GameObject PanelsItems;
	public GameObject MainShopMenu;


	public delegate void purchaseDel();
	/// <summary>
	/// Invoked after every successful PurchaseItem, so it must be assigned before a purchase
	/// completes.
	/// </summary>
	public purchaseDel purch;

	public InputField couponsInputField;

    void Start()
    {
        // The GM balance is cached under the key CoinsSC and CR under CoinsCR, so these show the
        // last known values before any server reply arrives.
        if (ObscuredPrefs.HasKey("CoinsSC"))      
        SetMyCoins("GM", ObscuredPrefs.GetInt("CoinsSC"));
		if (ObscuredPrefs.HasKey("CoinsCR"))
			SetMyCoins("CR", ObscuredPrefs.GetInt("CoinsCR"));
	}

	void OnEnable()
	{
		// Subscribing in OnEnable and removing in OnDisable keeps a disabled shop from receiving
		// connection callbacks.
		PlayFabSingleTon.ActionPlayerConnected += SetPlayerItemsAndMoney;
	}
	void OnDisable()
	{
		PlayFabSingleTon.ActionPlayerConnected -= SetPlayerItemsAndMoney;
	}


	public void SetPlayerItemsAndMoney()
	{
		// Each of these three calls sends its own inventory request, and the replies may arrive in
		// any order.
		ShowVirtualCurrency("GM");
		ShowVirtualCurrency("CR");
		SetItemsInventory();

	}

	/// <summary>
	/// Does nothing unless the client is logged in. With a null currency code, the balance lookup
	/// is skipped and only a log line is written.
	/// </summary>
	public void ShowVirtualCurrency(string VirtualCurrency =null)
	{
		if (PlayFabClientAPI.IsClientLoggedIn())
		{
			var request = new GetUserInventoryRequest();

			PlayFabClientAPI.GetUserInventory(request,
				(result) =>
				{
					int balance;
					if (VirtualCurrency != null && result.VirtualCurrency != null && result.VirtualCurrency.TryGetValue(VirtualCurrency, out balance))
						SetMyCoins(VirtualCurrency, balance);
					else
						Debug.Log("PVUELog - Virtual Currency '" + VirtualCurrency + "' was not found in the user inventory (Client)!");
				},
				(errorCall) => { Debug.Log("PVUELog - There was an error Getting User Virtual Currency (Client)! The error is: '" + errorCall.Error + "'!"); }
				);
		}
	}

	public void SetItemsInventory()
	{
		if (PlayFabClientAPI.IsClientLoggedIn())
		{
			var request = new GetUserInventoryRequest();

			PlayFabClientAPI.GetUserInventory(request,
				(result) =>
				{

					// Marks each owned item id with 1 in ObscuredPrefs. Items missing from the
					// reply keep whatever value they already had.
					for (int i = 0; i < result.Inventory.Count; i++)
					{
						ObscuredPrefs.SetInt(result.Inventory[i].ItemId, 1);
					}

				},
				(errorCall) => 
				{                 

				}
			);
		}
	}

	/// <summary>
	/// true hides the shop panels and shows the loading panel; false reverses it.
	/// </summary>
	void OpenPurchaLoadingMenu(bool active)
	{
		if (active)
		{
			MainShopMenu.SetActive(false);
			PurchaseItemLoading.SetActive(true);
			PanelsItems.SetActive(false);
		}
		else
		{
			PurchaseItemLoading.SetActive(false);
			MainShopMenu.SetActive(true);
			PanelsItems.SetActive(true);
		}

	}


	public void PurchaseItem(string VirtualCurrency, int Money, string itemID, string catalogVersion)
	{

		if (PlayFabClientAPI.IsClientLoggedIn())
		{
			OpenPurchaLoadingMenu(true);
			bool CheckPurch = true;
            var reqs = new GetUserInventoryRequest();

			PlayFabClientAPI.GetUserInventory(reqs,
				(result) =>
				{                  

					// If the item is already owned, the menus are restored and no purchase is
					// made. Otherwise the purchase goes ahead.
					for (int i = 0; i < result.Inventory.Count; i++)
					{
						if (result.Inventory[i].ItemId == itemID)
						{
							CheckPurch = false;
							print("Check 1 " + CheckPurch);
							OpenPurchaLoadingMenu(false);
							return;

						}

					}
					print("Check 2 " + CheckPurch);
					PurchaItemReady(VirtualCurrency, Money, itemID, catalogVersion);
				},
				(errorCall) =>
				{
					OpenPurchaLoadingMenu(false);
					CheckPurch = false;
				}
				);

		}
	}

	void PurchaItemReady(string VirtualCurrency, int Money, string itemID, string catalogVersion)
	{

		var request = new PurchaseItemRequest
		{
			ItemId = itemID,
			VirtualCurrency = VirtualCurrency,
			Price = Money,
			CatalogVersion = catalogVersion
		};

		PlayFabClientAPI.PurchaseItem(request, (result) =>
		{
			Debug.Log("Dummy Purchase success");   
			// Records ownership locally at once, then refreshes only the currency that was spent.
			// The loading panel closes before purch runs.
			ObscuredPrefs.SetInt(itemID, 1);
			ShowVirtualCurrency(request.VirtualCurrency);
			OpenPurchaLoadingMenu(false);
			purch();

		},
         (errorCall) =>
         {
			 OpenPurchaLoadingMenu(false);
			 PlayFabFunction.OnPlayFabError(errorCall);
		 }

		 );

	}



	public void SetMyCoins(string money, int countMoney)
	{
		if (money == "GM")
		{
			for(int i = 0; i < m_MyCoinsSC.Length; i++)
            {
				if (m_MyCoinsSC[i].text != null)
					m_MyCoinsSC[i].text = "" + countMoney;
			}

			// Persisted so that Start can show this balance on the next run.
			ObscuredPrefs.SetInt("CoinsSC", countMoney);

		}
		else if(money == "CR")
		{
			for (int i = 0; i < m_MyCoinsCR.Length; i++)
			{
				m_MyCoinsCR[i].text = "" + countMoney;
			}

			ObscuredPrefs.SetInt("CoinsCR", countMoney);
		}

	}

	/// <summary>
	/// Redeems the typed coupon against the Car catalog and shows the id of the last granted item
	/// in an Android dialog.
	/// </summary>
	public void EnterCoupon()
	{

		var request = new RedeemCouponRequest
		{
			CouponCode = couponsInputField.text,
			CatalogVersion = "Car"
		};
		PlayFabClientAPI.RedeemCoupon(request, (result) =>
		{
			Debug.Log("Dummy Purchase success");
			AndroidMessage.Create("Dummy Purchase success", "" + result.GrantedItems[result.GrantedItems.Count - 1].ItemId.ToString());

		},
		 (errorCall) =>
		 {
			 AndroidMessage.Create("Failed", "Advertising Id failed to loaed");
			 PlayFabFunction.OnPlayFabError(errorCall);

		 }

		 );

	}

	/// <summary>
	/// Unlocks a container from the Car catalog, then refreshes both balances and closes the
	/// loading panel, whether the unlock succeeds or fails.
	/// </summary>
	public void UnlockContainer(string SKU)
	{
		var request = new UnlockContainerItemRequest
		{
			ContainerItemId = SKU,
			CatalogVersion = "Car"
		};
		PlayFabClientAPI.UnlockContainerItem(request, (result) =>
		{
			Debug.Log("SUCCES UNLOCK");
			ShowVirtualCurrency("GM");
			ShowVirtualCurrency("CR");
			OpenPurchaLoadingMenu(false);

		},
		 (errorCall) =>
		 {
			 OpenPurchaLoadingMenu(false);
			 Debug.Log("PVUELog - There was an error Adding User Virtual Currency (Client)! The error is: '" + errorCall.Error + "'!");
		 }

		 );
	}

	/// <summary>
	/// Buys the container for 0 of the FM currency and passes the last returned item id to
	/// UnlockContainer. The loading panel stays open across both calls and is closed by the
	/// unlock's result or by a purchase error.
	/// </summary>
	public void PurchaContainer(string SKU)
	{
		OpenPurchaLoadingMenu(true);
		var request = new PurchaseItemRequest
		{
			ItemId = SKU,
			VirtualCurrency = "FM",
			Price = 0,
			CatalogVersion = "Car"
		};

		PlayFabClientAPI.PurchaseItem(request, (result) =>
		{
			Debug.Log("Dummy Purchase success");
			Debug.Log("da : " + result.Items[result.Items.Count - 1].ItemInstanceId);
			UnlockContainer(result.Items[result.Items.Count - 1].ItemId);
		},
		 (errorCall) =>
		 {
			 OpenPurchaLoadingMenu(false);
			 PlayFabFunction.OnPlayFabError(errorCall);
		 }

		 );

	}

	


}
