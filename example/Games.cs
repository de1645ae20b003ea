// The minigames' scene builders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>The controller's object starts inactive; the Ready/GO! text activates it.</summary>
	static T ReadyGo<T>(GameObject canvas) where T : MonoBehaviour, new()
	{
		// Inactive from creation, so the load's Awaken pass skips it: the controller added below
		// gets no Awake or Start while the scene loads.
		var controller = Obj("GameController");
		controller.SetActive(false);
		// The label is a child of the canvas and starts with the text Ready; its ReadyGoScript
		// holds the inactive controller object.
		Label("ReadyGo", canvas, "Ready").gameObject.AddComponent<ReadyGoScript>().gameController = controller;
		// The controller is added last and returned, so the scene builder can fill its fields
		// before any of its own code runs.
		return controller.AddComponent<T>();
	}

	static void RSP()
	{
		// Orthographic size 5: the camera sees five units above and below its centre.
		MainCamera(5);
		var canvas = Obj("Canvas");
		Label("Timer", canvas);
		// Stack is an empty root at y -2, with no components.
		Obj("Stack", null, 0, -2);
		var game = ReadyGo<RSP_GameController>(canvas);
		// The sprites are in the same order as the three buttons below: rock, paper, scissors.
		game.sprites = new[] { Art("Rock"), Art("Paper"), Art("Scissors") };
		game.oSprite = Art("O");
		game.xSprite = Art("X");
		Btn("Rock", canvas, game.RockFunction);
		Btn("Paper", canvas, game.PaperFunction);
		Btn("Scissors", canvas, game.ScissorsFunction);
	}

	static void SodaRocket()
	{
		var canvas = Obj("Canvas");
		Label("Timer", canvas);
		var game = ReadyGo<SodaRocket_GameController>(canvas);
		// The restart button is wired to the controller but starts hidden.
		Btn("btn.restart", canvas, game.Restart).gameObject.SetActive(false);
		var can = Obj("Can");
		// A gravity scale of zero means the physics step does not pull the can down.
		can.AddComponent<Rigidbody2D>().gravityScale = 0;
		// The camera is a child of the can, so it keeps its offset of z -10 from the can as the
		// can moves.
		MainCamera(5, can);
		Obj("New Sprite", can).AddComponent<SpriteRenderer>().sprite = Art("Can");
		Obj("Particle", can).SetActive(false);
		// The drink sprite sits one unit above the can's centre and starts hidden, like the
		// particle object.
		var drink = Obj("soft_drink", can, 0, 1);
		drink.AddComponent<SpriteRenderer>().sprite = Art("soft_drink");
		drink.SetActive(false);
	}

	static Image Picture(string name, GameObject parent, float x = 0, float y = 0)
	{
		// The object and its sprite share one name, which is what Host's show command prints for
		// it.
		var image = Obj(name, parent, x, y).AddComponent<Image>();
		image.sprite = Art(name);
		return image;
	}

	/// <summary>
	/// Sprites are numbered from 0: Stages("balloon", 5) gives balloon_0 to balloon_4.
	/// </summary>
	static Sprite[] Stages(string name, int count) =>
		Enumerable.Range(0, count).Select(i => Art(name + "_" + i)).ToArray();

	/// <summary>The object that holds the GUI script (enabled) and the game's scripts (disabled
	/// until the GUI's banners are gone).</summary>
	static (GameObject holder, T gui) Holder<T>() where T : MonoBehaviour, new()
	{
		// The holder is a root named GameObject, and the GUI script goes on it first, enabled.
		var holder = Obj("GameObject");
		return (holder, holder.AddComponent<T>());
	}

	static T Disabled<T>(GameObject g) where T : MonoBehaviour, new()
	{
		var script = g.AddComponent<T>();
		// Disabled scripts still get Awake when the load awakens their active object, but Frame
		// starts and updates only enabled ones, so each waits until something sets enabled.
		script.enabled = false;
		return script;
	}

	static void Balloon(GameObject g, bool enabled)
	{
		// The renderer has no sprite, and neither does the dot child below; the blow script is
		// given five balloon and five dot stages.
		g.AddComponent<SpriteRenderer>();
		var blow = g.AddComponent<ballonFoo_blow>();
		blow.enabled = enabled;
		blow.blowStage = Stages("balloon", 5);
		blow.dotStage = Stages("dot", 5);
		Obj("dot", g).AddComponent<SpriteRenderer>();
	}

	static void Balloon()
	{
		MainCamera(5);
		var canvas = Obj("Canvas");
		var (holder, gui) = Holder<ballonFoo_GUI>();
		holder.AddComponent<AudioSource>();
		Disabled<ballonFoo_getVol>(holder);
		// addBall gets the GUI and the balloon prefab; it stays off, like getVol, until enabled.
		var add = Disabled<ballonFoo_addBall>(holder);
		add.gui = gui;
		add.produce = Prefab("ballonFoo_Ballon");
		// The prefab's blow script is enabled, but it cannot run here, because Prefab puts the
		// prefab under an inactive root.
		Balloon(add.produce, true);
		// The balloon already in the scene has the same parts, but its blow script is off.
		Balloon(Obj("ballonFoo_Ballon"), false);
		Obj("base").AddComponent<SpriteRenderer>().sprite = Art("base");
		gui.panel = Obj("panel", canvas);
		gui.icon = Art("icon");
		gui.dot = Art("dot");
		gui.countTime = Label("Time", canvas);
		gui.rank = Label("Rank", canvas);
		gui.fin = Picture("fin", canvas, -20);
		// ready and ok are both placed at (0, 20) on the canvas.
		gui.ready = Picture("ready", canvas, 0, 20);
		gui.ok = Picture("ok", canvas, 0, 20);
	}

	static BoxCollider2D Box(GameObject g, float width, float height)
	{
		var box = g.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		return box;
	}

	/// <summary>The crane hangs under the camera and swings side to side; the ground is narrow,
	/// and a container that misses it falls onto the wider deathzone below.</summary>
	static void Containers()
	{
		// The camera object is kept so that the crane can be parented to it.
		var camera = MainCamera(5).gameObject;
		var canvas = Obj("Canvas");
		var game = ReadyGo<Containers_GameController>(canvas);
		game.counter = Label("Counter", canvas);
		game.sprites = Stages("container", 4);
		// Local (-3, 3, 10) under the camera at z -10 puts the crane at world z 0, the plane of
		// the ground and the deathzone; C_Spawn hangs one unit below it.
		game.crane = Obj("crane", camera, -3, 3, 10);
		Obj("C_Spawn", game.crane, 0, -1);
		var swing = game.crane.AddComponent<MyTweener>();
		// The tween runs on local position from x -3 to x 3 and back again (pingPong), with 2 as
		// its time or speed.
		swing.targetDestination = new Vector3(3, 3, 10);
		swing.timeOrSpeed = 2;
		swing.loopType = iTween.LoopType.pingPong;
		swing.islocal = true;
		// The crane, with its tween and spawn point, starts inactive.
		game.crane.SetActive(false);
		game.containerPrefab = Prefab("container");
		game.containerPrefab.AddComponent<SpriteRenderer>();
		// Containers are 1.2 wide and 0.92 high, and their renderer has no sprite yet.
		Box(game.containerPrefab, 1.2f, 0.92f);
		game.containerPrefab.AddComponent<Rigidbody2D>().gravityScale = 0;
		// The ground's box is centred at y -4 and spans x -1 to 1, while the deathzone's box spans
		// x -20 to 20 at y -7.
		Box(Obj("ground", null, 0, -4), 2, 0.5f);
		var deathzone = Obj("deathzone", null, 0, -7).AddComponent<Container_Deathzone>();
		Box(deathzone.gameObject, 40, 1);
		deathzone.targetName = "Container";
		deathzone.gc = game;
	}

	/// <summary>What the GUI scripts of CatchPen, ClimbWall and CatchGuy share: three hearts, the
	/// fin panel (it slides in to x 0, or to the camera's x), the score, the rank and the banners.</summary>
	static (Image[], Image, Image, Text, Text, Image, Image) Panel(GameObject canvas, float finX = -20, float finY = 0) =>
		(Enumerable.Range(0, 3).Select(i => Picture("heart" + i, canvas, -30 + 5 * i, 20)).ToArray(),
		Picture("fin", canvas, finX, finY), Picture("scorePic", canvas), Label("Score", canvas), Label("Rank", canvas),
		Picture("ready", canvas, 0, 20), Picture("ok", canvas, 0, 20));

	/// <summary>A prefab that falls under gravity, with a 1×1 box and a placeholder sprite.</summary>
	static GameObject Falling(string name)
	{
		var g = Prefab(name);
		// The object, its sprite and the prefab share one name; for example,
		// Falling("catchPen_ice") shows catchPen_ice.
		g.AddComponent<SpriteRenderer>().sprite = Art(name);
		Box(g, 1, 1);
		g.AddComponent<Rigidbody2D>();
		return g;
	}

	/// <summary>Landscape: the camera shows x -96..96 and y -54..54; drops start at y 60.</summary>
	static void CatchPen()
	{
		MainCamera(54);
		var canvas = Obj("Canvas");
		var (holder, gui) = Holder<catchPen_GUI>();
		var drop = Disabled<catchPen_PenDrop>(holder);
		// There are five falling prefabs: rice as origenal, then knife, ice, take and pen for
		// bomb, freeze, slow and ink.
		drop.origenal = Falling("catchPen_rice");
		drop.bomb = Falling("catchPen_knife");
		drop.freeze = Falling("catchPen_ice");
		drop.slow = Falling("catchPen_take");
		drop.ink = Falling("catchPen_pen");
		(gui.img, gui.fin, gui.scorePic, gui.ss, gui.rank, gui.ready, gui.ok) = Panel(canvas);
		// This heart sprite is separate from the three heart images that Panel places.
		gui.heart = Art("heart");
		gui.countTime = Label("Time", canvas);
		Obj("hand").AddComponent<SpriteRenderer>().sprite = Art("hand");
		// The ink overlay starts hidden, and hit gets it as inkk below.
		var ink = Obj("ink");
		ink.AddComponent<SpriteRenderer>().sprite = Art("ink");
		ink.SetActive(false);
		var tip = Obj("normal");
		// The tip is turned 90 degrees about z and scaled by 10, so its 1×1 trigger box covers
		// 10×10 world units.
		tip.transform.eulerAngles = new Vector3(0, 0, 90);
		tip.transform.localScale = new Vector3(10, 10, 1);
		tip.AddComponent<SpriteRenderer>();
		Box(tip, 1, 1).isTrigger = true;
		// OX is a child with an empty renderer, at the tip's centre.
		Obj("OX", tip).AddComponent<SpriteRenderer>();
		var move = Disabled<catchPen_move>(tip);
		var hit = Disabled<catchPen_destory>(tip);
		hit.gui = gui;
		hit.freeze = move;
		hit.inkk = ink;
		(hit.freezing, hit.catching, hit.normal, hit.O, hit.X, hit.none) =
			(Art("freezing"), Art("catching"), Art("normal"), Art("O"), Art("X"), Art("none"));
	}

	/// <summary>The board's cells are at x and y -1..1 in front of the camera.</summary>
	static void Puzzle()
	{
		MainCamera(5);
		var canvas = Obj("Canvas");
		// The label's name is literally timer.text.
		Label("timer.text", canvas);
		var game = ReadyGo<Puzzle_GameController>(canvas);
		// The textures array holds a single entry, named picture.
		game.textures = new[] { new Texture2D { name = "picture" } };
		game.quadPrefab = Prefab("tile");
		// Tiles get a Renderer and a 3D BoxCollider, not the 2D collider that the other games use.
		game.quadPrefab.AddComponent<Renderer>();
		game.quadPrefab.AddComponent<BoxCollider>();
	}

	static GameObject Figure(string name, string tag, params string[] parts)
	{
		var g = Prefab(name);
		// The tag tells the figures apart: CatchGuy passes enermy for bad and deductPT for good.
		g.tag = tag;
		g.AddComponent<SpriteRenderer>().sprite = Art(name);
		Box(g, 1, 1);
		var move = g.AddComponent<catchGuys_Guys_move>();
		(move.eyes1, move.eyes2, move.mouth, move.otherFace, move.sorry, move.die) =
			(Art("eyes1"), Art("eyes2"), Art("mouth"), Art("otherFace"), Art("sorry"), Art("die"));
		foreach (var part in parts)
		{
			var child = Obj(part, g);
			child.AddComponent<SpriteRenderer>().sprite = Art(part);
			// star and gomenasai start hidden and every other part shows; for example, bad shows
			// eyes, mayuge and mouth, and good has no parts.
			child.SetActive(part != "star" && part != "gomenasai");
		}
		return g;
	}

	/// <summary>Landscape, as CatchPen. The weapon stands low and large, so that a thrown stone
	/// passes every floor (y -16.8 to 14.6) before its local y passes 2.5.</summary>
	static void CatchGuy()
	{
		MainCamera(54);
		var canvas = Obj("Canvas");
		var (holder, gui) = Holder<catchGuys_GUI>();
		var appear = Disabled<catchGuys_guysAppear>(holder);
		appear.bad = Figure("bad", "enermy", "eyes", "mayuge", "mouth", "star", "gomenasai");
		appear.good = Figure("good", "deductPT");
		(gui.img, gui.fin, gui.scorePic, gui.ss, gui.rank, gui.ready, gui.ok) = Panel(canvas);
		gui.heart = Art("heart");
		// The camera's half height is 54, so y -52 is two units above the bottom edge.
		var weapon = Obj("weapon", null, 0, -52);
		weapon.transform.localScale = new Vector3(28, 28, 1);
		var click = Disabled<catchGuys_click>(weapon);
		click.gui = gui;
		(click.ready, click.normal) = (Art("ready"), Art("normal"));
		Obj("tool", weapon).AddComponent<SpriteRenderer>().sprite = Art("tool");
		// Worked: the stone's local y of 1.04 at scale 28 gives world y -52 + 29.12 = -22.88, and
		// a local y of 2.5 would give -52 + 70 = 18, above the highest floor at 14.6.
		var stone = Obj("stone", weapon, 0, 1.04f);
		stone.tag = "item";
		stone.AddComponent<SpriteRenderer>().sprite = Art("stone");
		// The thrown-stone prefab has the same item tag and sprite as the stone shown on the
		// weapon.
		click.source = Prefab("stone");
		click.source.tag = "item";
		click.source.AddComponent<SpriteRenderer>().sprite = Art("stone");
	}

	static GameObject Tagged(GameObject g, string tag, float scale)
	{
		g.tag = tag;
		g.transform.localScale = new Vector3(scale, scale, 1);
		// The sprite takes the object's own name; for example, every hold object shows hold.
		g.AddComponent<SpriteRenderer>().sprite = Art(g.name);
		return g;
	}

	/// <summary>Landscape: the camera shows 80 units each side of the climber and 45 up and down,
	/// from the start line at y -86. Four holds zigzag above the climber.</summary>
	static void ClimbWall()
	{
		// With the camera at y -86.3 and a half height of 45, it sees y -131.3 to -41.3 at the
		// start.
		var camera = MainCamera(45, null, 0, -86.3f);
		var canvas = Obj("Canvas");
		var (holder, gui) = Holder<climbWall_GUI>();
		(gui.img, gui.fin, gui.scorePic, gui.ss, gui.rank, gui.ready, gui.ok) = Panel(canvas, -200, -86);
		Btn("Left", canvas, () => { });
		Btn("Right", canvas, () => { });
		// The climber is at y -80 with scale 8, so its 1×1 trigger box is 8×8 world units.
		var guy = Tagged(Obj("guy", null, 0, -80), "Player", 8);
		Box(guy, 1, 1).isTrigger = true;
		// The color child inherits the guy's scale and starts hidden.
		Tagged(Obj("color", guy), "Untagged", 1).SetActive(false);
		var move = Disabled<climbWall_guy_move>(guy);
		// The water prefab is tagged deductPT and scaled by 6, alongside five numbered water
		// stages.
		move.water = Tagged(Prefab("water"), "deductPT", 6);
		Box(move.water, 1, 1);
		move.waters = Stages("water", 5);
		move.arrow = Tagged(Obj("arrow", canvas), "Untagged", 1);
		// The holds rise 15 units each, alternating between x -30 and x 30, from y -70 to y -25.
		foreach (var (x, y) in new[] { (-30, -70), (30, -55), (-30, -40), (30, -25) })
			Tagged(Obj("hold", null, x, y), "climbPoint", 3);
		// The block script sits on the camera object, not on the holder; a block at y -86, scaled
		// by 10, is already placed.
		var wall = Disabled<climbWall_add_remove_block>(camera.gameObject);
		wall.target = guy;
		wall.gui = gui;
		wall.origenal = Tagged(Prefab("block"), "block", 10);
		Tagged(Obj("block", null, 0, -86), "block", 10);
		var shot = Disabled<climbWall_bullet_shot>(holder);
		shot.target = guy;
		shot.bottle = Tagged(Prefab("bottle"), "item", 1);
		Box(shot.bottle, 1, 1);
		// The drop script is added enabled, unlike the holder's scripts, but the prefab's root is
		// inactive, so it does not run.
		shot.bottle.AddComponent<climbWall_bottle_drop>();
		// The mimi prefab, tagged and scaled by 5, goes to a disabled script on the holder.
		Disabled<climbWall_mimiWalk>(holder).mimi = Tagged(Prefab("mimi"), "mimi", 5);
	}
}
