/*
 * At Start, the panel builds one button per LevelManager survival level and rebuilds them whenever
 * OnLevelSelected runs. Each button shows the localized name, colour and icon, stays locked until
 * the player has the level's unlock key, and shows the saved best record when one exists. The
 * LevelManager is looked up in Awake, so it must be in the scene by then.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists survival levels with lock state and best record; it does nothing outside the main menu scene.
/// </summary>
public class SurvivalLevelsPanel : MonoBehaviour
{
    private LevelManager _leveManager;
    public Text WorldTextName;
    public LevelButton ButtonReference;
    public RectTransform ScrollView;
    public Scrollbar ScrollBar;

    List<LevelButton> LevelsButtons = new List<LevelButton>();

    // Use this for initialization
    void Awake()
    {
        _leveManager = FindObjectOfType<LevelManager>();
    }


    void Start()
    {
        OnLevelSelected(false);
    }






    private void GenerateLevels()
    {
        if (!Utilities.IsMainMenu())
            return;
        
        foreach (var item in LevelsButtons)
        {
            // The null check skips buttons Unity has already destroyed.
            if (item != null) Destroy(item.gameObject);
        }

        LevelsButtons.Clear();

        foreach (var item in _leveManager.SurvivalLevels)
        {
            
            GameObject newItem = Instantiate(ButtonReference.gameObject, ScrollView.transform.position,
               ScrollView.transform.rotation) as GameObject;
            newItem.transform.parent = ScrollView.transform;
            newItem.transform.localScale = Vector3.one;
            newItem.gameObject.SetActive(true);

            var script = newItem.gameObject.GetComponent<LevelSurvivalButton>();
            script.Level = item;
            
            bool isOpened = true;
            // An empty requirement means the level is open from the start; otherwise, the plain
            // PlayerPrefs key it names must exist.
            if (item.RequaredLevelForUnlock != string.Empty)
            {
                isOpened = PlayerPrefs.HasKey(item.RequaredLevelForUnlock);
            }

            script.IsUnlocked = isOpened;

            script.LevelText.text = I2.Loc.ScriptLocalization.Get(item.MenuTextName);

            script.LevelText.color = item.SurvivalColor;
            script.Icon.sprite = item.Icon;
            if (!isOpened)
            {
                // Locked levels get a mid-grey tint at full opacity.
                script.Icon.color = new Color(0.5f, 0.5f, 0.5f);
            }



            // Without a saved record, the template's record text stays as it is.
            if (ObscuredPrefs.HasKey(item.RecordHashId))
            {
                script.RecordText.text = ObscuredPrefs.GetInt(item.RecordHashId).ToString();
            }


            LevelsButtons.Add(script);
        }

        ScrollBar.value = 0f;
    }
    private void OnPanelOpened()
    {
        ScrollBar.value = 0.0f;
    }

    private void OnLevelSelected(bool fade = true)
    {
        GenerateLevels();
        // Start passes false, so the first build happens without a fade.
        if (fade)
        {
            ScreenFade.FadeOut(0.5f);
        }


    }
}
