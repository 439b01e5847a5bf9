/*
 * Runs a cabbage filling step in which ingredients are added in a fixed chain: onions, crumbs,
 * salt, nutmeg, then black pepper. When each ingredient's coroutine finishes, it attaches
 * CabbageIngredDrag and ScaleBtnEffect to the next item, which makes that item usable. Every
 * addition adds 0.432 to the static target val, and Update grows the fill bar toward it at 0.7 per
 * second. CompCheck ends the level, and it is reached either after black pepper or when the needle
 * countdown (30 s plus 7.5 s) runs out.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CabbageIngredObj : MonoBehaviour 
{
	public static bool IsTime;
	public GameObject Needle;
	public GameObject PausePopup;
	public SpriteRenderer FillBar;
	/// <summary>
	/// These values are static, so they survive a scene reload; Start resets val and Comp_Bool for
	/// that reason.
	/// </summary>
	public static float val;
	public static bool BarBool;
	float Timer = 30f;
	/// <summary>
	/// Guard that lets CompCheck end the level only once, even if both the timer and the last
	/// ingredient reach it.
	/// </summary>
	public static bool Comp_Bool;
	public GameObject Onions;
	void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;
		val = 0f;
		Comp_Bool = true;
		if(SelectionObj.CabbageMaker)
		{
			Needle.transform.DOLocalRotate(new Vector3(0,0,-270f),Timer,RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(()=>
				{
					GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
					Needle.transform.DOLocalRotate(new Vector3(0,0,00f),Timer/4f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(()=>
					{
						GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
						StartCoroutine(CompCheck());
					});
				});
		}
		TsAdsManager.ShowUnityAd();
	}
	void Update()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if(BarBool)
		{
			if(FillBar.size.x < val)
			{
				FillBar.size = new Vector2(FillBar.size.x + (0.7f * Time.deltaTime),FillBar.size.y);
			}
			else
			{
				BarBool = false;
			}
		}
	}
	public IEnumerator CompCheck()
	{
		// Five additions give 5 × 0.432 = 2.16. The bar passes the unlock threshold of 1 only
		// after the third addition (target 1.296) has grown past 1.
		if(Comp_Bool)
		{
			Comp_Bool = false;
			GameObject.Find("Needle").transform.DOPause();
			if(GameObject.Find("PausePopUp"))
			{
				GameObject.Find("PausePopUp").SetActive(false);
			}
			// The width is read from the object named "Fill", not from the FillBar field.
			if(GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x > 1f)
			{
				if(SelectionObj.Cabbage_LockNum < 3)
				{
					SelectionObj.Cabbage_LockNum = 3;
				}
			}
			yield return new WaitForSeconds(0.2f);
			GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
			BarBool = false;
		}
	}
	public IEnumerator OnionsWorking(GameObject plate)
	{
		yield return new WaitForSeconds(0.4f);
		// Parenting the onions to MeatBowl makes the later local jumps land relative to the bowl.
		Onions.transform.parent = GameObject.Find("MeatBowl").transform;

		iTween.RotateTo(Onions,iTween.Hash("z", 0f,"time", 0.02f, "easetype", iTween.EaseType.linear));
		yield return new WaitForSeconds(0.02f);
		val+= 0.432f;

		BarBool = true;

		// Each onion child jumps to a random local spot, with x between -1.3 and 0 and y between
		// -1.7 and -1.
		for(int i=0;i<Onions.transform.childCount;i++)
		{
			float x=Random.Range(-1.3f,0);
			float y = Random.Range(-1.7f,-1f);
			Onions.transform.GetChild(i).transform.DOLocalJump(new Vector3(x,y,0),0.01f,1,0.5f).SetEase(Ease.Linear);
		}
		yield return new WaitForSeconds(0.5f);

		iTween.RotateTo(plate,iTween.Hash("z", 0f,"time", 0.1f, "easetype", iTween.EaseType.linear));
		// The emptied plate jumps to local (-7, 0.56), out of the work area.
		plate.transform.DOLocalJump(new Vector3(-7f,0.56f,0),1.5f,1,0.4f).SetEase(Ease.Linear).SetDelay(0f);

		GameObject.Find("CrumsBowl").AddComponent<CabbageIngredDrag>();
		GameObject.Find("CrumsBowl").AddComponent<ScaleBtnEffect>();
	}
	public IEnumerator CrumsWorking(GameObject item)
	{
		yield return new WaitForSeconds(0.4f);
		item.transform.GetChild(1).gameObject.SetActive(true);

		// The item shakes 0.3 units left and back every 0.1 s until iTween.Stop ends the shake 4.5
		// s later.
		iTween.MoveTo(item,iTween.Hash("x",item.transform.localPosition.x - 0.3f,"time", 0.1f,"delay",0f,"islocal",true,"easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

		// The crumbs bowl shrinks the BreadCrums object; every other item plays the salt pouring
		// loop instead.
		if(item.name == "CrumsBowl")
		{
			iTween.ScaleTo(GameObject.Find("BreadCrums"),iTween.Hash("x",0.5f,"y",0.1f,"time",4.4f,"easetype",iTween.EaseType.linear));
		}
		else
		{
			SoundManager.instance.PlayLoop(SoundManager.instance.SaltPouring);	
		}

		// The object whose name is the item's name prefixed with "P" grows to 0.5 scale over the
		// same 4.5 s as the pour.
		iTween.ScaleTo(GameObject.Find("P"+item.name),iTween.Hash("x",0.5f,"y",0.5f,"time",4.5f,"easetype",iTween.EaseType.linear));

		val+= 0.432f;

		BarBool = true;

		yield return new WaitForSeconds(4.5f);
		iTween.Stop(item);
		SoundManager.instance.StopLoop(SoundManager.instance.SaltPouring);

		yield return new WaitForSeconds(0.01f);
		iTween.RotateTo(item,iTween.Hash("z", 0f,"time", 0.1f, "easetype", iTween.EaseType.linear));
		item.transform.DOLocalJump(new Vector3(-7f,0.56f,0),1.5f,1,0.4f).SetEase(Ease.Linear).SetDelay(0f);
		// Enabling dragging on the next item continues the chain; after black pepper the chain
		// ends and the level completes.
		if(item.name == "CrumsBowl")
		{
			GameObject.Find("Salt").AddComponent<CabbageIngredDrag>();
			GameObject.Find("Salt").AddComponent<ScaleBtnEffect>();
		}
		else if(item.name == "Salt")
		{
			GameObject.Find("Nutmeg").AddComponent<CabbageIngredDrag>();
			GameObject.Find("Nutmeg").AddComponent<ScaleBtnEffect>();
		}
		else if(item.name == "Nutmeg")
		{
			GameObject.Find("BlackPepper").AddComponent<CabbageIngredDrag>();
			GameObject.Find("BlackPepper").AddComponent<ScaleBtnEffect>();
		}
		else if(item.name == "BlackPepper")
		{
			StartCoroutine(CompCheck());
		}
	}

	void PauseClick()
	{
		PausePopup.SetActive(true);
		Time.timeScale = 0f;
	}

	void RestartClick()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.LoadLevel("6.3AddIngredients");
	}

	void BackClick()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.LoadLevel("6.0CabbageLevelSelec");
	}
}
