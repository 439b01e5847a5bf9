/*
 * Runs the egg level: a needle countdown, a fill bar and a chain of three eggs. Start tweens the
 * needle as the cheese level does, here 20 then 5 seconds, and may unlock on timeout. Update grows
 * FillBar toward val while BarBool is set. EggWork, run for one egg, sends it away, sets the next
 * fill target and attaches EggBreakDrag to the following egg, so the eggs become usable in order
 * Egg1, Egg2, Egg3.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class EggBreakObj : MonoBehaviour
{
	private void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;
		// Cleared here so the bar stays still until EggWork sets a target.
		BarBool = false;
		if (SelectionObj.CheeseMaker)
		{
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
					if (FillBar.size.x > 1.5f && SelectionObj.Cheese_LockNum < 2)
					{
						SelectionObj.Cheese_LockNum = 2;
					}
				});
			});
		}
	}

	private void Update()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (BarBool)
		{
			// Width grows by 1 unit per second and stops once it reaches or passes val; going from
			// 1 to 1.6 takes about 0.6 seconds.
			if (FillBar.size.x < val)
			{
				FillBar.size = new Vector2(FillBar.size.x + 1f * Time.deltaTime, FillBar.size.y);
			}
			else
			{
				BarBool = false;
			}
		}
	}

	public IEnumerator EggWork(GameObject obj)
	{
		yield return new WaitForSeconds(0.65f);
		GameObject.Find("EggBowl").GetComponent<SpriteRenderer>().enabled = true;
		obj.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject.SetActive(false);
		// The egg spins endlessly while it slides to local (7.22, 1.07) over 0.6 seconds.
		iTween.RotateTo(obj, iTween.Hash("z", 1024f, "speed", 250f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.loop));
		iTween.MoveTo(obj, iTween.Hash("x", 7.22f, "y", 1.07f, "time", 0.6f, "islocal", true, "easetype", iTween.EaseType.linear));
		if (obj.name == "Egg1")
		{
			val = 1f;
			BarBool = true;
			// Adding EggBreakDrag here is what lets the next egg take input.
			GameObject.Find("Egg2").AddComponent<EggBreakDrag>();
		}
		if (obj.name == "Egg2")
		{
			val = 1.6f;
			BarBool = true;
			GameObject.Find("Egg3").AddComponent<EggBreakDrag>();
		}
		if (obj.name == "Egg3")
		{
			val = 2.16f;
			BarBool = true;
			// With the bar at 1.6, these 0.2 seconds of growth bring it to about 1.8, above the
			// 1.5 unlock threshold.
			yield return new WaitForSeconds(0.2f);
			GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
			GameObject.Find("Needle").transform.DOPause();
			if (GameObject.Find("PausePopUp"))
			{
				GameObject.Find("PausePopUp").SetActive(false);
			}
			// Either this path or the timer raises Cheese_LockNum to 2; a higher value is never
			// lowered.
			if (FillBar.size.x > 1.5f && SelectionObj.Cheese_LockNum < 2)
			{
				SelectionObj.Cheese_LockNum = 2;
			}
		}
	}

	private void PauseClick()
	{
		PausePopup.SetActive(true);
		Time.timeScale = 0f;
	}

	private void RestartClick()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.LoadLevel("3.2EggBreak");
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

	public SpriteRenderer FillBar;

	public Sprite eggBrake;

	private float val;

	private bool BarBool;

	private float Timer = 20f;
}
