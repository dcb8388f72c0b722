/*
 * Builds a small circuit scene in code and drives it through a scripted session, printing one
 * console line per stage. Build creates one manager object carrying the game's singleton
 * components, then a tutorial, a three-slot grid with lamp and transformer templates, a bin, a
 * camera and a lamp buy button. It keeps the button and bin in static fields. Run loads the scene
 * with Build and reads the singletons through Instance. It then presses buy, docks, replaces,
 * merges, sends parts to the bin, raises zone unlocks and measures income, in that order, so each
 * stage works on the parts and balance left by the one before.
 */
using System.Linq;
using Firebase.Analytics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using static System.Console;
using T = MC_Part.MC_PartType;

public static class CircuitScene
{
	/// <summary>
	/// Static so Run can reach the button created inside Build, which is passed as a delegate and
	/// returns nothing.
	/// </summary>
	public static MC_BuyButton buy;
	static MC_Bin bin;

	/// <summary>
	/// Passing false creates objects that start inactive, such as the release instruction, the
	/// not-enough warning and the bin effect, which Run later reads with activeSelf.
	/// </summary>
	static GameObject Go(string n, bool on = true)
	{
		var g = new GameObject(n);
		g.SetActive(on);
		return g;
	}

	/// <summary>
	/// Each part template gets a tag equal to its prefab name, a BoxCollider and an MC_Part of the
	/// given type; Send later passes that collider into trigger messages.
	/// </summary>
	static GameObject Part(string tag, T type)
	{
		var g = Host.Prefab(tag);
		g.tag = tag;
		g.AddComponent<BoxCollider>();
		g.AddComponent<MC_Part>().type = type;
		return g;
	}

	public static void Build()
	{
		var m = Go("M");
		m.AddComponent<MC_Managers>();
		// The wans counter starts at 20, the budget that the later buy presses draw on.
		m.AddComponent<MC_WanManager>().Current = 20;
		m.AddComponent<MC_FirebaseController>();
		m.AddComponent<MC_PartsManager>();
		var au = m.AddComponent<MC_AudioController>();
		au.source = m.AddComponent<AudioSource>();
		// A single clip named SFX_4; Run prints the name of the first clip the source played.
		au.clips = new[] { new AudioClip { name = "SFX_4" } };
		// Three particle level objects; Run reads index 1 after docking into slot 1.
		m.AddComponent<MC_Particle_Spawner>().particleLevels = new[] { Go("b"), Go("l"), Go("t") };
		m.AddComponent<MC_UIPanelController>().releaseInstruction = Go("r", false);
		var ui = m.AddComponent<MC_PlayerUI>();
		ui.buyDisplay = Go("d");
		ui.notEnoughWarning = Go("w", false);
		ui.fillImage = m.AddComponent<Image>();
		var tut = Go("t").AddComponent<MC_TutorialController>();
		tut.tutPanel = Go("p");
		// Four tutorial blocks, all hidden; Run activates block 2 before the next step.
		tut.tutBlocks = Enumerable.Range(0, 4).Select(i => Go("b", false)).ToArray();
		var grid = Go("g").AddComponent<MC_GridController>();
		grid.lampObject = Part("Lamp", T.LAMP);
		grid.transformerObject = Part("Transformer", T.TRANSFORMER);
		// Three slots named S0 to S2, with slotOccupied sized to match, so index i in both arrays
		// refers to the same slot.
		grid.gridSlots = Enumerable.Range(0, 3).Select(i => Go("S" + i).AddComponent<MC_GridSlot>().transform).ToArray();
		grid.slotOccupied = new bool[3];
		bin = Go("bin").AddComponent<MC_Bin>();
		bin.incomeFX = Go("fx", false);
		bin.incomeFXTxt = bin.incomeFX.AddComponent<TextMeshPro>();
		Go("c").AddComponent<MC_Camera>();
		buy = Go("Buy").AddComponent<MC_BuyButton>();
		// Parenting the button under an Image lets Run find that Image with GetComponentInParent
		// and compare its colour with green.
		buy.transform.parent = Go("p").AddComponent<Image>().transform;
		buy.type = T.LAMP;
		buy.cost = 10;
		buy.button = buy.gameObject.AddComponent<Button>();
		buy.costTxt = buy.gameObject.AddComponent<TextMeshProUGUI>();
	}

	/// <summary>
	/// Takes the last MC_Part of the type in FindObjectsOfType order, which Run treats as the part
	/// just created; Last throws InvalidOperationException if there is none.
	/// </summary>
	static MC_Part Newest(T type) => Object.FindObjectsOfType<MC_Part>().Last(p => p.type == type);

	/// <summary>
	/// Delivers a trigger message to c with the part's collider as argument; m defaults to
	/// OnTriggerEnter and can name OnTriggerExit instead.
	/// </summary>
	public static void Send(Component c, MC_Part p, string m = "OnTriggerEnter") => c.SendMessage(m, p.GetComponent<Collider>());

