/*
 * Drives an in-game shop screen that pages through cars, helicopters, bikes, player characters and
 * weapon skins, showing each item's price, currency icon and buy or accept buttons. Ownership and
 * selection are saved in ObscuredPrefs under item names, with "Coins", "CurrentPlayer" and
 * "CurrentWeapon"+index as shared keys. OnAwake must run before OnStart, because it allocates
 * CurrentSkins, which OnStart then fills. Paging first calls a Change method to hide the old item
 * and wrap the index, then ShopParamItems shows the new item, then a Check method fixes the
 * buttons from saved ownership. Purchases go through m_PlayFabShop, or through a local coin
 * deduction.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class Shop : MonoBehaviour
{
    /// <summary>
    /// Set at the end of OnAwake, so it stays null until that call.
    /// </summary>
    public static Shop Instance { get; private set; }
    public Sprite SCVirtualValute;
    public Sprite CRVirtualValute;
    public Color GMValuteColor;
    public Color CRValuteColor;
    public PlayFabShop m_PlayFabShop;
    [Space(10)]
    public Image valuteCar;
    public Image valuteHeli;
    public Image valuteMoto;
    public Image valutePlayer;
    public Image valuteWeapon;
    [Space(10)]
    public Text m_priceCar;
    public Text m_priceHeli;
    public Text m_priceMoto;
    public Text m_pricePlayer;
    public Text m_priceWeapon;
    [Space(10)]
    public GameObject inCaseWeapon;
    public GameObject inCaseCar;
    public GameObject inCaseHeli;
    public GameObject inCaseMoto;
    public GameObject inCasePlayer;
    [Space(10)]
    private int currentCar;
    private int currentHeli;
    private int currentMoto;
    private int currentPlayer = 0;
    private int currentWeapon = 0;
    /// <summary>
    /// Index into WeaponSkins of the weapon at currentWeapon; ChangeWeapon resets it to 0 whenever
    /// the weapon changes.
    /// </summary>
    private int currentWeaponSkin = 0;
    [Space(5)]
    public GameObject YouHaveCar;
    public GameObject YouDontHaveThisPlayer;
    public InputField i_InputKeyCode;
    public GameObject ButonBuyPlayer;
    public GameObject ButonAcceptPlayer;
    public Image DontAcceptPlayerImage;
    public Image AcceptPlayerImage;
    [Space(5)]
    public GameObject ButonBuyWeapon;
    public GameObject ButonBuyCar;
    public GameObject ButonBuyHeli;
    public GameObject ButonBuyMoto;
    public GameObject ButonAcceptWeapon;
    public Image AcceptWeaponIM;
    [Space(5)]
    public ShopParamItems[] CarItems;
    public ShopParamItems[] HelicopterItems;
    public ShopParamItems[] MotoItems;
    public ShopParamItems[] PlayerItems;
    public ShopParamItems[] WeaponItems;
    /// <summary>
    /// Chosen skin index per weapon, parallel to WeaponItems. OnStart fills it from prefs, buying
    /// or accepting a skin updates it, and OnLoadSkin passes it on.
    /// </summary>
    public ObscuredInt[] CurrentSkins;

    /// <summary>
    /// Index of the equipped player as saved under "CurrentPlayer". It is compared with
    /// currentPlayer, the player on screen, to pick which accept image shows.
    /// </summary>
    private int takeCurrentPlayer = 0;

    public void OnAwake()
    {
        // Allocated with every entry 0, so a weapon without a valid saved skin defaults to its
        // first skin.
        CurrentSkins = new ObscuredInt[WeaponItems.Length];

        OnStartSetPrice(CarItems, currentCar, m_priceCar);
        OnStartSetPrice(HelicopterItems, currentHeli, m_priceHeli);
        OnStartSetPrice(MotoItems, currentMoto, m_priceMoto);
        OnStartSetPrice(PlayerItems, currentPlayer, m_pricePlayer);
        OnStartSetPrice(WeaponItems, currentWeapon, m_priceWeapon);
        Instance = this;
    }
    /// <summary>
    /// Writes the price of items[currentItem] only when the array has entries; nameText is optional
    /// and gets objectName only when passed.
    /// </summary>
    private void OnStartSetPrice(ShopParamItems[] items, int currentItem, Text price, Text nameText = null)
    {
        if (items.Length > 0)
        {
            price.text = items[currentItem].Price.ToString();
        }
        if (nameText != null)
        {
            nameText.text = items[currentItem].objectName;
        }
    }

    public void OnStart()
    {
        // For each weapon i, looks among its skin indices for the one equal to the saved
        // "CurrentWeapon"+i value. For example, a saved 2 with three skins sets CurrentSkins[i] to
        // 2, while a saved 5 matches nothing and the entry keeps its 0.
        for (int i = 0; i < WeaponItems.Length; i++)
        {
            bool setskin = false;
            for (int a = 0; a < WeaponItems[i].WeaponSkins.Length; a++)
            {
                if (!setskin)
                {
                    if (ObscuredPrefs.HasKey("CurrentWeapon" + i) && ObscuredPrefs.GetInt("CurrentWeapon" + i) == a)
                    {
                        CurrentSkins[i] = a;
                        setskin = true;
                    }
                   
                }
               
            }
          
        }
        // Refreshes the buttons for the items at the current indices.
        CheckBuyOrAcceptWeapon();
        CheckAcceptPlayerChange();
        CheckBuyCar();
        CheckBuyHeli();
        CheckBuyMoto();
        // A missing key is created as player 0, so later reads of "CurrentPlayer" find a value.
        if (ObscuredPrefs.HasKey("CurrentPlayer"))
        {
            takeCurrentPlayer = ObscuredPrefs.GetInt("CurrentPlayer");
        }
        else
        {
            ObscuredPrefs.SetInt("CurrentPlayer", 0);
            takeCurrentPlayer = 0;
        }
        // Same image toggle as CheckAcceptPlayerChange. It runs again here because
        // takeCurrentPlayer only got its saved value above, after that call.
        if (takeCurrentPlayer == currentPlayer)
        {
            DontAcceptPlayerImage.enabled = false;
            AcceptPlayerImage.enabled = true;
        }
        else
        {
            DontAcceptPlayerImage.enabled = true;
            AcceptPlayerImage.enabled = false;
        }
    }

    /// <summary>
    /// Maps the string from VirtualCurrency.ToString(): "GM" gets the SC sprite and the GM color,
    /// "CR" gets the CR pair, and any other string leaves the image unchanged.
    /// </summary>
    private void SetVirtualCurrencyImage(Image IconValue, string virtualCurrency) 
    {
        switch (virtualCurrency)
        {
            case "GM": 
                IconValue.sprite = SCVirtualValute;
                IconValue.color = GMValuteColor;
                break;
            case "CR": 
                IconValue.sprite = CRVirtualValute;
                IconValue.color = CRValuteColor; 
                break;
            default:
                break;
        }
    }

    public void ShopChangeWeapon(int LR)
    {
        Change(WeaponItems, ref currentWeapon, LR, valuteWeapon);
        // Uses the plain item path, so unlike ShopChangeWeaponf the skin index isn't reset and no
        // skin object is shown.
        WeaponItems[currentWeapon].ChangeItemShop(this, m_priceWeapon);
        CheckBuyOrAcceptWeapon();
    }

    public void ShopChangeCar(int LR)
    {
        Change(CarItems, ref currentCar, LR, valuteCar);
        // ChangeItemShop shows the buy button for any car not in a case. CheckBuyCar must run
        // after it so that an owned car gets the button hidden again.
        CarItems[currentCar].ChangeItemShop(this, m_priceCar);
        CheckBuyCar();
    }

    public void ShopChangeHeli(int LR)
    {
        Change(HelicopterItems, ref currentHeli, LR, valuteHeli);
        HelicopterItems[currentHeli].ChangeItemShop(this, m_priceHeli);
        CheckBuyHeli();
    }

    public void ShopChangeMoto(int LR)
    {
        Change(MotoItems, ref currentMoto, LR, valuteMoto);
        MotoItems[currentMoto].ChangeItemShop(this, m_priceMoto);
        CheckBuyMoto();
    }
    public void ShopChangeWeaponf(int LR)
    {
        // ChangeWeapon hides the current skin and resets currentWeaponSkin to 0, so
        // ChangeWeaponShop then shows skin 0 of the new weapon.
        ChangeWeapon(WeaponItems, ref currentWeapon, LR, valuteWeapon);
        WeaponItems[currentWeapon].ChangeWeaponShop(this, currentWeaponSkin, m_priceWeapon);
        CheckBuyOrAcceptWeapon();
    }

    public void ShopChangeWeaponSkin(int LR)
    {
        // Cycles through the current weapon's skins with the same wrap logic; GetAllSkins supplies
        // them as a flat array.
        ChangeWeaponSkin(WeaponItems[currentWeapon].GetAllSkins(), ref currentWeaponSkin, LR, valuteWeapon);
        WeaponItems[currentWeapon].ChangeWeaponShop(this, currentWeaponSkin, m_priceWeapon);
        CheckBuyOrAcceptWeaponSkin();
    }
    public void ShopChangePlayer(int LR)
    {
        ChangePlayer(PlayerItems, ref currentPlayer, LR, valutePlayer);
        PlayerItems[currentPlayer].ChangeItemShop(this, m_pricePlayer);
        CheckAcceptPlayerChange();
    }
    /// <summary>
    /// Hides the old item, steps the index by LR and wraps it. With 4 items, 3+1 becomes 0 and 0-1
    /// becomes 3. Any overshoot past the end resets to 0 rather than wrapping by the remainder, so
    /// 3+5 also gives 0. The currency icon is then set for the new item.
    /// </summary>
    public void Change(ShopParamItems[] shopItem, ref int current, int LR, Image virtualCurrencyIM)
    {
        shopItem[current].gameObject.SetActive(false);
        current = current + LR;
        current = current > shopItem.Length - 1 ? 0 : current < 0 ? shopItem.Length - 1 : current;
        SetVirtualCurrencyImage(virtualCurrencyIM, shopItem[current].virtualCurrency.ToString());
    }
    /// <summary>
    /// Same stepping and wrap as Change, applied to the player list.
    /// </summary>
    public void ChangePlayer(ShopParamItems[] shopItem, ref int current, int LR, Image virtualCurrencyIM)
    {
        shopItem[current].gameObject.SetActive(false);
        current = current + LR;
        current = current > shopItem.Length - 1 ? 0 : current < 0 ? shopItem.Length - 1 : current;
        SetVirtualCurrencyImage(virtualCurrencyIM, shopItem[current].virtualCurrency.ToString());
    }
    public void ChangeWeapon(ShopParamItems[] shopItem, ref int current, int LR, Image virtualCurrencyIM)
    {
        // The old weapon's active skin is hidden while currentWeaponSkin still points at it, and
        // only then is the index reset to 0.
        shopItem[current].WeaponSkins[currentWeaponSkin].Weaponskin.gameObject.SetActive(false);
        currentWeaponSkin = 0;
        shopItem[current].gameObject.SetActive(false);
        current = current + LR;
        current = current > shopItem.Length - 1 ? 0 : current < 0 ? shopItem.Length - 1 : current;
        SetVirtualCurrencyImage(virtualCurrencyIM, shopItem[current].virtualCurrency.ToString());
    }
    public void ChangeWeaponSkin(ShopParamItems[] shopItem, ref int current, int LR, Image virtualCurrencyIM)
    {
        // A weapon with no skins leaves the index and all objects unchanged.
        if (shopItem.Length == 0)
        {
            return;
        }
        // Hides the owned-item notice when the skin changes, so a message about the previous skin
        // doesn't stay on screen.
        if (YouHaveCar.activeSelf)
        {
            YouHaveCar.SetActive(false);
        }
        shopItem[current].gameObject.SetActive(false);
        current = current + LR;
        current = current > shopItem.Length - 1 ? 0 : current < 0 ? shopItem.Length - 1 : current;
        SetVirtualCurrencyImage(virtualCurrencyIM, shopItem[current].virtualCurrency.ToString());
    }

    /// <summary>
    /// Shows accept instead of buy when the weapon's GameObject name is saved with 1. With no saved
    /// key, accept is hidden and buy shows unless the weapon is in a case. A key holding any other
    /// value leaves both buttons as they were.
    /// </summary>
    void CheckBuyOrAcceptWeapon()
    {
        if (ObscuredPrefs.HasKey(WeaponItems[currentWeapon].gameObject.name))
        {
            if (ObscuredPrefs.GetInt(WeaponItems[currentWeapon].gameObject.name) == 1)
            {
                ButonBuyWeapon.SetActive(false);
                ButonAcceptWeapon.SetActive(true);
            }
        }
        else
        {
            ButonAcceptWeapon.SetActive(false);
            if (!WeaponItems[currentWeapon].inCase)
            {
                ButonBuyWeapon.SetActive(true);
            }
            else
            {
                ButonBuyWeapon.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Same decision as CheckBuyOrAcceptWeapon, keyed by the selected skin's GameObject name and
    /// its inCase flag.
    /// </summary>
    void CheckBuyOrAcceptWeaponSkin()
    {
        if (ObscuredPrefs.HasKey(WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.gameObject.name))
        {
            if (ObscuredPrefs.GetInt(WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.gameObject.name) == 1)
            {
                ButonBuyWeapon.SetActive(false);
                ButonAcceptWeapon.SetActive(true);
            }
        }
        else
        {
            ButonAcceptWeapon.SetActive(false);
            if (!WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.inCase)
            {
                ButonBuyWeapon.SetActive(true);
            }
            else
            {
                ButonBuyWeapon.SetActive(false);
            }
        }
    }


    public void BuyCar()
    {
        BuyPlayFab(CarItems, currentCar);
    }
    public void BuyHeli()
    {
        BuyPlayFab(HelicopterItems, currentHeli);
    }
    public void BuyMoto()
    {
        BuyPlayFab(MotoItems, currentMoto);
    }
    public void BuyPlayer()
    {
        BuyPlayFab(PlayerItems, currentPlayer);
    }
    /// <summary>
    /// Local coin purchase. An owned item (pref 1) flashes the owned notice. Otherwise, if "Coins"
    /// exists and covers Price, the item is marked owned and Price is subtracted, so 500 coins and
    /// a price of 300 leave 200. Without enough coins nothing changes.
    /// </summary>
    private void Buy(ShopParamItems[] shopItem, int currentObj)
    {
        if (ObscuredPrefs.HasKey(shopItem[currentObj].gameObject.name))
        {
            if (ObscuredPrefs.GetInt(shopItem[currentObj].gameObject.name) == 1)
            {
                // Stopping by name first restarts the two-second notice instead of running a
                // second copy alongside it.
                StopCoroutine("IEYouHaveCar");
                StartCoroutine("IEYouHaveCar");
            }
        }
        else
        {
            if (ObscuredPrefs.HasKey("Coins") && ObscuredPrefs.GetInt("Coins") >= shopItem[currentObj].Price)
            {
                ObscuredInt CoinsLocal = ObscuredPrefs.GetInt("Coins") - (int)shopItem[currentObj].Price;
                ObscuredPrefs.SetInt(shopItem[currentObj].gameObject.name, 1);
                ObscuredPrefs.SetInt("Coins", CoinsLocal);
            }
        }
    }

    void AfterPurchase()
    {
    }



    /// <summary>
    /// Returns at once unless the PlayFab client is logged in. The item id sent is the GameObject
    /// name, the same name used as the item's ownership key in prefs. Price, currency and catalog
    /// are taken from the item, with the currency and catalog converted from enums to strings.
    /// </summary>
    private void BuyPlayFab(ShopParamItems[] shopItem, int currentObj)
    {
        if (!PlayFab.PlayFabClientAPI.IsClientLoggedIn())
        {
            return;
        }

        int Price = (int)shopItem[currentObj].Price;
        string itemId = shopItem[currentObj].gameObject.name;
        string VirtualCurrency = shopItem[currentObj].virtualCurrency.ToString();
        string CatalogVersion = shopItem[currentObj].catalogVersion.ToString();
        // Chooses the method held in m_PlayFabShop.purch for this purchase. Players get
        // AcceptPlayerSkin, which also equips the character, and vehicles get their buy-button
        // refresh.
        switch (CatalogVersion)
        {
            case "Players":
                m_PlayFabShop.purch = AcceptPlayerSkin;
                break;
            case "Car":
                m_PlayFabShop.purch = CheckBuyCar;
                break;
            case "Helicopters":
                m_PlayFabShop.purch = CheckBuyHeli;
                break;
            case "Bikes":
                m_PlayFabShop.purch = CheckBuyMoto;
                break;
            case "Others":
                m_PlayFabShop.purch = CheckBuyOthers;
                break;
        }
        m_PlayFabShop.PurchaseItem(VirtualCurrency, Price, itemId, CatalogVersion);
    }
    /// <summary>
    /// PlayFab purchase of the selected skin of the current weapon, with the skin's button refresh
    /// stored in purch.
    /// </summary>
    public void BuyPlayFabWeapon()
    {
        if (!PlayFab.PlayFabClientAPI.IsClientLoggedIn())
        {
            return;
        }
        int Price = (int)WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.Price;
        string itemId = WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.gameObject.name;
        string VirtualCurrency = WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.virtualCurrency.ToString();
        string CatalogVersion = WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.catalogVersion.ToString();

        Debug.Log("BUY ITEMID " + itemId);

        m_PlayFabShop.purch = CheckBuyOrAcceptWeaponSkin;
        m_PlayFabShop.PurchaseItem(VirtualCurrency, Price, itemId, CatalogVersion);
    }

    /// <summary>
    /// When the field exactly matches the fixed code, writes a set of prefs, including a coin
    /// balance and several ownership flags, and then clears the field. Any other text is ignored.
    /// </summary>
    public void EnterKeyCode()
    {
        if (i_InputKeyCode.text == "XXXX-XXXX-XXXX-XXXX")
        {
            ObscuredPrefs.SetInt("ADMIN1", 1);
            ObscuredPrefs.SetInt("Coins", 3000000);
            ObscuredPrefs.SetInt("Player43", 1);
            ObscuredPrefs.SetInt("Car01", 1);
            ObscuredPrefs.SetInt("AirCraft01", 1);
            i_InputKeyCode.text = string.Empty;
        }
    }


    /// <summary>
    /// Local coin purchase of the selected skin, keyed by the skin's objectName. If the skin is
    /// owned, flashes the notice and returns. If coins cover the price, deducts them, marks the
    /// skin owned, saves it as this weapon's current skin and copies it into CurrentSkins.
    /// </summary>
    public void BuyWeapons()
    {
        if (ObscuredPrefs.HasKey(WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.objectName) && ObscuredPrefs.GetInt(WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.objectName) == 1)
        {
            StopCoroutine("IEYouHaveCar");
            StartCoroutine("IEYouHaveCar");
            return;
        }
        if (ObscuredPrefs.HasKey("Coins") && ObscuredPrefs.GetInt("Coins") >= WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.Price)
        {
            ObscuredInt CoinsLocal = ObscuredPrefs.GetInt("Coins") - (int)WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.Price;
            ObscuredPrefs.SetInt(WeaponItems[currentWeapon].WeaponSkins[currentWeaponSkin].Weaponskin.objectName, 1);
            ObscuredPrefs.SetInt("Coins", CoinsLocal);
            ObscuredPrefs.SetInt("CurrentWeapon" + currentWeapon, currentWeaponSkin);
            CurrentSkins[currentWeapon] = currentWeaponSkin;
            CheckBuyOrAcceptWeapon();
        }
    }

    /// <summary>
    /// Records the selected skin for the current weapon in prefs and in CurrentSkins, and turns on
    /// the accept image; ownership isn't checked here.
    /// </summary>
    public void AcceptWeaponSkin()
    {
        ObscuredPrefs.SetInt("CurrentWeapon" + currentWeapon, currentWeaponSkin);
        AcceptWeaponIM.enabled = true;
        CurrentSkins[currentWeapon] = currentWeaponSkin;
    }
    /// <summary>
    /// Equips the viewed player without an ownership check, then refreshes the images and buttons.
    /// </summary>
    public void AcceptPlayerSkin()
    {
        Debug.Log("AcceptPlayerSkin");
        ObscuredPrefs.SetInt("CurrentPlayer", currentPlayer);
        takeCurrentPlayer = currentPlayer;
        CheckAcceptPlayerChange();
    }
    /// <summary>
    /// Only cars not in a case are handled; for an in-case car the button stays as ChangeItemShop
    /// left it, which is hidden. Otherwise the button shows unless the pref for the car's name is
    /// 1.
    /// </summary>
    public void CheckBuyCar()
    {
        if (!CarItems[currentCar].inCase)
        {
                if (ObscuredPrefs.HasKey(CarItems[currentCar].gameObject.name))
                {
                    if (ObscuredPrefs.GetInt(CarItems[currentCar].gameObject.name) == 1)
                    {
                        ButonBuyCar.SetActive(false);
                    }
                    else
                    {
                        ButonBuyCar.SetActive(true);
                    }
                }
                else
                {
                    ButonBuyCar.SetActive(true);
                }
        }
    }
    /// <summary>
    /// Same rule as CheckBuyCar, applied to helicopters.
    /// </summary>
    public void CheckBuyHeli()
    {
        if (!HelicopterItems[currentHeli].inCase)
        {
            if (ObscuredPrefs.HasKey(HelicopterItems[currentHeli].gameObject.name))
            {
                if (ObscuredPrefs.GetInt(HelicopterItems[currentHeli].gameObject.name) == 1)
                {
                    ButonBuyHeli.SetActive(false);
                }
                else
                {
                    ButonBuyHeli.SetActive(true);
                }
            }
            else
            {
                ButonBuyHeli.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Same rule as CheckBuyCar, applied to bikes.
    /// </summary>
    public void CheckBuyMoto()
    {
        if (!MotoItems[currentMoto].inCase)
        {
            if (ObscuredPrefs.HasKey(MotoItems[currentMoto].gameObject.name))
            {
                if (ObscuredPrefs.GetInt(MotoItems[currentMoto].gameObject.name) == 1)
                {
                    ButonBuyMoto.SetActive(false);
                }
                else
                {
                    ButonBuyMoto.SetActive(true);
                }
            }
            else
            {
                ButonBuyMoto.SetActive(true);
            }
        }
    }

    public void CheckBuyOthers()
    { 
    
    }

    /// <summary>
    /// Sets the equipped or unequipped image from takeCurrentPlayer versus currentPlayer, then sets
    /// the buttons. An owned player shows accept, and a player with no key shows buy unless in a
    /// case. A key with any other value leaves the buttons unchanged.
    /// </summary>
    public void CheckAcceptPlayerChange()
    {
        if (takeCurrentPlayer == currentPlayer)
        {
            DontAcceptPlayerImage.enabled = false;
            AcceptPlayerImage.enabled = true;
        }
        else
        {
            DontAcceptPlayerImage.enabled = true;
            AcceptPlayerImage.enabled = false;
        }
        if (ObscuredPrefs.HasKey(PlayerItems[currentPlayer].gameObject.name))
        {
            if (ObscuredPrefs.GetInt(PlayerItems[currentPlayer].gameObject.name) == 1)
            {
                ButonBuyPlayer.SetActive(false);
                ButonAcceptPlayer.SetActive(true);
            }
        }
        else
        {
            ButonAcceptPlayer.SetActive(false);
            ButonBuyPlayer.SetActive(!PlayerItems[currentPlayer].inCase);
        }
    }
    public void BuyPlayer5()
    {
    }
    /// <summary>
    /// Equips the viewed player only when its pref is 1; otherwise nothing changes and no notice is
    /// shown.
    /// </summary>
    public void AcceptPlayer()
    {
        if (ObscuredPrefs.HasKey(PlayerItems[currentPlayer].gameObject.name))
        {
            if (ObscuredPrefs.GetInt(PlayerItems[currentPlayer].gameObject.name) == 1)
            {
                ObscuredPrefs.SetInt("CurrentPlayer", currentPlayer);
                DontAcceptPlayerImage.enabled = false;
                AcceptPlayerImage.enabled = true;
                takeCurrentPlayer = currentPlayer;
            }
        }
    }
  /// <summary>
  /// Shows the notice for two seconds. It is started by name so that StopCoroutine with the same
  /// name can cancel a running copy.
  /// </summary>
  IEnumerator IEYouHaveCar()
    {
        YouHaveCar.SetActive(true);
        yield return new WaitForSeconds(2f);
        YouHaveCar.SetActive(false);
    }
    IEnumerator IEYouDontHaveThisPlayer()
    {
        YouDontHaveThisPlayer.SetActive(true);
        yield return new WaitForSeconds(2f);
        YouDontHaveThisPlayer.SetActive(false);
    }

    /// <summary>
    /// Passes the per-weapon skin choices to SavesAllFunctions.
    /// </summary>
    public  void OnLoadSkin()
    {
        SavesAllFunctions.Instance.ChangeCurrentWeaponSkins(CurrentSkins);
    }
}

/// <summary>
/// Wraps one skin entry so that a weapon's skin list can be serialized as an array and edited in
/// the inspector.
/// </summary>
[Serializable]
public class WeaponShopSkin
{
    public ShopParamItems Weaponskin;
} 
