/*
 * Drives the game through EngineHost, which loads scenes, steps frames, runs simulated seconds,
 * taps, clicks and presses keys. Each test then checks scene objects, prefs, PhotonNetwork state
 * and the captured log for audio, multiplayer, scene parts, screen effects and the HUD. Every test
 * here is part of JobTests, so GameTest's constructor resets the engine, registers scenes and
 * hooks the log before each one runs. Named and Turned are shared helpers: Named filters live
 * objects by a name prefix, and Turned measures one frame's rotation about an axis. Several tests
 * seed Random first so the random outcomes they check repeat.
 */
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>This part: audio, multiplayer, scene parts, screen effects and the HUD.</summary>
public partial class JobTests
{
    /// <summary>
    /// Matching uses StartsWith, so any object whose name only begins with the prefix is caught
    /// too. The array is a snapshot taken at call time, so objects spawned later need another call.
    /// </summary>
    static GameObject[] Named(string prefix) { return EngineHost.Objects.Where(o => o.name.StartsWith(prefix)).ToArray(); }

    /// <summary>The player's way into a match: the menu's Multiplayer, then Play.</summary>
    internal static void EnterMatch()
    {
        // The two seconds let the lobby connection come up, as MultiplayerLobby shows. Play must
        // be clickable, and the three steps after it let the room join and the map load finish.
        Load("Menu");
        EngineHost.Run(2f);
        EngineHost.Click("MultiplayerButton");
        EngineHost.Step();
        Assert.True(EngineHost.Click("PlayButton"));
        EngineHost.Step(3);
    }

    [Fact]
    public void AudioSystem()
    {
        // A fixed seed makes the menu's track choice repeatable.
        Random.InitState(1);
        Load("Menu");
        var audio = BB_AudioSys.instance;
        EngineHost.Step();
        // Exactly one track object exists after the first frame, because Single throws if there
        // are none or several.
        GameObject track = Named("Audio: Track").Single();
        // Running past the clip's length plus 0.1 seconds lets the first track end. Its object is
        // destroyed, so it compares false, and a new playing track takes its place.
        EngineHost.Run(track.GetComponent<AudioSource>().clip.length + 0.1f);
        Assert.False(track);
        Assert.Single(Named("Audio: Track"), t => t.GetComponent<AudioSource>().isPlaying);

        // Voice creates an object named after the voice one frame later.
        audio.Voice(audio.BB_VOICE_ENEMYDEATH);
        EngineHost.Step();
        Assert.Single(Named("Audio: EnemyDown"));

        // EnableSound switches the global AudioListener.pause, not single sources.
        audio.EnableSound(false);
        Assert.True(AudioListener.pause);
        audio.EnableSound(true);
        Assert.False(AudioListener.pause);
        // With voices off, the player-death voice must create no object even after two seconds.
        // With the soundtrack off, no track object keeps an AudioSource.
        audio.EnableVoices(false);
        audio.Voice(audio.BB_VOICE_PLAYERDEATH);
        audio.EnableSoundTrack(false);
        EngineHost.Run(2f);
        Assert.Empty(Named("Audio: PlayerDown"));
        Assert.DoesNotContain(Named("Audio: Track"), t => t.GetComponent<AudioSource>() != null);
        audio.EnableVoices(true);
        audio.Voice(audio.BB_VOICE_MISSILEALERT);
        // The alert is checked 1.1 seconds after the call, so its object is still there at that
        // time.
        EngineHost.Run(1.1f);
        Assert.Single(Named("Audio: MissileAlert"));
    }

    [Fact]
    public void MultiplayerLobby()
    {
        // The menu connects on its own within two seconds, and after a manual disconnect it
        // connects again within two more.
        Load("Menu");
        EngineHost.Run(2f);
        Assert.True(PhotonNetwork.connected);
        PhotonNetwork.Disconnect();
        EngineHost.Run(2f);
        Assert.True(PhotonNetwork.connected);

        EngineHost.Click("MultiplayerButton");
        EngineHost.Step();
        EngineHost.Click("PlayButton");
        EngineHost.Step(3);
        // The room name is GameRoom plus four digits, the room is capped at 16 players, and the
        // map loads with the Photon message queue paused.
        Assert.Matches("^GameRoom[0-9]{4}$", PhotonNetwork.room.name);
        Assert.Equal(16, PhotonNetwork.room.maxPlayers);
        Assert.Equal("MultiplayerMap", Application.loadedLevelName);
        Assert.False(PhotonNetwork.isMessageQueueRunning);
    }

