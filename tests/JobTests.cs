/*
 * Drives the game through its real inputs: Engine presses, moves and releases across frames, or
 * text commands through Do. The tests then check objects, log lines, the prefs file and written
 * PNGs. Every test shares the one booted Game, so each begins with ToHome or ToDraw to reach a
 * known screen. Icon writes a blank 194 x 97 PNG for the icon commands. QuarterTurn builds a drag
 * along the gear's current circle, and AngleOf turns a point into degrees for comparing positions.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job, each played through the player's scenes.</summary>
public class JobTests : Play
{
	public JobTests(Game game) : base(game) { }

	string Icon()
	{
		string icon = Path.Combine(game.Data, "icon.png");
		File.WriteAllBytes(icon, new Texture2D(194, 97).EncodeToPNG());
		return icon;
	}

	/// <summary>Drags the gear a quarter turn anticlockwise round the ring.</summary>
	static string QuarterTurn(PanelControl panel)
	{
		Vector3 p = panel.targetR.transform.position;
		// Radius and polar angle of the gear centre keep the drag on the circle the gear already
		// sits on; a gear at (1.5, 0) gives radius 1.5 and start 0.
		float radius = ((Vector2)p).magnitude, start = (float)Math.Atan2(p.y, p.x);
		List<string> points = new List<string>();
		// Seven points 15 degrees apart span 90 degrees; from (1.5, 0) they run from "790 360" to
		// "640 510".
		for (int k = 0; k <= 6; k++)
		{
			float a = start + k * 15 * Mathf.Deg2Rad;
			points.Add(ScreenAt(radius * Mathf.Cos(a), radius * Mathf.Sin(a)));
		}
		return "drag " + string.Join(" ", points);
	}

	/// <summary>
	/// Atan2 gives radians from -180 to 180 degrees, so (0, 1) gives 90 and (-1, 0) gives 180.
	/// </summary>
	static float AngleOf(Vector3 p) { return (float)(Math.Atan2(p.y, p.x) * 180 / Math.PI); }

	[Fact]
	public void StartUpLoadsPictureSoundsAndSettingsThenHome()
	{
		Assert.True(game.BootLog.IndexOf("scene boot") < game.BootLog.IndexOf("scene home"));
		// Width 64 shows the fixture's save.png became the saved sprite at boot.
		Assert.Equal(64, game.BootSprite.texture.width);
		Assert.Equal("1", AudioManagerScript.getInstance().mainAudioScript.effects[0].name);
		// Prefs lines are key, type tag and value separated by tabs, so "i" then 1 means each
		// sound setting was saved as the int 1.
		Assert.Contains("omaEffect\ti\t1", game.BootPrefs);
		Assert.Contains("omaBG\ti\t1", game.BootPrefs);
	}

	[Fact]
	public void HomePlaysIntroOnceThenMusicEffectAndPulse()
	{
		// The intro video plays exactly once at boot, and before the background music starts.
		Assert.Single(Regex.Matches(game.BootLog, "video htt.mp4"));
		Assert.True(game.BootLog.IndexOf("video htt.mp4") < game.BootLog.IndexOf("play bg"));
		Assert.Contains("play 1", game.BootLog);
		ToDraw();
		Game.Take();
		ToHome();
		string again = Game.Take();
		// A second visit home must not replay the intro, but effect 1 plays again.
		Assert.DoesNotContain("video", again);
		Assert.Contains("play 1", again);
		foreach (string hidden in new[] { "buttonIcon", "buttonParent", "buttonOma", "buttonApps" })
			Assert.False(Obj(hidden).activeInHierarchy);
		Assert.Same(Obj("HomeChildren"), keyMonitor.getInstance().CurrentReceiver);
		HashSet<float> scales = new HashSet<float>();
		// Four samples 0.3 s apart must give more than one scale, so the start button pulses, and
		// every scale stays within 1 to 1.1.
		for (int i = 0; i < 4; i++)
		{
			Do("wait 0.3");
			scales.Add(Obj("buttonStart").transform.localScale.x);
		}
		Assert.True(scales.Count > 1);
		Assert.All(scales, s => Assert.InRange(s, 1f, 1.1f));
	}

	[Fact]
	public void StartButtonSlidesLoadingPanelInThenDraws()
	{
		ToHome();
		Vector3 button = new Vector3(640, 210);
		// A press and a release at one point with a frame between form a tap, since tk2dButton
		// needs both the down and the up over its collider.
		Engine.Press(button);
		Engine.Frame();
		Engine.Release(button);
		// 24 frames of fixed 1/60 s make 0.4 s, when the loading panel must be partway in (y
		// within 0.1 to 9.5) and input locked.
		for (int i = 0; i < 24; i++) Engine.Frame();
		GameObject loading = Obj("panelLoading(Clone)");
		Assert.InRange(loading.transform.position.y, 0.1f, 9.5f);
		Assert.True(LockScreen.getInstance().isLocking());
		Assert.Contains("scene draw", Do("wait 0"));
		Assert.NotNull(One<PanelControl>());
	}

	[Fact]
	public void ExitSavesPictureAndAsksThenCloseResumesAndQuitEnds()
	{
		ToHome();
		string save = Path.Combine(game.Data, "save.png");
		// Deleting save.png first proves that Escape at home writes it anew.
		File.Delete(save);
		Do("key Escape");
		Assert.True(File.Exists(save));
		Assert.Equal("tuichu", Obj("panelExit(Clone)").GetComponent<tk2dSprite>().CurrentSprite.name);
		// Rest prompts are held off while the exit dialog is open and allowed again once it
		// closes.
		Assert.False(ADControl.getInstance().IsCanShowRest);
		Do("tap buttonClose");
		Assert.Null(Obj("panelExit(Clone)"));
		Assert.True(ADControl.getInstance().IsCanShowRest);
		string log = Do("key A", "tap buttonQuit");
		Assert.Contains("quit", log);
		Assert.True(Engine.Quitting);
		// Quit only raises this flag here, so it is reset for the tests that follow.
		Engine.Quitting = false;
	}

	[Fact]
	public void RestDialogAtHomeAndDrawingClosesOnQuitAndAllowsTheNext()
	{
		ToHome();
		for (int screen = 0; screen < 2; screen++)
		{
			// Two rest requests in a row still give a single dialog; the second pass of the loop
			// repeats this on the drawing screen.
			Do("ad rest", "ad rest");
			Assert.Single(Engine.Objects, o => o.name == "panelExit(Clone)");
			Assert.Equal("xiuxi", Obj("panelExit(Clone)").GetComponent<tk2dSprite>().CurrentSprite.name);
			Assert.True(ADControl.getInstance().IsShow);
			Do("tap buttonQuit");
			Assert.Null(Obj("panelExit(Clone)"));
			Assert.True(ADControl.getInstance().IsCanShowRest);
			Assert.False(ADControl.getInstance().IsShow);
			ToDraw();
		}
	}

	[Fact]
	public void SdkButtonsIconSoundSwitchesAndMiniGame()
	{
		ToHome();
		// Position names pick the SDK button, and the digit shows or hides it: rightTop 1 shows
		// buttonOma, leftTop 0 hides buttonParent.
		Do("ad button rightTop 1", "ad button leftTop 0");
		Assert.True(Obj("buttonOma").activeInHierarchy);
		Assert.False(Obj("buttonParent").activeInHierarchy);
		string icon = Icon();
		Do("ad button leftBottom " + icon);
		Assert.True(Obj("buttonIcon").activeInHierarchy);
		// The icon is scaled to a set width: 99 / 194 (about 0.5103) after the button command and
		// 97 / 194 (0.5) after the icon command, to 4 places.
		Assert.Equal(99f / 194, Obj("sprite").transform.localScale.x, 4);
		Do("ad icon " + icon);
		Assert.Equal(97f / 194, Obj("sprite").transform.localScale.x, 4);
		Assert.Contains("stop bg", Do("ad button bg 0"));
		Assert.Contains("play bg", Do("ad button bg 1"));
		Do("ad button effect 0");
		// With effects off, tapping buttonOma must log no play line at all.
		Assert.DoesNotContain("play", Do("tap buttonOma"));
		Do("ad button effect 1");
		Assert.Contains("play omaButton", Do("tap buttonOma"));

		// A finished mini game drops the key receiver and keeps buttonApps hidden even after the
		// SDK asks to show it.
		Do("ad minigame success", "ad button rightBottom 1");
		Assert.Null(keyMonitor.getInstance().CurrentReceiver);
		Assert.False(Obj("buttonApps").activeInHierarchy);
		ToDraw();
	}

	[Fact]
	public void AdButtonsAskTheSdk()
	{
		ToHome();
		Do("ad button leftTop 1", "ad button rightTop 1", "ad button rightBottom 1", "ad icon " + Icon());
		Assert.Contains("ad: ShowParentsCenter", Do("tap buttonParent"));
		Assert.Contains("ad: ShowGameCenter", Do("tap buttonOma"));
		Assert.Contains("ad: ShowGameRecommend", Do("tap buttonApps"));
		Assert.Contains("ad: ShowIconAD", Do("tap buttonIcon"));
	}

	[Fact]
	public void DragRollsTheGearRoundTheRingAndThePenTracesTheLine()
	{
		PanelControl panel = ToDraw();
		Transform gear = panel.targetR.transform;
		Vector3 start = gear.position;
		float spin = gear.eulerAngles.z;
		int points = panel.pathIndex;

		// The move goes to start + 0.2 × (-y, x), a short step at right angles to the gear's
		// radius; from (1.5, 0) that is (1.5, 0.3). The huohua renderer must be on mid-drag and
		// off after release.
		Vector3 from = Camera.main.WorldToScreenPoint(start);
		Engine.Press(from);
		Engine.Frame();
		Engine.Move(Camera.main.WorldToScreenPoint(new Vector3(start.y * -0.2f + start.x, start.x * 0.2f + start.y)));
		Engine.Frame();
		Assert.True(gear.Find("huohua").GetComponent<MeshRenderer>().enabled);
		Engine.Release(Input.mousePosition);
		Engine.Frame();
		Assert.False(gear.Find("huohua").GetComponent<MeshRenderer>().enabled);

		Do(QuarterTurn(panel));
		// The centre stays at distance ROut - rIn from the origin, to 3 places, so the gear rolls
		// inside the ring.
		Assert.Equal(panel.ROut - panel.rIn, ((Vector2)gear.position).magnitude, 3);
		// Adding 360 before the modulo keeps the angle positive across the 180 seam: from 170 to
		// -100 gives 90.
		float turned = (AngleOf(gear.position) - AngleOf(start) + 360) % 360;
		// The quarter-turn drag must carry the centre 60 to 130 degrees round, turn the gear and
		// add more than 10 path points, the last one at the pen.
		Assert.InRange(turned, 60f, 130f);
		Assert.NotEqual(spin, gear.eulerAngles.z);
		Assert.True(panel.pathIndex > points + 10);
		Assert.Equal(panel.dot.transform.position, panel.pathLine.points3[panel.pathIndex - 1]);
	}

	[Fact]
	public void TappingTheGearZoomsItAndAnotherHoleBecomesThePen()
	{
		PanelControl panel = ToDraw();
		MoveCircle circle = panel.targetR.GetComponent<MoveCircle>();
		float scale = circle.transform.localScale.x;
		Do("tap targetR");
		// Tapping the gear zooms it past 1.3 at the origin and pauses. Tapping another hole makes
		// that hole the pen, adds a line and restores the scale and play.
		Assert.True(circle.transform.localScale.x > 1.3f);
		Assert.Equal(0f, ((Vector2)circle.transform.position).magnitude, 3);
		Assert.True(panel.isPause);
		GameObject other = circle.dotArray.First(d => d != circle.currentDot);
		int lines = panel.VectorLineList.Count;
		Do("tap " + other.name);
		Assert.Same(other, circle.currentDot);
		Assert.Same(other, panel.dot);
		Assert.Equal(lines + 1, panel.VectorLineList.Count);
		Assert.Equal(scale, circle.transform.localScale.x, 3);
		Assert.False(panel.isPause);
	}

	[Theory]
	[InlineData("32", 0.66f, "dot1 dot3 dot4")]
	[InlineData("40", 0.8f, "dot1 dot3 dot4 dot5")]
	[InlineData("52", 1.024f, "dot1 dot3 dot4 dot5 dot6 dot7")]
	public void GearSizeRebuildsTheHolesAndReseatsTheGear(string size, float radius, string holes)
	{
		PanelControl panel = ToDraw();
		// If the gear already has this size, size 84 is tapped first so the next tap is a real
		// change.
		if (Obj("panelLeft").GetComponent<panelLeft>().currentR.ToString() == size) Do("tap 84");
		Do("tap " + size);
		MoveCircle circle = panel.targetR.GetComponent<MoveCircle>();
		Assert.Equal(size, circle.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(holes, string.Join(" ", circle.dotArray.Select(d => d.name)));
		// Counting dot children under the gear proves the old holes were removed, not just dropped
		// from dotArray.
		Assert.Equal(holes.Split(' ').Length, Engine.Objects.Count(o => o.transform.parent == circle.transform && o.name.StartsWith("dot")));
		Assert.Same(circle.dotArray.Last(), circle.currentDot);
		// Each size sets rIn (40 gives 0.8) and seats the gear at x = ROut - rIn, z 1, with the
		// last hole as pen.
		Assert.Equal(radius, panel.rIn, 4);
		Assert.Equal(new Vector3(panel.ROut - radius, 0, 1), circle.transform.localPosition);
	}

	[Fact]
	public void ColourButtonColoursThePenAndNewStrokes()
	{
		PanelControl panel = ToDraw();
		Do("tap c9");
		Color c9 = Obj("c9").GetComponent<tk2dSprite>().color;
		MoveCircle circle = panel.targetR.GetComponent<MoveCircle>();
		Assert.Equal(c9, circle.currentDot.transform.Find("color").GetComponent<tk2dSprite>().color);
		Assert.Equal(c9, panel.currentColor);
		Do(QuarterTurn(panel));
		// A line of n points has n - 1 segment colours, so index pathIndex - 2 is the segment
		// joining the last two points.
		Assert.Equal(c9, panel.pathLine.colors[panel.pathIndex - 2]);
	}

	[Fact]
	public void EyeButtonHidesAndShowsTheRing()
	{
		PanelControl panel = ToDraw();
		Do("tap buttonHide");
		Assert.False(panel.staticR.activeInHierarchy);
		Assert.Equal("htt_eye_off", panel.buttonHide.GetComponent<tk2dSprite>().CurrentSprite.name);
		Do("tap buttonHide");
		Assert.True(panel.staticR.activeInHierarchy);
		Assert.Equal("htt_eye_on", panel.buttonHide.GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	[Fact]
	public void EraserClearsEveryLineAndTheRestoredPicture()
	{
		PanelControl panel = ToDraw();
		Assert.True(panel.spriteSave.activeInHierarchy);
		Do(QuarterTurn(panel));
		// Captured before erasing, since afterwards the list holds one fresh line and pathIndex is
		// 0.
		List<GameObject> drawn = panel.VectorLineList.Select(l => l.vectorObject).ToList();
		Do("tap buttonEraser");
		Assert.All(drawn, o => Assert.True(o == null));
		Assert.Single(panel.VectorLineList);
		Assert.Equal(0, panel.pathIndex);
		Assert.True(panel.nomralBG.activeInHierarchy);
		Assert.False(panel.spriteSave.activeInHierarchy);
	}

	[Fact]
	public void ShareFlashesThenWritesThePictureOfTheDrawingArea()
	{
		PanelControl panel = ToDraw();
		string[] before = Directory.GetFiles(game.Data, "2*.png");
		Messenger.Broadcast<bool>("changPause", true);
		// While paused, share must do nothing and leave the screen unlocked; unpaused, it must
		// write exactly one new 2*.png.
		Do("tap buttonShare");
		Assert.False(LockScreen.getInstance().isLocking());
		Messenger.Broadcast<bool>("changPause", false);
		Do("tap buttonShare");
		string shot = Directory.GetFiles(game.Data, "2*.png").Except(before).Single();
		byte[] png = File.ReadAllBytes(shot);
		// PNG width and height are big-endian ints at bytes 16 and 20, inside the IHDR chunk; 840
		// x 720 is the drawing area, narrower than the 1280 screen.
		Assert.Equal(840, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)));
		Assert.Equal(720, BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)));
		// After the shot, the flash is hidden, the ring and both side panels show again and input
		// is unlocked.
		Assert.False(panel.flash.activeInHierarchy);
		Assert.True(panel.staticR.activeInHierarchy && panel.panelLeft.activeInHierarchy && panel.panelRight.activeInHierarchy);
		Assert.False(LockScreen.getInstance().isLocking());
	}

	[Fact]
	public void BackQuitSavesTheDrawingAndTheNextScreenRestoresIt()
	{
		PanelControl panel = ToDraw();
		// Size 64 and colour c7 are set before drawing, so the restore can be checked for both.
		Do("tap 64", "tap c7");
		Do(QuarterTurn(panel));
		Transform gear = panel.targetR.transform;
		Vector3 pose = gear.localPosition;
		float spin = gear.localEulerAngles.z;
		string pen = panel.dot.name;

		Do("key Escape");
		Assert.Equal("fanhui", Obj("panelExit(Clone)").GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Contains("scene home", Do("tap buttonQuit"));
		// The saved sprite is now a 1280-wide capture, not the 64-pixel boot picture.
		Assert.Equal(1280, Exchange.SaveSprite.texture.width);

		Do("tap buttonStart");
		panel = One<PanelControl>();
		gear = panel.targetR.transform;
		// The next drawing screen restores the gear size, pen hole, position, spin, colour and
		// saved picture.
		Assert.Equal("64", gear.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(pen, panel.dot.name);
		Assert.Equal(pose, gear.localPosition);
		Assert.Equal(spin, gear.localEulerAngles.z);
		Assert.Equal(Obj("c7").GetComponent<tk2dSprite>().color, panel.currentColor);
		Assert.True(panel.spriteSave.activeInHierarchy);
	}
}
