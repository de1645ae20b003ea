/*
 * Registers the player by posting an id to a remote server, then opens the Landing scene; Start
 * keeps the first instance as _instance.
 */
using UnityEngine;
using System.Collections;

public class LoginController : MonoBehaviour {
	public string fid;

	public static LoginController _instance;
	// Use this for initialization
	void Start () {
	    if(_instance == null) {
			_instance = this;
		}
	}

	public void Login() {
		StartCoroutine(LoginRoutine(SystemInfo.deviceUniqueIdentifier));
	}
	public void Login(string uid) {
		StartCoroutine(LoginRoutine(uid));
	}

	IEnumerator LoginRoutine(string uid) {
		WWWForm form = new WWWForm();
		form.AddField("uid", uid);
		print(uid);
		WWW www = new WWW ("http://game-server.example/MyFiles/Register.php", form);
		yield return www;
		print(www.text);
		// Landing loads once the request ends, whatever the response text says.
		Application.LoadLevel("Landing");
	}
}
