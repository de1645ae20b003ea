// The minigames' scene builders.
using UnityEngine;
using UnityEngine.UI;

static partial class Scenes
{
	/// <summary>The controller's object starts inactive; the Ready/GO! text activates it.</summary>
	static T ReadyGo<T>(GameObject canvas) where T : MonoBehaviour, new()
	{
		var controller = Obj("GameController");
		controller.SetActive(false);
		Label("ReadyGo", canvas, "Ready").gameObject.AddComponent<ReadyGoScript>().gameController = controller;
		return controller.AddComponent<T>();
	}

	static void RSP()
	{
		MainCamera(5);
		var canvas = Obj("Canvas");
		Label("Timer", canvas);
		Obj("Stack", null, 0, -2);
		var game = ReadyGo<RSP_GameController>(canvas);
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
		Btn("btn.restart", canvas, game.Restart).gameObject.SetActive(false);
		var can = Obj("Can");
		can.AddComponent<Rigidbody2D>().gravityScale = 0;
		MainCamera(5, can);
		Obj("New Sprite", can).AddComponent<SpriteRenderer>().sprite = Art("Can");
		Obj("Particle", can).SetActive(false);
		var drink = Obj("soft_drink", can, 0, 1);
		drink.AddComponent<SpriteRenderer>().sprite = Art("soft_drink");
		drink.SetActive(false);
	}
}
