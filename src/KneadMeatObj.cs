/*
 * Runs a timed meat-kneading step that ends either when the fill bar reaches its target width or
 * when the needle countdown finishes. Both paths call CompCheck, and the static Comp_Bool lets its
 * completion sequence run only once per scene start. CompCheck starts LevelComp.TaskComp, removes
 * the hand's drag components and moves the hand away. PlateComp moves the plate and the cut onions
 * into the bowl, then brings the hand back and re-adds its drag components. Start resets the
 * static flags because statics keep their values across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class KneadMeatObj : MonoBehaviour
{
    public static bool IsTime;
    public GameObject Needle , PausePopup;
    public SpriteRenderer FillBar;
    float val;
    /// <summary>
    /// The needle's first sweep to -270 takes Timer seconds (20), and its return to 0 takes Timer/4
    /// (5), so the countdown lasts 25 seconds in all.
    /// </summary>
    private float Timer = 20 ;
    public static bool BarBool ;
    /// <summary>
    /// Starts at -1 so the first increment in PlateComp addresses child 0; it is never reset, so a
    /// second PlateComp run skips children already moved.
    /// </summary>
    private int Val_Child = -1;
    public static bool Comp_Bool;
    public GameObject OnionsCutted, MainBowl;
    public GameObject MeatHand;
    public Sprite CloseHand , OpenHand;

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1.5f;
        // Target bar width: growing at 0.58 per second from width 0, the bar reaches 2.16 after
        // about 3.7 seconds.
        val = 2.16f;
        Comp_Bool = true;
        BarBool = false;
        if (SelectionObj.SteakMaker==true)
        {
            // The countdown only runs in steak mode; otherwise only the bar can trigger
            // completion.
            Needle.transform.DOLocalRotate(new Vector3(0, 0, -270), Timer, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() => 
            {
                GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
                Needle.transform.DOLocalRotate (new Vector3(0,0,0),Timer/4, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() => {
                    GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
                    CompCheck();
                });
            });
        }
        
    }

    void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        if (BarBool) {

            // Once the width reaches val, the bar stops and the step completes.
            if (FillBar.size.x < val) {

                FillBar.size = new Vector2 (FillBar.size.x + 0.58f*Time.deltaTime , FillBar.size.y);
            }
            else
            {
                BarBool = false;
                CompCheck();
            }
        }
        
    }
    public void CompCheck() 
    {
        // The guard stops a second completion when both the needle and the bar finish.
        if (Comp_Bool == true) {
            Comp_Bool = false;
            BarBool = false;
            // The coroutine is started on LevelComp's own object, so it runs under that component
            // rather than this one.
            GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
            GameObject.Find("SpoonMix").GetComponent<AudioSource>().Stop();
            GameObject.Find("Needle").transform.DOPause();
            GameObject.Find("Plate").SetActive(false);
            Destroy (MeatHand.GetComponent<KneadMeatDrag>());
            Destroy(MeatHand.GetComponent<selectEffect>());
            MeatHand.transform.DOLocalMove(new Vector3 (-0.01f,-5,0), 0.5f).SetEase(Ease.Linear);
            if (GameObject.Find("PausePopUp")) {
                GameObject.Find("PausePopUp").SetActive(false);
            }
            // 1.5 is the same width LevelComp needs for two stars; the unlock level is only
            // raised, never lowered.
            if (GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x > 1.5f && SelectionObj.Steak_LockNum < 4)
            {
                SelectionObj.Steak_LockNum = 4;
            }
        }
    }
    public IEnumerator PlateComp() 
    {
        OnionsCutted.transform.parent = MainBowl.transform ;
        GameObject.Find("Plate").transform.DOLocalJump (new Vector3(-7.19f, 0.47f, 0 ), 1 ,1 , 0.6f ,false).SetEase(Ease.Linear).SetDelay(0.5f);
        yield return new WaitForSeconds(0.01f);
        // Each pass moves the next child, so the loop runs once per remaining onion child.
        while (Val_Child < OnionsCutted.transform.childCount-1 ) {
            
            Val_Child +=1 ;
            // Each onion lands at a random local spot inside these x and y ranges.
            float x = Random.Range(-0.871f,0.458f);
            float y = Random.Range(-1.93f,-0.939f);
            OnionsCutted.transform.GetChild(Val_Child).transform.DOLocalJump (new Vector3(x , y , 0) , 0.3f , 1 , 0.5f , false ).SetEase(Ease.Linear);
        }
        yield return new WaitForSeconds(0.75f);
        MeatHand.transform.DOLocalMove(new Vector3(-0.01f,-1.38f,0), 0.5f).SetEase(Ease.Linear);
        yield return new WaitForSeconds(0.55f);
        GameObject.Find("IngriHand").GetComponent<MeshRenderer>().enabled = true;
        // Re-adding the components removed in CompCheck makes the hand draggable again.
        MeatHand.AddComponent<KneadMeatDrag>();
        MeatHand.AddComponent<selectEffect>();

    }

    void PauseClick () 
    {
        PausePopup.SetActive(true);
        // Time scale 0 halts Time.deltaTime bar growth and scaled-time waits until Restart or Back
        // sets it back to 1.
        Time.timeScale = 0;
    }
    void RestartClick()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("4.4KneadMeat");
    }
    void BackClick () 
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("4.0SteakLevelSelec");
    }
}
