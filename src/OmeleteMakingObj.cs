/*
 * Drives the final omelette-cooking step: a chain of coroutines pours the egg, flips the pan and
 * folds the omelette, and each stage enables the tk2dButton of the object that starts the next
 * one. Progress shows on FillBar, which Update grows toward the target val that each stage sets.
 * When SelectionObj.CheeseMaker is set, a needle timer runs alongside and ends the task by itself
 * if it finishes first; Egg_Click ends it the same way. The click handlers pause, restart or leave
 * the scene, and NextClick records first-time unlock progress in PlayerPrefs before returning to
 * the restaurant.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class OmeleteMakingObj : MonoBehaviour
{
    #region PUBLIC VARIABLES
    public static bool IsTime = false;
    public GameObject Needle;
    public GameObject PausePopup;
    public SpriteRenderer FillBar;
    public Sprite Panflip, eggFlip,OrgPan, OrgEgg, eggf1, eggf2, Eggfry,foldedEgg;
    #endregion
    #region PRIVATE VARIABLES
    /// <summary>
    /// Target width for FillBar; Update grows the bar until its width reaches this. The stages
    /// raise it to 1, then 1.6, then 2.16.
    /// </summary>
    private float val = 0;
    /// <summary>
    /// Seconds for the needle's forward sweep; the return sweep takes a quarter of it, so 40 + 10 =
    /// 50 seconds in all.
    /// </summary>
    float Timer = 40.0f;
    /// <summary>
    /// Set by each stage to start the bar growing; Update clears it once the width reaches val.
    /// </summary>
    bool BarBool = false;
    #endregion
    #region PUBLIC BOOLEAN
    public static bool OmelteServe = false;
    #endregion
    // Use this for initialization
    #region MONOBEHAVIOURS
    void Start()
    {
        Screen.orientation = ScreenOrientation.Landscape; 
     
        Camera.main.aspect = 1.5f;
        // Cleared on entry, so the flag reads true only after NextClick sets it on the way to the
        // restaurant.
        OmelteServe = false;

        if (SelectionObj.CheeseMaker == true)
        {
            // FastBeyond360 turns the needle the full -270 degrees over Timer seconds instead of
            // by the shortest path; when that ends, the ticking sound starts and the needle sweeps
            // back to 0 in Timer/4.
            Needle.transform.DOLocalRotate(new Vector3(0, 0, -270), Timer, RotateMode.FastBeyond360)
             .SetEase(Ease.Linear).OnComplete(() =>
             {
                 GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
                 Needle.transform.DOLocalRotate(new Vector3(0, 0, 0), Timer/4, RotateMode.FastBeyond360)
                .SetEase(Ease.Linear).OnComplete(() =>
                {
                    // Time ran out: the task ends as in Egg_Click, the needle's tweens are paused
                    // and any open pause popup is hidden so it does not cover the result.
                    GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
                    GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
                    GameObject.Find("Needle").transform.DOPause();
                    if (GameObject.Find("PausePopUp"))
                    {
                        GameObject.Find("PausePopUp").SetActive(false);
                    }
                });
             });
        }
    }

    void Update()
    {
        Screen.orientation = ScreenOrientation.Landscape; 
        if (BarBool == true)
        {
            // Width grows by 1 unit per second of scaled time, so going from 1 to 1.6 takes about
            // 0.6 s; the last step can pass val by one frame's increment. Because deltaTime is 0
            // while paused, the bar freezes with the game.
            if (FillBar.size.x < val)
            {
                FillBar.size = new Vector2(FillBar.size.x + 1f * Time.deltaTime, FillBar.size.y);
            }
            else 
            {
                BarBool = false;
            }
        }
    }
    #endregion
    #region FILL_INGREDIENTS
    /// <summary>
    /// Pours the egg: the pan's egg grows while BowlEgg2 shrinks over 2 s, then obj is shown and
    /// jumps to pos, and the Pan button is enabled for the flip.
    /// </summary>
    public IEnumerator OmeleteFill(GameObject obj, Vector3 pos)
    {
        yield return new WaitForSeconds(0.15f);
        SoundManager.instance.PlayLoop(SoundManager.instance.Pouring);
        iTween.ScaleTo(GameObject.Find("EggPan"), iTween.Hash("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(GameObject.Find("BowlEgg2"), iTween.Hash("x", 0f, "y", 0f, "time", 2f, "easetype", iTween.EaseType.linear));
        val = 1;
        BarBool = true;
        // 2.15 s outlasts the 2 s scale tweens, so the pouring sound stops only after they finish.
        yield return new WaitForSeconds(2.15f);
        SoundManager.instance.StopLoop(SoundManager.instance.Pouring);
        obj.GetComponent<SpriteRenderer>().enabled = true;
        // Hides obj's second child; obj needs at least two children or GetChild throws.
        obj.transform.GetChild(1).gameObject.SetActive(false);
        obj.transform.DOLocalJump(pos, 1f, 1, 0.3f, false).SetEase(Ease.Linear).OnComplete(() =>
        
        {
           
        });

        GameObject.Find("Pan").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("Pan").AddComponent<ScaleBtnEffect>();
    }

    /// <summary>
    /// Disables the Pan button first so repeat clicks cannot restart the flip, then tilts the pan,
    /// swaps in the flip sprites and plays a short toss by moving pan and egg apart and back while
    /// stepping through eggf1 and eggf2 as frames.
    /// </summary>
    IEnumerator PanFliping_Click()
    {
        GameObject.Find("Pan").GetComponent<tk2dButton>().enabled = false;
        Destroy(GameObject.Find("Pan").GetComponent<ScaleBtnEffect>());
        iTween.Stop(GameObject.Find("Pan"));
        yield return new WaitForSeconds(0.05f);
        // The scale reset follows the stopped tween, so the pan starts its tilt at full size.
        GameObject.Find("Pan").transform.localScale = new Vector3(1, 1, 1);
        iTween.RotateTo(GameObject.Find("Pan"), iTween.Hash("x", -20f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.55f);
        iTween.RotateTo(GameObject.Find("Pan"), iTween.Hash("x", 0f, "time", 0.1f, "easetype", iTween.EaseType.linear));
        GameObject.Find("Pan").GetComponent<SpriteRenderer>().sprite = Panflip;
        GameObject.Find("EggPan").GetComponent<SpriteRenderer>().sprite = eggFlip;
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(GameObject.Find("Pan"), iTween.Hash("y", -2f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.1f);
        iTween.MoveTo(GameObject.Find("EggPan"), iTween.Hash("y", 1.3f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("EggPan").GetComponent<SpriteRenderer>().sprite = eggf1;
        yield return new WaitForSeconds(0.1f);
        GameObject.Find("EggPan").GetComponent<SpriteRenderer>().sprite = eggf2;
        yield return new WaitForSeconds(0.1f);

        val = 1.6f;
        BarBool = true;
        iTween.MoveTo(GameObject.Find("Pan"), iTween.Hash("y", -1.67f, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(GameObject.Find("EggPan"), iTween.Hash("y", .54f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        GameObject.Find("Pan").GetComponent<SpriteRenderer>().sprite = OrgPan;
        GameObject.Find("EggPan").GetComponent<SpriteRenderer>().sprite = OrgEgg;

        // Eggfry replaces OrgEgg in the same frame, so the fried sprite is the one that shows.
        GameObject.Find("EggPan").GetComponent<SpriteRenderer>().sprite = Eggfry;

        yield return new WaitForSeconds(0.6f);
        // The EggPan button is enabled only after the 0.6 s settle, which leads on to Egg_Click.
        GameObject.Find("EggPan").GetComponent<tk2dButton>().enabled = true;
        GameObject.Find("EggPan").AddComponent<ScaleBtnEffect>();
    }

    /// <summary>
    /// Final stage: fills the bar to 2.16, sends the omelette off the pan, folds it and ends the
    /// task.
    /// </summary>
    IEnumerator Egg_Click()
    {
        GameObject.Find("EggPan").GetComponent<tk2dButton>().enabled = false;
        Destroy(GameObject.Find("EggPan").GetComponent<ScaleBtnEffect>());
        iTween.Stop(GameObject.Find("EggPan"));

        val = 2.16f;
        BarBool = true;

        // With no parent, the local jump target below is a world position, so the egg lands at
        // (-3.55, -0.42) wherever the pan is.
        GameObject.Find("EggPan").transform.parent = null;
        iTween.ScaleTo(GameObject.Find("EggPan"), iTween.Hash("x", 0.9f, "y", 0.9f,"z",0.9f, "time", 0.4f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.06f);

        GameObject.Find("EggPan").transform.DOLocalJump(new Vector3(-3.55f, -0.42f, 0), 1f, 1, 0.5f, false).SetEase(Ease.Linear).OnComplete(() =>
        {
           
        });

        yield return new WaitForSeconds(0.3f);
        GameObject.Find("EggPan").GetComponent<SpriteRenderer>().sprite = foldedEgg;
        yield return new WaitForSeconds(0.3f);

            // Same ending as the timer path in Start; pausing the Needle's tweens keeps the
            // timer's OnComplete from firing while they stay paused.
            GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
            GameObject.Find("Needle").transform.DOPause();
            if (GameObject.Find("PausePopUp"))
            {
                GameObject.Find("PausePopUp").SetActive(false);
            }
    }
    #endregion
    #region CLICK_EVENTS
    void PauseClick()
    {
        PausePopup.SetActive(true);
        // timeScale 0 also halts WaitForSeconds and the fill bar; every exit handler below sets it
        // back to 1 before loading.
        Time.timeScale = 0;
    }

    void RestartClick()
    {
        Time.timeScale = 1;
        // Time.timeScale and AudioListener.volume are static and persist across scene loads, so
        // both are reset here.
        AudioListener.volume = 1;
        Application.LoadLevel("3.6OmeleteMaking");
    }

    void BackClick()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("3.0OmelateLevelSelec");
    }
    IEnumerator NextClick()
    {
        // Yields once before acting.
        yield return new WaitForSeconds(0);
        Time.timeScale = 1;
        if (SelectionObj.CheeseMaker == true)
        {
            iTween.MoveTo(GameObject.Find("TaskComplete"), iTween.Hash("x", 0f, "y", 6.91f, "time", 0.4f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));
            // The unlock banner, the flag and the AllServed increment happen only while
            // Steak_UnLock is 0, so they run once per saved game.
            if (PlayerPrefs.GetInt("Steak_UnLock") == 0)
            {
				iTween.MoveTo (GameObject.Find ("UnlockRecepi"), iTween.Hash ("x", 0f, "y", 0f, "time", 0.4f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));
				yield return new WaitForSeconds (2f);
				iTween.MoveTo (GameObject.Find ("UnlockRecepi"), iTween.Hash ("x", 0f, "y", -7.23f, "time", 0.4f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));
                PlayerPrefs.SetInt("Steak_UnLock", 1);
				int score=PlayerPrefs.GetInt("AllServed");
				PlayerPrefs.SetInt("AllServed", score+1);
            }
			iTween.MoveTo(GameObject.Find("ServeRecepi"), iTween.Hash("x", 0f, "y", 0f, "time", 0.5f, "delay", 0f, "islocal", true, "easetype", iTween.EaseType.spring));

            // Every dish's serve flag is cleared, then only OmelteServe is set after 1.5 s, just
            // before the restaurant loads.
            PizzaMakingObj.Pizza_Serve = false;
            SteakMakingObj.Steak_Serve = false;
            MatchingObj.Cabbage_Serve = false;
            OmelteServe = false;
            yield return new WaitForSeconds(1.5f);
            OmelteServe = true;
            Application.LoadLevel("2.1Resturant");
        }
        else 
        {
            Application.LoadLevel("3.0OmelateLevelSelec");
        }
		TsAdsManager.ShowChartboost ();

    }
    #endregion
}
