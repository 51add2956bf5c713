/*
 * Exercises the store screen's draws, offers, ad rewards and app-store purchases on a freshly
 * loaded scene, checking balances, the inventory, which store objects are shown and the recorded
 * events. Where a theory covers several store methods, it calls them by name through reflection.
 * Purchases through the app store grant only when AppStore.Billing.Paid is set, which Load resets
 * to false. Some rewards arrive only after EngineHost.Run advances time, so those tests run it
 * before asserting. RoyalPackTests switches the reveal object off before buying the royal pack.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
    UI_Store Store => Get<UI_Store>("Store");

    /// <summary>
    /// Maps each inventory weapon to its class and drops duplicates, so the rank checks test which
    /// classes appeared, not how many of each.
    /// </summary>
    EObjectClass[] DrawnClasses() => InventoryManager.Instance.myInventory.weapons
        .Select(w => DataManager.Instance.GetWeaponData(w).weaponClass).Distinct().ToArray();

    [Fact]
    public void TutorialDrawAlwaysGivesTheFirstSword()
    {
        Load();
        // Exactly 1000 coins are given and 0 are expected after, so the tutorial draw must take
        // all 1000 and give only SWORD_01.
        PlayerInfo.Instance.AddCoin(1000);

        Store.WoodBoxTutorial();

        Assert.Equal(0, Data.coin);
        Assert.Equal(new[] { EWeapon.SWORD_01 }, InventoryManager.Instance.myInventory.weapons);
        Assert.True(Shown("Store/GachaDirection/GachaSystem"));
        Assert.Equal("Gacha/WoodBox", Find("Store/GachaDirection/GachaSystem/boxImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Theory]
    [InlineData("GoldGacha1000", 1000, false, 1, "CBA", "WoodBox")]
    [InlineData("GoldGacha10000", 10000, false, 11, "CBA", "WoodBox")]
    [InlineData("GoldGacha5000Expensive", 5000, false, 1, "BAS", "SilverBox")]
    [InlineData("GoldGacha50000Expensive", 50000, false, 11, "BAS", "SilverBox")]
    [InlineData("DiamondGachaOne", 100, true, 1, "S", "GoldBox")]
    [InlineData("DiamondGachaEleven", 1000, true, 11, "S", "GoldBox")]
    public void DrawTakesItsPriceAndGivesWeaponsOfItsRanks(string draw, int price, bool diamonds, int count, string ranks, string box)
    {
        Load();
        // Both balances get price + 7, so the uncharged currency stays at price + 7 and the
        // charged one falls to 7. For example, DiamondGachaOne should leave 107 coins and 7
        // diamonds.
        PlayerInfo.Instance.AddCoin(price + 7);
        PlayerInfo.Instance.AddDiamond(price + 7);

        // GetMethod finds the public method with that name, and Invoke with null passes it no
        // arguments.
        typeof(UI_Store).GetMethod(draw).Invoke(Store, null);

        Assert.Equal(diamonds ? price + 7 : 7, Data.coin);
        Assert.Equal(diamonds ? 7 : price + 7, Data.crystal);
        Assert.Equal(count, InventoryManager.Instance.myInventory.weapons.Count);
        // Each drawn class must be one of the letters in ranks, so a WoodBox draw may give only C,
        // B or A.
        Assert.All(DrawnClasses(), c => Assert.Contains(c.ToString(), ranks));
        Assert.True(Shown("Store/GachaDirection"));
        Assert.Equal("Gacha/" + box, Find("Store/GachaDirection/GachaSystem/boxImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // Only the diamond draws are expected to record the legendary-weapon achievement event.
        Assert.Equal(diamonds, Events.Contains("achievement achievement_legendary_weapon 100"));
    }

    [Theory]
    [InlineData("GoldGacha5000Expensive", "金币不足")]
    [InlineData("DiamondGachaOne", "钻石不足")]
    public void DrawWithoutTheBalanceTakesNothing(string draw, string message)
    {
        Load();
        // 4999 coins is one short of the 5000 draw, and 99 diamonds is one short of the 100 draw,
        // so each row fails on its own currency.
        PlayerInfo.Instance.AddCoin(4999);
        PlayerInfo.Instance.AddDiamond(99);

        typeof(UI_Store).GetMethod(draw).Invoke(Store, null);

        Assert.Equal(4999, Data.coin);
        Assert.Equal(99, Data.crystal);
        Assert.Empty(InventoryManager.Instance.myInventory.weapons);
        Assert.False(Shown("Store/GachaDirection"));
        Assert.Equal(message, TextOf("MainUI/centerMessageText"));
    }

    [Fact]
    public void RevealShowsWeaponsOneByOneThenCloses()
    {
        Load();
        PlayerInfo.Instance.AddCoin(10000);
        Store.GoldGacha10000();
        var drawn = InventoryManager.Instance.myInventory.weapons.ToArray();

        // Each ShowNext call must show the translated name of the next weapon, in inventory order.
        foreach (EWeapon weapon in drawn)
        {
            Store.ShowNext();
            Assert.Equal(LanguageManager.instance.translate("weapon_" + weapon), TextOf("Store/GachaDirection/GachaSystem/weaponNameText"));
        }
        Assert.True(Shown("Store/GachaDirection/GachaSystem"));
        // One ShowNext past the last weapon closes the reveal panel and shows the inventory
        // prompt, and GachaOk then hides the whole direction object.
        Store.ShowNext();
        Assert.False(Shown("Store/GachaDirection/GachaSystem"));
        Assert.True(Shown("MainUI/tutorialGoInvenObj"));
        Store.GachaOk();
        Assert.False(Shown("Store/GachaDirection"));
    }

    [Fact]
    public void OfferPopupShowsTheOfferAndItsBuyButtonRunsIt()
    {
        Load();
        PlayerInfo.Instance.AddDiamond(100);

        // The middle coin offer first opens the popup. Nothing is spent until the popup's Buy
        // turns the 100 diamonds into 55,000 coins and closes it.
        Store.GoldMiddle();
        Assert.True(Shown("Store/StorePopup"));
        Assert.Equal("金币 55,000", TextOf("Store/StorePopup/titleText"));
        Assert.False(Shown("Store/StorePopup/progressObj"));
        Get<StorePopup>("StorePopup").Buy();

        Assert.Equal(55000, Data.coin);
        Assert.Equal(0, Data.crystal);
        Assert.False(Shown("Store/StorePopup"));
    }

    [Theory]
    [InlineData("BuyCoinSmall", 10, 5000)]
    [InlineData("BuyCoinMiddle", 100, 55000)]
    [InlineData("BuyCoinLarge", 1000, 600000)]
    public void DiamondsBuyCoinsWithTheCoinEffect(string offer, int diamonds, int coins)
    {
        Load();
        PlayerInfo.Instance.AddDiamond(diamonds);

        // Each row spends exactly its diamond price, leaving 0, and must also record a
        // coinParticle event.
        typeof(UI_Store).GetMethod(offer).Invoke(Store, null);

        Assert.Equal(coins, Data.coin);
        Assert.Equal(0, Data.crystal);
        Assert.Contains(Events, e => e.StartsWith("particles coinParticle"));
    }

    [Fact]
    public void FreeAdRewardsGiveTheirRewardAndCoolDown()
    {
        Load();

        // The first ad reward adds 8 weapons with no S class, and the expensive one adds 2 more,
        // for a total of 10.
        Store.ShowADSGoldBox();
        Assert.Equal(8, InventoryManager.Instance.myInventory.weapons.Count);
        Assert.All(DrawnClasses(), c => Assert.NotEqual(EObjectClass.S, c));
        Store.ShowADSExpensiveGoldBox();
        Assert.Equal(10, InventoryManager.Instance.myInventory.weapons.Count);
        Store.ShowADSDiamond();
        // Three seconds of engine time pass before the diamond reward's 10 crystals and the
        // buttons' states are checked.
        EngineHost.Run(3f);

        Assert.Equal(10, Data.crystal);
        Assert.False(Shown("Store/freeGoldBtn"));
        Assert.True(Shown("Store/freeGoldCool"));
        // The countdown may read 10:00 or any 09:5x value, allowing for the 3 seconds run above.
        Assert.Matches("^(10:00|09:5.)$", TextOf("Store/freeGoldCool/coolTimeText"));
        Assert.False(Get<UnityEngine.UI.Button>("freeGoldBtn").enabled);
        // The diamond's cool time is zero minutes, so its button is back at once.
        Assert.True(Shown("Store/freeDiaBtn"));
        Assert.False(Shown("Store/freeDiaCool"));
        Assert.True(Get<UnityEngine.UI.Button>("freeDiaBtn").enabled);
    }

    [Fact]
    public void OpeningTheStoreShowsCoolingAndSoldOutOffers()
    {
        Load();
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(ERewardVideo.FREE_EXPENSIVEGOLDBOX, 30);
        PlayerInfo.Instance.BuyPackge(EStorePack.STARTER);
        PlayerInfo.Instance.BuyPackge(EStorePack.ROYAL);

        // Turning the store off and on enables it again, and the asserts expect the refreshed
        // state: the expensive box cooling, Royal sold out, Knight still buyable and Starter
        // hidden.
        Find("Store").SetActive(false);
        Find("Store").SetActive(true);

        Assert.False(Shown("Store/freeExpenGoldBtn"));
        Assert.True(Shown("Store/freeExpenGoldCool"));
        Assert.False(Get<UnityEngine.UI.Button>("freeExpenGoldBtn").enabled);
        Assert.True(Shown("Store/PackRoyal/packRoyalSoldout"));
        Assert.False(Shown("Store/PackRoyal/packRoyalBtn"));
        Assert.True(Shown("Store/PackKnight/packKnightBtn"));
        Assert.False(Shown("Store/PackStarter"));
    }

    [Fact]
    public void UnpaidAppStoreGrantsNothing()
    {
        Load();

        // Billing.Paid is false here, so none of these purchases may change player data. The
        // knight pack records an unpaid purchase event and keeps its counter at 0.
        Store.BuyNoADS();
        Store.BuyCoinDouble();
        Store.Restore();
        Store.BuyDiamondLarge3();
        Store.BuyKnightPack();
        Get<StorePopup>("StorePopup").Buy();

        Assert.False(Data.isRemoveADS);
        Assert.False(Data.isDoubleCoin);
        Assert.Equal(0, Data.crystal);
        Assert.Equal(0, Get<ShopItems>("PackKnight").curPrice);
        Assert.Contains("app store purchase pack_knight: unpaid", Events);
        Assert.True(Shown("Store/noAdsBtn"));
    }

    [Fact]
    public void PaidNoAdsAndDoubleCoinAreSoldOutAndRestored()
    {
        Load();
        AppStore.Billing.Paid = true;

        // Buying swaps the no-ads button for its sold-out object; clearing the flag afterwards
        // shows that Restore sets it back.
        Store.BuyNoADS();
        Assert.True(Data.isRemoveADS);
        Assert.True(Shown("Store/noAdsSoldout"));
        Assert.False(Shown("Store/noAdsBtn"));

        Data.isRemoveADS = false;
        Store.Restore();
        Assert.True(Data.isRemoveADS);
    }

    [Fact]
    public void PaidDiamondOfferRewardsWhenItsCountIsReached()
    {
        Load();
        AppStore.Billing.Paid = true;

        // The first paid purchase only moves the counter to 1 / 2 with no diamonds. The second
        // grants 550 once time passes and resets the text to 0 / 2.
        Store.BuyDiamondMiddle();
        Assert.Equal("1 / 2", TextOf("Store/DiamondMiddle/free ads Btn/Text"));
        Assert.Equal(0, Data.crystal);
        Store.BuyDiamondMiddle();
        EngineHost.Run(3f);

        Assert.Equal(550, Data.crystal);
        Assert.Equal("0 / 2", TextOf("Store/DiamondMiddle/free ads Btn/Text"));
    }

    [Fact]
    public void PaidPackCountsBelowItsMaximumAndRewardsAtIt()
    {
        Load();
        AppStore.Billing.Paid = true;

        Store.BuyStarterPack();
        // Before the first Buy the popup reads 0 / 2. One Buy raises curPrice to 1 without
        // granting anything or marking the pack bought.
        Assert.Equal("0 / 2", TextOf("Store/StorePopup/progressText"));
        Get<StorePopup>("StorePopup").Buy();
        Assert.Equal(1, Get<ShopItems>("PackStarter").curPrice);
        Assert.False(PlayerInfo.Instance.IsBoughtPackge(EStorePack.STARTER));
        Assert.Equal(0, Data.coin);

        Store.BuyStarterPack();
        Get<StorePopup>("StorePopup").Buy();
        // The second Buy completes the pack. After 2.5 seconds it must have given 50000 coins, 50
        // diamonds and three weapons, all of class S, and opened the reveal.
        EngineHost.Run(2.5f);

        Assert.Equal(50000, Data.coin);
        Assert.Equal(50, Data.crystal);
        Assert.Equal(3, InventoryManager.Instance.myInventory.weapons.Count);
        Assert.Equal(new[] { EObjectClass.S }, DrawnClasses());
        Assert.True(PlayerInfo.Instance.IsBoughtPackge(EStorePack.STARTER));
        Assert.True(Shown("Store/GachaDirection/GachaSystem"));
    }

    [Fact]
    public void SuperRoyalPackOffersAPetDrawBeforeTheReveal()
    {
        Load();
        AppStore.Billing.Paid = true;
        // Setting curPrice to 7 directly means a single Buy below is enough to reach the reward in
        // this test.
        Get<ShopItems>("PackSuperRoyal").curPrice = 7;

        Store.BuySuperRoyalPack();
        Get<StorePopup>("StorePopup").Buy();
        EngineHost.Run(2.5f);
        // The pet draw panel opens before the weapon reveal. Drawing a pet closes it, adds one pet
        // and then shows the reveal, with 750 diamonds granted.
        Assert.True(Shown("Store/PetGacha"));
        Assert.False(Shown("Store/GachaDirection"));

        Get<PetGacha>("PetGacha").DrawPet();
        EngineHost.Run(1f);

        Assert.Single(Data.havePets);
        Assert.False(Shown("Store/PetGacha"));
        Assert.True(Shown("Store/GachaDirection"));
        Assert.Equal(750, Data.crystal);
    }

    [Fact]
    public void SuperRoyalPackGivesDiamondsWhenEveryPetIsOwned()
    {
        Load();
        AppStore.Billing.Paid = true;
        // Casting 1 through 10 to EPet and granting each fills the owned pets, so the pack skips
        // the pet draw and gives 1050 diamonds instead of 750.
        for (int i = 1; i <= 10; i++)
            PlayerInfo.Instance.GetPet((EPet)i);
        Get<ShopItems>("PackSuperRoyal").curPrice = 7;

        Store.BuySuperRoyalPackSuccess();
        EngineHost.Run(3f);

        Assert.False(Shown("Store/PetGacha"));
        Assert.Equal(1050, Data.crystal);
        Assert.True(Shown("Store/GachaDirection"));
    }
}

public class RoyalPackTests : SceneTest
{
    [Fact]
    public void RoyalPackRevealOpensItsBoxAfterAnEarlierRevealClosed()
    {
        Load();
        AppStore.Billing.Paid = true;
        // The reveal object starts switched off, and the royal pack must switch it back on and add
        // 8 weapons once its reward arrives.
        Find("Store/GachaDirection/GachaSystem").SetActive(false);
        Get<ShopItems>("PackRoyal").curPrice = 5;

        Get<UI_Store>("Store").BuyRoyalPackSuccess();
        EngineHost.Run(2.5f);

        Assert.True(Shown("Store/GachaDirection/GachaSystem"));
        Assert.Equal(8, InventoryManager.Instance.myInventory.weapons.Count);
    }
}
