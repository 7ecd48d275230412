/*
 * Builds every scene in code from delegates registered by name, so that loading a scene name runs
 * its builder and fills the scene with objects, components and field values. The menu builder sets
 * up the game's systems, the shop catalogue and a canvas of panels whose buttons are wired to
 * handler methods of the components created just before them. The level, survival and multiplayer
 * builders share GameplayUi and the tank, camera and catalogue helpers. The building blocks at the
 * end create every UI object with a RectTransform, and hand prefab objects to EngineHost.Prefab.
 */
using System.Collections.Generic;
using Logic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The game's scenes as their scene files hold them: objects, components and field values, blank
/// placeholders for art and sound, and the buttons wired to the handlers the scripts offer.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Must run before any scene is loaded, since Program.Main loads the menu right after calling
    /// it. The two levels differ only in enemy count and the two survival scenes only in their
    /// record key, each captured as a constant in its lambda.
    /// </summary>
    public static void Register()
    {
        EngineHost.RegisterScene(Utilities.MainMenuLevelName, BuildMenu);
        EngineHost.RegisterScene("level1", () => BuildLevel(3));
        EngineHost.RegisterScene("level2", () => BuildLevel(5));
        // These record keys match the RecordHashId values the menu gives its SurvivalLevels, and
        // BuildSurvival stores them in SurvivalSettings.SurvivalRecorsString.
        EngineHost.RegisterScene("survival1", () => BuildSurvival("SurvivalRecord_Desert"));
        EngineHost.RegisterScene("survival2", () => BuildSurvival("SurvivalRecord_Arctic"));
        EngineHost.RegisterScene("MultiplayerMap", BuildMultiplayerMap);
    }

    // ------------------------------------------------------------------ Menu

    static void BuildMenu()
    {
        // The menu camera is a plain camera at the default spot, with no follow rig.
        Camera();
        var system = new GameObject("LegionStateMachine");
        system.AddComponent<LegionStateMachine>();
        system.AddComponent<Analytics>();
        new GameObject("Ads").AddComponent<Ads>();
        AdsProviders();

        var audioSystem = new GameObject("AudioSystem").AddComponent<BB_AudioSys>();
        // Each clip is silent mono audio whose length is given in seconds, for example 60 seconds
        // of Track1 gives 2,646,000 samples at 44100 Hz.
        audioSystem._soundTrack = new[] { Sound("Track1", 60f), Sound("Track2", 45f) };
        audioSystem._soundVoiceover = new[] { Sound("MissileAlert", 1.5f), Sound("EnemyDown", 1f), Sound("PlayerDown", 2f), Sound("PlayerHit", 1f) };
        audioSystem._soundTrackEnable = true;
        audioSystem._soundVoicesEnable = true;

        new GameObject("Language").AddComponent<i2SetLangugage>().AutoDetect = true;
        // The two statistic labels are named by the PlayerInfo kill and death constants.
        new GameObject("PlayerInfo").AddComponent<PlayerInfo>().StatsLabel = new List<StatisticLabel>
        {
            new StatisticLabel { _name = PlayerInfo.KILL_STAT }, new StatisticLabel { _name = PlayerInfo.DEATH_STAT }
        };
        // All three skills sit on the one Skills object next to the SkillSystem; the helper
        // derives each description id and icon from the skill id.
        var skills = new GameObject("Skills");
        skills.AddComponent<SkillSystem>();
        Skill<SkillAircraftCost>(skills, "Skill_AircraftCost");
        Skill<SkillFirepowerAfterDeath>(skills, "Skill_Firepower");
        Skill<SkillGainPlayerExpirience>(skills, "Skill_Experience");

        // In the menu, the catalogue tanks get no follow camera of their own.
        Catalogue(false);
        new GameObject("PlayerEquipment").AddComponent<PlayerEquipment>();
        Tank("PlayerTank", Vector3.zero);
        var photon = new GameObject("Photon").AddComponent<PhotonMainMenu>();

        var levels = new GameObject("LevelManager").AddComponent<LevelManager>();
        // Only the Arctic entry names a level it needs for unlocking, "level2"; the Desert entry
        // leaves that field unset.
        levels.SurvivalLevels = new List<SurvivalLevel>
        {
            new SurvivalLevel { MenuTextName = "Survival_Desert", SurvivalColor = Color.yellow, Icon = Art("Desert"), RecordHashId = "SurvivalRecord_Desert" },
            new SurvivalLevel { RequaredLevelForUnlock = "level2", MenuTextName = "Survival_Arctic", SurvivalColor = Color.blue, Icon = Art("Arctic"), RecordHashId = "SurvivalRecord_Arctic" }
        };

        Transform canvas = Ui("Canvas", null).transform;
        // MainMenu and TopBar start active; Multiplayer and Inventory start inactive, so
        // PrintScreen lists neither them nor their buttons at first.
        CanvasGroup main = Panel("MainMenu", canvas, true);
        var mainPanel = main.gameObject.AddComponent<MainMenuUiMainPanelBehaviour>();
        // The field ShopButton is given the object named MultiplayerButton, wired to
        // OnCallMultiplayerChoose; InventoryButton opens the inventory shop.
        mainPanel.ShopButton = Btn("MultiplayerButton", main.transform, mainPanel.OnCallMultiplayerChoose);
        mainPanel.InventoryButton = Btn("InventoryButton", main.transform, mainPanel.OnCallInventoryShop);
        Label("Version", main.transform).gameObject.AddComponent<VerionLabel>();
        SurvivalLevelsList(main.transform);

        CanvasGroup multiplayer = Panel("Multiplayer", canvas, false);
        // The Photon component made above must exist here, as its PlayGame method becomes this
        // button's listener.
        Btn("PlayButton", multiplayer.transform, photon.PlayGame);
        CanvasGroup inventory = Panel("Inventory", canvas, false);
        ShopPanel(inventory.gameObject);
        CanvasGroup topBar = Panel("TopBar", canvas, true);
        topBar.gameObject.AddComponent<MoneyLabel>().moneyLText = Label("Money", topBar.transform);

        var ui = new GameObject("MenuUi");
        ui.AddComponent<MainMenuUiState>();
        // Each entry pairs a panel with panels shown alongside it: the main menu and the inventory
        // both bring the top bar, while the multiplayer panel stands alone.
        ui.AddComponent<MainMenuUiBehaviour>().PanelsList = new List<MainMenuUiPanel>
        {
            MenuPanel(main, topBar), MenuPanel(multiplayer), MenuPanel(inventory, topBar), MenuPanel(topBar)
        };
        // The message box is built last, after every other panel on the canvas.
        MessageBox(canvas);
    }

    /// <summary>
    /// With no additions the params array is empty, so AdditionPanels is always a list, never null.
    /// </summary>
    static MainMenuUiPanel MenuPanel(CanvasGroup panel, params CanvasGroup[] additions)
    {
        var entry = new MainMenuUiPanel { Panel = panel.gameObject, AdditionPanels = new List<GameObject>() };
        foreach (CanvasGroup addition in additions) entry.AdditionPanels.Add(addition.gameObject);
        return entry;
    }

    /// <summary>
    /// Every ad component goes on the one AdsBehaviour object.
    /// </summary>
    static void AdsProviders()
    {
        var ads = new GameObject("AdsBehaviour");
        // Add works on a list the AdsBehaviour component must hold already; level2 is the only
        // level named here.
        ads.AddComponent<AdsBehaviour>().DisabledForLevels.Add("level2");
        ads.AddComponent<UnityAds>().GameId = "placeholder-game-id";
        var colony = ads.AddComponent<ColonyAds>();
        colony.AppId = "placeholder-app-id";
        colony.ZoneIds = new[] { "placeholder-zone" };
        ads.AddComponent<VungleAds>();
    }

    /// <summary>
    /// For an id such as "Skill_Firepower" the description id becomes "Skill_Firepower_Desc" and
    /// the icon is a sprite named "Skill_Firepower".
    /// </summary>
    static void Skill<T>(GameObject owner, string id) where T : SkillBase
    {
        T skill = owner.AddComponent<T>();
        skill._id = id;
        skill._description = id + "_Desc";
        skill._icon = Art(id);
    }

    static void SurvivalLevelsList(Transform parent)
    {
        var panel = Ui("SurvivalLevels", parent).AddComponent<SurvivalLevelsPanel>();
        panel.WorldTextName = Label("WorldName", panel.transform, "World 1");
        // The cast holds because Ui creates every object with a RectTransform.
        panel.ScrollView = (RectTransform)Ui("SurvivalList", panel.transform).transform;
        panel.ScrollBar = Ui("SurvivalScroll", panel.transform).AddComponent<Scrollbar>();
        // The level button is built inactive and kept in ButtonReference, so it never appears in
        // PrintScreen output while the template alone exists.
        GameObject template = Ui("SurvivalLevelButton", panel.transform, false);
        var button = template.AddComponent<LevelSurvivalButton>();
        button.Button = template.AddComponent<Button>();
        button.LevelText = Label("LevelName", template.transform);
        button.Icon = Ui("LevelIcon", template.transform).AddComponent<Image>();
        button.RecordText = Label("Record", template.transform, "-");
        panel.ButtonReference = button;
    }

    /// <summary>
    /// Builds three tabs under the inventory panel, each with an inactive item template that the
    /// ShopInterface holds in a reference field.
    /// </summary>
    static void ShopPanel(GameObject inventory)
    {
        var shop = inventory.AddComponent<ShopInterface>();
        // The Buy clip plays through an AudioSource on the inventory object, while the upgrade
        // sound is kept separately on the shop.
        inventory.AddComponent<AudioSource>().clip = Sound("Buy", 0.5f);
        shop.BuyUpgradeSound = Sound("Upgrade", 0.5f);
        Btn("TanksTab", inventory.transform, shop.OnCallTankTab);
        Btn("UpgradesTab", inventory.transform, shop.OnCallUpgradesTab);

        GameObject tanks = Ui("ShopTab", inventory.transform);
        shop.ScrollContentRect = Ui("TankList", tanks.transform);
        shop.ScrollBar = Ui("TankScroll", tanks.transform).AddComponent<Scrollbar>();
        GameObject item = Ui("TankItem", tanks.transform, false);
        var shopItem = item.AddComponent<ShopItem>();
        item.AddComponent<Image>();
        Btn(item, shopItem.OnClick);
        shopItem.Icon = Ui("Icon", item.transform).AddComponent<Image>();
        shopItem.PriceText = Label("Price", item.transform);
        // Price and PriceText point at the same label object, so hiding Price also hides the text.
        shopItem.Price = shopItem.PriceText.gameObject;
        shopItem.Bought = Label("Bought", item.transform, "Owned").gameObject;
        shopItem.Equiped = Label("Equiped", item.transform, "Equipped").gameObject;
        shop.ItemReference = item;

        GameObject upgrades = Ui("UpgradeTab", inventory.transform);
        shop.UpgradeScrollContentRect = Ui("OwnedTankList", upgrades.transform);
        shop.UpgradeScrollBarl = Ui("OwnedTankScroll", upgrades.transform).AddComponent<Scrollbar>();
        GameObject choice = Ui("UpgradeTankChoice", upgrades.transform, false);
        var upgradeItem = choice.AddComponent<UpgradeItem>();
        Btn(choice, upgradeItem.OnClick);
        upgradeItem.Icon = Ui("Icon", choice.transform).AddComponent<Image>();
        shop.UpgradeItemReference = choice;

        GameObject tankUpgrades = Ui("UpgradeTankTab", inventory.transform);
        shop.TankIco = Ui("TankIcon", tankUpgrades.transform).AddComponent<Image>();
        shop.DescriptionText = Label("Description", tankUpgrades.transform);
        shop.UpgradeTankScrollContentRect = Ui("UpgradeList", tankUpgrades.transform);
        // The BuyUpgrade object is both the button calling TryBuySelectedUpgradeTank and, through
        // BoyRoor, the parent of the UpgradePrice label.
        GameObject buy = Ui("BuyUpgrade", tankUpgrades.transform);
        Btn(buy, shop.TryBuySelectedUpgradeTank);
        shop.Price = Label("UpgradePrice", buy.transform);
        shop.BoyRoor = buy;
        GameObject upgrade = Ui("UpgradeItem", tankUpgrades.transform, false);
        var upgradeTankItem = upgrade.AddComponent<UpgradeTankItem>();
        upgrade.AddComponent<Image>();
        Btn(upgrade, upgradeTankItem.OnClick);
        upgradeTankItem.SelectedColor = Color.yellow;
        upgradeTankItem.Icon = Ui("Icon", upgrade.transform).AddComponent<Image>();
        upgradeTankItem.Equiped = Label("Owned", upgrade.transform, "Owned").gameObject;
        // Label creates active objects, so the Owned marker is switched off after it is made.
        upgradeTankItem.Equiped.SetActive(false);
        shop.UpgradeTankItemReference = upgrade;

        // The tab names map to the three tab roots built above, in this order: Shop, Upgrade,
        // UpgradeTank.
        shop.Tabs = new List<PanelTab>
        {
            new PanelTab { Name = "Shop", Panel = tanks }, new PanelTab { Name = "Upgrade", Panel = upgrades },
            new PanelTab { Name = "UpgradeTank", Panel = tankUpgrades }
        };
    }

    static void MessageBox(Transform canvas)
    {
        // The message box object carries both the box component and the exit component; the
        // windows and background sit under MessageBoxRoot, which has its own Animator and
        // CanvasGroup.
        GameObject boxObject = Ui("MessageBox", canvas);
        var box = boxObject.AddComponent<MainMenuUiMessageBox>();
        boxObject.AddComponent<MainMenuUiExitFromMessageBox>();
        box.MessageBoxRoot = Ui("MessageBoxRoot", boxObject.transform);
        box.MessageBoxRoot.AddComponent<Animator>();
        box.MessageBoxRoot.AddComponent<CanvasGroup>();
        box.BackgroundImage = Ui("Background", box.MessageBoxRoot.transform).AddComponent<Image>();
        box._showSound = Sound("Show", 0.3f);
        box.MessageBoxesList = new List<MainMenuUiMessageBoxWindow>
        {
            Window("MessageWindow", MainMenuUiMessageBoxType.Message, box.MessageBoxRoot.transform),
            Window("ChooseWindow", MainMenuUiMessageBoxType.MessageChoose, box.MessageBoxRoot.transform)
        };
    }

    /// <summary>
    /// Both window types get an OkButton and a close button calling OnCallClose; the Message type
    /// names it CloseButton and also stores it as _exitButton, while MessageChoose names it
    /// CancelButton and does not store it.
    /// </summary>
    static MainMenuUiMessageBoxWindow Window(string name, MainMenuUiMessageBoxType type, Transform parent)
    {
        var window = Ui(name, parent).AddComponent<MainMenuUiMessageBoxWindow>();
        window.MessageWindowType = type;
        window.HeaderText = Label("Header", window.transform);
        window.MessageText = Label("Message", window.transform);
        // The message text gets a typewriter effect, while the header stays plain.
        window.MessageText.gameObject.AddComponent<UiTypewriteEffect>();
        window._acceptSound = Sound("Accept", 0.3f);
        Btn("OkButton", window.transform, window.OnCallOkay);
        Button cancel = Btn(type == MainMenuUiMessageBoxType.Message ? "CloseButton" : "CancelButton", window.transform, window.OnCallClose);
        if (type == MainMenuUiMessageBoxType.Message) window._exitButton = cancel;
        return window;
    }

    // ------------------------------------------------------------------ Levels

    static void BuildLevel(int enemies)
    {
        // The rig is parented under the player tank, so it moves with that tank and with each
        // clone made from it.
        GameObject tank = Tank("PlayerTank", Vector3.zero);
        FollowCamera(tank, tank.transform);
        // Here each catalogue tank gets its own rig before it becomes a prefab, so a tank
        // PlayerEquipment swaps in brings its camera.
        Catalogue(true);
        new GameObject("PlayerEquipment").AddComponent<PlayerEquipment>();
        Gameplay gameplay = GameplayUi(false);
        // Enemies are named Enemy1 to EnemyN and spaced 5 apart along x at z 20: with 3 enemies
        // they stand at x 10, 15 and 20; with 5 the last stands at x 30.
        for (int i = 0; i < enemies; i++) Enemy("Enemy" + (i + 1)).transform.position = new Vector3(10f + 5f * i, 0f, 20f);

        // The pick effect is passed through Prefab before DestroyByTime is added to the returned
        // object.
        var helicopter = Pickup<PickUp_Helicopter>("HelicopterPickup");
        helicopter.HelicopterPrefab = HelicopterPrefab();
        helicopter.PickEffect = Prefab(new GameObject("PickupFx"));
        helicopter.PickEffect.AddComponent<DestroyByTime>();
        Pickup<PickUp_Ammo>("AmmoPickup");
        Pickup<PickUp_TimeSlow>("TimeSlowPickup");
        Pickup<PickUp_Weapon>("WeaponPickup");
        Trap();
        Crate(new Vector3(5f, 0f, 5f));
        // GameButtonEvents is added last, on the Gameplay object.
        gameplay.gameObject.AddComponent<GameButtonEvents>();
    }

    static void BuildSurvival(string recordKey)
    {
        // With a null parent the rig stays at the scene root and follows the tank only through
        // CameraFollow; survival builds no catalogue or PlayerEquipment.
        FollowCamera(Tank("PlayerTank", Vector3.zero), null);
        Gameplay gameplay = GameplayUi(true);
        var settings = new GameObject("SurvivalSettings").AddComponent<SurvivalSettings>();
        settings.SurvivalEnemyMinimumLevel = 2;
        settings.SurvivalMusic = Sound("SurvivalMusic", 120f);
        settings.SurvivalRecorsString = recordKey;
        var spawn = new GameObject("Spawn").AddComponent<Spawn>();
        for (int i = 0; i < 4; i++)
        {
            var point = new GameObject("SpawnPoint" + (i + 1));
            point.transform.parent = spawn.transform;
            // The sign choices put the four points on the corners of a square: i 0 at (30, 30), i
            // 1 at (-30, 30), i 2 at (30, -30), i 3 at (-30, -30) in x and z.
            point.transform.position = new Vector3(30f * (i % 2 == 0 ? 1 : -1), 0f, 30f * (i < 2 ? 1 : -1));
        }
        new GameObject("TimeController").AddComponent<TimeController>();
        // The two enemy kinds are built as scene objects by Enemy and then handed to Prefab for
        // the gameplay's enemy list.
        gameplay.enemyListReference = new List<GameObject> { Prefab(Enemy("LightTank")), Prefab(Enemy("HeavyTank")) };
    }

    static void BuildMultiplayerMap()
    {
        // The multiplayer map gets a plain camera, with no follow rig, and no shop catalogue.
        new GameObject("Multiplayer").AddComponent<Multiplayer>();
        Camera();
        Tank("PlayerTank", Vector3.zero);
        Gameplay gameplay = GameplayUi(false);
        // The ScoreUi panel is created active by GameplayUi in every gameplay scene, but only this
        // scene adds a score behaviour and table to it.
        GameObject scoreUi = gameplay.ScoreUiMultiplayer.gameObject;
        var score = scoreUi.AddComponent<ScoreUiBehaviour>();
        // The score button sits on the in-game HUD, not on the score panel, and toggles the score
        // panel.
        Btn("ScoreButton", gameplay.ingamePanel.transform, score.EnableDisableScorePanel);
        score._scorePanel = Ui("ScorePanel", scoreUi.transform);
        score._gameTitle = Label("GameTitle", score._scorePanel.transform);
        score._playerCountLabel = Label("PlayerCount", score._scorePanel.transform);
        score._gameTimeField = Label("GameTime", score._scorePanel.transform);
        score._serverName = Label("ServerName", score._scorePanel.transform);
        score._table = Ui("Table", score._scorePanel.transform);
        score._rightTable = Ui("RightTable", score._scorePanel.transform);
        score._rightPart = Ui("RightPart", score._scorePanel.transform);
        // The row template starts inactive; the current player's row uses green and the others
        // white.
        GameObject row = Ui("Row", score._scorePanel.transform, false);
        var element = row.AddComponent<ScoreUiTableElement>();
        element.rowBackground = row.AddComponent<Image>();
        element.currentPlayerColor = Color.green;
        element.otherPlayersColor = Color.white;
        element.rankImage = Ui("Rank", row.transform).AddComponent<Image>();
        element.rankText = Label("RankText", row.transform);
        element.nicknameTextField = Label("Name", row.transform);
        element.fragScoreTextField = Label("Frags", row.transform);
        element.deathScoreTextField = Label("Deaths", row.transform);
        score._firstTableElement = row;
    }

    /// <summary>
    /// Shared by all three gameplay builders; the survival flag adds a timer, a wave-completed
    /// panel and a stats group.
    /// </summary>
    static Gameplay GameplayUi(bool survival)
    {
        var gameplay = new GameObject("Gameplay").AddComponent<Gameplay>();
        gameplay.gameObject.AddComponent<AudioSource>().clip = Sound("LevelMusic", 90f);
        gameplay.WinSound = Sound("Win", 2f);
        gameplay.LoseSound = Sound("Lose", 2f);
        Transform canvas = Ui("Canvas", null).transform;

        // InGame and ScoreUi start active; ShopPanel, Loading and PauseMenu start inactive; the
        // win and lose panels start active but hidden at alpha 0.
        gameplay.ingamePanel = Panel("InGame", canvas, true);
        Transform hud = gameplay.ingamePanel.transform;
        gameplay.enemyCounterText = Label("EnemyCounter", hud);
        gameplay.startText = Label("StartText", hud, "Tap to start");
        // The start text fades in and out with the PinPong style.
        gameplay.startText.gameObject.AddComponent<TweenAlpha_StandartGUI>().Style = TweenAlpha_StandartGUI.TweenStyle.PinPong;
        Btn("PauseButton", hud, gameplay.OnPauseClick);
        var health = Ui("HealthBar", hud).AddComponent<PlayerHealthbar>();
        health.PlayerName = Label("PlayerName", health.transform);
        health.Healthbar = Ui("HealthSlider", health.transform).AddComponent<Slider>();
        health.SliderImage = Ui("HealthFill", health.transform).AddComponent<Image>();
        var lives = Ui("Lives", hud).AddComponent<LifeBar>();
        lives.lifeImages = new[] { Ui("Life1", lives.transform).AddComponent<Image>(), Ui("Life2", lives.transform).AddComponent<Image>(), Ui("Life3", lives.transform).AddComponent<Image>() };
        Label("Fps", hud).gameObject.AddComponent<HUDFPS>();
        Label("Version", hud).gameObject.AddComponent<VerionLabel>();

        CanvasGroup shopPanel = Panel("ShopPanel", canvas, false);
        // The shop component must exist before the win panel, since NextLevelButton takes its
        // OnTryNextLevel method as listener.
        var shop = shopPanel.gameObject.AddComponent<ShopInterface>();
        gameplay.shopPanel = shopPanel;
        gameplay.winPanel = EndPanel("WinPanel", canvas, "Victory!");
        Btn("NextLevelButton", gameplay.winPanel.transform, shop.OnTryNextLevel);
        gameplay.losePanel = EndPanel("LosePanel", canvas, "Defeat");
        gameplay.loadingPanel = Panel("Loading", canvas, false);
        gameplay.ScoreUiMultiplayer = Panel("ScoreUi", canvas, true);

        // The pause component lives on its own object and takes a separate panel; PauseButton and
        // ResumeButton both call OnPauseClick.
        gameplay.pausePanel = new GameObject("PauseController").AddComponent<bl_PauseMenu>();
        gameplay.pausePanel.PauseMenu = Panel("PauseMenu", canvas, false).gameObject;
        Btn("ResumeButton", gameplay.pausePanel.PauseMenu.transform, gameplay.OnPauseClick);

        if (survival)
        {
            gameplay.TimerText = Label("Timer", hud);
            gameplay.survivalWaveCompletedPanel = Panel("WaveCompleted", canvas, false);
            // Program.Describe reports this 0.5 second "show_panel" clip once it is enabled.
            gameplay.survivalWaveCompletedPanel.gameObject.AddComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "show_panel");
            gameplay.SurvivalWaveText = Label("WaveText", gameplay.survivalWaveCompletedPanel.transform);
            // The SurvivalStartGroup panel holds the Kills and Best labels.
            gameplay.SurvivalStartGroup = Panel("SurvivalStats", canvas, false).gameObject;
            gameplay.SurvivalStatsText = Label("Kills", gameplay.SurvivalStartGroup.transform);
            gameplay.SurvivalStatsRecord = Label("Best", gameplay.SurvivalStartGroup.transform);
        }
        return gameplay;
    }

    /// <summary>
    /// End panels stay active but start at alpha 0 with raycasts off, so PrintScreen hides their
    /// contents and Describe marks them [alpha 0] [no clicks]; the title label is named after the
    /// panel, for example "WinPanelTitle".
    /// </summary>
    static CanvasGroup EndPanel(string name, Transform canvas, string title)
    {
        CanvasGroup panel = Panel(name, canvas, true);
        panel.alpha = 0f;
        panel.blocksRaycasts = false;
        panel.gameObject.AddComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "show_panel");
        Label(name + "Title", panel.transform, title);
        return panel;
    }

    // ------------------------------------------------------------------ Objects

    static GameObject Camera()
    {
        // The camera is tagged MainCamera and placed at (0, 5, -10); each camera gets a
        // _CameraShake.
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 5f, -10f);
        camera.AddComponent<Camera>();
        camera.AddComponent<_CameraShake>();
        return camera;
    }

    /// <summary>
    /// A rig that trails the target, with the camera under it so that the camera's shake adds to the
    /// rig's path. Under a tank, the rig goes with every clone of that tank.
    /// </summary>
    static void FollowCamera(GameObject target, Transform parent)
    {
        GameObject camera = Camera();
        var rig = new GameObject("CameraRig");
        // The rig starts where the camera stands, so putting the camera under it leaves the
        // camera's position unchanged.
        rig.transform.position = camera.transform.position;
        camera.transform.parent = rig.transform;
        rig.AddComponent<CameraFollow>().target = target.transform;
        // A null parent leaves the rig at the scene root.
        rig.transform.parent = parent;
    }

    /// <summary>In the levels the tanks carry the follow camera, as PlayerEquipment swaps them in.</summary>
    static Shop Catalogue(bool followCamera)
    {
        var shop = new GameObject("Shop").AddComponent<Shop>();
        // Tank1 costs 0 and is always owned; Tank2 costs 500 and Tank3 1500, and only Tank3 has an
        // upgrade price modificator of 1.5 rather than 1.
        shop.AlwaysHaveItem = new List<string> { "Tank1" };
        shop.Tanks = new List<ShopItemTank> { TankItem("Tank1", 0, 1f, followCamera), TankItem("Tank2", 500, 1f, followCamera), TankItem("Tank3", 1500, 1.5f, followCamera) };
        shop.UpgradesList = new List<ShopItemUpgrade>
        {
            Upgrade("Armor", 150, "Tank1", "Tank2", "Tank3"), Upgrade("Engine", 99, "Tank2", "Tank3"), Upgrade("Cannon", 300, "Tank3")
        };
        return shop;
    }

    /// <summary>
    /// The shop item's Prefab field takes the TankController of the object Prefab returns, which
    /// Tank always adds.
    /// </summary>
    static ShopItemTank TankItem(string id, int price, float modificator, bool followCamera)
    {
        GameObject tank = Tank(id, Vector3.zero);
        if (followCamera) FollowCamera(tank, tank.transform);
        GameObject prefab = Prefab(tank);
        return new ShopItemTank { Id = id, Price = price, Icon = Art(id), UpgradePriceModificator = modificator, Prefab = prefab.GetComponent<TankController>() };
    }

    static ShopItemUpgrade Upgrade(string id, int price, params string[] tanks)
    {
        // The description id is built from the upgrade id, for example "Upgrade_Armor_Desc".
        return new ShopItemUpgrade { Id = id, Price = price, Icon = Art(id), DescriptionId = "Upgrade_" + id + "_Desc", RequairedTankId = new List<string>(tanks) };
    }

    static GameObject Tank(string name, Vector3 position)
    {
        // Every tank, the catalogue tanks included, is tagged Player and gets a TankController, a
        // PhotonView and a solid sphere collider of radius 1.5.
        var tank = new GameObject(name) { tag = "Player" };
        tank.transform.position = position;
        tank.AddComponent<TankController>();
        tank.AddComponent<PhotonView>();
        tank.AddComponent<SphereCollider>().radius = 1.5f;
        return tank;
    }

    static GameObject Enemy(string name)
    {
        // Enemies are tagged Enemy and get a solid collider of the same 1.5 radius as tanks.
        var enemy = new GameObject(name) { tag = "Enemy" };
        enemy.AddComponent<EnemyAI>();
        enemy.AddComponent<SphereCollider>().radius = 1.5f;
        return enemy;
    }

    static AircraftAI HelicopterPrefab()
    {
        // The Rotor child spins about the up axis at a RotateSpeed of 720; the returned AircraftAI
        // is added to the helicopter object after Prefab is called on it.
        var helicopter = new GameObject("Helicopter");
        var rotor = new GameObject("Rotor").AddComponent<Rotate>();
        rotor.transform.parent = helicopter.transform;
        rotor.RotateAngle = Vector3.up;
        rotor.RotateSpeed = 720f;
        Prefab(helicopter);
        return helicopter.AddComponent<AircraftAI>();
    }

    static T Pickup<T>(string name) where T : Pickups_Base
    {
        var pickup = new GameObject(name);
        // Pickups get a trigger collider so that they take contact without blocking.
        pickup.AddComponent<SphereCollider>().isTrigger = true;
        return pickup.AddComponent<T>();
    }

    static void Trap()
    {
        var trap = new GameObject("TrapButton").AddComponent<TrapButton>();
        trap.ButtonRenderer = trap.gameObject.AddComponent<MeshRenderer>();
        trap.ActiveButtonMaterial = new Material { name = "ButtonLit" };
        trap.DisabledButtonMaterial = new Material { name = "ButtonDark" };
        // The trap button starts with the lit material.
        trap.ButtonRenderer.material = trap.ActiveButtonMaterial;
        trap.gameObject.AddComponent<SphereCollider>().isTrigger = true;
        trap.gameObject.AddComponent<AudioSource>().clip = Sound("TrapClick", 0.2f);
        var shell = new GameObject("Shell");
        // AutoCannon.Fire sets the velocity on the projectile's Rigidbody, so the shell needs one;
        // DestroyByTime removes each shell after 2 seconds.
        shell.AddComponent<Rigidbody>();
        shell.AddComponent<DestroyByTime>().time = 2f;
        Prefab(shell);
        trap.TrapWeapons = new List<AutoCannon>();
        for (int i = 0; i < 2; i++)
        {
            var cannon = new GameObject("TrapCannon" + (i + 1)).AddComponent<AutoCannon>();
            // The two cannons stand at x -8 and x 8, both at z 8, and reload for 3 seconds.
            cannon.transform.position = new Vector3(-8f + 16f * i, 0f, 8f);
            cannon.Projectile = shell;
            cannon.ReloadTime = 3f;
            var barrel = new GameObject("Barrel");
            barrel.transform.parent = cannon.transform;
            // AutoCannon.Fire calls the CannonRotate on its own object, so each shot turns the
            // barrel by this angle.
            var kick = cannon.gameObject.AddComponent<CannonRotate>();
            kick.RotationObjects = new List<Transform> { barrel.transform };
            kick.RotationAngle = new Vector3(0f, 0f, 360f);
            cannon.gameObject.AddComponent<CannonVisualObjects>().Objects = new List<GameObject> { barrel };
            trap.TrapWeapons.Add(cannon);
        }
    }

    static void Crate(Vector3 position)
    {
        var crate = new GameObject("Crate").AddComponent<BreakableObject>();
        crate.transform.position = position;
        crate.gameObject.AddComponent<MeshRenderer>();
        crate.gameObject.AddComponent<Collider>();
        // The crate's PhotonView observes the BreakableObject component.
        crate.gameObject.AddComponent<PhotonView>().observed = crate;
        var explosion = new GameObject("Explosion");
        explosion.AddComponent<Light>();
        // The explosion prefab has a light, camera shake and a 1.5 second sound.
        var fx = explosion.AddComponent<FxController>();
        fx.Shake = true;
        fx.Sound = Sound("Explosion", 1.5f);
        Prefab(explosion);
        crate.explosionPrefab = explosion;
    }

    // ------------------------------------------------------------------ Building blocks

    static GameObject Prefab(GameObject go) { return EngineHost.Prefab(go); }

    /// <summary>
    /// Sprites carry only a name, with no image behind them.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }

    /// <summary>
    /// The sample count is seconds times 44100, truncated: a 0.1 second click gives 4410 samples of
    /// mono, non-streamed audio.
    /// </summary>
    static AudioClip Sound(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false); }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        // Passing false to SetParent makes the object keep its local layout rather than its world
        // position; a null parent leaves it at the root.
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    static CanvasGroup Panel(string name, Transform parent, bool active)
    {
        return Ui(name, parent, active).AddComponent<CanvasGroup>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        // The text defaults to empty, which PrintScreen skips when it prints labels.
        var label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, Transform parent, UnityAction onClick) { return Btn(Ui(name, parent), onClick); }

    /// <summary>
    /// Every button gets its own UiButton with a fresh 0.1 second click clip, and the handler is
    /// added as a listener rather than replacing any.
    /// </summary>
    static Button Btn(GameObject go, UnityAction onClick)
    {
        var button = go.AddComponent<Button>();
        button.onClick.AddListener(onClick);
        go.AddComponent<UiButton>().OnClickAudio = Sound("Click", 0.1f);
        return button;
    }
}
