/*
 * Drives the game's UI panels and on-screen feedback. Awake registers the component as a static
 * singleton, and Start caches the GameManager, GameController and audio manager singletons. Other
 * code then calls the public methods to switch panels, update level progress, count up the money
 * display, float cash labels and pop praise texts. The coroutine methods, returned as IEnumerator,
 * must be run with StartCoroutine, which IncrementMoney, DeactivateStartPanel and
 * ActivateLevelComplete do themselves. State shared across calls is perfectCounter, which paces
 * confetti bursts, and gc.HasStarted, which the start and settings methods toggle.
 */
using System;
using System.Collections;
using Facebook.Unity;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	/// <summary>
	/// Returns the instance whose Awake ran last; the setter lets other code replace it.
	/// </summary>
	public static UIController Instance
	{
		get
		{
			return UIController.instance;
		}
		set
		{
			UIController.instance = value;
		}
	}

	/// <summary>
	/// Assigning in Awake makes Instance usable by other scripts from their own Start onward.
	/// </summary>
	private void Awake()
	{
		UIController.instance = this;
	}

	/// <summary>
	/// Most methods below dereference manager, gc or audioManager, so calling them before this
	/// Start has run fails with a null reference.
	/// </summary>
	private void Start()
	{
		this.manager = GameManager.Instance;
		this.gc = GameController.Instance;
		this.audioManager = LantaLor_AudioManager.Instance;
		// The static text must start inactive, because SpawnStaticExpressionPositive only shows it
		// while it is inactive. The cash object is only a template that is cloned and activated
		// per label.
		this.expressionStaticTxt.SetActive(false);
		this.cashExpression.SetActive(false);
	}

	private void Update()
	{
		// touchCount stays above zero for every frame a finger is held, so a held touch closes the
		// tutorial as well as a new click.
		if (this.tutorialPanel.activeInHierarchy && (Input.GetKeyDown(KeyCode.Mouse0) || Input.touchCount > 0))
		{
			this.tutorialPanel.SetActive(false);
		}
	}

	/// <summary>
	/// Up to sector 3 the bar divides by a fixed 3, so sector-in-level 2 fills 0.667. Later it uses
	/// the level's sector count, so 3 of 5 fills 0.6.
	/// </summary>
	public void UpdateLevelStats()
	{
		int sectorNumberInLevel = this.gc.environmentController.currentEnvironmentController.GetSectorNumberInLevel();
		int numberOfSectorsInLevel = this.gc.environmentController.currentEnvironmentController.numberOfSectorsInLevel;
		int sectorNumber = this.gc.environmentController.currentEnvironmentController.GetSectorNumber();
		if (sectorNumber <= 3)
		{
			this.progressBarFill.fillAmount = (float)sectorNumberInLevel / 3f;
		}
		else
		{
			this.progressBarFill.fillAmount = (float)sectorNumberInLevel / (float)numberOfSectorsInLevel;
		}
		this.levelText.text = this.gc.environmentController.GetLevel().ToString();
		this.levelCompleteText.text = "LEVEL " + this.gc.environmentController.GetLevel().ToString() + " COMPLETE";
	}

	/// <summary>
	/// GetComponentInChildren also searches the button itself, so the FadeIn trigger goes to the
	/// first Animator found there or below.
	/// </summary>
	public void ActivateGuideButton()
	{
		this.hasGuideAppeared = true;
		this.guideBtn.SetActive(true);
		this.guideBtn.GetComponentInChildren<Animator>().SetTrigger("FadeIn");
	}

	/// <summary>
	/// The extra 2 seconds let the FadeOut animation play before the button is switched off.
	/// </summary>
	public IEnumerator DeactivateGuideButton(float delay)
	{
		yield return new WaitForSeconds(delay);
		this.guideBtn.GetComponentInChildren<Animator>().SetTrigger("FadeOut");
		yield return new WaitForSeconds(2f);
		this.guideBtn.SetActive(false);
	}

	/// <summary>
	/// The start value is manager.money as read at this call, so the display climbs from that
	/// balance.
	/// </summary>
	public void IncrementMoney(int income, float delay = 0f)
	{
		base.StartCoroutine(this.UpdateTotalMoney(income, this.manager.money, delay));
	}

	/// <summary>
	/// The delay is summed from Time.deltaTime frame by frame, so it follows the time scale. The
	/// count then rises by one per frame, so an income of 300 takes 300 frames. On the last step
	/// the text snaps to the current manager.money, even if that differs from startMoney plus
	/// income. An income of zero or less skips the loop and leaves the text unchanged.
	/// </summary>
	public IEnumerator UpdateTotalMoney(int income, int startMoney, float delay = 0f)
	{
		float elapsed = 0f;
		while (elapsed < delay)
		{
			elapsed += Time.deltaTime;
			yield return null;
		}
		for (int i = 0; i < income; i++)
		{
			startMoney++;
			this.totalMoneyTxt.text = this.FormatAmount(startMoney);
			if (i == income - 1)
			{
				this.totalMoneyTxt.text = this.FormatAmount(this.manager.money);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Commas go in every three digits counting from the right, and stop before index firstDigit so
	/// a minus sign is never followed by a comma. For example, 1234567 gets a comma at 4, giving
	/// "1234,567", then at 1, giving "1,234,567". For -123456 it gets one at 4, giving "-123,456",
	/// then stops at 1.
	/// </summary>
	public string FormatAmount(int amount)
	{
		string text = amount.ToString("0");
		int firstDigit = (amount < 0) ? 1 : 0;
		for (int i = text.Length - 3; i > firstDigit; i -= 3)
		{
			text = text.Insert(i, ",");
		}
		return text;
	}

	/// <summary>
	/// The first star appears after 0.6 s and each later one after 0.25 s, by activating the second
	/// child of the panel's i-th child. More stars than the panel has children throws.
	/// </summary>
	private IEnumerator UpdateLevelCompleteScreen(int stars)
	{
		for (int i = 0; i < stars; i++)
		{
			if (i == 0)
			{
				yield return new WaitForSeconds(0.6f);
			}
			else
			{
				yield return new WaitForSeconds(0.25f);
			}
			this.levelCompleteStarsPanel.transform.GetChild(i).GetChild(1).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Listeners on onStartScreenDisabled run before the start panel is hidden and the HUD is
	/// shown.
	/// </summary>
	public void DeactivateStartPanel()
	{
		this.gc.HasStarted = true;
		base.StartCoroutine(this.DeactivateGuideButton(0f));
		this.onStartScreenDisabled.Invoke();
		this.startPanel.SetActive(false);
		this.hudPanel.SetActive(true);
	}

	public void ActivateFadeScreen()
	{
		this.fadePanel.SetActive(true);
	}

	public void ActivateTotalMoneyPanel()
	{
		this.totalMoneyPanel.SetActive(true);
		this.totalMoneyTxt.text = this.FormatAmount(this.manager.money);
	}

	/// <summary>
	/// Bonuses only apply past sector 2. Sectors 3 to 5 add one star, and a level with every sector
	/// perfect adds one more. For example, 1 star at sector 4 with all sectors perfect gives 3.
	/// With starsPanel false, nothing happens.
	/// </summary>
	public void ActivateLevelComplete(bool starsPanel = true, int stars = 0)
	{
		if (starsPanel)
		{
			int sectorNumber = this.gc.environmentController.currentEnvironmentController.GetSectorNumber();
			if (sectorNumber > 2)
			{
				if (sectorNumber <= 5)
				{
					stars++;
				}
				if (this.gc.environmentController.currentEnvironmentController.perfectSectors == this.gc.environmentController.currentEnvironmentController.numberOfSectorsInLevel)
				{
					stars++;
				}
			}
			this.levelCompleteStarsPanel.SetActive(true);
			base.StartCoroutine(this.UpdateLevelCompleteScreen(stars));
		}
	}

	public void HideWinPanel()
	{
		this.hudPanel.SetActive(false);
	}

	public void ShowConfettiFX()
	{
		this.confettiBurst.gameObject.SetActive(true);
	}

	public void ActivateGameOverPanel()
	{
		this.gameOverPanel.SetActive(true);
	}

	/// <summary>
	/// Rebuilds the toilet paper's bezier path so it runs from the path's current start point to
	/// the player's position, then reinitialises the follower. FindWithTag returns null when no
	/// object carries the tag, which makes the next access throw.
	/// </summary>
	public void ActivateStartScreen()
	{
		this.tutorialPanel.SetActive(true);
		Transform2Path toiletPaper = GameObject.FindWithTag("Toilet Paper").GetComponent<Transform2Path>();
		PathCreator pathCreator = toiletPaper.Paths[0].transform.parent.GetComponent<PathCreator>();
		pathCreator.bezierPath.SetPoint(0, pathCreator.path.GetPoint(0), false);
		pathCreator.bezierPath.SetPoint(1, this.gc.player.transform.position, false);
		pathCreator.bezierPath.AutoControlLength = float.MaxValue;
		toiletPaper.InitializePath();
		// Procedural levels skip the guide button and go straight to play. DeactivateStartPanel
		// already sets HasStarted.
		if (this.gc.playerController.procedural)
		{
			this.hudPanel.SetActive(true);
			this.cashExpression.SetActive(false);
			this.DeactivateStartPanel();
			this.gc.HasStarted = true;
			return;
		}
		this.ActivateGuideButton();
	}

	/// <summary>
	/// Hiding gc.world and clearing HasStarted pauses play while settings are open. The deactivate
	/// method sets HasStarted back to true regardless of its earlier value.
	/// </summary>
	public void ActivateSettingsPanel()
	{
		this.settingsPanel.SetActive(true);
		this.gc.world.SetActive(false);
		this.gc.HasStarted = false;
	}

	public void DeactivateSettingsPanel()
	{
		this.settingsPanel.SetActive(false);
		this.gc.world.SetActive(true);
		this.gc.HasStarted = true;
	}

	public void RestorePurchases()
	{
	}

	/// <summary>
	/// The GDPR button is shown only when CrossSceneInformation reports an EEA country.
	/// </summary>
	public void CheckGDPR()
	{
		this.gdprBtn.SetActive(CrossSceneInformation.IsEEACountry);
	}

	public void ShowGDPR()
	{
	}

	/// <summary>
	/// Unlike the static version, this only acts while the text object is already active.
	/// toiletStars of 1 or more picks a positive line, exactly -1 a negative line, and any other
	/// value, including 0, counts as perfect.
	/// </summary>
	public void SpawnExpressionPositive()
	{
		if (this.expressionTxtPositive.activeInHierarchy)
		{
			TMP_Text expressionText = this.expressionTxtPositive.GetComponent<TMP_Text>();
			int toiletStars = this.gc.environmentController.currentEnvironmentController.toilet.toiletStars;
			if (toiletStars >= 1)
			{
				int positiveIndex = UnityEngine.Random.Range(0, this.expressionTextsPositive.Length);
				expressionText.text = this.expressionTextsPositive[positiveIndex];
				expressionText.faceColor = this.expressionColors[positiveIndex];
				this.expressionTxtPositive.transform.localScale = Vector3.zero;
				this.expressionTxtPositive.transform.localEulerAngles = Vector3.zero + Vector3.forward * UnityEngine.Random.Range(-5f, 5f);
				this.expressionTxtPositive.transform.position = this.gc.player.transform.localPosition + Vector3.up * 6f;
				this.expressionTxtPositive.SetActive(true);
				this.audioManager.PlaySFX(this.audioManager.positiveNoise);
				return;
			}
			if (toiletStars == -1)
			{
				// The negative line is coloured from expressionColors by the same index, so that
				// array must be at least as long as expressionTextsNegative.
				int negativeIndex = UnityEngine.Random.Range(0, this.expressionTextsNegative.Length);
				expressionText.text = this.expressionTextsNegative[negativeIndex];
				expressionText.faceColor = this.expressionColors[negativeIndex];
				this.expressionTxtPositive.transform.localScale = Vector3.zero;
				this.expressionTxtPositive.transform.localEulerAngles = Vector3.zero + Vector3.forward * UnityEngine.Random.Range(-5f, 5f);
				this.expressionTxtPositive.transform.position = this.gc.player.transform.localPosition + Vector3.up * 6f;
				this.expressionTxtPositive.SetActive(true);
				this.audioManager.PlaySFX(this.audioManager.negativeNoise);
				return;
			}
			// perfectCounter goes 1, 2, 3, and the third perfect fires confetti and resets it to
			// -1. After that, bursts come every fourth perfect. SpawnStaticExpressionPositive
			// shares the counter, so both feed one cycle.
			this.perfectCounter++;
			if (this.perfectCounter > 2)
			{
				this.perfectCounter = -1;
				this.confettiBurst.gameObject.SetActive(true);
			}
			int perfectIndex = UnityEngine.Random.Range(0, this.expressionPerfectTexts.Length);
			expressionText.text = this.expressionPerfectTexts[perfectIndex];
			expressionText.faceColor = this.expressionPerfectColors[perfectIndex];
			this.expressionTxtPositive.transform.localScale = Vector3.zero;
			this.expressionTxtPositive.transform.localEulerAngles = Vector3.zero + Vector3.forward * UnityEngine.Random.Range(-5f, 5f);
			this.expressionTxtPositive.transform.position = this.gc.player.transform.localPosition + Vector3.up * 6f;
			this.expressionTxtPositive.SetActive(true);
			this.audioManager.PlaySFX(this.audioManager.positiveNoise);
			this.audioManager.PlaySFX(this.audioManager.confetti);
		}
	}

	/// <summary>
	/// A perfect result uses the perfect texts and colours and adds the confetti sound. Either way
	/// the holder is reset to zero scale with a random ±5° tilt, placed 10 units above the player,
	/// and the positive sound plays.
	/// </summary>
	public void SpawnStaticExpressionPositive(bool isPerfect)
	{
		// A call made while the text is showing is dropped rather than queued.
		if (!this.expressionStaticTxt.activeInHierarchy)
		{
			TMP_Text expressionText = this.expressionStaticTxt.GetComponent<TMP_Text>();
			int textIndex;
			if (isPerfect)
			{
				this.perfectCounter++;
				if (this.perfectCounter > 2)
				{
					this.perfectCounter = -1;
					this.confettiBurst.gameObject.SetActive(true);
				}
				textIndex = UnityEngine.Random.Range(0, this.expressionPerfectTexts.Length);
				expressionText.text = this.expressionPerfectTexts[textIndex];
				expressionText.faceColor = this.expressionPerfectColors[textIndex];
				this.audioManager.PlaySFX(this.audioManager.confetti);
			}
			else
			{
				textIndex = UnityEngine.Random.Range(0, this.expressionTextsPositive.Length);
				expressionText.text = this.expressionTextsPositive[textIndex];
				expressionText.faceColor = this.expressionColors[textIndex];
			}
			this.expressionStaticHolder.localScale = Vector3.zero;
			this.expressionStaticHolder.localEulerAngles = Vector3.zero + Vector3.forward * UnityEngine.Random.Range(-5f, 5f);
			this.expressionStaticHolder.position = this.gc.player.transform.localPosition + Vector3.up * 10f;
			this.expressionStaticTxt.SetActive(true);
			this.audioManager.PlaySFX(this.audioManager.positiveNoise);
		}
	}

	/// <summary>
	/// Screen positions are recomputed from Camera.main every frame, so the label follows camera
	/// movement between startPos and endPos. Progress advances by deltaTime times mult over a span
	/// of 1, so the default of 3 takes about a third of a second. The gradient fades from black to
	/// white on top and pale yellow at the bottom. Afterwards the AnimatorHook is enabled and the
	/// clone is destroyed after 3 seconds.
	/// </summary>
	public IEnumerator SpawnPositiveCash(int amount, Vector3 startPos, Vector3 endPos, float mult = 3f)
	{
		GameObject currentCash = UnityEngine.Object.Instantiate<GameObject>(this.cashExpression, this.gc.ui.transform);
		currentCash.SetActive(true);
		float elapsedTime = 0f;
		float timeToWait = 1f;
		TMP_Text cashText = currentCash.GetComponentInChildren<TMP_Text>();
		cashText.text = "+ $" + this.FormatAmount(amount);
		cashText.enableVertexGradient = true;
		for (;;)
		{
			Color topColor = Color.Lerp(Color.black, Color.white, elapsedTime / timeToWait);
			Color bottomColor = Color.Lerp(Color.black, new Color(1f, 0.9859337f, 0.5990566f), elapsedTime / timeToWait);
			cashText.colorGradient = new VertexGradient(topColor, topColor, bottomColor, bottomColor);
			currentCash.transform.position = Camera.main.WorldToScreenPoint(startPos);
			currentCash.transform.position = Vector3.Lerp(Camera.main.WorldToScreenPoint(startPos), Camera.main.WorldToScreenPoint(endPos), elapsedTime / timeToWait);
			elapsedTime += Time.deltaTime * mult;
			if (elapsedTime > timeToWait)
			{
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.15f);
		currentCash.GetComponentInChildren<AnimatorHook>().enabled = true;
		this.audioManager.PlaySFX(this.audioManager.cash);
		UnityEngine.Object.Destroy(currentCash, 3f);
	}

	/// <summary>
	/// Same flow as SpawnPositiveCash, but with a minus label, a fixed speed of 3, a different
	/// yellow and a 0.25 s pause.
	/// </summary>
	public IEnumerator SpawnNegativeCash(int amount, Vector3 startPos, Vector3 endPos)
	{
		GameObject currentCash = UnityEngine.Object.Instantiate<GameObject>(this.cashExpression, this.gc.ui.transform);
		currentCash.SetActive(true);
		float elapsedTime = 0f;
		float timeToWait = 1f;
		TMP_Text cashText = currentCash.GetComponentInChildren<TMP_Text>();
		cashText.text = "- $" + this.FormatAmount(amount);
		cashText.enableVertexGradient = true;
		for (;;)
		{
			Color topColor = Color.Lerp(Color.black, Color.white, elapsedTime / timeToWait);
			Color bottomColor = Color.Lerp(Color.black, new Color(0.9372549f, 0.9215686f, 0.6313726f), elapsedTime / timeToWait);
			cashText.colorGradient = new VertexGradient(topColor, topColor, bottomColor, bottomColor);
			currentCash.transform.position = Camera.main.WorldToScreenPoint(startPos);
			currentCash.transform.position = Vector3.Lerp(Camera.main.WorldToScreenPoint(startPos), Camera.main.WorldToScreenPoint(endPos), elapsedTime / timeToWait);
			elapsedTime += Time.deltaTime * 3f;
			if (elapsedTime > timeToWait)
			{
				break;
			}
			yield return null;
		}
		yield return new WaitForSeconds(0.25f);
		currentCash.GetComponentInChildren<AnimatorHook>().enabled = true;
		this.audioManager.PlaySFX(this.audioManager.cash);
		UnityEngine.Object.Destroy(currentCash, 3f);
	}

	/// <summary>
	/// Only syncs the two icon children to the stored setting and never writes it. A value of 1
	/// shows child 1. Any other value, including a missing key (read as 0), shows child 0.
	/// </summary>
	public void OnVibrateButton()
	{
		if (PlayerPrefs.GetInt("LantaLor_VibrateCheck") == 1)
		{
			this.vibrationBtn.transform.GetChild(0).gameObject.SetActive(false);
			this.vibrationBtn.transform.GetChild(1).gameObject.SetActive(true);
			return;
		}
		this.vibrationBtn.transform.GetChild(0).gameObject.SetActive(true);
		this.vibrationBtn.transform.GetChild(1).gameObject.SetActive(false);
	}

	/// <summary>
	/// Same icon sync as the vibration button, using the SFX setting.
	/// </summary>
	public void OnSFXButton()
	{
		if (PlayerPrefs.GetInt("LantaLor_SFXCheck") == 1)
		{
			this.sfxBtn.transform.GetChild(0).gameObject.SetActive(false);
			this.sfxBtn.transform.GetChild(1).gameObject.SetActive(true);
			return;
		}
		this.sfxBtn.transform.GetChild(0).gameObject.SetActive(true);
		this.sfxBtn.transform.GetChild(1).gameObject.SetActive(false);
	}

	private static UIController instance;

	private GameManager manager;

	private GameController gc;

	private LantaLor_AudioManager audioManager;

	[Header("Panel References")]
	public GameObject levelCompleteScorePanel;

	public GameObject levelCompleteStarsPanel;

	public GameObject gameOverPanel;

	public GameObject hudPanel;

	public GameObject hudBonusPanel;

	public GameObject startPanel;

	public GameObject fadePanel;

	public GameObject settingsPanel;

	[Header("Start Screen References")]
	public GameObject tapToStartTxt;

	public GameObject tutorialPanel;

	[Header("Expression References")]
	public GameObject expressionTxtPositive;

	public GameObject expressionStaticTxt;

	public GameObject cashExpression;

	public Transform expressionStaticHolder;

	/// <summary>
	/// expressionColors is indexed with the positive and the negative text indices, so it must be
	/// at least as long as both arrays.
	/// </summary>
	public string[] expressionTextsPositive;

	public string[] expressionTextsNegative;

	public string[] expressionPerfectTexts;

	public Color[] expressionColors;

	/// <summary>
	/// Paired by index with expressionPerfectTexts.
	/// </summary>
	public Color[] expressionPerfectColors;

	[Header("Level References")]
	public Text levelText;

	public Text levelCompleteText;

	public Image progressBarFill;

	[Header("Level End References")]
	public TextMeshProUGUI currentScoreTxt;

	public TextMeshProUGUI highScoreTxt;

	public TextMeshProUGUI rewardPointsTxt;

	public GameObject newHighScoreSign;

	public Transform endStarsHolder;

	[Header("Money References")]
	public TextMeshProUGUI totalMoneyTxt;

	public TextMeshProUGUI incomeMoneyTxt;

	public GameObject totalMoneyPanel;

	public TextMeshProUGUI incomeRateTxt;

	[Header("Button References")]
	public GameObject guideBtn;

	private bool hasGuideAppeared;

	public GameObject gdprBtn;

	public GameObject vibrationBtn;

	public GameObject sfxBtn;

	[Header("FX References")]
	public ParticleSystem confettiBurst;

	/// <summary>
	/// Counts perfect results between confetti bursts. It starts at 0, is reset to -1 after each
	/// burst, and is shared by both spawn methods.
	/// </summary>
	private int perfectCounter;

	/// <summary>
	/// Invoked by DeactivateStartPanel when play begins.
	/// </summary>
	public UnityEvent onStartScreenDisabled;
}
