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
}
