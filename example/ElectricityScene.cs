/*
 * Sets up an emitter path with four waypoints fed from one slot, a junction with two exits and a
 * shot prefab, then prints shot, path and slot state at numbered stages. Build must assign pf
 * before any Path call, since Path copies the prefab from it. em must be set before Spawn, which
 * compares against em to choose the list a shot joins. Run goes through emission timing, power
 * off, junction entry, power on, boost clicks and teleporter contact in order, then makes direct
 * calls on two fresh shots.
 */
using System;
using UnityEngine;
using UnityStandIn;

public static class ElectricityScene
{
	/// <summary>
	/// Static so Run and Spawn can reach the objects Build creates.
	/// </summary>
	public static MC_ElectricPath em, jn;
	public static MC_Slot slot;
	public static MC_ElectricShot shot, pf;

	public static void Build()
	{
		// The GameController-tagged object holds three electricity materials named L0 to L2; Mat
		// later prints which one a shot uses.
		new GameObject("GC") { tag = "GameController" }.AddComponent<MC_Colors>().electricityMaterials = Array.ConvertAll(new[] { "L0", "L1", "L2" }, m => new Material { name = m });
		slot = new GameObject("Slot").AddComponent<MC_Slot>();
		slot.hasShot = true;
		(slot.loopObject = new GameObject("Loop")).AddComponent<MC_loopScript>().data.isControllable = true;
		// The prefab gets a collider, a Mesh child and a Spark grandchild with a particle
		// renderer, which Mat reads.
		pf = Host.Prefab("Shot").AddComponent<MC_ElectricShot>();
		pf.col = pf.gameObject.AddComponent<BoxCollider>();
		pf.mesh = Child("Mesh", pf.transform).gameObject;
		Child("Spark", pf.mesh.transform).gameObject.AddComponent<ParticleSystem>().gameObject.AddComponent<ParticleSystemRenderer>();
		pf.emittedSlot = slot;
		// The emitter has no parent, so Path gives it type 0; em is assigned here, before Spawn
		// compares against it.
		slot.electricPath = em = Path("Emitter", null);
		for (int i = 0; i < 4; i++) em.waypoints.Add(Child("WP", em.transform));
		em.speed = 2;
		em.globalSpawnInterval = 1;
		shot = Spawn(em);
		// Junction and both exits share the Holder parent, so Path marks all three as Junction.
		var holder = Child("Holder", Child("Joint", null));
		jn = Path("Junction", holder);
		jn.gameObject.AddComponent<Animator>();
		jn.speed = 7;
		jn.allowedPaths.Add(Path("ExitA", holder));
		jn.allowedPaths.Add(Path("ExitB", holder));
	}

	static Transform Child(string name, Transform parent)
	{
		var t = new GameObject(name).transform;
		t.parent = parent;
		return t;
	}

	static MC_ElectricPath Path(string name, Transform parent)
	{
		var p = Child(name, parent).gameObject.AddComponent<MC_ElectricPath>();
		// A non-null parent selects Junction; otherwise the literal 0 converts to the enum's zero
		// value.
		p.type = parent ? MC_ElectricPath.ElectricPathType.Junction : 0;
		p.objectPrefab = pf.gameObject;
		return p;
	}

	public static MC_ElectricShot Spawn(MC_ElectricPath p)
	{
		// Clones pf and points both path fields at p; shots on em join its objects list, and any
		// other path gets them in junctionObjects.
		var s = UnityEngine.Object.Instantiate(pf);
		s.electricPath = s.instantiatedPath = p;
		(p == em ? p.objects : p.junctionObjects).Add(s.gameObject);
		return s;
	}

	static string Mat(MC_ElectricShot s) => s.mesh.GetComponentInChildren<ParticleSystemRenderer>().sharedMaterial.name;

	/// <summary>
	/// Steps first and reads after, and P's arguments run left to right, so each value in one P
	/// call is taken after the waits of the arguments before it.
	/// </summary>
	static object Wait(float s, Func<object> read)
	{
		Host.StepSeconds(s);
		return read();
	}

	static void P(params object[] text) => Console.WriteLine(string.Concat(text));

	public static void Run()
	{
		Host.Reset();
		Host.Scene("Electricity", Build);
		Host.Step();
		P("1 waypoints ", string.Join(" ", em.waypoints.ConvertAll(w => w.position)), "; hasShot ", slot.hasShot, ", speed ", em.speed);
		slot.hasShot = true;
		// True once the slot no longer has its shot; Run sets hasShot to true before each stage
		// that samples it.
		Func<object> sent = () => !slot.hasShot;
		// Sampled at 0.9 s and again 0.1 s later, on either side of the 1 s interval set in Build.
		P("  next shot by 0.9 s ", Wait(0.9f, sent), ", by 1 s ", Wait(0.1f, sent));

		em.ToggleElectricity(false);
		slot.hasShot = true;
		Host.StepSeconds(3);
		em.UpdateElectricity(2);
		// powerLevel is private and is read by name through Host.Get.
		P("3 off: mesh ", shot.mesh.activeSelf, ", shot in 3 s ", sent(), "; power ", Host.Get<int>(em, "powerLevel"));

		shot.tag = "ElectricShot";
		jn.SendMessage("OnTriggerEnter", shot.col);
		P("2 junction: exit shown ", jn.allowedPaths[0].gameObject.activeSelf, ", anim speed ", jn.GetComponent<Animator>().speed, "; a shot entering it spawns ", Wait(1, () => jn.junctionObjects.Count));

		slot.hasShot = true;
		em.ToggleElectricity(true);
		P("3 on: mesh ", shot.mesh.activeSelf, ", shot sent at once ", sent());

		// Each call clicks the emitter and returns the first shot's speed, so the line shows the
		// speed after each click, after 5 s, and after one more click.
		Func<object> click = () => { Host.Click(em.gameObject); return shot.speed; };
		P("4 boost: 0 -> ", click(), ", again ", click(), ", at 5 s ", Wait(5, () => shot.speed), ", again ", click());

		var tele = new GameObject("Tele") { tag = "teleporter" }.AddComponent<MC_teleporter>();
		shot.SendMessage("OnTriggerEnter", tele.gameObject.AddComponent<BoxCollider>());
		// Existence is sampled 0.2 s and 0.3 s after the teleporter contact.
		P("5 teleporter ", tele.isElectrified, "; listed ", em.objects.Contains(shot.gameObject), ", mesh ", shot.mesh.activeInHierarchy, ", exists at 0.2 s ", Wait(0.2f, () => shot != null), ", 0.3 s ", Wait(0.1f, () => shot != null));
		MC_ElectricShot s1 = Spawn(em), s2 = Spawn(em);
		s1.ToggleMesh(false, slot);
		s2.UpdateSpeed(4);
		s2.BoostSpeed(5);
		P("  ToggleMesh(false) listed ", em.objects.Contains(s1.gameObject), "; speed 4, boost 5: ", s2.speed, " ", s2.isBoosted);
		s2.RemoveBoost();
		s2.SetShotColor(1);
		P("  RemoveBoost: ", s2.speed, " ", s2.isBoosted, "; SetShotColor(1): ", Mat(s2));
	}
}
