using UnityEngine;

/// <summary>
/// Falling bottle that moves 0.25 units down each frame.
/// </summary>
public class climbWall_bottle_drop : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
					
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (0, -0.25f, 0);
	
	}
	
	}
