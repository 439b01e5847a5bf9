/*
 * Runs the pizza toppings step. When the pizza mode flag is set, a needle sweeps a dial as a
 * countdown and then triggers a one-time completion check. The three topping plates come in the
 * fixed order onion, bell pepper, pepperoni. Once pepperoni is reached the pan wanders at random
 * until the check stops it. A fill bar grows toward the static target `val`, and the completion
 * check reads its width to decide whether to raise the pizza unlock number.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PizzaToppingsObj : MonoBehaviour 
{

	/// <summary>
	/// Static fields belong to the class rather than the component, so they keep their values
	/// across scene loads until something writes them.
	/// </summary>
	public static bool IsTime;
	public GameObject Needle;
	public GameObject PausePopup;
	public SpriteRenderer FillBar;

	public static float val;
	public static bool BarBool;
	public static bool Comp_Bool;
	/// <summary>
	/// Seconds for the forward needle sweep; the return sweep takes a quarter of this (5 s).
	/// </summary>
	float Timer=20f;

	float xVal, yVal;
	public GameObject Pan;
	public GameObject TextShow;

	/// <summary>
	/// Keeps the `Mover` loop alive; `CompCheck` clears it to end the pan wandering.
	/// </summary>
	bool stopRout;

	void Start () 
	{
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		Camera.main.aspect=1.5f;

		// Reset here because statics would otherwise carry the previous round's values into this
		// scene.
		val=0;
		Comp_Bool=true;
		stopRout=true;

		if(SelectionObj.PizzaMaker)
		{
			// The needle turns to -270° over 20 s, then back to 0° over 5 s while the ticking
			// sound plays, and only then runs `CompCheck`, so the whole timer lasts 25 s.
			Needle.transform.DOLocalRotate (new Vector3(0f,0f,-270f), Timer, RotateMode.FastBeyond360).SetEase (Ease.Linear).OnComplete(()=>
				{	
					GameObject.Find("TikTik").GetComponent<AudioSource> ().Play ();
					Needle.transform.DOLocalRotate (new Vector3(0f,0f,0f), (Timer/4), RotateMode.FastBeyond360).SetEase (Ease.Linear).OnComplete (()=>
						{
							GameObject.Find("TikTik").GetComponent<AudioSource> ().Stop ();
							StartCoroutine(CompCheck());
						}
					);
				}
			);
		}

	
		TextShow.transform.DOLocalMove (new Vector3 (0f, 5f, 0f), 0.3f, false).SetEase(Ease.Linear).SetDelay(1.8f);
	}

	void Update () 
	{
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		 
		if(BarBool)
		{
			// Grows the bar at 2 units per second until it reaches `val`. It may overshoot by one
			// frame's step, and that step then clears `BarBool`.
			if(FillBar.size.x<val)
			{
				FillBar.size=new Vector2(FillBar.size.x+2f * Time.deltaTime,FillBar.size.y);
			}
			else
			{
				BarBool=false;
			}
		} 
	}

	/// <summary>
	/// Each call waits 0.35 s, tweens the pan to a random spot in x ∈ [-3.13, 0.51], y ∈ [-1.71,
	/// -0.65], and schedules the next call for as long as `stopRout` is true.
	/// </summary>
	IEnumerator Mover()
	{
		yield return new WaitForSeconds(0.35f);
		xVal = Random.Range (-3.13f,0.51f);
		yVal = Random.Range (-1.71f,-0.65f);
		Pan.transform.DOLocalMove(new Vector3(xVal,yVal,0f),0.42f,false).SetEase(Ease.Linear);
			if(stopRout)
			{
				StartCoroutine(Mover());
			}
		
	}

	public IEnumerator CompCheck()
	{
		
		// `Comp_Bool` makes the body run once per scene load, even if the timer and some other
		// caller both start it.
		if(Comp_Bool)
		{
			Comp_Bool=false;
			stopRout=false;
			
			for(int i=0;i<GameObject.Find("PepperoniPlate").transform.childCount;i++)
			{
				GameObject.Find("PepperoniPlate").transform.GetChild(i).gameObject.SetActive(false);
			}

			GameObject.Find("Needle").transform.DOPause();

			if(GameObject.Find("PausePopUp"))
			{
				GameObject.Find("PausePopUp").SetActive(false);
			}

			// A fill width above 1.5 raises `Pizza_LockNum` to at least 5 and never lowers it, so
			// a value of 7 stays 7.
			if(GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x>1.5f)
			{
				if(SelectionObj.Pizza_LockNum<5)
				{
					SelectionObj.Pizza_LockNum=5;
				}
			}

			yield return new WaitForSeconds(0.2f);
			// Started on the `LevelComp` component itself, so the coroutine belongs to that
			// object.
			GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
			BarBool=false;
		}
	}


	/// <summary>
	/// Waits for the drag-drop move to settle, then parents the toppings to the pan so they follow
	/// its motion. It scatters each topping with a jump, sends the used plate off to x = -7, and
	/// brings in the next plate.
	/// </summary>
	public IEnumerator PlateWorking(GameObject obj,GameObject plate)
	{
		
		yield return new WaitForSeconds(0.41f);
		obj.transform.parent=Pan.transform;
		yield return new WaitForSeconds(0.1f);
		
		for(int i=0;i<obj.transform.childCount;i++)
		{
			float x = Random.Range (-0.85f, 0.33f);
			float y = Random.Range (-2.33f, -1.26f);
			
			obj.transform.GetChild (i).transform.DOLocalJump(new Vector3(x,y,0f),0.5f,1,0.5f,false).SetEase(Ease.Linear);
		}
		yield return new WaitForSeconds(0.5f);

		plate.transform.DOLocalJump(new Vector3(-7f,0.56f,0f),1.5f,1,0.3f,false).SetEase(Ease.Linear).SetDelay(0f);

		if(plate.name=="OnionPlate")
		{
			GameObject.Find("BellpepperPlate").transform.DOLocalMove(new Vector3(3.2f,-0.94f,0f),0.3f,false).SetEase(Ease.Linear);
			yield return new WaitForSeconds(0.3f);
			GameObject.Find("BellpepperPlate").AddComponent<PizzaToppingsDrag>();
		}
		else if(plate.name=="BellpepperPlate")
		{
			// Bell pepper leads to pepperoni. Here each child gets its own drag component rather
			// than the plate, and the pan starts moving.
			GameObject.Find("PepperoniPlate").transform.DOLocalMove(new Vector3(3.2f,-0.94f,0f),0.3f,false).SetEase(Ease.Linear);
			for(int i=0;i<GameObject.Find("PepperoniPlate").transform.childCount;i++)
			{
				GameObject.Find("PepperoniPlate").transform.GetChild(i).gameObject.AddComponent<PizzaToppingsDrag>();
			}

			StartCoroutine(Mover());
		}

		

	}




	void PauseClick()
	{
		PausePopup.SetActive (true);
		// A time scale of 0 freezes `WaitForSeconds` and DOTween's default scaled-time tweens, so
		// the needle and the coroutines halt.
		Time.timeScale=0f;
	}

	void RestartClick()
	{
		// The time scale and listener volume are static engine settings, so they are restored
		// before loading or the next scene would start frozen.
		Time.timeScale=1f;
		AudioListener.volume=1f;
		Application.LoadLevel("5.5PizzaToppings");
	}
	void BackClick()
	{
		Time.timeScale=1f;
		AudioListener.volume=1f;
		Application.LoadLevel("5.0PizzaLevelSelec");
	}

}
