/*
 * Drives the loaded scene's floor pieces, coin text and init reset, then checks the engine's
 * recorded events or the scene's UI and player data. Each test calls Load first. The sound tests
 * note the event count before acting and compare only the events added after it.
 */
using UnityEngine;
using Xunit;

public class StageTests : SceneTest
{
    [Theory]
    [InlineData("AirShip1", "type03Particle", "(0.0, 1.0, 0.0)")]
    [InlineData("AirShip2", "type03Particle2", "(2.0, 1.0, 0.0)")]
    [InlineData("Ammonite", "ammo01Particle", "(4.0, 1.0, 0.0)")]
    [InlineData("Ammonite2", "ammo02Particle", "(6.0, 1.0, 0.0)")]
    [InlineData("Cloud", "cloud01Particle", "(8.0, 1.0, 0.0)")]
    [InlineData("Cobra", "cobra01Particle", "(10.0, 1.0, 0.0)")]
    [InlineData("Cobra2", "cobra02Particle", "(12.0, 1.0, 0.0)")]
    public void BrokenPieceEmitsItsStageParticleAtItsPosition(string piece, string particle, string position)
    {
        Load();

        Get<FloorBreakEffect>(piece).BrokenEffect();

        // Events[^1] is the newest entry, so only the last event BrokenEffect recorded is checked,
        // not anything logged during Load.
        Assert.Equal($"particles {particle} 14 at {position}", Events[^1]);
    }

    [Fact]
    public void MissingStageOnlySkipsTheParticle()
    {
        Load();
        // With both stage objects destroyed, none of the four BrokenEffect calls may throw or add
        // an event, while BrokenSound still records its sound.
        Object.Destroy(Find("Stage/StageDesert"));
        Object.Destroy(Find("Stage/StageSteamPunk"));
        int before = Events.Count;

        Get<FloorBreakEffect>("Cobra").BrokenEffect();
        Get<FloorBreakEffect>("Cobra2").BrokenEffect();
        Get<FloorBreakEffect>("AirShip1").BrokenEffect();
        Get<FloorBreakEffect>("AirShip2").BrokenEffect();
        Get<FloorBreakEffect>("Cobra").BrokenSound();

        Assert.Equal(new[] { "sound Sounds/slime_break" }, Events.GetRange(before, Events.Count - before));
    }

    [Theory]
    [InlineData("AirShip1", "wood_break1", "wood_hit1", "building_down")]
    [InlineData("Ammonite2", "slime_break", "forest_mushroom_hit", null)]
    [InlineData("Cloud", "slime_break", "forest_mushroom_hit", null)]
    [InlineData("Cobra2", "slime_break", "forest_mushroom_hit", "building_down")]
    public void PiecesPlayTheirSoundsAndLandSilentlyUnlessOverridden(string piece, string broken, string hit, string ground)
    {
        Load();
        FloorBreakEffect effect = Get<FloorBreakEffect>(piece);
        int before = Events.Count;

        effect.BrokenSound();
        effect.HitSound();
        effect.OnGroundSound();

        // A null ground name means OnGroundSound must add nothing, so two sounds are expected. For
        // example, Ammonite2 expects slime_break then forest_mushroom_hit.
        string[] expected = ground == null
            ? new[] { "sound Sounds/" + broken, "sound Sounds/" + hit }
            : new[] { "sound Sounds/" + broken, "sound Sounds/" + hit, "sound Sounds/" + ground };
        Assert.Equal(expected, Events.GetRange(before, Events.Count - before));
    }

    [Fact]
    public void CoinTextShowsTheGainWithSeparators()
    {
        Load();

        Get<CoinText>("CoinText").SetCoin(1500);

        // 1500 must come out with a leading plus and a comma group separator.
        Assert.Equal("+1,500", TextOf("CoinText/myText"));
    }

    [Fact]
    public void InitWipesEverySavedKey()
    {
        Load();
        PlayerInfo.Instance.AddCoin(900);
        Get<ShopItems>("DiamondLarge").curPrice = 2;

        // The second Load uses this test's same prefs file with init set, and all three asserts
        // expect the coin gain and the shop counter back at zero.
        Load(init: true);

        Assert.Equal(0, Data.coin);
        Assert.Equal(0, Get<ShopItems>("DiamondLarge").curPrice);
        Assert.Equal("0 / 3", TextOf("Store/DiamondLarge/free ads Btn/Text"));
    }
}
