/*
 * Assembles one scene holding many small camera, input, effect and physics components, then drives
 * each one with input, time steps or direct calls and prints the resulting positions, flags and
 * values. Build gives every component only the fields it reads. It uses tiny helpers that create a
 * transform at a point, add a component on the same or a fresh object, and find the first instance
 * of a type. Run works through the components in a fixed order and prints after each group, so the
 * rig, runner and ragdoll are read only after the steps that move or change them.
 */
using System;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using PathCreation;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;

public static class ComponentsScene
{
	/// <summary>
	/// Position is set after parenting, so (x, y, 0) is in world space whatever the parent is.
	/// </summary>
	public static Transform Obj(float x = 0, float y = 0, Transform parent = null)
	{
		var t = new GameObject().transform;
		t.SetParent(parent);
		t.position = new Vector3(x, y);
		return t;
	}
	/// <summary>
	/// Adds T on a fresh object at the origin under parent; With extends any Component, so calls
	/// chain onto the same GameObject, for example BoxCollider then OnClickEvent.
	/// </summary>
	static T Add<T>(Transform parent = null) where T : Component => Obj(0, 0, parent).With<T>();
	static T With<T>(this Component c) where T : Component => c.gameObject.AddComponent<T>();
	/// <summary>
	/// Returns the first object of type T found in the scene, or null when none exists.
	/// </summary>
	static T F<T>() => GameObject.FindObjectOfType<T>();
	static void P(string s) => Console.WriteLine(s);

