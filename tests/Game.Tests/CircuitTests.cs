using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;
using static CircuitScene;
using T = MC_Part.MC_PartType;

public class CircuitTests : System.IDisposable
{
	/// <summary>
	/// Dispose runs after every test, so an exception the host recorded while stepping fails the
	/// test even when all of its asserts passed.
	/// </summary>
	public void Dispose() => Assert.Empty(Host.Exceptions);

	static MC_GridController Grid => MC_GridController.Instance;
	static MC_Bin Bin => Object.FindObjectOfType<MC_Bin>();

	/// <summary>
	/// Creates a part of the given type and level through the grid, passing false as the third
	/// argument, and returns its MC_Part component.
	/// </summary>
	static MC_Part Part(T type, int level = 1) => Grid.AddPart(type, level, false).GetComponent<MC_Part>();

	/// <summary>
	/// Passing step false leaves the first frame unrun, so a test can add listeners before it, as
	/// FirstFrameStartsTheDragTutorialOnce does.
	/// </summary>
	static void Load(int wans = 20, bool step = true)
	{
		Host.Scene("circuit", CircuitScene.Build);
		MC_WanManager.Instance.Current = wans;
		if (step)
			Host.Step();
	}

	[Fact]
	public void BuyButtonBuysALampAtTheFirstSlot()
	{
		Host.Reset();
		Load();
		MC_TutorialController.Instance.tutBlocks[2].SetActive(true);
		Host.Step();
		Assert.Equal("10", buy.costTxt.text);
		Assert.True(buy.button.interactable);
		Assert.Equal(Color.green, buy.GetComponentInParent<Image>().color);
		buy.button.onClick.Invoke();
		MC_Part lamp = Object.FindObjectsOfType<MC_Part>().Single();
		Assert.Equal(T.LAMP, lamp.type);
		// One buy at the price of 10 takes the balance from 20 to 10.
		Assert.Equal(10, MC_WanManager.Instance.Current);
		Assert.Same(Grid.gridSlots[0], lamp.slot);
		Assert.Equal(Grid.gridSlots[0].position, lamp.transform.position);
		Assert.Equal("SFX_4", MC_AudioController.Instance.source.Played.Single().clip.name);
		// Analytics events are stored as (event name, parameter name, value) tuples, and the buy
		// is the latest one.
		Assert.Equal(("part_bought", "part_type", (object)"LAMP"), FirebaseAnalytics.Events.Last());
	}

	[Fact]
	public void BuyAtZeroWansRefundsAndShortWansWarns()
	{
		Host.Reset();
		Load(0);
		buy.button.onClick.Invoke();
		// At zero wans one click still leaves the balance at 10, which is the refund in the test
		// name, and the buy display stays hidden.
		Assert.Equal(10, MC_WanManager.Instance.Current);
		Assert.False(MC_PlayerUI.Instance.buyDisplay.activeSelf);
		MC_WanManager.Instance.Current = 5;
		buy.button.onClick.Invoke();
		// With 5 wans, below the price, the click shows the warning and creates no part; a frame
		// later the button is no longer interactable.
		Assert.True(MC_PlayerUI.Instance.notEnoughWarning.activeSelf);
		Assert.Empty(Object.FindObjectsOfType<MC_Part>());
		Host.Step();
		Assert.False(buy.button.interactable);
	}

	/// <summary>
	/// The last case expects the price to stop at int.MaxValue instead of wrapping.
	/// </summary>
	[Theory]
	[InlineData(0, 10)]
	[InlineData(3, 640)]
	[InlineData(2, 40960)]
	[InlineData(11, 488281240)]
	[InlineData(41, int.MaxValue)]
	public void PriceFollowsTheTransformersUnlocked(int unlocked, int cost)
	{
		Host.Reset();
		Load(1);
		MC_Part tr = Part(T.TRANSFORMER);
		// Lists the same transformer once per loop pass, so the count rises without placing more
		// parts.
		for (int i = 0; i < unlocked; i++)
			Grid.addedParts.Add(new MC_GridSlotItem { item = tr });
		buy.button.onClick.Invoke();
		Assert.Equal(cost, buy.cost);
	}