	public static void Run()
	{
		Host.Reset();
		Host.Scene("circuit", Build);
		var g = MC_GridController.Instance;
		var tut = MC_TutorialController.Instance;
		var ui = MC_PlayerUI.Instance;
		var w = MC_WanManager.Instance;
		Host.Step(2);
		WriteLine($"panel {tut.tutPanel.activeSelf}, {FirebaseAnalytics.Events.Last()}");
		tut.tutBlocks[2].SetActive(true);
		Host.Step();
		WriteLine($"'{buy.costTxt.text}' {buy.button.interactable}, green {buy.GetComponentInParent<Image>().color == Color.green}");

		buy.button.onClick.Invoke();
		// The lamp comes from the buy press, while the transformer is added to the grid directly
		// so there is a second part to drop onto the lamp's slot.
		MC_Part lamp = Newest(T.LAMP), tr = g.AddPart(T.TRANSFORMER).GetComponent<MC_Part>();
		WriteLine($"bought: wans {w.Current}, {lamp.slot.name}, {FirebaseAnalytics.Events.Last()}, {MC_AudioController.Instance.source.Played[0].clip.name}");
		Host.StepSeconds(0.5f);
		Send(g.gridSlots[1], lamp);
		Host.Step();
		WriteLine($"docked: {g.slotOccupied[1]}, fx {MC_Particle_Spawner.Instance.particleLevels[1].activeSelf}, collider {lamp.GetComponent<Collider>().enabled}");
		// The transformer goes into the slot the lamp holds; the lamp == null check uses Unity's
		// overloaded equality, which is true for a destroyed object.
		Send(g.gridSlots[1], tr);
		Host.Step();
		WriteLine($"replaced {lamp == null}, fill {ui.fillImage.fillAmount}");

		buy.button.onClick.Invoke();
		var lamp2 = Newest(T.LAMP);
		buy.button.onClick.Invoke();
		Write($"price {buy.cost}; at 0: wans {w.Current}, buy UI {ui.buyDisplay.activeSelf}");
		// Sets the balance to 5, below the starting price of 10, before the next press; the
		// warning state is printed after it.
		w.Current = 5;
		buy.button.onClick.Invoke();
		WriteLine($"; 5: warning {ui.notEnoughWarning.activeSelf}");
		Host.StepSeconds(0.5f);

		Send(g.gridSlots[2], lamp2);
		Host.Step();
		tut.onBoostTutEnded.Invoke(false);
		// The newest lamp after the boost-tutorial event is taken as the free part, merged into
		// lamp2, and lamp2 is then removed from its slot.
		var free = Newest(T.LAMP);
		g.OnMergeParts(free, lamp2);
		g.RemoveSlot(lamp2);
		Host.Step();
		WriteLine($"free {free.currentLevel} to {free.transform.parent.name}, level {lamp2.currentLevel}; removed: {g.slotOccupied[2]} {lamp2 == null}");

		free.name = tr.name = "mat_glow";
		free.data.cash = 15;
		Send(bin, free);
		// The first release follows an enter on the bin; the second release comes with nothing
		// entered since.
		Host.MouseUp(Vector3.zero);
		Host.Step();
		WriteLine($"bin: money {MC_PartsManager.Instance.money}, '{bin.incomeFXTxt.text}', {free == null}");
		Host.MouseUp(Vector3.zero);
		Host.Step();
		WriteLine($"release again, nothing over the bin: money {MC_PartsManager.Instance.money}");
		Send(bin, tr);
		// Enter followed at once by exit, so tr is no longer over the bin when the mouse is
		// released.
		Send(bin, tr, "OnTriggerExit");
		Host.MouseUp(Vector3.zero);
		Host.StepSeconds(0.7f);
		WriteLine($"fx {bin.incomeFX.activeSelf}; left: money {MC_PartsManager.Instance.money}");

		// Raises onZoneUnlocked twice, printing the camera position and the buy price 1.1 s after
		// each.
		for (int z = 0; z < 2; z++)
		{
			MC_Managers.Instance.onZoneUnlocked.Invoke();
			Host.StepSeconds(1.1f);
			WriteLine($"zone: camera {Object.FindObjectOfType<MC_Camera>().transform.localPosition}, price {buy.cost}");
		}

		// The calculator is added at runtime with two slotted parts, a level-2 lamp from AddPart
		// and the transformer, and its private totals are read by field name through Host.Get.
		var inc = g.gameObject.AddComponent<IncomeRateCalculator>();
		inc.activeSlottedParts = new() { g.AddPart(T.LAMP, 2).GetComponent<MC_Part>(), tr };
		Host.Step();
		WriteLine($"income {Host.Get<int>(inc, "totalIncome")}: {Host.Get<float>(inc, "averageIncomePerSecond"):0.0}/s");
	}
}
