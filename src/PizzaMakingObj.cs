/*
 * Runs the pizza baking step. A needle sweeps a dial as a countdown, and a peel click slides the
 * pizza in, grows a fill bar and fades in the cooked pizza. Either the needle finishing its last
 * quarter turn or the bar reaching full width calls CompCheck. The static Comp_Bool flag, set
 * again in Start, lets only the first caller finish the step and start LevelComp.TaskComp. Pausing
 * sets Time.timeScale to 0, and every scene change here sets it back to 1 first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class PizzaMakingObj : MonoBehaviour
{
	public static bool IsTime;
	public GameObject Needle,PausePopup;
	public SpriteRenderer FillBar;
	public static bool Comp_Bool;
	/// <summary>
	/// Seconds for the first three quarters of the needle's turn. The last quarter takes Timer / 4,
	/// so the full 360 degrees take 40 + 10 = 50 seconds.
	/// </summary>
	float Timer=40;
	float val;
	bool BarBool;
	public GameObject PizzaCooked;
	public static bool Pizza_Serve;
    // Start is called before the first frame update
    void Start()
    {
		Screen.orientation=ScreenOrientation.Landscape;
    Camera.main.aspect=1.5f;
		// Hides the cooked pizza almost at once so Peel_Click can fade it in later.
		iTween.FadeTo(PizzaCooked,iTween.Hash("alpha", 0f, "time", 0.012f, "islocal", true,"easetype", iTween.EaseType.easeInQuad));
		Pizza_Serve=false;
		Comp_Bool=true;
		val=2.16f;
		if (SelectionObj.PizzaMaker)
		{
			// The needle only runs in pizza maker mode; otherwise only the full fill bar can end
			// the step.
			Needle.transform.DOLocalRotate (new Vector3(0,0, -270), Timer, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(() => {
            GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
            // The ticking sound plays only during this last quarter turn and stops when it
            // completes.
            Needle.transform.DOLocalRotate(new Vector3(0, 0, -90), Timer / 4, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(() =>
            {
                StartCoroutine(CompCheck());
                GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();

            });
        });
	}
    }
	// Update is called once per frame
	void Update()
	{
		 Screen.orientation=ScreenOrientation.Landscape;
		if (BarBool)
		{ if(FillBar.size.x<val)
			{
			// Grows the bar 0.5 units per second of scaled time, so from zero it reaches 2.16 in
			// 4.32 seconds. It stands still while Time.timeScale is 0.
			FillBar.size=new Vector2(FillBar.size.x+0.5f*Time.deltaTime,FillBar.size.y);
			}
			else {BarBool=false;StartCoroutine(CompCheck());}
		}
	}
	public IEnumerator CompCheck()
	{if(Comp_Bool)
	{
			// Cleared before anything else, so a later call from the needle or the bar does
			// nothing until Start runs again.
			Comp_Bool=false;
			// Moves the peel back down to y -2.16 at full scale, undoing the move and shrink in
			// Peel_Click.
			iTween.MoveTo(GameObject.Find("Peel"),iTween.Hash("y",-2.16f ,"time",0.4f, "islocal",true,"easetype",iTween.EaseType.easeInQuad));
				iTween.ScaleTo(GameObject.Find("Peel"),iTween.Hash("x", 1f, "y", 1f,"time",0.4f, "easetype",iTween.EaseType.easeInQuad));
   // Freezes the needle where it is once the step has ended.
   GameObject.Find("Needle").transform.DOPause();

        if (GameObject.Find("PausePopUp"))
            {
                GameObject.Find("PausePopUp").SetActive(false);

            }
			yield return new WaitForSeconds(0.3f);
			
			GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
		BarBool=false;
	}
	}
	IEnumerator Peel_Click()
	{   GameObject.Find("Peel").GetComponent<tk2dButton>().enabled=false;
	GameObject.Find("HandAnim").SetActive(false);
	yield return new WaitForSeconds(0.1f);	
		iTween.MoveTo(GameObject.Find("Peel"),iTween.Hash("y",-0.53f ,"time",0.4f, "islocal",true,"easetype",iTween.EaseType.easeInQuad));
		 iTween.ScaleTo(GameObject.Find("Peel"),iTween.Hash("x", 0.9f, "y", 0.9f, "time",0.4f, "easetype",iTween.EaseType.easeInQuad));
		// Turns on the bar growth in Update, which calls CompCheck once the bar is full.
		BarBool=true;
			yield return new WaitForSeconds(0.42f);
		 iTween.FadeTo(PizzaCooked,iTween.Hash("alpha", 1f, "time", 1.8f, "islocal", true,"easetype", iTween.EaseType.easeInQuad));
	}
	void PauseClick()
    {
        PausePopup.SetActive(true);
		// With the scale at 0, the bar growth and the coroutine waits stand still until a handler
		// sets it back to 1.
		Time.timeScale = 0;
    }


    void RestartClick()
    {
        // Time.timeScale and AudioListener.volume are global and outlive the scene, so both are
        // restored before loading.
        Time.timeScale = 1.0F;
        AudioListener.volume = 1.0f;
        Application.LoadLevel("5.6PizzaBake");
    }
    void BackClick()
    {
        Time.timeScale = 1.0F;
        AudioListener.volume = 1.0f;
        Application.LoadLevel("5.0PizzaLevelSelec");
    }
	
	
	IEnumerator NextClick()
    {
		yield return new WaitForSeconds(0f);
		 Time.timeScale = 1.0F;
		if (SelectionObj.PizzaMaker)
		{
			iTween.MoveTo(GameObject.Find("TaskComplete"), iTween.Hash("x", 0f, "y", 6.91f, "time", 0.4f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutQuart));
            iTween.MoveTo(GameObject.Find("ServeRecepi"), iTween.Hash("x", 0f, "y", 0f, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.easeOutQuart));
            Pizza_Serve = false;
            SteakMakingObj.Steak_Serve = false;
            MatchingObj.Cabbage_Serve = false;
            OmeleteMakingObj.OmelteServe = false;
            // Counts this dish only when the tally is exactly 2, raising it to 3; any other value
            // is left unchanged.
            if (PlayerPrefs.GetInt("AllServed") == 2)
            {
                int allserved = PlayerPrefs.GetInt("AllServed");
                PlayerPrefs.SetInt("AllServed", allserved + 1);
            }
            yield return new WaitForSeconds(1.5f);

            // Set only after the 1.5 second serve animation, right before the restaurant scene
            // loads.
            Pizza_Serve = true;
            Application.LoadLevel("2.1Resturant");
		}
		else
		{
			Application.LoadLevel("5.0PizzaLevelSelec");
		}
		TsAdsManager.ShowChartboost();
    }
}
