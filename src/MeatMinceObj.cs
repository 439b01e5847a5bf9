/*
 * Runs a timed meat-mincing step that ends either when the fill bar reaches its target width or
 * when a 37.5-second needle countdown finishes. Both paths call CompCheck, and the static
 * Comp_Bool guard lets its body run only once per scene start. CompCheck starts
 * LevelComp.TaskComp, removes the grinder handle's rotation and collider, and stops the mince
 * animation. When the fill width exceeds 1.5, it raises SelectionObj.Steak_LockNum to 3. Start
 * also resets the static flags and requests a Unity ad.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MeatMinceObj : MonoBehaviour
{
    public static bool IsTime;
    public GameObject Needle, PausePopup;
    public SpriteRenderer FillBar;
    float val;
    /// <summary>
    /// The needle sweeps to -270 in 30 seconds, then returns in Timer/4 = 7.5 seconds.
    /// </summary>
    private float Timer = 30;
    public static bool BarBool;
    public static bool Comp_Bool;
    void Awake()
    {
    }

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Camera.main.aspect = 1.5f;
        // Target width: at 0.58 per second from width 0, the bar needs about 3.7 seconds to reach
        // 2.16.
        val = 2.16f;
        Comp_Bool = true;
        BarBool = false;
        if (SelectionObj.SteakMaker == true)
        {
            Needle.transform.DOLocalRotate(new Vector3(0, 0, -270), Timer, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() => {
                GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
                Needle.transform.DOLocalRotate(new Vector3(0, 0, 0), Timer / 4, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(() => {
                    GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
                    CompCheck();
                });
            });
        }
        TsAdsManager.ShowUnityAd();
    }

    // Update is called once per frame
    void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        if (BarBool)
        {

            if (FillBar.size.x < val)
            {
                FillBar.size = new Vector2(FillBar.size.x + 0.58f * Time.deltaTime, FillBar.size.y);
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
        // Prevents a second completion when both the needle and the bar finish.
        if (Comp_Bool == true)
        {
            Comp_Bool = false;
            BarBool = false;
            GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
            GameObject.Find("Needle").transform.DOPause();
            // Removing both DragRotation and the BoxCollider stops the handle from taking any
            // further input.
            Destroy(GameObject.Find("HandleMAchine").GetComponent<DragRotation>());
            Destroy(GameObject.Find("HandleMAchine").GetComponent<BoxCollider>());
            BarBool = false;
            GameObject.Find("MinceMeat").GetComponent<Animator>().enabled = false;
            if (GameObject.Find("PausePopUp"))
            {
                GameObject.Find("PausePopUp").SetActive(false);
            }
            // 1.5 matches LevelComp's two-star threshold; the unlock level is only ever raised.
            if (GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x > 1.5f && SelectionObj.Steak_LockNum < 3)
            {
                SelectionObj.Steak_LockNum = 3;
            }
        }
    }
    void PauseClick()
    {
        PausePopup.SetActive(true);
        // Time scale 0 freezes bar growth until Restart or Back resets it to 1 before loading a
        // scene.
        Time.timeScale = 0;
    }
    void RestartClick()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("4.3MeatMince");
    }
    void BackClick()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("4.0SteakLevelSelec");
    }
}
