// Drives the host as a player does: a new start with the saved values a test names, the scene it
// needs reached through Landing (which brings the music), then typed commands.
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static Host Host;

	public static void Start(string scene, params (string key, int value)[] prefs)
	{
		File.Delete("playerprefs.txt");
		Host = new Host(TextWriter.Null);
		Host.Start();
		foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
		foreach (var s in new[] { "Landing", scene })
		{
			if (s == "Login" || Scene == s) continue;
			Application.LoadLevel(s);
			Do("wait 0");
		}
	}

	public static void Do(params string[] commands)
	{
		foreach (var c in commands) Host.Run(c);
	}

	public static string Scene => Application.loadedLevelName;
	public static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;
	public static int Pref(string key) => PlayerPrefs.GetInt(key);
}
