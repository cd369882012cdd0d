// The engine's part: the boot, home and draw scenes and their prefabs, built in code with only the
// objects and fields that the game's scripts use. 1280 x 720 screen, 100 pixels a unit.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the scenes in code. Register maps each scene name to its builder, and Engine.Load runs
/// the builder while loading. Every builder starts with the main camera.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Sixteen colours. PanelRight shows them as swatches c1 to c16, and index 1 is the starting
	/// pen colour in Draw.
	/// </summary>
	static readonly Color[] palette = {
		new Color(1, 0, 0, 1), new Color(1, 0.5f, 0, 1), new Color(1, 1, 0, 1), new Color(0.5f, 1, 0, 1),
		new Color(0, 1, 0, 1), new Color(0, 1, 0.5f, 1), new Color(0, 1, 1, 1), new Color(0, 0.5f, 1, 1),
		new Color(0, 0, 1, 1), new Color(0.5f, 0, 1, 1), new Color(1, 0, 1, 1), new Color(1, 0, 0.5f, 1),
		new Color(0, 0, 0, 1), new Color(0.5f, 0.5f, 0.5f, 1), new Color(1, 1, 1, 1), new Color(0.6f, 0.3f, 0.1f, 1) };

	public static void Register()
	{
		// Registration order fixes the index that Engine.Load passes to OnLevelWasLoaded: boot 0,
		// home 1, draw 2.
		Engine.Scenes["boot"] = Boot;
		Engine.Scenes["home"] = Home;
		Engine.Scenes["draw"] = Draw;
	}

	/// <summary>
	/// x, y and z are local to the parent, or world coordinates for a root object. The tag is what
	/// FindGameObjectWithTag matches.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// The default depth of 0.2 gives a flat collider; full-screen blockers below pass their own
	/// depth.
	/// </summary>
	static BoxCollider Box(GameObject go, float width, float height, float depth = 0.2f)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, depth);
		return box;
	}

	/// <summary>
	/// Every button gets a 0.5-unit square collider. The player's "tap name" aims at that
	/// collider's centre.
	/// </summary>
	static GameObject Button(string name, GameObject parent, float x, float y, GameObject target, string message, float z = 0)
	{
		GameObject go = Make(name, parent, x, y, z);
		Box(go, 0.5f, 0.5f);
		tk2dButton button = go.AddComponent<tk2dButton>();
		button.targetObject = target;
		button.messageName = message;
		return go;
	}

	static void MainCamera()
	{
		// An orthographic size of 3.6 is a half-height of 3.6 units. At 100 pixels a unit this
		// shows 720 pixels high and, at 16:9, 12.8 units or 1280 pixels wide. The camera sits at z
		// −10, in front of everything built here.
		Make("Main Camera", null, 0, 0, -10, "MainCamera").AddComponent<Camera>().orthographicSize = 3.6f;
	}

	static void Boot()
	{
		MainCamera();
		GameObject android = Make("Android", tag: "Android");
		// The component's go field is pointed back at its own object.
		android.AddComponent<AndroidUnityInteraction>().go = android;
		android.AddComponent<PreLoad>();
		android.AddComponent<ItselfKeyMonitor>();
		android.AddComponent<MessengerHelper>();

		GameObject audio = Make("audio", tag: "audio");
		ItselfAudio sound = audio.AddComponent<ItselfAudio>();
		// Two separate sources are used: one for effects and one for background music. Only the
		// background source gets a clip.
		sound.m_AudioEffect = audio.AddComponent<AudioSource>();
		sound.m_AudioBG = audio.AddComponent<AudioSource>();
		// The clips are empty placeholders told apart by name.
		sound.m_AudioBG.clip = new AudioClip { name = "bg" };
		sound.acButton = new AudioClip { name = "button" };
		sound.acCamera = new AudioClip { name = "camera" };
		sound.acRole1 = new AudioClip { name = "role1" };
		sound.acRole2 = new AudioClip { name = "role2" };
		sound.acOmaButton = new AudioClip { name = "omaButton" };
		sound.acFindButton = new AudioClip { name = "findButton" };
		sound.acOmaMapButton = new AudioClip { name = "omaMapButton" };
		// A one-element array whose only entry is null.
		sound.effects = new AudioClip[1];
		audio.AddComponent<AudioListener>();

		// At z −8 the locker lies in front of every other object but behind the camera. Its 12.8 ×
		// 7.2 collider matches the camera's view exactly.
		GameObject locker = Make("locker", null, 0, 0, -8, "locker");
		locker.AddComponent<Itself>();
		// The blocker starts disabled, so taps reach the scene beneath it.
		Box(locker, 12.8f, 7.2f, 1).enabled = false;
		GameObject masker = Make("masker", tag: "masker");
		masker.AddComponent<ItselfMask>();
		masker.AddComponent<MeshRenderer>().enabled = false;
	}

	/// <summary>
	/// Builds the dialog in the scene and then hands it to Engine.Prefab, which takes the dialog
	/// and its buttons out of the scene. The game then instantiates copies from this template.
	/// </summary>
	static GameObject ExitDialog()
	{
		GameObject dialog = Make("panelExit", null, 0, 0, -2);
		dialog.AddComponent<PanelExit>();
		dialog.AddComponent<tk2dSprite>();
		Box(dialog, 12.8f, 7.2f);
		// Both buttons target the dialog itself. In a copy, Engine.Copy redirects that reference,
		// so each copy's buttons message their own PanelExit. Their local z of −1 puts them in
		// front of the dialog's full-screen collider.
		Button("buttonClose", dialog, 1.5f, -1, dialog, "onClose", -1);
		Button("buttonQuit", dialog, -1.5f, -1, dialog, "onQuit", -1);
		// Called once in each scene that needs it, so home and draw each get their own template.
		return Engine.Prefab(dialog);
	}

	static void Home()
	{
		MainCamera();
		GameObject home = Make("HomeChildren");
		HomeChildren children = home.AddComponent<HomeChildren>();
		// z 5 places the background behind the buttons at z 0.
		children.bg = Make("bg", home, 0, 0, 5);
		children.buttonStart = Button("buttonStart", home, 0, -1.5f, home, "onStart");
		// The corner buttons sit at x ±5.8 and y ±3, inside the visible ±6.4 by ±3.6.
		children.buttonParent = Button("buttonParent", home, -5.8f, 3, home, "showParentsCenter");
		children.buttonOma = Button("buttonOma", home, 5.8f, 3, home, "showGameCenter");
		children.buttonApps = Button("buttonApps", home, 5.8f, -3, home, "showGameRecommend");
		children.buttonIcon = Button("buttonIcon", home, -5.8f, -3, home, "showIconAD");
		Make("sprite", children.buttonIcon).AddComponent<SpriteRenderer>();
		children.panelExitInstantiate = ExitDialog();

		GameObject loading = Make("panelLoading");
		loading.AddComponent<PanelLoading>();
		loading.AddComponent<PanelAnimation>();
		// Like the exit dialog, the loading panel and the video object become templates rather
		// than scene objects.
		children.panelLoadingInstantiate = Engine.Prefab(loading);
		GameObject video = Make("video", null, 0, 0, -1);
		video.AddComponent<MediaPlayerCtrl>();
		video.AddComponent<MeshRenderer>().enabled = false;
		children.videoControlInstantiate = Engine.Prefab(video);
	}

	static void Draw()
	{
		MainCamera();
		GameObject background = Make("cameraBG", null, 0, 0, -10);
		Camera cameraBG = background.AddComponent<Camera>();
		cameraBG.orthographicSize = 3.6f;
		// The second camera starts inactive.
		background.SetActive(false);

		GameObject control = Make("panel_control");
		PanelControl panel = control.AddComponent<PanelControl>();
		panel.cameraBG = cameraBG;
		// rIn 0.8 equals half the 1.6-unit collider that targetR gets below.
		panel.rIn = 0.8f;
		panel.lineMaterial = new Material();
		// The pen colour starts at palette[1] here, in MoveCircle and in PanelRight. The three
		// assignments are kept identical.
		panel.currentColor = palette[1];
		panel.staticR = Make("staticR", control, 0, 0, 2);

		GameObject gear = Make("targetR", control, 0, 0, 1, "iner");
		// Sprite "40" matches sizes.currentR = 40 and the one size button left at full scale.
		gear.AddComponent<tk2dSprite>().SetSprite("40");
		Box(gear, 1.6f, 1.6f);
		MoveCircle circle = gear.AddComponent<MoveCircle>();
		circle.dotArray = new List<GameObject>();
		circle.penColor = palette[1];
		GameObject dot = Make("dot", tag: "dot");
		Box(dot, 0.15f, 0.15f, 1);
		Make("color", dot).AddComponent<tk2dSprite>();
		// The dot, with its "color" child sprite, becomes a template. Only copies of it appear in
		// the scene.
		circle.dotInstantiate = Engine.Prefab(dot);
		circle.mask = Make("mask", control, 0, 0, 1.5f);
		// The mask starts hidden.
		circle.mask.SetActive(false);
		circle.huohua = Make("huohua", gear);
		circle.huohua.AddComponent<MeshRenderer>().enabled = false;
		circle.panel_control = control;
		panel.targetR = gear;

		panel.panel_line = Make("panel_line", control);
		panel.nomralBG = Make("nomralBG", control, 0, 0, 5);
		panel.spriteSave = Make("spriteSave", control, 0, 0, 5);
		panel.spriteSave.AddComponent<SpriteRenderer>();
		panel.flash = Make("flash", control, 0, 0, -1);
		panel.flash.AddComponent<CameraFlash>();
		panel.flash.AddComponent<tk2dSprite>();
		panel.flash.SetActive(false);
		// p1 and p4 sit 4.2 units left and right of centre.
		panel.p1 = Make("p1", control, -4.2f);
		panel.p4 = Make("p4", control, 4.2f);
		// The four corner buttons sit at x ±6 and y ±3.2, all messaging panel_control.
		panel.buttonHide = Button("buttonHide", control, 6, 3.2f, control, "onButtonHide");
		panel.buttonHide.AddComponent<tk2dSprite>().SetSprite("htt_eye_on");
		panel.buttonBack = Button("buttonBack", control, -6, 3.2f, control, "onButtonBack");
		panel.buttonEraser = Button("buttonEraser", control, 6, -3.2f, control, "onButtonEraser");
		Button("buttonShare", control, -6, -3.2f, control, "onButtonShare");
		panel.panelExitInstantiate = ExitDialog();

		// The size panel sits 5 units left of centre and the colour panel 5 units right.
		GameObject left = Make("panelLeft", null, -5);
		panelLeft sizes = left.AddComponent<panelLeft>();
		sizes.content = Make("content", left);
		// The marker sits at y 2.6 − 0.55 − 0.31 = 1.74.
		sizes.select = Make("select", left, -0.088f, 2.6f - 0.55f - 0.31f);
		string[] names = { "32", "40", "48", "50", "52", "60", "64", "72", "75", "84" };
		sizes.array = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// All ten size buttons start at the same local point, with no target and an empty
			// message.
			sizes.array[i] = Button(names[i], sizes.content, -0.088f, 2.6f, null, "");
			// Only the button named 40, the current size, keeps full scale; the others are shrunk
			// to 0.7.
			if (names[i] != "40") sizes.array[i].transform.localScale = new Vector3(0.7f, 0.7f, 1);
		}
		sizes.currentR = 40;
		panel.panelLeft = left;

		GameObject right = Make("PanelRight", null, 5);
		PanelRight colors = right.AddComponent<PanelRight>();
		colors.panel_control = control;
		colors.moveR = gear;
		colors.content = Make("content", right);
		colors.select = Make("select", right, 0.357f, 2.6f - 0.68f);
		for (int i = 0; i < palette.Length; i++)
			Button("c" + (i + 1), colors.content, i % 2 * 0.7f - 0.35f, 2.6f - i / 2 * 0.6f, null, "").AddComponent<tk2dSprite>().color = palette[i];
		colors.currentColor = palette[1];
		panel.panelRight = right;
	}
}
