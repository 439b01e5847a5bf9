/*
 * Plays the restaurant scene. A random customer out of four and a random table out of three are
 * chosen on start. Opening the door walks that customer along the table's path. Then the served
 * dish picked by the other scenes' static flags is shown and made draggable.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class ResturantObj : MonoBehaviour 
{

	public Sprite DoorOpen;
	public Sprite DoorClose;

	public GameObject Door;

	public GameObject Dish;

	public GameObject[] Paths;


	int CustNm;
	float val;

	public static int TableNmbr;
	void Start () 
	{
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		Camera.main.aspect=1.5f;
		AudioListener.volume=1f;
		// `Random.Range` with int bounds excludes the maximum, so `CustNm` is 0–3 and `TableNmbr`
		// is 0–2. "Characters" therefore needs four children and `Paths` needs three entries.
		CustNm=Random.Range(0,4);
		TableNmbr=Random.Range(0,3);
		GameObject.Find("Characters").transform.GetChild(CustNm).gameObject.SetActive(true);
	}

	void Update () 
	{
		Screen.orientation=ScreenOrientation.LandscapeLeft;
	}

	/// <summary>
	/// The door button is disabled at once so the sequence can run only once.
	/// </summary>
	IEnumerator Door_Click()
	{
		yield return new WaitForSeconds(0f);

		GameObject.Find ("DoorKnock").GetComponent<AudioSource> ().Stop ();
		Door.GetComponent<tk2dButton>().enabled=false;

		Door.GetComponent<SpriteRenderer>().sprite=DoorOpen;
		yield return new WaitForSeconds(0.1f);
		GameObject.Find("Characters").transform.GetChild(CustNm).gameObject.GetComponent<SpriteRenderer>().sortingOrder=5;
		GameObject.Find("Characters").transform.GetChild(CustNm).gameObject.transform.GetChild(0).gameObject.SetActive(true);

		GameObject.Find ("Hand1").SetActive (false);

		GameObject.Find ("FootSteps").GetComponent<AudioSource> ().Play ();
		Paths [TableNmbr].SetActive (true);

		// Both legs are set up as chained tweens on the shared "Characters" parent, to p1 in 4 s
		// and then to p2 in 1.5 s.
		GameObject.Find("Characters").transform.DOLocalMove(GameObject.Find("p1").transform.localPosition,4f,false).SetEase(Ease.Linear).OnComplete(()=>
		{
			GameObject.Find("Characters").transform.DOLocalMove(GameObject.Find("p2").transform.localPosition,1.5f,false).SetEase(Ease.Linear)
				.OnComplete(()=>
					{
						GameObject.Find ("FootSteps").GetComponent<AudioSource> ().Stop ();
					});

		});


		// 5.5 s equals the two walk legs (4 + 1.5), so the animator stops as the customer arrives.
		yield return new WaitForSeconds(5.5f);
		GameObject.Find("Characters").transform.GetChild(CustNm).gameObject.GetComponent<Animator>().enabled=false;
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("HandAnim").GetComponent<SpriteRenderer>().enabled=true;
		GameObject.Find("Recepi").GetComponent<AudioSource>().Play();
		// The first served flag that is true wins, in the order omelette, steak, pizza, cabbage.
		// If none is set, no dish child is shown.
		if(OmeleteMakingObj.OmelteServe)
		{
			Dish.transform.GetChild(0).gameObject.SetActive(true);
		}
		else if(SteakMakingObj.Steak_Serve)
		{
			Dish.transform.GetChild(1).gameObject.SetActive(true);
		}
		else if(PizzaMakingObj.Pizza_Serve)
		{
			Dish.transform.GetChild(2).gameObject.SetActive(true);
		}
		else if(MatchingObj.Cabbage_Serve)
		{
			Dish.transform.GetChild(3).gameObject.SetActive(true);
		}
		iTween.ScaleTo(Dish,iTween.Hash("x",1f,"y",1f,"time",0.3f,"easetype",iTween.EaseType.easeOutElastic));

		// Dragging is added only after the 0.3 s scale-up, so the dish cannot be grabbed
		// mid-animation.
		yield return new WaitForSeconds(0.3f);
		Dish.AddComponent<ResturantDrag>();

	}


	void NextClick()
	{
		// Loads by build index 1, not by scene name.
		Application.LoadLevel(1);
	}

}
