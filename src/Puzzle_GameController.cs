/*
 * Builds an eight-tile sliding puzzle from one texture on a three-by-three grid and shuffles it
 * into a solvable layout. The player then swipes tiles into the empty cell while a timer runs. A
 * press selects a tile by raycast, and MovePiece turns a long enough straight drag into a move.
 * AnimatePiece slides the tile and blocks input until CheckWinState has compared each tile's
 * position with the number in its name. On a win the timer stops, the time is graded, a floor may
 * be unlocked and the Tower scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class Puzzle_GameController : MonoBehaviour {


	int floorNumber = 7;

	public Texture2D[] textures;
	public GameObject quadPrefab;

	List<Transform> quads = new List<Transform> ();

	Transform selectedQuad;

	Vector2? startTouchPos;

	/// <summary>
	/// Slot (x+1)*3+(y+1) holds the number of the tile shuffled into cell (x, y), one higher than
	/// its name's digit, so 0 marks the empty cell.
	/// </summary>
	int[] shuffledTileIndexes = new int[9];

	int rowNumber = 3;
	bool gameOver;

	bool canMove = true;

	
	Text timerText;
	bool timerOn = true;
	float time = 0;

	void Start () {

	
		CreateSprites ();
		ShuffleQuads ();
		InitializeVariables ();
		StartCoroutine ("TimerCoroutine");
	
	}
	
	// Update is called once per frame
	void Update () {

		MovePiece ();
	
	}
	
	void InitializeVariables(){
		timerText = GameObject.Find ("Canvas/timer.text").GetComponent<Text> ();
		timerText.text = "Ready";
	}

	void MovePiece(){

		if (gameOver || !canMove) {
			return;
		}

		if (Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;


			if (Physics.Raycast (ray, out hit, 10)) {

				

				// Only tiles can be grabbed; a press on a border cube or on the background selects
				// nothing.
				if(!hit.collider.name.Contains("Sprite")){
					return;
				}
				selectedQuad = hit.transform;
				startTouchPos = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
				print(hit.collider.name);
			}

		}

		if (startTouchPos != null) {

			Vector2 moveVector = (Vector2)Camera.main.ScreenToWorldPoint (Input.mousePosition) - startTouchPos.Value;

			// A swipe needs more than one world unit of travel along one axis and under half a
			// unit across it, and clearing startTouchPos makes each drag give at most one move.
			// The tile moves only if a ray at the pointer hits nothing within 10 units, so a tile
			// or a border at that spot blocks it.
			if(moveVector.x> 1 && Mathf.Abs(moveVector.y) < 0.5F){

				startTouchPos = null;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;

				if (!Physics.Raycast (ray, out hit, 10)) {
				StartCoroutine(AnimatePiece(selectedQuad.gameObject,Vector3.right));

				}
			}else if (moveVector.x< -1 && Mathf.Abs(moveVector.y) < 0.5F){
				startTouchPos = null;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
					
				if (!Physics.Raycast (ray, out hit, 10)) {
				
				StartCoroutine(AnimatePiece(selectedQuad.gameObject,Vector3.left));
					}

			}else if (moveVector.y> 1 && Mathf.Abs(moveVector.x) < 0.5F){

				startTouchPos = null;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (!Physics.Raycast (ray, out hit, 10)) {
				StartCoroutine(AnimatePiece(selectedQuad.gameObject,Vector3.up));
				}
			}else if (moveVector.y< -1 && Mathf.Abs(moveVector.x) < 0.5F){

				startTouchPos = null;
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit hit;
				if (!Physics.Raycast (ray, out hit, 10)) {
				StartCoroutine(AnimatePiece(selectedQuad.gameObject,Vector3.down));
				}
			}
		}

		// A release ends the drag, so a later pointer move is no swipe.
		if (Input.GetMouseButtonUp (0)) {
			startTouchPos = null;
		}

	}

	void CreateSprites(){

		GameObject parentGo = new GameObject ();
		parentGo.name = "puzzle";
		for (int row = 0; row < rowNumber; row++) {
			// col runs 0, -1, -2, so the name number row*3-col is 0 to 7; the cell with row 2, col
			// -2 is skipped to leave the hole.
			for (int col = 0; col >-rowNumber; col--) {

				if(row == 2 && col == -2){

					continue;
				}

				GameObject go = Instantiate (quadPrefab);
				go.name = "Sprite_" + (row*rowNumber-col);
				go.transform.position = (new Vector3 (row, -col, 0))-Vector3.right;
				go.transform.SetParent (parentGo.transform);

				// Each tile shows a third of the texture each way, and the offset (row/3, -col/3)
				// picks its piece; for example, row 1, col -2 starts at (0.33, 0.67).
				go.GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (1.0F / rowNumber, 1.0F / rowNumber);
				go.GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 ((row)*1.0F/rowNumber, -col*1.0F/rowNumber);
				quads.Add (go.transform);
			

			}
		}

		// The four borders sit 3.5 units from the centre with a thickness of 4, covering 1.5 to
		// 5.5 just outside the cells at -1 to 1.
		GameObject cube = GameObject.CreatePrimitive (PrimitiveType.Cube);
		cube.GetComponent<Renderer> ().material.shader = Shader.Find ("Unlit/Color");
		cube.name = "top_border";
		cube.transform.SetParent (parentGo.transform);
		cube.transform.localPosition += Vector3.up * 3.5F;
		cube.transform.localScale = new Vector3 (10, 4, 0);
		cube = GameObject.CreatePrimitive (PrimitiveType.Cube);
		cube.GetComponent<Renderer> ().material.shader = Shader.Find ("Unlit/Color");
		cube.name = "bot_border";
		cube.transform.SetParent (parentGo.transform);
		cube.transform.localPosition += Vector3.down * 3.5F;
		cube.transform.localScale = new Vector3 (10, 4, 0);
		cube = GameObject.CreatePrimitive (PrimitiveType.Cube);
		cube.GetComponent<Renderer> ().material.shader = Shader.Find ("Unlit/Color");
		cube.name = "left_border";
		cube.transform.SetParent (parentGo.transform);
		cube.transform.localPosition += Vector3.left * 3.5F;
		cube.transform.localScale = new Vector3 (4, 10, 0);
		cube = GameObject.CreatePrimitive (PrimitiveType.Cube);
		cube.GetComponent<Renderer> ().material.shader = Shader.Find ("Unlit/Color");
		cube.name = "right_border";
		cube.transform.SetParent (parentGo.transform);
		cube.transform.localPosition += Vector3.right * 3.5F;
		cube.transform.localScale = new Vector3 (4, 10, 0);
	}

	/// <summary>
	/// Clears the slots, places the 8 tiles in distinct random cells, records the layout, then checks
	/// its parity.
	/// </summary>
	void ShuffleQuads(){
		print ("here");
		List<Vector2> checkList = new List<Vector2>();
		shuffledTileIndexes = new int[9];
		
		foreach (Transform t in quads) {
			Vector2 randomPos;
			do {
				print("shuffling " + t.name);
				// Random.Range with int bounds excludes the max, so each coordinate is -1, 0 or 1.
				// The loop redraws until it finds an unused cell, and it ends because only eight
				// of the nine cells are filled.
				randomPos = new Vector2 (Random.Range (-1, 2),Random.Range (-1,2));
			} while (checkList.Contains (randomPos));
			t.position =randomPos;
			checkList.Add (randomPos);
			print ((int)(randomPos.x+1)*rowNumber+(int)(randomPos.y+1));
			// Example: Sprite_5 landing at (0, 1) writes 6 into slot 1*3+2 = 5.
			shuffledTileIndexes[(int)((randomPos.x+1)*rowNumber+(randomPos.y+1))] = int.Parse (t.name.Substring (t.name.Length - 1))+1;
		}

		GetInversions ();
	}

	/// <summary>
	/// Counts pairs of tiles that are out of order across the 9 slots, leaving out the empty cell's
	/// 0. An odd count cannot be solved and triggers another full shuffle, recursively, until the
	/// count is even.
	/// </summary>
	void GetInversions(){
		int inv = 0;
		for (int i = 0; i < shuffledTileIndexes.Length; i++) {
			
			for (int j=i+1; j < shuffledTileIndexes.Length; j++){

				// A 0 never counts: as the later entry it is skipped, and as the earlier one no
				// tile is below it.
				if(shuffledTileIndexes[j]!=0 && shuffledTileIndexes[j]<shuffledTileIndexes[i]){

					inv++;
				}
			}
		}
		print (inv);
		if (inv % 2 != 0) {
			ShuffleQuads();

		}
	}

	void CheckWinState(){
		for (int i = 0; i < quads.Count; i++) {

			// A tile with digit d must sit at (x, y) with (x+1)*3+(y+1) = d. So Sprite_0 belongs
			// at (-1, -1) and Sprite_7 at (1, 0), which leaves (1, 1) empty.
			Vector2 spriteIndex = quads[i].localPosition;

			if(((spriteIndex.x+1)*rowNumber +(spriteIndex.y+1)) != int.Parse(quads[i].name.Substring(quads[i].name.Length-1))){
				print("there is pieces out of place...");
				print((spriteIndex.x+1)*rowNumber +(spriteIndex.y+1) + "-" + quads[i].name);

				return;
			}
		}

		print ("YOU WIN!");
		StartCoroutine (EndAnimation ());
	}

	void CreateTargetQuad(){

		GameObject go = Instantiate (quadPrefab);
		
		go.transform.position = Vector3.down * 2;
		go.transform.localScale = Vector3.one * 1.5F;
	}

	void ChangeTexture(GameObject sprite, int row, int col){
		sprite.GetComponent<Renderer> ().material.mainTextureScale = new Vector2 (1 / rowNumber, 1 / rowNumber);
		sprite.GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (col * 1 / rowNumber, row * 1 / rowNumber);

	}

	//------------------------- COROUTINES -------------------------

	IEnumerator AnimatePiece(GameObject go, Vector3 dir){
		canMove = false;
		iTween.MoveBy (go, iTween.Hash ("amount", dir, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
		// The 0.6 s wait outlasts the 0.5 s tween, so CheckWinState reads finished positions.
		yield return new WaitForSeconds (0.6f);
		CheckWinState ();
		canMove = true;
		
	}
	
	IEnumerator TimerCoroutine(){
		while (timerOn) {
			timerText.text = time.ToString("n2");
			// Time advances 0.1 per tick, so it tracks seconds only roughly, and it is passed to
			// ScoreTable as text.
			time += 0.1f;
			yield return new WaitForSeconds(0.1F);
		}
	}

	IEnumerator StartAnimation(){
		yield return new WaitForSeconds(0f);
	}

	IEnumerator EndAnimation(){
		timerOn = false;
		gameOver = true;
		timerText.text = "Finished!";
		yield return new WaitForSeconds (1.5F);
		timerText.text = "Your score is " + ScoreTable.GetMark (ScoreTable.Minigame.puzzle,time.ToString());
		// A passing mark raises UnlockedFloors to 7 unless it is already higher.
		if (ScoreTable.GetMark (ScoreTable.Minigame.puzzle,time.ToString()) != "F") {
			if (PlayerPrefs.GetInt ("UnlockedFloors") < floorNumber) {
				PlayerPrefs.SetInt ("UnlockedFloors", floorNumber);
			}
		}
		yield return new WaitForSeconds (2.0F);
		Exit ();
		
		
	}


	public void Exit(){
		Application.LoadLevel("Tower");
	}

}
