// Host side of the engine stand-in (not Unity's API): what Unity does around the scripts. It resets the
// scene, runs frames of 1/60 s, and plays a player's pointer and keys.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
		internal static long frameCount;
		static GameObject pressed;
		static bool unload;

		public const float FrameTime = 1f / 60f;

		// The last level the game asked for ("1", "3.1CheeseCut"…), the URLs it opened, whether it quit,
		// and the errors it logged or threw.
		public static string LevelAsked { get; private set; }
		public static readonly List<string> Urls = new List<string>();
		public static bool Quit;
		public static readonly List<string> Errors = new List<string>();

		public static void Reset()
		{
			Unload();
			Time.now = 0;
			Time.timeScale = 1f;
			AudioListener.volume = 1f;
			PlayerPrefs.ints.Clear();
			Input.held.Clear();
			Input.mousePosition = Vector3.zero;
			Random.rng = new System.Random(0);
			pressed = null;
			LevelAsked = null;
			Urls.Clear();
			Quit = false;
			Errors.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
			{
				Frame();
			}
		}

		public static void Press(GameObject go)
		{
			pressed = go;
			Point(go.transform.position);
			Mouse("OnMouseDown");
		}

		public static void Drag(Vector3 worldPoint)
		{
			Point(worldPoint);
			Frame();
		}

		public static void Release()
		{
			Mouse("OnMouseUp");
			pressed = null;
			Frame();
		}

		public static void Click(GameObject go)
		{
			Press(go);
			Release();
		}

		public static void KeyDown(KeyCode key) => Input.held.Add(key);

		public static void KeyUp(KeyCode key) => Input.held.Remove(key);

		/// <summary>
		/// Asking for a level only records its name and empties the whole scene at the end of the
		/// current frame. Unlike Unity, no new scene is built, so the host has to set up the next
		/// one.
		/// </summary>
		internal static void Load(string level)
		{
			LevelAsked = level;
			unload = true;
		}

		internal static void Fail(Exception e) => Errors.Add(e.ToString());

		internal static void StopCoroutines(Func<MonoBehaviour, bool> which)
		{
			foreach (Coroutine c in routines.Where(c => which(c.owner)).ToList())
			{
				c.done = true;
				routines.Remove(c);
			}
		}

		static void Point(Vector3 world)
		{
			Camera cam = Camera.main;
			Input.mousePosition = cam ? cam.WorldToScreenPoint(world) : world;
		}

		static void Mouse(string message)
		{
			if (!pressed)
			{
				return;
			}
			foreach (MonoBehaviour b in pressed.components.OfType<MonoBehaviour>().ToList())
			{
				if (b.enabled && pressed.activeInHierarchy)
				{
					b.Message(message);
				}
			}
		}

		static List<MonoBehaviour> Live() => scene.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;

		static void Frame()
		{
			frameCount++;
			// Every frame here lasts exactly 1/60 s times timeScale, whereas Unity measures
			// deltaTime from the real time between frames.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			foreach (MonoBehaviour b in Live().Where(b => !b.started))
			{
				if (Runs(b) && b.awake)
				{
					b.started = true;
					b.Message("Start");
				}
			}
			Mouse("OnMouseDrag");
			foreach (MonoBehaviour b in Live())
			{
				if (Runs(b) && b.started)
				{
					b.Message("Update");
				}
			}
			foreach (var call in invokes.Where(i => i.at <= Time.now).ToList())
			{
				invokes.Remove(call);
				if (call.owner)
				{
					call.owner.Message(call.method);
				}
			}
			foreach (Coroutine c in routines.ToList())
			{
				if (!c.done && c.Ready)
				{
					c.Step();
				}
				if (c.done)
				{
					routines.Remove(c);
				}
			}
			DG.Tweening.TweenRunner.Tick(Time.deltaTime);
			if (unload)
			{
				Unload();
			}
		}

		static void Unload()
		{
			unload = false;
			foreach (GameObject go in scene.Where(g => g.transform.parent is null).ToList())
			{
				go.Kill();
			}
			scene.Clear();
			routines.Clear();
			invokes.Clear();
			DG.Tweening.TweenRunner.Clear();
		}
	}
}
