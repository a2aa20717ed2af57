/*
 * Checks the small visual and utility scripts one by one. Each test builds its own objects after
 * Globals is started in the constructor. Scripts are driven by Engine steps or timed runs, and by
 * "OnClick" messages. The asserts read transforms, activity flags, mesh data and counter readings.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VisualTests : GameTest
{
	public VisualTests() { StartGlobals(); }

	[Fact]
	public void DoFlipCoin_TurnsEvery002SecondsWhileActive()
	{
		GameObject coin = Obj("Coin");
		coin.AddComponent<DoFlipCoin>();
		Engine.Step(10);
		// 310 after ten steps, and 300 after two more, means 5° backwards per step. The five steps
		// while inactive add nothing.
		Assert.Equal(310f, coin.transform.localEulerAngles.y, 2);
		coin.active = false;
		Engine.Step(5);
		coin.active = true;
		Engine.Step(2);
		Assert.Equal(300f, coin.transform.localEulerAngles.y, 2);
	}

	[Fact]
	public void PinsAnimRotate_TurnsEveryThirdStepKeepingItsPinsUprightAndStopsWithTimeFrozen()
	{
		MainCamera();
		GameObject ring = Obj("Ring");
		GameObject pin = Obj("Pin", ring, 2f, 0f);
		ring.AddComponent<PinsAnimRotate>().angle = 10f;
		Engine.Step(9);
		// Nine steps give three turns of 10°. The child at (2,0) swings to (2·cos 30°, 2·sin 30°)
		// and stays upright.
		Assert.Equal(new Vector3(0f, 0f, 30f), ring.transform.localEulerAngles);
		Assert.Equal(Vector3.up, pin.transform.up);
		Assert.Equal(new Vector3(2f * Mathf.Cos(Mathf.PI / 6f), 1f, 0f), pin.transform.position);
		Time.timeScale = 0f;
		// With time frozen, the ring does not turn.
		Engine.Step(9);
		Assert.Equal(new Vector3(0f, 0f, 30f), ring.transform.localEulerAngles);
	}

	[Fact]
	public void DoMove_TweensToTheParentOffsetEvenWithTimeFrozen()
	{
		GameObject panel = Obj("Panel", Obj("Hud", null, 2f, 3f));
		DoMove move = panel.AddComponent<DoMove>();
		move.moveX = 5f;
		move.ignoreTimeScale = true;
		Time.timeScale = 0f;
		move.SendMessage("OnClick");
		Engine.Run(0.5f);
		// The target is the parent offset 2 plus moveX 5 = 7. At 0.5 s the panel is halfway, at
		// 4.5, although time is frozen.
		Assert.Equal(4.5f, panel.transform.position.x, 3);
		Engine.Run(0.6f);
		Assert.Equal(new Vector3(7f, 3f, 0f), panel.transform.position);
	}

	[Fact]
	public void DoHideShoot_MovesItsParentDown()
	{
		GameObject frame = Obj("Frame", null, 0f, 1f);
		Obj("cmdHide", frame).AddComponent<DoHideShoot>().SendMessage("OnClick");
		Engine.Run(1.1f);
		// The frame drops 4 units, from y 1 to −3.
		Assert.Equal(new Vector3(0f, -3f, 0f), frame.transform.position);
	}

	[Fact]
	public void DoMoveObject_MovesOverItsTimeAndSnapsAtTheEnd()
	{
		GameObject a = Obj("A"), b = Obj("B", null, 1f, 0f);
		DoMoveObject move = Obj("Mover").AddComponent<DoMoveObject>();
		move.objList = new[] { a.transform, b.transform };
		move.moveTo = new Vector3(0f, 2f, 0f);
		move.time = 0.5f;
		// One step lets the mover start before it is triggered.
		Engine.Step();
		move.SendMessage("OnClick");
		Engine.Run(0.26f);
		// At about half of the 0.5 s, A is near y 1. B keeps its x of 1 and ends at y 2.
		Assert.Equal(1f, a.transform.localPosition.y, 1);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(1f, 2f, 0f), b.transform.localPosition);
	}

	[Fact]
	public void DoRotateObject_TurnsOverItsTimeAndSnapsAtTheEnd()
	{
		GameObject a = Obj("A");
		DoRotateObject rotate = Obj("Rotator").AddComponent<DoRotateObject>();
		rotate.objList = new[] { a.transform };
		rotate.rotateTo = new Vector3(0f, 0f, 90f);
		rotate.time = 0.5f;
		Engine.Step();
		rotate.SendMessage("OnClick");
		Engine.Run(0.26f);
		// Halfway through, the angle is between 40° and 50°, and it ends exactly at 90°.
		Assert.InRange(a.transform.localEulerAngles.z, 40f, 50f);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(0f, 0f, 90f), a.transform.localEulerAngles);
	}

	[Fact]
	public void DisableComponentsAtStart_DeactivatesItsWholeTree()
	{
		GameObject root = Obj("Root");
		GameObject child = Obj("Child", root);
		root.AddComponent<DisableComponentsAtStart>();
		Engine.Step();
		Assert.False(root.active || child.active);
	}

	[Fact]
	public void DoDisableEnableShadows_TogglesThePinShadows()
	{
		GameObject board = Obj("Board");
		GameObject pin = Pin("P", board, tPinType.Common);
		Transform shadow = Obj("shadow", pin).transform;
		pin.active = false;
		DoDisableEnableShadows toggle = Obj("cmdShadows").AddComponent<DoDisableEnableShadows>();
		Engine.Step();
		toggle.SendMessage("OnClick");
		// The shadow of an inactive pin is still found: the first click scales it to 0.2 and the
		// second to 1.2.
		Assert.Equal(new Vector3(0.2f, 0.2f, 1f), shadow.localScale);
		toggle.SendMessage("OnClick");
		Assert.Equal(new Vector3(1.2f, 1.2f, 1f), shadow.localScale);
	}

	[Fact]
	public void MeshUVAdjust_ScalesTheMeshsOwnUVsByBothFactorsWithoutBuildingUp()
	{
		GameObject go = Obj("Plane");
		Mesh shared = new Mesh { uv = new[] { new Vector2(1f, 0.5f) } };
		go.AddComponent<MeshFilter>().sharedMesh = shared;
		go.AddComponent<MeshUVAdjust>().scale = new Vector2(2f, 3f);
		Engine.Step(2);
		Vector2 uv = go.GetComponent<MeshFilter>().mesh.uv[0];
		// (1, 0.5) scaled by (2, 3) gives (2, 1.5). A second step does not scale it again, and the
		// shared mesh keeps its UVs.
		Assert.Equal(new[] { 2f, 1.5f }, new[] { uv.x, uv.y });
		Assert.Equal(1f, shared.uv[0].x);
	}

	[Fact]
	public void DoIfAdVersionEnableDisable_ShowsOnlyWhatTheAdVersionWants()
	{
		GameObject adOnly = Obj("AdBanner"), fullOnly = Obj("FullLogo");
		adOnly.AddComponent<DoIfAdVersionEnableDisable>().doEnable = true;
		fullOnly.AddComponent<DoIfAdVersionEnableDisable>();
		Engine.Step();
		// Objects with doEnable stay active, and those without it are deactivated.
		Assert.True(adOnly.active);
		Assert.False(fullOnly.active);
	}

	[Fact]
	public void FPSCounter_WritesItsReadingAndShowsTheAlertBelowTheThreshold()
	{
		GameObject counter = Obj("FPS");
		FPSCounter fps = counter.AddComponent<FPSCounter>();
		fps.textComponent = Text("Text", counter);
		fps.useAlertIcon = true;
		fps.alertIcon = Obj("Alert");
		fps.alertIcon.active = false;
		fps.minFpsThreshold = 60f;
		Engine.Run(2.1f);
		Assert.True(fps.HasFPS());
		// 2.1 s of steps read 50 FPS. Being under the 60 threshold shows the alert and hides the
		// text, while the counter itself stays active.
		Assert.Equal("50.00", fps.textComponent.text);
		Assert.Equal(50f, fps.GetFPS(), 1);
		Assert.True(fps.alertIcon.active);
		Assert.False(fps.textComponent.gameObject.active);
		Assert.True(counter.active);
	}

	[Fact]
	public void CheckForStarterScene_DoesNothingInAPlayerBuild()
	{
		// Reset removes the Globals, so the registered starter scene is what a reload would fetch.
		// It is not loaded, and time is not frozen.
		Engine.Reset();
		Engine.RegisterScene("Globals", () => Obj("First"));
		Obj("Scene").AddComponent<CheckForStarterScene>();
		Engine.Step(2);
		Assert.NotNull(GameObject.Find("Scene"));
		Assert.Null(GameObject.Find("First"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FxText_StartsWithTwoEmptySlots()
	{
		FxText text = Obj("Fx").AddComponent<FxText>();
		text.fxText = new[] { new FxTextType(), new FxTextType(), new FxTextType() };
		Engine.Step();
		// Three given slots become two empty ones after the first step.
		Assert.Equal(2, text.fxText.Length);
		Assert.All(text.fxText, Assert.Null);
	}
}
