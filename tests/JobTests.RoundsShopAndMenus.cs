/*
 * Plays rounds, shop purchases, upgrades, skills, menus, message boxes, ads and analytics through
 * EngineHost. Each test checks the results in scene objects, ObscuredPrefs and PlayerPrefs,
 * Time.timeScale and the captured log. JobTests derives from GameTest here, so every test in both
 * parts starts from a reset engine with scenes registered and logging hooked. Levels start with
 * Load followed by a tap, often through Begin. A loss is forced with Gameplay.SetGameOver(false,
 * 0), and a win comes from calling DecreaseEnemiesCount for each enemy. Many checks read the lines
 * that the ads and analytics code writes to the log.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using Logic;
using UnityEngine;
using Xunit;

/// <summary>One test a job, each run from the start's scenes. This part: rounds, shop, skills, menus, ads and analytics.</summary>
public partial class JobTests : GameTest
{
    [Fact]
    public void ClassicRound()
    {
        Load("Menu");
        Load("level1");
        // Before the tap the level is frozen at time scale 0, and the tap starts it at 1.
        EngineHost.Step(3);
        Assert.Equal(0f, Time.timeScale);
        EngineHost.Tap();
        EngineHost.Step();
        Assert.Equal(1f, Time.timeScale);
        var game = Find<Gameplay>("Gameplay");
        EnemyAI[] enemies = Object.FindObjectsOfType<EnemyAI>();
        // The counter falls by one per kill, reading 2, 1 and 0 here. The expected 2 - i relies on
        // the level holding three enemies.
        for (int i = 0; i < enemies.Length; i++)
        {
            game.DecreaseEnemiesCount(enemies[i]);
            Assert.Equal((2 - i).ToString(), TextOf("EnemyCounter"));
        }
        // Three seconds after the last kill, the win panel is shown and level1 is stored as 1 in
        // PlayerPrefs. The default ad zone is also shown and time is stopped again.
        EngineHost.Run(3f);
        Assert.True(Shown("WinPanel"));
        Assert.False(Shown("LosePanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("level1"));
        Assert.Contains("Unity Ads: showing zone default", Log);
        Assert.Equal(0f, Time.timeScale);

        Begin("level1");
        // SetGameOver(false, 0) is a loss, so the lose panel shows instead of the win panel and
        // time stops.
        Find<Gameplay>("Gameplay").SetGameOver(false, 0);
        EngineHost.Run(3f);
        Assert.True(Shown("LosePanel"));
        Assert.False(Shown("WinPanel"));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void Pause()
    {
        Begin("level1");
        EngineHost.Step();
        var music = Find<AudioSource>("Gameplay");
        var tank = Object.FindObjectOfType<TankController>();
        // Pausing is tried once by Escape and once by the buttons. Each way must stop time, block
        // tank control and stop the music, and resuming must undo all three.
        foreach (bool byKey in new[] { true, false })
        {
            if (byKey) Escape(); else Click("PauseButton");
            Assert.True(Active("PauseMenu"));
            Assert.Equal(0f, Time.timeScale);
            Assert.True(tank.BlockedControl);
            Assert.False(music.isPlaying);
            if (byKey) Escape(); else Click("ResumeButton");
            Assert.False(Active("PauseMenu"));
            Assert.Equal(1f, Time.timeScale);
            Assert.False(tank.BlockedControl);
            Assert.True(music.isPlaying);
        }
        // After game over, clicking pause and then pressing Escape ends with no pause menu and
        // tank control not blocked.
        Find<Gameplay>("Gameplay").SetGameOver(false, 0);
        Click("PauseButton");
        Escape();
        Assert.False(Active("PauseMenu"));
        Assert.False(tank.BlockedControl);
    }

    [Fact]
    public void SurvivalWaves()
    {
        // Seed 3 keeps the spawn choices and enemy types repeatable.
        Random.InitState(3);
        Load("survival1");
        // The countdown shows 4 before the tap and 3 after 1.5 seconds. It hides when it ends, and
        // the first wave of two light tanks then spawns on the spawn points.
        Assert.Equal("4", TextOf("Timer"));
        EngineHost.Tap();
        EngineHost.Step();
        EngineHost.Run(1.5f);
        Assert.Equal("3", TextOf("Timer"));
        EngineHost.Run(3f);
        Assert.False(Active("Timer"));
        GameObject[] wave = EngineHost.Objects.Where(o => o.GetComponent<EnemyAI>() != null).ToArray();
        Assert.Equal(2, wave.Length);
        var points = Find<Spawn>("Spawn").SpawnPoints.Select(p => p.position).ToList();
        Assert.All(wave, e => Assert.Contains(e.transform.position, points));
        Assert.All(wave, e => Assert.Equal("LightTank(Clone)", e.name));

        var game = Find<Gameplay>("Gameplay");
        // Killing the whole wave leaves the counter at 2 and shows Wave 1 Completed. About two
        // seconds later the countdown is back at 4.
        foreach (GameObject enemy in wave) game.DecreaseEnemiesCount(enemy.GetComponent<EnemyAI>());
        Assert.Equal("2", TextOf("EnemyCounter"));
        Assert.True(Active("WaveCompleted"));
        Assert.Equal("Wave 1 <color=orange>Completed</color>", TextOf("WaveText"));
        EngineHost.Run(2.1f);
        Assert.False(Active("WaveCompleted"));
        Assert.Equal("4", TextOf("Timer"));
        Assert.True(Active("Timer"));

        // After a loss the survival stats show 2 kills and a best of 2. The best is saved under
        // the Desert record key, the same key SurvivalLevelsPanel reads.
        game.SetGameOver(false, 0);
        EngineHost.Run(3f);
        Assert.True(Active("SurvivalStats"));
        Assert.Equal("Kills:<color=white> 2</color>", TextOf("Kills"));
        Assert.Equal("Best:<color=white> 2</color>", TextOf("Best"));
        Assert.Equal(2, ObscuredPrefs.GetInt("SurvivalRecord_Desert"));

        // An enemy placed in the scene belongs to the first wave.
        EngineHost.LoadScene("survival1");
        game = Find<Gameplay>("Gameplay");
        // The enemy is added right after LoadScene with no step in between, so it is in enemyList
        // before the scene's first frame.
        game.enemyList.Add(Object.Instantiate(game.enemyListReference[0]).GetComponent<EnemyAI>());
        EngineHost.Step();
        EngineHost.Tap();
        EngineHost.Run(5f);
        // The loop runs over a copy, so removals from enemyList during the loop cannot break
        // enumeration.
        foreach (EnemyAI enemy in game.enemyList.ToArray()) game.DecreaseEnemiesCount(enemy);
        // Clearing the added enemy together with the spawned ones completes wave 1, so it was
        // counted in that wave.
        Assert.Equal("Wave 1 <color=orange>Completed</color>", TextOf("WaveText"));
        EngineHost.Run(2.1f);
        Assert.True(Active("Timer"));
    }

    [Fact]
    public void MultiplayerMatch()
    {
        // The multiplayer map starts playing without a tap. A kill with a null enemy still counts,
        // and AddFrags(2) raises the same counter from 1 to 3.
        Load("MultiplayerMap");
        var game = Find<Gameplay>("Gameplay");
        Assert.True(game.isPlaying());
        Assert.Equal(1f, Time.timeScale);
        game.DecreaseEnemiesCount(null);
        Assert.Equal("1", TextOf("EnemyCounter"));
        game.AddFrags(2);
        Assert.Equal("3", TextOf("EnemyCounter"));
        Assert.True(Active("ScoreUi"));
    }

    [Fact]
    public void ShopTankList()
    {
        ObscuredPrefs.SetInt("Money", 600);
        Load("Menu");
        // Swapping the shop's second and third tanks still leaves the inventory order as Tank1,
        // Tank2, Tank3, so that order does not follow the list.
        Find<Shop>("Shop").Tanks.Reverse(1, 2);
        Click("InventoryButton");
        var items = Find<ShopInterface>("Inventory").Items;
        Assert.Equal(new[] { "Tank1", "Tank2", "Tank3" }, items.Select(i => i.Reference.Id));
        // Tank1 is owned and equipped and tinted half green. With 600 money, Tank2 at 500 is
        // priced in white and Tank3 in red.
        Assert.True(items[0].Bought.activeSelf && items[0].Equiped.activeSelf && !items[0].Price.activeSelf);
        Assert.Equal(Color.green / 2, items[0].GetComponent<UnityEngine.UI.Image>().color);
        Assert.Equal("500", items[1].PriceText.text);
        Assert.Equal(Color.white, items[1].PriceText.color);
        Assert.Equal(Color.red, items[2].PriceText.color);
        Assert.True(items[1].Price.activeSelf && !items[1].Bought.activeSelf && !items[1].Equiped.activeSelf);
    }

    [Fact]
    public void BuyATank()
    {
        ObscuredPrefs.SetInt("Money", 600);
        Load("Menu");
        Click("InventoryButton");
        // Clicking the second item buys Tank2: 600 - 500 leaves 100. The tank is equipped, saved
        // as PlayerTank, and the purchase is logged.
        Click("TankItem(Clone)", 2);
        Assert.Equal(100, (int)Money.MoneyValue);
        Assert.Equal("100$", TextOf("Money"));
        Assert.Equal("Tank2", ObscuredPrefs.GetString("PlayerTank"));
        var items = Find<ShopInterface>("Inventory").Items;
        Assert.True(items[1].Bought.activeSelf && items[1].Equiped.activeSelf && !items[0].Equiped.activeSelf);
        Assert.Contains("GA event: Shop/BuyItem/Tank2", Log);

        // With 100 left, buying Tank3 fails. The failure is logged, and the money, the ownership
        // key and the equipped tank stay unchanged.
        Click("TankItem(Clone)", 3);
        Assert.Contains("GA event: Shop/BuyItem/FAILED", Log);
        Assert.Equal(100, (int)Money.MoneyValue);
        Assert.False(ObscuredPrefs.HasKey("item_Tank3"));
        Assert.Equal("Tank2", ObscuredPrefs.GetString("PlayerTank"));
    }

    [Fact]
    public void EquipATank()
    {
        // An owned Tank3 is equipped by one click with no money spent. The PlayerTank object is
        // replaced by a Tank3 clone.
        ObscuredPrefs.SetInt("item_Tank3", 1);
        Load("Menu");
        Click("InventoryButton");
        Click("TankItem(Clone)", 3);
        Assert.Equal("Tank3", ObscuredPrefs.GetString("PlayerTank"));
        Assert.True(Find<ShopInterface>("Inventory").Items[2].Equiped.activeSelf);
        Assert.Null(EngineHost.Find("PlayerTank"));
        Assert.NotNull(EngineHost.Find("Tank3(Clone)"));

        // In a level, PlayerTank is replaced within two steps, and the clone keeps its position of
        // (3, 0, 4).
        EngineHost.LoadScene("level1");
        EngineHost.Find("PlayerTank").transform.position = new Vector3(3f, 0f, 4f);
        EngineHost.Step(2);
        Assert.Null(EngineHost.Find("PlayerTank"));
        Assert.Equal(new Vector3(3f, 0f, 4f), EngineHost.Find("Tank3(Clone)").transform.position);

        // A player tank that shows up later is equipped when it does.
        EngineHost.LoadScene("level2");
        // A PlayerTank that stays inactive through the first steps is still replaced once it
        // becomes active.
        GameObject placeholder = EngineHost.Find("PlayerTank");
        placeholder.SetActive(false);
        EngineHost.Step(2);
        placeholder.SetActive(true);
        EngineHost.Step(2);
        Assert.NotNull(EngineHost.Find("Tank3(Clone)"));
    }

    [Fact]
    public void Upgrades()
    {
        // Only owned tanks are listed for upgrades, here Tank1 and Tank3.
        ObscuredPrefs.SetInt("Money", 1000);
        ObscuredPrefs.SetInt("item_Tank3", 1);
        Load("Menu");
        Click("InventoryButton");
        Click("UpgradesTab");
        var shop = Find<ShopInterface>("Inventory");
        Assert.Equal(new[] { "Tank1", "Tank3" }, shop.UpgradeItems.Select(i => i.Reference.Id));
        // Choosing Tank3 lists its three upgrades with Engine selected first. Selecting Armor
        // changes the description and the price to 225, and buying it takes the money from 1000 to
        // 775.
        Click("UpgradeTankChoice(Clone)", 2);
        Assert.Equal(new[] { "Engine", "Armor", "Cannon" }, shop.UpgradeTankItems.Select(i => i.Reference.Id));
        Assert.Equal("Engine: +15% speed", TextOf("Description"));
        Assert.Equal("148", TextOf("UpgradePrice"));
        Click("UpgradeItem(Clone)", 2);
        Assert.Equal("Armor: +20% health", TextOf("Description"));
        Assert.Equal("225", TextOf("UpgradePrice"));
        Click("BuyUpgrade");
        Assert.Equal(775, (int)Money.MoneyValue);
        Assert.True(shop.UpgradeTankItems[1].Equiped.activeSelf);
        Assert.Contains("GA event: Shop/BuyItem/Armor", Log);

        // Back on Tank1, only Armor is listed, not yet owned there and priced 150, so ownership
        // and price are kept per tank.
        Click("UpgradesTab");
        Click("UpgradeTankChoice(Clone)", 1);
        Assert.Equal("Armor", shop.UpgradeTankItems.Single().Reference.Id);
        Assert.False(shop.UpgradeTankItems[0].Equiped.activeSelf);
        Assert.True(Active("BuyUpgrade"));
        Assert.Equal("150", TextOf("UpgradePrice"));
    }

    [Fact]
    public void MoneyLabel()
    {
        Load("Menu");
        Assert.Equal("0$", TextOf("Money"));
        // The label follows MoneyValue with no step needed. Spending 300 out of 250 leaves the
        // balance at 0, not negative.
        Money.MoneyValue = 250;
        Assert.Equal("250$", TextOf("Money"));
        Money.SpendItem(300);
        Assert.Equal(0, (int)Money.MoneyValue);
        Assert.Equal("0$", TextOf("Money"));
    }

    [Fact]
    public void Skills()
    {
        // The Firepower skill is preset as unlocked at level 3 and is read at menu load.
        ObscuredPrefs.SetBool("SKILL_Skill_Firepower", true);
        ObscuredPrefs.SetInt("SKILL_LEVEL_Skill_Firepower", 3);
        Load("Menu");
        Assert.Equal(3, (int)Find<SkillFirepowerAfterDeath>("Skills").Level);
        var skill = Find<SkillAircraftCost>("Skills");
        // Before any level the text says 2 percent. At level 2 it says 4 with a next level of 6,
        // so each level adds 2 percent.
        Assert.Equal("Air support costs less by <color=yellow>2</color>%", skill.GetLocalizedDescription());
        // The first increase unlocks the skill at level 1 and is logged. The level is saved under
        // SKILL_LEVEL_ plus the skill name.
        skill.IncreseSkill();
        Assert.True(skill.Unlocked);
        Assert.Equal(1, (int)skill.Level);
        Assert.Contains("GA event: Skills/Increase/Skill_AircraftCost", Log);
        skill.IncreseSkill();
        Assert.Equal("Air support costs less by <color=yellow>4</color>%\n\n<color=grey>Next level:</color>:\n\n"
                     + "Air support costs less by <color=yellow>6</color>%", skill.GetLocalizedDescription());
        Assert.Equal(2, ObscuredPrefs.GetInt("SKILL_LEVEL_Skill_AircraftCost"));
    }

    [Fact]
    public void MainMenuPanels()
    {
        Load("Menu");
        var state = Find<MainMenuUiState>("MenuUi");
        // Passing false changes state without a Fader, while the default call creates one.
        state.ChangeState(MainMenuUiState.UserInterfaceState.Multiplayer, false);
        EngineHost.Step();
        Assert.True(Active("Multiplayer"));
        Assert.False(Active("MainMenu") || Active("TopBar") || Active("Inventory"));
        Assert.Null(EngineHost.Find("Fader"));

        state.ChangeState(MainMenuUiState.UserInterfaceState.MainMenu);
        EngineHost.Step();
        Assert.True(Active("MainMenu") && Active("TopBar"));
        Assert.False(Active("Multiplayer"));
        Assert.NotNull(EngineHost.Find("Fader"));

        // The inventory keeps the top bar but hides the main menu. Multiplayer hides both the main
        // menu and the inventory.
        Click("InventoryButton");
        Assert.True(Active("Inventory") && Active("TopBar"));
        Assert.False(Active("MainMenu"));
        state.ChangeState(MainMenuUiState.UserInterfaceState.MainMenu);
        EngineHost.Step();
        Click("MultiplayerButton");
        Assert.True(Active("Multiplayer"));
        Assert.False(Active("MainMenu") || Active("Inventory"));
    }

    [Fact]
    public void IdleKickNotice()
    {
        Load("Menu");
        // One state machine object survives the scene loads and switches between MainMenu and
        // Level with the scene.
        var machine = Find<LegionStateMachine>("LegionStateMachine");
        Assert.Equal(LegionState.MainMenu, machine.GetCurrentState());
        Load("level1");
        Assert.Same(machine, Find<LegionStateMachine>("LegionStateMachine"));
        Assert.Equal(LegionState.Level, machine.GetCurrentState());
        // A kick message queued for MainMenu shows the message window one step after the menu
        // loads.
        machine.AddStateMessage(LegionStateMessageType.KICKED_BY_ACTION_TIME_OUT, LegionState.MainMenu);
        Load("Menu");
        Assert.Same(machine, Find<LegionStateMachine>("LegionStateMachine"));
        Assert.Equal(LegionState.MainMenu, machine.GetCurrentState());
        EngineHost.Step();
        Assert.True(Active("MessageWindow"));

        var state = Find<MainMenuUiState>("MenuUi");
        // The window stays up through a switch away and back until OK is pressed, and afterwards
        // it does not return. On the first pass it has the Russian timeout header and no close
        // button.
        for (int i = 0; i < 2; i++)
        {
            state.ChangeState(MainMenuUiState.UserInterfaceState.Multiplayer);
            EngineHost.Step();
            state.ChangeState(MainMenuUiState.UserInterfaceState.MainMenu);
            EngineHost.Step();
            Assert.Equal(i == 0, Active("MessageWindow"));
            if (i > 0) break;
            Assert.Equal("Превышен лимит ожидания действий", Find<MainMenuUiMessageBoxWindow>("MessageWindow").HeaderText.text);
            Assert.False(Active("CloseButton"));
            Click("OkButton");
            Assert.False(Active("MessageBoxRoot"));
        }
    }

    [Fact]
    public void MessageBoxAndExit()
    {
        Load("Menu");
        int ok = 0, cancel = 0;
        var box = Find<MainMenuUiMessageBox>("MessageBox");
        var window = Find<MainMenuUiMessageBoxWindow>("ChooseWindow");
        // MessageChoose opens the choose window, not the message window. The header is set at
        // once, while the message types in over a second.
        box.ShowMessageBox("Note", "Hello there", MainMenuUiMessageBoxType.MessageChoose, () => ok++, () => cancel++);
        Assert.True(Active("ChooseWindow"));
        Assert.False(Active("MessageWindow"));
        Assert.Equal("Note", window.HeaderText.text);
        Assert.NotEqual("Hello there", window.MessageText.text);
        EngineHost.Run(1f);
        Assert.Equal("Hello there", window.MessageText.text);
        // The OK click fires the ok callback once. The direct OnCallOkay after it adds nothing,
        // leaving (1, 0), and the root is hidden.
        Click("OkButton");
        window.OnCallOkay();
        Assert.Equal((1, 0), (ok, cancel));
        Assert.False(Active("MessageBoxRoot"));

        box.ShowMessageBox("Note", "Again", MainMenuUiMessageBoxType.MessageChoose, () => ok++, () => cancel++);
        // Cancel works the same way: the direct OnCallClose after the click adds nothing, leaving
        // (1, 1).
        Click("CancelButton");
        window.OnCallClose();
        Assert.Equal((1, 1), (ok, cancel));
        Assert.False(Active("MessageBoxRoot"));

        // Escape on the menu opens the exit choice, and OK sets QuitRequested.
        Escape();
        Assert.True(Active("ChooseWindow"));
        Assert.Equal("EXIT", window.HeaderText.text);
        EngineHost.Run(1f);
        Assert.Equal("Do you want to exit?", window.MessageText.text);
        Assert.False(EngineHost.QuitRequested);
        Click("OkButton");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void Ads()
    {
        Load("Menu");
        // By default ShowAds uses the Unity default zone, and ShowAds(true) uses
        // rewardedVideoZone. With Randomize and seed 5 the AdColony zone is picked, while the
        // scene's Ads component goes through the default zone.
        var ads = AdsBehaviour.Instance;
        ads.ShowAds();
        Assert.Equal("Unity Ads: showing zone default", Log.Last());
        ads.ShowAds(true);
        Assert.Equal("Unity Ads: showing zone rewardedVideoZone", Log.Last());
        ads._adsCampingShowBehaviour = AdsBehaviour.AdsCampingShowBehaviour.Randomize;
        Random.InitState(5);
        ads.ShowAds();
        Assert.Equal("AdColony: showing zone placeholder-zone", Log.Last());
        Find<Ads>("Ads").ShowAds();
        Assert.Equal("Unity Ads: showing zone default", Log.Last());

        // The same AdsBehaviour instance survives a scene load. In this mode, plain calls log
        // "dont show ads", while a call with true as its second argument still shows the default
        // zone.
        Load("level2");
        Assert.Same(ads, AdsBehaviour.Instance);
        ads._adsCampingShowBehaviour = AdsBehaviour.AdsCampingShowBehaviour.NextCampingAfreDisabledPrevious;
        Log.Clear();
        ads.ShowAds();
        Find<Ads>("Ads").ShowAds();
        Assert.DoesNotContain(Log, line => line.Contains("showing zone"));
        Assert.Contains("dont show ads", Log);
        ads.ShowAds(false, true);
        Assert.Equal("Unity Ads: showing zone default", Log.Last());
    }

    [Fact]
    public void Analytics()
    {
        Load("Menu");
        // The tracker id line must be logged after tracking starts.
        int started = Log.IndexOf("GA tracking started");
        Assert.True(started >= 0 && Log.IndexOf("GA tracker: UA-XXXXXXXX-X") > started);
        Click("InventoryButton");
        Assert.Contains("GA view: Open Shop", Log);
        Find<SkillAircraftCost>("Skills").IncreseSkill();
        Assert.Contains("GA event: Skills/Increase/Skill_AircraftCost", Log);
        Begin("level1");
        Assert.Contains("GA event: Gameplay/Start/Ok", Log);
        Escape();
        Assert.Contains("GA event: Gameplay/Pause/Ok", Log);
        Load("Menu");
        // Every scene load logs a level view, including the return to Menu.
        Assert.Equal(new[] { "GA view: level Menu", "GA view: level level1", "GA view: level Menu" },
                     Log.Where(line => line.StartsWith("GA view: level")));
    }
}
