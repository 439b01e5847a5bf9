/*
 * Runs a timed cheese-topping stage: a needle sweeps as a countdown while a coroutine keeps
 * sliding the pan to random spots, and a fill bar grows toward a target width that other code
 * raises through the static val and BarBool. When the needle finishes, or CompCheck is called from
 * elsewhere, the stage ends once: it hides the cheese, records progress and hands off to
 * LevelComp. Static flags are reset in Start because they outlive a scene load.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PizzaCheeseObj : MonoBehaviour {

	public static bool IsTime;
	public GameObject Needle;
	public GameObject PausePopup;
	public SpriteRenderer FillBar;
	/// <summary>
	/// Target bar width; it starts at 0 here and only other code raises it.
	/// </summary>
	public static float val;
	public static bool BarBool;
	/// <summary>
	/// Guards CompCheck so its work runs once per scene load.
	/// </summary>
	public static bool Comp_Bool;
	float Timer=30;
	public GameObject[] Cheeses;
	float xVal;
	float yVal;
	public GameObject Pan;
	/// <summary>
	/// Keeps Mover rescheduling itself; CompCheck clears it to stop the pan.
	/// </summary>
	bool stopRout;

	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;
		val=0;
		Comp_Bool=true;
		stopRout=true;
		if(SelectionObj.PizzaMaker){
			// The countdown runs only in the timed mode: a 30 s sweep to -270 degrees, then a
			// ticking 7.5 s (Timer/4) return to 0 before the stage is forced to end.
			Needle.transform.DOLocalRotate(new Vector3(0,0,-270),Timer,RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(delegate {
				GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
				Needle.transform.DOLocalRotate(new Vector3(0,0,0),Timer/4,RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(delegate {
					GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
					StartCoroutine(CompCheck());
				});
			});
		}
		StartCoroutine(Mover());
	}

	void Update () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if(BarBool){
			// Grows at 2 units per second, about 0.033 per frame at 60 fps, so the last step can
			// pass val slightly before BarBool is cleared.
			if(FillBar.size.x<val){
				FillBar.size=new Vector2(FillBar.size.x+2*Time.deltaTime,FillBar.size.y);
			}
			else {
				BarBool=false;
			}
		}
	}
	IEnumerator Mover(){
		yield return new WaitForSeconds(0.35f);
		xVal=Random.Range(-3.13f,0.51f);
		yVal=Random.Range(-1.71f,-0.65f);
		// The 0.4 s move outlasts the 0.35 s wait, so each new move starts before the previous one
		// ends.
		Pan.transform.DOLocalMove(new Vector3(xVal,yVal,0),0.4f,false).SetEase(Ease.Linear);
		if(stopRout){
			StartCoroutine(Mover());
		}
	}
	public IEnumerator CompCheck(){
		if(Comp_Bool){
			Comp_Bool=false;
			stopRout=false;
			for(int i=0;i<GameObject.Find("CheeseFather").transform.childCount;i++){
				GameObject.Find("CheeseFather").transform.GetChild(i).gameObject.SetActive(false);
			}
			GameObject.Find("Needle").transform.DOPause();
			if(GameObject.Find("PausePopUp")){
				GameObject.Find("PausePopUp").SetActive(false);
			}
			// Only a bar wider than 1.5 unlocks slot 4, and a higher lock number is never lowered.
			if(GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x>1.5f && SelectionObj.Pizza_LockNum<4){
				SelectionObj.Pizza_LockNum=4;
			}
			yield return new WaitForSeconds(0.2f);
			GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
			BarBool=false;
		}
	}
	/// <summary>
	/// Plays the sauce step: stops the hint hand, grows the sauce, hops the spoon aside, makes the
	/// knife draggable, then loops the hand from the knife to the pan as a hint.
	/// </summary>
	public IEnumerator SpoonSauce(){
		iTween.Stop(GameObject.Find("HandAnim"));
		yield return new WaitForSeconds(0.4f);
		iTween.ScaleTo(GameObject.Find("SaucePizza"), iTween.Hash("x",0.25f,"y",0.25f,"time",0.5f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.54f);
		GameObject.Find("SauceSpoon").transform.DOLocalJump(new Vector3(5.96f,-1.03f,0),1.5f,1,0.4f,false).SetEase(Ease.Linear).SetDelay(0);
		GameObject.Find("TableKnife").AddComponent<PizzaSauceDrag>();
		GameObject.Find("HandAnim").transform.localPosition=GameObject.Find("TableKnife").transform.localPosition;
		yield return new WaitForSeconds(.1f);
		GameObject.Find("HandAnim").GetComponent<SpriteRenderer>().enabled=true;
		iTween.MoveTo(GameObject.Find("HandAnim"),iTween.Hash("x",GameObject.Find("Pan").transform.localPosition.x,"y",GameObject.Find("Pan").transform.localPosition.y,"islocal",true,"easetype",iTween.EaseType.linear,"loopType",iTween.LoopType.loop));
	}
	void PauseClick(){
		PausePopup.SetActive(true);
		// A time scale of zero also freezes the needle tween and Mover's waits, since both run on
		// scaled time.
		Time.timeScale=0;
	}
	void RestartClick(){
		// The time scale persists across scene loads, so it is restored before reloading.
		Time.timeScale=1;
		AudioListener.volume=1;
		Application.LoadLevel("5.4PizzaCheese");
	}
	void BackClick(){
		Time.timeScale=1;
		AudioListener.volume=1;
		Application.LoadLevel("5.0PizzaLevelSelec");
	}
}
