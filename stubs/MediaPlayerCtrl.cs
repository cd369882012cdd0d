// Stand-in for the mobile video plug-in's MediaPlayerCtrl script, written from the game's calls.
// No video is decoded: a file that is there is ready on the next frame, and the placeholder has no
// frames, so playing gives the first frame and then the end.
using System;
using System.IO;
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
	public Action OnReady;
	public Action OnVideoFirstFrameReady;
	public Action OnEnd;
	string file;
	Action next;

	public void Load(string fileName)
	{
		string path = Path.Combine(Application.streamingAssetsPath, fileName);
		if (!File.Exists(path))
		{
			Debug.Log("video " + fileName + " not found in " + Application.streamingAssetsPath);
			return;
		}
		file = fileName;
		next = () => { if (OnReady != null) OnReady(); };
	}

	public void Play()
	{
		Debug.Log("video " + file);
		next = () =>
		{
			next = () => { if (OnEnd != null) OnEnd(); };
			if (OnVideoFirstFrameReady != null) OnVideoFirstFrameReady();
		};
	}

	/// <summary>There is no sound track to set.</summary>
	public void SetVolume(float value) { }
	public void UnLoad() { file = null; next = null; }

	void Update()
	{
		Action step = next;
		next = null;
		if (step != null) step();
	}
}
