/*
 * Runs the snake level through a scene built directly, keeping the snake, one obstacle block, the
 * treasure and one upgrade button in fields. Touch fakes a trigger entry from the snake's box
 * collider, and the died flag records the snake's death event. Tests check the tap-to-start run,
 * cars, growing and shrinking, the last block and treasure, upgrade purchases and their prices,
 * and death. The money checks start from 200, the balance a refused purchase leaves unchanged.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class SnakeTests : System.IDisposable
{
	public void Dispose() => Assert.Empty(Host.Exceptions);

	SH_SnakeController s;
	SH_Obstacle block;
	SH_End_Treasure tr;
	SH_Upgrade up;
	/// <summary>
	/// xUnit creates a new instance for each test, so these fields and the flag start fresh every
	/// time.
	/// </summary>
	bool died;

	void Build()
	{
		// The static events outlive each test, so they are cleared first to keep handlers from
		// earlier tests from firing.
		EventManager.PlayerDeath = EventManager.PlayerStopped = null;
		SnakeScene.Build();
		(s, block, tr, up) = (SnakeScene.Snake, SnakeScene.Blocks[2], SnakeScene.Treasure, SnakeScene.Upgrade);
		s.OnDeath.AddListener(() => died = true);
	}

	void Touch(Component c) => c.SendMessage("OnTriggerEnter", s.GetComponent<BoxCollider>());

	[Fact]
	public void TapStartsRunThatFollowsPathLoopsSteersAndSlowsOnWall()
	{
		Host.Reset();
		Build();
		Host.Step(10);
		// Ten frames pass without input and the snake has not moved; a tap starts the run.
		Assert.False(s.IsMoving);
		Host.MouseDown(new Vector3(900f, 960f, 0f));
		Host.Step(60);
		Assert.Equal(GameState.playing, GameManager.Instance.State);
		Assert.Equal(2f, s.transform.position.z, 1);
		// After 60 steps play has begun, the snake has advanced to about z 2, and the rope head
		// has shifted to x 1.75.
		Assert.Equal(1.75f, s.rope.headPosition.x, 2);
		s.HitWall();
		Host.StepSeconds(1.5f);
		Assert.True(s.speed < 6f);
		Assert.Contains(HapticTypes.Warning, MMVibrationManager.Played);
		Host.StepSeconds(3f);
		// Hitting a wall drops the speed below 6 within 1.5 s with a warning haptic; 3 s later the
		// speed is back at 12 or more.
		Assert.True(s.speed >= 12f);
		Host.StepSeconds(10f);
		Assert.Contains("Warning: [REACH END]", Host.Logs);
	}

	[Fact]
	public void CarSprintsSettlesIsEatenAndStopsOnDeath()
	{
		Host.Reset();
		Build();
		SnakeScene.Car.eatIndex = 3;
		SH_Car car = Object.Instantiate(SnakeScene.Car);
		Host.Step(2);
		Assert.Equal(8f, car.speed);
		// The hit-point text colour sits 7.34/25 of the way from the fixed starting colour to
		// redTxtClr.
		Assert.Equal(Color.Lerp(new Color(0.2980392f, 1f, 0.5764706f, 1f), car.redTxtClr, 7.34f / 25f), car.hitPointText.color);
		Host.StepSeconds(2.5f);
		// After the sprint the speed settles to 4.4.
		Assert.Equal(4.4f, car.speed, 3);
		SH_Car other = Object.Instantiate(SnakeScene.Car);
		Touch(car);
		Host.Step(6);
		Assert.True(car == null);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "CoinFX(Clone)");
		// Eating the car destroys it, spawns a coin effect and adds 3 to the starting 200.
		Assert.Equal(203, GameManager.Instance.money);
		EventManager.PlayerDeath();
		Vector3 at = other.transform.position;
		Host.Step(10);
		// After the death event, the second car keeps its position for 10 steps.
		Assert.Equal(at, other.transform.position);
	}

	[Fact]
	public void GrowRaisesPaysShowsZoomsAndShrinkLowersOrKills()
	{
		Host.Reset();
		Build();
		SH_UpgradesManager.Instance.TableStartSize[0] = 4;
		s.UpdateMaxSize(0);
		s.AddTail(1);
		Host.StepSeconds(1f);
		// With a start size of 4, adding one tail gives grow index 3 and girth count 2.
		Assert.Equal((3, 2), (s.growIndex, GameManager.Instance.girthCount));
		s.AddTail(3);
		Host.StepSeconds(1f);
		Assert.Equal(4, s.growIndex);
		// Adding 3 more takes the index to 4 and the money from 200 to 204; the UI text, the
		// camera zoom, the best score of 3 and the tail depth of 4.8 follow.
		Assert.Equal(204, GameManager.Instance.money);
		Assert.Equal(GameManager.Instance.girthCount.ToString(), _GameCanvas.instance.girthTxt.text);
		Assert.True(CameraController.instance.zoomContainer.localScale.x < 1f);
		Assert.Equal(3, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(4.8f, s.tailObject.transform.localScale.z, 3);
		s.AddTail(-1);
		Host.StepSeconds(1f);
		Assert.Equal(0, s.growIndex);
		Assert.False(died);
		CameraController.instance.zoomContainer.localScale = Vector3.one * 5f;
		s.AddTail(-1);
		// Shrinking from 4 reaches 0 without death; with the zoom container scaled to 5, a further
		// shrink kills the snake.
		Assert.True(died);
	}

	[Fact]
	public void LastBlockStopsScalesDownPaysMultiplierAndTreasureOpens()
	{
		Host.Reset();
		Build();
		Assert.Equal("0.7X", block.multTxt.text);
		s.IsMoving = true;
		s.growIndex = 10;
		s.transform.localScale = Vector3.one * 3f;
		Touch(tr);
		Touch(block);
		Host.StepSeconds(1f);
		Assert.False(s.IsMoving);
		Assert.Equal(Vector3.one, s.transform.localScale);
		Assert.Equal(0.7f, s.lastMultiplier);
		// A girth of 10 times the block's 0.7 multiplier pays 7, taking money from 200 to 207.
		Assert.Equal(207, GameManager.Instance.money);
		Assert.Equal(10, GameManager.Instance.globalGirth);
		Assert.False(died);
		Assert.True(block == null);
		Assert.True(tr.fx.activeSelf);
		Assert.Equal(tr.chest.transform.position, tr.transform.position);
	}

	[Fact]
	public void FinishWithGirthUnderTwoIsDeath()
	{
		Host.Reset();
		Build();
		s.growIndex = 1;
		LevelHandler.Instance.EndLevel(0.5f);
		// A girth of 1 at the end counts as death.
		Assert.True(died);
	}

	[Fact]
	public void UpgradeButtonsBuyAtPriceSaveShowAndApply()
	{
		Host.Reset();
		Build();
		Assert.All(SnakeScene.Upgrades, u => Assert.Equal(("80", "1"), (u.priceTxt.text, u.levelTxt.text)));
		up.button.onClick.Invoke();
		Assert.Equal(120, GameManager.Instance.money);
		Assert.Equal(1, PlayerPrefs.GetInt("MaxSizeLevel"));
		Assert.Equal("120", up.priceTxt.text);
		Assert.Equal("2", up.levelTxt.text);
		// One purchase costs 80 of the 200, saves level 1, shows the next price of 120 and sets
		// the private maximum size to 14.
		Assert.Equal(14, Host.Get<int>(s, "maxSize"));
		s.growIndex = 7;
		SH_UpgradesManager.Instance.UpgradeStartSize();
		// The start-size upgrade costs 80, leaving 40, and moves the grow index from 7 to 2.
		Assert.Equal(2, s.growIndex);
		Assert.Equal(40, GameManager.Instance.money);
		SH_UpgradesManager.Instance.UpgradeIncome();
		// With 40 left the income upgrade is refused and the money is untouched.
		Assert.Equal(0, SH_UpgradesManager.Instance.incomeLevel);
		Assert.Equal(40, GameManager.Instance.money);
		Host.Load("snake");
		Host.Step();
		// After a reload, the bought upgrade keeps its price and level while another button stays
		// at 80 and 1.
		Assert.Equal(("120", "2", "80", "1"), (SnakeScene.Upgrade.priceTxt.text, SnakeScene.Upgrade.levelTxt.text, SnakeScene.Upgrades[2].priceTxt.text, SnakeScene.Upgrades[2].levelTxt.text));
	}

	[Fact]
	public void UpgradeCostFollowsFormula()
	{
		Host.Reset();
		Build();
		GameManager.Instance.money = 1000;
		up.button.onClick.Invoke();
		up.button.onClick.Invoke();
		Assert.Equal(800, GameManager.Instance.money);
		// Two purchases cost 80 and 120, leaving 800, and the next price is 180; each price is 1.5
		// times the last.
		Assert.Equal("180", up.priceTxt.text);
	}

	[Fact]
	public void UpgradePastMaxLevelIsRefused()
	{
		Host.Reset();
		Build();
		SH_UpgradesManager.Instance.maxSizeLevel = 10;
		up.button.onClick.Invoke();
		Assert.Equal(200, GameManager.Instance.money);
		// At level 10 the purchase is refused, the money stays at 200 and the message is logged.
		Assert.Contains("Maksimum boyut zaten maksimuma ulaşmış!", Host.Logs);
	}

	[Fact]
	public void EndTileMultiplierRoundsFractionComplement()
	{
		Host.Reset();
		Build();
		block.UpdateEndTile(1.84f, Color.white);
		// 1.84 leaves 0.84 as its fraction; the complement, 0.16, rounds to 0.2 at one decimal.
		Assert.Equal(0.2f, block.multiplier);
		Assert.Equal("0.2X", block.multTxt.text);
	}

	[Fact]
	public void GrowIndexIsClampedToMaxSize()
	{
		Host.Reset();
		Build();
		s.Grow(50);
		Host.StepSeconds(1f);
		Assert.Equal(210, GameManager.Instance.money);
		// Growing by 50 caps the index at 10, paying 10 to reach 210.
		Assert.Equal(10, s.growIndex);
	}

	[Fact]
	public void DeathEndsResetsCameraStopsGrowthAndRaisesEvent()
	{
		Host.Reset();
		Build();
		bool raised = false;
		EventManager.PlayerDeath += () => raised = true;
		s.Grow(1);
		Host.Step(2);
		int girth = s.growIndex;
		s.Death(false);
		Host.StepSeconds(1f);
		Assert.Equal(girth, s.growIndex);
		Assert.Equal(new Vector3(0f, 10f, -10f), Camera.main.transform.position);
		Assert.Equal(0, GameManager.Instance.globalGirth);
		// Death freezes growth, moves the main camera to (0,10,-10), resets the global girth to 0,
		// and raises both the static event and OnDeath.
		Assert.True(raised && died);
	}
}
