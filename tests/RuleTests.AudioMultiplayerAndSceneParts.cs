/*
 * Tests that audio voices, the multiplayer lobby, the scoreboard, online crates and trap buttons,
 * LifeBar, RemoteFloatHealth and language selection keep their rules, driving scenes through
 * EngineHost steps and clicks. Online tests first shape the server: HostRoom leaves a room behind
 * with "Host" as its master, and Score writes per-player custom properties that the scoreboard
 * table shows. Sync stands in for a network tick by calling a script's serialize method with
 * either a writing stream, to capture its state, or a reading stream, to feed it state as a client
 * would.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>This part: audio voices, the lobby, the scoreboard, online crate and trap, LifeBar, RemoteField and language.</summary>
public partial class RuleTests
{
    static void Connect()
    {
        // Every online test reaches this before CreateRoom or JoinRandomRoom, either directly or
        // through HostRoom.
        PhotonNetwork.ConnectUsingSettings("1.0");
        EngineHost.Step();
    }

    /// <summary>Another client's room: created, joined by "Host" (its master now), left again. Returns the host's ID.</summary>
    static int HostRoom(string name, bool open)
    {
        Connect();
        // This client creates the room, open or closed as asked, for up to four players; a closed
        // room lets the lobby test check that the lobby passes it by.
        PhotonNetwork.CreateRoom(name, new RoomOptions { maxPlayers = 4, isOpen = open }, null);
        int host = PhotonServer.AddPlayer("Host").ID;
        // Disconnecting leaves "Host" in the room, so a later join finds it with a master already
        // there and playerCount counts both.
        PhotonNetwork.Disconnect();
        return host;
    }

    /// <summary>What PUN does each network tick with an observed script.</summary>
    static object[] Sync(MonoBehaviour observed, PhotonStream stream)
    {
        // OnPhotonSerializeView is non-public, so it is reached through reflection and given a
        // default PhotonMessageInfo.
        observed.GetType().GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(observed, new object[] { stream, new PhotonMessageInfo() });
        // Callers use the returned array only with writing streams, where it holds what the script
        // sent.
        return stream.ToArray();
    }

    [Fact]
    public void AudioVoices_FiveSlotsNoRepeatsHighPriorityFirst()
    {
        Load("Menu");
        BB_AudioSys audio = BB_AudioSys.instance;
        // Seven one-channel clips of 4410 samples at 44100 Hz, a tenth of a second each, named V1
        // to V7 so the spawned "Audio: Vn" objects can be told apart.
        audio._soundVoiceover = Enumerable.Range(1, 7).Select(i => AudioClip.Create("V" + i, 4410, 1, 44100, false)).ToArray();
        // Seven requests of normal priority, with voice 2 asked twice, then voice 7 with the
        // priority flag.
        foreach (int voice in new[] { 1, 2, 2, 3, 4, 5, 6 }) audio.Voice(voice);
        audio.Voice(7, true);
        var seen = new HashSet<GameObject>();
        // Sixty steps gather every voice object that appeared at any point, so voices that start
        // and end in between are still counted.
        for (int i = 0; i < 60; i++)
        {
            EngineHost.Step();
            seen.UnionWith(EngineHost.Objects.Where(o => o.name.StartsWith("Audio: V")));
        }
        // Substring(7) cuts the seven characters of "Audio: ". Five names are expected: the
        // priority voice first, V2 only once, and neither V1 nor V6.
        Assert.Equal(new[] { "V7", "V2", "V3", "V4", "V5" }, seen.Select(o => o.name.Substring(7)));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Lobby_JoinsAnOpenRoomElseCreatesOneUnderAFreeName(bool open)
    {
        var draw = new System.Random(5);
        // "GameRoom" plus four digits from Next(0, 9), each 0 to 8; the hosted room takes this
        // name, so in the closed case the assertions demand a different one.
        string firstDraw = "GameRoom" + string.Concat(Enumerable.Range(0, 4).Select(i => draw.Next(0, 9)));
        HostRoom(firstDraw, open);
        Load("Menu");
        EngineHost.Run(2f);
        EngineHost.Click("MultiplayerButton");
        EngineHost.Step();
        // Seeds Unity's generator right before Play, so the lobby's draws are the same on every
        // run.
        Random.InitState(5);
        EngineHost.Click("PlayButton");
        EngineHost.Step(3);
        Assert.Equal("MultiplayerMap", Application.loadedLevelName);
        // Open: the lobby joins the hosted room, so the name matches and Host makes two players.
        // Closed: it creates its own room under another name and is alone.
        Assert.Equal(open, PhotonNetwork.room.name == firstDraw);
        Assert.Equal(open ? 2 : 1, PhotonNetwork.room.playerCount);
        // Both branches must still produce "GameRoom" followed by exactly four digits.
        Assert.Matches("^GameRoom[0-9]{4}$", PhotonNetwork.room.name);
    }

    static string[] Rows()
    {
        // Each row becomes nickname, frags and deaths joined by spaces, such as "Zed 5 0", taken
        // in hierarchy order under "Table".
        return EngineHost.Find("Table").GetComponentsInChildren<ScoreUiTableElement>()
            .Select(r => r.nicknameTextField.text + " " + r.fragScoreTextField.text + " " + r.deathScoreTextField.text).ToArray();
    }

    static void Score(PhotonPlayer player, int frags, int deaths)
    {
        // Both counters go in one call as the custom properties "Player.FragCount" and
        // "Player.DeathCount".
        player.SetCustomProperties(new Hashtable { { "Player.FragCount", frags }, { "Player.DeathCount", deaths } });
    }

    [Fact]
    public void Scoreboard_SortsByFragsThenNameThenIdAndFollowsThePlayerCount()
    {
        JobTests.EnterMatch();
        Score(PhotonNetwork.player, 2, 0);
        Score(PhotonServer.AddPlayer("Amy"), 2, 1);
        Score(PhotonServer.AddPlayer("Zed"), 5, 0);
        // A second "Amy" with the same frags: only the ID can order the two, and the one added
        // earlier is expected first.
        Score(PhotonServer.AddPlayer("Amy"), 2, 7);
        EngineHost.Click("ScoreButton");
        EngineHost.Step(2);
        // Frags descending, then name, then ID: Zed with 5 leads, and the two Amys with 2 come
        // before "Player" with 2 by name.
        Assert.Equal(new[] { "Zed 5 0", "Amy 2 1", "Amy 2 7", "Player 2 0" }, Rows());

        // Into a room of one: the rows shrink to it.
        EngineHost.Click("ScoreButton");
        // Leaving and creating a fresh room shrinks the player list from four to one, while the
        // local player keeps its scores.
        PhotonNetwork.Disconnect();
        Connect();
        PhotonNetwork.CreateRoom("GameRoom0001", new RoomOptions { maxPlayers = 4 }, null);
        EngineHost.Click("ScoreButton");
        EngineHost.Step(4);
        Assert.Equal(new[] { "Player 2 0" }, Rows());
        // A table that still held four rows must not index past the one remaining player.
        Assert.DoesNotContain(Log, m => m.StartsWith("IndexOutOfRange"));
    }

    [Fact]
    public void Crate_Online_RpcHidesTheCrateKeepsItAndSyncsItsState()
    {
        EngineHost.LoadScene("level1");
        new GameObject("Multiplayer").AddComponent<Multiplayer>();
        EngineHost.Tap();
        EngineHost.Step();
        var crate = Find<BreakableObject>("Crate");
        crate.StartBreak();
        Assert.NotNull(EngineHost.Find("Explosion(Clone)"));
        EngineHost.Run(2f);
        // Unity's bool conversion is false for a destroyed object, so this checks that the crate
        // was kept and only hidden.
        Assert.True(crate);
        Assert.False(crate.GetComponent<Renderer>().enabled || crate.GetComponent<Collider>().enabled);
        object[] state = Sync(crate, new PhotonStream(true, null));
        // The master streams a single value, true.
        Assert.Equal(new object[] { true }, state);

        // A client joining later takes the state without an explosion.
        Load("level1");
        var joined = Find<BreakableObject>("Crate");
        Sync(joined, new PhotonStream(false, state));
        Assert.False(joined.GetComponent<Renderer>().enabled || joined.GetComponent<Collider>().enabled);
        // The state that was read hides the crate without playing its explosion.
        Assert.Null(EngineHost.Find("Explosion(Clone)"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TrapButton_Online_OnlyTheMasterDecidesOthersReadTheStream(bool master)
    {
        // Owner 0 on the master side; otherwise the view belongs to Host's ID.
        int owner = 0;
        if (master)
        {
            Connect();
            PhotonNetwork.CreateRoom("R", new RoomOptions { maxPlayers = 4 }, null);
        }
        else
        {
            owner = HostRoom("R", true);
            Connect();
            // JoinRandomRoom finds the open room Host was left in, making this client a
            // non-master.
            PhotonNetwork.JoinRandomRoom();
        }
        EngineHost.LoadScene("level1");
        new GameObject("Multiplayer").AddComponent<Multiplayer>();
        var trap = Find<TrapButton>("TrapButton");
        var view = trap.gameObject.AddComponent<PhotonView>();
        view.viewID = 7;
        view.ownerId = owner;
        view.observed = trap;
        EngineHost.Tap();
        EngineHost.Step(3);
        // Both sides spawn the two shells, yet only the master turns the button dark.
        Assert.Equal(2, EngineHost.Objects.Count(o => o.name == "Shell(Clone)"));
        Assert.Equal(master ? "ButtonDark" : "ButtonLit", trap.ButtonRenderer.material.name);
        if (master)
        {
            // The master writes a single false to the stream.
            Assert.Equal(new object[] { false }, Sync(trap, new PhotonStream(true, null)));
            return;
        }
        // The client reads false from the master; it turns dark only after the tank moves to z =
        // -50 and four seconds pass.
        Sync(trap, new PhotonStream(false, new object[] { false }));
        UnityEngine.Object.FindObjectOfType<TankController>().transform.position = new Vector3(0f, 0f, -50f);
        EngineHost.Run(4f);
        Assert.Equal("ButtonDark", trap.ButtonRenderer.material.name);
    }

    [Theory]
    [InlineData(-1)]
    [InlineData(5)]
    public void LifeBar_HideLife_OutOfRangeHidesNothing(int restLifes)
    {
        Load("level1");
        var lives = Find<LifeBar>("Lives");
        lives.HideLife(restLifes);
        Assert.All(lives.lifeImages, image => Assert.True(image.enabled));
    }

    [Fact]
    public void RemoteField_FieldOfAnotherTypeThrows()
    {
        Load("level1");
        // "Health" on TankController is read through a float wrapper; the test expects both
        // directions to fail.
        var wrong = new RemoteFloatHealth { targetScript = UnityEngine.Object.FindObjectOfType<TankController>(), fieldName = "Health" };
        // Reading fails as a cast, while writing fails with ArgumentException.
        Assert.Throws<InvalidCastException>(() => wrong.Value);
        Assert.Throws<ArgumentException>(() => wrong.Value = 1f);
    }

    [Theory]
    [InlineData(false, SystemLanguage.Russian, "Russian")]
    [InlineData(false, SystemLanguage.German, "English")]
    [InlineData(true, SystemLanguage.Russian, "Russian")]
    public void Language_FixedWhenKnownDefaultWhenTheSystemsIsMissing(bool autoDetect, SystemLanguage language, string expected)
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        // A German UI culture holds for all three cases; the finally restores the old one for
        // later tests on this thread.
        CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
        try
        {
            EngineHost.LoadScene("Menu");
            var setter = Find<i2SetLangugage>("Language");
            setter.AutoDetect = autoDetect;
            // Start and default language are set to the same value before the steps that let the
            // setter run.
            setter.StartLanguage = setter.DefaultLanguage = language;
            EngineHost.Step(3);
            Assert.Equal(expected, I2.Loc.LocalizationManager.CurrentLanguage);
            // The "No langugage: German" message, spelled as the code logs it, is expected exactly
            // when the result is English rather than Russian.
            Assert.Equal(expected != "Russian", Log.Contains("No langugage: German"));
        }
        finally { CultureInfo.CurrentUICulture = culture; }
    }
}
