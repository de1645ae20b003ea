/*
 * Runs on the main camera. Each frame it finds the highest "block" object seen so far and spawns a
 * new block 60.4 above it when the camera gets within one orthographic size of it. It removes
 * blocks more than three sizes below, steps the background through a gradient as the climb rises,
 * and moves the camera to follow the target until the game ends.
 */
using UnityEngine;

public class climbWall_add_remove_block : MonoBehaviour {
	public GameObject target;
	public GameObject clone;
	public GameObject origenal;
	public climbWall_GUI gui;
	public Gradient g =  new Gradient();
	
	private int flyHigh = 25;
	private GameObject[] blocks;
	/// <summary>
	/// Only ever raised, never lowered when blocks are destroyed, so spawning keys off the highest
	/// block ever found.
	/// </summary>
	private float higher = -100000;
	private float gradientPos = 0.01f;
	private float startY = -93.2f;
	private float cameraY = -86.3f;
	
	void Start () {

	}
	
	void Update () {
		
		blocks = GameObject.FindGameObjectsWithTag("block");
		for (int i = 0; i < blocks.Length; i++) {
			if(blocks[i].transform.position.y > higher){
				higher = blocks[i].transform.position.y;				
			}
		}
		// Example: with higher 50 and size 40, a block spawns at 110 once the camera y passes 10,
		// which raises higher and holds off the next spawn.
		if(transform.position.y > higher - Camera.main.orthographicSize) {
			Vector3 Pos = new Vector3(0, higher + 60.4F, 0);
			clone = Instantiate(origenal, Pos , transform.rotation) as GameObject;
			clone.transform.localScale = new Vector3 (10, 10, 1);
		}
		for (int x = 0; x<blocks.Length; x++) {
			if(blocks[x].transform.position.y < transform.position.y - Camera.main.orthographicSize * 3)	{
				Destroy (blocks[x]);
			}
		}
		Camera.main.clearFlags = CameraClearFlags.SolidColor;
	   	   
		// Every 25 units climbed above startY moves the gradient on by 0.01, wrapping to 0 after
		// reaching 1.
		if(transform.position.y -startY > flyHigh){
		   if(gradientPos >= 1){
		      gradientPos = 0 ;
		    }else{
			  gradientPos += 0.01f;
			}
			flyHigh += 25;
		}
		
		Camera.main.backgroundColor = g.Evaluate(gradientPos);
		if(gui.end == false) {
			// Once the climber is more than half a size above the camera's centre the camera follows it;
			// otherwise it drifts up 0.1 per frame.
			if(target.transform.position.y > Camera.main.orthographicSize/2 + transform.position.y){
				cameraY = target.transform.position.y - Camera.main.orthographicSize/2;
			}else{
				cameraY += 0.1f;
			}
		}
		// After the game ends, cameraY stops changing, so only x keeps following the target.
		transform.position = new Vector3(target.transform.position.x, cameraY, -10);
	}
}
