/*
 * Starting at once and then every 1.5 s, drops a bottle at a random x, 100 units above the target.
 * On each drop it also destroys "item" objects more than two orthographic sizes below the target.
 */
using UnityEngine;

public class climbWall_bullet_shot : MonoBehaviour {
	public GameObject target;
	public GameObject bottle;
	private GameObject clone;
	private GameObject[] item;
	private float fireRate = 1.5f;
	// Use this for initialization
	void Start () {
		InvokeRepeating("addItem", 0, fireRate);
	}
	
	// Update is called once per frame
	void Update () {

	}
	void addItem(){
		// The integer overload is used, so t is a whole number from -72 to 71.
		float t = Random.Range (-72, 72);
		Vector3 position = new Vector3(t, target.transform.position.y + 100f, 0);
		clone = Instantiate(bottle, position , transform.rotation) as GameObject;
		clone.transform.localScale = new Vector3 (20,20,0);
		item= GameObject.FindGameObjectsWithTag("item");
		for (int x = 0; x<item.Length; x++) {
			if(item[x].transform.position.y < target.transform.position.y - Camera.main.orthographicSize * 2)	{
				Destroy (item[x]);
			}
		}
	}
}
