// Stand-in for Unity's static services: Time, Input, Screen, PlayerPrefs, Application, Debug,
// Handheld, SystemInfo, WaitForSeconds, WWW and WWWForm. Input is set by the host for one frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public enum KeyCode { Escape, W }
	public enum TouchPhase { Began, Moved, Stationary, Ended }
	public enum ScreenOrientation { Portrait, LandscapeLeft }
	public enum CameraClearFlags { Skybox, SolidColor }

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float time => (float)Engine.time;
		public static float deltaTime => (float)(Engine.FrameTime * timeScale);
	}

	public struct Touch
	{
		public TouchPhase phase { get; internal set; }
		public Vector2 position { get; internal set; }
	}

	public static class Input
	{
		internal static bool mouseDown, mouseUp;
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>Stays as the host last set it.</summary>
		public static Vector3 acceleration { get; internal set; }
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>
		/// Only button 0 ever reports a press here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		internal static void AddTouch(TouchPhase phase, float x, float y) =>
			touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });
		/// <summary>A button pressed in this frame is let go in the next.</summary>
		internal static void Clear() { mouseUp = mouseDown; mouseDown = false; touches.Clear(); keys.Clear(); }
	}

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; }
		/// <summary>
		/// The sizes are fixed by orientation and internal, where Unity's Screen.width and height
		/// are public and give the device's real size.
		/// </summary>
		internal static int width => orientation == ScreenOrientation.Portrait ? 1080 : 1920;
		internal static int height => orientation == ScreenOrientation.Portrait ? 1920 : 1080;
	}

	/// <summary>Kept between runs, as a phone keeps them, in playerprefs.txt in the working folder.</summary>
	public static class PlayerPrefs
	{
		const string FileName = "playerprefs.txt";
		static Dictionary<string, int> values;
		static Dictionary<string, int> Values => values ??= File.Exists(FileName)
			? File.ReadAllLines(FileName).Select(l => l.Split('=')).Where(p => p.Length == 2 && int.TryParse(p[1], out _))
				.ToDictionary(p => p[0].Trim(), p => int.Parse(p[1]))
			: new Dictionary<string, int>();
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(FileName, Values.Select(p => p.Key + "=" + p.Value));
		}
		internal static void Reload() => values = null;
	}

	public static class Application
	{
		public static string loadedLevelName => Engine.SceneName(Engine.loadedLevel);
		public static void LoadLevel(int index) => Engine.RequestLoad(index);
		public static void LoadLevel(string name) => Engine.RequestLoad(Engine.SceneIndex(name));
		/// <summary>
		/// Loads as LoadLevel does and returns nothing, unlike Unity, which loads in the background
		/// and returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(string name) => LoadLevel(name);
	}

	/// <summary>The log goes to standard error; standard output is the screen.</summary>
	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
	}

	public static class Handheld
	{
		public static void Vibrate() => Debug.Log("(the phone vibrates)");
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The machine's name, not Unity's hardware-derived identifier.
		/// </summary>
		public static string deviceUniqueIdentifier => Environment.MachineName;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
	}

	/// <summary>A real HTTP POST of the form, done when made: text is the body, empty with error set on failure.</summary>
	public sealed class WWW
	{
		public string text { get; } = "";
		internal readonly string error;
		public WWW(string url, WWWForm form)
		{
			try
			{
				using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
				var response = client.Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) });
				text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { error = e.Message; }
			if (error != null) Debug.LogError("WWW " + url + ": " + error);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds no required component, unlike Unity, which
		/// adds it.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}
}
