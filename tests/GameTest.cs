using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in, PlayerPrefs and the Photon stand-in hold global state: no test runs beside another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine with the start's scenes registered and the log captured.</summary>
public abstract class GameTest
{
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        EngineHost.Reset();
        Scenes.Register();
        Application.logMessageReceived += (message, stackTrace, type) => Log.Add(message);
    }

    /// <summary>Opens the scene and runs its first frame, as the start does.</summary>
    protected static void Load(string scene)
    {
        EngineHost.LoadScene(scene);
        EngineHost.Step();
    }

    protected static T Find<T>(string objectName) where T : Component
    {
        return EngineHost.Find(objectName).GetComponent<T>();
    }

    protected static string TextOf(string objectName)
    {
        return Find<Text>(objectName).text;
    }

    protected static bool Active(string name) { return EngineHost.Find(name).activeInHierarchy; }

    protected static bool Shown(string panel) { return Find<Animation>(panel)["show_panel"].enabled && Find<CanvasGroup>(panel).blocksRaycasts; }

    protected static void Click(string name, int index = 1)
    {
        Assert.True(EngineHost.Click(name, index), name);
        EngineHost.Step();
    }

    protected static void Escape()
    {
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Step();
    }

    /// <summary>Opens a level and taps to start it.</summary>
    protected static void Begin(string level)
    {
        Load(level);
        EngineHost.Tap();
        EngineHost.Step();
    }
}
