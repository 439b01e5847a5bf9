/*
 * Runs a timed cabbage-soaking step in which a needle dial counts down while the player moves
 * leaves from a plate into a pan and works the panner, each action adding to a shared progress
 * value. PlateWorking, then PannerPresss, then AgainPanner each add 0.72 to the static val and set
 * BarBool, and Update grows the fill bar toward val. The level ends through CompCheck, called
 * either when the needle finishes or at the end of AgainPanner, and the Comp_Bool flag lets only
 * the first of these run. The pause, restart and back handlers manage Time.timeScale around scene
 * loads.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;

public class CabbageSoakObj : MonoBehaviour
{
	/// <summary>
	/// These statics are shared with every other script and keep their values across scene loads,
	/// so Start resets val and Comp_Bool each time the scene opens.
	/// </summary>
	static public bool IsTime = false;
	public GameObject Needle,PausePopup;

	public SpriteRenderer FillBar;

	static public float val = 0;
	static public bool BarBool=false;
	static public bool Comp_Bool=false;

	public GameObject Pan;
	public Sprite Rot_Panner, Simp_Panner;

	float Timer = 20;
	void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;

		val = 0; Comp_Bool = true;
		if(SelectionObj.CabbageMaker)
		{
			// The needle sweeps to -270 degrees over 20 seconds, then returns to 0 over Timer/4 (5
			// seconds) with a ticking sound, and only then forces completion.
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
			// The bar grows at 2 units per second until it reaches val, so a 0.72 step takes about
			// 0.36 seconds of frames, and it may overshoot by up to one frame's growth.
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

	public IEnumerator CompCheck()
	{
		// Comp_Bool is set true in Start and cleared here, so whichever caller arrives first
		// finishes the level and any later call does nothing.
		if (Comp_Bool) {
			Comp_Bool = false;

			GameObject.Find ("Needle").transform.DOPause ();
			if(GameObject.Find("PausePopUp"))
				GameObject.Find("PausePopUp").SetActive(false);

			// Starting from an empty bar, two steps give 1.44, which is below 1.5, so all three
			// steps (2.16) are needed to unlock level 2; the lock number is only ever raised,
			// never lowered.
			if(GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x > 1.5f)
				if(SelectionObj.Cabbage_LockNum < 2)
					SelectionObj.Cabbage_LockNum  = 2;

			yield return new WaitForSeconds (0.2f);
			GameObject.Find ("TaskComplete").GetComponent<LevelComp> ().StartCoroutine (GameObject.Find ("TaskComplete").GetComponent<LevelComp> ().TaskComp ()); 
			BarBool = false;
		}
	}

	/// <summary>
	/// The first step: parents the leaf object to the pan, scatters its children to random spots
	/// inside the pan, throws the plate off to the left, and brings the panner in before enabling
	/// its button.
	/// </summary>
	public IEnumerator PlateWorking(GameObject obj,GameObject plate)
	{
		yield return new WaitForSeconds (0.41f);
		obj.transform.parent = Pan.transform;
		yield return new WaitForSeconds (0.1f);
		val += 0.72f;
		BarBool = true;

		for(int i=0; i < obj.transform.childCount; i++)
		{
			float X = UnityEngine.Random.Range (-0.63f, 0),Y = UnityEngine.Random.Range (-1.63f, -1.26f);
			obj.transform.GetChild (i).transform.DOLocalJump (new Vector3(X,Y,0), 0.5f, 1, 0.5f).SetEase(Ease.Linear);
		}

		yield return new WaitForSeconds (0.5f);
		plate.transform.DOLocalJump (new Vector3(-7.0f, 0.56f, 0), 1.5f, 1, 0.3f).SetEase(Ease.Linear).SetDelay (0);
		GameObject.Find ("Panner").transform.DOLocalMove (new Vector3(2.06f, -1.07f, 0),0.3f).SetEase (Ease.Linear);


		yield return new WaitForSeconds (0.31f);
		// The button stays off until the panner has finished sliding in, so it cannot be pressed
		// mid-move.
		GameObject.Find ("Panner").GetComponent<tk2dButton>().enabled = true;
		GameObject.Find("Panner").AddComponent<selectEffect>();
	}

	/// <summary>
	/// The second step, run from the panner button: disables the button while the panner tilts,
	/// lowers the leaves' sorting order during the tilt and raises it afterwards, then points the
	/// button at AgainPanner for the next press.
	/// </summary>
	IEnumerator PannerPresss()
	{
		GameObject.Find ("Panner").GetComponent<tk2dButton>().enabled = false;
		Destroy(GameObject.Find("Panner").GetComponent<selectEffect>());
		iTween.Stop (GameObject.Find ("Panner"));

		val += 0.72f;
		BarBool = true;

		yield return new WaitForSeconds (0.01f);
		iTween.ScaleTo(GameObject.Find ("Panner"), iTween.Hash("x",1f,"y",1f,"time",0.05f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo (GameObject.Find ("Panner"), iTween.Hash("y", 20f,"time",0.8f,"easetype",iTween.EaseType.linear));


		yield return new WaitForSeconds (1);
		for(int i=0; i < GameObject.Find("Leafs").transform.childCount; i++)
		{
			GameObject.Find ("Leafs").transform.GetChild (i).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 2;
		}
		for(int i=0; i < GameObject.Find("Leafs").transform.childCount; i++)
		{
			float X = UnityEngine.Random.Range (-0.63f, 0),Y = UnityEngine.Random.Range (-1.63f, -1.26f);
			GameObject.Find ("Leafs").transform.GetChild (i).transform.DOLocalJump (new Vector3(X,Y,0), 0.01f, 1, 0.5f).SetEase(Ease.Linear);
		}
		yield return new WaitForSeconds (1);
		iTween.RotateTo (GameObject.Find ("Panner"), iTween.Hash("y", 0f,"time",0.8f,"easetype",iTween.EaseType.linear));
	
		yield return new WaitForSeconds (0.5f);
		for(int i=0; i < GameObject.Find("Leafs").transform.childCount; i++)
		{
			GameObject.Find ("Leafs").transform.GetChild (i).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 5;
		}
		yield return new WaitForSeconds (0.5f);
		// Changing the TouchDown name means the next press runs AgainPanner instead of this
		// coroutine.
		GameObject.Find("Panner").GetComponent<tk2dButton>().TouchDown = "AgainPanner";
		GameObject.Find ("Panner").GetComponent<tk2dButton>().enabled = true;
		GameObject.Find("Panner").AddComponent<selectEffect>();
	}


	/// <summary>
	/// The final step: lifts and drops the panner with the rotated sprite, makes the leaves hop,
	/// and reparents Leafs to the panner so they move with it. It then adds the last 0.72, pulses
	/// the panner's scale and starts CompCheck before sliding the panner off screen.
	/// </summary>
	IEnumerator AgainPanner()
	{
		yield return new WaitForSeconds (0.1f);
		GameObject.Find ("Panner").GetComponent<tk2dButton>().enabled = false;
		Destroy(GameObject.Find("Panner").GetComponent<selectEffect>());
		iTween.Stop (GameObject.Find ("Panner"));
		yield return new WaitForSeconds (0.01f);
		iTween.ScaleTo(GameObject.Find ("Panner"), iTween.Hash("x",1f,"y",1f,"time",0.05f,"easetype",iTween.EaseType.linear));

		GameObject.Find("Panner").transform.DOLocalMove(new Vector3(2.06f, 0.47f, 0),0.35f).SetEase(Ease.Linear);
		GameObject.Find ("Panner").GetComponent<SpriteRenderer> ().sprite = Rot_Panner;
		yield return new WaitForSeconds (0.35f);
		GameObject.Find("Panner").transform.DOLocalMove(new Vector3(2.06f, -1.07f, 0),0.35f).SetEase(Ease.Linear);
		yield return new WaitForSeconds (0.35f);
		GameObject.Find("Leafs").transform.DOLocalJump (GameObject.Find("Leafs").transform.localPosition, 0.1f, 1, 0.3f).SetEase(Ease.Linear);
		for(int i=0; i < GameObject.Find("Leafs").transform.childCount; i++)
		{
			// Sorting order 7 keeps the leaves drawn above the panner once they become its
			// children.
			GameObject.Find ("Leafs").transform.GetChild (i).gameObject.GetComponent<SpriteRenderer>().sortingOrder = 7;
		}
		yield return new WaitForSeconds (0.3f);
		GameObject.Find ("Leafs").transform.parent = GameObject.Find ("Panner").transform;
		GameObject.Find ("Panner").GetComponent<SpriteRenderer> ().sprite = Simp_Panner;

		val += 0.72f;
		BarBool = true;

		yield return new WaitForSeconds (0.8f);
		iTween.ScaleTo(GameObject.Find ("Panner"), iTween.Hash("x",1.2f,"y",1.2f,"time",0.25f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.4f);
		iTween.ScaleTo(GameObject.Find ("Panner"), iTween.Hash("x",1f,"y",1,"time",0.25f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds (0.4f);
		StartCoroutine(CompCheck());
		GameObject.Find("Panner").transform.DOLocalMove(new Vector3(8.70f, -1.07f, 0),0.5f).SetEase(Ease.Linear);
	}


	void PauseClick()
	{ 
		PausePopup.SetActive (true);
		// A time scale of zero freezes tweens and the scaled WaitForSeconds delays in these
		// coroutines until a handler restores it.
		Time.timeScale = 0;
	}
	void RestartClick()
	{ 
		// Time.timeScale and AudioListener.volume persist across scene loads, so both are restored
		// before loading.
		Time.timeScale = 1; AudioListener.volume = 1;
		Application.LoadLevel("6.2SockCabbage");
	}
	void BackClick()
	{ 
		Time.timeScale = 1; AudioListener.volume = 1;
		Application.LoadLevel("6.0CabbageLevelSelec");
	}
}
