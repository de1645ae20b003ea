using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class MainMenu_Controller : MonoBehaviour {

	Text riceText;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		Initialize();
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Shows the saved rice count, which reads as 0 when the key was never set.
	/// </summary>
	void Initialize() {
		riceText = GameObject.Find("Canvas/Rice/Text").GetComponent<Text> ();
		riceText.text = "x "+PlayerPrefs.GetInt ("Rice");
	}
}
