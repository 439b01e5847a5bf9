using System;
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

	static T Inactive<T>(string name, Action<T> set) where T : Component
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		set(c);
		go.SetActive(true);
		return c;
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
			l.StarsFill = new[] { Child(l, "Star1"), Child(l, "Star2"), Child(l, "Star3") };
			l.RetryBtn = Retry = Child(l, "Retry");
			l.NextBtn = Next = Child(l, "Next");
			l.BackBtn = Back = Obj("Back", l.gameObject);
			l.Happy = Child(l, "Happy");
			l.Normal = Child(l, "Normal");
			l.Normal.SetActive(true);
			l.Sad = Child(l, "Sad");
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

	static GameObject Child(Component parent, string name)
	{
		GameObject go = Obj(name, parent.gameObject);
		go.SetActive(false);
		return go;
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
