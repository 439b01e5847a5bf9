/*
 * Runs the sauce step of pizza making: in PizzaMaker mode a needle dial works as a countdown,
 * while a fill bar grows during the frames when the static BarBool flag is set. Whichever ends
 * first, the timer or a full bar, calls CompCheck, and the Comp_Bool guard lets only the first
 * call act. That call scores the fill width, may unlock later levels and hands off to LevelComp on
 * the TaskComplete object. SpoonSauce stages the spoon-to-knife handoff and a looping hand hint.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PizzaSauceObj : MonoBehaviour {
	
	public static bool IsTime = false;
	
	public GameObject Needle, PausePopup;
	public SpriteRenderer FillBar;

	float val, Timer = 20.0f;
	public static bool BarBool, Comp_Bool;
	
	public Sprite SauceKnife;
	
	// Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.Landscape;
		Camera.main.aspect =3/2f;
		val = 2.16f;
		Comp_Bool = true;
		// Nothing in this class sets BarBool to true, so the bar stays still until outside code
		// sets it.
		BarBool = false;
		
		if (SelectionObj.PizzaMaker) {
			// The needle turns to -270 degrees over Timer (20 s). It then swings back to 0 over
			// Timer/4 (5 s) while the ticking sound plays, and only after that does the time-out
			// path call CompCheck.
			Needle.transform.DOLocalRotate (new Vector3(0, 0, -270), Timer,RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete((() => {
				
				
				GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
				
				 Needle.transform.DOLocalRotate (new Vector3(0, 0, 0), Timer/4,RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete((() => {
					
				GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
						StartCoroutine(CompCheck());
					}));
				}));
		}

		TsAdsManager.ShowUnityAd();	
	}
	void Update()
	{
		Screen.orientation = ScreenOrientation.Landscape;
		if(BarBool)
		{
			if (FillBar.size.x < val) {
					// The width grows 0.48 units per second, so 2.16 units takes 4.5 s from zero,
					// and growth stops at val.
					FillBar.size = new Vector2 (FillBar.size.x + (0.48f * Time.deltaTime), FillBar.size.y);
			} else {
				BarBool = false;
				StartCoroutine(CompCheck());
			}
		}
	}
	
	public IEnumerator CompCheck()
	{
		// This makes completion run once, whether the needle or the bar gets here first.
		if (Comp_Bool) {
			Comp_Bool = false;
			BarBool = false;
			GameObject.Find ("PTableKnife").SetActive (false);
			GameObject.Find ("Needle").transform.DOPause ();
			
			if(GameObject.Find("PausePopUp"))
				GameObject.Find ("PausePopUp").SetActive (false);
			
			// A width over 1.5 raises Pizza_LockNum to at least 3 and never lowers an existing
			// higher value.
			if (GameObject.Find ("Fill").GetComponent<SpriteRenderer> ().size.x > 1.5f) {
				if(SelectionObj.Pizza_LockNum < 3)
					SelectionObj.Pizza_LockNum = 3;
			}
			
			yield return new WaitForSeconds (0.2f);
			
			GameObject.Find ("TaskComplete").GetComponent<LevelComp> ().StartCoroutine (GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
		}
	}

	public IEnumerator SpoonSauce()
	{
		iTween.Stop (GameObject.Find ("HandAnim"));
		yield return new WaitForSeconds(0.4f);
		iTween.ScaleTo (GameObject.Find ("SaucePizza"), iTween.Hash ("x", 0.25f, "y", 0.25f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.54f);
		GameObject.Find ("SauceSpoon").transform.DOLocalJump (new Vector3(5.96f, -1.03f,0), 1.5f, 1 , 0.4f).SetEase (Ease.Linear).SetDelay(0.0f);
		// Attaching PizzaSauceDrag here is what lets the knife be dragged after the spoon moves
		// away.
		GameObject.Find ("TableKnife").AddComponent (typeof(PizzaSauceDrag));
		GameObject.Find ("HandAnim").transform.localPosition = GameObject.Find("TableKnife").transform.localPosition;
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("HandAnim").GetComponent<SpriteRenderer> ().enabled = true;
		// The hint loops from the knife's position to the pan until iTween.Stop is called on
		// HandAnim.
		iTween.MoveTo(GameObject.Find("HandAnim"),iTween.Hash("x",GameObject.Find("Pan").transform.localPosition.x,"y",GameObject.Find ("Pan").transform.localPosition.y,"islocal",true,"easetype",iTween.EaseType.linear,"loopType",iTween.LoopType.loop));
	}

	void PauseClick()
	{
		PausePopup.SetActive (true);
		// A time scale of 0 freezes the DOTween needle and the delta-time bar growth alike.
		Time.timeScale = 0;
	}
	void RestartClick ()
	{
		// Time scale and volume persist across scene loads, so they are reset before leaving.
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.LoadLevel ("5.3PizzaSauce");
	}
	void BackClick ()
	{
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.LoadLevel ("5.0PizzaLevelSelec");
	}
	
}
