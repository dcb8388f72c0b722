/*
 * Covers the garage level's save and restore cycle. A helper builds the scene, loads Garage_Level1
 * and steps once; tests then place parts in named slots, change money, stars and unlock arrays,
 * and trigger quit, focus loss or pause. MC_SaveGame.Load reads back what was written, and calling
 * the start helper again shows what the next session restores. Further tests cover the tutorial
 * case, timed level switching, zone unlocking and the Z key log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

public class GarageTests : System.IDisposable
{
	public void Dispose() => Assert.Empty(Host.Exceptions);

	/// <summary>
	/// Returns the parts manager instance after one frame, so anything restored on start has
	/// already been applied.
	/// </summary>
	static MC_PartsManager Start()
	{
		GarageScene.Build();
		Host.Load("Garage_Level1");
		Host.Step();
		return MC_PartsManager.Instance;
	}

	static MC_Slot Slot(string name) => MC_CircuitManager.Instance.slots.Find(s => s.slotName == name);
	static string Material(string slot) => Slot(slot).slottedPart.data.materialName;

	/// <summary>
	/// Relies on RemovePart leaving a fresh part of the slot's first prefab type in the slot. It
	/// then moves that part to (7,1,0) and sets upgrade3 one above upgrade1, so the two survive
	/// saving as distinct values.
	/// </summary>
	static MC_Part Dock(string slot, string mat, int upgrade)
	{
		Slot(slot).RemovePart(Slot(slot).prefabTypes[0], mat);
		MC_Part p = Slot(slot).slottedPart;
		p.transform.position = new Vector3(7, 1, 0);
		p.data.upgrade1 = upgrade;
		p.data.upgrade3 = upgrade + 1;
		return p;
	}

	[Fact]
	public void QuitSavesCashStarsSlotsAndOneUnitPerSlot()
	{
		Host.Reset();
		MC_PartsManager pm = Start();
		Dock("Slot1", "Copper_Mat", 2);
		pm.money = 250;
		pm.stars = 2;
		pm.unlockedSlots[19] = 1;
		pm.slotCash[3] = 40;
		// Quitting saves; three units come back, one per slot, and Copper_Mat is stored as copper.
		Host.Quit();
		MC_LevelData d = MC_SaveGame.Load();
		Assert.Equal((250, 2, 1, 40, 3), (d.cash, d.stars, d.unlockedSlots[19], d.cashSlots[3], d.units.Count));
		MC_Unit u = d.units[1];
		// The saved position is the part's moved position, (7,1), not its slot's.
		Assert.Equal(("Lamp", "copper", 2, 3, 7f, 1f, "Slot1"), (u.part, u.material, u.upgrade1, u.upgrade3, u.posX, u.posY, u.slot));
	}

	[Fact]
	public void NextStartRestoresPartsSlotsZoneAndMoney()
	{
		Host.Reset();
		MC_PartsManager pm = Start();
		Dock("HeartSlot0", "Copper_Mat", 3);
		Dock("Slot1", "Copper_Mat", 1);
		pm.money = 250;
		pm.stars = 2;
		pm.unlockedSlots[0] = 1;
		pm.slotCash[0] = 40;
		// Losing focus also writes the save that the next start reads.
		Host.Focus(false);

		pm = Start();
		MC_Part heart = Slot("HeartSlot0").slottedPart, lamp = Slot("Slot1").slottedPart;
		Assert.Equal(("Battery(Clone)", 3, 4), (heart.name, heart.data.upgrade1, heart.data.upgrade3));
		Assert.Equal(("Lamp(Clone)", 1, 2), (lamp.name, lamp.data.upgrade1, lamp.data.upgrade3));
		// On restore the lamp sits at its slot's position rather than at the saved (7,1).
		Assert.Equal(Slot("Slot1").transform.position, lamp.transform.position);
		MC_Zone z = MC_CircuitManager.Instance.zones[0];
		// With money at 250, above the price of 100, the restored zone shows as unlocked with a
		// green button.
		Assert.Equal((false, true, "100", Color.green), (z.lockedPanel.activeSelf, z.unlockedPanel.activeSelf, z.priceTxt.text, z.unlockBtnBg.color));
		Assert.Equal((250, 2, 1, 40, true), (pm.money, pm.stars, pm.unlockedSlots[0], pm.slotCash[0], pm.gameIsLoaded));
	}

	[Fact]
	public void StartWithoutSaveRestoresNothingAndMarksLoaded()
	{
		Host.Reset();
		MC_PartsManager pm = Start();
		// With no save, loadPath stays null, yet the manager still marks the game as loaded.
		Assert.Null(pm.loadPath);
		Assert.True(pm.gameIsLoaded);
		Assert.All(MC_CircuitManager.Instance.slots, s => Assert.Null(s.slottedPart));
		Assert.True(MC_CircuitManager.Instance.zones[0].lockedPanel.activeSelf);
	}

	[Fact]
	public void SlotWithNoPartIsSavedEmptyAndStaysEmpty()
	{
		Host.Reset();
		Start();
		Dock("Slot1", "Copper_Mat", 1);
		// Pausing writes the save too; the third unit records the empty slot with a null part and
		// slot.
		Host.Pause(true);
		MC_Unit empty = MC_SaveGame.Load().units[2];
		Assert.Equal((null, null), (empty.part, empty.slot));
		Start();
		Assert.Null(Slot("Slot2").slottedPart);
		Assert.Null(Slot("HeartSlot0").slottedPart);
		Assert.NotNull(Slot("Slot1").slottedPart);
	}

	[Fact]
	public void EachPartKeepsItsOwnMaterialThroughSavesAndHeartSlotIsGold()
	{
		Host.Reset();
		Start();
		Dock("HeartSlot0", "Chrome_Mat", 0);
		Dock("Slot1", "Copper_Mat", 0);
		Dock("Slot2", "Chrome_Mat", 0);
		for (int load = 0; load < 2; load++)
		{
			Host.Quit();
			Start();
			// The heart slot reads gold although Chrome_Mat was docked there, while the other two
			// slots keep their own materials across two quit-and-start rounds.
			Assert.Equal(("gold", "copper", "chrome"), (Material("HeartSlot0"), Material("Slot1"), Material("Slot2")));
		}
	}

	[Fact]
	public void TutorialClearsTheSaveInsteadOfSaving()
	{
		Host.Reset();
		Start();
		Host.Quit();
		MC_PartsManager pm = Start();
		pm.canTutorial = true;
		pm.gameObject.AddComponent<MC_TutorialController>().tutPanel = new GameObject("TutPanel");
		// A save exists from the first quit, yet quitting with the tutorial enabled leaves no save
		// to load.
		Assert.NotNull(pm.loadPath);
		Host.Quit();
		Assert.Null(MC_SaveGame.Load());
	}

	[Fact]
	public void SaveGameSavesThenLoadsTheNextLevelAfterADelay()
	{
		Host.Reset();
		Start();
		foreach (string next in new[] { "Garage_Level2", "Garage_Level3", "Garage_Level1" })
		{
			MC_CircuitManager.Instance.SaveGame();
			// Each call switches to the next level between 0.1 s and 0.25 s later, cycling from
			// level 3 back to level 1.
			Host.StepSeconds(0.1f);
			Assert.NotEqual(next, SceneManager.GetActiveScene().name);
			Host.StepSeconds(0.15f);
			Assert.Equal(next, SceneManager.GetActiveScene().name);
		}
		Assert.NotNull(MC_PartsManager.Instance.loadPath);
	}

	[Fact]
	public void ZoneUnlocksAndItsButtonFollowsTheMoney()
	{
		Host.Reset();
		MC_PartsManager pm = Start();
		int raised = 0;
		MC_Managers.Instance.onZoneUnlocked.AddListener(() => raised++);
		MC_Zone z = MC_CircuitManager.Instance.zones[0];
		pm.money = 99;
		z.UpdateUI();
		// At 99 the price shows in red and at exactly 100 the button turns green, so a balance
		// equal to the price counts as affordable.
		Assert.Equal(("100", Color.red), (z.priceTxt.text, z.unlockBtnBg.color));
		pm.money = 100;
		z.CheckUnlockStatus();
		Assert.Equal(Color.green, z.unlockBtnBg.color);
		z.UnlockZone();
		Assert.Equal((false, true, 1), (z.lockedPanel.activeSelf, z.unlockedPanel.activeSelf, raised));
	}

	[Fact]
	public void ZKeyLogsTheLoadPath()
	{
		Host.Reset();
		Start();
		Host.Quit();
		MC_PartsManager pm = Start();
		// Once a save exists, the Z key should write the current load path to the log.
		Host.KeyDown(KeyCode.Z);
		Host.Step();
		Assert.Contains(pm.loadPath, Host.Logs);
	}
}
