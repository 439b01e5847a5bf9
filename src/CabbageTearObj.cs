/*
 * Runs a timed cabbage-tearing step in which each press on the cabbage runs Tearing, which flings
 * the next piece from Cupss and adds to the shared progress value that Update animates on the fill
 * bar. The needle countdown and the seventh tear can both call CompCheck, and only the first call
 * completes the level.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;

public class CabbageTearObj : MonoBehaviour
{
	static public bool IsTime = false;
	public GameObject Needle,PausePopup;

	public SpriteRenderer FillBar;

	static public float val = 0;
	static public bool BarBool=false;
	static public bool Comp_Bool=false;

	public GameObject[] Cupss;
	/// <summary>
	/// count starts at -1 so the first tear uses Cupss[0].
	/// </summary>
	int count = -1;

	float Timer = 20;
	void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;

		// Resetting count here matters because Tearing indexes Cupss with it.
		count = -1;
		val = 0; Comp_Bool = true;
		if(SelectionObj.CabbageMaker)
		{
			Needle.transform.DOLocalRotate (new Vector3(0, 0, -270), Timer, RotateMode.FastBeyond360).SetEase (Ease.Linear).OnComplete (() =>
			{
				GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
				Needle.transform.DOLocalRotate (new Vector3(0, 0, 0), Timer/4, RotateMode.FastBeyond360).SetEase (Ease.Linear).OnComplete (() =>
				{
					GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
					StartCoroutine(CompCheck());
				});
			});
		}
	}

	void Update()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;

		if(BarBool)
		{
			if (FillBar.size.x < val) 
			{
				FillBar.size = new Vector2 (FillBar.size.x + 2 * Time.deltaTime, FillBar.size.y);
			}
			else 
			{
				BarBool = false;
			}	
		}

	}


	IEnumerator Tearing()
	{
		yield return new WaitForSeconds (0.01f);
		// Seven tears add up to about 2.16, and five tears (about 1.54) are enough to pass the 1.5
		// unlock threshold.
		val += 0.30857f;
		GameObject.Find ("HandAnim").GetComponent<SpriteRenderer>().enabled = false;
		BarBool = true;
		count++;
		// On the seventh tear (count 6) the cabbage button is disabled, and Cupss needs at least
		// seven entries for this index to exist.
		if (count == 6) 
		{
			GameObject.Find ("OrignalCabbage").GetComponent<tk2dButton> ().enabled = false;
			StartCoroutine (CompCheck ());
		}
		Cupss [count].GetComponent<SpriteRenderer> ().sortingOrder = 15;
		Cupss [count].transform.DOLocalRotate (new Vector3 (0, 0, -360), 0.6f, RotateMode.FastBeyond360).SetEase (Ease.Linear);
		Cupss [count].transform.DOLocalJump (new Vector3 (UnityEngine.Random.Range (-2.53f, 1.65f), -6.12f, 0), 6.5f, 1, 1.2f).SetEase (Ease.Linear).SetDelay (0);
		iTween.ScaleTo(Cupss [count], iTween.Hash("x", 0.5f, "y", 0.5f, "time", 0.8f, "easetype", iTween.EaseType.linear));
	}

	public IEnumerator CompCheck()
	{
		if(Comp_Bool)
		{
			Comp_Bool = false;

			GameObject.Find("Needle").transform.DOPause ();
			if(GameObject.Find("PausePopUp"))
				GameObject.Find("PausePopUp").SetActive(false);

			// This unlocks level 1 only when the bar is past 1.5, so finishing by timeout with
			// fewer than five tears leaves the lock number unchanged.
			if(GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x > 1.5f)
				if(SelectionObj.Cabbage_LockNum < 1)
					SelectionObj.Cabbage_LockNum  = 1;

			yield return new WaitForSeconds(0.2f);
			GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
			BarBool = false;
		}
	}


	void PauseClick()
	{ 
		PausePopup.SetActive (true);
		Time.timeScale = 0;
	}
	void RestartClick()
	{ 
		Time.timeScale = 1; AudioListener.volume = 1;
		Application.LoadLevel("6.1CabbageTear");
	}
	void BackClick()
	{ 
		Time.timeScale = 1; AudioListener.volume = 1;
		Application.LoadLevel("6.0CabbageLevelSelec");
	}
}
