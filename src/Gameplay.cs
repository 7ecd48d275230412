/*
 * Runs one tank match. Time is frozen until the first click, unless a Multiplayer object exists.
 * Escape or a button pauses, enemies are counted, and the match ends in a win or a loss. With
 * SurvivalSettings present, kills count upward and enemies come in waves: a countdown spawns each
 * wave, and the wave ends when enemyList empties, after which a completed panel shows for two
 * seconds and the next wave starts. Otherwise the counter runs down from the scene's enemies, and
 * zero wins. SetGameOver fades the in-game UI, shows the result panel, then ads or survival
 * records, and freezes time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

using UnityEngine.UI;
using ArabicSupport;

using I2.Loc;

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.EventSystems;

public class Gameplay : MonoBehaviour
{
	private Multiplayer _multiplayer;
	private Spawn _spawn;
	private AdsBehaviour _ads;
	private TimeController _time;

	public CanvasGroup ingamePanel;
    public CanvasGroup winPanel;
    public CanvasGroup losePanel;
    public bl_PauseMenu pausePanel;
    public CanvasGroup loadingPanel;
    public CanvasGroup shopPanel;
    public CanvasGroup survivalWaveCompletedPanel;
    public CanvasGroup ScoreUiMultiplayer;

    public Text startText;
    public Text enemyCounterText;

    public AudioClip WinSound;
    public AudioClip LoseSound;

    public GameObject SurvivalStartGroup;

    public Text SurvivalWaveText;
    public Text SurvivalStatsText;
    public Text SurvivalStatsRecord;

    public Text TimerText;
    /// <summary>
    /// Countdown length passed to the timer before each survival wave.
    /// </summary>
    public int SurvivalTimerMax = 4;

    [SerializeField]
    public List<EnemyAI> enemyList = new List<EnemyAI>();

    [HideInInspector]
    public GameState currentGameState = GameState.None;

    /// <summary>
    /// In normal levels this counts enemies still to kill; in survival and multiplayer it counts
    /// kills and frags upward.
    /// </summary>
    private int enemiesLeft;

    /// <summary>
    /// Caps the enemies spawned in one wave, whatever the wave number.
    /// </summary>
    private const int SurvivalEnemiesMax = 20;

    private void Awake()
    {
		_survivalSettingsControler = FindObjectOfType<SurvivalSettings>();
		_multiplayer = FindObjectOfType<Multiplayer>();
		_spawn = FindObjectOfType<Spawn>();
		_time = FindObjectOfType<TimeController>();

        // Multiplayer starts at once and skips the time freeze and counter setup below.
        if (_multiplayer != null)
        {
            StartGame();
			return;
		}

        // Update still runs at time scale zero, so the first click can reach StartGame.
        Time.timeScale = 0;

        // Only enemies already in the scene count here. Survival counts kills from 0 instead.
        if (_survivalSettingsControler == null)
            enemiesLeft = FindObjectsOfType<EnemyAI>().Length;
        enemyCounterText.text = enemiesLeft.ToString();
		
    }

    private void Start()
    {
        _ads = FindObjectOfType<AdsBehaviour>();

        // Marks the scene name as 1 in PlayerPrefs as soon as the level starts.
        PlayerPrefs.SetInt(Application.loadedLevelName, 1);
             
        if (_survivalSettingsControler != null)
        {
            SurvivalMinmumLevel = _survivalSettingsControler.SurvivalEnemyMinimumLevel;
            // Passing null removes empty entries from enemyList. Wave goes from 0 to 1 with no
            // completed panel, because Wave was 0, even when scene enemies are left in the list.
            InterateGame(null);
			StartNextWave();
		}

        ScoreUiMultiplayer.gameObject.SetActive(_multiplayer != null);
	}

    private void Update()
    {
		// The else-if chain allows at most one state change per frame, so one Escape press cannot
		// pause and unpause at once.
		if (currentGameState == GameState.None && Input.GetMouseButtonDown(0))
		{
			StartGame();
		}
		else if (currentGameState == GameState.Playing && Input.GetKeyDown(KeyCode.Escape))
		{
			SetPaused(true);
		}
		else if (currentGameState == GameState.Paused && Input.GetKeyDown(KeyCode.Escape))
		{
			SetPaused(false);
		}

        if (currentGameState == GameState.Paused) return;

		if (_survivalSettingsControler != null)
        {
            UpdateSurvival();
        }
    }

    private void UpdateSurvival()
    {
    }

    private void StartNextWave()
    {
            
		// Each wave starts with the player's tank repaired, then the countdown whose expiry spawns
		// the wave.
		TankController tankController = FindObjectOfType<TankController>();

        if (tankController != null)
        {
			tankController.RepairTank();
		}

		_time.StartTimer(SurvivalTimerMax, TimeController.TimerOptionsEnum.Decrement);
    }

    /// <summary>
    /// The label is hidden at zero or below; values use the invariant culture, so 3 shows as 3 in
    /// every locale.
    /// </summary>
    public void OnTimeTick(float time)
    {
	    bool timerActive = time > 0;

		TimerText.gameObject.SetActive(timerActive);

		if (timerActive)
        {
	        TimerText.text = time.ToString(CultureInfo.InvariantCulture);
        }    
    }

    public void TimeExpired()
    {
		TimerText.gameObject.SetActive(false);

		SpawnEnemies();
    }

    /// <summary>
    /// With active true it shows the panel and schedules its closing; with false it hides the panel
    /// and starts the next wave, which is how WaitingAlpha ends the break.
    /// </summary>
    public void SetSurvivalWaveCompleted(int wave = 0, bool active = true)
    {
        survivalWaveCompletedPanel.gameObject.SetActive(active);

        if (active)
        {
            if (WinSound != null)
                audio.PlayOneShot(WinSound);

 				survivalWaveCompletedPanel.GetComponent<Animation>().Play("show_panel");
            StartCoroutine(WaitingAlpha());
        }
        else
 			StartNextWave();

        // Builds localized rich text such as Wave 2 followed by an orange Completed.
        SurvivalWaveText.text = ScriptLocalization.Get("Wave") + " " + wave.ToString(CultureInfo.InvariantCulture) + " <color=orange>" + ScriptLocalization.Get("Completed") + "</color>";
        // StartCoroutine above runs WaitingAlpha only up to its first wait, so this flag is
        // already set when the coroutine checks it.
        isSurvivalPanelWave = active;
    }

    private bool isSurvivalPanelWave;
    private bool WaitingSurvivalBreakdown;
    /// <summary>
    /// Keeps the panel open for two seconds of scaled time, then closes it if it is still marked
    /// open.
    /// </summary>
    IEnumerator WaitingAlpha()
    {
        WaitingSurvivalBreakdown = true;
        yield return new WaitForSeconds(2);
        WaitingSurvivalBreakdown = false;

        if (isSurvivalPanelWave && !WaitingSurvivalBreakdown)
            SetSurvivalWaveCompleted(0, false);      
    }

    private SurvivalSettings _survivalSettingsControler;

    private int Wave;

    private void InterateGame(EnemyAI enemy)
    {
        if (_survivalSettingsControler != null)
        {
            // Removes the killed enemy and any null entries. A wave ends when the list is empty;
            // the first call, from Start, always opens wave 1.
            enemyList.RemoveAll(item => item == enemy);
			if (enemyList.Count == 0 || Wave == 0)
            {
                if (Wave != 0)
	                SetSurvivalWaveCompleted(Wave, true);

             // Wave rises only here, so it counts waves opened and sets the next spawn's size.
             Wave++;   
            }       
        }
    }

    /// <summary>
    /// Enemy prefab pool for survival; early waves draw only from its first entries, so its order
    /// decides which enemies appear first.
    /// </summary>
    public List<GameObject> enemyListReference;

    private void SpawnEnemies()
    {             
        StartCoroutine(SpawnRoute());
    }

    private int SurvivalMinmumLevel;

    /// <summary>
    /// Spawns one enemy every 0.15 seconds. Example: Wave 3 with minimum level 5 gives level 5, so
    /// five enemies, each taken from the first four prefabs, since int Random.Range excludes its
    /// upper bound. From wave 21 on, the count stays at 20.
    /// </summary>
    IEnumerator SpawnRoute()
    {
        int level = Mathf.Clamp(Wave, SurvivalMinmumLevel, int.MaxValue);
        for (var i = 0; i < Mathf.Clamp(level, 0, SurvivalEnemiesMax); i++)
        {
            GameObject rndEnemy = enemyListReference[UnityEngine.Random.Range(0, Mathf.Clamp(level-1, 0, enemyListReference.Count))];
			Transform spawn = _spawn.GetRandoMSpawn();
			if (rndEnemy != null)
			{		
				GameObject enemy = Instantiate(rndEnemy.gameObject, spawn.transform.position, spawn.transform.rotation) as GameObject;

				EnemyAI enemyComponent = enemy.GetComponent<EnemyAI>();
				if (enemyComponent != null)
                {
					// Only enemies with an EnemyAI join enemyList, so only they hold the wave
					// open.
					enemyList.Add(enemyComponent);
					enemyComponent.OnSpawn();
				}					
			}			

            yield return new WaitForSeconds(0.15f);
        }

    }

    /// <summary>
    /// Ignored after game over; otherwise it pauses while playing and unpauses in any other state.
    /// </summary>
    public void OnPauseClick()
    {
        if (currentGameState == GameState.GameOver) return;

        SetPaused(currentGameState == GameState.Playing ? true : false);
    }

    private void StartGame()
    {    
        currentGameState = GameState.Playing;

        startText.gameObject.SetActive(false);

        Time.timeScale = 1.0f;

        // Survival delays the music by three seconds of scaled time.
        if (_survivalSettingsControler != null)
            Invoke("PlayMusic", 3);
        else
            PlayMusic();


        if (AndroidGoogleAnalytics.instance != null)
        {
            AndroidGoogleAnalytics.instance.SendEvent("Gameplay", "Start", "Ok");
        }
    }

    public void SetPaused(bool paused)
    {
        if (AndroidGoogleAnalytics.instance != null)
        {
            AndroidGoogleAnalytics.instance.SendEvent("Gameplay", "Pause", "Ok");
        }

        if (paused)
        {
            pausePanel.DoPause(1);

            // Only single-player blocks the tank's controls; multiplayer leaves them unchanged.
            if (_multiplayer == null)
            {
                TankController tankController = FindObjectOfType<TankController>();
                if (tankController != null) tankController.BlockedControl = true;
            }

            if (GetComponent<AudioSource>() != null && PlayerPrefs.GetInt("music_enabled", 1) == 1) GetComponent<AudioSource>().Pause();

            currentGameState = GameState.Paused;
        }
        else
        {
            pausePanel.DoPause(0);

            if (_multiplayer == null)
            {
                TankController tankController = FindObjectOfType<TankController>();
                if (tankController != null) tankController.BlockedControl = false;
            }

            PlayMusic();

            currentGameState = GameState.Playing;
        }
    }

    private void PlayMusic()
    {
        if ((audio != null) && (PlayerPrefs.GetInt("music_enabled", 1) == 1))
        {
            if (_survivalSettingsControler != null)
                audio.clip = _survivalSettingsControler.SurvivalMusic;

            audio.Play();
        }
    }

    [HideInInspector]
    public bool WinStatus;
    bool _isGameOverShowed = false;

    public void SetGameOver(bool isWin, float afterSeconds)
    {
        // Only the first call acts; every later call returns here.
        if (_isGameOverShowed) return;

        _isGameOverShowed = true;

        WinStatus = isWin;

        // Reached only when the state was already GameOver, for example through SetGameState; a
        // win then does nothing, while a loss hides the win panel and starts the lose sequence.
        if (currentGameState == GameState.GameOver)
        {
            if (isWin) return;

            StopCoroutine("ShowGameOver");
            winPanel.alpha = 0;
            winPanel.blocksRaycasts = false;
            StartCoroutine(ShowGameOver(isWin));

            if (AndroidGoogleAnalytics.instance != null)
            {
                AndroidGoogleAnalytics.instance.SendEvent("Gameplay", "Game Over", "Ok");
            }
        }
        else
        {
            currentGameState = GameState.GameOver;
            
            StartCoroutine(ShowGameOver(isWin));
            if (isWin && AndroidGoogleAnalytics.instance != null)
            {
                AndroidGoogleAnalytics.instance.SendEvent("Gameplay", "Win", "Ok");
            }

        }
    }

    IEnumerator ShowGameOver(bool isWin)
    {
        // Fades the in-game panel at 3 alpha per second, snapping to 0 below 0.05 so the loop
        // ends; yield return false waits one frame.
        while (ingamePanel.alpha > 0)
        {
            ingamePanel.alpha -= 3 * Time.deltaTime;
            if (ingamePanel.alpha <= 0.05f)
            {
                ingamePanel.alpha = 0;
            }
            yield return false;
        }

        // Wait a second before showing GAME OVER or Win panel.
        yield return new WaitForSeconds(1);

        if (GetComponent<AudioSource>() != null && PlayerPrefs.GetInt("music_enabled", 1) == 1) GetComponent<AudioSource>().Stop();

        if (isWin)
        {
            winPanel.GetComponent<Animation>().Play("show_panel");
            winPanel.blocksRaycasts = true;

            PlayerPrefs.SetInt(Application.loadedLevelName, 1);

            if (WinSound != null)
                audio.PlayOneShot(WinSound);
        }
        else
        {
            losePanel.GetComponent<Animation>().Play("show_panel");
            losePanel.blocksRaycasts = true;

            if (LoseSound != null)
                audio.PlayOneShot(LoseSound);
        }

        yield return new WaitForSeconds(winPanel.GetComponent<Animation>()["show_panel"].length);

        // Normal levels show an ad only when one is ready; survival shows its stats instead.
        if (_survivalSettingsControler == null)
        {
            if (_ads != null)
            {
                if (_ads.AnyCampingIsReady())
                {
                    _ads.ShowAds(false, false);
                }
            }                 
        }
        else
        {
            SurvivalStartGroup.gameObject.SetActive(true);

            SurvivalStatsText.text = ScriptLocalization.Get("YourSurvivalStats") + "<color=white> " + enemiesLeft.ToString(CultureInfo.InvariantCulture) + "</color>";
            
            int survivalRecord = 0;
            ObscuredString recordString = _survivalSettingsControler.SurvivalRecorsString;
            
            if (ObscuredPrefs.HasKey(recordString))
			{
				survivalRecord = ObscuredPrefs.GetInt(recordString);
			}

			// Example: a stored record of 12 and 15 kills shows and saves 15; with 10 kills, 12 is
			// kept and shown.
			int best = survivalRecord < enemiesLeft ? enemiesLeft : survivalRecord;

			if (survivalRecord < enemiesLeft)
			{
                ObscuredPrefs.SetInt(recordString, enemiesLeft);

			}
			
            SurvivalStatsRecord.text = ScriptLocalization.Get("YourSurvivalStatsRecord") + "<color=white> " + best.ToString(CultureInfo.InvariantCulture) + "</color>";

            if (WinSound != null)
                audio.PlayOneShot(WinSound);
        }

        // Freezes the game after the result shows; the fade and waits above need a nonzero time
        // scale.
        Time.timeScale = 0;
    }
    
    public void SetGameState(GameState newGameState)
    {
        currentGameState = newGameState;
    }

    public GameState getGameState()
    {
        return currentGameState;
    }

    public bool isPlaying()
    {
        return (currentGameState == GameState.Playing);
    }

    public bool isEnded()
    {
        return (currentGameState == GameState.GameOver);
    }

    /// <summary>
    /// Called for each kill. In a normal level with three enemies the counter goes 3, 2, 1, 0, and
    /// the last kill calls SetGameOver with a win. Survival and multiplayer count upward and pass
    /// the enemy on to wave handling.
    /// </summary>
    public void DecreaseEnemiesCount(EnemyAI enemy)
    {
        if (_survivalSettingsControler != null || _multiplayer != null)
        {
            enemiesLeft += 1;
            enemyCounterText.text = enemiesLeft.ToString();

            InterateGame(enemy);
        }
        else
        {
            enemiesLeft -= 1;
            enemyCounterText.text = enemiesLeft.ToString();

            if (enemiesLeft == 0)
            {
                SetGameOver(true, 1.5f);
            }          
        }

  
    }

    /// <summary>
    /// Unlike DecreaseEnemiesCount, this never ends the game or a wave.
    /// </summary>
    public void AddFrags(int frags)
    {
        enemiesLeft += frags;
        enemyCounterText.text = enemiesLeft.ToString();
    }


    public enum GameState
    {
        Playing = 0,
        Paused,
        GameOver,
        None
    }




}
