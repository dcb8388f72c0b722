/*
 * Builds a level scene from components filled by reflection and walks the UI and game controllers
 * through their stages, printing a line per stage: start, tap, settings, feedback popups, cash
 * effects, level completion, restart, settings toggles and end panels. Build creates the managers,
 * then Fill assigns every empty public UnityEngine.Object field on the audio manager, UI
 * controller, game controller and its environment controllers. Later code can therefore read
 * fields never set by hand. PlayerPrefs are seeded before the scene loads and changed between
 * stages. gc and ui read Instance on each use, and Run keeps the controller from before level
 * completion in old to compare with the one read after.
 */
using System;
using System.Linq;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityStandIn;
using Object = UnityEngine.Object;

public static class LevelScene
{
	/// <summary>
	/// Expression-bodied, so each use reads the current Instance rather than a cached one.
	/// </summary>
	static GameController gc => GameController.Instance;
	static UIController ui => UIController.Instance;

	public static void Run()
	{
		Host.Reset();
		// CurrentLevel is stored as 7 before the scene loads; Run then prints whether the key has
		// been removed.
		PlayerPrefs.SetInt("CurrentLevel", 7);
		Host.Scene("Level", Build);
		Host.Step();
		ui.ActivateStartScreen();
		Console.WriteLine($"first start wiped: {!PlayerPrefs.HasKey("CurrentLevel")}; paper at {GameObject.FindWithTag("Toilet Paper").transform.position}, path end {Object.FindObjectOfType<PathCreator>().path.GetPoint(1)}");
		Host.MouseDown(Vector3.zero);
		Host.Step();
		ui.DeactivateStartPanel();
		Host.StepSeconds(3f);
		Console.Write($"tap: tutorial {ui.tutorialPanel.activeSelf}, guide {string.Join("/", ui.guideBtn.GetComponentInChildren<Animator>(true).Triggers)}, timer {gc.timeElapsed.value:0.00}s");
		ui.ActivateSettingsPanel();
		Console.WriteLine($"; settings: world {gc.world.activeSelf}");
		ui.DeactivateSettingsPanel();
		var env = gc.environmentController.currentEnvironmentController;
		// Five passes with toiletStars 1, -1 and 0 three times, printing the text and whether
		// confetti is active after each.
		foreach (int stars in new[] { 1, -1, 0, 0, 0 })
		{
			env.toilet.toiletStars = stars;
			ui.SpawnExpressionPositive();
			Console.Write($"{stars}: {ui.expressionTxtPositive.GetComponent<TMP_Text>().text}{(ui.confettiBurst.gameObject.activeSelf ? "+confetti" : "")}, ");
		}
		// Run reads the last child of the UI transform straight after starting each coroutine and
		// treats it as that cash popup.
		ui.StartCoroutine(ui.SpawnPositiveCash(1250, Vector3.forward, new Vector3(2, 3, 9)));
		var cash = ui.transform.GetChild(ui.transform.childCount - 1);
		ui.StartCoroutine(ui.SpawnNegativeCash(40, Vector3.forward, Vector3.up));
		var neg = ui.transform.GetChild(ui.transform.childCount - 1);
		// Money 995, a UI increment of 10 and the money raised by 10, then 0.7 s before the money
		// text is printed.
		GameManager.Instance.money = 995;
		ui.IncrementMoney(10);
		GameManager.Instance.money += 10;
		Host.StepSeconds(0.7f);
		Console.WriteLine($"sounds {LantaLor_AudioManager.Instance.effects.Played.Count}\nmoney {ui.totalMoneyTxt.text}, FormatAmount(-1234567) {ui.FormatAmount(-1234567)}; cash {Cash(cash)}, {Cash(neg)}");
		(env.sectorNumber, env.sectorNumberInLevel, env.numberOfSectorsInLevel, env.perfectSectors) = (4, 2, 4, 4);
		// Sector values are set just before UpdateLevelStats and the level-complete panel; the
		// star count printed is the number of objects named off in that panel.
		ui.UpdateLevelStats();
		ui.ActivateLevelComplete(true, 0);
		Host.StepSeconds(1.5f);
		Console.WriteLine($"bar={ui.progressBarFill.fillAmount} '{ui.levelCompleteText.text}' stars={ui.levelCompleteStarsPanel.GetComponentsInChildren<Transform>().Count(t => t.name == "off")}");
		gc.IncrementMoney(300);
		// Holds the controller from before LevelComplete so its currentLevel can be printed beside
		// the one gc now resolves to.
		var old = gc;
		old.LevelComplete();
		Host.Step();
		Console.WriteLine($"LevelComplete: saved {PlayerPrefs.GetInt("CurrentLevel")}/${PlayerPrefs.GetInt("CurrentMoney")}, next {old.currentLevel}; reload reads {gc.currentLevel}/${gc.currentMoney}");
		gc.currentMoney = 500;
		gc.RestartLevel();
		// The rotator with turnRate 2 runs 50 steps before its z angle is read.
		var rot = Add<ObjectRotatorScript>("R");
		rot.turnRate = 2f;
		Host.Step(50);
		// SFX 0 and SFXCheck 1 are stored before the reload and printed after the button handlers
		// run.
		PlayerPrefs.SetInt("SFX", 0);
		PlayerPrefs.SetInt("LantaLor_SFXCheck", 1);
		float turned = rot.transform.localEulerAngles.z;
		// LoadLevel on the rotator's object; Run prints whether the rotator no longer exists
		// afterwards.
		rot.gameObject.AddComponent<LevelLoader>().LoadLevel();
		Console.WriteLine($"restart: high score {PlayerPrefs.GetInt("HighScore")}; rotator {turned:0}deg in 50 steps, LoadLevel clears: {rot == null}");
		Host.Step();
		ui.OnSFXButton();
		ui.OnVibrateButton();
		Console.WriteLine($"stored SFX 0, SFXCheck 1: canSFX {GameManager.Instance.canSFX}, canVibrate {GameManager.Instance.canVibrate}; icon child on: sfx {Icon(ui.sfxBtn)}, vibrate {Icon(ui.vibrationBtn)}");
		GameManager.Instance.money = 2500;
		// Money 2500 and the EEA flag are set before the panels and the GDPR check.
		CrossSceneInformation.IsEEACountry = true;
		ui.ActivateFadeScreen();
		ui.ActivateTotalMoneyPanel();
		ui.ActivateGameOverPanel();
		ui.CheckGDPR();
		// procedural is set before ActivateStartScreen, and the guide button is sampled 2.1 s
		// later.
		gc.playerController.procedural = true;
		ui.ActivateStartScreen();
		Host.StepSeconds(2.1f);
		Console.WriteLine($"fade {ui.fadePanel.activeSelf}, total money {ui.totalMoneyPanel.activeSelf} '{ui.totalMoneyTxt.text}', game over {ui.gameOverPanel.activeSelf}, GDPR (EEA) {ui.gdprBtn.activeSelf}; procedural: start panel {ui.startPanel.activeSelf}, hud {ui.hudPanel.activeSelf}, started {gc.HasStarted}, guide shown 2.1 s later {ui.guideBtn.activeSelf}");
	}

