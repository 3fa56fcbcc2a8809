/*
 * Holds one shop entry's data: currency, price, catalog, quality, case flag, name and, for
 * weapons, a list of skin entries. When the entry comes into view, it updates the owning Shop's
 * controls. Shop calls ChangeItemShop for cars, bikes, helicopters and players, and
 * ChangeWeaponShop for weapons, in each case after stepping its index. Shop's Check methods run
 * afterwards and may hide the buy button again. Each skin is itself a ShopParamItems, so the same
 * price, currency and case fields serve both weapons and skins.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class ShopParamItems : MonoBehaviour 
{
	public enum VirtualCurrency
	{
		GM,
		CR
	}

	public VirtualCurrency virtualCurrency;

	[Space(5)]
	public ObscuredInt Price = 0;
    
    [Space(5)]
    public CatalogVersion catalogVersion;
    [Space(5)]
    public QualityWeapon qualityWeapon;
    [Space(3)]
	public bool inCase;
    [Space(30)]
    public string objectName;
	public Sprite WeaponSprite;
    public WeaponShopSkin[] WeaponSkins;

    public enum CatalogVersion
    {
        Car,
        Bikes,
        Helicopters,
        Players,
        Weapons,
        Others
    }
    public enum QualityWeapon
    {
        common,
        rare,
        mystical,
        Legendary,
        Immortal
    }

    /// <summary>
    /// Writes the price and the optional name, activates this item, then sets the in-case controls
    /// for its category.
    /// </summary>
    public void ChangeItemShop(Shop shops, Text priceText, Text nameText = null)
    {
        priceText.text = string.Empty + Price;
        if (nameText != null)
        {
            nameText.text = objectName;
        }
        gameObject.SetActive(true);
        IsObjectInCase(shops);
    }
    /// <summary>
    /// For Car, Bikes, Helicopters and Players, shows either the category's in-case marker or its
    /// price and buy button. Weapons and Others fall to default and change nothing.
    /// </summary>
    private void IsObjectInCase(Shop shops)
    {
        switch (catalogVersion)
        {
            case CatalogVersion.Car:
                if (inCase)
                {
                    shops.inCaseCar.SetActive(true);
                    shops.m_priceCar.gameObject.SetActive(false);
                    shops.ButonBuyCar.SetActive(false);
                }
                else
                {
                    shops.inCaseCar.SetActive(false);
                    shops.m_priceCar.gameObject.SetActive(true);
                    shops.ButonBuyCar.SetActive(true);
                }
                break;
            case CatalogVersion.Bikes:
                if (inCase)
                {
                    shops.inCaseMoto.SetActive(true);
                    shops.m_priceMoto.gameObject.SetActive(false);
                    shops.ButonBuyMoto.SetActive(false);
                }
                else
                {
                    shops.inCaseMoto.SetActive(false);
                    shops.m_priceMoto.gameObject.SetActive(true);
                    shops.ButonBuyMoto.SetActive(true);
                }
                break;
            case CatalogVersion.Helicopters:
                if (inCase)
                {
                    shops.inCaseHeli.SetActive(true);
                    shops.m_priceHeli.gameObject.SetActive(false);
                    shops.ButonBuyHeli.SetActive(false);
                }
                else
                {
                    shops.inCaseHeli.SetActive(false);
                    shops.m_priceHeli.gameObject.SetActive(true);
                    shops.ButonBuyHeli.SetActive(true);
                }
                break;
            case CatalogVersion.Players:
                if (inCase)
                {
                    shops.inCasePlayer.SetActive(true);
                    shops.m_pricePlayer.gameObject.SetActive(false);
                    shops.ButonBuyPlayer.SetActive(false);
                }
                else
                {
                    shops.inCasePlayer.SetActive(false);
                    shops.m_pricePlayer.gameObject.SetActive(true);
                    shops.ButonBuyPlayer.SetActive(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Weapon version of ChangeItemShop. The price, name and in-case controls come from the skin at
    /// numberSkin, and both the weapon and that skin object are activated. numberSkin must be a
    /// valid index into WeaponSkins.
    /// </summary>
    public void ChangeWeaponShop(Shop shops, int numberSkin, Text priceText, Text nameText = null)
    {
        priceText.text = string.Empty + WeaponSkins[numberSkin].Weaponskin.Price;
        if (nameText != null)
        {
            nameText.text = WeaponSkins[numberSkin].Weaponskin.objectName;
        }
        gameObject.SetActive(true);
        WeaponSkins[numberSkin].Weaponskin.gameObject.SetActive(true);
        if (WeaponSkins[numberSkin].Weaponskin.inCase)
        {
            shops.inCaseWeapon.SetActive(true);
            shops.m_priceWeapon.gameObject.SetActive(false);
            shops.ButonBuyWeapon.SetActive(false);
        }
        else
        {
            shops.inCaseWeapon.SetActive(false);
            shops.m_priceWeapon.gameObject.SetActive(true);
            shops.ButonBuyWeapon.SetActive(true);
        }
    }

    public void DisableSkin(int numberSkin)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Copies each entry's Weaponskin into a flat array of the same order and length; a weapon with
    /// no skins yields an empty array.
    /// </summary>
    public ShopParamItems[] GetAllSkins()
    {
        ShopParamItems[] All = new ShopParamItems[WeaponSkins.Length];
        for (int i = 0; i < WeaponSkins.Length; i++)
        {
            All[i] = WeaponSkins[i].Weaponskin;
        }
        return All;
    }
}
