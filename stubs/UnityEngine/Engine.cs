// Stand-in for Unity's player loop: the scene list, loads, Awake/Start/Update, coroutines, Invoke,
// deferred Destroy and the messages sent by name. The host (example/) registers the scenes and
// calls Frame once for every 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const double FrameTime = 1.0 / 60.0;
		const double Eps = 1e-6;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<(Object obj, double at)> destroys = new List<(Object, double)>();
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static double time;
		static int frame, pendingLoad = -1;
		static bool building;
		internal static int loadedLevel = -1;
		/// <summary>A UI event (a button press) for this frame, handled after Start, as Unity's
		/// event system does in its Update.</summary>
		internal static Action uiEvent;
		/// <summary>Told the name of each scene that has loaded.</summary>
		public static Action<string> SceneLoaded;

		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public double wakeAt; public int frame; }
		internal class Invocation
		{
			public MonoBehaviour owner; public string method; public double at, rate;
			public Invocation(MonoBehaviour owner, string method, float delay, float rate)
			{ this.owner = owner; this.method = method; at = time + delay; this.rate = rate; }
		}

		/// <summary>Registers a scene builder; the order of calls is the build order.</summary>
		public static void AddScene(string name, Action build) => scenes.Add((name, build));
		internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);
		internal static string SceneName(int index) => index >= 0 && index < scenes.Count ? scenes[index].name : "";

		/// <summary>Forgets every object, scene, timer and saved value read, as at a new start.</summary>
		public static void Reset()
		{
			objects.Clear(); routines.Clear(); invokes.Clear(); destroys.Clear(); scenes.Clear();
			time = 0; frame = 0; pendingLoad = -1; loadedLevel = -1;
			Time.timeScale = 1;
			Screen.orientation = ScreenOrientation.Portrait;
			Input.Clear();
			Input.acceleration = Vector3.zero;
			Microphone.level = 0;
			PlayerPrefs.Reload();
		}

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) Debug.LogError("Scene not in the build: " + index);
			else pendingLoad = index;
		}

		/// <summary>Loads at once: all but DontDestroyOnLoad objects go, the scene is built, and the
		/// survivors get OnLevelWasLoaded.</summary>
		public static void Load(int index)
		{
			pendingLoad = -1;
			var survivors = objects.Where(g => g.transform.root.gameObject.keep).ToList();
			foreach (var g in objects.Where(g => (object)g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			loadedLevel = index;
			building = true;
			try { scenes[index].build(); } finally { building = false; }
			foreach (var g in objects.Where(g => (object)g.transform.parent == null).ToList()) Awaken(g);
			foreach (var g in survivors) Broadcast(g, "OnLevelWasLoaded", index);
			SceneLoaded?.Invoke(scenes[index].name);
		}

		/// <summary>One frame: Start for what is newly enabled, Update, coroutines and invokes whose
		/// time came, the physics step, deferred Destroy, a pending load. Input set for the frame is
		/// then cleared.</summary>
		public static void Frame()
		{
			frame++;
			time += FrameTime * Time.timeScale;
			for (int pass = 0; pass < 8; pass++)
			{
				var todo = Behaviours().Where(m => !m.started && m.enabled && m.awoken).ToList();
				if (todo.Count == 0) break;
				foreach (var m in todo)
				{
					if (m.started || !m.enabled || !m.gameObject.activeInHierarchy) continue;
					m.started = true;
					if (Send(m, "Start") is IEnumerator e) StartCoroutine(m, e);
				}
			}
			uiEvent?.Invoke();
			uiEvent = null;
			foreach (var m in Behaviours().Where(m => m.started).ToList())
				if (m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Send(m, "Update");
			foreach (var r in routines.ToList())
			{
				if (r.owner == null) { routines.Remove(r); continue; }
				if (r.frame == frame || time + Eps < r.wakeAt) continue;
				routines.Remove(r);
				Advance(r);
			}
			foreach (var inv in invokes.ToList())
			{
				if (inv.owner == null) { invokes.Remove(inv); continue; }
				if (time + Eps < inv.at) continue;
				if (inv.rate < 0) invokes.Remove(inv); else inv.at += inv.rate;
				Send(inv.owner, inv.method);
			}
			Physics2D.Step((float)(FrameTime * Time.timeScale));
			foreach (var d in destroys.Where(d => time + Eps >= d.at).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.obj);
			}
			Input.Clear();
			if (pendingLoad >= 0) Load(pendingLoad);
		}

		static IEnumerable<MonoBehaviour> Behaviours() =>
			objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator it)
		{
			if (it != null) Advance(new Routine { owner = owner, it = it });
		}

		/// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.</summary>
		static void Advance(Routine r)
		{
			try { if (!r.it.MoveNext()) return; }
			catch (Exception e) { Debug.LogError(e); return; }
			r.frame = frame;
			r.wakeAt = r.it.Current is WaitForSeconds w ? time + w.seconds : time;
			routines.Add(r);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var c in g.transform.children.ToList()) DestroyNow(c.gameObject);
				g.transform.parent?.children.Remove(g.transform);
				objects.Remove(g);
				foreach (var c in g.components) c.destroyed = true;
				g.destroyed = true;
			}
			else if (o is Component c && c is not Transform)
			{
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
		}

		/// <summary>Awake, once, for the components of an active object and its active children.</summary>
		internal static void Awaken(GameObject g)
		{
			if (building || !g.activeInHierarchy) return;
			foreach (var c in g.components.ToList())
			{
				if (c.awoken) continue;
				c.awoken = true;
				if (c is MonoBehaviour) Send(c, "Awake");
			}
			foreach (var t in g.transform.children.ToList()) Awaken(t.gameObject);
		}

		/// <summary>Calls a method found by name, private too, on every MonoBehaviour of the object.</summary>
		internal static void Broadcast(GameObject g, string method, params object[] args)
		{
			foreach (var m in g.components.OfType<MonoBehaviour>().ToList()) Send(m, method, args);
		}

		/// <summary>Calls a method found by name and argument count, private too; an exception is
		/// logged, as Unity does, and the frame goes on.</summary>
		internal static object Send(object target, string method, params object[] args)
		{
			var key = (target.GetType(), method, args.Length);
			if (!methods.TryGetValue(key, out var m))
			{
				for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
				methods[key] = m;
			}
			try { return m?.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
		}
	}
}
