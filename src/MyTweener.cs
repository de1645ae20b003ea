/*
 * Starts one iTween move toward targetDestination when the object starts, using the inspector
 * fields for duration, delay, easing and looping.
 */
using UnityEngine;

public class MyTweener : MonoBehaviour {

	public Vector3 targetDestination;
	public float timeOrSpeed;
	public float delay;
	public iTween.EaseType easeType;
	public iTween.LoopType loopType;
	public bool islocal;

	// Use this for initialization
	void Start () {
		Move();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Initialize() {
	}

	void Move () {
		// timeOrSpeed goes in the time key, so it is a duration in seconds.
		iTween.MoveTo (gameObject, iTween.Hash ("position",targetDestination,"time",timeOrSpeed,
		                                        "delay",delay,"easetype",easeType,"looptype",loopType,
		                                        "islocal",islocal));
	}
}
