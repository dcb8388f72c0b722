using JalreTro;
using MoreMountains.NiceVibrations;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class SnakeTests
{
	SH_SnakeController s;
	SH_Obstacle block;
	SH_End_Treasure tr;
	SH_Upgrade up;
	bool died;

	static T Make<T>(string name, float z = 0f) where T : Component
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(0f, 0f, z);
		return go.AddComponent<T>();
	}

	void Build()
	{
		EventManager.PlayerDeath = EventManager.PlayerStopped = null;
		Host.Scene("snake", () =>
		{
			Camera cam = Make<Camera>("Cam", -10f);
			cam.tag = "MainCamera";
			Make<GameManager>("GM").money = 200;
			Make<Hub>("Hub").maxSensitivity = 2f;
			Speed sp = Make<Speed>("Speed");
			sp.initSpeed = 4f;
			sp.carSpawnSpeedMult = 1.5f;
			sp.movSpeed = 7.34f;
			Make<CurrencyHandler>("Cur");
			Make<LevelHandler>("LH");
			Make<CameraController>("Rig").zoomContainer = new GameObject("Zoom").transform;
			Make<_GameCanvas>("Canvas").girthTxt = Make<TextMeshProUGUI>("Girth");
			Make<SH_UpgradesManager>("UM").TableStartSize = new[] { 10, 14, 18, 22, 26, 30, 34, 38, 42, 46, 50 };
			up = Make<SH_Upgrade>("Btn");
			up.type = SH_UpgradesManager.SH_UpgradeType.MaxSize;
			up.button = up.gameObject.AddComponent<UnityEngine.UI.Button>();
			up.priceTxt = Make<TextMeshProUGUI>("Price");
			up.levelTxt = Make<TextMeshProUGUI>("Level");
			Make<PathCreator>("Path").bezierPath = new BezierPath(new[] { new Vector3(0f, 0f, -10f), new Vector3(0f, 0f, 110f) });
			s = Make<SH_SnakeController>("Snake");
			s.tag = "Player";
			s.gameObject.AddComponent<BoxCollider>();
			s.speed = 12f;
			s.xClampPos = 1.75f;
			s.rope = Make<RopeParent>("Rope");
			s.rope.splinePoints.Add(new GameObject("RopeHead").transform);
			s.headPoint = s.headMesh = new GameObject("Head").transform;
			s.tailObject = new GameObject("Tail");
			s.snakeBodyMat = s.snakeHeadMat = new Material();
			s.hitCounterTxt = Make<TextMeshPro>("Hits");
			s.OnDeath.AddListener(() => died = true);
			tr = Make<SH_End_Treasure>("Treasure", 70f);
			tr.fx = tr.confetti = new GameObject("FX");
			tr.chest = new GameObject("Chest");
			tr.chest.transform.position = new Vector3(0f, 0f, 75f);
			block = Make<SH_Obstacle>("Block", 80f);
			block.gameObject.AddComponent<BoxCollider>();
			block.isLevelEnd = block.lastBlock = true;
			block.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
			block.multTile = block.gameObject;
			block.multTxt = Make<TextMeshPro>("Mult");
			block.blockFX = Host.Prefab("BlockFX");
			Make<SH_End_ObstacleController>("End").endObstacles.Add(block);
		});
		Host.Step();
	}

	void Touch(Component c) => c.SendMessage("OnTriggerEnter", s.GetComponent<BoxCollider>());

	[Fact]
	public void TapStartsRunThatFollowsPathLoopsSteersAndSlowsOnWall()
	{
		Host.Reset();
		Build();
		Host.Step(10);
		Assert.False(s.IsMoving);
		Host.MouseDown(new Vector3(900f, 960f, 0f));
		Host.Step(60);
		Assert.Equal(GameState.playing, GameManager.Instance.State);
		Assert.Equal(2f, s.transform.position.z, 1);
		Assert.Equal(1.75f, s.rope.headPosition.x, 2);
		s.HitWall();
		Host.StepSeconds(1.5f);
		Assert.True(s.speed < 6f);
		Assert.Contains(HapticTypes.Warning, MMVibrationManager.Played);
		Host.StepSeconds(3f);
		Assert.True(s.speed >= 12f);
		Host.StepSeconds(10f);
		Assert.Contains("Warning: [REACH END]", Host.Logs);
	}

	[Fact]
	public void CarSprintsSettlesIsEatenAndStopsOnDeath()
	{
		Host.Reset();
		Build();
		GameObject prefab = Host.Prefab("Car");
		prefab.AddComponent<ZigZagMotion>().enabled = false;
		SH_Car car = prefab.AddComponent<SH_Car>();
		car.hitPointText = prefab.AddComponent<TextMeshPro>();
		car.coinFX = Host.Prefab("Coin");
		car.eatIndex = 3;
		car = Object.Instantiate(car);
		Host.Step(2);
		Assert.Equal(8f, car.speed);
		Assert.Equal(Color.Lerp(new Color(0.2980392f, 1f, 0.5764706f, 1f), car.redTxtClr, 7.34f / 25f), car.hitPointText.color);
		Host.StepSeconds(2.5f);
		Assert.Equal(4.4f, car.speed, 3);
		SH_Car other = Object.Instantiate(prefab).GetComponent<SH_Car>();
		Touch(car);
		Host.Step(6);
		Assert.True(car == null);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Coin(Clone)");
		Assert.Equal(203, GameManager.Instance.money);
		EventManager.PlayerDeath();
		Vector3 at = other.transform.position;
		Host.Step(10);
		Assert.Equal(at, other.transform.position);
	}

	[Fact]
	public void GrowRaisesPaysShowsZoomsAndShrinkLowersOrKills()
	{
		Host.Reset();
		Build();
		Host.Set(s, "maxSize", 4);
		s.AddTail(3);
		Host.StepSeconds(1f);
		Assert.Equal(4, s.growIndex);
		Assert.Equal(203, GameManager.Instance.money);
		Assert.Equal(GameManager.Instance.girthCount.ToString(), _GameCanvas.instance.girthTxt.text);
		Assert.True(CameraController.instance.zoomContainer.localScale.x < 1f);
		Assert.Equal(2, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal(4.8f, s.tailObject.transform.localScale.z, 3);
		s.AddTail(-1);
		Host.StepSeconds(1f);
		Assert.Equal(0, s.growIndex);
		Assert.False(died);
		CameraController.instance.zoomContainer.localScale = Vector3.one * 5f;
		s.AddTail(-1);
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
		Assert.True(died);
	}

	[Fact]
	public void UpgradeButtonsBuyAtPriceSaveShowAndApply()
	{
		Host.Reset();
		Build();
		up.button.onClick.Invoke();
		Assert.Equal(120, GameManager.Instance.money);
		Assert.Equal(1, PlayerPrefs.GetInt("MaxSizeLevel"));
		Assert.Equal("120", up.priceTxt.text);
		Assert.Equal("2", up.levelTxt.text);
		Assert.Equal(14, Host.Get<int>(s, "maxSize"));
		s.growIndex = 7;
		SH_UpgradesManager.Instance.UpgradeStartSize();
		Assert.Equal(2, s.growIndex);
		Assert.Equal(40, GameManager.Instance.money);
		SH_UpgradesManager.Instance.UpgradeIncome();
		Assert.Equal(0, SH_UpgradesManager.Instance.incomeLevel);
		Assert.Equal(40, GameManager.Instance.money);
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
		Assert.Contains("Maksimum boyut zaten maksimuma ulaşmış!", Host.Logs);
	}

	[Fact]
	public void EndTileMultiplierRoundsFractionComplement()
	{
		Host.Reset();
		Build();
		block.UpdateEndTile(1.84f, Color.white);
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
		Assert.Equal(new Vector3(0f, 0f, -10f), Camera.main.transform.position);
		Assert.Equal(0, GameManager.Instance.globalGirth);
		Assert.True(raised && died);
	}
}
