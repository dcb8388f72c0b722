/*
 * Builds a snake runner level with upgrades, a path, end treasure and three end blocks. It plays
 * the level by pressing an upgrade button, spawning cars, tapping to start and sending contacts
 * frame by frame. The car template is made outside the scene builder and cloned with Instantiate,
 * and static fields hand the scene objects to Run. Run has two sessions. The first buys an
 * upgrade, runs the snake to the end blocks and loads the scene again. The second resets, stores
 * MaxSizeLevel 10, rebuilds, and shrinks the snake while counting deaths.
 */
using System;
using System.Collections.Generic;
using JalreTro;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityStandIn;

public static class SnakeScene
{
	/// <summary>
	/// Places the object at z on the path axis under parent; asking for Transform returns the
	/// object's own transform instead of adding a component.
	/// </summary>
	static T Make<T>(string name, float z = 0f, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(0f, 0f, z);
		return typeof(T) == typeof(Transform) ? go.transform as T : go.AddComponent<T>();
	}

	public static SH_SnakeController Snake;
	public static SH_Upgrade[] Upgrades;
	public static SH_Upgrade Upgrade;
	public static SH_End_Treasure Treasure;
	public static List<SH_Obstacle> Blocks;
	public static SH_Car Car;

	public static void Build()
	{
		// The car template is built before the scene; its ZigZagMotion is disabled and its HP text
		// is a child.
		var car = Host.Prefab("Car");
		car.AddComponent<ZigZagMotion>().enabled = false;
		Car = car.AddComponent<SH_Car>();
		Car.hitPointText = Make<TextMeshPro>("HP", 0f, car.transform);
		Car.coinFX = Host.Prefab("CoinFX");
		Host.Scene("snake", () =>
		{
			var cam = Make<Camera>("Cam", -10f);
			cam.tag = "MainCamera";
			cam.transform.position += Vector3.up * 10f;
			Make<GameManager>("GameManager").money = 200;
			Make<Hub>("Hub").maxSensitivity = 2f;
			var sp = Make<Speed>("Speed");
			sp.initSpeed = 4f;
			sp.carSpawnSpeedMult = 1.5f;
			sp.movSpeed = 7.34f;
			Make<CurrencyHandler>("Currency");
			Make<LevelHandler>("LevelHandler");
			Make<CameraController>("CameraRig").zoomContainer = new GameObject("Zoom").transform;
			Make<_GameCanvas>("Canvas").girthTxt = Make<TextMeshProUGUI>("Girth");
			// Eleven start sizes from 10 to 50 in steps of 4.
			Make<SH_UpgradesManager>("Upgrades").TableStartSize = new[] { 10, 14, 18, 22, 26, 30, 34, 38, 42, 46, 50 };
			Upgrades = new SH_Upgrade[3];
			// One button per upgrade type, from casting 0, 1 and 2 to the enum; Upgrade is index
			// 1, which Run presses as the max size upgrade.
			for (int i = 0; i < 3; i++)
			{
				var type = (SH_UpgradesManager.SH_UpgradeType)i;
				var up = Upgrades[i] = Make<SH_Upgrade>(type + "Button");
				up.type = type;
				up.button = up.gameObject.AddComponent<UnityEngine.UI.Button>();
				up.priceTxt = Make<TextMeshProUGUI>(type + "Price");
				up.levelTxt = Make<TextMeshProUGUI>(type + "Level");
			}
			Upgrade = Upgrades[1];
			// A straight path along z from -10 to 110, passing the treasure at 70, the chest at 75
			// and blocks at 80, 82 and 84.
			Make<PathCreator>("Path").bezierPath = new BezierPath(new[] { Vector3.forward * -10f, Vector3.forward * 110f });
			var s = Snake = Make<SH_SnakeController>("Snake");
			s.tag = "Player";
			s.gameObject.AddComponent<BoxCollider>();
			s.speed = 12f;
			s.xClampPos = 1.75f;
			s.rope = Make<RopeParent>("Rope");
			s.rope.splinePoints.Add(new GameObject("RopeHead").transform);
			// The head sits one unit ahead in z, and head point and head mesh are the same
			// transform.
			s.headPoint = s.headMesh = Make<Transform>("Head", 1f, s.transform);
			s.tailObject = new GameObject("Tail");
			s.snakeBodyMat = s.snakeHeadMat = new Material();
			s.hitCounterTxt = Make<TextMeshPro>("Hits");
			Treasure = Make<SH_End_Treasure>("Treasure", 70f);
			Treasure.fx = Treasure.confetti = new GameObject("FX");
			Treasure.chest = Make<Transform>("Chest", 75f).gameObject;
			Blocks = Make<SH_End_ObstacleController>("EndBlocks").endObstacles;
			for (int i = 0; i < 3; i++)
			{
				var b = Make<SH_Obstacle>("Block" + i, 80f + 2f * i);
				b.gameObject.AddComponent<BoxCollider>();
				b.isLevelEnd = true;
				// Only Block2, at z 84, is flagged as the last block.
				b.lastBlock = i == 2;
				b.multTile = b.gameObject;
				b.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
				b.multTxt = Make<TextMeshPro>("Mult");
				b.blockFX = Host.Prefab("BlockFX");
				Blocks.Add(b);
			}
		});
		Host.Step();
	}

	static void P(string s) => Console.WriteLine(s);

	static string Labels() => string.Join(", ", Array.ConvertAll(Upgrades, u => $"{u.type} level {u.levelTxt.text} price {u.priceTxt.text}"));