	static GameObject Go(string n, Transform p = null, bool on = true)
	{
		var g = new GameObject(n);
		// worldPositionStays false keeps the new object's local position at zero under p.
		g.transform.SetParent(p, false);
		g.SetActive(on);
		return g;
	}

	static string Cash(Transform c) => $"'{c.GetComponentInChildren<TMP_Text>().text}' hook={c.GetComponentInChildren<AnimatorHook>().enabled}";

	/// <summary>
	/// Gives 0 when the first child is active and 1 otherwise.
	/// </summary>
	static int Icon(GameObject b) => b.transform.GetChild(0).gameObject.activeSelf ? 0 : 1;

	static T Add<T>(string n, Transform p = null) where T : Component => Go(n, p).AddComponent<T>();

	// Sets each empty Object field as the Inspector would.
	static void Fill(Component m, bool on = true)
	{
		// Walks public fields whose type derives from UnityEngine.Object and that are still null,
		// so fields set earlier are kept.
		foreach (var f in m.GetType().GetFields().Where(f => f.FieldType.IsSubclassOf(typeof(Object)) && f.GetValue(m) == null))
		{
			var t = f.FieldType;
			var o = Go(f.Name, m.transform, on);
			// GameObject fields get three K children, each holding an active on and an inactive
			// off child; the level-complete star count looks for the off objects.
			for (int i = 0; i < 3 && t == typeof(GameObject); i++)
			{
				var k = Go("K", o.transform).transform;
				Go("on", k);
				Go("off", k, false);
			}
			// A GameObject field gets the object, a Transform field its transform and a Component
			// field an added component. Any other Object type is created through Activator with
			// its parameterless constructor.
			f.SetValue(m, t == typeof(GameObject) ? o : t == typeof(Transform) ? o.transform : t.IsSubclassOf(typeof(Component)) ? o.AddComponent(t) : Activator.CreateInstance(t));
		}
	}

	public static void Build()
	{
		Add<GameManager>("GameManager");
		Fill(Add<LantaLor_AudioManager>("Audio"));
		var u = Add<UIController>("Canvas");
		// UI fields are created inactive, so Build activates the start panel, guide button and
		// expression text itself.
		Fill(u, false);
		var g = Add<GameController>("GameController");
		g.ui = u;
		// Set before Fill, which skips fields that are not null.
		g.timeElapsed = ScriptableObject.CreateInstance<FloatVariable>();
		Fill(g);
		// Filling the game controller first creates environmentController, so it can be filled
		// next, and likewise its currentEnvironmentController.
		Fill(g.environmentController);
		Fill(g.environmentController.currentEnvironmentController);
		g.player.transform.position = 6 * Vector3.forward;
		Add<Camera>("Main Camera").tag = "MainCamera";
		var path = Add<PathCreator>("Path");
		path.bezierPath = new BezierPath(new[] { Vector3.up, Vector3.one });
		var paper = Add<Transform2Path>("ToiletPaper");
		paper.tag = "Toilet Paper";
		paper.Paths = new() { Go("S", path.transform).transform };
		u.startPanel.SetActive(true);
		u.guideBtn.SetActive(true);
		u.expressionTxtPositive.SetActive(true);
		Add<Animator>("A", u.guideBtn.transform);
		u.expressionTxtPositive.AddComponent<TextMeshPro>();
		// cashExpression gets a TMP text child with a disabled AnimatorHook; Cash prints both.
		Add<TextMeshProUGUI>("T", u.cashExpression.transform).gameObject.AddComponent<AnimatorHook>().enabled = false;
		(u.expressionTextsPositive, u.expressionTextsNegative, u.expressionPerfectTexts) = (new[] { "Nice!" }, new[] { "Oops" }, new[] { "Perfect!" });
		(u.expressionColors, u.expressionPerfectColors) = (new[] { Color.green }, new[] { Color.white });
	}
}
