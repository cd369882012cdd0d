// Stand-in for the engine's components and services (UnityEngine: Camera, Input, Physics,
// BoxCollider, renderers, PlayerPrefs, Application, WWW, textures, sprites, asset bundles, sound,
// Animation), written from the game's calls. There is no renderer: pixels stay blank, sizes are real.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BigGustave;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float depth;
		public Color backgroundColor;
		public RenderTexture targetTexture;

		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				return Engine.objects.Where(o => o.inScene && o.activeInHierarchy && o.tag == "MainCamera")
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}

		float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			// Ignores the camera's rotation and projection and always maps as if orthographic,
			// unlike Unity, which converts through the camera's full transform and projection.
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unitsPerPixel + Screen.width / 2f, (p.y - c.y) / unitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
		/// <summary>A ray along +z from the camera plane.</summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), new Vector3(0, 0, 1)); }
		/// <summary>
		/// Draws nothing, unlike Unity, which renders the camera's view on this call.
		/// </summary>
		public void Render() { }
	}

	public static class Input
	{
		internal static bool down, up;
		internal static KeyCode? key;
		public static Vector3 mousePosition;
		/// <summary>
		/// Only button 0 is ever reported here, while Unity reports each mouse button index.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode k) { return key == k; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		/// <summary>Of the enabled boxes (world scale, rotation ignored) holding the ray's x, y, the one whose front face is nearest.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.objects)
			{
				if (!go.inScene || !go.activeInHierarchy) continue;
				foreach (BoxCollider box in go.components.OfType<BoxCollider>())
				{
					if (!box.enabled || box.destroyed) continue;
					Vector3 s = go.transform.lossyScale, c = go.transform.TransformPoint(box.center);
					float front = c.z - Math.Abs(s.z * box.size.z) / 2;
					if (Math.Abs(ray.origin.x - c.x) <= Math.Abs(s.x * box.size.x) / 2 && Math.Abs(ray.origin.y - c.y) <= Math.Abs(s.y * box.size.y) / 2 && front < nearest)
					{
						nearest = front;
						hit.collider = box;
					}
				}
			}
			return hit.collider != null;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}
	public class MeshRenderer : Renderer { }
	public class ParticleRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}
	public class Material : Object { }

	/// <summary>Values kept in a file in persistentDataPath, written on each change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string file { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

		static Dictionary<string, object> Values()
		{
			if (values != null && loadedFrom == file) return values;
			values = new Dictionary<string, object>();
			loadedFrom = file;
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] p = line.Split('\t');
					values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
				}
			return values;
		}

		static T Get<T>(string key, T defaultValue) { return Values().TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		static void Set(string key, object value)
		{
			Values()[key] = value;
			Save();
		}
		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void DeleteAll()
		{
			Values().Clear();
			Save();
		}
	}

	public static class Application
	{
		static string dataPath = Path.GetFullPath("data");
		static string assetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		/// <summary>
		/// A fixed value, unlike Unity, which reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string persistentDataPath { get { return dataPath; } set { dataPath = Path.GetFullPath(value); } }
		public static string streamingAssetsPath { get { return assetsPath; } set { assetsPath = Path.GetFullPath(value); } }
		public static SystemLanguage systemLanguage
		{
			// Only Chinese or English can come back here, where Unity reports the device's actual
			// language.
			get { return CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "zh" ? SystemLanguage.Chinese : SystemLanguage.English; }
		}
		/// <summary>Loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Engine.pendingLoad = name; }
		/// <summary>
		/// Logs and raises a flag instead of closing the application as Unity does.
		/// </summary>
		public static void Quit()
		{
			Debug.Log("quit");
			Engine.Quitting = true;
		}
	}

	/// <summary>Reads the file of a file:// or plain path at once.</summary>
	public class WWW
	{
		public byte[] bytes;
		public string error;
		public bool isDone = true;

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			try { bytes = File.ReadAllBytes(path); }
			catch (Exception e) { error = e.Message; bytes = new byte[0]; }
		}

		public Texture2D texture
		{
			get
			{
				Png png = Png.Open(bytes);
				return new Texture2D(png.Width, png.Height);
			}
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>
		/// Copies nothing, unlike Unity, which reads pixels from the active render target into the
		/// texture.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// <summary>A real PNG of the texture's size; the pixels are blank.</summary>
		public byte[] EncodeToPNG() { return PngBuilder.Create(width, height, false).Save(); }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		/// <summary>
		/// Ignores rect and pivot, which Unity uses to cut and anchor the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
	}

	/// <summary>The bundle format is the engine's own and is not read: each asset asked for is an empty clip of that name.</summary>
	public class AssetBundle : Object
	{
		public static AssetBundle LoadFromMemory(byte[] binary) { return new AssetBundle(); }
		public Object LoadAsset(string name) { return new AudioClip { name = name }; }
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	public class AudioClip : Object
	{
		public float length;
	}

	/// <summary>Sound is what the log shows.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float reverbZoneMix = 1;
		public bool isPlaying;
		public void Play()
		{
			Debug.Log("play " + (clip == null ? "nothing" : clip.name));
			isPlaying = true;
		}
		public void Stop()
		{
			if (clip != null) Debug.Log("stop " + clip.name);
			isPlaying = false;
		}
	}

	public class AudioListener : Behaviour { }

	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public float length;
		public List<AnimationEvent> events = new List<AnimationEvent>();
	}

	/// <summary>A playing clip lasts its length and sends its events on the way.</summary>
	public class Animation : MonoBehaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		public AnimationClip clip;
		float playTime = -1;

		public bool isPlaying { get { return playTime >= 0; } }
		public AnimationClip GetClip(string name) { return clips.FirstOrDefault(c => c.name == name); }
		public void Play() { playTime = 0; }
		public void Stop() { playTime = -1; }

		void Update()
		{
			if (!isPlaying || clip == null) return;
			float before = playTime;
			playTime += Time.deltaTime;
			foreach (AnimationEvent e in clip.events.ToList())
				if (e.time >= before && (e.time < playTime || playTime >= clip.length)) gameObject.SendMessage(e.functionName);
			if (playTime >= clip.length) playTime = -1;
		}
	}
}
