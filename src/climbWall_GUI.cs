/*
 * Shows the ready and go banners, then enables the other scripts on "GameObject", the camera
 * script and the climber script, which is how play begins. Once end is set by climbWall_guy_move,
 * each frame it derives the score from the camera height, slides in the finish panel, pauses time,
 * shows the score and rank, and unlocks floor 6 for any rank but "F". Escape returns to the Tower
 * scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class climbWall_GUI : MonoBehaviour {
	public int score = 0;
	public Image fin;
	public Image scorePic;	
	public Text ss;
	public Text rank;
	public bool end = false;
	public Image[] img = new Image[3];
	public Image ready;
	public Image ok;
	
	private int floorNumber = 6;
	
	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		StartCoroutine(getReady());
	}
	
	// Update is called once per frame
	void Update () {
		if (end == true) {
			// Score is the camera's height above -86, rounded down; a camera at -40.5 gives 45.
			score = Mathf.FloorToInt (Camera.main.transform.position.y - -86);
			iTween.MoveTo(fin.gameObject,iTween.Hash("x",Camera.main.transform.position.x,"time",1));
			if(fin.transform.position.x >= Camera.main.transform.position.x){
				// The pause is reached once the finish panel's x has arrived at the camera's x.
				Time.timeScale = 0;
			}
			scorePic.color = new Color(255,255,255,255);
			ss.text = score + "";
			
			rank.text = "Rank: " + ScoreTable.GetMark(ScoreTable.Minigame.climbWall, score+"");
			
			// This runs every frame after the end, but the preference is written only while the
			// stored value is below 6.
			if(ScoreTable.GetMark(ScoreTable.Minigame.climbWall, score+"") != "F" &&
			   PlayerPrefs.GetInt("UnlockedFloors") < floorNumber) {
				PlayerPrefs.SetInt("UnlockedFloors", floorNumber);
			}
		}
		
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Exit ();
		}
		
	}
	
	public void Exit() {
		Application.LoadLevel("Tower");
	}
	
	IEnumerator getReady(){
		// Only the first MonoBehaviour on the camera and on the climber is fetched, so only those
		// two scripts get enabled.
		MonoBehaviour[] scriptComponents = GameObject.Find("GameObject").GetComponents<MonoBehaviour>();
		MonoBehaviour camera = GameObject.Find("Main Camera").GetComponent<MonoBehaviour>();
		MonoBehaviour guy = GameObject.Find("guy").GetComponent<MonoBehaviour>();
		iTween.MoveTo (ready.gameObject,iTween.Hash("y",-86,"time",1));
		yield return new WaitForSeconds(3f);
		Destroy (ready.gameObject);
		iTween.MoveTo (ok.gameObject,iTween.Hash("y",-86,"time",1));
		yield return new WaitForSeconds(1f);
		Destroy (ok.gameObject);
		foreach (var script in scriptComponents) {
			// Skipping this script itself keeps its own enabled state unchanged.
			if (script == this) continue;
			script.enabled = true;
		}
		camera.enabled = true;
		guy.enabled = true;
		}
}