	[Fact]
	public void GridDocksALampAndATransformerReplacesIt()
	{
		Host.Reset();
		Load();
		MC_Part lamp = Grid.AddPart(T.LAMP).GetComponent<MC_Part>();
		Assert.False(lamp.GetComponent<Collider>().enabled);
		// The collider is off right after AddPart and is on after half a second of frames.
		Host.StepSeconds(0.5f);
		Assert.True(lamp.GetComponent<Collider>().enabled);
		Send(Grid.gridSlots[1], lamp);
		Host.Step();
		Assert.Equal(new[] { false, true, false }, Grid.slotOccupied);
		Assert.Same(Grid.gridSlots[1], lamp.transform.parent);
		Assert.False(MC_Particle_Spawner.Instance.particleLevels[1].activeSelf);
		// Sends a trigger from a new collider to slot 1, and the lamp must survive it.
		Grid.gridSlots[1].SendMessage("OnTriggerEnter", new GameObject("shot").AddComponent<BoxCollider>());
		Host.Step();
		Assert.True(lamp != null);
		MC_Part tr = Part(T.TRANSFORMER);
		Send(Grid.gridSlots[1], tr);
		Host.Step();
		// The overloaded == treats a destroyed object as null, so this shows the transformer
		// destroyed the lamp it replaced.
		Assert.True(lamp == null);
		var slot = Grid.gridSlots[1].GetComponent<MC_GridSlot>();
		Assert.Same(tr, slot.slottedPart);
		Assert.Same(Grid.gridSlots[1], tr.transform.parent);
		Assert.Same(tr, Grid.addedParts.Single().item);
		Assert.Equal(0f, MC_PlayerUI.Instance.fillImage.fillAmount);
		Assert.Equal(1, MC_Managers.Instance.GetTransformersUnlocked);
		GameObject old = tr.gameObject;
		MC_Part next = Part(T.LAMP);
		slot.ReplaceAttachedItem(next);
		Host.Step();
		Assert.True(old == null && slot.slottedPart == next);
	}

	[Fact]
	public void PartMovedToAnotherSlotIsListedOnceAndFreesItOnRemoval()
	{
		Host.Reset();
		Load();
		MC_Part lamp = Part(T.LAMP);
		Send(Grid.gridSlots[1], lamp);
		Host.Step();
		Send(Grid.gridSlots[2], lamp);
		Host.Step();
		// After a move from slot 1 to slot 2 the part is listed only once, with the new slot.
		Assert.Same(Grid.gridSlots[2], Grid.addedParts.Single().itemSlot);
		Grid.RemoveSlot(lamp);
		Assert.Equal(new[] { false, false, false }, Grid.slotOccupied);
	}

	[Fact]
	public void BoostTutorialLampMergesAndRemoveSlotFreesTheSlot()
	{
		Host.Reset();
		Load();
		MC_TutorialController.Instance.onBoostTutEnded.Invoke(false);
		MC_Part free = Object.FindObjectsOfType<MC_Part>().Single();
		Assert.Equal(1, free.currentLevel);
		Assert.True(free.GetComponent<Collider>().enabled);
		MC_Part other = Part(T.LAMP);
		Send(Grid.gridSlots[2], other);
		Host.Step();
		Grid.OnMergeParts(free, other);
		Assert.Same(Grid.gridSlots[2], free.transform.parent);
		Assert.Equal(2, other.currentLevel);
		Grid.RemoveSlot(other);
		Host.Step();
		Assert.False(Grid.slotOccupied[2]);
		Assert.True(other == null);
	}

