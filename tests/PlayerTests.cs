/*
 * Checks PlayerInfo, what it saves, and the main UI helpers. Tests load the scene and change
 * balances, costumes, cool times or UI through the managers. They then read Data, the visible
 * texts or the recorded events. A second Load in the same test acts as a restart, so anything
 * still there came back from saved preferences.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void NewPlayerOwnsAndWearsTheFirstCostumesWithNoMoney()
    {
        // A fresh save starts with zero coins and zero crystals, with the first costumes owned and
        // worn.
        Load();

        Assert.Equal(0, Data.coin);
        Assert.Equal(0, Data.crystal);
        Assert.True(PlayerInfo.Instance.IsHaveCostume(ECostume.SHIELD_01));
        Assert.Equal(ECostume.HEAD_01, Data.myCostumeHead);
        Assert.Equal("Costumes/HEAD_01", Find("DressingRoom/Character/headPart").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void SaveComesBackAfterRestart()
    {
        // Makes one change of each saved kind; the second Load must bring every one of them back.
        Load();
        PlayerInfo.Instance.AddCoin(1500);
        PlayerInfo.Instance.AddDiamond(20);
        PlayerInfo.Instance.BuyCostume(ECostume.HAT_02);
        PlayerInfo.Instance.ShowCostumeAD(ECostume.HAT_04);
        PlayerInfo.Instance.BuyPackge(EStorePack.KNIGHT);
        PlayerInfo.Instance.GetPet(EPet.FOX);
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(ERewardVideo.FREE_GOLDBOX, 10);
        InventoryManager.Instance.AddNewWeapon(EWeapon.AXE_03);

        Load();

        Assert.Equal(1500, Data.coin);
        Assert.Equal(20, Data.crystal);
        Assert.Equal("1,500", TextOf("MainUI/coinText"));
        Assert.True(PlayerInfo.Instance.IsHaveCostume(ECostume.HAT_02));
        Assert.Equal(1, PlayerInfo.Instance.GetShowCostumeADCount(ECostume.HAT_04));
        Assert.True(PlayerInfo.Instance.IsBoughtPackge(EStorePack.KNIGHT));
        Assert.True(PlayerInfo.Instance.IsHavePet(EPet.FOX));
        // The cool time of 10 is still running after the reload, so it does not read "00:00".
        Assert.NotEqual("00:00", PlayerInfo.Instance.GetRewardVideoLeftCoolTime(ERewardVideo.FREE_GOLDBOX));
        Assert.Equal(new[] { EWeapon.AXE_03 }, InventoryManager.Instance.myInventory.weapons);
    }

    [Fact]
    public void CostumeAdCountReachesThePrice()
    {
        Load();

        // CLOTHES_04 needs three ads, so only the third call returns true; counts are kept per
        // costume, so PANTS_04 stays at 0.
        Assert.False(PlayerInfo.Instance.ShowCostumeAD(ECostume.CLOTHES_04));
        Assert.False(PlayerInfo.Instance.ShowCostumeAD(ECostume.CLOTHES_04));
        Assert.True(PlayerInfo.Instance.ShowCostumeAD(ECostume.CLOTHES_04));
        Assert.Equal(3, PlayerInfo.Instance.GetShowCostumeADCount(ECostume.CLOTHES_04));
        Assert.Equal(0, PlayerInfo.Instance.GetShowCostumeADCount(ECostume.PANTS_04));
    }

    [Fact]
    public void CoolTimeCountsDownAndIsOverAtZero()
    {
        Load();
        Assert.Equal("00:00", PlayerInfo.Instance.GetRewardVideoLeftCoolTime(ERewardVideo.FREE_EXPENSIVEGOLDBOX));

        // The time reads as mm:ss: 30 shows "30:00", or "29:59" if a second ticks before the read,
        // so the argument is in minutes. A value of 0 leaves no cool time running.
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(ERewardVideo.FREE_EXPENSIVEGOLDBOX, 30);
        PlayerInfo.Instance.ShowAdsDiamondRewardVideo(ERewardVideo.FREE_DIAMOND, 0);

        Assert.Matches("^(30:00|29:59)$", PlayerInfo.Instance.GetRewardVideoLeftCoolTime(ERewardVideo.FREE_EXPENSIVEGOLDBOX));
        Assert.Equal("00:00", PlayerInfo.Instance.GetRewardVideoLeftCoolTime(ERewardVideo.FREE_DIAMOND));
    }

    [Fact]
    public void TranslateGivesTheTextOrTheKeyItself()
    {
        Load();

        // An unknown key falls back to the key string, so the caller still gets text to show.
        Assert.Equal("金币不足", LanguageManager.instance.translate("notEnoughMoney"));
        Assert.Equal("noSuchKey", LanguageManager.instance.translate("noSuchKey"));
    }

    [Fact]
    public void BalanceWithDirectionShowsAfterTheDelay()
    {
        Load();

        // Data.coin changes at once, but the coin text keeps the old "0" until the delay has
        // passed and shows "5,000" after 1.7 s.
        PlayerInfo.Instance.AddCoin(5000, true, 1f, 0.5f);
        Assert.Equal(5000, Data.coin);
        Assert.Equal("0", TextOf("MainUI/coinText"));

        EngineHost.Run(1.7f);
        Assert.Equal("5,000", TextOf("MainUI/coinText"));
    }

    [Fact]
    public void CenterMessageShowsThenHides()
    {
        Load();

        // The message shows at once and is hidden again within 3 s of play.
        UIMainManager.Instance.CenterMessage("hello");
        Assert.True(Shown("MainUI/centerMessageObj"));
        Assert.Equal("hello", TextOf("MainUI/centerMessageText"));

        EngineHost.Run(3f);
        Assert.False(Shown("MainUI/centerMessageObj"));
    }

    [Fact]
    public void InventoryTutorialStartsOnceAndIsRemembered()
    {
        Load();
        // The tutorial opens on its first start; after a reload a second start is ignored, which
        // shows the first one was saved.
        UIMainManager.Instance.TutorialGoInvenStart();
        Assert.True(Shown("MainUI/tutorialGoInvenObj"));

        Load();
        UIMainManager.Instance.TutorialGoInvenStart();
        Assert.False(Shown("MainUI/tutorialGoInvenObj"));
    }

    [Fact]
    public void SoundEffectPlaysItsClip()
    {
        Load();

        // Sound effects load from "Sounds/" plus the clip name, and the button click plays
        // ui_button_click.
        AudioManager.Instance.PlaySFX("ui_equip");
        AudioManager.PlayButtonClick();

        Assert.Equal(new[] { "sound Sounds/ui_equip", "sound Sounds/ui_button_click" }, Events.GetRange(Events.Count - 2, 2));
    }
}
