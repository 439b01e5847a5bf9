/*
 * Runs the onion-cutting step of the steak game. It plays a countdown needle and the peel
 * animation, takes knife drops first vertically and then horizontally, and handles two taps on the
 * board that chop the onion and move the pieces into the bowl. OnionPieces handles each knife
 * drop: it draws a cut line and switches from the vertical to the horizontal phase, and each stage
 * raises the fill target val, which Update grows FillBar toward. The level ends either when the
 * needle finishes or on the second board tap. Both endings start LevelComp.TaskComp and may raise
 * SelectionObj.Steak_LockNum to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OnionCutObj : MonoBehaviour
{
    public static bool IsTime;
    public GameObject Needle,PausePopup;    

    public Sprite FrontOnion, BackOnion, RBoard, OrgBoard;

    public GameObject Onion, OnionPeeled, ZigZagAnim, Board, Onion_Pieces;
    public GameObject[] VerticleLines, HorizontalLines;
    /// <summary>
    /// Last snapped knife x set by OnionPieces; -1 when the vertical phase ends.
    /// </summary>
    public static float  xVal;
    public static int count;

    public SpriteRenderer FillBar;
    /// <summary>
    /// Timer is the needle's main sweep in seconds; the final sweep uses Timer / 4, so 40 s then 10
    /// s. val is the width FillBar grows toward.
    /// </summary>
    private float Timer = 40f,
        val;
    private bool BarBool;

    /// <summary>
    /// False while vertical cuts are taken, true once the horizontal phase starts.
    /// </summary>
    public bool Hori;
    /// <summary>
    /// Chooses which BoardClick branch runs: false chops the onion, true empties the board into the
    /// bowl.
    /// </summary>
    private bool clickBoardAgain;

    /// <summary>
    /// Index of the next line to show in VerticleLines and HorizontalLines.
    /// </summary>
    int countVert = 0, countHori = 0;

    public GameObject PutCol, MainCol;

    void Awake() 
    {
    } 

    void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeRight;
        Camera.main.aspect = 1.5f;
        // Statics keep their values across scene loads, so a restart would inherit the last run's
        // counters without these resets.
        count = 0;
        xVal = 0;
        countHori = 0;
        countVert = 0;
        clickBoardAgain = false;
        Hori = false;

        if (SelectionObj.SteakMaker)
        {
            // Needle turns -270 degrees over 40 s, then ticking plays while it turns another -90
            // over 10 s; when that ends the level is completed whatever the cutting progress.
            Needle.transform.DOLocalRotate(new Vector3(0,0,-270), Timer, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(() =>
            {
                GameObject.Find("TikTik").GetComponent<AudioSource>().Play();

                Needle.transform.DOLocalRotate(new Vector3(0, 0, -90), Timer / 4, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(() =>
                {
                    GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
                    GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
                    GameObject.Find("Needle").transform.DOPause();
                    if (GameObject.Find("PausePopUp")) { GameObject.Find("PausePopUp").SetActive(false); }

                    //Unlock
                    if (GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x > 1.5f)
                    { if (SelectionObj.Steak_LockNum < 1) { SelectionObj.Steak_LockNum = 1; } }//Unlock
                });
            });
        }
    }

    void Update()
    {
        Screen.orientation = ScreenOrientation.LandscapeRight;

        if (BarBool)
        {

            // Grows one unit per second, so moving from 1 to 1.6 takes about 0.6 s; the last frame
            // can overshoot val slightly before the flag clears.
            if (FillBar.size.x < val)
            {
                //Filler
                FillBar.size = new Vector2(FillBar.size.x + 1f * Time.deltaTime, FillBar.size.y);
            }
            else BarBool = false;
        }
    }

    // Onion RotateTo 90 degree 
    public IEnumerator OnionRotate()
    {
        yield return new WaitForSeconds(0.6f);

        iTween.RotateTo(Onion, iTween.Hash("z", 90, "time", 0.3f, "easetype", iTween.EaseType.linear));
        
        yield return new WaitForSeconds(0.3f);

        // Runs at 0.9 s, after the 0.3 s rotation, swapping the whole onion for the peeled one and
        // its zigzag animation.
        Onion.SetActive(false);
        OnionPeeled.SetActive(true);
        ZigZagAnim.SetActive(true);
    }

    //When The Dragging has been stopped on Onion
    public IEnumerator OnionPieces(GameObject obj, Vector3 pos)//pos is the value of where the drag is stopped
    {
        yield return new WaitForSeconds(0f);
        if (!Hori)
        {
            // A drop at x >= -1 counts as a vertical cut: pos.x 0.5 shows the next line, snaps the
            // knife to 0.3 and stores xVal 0.3. A drop at -1.2 ends the phase instead.
            if (pos.x >= -1)
            {
                VerticleLines[countVert].SetActive(true);
                obj.transform.DOLocalMove(new Vector3(pos.x - 0.2f, 0), 0.3f, false).SetEase(Ease.Linear);
                xVal = pos.x - 0.2f;
                countVert++;
            }
            else
            {
                // Turns the peeled onion 90 degrees so the following cuts cross the vertical ones,
                // parks the knife at -1 and fills the bar to 1.
                iTween.RotateTo(OnionPeeled, iTween.Hash("z", 90, "time", 0.25f, "easetype", iTween.EaseType.linear));
                obj.transform.DOLocalMove(new Vector3(-1, 0), 0.25f, false).SetEase(Ease.Linear);
                Hori = true;
                //For Filler
                xVal = -1;
                val = 1; BarBool = true;
            }
        }
        else
        {
            //Horizontal
            if (pos.x <= -0.4f)
            {
                HorizontalLines[countHori].SetActive(true);
                obj.transform.DOLocalMove(new Vector3(pos.x + 0.2f, 0), 0.3f, false).SetEase(Ease.Linear);
                xVal = pos.x + 0.2f;
                countHori++;
            }
            else
            {
                HorizontalLines[countHori].SetActive(true);
                // Parenting the onion to the board makes it follow the board's later moves.
                OnionPeeled.transform.parent = Board.transform;
                GameObject.Find("KnifeMover1").transform.DOLocalMove(new Vector3(0.64f, -5.71f), 0.3f, false).SetEase(Ease.Linear).OnComplete(()=> 
                {
                    // Board taps become possible only after the knife has slid away.
                    Board.GetComponent<tk2dButton>().enabled = true;
                    Board.AddComponent<selectEffect>();
                });

                GameObject.Find("BackOnion").transform.DOLocalJump(new Vector3(-8.38f, 0.36f), 1, 1, 0.4f, false).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Destroy(GameObject.Find("BackOnion"));
                });

                GameObject.Find("FrontOnion").transform.DOLocalJump(new Vector3(8.84f, 0.2f), 1, 1, 0.4f, false).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Destroy(GameObject.Find("FrontOnion"));
                });

                //For Filler
                val = 1.6f; BarBool = true;
            }
        }
        // Waits out the 0.3 s snap, then shows the knife's first child and gives it a collider and
        // OnionCutDrag so it can be dragged again.
        yield return new WaitForSeconds(0.3f);

        obj.transform.GetChild(0).gameObject.SetActive(true);
        obj.AddComponent<BoxCollider>();
        obj.GetComponent<BoxCollider>().center = new Vector3(-0.01876339f, -1.456f, 0);
        obj.GetComponent<BoxCollider>().size = new Vector3(0.6370495f, 5.2f, 0.2f);
        obj.AddComponent<OnionCutDrag>();
    }

    //When the Onion pieces is Dragger Upto Board
    IEnumerator BoardClick()
    {
        yield return new WaitForSeconds(0.01f);
        // Input on the board is switched off first, so taps during the animation cannot start
        // BoardClick again.
        Board.GetComponent<tk2dButton>().enabled = false;
        Board.GetComponent<BoxCollider>().enabled = false;
        Destroy(Board.GetComponent<selectEffect>()); iTween.Stop(Board);

        if (!clickBoardAgain)
        {
            yield return new WaitForSeconds(0.015f);
            // The board rocks between +4 and -4 degrees in a ping-pong loop for 1.3 s, then swells
            // to 1.15 scale.
            Board.transform.localRotation = Quaternion.Euler(0, 0, 4);
            Board.transform.localScale = new Vector3(1f, 1f, 1f);
            iTween.RotateTo(Board, iTween.Hash("z", -4, "time", .1f, "easetype", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

            yield return new WaitForSeconds(1.3f);
            iTween.ScaleTo(Board, iTween.Hash("x", 1.15f, "y", 1.15f, "time", .2f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.2f);

            iTween.Stop(Board);
            Board.transform.localRotation = Quaternion.Euler(0, 0, 0);
            // The chopped pieces replace the peeled onion while the board shrinks back to scale 1.
            OnionPeeled.SetActive(false);
            Onion_Pieces.SetActive(true);
            iTween.ScaleTo(Board, iTween.Hash("x", 1, "y", 1, "time", .2f, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.4f);

            Board.transform.DOLocalMove(new Vector3(1.63f, -0.93f), 0.3f, false).SetEase(Ease.Linear);
            GameObject.Find("Bowl").transform.DOLocalMove(new Vector3(-3.1724f, -2.09f), 0.3f, false).SetEase(Ease.Linear);

            // Re-arms the board so the next tap runs the second branch.
            clickBoardAgain = true;
            Board.GetComponent<tk2dButton>().enabled = true;
            Board.GetComponent<BoxCollider>().enabled = true;
            Board.AddComponent<selectEffect>();

        }
        else 
        {
            Board.transform.DOLocalMove(new Vector3(0.76f, -0.93f), 0.3f, false).SetEase(Ease.Linear); 
            yield return new WaitForSeconds(0.3f);

            Board.GetComponent<SpriteRenderer>().sprite = RBoard;

            // PutCol slides over 3 s; the 3.1 s wait lets it finish before the pieces are handed
            // to the bowl.
            PutCol.transform.DOLocalMove(new Vector3(-1.3f, 0), 3f, false).SetEase(Ease.Linear);  
            yield return new WaitForSeconds(3.1f);

            // The pieces are reparented to the bowl so they now move with it, not with the board.
            Onion_Pieces.transform.parent = GameObject.Find("Bowl").transform;
            MainCol.SetActive(false);

            Board.transform.DOLocalMove(new Vector3(1.6f, -0.93f), 0.3f, false).SetEase(Ease.Linear);
            Board.GetComponent<SpriteRenderer>().sprite = OrgBoard;

            //For Filler
            val = 2.16f; BarBool = true;

            yield return new WaitForSeconds(0.6f);

            // Level Complete
            GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());

            GameObject.Find("Needle").transform.DOPause();
            if (GameObject.Find("PausePopUp")) { GameObject.Find("PausePopUp").SetActive(false); }

            //Unlock
            if (GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x > 1.5f)
            { if (SelectionObj.Steak_LockNum < 1) { SelectionObj.Steak_LockNum = 1; } }//Unlock            
        }
    }


    //Pause,Resume,Restart,Exit
    void PauseClick()
    {
        PausePopup.SetActive(true);
        // A timeScale of 0 stops the scaled-time fill, the WaitForSeconds coroutines and scaled
        // tweens until resumed.
        Time.timeScale = 0;
    }

    void RestartClick()
    {
        // timeScale and AudioListener.volume are global and persist into the loaded scene, and
        // PauseObj mutes the listener, so both are reset before reloading.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("4.1OnionCut");
    }

    void BackClick()
    {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Application.LoadLevel("4.0SteakLevelSelec");
    }
   
}
