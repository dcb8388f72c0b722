/*
 * Drives the electricity emitter, junction and shot components inside a scene loaded by name,
 * reaching them through statically imported scene members. Tests set the slot's hasShot flag to
 * request a shot, step time, and then check which shots the emitter and junction list, whether
 * meshes are shown, and shot speeds. Because Dispose asserts it, every test must also end with the
 * host's exception list empty.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;
using static ElectricityScene;

public class ElectricityTests : System.IDisposable
{
	public void Dispose() => Assert.Empty(Host.Exceptions);

	static void Load() => Host.Scene("Electricity", ElectricityScene.Build);

	[Fact]
	public void EmitterLaysWaypointsAndSpawnsShotsThatEndAndStopThePath()
	{
		Host.Reset();
		Load();
		slot.hasShot = true;
		Host.Step();
		Assert.Equal(new Vector3(0, 0, 6), em.waypoints[3].position);
		Assert.False(slot.hasShot);
		// After the first shot spawns, the emitter's own speed reads 0 and the shot is its only
		// listed object.
		Assert.Equal(0, em.speed);
		Assert.Equal(new[] { shot.gameObject }, em.objects);
		slot.hasShot = true;
		// A second request still stands at 0.9 s and is taken by 1.0 s, which pins the spawn
		// interval between those bounds.
		Host.StepSeconds(0.9f);
		Assert.True(slot.hasShot);
		Host.StepSeconds(0.1f);
		Assert.False(slot.hasShot);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void JunctionHidesExitsFreezesItsAnimatorAndIgnoresAShotEnteringIt()
	{
		Host.Reset();
		Load();
		Host.Step();
		shot.tag = "ElectricShot";
		jn.SendMessage("OnTriggerEnter", shot.col);
		Host.StepSeconds(1);
		// After a shot tagged ElectricShot enters, every allowed exit is hidden, the animator is
		// frozen at speed 0, and the shot is not added to junctionObjects.
		Assert.All(jn.allowedPaths, e => Assert.False(e.gameObject.activeSelf));
		Assert.Equal(0, jn.GetComponent<Animator>().speed);
		Assert.Empty(jn.junctionObjects);
	}

	[Fact]
	public void ToggleElectricityStopsAndRestartsShots()
	{
		Host.Reset();
		Load();
		Host.Step();
		em.ToggleElectricity(false);
		Assert.False(shot.mesh.activeSelf);
		slot.hasShot = true;
		// While the emitter is switched off, a pending request stays unserved for 3 s; switching
		// back on serves it at once.
		Host.StepSeconds(3);
		Assert.True(slot.hasShot);
		em.ToggleElectricity(true);
		Assert.True(shot.mesh.activeSelf);
		Assert.False(slot.hasShot);
		em.UpdateElectricity(2);
		Assert.Equal(2, Host.Get<int>(em, "powerLevel"));
	}

	[Fact]
	public void ClickBoostsShotsOneBoostAtATime()
	{
		Host.Reset();
		Load();
		Host.Step();
		Host.Click(em.gameObject);
		Assert.Equal(10, shot.speed);
		Host.Click(em.gameObject);
		// A click during an active boost changes nothing; after 5 s, a click adds 10 again on top
		// of whatever speed remains.
		Assert.Equal(10, shot.speed);
		Host.StepSeconds(5);
		float after = shot.speed;
		Host.Click(em.gameObject);
		Assert.Equal(after + 10, shot.speed);
	}

	[Fact]
	public void ShotEnteringTeleporterElectrifiesItAndIsRemoved()
	{
		Host.Reset();
		Load();
		Host.Step();
		var tele = new GameObject("Tele") { tag = "teleporter" }.AddComponent<MC_teleporter>();
		shot.SendMessage("OnTriggerEnter", tele.gameObject.AddComponent<BoxCollider>());
		Assert.True(tele.isElectrified);
		Assert.Empty(em.objects);
		Assert.False(shot.gameObject.activeSelf);
		Assert.False(shot.mesh.activeSelf);
		// The shot is hidden at once but destroyed only between 0.2 s and 0.3 s later.
		Host.StepSeconds(0.2f);
		Assert.True(shot != null);
		Host.StepSeconds(0.1f);
		Assert.True(shot == null);
	}

	[Fact]
	public void ToggleMeshFollowsTheLoopDataAndBoostsAddSpeed()
	{
		Host.Reset();
		Load();
		shot.mesh.SetActive(false);
		shot.ToggleMesh(true);
		Assert.True(shot.mesh.activeSelf);
		slot.loopObject.GetComponent<MC_loopScript>().data.isControllable = true;
		// With controllable loop data the hidden shot is dropped from the emitter's list; with
		// non-controllable data a newly spawned shot stays listed but deactivated.
		shot.ToggleMesh(false, slot);
		Assert.Empty(em.objects);
		var kept = Spawn(em);
		slot.loopObject.GetComponent<MC_loopScript>().data.isControllable = false;
		kept.ToggleMesh(false, slot);
		Assert.Equal(new[] { kept.gameObject }, em.objects);
		Assert.False(kept.gameObject.activeSelf);
		kept.UpdateSpeed(4);
		// Speed 4 plus a boost of 5 gives 9; removing the boost restores 4.
		kept.BoostSpeed(5);
		Assert.Equal(9, kept.speed);
		kept.RemoveBoost();
		Assert.Equal((false, 4f), (kept.isBoosted, kept.speed));
	}

	[Fact]
	public void RemovingAJunctionShotTakesTheJunctionsFirstChildOffTheList()
	{
		Host.Reset();
		Load();
		var arc = new GameObject("Arc");
		// Arc is parented before the shot spawns, so it is the junction's first child; removing
		// the shot takes arc off the list and leaves the shot itself listed.
		arc.transform.parent = jn.transform;
		var s = Spawn(jn);
		jn.junctionObjects.Add(arc);
		s.Remove(null);
		Assert.Equal(new[] { s.gameObject }, jn.junctionObjects);
	}
}
