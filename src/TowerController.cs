/*
 * Builds the tower menu: ten floor buttons stacked upward, with floors up to the unlock count
 * tinted and wired to their minigame. A click spends one Rice from PlayerPrefs and passes the
 * scene name and its instruction text to InstructionsController before loading Instructions. With
 * no Rice left, it flashes a warning instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class TowerController : MonoBehaviour {
	
	public GameObject btnFloorPrefab;
	Transform floorsParent;
	Text riceText;
	int floors = 10;
	int unlockedFloors = 1;
	float posY = 190;
	
	void Awake() {
		Screen.orientation = ScreenOrientation.Portrait;
		Time.timeScale = 1;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.LoadLevel("MainMenu");
		}
	}
	
	void Start() {
		Initialize();
		CreateFloors();
	}
	
	void Initialize() {
		floorsParent = GameObject.Find("Canvas/Floors").transform;
		riceText = GameObject.Find("Canvas/Rice/Text").GetComponent<Text> ();
		riceText.text = "x "+PlayerPrefs.GetInt ("Rice");
	}
	
	void CreateFloors() {
		if (PlayerPrefs.HasKey("UnlockedFloors")) {
			// One floor beyond the saved value is unlocked; with no key the default of 1 leaves
			// only floor 1 open.
			unlockedFloors = PlayerPrefs.GetInt("UnlockedFloors")+1;
		}
		for (int i=1; i<=floors; i++) {
			GameObject floor = Instantiate(btnFloorPrefab);
			floor.transform.SetParent(floorsParent);
			floor.transform.localScale = Vector3.one;
			
			floor.transform.Find ("Text").GetComponent<Text>().text = "Floor "+i;
			
			// Each floor sits 190 units above the previous one, so floor 3 is at y = 570.
			floor.GetComponent<RectTransform>().localPosition = posY*Vector3.up*i;
			
			if (i <= unlockedFloors) {
				floor.name = LoadingController.levels[i-1];
				
				floor.GetComponent<Image>().color = new Color(.341f, .992f, .455f);
				print (i);
				// floor is declared inside the loop, so each listener reads its own button's name
				// at click time.
				floor.GetComponent<Button>().onClick.AddListener(() =>{FloorButtonFunction(floor.name);}); 
			}
		}
	}
	
	void FloorButtonFunction(string level) {
		int rice = PlayerPrefs.GetInt("Rice");
		int levelNumber = LoadingController.levels.IndexOf(level)+1;
		print ("Level Number "+levelNumber);
		// This is only logged: integer division gives 1 for levels 1–3 and 2 for levels 4–6, while
		// the deduction below is one Rice.
		print ("rice required "+(1+((levelNumber-1)/3)));
		
		if (rice > 0) {
			PlayerPrefs.SetInt("Rice", rice-1);
			LoadWithInstructions(level, LoadingController.instructions[level]);
		} else {
			StartCoroutine(showMessage());
		}
	}
	
	IEnumerator showMessage() {
		GameObject.Find("Canvas").transform.Find("Warning").gameObject.SetActive(true);
		yield return new WaitForSeconds(1.5f);
		GameObject.Find("Canvas").transform.Find("Warning").gameObject.SetActive(false);
	}
	
	void LoadWithInstructions(string level, string instruction) {
		// Both static fields are set before the scene changes.
		InstructionsController.levelToLoad = level;
		InstructionsController.instruction = instruction;
		Application.LoadLevel("Instructions");
	}
}
