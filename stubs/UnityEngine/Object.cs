// Stand-in for Unity's Object, GameObject, Component, Behaviour and MonoBehaviour: objects, their
// components, Find, tags, Instantiate, Destroy and the calls that MonoBehaviours make on the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		/// <summary>Set at the end of the frame that destroys it; from then on it compares equal to null.</summary>
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }
		public override string ToString() => name;

		static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) =>
			(object)a == null || (object)b == null ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
		public override int GetHashCode() => base.GetHashCode();

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj != null) Engine.destroys.Add((obj, Engine.time + t));
		}

		/// <summary>
		/// The root of the target's tree is marked, even when the target is a child. Unity applies
		/// DontDestroyOnLoad only to root objects and does not apply it to a child.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if ((object)go != null) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject src = original as GameObject ?? (original as Component).gameObject;
			return (T)Clone(original, src.transform.position, src.transform.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			Clone(original, position, rotation);

		/// <summary>Copies the object, its children and components (fields copied, references into
		/// the copied tree pointed at the copies), named "name(Clone)", at the root.</summary>
		static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (var c in map.Values.OfType<Component>().Where(c => c is not Transform).ToList())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(c, Remap(f.GetValue(c), map));
			Engine.Awaken(copy);
			return map[original];
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue(o, out var copy)) return copy;
			if (value is Events.UnityEvent) return new Events.UnityEvent();
			if (value is Array a)
			{
				var b = (Array)a.Clone();
				for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
				return b;
			}
			return value;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.parent = parent;
			parent?.children.Add(go.transform);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (var c in src.components.Where(c => c is not Transform))
			{
				var k = c.Copy();
				k.go = go;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (var child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		internal virtual Component Copy()
		{
			var c = (Component)MemberwiseClone();
			c.awoken = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal override Component Copy()
		{
			var c = (MonoBehaviour)base.Copy();
			c.started = false;
			return c;
		}
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName));
		public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, time, -1));
		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Engine.invokes.Add(new Engine.Invocation(this, methodName, time, repeatRate));
		public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public enum PrimitiveType { Cube }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		/// <summary>Set on a root by DontDestroyOnLoad: it survives scene loads.</summary>
		internal bool keep;
		public Transform transform { get; }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => active;
		public bool activeInHierarchy => active && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives a plain Transform to
			// objects that are not UI.
			transform = new RectTransform { go = this, awoken = true };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			active = value;
			if (value) Engine.Awaken(this);
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { go = this };
			components.Add(c);
			if (activeInHierarchy) Engine.Awaken(this);
			return c;
		}

		/// <summary>An active object by name, or by a path of names from a root ("A/B").</summary>
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (var go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				Transform t = go.transform;
				int i = path.Length - 1;
				while (i >= 0 && (object)t != null && t.name == path[i]) { t = t.parent; i--; }
				// A path of several names must end at a root. A leading slash leaves an empty
				// first name that never matches, so "/A" gives null here, while Unity finds the
				// root A.
				if (i < 0 && (path.Length == 1 || (object)t == null)) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<Renderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}
	}
}
