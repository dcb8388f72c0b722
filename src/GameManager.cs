/*
 * Holds shared run state (money, girth totals, bonus flag) and the sound and vibration permission
 * flags. On Awake it registers itself as Instance, caps the frame rate at 60 and finds the UI and
 * game controllers. AddGirth and EndGame only add to running totals.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static GameManager Instance;

	public int money;

	public GameState State;

	public int girthCount;

	public int globalGirth;

	private UIController ui;

	private GameController gc;

	private LantaLor_HapticManager hapticManager;

	private LantaLor_AudioManager audioManager;

	public bool isBonus;

	public bool canSFX;

	public bool canVibrate;

	private void Awake()
	{
		Instance = this;
		Application.targetFrameRate = 60;
		ui = FindObjectOfType<UIController>();
		gc = FindObjectOfType<GameController>();
	}

	private void Update()
	{
	}

	public void AddGirth(int n)
	{
		girthCount += n;
	}

	public void EndGame(int girth)
	{
		globalGirth += girth;
	}

	public void ToggleVibrations()
	{
		// A missing Haptic key counts as enabled; only a stored 0 turns vibration off.
		if (!PlayerPrefs.HasKey("Haptic") || PlayerPrefs.GetInt("Haptic", 1) != 0)
		{
			canVibrate = true;
			return;
		}
		canVibrate = false;
	}

	public void ToggleSFX()
	{
		// Same rule as vibrations: SFX is disabled only when the SFX key exists and holds 0.
		if (!PlayerPrefs.HasKey("SFX") || PlayerPrefs.GetInt("SFX", 1) != 0)
		{
			canSFX = true;
			return;
		}
		canSFX = false;
	}
}
