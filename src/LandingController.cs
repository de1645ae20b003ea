/*
 * Landing screen that forces portrait mode and seeds the "Rice" preference with 3 if it is
 * missing. On the first tap or click it runs a two-stage camera move and zoom, then loads MainMenu
 * asynchronously.
 */
using UnityEngine;
using System.Collections;

public class LandingController : MonoBehaviour
{
	GameObject mainCamera;
	GameObject tower;

	bool started;

	void Awake()
	{
		Screen.orientation = ScreenOrientation.Portrait;
	}

	// Use this for initialization
	void Start()
	{
		mainCamera = GameObject.Find("Main Camera");
		tower = GameObject.Find("Tower");

		if (!PlayerPrefs.HasKey("Rice"))
		{
			PlayerPrefs.SetInt("Rice", 3);
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (!started)
		{
			if (Input.touchCount > 0 || Input.GetMouseButtonDown(0))
			{
				MyStart();
			}
		}
	}

	public void MyStart()
	{
		// The flag is set before the coroutine starts, so later taps checked in Update cannot
		// start a second camera routine.
		started = true;
		StartCoroutine(MoveCameraDownRoutine());
	}

	IEnumerator MoveCameraDownRoutine()
	{
		yield return new WaitForSeconds(1f);
		iTween.MoveTo(mainCamera, iTween.Hash("y", -6.5f, "time", 4f, "easetype", iTween.EaseType.easeInOutSine));
		// ValueTo animates a float from the current size to 5.5 and sends each step to
		// UpdateOrthographicCameraSize on this object through the onupdate message.
		iTween.ValueTo(gameObject, iTween.Hash("from", Camera.main.orthographicSize, "to", 5.5f, "time", 4f, "onupdate", "UpdateOrthographicCameraSize", "onupdatetarget", gameObject));

		// The waits match the tween durations, so each stage starts from where the previous one
		// ended.
		yield return new WaitForSeconds(4f);
		iTween.MoveTo(mainCamera, iTween.Hash("y", -8.5f, "time", 2f, "easetype", iTween.EaseType.easeInOutSine));
		iTween.ValueTo(gameObject, iTween.Hash("from", Camera.main.orthographicSize, "to", 0.5f, "time", 2f, "onupdate", "UpdateOrthographicCameraSize", "onupdatetarget", gameObject));

		yield return new WaitForSeconds(2);
		Application.LoadLevelAsync("MainMenu");
	}

	void UpdateOrthographicCameraSize(float size)
	{
		Camera.main.orthographicSize = size;
	}
}
