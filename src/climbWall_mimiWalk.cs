/*
 * Each time the camera comes within 10 of the current floor line, spawns 1 to 9 mimi objects at
 * the right screen edge on that floor. Each one tweens to x -79 over 20 to 29 s. The floor then
 * moves up by 30, and mimi objects more than two orthographic sizes below the camera are
 * destroyed.
 */
using UnityEngine;

public class climbWall_mimiWalk : MonoBehaviour {
	private float floor;
	private float width;
	
	public GameObject mimi;
	
	// Use this for initialization
	void Start () {
		floor = -44;
		width = Camera.main.orthographicSize *Camera.main.aspect;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Camera.main.transform.position.y > floor - 10) {
			for(int x = Random.Range(1,10) ; x>0; x--){
			GameObject clone = Instantiate(mimi,new Vector3(Camera.main.transform.position.x + width,floor,0),Quaternion.identity)as GameObject;	
			iTween.MoveTo(clone,iTween.Hash("x",-79,"time",Random.Range(20,30)));
			}
			floor += 30;
			// From -44 in steps of 30, the seventh step lands on 166, so the floors after it are
			// 168, 198 and so on.
			if(floor == 166){
				floor += 2;
			}
			print (floor);
			}
		GameObject[] mimis = GameObject.FindGameObjectsWithTag ("mimi");
		foreach(GameObject x in mimis){
			if(x.transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize * 2){
				Destroy (x);
			}
		}
	}
}
