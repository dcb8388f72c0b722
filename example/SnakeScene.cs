using System;
using System.Collections.Generic;
using JalreTro;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityStandIn;

public static class SnakeScene
{
	static T Make<T>(string name, float z = 0f, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(0f, 0f, z);
		return typeof(T) == typeof(Transform) ? go.transform as T : go.AddComponent<T>();
	}

	public static void Run()
	{
		SH_SnakeController s = null;
		SH_Upgrade up = null;
		SH_End_Treasure tr = null;
		SH_Obstacle last = null;
		var touch = new List<Component>();
		GameObject car = Host.Prefab("Car");
		car.AddComponent<ZigZagMotion>().enabled = false;
		SH_Car carScript = car.AddComponent<SH_Car>();
		carScript.hitPointText = Make<TextMeshPro>("HP", 0f, car.transform);
		carScript.coinFX = Host.Prefab("CoinFX");
		Host.Scene("snake", () =>
		{
			Camera cam = Make<Camera>("Cam", -10f);
			cam.tag = "MainCamera";
			cam.transform.position += Vector3.up * 10f;
			Make<GameManager>("GameManager").money = 200;
			Make<Hub>("Hub").maxSensitivity = 2f;
			Speed sp = Make<Speed>("Speed");
			sp.initSpeed = 4f;
			sp.carSpawnSpeedMult = 1.5f;
			sp.movSpeed = 7.34f;
			Make<CurrencyHandler>("Currency");
			Make<LevelHandler>("LevelHandler");
			Make<CameraController>("CameraRig").zoomContainer = new GameObject("Zoom").transform;
			Make<_GameCanvas>("Canvas").girthTxt = Make<TextMeshProUGUI>("Girth");
			Make<SH_UpgradesManager>("Upgrades").TableStartSize = new[] { 10, 14, 18, 22, 26, 30, 34, 38, 42, 46, 50 };
			up = Make<SH_Upgrade>("MaxSizeButton");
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
			s.headPoint = s.headMesh = Make<Transform>("Head", 1f, s.transform);
			s.tailObject = new GameObject("Tail");
			s.snakeBodyMat = s.snakeHeadMat = new Material();
			s.hitCounterTxt = Make<TextMeshPro>("Hits");
			tr = Make<SH_End_Treasure>("Treasure", 70f);
			tr.fx = tr.confetti = new GameObject("FX");
			tr.chest = Make<Transform>("Chest", 75f).gameObject;
			SH_End_ObstacleController end = Make<SH_End_ObstacleController>("EndBlocks");
			for (int i = 0; i < 3; i++)
			{
				SH_Obstacle b = Make<SH_Obstacle>("Block" + i, 80f + 2f * i);
				b.gameObject.AddComponent<BoxCollider>();
				b.isLevelEnd = true;
				b.lastBlock = i == 2;
				b.multTile = b.gameObject;
				b.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
				b.multTxt = Make<TextMeshPro>("Mult");
				b.blockFX = Host.Prefab("BlockFX");
				end.endObstacles.Add(b);
				last = b;
			}
			touch.Add(tr);
			touch.AddRange(end.endObstacles);
		});
		Host.Step();
		up.button.onClick.Invoke();
		Console.WriteLine($"bought max size: money {GameManager.Instance.money}, level {up.levelTxt.text}, next {up.priceTxt.text}");
		foreach (int e in new[] { 3, -1, 4 })
		{
			carScript.eatIndex = e;
			touch.Insert(0, UnityEngine.Object.Instantiate(car).GetComponent<SH_Car>());
			Host.StepSeconds(0.6f);
		}
		Host.MouseDown(new Vector3(900f, 400f, 0f));
		Host.Step();
		Color c = ((SH_Car)touch[0]).hitPointText.color;
		Console.WriteLine($"tap: state {GameManager.Instance.State}, moving {s.IsMoving}, maxSize {Host.Get<int>(s, "maxSize")}, car text rgb {c.r:F2},{c.g:F2},{c.b:F2}");
		for (int f = 0; f < 1200 && s.IsMoving; f++)
		{
			if (f == 60)
				s.HitWall();
			foreach (Component k in touch.ToArray())
			{
				if (k != null && Math.Abs(k.transform.position.z - s.transform.position.z) < 1f)
				{
					touch.Remove(k);
					k.SendMessage("OnTriggerEnter", s.GetComponent<BoxCollider>());
					Console.WriteLine($"t={Time.time:F2} touches {k.name} {(k as SH_Car)?.eatIndex}");
				}
			}
			Host.Step();
			if (f % 90 == 0)
				Console.WriteLine($"  t={Time.time:F2} growIndex {s.growIndex}, girth {_GameCanvas.instance.girthTxt.text}, money {GameManager.Instance.money}, speed {s.speed:F1}, head x {s.rope.headPosition.x:F2}");
		}
		Host.StepSeconds(1f);
		Console.WriteLine($"end: block {last.multTxt.text} broken {last == null}, multiplier {s.lastMultiplier}, growIndex {s.growIndex}, coins {Host.Get<int>(s, "coinsCollected")}, money {GameManager.Instance.money}, globalGirth {GameManager.Instance.globalGirth}");
		Console.WriteLine($"treasure fx {tr.fx.activeSelf}, z {tr.transform.position.z:F1}; haptics {string.Join(",", MoreMountains.NiceVibrations.MMVibrationManager.Played)}; camera {Camera.main.transform.position}");
	}
}
