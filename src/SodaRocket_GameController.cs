/*
 * Counts shakes during a ten-second countdown, then spends them as thrust. Each counted peak buys
 * 0.06 s of launch with a shrinking upward force, while camera shake, fizz and spray run for the
 * same span. When the peaks run out the camera is detached and gravity pulls the can back. The
 * camera's height is then shown, graded and may unlock floor 2.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SodaRocket_GameController : MonoBehaviour {

	Text timeText;
	Transform can;
	int floorNumber = 2;

	int peaks = 3;

	float time = 10.0F;
	// Use this for initialization
	void Start () {
		timeText = GameObject.Find("Canvas/Timer").GetComponent<Text>();
		can = GameObject.Find("Can").transform;
		StartCoroutine("TimerRoutine");
	}
	
	// Update is called once per frame
	void Update () {
		ReadPeaks ();
		// The sky fades from cyan to black as the can climbs, and is fully black at 400 units.
		Camera.main.backgroundColor = Color.Lerp (Color.cyan, Color.black, can.position.y / 400.0f);
	}

	void ReadPeaks(){

		// This is checked every frame, so tilting past 0.9 adds one peak per frame it lasts; it
		// also keeps running during the launch.
		if (Input.acceleration.y > 0.9f) {

			peaks++;

			print (peaks);
		}

		if (Input.GetKeyDown (KeyCode.W)) {
			peaks++;
		}
	}

	IEnumerator TimerRoutine(){

		float step = 0.15F;
		while (time > 0.0F) {
			yield return new WaitForSeconds(step);
			time -= step;
			timeText.text = time.ToString("n2");
		}

		timeText.text = "Launch!";
		StartCoroutine ("LaunchRoutine");
		StartCoroutine ("LiquidAnimation");

		iTween.ShakePosition (can.Find ("Main Camera").gameObject, iTween.Hash ("x", 1, "y", 1, "time", peaks * 0.06f, "islocal", true));
		iTween.ShakePosition (can.Find ("New Sprite").gameObject, iTween.Hash ("x", 0.1f, "y", 0.1f, "time", peaks * 0.06f, "islocal", true));

		can.Find ("Particle").gameObject.SetActive (true);
	
	}

	IEnumerator LiquidAnimation(){

		GameObject liquid = can.Find ("soft_drink").gameObject;
		liquid.SetActive (true);
		iTween.MoveFrom (liquid,iTween.Hash ("y",0.0f,"time",0.5f,"islocal",true));
		iTween.ScaleFrom (liquid,iTween.Hash ("y",0.6f,"time",0.5f,"islocal",true));

		yield return new WaitForSeconds (0.6f);

		iTween.ScaleTo (liquid,iTween.Hash ("x",0.0f,"time",peaks*0.06f,"easetype",iTween.EaseType.easeOutQuad));


	}

	IEnumerator LaunchRoutine(){
		while(peaks > 0){
			Handheld.Vibrate();
			yield return new WaitForSeconds(0.06f);

			peaks--;
			// Force is applied after the decrement, so 4 peaks push with 3, 2, 1 and 0.
			can.GetComponent<Rigidbody2D>().AddForce(Vector2.up * peaks);

			print(peaks);
			print(can.GetComponent<Rigidbody2D>().velocity);
		}

		// Detaching leaves the camera at the burn-out height, which ShowResult reports and grades.
		Camera.main.transform.SetParent (null);
		can.GetComponent<Rigidbody2D>()	.gravityScale = 1.0f; 
		StartCoroutine (ShowResult ());

	}

	IEnumerator ShowResult(){
		timeText.text = "You went up " + Camera.main.transform.position.y.ToString("n2") + " meters!";

		yield return new WaitForSeconds(2.0f);

		if (ScoreTable.GetMark (ScoreTable.Minigame.sodaRocket, Camera.main.transform.position.y.ToString ()) != "F") {
			if(PlayerPrefs.GetInt("UnlockedFloors") < floorNumber){
				PlayerPrefs.SetInt("UnlockedFloors", floorNumber);
			}
		}

		GameObject.Find ("Canvas").transform.Find ("btn.restart").gameObject.SetActive (true);

		print(ScoreTable.GetMark (ScoreTable.Minigame.sodaRocket,Camera.main.transform.position.y.ToString ()));
	}


	public void Restart(){
		Application.LoadLevel ("Tower");
	}

}
