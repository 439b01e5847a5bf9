/*
 * Runs the onion-frying step: a countdown needle, a slowly growing fill bar, and a pointer that
 * burns the onions if it reaches its end. PlateComp moves the chopped pieces into the pan and then
 * enables pan dragging. Update advances the bar and the pointer while their static flags are set.
 * Any of three endings calls CompCheck: the needle finishing, the bar reaching 2.16, or the
 * pointer reaching 0.84. Its Comp_Bool guard lets the completion run only once, starting
 * LevelComp.TaskComp and raising SelectionObj.Steak_LockNum to at least 2 when the bar named Fill
 * is wider than 1.5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class OnionFryObj : MonoBehaviour
{
    public static bool IsTime;
    public GameObject Needle, PausePopup;

    public SpriteRenderer FillBar;
    private float Timer = 45f,
        val;
    public static bool BarBool;

    public GameObject OnionsCutted, Pan;
    /// <summary>
    /// Index of the last onion piece moved into the pan; -1 means none yet.
    /// </summary>
    private int Val_Child = -1;

    public static bool Pointer_Bool;
    public static bool Comp_Bool;

    public Sprite OnionFry, OnionBurn;

    void Awake()
    {
    }

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeRight;
        Camera.main.aspect = 1.5f;
        val = 2.16f;
        Pointer_Bool = false;
        // Arms the one-time completion in CompCheck.
        Comp_Bool = true;
        BarBool = false;

        if (SelectionObj.SteakMaker)
        {
            // 45 s sweep, then ticking during an 11.25 s sweep, then completion.
            Needle.transform.DOLocalRotate(new Vector3(0, 0, -270), Timer, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(() =>
            {
                GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
                Needle.transform.DOLocalRotate(new Vector3(0, 0, -90), Timer / 4, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(() =>
                {
                    CompCheck ();
                    GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
                });
            });
        }
    }

    void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeRight;

        if (BarBool)
        {

            if (FillBar.size.x < val)
            {
                //Filler
                FillBar.size = new Vector2(FillBar.size.x + 0.08f * Time.deltaTime, FillBar.size.y);
            }
            else{ BarBool = false; CompCheck (); }
                
        }

        if (Pointer_Bool)
        {
            if (GameObject.Find("Pointer").transform.localPosition.x < 0.84f)
                GameObject.Find("Pointer").transform.localPosition = new Vector3(GameObject.Find("Pointer").transform.localPosition.x + 0.12f * Time.deltaTime, 0);
            else
            {
                for (int i = 0; i < GameObject.Find("OnionsCutted").transform.childCount; i++)
                {
                    GameObject.Find("OnionsCutted").transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().sprite = OnionBurn;
                }
                Pointer_Bool = false;
                CompCheck ();
            }
        }
    }

    public void CompCheck()
    {
        if (Comp_Bool)
        {
            // Cleared first so later calls from the needle, bar or pointer do nothing.
            Comp_Bool = false;
            Pan.GetComponent<OnionFryDrag>();
            Pan.GetComponent<selectEffect>();
            iTween.Stop(Pan);
            OnionFryDrag.Stop = false;
            GameObject.Find("DArrow").GetComponent<SpriteRenderer>().enabled = false;

            Pointer_Bool = false;
            BarBool = false;
            GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());

            iTween.Stop(GameObject.Find("Pointer"));
            GameObject.Find("Pointer").GetComponent<SpriteRenderer>().enabled = false;

            GameObject.Find("Needle").transform.DOPause();
            if (GameObject.Find("PausePopUp")) { GameObject.Find("PausePopUp").SetActive(false); }

            //Unlock
            if (GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x > 1.5f)
            { if (SelectionObj.Steak_LockNum < 2) { SelectionObj.Steak_LockNum = 2; } }//Unlock  

            Pointer_Bool = false;
        }
    }

    public IEnumerator PlateComp()
    {
        // Parenting the pieces to the pan makes them move with it.
        OnionsCutted.transform.parent = Pan.transform;
        GameObject.Find("Plate").transform.DOLocalJump(new Vector3(-7.19f, 0.47f), 1, 1, 0.6f, false).SetEase(Ease.Linear).SetDelay(0.5f);
        yield return new WaitForSeconds(0.01f);
        // Continues from the last moved index. With five children, the first run jumps indices 0
        // to 4 and leaves Val_Child at 4.
        while (Val_Child < OnionsCutted.transform.childCount - 1)
        {
            Val_Child++;

            // Each piece lands at a random point inside a fixed area of the pan.
            float x = Random.Range(-0.871f, 0.458f);
            float y = Random.Range(-1.93f, -0.939f);

            OnionsCutted.transform.GetChild(Val_Child).transform.DOLocalJump(new Vector3(x, y), .3f, 1, 0.5f, false).SetEase(Ease.Linear);
        }

        // Dragging the pan and its arrow start only after the 0.5 s jumps have ended.
        yield return new WaitForSeconds(0.75f);

        Pan.AddComponent<OnionFryDrag>();
        GameObject.Find("DArrow").GetComponent<SpriteRenderer>().enabled = true;
    }

    //Pause,Resume,Restart,Exit
    void PauseClick()
    {
        PausePopup.SetActive(true);
        // Zero timeScale freezes the bar and pointer, which advance by scaled deltaTime.
        Time.timeScale = 0;
    }

    void RestartClick()
    {
        // Global time and volume are restored before the scene reloads, because both carry over
        // otherwise.
        Time.timeScale = 1;
        AudioListener.volume = 1f; 
        Application.LoadLevel("4.2OnionFry");
    }

    void BackClick()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("4.0SteakLevelSelec");
    }
}
