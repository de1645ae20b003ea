/*
 * Holds the ordered list of minigame scene names and a table from each scene name to its
 * instruction text, both static so TowerController can read them without an instance. The two
 * methods just load a scene, one by build index and one by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingController : MonoBehaviour {
	/// <summary>
	/// Order matters: floor i of the tower opens levels[i-1], so reordering this list changes which
	/// scene each floor loads.
	/// </summary>
	public static List<string> levels = new List<string>() {
		"RSP_Main", "SodaRocket_Main","Balloon_Main","Containers_Main","CatchPen_Main","ClimbWall_Main","Puzzle_Main","CatchGuy_Main"};
	public static Dictionary<string, string> instructions = new Dictionary<string, string> () {
		{"RSP_Main","Choose the correct hand to defeat the one in front"},
		{"SodaRocket_Main","Shake your phone as fast as you can for 6 seconds!"},
		{"Balloon_Main","Blow your phone!"},
		{"Containers_Main","Stack the containers on top of each other. Don't let them fall!"},
		{"CatchPen_Main","Touch the screen to catch the grains of rice. Be careful with the knifes!"},
		{"ClimbWall_Main","Touch right and then left to move. Change direction by tilting your phone"},
		{"Puzzle_Main","Arrange the pieces by dragging them. Don't be too hasty"},
		{"CatchGuy_Main","Touch and release to throw the ball of rice to the bad guys."}
	};
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void FastLoadLevel(int scene) {
		Application.LoadLevel(scene);
	}

	public void FastLoadLevel(string scene) {
		Application.LoadLevel(scene);
	}
}
