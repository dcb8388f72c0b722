/*
 * Game-state singleton for the level loop. On Awake it registers itself, has GameManager read the
 * sound and vibration settings, and finds the haptic manager. On Start it loads the saved level,
 * money and high score from PlayerPrefs. While HasStarted is set, Update adds frame time to a
 * shared FloatVariable. Restarting or completing a level saves state and reloads the active scene,
 * so every level reuses one scene and only currentLevel tells the levels apart.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
	private static GameController instance;

	private GameManager manager;

	private LantaLor_HapticManager haptic;

	public ReplayStates replayState;

	public int currentLevel;

	public int progressedLevels;

	public int currentMoney;

	public int highScore;

	public Vector3 gravity;

	public bool HasStarted;

	public UIController ui;

	public FloatVariable timeElapsed;

	public UnityEvent OnLevelLoad;

	public float incomeRate;

	public EnvironmentController environmentController;

	public GameObject player;

	public PlayerController playerController;

	public GameObject world;

	public static GameController Instance
	{
		get
		{
			return instance;
		}
		private set
		{
			instance = value;
		}
	}

	private void Awake()
	{
		// Each GameController that awakens overwrites the static Instance, so the most recently
		// awakened one wins.
		Instance = this;
		if (manager == null)
		{	
			manager = FindObjectOfType<GameManager>();
		}

		if (gameObject.activeInHierarchy)
		{
			// Copies the SFX and Haptic preferences into GameManager's canSFX and canVibrate
			// flags; a GameManager must already be in the scene here.
			manager.ToggleSFX();
			manager.ToggleVibrations();
		}

		Debug.Log("HapticController Search");
		this.haptic = FindObjectOfType<LantaLor_HapticManager>();
	}

	private void OnSupersonicWisdomReady()
	{
		Application.targetFrameRate = 60;
		// Each key falls back to 0 when nothing has been saved under it.
		currentLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
		currentMoney = PlayerPrefs.GetInt("CurrentMoney", 0);
		highScore = PlayerPrefs.GetInt("HighScore", 0);
	}

	private void Start()
	{
		ui = FindObjectOfType<UIController>();
		LoadPlayerData();
	}

	private void Update()
	{
		// timeElapsed only advances between start and LevelComplete, which clears HasStarted.
		if (HasStarted)
		{
			timeElapsed.value += Time.deltaTime;
		}
	}

	private void LoadPlayerData()
	{
		// First defaults to 1, so on the first launch all prefs are wiped and First is set to 0,
		// leaving the fields at their defaults; later launches read the saved values.
		if (PlayerPrefs.GetInt("First", 1) == 1)
		{
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetInt("First", 0);
		}
		else
		{
			currentLevel = PlayerPrefs.GetInt("CurrentLevel", 0);
			currentMoney = PlayerPrefs.GetInt("CurrentMoney", 0);
			highScore = PlayerPrefs.GetInt("HighScore", 0);
		}
	}

	private void LoadLevelData()
	{
	}

	public void RestartLevel()
	{
		// The current money total is the high-score candidate; it is checked before saving and
		// before the scene reloads.
		UpdateHighScore(currentMoney);
		SaveGameData();
		CallRestart();
	}

	private void CallRestart()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void LevelComplete(bool starsPanel = true, int stars = 0)
	{
		// progressedLevels only ever grows: at level 3 with 5 progressed it stays 5, while at
		// level 6 it becomes 6.
		if (currentLevel > progressedLevels)
		{
			progressedLevels = currentLevel;
		}
		HasStarted = false;
		SaveGameData();
		if (ui != null)
		{
			ui.HideWinPanel();
			ui.ShowConfettiFX();
			ui.ActivateLevelComplete(starsPanel, stars);
		}
		else
		{
			ui = FindObjectOfType<UIController>();
			ui.HideWinPanel();
			ui.ShowConfettiFX();
			ui.ActivateLevelComplete(starsPanel, stars);
		}
		// The next-level reload is requested right after the completion UI is shown.
		OnNextButton();
	}

	public void OnNextButton()
	{
		LoadNextLevel();
	}

	private void LoadNextLevel()
	{
		// Levels cycle from 0 to 15: level 15 wraps to 0 and any other level increments, and the
		// new value is saved before the reload.
		if (currentLevel == 15)
		{
			currentLevel = 0;
		}
		else
		{
			currentLevel++;
		}
		SaveGameData();
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void IncrementMoney(int income)
	{
		currentMoney += income;
	}

	public void UpdateHighScore(int score)
	{
		if (score > highScore)
		{
			highScore = score;
		}
	}

	public void SaveGameData()
	{
		PlayerPrefs.SetInt("CurrentLevel", currentLevel);
		PlayerPrefs.SetInt("CurrentMoney", currentMoney);
		PlayerPrefs.SetInt("HighScore", highScore);
		// incomeRate is stored as a float under its own key, next to the three integer values.
		PlayerPrefs.SetFloat("currentIncomeRate", incomeRate);
	}

	public enum ReplayStates
	{
		Loop,
		Random
	}
}
