/*
 * Runs a timed kneading step in which a needle tween counts down while a fill bar grows whenever
 * BarBool is set, and whichever finishes first calls CompCheck. Start launches the needle (only
 * when SelectionObj.CabbageMaker is set) and PlateComp, which slides the hand in and then makes it
 * draggable. CompCheck acts once, stopping the needle, removing the drag components and raising
 * the unlock level if the bar is far enough along.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Options;

public class KneadCabbageMeatObj : MonoBehaviour {



    public static bool IsTime;


	public GameObject Needle,PausePopup;
	public SpriteRenderer FillBar;
	float val;
	public static bool BarBool;
	public static bool Comp_Bool;
	public GameObject OnionsCutted,MainBowl;
	/// <summary>
	/// The needle takes Timer seconds to reach -270 degrees and Timer/4, here 5 seconds, to swing
	/// back.
	/// </summary>
	float Timer = 20;

	public GameObject MeatHand;
	public Sprite CloseHand, OpenHand;

	int Val_Child=-1;

	void Start () {

		Screen.orientation=ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;


		val = 2.16f;
		Comp_Bool = true;
		BarBool = false;
		if(SelectionObj.CabbageMaker){
			Needle.transform.DOLocalRotate (new Vector3 (0, 0, -270), Timer, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(()=>{
				GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
				Needle.transform.DOLocalRotate (new Vector3 (0, 0, 0), Timer/4, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(()=>{					
					GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
					CompCheck();
				});
			});
		}

		StartCoroutine(PlateComp());
	}
	void Update () {
		Screen.orientation=ScreenOrientation.LandscapeLeft;

			// The bar grows 0.58 units per second while BarBool holds, so going from 0 to 2.16
			// takes about 3.7 seconds of kneading.
			if(BarBool && FillBar.size.x<val)
				FillBar.size=new Vector2(FillBar.size.x+(0.58f)*Time.deltaTime,FillBar.size.y);
			else if(FillBar.size.x>=2.16f && BarBool){
					BarBool=false;
				CompCheck();
			}
		
	}

	public void CompCheck(){


		// The Comp_Bool gate makes a second caller, the needle or the bar, do nothing.
		if(Comp_Bool){
			
			
			Comp_Bool =false;
			BarBool = false;

			GameObject.Find ("TaskComplete").GetComponent<LevelComp> ().StartCoroutine (GameObject.Find ("TaskComplete").GetComponent<LevelComp> ().TaskComp ());
			GameObject.Find("SpoonMix").GetComponent<AudioSource>().Stop();			
			GameObject.Find ("Needle").transform.DOPause ();
			Destroy (MeatHand.GetComponent<KneadCabbageMeatDrag> ());
			Destroy (MeatHand.GetComponent<selectEffect> ());
			MeatHand.transform.DOLocalMove (new Vector3 (-0.01f, -5, 0), 0.5f, false).SetEase(Ease.Linear);

			if(GameObject.Find("PausePopUp"))
				GameObject.Find("PausePopUp").SetActive(false);

		if (GameObject.Find("Fill").GetComponent<SpriteRenderer> ().size.x > 1.5f) {
			// Only raises the lock number and never lowers an existing higher value.
			if (SelectionObj.Cabbage_LockNum < 4) {
				SelectionObj.Cabbage_LockNum = 4;
			}
		}
			
		}


	}


	public IEnumerator PlateComp(){
		MeatHand.transform.DOLocalMove (new Vector3 (-0.01f, -1.38f, 0), 0.5f, false).SetEase(Ease.Linear);
		// Waits slightly longer than the 0.5 second move so the drag is added after the hand
		// arrives.
		yield return new WaitForSeconds(0.55f);
		MeatHand.AddComponent<KneadCabbageMeatDrag> ();
		MeatHand.AddComponent<selectEffect> ();
	}
	void PauseClick(){
		PausePopup.SetActive(true);
		Time.timeScale = 0;
	}

	void RestartClick(){
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.LoadLevel ("6.4KneadMeat");

	}
	void BackClick(){
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Application.LoadLevel ("6.0CabbageLevelSelec");

	}


}
