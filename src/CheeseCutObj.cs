using DG.Tweening;
using UnityEngine;

/// <summary>
/// Countdown mini-game: the needle sweeps to -270 degrees over Timer seconds, then returns to 0
/// over a quarter of that time while a ticking sound plays, and only then does the level end.
/// </summary>
public class CheeseCutObj : MonoBehaviour
{
	private void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		// Fixed 3:2 aspect so the scene is framed the same on every screen shape.
		Camera.main.aspect = 1.5f;
		// With SelectionObj.CheeseMaker false no tween starts, so the needle never moves and this
		// path never ends the task.
		if (SelectionObj.CheeseMaker)
		{
			Transform transform = Needle.transform;
			Vector3 end_value = new Vector3(0f, 0f, -270f);
			float duration = Timer;
			RotateMode rotateMode = RotateMode.FastBeyond360;
			Tweener tweener = transform.DOLocalRotate(end_value, duration, rotateMode);
			Ease ease = Ease.Linear;
			TweenCallback action = delegate
			{
				GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
				Transform transform2 = Needle.transform;
				Vector3 end_value2 = new Vector3(0f, 0f, 0f);
				// With Timer at 25 the return sweep takes 6.25 seconds, so the whole countdown is
				// 31.25 seconds.
				float duration2 = Timer / 4f;
				RotateMode rotateMode2 = RotateMode.FastBeyond360;
				Tweener tweener2 = transform2.DOLocalRotate(end_value2, duration2, rotateMode2);
				Ease ease2 = Ease.Linear;
				TweenCallback action2 = delegate
				{
					GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
					GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
					iTween.Stop(GameObject.Find("Grater"));
					GameObject.Find("Needle").transform.DOPause();
					// Scaling the grater to zero hides it without destroying it, so no object
					// references break.
					GameObject.Find("Grater").transform.localScale = Vector3.zero;
					if (GameObject.Find("PausePopUp"))
					{
						GameObject.Find("PausePopUp").SetActive(false);
					}
					// The next level unlocks only if the fill bar grew wider than 1.5; the lock
					// number is only raised, never lowered.
					if (GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x > 1.5f && SelectionObj.Cheese_LockNum < 1)
					{
						SelectionObj.Cheese_LockNum = 1;
					}
				};
				tweener2.SetEase(ease2).OnComplete(action2);
			};
			tweener.SetEase(ease).OnComplete(action);
		}
	}

	private void Update()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	private void PauseClick()
	{
		PausePopup.SetActive(true);
		// A time scale of zero also freezes the DOTween needle, which runs on scaled time by
		// default.
		Time.timeScale = 0f;
	}

	private void RestartClick()
	{
		// Time scale and volume are reset before loading because both are global and outlast the
		// scene change.
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.LoadLevel("3.1CheeseCut");
	}

	private void BackClick()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.LoadLevel("3.0OmelateLevelSelec");
	}

	public static bool IsTime;

	public GameObject Needle;

	public GameObject PausePopup;

	public GameObject CheesePrefab;

	private float Timer = 25f;
}
