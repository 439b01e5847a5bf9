/*
 * Drives the recipe selection menu. Each load clears the static mode flags and unlock numbers that
 * the later cooking scenes read. Recipe buttons show a recipe or a locked popup depending on the
 * saved unlock keys. The mode buttons set a flag and load the matching level-select scene. A fully
 * watched rewarded ad saves the cabbage unlock.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class SelectionObj : MonoBehaviour 
{

	public Sprite Charcter2;
	public Color SelectedBtn;

	public GameObject[] Recipes;
	public SpriteRenderer[] All_Buttons;

	public GameObject SteakPopUp;
	public GameObject PizzaPopUp;
	public GameObject StorePopUp;

	public static bool CheeseMaker;
	public static bool SteakMaker;
	public static bool PizzaMaker;
	public static bool CabbageMaker;

	public static int Cheese_LockNum;
	public static int Steak_LockNum;
	public static int Pizza_LockNum;
	public static int Cabbage_LockNum;

	public GameObject ErrorPop;
	public GameObject VideoBtn;

	public string rewarded_ad="YOUR_UNITY_ADS_GAME_ID";
	void Start () 
	{
		Screen.orientation=ScreenOrientation.LandscapeLeft;
		Camera.main.aspect=1.5f;
		AudioListener.volume=1f;

		// These statics survive scene loads, so they are cleared each time the menu opens.
		CheeseMaker=false;
		SteakMaker=false;
		PizzaMaker=false;
		CabbageMaker=false;

		Cheese_LockNum=0;
		Steak_LockNum=0;
		Pizza_LockNum=0;
		Cabbage_LockNum=0;

		// `GetInt` returns 0 for a missing key, so each write only creates the key with its
		// existing value.
		if(PlayerPrefs.GetInt("Steak_UnLock")==0)
		{
			PlayerPrefs.SetInt("Steak_UnLock",0);
		}
		if(PlayerPrefs.GetInt("Pizza_UnLock")==0)
		{
			PlayerPrefs.SetInt("Pizza_UnLock",0);
		}
		if(PlayerPrefs.GetInt("Cabbage_UnLock")==0)
		{
			PlayerPrefs.SetInt("Cabbage_UnLock",0);
		}
		if(PlayerPrefs.GetInt("AllServed")==0)
		{
			PlayerPrefs.SetInt("AllServed",0);
		}
		if(PlayerPrefs.GetInt("OneTime")==0)
		{
			PlayerPrefs.SetInt("OneTime",0);
		}
			StartCoroutine (CharacterWork());
	}

	IEnumerator CharacterWork()
	{
		yield return new WaitForSeconds(0.8f);
		GameObject.Find("Characters").GetComponent<SpriteRenderer>().sprite=Charcter2;
	}

	void Update () 
	{
		Screen.orientation=ScreenOrientation.LandscapeLeft;

		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}

	/// <summary>
	/// `i` is 1-based. Every button is tinted, and then the chosen one is reset to white. For
	/// example, with i = 3 and Pizza_UnLock at 0, PizzaPopUp opens; with it at 1, Recipes[2] is
	/// shown. Button 1 has no lock check.
	/// </summary>
	void All_ButtonsClick(int i)
	{
		foreach(GameObject go in Recipes)
		{
			go.SetActive(false);
		}
		foreach(SpriteRenderer sp in All_Buttons)
		{
			sp.color=SelectedBtn;
		}
		All_Buttons[i-1].color=new Color(1f,1f,1f,1f);

		if(i==2&&PlayerPrefs.GetInt("Steak_UnLock")==0)
		{
			SteakPopUp.SetActive(true);
		}
		else if(i==3&&PlayerPrefs.GetInt("Pizza_UnLock")==0)
		{
			PizzaPopUp.SetActive(true);
		}
		else if(i==4&&PlayerPrefs.GetInt("Cabbage_UnLock")==0)
		{

			StorePopUp.SetActive(true);
		}
		else
		{
			Recipes[i-1].SetActive(true);

		}
		TsAdsManager.InitializeAdmobInterstitial();
	}

	void CheeseOmelete_Click(int i)
	{
		// Any value other than 1 clears the flag. Both branches load the same scene, so the flag
		// is the only difference, for instance whether the pizza needle timer runs.
		if(i==1)
		{
			CheeseMaker = true;
			Application.LoadLevel("3.0OmelateLevelSelec");

		}
		else
		{

			CheeseMaker=false;
			Application.LoadLevel("3.0OmelateLevelSelec");
		}

	}

	void Steak_Click(int i)
	{
		if(i==1)
		{
			SteakMaker=true;
			Application.LoadLevel("4.0SteakLevelSelec");
		}
		else
		{
			SteakMaker=false;
			Application.LoadLevel("4.0SteakLevelSelec");
		}
	}
	void Pizza_Click(int i)
	{
		if(i==1)
		{
			PizzaMaker=true;
			Application.LoadLevel("5.0PizzaLevelSelec");
		}
		else
		{
			PizzaMaker=false;
			Application.LoadLevel("5.0PizzaLevelSelec");
		}
	}
	void Cabbage_Click(int i)
	{
		if(i==1)
		{
			CabbageMaker=true;
			Application.LoadLevel("6.0CabbageLevelSelec");
		}
		else
		{
			CabbageMaker=false;
			Application.LoadLevel("6.0CabbageLevelSelec");
		}
	}
	public void ShowRewardedAd()
	{
		
		// If no ad is ready, an error shows and the video button is hidden for 0.8 s. The restore
		// runs through `Invoke`, which follows scaled time.
		if (Advertisement.IsReady("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideo", options);
		}
		else{
			
			ErrorPop.SetActive(true);
			VideoBtn.SetActive(false);
			Invoke ("active_false",0.8f);
		}
	}
	
	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		// Only a finished view grants the unlock; a skipped or failed view changes nothing.
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			
			unlock_Cars();
			
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
	
	void active_false()
	{
		ErrorPop.SetActive(false);
		VideoBtn.SetActive(true);
	}
	
	void unlock_Cars()
	{
		
		// Saving the key makes the next `All_ButtonsClick(4)` show Recipes[3] instead of the store
		// popup.
		PlayerPrefs.SetInt("Cabbage_UnLock",1);
		StorePopUp.SetActive(false);
		ErrorPop.SetActive(false);
		
		if (Advertisement.isSupported)
		{ // If the platform is supported.
			Advertisement.Initialize(rewarded_ad);
			
		}
	}


}
