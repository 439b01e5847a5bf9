/*
 * Runs a timed mini-game in which the player taps two hands to toss a meatball back and forth, and
 * each toss grows a fill bar. Start plays a hand tutorial and, in SteakMaker mode, starts a needle
 * countdown. Update grows the bar while the ball is in the air and drops the ball if no toss comes
 * within 4 seconds. The static flags BarBool and Comp_Bool are shared with the hand coroutines,
 * and the timer, full-bar and drop endings all go through CompCheck, which Comp_Bool lets run only
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ShapeMeatObj : MonoBehaviour {
	
	public static bool IsTime;
	public GameObject Needle;
	public GameObject PausePopup;
	public SpriteRenderer FillBar;
	/// <summary>
	/// Bar width at which Update ends the level; Start sets it to 2.16.
	/// </summary>
	float val;

	/// <summary>
	/// BarBool is set only while the ball is in the air, so the bar grows only during a toss; both
	/// flags are static, so Start resets them on each scene load.
	/// </summary>
	static public bool BarBool;
	static public bool Comp_Bool;
	public GameObject MeatBall;
	public GameObject TrialHand;
	public GameObject HandR;
	public GameObject HandL;
	/// <summary>
	/// Landing spots for the ball, used as world positions because the ball is unparented before
	/// each jump.
	/// </summary>
	Vector3 PosR;
	Vector3 PosL;
	bool LHand_Bool, RHand_Bool, crashBool;
	public Sprite TrialHandWithMeat;
	/// <summary>
	/// Seconds since the last toss, counted by Update while crashBool is set; passing 4 drops the
	/// ball.
	/// </summary>
	float CrashVal;
	/// <summary>
	/// Needle sweep time: 20 s to -270 degrees, then Timer/4 = 5 s back to zero.
	/// </summary>
	float Timer = 20;

	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;

		PosR = new Vector3 (2.91f, 0.3f, 0);
		PosL = new Vector3 (-2.6f, 0.37f, 0);
		LHand_Bool = true;
		RHand_Bool = true;
		crashBool = true;

		CrashVal = 0;

		val = 2.160f;

		Comp_Bool = true;
		BarBool = false;
		// Without SteakMaker there is no countdown, and the level ends only through a full bar or
		// a drop.
		if (SelectionObj.SteakMaker) {
			Needle.transform.DOLocalRotate (new Vector3 (0, 0, -270), Timer, RotateMode.FastBeyond360).SetEase (Ease.Linear).OnComplete (() => {
				GameObject.Find ("TikTik").GetComponent<AudioSource> ().Play ();
				Needle.transform.DOLocalRotate (new Vector3 (0, 0, 0), Timer/4, RotateMode.FastBeyond360).SetEase (Ease.Linear).OnComplete (() => {
					GameObject.Find ("TikTik").GetComponent<AudioSource> ().Stop ();
					
					CompCheck ();
				});
			});
		}

		// The demo hand moves in for 0.8 s, takes the meat sprite, waits 0.25 s and moves out for
		// 0.8 s before the real hands appear; the drop timer already counts during these 1.85 s.
		TrialHand.transform.DOLocalMove (new Vector3 (0.28f, -1.65f), 0.8f).SetEase (Ease.Linear).OnComplete (() => {
			TrialHand.GetComponent<SpriteRenderer> ().sprite = TrialHandWithMeat;
			TrialHand.transform.DOLocalMove (new Vector3 (3.42f, -1.48f), 0.8f).SetEase (Ease.Linear).SetDelay (0.25f).OnComplete(()=>{
				GameObject.Find("TextInd").GetComponent<MeshRenderer>().enabled = true;
				TrialHand.SetActive (false);
				HandR.SetActive (true);
				HandL.SetActive (true);
			});
		});
	}

	void Update () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;


		if (BarBool) {
			if (FillBar.size.x < val) {
				// At 0.58 width per second, one 0.4 s toss adds about 0.23 to the bar.
				FillBar.size = new Vector2 (FillBar.size.x + (0.58f * Time.deltaTime), FillBar.size.y);
				} else {
					BarBool = false;
					crashBool = false;
					CompCheck ();
				}
		}

		if (crashBool) {
			CrashVal += 1 * Time.deltaTime;
			// After four seconds without a toss, both buttons are disabled and the ball jumps 2
			// right and 5 down over 0.5 s before the level ends.
			if (CrashVal > 4) {
				crashBool = false;
					HandR.GetComponent<tk2dButton> ().enabled = false;
					HandL.GetComponent<tk2dButton> ().enabled = false;

					MeatBall.transform.DOLocalJump (new Vector3 (MeatBall.transform.localPosition.x + 2f, MeatBall.transform.localPosition.y - 5, 0), 3, 1, 0.5f).SetEase (Ease.Linear).OnComplete (() => {
						CompCheck();
					});
			}
		}

	}

	public void CompCheck(){
		// The timer, the full bar and the drop can each call this, but only the first call ends
		// the level.
		if (Comp_Bool) {
			Comp_Bool = false;
			HandR.GetComponent<tk2dButton> ().enabled = false;
			HandL.GetComponent<tk2dButton> ().enabled = false;
			crashBool = false;
			BarBool = false;
			GameObject.Find ("TaskComplete").GetComponent<LevelComp> ().StartCoroutine (GameObject.Find ("TaskComplete").GetComponent<LevelComp> ().TaskComp ());
			GameObject.Find ("Needle").transform.DOPause ();
			// GameObject.Find returns only active objects, so the popup is hidden only if it is
			// open.
			if (GameObject.Find ("PausePopUp")) {
				GameObject.Find ("PausePopUp").SetActive (false);
			}
					// A fill wider than 1.5 raises the steak unlock level to 5; a value already 5
					// or higher is kept.
					if (GameObject.Find ("Fill").GetComponent<SpriteRenderer> ().size.x > 1.5f && SelectionObj.Steak_LockNum < 5) {
						SelectionObj.Steak_LockNum = 5;
					}

		}
	}

	/// <summary>
	/// Tilts the right hand and throws the ball to the left hand unless it already sits there; both
	/// buttons stay disabled for the whole coroutine so taps can't overlap a throw.
	/// </summary>
	public IEnumerator HandRWork(){
		HandR.GetComponent<tk2dButton> ().enabled = false;
		HandL.GetComponent<tk2dButton> ().enabled = false;
		GameObject.Find ("TextInd").GetComponent<MeshRenderer> ().enabled = false;
	
			iTween.RotateTo (HandR, iTween.Hash ("z", 9f, "time", 0.2f, "easetype", iTween.EaseType.linear));


			// A throw resets the drop timer and lets Update grow the bar until the ball lands.
			if (MeatBall.transform.parent != HandL.transform) {
				CrashVal = 0;
				BarBool = true;
				// With no parent, DOLocalJump's target PosL is a world position.
				MeatBall.transform.parent = null;
				MeatBall.transform.DOLocalJump (PosL, 1.5f, 1, 0.4f).SetEase (Ease.Linear).SetDelay (0).OnComplete (() => {
					MeatBall.transform.parent = HandL.transform;
					BarBool = false;
					// Landing restarts the hold countdown while the level runs, and CrashVal was zeroed
					// at the throw.
					crashBool = Comp_Bool;
				});
			}


		yield return new WaitForSeconds (0.1f);
		iTween.RotateTo (HandR, iTween.Hash ("z", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		// Buttons come back after about 0.6 s, after the 0.4 s jump has landed, unless the level
		// has ended.
		HandR.GetComponent<tk2dButton> ().enabled = Comp_Bool;
		HandL.GetComponent<tk2dButton> ().enabled = Comp_Bool;
	}

	/// <summary>
	/// Mirror of HandRWork: tilts the left hand the other way and throws to PosR on the right hand,
	/// but leaves the prompt text as it is.
	/// </summary>
	public IEnumerator HandLWork(){
		HandR.GetComponent<tk2dButton> ().enabled = false;
		HandL.GetComponent<tk2dButton> ().enabled = false;
			
			iTween.RotateTo (HandL, iTween.Hash ("z", -9f, "time", 0.2f, "easetype", iTween.EaseType.linear));


			if (MeatBall.transform.parent != HandR.transform) {
				CrashVal = 0;
				BarBool = true;
				MeatBall.transform.parent = null;
				MeatBall.transform.DOLocalJump (PosR, 1.5f, 1, 0.4f).SetEase (Ease.Linear).SetDelay (0).OnComplete (() => {
					MeatBall.transform.parent = HandR.transform;
					BarBool = false;
					crashBool = Comp_Bool;
				});
			}



		yield return new WaitForSeconds (0.1f);
		iTween.RotateTo (HandL, iTween.Hash ("z", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds (0.5f);
		HandR.GetComponent<tk2dButton> ().enabled = Comp_Bool;
		HandL.GetComponent<tk2dButton> ().enabled = Comp_Bool;

	}


	

	/// <summary>
	/// A timeScale of 0 halts Update's bar and drop timers, which are scaled by Time.deltaTime.
	/// </summary>
	void PauseClick()
	{
		PausePopup.SetActive(true);
		Time.timeScale = 0f;
	}

	void RestartClick()
	{
		// timeScale and listener volume persist across scene loads, so both are restored before
		// loading.
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.LoadLevel("4.5ShapeMeat");
	}

	void BackClick()
	{

		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.LoadLevel("4.0SteakLevelSelec");
	}

}