	public static void Build() => Host.Scene("components", () =>
	{
		// The player sits at (2, 3) and is tagged Player; the rig targets it, and Run prints the
		// rig position after 30 steps.
		var player = Obj(2, 3); player.tag = "Player"; player.With<ControlleCubeBehaviour>();
		// The camera is a child of the rig, which is placed 10 units back along z.
		var rig = Add<CameraControllerRig>(); Add<Camera>(rig.transform); rig.transform.position = Vector3.forward * -10;
		// Host.Set writes the rig's camZoomExplodeDuration field by name, here to 0.1 s.
		rig.targets = new List<GameObject> { player.gameObject }; Host.Set(rig, "camZoomExplodeDuration", 0.1f);
		Obj(5).With<PathCreator>().bezierPath = new BezierPath(new[] { Vector3.zero, Vector3.right });
		Add<CameraFollowPath>();
		var drag = Add<DragCamera>(); drag.sensitivity = drag.smoothSpeed = 0.1f;
		var look = Add<LookAtScript>(); look.m_Target = Obj(10); look.m_Speed = 5;
		var click = Add<BoxCollider>().With<OnClickEvent>();
		click.OnClick.AddListener(() => Debug.Log("click"));
		Add<OnImageClick>().onClick = click.OnClick;
		Add<CursorScript>();
		Add<PlayParticle>().ps = Add<ParticleSystem>();
		var sky = Add<Dropdown>().With<SkyboxChanger>(); sky.Skyboxes = new[] { new Material { name = "Day" }, new Material { name = "Night" } };
		sky.With<SkyboxRotator>().RotationPerSecond = 10;
		// A 2x2 texture whose pixel i has red value i (0 to 3), so the red of the destination's
		// first pixel printed by Run names the source pixel it matches.
		var tex = new Texture2D(2, 2); tex.SetPixels(Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => new Color(i, 0, 0)));
		// Source and destination are the same MeshRenderer, whose shared material holds the
		// texture.
		var copy = Add<TextureCopy>(); (copy.sourceObject = copy.destinationObject = Add<MeshRenderer>()).sharedMaterial = new Material { mainTexture = tex };
		Add<ClothHandler>().With<Cloth>().coefficients = new[] { new ClothSkinningCoefficient { maxDistance = 1 } };
		// The runner is a Player-tagged, gravity-free Rigidbody with ZigZagMotion and jumpForce 5,
		// plus a child body whose Rigidbody starts kinematic.
		var run = Add<BoxCollider>().With<Rigidbody>(); run.tag = "Player"; run.useGravity = false;
		run.With<ZigZagMotion>().jumpForce = 5; Add<BoxCollider>(run.transform).With<Rigidbody>().isKinematic = true;
		Add<WallTrigger>();
		// The bone is a kinematic Rigidbody with a disabled collider under the Ragdoll object,
		// which also gets an Animator and its own Rigidbody. GetComponentsInChildren lists the
		// parent first, so the bone is index 1.
		var bone = Add<Rigidbody>(Add<Ragdoll>().transform); bone.isKinematic = true;
		bone.With<BoxCollider>().enabled = false; F<Ragdoll>().With<Animator>().With<Rigidbody>();
	});

	public static void Run()
	{
		Host.Reset();
		Build();
		var rig = F<CameraControllerRig>();
		// The mouse is pressed at x 50, then 30 steps pass before the rig position is read.
		Host.MouseDown(Vector3.right * 50); Host.Step(30);
		P($"rig on (2, 3) {rig.transform.position}");
		rig.moveX = true; Host.Step(30);
		P($"moveX {rig.transform.position}");
		// Resets the rig's start position and size and moves the mouse to the origin, then runs 60
		// steps before reading the camera, path follower, drag camera and look-at rotation.
		rig.SetStartPositionAndSize(); Host.MouseMove(Vector3.zero); Host.Step(60);
		P($"explode {F<Camera>().transform.position}, path {F<CameraFollowPath>().transform.position}, drag {F<DragCamera>().transform.position}, look {F<LookAtScript>().transform.eulerAngles}");
		Host.Click(F<OnClickEvent>().gameObject); F<OnImageClick>().OnPointerDown(null);
		// A timed destroy of 1 s; Run prints temp == null at the end, after the later timed steps.
		var temp = Add<DestroyScript>(); temp.Destroy(1f);
		// Play(0.5f) is called, and isPlaying is sampled 0.25 s and 0.55 s afterwards.
		F<PlayParticle>().Play(0.5f); Host.StepSeconds(0.25f); var early = F<ParticleSystem>().isPlaying; Host.StepSeconds(0.3f);
		Add<TriggerHaptic>().triggerHaptic(HapticTypes.Success);
		P($"cursor {Cursor.lockState} {Cursor.visible}, particles {early}/{F<ParticleSystem>().isPlaying}, haptic {MMVibrationManager.Played[0]}");
		F<Dropdown>().value = 1; F<SkyboxChanger>().ChangeSkybox();
		F<SkyboxRotator>().ToggleSkyboxRotation(); Host.Step();
		var ch = F<ClothHandler>(); var cloth = F<Cloth>(); ch.ApplyFabric();
		// A single default coefficient replaces the applied one before ResetCoefficients, so the
		// printed maxDistance is whatever the reset writes.
		cloth.coefficients = new ClothSkinningCoefficient[1]; ch.ResetCoefficients();
		var sky = RenderSettings.skybox;
		P($"sky {string.Join("/", F<Dropdown>().options)}: {sky.name} {sky.GetFloat("_Rotation")}; cloth {cloth.clothSolverFrequency} {cloth.coefficients[0].maxDistance}");
		var run = F<ZigZagMotion>(); var body = run.transform.GetChild(0); var wall = F<WallTrigger>(); var hit = run.GetComponent<Collider>();
		P($"mirror[0] = source[{((Texture2D)F<TextureCopy>().destinationObject.material.mainTexture).GetPixels()[0].r}]; runner {run.transform.position}, body {body.localPosition}");
		// OnTriggerStay with the runner's collider, then 30 steps, then the exit message.
		wall.SendMessage("OnTriggerStay", hit); Host.Step(30);
		P($"wall push {run.transform.position}, zigzag {run.enableZigZag}");
		wall.SendMessage("OnTriggerExit", hit);
		while (body.GetComponent<Rigidbody>().isKinematic) Host.Step();
		P($"zigzag {run.enableZigZag}; jump at {Time.time} s");
		F<Ragdoll>().ActivateRagdoll(); var bone = F<Ragdoll>().GetComponentsInChildren<Rigidbody>()[1];
		P($"ragdoll collider {bone.GetComponent<Collider>().enabled}, kinematic {bone.isKinematic}, animator {F<Animator>().enabled}; destroyed {temp == null}");
		// Four points on a unit square, sampled at parameter 1 closed and open.
		var pts = new List<Transform> { Obj(), Obj(1), Obj(1, 1), Obj(0, 1) };
		P($"spline {Spline.GetSplinePosition(pts, 1, true)} {Spline.GetSplinePosition(pts, 1, false)}; 270 -> {EulerToNegative.Convert(270)}");
	}
}
