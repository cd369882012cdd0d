/*
 * Tests for the drawing panel, keys and screen lock, panel slide animations, sound settings,
 * screen scaling, start-up and small components. Each test reaches its starting state through the
 * Play helpers (ToHome, ToDraw, Do, Obj, One) and then checks positions, saved preferences, the
 * shared Exchange fields or the text log drained by Game.Take. Tests that change shared state,
 * such as PlayerPrefs, Exchange sounds, screen size or the lock, put it back at the end so later
 * tests are not affected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Records the messages a panel sends to its own object or to its caller.</summary>
public class Probe : MonoBehaviour
{
	/// <summary>
	/// Each message is appended in arrival order, so tests can compare the whole sequence and not
	/// only whether a message came.
	/// </summary>
	public List<string> got = new List<string>();
	void panelAnimationOver() { got.Add("panelAnimationOver"); }
	void onHideOver() { got.Add("onHideOver"); }
	void onDestroyOver() { got.Add("onDestroyOver"); }
	void showAgainRefleshData() { got.Add("showAgainRefleshData"); }
	void onShowAgain() { got.Add("onShowAgain"); }
}

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests : Play
{
	/// <summary>
	/// The Game instance goes to the Play base class, which the helpers run against.
	/// </summary>
	public RuleTests(Game game) : base(game) { }

	/// <summary>
	/// runStep is private, so it is reached by reflection; the angle is given in degrees and
	/// converted to radians on the way in. If the method is renamed, GetMethod returns null and
	/// Invoke throws.
	/// </summary>
	static void RunStep(PanelControl panel, float degrees)
	{
		typeof(PanelControl).GetMethod("runStep", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(panel, new object[] { degrees * Mathf.Deg2Rad });
	}

	[Fact]
	public void RollStepsBelowTheIncrementDoNothing()
	{
		PanelControl panel = ToDraw();
		Vector3 pose = panel.targetR.transform.localPosition;
		int points = panel.pathIndex;
		// A positive and a negative step just under the increment must each leave both the point
		// count and the marker position unchanged.
		RunStep(panel, 0.19f);
		RunStep(panel, -0.19f);
		Assert.Equal(points, panel.pathIndex);
		Assert.Equal(pose, panel.targetR.transform.localPosition);
	}

	[Fact]
	public void RollKeepsTheFirstEveryFortiethAndLastStep()
	{
		PanelControl panel = ToDraw();
		int points = panel.pathIndex;
		// degM is a decimal, so the expected drop of exactly 20.0 is compared without float
		// rounding. The 0.1 beyond it is not expected to be applied.
		decimal deg = panel.degM;
		RunStep(panel, -20.1f);
		Assert.Equal(deg - 20.0M, panel.degM);
		Assert.Equal(points + 4, panel.pathIndex);
		// The marker ends on the newest point, and the drawn window runs from two points before
		// the old index to that newest point.
		Assert.Equal(panel.dot.transform.position, panel.pathLine.points3[panel.pathIndex - 1]);
		Assert.Equal(points - 2, panel.pathLine.minDrawIndex);
		Assert.Equal(panel.pathIndex - 1, panel.pathLine.maxDrawIndex);
	}

	[Fact]
	public void RollGoesOnInANewLineWhenTheLineHoldsFiveHundredPoints()
	{
		PanelControl panel = ToDraw();
		Vectrosity.VectorLine full = panel.pathLine;
		// Putting the index at 498 leaves room for one more point before the line fills indices 0
		// through 499.
		panel.pathIndex = 498;
		RunStep(panel, 0.61f);
		Assert.NotSame(full, panel.pathLine);
		Assert.Equal(499, full.maxDrawIndex);
		// The new line starts with the old line's last point, so the path stays joined, and the
		// index starts at 1 after that shared point.
		Assert.Equal(full.points3[499], panel.pathLine.points3[0]);
		Assert.Equal(1, panel.pathIndex);
		Assert.Equal("vector2", panel.pathLine.vectorObject.name);
		Assert.Same(panel.panel_line.transform, panel.pathLine.vectorObject.transform.parent);
		Assert.Contains(panel.pathLine, panel.VectorLineList);
	}

	[Fact]
	public void DrawingWithoutSavedKeysStartsFromTheFirstPose()
	{
		ToHome();
		PlayerPrefs.SetInt("r", 0);
		PlayerPrefs.SetString("dot", "0");
		PlayerPrefs.SetString("color", "0");
		Do("tap buttonStart");
		PanelControl panel = One<PanelControl>();
		MoveCircle circle = panel.targetR.GetComponent<MoveCircle>();
		Assert.Equal(new Vector3(1.992f - 0.8f, 0, 1), circle.transform.localPosition);
		Assert.Equal(-3f, circle.transform.localEulerAngles.z);
		Assert.Equal("40", circle.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("dot5", circle.currentDot.name);
		Assert.Equal(Obj("c2").GetComponent<tk2dSprite>().color, panel.currentColor);
	}

	[Fact]
	public void PenPickerClosesOnEscapeOrATapOnNothingKeepingThePen()
	{
		// Both ways of closing run in turn, each on a freshly opened drawing screen.
		foreach (string close in new[] { "key Escape", "tap 640 700" })
		{
			PanelControl panel = ToDraw();
			MoveCircle circle = panel.targetR.GetComponent<MoveCircle>();
			GameObject pen = circle.currentDot;
			int lines = panel.VectorLineList.Count;
			Do("tap targetR", close);
			Assert.False(panel.isPause);
			Assert.Same(pen, circle.currentDot);
			Assert.Equal(lines, panel.VectorLineList.Count);
			// Closing the picker must give key input back to the panel itself.
			Assert.Same(panel.gameObject, keyMonitor.getInstance().CurrentReceiver);
		}
	}

	[Fact]
	public void LockedScreenIgnoresKeysAndButtonsAndOnlyEscapeIsForwarded()
	{
		ToHome();
		// While locked, neither Escape nor the start button may open the exit panel or leave the
		// home screen.
		LockScreen.getInstance().lockAll();
		Do("key Escape", "tap buttonStart");
		Assert.Null(Obj("panelExit(Clone)"));
		Assert.NotNull(Obj("HomeChildren"));
		LockScreen.getInstance().unlockAll();
		// A key sent straight to the monitor right after unlocking does not open the exit panel.
		keyMonitor.getInstance().receiverKeyCode(KeyCode.A);
		Do("wait 0");
		Assert.Null(Obj("panelExit(Clone)"));
		GameObject gone = new GameObject("gone");
		UnityEngine.Object.Destroy(gone);
		// Unity destroys objects at the end of the frame, so this wait makes the receiver a
		// destroyed object before Escape is sent to it.
		Do("wait 0");
		keyMonitor.getInstance().CurrentReceiver = gone;
		// A destroyed receiver must not get onKeyCode.
		Assert.DoesNotContain("onKeyCode", Do("key Escape"));
		keyMonitor.getInstance().CurrentReceiver = Obj("HomeChildren");
		Do("key A");
		Assert.NotNull(Obj("panelExit(Clone)"));
		// Closes the exit panel opened above.
		Do("tap buttonClose");
	}

	[Fact]
	public void PanelSlidesInWithLockAndMaskThenHidesAndShowsAgain()
	{
		ToHome();
		GameObject go = new GameObject("panel");
		Probe probe = go.AddComponent<Probe>();
		go.AddComponent<PanelAnimation>();
		// Adding the component locks the screen and shows the mask at once, before any frame runs.
		Assert.True(LockScreen.getInstance().isLocking());
		Assert.True(Obj("masker").GetComponent<MeshRenderer>().enabled);
		Do("wait 0");
		Assert.Equal(0f, go.transform.position.y);
		Assert.False(LockScreen.getInstance().isLocking());
		go.SendMessage("gotoVisible");
		Do("wait 0");
		// The fourth argument gives the decimal places used for the comparison, because the slide
		// ends on a float position.
		Assert.Equal(9.6f, go.transform.position.y, 4);
		Assert.False(Obj("masker").GetComponent<MeshRenderer>().enabled);
		go.SendMessage("onShowAgain");
		Do("wait 0");
		Assert.Equal(0f, go.transform.position.y);
		// The expected order is: the slide-in finishes, the slide-out notifies onHideOver, then
		// onShowAgain is followed by showAgainRefleshData.
		Assert.Equal(new[] { "panelAnimationOver", "onHideOver", "onShowAgain", "showAgainRefleshData" }, probe.got);
		// Unity objects convert to false once destroyed, so this checks that hiding kept the panel
		// alive.
		Assert.True(go);
		UnityEngine.Object.Destroy(go);
		Do("wait 0");
	}

	[Fact]
	public void PanelSlideOutsRemoveItAndCallTheirReceiver()
	{
		ToHome();
		GameObject caller = new GameObject("caller");
		Probe called = caller.AddComponent<Probe>();
		foreach (string slide in new[] { "destroy", "destroyAndCallOther", "destroyAndShowVisible" })
		{
			GameObject go = new GameObject("panel");
			Probe probe = go.AddComponent<Probe>();
			go.AddComponent<PanelAnimation>();
			Do("wait 0");
			// saveMyCaller reads Exchange.visibleGO, so the caller must be set just before the
			// message.
			Exchange.visibleGO = caller;
			go.SendMessage("saveMyCaller");
			go.SendMessage(slide);
			// Each slide-out locks the screen while it runs.
			Assert.True(LockScreen.getInstance().isLocking());
			Do("wait 0");
			Assert.False(go);
			Assert.Null(Exchange.visibleGO);
			// Only destroyAndCallOther is checked for sending onDestroyOver to the panel itself.
			if (slide == "destroyAndCallOther") Assert.Contains("onDestroyOver", probe.got);
		}
		// Over the three slide-outs, the caller is expected to get exactly one onShowAgain.
		Assert.Equal(new[] { "onShowAgain" }, called.got);
		// Clears any lock the slide-outs left.
		LockScreen.getInstance().unlockAll();
		UnityEngine.Object.Destroy(caller);
	}

	[Theory]
	[InlineData("1", 1, 1)]
	[InlineData("0", 0, 0)]
	[InlineData("missing", 1, 1)]
	public void SoundSettingsAreOnOnlyWhenStoredAsOneAndMissingMeansOn(string stored, int sound, int kept)
	{
		// For "missing", both keys are stored as empty strings instead of ints.
		foreach (string key in new[] { "omaEffect", "omaBG" })
			if (stored == "missing") PlayerPrefs.SetString(key, "");
			else PlayerPrefs.SetInt(key, int.Parse(stored));
		// The true argument lets Activator use a non-public constructor.
		Activator.CreateInstance(typeof(UserData), true);
		Assert.Equal(sound, Exchange.effectSound);
		Assert.Equal(sound, Exchange.bgSound);
		// A missing setting is expected to be written back as the int 1, while a stored 0 or 1
		// stays as it was.
		Assert.Equal(kept, PlayerPrefs.GetInt("omaEffect", -1));
		Assert.Equal(kept, PlayerPrefs.GetInt("omaBG", -1));
		// Restores sound on for the tests that follow.
		Exchange.effectSound = Exchange.bgSound = 1;
	}

	[Fact]
	public void SoundSwitchesSilenceEffectsAndStopMusic()
	{
		ToHome();
		Exchange.effectSound = 0;
		Exchange.bgSound = 0;
		AudioManagerScript sound = AudioManagerScript.getInstance();
		sound.playOMAButton();
		sound.playEffect(1);
		sound.playCamera();
		sound.playBG(true);
		Do("wait 0");
		string log = Game.Take();
		Assert.DoesNotContain("play", log);
		// With music off, playBG logs "stop bg" instead of playing.
		Assert.Contains("stop bg", log);
		Exchange.effectSound = Exchange.bgSound = 1;
		sound.playBG(true);
		// The second playBG while music is already on must not log a second "play bg", so only two
		// lines are expected.
		sound.playBG(true);
		sound.playButton("any");
		Assert.Equal(new[] { "play bg", "play button" }, Game.Take().Split('\n', StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void ScreenScaleRulesAndTheWideHomeBackground()
	{
		try
		{
			UnityEngine.Screen.width = 1920;
			UnityEngine.Screen.height = 1080;
			// For 1920 by 1080 only the y factor shrinks, and getOnly returns that same value.
			Assert.Equal(new Vector2(1, 0.84375f), UIadaptation.getXY());
			Assert.Equal(0.84375f, UIadaptation.getOnly());
			Assert.False(UIadaptation.IsScreenAbove16_9);
			UnityEngine.Screen.width = 640;
			UnityEngine.Screen.height = 960;
			// A portrait screen scales x by 640·640 / (960·960), about 0.444, and keeps y at 1.
			Assert.Equal(new Vector2(640f * 640 / (960 * 960), 1), UIadaptation.getXY());
			UnityEngine.Screen.width = 960;
			UnityEngine.Screen.height = 640;
			Assert.Equal(new Vector2(1, 1), UIadaptation.getXY());
			UnityEngine.Screen.width = 2340;
			UnityEngine.Screen.height = 1080;
			Assert.True(UIadaptation.IsScreenAbove16_9);
			// For 2340 by 1080 the ratio is about 2.1667, which gives about 1.21875 against 16:9
			// and 1.625 against 4:3.
			Assert.Equal(2340f / 1080 / (16f / 9), UIadaptation.ScreenScale_Base16_9);
			Assert.Equal(2340f / 1080 / (4f / 3), UIadaptation.ScreenScale_Base4_3);
			ToDraw();
			// Going through the drawing screen and back rebuilds home, so the background takes the
			// new wide scale.
			ToHome();
			Assert.Equal(UIadaptation.ScreenScale_Base16_9, Obj("bg").transform.localScale.x);
		}
		finally
		{
			// Restores the screen size even if an assertion above fails.
			UnityEngine.Screen.width = 1280;
			UnityEngine.Screen.height = 720;
		}
		Assert.Equal(0.4f, ButtonAnimationSys.getInstance().getTime(0.2f, 3), 5);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void StartUpWithAndWithoutASavedPicture(bool saved)
	{
		ToHome();
		Do("ad minigame success");
		Sprite before = Exchange.SaveSprite;
		string save = Path.Combine(game.Data, "save.png");
		// A 32 by 16 PNG stands for a saved picture, and its width is checked later.
		if (saved) File.WriteAllBytes(save, new Texture2D(32, 16).EncodeToPNG());
		else File.Delete(save);
		GameObject boot = new GameObject("boot");
		boot.AddComponent<AndroidUnityInteraction>().go = Obj("Android");
		// One frame is enough for start-up to reach the home scene.
		string log = Do("wait 0");
		Assert.Contains("scene home", log);
		// A missing picture must leave SaveSprite null.
		Assert.Equal(saved ? 32 : 0, Exchange.SaveSprite == null ? 0 : Exchange.SaveSprite.texture.width);
		Exchange.SaveSprite = before;
		UnityEngine.Object.Destroy(boot);
		Do("wait 0");
	}

	[Fact]
	public void BubbleFadesInFliesAndRemovesItsHolder()
	{
		GameObject all = new GameObject("panel_allBubbles");
		GameObject holder = new GameObject("holder");
		GameObject bubble = new GameObject("bubble");
		bubble.transform.parent = holder.transform;
		tk2dSprite sprite = bubble.AddComponent<tk2dSprite>();
		Animation animation = bubble.AddComponent<Animation>();
		foreach (string name in new[] { "BubbleAnimation", "BubbleAnimation2", "BubbleAnimation3", "BubbleAnimation4", "BubbleAnimation5" })
		{
			AnimationClip clip = new AnimationClip { name = name, length = 1.5f };
			// Every clip ends with an onFlyOver event, so whichever clip the component picks ends
			// the same way.
			clip.events.Add(new AnimationEvent { time = 1.5f, functionName = "onFlyOver" });
			animation.clips.Add(clip);
		}
		bubble.AddComponent<BubbleAnimationRandom>();
		Do("wait 0");
		// After the first frame, the holder is moved under panel_allBubbles and placed within ±4.8
		// times the y screen factor, with random scale and faint alpha.
		Assert.Same(all.transform, holder.transform.parent);
		Assert.InRange(holder.transform.localPosition.y, -4.8f * UIadaptation.getXY().y, 4.8f * UIadaptation.getXY().y);
		Assert.InRange(bubble.transform.localScale.x, 1f, 1.49f);
		Assert.InRange(sprite.color.a, 0.3f, 0.4f);
		Assert.True(animation.isPlaying);
		Do("wait 0");
		// One more frame is expected to destroy the holder.
		Assert.False(holder);
		UnityEngine.Object.Destroy(all);
	}

	[Fact]
	public void ButtonBouncePlaysOnTheSecondEnableAndStopsBackToScaleOne()
	{
		GameObject go = new GameObject("button");
		Animation animation = go.AddComponent<Animation>();
		animation.clip = new AnimationClip { length = 5 };
		go.AddComponent<ButtonAnimationRandom>();
		Do("wait 0");
		// The first enable does not play the bounce; only the later re-enable does.
		Assert.False(animation.isPlaying);
		go.SetActive(false);
		go.SetActive(true);
		Do("wait 0");
		Assert.True(animation.isPlaying);
		go.transform.localScale = new Vector3(1.2f, 1.2f, 1);
		go.SendMessage("stopButtonAnimation");
		// Stopping takes effect at once, without a frame, and resets any scale left by the bounce.
		Assert.False(animation.isPlaying);
		Assert.Equal(Vector3.one, go.transform.localScale);
		UnityEngine.Object.Destroy(go);
	}

	[Fact]
	public void SmallPartsSortVibrateStartAndClearListenersOnLoad()
	{
		GameObject go = new GameObject("parts");
		go.AddComponent<ParticleRenderer>();
		go.AddComponent<SortOrder>().sortOrder = 7;
		go.AddComponent<tk2dButton>();
		GameObject ca = new GameObject("ca");
		go.AddComponent<PanelSelectHard>().ca = ca;
		bool heard = false;
		Messenger.AddListener("probe", () => heard = true);
		Vibrate.VibrateFunc();
		Do("wait 0");
		string log = Game.Take();
		Assert.Contains("vibrate", log);
		// The small components must start without logging any error.
		Assert.DoesNotContain("error", log);
		Assert.Equal(7, go.GetComponent<ParticleRenderer>().sortingOrder);
		// PanelSelectHard must not destroy the object it was given.
		Assert.True(ca);
		ToDraw();
		Messenger.Broadcast("probe");
		// Loading the drawing screen clears Messenger listeners, so the earlier listener is not
		// called.
		Assert.False(heard);
		UnityEngine.Object.Destroy(go);
		UnityEngine.Object.Destroy(ca);
	}
}
