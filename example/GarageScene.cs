/*
 * Exercises saving and restoring of a garage level. Three identical levels are registered, parts
 * are docked into slots and progress fields are set. After each pause or focus loss, the code
 * reads the save file and loads the level again. PrintSlots and the zone line show what each load
 * brings back. The part prefabs are made once in Build and shared by all level builders, while
 * Level creates a new MC_PartsManager each time it runs, so Run reads MC_PartsManager.Instance
 * again after a load.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Object = UnityEngine.Object;

public static class GarageScene
{
	public static void Run()
	{
		Host.Reset();
		Build();
		Host.Load("Garage_Level1");
		Host.Step();
		var pm = MC_PartsManager.Instance;
		// First load: prints loadPath, or null, with gameIsLoaded and money.
		Console.WriteLine($"first start: loadPath={pm.loadPath ?? "null"} gameIsLoaded={pm.gameIsLoaded} money={pm.money}");

		// Each dock gets a distinct material and upgrade1 value (3, 1, 2), so PrintSlots shows
		// which values come back after a load.
		Dock("HeartSlot0", "Battery", "gold", 3);
		Dock("Slot1", "Lamp", "Copper_Mat", 1);
		Dock("Slot2", "Transformer", "Chrome_Mat", 2);
		pm.money = 250;
		pm.stars = 2;
		pm.unlockedSlots[0] = 1;
		pm.slotCash[0] = 40;
		// After the pause the save file is read straight from SavePath, and its name and raw
		// contents are printed.
		Host.Pause(true);
		Console.WriteLine($"paused: saved {Path.GetFileName(MC_SaveGame.SavePath())}: {File.ReadAllText(MC_SaveGame.SavePath())}");

		Console.WriteLine("-- Garage_Level1 loaded again --");
		Host.Load("Garage_Level1");
		Host.Step();
		PrintSlots();
		Host.Focus(false);
		Console.WriteLine("-- focus lost: saved again; Garage_Level1 loaded again --");
		Host.Load("Garage_Level1");
		Host.Step();
		pm = MC_PartsManager.Instance;
		PrintSlots();
		// The single zone costs 100 as set in Level; UpdateUI after money 50 is printed by
		// comparing the button colour with lockClr.
		var z = MC_CircuitManager.Instance.zones[0];
		Console.WriteLine($"zone: locked={z.lockedPanel.activeSelf} unlocked={z.unlockedPanel.activeSelf} price={z.priceTxt.text} button={(z.unlockBtnBg.color == z.canUnlockClr ? "can unlock" : "locked")}");
		Console.WriteLine($"money={pm.money} stars={pm.stars} unlockedSlots[0]={pm.unlockedSlots[0]} slotCash[0]={pm.slotCash[0]} gameIsLoaded={pm.gameIsLoaded}");
		pm.money = 50;
		z.UpdateUI();
		Console.WriteLine($"money 50 < cost {z.cost}: button={(z.unlockBtnBg.color == z.lockClr ? "locked" : "can unlock")}");
		// t = 1.5 lies past the 0 to 10 range, printed once clamped and once unclamped.
		Console.WriteLine($"Lerp2(0, 10, 1.5): clamped={MathfLibrary.Lerp2(0, 10, 1.5f, true)} unclamped={MathfLibrary.Lerp2(0, 10, 1.5f, false)}");

		Console.Write("Z key logs the load path: ");
		Host.KeyDown(KeyCode.Z);
		Host.Step();
		// SaveGame is followed by reading the active scene name at 0.1 s and again at 0.3 s.
		MC_CircuitManager.Instance.SaveGame();
		Host.StepSeconds(0.1f);
		Console.WriteLine("0.1 s after SaveGame: " + SceneManager.GetActiveScene().name);
		Host.StepSeconds(0.2f);
		Console.WriteLine("0.3 s after SaveGame: " + SceneManager.GetActiveScene().name + ", loadPath=" + (MC_PartsManager.Instance.loadPath ?? "null"));
		Host.Pause(true);
		Console.Write($"paused: save exists={File.Exists(MC_SaveGame.SavePath())}; ");
		// A tutorial controller is added and canTutorial set before the focus loss, and whether
		// the save file exists is printed after it.
		new GameObject("Tutorial").AddComponent<MC_TutorialController>();
		MC_PartsManager.Instance.canTutorial = true;
		Host.Focus(false);
		Console.WriteLine($"during the tutorial, focus lost: save exists={File.Exists(MC_SaveGame.SavePath())}");
	}

	static void PrintSlots()
	{
		// An empty slot prints its name only; an occupied one prints part name, material, the
		// three upgrades and world position.
		foreach (MC_Slot s in MC_CircuitManager.Instance.slots)
		{
			var p = s.slottedPart;
			Console.WriteLine(p == null ? $"{s.slotName}: empty" : $"{s.slotName}: {p.name} material={p.data.materialName} upgrades={p.data.upgrade1}/{p.data.upgrade2}/{p.data.upgrade3} at {p.transform.position}");
		}
	}

	static GameObject Part(string name, MC_Part.MC_PartType type)
	{
		// Each prefab gets an MC_Part of the type and new data naming it, with material white.
		var part = Host.Prefab(name).AddComponent<MC_Part>();
		part.type = type;
		part.data = new MC_PartData { name = name, materialName = "white" };
		return part.gameObject;
	}

	static void Dock(string slotName, string partName, string mat, int upgrade)
	{
		// Array.Find gives null when no slot has that name, and the RemovePart call then throws
		// NullReferenceException.
		var s = Array.Find(Object.FindObjectsOfType<MC_Slot>(), x => x.slotName == slotName);
		s.RemovePart(partName, mat);
		s.PlacePart();
		s.slottedPart.data.upgrade1 = upgrade;
	}

	// Registers the three garage levels, with their part prefabs.
	public static void Build()
	{
		GameObject[] parts = { Part("Battery", MC_Part.MC_PartType.BATTERY), Part("Lamp", MC_Part.MC_PartType.LAMP), Part("Transformer", MC_Part.MC_PartType.TRANSFORMER) };
		// The lambda captures the one parts array, so every level builder reuses the same three
		// prefab objects.
		for (int i = 1; i <= 3; i++)
			Host.Register("Garage_Level" + i, () => Level(parts));
	}

	static void Level(GameObject[] parts)
	{
		var root = new GameObject("Garage");
		var pm = root.AddComponent<MC_PartsManager>();
		// Maps copper and chrome to Copper_Mat and Chrome_Mat, the material names Dock passes.
		pm.materials = new MC_PartsManager.MC_PartMaterial[] { new() { name = "copper", matName = "Copper_Mat" }, new() { name = "chrome", matName = "Chrome_Mat" } };
		root.AddComponent<MC_Managers>().onZoneUnlocked.AddListener(() => Console.WriteLine("onZoneUnlocked raised"));
		var cm = root.AddComponent<MC_CircuitManager>();
		cm.parts = parts;
		// Slots stand at x 0, 2 and 4; the zone below holds only the first two.
		MC_Slot a = Slot("HeartSlot0", 0, "Battery"), b = Slot("Slot1", 2, "Lamp");
		Slot("Slot2", 4, "Transformer");
		var z = new GameObject("Zone").AddComponent<MC_Zone>();
		z.slots = new[] { a, b };
		z.cost = 100;
		z.lockedPanel = new GameObject("Locked");
		z.unlockedPanel = new GameObject("Unlocked");
		z.unlockedPanel.SetActive(false);
		z.priceTxt = new GameObject("Price").AddComponent<TextMeshPro>();
		z.unlockBtnBg = new GameObject("UnlockButton").AddComponent<SpriteRenderer>();
		z.canUnlockClr = Color.green;
		z.lockClr = Color.red;
		cm.zones = new[] { z };
		// One zone, counted as unlocked from the start, with its unlocked panel hidden.
		cm.zonesUnlocked = 1;
	}

	static MC_Slot Slot(string name, float x, string type)
	{
		var s = new GameObject(name).AddComponent<MC_Slot>();
		s.transform.position = new Vector3(x, 0, 0);
		s.slotName = name;
		// The same type name three times, one entry per prefab type slot.
		s.prefabTypes = new[] { type, type, type };
		return s;
	}
}