    [Fact]
    public void Scoreboard()
    {
        EnterMatch();
        // The local player has 3 frags and Bob has 5. The expected rows, Bob then Player, put the
        // higher frag count first.
        PhotonNetwork.player.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "Player.FragCount", 3 } });
        PhotonServer.AddPlayer("Bob").SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "Player.FragCount", 5 } });
        Assert.False(EngineHost.Find("ScorePanel").activeSelf);
        Assert.True(EngineHost.Click("ScoreButton"));
        EngineHost.Step(2);
        // Only Text children named Name are taken, in hierarchy order, which is the table's row
        // order.
        Text[] names = Find<Transform>("Table").GetComponentsInChildren<Text>().Where(t => t.name == "Name").ToArray();
        Assert.Equal(new[] { "Bob", "Player" }, names.Select(t => t.text));
        // The local player's row, second here, is tinted green through its parent Image.
        Assert.Equal(Color.green, names[1].transform.parent.GetComponent<Image>().color);
        Assert.Equal("<color=white>Players:</color> 2/16", TextOf("PlayerCount"));
        // Substring(8) drops "GameRoom", which is eight characters long, leaving the four digits.
        Assert.Equal("<color=white>Server:</color> " + PhotonNetwork.room.name.Substring(8), TextOf("ServerName"));
        // A second click hides the panel at once, with no step in between.
        EngineHost.Click("ScoreButton");
        Assert.False(EngineHost.Find("ScorePanel").activeSelf);
    }

    [Fact]
    public void BreakableCrate()
    {
        Load("level1");
        EngineHost.Tap();
        EngineHost.Step();
        var crate = Find<BreakableObject>("Crate");
        // StartBreak hides the crate's renderer and collider and places an explosion at its
        // position right away. The crate object itself is destroyed between 0.9 and 1.1 seconds
        // later.
        crate.StartBreak();
        Assert.False(crate.GetComponent<Renderer>().enabled || crate.GetComponent<Collider>().enabled);
        Assert.Equal(crate.transform.position, EngineHost.Find("Explosion(Clone)").transform.position);
        EngineHost.Run(0.9f);
        Assert.True(crate);
        EngineHost.Run(0.2f);
        Assert.False(crate);
    }

    [Fact]
    public void TrapButton()
    {
        Load("level1");
        // The trap is fetched before the tap so its state after the start can be compared.
        var trap = Find<TrapButton>("TrapButton");
        EngineHost.Tap();
        EngineHost.Step(3);
        var tank = Object.FindObjectOfType<TankController>();
        // Three steps after the start, two Shell clones exist.
        Assert.Equal(2, Named("Shell(Clone)").Length);
        // Every trap cannon targets the tank spawned at the start.
        Assert.All(trap.TrapWeapons, cannon => Assert.Same(tank, cannon.mainTank));
        Assert.Equal("ButtonDark", trap.ButtonRenderer.material.name);
        // With the tank moved 50 units away, the button is still dark after 2.9 seconds and lit
        // after 3.1. This pins its relight time between those two values.
        tank.transform.position = new Vector3(0f, 0f, -50f);
        EngineHost.Run(2.9f);
        Assert.Equal("ButtonDark", trap.ButtonRenderer.material.name);
        EngineHost.Run(0.2f);
        Assert.Equal("ButtonLit", trap.ButtonRenderer.material.name);
    }

    [Fact]
    public void Pickups()
    {
        Load("level1");
        EngineHost.Tap();
        EngineHost.Step(2);
        var helicopter = Find<AircraftAI>("Helicopter(Clone)");
        // The helicopter starts from Vector3.zero. After two steps it is 0.1 to 0.5 units from
        // (25, 5, 25), so it has moved to near that point.
        Assert.Equal(Vector3.zero, helicopter.StartPosition);
        Assert.InRange(Vector3.Distance(helicopter.transform.position, new Vector3(25f, 5f, 25f)), 0.1f, 0.5f);
        Assert.Contains("Helicopter backup is on its way!", Log);
        // After the start of level1, only the weapon pickup is present.
        Assert.Null(EngineHost.Find("AmmoPickup"));
        Assert.Null(EngineHost.Find("TimeSlowPickup"));
        Assert.NotNull(EngineHost.Find("WeaponPickup"));

        Transform tank = Object.FindObjectOfType<TankController>().transform;
        // LifeTimer is set to 5, then the tank is moved away for one frame and back. This must put
        // the timer back to about 100 without spawning a second helicopter.
        helicopter.LifeTimer = 5f;
        tank.position = new Vector3(0f, 0f, -50f);
        EngineHost.Step();
        tank.position = Vector3.zero;
        EngineHost.Step();
        Assert.InRange(helicopter.LifeTimer, 99f, 100f);
        Assert.Single(Named("Helicopter(Clone)"));
    }

    [Fact]
    public void SurvivalLevelsPanel()
    {
        // A stored Desert record of 12 makes the first button clickable and fills its record text.
        // Arctic has no record, shows "-", and is greyed to (0.5, 0.5, 0.5) and not interactable.
        ObscuredPrefs.SetInt("SurvivalRecord_Desert", 12);
        Load("Menu");
        LevelSurvivalButton[] buttons = Find<Transform>("SurvivalList").GetComponentsInChildren<LevelSurvivalButton>();
        Assert.Equal(new[] { "Desert", "Arctic" }, buttons.Select(b => b.LevelText.text));
        Assert.Equal(Color.blue, buttons[1].LevelText.color);
        Assert.Equal("Arctic", buttons[1].Icon.sprite.name);
        Assert.Equal(new[] { "12", "-" }, buttons.Select(b => b.RecordText.text));
        Assert.True(buttons[0].Button.interactable);
        Assert.False(buttons[1].Button.interactable);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), buttons[1].Icon.color);

        // Loading level2 once is enough for the next menu load to show Arctic white and clickable.
        Load("level2");
        Load("Menu");
        LevelSurvivalButton arctic = Find<Transform>("SurvivalList").GetComponentsInChildren<LevelSurvivalButton>()[1];
        Assert.True(arctic.Button.interactable);
        Assert.Equal(Color.white, arctic.Icon.color);
    }

    [Fact]
    public void PlayerStatistics()
    {
        // The kill stat is read from the STAT_Kills key at menu load. IncrementAndSave adds 2 and
        // writes 6 back, while the Wins label writes no key at all.
        PlayerPrefs.SetInt("STAT_Kills", 4);
        Load("Menu");
        Assert.Equal(4, (int)PlayerInfo.instance.GetLabel(PlayerInfo.KILL_STAT)._value);
        PlayerInfo.instance.IncrementAndSave(PlayerInfo.KILL_STAT, 2);
        PlayerInfo.instance.IncrementAndSave("Wins", 1);
        Assert.Equal(6, PlayerPrefs.GetInt("STAT_Kills"));
        Assert.False(PlayerPrefs.HasKey("STAT_Wins"));
        // Reloading the menu reads the saved 6, so the value survives a scene load.
        Load("Menu");
        Assert.Equal(6, (int)PlayerInfo.instance.GetLabel(PlayerInfo.KILL_STAT)._value);
    }

    [Fact]
    public void Language()
    {
        // The UI culture is global, so it is restored in finally even when an assertion fails, and
        // later tests don't start in Russian.
        var culture = System.Globalization.CultureInfo.CurrentUICulture;
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo("ru-RU");
        try
        {
            Load("Menu");
            // Two more steps let the localization manager pick its language from the culture.
            EngineHost.Step(2);
            Assert.Equal("Russian", I2.Loc.LocalizationManager.CurrentLanguage);
            // Escape opens the exit window. After one second its header and message are the
            // Russian exit texts.
            EngineHost.PressKey(KeyCode.Escape);
            EngineHost.Run(1f);
            var window = Find<MainMenuUiMessageBoxWindow>("ChooseWindow");
            Assert.Equal("ВЫХОД", window.HeaderText.text);
            Assert.Equal("Вы хотите выйти?", window.MessageText.text);
        }
        finally { System.Globalization.CultureInfo.CurrentUICulture = culture; }
    }

    [Fact]
    public void ScreenEffects()
    {
        Load("Menu");
        EngineHost.Click("MultiplayerButton");
        EngineHost.Step(2);
        // The GUI.color alpha is the fade's shade just after the click. One step later it must be
        // lower but still at least 0.5, and within 1.5 seconds it must be near zero.
        float shade = GUI.color.a;
        EngineHost.Step();
        Assert.InRange(GUI.color.a, 0.5f, shade - 0.01f);
        EngineHost.Run(1.5f);
        Assert.InRange(GUI.color.a, 0f, 0.05f);

        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
        Text message = Find<MainMenuUiMessageBoxWindow>("ChooseWindow").MessageText;
        // The message types in over time. One step in it has 1 to 3 characters, and after a second
        // it shows the full text.
        Assert.InRange(message.text.Length, 1, 3);
        EngineHost.Run(1f);
        Assert.Equal("Do you want to exit?", message.text);

        // A label tweened Once, an image with the default tween style, and a slider driven by
        // UiSlider are built outside any scene to test these components alone.
        var label = new GameObject("Label").AddComponent<Text>();
        label.gameObject.AddComponent<TweenAlpha_StandartGUI>().Style = TweenAlpha_StandartGUI.TweenStyle.Once;
        var image = new GameObject("Image").AddComponent<Image>();
        image.color = Color.red;
        image.gameObject.AddComponent<TweenAlpha_StandartGUI>();
        var slider = new GameObject("Slider").AddComponent<Slider>();
        slider.gameObject.AddComponent<UiSlider>().Value = 0.8f;
        EngineHost.Step();
        // UiSlider moves the slider toward 0.8 over time, not at once. It is under 0.5 after one
        // step and within 0.01 of 0.8 after two seconds.
        Assert.InRange(slider.value, 0.01f, 0.5f);
        EngineHost.Run(2f);
        // After two seconds the Once label's alpha settles near 0.39. The image keeps its red but
        // takes the same alpha.
        Assert.InRange(label.color.a, 0.38f, 0.4f);
        Assert.Equal(new Color(1f, 0f, 0f, label.color.a), image.color);
        Assert.InRange(slider.value, 0.79f, 0.8f);

        var animation = new GameObject("Anim").AddComponent<Animation>();
        animation.AddClip(new AnimationClip { length = 0.5f }, "show");
        bool done = false;
        // Time scale is zero, yet the clip still advances. At 0.4 seconds into a 0.5-second clip,
        // normalizedTime is 0.8, inside the 0.7 to 0.9 check, and the callback fires only after
        // the clip ends.
        Time.timeScale = 0f;
        label.StartCoroutine(animation.Play("show", false, () => done = true));
        EngineHost.Run(0.4f);
        Assert.InRange(animation["show"].normalizedTime, 0.7f, 0.9f);
        Assert.False(done);
        EngineHost.Run(0.2f);
        Assert.True(done);
    }

    /// <summary>
    /// Returns the change in one Euler angle over a single step, wrapped into 0 to 360 by adding
    /// 360 before the modulo. For example, a turn from 350 to 14 degrees gives (14 - 350 + 360) %
    /// 360 = 24, not -336.
    /// </summary>
    static float Turned(Transform t, System.Func<Vector3, float> axis)
    {
        float before = axis(t.eulerAngles);
        EngineHost.Step();
        return (axis(t.eulerAngles) - before + 360f) % 360f;
    }

    [Fact]
    public void CameraAndFx()
    {
        // Seed 3 keeps the random outcomes this test checks repeatable.
        Random.InitState(3);
        Load("level1");
        EngineHost.Tap();
        EngineHost.Step(3);
        // The rotor turns 24 degrees in one step.
        Assert.InRange(Turned(EngineHost.Find("Rotor").transform, e => e.y), 23.9f, 24.1f);
        Transform barrel = EngineHost.Find("Barrel").transform;
        // The barrel's z recoil over one step is kept so a later check can require it to fall
        // below half.
        float kick = Turned(barrel, e => e.z);
        Assert.InRange(kick, 5f, 12f);
        Assert.NotNull(EngineHost.Find("PickupFx(Clone)"));

        Transform tank = Object.FindObjectOfType<TankController>().transform, camera = EngineHost.Find("Main Camera").transform;
        Assert.Equal("Tank1(Clone)", tank.name);
        // With the tank at (0, 0, 20) facing +x, three seconds bring the camera 10 units behind it
        // and 5 up, to (-10, 5, 20). The camera is then yawed to 90 degrees and pitched 25 to 28
        // degrees.
        tank.position = new Vector3(0f, 0f, 20f);
        tank.rotation = Quaternion.Euler(0f, 90f, 0f);
        EngineHost.Run(3f);
        Assert.True(Vector3.Distance(new Vector3(-10f, 5f, 20f), camera.position) < 0.2f);
        Assert.InRange(camera.eulerAngles.y, 89f, 91f);
        Assert.InRange(camera.eulerAngles.x, 25f, 28f);

        // The explosion plays its clip and shakes the camera off its rig's position. Within a
        // second the shake ends, the explosion light fades below 0.05 and the pickup effect is
        // gone.
        Find<BreakableObject>("Crate").StartBreak();
        Transform rig = camera.parent;
        EngineHost.Step();
        var fx = Find<FxController>("Explosion(Clone)");
        Assert.Equal("Explosion", fx.audio.lastOneShot.name);
        Assert.NotEqual(rig.position, camera.position);
        tank.position = new Vector3(0f, 0f, 25f);
        EngineHost.Run(1f);
        Assert.Equal(rig.position, camera.position);
        Assert.True(fx.GetComponent<Light>().intensity < 0.05f);
        Assert.InRange(Turned(barrel, e => e.z), 0f, kick / 2f);
        Assert.Null(EngineHost.Find("PickupFx(Clone)"));
        Assert.Equal("30.00 FPS", TextOf("Fps"));
        Assert.Equal("v3.5<color=green>b</color>", TextOf("Version"));
    }

    [Fact]
    public void HudBarsAndButtons()
    {
        Load("level1");
        var health = Find<PlayerHealthbar>("HealthBar");
        // A health of 30 out of 120 is a quarter, so the bar's value is 0.25.
        health.OnHealthChanged(30, 120);
        Assert.Equal(0.25f, health.Healthbar.value);
        var lives = Find<LifeBar>("Lives");
        // After HideLife(1), the three life images read on, off, off. ResetLives turns them all
        // back on.
        lives.HideLife(1);
        Assert.Equal(new[] { true, false, false }, lives.lifeImages.Select(i => i.enabled));
        lives.ResetLives();
        Assert.All(lives.lifeImages, i => Assert.True(i.enabled));
        // StateObject(0) turns off the first visual object, and Reset turns it back on.
        var parts = Find<CannonVisualObjects>("TrapCannon1");
        parts.StateObject(0);
        Assert.False(parts.Objects[0].activeSelf);
        parts.Reset();
        Assert.True(parts.Objects[0].activeSelf);

        var button = Find<UiButton>("PauseButton");
        // A click plays the Click clip and a hover plays OnPointedAudio. With PlaySounds off, a
        // click plays nothing, so the last clip stays Hover.
        Assert.True(EngineHost.Click("PauseButton"));
        Assert.Equal("Click", button.audio.lastOneShot.name);
        button.OnPointedAudio = AudioClip.Create("Hover", 4410, 1, 44100, false);
        button.OnPointerEnter(new PointerEventData());
        Assert.Equal("Hover", button.audio.lastOneShot.name);
        button.PlaySounds = false;
        EngineHost.Click("PauseButton");
        Assert.Equal("Hover", button.audio.lastOneShot.name);

        // At load, the map's PlayerName label shows the name set on PhotonNetwork.
        PhotonNetwork.playerName = "Ace";
        Load("MultiplayerMap");
        Assert.Equal("Ace", TextOf("PlayerName"));
    }

    [Fact]
    public void RemoteField()
    {
        Load("level1");
        EngineHost.Step();
        // The field is reached on targetScript by its name. Reading returns the tank's 100, and
        // writing 40 changes the tank's Health.
        var health = new RemoteIntHealth { targetScript = Object.FindObjectOfType<TankController>(), fieldName = "Health" };
        Assert.Equal(100, health.Value);
        health.Value = 40;
        Assert.Equal(40, ((TankController)health.targetScript).Health);
        // Writing 2 to the reload field makes IsReloading true, and the value reads back as 2.
        var reload = new RemoteFloatHealth { targetScript = Find<AutoCannon>("TrapCannon1"), fieldName = "_reloadLeft" };
        reload.Value = 2f;
        Assert.True(((AutoCannon)reload.targetScript).IsReloading());
        Assert.Equal(2f, reload.Value);
    }

    [Fact]
    public void NextLevel()
    {
        Load("level1");
        EngineHost.Tap();
        EngineHost.Step();
        var gameplay = Find<Gameplay>("Gameplay");
        // Counting down every enemy wins the level. Three seconds later, NextLevelButton can be
        // clicked, and it loads level2.
        foreach (EnemyAI enemy in Object.FindObjectsOfType<EnemyAI>()) gameplay.DecreaseEnemiesCount(enemy);
        EngineHost.Run(3f);
        Assert.True(EngineHost.Click("NextLevelButton"));
        EngineHost.Step();
        Assert.Equal("level2", Application.loadedLevelName);
    }

    [Fact]
    public void ScrollViewLists()
    {
        // The view is kept inactive while its fields and Template child are set, so its activation
        // logic sees them all. Activation then hides Template.
        var view = new GameObject("View", typeof(RectTransform));
        view.SetActive(false);
        var list = view.AddComponent<MainMenuUiScrollViewBehaviour>();
        list._scrollView = (RectTransform)view.transform;
        new GameObject("Template", typeof(RectTransform)).transform.SetParent(view.transform, false);
        // Each item is kept inactive until its images are wired, so its own activation logic finds
        // them.
        MainMenuUiScrollViewItem[] items = Enumerable.Range(0, 3).Select(i =>
        {
            var go = new GameObject("Item" + i, typeof(RectTransform));
            go.SetActive(false);
            var item = go.AddComponent<MainMenuUiScrollViewItem>();
            item._background = go.AddComponent<Image>();
            item._icon = new GameObject("Icon").AddComponent<Image>();
            item._lock = new GameObject("Lock").AddComponent<Image>();
            item._used = new GameObject("Used").AddComponent<Image>();
            item._selectedColor = Color.yellow;
            go.SetActive(true);
            return item;
        }).ToArray();
        list._scrollViewItems.AddRange(items);
        view.SetActive(true);
        Assert.False(EngineHost.Find("Template").activeSelf);

        // With nothing selected, the first item is picked and painted yellow, the selected color.
        list.SelectFirstScrollViewIteIfEmpty();
        Assert.Same(items[0], list.SelectedWeaponShopScrollItem);
        Assert.Equal(Color.yellow, items[0]._background.color);
        // Selecting another item turns the earlier one back to white. Selecting the same item
        // again keeps it selected, and the if-empty call then leaves the choice alone.
        list.SelectScrollViewitem(items[2]);
        Assert.Equal(new[] { false, false, true }, items.Select(i => i.IsSelected));
        Assert.Equal(Color.white, items[0]._background.color);
        list.SelectScrollViewitem(items[2]);
        Assert.True(items[2].IsSelected);
        list.SelectFirstScrollViewIteIfEmpty();
        Assert.Same(items[2], list.SelectedWeaponShopScrollItem);

        // A blocked item drops its icon alpha to 0.3 and shows the lock, and a used item shows its
        // Used image. Unblocking hides the lock again.
        items[1].IsBlocked = true;
        items[1].IsUsed = true;
        Assert.Equal(0.3f, items[1]._icon.color.a);
        Assert.True(items[1]._lock.gameObject.activeSelf && items[1]._used.gameObject.activeSelf);
        items[1].IsBlocked = false;
        Assert.False(items[1]._lock.gameObject.activeSelf);
    }
}
