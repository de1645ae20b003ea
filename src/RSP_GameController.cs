/*
 * Plays rock-paper-scissors against a stack of 21 random signs. Each button compares its hand with
 * the front item, and a win removes that item and shifts the stack down one step. Lose and Draw
 * only hold input for a penalty delay, with wait as the shared lock. Beating the last item stops
 * the timer, grades the time, may unlock floor 1 and loads the Tower scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RSP_GameController : MonoBehaviour {


	public Sprite[] sprites;

	public Sprite oSprite;
	public Sprite xSprite;


	Transform stackParent;

	bool wait;
	float time = 0;

	Text timerText;
	bool timerOn = true;

	int height = 20;
	int floorNumber = 1;
	// Use this for initialization
	void Start () {
		Initialize ();
		CreateStack ();
		StartCoroutine ("TimerCoroutine");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Initialize(){
		stackParent = GameObject.Find ("Stack").transform;
		timerText = GameObject.Find ("Canvas/Timer").GetComponent<Text> ();
	}

	void CreateStack(){

		// The inclusive bound makes height+1 = 21 items. Each sits 1.25 up and 1.25 back from the
		// one before, and its name carries the sprite name that the hand functions search for
		// Rock, Paper or Scissors.
		for (int i = 0; i <= height; i++) {
		
			GameObject childGo = new GameObject ();
			childGo.transform.SetParent(stackParent);
			
			int rN = Random.Range(0,3);
			SpriteRenderer cSr = childGo.AddComponent<SpriteRenderer>();
			cSr.sprite = sprites[rN];
			
			childGo.transform.localPosition += (Vector3.up + Vector3.forward) * i*1.25F;
			childGo.name = i.ToString("00") + "_" + cSr.sprite.name;

		}



	}

	public void ScissorsFunction(){
		if (!this.gameObject.activeInHierarchy)
						return;
		if (wait) {
			return;
		}
		
		if (stackParent.childCount == 0) {
			return;
		}

		// Child 0 is the front item, created first; scissors lose to rock, tie with scissors and
		// beat paper.
		if (stackParent.GetChild (0).name.Contains ("Rock")) {
			
			StartCoroutine("Lose");
		} else if(stackParent.GetChild (0).name.Contains ("Scissors")) {
			
			StartCoroutine("Draw");

		}else if(stackParent.GetChild (0).name.Contains ("Paper")) {
			
			StartCoroutine("Win");
		}

	}

	public void PaperFunction(){
		if (!this.gameObject.activeInHierarchy)
						return;
		if (wait) {
			return;
		}
		
		if (stackParent.childCount == 0) {
			return;
		}

		if (stackParent.GetChild (0).name.Contains ("Scissors")) {
			
			StartCoroutine("Lose");
		} else if(stackParent.GetChild (0).name.Contains ("Paper")) {
			
			StartCoroutine("Draw");
			
		}else if(stackParent.GetChild (0).name.Contains ("Rock")) {
			
			StartCoroutine("Win");
		}
	}
	
	public void RockFunction(){
		if (!this.gameObject.activeInHierarchy)
						return;
		if (wait) {
						return;
				}
				
				if (stackParent.childCount == 0) {
						return;
				}

		if (stackParent.GetChild (0).name.Contains ("Paper")) {
			
			StartCoroutine("Lose");
		} else if(stackParent.GetChild (0).name.Contains ("Rock")) {
			
			StartCoroutine("Draw");
			
		}else if(stackParent.GetChild (0).name.Contains ("Scissors")) {
			
			StartCoroutine("Win");
		}
	}

	IEnumerator CheckWin(){

		// Win starts this before destroying the item, so a count of 1 means the item being beaten
		// is the last.
		if (stackParent.childCount == 1) {
			timerOn = false;
			yield return new WaitForSeconds(1f);
			string mark = ScoreTable.GetMark(ScoreTable.Minigame.rSP,time.ToString());
			timerText.text = "You got: " + mark;
			yield return new WaitForSeconds(2f);
			if (mark != "F") {
				if(PlayerPrefs.GetInt("UnlockedFloors") < floorNumber){
					PlayerPrefs.SetInt("UnlockedFloors", floorNumber);
				}
			}
			Application.LoadLevel("Tower");
		}
	}


	IEnumerator Lose(){
		Music_Controller._instance.PlaySound("Bad");
		GameObject cross = new GameObject ();
		cross.AddComponent<SpriteRenderer>().sprite = xSprite;
		wait = true;
		
		// A loss holds input for 2.5 s, against 1 s for a draw and 0.2 s for a win.
		yield return new WaitForSeconds (2.5F);
		wait = false;

		Destroy(cross);
	}

	IEnumerator Draw(){
		Music_Controller._instance.PlaySound("Moderate");

		wait = true;
		
		yield return new WaitForSeconds (1.0F);
		wait = false;
	}

	IEnumerator Win(){
		Music_Controller._instance.PlaySound("Good");

		GameObject circle = new GameObject ();
		circle.AddComponent<SpriteRenderer>().sprite = oSprite;
		wait = true;
		StartCoroutine ("CheckWin");
		yield return new WaitForSeconds (0.2F);
		Destroy(stackParent.GetChild(0).gameObject);

		// Moving the parent down 1.25 brings the next item into the front slot the removed one
		// held.
		stackParent.transform.position += Vector3.down * 1.25F;
		wait = false;
		Destroy(circle);
		
	}

	IEnumerator TimerCoroutine(){
		while (timerOn) {
			timerText.text = time.ToString("n2");
			time += 0.1f;
			yield return new WaitForSeconds(0.1F);
		}
	}
}
