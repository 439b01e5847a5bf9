/*
 * Runs a timed mixing scene in landscape. When SelectionObj.CheeseMaker is set, Start sweeps the
 * needle and then calls LevelComp.TaskComp on the object found as "TaskComplete", and can raise
 * Cheese_LockNum. WorkMix plays a pour for the dragged item, returns it to pos and adds MixingDrag
 * to the next item in the order Bottle, Pepper, Salt, Sticks. The pause, restart and back handlers
 * set Time.timeScale.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class MixingObj : MonoBehaviour
{
	public static bool IsTime;

	public GameObject Needle;

	public GameObject PausePopup;

	public SpriteRenderer FillBar;

	/// <summary>
	/// Sets both sweeps: 40 s out to -270 degrees, then Timer / 4 = 10 s back to 0.
	/// </summary>
	private float Timer = 40f;

	private void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;
		if (SelectionObj.CheeseMaker)
		{
			// FastBeyond360 makes the needle turn the full 270 degrees instead of taking the
			// shortest way.
			Needle.transform.DOLocalRotate(new Vector3(0f, 0f, -270f), Timer, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(delegate
			{
				GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
				Needle.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), Timer / 4f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(delegate
				{
					GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
					GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
					GameObject.Find("Needle").transform.DOPause();
					if (GameObject.Find("PausePopUp"))
					{
						GameObject.Find("PausePopUp").SetActive(false);
					}
					// Only raises Cheese_LockNum to 4 and never lowers a higher value.
					if (FillBar.size.x > 1.5f && SelectionObj.Cheese_LockNum < 4)
					{
						SelectionObj.Cheese_LockNum = 4;
					}
				});
			});
		}
	}

	private void Update()
	{
		// Sets the orientation again every frame, not only once in Start.
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	/// <summary>
	/// Names other than the three listed skip the pour but still wait and return. Every call uses
	/// child 0 of obj and lasts about 4.27 s.
	/// </summary>
	public IEnumerator WorkMix(GameObject obj, Vector3 pos, int SortingOrder)
	{
		yield return new WaitForSeconds(0.5f);
		if (obj.name == "Bottle")
		{
			SoundManager.instance.PlayLoop(SoundManager.instance.Pouring);
			iTween.ScaleTo(GameObject.Find("BMilk"), iTween.Hash("x", 1f, "y", 1f, "time", 3f, "easetype", iTween.EaseType.linear));
		}
		else if (obj.name == "Pepper")
		{
			iTween.MoveTo(obj.transform.GetChild(0).gameObject, iTween.Hash("x", -0.4f, "speed", 4f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			iTween.ScaleTo(GameObject.Find("PepperPart"), iTween.Hash("x", 1f, "y", 1f, "time", 3f, "easetype", iTween.EaseType.linear));
			SoundManager.instance.PlayLoop(SoundManager.instance.SaltPouring);
		}
		else if (obj.name == "Salt")
		{
			SoundManager.instance.PlayLoop(SoundManager.instance.SaltPouring);
			iTween.MoveTo(obj.transform.GetChild(0).gameObject, iTween.Hash("x", -0.4f, "speed", 4f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
			iTween.ScaleTo(GameObject.Find("SaltPart"), iTween.Hash("x", 1f, "y", 1f, "time", 3f, "easetype", iTween.EaseType.linear));
		}
		// The 3.5 s wait outlasts the 3 s scale tweens. Both loops are stopped whichever one was
		// started.
		yield return new WaitForSeconds(3.5f);
		SoundManager.instance.StopLoop(SoundManager.instance.Pouring);
		SoundManager.instance.StopLoop(SoundManager.instance.SaltPouring);
		obj.GetComponent<SpriteRenderer>().enabled = true;
		obj.transform.GetChild(0).gameObject.SetActive(false);
		iTween.MoveTo(obj, iTween.Hash("x", pos.x, "y", pos.y, "time", 0.3f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.linear));
		if (obj.name == "Bottle")
		{
			GameObject.Find("Pepper").AddComponent<MixingDrag>();
		}
		else if (obj.name == "Pepper")
		{
			GameObject.Find("Salt").AddComponent<MixingDrag>();
		}
		else if (obj.name == "Salt")
		{
			GameObject.Find("Sticks").transform.DOLocalJump(GameObject.Find("Sticks").transform.localPosition, 0.8f, 2, 0.5f).SetEase(Ease.Linear).OnComplete(delegate
			{
				GameObject.Find("Sticks").AddComponent<MixingDrag>();
			});
		}
		// 0.27 s is just under the 0.3 s move, so the sorting order is restored as the item lands.
		yield return new WaitForSeconds(0.27f);
		obj.GetComponent<SpriteRenderer>().sortingOrder = SortingOrder;
	}

	private void PauseClick()
	{
		PausePopup.SetActive(true);
		// A timeScale of 0 stalls scaled-time waits such as WaitForSeconds until it is set back.
		Time.timeScale = 0f;
	}

	private void RestartClick()
	{
		// Time.timeScale outlives scene loads, so it is reset before the reload.
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.LoadLevel("3.4Mixing");
	}

	private void BackClick()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.LoadLevel("3.0OmelateLevelSelec");
	}
}
