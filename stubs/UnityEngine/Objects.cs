// Stand-in for the engine's object model (UnityEngine: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform), written from the game's calls. Not the engine: only the members the
// scripts use, with the life cycle that Engine.cs drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object equals null and is false, as in the engine.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object o) { if (!(o is null)) Engine.destroyQueue.Add(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// The root of the given object's hierarchy is marked as kept, so a child passed here
			// keeps its whole tree. Unity applies DontDestroyOnLoad only to root objects.
			if (go != null) go.transform.root.gameObject.kept = true;
		}
		/// <summary>
		/// Only a GameObject can be passed; a component fails the cast. Unity would instead copy
		/// the component's object and return the copied component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Copy((GameObject)original); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true, kept, prefab;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool inScene { get { return !destroyed && !prefab; } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			// Deactivating an object calls no OnDisable here, unlike Unity.
			activeSelf = value;
			if (!was && activeInHierarchy && !Engine.loading && inScene) Engine.Activate(this);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = Engine.Attach(this, new T());
			if (!Engine.loading && inScene && activeInHierarchy) Engine.Wake(c as MonoBehaviour);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
				received |= Engine.Call(b, methodName, value);
			if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			// Matches the name alone. Unity also accepts a path with "/" separators.
			return Engine.objects.FirstOrDefault(o => o.inScene && o.activeInHierarchy && o.name == name);
		}
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.inScene && o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
	}

	/// <summary>Rotation is about z only and scale is per axis, through the parent chain.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		// Setting the parent keeps the local values.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (!(parentTransform is null)) parentTransform.children.Remove(this);
				// The local values are kept. Unity's parent setter keeps the world position
				// instead.
				parentTransform = value;
				if (!(value is null)) value.children.Add(this);
			}
		}
		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }
		public Transform Find(string childName) { return children.FirstOrDefault(c => !c.destroyed && c.name == childName); }

		internal float worldAngle { get { return localEulerAngles.z + (parentTransform is null ? 0 : parentTransform.worldAngle); } }
		public Vector3 lossyScale
		{
			get
			{
				if (parentTransform is null) return localScale;
				Vector3 p = parentTransform.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform is null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles
		{
			get { return new Vector3(0, 0, worldAngle); }
			set { localEulerAngles = new Vector3(0, 0, value.z - (parentTransform is null ? 0 : parentTransform.worldAngle)); }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector2 r = Rotate(new Vector2(p.x * s.x, p.y * s.y), worldAngle);
			Vector3 o = position;
			return new Vector3(o.x + r.x, o.y + r.y, o.z + p.z * s.z);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, o = position;
			Vector2 r = Rotate(new Vector2(p.x - o.x, p.y - o.y), -worldAngle);
			return new Vector3(r.x / s.x, r.y / s.y, (p.z - o.z) / s.z);
		}
		static Vector2 Rotate(Vector2 v, float degrees)
		{
			float a = degrees * Mathf.Deg2Rad, c = Mathf.Cos(a), s = Mathf.Sin(a);
			return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
		}
	}
}