	public static void Run()
	{
		Build();
		var s = Snake;
		var gm = GameManager.Instance;
		// The objects Run touches by hand: treasure first, then the three blocks, with each
		// spawned car inserted at the front.
		var touch = new List<Component>(Blocks);
		touch.Insert(0, Treasure);
		P("buttons: " + Labels());
		Upgrade.button.onClick.Invoke();
		P($"bought max size: money {gm.money}, level {Upgrade.levelTxt.text}, next {Upgrade.priceTxt.text}");
		// Three cars with eatIndex 3, -1 and 4, spawned 0.6 s apart; the last one ends up as
		// touch[0], whose HP text colour is printed.
		foreach (int e in new[] { 3, -1, 4 })
		{
			Car.eatIndex = e;
			touch.Insert(0, UnityEngine.Object.Instantiate(Car));
			Host.StepSeconds(0.6f);
		}
		Host.MouseDown(new Vector3(900f, 400f));
		Host.Step();
		var c = ((SH_Car)touch[0]).hitPointText.color;
		P($"tap: state {gm.State}, moving {s.IsMoving}, maxSize {Host.Get<int>(s, "maxSize")}, car text rgb {c.r:F2},{c.g:F2},{c.b:F2}");
		// Up to 1200 frames while the snake moves, with a wall hit forced at frame 60.
		for (int f = 0; f < 1200 && s.IsMoving; f++)
		{
			if (f == 60)
				s.HitWall();
			// Iterates a copy because matches are removed inside the loop. A contact is within 1
			// unit in z and is sent once as OnTriggerEnter with the snake's collider, and
			// destroyed cars compare equal to null and are skipped.
			foreach (var k in touch.ToArray())
			{
				if (k != null && Math.Abs(k.transform.position.z - s.transform.position.z) < 1f)
				{
					touch.Remove(k);
					k.SendMessage("OnTriggerEnter", s.GetComponent<BoxCollider>());
					P($"t={Time.time:F2} touches {k.name} {(k as SH_Car)?.eatIndex}");
				}
			}
			Host.Step();
			// Status every 90 frames, starting at frame 0.
			if (f % 90 == 0)
				P($"  t={Time.time:F2} growIndex {s.growIndex}, girth {_GameCanvas.instance.girthTxt.text}, money {gm.money}, speed {s.speed:F1}, head x {s.rope.headPosition.x:F2}");
		}
		Host.StepSeconds(1f);
		P($"end: block {Blocks[2].multTxt.text} broken {Blocks[2] == null}, multiplier {s.lastMultiplier}, growIndex {s.growIndex}, coins {Host.Get<int>(s, "coinsCollected")}, money {gm.money}, globalGirth {gm.globalGirth}");
		P($"treasure fx {Treasure.fx.activeSelf}, z {Treasure.transform.position.z:F1}; haptics {string.Join(",", MoreMountains.NiceVibrations.MMVibrationManager.Played)}; camera {Camera.main.transform.position}");
		int deaths = 0, events = 0;
		// Counters for the death event and the death listener, read after AddTail(-1) at the
		// finish.
		EventManager.PlayerDeath += () => events++;
		s.OnDeath.AddListener(() => deaths++);
		s.AddTail(-1);
		P($"finished snake shrinks: deaths {deaths}, events {events}, globalGirth {gm.globalGirth}, camera {Camera.main.transform.position}");
		Host.Load("snake");
		Host.Step();
		P("snake loaded again, same upgrades manager: buttons " + Labels());
		// Second session: the scene is reset and rebuilt with MaxSizeLevel 10 stored, and Snake
		// and GameManager.Instance are read again because Build replaced them.
		Host.Reset();
		PlayerPrefs.SetInt("MaxSizeLevel", 10);
		Build();
		(s, gm) = (Snake, GameManager.Instance);
		var um = SH_UpgradesManager.Instance;
		s.OnDeath.AddListener(() => deaths++);
		Upgrade.button.onClick.Invoke();
		s.AddTail(3);
		Host.StepSeconds(1f);
		// growIndex is kept before UpgradeStartSize so the line can print it before and after.
		int g = s.growIndex;
		um.UpgradeStartSize();
		um.UpgradeIncome();
		um.UpgradeIncome();
		P($"new scene: max size stays level {um.maxSizeLevel}; start size bought, growIndex {g} -> {s.growIndex}; income x2: level {um.incomeLevel}, money {gm.money}");
		Host.MouseDown(new Vector3(900f, 400f));
		Host.Step();
		var car = UnityEngine.Object.Instantiate(Car);
		Host.StepSeconds(1f);
		// Runs only while deaths equals 1 and shrinks the tail by one per 40 steps; g ends as the
		// number of shrinks done.
		for (g = 0; deaths == 1; g++)
		{
			s.AddTail(-1);
			Host.Step(40);
		}
		var z = car.transform.position.z;
		Host.Step(30);
		P($"shrink {g} at zoom {CameraController.instance.zoomContainer.localScale.x:F2}: deaths {deaths}, events {events}, car z {z:F2} -> {car.transform.position.z:F2}");
		// One tail unit is added, then Block2 receives the contact directly.
		s.AddTail(1);
		Blocks[2].SendMessage("OnTriggerEnter", s.GetComponent<BoxCollider>());
		Host.StepSeconds(1f);
		P($"finish at growIndex 1: globalGirth {gm.globalGirth}, deaths {deaths}, growIndex 1 s later {s.growIndex}, moving {s.IsMoving}");
	}
}
