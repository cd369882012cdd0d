// The player: starts the game in the engine stand-in and plays it from typed commands, one a line
// (see README.md). After start and after each command it runs 1 s of frames.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Vectrosity;

public static class Program
{
	public static int Main(string[] args)
	{
		// With no argument, saved data goes to a folder named data under the working directory.
		Start(args.Length > 0 ? args[0] : "data");
		string line;
		// Quitting is tested before each ReadLine, so no further line is read once the game has
		// asked to quit.
		while (!Engine.Quitting && (line = Console.ReadLine()) != null && Run(line)) { }
		return 0;
	}

	/// <summary>
	/// Sets the data path before any scene exists, so scripts that read saved data in Awake or
	/// Start already see it. The scenes must be registered before Load, because Load looks the
	/// builder up by name.
	/// </summary>
	public static void Start(string dataFolder)
	{
		Application.persistentDataPath = dataFolder;
		Directory.CreateDirectory(Application.persistentDataPath);
		Scenes.Register();
		Engine.Load("boot");
		// 60 frames make one second at the 60-a-second rate that the wait command also assumes.
		Frames(60);
	}

	static void Frames(int count)
	{
		// Stops early if a script quits the game in the middle of the run.
		for (int i = 0; i < count && !Engine.Quitting; i++) Engine.Frame();
	}

	/// <summary>
	/// Invariant culture makes 1.5 parse the same on any locale. A malformed number throws, and
	/// nothing in Run catches the exception.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Runs one command; false when it is quit.</summary>
	public static bool Run(string line)
	{
		// Runs of spaces collapse, so "tap  10   20" gives three parts.
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return true;
		switch (a[0])
		{
			case "tap":
				// "tap name" has two parts and looks for the first active object with that name.
				// "tap x y" has three parts, so the target stays null and the numbers are used as
				// the point.
				GameObject target = a.Length > 2 ? null : Engine.Objects.FirstOrDefault(o => o.name == a[1] && o.activeInHierarchy);
				if (a.Length == 2 && target == null)
				{
					Console.WriteLine("nothing named " + a[1] + " is on screen");
					return true;
				}
				Vector3 p = target == null ? new Vector3(F(a[1]), F(a[2])) : ScreenPoint(target);
				// Press and release fall on separate frames, because Engine.Frame clears both
				// flags at the end of each frame. A script therefore sees the press in one Update
				// and the release in the next.
				Engine.Press(p);
				Engine.Frame();
				Engine.Release(p);
				Engine.Frame();
				break;
			case "drag":
				Vector3 from = new Vector3(F(a[1]), F(a[2]));
				Engine.Press(from);
				Engine.Frame();
				// Each pair after the start point is a waypoint, and a trailing odd number is
				// ignored. Each leg takes 10 frames: "drag 0 0 100 0" moves through x = 10, 20 …
				// 100.
				for (int i = 3; i + 1 < a.Length; i += 2)
				{
					Vector3 to = new Vector3(F(a[i]), F(a[i + 1]));
					for (int k = 1; k <= 10; k++)
					{
						Engine.Move(from + (to - from) * (k / 10f));
						Engine.Frame();
					}
					from = to;
				}
				Engine.Release(from);
				Engine.Frame();
				break;
			case "key":
				// The name must be a KeyCode member spelled exactly, for example Escape.
				// Enum.Parse is case-sensitive and throws on any other word.
				Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), a[1]));
				Engine.Frame();
				break;
			case "wait":
				// Seconds become frames, truncated: 0.5 gives 30 frames and 0.01 gives 0. The 60
				// settle frames below then follow, so "wait 0.5" runs 90 frames in all.
				Frames((int)(F(a[1]) * 60));
				break;
			case "ad":
				Ad(a);
				break;
			case "dump":
				Dump(a.Length > 1 ? a[1] : null);
				break;
			case "quit":
				// Quit returns before the settle frames, so no further frame runs.
				return false;
			default:
				// An unknown command runs no frames at all.
				Console.WriteLine("unknown command: " + line);
				return true;
		}
		Frames(60);
		return true;
	}

	/// <summary>The screen point of the named object's collider centre.</summary>
	static Vector3 ScreenPoint(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		// Maps the collider centre from local to world to screen. An object without a BoxCollider
		// is tapped at its origin.
		return Camera.main.WorldToScreenPoint(go.transform.TransformPoint(box == null ? Vector3.zero : box.center));
	}

	/// <summary>
	/// Raises the callbacks the game registered on ADControl, as the ad SDK would: "ad rest", "ad
	/// button position value", "ad icon file" and "ad minigame name". A callback that was never set
	/// is skipped. The rest callback also requires IsCanShowRest and !IsShow.
	/// </summary>
	static void Ad(string[] a)
	{
		ADControl ad = ADControl.getInstance();
		if (a[1] == "rest" && ad.IsCanShowRest && !ad.IsShow && ad.PanelRestShowCallBack != null) ad.PanelRestShowCallBack();
		if (a[1] == "button" && ad.HomeButtonCallBack != null)
			ad.HomeButtonCallBack(a[2], new object[] { a[2] == "leftBottom" ? LoadSprite(a[3]) : (object)a[3] });
		if (a[1] == "icon" && ad.IconShowCallBack != null) ad.IconShowCallBack(LoadSprite(a[2]));
		if (a[1] == "minigame" && ad.MiniGameCallBack != null) ad.MiniGameCallBack(a[2]);
	}

	static Sprite LoadSprite(string file)
	{
		// The file is read through WWW from its full path and used whole as a sprite, with its
		// pivot at the centre.
		Texture2D texture = new WWW(Path.GetFullPath(file)).texture;
		return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
	}

	/// <summary>
	/// Recurses to the root, giving a path such as "panel_control/targetR/huohua".
	/// </summary>
	static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

	static void Dump(string name)
	{
		// Without a name, every scene object is listed, inactive ones included. Only the z
		// rotation and the x scale are printed.
		foreach (GameObject go in Engine.Objects.Where(o => name == null || o.name == name))
		{
			Vector3 p = go.transform.position;
			tk2dSprite sprite = go.GetComponent<tk2dSprite>();
			BoxCollider box = go.GetComponent<BoxCollider>();
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} active={1} x={2:0.###} y={3:0.###} rot={4:0.###} scale={5:0.###}{6}{7}",
				PathOf(go.transform), go.activeInHierarchy, p.x, p.y, go.transform.eulerAngles.z, go.transform.lossyScale.x,
				sprite == null ? "" : " sprite=" + sprite.CurrentSprite.name + " color=" + sprite.color,
				box == null ? "" : " collider=" + (box.enabled ? "on" : "off")));
		}
		// Line output comes only from the first PanelControl found; a scene without one prints
		// objects only.
		PanelControl panel = Engine.Objects.Select(o => o.GetComponent<PanelControl>()).FirstOrDefault(c => c != null);
		if (panel == null) return;
		foreach (VectorLine line in panel.VectorLineList)
			Console.WriteLine("line " + line.vectorObject.name + " drawn " + line.minDrawIndex + ".." + line.maxDrawIndex + " first " + line.points3[0]
				+ " last " + line.points3[Math.Max(line.maxDrawIndex, 0)] + " color " + line.colors[Math.Clamp(line.maxDrawIndex - 1, 0, line.colors.Length - 1)]);
	}
}
