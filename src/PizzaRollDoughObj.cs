/*
 * Runs the dough rolling step with the same timer setup as the baking step: a needle turns for 20
 * plus 5 seconds while a fill bar grows whenever the static BarBool is on. Whichever finishes
 * first calls CompCheck, and Comp_Bool limits it to one run. It stops the rolling animations,
 * jumps the dough away from the hand and may raise SelectionObj.Pizza_LockNum. It then starts
 * LevelComp.TaskComp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class PizzaRollDoughObj : MonoBehaviour
{
	public static bool IsTime;
	public GameObject Needle,PausePopup;
	public SpriteRenderer FillBar;
	float Timer=20;
	float val;
	public static bool BarBool;
	public static bool Comp_Bool;
    private void Start()
    {
		Screen.orientation=ScreenOrientation.Landscape;
    Camera.main.aspect=1.5f;
		val=2.16f;
		Comp_Bool=true;
		// BarBool is static, so it is cleared here to keep a value from an earlier load of the
		// scene from restarting the bar.
		BarBool=false;
		if (SelectionObj.PizzaMaker)
		{
			Needle.transform.DOLocalRotate (new Vector3(0,0, -270), Timer, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(() => {
            GameObject.Find("TikTik").GetComponent<AudioSource>().Play();
            Needle.transform.DOLocalRotate(new Vector3(0, 0, -90), Timer / 4, RotateMode.WorldAxisAdd).SetEase(Ease.Linear).OnComplete(() =>
            {
                GameObject.Find("TikTik").GetComponent<AudioSource>().Stop();
                StartCoroutine(CompCheck());
            });
        });
	}
    }
	 void Update()
	{
		 Screen.orientation=ScreenOrientation.Landscape;
		if (BarBool)
		{ if(FillBar.size.x<val)
			{
			// Adds 0.48 per second, so an empty bar needs 4.5 seconds to reach 2.16.
			FillBar.size=new Vector2(FillBar.size.x+0.48f*Time.deltaTime,FillBar.size.y);
			}
			else {BarBool=false;StartCoroutine(CompCheck());}
		}
	}
	public IEnumerator CompCheck()
	{
		if(Comp_Bool)
		{
			Comp_Bool=false;
			BarBool=false;
			GameObject.Find("AnimRun").SetActive(false);
			GameObject.Find("Hand").GetComponent<Animator>().enabled=false;
			
			GameObject.Find("Dough").GetComponent<Animator>().enabled=false;
			
			// Unparented so the dough's jump is not carried along by the hand as it moves away.
			GameObject.Find("Dough").transform.parent=null;
			GameObject.Find("Hand").transform.DOLocalMove(new Vector3(0.05f,-7.72f,0), 0.3f).SetEase(Ease.Linear);
			GameObject.Find("Dough").transform.DOLocalJump(new Vector3(0.33f,-2.74f,0),2.5f ,1, 0.4f).SetEase(Ease.Linear).SetDelay(0); 
				yield return new WaitForSeconds(0.2f);
			// Run after the 0.2 second wait, partway through the 0.4 second jump, to clear any
			// tilt left by the stopped animation.
			GameObject.Find("Dough").transform.localRotation = Quaternion.Euler(0, 0f, 0);
			GameObject.Find("Needle").transform.DOPause();
		 if (GameObject.Find("PausePopUp"))
            {
                GameObject.Find("PausePopUp").SetActive(false);

            }
			// A bar wider than 1.5 of its 2.16 maximum raises Pizza_LockNum to at least 2; a
			// higher value is never lowered.
			if((GameObject.Find("Fill").GetComponent<SpriteRenderer>().size.x)>1.5f)
			{if(SelectionObj.Pizza_LockNum<2)
				SelectionObj.Pizza_LockNum=2;
			}
			yield return new WaitForSeconds(0.2f);
			GameObject.Find("TaskComplete").GetComponent<LevelComp>().StartCoroutine(GameObject.Find("TaskComplete").GetComponent<LevelComp>().TaskComp());
		}
	}
	void PauseClick()
    {
        PausePopup.SetActive(true);
        Time.timeScale = 0;
    }


    void RestartClick()
    {
        Time.timeScale = 1.0F;
        AudioListener.volume = 1.0f;
        // Restores the time scale and volume before reloading, since both persist across scenes.
        Application.LoadLevel("5.2RollDough");
    }
    void BackClick()
    {
        Time.timeScale = 1.0F;
        AudioListener.volume = 1.0f;
        Application.LoadLevel("5.0PizzaLevelSelec");
    }
}
