// The scene builders, in Unity's build order: for each scene the objects that its scripts look up,
// with the values that Unity's Inspector would hold. The art is blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>
	/// These are the level scenes that have a builder; the keys must match the names in
	/// LoadingController.levels.
	/// </summary>
	static readonly Dictionary<string, Action> games = new Dictionary<string, Action>
	{
		["RSP_Main"] = RSP,
		["SodaRocket_Main"] = SodaRocket,
		["Balloon_Main"] = Balloon,
		["Containers_Main"] = Containers,
		["CatchPen_Main"] = CatchPen,
		["ClimbWall_Main"] = ClimbWall,
		["Puzzle_Main"] = Puzzle,
		["CatchGuy_Main"] = CatchGuy,
	};

	public static void Register()
	{
		Engine.AddScene("Login", Login);
		Engine.AddScene("Landing", Landing);
		Engine.AddScene("MainMenu", MainMenu);
		Engine.AddScene("Tower", Tower);
		Engine.AddScene("Instructions", Instructions);
		// The five fixed scenes take build indexes 0 to 4, so the first level is index 5; a level
		// without a builder still gets an empty scene, which keeps later indexes in step.
		foreach (var level in LoadingController.levels) Engine.AddScene(level, games.TryGetValue(level, out var build) ? build : () => { });
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		// The parent is set first, so the position set next is relative to the parent.
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Each call makes a new sprite that carries only its name.
	/// </summary>
	static Sprite Art(string name) => new Sprite { name = name };

	static Text Label(string name, GameObject parent, string text = "")
	{
		var t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Button Btn(string name, GameObject parent, UnityAction onClick)
	{
		var g = Obj(name, parent);
		// The button's image sprite has the button's own name.
		g.AddComponent<Image>().sprite = Art(name);
		var b = g.AddComponent<Button>();
		b.onClick.AddListener(onClick);
		return b;
	}

	static Camera MainCamera(float size, GameObject parent = null, float x = 0, float y = 0)
	{
		// At z -10 and tagged MainCamera, the camera looks toward the z 0 plane where the scenes
		// put their objects.
		var g = Obj("Main Camera", parent, x, y, -10);
		g.tag = "MainCamera";
		var c = g.AddComponent<Camera>();
		c.orthographicSize = size;
		return c;
	}

	/// <summary>Prefabs are kept under an inactive root, so that they don't run themselves.</summary>
	static GameObject Prefab(string name)
	{
		// Each call makes a new inactive Prefabs root, so there is one root per prefab.
		var holder = Obj("Prefabs");
		holder.SetActive(false);
		return Obj(name, holder);
	}

	static void Login()
	{
		var login = Obj("LoginController").AddComponent<LoginController>();
		Btn("Login", Obj("Canvas"), login.Login);
	}

	static void Landing()
	{
		MainCamera(10);
		Obj("Tower", null, 0, -4).AddComponent<SpriteRenderer>().sprite = Art("Tower");
		Obj("LandingController").AddComponent<LandingController>();
		var music = Obj("Music");
		music.AddComponent<Music_Controller>();
		foreach (var path in new[] { "BGM/Landing", "BGM/Stage", "SFX/Good", "SFX/Bad", "SFX/Moderate" })
		{
			string[] p = path.Split('/');
			// A group made by an earlier path is reused, so the five sounds end up under two
			// groups: Music/BGM and Music/SFX.
			var group = music.transform.Find(p[0])?.gameObject ?? Obj(p[0], music);
			Obj(p[1], group).AddComponent<AudioSource>().clip = new AudioClip { name = p[1] };
		}
	}

	static void MainMenu()
	{
		var canvas = Obj("Canvas");
		Label("Text", Obj("Rice", canvas));
		var menu = Obj("MainMenu");
		menu.AddComponent<MainMenu_Controller>();
		var loading = menu.AddComponent<LoadingController>();
		// Play asks the LoadingController for the Tower scene.
		Btn("Play", canvas, () => loading.FastLoadLevel("Tower"));
	}

	static void Tower()
	{
		var canvas = Obj("Canvas");
		// Floors starts 1000 units below the canvas origin.
		Obj("Floors", canvas, 0, -1000);
		Label("Text", Obj("Rice", canvas));
		// The warning starts hidden.
		Label("Warning", canvas, "Not enough rice").gameObject.SetActive(false);
		var floor = Prefab("btnFloor");
		floor.AddComponent<Image>();
		floor.AddComponent<Button>();
		Label("Text", floor);
		Obj("TowerController").AddComponent<TowerController>().btnFloorPrefab = floor;
	}

	static void Instructions()
	{
		Label("Instructions", Obj("Canvas"));
		Obj("InstructionsController").AddComponent<InstructionsController>();
	}
}
