/*
 * Moves the climber between wall holds tagged "climbPoint". findNear picks the two nearest holds
 * as the left and right targets. Tilting the device past ±0.1 aims the climber at one target, and
 * each tap of a Left or Right button gives a 2-unit step toward it. Holds below the climber are
 * moved upward by movepoint, so the wall repeats. Dropping below the view ends the game through
 * the GUI, an item contact shows the ink overlay, and a "deductPT" contact adds a Rigidbody2D.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;



public class climbWall_guy_move : MonoBehaviour {
	
	public climbWall_GUI gui;	
	 
	private GameObject[] gopoint;
	private Vector3 nearpoint;
	private Vector3 secNearpoint;
	private Vector3 left;
	private Vector3 right;
	private Vector3 previous;
	/// <summary>
	/// 'r' and 'l' mean heading for the right or left target; 'c' means waiting for a tilt to pick
	/// a side.
	/// </summary>
	private char direction;
	public Button leftButton;
	public Button rightButton;
	private bool leftc = false;
	private bool rightc = false;
	public GameObject water;
	public GameObject arrow;
	public Sprite[] waters = new Sprite[5];
	private int rnd;
	private GameObject clone;
	
	// Use this for initialization
	void Start () {
		gui = GameObject.Find ("GameObject").GetComponent<climbWall_GUI>();
		leftButton = GameObject.Find ("Left").GetComponent<Button>();
		rightButton = GameObject.Find ("Right").GetComponent<Button>();
		leftButton.onClick.AddListener(tapleft);
		rightButton.onClick.AddListener(tapright);
		previous = nearpoint;
		direction = 'r';
		// A far-off starting value, so the first findNear replaces it.
		nearpoint.x = 100;
		nearpoint.y = 100;
		findNear ();
				
	}
	
	// Update is called once per frame
	void Update () {
		// Beyond an edge at ±66 the holds are recycled and re-picked, then both targets are set to
		// the same inner-side hold so the climber turns back.
		if (transform.position.x > 66) {
			direction = 'l';
			movepoint(transform.position.y);
			findNear ();
			right = left;
		} else if (transform.position.x < -66) {
			direction = 'r';
			movepoint(transform.position.y);
			findNear ();
			left = right;			
		} else if (right.y < transform.position.y || left.y < transform.position.y) {			
			direction = 'c';
			movepoint(transform.position.y);
			findNear ();
		}

		if (direction == 'c') {
			leftButton.enabled = true;
			rightButton.enabled = true;
			arrow.SetActive(true);
			Debug.LogError ("stop here");
			if(Input.acceleration.x > 0.1){
				direction = 'r';
			}
			if(Input.acceleration.x < -0.1){
				direction = 'l';
			}
			// While waiting, a tap only steps the climber if a target is at least 2 units above
			// it.
			if(right.y -2 > transform.position.y || left.y-2 > transform.position.y){
				if(rightc == true){				
					transform.Translate(new Vector3(0,2,0));
					rightc = false;
				}
				if(leftc == true){				
					transform.Translate(new Vector3(0,2,0));
					leftc = false;
				}
			}

		}
		
		if (Input.acceleration.x > 0.1) {
			// LookAt plus the fixed rotation aim the local Y axis at the target, so each tap's
			// 2-unit Translate moves toward that hold.
			if(Vector3.Distance (transform.position,right) > 1 && direction == 'r'){
				transform.LookAt (right);
				transform.Rotate (new Vector3(0,-90,-90), Space.Self);
				if(rightc == true){				
					transform.Translate(new Vector3(0,2,0));
					arrow.SetActive(false);
					rightc = false;
				}
				if(leftc == true){				
					transform.Translate(new Vector3(0,2,0));
					arrow.SetActive(false);
					leftc = false;	
				}
			}else{
				// Within 1 unit of the target, or when tilted against the current direction, the
				// climber is levelled and the holds are recycled and re-picked.
				transform.eulerAngles = Vector3.zero;
				movepoint(transform.position.y);
				findNear();
			}
		}
		if (Input.acceleration.x < -0.1) {
			if(Vector3.Distance (transform.position,left) > 1 && direction == 'l'){
				transform.LookAt (left);	
				transform.Rotate (new Vector3(0,-90,-90),Space.Self);
				if(rightc == true){				
					transform.Translate(new Vector3(0,2,0));
					arrow.SetActive(false);
					rightc = false;
				}
				if(leftc == true){				
					transform.Translate(new Vector3(0,2,0));
					arrow.SetActive(false);
					leftc = false;	
				}
			}else{	
				transform.eulerAngles = Vector3.zero;
				movepoint(transform.position.y);
				findNear();
			}
		}
		// Buttons turned off by taps are turned back on here only once both are off.
		if(leftButton.enabled == false && rightButton.enabled == false){
			leftButton.enabled = true;
			rightButton.enabled = true;
		}
		// The game ends once the climber is more than 10 units below the bottom of the camera's
		// view.
		if (transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize -10) {
			gui.end = true;
			}
	}

	void tapleft(){
		leftc = true;		
		leftButton.enabled = false;
	}
	void tapright(){
		rightc = true;		
		rightButton.enabled = false;
	}
	/// <summary>
	/// Uses the gopoint array from the last findNear call and sets direction to 'c' whenever a hold
	/// is moved. Each hold lower than pt + 5 is lifted by move: 60 when pt is above 50, else 64.4.
	/// For example, with pt 20, a hold at 22 moves to 86.4.
	/// </summary>
	void movepoint(float pt){
		float move;	
		if (pt > 50) {
			move = 60;
		} else {
			move = 64.4F;
		}
		for(int x = 0; x< gopoint.Length;x++){
			if(gopoint[x].transform.position.y -5 < pt){
				direction = 'c';
				gopoint[x].transform.position = new Vector3(gopoint[x].transform.position.x ,gopoint[x].transform.position.y +move,0);
				if(move == 59.4F){
					gopoint[x].transform.position = gopoint[x].transform.position - Vector3.up*0.1f;
				}
				// Only when the first hold is lifted, a random hold more than 5 above pt gets a
				// water sprite, drawn from waters elements 1 to 4.
				if(x == 0){
					rnd = Random.Range(0,gopoint.Length);
					if(gopoint[rnd].transform.position.y - pt > 5){
						clone = Instantiate(water, gopoint[rnd].transform.position + Vector3.back * 2, transform.rotation) as GameObject;
						clone.transform.GetComponent<SpriteRenderer>().sprite = waters[(Random.Range(1,5))];
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Finds the nearest and second-nearest holds by sorting the distances and matching them back
	/// by equality; on a tie, the later hold wins.
	/// </summary>
	void findNear(){
		gopoint = GameObject.FindGameObjectsWithTag ("climbPoint");				
		float[] distances = new float[gopoint.Length];
		for(int x = 0 ; x< gopoint.Length;x++){
			distances[x] = 0;
			distances[x]= Vector3.Distance(transform.position,gopoint[x].transform.position);				
		}
		// Needs at least two holds, or reading distances[1] throws.
		System.Array.Sort (distances);
		for(int x = 0 ; x< gopoint.Length;x++){
			if(distances[0] == Vector3.Distance(transform.position,gopoint[x].transform.position)){
				nearpoint = gopoint[x].transform.position;	
			}
			if(distances[1] == Vector3.Distance(transform.position,gopoint[x].transform.position)){
				secNearpoint = gopoint[x].transform.position;	
			}
		}
		// The second-nearest is placed first so the nearest overrides it when both lie on one
		// side. For example, with the climber at x 0 and holds at x 5 and 8, right becomes the
		// hold at 5 and left keeps its old value.
		if (secNearpoint.x > transform.position.x) {
			right = secNearpoint;				
		} else {
			left = secNearpoint;				
		}
		if (nearpoint.x > transform.position.x) {
			right = nearpoint;				
		} else {
			left = nearpoint;				
		}
	}
	void OnTriggerEnter2D(Collider2D other){
				if(other.gameObject.tag == "item"){						
					StartCoroutine(showInk(transform.FindChild("color").gameObject,other.gameObject));				
				}
		if(other.gameObject.tag == "deductPT"){			
			transform.gameObject.AddComponent<Rigidbody2D>();						
		}
	}

	/// <summary>
	/// The ink fades over 10 s and is then hidden; the item that caused it is destroyed 1 s later.
	/// </summary>
	IEnumerator showInk(GameObject ink,GameObject item){

		ink.transform.eulerAngles = Vector3.zero;
		ink.SetActive(true);
		yield return new WaitForSeconds(0f);
		iTween.ColorTo (ink,iTween.Hash("color",Color.clear,"time",10f));		
		yield return new WaitForSeconds(10f);
		iTween.ColorTo (ink,iTween.Hash("color",Color.white,"time",0));
		ink.SetActive(false);
		yield return new WaitForSeconds(1f);
		Destroy (item);
		}
}
