/*
 * Runs a shape-matching step. Match reveals one random child of Creation by scaling it up and
 * attaching MatchShapeDrag; once Creation has no children left, it waits and calls CompCheck. An
 * optional needle countdown in cabbage mode also ends in CompCheck, whose Comp_Bool guard lets the
 * result panel open only once. Update grows FillBar toward the static val only while BarBool is
 * set. NextClick hides the result panel, shows the serve panel, resets all dish serve flags and
 * returns to the restaurant scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MatchingObj : MonoBehaviour
{
    public static bool IsTime;
    public GameObject Needle, PausePopup;
    public SpriteRenderer FillBar;
    private float Timer = 20;
    public static bool Comp_Bool;
    /// <summary>
    /// Target bar width; it starts at 0, so Update adds nothing until val is raised above the
    /// current width.
    /// </summary>
    public static float val ;
    public static bool BarBool;
    public static bool Cabbage_Serve;

    // Use this for initialization
    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1.5f;
        BarBool = false;
        Cabbage_Serve = false;
        Comp_Bool = true;
        val = 0;
        if (SelectionObj.CabbageMaker == true)
        {
            // The sweep takes 20 seconds and the return 5, the same 25-second countdown as the
            // other steps.
            Needle.transform.DOLocalRotate(new Vector3(0, 0, -270), Timer, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() => {
                GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
                Needle.transform.DOLocalRotate(new Vector3(0, 0, 0), Timer / 4, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() => {
                    GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
                    // CompCheck is a coroutine, so it has to go through StartCoroutine; calling it
                    // directly would only create the iterator and run none of its body.
                    StartCoroutine(CompCheck());
                });
            });
        }
        // Match handles one shape per call rather than looping over all of them.
        StartCoroutine(Match());
    }

    // Update is called once per frame
    void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        if (BarBool)
        {

            if (FillBar.size.x < val)
            {

                FillBar.size = new Vector2(FillBar.size.x + 0.5f * Time.deltaTime, FillBar.size.y);
            }
            else
            {
                BarBool = false;
            }
        }

    }

    public IEnumerator CompCheck()
    {
        if (Comp_Bool == true)
        {
            // The flag is cleared before the wait, so a call arriving during the 0.3 seconds is
            // ignored.
            Comp_Bool = false;
            GameObject.Find("Needle").transform.DOPause();
            if (GameObject.Find("PausePopUp"))
            {
                GameObject.Find("PausePopUp").SetActive(false);
            }
            yield return new WaitForSeconds(0.3f);
            GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
            // BarBool is cleared only after the wait, so the bar can keep growing during those 0.3
            // seconds.
            BarBool = false;
        }
    }
    public IEnumerator Match()
    {
        if (GameObject.Find("Creation").transform.childCount > 0)
        {
            yield return new WaitForSeconds(.3f);
            // The integer Random.Range excludes its upper bound, so the index is always a valid
            // child.
            GameObject shape = GameObject.Find("Creation").transform.GetChild(Random.Range(0, GameObject.Find("Creation").transform.childCount)).gameObject;
            iTween.ScaleTo(
                shape,
                iTween.Hash(
                    "x", 1f, "y", 1f,
                    "time", 0.3f,
                    "easetype", iTween.EaseType.easeOutElastic
                    )
                 );
            yield return new WaitForSeconds(.3f);
            // Dragging is attached only after the 0.3-second scale-up has had time to play.
            shape.AddComponent<MatchShapeDrag>();
        }
        else
        {
            // No children left means every shape has been placed, so the step completes after 1.5
            // seconds.
            yield return new WaitForSeconds(1.5f);
            StartCoroutine(CompCheck());
        }
    }

    void PauseClick()
    {
        PausePopup.SetActive(true);
        Time.timeScale = 0;
    }
    void RestartClick()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("6.6MatchShape");
    }
    void BackClick()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("6.0CabbageLevelSelec");
    }
    IEnumerator NextClick()
    {
        // A zero-second wait only yields for one frame before continuing.
        yield return new WaitForSeconds(0f);
        Time.timeScale = 1;
        if (SelectionObj.CabbageMaker == true)
        {
            iTween.MoveTo (GameObject.Find("TaskComplete"),iTween.Hash("x",0f, "y" , 6.91f , "time" , 0.4f ,"delay" , 0f, "islocal",true , "easetype" ,iTween.EaseType.spring ));
            iTween.MoveTo (GameObject.Find("ServeRecepi"),iTween.Hash("x",0f, "y" , 0f , "time" , 0.5f ,"delay" , 0f, "islocal",true , "easetype" ,iTween.EaseType.spring ));
            // Clearing every dish's serve flag leaves only Cabbage_Serve to be set below.
            PizzaMakingObj.Pizza_Serve = false;
            SteakMakingObj.Steak_Serve = false;
            Cabbage_Serve = false;
            OmeleteMakingObj.OmelteServe = false;
            // The counter is only raised from 3 to 4; any other stored value is left unchanged.
            if (PlayerPrefs.GetInt("AllServed") == 3) 
            {
                PlayerPrefs.SetInt("AllServed",PlayerPrefs.GetInt("AllServed")+1);
            }
            yield return new WaitForSeconds(1.5f);
            Cabbage_Serve = true;
            Application.LoadLevel("2.1Resturant");
        }
        else
        {
            Application.LoadLevel("6.0CabbageLevelSelec");
        }

        TsAdsManager.ShowChartboost();
    }
}
