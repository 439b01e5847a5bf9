/*
 * Runs a timed frying minigame, with a needle tween as the clock and a chain of coroutines that
 * pour, flip and fold the egg. Each step disables the button that started it and enables the next
 * object's button, so OmeleteFill, PanFliping_Click and Egg_Click run in that order. Each step
 * also raises the target width val and sets BarBool, and Update grows FillBar toward that target.
 * Finishing Egg_Click, or the needle running out in steak mode, starts LevelComp.TaskComp, pauses
 * the needle and hides an open pause popup. The click handlers then reset the time scale and load
 * scenes.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class SteakMakingObj : MonoBehaviour
{
	public static bool IsTime;
	public GameObject Needle;
	public GameObject PausePopup;
	public SpriteRenderer FillBar;
	/// <summary>
	/// Sprites swapped onto Pan and EggPan during the flip and fold animations.
	/// </summary>
	public Sprite Panflip,eggFlip,OrgPan,OrgEgg,eggf1,eggf2,Eggfry,foldedEgg;

	/// <summary>
	/// Target width for FillBar: 1, 1.6 and 2.16 are set by the three cooking steps, so the bar
	/// grows one stage at a time.
	/// </summary>
	float val;
	/// <summary>
	/// True while FillBar is still growing toward val; Update clears it once the width reaches val.
	/// </summary>
	bool BarBool;
	/// <summary>
	/// Cleared on load, and left true when NextClick loads the restaurant scene.
	/// </summary>
	public static bool Steak_Serve;

	/// <summary>
	/// Seconds for the needle's main sweep; the return sweep takes a quarter of this, so 40 gives a
	/// 40 s sweep plus 10 s of ticking.
	/// </summary>
	float Timer = 40;

	void Start ()
	{
		// Forces landscape and a fixed 3:2 camera aspect, whatever the device screen is.
		Screen.orientation = ScreenOrientation.Landscape;
		Camera.main.aspect  =1.5f;
		Steak_Serve=false;

		// The countdown runs only when SelectionObj.SteakMaker is set; otherwise the needle never
		// moves.
		if (SelectionObj.SteakMaker == true) {

			// FastBeyond360 makes the tween turn the full 270 degrees instead of the shorter
			// 90-degree path to the same angle.
			Needle.transform.DOLocalRotate (new Vector3 (0f, 0f, -270f), Timer, RotateMode.FastBeyond360).SetEase (Ease.Linear).OnComplete (delegate() {
				
				GameObject.Find ("TikTik").GetComponent<AudioSource> ().Play ();

				// Sweeps back to zero in Timer / 4 seconds while TikTik plays; when this ends,
				// time is up.
				Needle.transform.DOLocalRotate (new Vector3 (0f, 0f, 0f), Timer / 4f, RotateMode.FastBeyond360).SetEase (Ease.Linear).OnComplete (delegate() {

					GameObject.Find ("TikTik").GetComponent<AudioSource> ().Stop ();

					GameObject.Find ("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find ("TaskComplete").GetComponent<LevelComp>().TaskComp());

					GameObject.Find ("Needle").transform.DOPause ();

					// GameObject.Find returns only active objects, so the popup is hidden only if
					// it is currently shown.
					if (GameObject.Find ("PausePopUp")) {

						GameObject.Find ("PausePopUp").SetActive(false);

					}
					
				});
				
			});

		}

	}

	void Update ()
	{
		Screen.orientation = ScreenOrientation.Landscape;

		// Widens the bar by 1 unit per second until it reaches val; for example, 1 to 1.6 takes
		// about 0.6 s, and the last frame can overshoot val slightly.
		if (BarBool == true) {

			if (FillBar.size.x < val) {

				FillBar.size = new Vector2 (FillBar.size.x + 1f * Time.deltaTime, FillBar.size.y);

			} else {

				BarBool = false;

			}
			
		}

	}

	/// <summary>
	/// Pours the egg: grows EggPan to full size and shrinks BowlEgg2 over 2 s while the bar fills
	/// to 1. It then shows obj, hides its second child, hops it to pos and makes Pan tappable.
	/// </summary>
	public IEnumerator OmeleteFill (GameObject obj, Vector3 pos)
	{
		yield return new WaitForSeconds (0.15f);

		iTween.ScaleTo (GameObject.Find ("EggPan"),iTween.Hash("x",1f,"y",1f,"time",2f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo (GameObject.Find ("BowlEgg2"),iTween.Hash("x",0f,"y",0f,"time",2f,"easetype",iTween.EaseType.linear));

		val = 1f;
		BarBool = true;

		// Waits out the 2 s scale tweens, plus a 0.15 s margin, before revealing obj.
		yield return new WaitForSeconds (2.15f);

		obj.GetComponent<SpriteRenderer> ().enabled = true;
		obj.transform.GetChild(1).gameObject.SetActive(false);

		obj.transform.DOLocalJump (pos, 1f, 1, 0.3f).SetEase (Ease.Linear).OnComplete (delegate() {
			
		});
			
		// Enabling the button and adding ScaleBtnEffect make Pan the next thing to tap;
		// PanFliping_Click removes both again.
		GameObject.Find ("Pan").GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("Pan").AddComponent<ScaleBtnEffect> ();

	}
	/// <summary>
	/// Flips the egg: tilts the pan, swaps in the flip sprites, dips the pan while tossing EggPan
	/// up through two frames, then lands both. After 1.6 s of frying it enables EggPan for
	/// Egg_Click.
	/// </summary>
	IEnumerator PanFliping_Click ()
	{
		GameObject.Find("Pan").GetComponent<tk2dButton> ().enabled = false;
		Destroy (GameObject.Find ("Pan").GetComponent<ScaleBtnEffect> ());

		// Stops any tween still on Pan, and the scale is reset below, so the tilt starts from a
		// known pose.
		iTween.Stop (GameObject.Find ("Pan"));

		GameObject.Find ("HandAnim").GetComponent<SpriteRenderer> ().enabled = false;

		yield return new WaitForSeconds (1.05f);

		GameObject.Find ("Pan").transform.localScale = new Vector3 (1f, 1f, 1f);

		iTween.RotateTo (GameObject.Find ("Pan"), iTween.Hash ("x", -20f, "time", 0.5f, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds (0.55f);

		iTween.RotateTo (GameObject.Find ("Pan"), iTween.Hash ("x", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear));

		GameObject.Find ("Pan").GetComponent<SpriteRenderer> ().sprite = Panflip;
		GameObject.Find ("EggPan").GetComponent<SpriteRenderer> ().sprite = eggFlip;

		yield return new WaitForSeconds (0.3f);

		// Pan dips to y -2, and 0.1 s later EggPan rises to y 1.3, so the egg appears to leave the
		// pan.
		iTween.MoveTo (GameObject.Find ("Pan"), iTween.Hash("y",-2f,"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));

		yield return new WaitForSeconds (0.1f);

		iTween.MoveTo (GameObject.Find ("EggPan"), iTween.Hash("y",1.3f,"time",0.4f,"islocal",true,"easetype",iTween.EaseType.linear));

		yield return new WaitForSeconds (0.1f);

		GameObject.Find ("EggPan").GetComponent<SpriteRenderer> ().sprite = eggf1;

		yield return new WaitForSeconds (0.1f);
		GameObject.Find ("EggPan").GetComponent<SpriteRenderer> ().sprite = eggf2;

		yield return new WaitForSeconds (0.1f);
		val = 1.6f;
		BarBool = true;
		iTween.MoveTo (GameObject.Find ("Pan"), iTween.Hash ("y", -1.67f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (GameObject.Find ("EggPan"), iTween.Hash ("y", 0.54f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));

		GameObject.Find ("Pan").GetComponent<SpriteRenderer> ().sprite = OrgPan;
		GameObject.Find ("EggPan").GetComponent<SpriteRenderer> ().sprite = OrgEgg;

		GameObject.Find ("EggPan").GetComponent<SpriteRenderer> ().sprite = Eggfry;

		yield return new WaitForSeconds (1.6f);

		GameObject.Find ("EggPan").GetComponent<tk2dButton> ().enabled = true;
		GameObject.Find ("EggPan").AddComponent<ScaleBtnEffect> ();
	}

	/// <summary>
	/// Folds and lifts out the egg: sets the final bar target 2.16 and shrinks EggPan to 0.9 while
	/// hopping it to (-3.4, 1.25). It then ends the task the same way the needle timeout does.
	/// </summary>
	IEnumerator Egg_Click ()
	{
		GameObject.Find("EggPan").GetComponent<tk2dButton> ().enabled = false;
		Destroy (GameObject.Find ("EggPan").GetComponent<ScaleBtnEffect> ());

		iTween.Stop (GameObject.Find ("EggPan"));

		val = 2.16f;
		BarBool = true;

		yield return new WaitForSeconds (0.06f);

		iTween.ScaleTo (GameObject.Find ("EggPan"), iTween.Hash ("x", 0.9f,"y",0.9f,"z",0.9f, "time", 0.4f, "easetype", iTween.EaseType.linear));

		GameObject.Find ("EggPan").transform.DOLocalJump (new Vector3 (-3.4f, 1.25f, 0f), 1f, 1, 0.5f).SetEase (Ease.Linear).OnComplete (delegate() {
			
		});

		// At 0.3 s the 0.5 s jump is still in the air, so the folded sprite appears mid-hop.
		yield return new WaitForSeconds (0.3f);

		GameObject.Find ("EggPan").GetComponent<SpriteRenderer> ().sprite = foldedEgg;

		yield return new WaitForSeconds (0.3f);

		GameObject.Find ("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find ("TaskComplete").GetComponent<LevelComp>().TaskComp());

		// Pausing the needle stops the countdown, so its timeout cannot start a second
		// task-complete.
		GameObject.Find ("Needle").transform.DOPause ();

		if (GameObject.Find ("PausePopUp")) {

			GameObject.Find ("PausePopUp").SetActive(false);
		}


	}
	void PauseClick ()
	{
		PausePopup.SetActive (true);
		// A time scale of 0 freezes scaled waits and tweens; Restart, Back and Next each set it
		// back to 1.
		Time.timeScale = 0;
	}
	void RestartClick ()
	{
		// Time scale and listener volume are static, so they are reset before the next scene
		// loads.
		Time.timeScale = 1;
		AudioListener.volume=1;
		Application.LoadLevel ("4.6MeatFry");
	}
	
	void BackClick ()
	{
		Time.timeScale = 1;
		AudioListener.volume=1;
		Application.LoadLevel ("4.0SteakLevelSelec");
	}

	/// <summary>
	/// In steak mode this slides TaskComplete away and shows ServeRecepi. It clears the other
	/// dishes' serve flags, sets Steak_Serve and loads the restaurant; otherwise it returns to
	/// steak level select.
	/// </summary>
	IEnumerator NextClick ()
	{
		
		yield return new WaitForSeconds (0.0f);
		Time.timeScale = 1;
		if (SelectionObj.SteakMaker == true) {

		iTween.MoveTo (GameObject.Find ("TaskComplete"), iTween.Hash ("x", 0f, "y", 6.91f, "time", 0.4f, "delay", 0.0f, "islocal", true, "easetype", iTween.EaseType.spring));

			// GetInt gives 0 for an unsaved key, so the unlock banner and the AllServed increment
			// happen only until Pizza_UnLock is stored as 1 below.
			if(PlayerPrefs.GetInt("Pizza_UnLock") == 0 )
			{

				iTween.MoveTo (GameObject.Find ("UnlockRecepi"), iTween.Hash ("x", 0f, "y", 0f, "time", 0.4f, "delay", 0.0f, "islocal", true, "easetype", iTween.EaseType.spring));
				yield return new WaitForSeconds (2f);
				
				iTween.MoveTo (GameObject.Find ("UnlockRecepi"), iTween.Hash ("x", 0f, "y", -7.23f, "time", 0.4f, "delay", 0.0f, "islocal", true, "easetype", iTween.EaseType.spring));

				PlayerPrefs.SetInt("Pizza_UnLock",1);

				int stored = PlayerPrefs.GetInt("AllServed");
				PlayerPrefs.SetInt("AllServed",stored+1);
			}


			iTween.MoveTo (GameObject.Find ("ServeRecepi"), iTween.Hash ("x", 0f, "y", 0f, "time", 0.5f, "delay", 0.0f, "islocal", true, "easetype", iTween.EaseType.spring));

			// All serve flags are cleared first, so only Steak_Serve is true when the restaurant
			// scene loads.
			PizzaMakingObj.Pizza_Serve = false;
			Steak_Serve=false;
			MatchingObj.Cabbage_Serve=false;
			OmeleteMakingObj.OmelteServe = false;
			yield return new WaitForSeconds (1.5f);

			Steak_Serve = true;

			Application.LoadLevel ("2.1Resturant");



		} else {

			Application.LoadLevel ("4.0SteakLevelSelec");
		}

		TsAdsManager.ShowChartboost ();
	}
}
