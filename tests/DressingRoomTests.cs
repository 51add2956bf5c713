/*
 * Checks the dressing room's costume slots and its buy popup. Each test loads the scene, picks a
 * slot with SelectThis and sometimes buys through the popup. It then checks which objects are
 * visible, the texts, the saved costume fields and the balances, so the rules on price, currency
 * and ownership are pinned to exact values.
 */
using UnityEngine;
using Xunit;

public class DressingRoomTests : SceneTest
{
    [Fact]
    public void SlotsShowNamePriceCurrencyAndWornMark()
    {
        Load();

        // HEAD_01 is owned and worn, so its name and worn mark show; HEAD_02 is not owned, so its
        // name is hidden and its coin price shows.
        Assert.True(Shown("DressingRoom/Slots/HEAD_01/myNameText"));
        Assert.True(Shown("DressingRoom/Slots/HEAD_01/equippedTextObj"));
        Assert.Equal("3,000", TextOf("DressingRoom/Slots/HEAD_02/priceTextObj/priceText"));
        Assert.True(Shown("DressingRoom/Slots/HEAD_02/coinObj"));
        Assert.False(Shown("DressingRoom/Slots/HEAD_02/myNameText"));
        Assert.True(Shown("DressingRoom/Slots/HEAD_03/diamondObj"));
        // HEAD_04 is paid for by ads: its price text gives the number of ads still needed, 3
        // before any is watched.
        Assert.True(Shown("DressingRoom/Slots/HEAD_04/adsObj"));
        Assert.Equal("3 剩余", TextOf("DressingRoom/Slots/HEAD_04/priceTextObj/priceText"));
        Assert.Equal("短发", TextOf("DressingRoom/WornHead/myNameText"));
    }

    [Fact]
    public void SelectingAnOwnedCostumeWearsIt()
    {
        Load();
        // BuyCostume only grants ownership and wearing takes SelectThis; the reload at the end
        // shows that the choice was saved.
        PlayerInfo.Instance.BuyCostume(ECostume.SHIELD_02);

        Get<CostumeSlot>("SHIELD_02").SelectThis();

        Assert.Equal(ECostume.SHIELD_02, Data.myCostumeShield);
        Assert.Equal("Costumes/SHIELD_02", Find("DressingRoom/Character/shieldPart").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Shown("DressingRoom/Slots/SHIELD_02/equippedTextObj"));
        Assert.False(Shown("DressingRoom/Slots/SHIELD_01/equippedTextObj"));
        Assert.Equal("铁盾", TextOf("DressingRoom/WornSHIELD/myNameText"));
        Assert.False(Shown("DressingRoom/CostumeBuyPopup"));
        Load();
        Assert.Equal(ECostume.SHIELD_02, Data.myCostumeShield);
    }

    [Fact]
    public void SelectingACostumeNotOwnedOpensTheBuyPopup()
    {
        Load();

        // PANTS_03 is not owned, so the popup opens with a diamond price of 50 and the scroll
        // block turned on.
        Get<CostumeSlot>("PANTS_03").SelectThis();

        Assert.True(Shown("DressingRoom/CostumeBuyPopup"));
        Assert.Equal("50", TextOf("DressingRoom/CostumeBuyPopup/priceText"));
        Assert.Equal("铁护腿", TextOf("DressingRoom/CostumeBuyPopup/nameText"));
        Assert.True(Shown("DressingRoom/CostumeBuyPopup/diamondObj"));
        Assert.False(Shown("DressingRoom/CostumeBuyPopup/coinObj"));
        Assert.True(Shown("MainUI/onlyScrollBlockObj"));
    }

    [Fact]
    public void BuyingWithCoinsChargesOwnsWearsAndCloses()
    {
        Load();
        // 3,500 coins less the 3,000 price leaves 500.
        PlayerInfo.Instance.AddCoin(3500);
        Get<CostumeSlot>("HAT_02").SelectThis();

        Get<CostumeBuyPopup>("CostumeBuyPopup").Buy();

        Assert.Equal(500, Data.coin);
        Assert.True(PlayerInfo.Instance.IsHaveCostume(ECostume.HAT_02));
        Assert.Equal(ECostume.HAT_02, Data.myCostumeHat);
        Assert.False(Shown("DressingRoom/CostumeBuyPopup"));
        Assert.False(Shown("MainUI/onlyScrollBlockObj"));
        Assert.Contains("sound Sounds/ui_payment_cost", Events);
    }

    [Fact]
    public void BuyingWithTooFewDiamondsChargesNothingAndStaysOpen()
    {
        Load();
        // 49 diamonds are too few for CLOTHES_03, so nothing is charged, the popup stays open and
        // a message says so.
        PlayerInfo.Instance.AddDiamond(49);
        Get<CostumeSlot>("CLOTHES_03").SelectThis();

        Get<CostumeBuyPopup>("CostumeBuyPopup").Buy();

        Assert.Equal(49, Data.crystal);
        Assert.False(PlayerInfo.Instance.IsHaveCostume(ECostume.CLOTHES_03));
        Assert.True(Shown("DressingRoom/CostumeBuyPopup"));
        Assert.Equal("钻石不足", TextOf("MainUI/centerMessageText"));
    }

    [Fact]
    public void EachWatchedAdCountsDownUntilTheCostumeIsOwned()
    {
        Load();
        Get<CostumeSlot>("HEAD_04").SelectThis();
        CostumeBuyPopup popup = Get<CostumeBuyPopup>("CostumeBuyPopup");

        // Each Buy shows one reward ad and lowers the count left from 3 to 2 to 1. The third ad
        // grants the costume, puts it on and closes the popup.
        popup.Buy();
        Assert.Equal("2 剩余", TextOf("DressingRoom/CostumeBuyPopup/priceText"));
        popup.Buy();
        Assert.Equal("1 剩余", TextOf("DressingRoom/CostumeBuyPopup/priceText"));
        Assert.True(Shown("DressingRoom/CostumeBuyPopup"));
        popup.Buy();

        Assert.Equal(3, Events.FindAll(e => e == "activity UShowReward 101").Count);
        Assert.True(PlayerInfo.Instance.IsHaveCostume(ECostume.HEAD_04));
        Assert.Equal(ECostume.HEAD_04, Data.myCostumeHead);
        Assert.False(Shown("DressingRoom/CostumeBuyPopup"));
    }
}
