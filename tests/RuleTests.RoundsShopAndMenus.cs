/*
 * Tests the edge rules of rounds, shop, skills, ads and the exit box: a repeated game over, an
 * unbeaten survival record, an unaffordable upgrade, a maxed skill, a forced ad that may not be
 * ready, and Escape toggling the exit dialog. Each test loads a scene, acts through clicks, keys
 * or direct calls, then checks panels, texts, stored ObscuredPrefs values and the log.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Rules, branches and error paths that the jobs rest on. This part: rounds, shop, skills, ads and the exit box.</summary>
public partial class RuleTests : GameTest
{
    [Fact]
    public void Classic_OnlyTheFirstGameOverCounts()
    {
        Begin("level1");
        var game = Find<Gameplay>("Gameplay");
        // A win and then a loss: only the win must show after three seconds.
        game.SetGameOver(true, 0);
        game.SetGameOver(false, 0);
        EngineHost.Run(3f);
        Assert.True(Shown("WinPanel"));
        Assert.False(Shown("LosePanel"));
    }

    [Fact]
    public void Survival_RecordKeptWhenNotBeaten()
    {
        // A stored best of 5 on the desert survival map; a loss with 0 kills must keep it and show
        // it.
        ObscuredPrefs.SetInt("SurvivalRecord_Desert", 5);
        Begin("survival1");
        Find<Gameplay>("Gameplay").SetGameOver(false, 0);
        EngineHost.Run(3f);
        Assert.Equal("Kills:<color=white> 0</color>", TextOf("Kills"));
        Assert.Equal("Best:<color=white> 5</color>", TextOf("Best"));
        Assert.Equal(5, ObscuredPrefs.GetInt("SurvivalRecord_Desert"));
    }

    [Fact]
    public void Upgrade_UnaffordableIsRedAndBuyingChangesNothing()
    {
        // 100 coins set against an upgrade price of 150.
        ObscuredPrefs.SetInt("Money", 100);
        Load("Menu");
        Click("InventoryButton");
        Click("UpgradesTab");
        Click("UpgradeTankChoice(Clone)");
        Assert.Equal("150", TextOf("UpgradePrice"));
        Assert.Equal(Color.red, Find<Text>("UpgradePrice").color);
        Click("BuyUpgrade");
        // The purchase fails: money stays 100, no armor item is stored and the buy button stays
        // active.
        Assert.Equal(100, (int)Money.MoneyValue);
        Assert.False(ObscuredPrefs.HasKey("item_Armor_Tank1"));
        Assert.True(Active("BuyUpgrade"));
    }

    [Fact]
    public void Skill_StopsAtLevelFiveAndSixthAttemptFails()
    {
        Load("Menu");
        var skill = Find<SkillAircraftCost>("Skills");
        // Five increases reach level 5 with no failure event logged.
        for (int i = 0; i < 5; i++) skill.IncreseSkill();
        Assert.Equal(5, (int)skill.Level);
        Assert.DoesNotContain("Next level", skill.GetLocalizedDescription());
        Assert.DoesNotContain("GA event: Skills/IncreaseFailed/Skill_AircraftCost", Log);
        // A sixth increase is refused: the level and the stored level stay 5, and the failure
        // event is logged.
        skill.IncreseSkill();
        Assert.Equal(5, (int)skill.Level);
        Assert.Equal(5, ObscuredPrefs.GetInt("SKILL_LEVEL_Skill_AircraftCost"));
        Assert.Contains("GA event: Skills/IncreaseFailed/Skill_AircraftCost", Log);
    }

    /// <summary>Forced in level2, where ads are blocked; the random pick (seed 0) is Vungle.</summary>
    [Theory]
    [InlineData("", false)]
    [InlineData("vungle-app", true)]
    public void Ads_ForcedVungleShowsOnlyWhenReady(string appId, bool ready)
    {
        EngineHost.LoadScene("Menu");
        var vungle = Find<VungleAds>("AdsBehaviour");
        // An empty ID leaves Vungle not ready; "vungle-app" makes it ready by the time level2 has
        // loaded.
        vungle.AppAndroidId = appId;
        EngineHost.Step();
        Load("level2");
        Assert.Equal(ready, vungle.IsReady());
        AdsBehaviour.Instance._adsCampingShowBehaviour = AdsBehaviour.AdsCampingShowBehaviour.Randomize;
        // Seed 0 fixes the Randomize pick, so the same network is chosen every run.
        Random.InitState(0);
        AdsBehaviour.Instance.ShowAds(false, true);
        Assert.Contains("Show Ads Calling", Log);
        Assert.Equal(!ready, Log.Contains("Camping isn ready, some problems in SDK"));
        // Afterwards Vungle is not ready in either case.
        Assert.False(vungle.IsReady());
    }

    [Fact]
    public void ExitBox_EscapeTogglesAndCancelKeepsPlaying()
    {
        Load("Menu");
        foreach (bool open in new[] { true, false, true })
        {
            // Escape opens, closes and then reopens the dialog.
            Escape();
            Assert.Equal(open, Active("ChooseWindow"));
        }
        // Cancel closes the whole message box without quitting, and Escape still reopens the
        // dialog.
        Click("CancelButton");
        Assert.False(Active("MessageBoxRoot"));
        Escape();
        Assert.True(Active("ChooseWindow"));
        Assert.False(EngineHost.QuitRequested);
    }
}
