// The host: does Unity's part outside Unity. It registers the scenes in build order, runs frames of
// 1/60 s, and feeds the commands typed on standard input (see README.md) to the engine stand-in.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// Everything the host prints, both scene names and replies, goes to this writer.
	/// </summary>
	readonly TextWriter screen;
	public Host(TextWriter screen) { this.screen = screen; }

	public static void Main()
	{
		var host = new Host(Console.Out);
		host.Start();
		string line;
		// The loop stops at the end of input or at quit.
		while ((line = Console.ReadLine()) != null && host.Run(line)) { }
	}

	/// <summary>A new start: the scenes registered and build index 0 (Login) loaded.</summary>
	public void Start()
	{
		// Reset also clears the scene list, so registration must follow it; SceneLoaded is set
		// before Load(0) so that the first scene's name is printed too.
		Engine.Reset();
		Scenes.Register();
		Engine.SceneLoaded = name => screen.WriteLine("scene " + name);
		Engine.Load(0);
	}

	/// <summary>
	/// Invariant culture means 0.5 parses the same whatever the machine's locale.
	/// </summary>
	static float N(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>Runs one command; false after quit.</summary>
	public bool Run(string line)
	{
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		// name is the rest of the line after the command word, with inner spaces kept: show
		// Canvas/Rice gives Canvas/Rice.
		string name = line.Trim().Substring(w[0].Length).Trim();
		try
		{
			switch (w[0])
			{
				case "quit": return false;
				case "wait":
					// Seconds become frames at 60 per second, rounded, with at least one: wait 0.5
					// runs 30 frames, and wait 0 runs 1.
					for (int i = Math.Max(1, (int)Math.Round(N(w[1]) * 60)); i > 0; i--) Engine.Frame();
					return true;
				case "tap":
					Input.mouseDown = true;
					// A tap sets both mouse and touch input; the frame at the end of Run sees
					// them, and Frame then clears them.
					Input.mousePosition = new Vector3(N(w[1]), N(w[2]), 0);
					Input.AddTouch(TouchPhase.Began, N(w[1]), N(w[2]));
					break;
				case "touch":
					Input.AddTouch(Enum.Parse<TouchPhase>(w[1], true), N(w[2]), N(w[3]));
					break;
				case "drag":
					Input.mouseDown = true;
					Input.mousePosition = new Vector3(N(w[1]), N(w[2]), 0);
					// drag spends one frame at the start point and leaves the end point for the
					// closing frame.
					Engine.Frame();
					Input.mousePosition = new Vector3(N(w[3]), N(w[4]), 0);
					break;
				case "key": Input.keys.Add(Enum.Parse<KeyCode>(w[1], true)); break;
				case "tilt": Input.acceleration = new Vector3(N(w[1]), N(w[2]), N(w[3])); break;
				case "mic": Microphone.level = N(w[1]); break;
				case "press":
					// The press is not done now: Frame runs it after Start and before Update,
					// taking the first active object of that name that has a Button.
					Engine.uiEvent = () =>
					{
						var button = Engine.objects.Where(g => g.name == name && g.activeInHierarchy)
							.Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
						if (button == null) screen.WriteLine("no button " + name);
						else if (!button.enabled) screen.WriteLine("button " + name + " is off");
						else button.onClick.Invoke();
					};
					break;
				case "show":
					// show runs its own frame first and returns before the closing one, so it
					// costs exactly one frame.
					Engine.Frame();
					Show(name);
					return true;
				default: screen.WriteLine("unknown command: " + w[0]); return true;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			screen.WriteLine("bad command: " + line);
			return true;
		}
		Engine.Frame();
		return true;
	}

	/// <summary>
	/// The cast to object makes the null test look only at the reference.
	/// </summary>
	static string PathOf(Transform t) => (object)t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

	void Show(string path)
	{
		// An empty path prints every Text on an active object with its path, / lists the active
		// roots, and any other path lists the children of the object found there.
		if (path == "")
		{
			screen.WriteLine("scene " + Application.loadedLevelName);
			foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
				foreach (var text in g.GetComponents<Text>()) screen.WriteLine(PathOf(g.transform) + ": " + text.text);
			return;
		}
		if (path == "/")
		{
			foreach (var g in Engine.objects.Where(g => (object)g.transform.parent == null && g.activeSelf)) Line(g.transform);
			return;
		}
		var parent = GameObject.Find(path);
		if (parent == null) { screen.WriteLine("nothing at " + path); return; }
		foreach (Transform c in Enumerable.Range(0, parent.transform.childCount).Select(parent.transform.GetChild)) Line(c);
	}

	/// <summary>An object's name, world position and sprite (when it has one).</summary>
	void Line(Transform c)
	{
		// A SpriteRenderer's sprite wins over an Image's.
		var sprite = c.GetComponent<SpriteRenderer>()?.sprite ?? c.GetComponent<Image>()?.sprite;
		screen.WriteLine(c.name + " " + c.position + (sprite != null ? " " + sprite.name : ""));
	}
}
