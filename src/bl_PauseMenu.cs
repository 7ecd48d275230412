using UnityEngine;

/// <summary>
/// Shows the pause menu and freezes the game, or hides it and resumes.
/// </summary>
public class bl_PauseMenu : MonoBehaviour
{
    public GameObject PauseMenu;

    /// <summary>
    /// 1 pauses, 0 resumes.
    /// </summary>
    public void DoPause(float value)
    {
        bool paused = value > 0f;

        if (PauseMenu != null)
        {
            PauseMenu.SetActive(paused);
        }

        Time.timeScale = paused ? 0f : 1f;
    }
}
