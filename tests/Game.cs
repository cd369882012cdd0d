/*
 * Boots the game once and shares it with every test class in the "game" collection. All console
 * output goes into one StringWriter. Take returns that text and empties it, so each Play test
 * starts with an empty log. Play's helpers find objects by name or by component. ToHome closes any
 * exit dialog and, when a drawing panel exists, leaves it through Escape and buttonQuit. ToDraw
 * then taps start and returns the new panel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Boots the game once for the run, in its own data folder, with a saved 64 x 48 picture.</summary>
public sealed class Game : IDisposable
{
	static readonly StringWriter log = new StringWriter();
	public readonly string Data = Path.Combine(Path.GetTempPath(), "gears-" + Guid.NewGuid().ToString("N"));
	public readonly string BootLog;
	public readonly Sprite BootSprite;
	public readonly string BootPrefs;

	public Game()
	{
		Directory.CreateDirectory(Data);
		File.WriteAllBytes(Path.Combine(Data, "save.png"), new Texture2D(64, 48).EncodeToPNG());
		Console.SetOut(log);
		Program.Start(Data);
		BootLog = Take();
		BootSprite = Exchange.SaveSprite;
		BootPrefs = File.ReadAllText(Path.Combine(Data, "prefs.txt"));
	}

	public static string Log { get { return log.ToString(); } }

	public static string Take()
	{
		string s = log.ToString();
		log.GetStringBuilder().Clear();
		return s;
	}

	public void Dispose() { Directory.Delete(Data, true); }
}

[CollectionDefinition("game")]
public class GameCollection : ICollectionFixture<Game> { }

/// <summary>Plays the game through the player's commands; each test reaches its screen as a player does.</summary>
[Collection("game")]
public abstract class Play
{
	protected readonly Game game;

	protected Play(Game game)
	{
		this.game = game;
		Game.Take();
	}

	protected static string Do(params string[] commands)
	{
		// Do starts from the log's current length instead of clearing it, so it returns only what
		// these commands wrote while Game.Log keeps everything since the last Take.
		int from = Game.Log.Length;
		foreach (string c in commands) Program.Run(c);
		return Game.Log.Substring(from);
	}

	protected static GameObject Obj(string name) { return Engine.Objects.FirstOrDefault(o => o.name == name); }
	protected static T One<T>() where T : class { return Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null); }
	/// <summary>
	/// Maps world x, y to screen pixels at 100 a unit around the 1280 x 720 centre, with invariant
	/// decimals; (1, -0.5) gives "740 310".
	/// </summary>
	protected static string ScreenAt(float x, float y) { return FormattableString.Invariant($"{x * 100 + 640} {y * 100 + 360}"); }

	protected static void ToHome()
	{
		LockScreen.getInstance().unlockAll();
		while (Obj("panelExit(Clone)") != null) Do("tap buttonClose");
		if (One<PanelControl>() == null) return;
		if (One<PanelControl>().isPause) Do("key Escape");
		Do("key Escape", "tap buttonQuit");
	}

	protected static PanelControl ToDraw()
	{
		ToHome();
		Do("tap buttonStart");
		return One<PanelControl>();
	}
}
