using UnityEngine;

/// <summary>
/// Static class for some methods
/// </summary>
public class Utilities : MonoBehaviour {

    public const string MainMenuLevelName = "Menu";

    public static bool IsMainMenu()
    {
        string currentLevelBundle = Application.loadedLevelName;
        // Compares with the exact scene name "Menu"; renaming the scene breaks menu detection.
        return currentLevelBundle == MainMenuLevelName;
    }
}
