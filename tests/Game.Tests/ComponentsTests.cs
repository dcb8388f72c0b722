/*
 * Checks scene components one at a time. Each test resets the host, builds the shared components
 * scene, finds the component it needs, drives it with simulated frames, input or direct calls, and
 * asserts on transforms, flags and recorded outputs. The spline and Euler tests call static
 * helpers and build no scene. Dispose runs after every test, so any exception the host recorded
 * fails that test even when its assertions passed.
 */
using System;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class ComponentsTests : IDisposable
{
	public void Dispose() => Assert.Empty(Host.Exceptions);

	/// <summary>
	/// Returns the first object of type T found in the current scene; if there are several, the
	/// test gets whichever one the lookup returns first.
	/// </summary>
	static T F<T>() => GameObject.FindObjectOfType<T>();

	/// <summary>
	/// Compares by distance rather than by exact equality, and the failure message shows the actual
	/// vector.
	/// </summary>
	static void Near(Vector3 want, Vector3 got, float tol = 0.01f) => Assert.True(Vector3.Distance(want, got) < tol, $"{got}");

	/// <summary>
	/// The four corners of a unit square in order, (0,0), (1,0), (1,1), (0,1), used as spline
	/// control points.
	/// </summary>
	static List<Transform> Square() => new List<Transform> { ComponentsScene.Obj(), ComponentsScene.Obj(1), ComponentsScene.Obj(1, 1), ComponentsScene.Obj(0, 1) };

	[Fact]
	public void RigFollowsActiveTargetsThenTimedMove()
	{
		Host.Reset();
		ComponentsScene.Build();
		var rig = F<CameraControllerRig>();
		var off = ComponentsScene.Obj(50, 50).gameObject;
		// The target is disabled before it is added, so the first position check holds only if
		// inactive targets do not pull the rig toward (50,50).
		off.SetActive(false);
		rig.targets.Add(off);
		F<ControlleCubeBehaviour>().playerMovement.targetSize = 1;
		// Sets the private field by name so that the zoom finishes within the 0.6 s waited below.
		Host.Set(rig, "camZoomExplodeDuration", 0.5f);
		Host.Step();
		Near(new Vector3(0, 3, -10), rig.transform.position);
		rig.moveX = true;
		Host.StepSeconds(3);
		Near(new Vector3(2, 3, -10), rig.transform.position, 0.05f);
		rig.targets.Clear();
		// With the target list emptied, the reset should leave the child camera at the rig
		// position plus (0,5,-2) once the 0.5 s duration has run out.
		rig.SetStartPositionAndSize();
		Host.StepSeconds(0.6f);
		Near(rig.transform.position + new Vector3(0, 5, -2), rig.GetComponentInChildren<Camera>().transform.position, 0.05f);
	}

	[Fact]
	public void FollowPathStartsOnThePathStartWithItsRotation()
	{
		Host.Reset();
		ComponentsScene.Build();
		var cam = F<CameraFollowPath>();
		Host.Step();
		Near(new Vector3(5, 0), cam.transform.position);
		Near(new Vector3(0, 90), cam.transform.eulerAngles);
	}

	[Fact]
	public void DragPansOppositeAndLookAtTurns()
	{
		Host.Reset();
		ComponentsScene.Build();
		Host.MouseDown(new Vector3(500, 0));
		Host.Step();
		Host.MouseMove(new Vector3(300, 40));
		Host.Step();
		// Dragging from x 500 to x 300 moves the camera 2 units toward +x, opposite to the
		// 200-pixel leftward drag, while the 40-pixel vertical part leaves y at 0.
		Near(new Vector3(2, 0), F<DragCamera>().transform.position);
		Host.StepSeconds(2);
		Assert.Equal(90f, F<LookAtScript>().transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ClickPressAndCursor()
	{
		Host.Reset();
		ComponentsScene.Build();
		int n = 0;
		F<OnClickEvent>().OnClick.AddListener(() => n++);
		Host.Click(F<OnClickEvent>().gameObject);
		Assert.Equal(1, n);
		// A pointer-down on the image raises the same listener a second time, taking the counter
		// from 1 to 2.
		F<OnImageClick>().OnPointerDown(new PointerEventData());
		Assert.Equal(2, n);
		Host.Step();
		// One frame after setup the cursor should be locked and hidden.
		Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
	}

	[Fact]
	public void ParticleAfterDelayAndHaptic()
	{
		Host.Reset();
		ComponentsScene.Build();
		var pp = F<PlayParticle>();
		pp.Play(0.5f);
		// 0.45 s falls just short of the 0.5 s delay and a further 0.1 s passes it, which brackets
		// the start time.
		Host.StepSeconds(0.45f);
		Assert.False(pp.ps.isPlaying);
		Host.StepSeconds(0.1f);
		Assert.True(pp.ps.isPlaying);
		pp.gameObject.AddComponent<TriggerHaptic>().triggerHaptic(HapticTypes.Warning);
		Assert.Equal(new[] { HapticTypes.Warning }, MMVibrationManager.Played);
	}

	[Fact]
	public void SkyboxChosenAndRotatedFromTime()
	{
		Host.Reset();
		ComponentsScene.Build();
		var sc = F<SkyboxChanger>();
		var dd = F<Dropdown>();
		Assert.Equal(new[] { "Day", "Night" }, dd.options);
		// Index 1 picks the second option, so the skybox applied must be the second entry of
		// Skyboxes.
		dd.value = 1;
		sc.ChangeSkybox();
		Assert.Same(sc.Skyboxes[1], RenderSettings.skybox);
		var rot = F<SkyboxRotator>();
		Host.Step(60);
		rot.ToggleSkyboxRotation();
		Host.Step(60);
		rot.ToggleSkyboxRotation();
		Host.Step(60);
		// Over three 60-step intervals with two toggles between them, the accumulated shader
		// rotation must come to 20 degrees, to two decimals.
		Assert.Equal(20f, sc.Skyboxes[1].GetFloat("_Rotation"), 2);
	}

	[Fact]
	public void TextureTurned180AndClothRestored()
	{
		Host.Reset();
		ComponentsScene.Build();
		var tc = F<TextureCopy>();
		var src = (Texture2D)tc.sourceObject.sharedMaterial.mainTexture;
		Host.Step(2);
		var copy = (Texture2D)tc.destinationObject.material.mainTexture;
		// The copy's red values read 3,2,1,0, the reverse of pixel order, which for a 2x2 texture
		// is a half turn.
		Assert.Equal(new float[] { 3, 2, 1, 0 }, Array.ConvertAll(copy.GetPixels(), c => c.r));
		// The copy must be applied twice in two frames, while the source texture is never applied.
		Assert.Equal((2, 0), (copy.ApplyCount, src.ApplyCount));
		var cloth = F<Cloth>();
		var ch = F<ClothHandler>();
		ch.ApplyFabric();
		// Replacing the coefficients with one default entry lets the check show that
		// ResetCoefficients writes maxDistance back to 1.
		cloth.coefficients = new ClothSkinningCoefficient[1];
		ch.ResetCoefficients();
		Assert.Equal((80f, 1f), (cloth.clothSolverFrequency, cloth.coefficients[0].maxDistance));
	}

	[Fact]
	public void ZigZagMovesSwingsSpinsJumps()
	{
		Host.Reset();
		ComponentsScene.Build();
		var z = F<ZigZagMotion>();
		var body = z.transform.GetChild(0);
		var rb = body.GetComponent<Rigidbody>();
		Host.Step(60);
		Near(new Vector3(0, 0, 5), z.transform.position);
		// After 60 steps the body's sideways offset equals 2·sin(1), which is what a sine of
		// amplitude 2 gives one second in, while the root has moved 5 units along z.
		Assert.Equal(Mathf.Sin(1) * 2, body.localPosition.x, 2);
		Assert.Equal(100f, body.localEulerAngles.y, 0);
		while (rb.isKinematic && Time.time < 300) Host.Step();
		Assert.Equal(3, body.GetComponent<Collider>().excludeLayers.value);
		// 4.1 s later the body is kinematic again and its excluded layers are cleared.
		Host.StepSeconds(4.1f);
		Assert.True(rb.isKinematic);
		Assert.Equal(0, body.GetComponent<Collider>().excludeLayers.value);
	}

	[Fact]
	public void WallPushesPlayerLeftPausingZigZag()
	{
		Host.Reset();
		ComponentsScene.Build();
		var z = F<ZigZagMotion>();
		var wall = F<WallTrigger>();
		// A yaw of 90 degrees makes the object face +x, so its left is +z, which matches the
		// expected velocity of (0,0,10).
		z.transform.rotation = Quaternion.Euler(0, 90, 0);
		wall.SendMessage("OnTriggerStay", z.GetComponent<Collider>());
		Near(new Vector3(0, 0, 10), z.GetComponent<Rigidbody>().velocity);
		Host.Step();
		Assert.Equal(0f, z.transform.GetChild(0).localPosition.x);
		wall.SendMessage("OnTriggerExit", z.GetComponent<Collider>());
		Assert.True(z.enableZigZag);
		var body = z.transform.GetChild(0).GetComponent<Collider>();
		// Tagging the child's collider as Player shows that the body collider, and not only the
		// root collider, pauses and resumes the zigzag.
		body.tag = "Player";
		wall.SendMessage("OnTriggerStay", body);
		Assert.False(z.enableZigZag);
		wall.SendMessage("OnTriggerExit", body);
		Assert.True(z.enableZigZag);
	}

	[Fact]
	public void RagdollFreesBodiesAndDestroyTimer()
	{
		Host.Reset();
		ComponentsScene.Build();
		var doll = F<Ragdoll>();
		var bone = doll.transform.GetChild(0);
		doll.ActivateRagdoll();
		Assert.Equal((true, false), (bone.GetComponent<Collider>().enabled, bone.GetComponent<Rigidbody>().isKinematic));
		// The root rigidbody becomes kinematic and the animator is disabled, while each bone is
		// freed.
		Assert.Equal((true, false), (doll.GetComponent<Rigidbody>().isKinematic, doll.GetComponent<Animator>().enabled));
		var d = doll.gameObject.AddComponent<DestroyScript>();
		d.Destroy(1f);
		Host.StepSeconds(0.9f);
		// Unity's overloaded equality reports a destroyed component as null, so these checks
		// bracket the 1 s destroy delay between 0.9 s and 1.1 s.
		Assert.False(d == null);
		Host.StepSeconds(0.2f);
		Assert.True(d == null);
	}

	[Fact]
	public void SplineLoopWrapsAtEnds()
	{
		Host.Reset();
		var w = Square();
		// On the looped square, t 0.125 gives (0.5,-0.125). That is what a uniform Catmull-Rom
		// segment gives halfway between (0,0) and (1,0) with (0,1) wrapped in as the previous
		// point: y = 0.5·(-0.5 + 0.25) = -0.125.
		Near(new Vector3(0.5f, -0.125f), Spline.GetSplinePosition(w, 0.125f, true));
		Near(new Vector3(-0.125f, 0.5f), Spline.GetSplinePosition(w, 0.875f, true));
		// At t 1 the looped curve returns to the first point.
		Near(Vector3.zero, Spline.GetSplinePosition(w, 1, true));
	}

	[Fact]
	public void SplineCatmullRomClampsAtEnds()
	{
		Host.Reset();
		var w = Square();
		Near(new Vector3(1.125f, 0.5f), Spline.GetSplinePosition(w, 0.375f, false));
		// Without looping the expected y halves to -0.0625. This matches the same formula with
		// (0,0) repeated as its own previous point: 0.5·(-0.25 + 0.125).
		Near(new Vector3(0.5f, -0.0625f), Spline.GetSplinePosition(w, 0.125f, false));
		Near(new Vector3(-0.0625f, 1), Spline.GetSplinePosition(w, 0.875f, false));
		// At t 1 the open curve ends on the last point, (0,1), instead of wrapping to the first.
		Near(new Vector3(0, 1), Spline.GetSplinePosition(w, 1, false));
	}

	[Fact]
	public void EulerToNegativeFrom270()
	{
		Host.Reset();
		Assert.Equal(-90f, EulerToNegative.Convert(270));
		// 269.5 comes back unchanged, so the switch to negative angles starts at 270.
		Assert.Equal(269.5f, EulerToNegative.Convert(269.5f));
	}
}
