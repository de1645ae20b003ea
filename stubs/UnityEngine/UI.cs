// Stand-in for Unity's UI (Text, Image, Button), UnityEvent, and the Advertisements and
// SceneManagement namespaces, whose members the scripts don't call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) => calls.Add(call);
		public void Invoke()
		{
			foreach (var c in calls.ToArray()) c();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Button : Behaviour
	{
		public Events.UnityEvent onClick { get; private set; } = new Events.UnityEvent();
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement { }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
