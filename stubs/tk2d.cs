// Stand-in for the 2D Toolkit plug-in (tk2dSprite, tk2dButton, tk2dCamera, tk2dSpriteAnimator and
// their data classes), written from the game's calls. There is no mesh or atlas: a sprite is its
// name and colour.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSpriteCollectionData : UnityEngine.Object { }

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public tk2dSpriteDefinition CurrentSprite = new tk2dSpriteDefinition { name = "" };

	public void SetSprite(string spriteName) { CurrentSprite = new tk2dSpriteDefinition { name = spriteName }; }

	/// <summary>There is no mesh here, so nothing to rebuild.</summary>
	public void refleshMeshCollider() { }
}

public class tk2dCamera : MonoBehaviour { }

/// <summary>A press is a mouse down on this button's collider and the release on it, picked through the main camera.</summary>
public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);

	public GameObject targetObject;
	public string messageName = "";
	public string buttonDownSprite = "";
	public event ButtonHandlerDelegate ButtonPressedEvent;
	bool pressed;

	void Update()
	{
		if (Input.GetMouseButtonDown(0)) pressed = IsUnderMouse();
		if (Input.GetMouseButtonUp(0) && pressed)
		{
			pressed = false;
			if (!IsUnderMouse()) return;
			if (ButtonPressedEvent != null) ButtonPressedEvent(this);
			if (targetObject != null && messageName != "") targetObject.SendMessage(messageName);
		}
	}

	bool IsUnderMouse()
	{
		RaycastHit hit;
		return Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.gameObject == gameObject;
	}
}

public class tk2dSpriteAnimationClip
{
	public string name;
}

/// <summary>Clips have no frames here, so a clip ends on the frame after it starts.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip playing;
	float startTime;

	public void Play(string name)
	{
		playing = new tk2dSpriteAnimationClip { name = name };
		startTime = Time.time;
	}

	void Update()
	{
		if (playing == null || Time.time <= startTime) return;
		tk2dSpriteAnimationClip ended = playing;
		playing = null;
		if (AnimationCompleted != null) AnimationCompleted(this, ended);
	}
}
