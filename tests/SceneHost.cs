using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds what every scene of the game holds, as the scenes would hold it (the example uses it too).
/// </summary>
public static class SceneHost
{
	public static GameObject Pause, Retry, Next, Back, Popup;

	public static float Bar => GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x;

	public static int Stars
	{
		get
		{
			int shown = 0;
			foreach (GameObject star in GameObject.Find("TaskComplete").GetComponent<LevelComp>().StarsFill)
			{
				shown += star.activeSelf ? 1 : 0;
			}
			return shown;
		}
	}

	public static GameObject Obj(string name, GameObject parent = null, float x = 0f, float y = 0f)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>();
		go.transform.parent = parent ? parent.transform : null;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	public static tk2dButton Button(GameObject go, string message, GameObject target = null, int arg = 0)
	{
		tk2dButton button = go.AddComponent<tk2dButton>();
		button.TouchDown = message;
		button.targetObject = target;
		button.Arg = arg;
		return button;
	}

	/// <summary>
	/// A component on an object built inactive, so that set fills its inspector fields before it wakes.
	/// </summary>
	public static Component Inactive(Type type, string name, Action<Component> set)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		Component c = go.AddComponent(type);
		set(c);
		go.SetActive(true);
		return c;
	}

	public static T Inactive<T>(string name, Action<T> set) where T : Component => (T)Inactive(typeof(T), name, c => set((T)c));

	public static GameObject Hidden(string name, GameObject parent = null)
	{
		GameObject go = Obj(name, parent);
		go.SetActive(false);
		return go;
	}

	static AudioClip[] Clips(string name) => new[] { new AudioClip(name) };

	public static void Common()
	{
		Engine.Reset();
		new GameObject("Main Camera").AddComponent<Camera>().transform.localPosition = new Vector3(0f, 0f, -10f);
		Inactive<SoundManager>("SoundManager", s =>
		{
			s.ManagerAudio = s.gameObject.AddComponent<AudioSource>();
			foreach (var f in typeof(SoundManager).GetFields())
			{
				if (f.FieldType == typeof(AudioClip))
				{
					f.SetValue(s, new AudioClip(f.Name));
				}
			}
			s.TaskCompSounds = Clips("TaskComp");
			s.FailureSounds = Clips("Failure");
		});
		new GameObject("TikTik").AddComponent<AudioSource>();
		Obj("Needle");
		Obj("Fill").GetComponent<SpriteRenderer>().size = new Vector2(0f, 0.3f);
		Inactive<LevelComp>("TaskComplete", l =>
		{
			l.transform.localPosition = new Vector3(0f, 7f, 0f);
			l.StarsFill = new[] { Hidden("Star1", l.gameObject), Hidden("Star2", l.gameObject), Hidden("Star3", l.gameObject) };
			l.RetryBtn = Retry = Hidden("Retry", l.gameObject);
			l.NextBtn = Next = Hidden("Next", l.gameObject);
			l.BackBtn = Back = Obj("Back", l.gameObject);
			l.Happy = Hidden("Happy", l.gameObject);
			l.Normal = Hidden("Normal", l.gameObject);
			l.Normal.SetActive(true);
			l.Sad = Hidden("Sad", l.gameObject);
			l.FillBar = GameObject.Find("Fill").GetComponent<SpriteRenderer>();
		});
		GameObject particles = new GameObject("FinalParticles");
		for (int i = 0; i < 3; i++)
		{
			Obj("Particle" + i, particles).AddComponent<ParticleSystem>();
		}
		Popup = new GameObject("PausePopUp");
		Popup.SetActive(false);
		Popup.AddComponent<PauseObj>().PausePopUp = Popup;
		Button(Obj("Resume", Popup), "ResumeClick", Popup);
		if (!TsAdsManager.FirstTimeFlag)
		{
			new GameObject("TsAdsManager").AddComponent<TsAdsManager>();
		}
	}

	/// <summary>
	/// Scene 0: the shared part, the menu with its Play, RateUs, PrivacyBtn and MoreGames buttons, the
	/// lamp and logo, the background music and the exit dialog off to the right.
	/// </summary>
	public static mainmenu Menu()
	{
		Common();
		new GameObject("BgSound").AddComponent<AudioSource>();
		Obj("Lamp");
		Obj("Logo");
		mainmenu menu = Inactive<mainmenu>("Menu", m =>
		{
			m.Bulb_light = Obj("Bulb_light");
			m.nightVision = Obj("nightVision");
			m.PrivacyCanvas = Obj("PrivacyCanvas");
			m.PrivacyCanvas.SetActive(false);
			Button(Obj("Ok", m.PrivacyCanvas), "OkClick", m.gameObject);
		});
		Button(Obj("Play", null, 0.86f, -6f), "OnPlay", menu.gameObject);
		Button(Obj("RateUs", null, 4.21f, -6f), "OnRateUs", menu.gameObject);
		Button(Obj("PrivacyBtn"), "PrivacyClick", menu.gameObject);
		Button(Obj("MoreGames"), "OnMoreGames", menu.gameObject);
		GameObject dialog = Obj("ExitDialog", null, 10f);
		dialog.AddComponent<ExitDialog>();
		Button(Obj("Yes", dialog), "BtnYes", dialog);
		Button(Obj("No", dialog), "BtnNo", dialog);
		return menu;
	}

	/// <summary>
	/// A level select: one button under Level_Buttons for each of its *Click handlers, in their order, its
	/// tk2dButton and jelly_effect2 off until the select turns them on; the group starts at scale 0.
	/// </summary>
	public static GameObject[] LevelSelect(Type type, Action<Component> set = null)
	{
		Common();
		GameObject group = Obj("Level_Buttons");
		GameObject[] buttons = null;
		Inactive(type, "LevelSelect", c =>
		{
			buttons = type.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).Select(m => m.Name).Where(m => m.EndsWith("Click")).Select(m =>
			{
				GameObject b = Obj(m, group);
				Button(b, m, c.gameObject).enabled = false;
				b.AddComponent<jelly_effect2>().enabled = false;
				return b;
			}).ToArray();
			type.GetField("LevelButtons").SetValue(c, buttons);
			set?.Invoke(c);
		});
		group.transform.localScale = Vector3.zero;
		return buttons;
	}

	/// <summary>
	/// Scene 2.1: four hidden customers under Characters, the walk's p1 and p2, the door, the dish with its
	/// four hidden foods at scale 0, three hidden table paths, the hand hints, the sounds and Next.
	/// </summary>
	public static ResturantObj Restaurant()
	{
		Common();
		GameObject people = Obj("Characters", null, -8f, 0f);
		for (int i = 0; i < 4; i++)
		{
			GameObject customer = Obj("Customer" + i, people);
			customer.AddComponent<Animator>();
			Hidden("Walk", customer);
			customer.SetActive(false);
		}
		Obj("p1", null, -3f);
		Obj("p2", null, -3f, 1f);
		Obj("Hand1");
		Obj("HandAnim").GetComponent<SpriteRenderer>().enabled = false;
		foreach (string name in new[] { "DoorKnock", "FootSteps", "Recepi" })
		{
			new GameObject(name).AddComponent<AudioSource>();
		}
		ResturantObj r = Inactive<ResturantObj>("Resturant", o =>
		{
			o.DoorOpen = new Sprite("DoorOpen");
			o.Door = Obj("Door");
			o.Dish = Obj("Dish", null, 0f, -3f);
			for (int i = 0; i < 4; i++)
			{
				Hidden("Food" + i, o.Dish);
			}
			o.Dish.transform.localScale = Vector3.zero;
			o.Paths = new[] { Hidden("Path0"), Hidden("Path1"), Hidden("Path2") };
		});
		Button(r.Door, "Door_Click", r.gameObject);
		Button(Obj("Next"), "NextClick", r.gameObject);
		return r;
	}

	/// <summary>
	/// Pauses the step and restarts it from the Retry button, with the pointer left where it was held.
	/// </summary>
	public static void RestartFromPause()
	{
		Engine.Click(Pause);
		Retry.SetActive(true);
		Engine.Click(Retry);
	}

	/// <summary>
	/// A step scene: the shared part, then the step's controller T with its Needle, PausePopup and FillBar
	/// wired, set run before it wakes, and the Pause, Retry, Next and Back buttons sending to it.
	/// </summary>
	public static T Step<T>(Action<T> set = null) where T : MonoBehaviour
	{
		Common();
		T step = Inactive<T>("Controller", c =>
		{
			typeof(T).GetField("Needle")?.SetValue(c, GameObject.Find("Needle"));
			typeof(T).GetField("PausePopup")?.SetValue(c, Popup);
			typeof(T).GetField("FillBar")?.SetValue(c, GameObject.Find("Fill").GetComponent<SpriteRenderer>());
			set?.Invoke(c);
		});
		Pause = Obj("Pause");
		Button(Pause, "PauseClick", step.gameObject);
		Button(Retry, "RestartClick", step.gameObject);
		Button(Next, "NextClick", step.gameObject);
		Button(Back, "BackClick", step.gameObject);
		return step;
	}
}
