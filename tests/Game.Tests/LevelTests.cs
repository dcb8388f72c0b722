/*
 * Exercises the level's game controller and UI controller through a scene built by name and
 * stepped once. The static properties reread the singletons on each access, so after a level
 * reload they point at the new instances while a saved local keeps the old one. Tests cover level
 * progress and PlayerPrefs persistence, sound and vibration settings, panel switching, money
 * formatting and counting, progress and stars, expression popups and cash popups.
 */
using System.Linq;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class LevelTests : System.IDisposable
{
	public void Dispose() => Assert.Empty(Host.Exceptions);

	static GameController gc => GameController.Instance;
	static UIController ui => UIController.Instance;
	static GameManager gm => GameManager.Instance;
	static LantaLor_AudioManager au => LantaLor_AudioManager.Instance;
	/// <summary>
	/// Read through the game controller on every access, so it follows environment changes.
	/// </summary>
	static LevelEnvironment env => gc.environmentController.currentEnvironmentController;

	/// <summary>
	/// True when the given child of g is active; the buttons show their state through which child
	/// is on.
	/// </summary>
	static bool On(GameObject g, int child) => g.transform.GetChild(child).gameObject.activeSelf;

	static string Text(Component c) => c.GetComponentInChildren<TMP_Text>().text;

	static void Build()
	{
		Host.Scene("Level", LevelScene.Build);
		Host.Step();
	}

	[Fact]
	public void LevelsMoneyTimer()
	{
		Host.Reset();
		Build();
		var g1 = gc;
		ui.ActivateStartScreen();
		Host.Step(30);
		ui.DeactivateStartPanel();
		Host.Step(60);
		// Only the 60 steps after the start panel closes count, adding up to 1.0 s; the 30 steps
		// on the start screen are excluded.
		Assert.Equal(1f, g1.timeElapsed.value, 2);
		g1.IncrementMoney(30);
		g1.IncrementMoney(15);
		g1.UpdateHighScore(45);
		// A lower score of 10 leaves the high score at 45.
		g1.UpdateHighScore(10);
		g1.currentLevel = 15;
		g1.LevelComplete();
		// Completing level 15 records 15 progressed levels, wraps the current level to 0, saves
		// it, stops play and reloads, so gc no longer equals g1.
		Assert.True(g1.currentMoney == 45 && g1.highScore == 45 && g1.progressedLevels == 15 && !g1.HasStarted && PlayerPrefs.GetInt("CurrentLevel", -1) == 0
			&& g1.currentLevel == 0 && g1 != gc);
		g1.OnNextButton();
		var g2 = gc;
		g2.currentMoney = 70;
		g2.RestartLevel();
		// Pressing next on the old controller moves it to level 1; restarting the new one stores
		// its money of 70 as the high score and reloads again.
		Assert.True(g1.currentLevel == 1 && PlayerPrefs.GetInt("HighScore") == 70 && g2 != gc);
	}

	[Fact]
	public void SavedProgressAndSettings()
	{
		Host.Reset();
		PlayerPrefs.SetInt("CurrentLevel", 9);
		Build();
		// A stored level of 9 is not taken up: the key is deleted and play starts at level 0.
		Assert.True(!PlayerPrefs.HasKey("CurrentLevel") && gc.currentLevel == 0);
		(gc.currentLevel, gc.currentMoney, gc.highScore, gc.incomeRate) = (6, 120, 300, 2.5f);
		gc.SaveGameData();
		PlayerPrefs.SetInt("SFX", 0);
		PlayerPrefs.SetInt("Haptic", 0);
		PlayerPrefs.SetInt("LantaLor_SFXCheck", 1);
		Host.Load("Level");
		Host.Step();
		// After a reload, the saved level, money, high score and income rate come back.
		Assert.True(gc.currentLevel == 6 && gc.currentMoney == 120 && gc.highScore == 300 && PlayerPrefs.GetFloat("currentIncomeRate") == 2.5f);
		au.PlaySFX(au.cash);
		ui.OnSFXButton();
		ui.OnVibrateButton();
		// With these prefs the effect plays nothing, both flags end up off, and the two buttons
		// show opposite child states.
		Assert.True(!gm.canSFX && !gm.canVibrate && au.effects.Played.Count == 0 && !On(ui.sfxBtn, 0) && On(ui.sfxBtn, 1) && On(ui.vibrationBtn, 0) && !On(ui.vibrationBtn, 1));
	}

	[Fact]
	public void Screens()
	{
		Host.Reset();
		Build();
		ui.ActivateStartScreen();
		Assert.True(GameObject.FindWithTag("Toilet Paper").transform.position == Vector3.up && ui.tutorialPanel.activeSelf);
		Assert.Equal(6 * Vector3.forward, Object.FindObjectOfType<PathCreator>().path.GetPoint(1));
		Host.MouseDown(Vector3.zero);
		Host.Step();
		ui.DeactivateStartPanel();
		Assert.True(!ui.tutorialPanel.activeSelf && gc.HasStarted && !ui.startPanel.activeSelf && ui.hudPanel.activeSelf);
		Host.StepSeconds(2.1f);
		Assert.Equal(new[] { "FadeIn", "FadeOut" }, ui.guideBtn.GetComponentInChildren<Animator>(true).Triggers);
		ui.ActivateSettingsPanel();
		// Opening settings hides the guide button and the world and stops play; closing restores
		// both.
		Assert.True(!ui.guideBtn.activeSelf && ui.settingsPanel.activeSelf && !gc.world.activeSelf && !gc.HasStarted);
		ui.DeactivateSettingsPanel();
		Assert.True(!ui.settingsPanel.activeSelf && gc.world.activeSelf && gc.HasStarted);
		gm.money = 1500;
		ui.ActivateFadeScreen();
		ui.ActivateTotalMoneyPanel();
		ui.ActivateGameOverPanel();
		CrossSceneInformation.IsEEACountry = true;
		ui.CheckGDPR();
		// The EEA flag is static and outlives the test, so it is set back to false after the
		// check.
		CrossSceneInformation.IsEEACountry = false;
		Assert.True(ui.fadePanel.activeSelf && ui.gameOverPanel.activeSelf && ui.gdprBtn.activeSelf && ui.totalMoneyTxt.text == "1,500");
		Build();
		gc.playerController.procedural = true;
		ui.ActivateSettingsPanel();
		ui.ActivateStartScreen();
		// In procedural mode, play starts by itself 2.1 s after the start screen with no tap, and
		// the guide button stays hidden.
		Host.StepSeconds(2.1f);
		Assert.True(gc.HasStarted && !ui.startPanel.activeSelf && ui.hudPanel.activeSelf && !ui.guideBtn.activeSelf);
	}

	[Fact]
	public void MoneyAndStats()
	{
		Host.Reset();
		Build();
		gm.money = 998;
		ui.IncrementMoney(4);
		gm.money = 5000;
		Host.Step(2);
		// The display counts toward its target over frames: two steps after adding 4 to 998 it
		// reads 1,001, and a third step shows the manager's 5,000.
		Assert.Equal("1,001", ui.totalMoneyTxt.text);
		Host.Step();
		Assert.Equal("5,000", ui.totalMoneyTxt.text);
		// Thousands are grouped with commas and the sign is kept; values under 1000 stay
		// ungrouped.
		Assert.Equal("-1,234 -123,456 -12 999", string.Join(" ", new[] { -1234, -123456, -12, 999 }.Select(ui.FormatAmount)));
		gc.currentLevel = 2;
		(env.sectorNumber, env.sectorNumberInLevel, env.numberOfSectorsInLevel) = (6, 2, 4);
		ui.UpdateLevelStats();
		// Level index 2 shows as 3, and with 2 of the level's 4 sectors done the bar sits at half.
		Assert.True(ui.progressBarFill.fillAmount == 0.5f && ui.levelText.text == "3" && ui.levelCompleteText.text == "LEVEL 3 COMPLETE");
		env.sectorNumber = 2;
		ui.UpdateLevelStats();
		// Dropping the sector number to 2 changes the fill to two thirds, so the fill also depends
		// on the overall sector number.
		Assert.Equal(2f / 3f, ui.progressBarFill.fillAmount, 5);
	}

	[Fact]
	public void StarsLoaderAndRotator()
	{
		Host.Reset();
		Build();
		int Stars(int sector, int perfect)
		{
			(env.sectorNumber, env.perfectSectors, env.numberOfSectorsInLevel) = (sector, perfect, 3);
			ui.ActivateLevelComplete(true, 1);
			Host.StepSeconds(1.2f);
			var on = ui.levelCompleteStarsPanel.GetComponentsInChildren<Transform>().Where(t => t.name == "off").ToList();
			// The matching markers are deactivated so that the next call, which finds only active
			// children, counts just the markers newly turned on.
			on.ForEach(t => t.gameObject.SetActive(false));
			return on.Count;
		}
		// The sector and perfect pairs (2,3), (5,3), (3,1) and (6,3) give 1, 3, 2 and 2 markers.
		Assert.Equal(new[] { 1, 3, 2, 2 }, new[] { Stars(2, 3), Stars(5, 3), Stars(3, 1), Stars(6, 3) });
		var r = new GameObject("R").AddComponent<ObjectRotatorScript>();
		r.turnRate = 2f;
		Host.Step(10);
		// A turn rate of 2 over 10 steps gives 20 degrees about z.
		Assert.Equal(20f, r.transform.localEulerAngles.z, 3);
		r.gameObject.AddComponent<LevelLoader>().LoadLevel();
		Assert.True(r == null);
	}

	[Fact]
	public void Expressions()
	{
		Host.Reset();
		Build();
		var t = ui.expressionTxtPositive.GetComponent<TMP_Text>();
		var c = ui.confettiBurst.gameObject;
		string seen = "";
		for (int i = 0; i < 11; i++)
		{
			// toiletStars is 1 on the first call, -1 on the second and 0 afterwards.
			env.toilet.toiletStars = i < 2 ? 1 - 2 * i : 0;
			ui.SpawnExpressionPositive();
			seen += t.text[0] + (c.activeSelf ? "!" : "");
			c.SetActive(false);
		}
		// The first letters read N, O and then P, with confetti on the 5th and 9th calls; the text
		// ends up white and placed at (0,6,6).
		Assert.True(seen == "NOPPP!PPPP!PP" && t.faceColor.Equals((Color32)Color.white) && t.transform.position == new Vector3(0, 6, 6));
		Assert.Equal(new[] { au.positiveNoise, au.negativeNoise, au.positiveNoise, au.confetti }, au.effects.Played.Take(4).Select(p => p.clip));
		ui.expressionStaticTxt.AddComponent<TextMeshPro>();
		ui.SpawnStaticExpressionPositive(false);
		ui.SpawnStaticExpressionPositive(true);
		// After the false call and then the true call, the static text shows Nice! with its holder
		// at (0,10,6).
		Assert.True(ui.expressionStaticTxt.activeSelf && Text(ui.expressionStaticTxt.transform) == "Nice!" && ui.expressionStaticHolder.position == new Vector3(0, 10, 6));
	}

	[Fact]
	public void CashPopups()
	{
		Host.Reset();
		Build();
		Vector3 a = new Vector3(-2, 0, 10), b = new Vector3(2, 3, 10);
		ui.StartCoroutine(ui.SpawnPositiveCash(1200, a, b));
		ui.StartCoroutine(ui.SpawnNegativeCash(40, b, a));
		// Each coroutine runs to its first yield inside StartCoroutine, so the two popups already
		// exist as the last two children.
		Transform plus = ui.transform.GetChild(ui.transform.childCount - 2), minus = ui.transform.GetChild(ui.transform.childCount - 1);
		Assert.True(Text(plus) == "+ $1,200" && Text(minus) == "- $40");
		Host.StepSeconds(0.65f);
		// After 0.65 s the plus popup is within 50 pixels of b's screen point, and both sounds
		// have played.
		Assert.True(Vector3.Distance(plus.position, Camera.main.WorldToScreenPoint(b)) < 50f && plus.GetComponentInChildren<AnimatorHook>().enabled && au.effects.Played.Count == 2);
		Host.StepSeconds(3.1f);
		// Both popups are destroyed within the next 3.1 s.
		Assert.True(plus == null && minus == null);
	}
}
