/*
 * Runs a timed dough-kneading stage: while other code sets BarBool, Update grows the fill bar
 * toward the fixed width 2.16 and ends the stage when it gets there. In the timed mode, a 20 s
 * needle sweep followed by a 5 s ticking return ends it otherwise. CompCheck does its work once:
 * it starts LevelComp's completion, pauses the needle and records progress.
 */
using UnityEngine;
using DG.Tweening;

public class PizzaKneadDoughObj : MonoBehaviour {

	public static bool IsTime;
	public GameObject Needle;
	public GameObject PausePopup;
	public SpriteRenderer FillBar;
	float val;
	public static bool BarBool;
	public static bool Comp_Bool;
	public static bool PizzaCount=true;
	float Timer=20;
	public Sprite HandR;
	public Sprite HandL;

	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;
		PizzaCount=true;
		// At 0.58 units per second, a bar starting at 0 needs about 3.7 s of filling to reach this
		// width.
		val=2.16f;
		Comp_Bool=true;
		BarBool=false;
		if(SelectionObj.PizzaMaker){
			Needle.transform.DOLocalRotate(new Vector3(0,0,-270),Timer,RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(delegate {
				GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
				Needle.transform.DOLocalRotate(new Vector3(0,0,0),Timer/4,RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(delegate {
					GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
					CompCheck();
				});
			});
		}
	}


	// Update is called once per frame
	void Update () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if(BarBool){
			if(FillBar.size.x<val){
				FillBar.size=new Vector2(FillBar.size.x+0.58f*Time.deltaTime,FillBar.size.y);
			}
			else {
				BarBool=false;
				// Reaching the target finishes the stage at once, without waiting for the needle.
				CompCheck();
			}
		}

	}
	public void CompCheck(){
		// Only the first caller, bar or needle, gets past this flag; Start resets it because
		// statics survive scene loads.
		if(Comp_Bool){
			Comp_Bool=false;
			BarBool=false;
			GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
			GameObject.Find("Needle").transform.DOPause();
			if(GameObject.Find("PausePopUp")){
				GameObject.Find("PausePopUp").SetActive(false);
			}
			// A bar wider than 1.5 unlocks slot 1 and never lowers a higher lock.
			if(GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x>1.5f && SelectionObj.Pizza_LockNum<1){
				SelectionObj.Pizza_LockNum=1;
			}
		}
	}
	void PauseClick(){
		PausePopup.SetActive(true);
		Time.timeScale=0;
	}
	void RestartClick(){
		Time.timeScale=1;
		AudioListener.volume=1;
		// Normal time is restored first, so a paused game does not stay frozen in the reloaded
		// scene.
		Application.LoadLevel("5.1KneadDough");
	}
	void BackClick(){
		Time.timeScale=1;
		AudioListener.volume=1;
		Application.LoadLevel("5.0PizzaLevelSelec");
	}

}
