/*
 * Runs the cheese-grating level's countdown and its pause, restart and back buttons. When
 * SelectionObj.CheeseMaker is set, Start turns the needle to -270 degrees over Timer seconds, then
 * back to 0 over a quarter of that while a ticking sound plays. When the second turn ends it
 * starts the completion coroutine, stops and hides the grater, closes any pause popup and may
 * unlock the next level.
 */
using DG.Tweening;
using UnityEngine;

public class CheeseCutObj : MonoBehaviour
{
	private void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;
		if (SelectionObj.CheeseMaker)
		{
			Needle.transform.DOLocalRotate(new Vector3(0f, 0f, -270f), Timer, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(delegate
			{
				GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
				// With Timer at 25 this second turn lasts 6.25 seconds, so the whole countdown is
				// 31.25 seconds.
				Needle.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), Timer / 4f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(delegate
				{
					GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
					GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
					iTween.Stop(GameObject.Find("Grater"));
					GameObject.Find("Needle").transform.DOPause();
					GameObject.Find("Grater").transform.localScale = Vector3.zero;
					if (GameObject.Find("PausePopUp"))
					{
						GameObject.Find("PausePopUp").SetActive(false);
					}
					// Cheese_LockNum is raised to 1 only when the Fill sprite is wider than 1.5; a
					// value already 1 or higher is kept.
					if (GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x > 1.5f && SelectionObj.Cheese_LockNum < 1)
					{
						SelectionObj.Cheese_LockNum = 1;
					}
				});
			});
		}
	}

	private void Update()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	private void PauseClick()
	{
		PausePopup.SetActive(true);
		// Zero time scale halts the needle tween, which runs on scaled time.
		Time.timeScale = 0f;
	}

	private void RestartClick()
	{
		// Restart and Back set time scale back to 1 so the reloaded scene does not start paused.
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
