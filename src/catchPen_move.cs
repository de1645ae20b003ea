/*
 * Drives the extending pen and its arm. When idle, a new touch sets a target point and moves the
 * pen to the touch height. The pen then advances along its local Y until its x passes the target,
 * then retracts at speed + 1 until it is beyond the right screen edge. A freeze set by
 * catchPen_destory halts all movement for 5 s.
 */
using UnityEngine;

public class catchPen_move : MonoBehaviour {
	public bool freeze = false;
	private float freezeStart;
	private float width;
	private float lastPos;
	public bool moving = false;
	private GameObject arm;
	private Vector3 worldPos;
	public int speed;
	private int time = 5;
	// Use this for initialization
	void Start () {
		freeze = false;
		width = Camera.main.orthographicSize * Camera.main.aspect;
		transform.position = new Vector3(width,transform.position.y,0);
		// -10000 on x is a sentinel for "no target"; new touches are read only while it holds.
		worldPos.x = -10000;
		arm = GameObject.Find("hand");
		speed = 4;		
	}
	
	// Update is called once per frame
	void Update () {
		if (freeze == true) {
			// A freeze lasts `time` (5) seconds from when it began, because `freezeStart` stops
			// updating while frozen.
			if(Time.time > freezeStart + time){
				freeze = false;
			}
		} else {
			freezeStart = Time.time;
		}

		// freezeStart follows Time.time whenever the pen is not frozen, so this is true only once
		// a freeze has lasted more than a second.
		if (Time.time > freezeStart + 1) {
						if (transform.position.x >= width) {
								transform.Translate (0, 2, 0);
						}
				}
		// The arm's Y scale grows with distance from the right edge; for example, width 10 and x 4
		// give a scale of 1.
		arm.transform.localScale = new Vector3 (10, (width - transform.position.x) / 6, 1);
		arm.transform.position = new Vector3 (arm.transform.position.x, worldPos.y, arm.transform.position.z);
		if (worldPos.x == -10000) {
			for(int i=0;i<Input.touchCount;i++){
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					Vector2 tapPos = Input.GetTouch(i).position;
					worldPos = Camera.main.ScreenToWorldPoint(new Vector3(tapPos.x,tapPos.y,4370.378f));
					// Each new touch restores speed 4, undoing the slowdown that catchPen_destory
					// sets when a take item is hit.
					speed = 4;
					transform.position = new Vector3(transform.position.x,worldPos.y,transform.position.z);
				}
			}
		}
		lastPos = worldPos.x;
		if (freeze == false) {
			if (transform.position.x >= lastPos && moving == true && worldPos.x != -10000) {
				transform.Translate (0, speed, 0);
				arm.transform.Translate(0,speed,0);
			} else {
				moving = false;
				worldPos.x = -10000;
			}
			// Moving is flagged true only once the pen is back past the edge, so the next touch
			// starts a fresh extension from there.
			if (transform.position.x <= width && moving == false) {
				transform.Translate (0, -speed - 1, 0);
				arm.transform.Translate(0,-speed - 1,0);
			} else {
				moving = true;
			}
		}

	}
}
