// Stand-in for the Unity engine's static services and built-in components (Time, Input, Screen, Camera,
// Application, PlayerPrefs, Debug, audio, renderers, physics bodies, particles): they hold the state the
// game's scripts set and read; nothing is drawn, heard or simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;

		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time => (float)now;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		Space = 32
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) => held.Contains(key);
	}

	public enum ScreenOrientation
	{
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		Landscape = 3,
		LandscapeRight = 4,
		AutoRotation = 5
	}

	public static class Screen
	{
		public static ScreenOrientation orientation;
		public static bool fullScreen = true;
		/// <summary>
		/// Fixed at 1500 by 1000 in this stub, unlike Unity, which reports the current resolution.
		/// </summary>
		public static int width => 1500;
		public static int height => 1000;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		/// <summary>
		/// Unlike Unity, nothing is written to the console; the message text goes to Engine.Errors
		/// instead.
		/// </summary>
		public static void LogError(object message) => Engine.Errors.Add(message?.ToString());
	}

	public static class Application
	{
		public static void LoadLevel(int index) => Engine.Load(index.ToString());
		public static void LoadLevel(string name) => Engine.Load(name);
		public static void OpenURL(string url) => Engine.Urls.Add(url);
		public static void Quit() => Engine.Quit = true;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Kept in memory only and holding just integers, unlike Unity, which saves PlayerPrefs
		/// between runs and also stores floats and strings.
		/// </summary>
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) => ints.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static bool HasKey(string key) => ints.ContainsKey(key);
	}

	// An orthographic camera: orthographicSize world units from the centre to the top of the screen.
	public sealed class Camera : Behaviour
	{
		float? fixedAspect;

		public float orthographicSize = 5f;

		public float aspect
		{
			get => fixedAspect ?? (float)Screen.width / Screen.height;
			set => fixedAspect = value;
		}

		/// <summary>
		/// Returns any Camera found, unlike Unity, which returns the first enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main => Object.FindObjectOfType<Camera>();

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(
				(p.x - c.x) / (orthographicSize * aspect) * Screen.width / 2f + Screen.width / 2f,
				(p.y - c.y) / orthographicSize * Screen.height / 2f + Screen.height / 2f,
				p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			Vector3 c = transform.position;
			return new Vector3(
				c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * orthographicSize * aspect,
				c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize,
				c.z + s.z);
		}
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		// Host side: the clips played as one-shots, in order.
		public readonly List<AudioClip> OneShots = new List<AudioClip>();

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => OneShots.Add(clip);
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	// A blank placeholder for the art.
	public sealed class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Vector2 size = Vector2.one;
	}

	public sealed class MeshRenderer : Renderer
	{
	}

	public sealed class Animator : Behaviour
	{
	}

	public sealed class BoxCollider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public sealed class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;

		// A force over one physics step of a body of mass 1.
		public void AddForce(Vector2 force) => velocity = velocity + force * 0.02f;
	}

	public sealed class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Application.LoadLevel(sceneName);
	}
}

namespace UnityEngine.UI
{
	// The game imports this namespace without using its types.
	internal static class Placeholder
	{
	}
}
