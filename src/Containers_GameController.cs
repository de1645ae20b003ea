/*
 * Runs a stacking round: each click drops the container hanging from the crane, counts it and
 * raises the camera, while timed calls spawn the next container and re-arm input. GameOver, which
 * Container_Deathzone calls when the named object hits it, stops clicks, grades the count, may
 * unlock floor 4 and returns to the Tower scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Containers_GameController : MonoBehaviour {

	public GameObject containerPrefab;
	public GameObject crane;
	public Sprite[] sprites;

	public Text counter;
	private int cCount;
	private bool ready;
	private bool gameOver;

	GameObject currentContainer;

	private int floorNumber=4;

	void Start () {
		StartCoroutine(Initialize());
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown (0)) {
			if (!gameOver){
	
			ReleaseContainer();
		}
		}
	
	}

	IEnumerator Initialize(){
		crane.SetActive (true);
		CreateContainer ();

		ready = true;
		yield return new WaitForSeconds(0f);
		counter.text="go";
	}

	void ReleaseContainer(){

		// ready is cleared on each drop and restored by Cooldown after 1.5 s, half a second after
		// the next container spawns, so clicks in between are ignored.
		if(!ready)
			return;
		
		Music_Controller._instance.PlaySound("Good");
		ready = false;
		cCount ++;
		counter.text = cCount.ToString();
		MoveCameraUp();
		// Unparenting from the crane and turning gravity on lets the container fall from where it
		// hung.
		currentContainer.transform.SetParent (null);

		currentContainer.GetComponent<Rigidbody2D>().gravityScale = 1.0f;

		Invoke("CreateContainer",1.0f);
		StartCoroutine("Cooldown");
	}

	void CreateContainer(){
		currentContainer = Instantiate(containerPrefab);
		currentContainer.name = "Container";
		currentContainer.transform.SetParent (crane.transform.Find("C_Spawn"));
		currentContainer.transform.localPosition = Vector3.zero;
		currentContainer.GetComponent<SpriteRenderer> ().sprite = sprites [Random.Range (0, sprites.Length)];
	}

	IEnumerator Cooldown(){
		yield return new WaitForSeconds(1.5f);
		ready = true;
	}

	void MoveCameraUp(){

		iTween.MoveBy (Camera.main.gameObject, iTween.Hash ("y", 0.92f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutSine));
	}

	public void GameOver(){
		Music_Controller._instance.PlaySound("Bad");
		print ("Game Over");
		gameOver = true;

		// Any mark but F raises UnlockedFloors to 4 unless it is already higher.
		if (ScoreTable.GetMark (ScoreTable.Minigame.containers, cCount.ToString ()) != "F") {
			if(PlayerPrefs.GetInt("UnlockedFloors") < floorNumber){
				PlayerPrefs.SetInt("UnlockedFloors", floorNumber);
			}
		}


		counter.text = "You got " + ScoreTable.GetMark(ScoreTable.Minigame.containers,cCount.ToString());
		Invoke("Exit",2.0f);

	}

	void Exit(){
		Application.LoadLevel("Tower");
	}
}
