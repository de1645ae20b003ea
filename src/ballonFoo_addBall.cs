/*
 * Spawns a produce copy at the world origin each time the GUI sets needAdd.
 */
using UnityEngine;

public class ballonFoo_addBall : MonoBehaviour {
    public GameObject produce;
    public ballonFoo_GUI gui;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (gui.needAdd) {
            Instantiate(produce, Vector3.zero, Quaternion.identity);
            // Reset so that one request yields only one object.
            gui.needAdd = false;
        }
	}
}
