using UnityEngine;

/// <summary>
/// Level navigation for UI buttons. Levels are named level1, level2, ...
/// </summary>
public class GameButtonEvents : MonoBehaviour
{
    /// <summary>
    /// Loads the level after the current one.
    /// </summary>
    public void TryNext()
    {
        string current = Application.loadedLevelName;
        int number;

        if (current != null && current.StartsWith("level") && int.TryParse(current.Substring(5), out number))
        {
            Application.LoadLevel("level" + (number + 1));
        }
        else
        {
            Debug.Log("No next level after " + current);
        }
    }
}
