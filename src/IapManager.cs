/*
 * Turns store actions into app-store purchases: each Buy method passes a product id and a grant to
 * Billing.Purchase, and the grant runs only when the result is paid. The no-ads and double-coin
 * grants set a flag on the player's data, save it, and then let the store recheck; RestoreCheck
 * applies the same two grants to the ids that Billing.Restore returns. The other grants are the
 * store's own success methods, so the store field must be joined before any purchase.
 */
using System;
using System.Linq;
using AppStore;
using UnityEngine;

/// <summary>
/// The store's app-store products: each purchase asks the app store, and a paid one is granted.
/// </summary>
public class IapManager : MonoBehaviour
{
    public static IapManager Instance;

    [SerializeField] private UI_Store store;

    private const string noAdsId = "no_ads";
    private const string coinDoubleId = "coin_double";

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Gives back the bought no-ads and double-coin products.
    /// </summary>
    public void RestoreCheck()
    {
        // Only the no-ads and double-coin ids are checked; any other restored id is ignored.
        Billing.Restore(productIds =>
        {
            if (productIds.Contains(noAdsId))
                RemoveADS();
            if (productIds.Contains(coinDoubleId))
                DoubleCoin();
        });
    }

    public void BuyNoADS() { Buy(noAdsId, RemoveADS); }
    public void BuyCoinDouble() { Buy(coinDoubleId, DoubleCoin); }
    public void BuyDiamondSmall() { Buy("diamond_small", store.BuyDiamondSmallSuccess); }
    public void BuyDiamondMiddle() { Buy("diamond_middle", store.BuyDiamondMiddleSuccess); }
    public void BuyDiamondLarge() { Buy("diamond_large", store.BuyDiamondLargeSuccess); }
    public void BuyDiamondLarge2() { Buy("diamond_large2", store.BuyDiamondLargeSuccess2); }
    public void BuyDiamondLarge3() { Buy("diamond_large3", store.BuyDiamondLargeSuccess3); }
    public void BuyStarterPack() { Buy("pack_starter", store.BuyStarterPackSuccess); }
    public void BuyKnightPack() { Buy("pack_knight", store.BuyKnightPackSuccess); }
    public void BuyRoyalPack() { Buy("pack_royal", store.BuyRoyalPackSuccess); }
    public void BuySuperRoyalPack() { Buy("pack_superroyal", store.BuySuperRoyalPackSuccess); }

    void Buy(string productId, Action onPaid)
    {
        Billing.Purchase(productId, paid =>
        {
            // An unpaid purchase grants nothing and is only logged.
            if (paid)
                onPaid();
            else
                Debug.Log("Purchase not paid: " + productId);
        });
    }

    void RemoveADS()
    {
        // The flag is set and saved before the store's check runs.
        PlayerInfo.Instance.myData.isRemoveADS = true;
        PlayerInfo.Instance.SaveData();
        store.NoAdsCheck();
    }

    void DoubleCoin()
    {
        PlayerInfo.Instance.myData.isDoubleCoin = true;
        PlayerInfo.Instance.SaveData();
        store.DoubleCoinCheck();
    }
}
