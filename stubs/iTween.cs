// Replacement for the iTween plug-in, written from the calls that the game's scripts make: each
// tween is a component on the tweened object, updated every frame with scaled time. A new tween of
// the same kind replaces a running one, unless it is the same call again, which lets the running
// one go on (some scripts make the same call every frame).
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutQuad, easeOutSine, easeInOutSine }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	double elapsed;
	float time, delay;
	EaseType ease;
	LoopType loop;
	bool done, back;
	Action<float> apply;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	static float F(Hashtable h, string key, float orElse) => h.ContainsKey(key) ? Convert.ToSingle(h[key]) : orElse;
	static bool Local(Hashtable h) => h.ContainsKey("islocal") && (bool)h["islocal"];

	/// <summary>The vector with the x, y and z that the call names put in.</summary>
	static Vector3 With(Hashtable h, Vector3 v) => new Vector3(F(h, "x", v.x), F(h, "y", v.y), F(h, "z", v.z));

	static Vector3 GetPosition(GameObject go, bool local) => local ? go.transform.localPosition : go.transform.position;
	static void SetPosition(GameObject go, bool local, Vector3 v)
	{
		if (local) go.transform.localPosition = v; else go.transform.position = v;
	}

	/// <summary>True when the same call is running on the object; else ends the running tween of
	/// that kind.</summary>
	static bool Running(GameObject go, string kind, Hashtable args)
	{
		foreach (var t in go.GetComponents<iTween>().Where(t => t.kind == kind && !t.done))
		{
			if (t.args.Count == args.Count && args.Keys.Cast<object>().All(k => t.args.ContainsKey(k) && Equals(t.args[k], args[k]))) return true;
			t.End();
		}
		return false;
	}

	static void Launch(GameObject go, string kind, Hashtable args, Action<float> apply)
	{
		float time = F(args, "time", 1), delay = F(args, "delay", 0);
		if (time <= 0 && delay <= 0) { apply(1); return; }
		var t = go.AddComponent<iTween>();
		t.kind = kind; t.args = args; t.apply = apply; t.time = time; t.delay = delay;
		t.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.linear;
		t.loop = args.ContainsKey("looptype") ? (LoopType)args["looptype"] : LoopType.none;
	}

	void End()
	{
		done = true;
		Destroy(this);
	}

	void Update()
	{
		if (done) return;
		elapsed += Time.deltaTime;
		double p = time <= 0 ? 1 : (elapsed - delay) / time;
		if (p < 0) return;
		if (p >= 1 - 1e-4)
		{
			if (loop == LoopType.none)
			{
				apply(back ? 0 : 1);
				End();
				return;
			}
			elapsed -= time;
			p = Math.Max(0, p - 1);
			if (loop == LoopType.pingPong) back = !back;
		}
		apply(Ease((float)(back ? 1 - p : p)));
	}

	float Ease(float p)
	{
		switch (ease)
		{
			case EaseType.easeOutQuad: return -p * (p - 2);
			case EaseType.easeOutSine: return MathF.Sin(p * MathF.PI / 2);
			case EaseType.easeInOutSine: return -(MathF.Cos(MathF.PI * p) - 1) / 2;
			default: return p;
		}
	}

	static void Move(GameObject go, Hashtable args, Vector3 from, Vector3 to, bool local)
	{
		SetPosition(go, local, from);
		Launch(go, "move", args, p => SetPosition(go, local, Vector3.Lerp(from, to, p)));
	}

	/// <summary>Keys: position, or x/y/z; islocal; time, delay, easetype, looptype.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		if (Running(target, "move", args)) return;
		bool local = Local(args);
		Vector3 from = GetPosition(target, local);
		Move(target, args, from, args.ContainsKey("position") ? (Vector3)args["position"] : With(args, from), local);
	}

	/// <summary>Keys: amount, or x/y/z, added to the world position.</summary>
	public static void MoveBy(GameObject target, Hashtable args)
	{
		if (Running(target, "move", args)) return;
		Vector3 from = target.transform.position;
		Vector3 amount = args.ContainsKey("amount") ? (Vector3)args["amount"] : With(args, Vector3.zero);
		Move(target, args, from, from + amount, false);
	}

	/// <summary>Jumps to the x/y/z named and moves back to where the object was.</summary>
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		if (Running(target, "move", args)) return;
		bool local = Local(args);
		Vector3 to = GetPosition(target, local);
		Move(target, args, With(args, to), to, local);
	}

	static void Scale(GameObject go, Hashtable args, Vector3 from, Vector3 to)
	{
		go.transform.localScale = from;
		Launch(go, "scale", args, p => go.transform.localScale = Vector3.Lerp(from, to, p));
	}

	/// <summary>Keys: scale, or x/y/z, as a local scale.</summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		if (Running(target, "scale", args)) return;
		Vector3 from = target.transform.localScale;
		Scale(target, args, from, args.ContainsKey("scale") ? (Vector3)args["scale"] : With(args, from));
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		if (Running(target, "scale", args)) return;
		Vector3 to = target.transform.localScale;
		Scale(target, args, With(args, to), to);
	}

	/// <summary>A random offset of up to x/y/z that dies out, then back where it was.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		if (Running(target, "shake", args)) return;
		bool local = Local(args);
		Vector3 origin = GetPosition(target, local), amount = With(args, Vector3.zero);
		Launch(target, "shake", args, p => SetPosition(target, local, p >= 1 ? origin : origin + new Vector3(
			UnityEngine.Random.Range(-1f, 1f) * amount.x, UnityEngine.Random.Range(-1f, 1f) * amount.y,
			UnityEngine.Random.Range(-1f, 1f) * amount.z) * (1 - p)));
	}

	/// <summary>The colour of the object's SpriteRenderer, or else of its Image.</summary>
	public static void ColorTo(GameObject target, Hashtable args)
	{
		if (Running(target, "color", args)) return;
		var sprite = target.GetComponent<SpriteRenderer>();
		var image = target.GetComponent<Image>();
		Color from = sprite != null ? sprite.color : image != null ? image.color : Color.white, to = (Color)args["color"];
		Launch(target, "color", args, p =>
		{
			if (sprite != null) sprite.color = Color.Lerp(from, to, p);
			else if (image != null) image.color = Color.Lerp(from, to, p);
		});
	}

	/// <summary>Calls "onupdate" by name on "onupdatetarget" with each value from "from" to "to".</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		if (Running(target, "value", args)) return;
		float from = F(args, "from", 0), to = F(args, "to", 0);
		var receiver = args["onupdatetarget"] as GameObject ?? target;
		string method = (string)args["onupdate"];
		Launch(target, "value", args, p => Engine.Broadcast(receiver, method, from + (to - from) * p));
	}

	/// <summary>The volume of "audiosource" (else the object's AudioSource) to "volume".</summary>
	public static void AudioTo(GameObject target, Hashtable args)
	{
		if (Running(target, "audio", args)) return;
		var source = args["audiosource"] as AudioSource ?? target.GetComponent<AudioSource>();
		float from = source.volume, to = F(args, "volume", 1);
		Launch(target, "audio", args, p => source.volume = from + (to - from) * p);
	}

	/// <summary>Ends every tween.</summary>
	public static void Stop()
	{
		foreach (var g in Engine.objects.ToList()) Stop(g);
	}

	public static void Stop(GameObject target)
	{
		foreach (var t in target.GetComponents<iTween>()) t.End();
	}
}
