/*
 * Shows the static instruction text on the canvas, then after a 1.5 s delay loads the scene named
 * by the static levelToLoad on the next click or touch. Both static fields must be set before this
 * scene starts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class InstructionsController : MonoBehaviour
{
	public static string levelToLoad;
	public static string instruction;

	private bool ready = false;

	IEnumerator Start()
	{
		GameObject.Find("Canvas/Instructions").GetComponent<Text>().text = instruction;

		// The delay stops a tap carried over from the previous screen from skipping the
		// instructions at once.
		yield return new WaitForSeconds(1.5f);

		ready = true;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0))
		{
			if (ready)
			{
				ContinueToLevel();
			}
		}
	}

	void ContinueToLevel()
	{
		Application.LoadLevel(levelToLoad);
	}
}
