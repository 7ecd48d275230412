using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays the host's part. It opens the menu, then reads one command a line (tap, key NAME,
/// click NAME [N], wait SECONDS, load SCENE, quit) and prints what the screen holds after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        // PlayerPrefs live in memory here, so each run starts as a new player with this balance.
        if (!ObscuredPrefs.HasKey("Money")) ObscuredPrefs.SetInt("Money", 1000);
        EngineHost.LoadScene(Utilities.MainMenuLevelName);
        EngineHost.Step();
        PrintScreen();

        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            string argument = words.Length > 1 ? words[1] : string.Empty;
            switch (words[0])
            {
                case "tap": EngineHost.Tap(); EngineHost.Step(); break;
                case "key":
                    KeyCode key;
                    if (Enum.TryParse(argument, true, out key)) EngineHost.PressKey(key);
                    else Console.WriteLine("no such key: " + argument);
                    EngineHost.Step();
                    break;
                case "click":
                    int index = words.Length > 2 ? int.Parse(words[2]) : 1;
                    if (!EngineHost.Click(argument, index)) Console.WriteLine("nothing to click: " + argument);
                    EngineHost.Step();
                    break;
                case "wait": EngineHost.Run(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "load": EngineHost.LoadScene(argument); EngineHost.Step(); break;
                case "quit": return;
                default: Console.WriteLine("commands: tap, key NAME, click NAME [N], wait SECONDS, load SCENE, quit"); continue;
            }
            if (!EngineHost.QuitRequested) PrintScreen();
        }
    }

    /// <summary>The scene, the panels shown (with a played clip and whether they take clicks), the buttons and the texts.</summary>
    static void PrintScreen()
    {
        GameObject[] shown = EngineHost.Objects.Where(go => go.activeInHierarchy && Visible(go.transform.parent)).ToArray();
        Console.WriteLine("== " + Application.loadedLevelName + " (time scale " + Time.timeScale + ")");
        Console.WriteLine("panels: " + string.Join(", ", shown.Where(go => go.GetComponent<CanvasGroup>() != null).Select(Describe)));
        Console.WriteLine("buttons: " + string.Join(", ", shown.Where(go => go.GetComponent<Button>() != null && go.GetComponent<Button>().interactable).Select(go => go.name).Distinct()));
        foreach (Text text in shown.Select(go => go.GetComponent<Text>()).Where(t => t != null && t.text.Length > 0))
            Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
    }

    /// <summary>A panel at alpha 0 hides what it holds.</summary>
    static bool Visible(Transform t)
    {
        for (; t != null; t = t.parent)
            if (t.GetComponent<CanvasGroup>() != null && t.GetComponent<CanvasGroup>().alpha <= 0f) return false;
        return true;
    }

    static string Describe(GameObject panel)
    {
        CanvasGroup group = panel.GetComponent<CanvasGroup>();
        Animation animation = panel.GetComponent<Animation>();
        string state = group.alpha > 0f ? string.Empty : " [alpha 0]";
        if (animation != null && animation["show_panel"] != null && animation["show_panel"].enabled) state += " [show_panel played]";
        return panel.name + state + (group.blocksRaycasts ? string.Empty : " [no clicks]");
    }
}
