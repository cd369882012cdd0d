// Stand-in for the engine's player loop: not engine API but the host side that the player drives.
// It loads scenes (builders registered by name), runs the life cycle and coroutines frame by frame,
// copies prefabs and feeds the typed input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static bool Quitting;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool loading;
		internal static string pendingLoad;
		internal static int frameCount;
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float until; public bool endOfFrame; }

		/// <summary>The objects of the scene, kept ones included, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.inScene).ToList(); } }

		public static void Press(Vector3 p) { Input.mousePosition = p; Input.down = true; }
		public static void Move(Vector3 p) { Input.mousePosition = p; }
		public static void Release(Vector3 p) { Input.mousePosition = p; Input.up = true; }
		public static void Key(KeyCode k) { Input.key = k; }

		/// <summary>Takes an object out of the scene so that it serves as a template.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (Transform t in Tree(go.transform)) { t.gameObject.prefab = true; objects.Remove(t.gameObject); }
			scripts.RemoveAll(b => b.gameObject.prefab);
			return go;
		}

		public static void Load(string name)
		{
			Debug.Log("scene " + name);
			foreach (GameObject go in objects.ToList())
				if (go.transform.parent is null && !go.kept) Kill(go);
			HashSet<GameObject> old = new HashSet<GameObject>(objects);
			loading = true;
			try { Scenes[name](); } finally { loading = false; }
			foreach (GameObject go in objects.Where(o => !old.Contains(o)).ToList())
				if (go.inScene && go.activeInHierarchy) foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
			int index = Scenes.Keys.ToList().IndexOf(name);
			// OnLevelWasLoaded receives the scene's position in registration order, not a build
			// index as in Unity. Scripts kept from the previous scene receive it too.
			foreach (MonoBehaviour b in scripts.ToList()) if (!b.destroyed) Call(b, "OnLevelWasLoaded", index);
		}

		public static void Frame()
		{
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = scripts.Where(Live).ToList();
			foreach (MonoBehaviour b in live) if (!b.started && Live(b)) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in live) if (b.started && Live(b)) Call(b, "Update", null);
			foreach (Routine r in routines.ToList())
				if (!r.endOfFrame && r.frame <= frameCount && Time.time >= r.until && routines.Contains(r)) Resume(r);
			foreach (Routine r in routines.ToList()) if (r.endOfFrame) Resume(r);
			List<Object> dead = destroyQueue.ToList();
			destroyQueue.Clear();
			foreach (Object o in dead) Kill(o);
			Input.down = Input.up = false;
			Input.key = null;
			frameCount++;
			if (pendingLoad != null) { string next = pendingLoad; pendingLoad = null; Load(next); }
		}

		static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy; }

		internal static T Attach<T>(GameObject go, T c) where T : Component
		{
			c.gameObject = go;
			go.components.Add(c);
			if (c is MonoBehaviour b && !go.prefab) scripts.Add(b);
			return c;
		}

		internal static void Wake(MonoBehaviour b)
		{
			if (b is null) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabled) Call(b, "OnEnable", null);
		}

		internal static void Activate(GameObject go)
		{
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Wake(b);
			foreach (Transform c in go.transform.children.ToList()) if (c.gameObject.activeSelf) Activate(c.gameObject);
		}

		/// <summary>Calls a message by reflection, public or private, with no parameter or one.</summary>
		internal static bool Call(MonoBehaviour b, string name, object arg)
		{
			if (b.destroyed) return false;
			string key = b.GetType().FullName + "." + name;
			if (!methods.TryGetValue(key, out MethodInfo m))
			{
				for (Type t = b.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			try { m.Invoke(b, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Debug.Log("error in " + b.GetType().Name + "." + name + ": " + e.InnerException); }
			return true;
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body) { Step(new Routine { owner = owner, body = body }); }

		static void Resume(Routine r)
		{
			routines.Remove(r);
			if (!r.owner.destroyed && r.owner.gameObject.inScene) Step(r);
		}

		static void Step(Routine r)
		{
			try { if (!r.body.MoveNext()) return; }
			catch (Exception e) { Debug.Log("error in a coroutine of " + r.owner.GetType().Name + ": " + e); return; }
			object y = r.body.Current;
			r.endOfFrame = y is WaitForEndOfFrame;
			r.frame = frameCount + 1;
			// Any other yielded value, WWW included, resumes the routine on the next frame. Unity
			// would wait for a yielded WWW to finish downloading.
			r.until = y is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add(r);
		}

		/// <summary>Copies an object and its children; fields that point into the original point into the copy.</summary>
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(original.transform, null, map);
			root.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							object v = f.GetValue(pair.Key);
							f.SetValue(pair.Value, v is Object o && map.TryGetValue(o, out Object inCopy) ? inCopy : v);
						}
			if (!loading && root.activeInHierarchy) Activate(root);
			return root;
		}

		static GameObject CopyTree(Transform t, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(t.name) { tag = t.gameObject.tag, activeSelf = t.gameObject.activeSelf };
			map[t.gameObject] = go;
			map[t] = go.transform;
			go.transform.parent = parent;
			go.transform.localPosition = t.localPosition;
			go.transform.localScale = t.localScale;
			go.transform.localEulerAngles = t.localEulerAngles;
			foreach (Component c in t.gameObject.components.ToList())
				if (!(c is Transform) && !c.destroyed) map[c] = Attach(go, (Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in t.children.ToList()) CopyTree(child, go.transform, map);
			return go;
		}

		static IEnumerable<Transform> Tree(Transform t) { return new[] { t }.Concat(t.children.SelectMany(Tree)); }

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				scripts.RemoveAll(b => ReferenceEquals(b.gameObject, go));
				objects.Remove(go);
				go.transform.parent = null;
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour b) scripts.Remove(b);
			}
			o.destroyed = true;
		}
	}
}
