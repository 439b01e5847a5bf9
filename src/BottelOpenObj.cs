/*
 * Runs a bottle-opening step with three bottles. Each click on the opener runs OpenerClick, which
 * flips the current cover off with physics and sets a new target width for the fill bar; Update
 * then grows the bar toward that width. When SelectionObj.CheeseMaker is set, a needle countdown
 * also runs, and the level can end either when the third bottle opens or when the needle returns.
 * Both endings do the same things: start LevelComp.TaskComp, pause the needle, hide the pause
 * popup, and raise Cheese_LockNum to 3 if the bar is wider than 1.5.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class BottelOpenObj : MonoBehaviour 
{
	public static bool IsTime;
	public GameObject Needle;
	public GameObject PausePopup;
	public GameObject Opener;
	public SpriteRenderer FillBar;
	/// <summary>
	/// Target width for FillBar; it is set to 1, 1.6 or 2.16 depending on which bottle was just
	/// opened.
	/// </summary>
	float val;
	bool BarBool;
	/// <summary>
	/// The needle's first sweep lasts Timer seconds (20) and its return lasts Timer/4 (5), so the
	/// countdown runs 25 seconds in all.
	/// </summary>
	float Timer = 20f;
	/// <summary>
	/// Index of the bottle to open next, from 0 to 2; Covers must hold at least three entries.
	/// </summary>
	int BottelNmbr;
	public GameObject[] Covers;
	void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;
		BarBool = false;
		BottelNmbr = 0;

		if(SelectionObj.CheeseMaker)
		{
			// The needle turns to -270 degrees over 20 s, then goes back to 0 over 5 s while the
			// tick sound plays, and then the level ends.
			Needle.transform.DOLocalRotate(new Vector3(0,0,-270f),Timer,RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(()=>
				{
					GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
					Needle.transform.DOLocalRotate(new Vector3(0,0,00f),Timer/4f, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(()=>
					{
						GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
						GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
						GameObject.Find("Needle").transform.DOPause();
						if(GameObject.Find("PausePopUp"))
						{
							GameObject.Find("PausePopUp").SetActive(false);
						}
						// The bar only passes 1.5 after the second bottle's fill (target 1.6) has
						// grown past it, so opening one bottle is not enough to unlock.
						if(FillBar.size.x > 1.5f)
						{
							if(SelectionObj.Cheese_LockNum < 3)
							{
								SelectionObj.Cheese_LockNum = 3;
							}
						}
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
			// The bar grows by 1 unit per second; going from 1 to 1.6 takes about 0.6 s, and the
			// last frame may overshoot by one step.
			if(FillBar.size.x < val)
			{
				FillBar.size = new Vector2(FillBar.size.x + (1f * Time.deltaTime),FillBar.size.y);
			}
			else
			{
				BarBool = false;
			}
		}
	}
	public IEnumerator OpenerClick()
	{
		// Disabling the button and removing the scale effect blocks new clicks while the animation
		// runs; both are restored once the opener has moved on.
		Opener.GetComponent<tk2dButton>().enabled = false;
		Destroy(Opener.GetComponent<ScaleBtnEffect>());
		iTween.Stop(Opener);
		yield return new WaitForSeconds(0.05f);
		Opener.transform.localScale = Vector3.one;
		iTween.RotateTo(Opener,iTween.Hash("x", 40f,"time", 0.2f, "easetype", iTween.EaseType.linear));
		GameObject.Find("BottelOpen").GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(0.3f);
		iTween.RotateTo(Opener,iTween.Hash("x", 0f,"time", 0.3f, "easetype", iTween.EaseType.linear));

		// The upward, slightly rightward force, the spin and the gravity throw the cover off the
		// bottle.
		Covers[BottelNmbr].GetComponent<Rigidbody2D>().AddForce(new Vector2(70,300));
		Covers[BottelNmbr].GetComponent<Rigidbody2D>().angularVelocity =100f;
		Covers[BottelNmbr].GetComponent<Rigidbody2D>().gravityScale =1;

		if(BottelNmbr == 0)
		{
			val = 1f;
			BarBool = true;
		}
		if(BottelNmbr == 1)
		{
			val = 1.6f;
			BarBool = true;
		}
		if(BottelNmbr == 2)
		{
			val = 2.16f;
			BarBool = true;
		}

		// For bottles 0 and 1, the opener slides 2.24 units left to the next bottle before the
		// index advances and input is enabled again.
		if(BottelNmbr < 2)
		{
			yield return new WaitForSeconds(0.6f);	
			iTween.MoveTo(Opener,iTween.Hash("x",Opener.transform.localPosition.x - 2.24f,"time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
			yield return new WaitForSeconds(0.51f);
			BottelNmbr++;	
			Opener.GetComponent<tk2dButton>().enabled = true;
			Opener.AddComponent<ScaleBtnEffect>();
		}
		else
		{
			// After the third bottle, the opener is hidden and the level ends the same way the
			// timer would end it.
			Opener.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
			GameObject.Find("Needle").transform.DOPause();
			if(GameObject.Find("PausePopUp"))
			{
				GameObject.Find("PausePopUp").SetActive(false);
			}
			if(FillBar.size.x > 1.5f)
			{
				if(SelectionObj.Cheese_LockNum < 3)
				{
					SelectionObj.Cheese_LockNum = 3;
				}
			}
			
		}
	}

	void PauseClick()
	{
		PausePopup.SetActive(true);
		// A time scale of 0 freezes deltaTime-based bar growth and the WaitForSeconds delays until
		// it is set back.
		Time.timeScale = 0f;
	}

	void RestartClick()
	{
		// The time scale and audio volume are reset before loading because they stay in effect in
		// the next scene.
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.LoadLevel("3.3BottelOpen");
	}

	void BackClick()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		Application.LoadLevel("3.0OmelateLevelSelec");
	}
}
