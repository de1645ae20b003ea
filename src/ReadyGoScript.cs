/*
 * Plays a two-step countdown on a Text object, then turns on the game controller and removes
 * itself.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class ReadyGoScript : MonoBehaviour {

	public GameObject gameController;

	float readyTime = 2f;
	float goTime = .5f;
	// Use this for initialization
	IEnumerator Start () {
		iTween.ScaleFrom(gameObject, iTween.Hash("x",10,"y",10, "time",readyTime,
		                                         "easetype",iTween.EaseType.easeOutSine,"islocal",true));
		// Waits slightly past the 2 s tween so the second scale-in starts after the first ends;
		// the game starts about 2.6 s after Start.
		yield return new WaitForSeconds(readyTime+.1f);
		iTween.ScaleFrom(gameObject, iTween.Hash("x",10,"y",10, "time",goTime,
		                                         "easetype",iTween.EaseType.easeOutSine,"islocal",true));
		GetComponent<Text>().text = "GO!";
		yield return new WaitForSeconds(goTime);
		gameController.SetActive(true);
		Destroy(gameObject, .1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
