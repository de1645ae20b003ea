/*
 * Reacts to objects entering the catcher's trigger, telling them apart by their instantiated clone
 * names. A knife costs a heart and flashes X, ice freezes the catchPen_move component, take lowers
 * its speed to 2, a pen shows the ink overlay, and any other object scores a point and flashes O.
 * Each object that enters is destroyed. Update chooses the sprite, arm position and collider state
 * from the shared freeze flag and from a short catch timer.
 */
using UnityEngine;
using System.Collections;

public class catchPen_destory : MonoBehaviour {
	public catchPen_GUI gui;
	public catchPen_move freeze;
	public Sprite freezing;
	public Sprite catching;
	public Sprite normal;
	public Sprite O;
	public Sprite X;
	public Sprite none;
	public GameObject inkk;
	/// <summary>
	/// True for time (0.25 s) after a scoring catch; Update clears it once Time.time passes
	/// catchTime + time.
	/// </summary>
	private bool catched = false;
	private float catchTime;
	private GameObject arm;
	private float time = 0.25F;
	// Use this for initialization
	void Start () {
		arm = GameObject.Find ("hand");
	}
	
	void OnTriggerEnter2D(Collider2D other){
		// Only names ending in "(Clone)" match, so any other object falls through to the final
		// branch and counts as a catch.
		if (other.gameObject.name == "catchPen_knife(Clone)") {
			Music_Controller._instance.PlaySound("Bad");
			gui.heartNum --;
			StartCoroutine(OX(X));
			}
		else if(other.gameObject.name == "catchPen_ice(Clone)"){
			Music_Controller._instance.PlaySound("Moderate");
			freeze.freeze = true;
		}
		else if (other.gameObject.name == "catchPen_take(Clone)") {						
			freeze.speed = 2;
		}
		else if(other.gameObject.name == "catchPen_pen(Clone)"){
			StartCoroutine(showInk(inkk));	
			}
		else{
			Music_Controller._instance.PlaySound("Good");
			catched = true;
			StartCoroutine(OX(O));
			catchTime = Time.time;
			gui.score ++;
				}
		Destroy (other.gameObject);
	}
	void Update () {
		if (freeze.freeze == true) {
			GetComponent<SpriteRenderer> ().sprite = freezing;
			arm.transform.position = new Vector3(transform.position.x - 4.8F,-1.1F,0);
			// Turning the collider off stops triggers while frozen; it is turned back on only in
			// the normal, not-catching state.
			GetComponent<BoxCollider2D>().enabled = false;
			}
			else{
				if (catched == true) {
					GetComponent<SpriteRenderer> ().sprite = catching;
					arm.transform.position = new Vector3(transform.position.x - 4.8F,-1.1F,0);
				} else {
					GetComponent<SpriteRenderer> ().sprite = normal;
					arm.transform.position = new Vector3(transform.position.x,0,0);
					GetComponent<BoxCollider2D>().enabled = true;
				}
			}
		// Example: catching at 12.0 s keeps the catching sprite until the first frame after 12.25
		// s.
		if (catched == true && Time.time > catchTime + time) {
			catched = false;
		}
	}

	/// <summary>
	/// Blinks the mark three times, 0.25 s on and 0.25 s off, ending blank after 1.5 s; a new call
	/// while one is running can interleave with it.
	/// </summary>
	IEnumerator OX(Sprite mark){
		transform.FindChild("OX").GetComponent<SpriteRenderer>().sprite = mark;
		yield return new WaitForSeconds(0.25F);
		transform.FindChild("OX").GetComponent<SpriteRenderer>().sprite = none;
		yield return new WaitForSeconds(0.25F);
		transform.FindChild("OX").GetComponent<SpriteRenderer>().sprite = mark;
		yield return new WaitForSeconds(0.25F);
		transform.FindChild("OX").GetComponent<SpriteRenderer>().sprite = none;
		yield return new WaitForSeconds(0.25F);
		transform.FindChild("OX").GetComponent<SpriteRenderer>().sprite = mark;
		yield return new WaitForSeconds(0.25F);
		transform.FindChild("OX").GetComponent<SpriteRenderer>().sprite = none;
	}

	IEnumerator showInk(GameObject ink){
		ink.transform.eulerAngles = Vector3.zero;
		ink.SetActive(true);
		yield return new WaitForSeconds(0f);
		// The fade is set for 10 s, but after 5 s the tweens are stopped, the colour is snapped
		// back to white and the ink is hidden, so the full fade never plays.
		iTween.ColorTo(ink,iTween.Hash("color",Color.clear,"time",10f));
		yield return new WaitForSeconds(5f);
		iTween.Stop();
		iTween.ColorTo(ink,iTween.Hash("color",Color.white,"time",0));
		ink.SetActive (false);
	}
}
