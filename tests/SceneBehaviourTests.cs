/*
 * Checks small scene behaviours by stepping time with Engine.Tick and sampling state between
 * ticks. The state sampled is transforms, particle play/pause, image and canvas-group alpha,
 * scroll flags and pooled objects. Each test begins with TestGame.Fresh(), and tests that use
 * chance seed Random so the expected ranges repeat. Add<T> builds an object, sets fields by name
 * with Scene.Set and only then activates it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class SceneBehaviourTests
{
	/// <summary>
	/// Activates its target from inside its own Update, so the target is enabled partway through a
	/// frame.
	/// </summary>
	class Enabler : MonoBehaviour { public GameObject target; void Update() => target.SetActive(true); }

	/// <summary>
	/// Fields are set before SetActive(true), so startup code on the component already sees them.
	/// </summary>
	static T Add<T>(string a_name, params object[] a_fields) where T : Component
	{
		GameObject go = Scene.Make(a_name);
		T made = Scene.Set(go.AddComponent<T>(), a_fields);
		go.SetActive(true);
		return made;
	}

	/// <summary>
	/// Takes the angle between two rotations as 2·acos(|dot|). Abs treats q and -q as the same
	/// rotation, and Min keeps rounding above 1 out of acos; equal rotations give 0°.
	/// </summary>
	static float Angle(Quaternion a, Quaternion b) => 2f * Mathf.Rad2Deg * (float)System.Math.Acos(Mathf.Min(1f, Mathf.Abs(a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w)));

	[Fact]
	public void BobAndSpinBobsAroundTheOffsetAboveItsStartAndSpins()
	{
		TestGame.Fresh();
		GameObject go = Scene.Make("Bob");
		go.transform.position = new Vector3(1f, 2f, 3f);
		go.transform.eulerAngles = new Vector3(20f, 90f, 0f);
		Scene.Set(go.AddComponent<BobAndSpin>(), "targetTransform", go.transform, "bobRate", 2f);
		go.SetActive(true);
		float lo = 9f, hi = -9f;
		for (int i = 1; i <= 40; i++)
		{
			Engine.Tick(0.1f);
			Vector3 p = go.transform.position, e = go.transform.eulerAngles;
			lo = Mathf.Min(lo, p.y);
			hi = Mathf.Max(hi, p.y);
			Assert.Equal(new Vector3(1f, p.y, 3f), p);
			Assert.Equal(20f, e.x, 2);
			Assert.Equal(90f + 3f * i, e.y, 2);
		}
		Assert.InRange(lo, 2.5f, 2.51f);
		Assert.InRange(hi, 3.49f, 3.5f);
	}

	/// <summary>
	/// The scale must stay uniform and swing between 0.8 and 1.2 times the starting scale, for
	/// scaleMult 1.2 at both a unit scale and a doubled one.
	/// </summary>
	[Theory]
	[InlineData(1f)]
	[InlineData(2f)]
	public void PulseScalerSwingsAroundTheOriginalScaleByTheMultiplier(float a_scale)
	{
		TestGame.Fresh();
		Transform t = Add<PulseScaler>("Pulse", "scaleMult", 1.2f).transform;
		t.localScale = new Vector3(a_scale, a_scale, a_scale);
		float lo = 9f, hi = -9f;
		for (int i = 0; i < 60; i++)
		{
			Engine.Tick(0.05f);
			Vector3 s = t.localScale;
			Assert.Equal(new Vector3(s.x, s.x, s.x), s);
			lo = Mathf.Min(lo, s.x);
			hi = Mathf.Max(hi, s.x);
		}
		Assert.InRange(lo, 0.8f * a_scale, 0.801f * a_scale);
		Assert.InRange(hi, 1.199f * a_scale, 1.2f * a_scale);
	}

	[Fact]
	public void RotateBackAndForthSwaysTheYawAFrameAfterBeingEnabledInAFrame()
	{
		TestGame.Fresh();
		// 40 s of frames run first, so the check does not hinge on a fresh time base.
		Random.InitState(1);
		TestGame.Frames(160, 0.25f);
		GameObject go = Scene.Make("Sway");
		Scene.Set(go.AddComponent<RotateBackAndForth>(), "speed", 2f);
		Add<Enabler>("Enabler", "target", go);
		Engine.Tick(0.1f);
		// The angles set between the two ticks must be the base: yaw reads exactly 40 a tick
		// later, then sways ±10 while pitch holds at 10.
		go.transform.localEulerAngles = new Vector3(10f, 40f, 0f);
		Engine.Tick(0.1f);
		Assert.Equal(40f, go.transform.localEulerAngles.y, 3);
		float lo = 99f, hi = -99f;
		for (int i = 0; i < 40; i++)
		{
			Engine.Tick(0.1f);
			Vector3 e = go.transform.localEulerAngles;
			Assert.Equal(10f, e.x, 3);
			lo = Mathf.Min(lo, e.y);
			hi = Mathf.Max(hi, e.y);
		}
		Assert.InRange(lo, 30f, 30.2f);
		Assert.InRange(hi, 49.8f, 50f);
	}

	[Fact]
	public void RotatorRandomTurnsAndRepicksSpeedAndOrientationEachDelay()
	{
		TestGame.Fresh();
		Random.InitState(2);
		Vector3 up = Vector3.up;
		// Min and max are equal, so this rotator turns a fixed 45°/s about up, and 8 ticks of 0.25
		// s give 90°.
		Transform steady = Add<RotatorRandom>("Steady", "minSpeed", 45f, "maxSpeed", 45f, "minVector", up, "maxVector", up).transform;
		ParticleSystem pfx = Scene.Make("Pfx").AddComponent<ParticleSystem>();
		// With a 1 s delay, every fourth 0.25 s tick repicks the speed and plays the particles,
		// which also play at start.
		Transform t = Add<RotatorRandom>("Random", "minSpeed", 10f, "maxSpeed", 100f, "minVector", up, "maxVector", up, "randomRotationDelay", 1f, "pfxTarget", pfx).transform;
		Assert.True(pfx.isPlaying);
		pfx.Stop();
		var steps = new List<float>();
		for (int i = 0; i < 8; i++)
		{
			Quaternion before = t.rotation;
			Engine.Tick(0.25f);
			steps.Add(Angle(before, t.rotation));
			Assert.Equal(i % 4 == 3, pfx.isPlaying);
			pfx.Stop();
		}
		Assert.Equal(90f, steady.eulerAngles.y, 2);
		Assert.True(Add<RotatorRandom>("Offset", "randomOffset", true).transform.rotation != Quaternion.identity);
		// A step of 10–100°/s over 0.25 s is 2.5°–25°. Steps within one period match, while steps
		// 3 and 4 straddle or follow a repick and differ.
		Assert.InRange(steps[0], 2.5f, 25f);
		Assert.Equal(steps[0], steps[2], 0.01);
		Assert.NotEqual(steps[0], steps[3], 1);
		Assert.NotEqual(steps[0], steps[4], 1);
		Assert.Equal(steps[4], steps[6], 0.01);
	}

	[Fact]
	public void ZeroRotationResetsTheWorldRotationEveryFrame()
	{
		// The parent is rotated and the child is turned each loop, yet after a tick the child's
		// world rotation must be exactly identity.
		TestGame.Fresh();
		GameObject parent = Scene.Make("Parent");
		parent.SetActive(true);
		parent.transform.Rotate(new Vector3(0f, 45f, 30f));
		Transform t = Scene.Make("Child", parent).AddComponent<ZeroRotation>().transform;
		for (int i = 0; i < 2; i++)
		{
			t.Rotate(new Vector3(10f, 0f, 0f));
			Engine.Tick(0.1f);
			Assert.True(t.rotation == Quaternion.identity);
		}
	}

	[Fact]
	public void MenuFidgetFiresARandomFidgetAfterARandomWait()
	{
		TestGame.Fresh();
		// The seed fixes the waits; nothing may fire before the 1 s minimum.
		Random.InitState(3);
		GameObject go = Scene.Make("Blob");
		MenuFidget fidget = go.AddComponent<MenuFidget>();
		fidget.minRandTimeBetweenFidgets = 1f;
		fidget.maxRandTimeBetweenFidgets = 2f;
		go.SetActive(true);
		Animator animator = go.GetComponent<Animator>();
		Engine.Tick(0.95f);
		Assert.False(animator.GetBool("FidgetTrigger"));
		var seen = new SortedSet<float>();
		for (int i = 0; i < 200; i++)
		{
			Engine.Tick(0.5f);
			if (animator.GetBool("FidgetTrigger")) seen.Add(animator.GetFloat("Fidgets"));
			// The trigger is cleared each tick, so every firing is seen. Across 100 s the Fidgets
			// value must take exactly 1, 2, 3 and 4.
			animator.ResetTrigger("FidgetTrigger");
		}
		Assert.Equal(new[] { 1f, 2f, 3f, 4f }, seen);
	}

	[Fact]
	public void PFXPauseResumePausesAfterPauseTimeAndPlaysAfterPauseDurationUnlessZero()
	{
		// Both systems play for 4 ticks (1 s) and then pause. A resumes after 9 paused ticks and
		// then alternates, while B, with duration 0, never resumes. A's child mirrors A, but B's
		// child keeps playing because pauseChildren is false.
		TestGame.Fresh();
		ParticleSystem a = Scene.Make("A").AddComponent<ParticleSystem>(), b = Scene.Make("B").AddComponent<ParticleSystem>();
		ParticleSystem aChild = Scene.Make("AChild", a.gameObject).AddComponent<ParticleSystem>(), bChild = Scene.Make("BChild", b.gameObject).AddComponent<ParticleSystem>();
		GameObject p = Add<PFXPauseResume>("P", "pfxToPause", a, "pauseDuration", 2f).gameObject;
		Add<PFXPauseResume>("Q", "pfxToPause", b, "pauseDuration", 0f, "pauseChildren", false);
		a.Play();
		b.Play();
		string log = "";
		for (int i = 0; i < 24; i++)
		{
			Engine.Tick(0.25f);
			log += (a.isPaused ? "-" : "+") + (b.isPaused ? "-" : "+");
			Assert.Equal(a.isPaused, aChild.isPaused);
		}
		Assert.Equal("++++++++------------------+-+-+-+-+-+-+-+-+-+-+-", log);
		Assert.True(bChild.isPlaying);
		// Disabling and re-enabling restarts the cycle: four ticks playing, then paused on the
		// fifth.
		p.SetActive(false);
		p.SetActive(true);
		TestGame.Frames(4, 0.25f);
		Assert.True(a.isPlaying);
		Engine.Tick(0.25f);
		Assert.True(a.isPaused);
	}

	[Fact]
	public void ImageCullingHidesFaintImagesAndTheGroupTakesTheOtherAlphaInverse()
	{
		// An alpha of 0.003 hides the image while 0.004 shows it, which places the cutoff between
		// them. The group alpha becomes 1 - 0.25 = 0.75, and an ImageCulling with no Image
		// disables itself.
		TestGame.Fresh();
		Image img = Add<Image>("Image");
		img.gameObject.AddComponent<ImageCulling>();
		CanvasGroup other = Add<CanvasGroup>("Other");
		CanvasGroup cg = Add<SetAlphaToInverseOfOtherAlpha>("Cut", "otherCG", other).GetComponent<CanvasGroup>();
		img.color = new Color(1f, 1f, 1f, 0.003f);
		other.alpha = 0.25f;
		Engine.Tick(0.1f);
		Assert.False(img.enabled);
		Assert.Equal(0.75f, cg.alpha, 4);
		img.color = new Color(1f, 1f, 1f, 0.004f);
		Engine.Tick(0.1f);
		Assert.True(img.enabled);
		Assert.False(Add<ImageCulling>("NoImage").enabled);
	}

	[Fact]
	public void ScreenScrollerNotifierTogglesScrollingOnlyWithDisableOnDrag()
	{
		// With disableOnDrag, pointer down and drag start turn scrolling off, while pointer up and
		// drag end turn it on. Without the flag, nothing here changes it, so the false forced
		// before OnEndDrag stays.
		TestGame.Fresh();
		ScreenScroller scroller = Add<ScreenScroller>("Scroller");
		var on = Add<ScreenScrollerNotifier>("On", "disableOnDrag", true);
		var off = Add<ScreenScrollerNotifier>("Off");
		var d = new PointerEventData();
		string log = "";
		foreach (ScreenScrollerNotifier n in new[] { on, off })
		{
			n.OnPointerDown(d); log += scroller.scrollEnabled;
			n.OnPointerUp(d); log += scroller.scrollEnabled;
			n.OnBeginDrag(d); log += scroller.scrollEnabled;
			scroller.scrollEnabled = false;
			n.OnEndDrag(d); log += scroller.scrollEnabled;
		}
		Assert.Equal("FalseTrueFalseTrue" + "TrueTrueTrueFalse", log);
	}

	[Fact]
	public void RecycleStackHandsBackLastInFirstOutAndEmptiesOnlyThePool()
	{
		// Recycled objects come back last in, first out, and passing false returns one still
		// inactive. RecycleAllInstances deactivates everything handed out. Empty destroys only
		// pooled objects, after a tick, because Unity's Destroy is deferred and == null then
		// reports true. The one held outside survives, so the next call must create a fresh
		// object.
		TestGame.Fresh();
		GameObject prefab = Engine.NewPrefab("Prefab");
		var stack = new RecycleStack();
		GameObject a = stack.RetrieveOrCreate(prefab), b = stack.RetrieveOrCreate(prefab), c = stack.RetrieveOrCreate(prefab);
		Assert.True(a.activeInHierarchy && a != b && b != c);
		stack.Recycle(a);
		stack.Recycle(b);
		Assert.False(a.activeSelf || b.activeSelf);
		Assert.Same(b, stack.RetrieveOrCreate(prefab));
		Assert.True(b.activeInHierarchy);
		Assert.Same(a, stack.RetrieveOrCreate(prefab, false));
		Assert.False(a.activeSelf);
		stack.RecycleAllInstances();
		Assert.False(b.activeSelf || c.activeSelf);
		Assert.Same(a, stack.RetrieveOrCreate(prefab));
		stack.Empty();
		Engine.Tick(0.1f);
		Assert.True(b == null && c == null);
		Assert.True(a != null && a.activeInHierarchy);
		Assert.NotSame(a, stack.RetrieveOrCreate(prefab));
	}
}
