// Stand-in for Unity's Camera, Renderer, SpriteRenderer, Material, Shader, Sprite, Texture2D and
// the audio classes. Nothing is drawn or heard: they keep the values that scripts read back.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public float aspect => (float)Screen.width / Screen.height;
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; }

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (var g in Engine.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}

		/// <summary>Orthographic: z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			var local = new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
			return transform.position + transform.rotation * local;
		}

		/// <summary>From the near plane (0.3) along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 p) =>
			new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0.3f)), transform.rotation * Vector3.forward);
	}

	public class Material : Object
	{
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
		public Vector2 mainTextureOffset { get; set; }
		public Shader shader { get; set; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Renderer : Component
	{
		public Material material { get; set; } = new Material();
		internal override Component Copy()
		{
			var r = (Renderer)base.Copy();
			r.material = new Material { mainTextureScale = material.mainTextureScale, mainTextureOffset = material.mainTextureOffset, shader = material.shader };
			return r;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	/// <summary>Placeholder art: a blank image with a name and a size.</summary>
	public class Sprite : Object
	{
		public Rect rect { get; set; } = new Rect(100, 100);
	}

	public class Texture2D : Object { }

	public class AudioClip : Object
	{
		internal bool microphone;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1;
		internal bool playing;
		public void Play() { playing = true; Debug.Log("(plays " + clip?.name + ")"); }
		public void Stop() => playing = false;

		/// <summary>The playing clip's samples times the volume; zeros when stopped or muted. A
		/// placeholder clip is silent; the microphone's carries the host's mic level.</summary>
		public void GetOutputData(float[] samples, int channel)
		{
			float level = playing && !mute && clip != null && clip.microphone ? Microphone.level * volume : 0;
			for (int i = 0; i < samples.Length; i++) samples[i] = i % 2 == 0 ? level : -level;
		}
	}

	/// <summary>The host's `mic LEVEL` sets the level that the recording clip carries.</summary>
	public static class Microphone
	{
		internal static float level;
		static bool recording;
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			recording = true;
			return new AudioClip { name = "Microphone", microphone = true };
		}
		public static int GetPosition(string deviceName) => recording ? 1 : 0;
	}
}
