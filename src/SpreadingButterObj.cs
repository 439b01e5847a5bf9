/*
 * Drives the timer and the pause, restart and back buttons of a butter-spreading level. In
 * CheeseMaker mode, Start sweeps a needle to -270 degrees over 40 s, then back to zero over 10 s,
 * then ends the level and may raise the cheese unlock level. Update only keeps the landscape
 * orientation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class SpreadingButterObj : MonoBehaviour {
	
	public static bool IsTime;
	public GameObject Needle;
	public GameObject PausePopup;
	public SpriteRenderer FillBar;
	float Timer = 40;

	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;
		if (SelectionObj.CheeseMaker) {
			Needle.transform.DOLocalRotate (new Vector3 (0, 0, -270), Timer, RotateMode.FastBeyond360).SetEase (Ease.Linear).OnComplete (() => {
				GameObject.Find ("TikTik").GetComponent<AudioSource>().Play();
				Needle.transform.DOLocalRotate (new Vector3 (0, 0, 0), Timer/4, RotateMode.FastBeyond360).SetEase (Ease.Linear).OnComplete (() => {
					GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
					GameObject.Find ("TikTik").GetComponent<AudioSource>().Stop();
					GameObject.Find ("Needle").transform.DOPause ();
					// Find sees only active objects, so the popup is hidden only if it is open.
					if (GameObject.Find ("PausePopUp")) {
						GameObject.Find ("PausePopUp").SetActive (false);
					}
					// A fill wider than 1.5 raises Cheese_LockNum to 5 unless it is already 5 or
					// higher.
					if (FillBar.size.x > 1.5f && SelectionObj.Cheese_LockNum < 5) {
						SelectionObj.Cheese_LockNum = 5;
					}
				});
			});
		}
	}

	void Update () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	/// <summary>
	/// Only waits 0.5 s and changes no state.
	/// </summary>
	public IEnumerator WorkMix(){
		
		yield return new WaitForSeconds(0.5f);
	}

	void PauseClick()
	{
		PausePopup.SetActive(true);
		// A timeScale of 0 also freezes the needle tweens, which run on scaled time.
		Time.timeScale = 0f;
	}

	void RestartClick()
	{
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.LoadLevel("3.5SpreadingButter");
	}

	void BackClick()
	{
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.LoadLevel("3.0OmelateLevelSelec");
	}

}
