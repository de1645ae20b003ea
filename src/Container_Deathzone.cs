using UnityEngine;

public class Container_Deathzone : MonoBehaviour {

	public string targetName;
	public Containers_GameController gc;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D col){
		// Matches by name only; CreateContainer names every spawned container "Container".
		if (col.collider.gameObject.name == targetName) {
			
			gc.GameOver();
		}
	}
}
