/*
 * Drives the balloon round's interface: a ready sequence, then enabling the gameplay scripts, a
 * 15-second countdown, a column of icons for balls and, once time is up, the final rank. Update
 * adds one icon for each frame in which needAdd is true. After the countdown ends, it slides in
 * the finish panel, freezes time and grades ballNum.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ballonFoo_GUI : MonoBehaviour {
	
	public int ballNum;
	public bool needAdd;
	public bool go;
	public GameObject panel;
	private int timesetsec;
	private int timesetmin;
	private string time;
	private float sec;
	private float min;
	public Sprite icon;
	public Sprite dot;
	public Color[] ballcolor = new Color[20];
	public Text countTime;
	public Text rank;
	public Image fin;
	public Image ready;
	public Image ok;

	private int floorNumber=3;

	void Start () {
		
		Screen.orientation = ScreenOrientation.Portrait;
		sec = 15;
		min = 0;

		StartCoroutine("getReady");
	}
	
	// Update is called once per frame
	void Update () {

		if (needAdd) {
			GameObject newball = new GameObject ();
			Image newimage = newball.AddComponent<Image> ();
			newimage.sprite = icon;
			// ballNum counts from 1, so the icon takes colour ballNum-1 from the 20-entry array
			// and sits 15 units lower per ball; for example, ballNum 3 sits at (-35, -70) from the
			// panel's top-right corner.
			newimage.color = ballcolor [(ballNum-1)];

			GameObject dotball = new GameObject ();
			Image dotimage = dotball.AddComponent<Image> ();
			dotimage.sprite = dot;
			dotball.GetComponent<RectTransform>().sizeDelta = new Vector2(newimage.sprite.rect.width, newimage.sprite.rect.height);
		
			dotimage.transform.SetParent (newball.transform);	
			newball.GetComponent<RectTransform>().SetParent(panel.transform);
			
			newball.GetComponent<RectTransform>().sizeDelta = new Vector2(newimage.sprite.rect.width, newimage.sprite.rect.height);
			newball.GetComponent<RectTransform>().localScale=Vector3.one/10;
			
			newball.GetComponent<RectTransform>().anchorMin =new Vector2(1,1);
			newball.GetComponent<RectTransform>().anchorMax =new Vector2(1,1);
			int posx = -35;
			int posy = -40 + (-15 *(ballNum-1));
			
			newball.GetComponent<RectTransform>().anchoredPosition =new Vector2(posx,posy);
			newball.SetActive(true);
		}

		// This block runs on every frame after time is up, and the unlock only ever raises
		// UnlockedFloors to 3, so repeats change nothing.
		if (sec <= 0 && min <= 0) {
				iTween.MoveTo(fin.gameObject,iTween.Hash("x",0,"time",1));
				if(fin.transform.position.x >=0){
					Time.timeScale =0;
					}

			string this_rank = ScoreTable.GetMark(ScoreTable.Minigame.balloonFoo,ballNum.ToString());
			rank.text = "Rank: " + this_rank;
			if (this_rank != "F") {
				if(PlayerPrefs.GetInt("UnlockedFloors") < floorNumber){
					PlayerPrefs.SetInt("UnlockedFloors", floorNumber);
				}
			}

						
				}

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Exit();
		}
	}
	public void Exit(){
		Application.LoadLevel("Tower");
	}

	IEnumerator getReady () {

		MonoBehaviour[] scriptComponents = GameObject.Find ("GameObject").GetComponents<MonoBehaviour>();
		MonoBehaviour blow = GameObject.Find("ballonFoo_Ballon").GetComponent<MonoBehaviour>();
		iTween.MoveTo(ready.gameObject,iTween.Hash("y",0,"time",1));
		yield return new WaitForSeconds(3);
		Destroy(ready.gameObject);
		iTween.MoveTo(ok.gameObject,iTween.Hash("y",0,"time",1));
		yield return new WaitForSeconds(1);
		Destroy(ok.gameObject);

		// After the 3 s ready and 1 s ok banners, every other script on the object named
		// GameObject and the balloon's script are enabled, so play starts only then.
		foreach( var script in scriptComponents ) {
			if( script == this ) {continue;}
			script.enabled = true;
		}
		blow.enabled = true;
		countTime.text = min + ":" + sec;
		StartCoroutine ("runtime");
	}

	IEnumerator runtime(){
		while (min > 0 || sec > 0) {
						yield return new WaitForSeconds(1);
						// When seconds reach 0 with minutes left, seconds reset to 59 and a minute
						// is taken before the decrement. Values under 10 get a leading zero, as in
						// 0:07.
						if (sec == 0 && min > 0) {
								sec = 59;
								min--;
						}
						sec--;
						if (sec < 10) {
								time = "0" + sec.ToString ();
						} else {
								time = sec.ToString ();
						}
						countTime.text = min + ":" + time;
				}
	}
}
