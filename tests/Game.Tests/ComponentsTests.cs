using System;
using System.Collections.Generic;
using MoreMountains.NiceVibrations;
using PathCreation;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class ComponentsTests
{
	static T Add<T>(float x = 0, float y = 0, Component parent = null) where T : Component
	{
		var t = new GameObject().transform;
		t.SetParent(parent?.transform);
		t.position = new Vector3(x, y);
		return t.gameObject.AddComponent<T>();
	}

	static void Scene(Action build) => Host.Scene("t", build);

	static void Near(Vector3 want, Vector3 got, float tol = 0.01f) => Assert.True(Vector3.Distance(want, got) < tol, $"{got}");

	static ZigZagMotion Runner()
	{
		var rb = Add<Rigidbody>();
		rb.useGravity = false;
		Add<BoxCollider>(0, 0, rb).gameObject.AddComponent<Rigidbody>().isKinematic = true;
		return rb.gameObject.AddComponent<ZigZagMotion>();
	}

	static List<Transform> Square() => new List<Transform> { Add<Camera>().transform, Add<Camera>(1).transform, Add<Camera>(1, 1).transform, Add<Camera>(0, 1).transform };

	[Fact]
	public void RigFollowsActiveTargetsThenTimedMove()
	{
		Host.Reset();
		CameraControllerRig rig = null;
		Scene(() =>
		{
			var player = Add<ControlleCubeBehaviour>(2, 3);
			player.tag = "Player";
			player.playerMovement.targetSize = 1;
			var off = Add<Camera>(50, 50).gameObject;
			off.SetActive(false);
			rig = Add<CameraControllerRig>();
			Add<Camera>(0, 0, rig);
			rig.targets = new List<GameObject> { player.gameObject, off };
			Host.Set(rig, "camZoomExplodeDuration", 0.5f);
		});
		Host.Step();
		Near(new Vector3(0, 3), rig.transform.position);
		rig.moveX = true;
		Host.StepSeconds(3);
		Near(new Vector3(2, 3) * (2 + 1 / 6f), rig.transform.position, 0.05f);
		rig.targets.Clear();
		rig.SetStartPositionAndSize();
		Host.StepSeconds(0.6f);
		Near(rig.transform.position + new Vector3(0, 5, -2), rig.GetComponentInChildren<Camera>().transform.position, 0.05f);
	}

	[Fact]
	public void FollowPathAtDistanceAndOffsets()
	{
		Host.Reset();
		CameraFollowPath cam = null;
		Scene(() =>
		{
			Add<PathCreator>().bezierPath = new BezierPath(new[] { Vector3.zero, new Vector3(10, 0) });
			cam = Add<CameraFollowPath>();
			Host.Set(cam, "distanceTravelled", 4f);
			Host.Set(cam, "posOffset", Vector3.up);
			Host.Set(cam, "eulerOffset", new Vector3(10, 0));
		});
		Host.Step();
		Near(new Vector3(4, 1), cam.transform.position);
		Near(new Vector3(10, 90), cam.transform.eulerAngles);
	}

	[Fact]
	public void DragPansOppositeAndLookAtTurns()
	{
		Host.Reset();
		DragCamera cam = null;
		LookAtScript look = null;
		Scene(() =>
		{
			cam = Add<DragCamera>();
			cam.sensitivity = 0.01f;
			cam.smoothSpeed = 0.5f;
			look = Add<LookAtScript>();
			look.m_Target = Add<Camera>(10).transform;
			look.m_Speed = 5;
		});
		Host.MouseDown(new Vector3(500, 0));
		Host.Step();
		Host.MouseMove(new Vector3(300, 40));
		Host.Step();
		Near(new Vector3(1, 0), cam.transform.position);
		Host.StepSeconds(2);
		Assert.Equal(90f, look.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ClickPressAndCursor()
	{
		Host.Reset();
		var ev = new UnityEngine.Events.UnityEvent();
		int n = 0;
		ev.AddListener(() => n++);
		OnClickEvent click = null;
		OnImageClick image = null;
		Scene(() =>
		{
			(click = Add<BoxCollider>().gameObject.AddComponent<OnClickEvent>()).OnClick = ev;
			(image = Add<Image>().gameObject.AddComponent<OnImageClick>()).onClick = ev;
			Add<CursorScript>();
		});
		Host.Click(click.gameObject);
		Assert.Equal(1, n);
		image.OnPointerDown(new PointerEventData());
		Assert.Equal(2, n);
		Host.Step();
		Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
	}

	[Fact]
	public void ParticleAfterDelayAndHaptic()
	{
		Host.Reset();
		PlayParticle pp = null;
		Scene(() => (pp = Add<PlayParticle>()).ps = pp.gameObject.AddComponent<ParticleSystem>());
		pp.Play(0.5f);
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
		var night = new Material { name = "Night" };
		SkyboxChanger sc = null;
		Scene(() => (sc = Add<Dropdown>().gameObject.AddComponent<SkyboxChanger>()).Skyboxes = new[] { new Material { name = "Day" }, night });
		var dd = sc.GetComponent<Dropdown>();
		Assert.Equal(new[] { "Day", "Night" }, dd.options);
		dd.value = 1;
		sc.ChangeSkybox();
		Assert.Same(night, RenderSettings.skybox);
		var rot = sc.gameObject.AddComponent<SkyboxRotator>();
		rot.RotationPerSecond = 10;
		Host.Step(60);
		rot.ToggleSkyboxRotation();
		Host.Step(60);
		rot.ToggleSkyboxRotation();
		Host.Step(60);
		Assert.Equal(20f, night.GetFloat("_Rotation"), 2);
	}

	[Fact]
	public void TextureTurned180AndClothRestored()
	{
		Host.Reset();
		var src = new Texture2D(4, 2);
		src.SetPixels(Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, i => new Color(i, 0, 0)));
		var dst = new Texture2D(4, 2);
		TextureCopy tc = null;
		Scene(() =>
		{
			tc = Add<TextureCopy>();
			(tc.sourceObject = Add<MeshRenderer>()).sharedMaterial = new Material { mainTexture = src };
			(tc.destinationObject = Add<MeshRenderer>()).sharedMaterial = new Material { mainTexture = dst };
		});
		Host.Step(2);
		var copy = Host.Get<Texture2D>(tc, "destinationEditableTexture");
		Assert.Equal(new float[] { 7, 6, 5, 4, 3, 2, 1, 0 }, Array.ConvertAll(copy.GetPixels(), c => c.r));
		Assert.Equal((2, 0), (copy.ApplyCount, dst.ApplyCount));
		var cloth = tc.gameObject.AddComponent<Cloth>();
		cloth.coefficients = new[] { new ClothSkinningCoefficient { maxDistance = 2 } };
		var ch = tc.gameObject.AddComponent<ClothHandler>();
		ch.ApplyFabric();
		cloth.coefficients = new ClothSkinningCoefficient[1];
		ch.ResetCoefficients();
		Assert.Equal((80f, 2f), (cloth.clothSolverFrequency, cloth.coefficients[0].maxDistance));
	}

	[Fact]
	public void ZigZagMovesSwingsSpinsJumps()
	{
		Host.Reset();
		ZigZagMotion z = null;
		Scene(() => z = Runner());
		var body = z.transform.GetChild(0);
		var rb = body.GetComponent<Rigidbody>();
		Host.Step(60);
		Near(new Vector3(0, 0, 5), z.transform.position);
		Assert.Equal(Mathf.Sin(1) * 2, body.localPosition.x, 2);
		Assert.Equal(100f, body.localEulerAngles.y, 0);
		while (rb.isKinematic && Time.time < 300) Host.Step();
		Assert.Equal(3, body.GetComponent<Collider>().excludeLayers.value);
		Host.StepSeconds(4.1f);
		Assert.True(rb.isKinematic);
		Assert.Equal(0, body.GetComponent<Collider>().excludeLayers.value);
	}

	[Fact]
	public void WallPushesPlayerLeftPausingZigZag()
	{
		Host.Reset();
		ZigZagMotion z = null;
		WallTrigger wall = null;
		Scene(() =>
		{
			wall = Add<WallTrigger>();
			z = Runner();
			z.tag = "Player";
			z.transform.rotation = Quaternion.Euler(0, 90, 0);
			z.gameObject.AddComponent<BoxCollider>();
		});
		wall.SendMessage("OnTriggerStay", z.GetComponent<Collider>());
		Near(new Vector3(0, 0, 10), z.GetComponent<Rigidbody>().velocity);
		Host.Step();
		Assert.Equal(0f, z.transform.GetChild(0).localPosition.x);
		wall.SendMessage("OnTriggerExit", z.GetComponent<Collider>());
		Assert.True(z.enableZigZag);
	}

	[Fact]
	public void RagdollFreesBodiesAndDestroyTimer()
	{
		Host.Reset();
		Ragdoll doll = null;
		BoxCollider bone = null;
		Scene(() =>
		{
			(doll = Add<Animator>().gameObject.AddComponent<Ragdoll>()).gameObject.AddComponent<Rigidbody>();
			(bone = Add<BoxCollider>(0, 0, doll)).enabled = false;
			bone.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		});
		doll.ActivateRagdoll();
		Assert.Equal((true, false), (bone.enabled, bone.GetComponent<Rigidbody>().isKinematic));
		Assert.Equal((true, false), (doll.GetComponent<Rigidbody>().isKinematic, doll.GetComponent<Animator>().enabled));
		var d = doll.gameObject.AddComponent<DestroyScript>();
		d.Destroy(1f);
		Host.StepSeconds(0.9f);
		Assert.False(d == null);
		Host.StepSeconds(0.2f);
		Assert.True(d == null);
	}

	[Fact]
	public void SplineLoopWrapsAtEnds()
	{
		Host.Reset();
		var w = Square();
		Near(new Vector3(0.5f, -0.125f), Spline.GetSplinePosition(w, 0.125f, true));
		Near(new Vector3(-0.125f, 0.5f), Spline.GetSplinePosition(w, 0.875f, true));
		Near(Vector3.zero, Spline.GetSplinePosition(w, 1, true));
	}

	[Fact]
	public void SplineCatmullRomClampsAtEnds()
	{
		Host.Reset();
		var w = Square();
		Near(new Vector3(1.125f, 0.5f), Spline.GetSplinePosition(w, 0.375f, false));
		Near(new Vector3(0.5f, -0.0625f), Spline.GetSplinePosition(w, 0.125f, false));
		Near(new Vector3(-0.0625f, 1), Spline.GetSplinePosition(w, 0.875f, false));
		Near(new Vector3(0, 1), Spline.GetSplinePosition(w, 1, false));
	}

	[Fact]
	public void EulerToNegativeFrom270()
	{
		Host.Reset();
		Assert.Equal(-90f, EulerToNegative.Convert(270));
		Assert.Equal(269.5f, EulerToNegative.Convert(269.5f));
	}
}