	[Fact]
	public void DockingOnAnUnknownSlotMarksTheFirstSlot()
	{
		Host.Reset();
		Load();
		// A transform that is not one of the grid slots still marks slot 0 as occupied.
		Grid.DockPart(Part(T.LAMP), new GameObject("elsewhere").transform);
		Assert.Equal(new[] { true, false, false }, Grid.slotOccupied);
	}

	static MC_Part Glow()
	{
		MC_Part p = Part(T.LAMP);
		p.name = "mat_glow";
		p.data.cash = 25;
		return p;
	}

	[Fact]
	public void BinSellsAPartReleasedOverIt()
	{
		Host.Reset();
		Load();
		MC_Part p = Glow();
		Send(Bin, p);
		Host.MouseUp(Vector3.zero);
		Host.Step();
		Assert.Equal(25, MC_PartsManager.Instance.money);
		Assert.Equal("£25", Bin.incomeFXTxt.text);
		Assert.True(Bin.incomeFX.activeSelf);
		Assert.True(p == null);
		Host.StepSeconds(0.7f);
		Assert.False(Bin.incomeFX.activeSelf);
		// A second mouse-up after the sold part is gone must not sell again, so the balance stays
		// 25.
		Host.MouseUp(Vector3.zero);
		Host.Step();
		Assert.Equal(25, MC_PartsManager.Instance.money);
	}

	[Fact]
	public void BinSellsNothingAfterThePartLeaves()
	{
		Host.Reset();
		Load();
		MC_Part p = Glow();
		Send(Bin, p);
		Send(Bin, p, "OnTriggerExit");
		Host.MouseUp(Vector3.zero);
		Host.Step();
		Assert.Equal(0, MC_PartsManager.Instance.money);
		// Once OnTriggerExit has been sent, the release sells nothing and the part is not
		// destroyed.
		Assert.True(p != null);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void FirstFrameStartsTheDragTutorialOnce()
	{
		Host.Reset();
		Load(step: false);
		var tut = MC_TutorialController.Instance;
		bool raised = false;
		tut.onDragTutStarted.AddListener(b => raised = b);
		Host.Step();
		Assert.True(raised);
		Assert.True(tut.tutBlocks[0].activeSelf);
		Assert.False(tut.tutPanel.activeSelf);
		Assert.Equal(("drag_tut_started", "level_no", (object)1), FirebaseAnalytics.Events.Single());
		// Turning the panel back on is undone one frame later, and no second analytics event is
		// logged, so the tutorial starts only once.
		tut.tutPanel.SetActive(true);
		Host.Step();
		Assert.False(tut.tutPanel.activeSelf);
		Assert.Single(FirebaseAnalytics.Events);
	}

	[Fact]
	public void ZoneUnlocksMoveTheCameraAndRaiseThePrice()
	{
		Host.Reset();
		Load();
		Transform cam = Object.FindObjectOfType<MC_Camera>().transform;
		MC_Managers.Instance.onZoneUnlocked.Invoke();
		Host.StepSeconds(1.1f);
		Assert.Equal(new Vector3(0f, 0f, 5f), cam.localPosition);
		MC_Managers.Instance.onZoneUnlocked.Invoke();
		Host.StepSeconds(1.1f);
		Assert.Equal(new Vector3(12f, 0f, 9.5f), cam.localPosition);
		Assert.Equal(160, buy.cost);
	}

	[Fact]
	public void IncomeTotalsLampsByLevel()
	{
		Host.Reset();
		Load();
		var inc = new GameObject("i").AddComponent<IncomeRateCalculator>();
		inc.activeSlottedParts = new() { Part(T.LAMP), Part(T.LAMP, 2), Part(T.TRANSFORMER) };
		Host.Step();
		Assert.Equal(38, Host.Get<int>(inc, "totalIncome"));
		// The average is the total income divided by the time since the level loaded, compared to
		// three decimal places.
		Assert.Equal(38 / Time.timeSinceLevelLoad, Host.Get<float>(inc, "averageIncomePerSecond"), 3);
	}
}
