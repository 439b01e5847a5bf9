/*
 * Sets up the cabbage level select screen. In cabbage mode only the buttons up to Cabbage_LockNum
 * become usable; otherwise every button does. Each click handler loads its step's scene by name,
 * and Escape returns to build index 1.
 */
using UnityEngine;

public class CabbageSelectionObj : MonoBehaviour 
{
	public GameObject[] LevelButtons;
	public Color ReadyUse;
	void Awake()
	{
		if(SelectionObj.CabbageMaker)
		{
			// The loop bound is inclusive, so a lock number of 3 enables four buttons;
			// LevelButtons must hold more entries than Cabbage_LockNum.
			for(int a=0;a<=SelectionObj.Cabbage_LockNum;a++)
			{
				LevelButtons[a].GetComponent<tk2dButton>().enabled = true;
				LevelButtons[a].GetComponent<jelly_effect2>().enabled = true;
				// Enabled buttons take the ReadyUse tint, while the rest keep their scene colour
				// and stay disabled.
				LevelButtons[a].GetComponent<SpriteRenderer>().color = ReadyUse;
			}
		}
		else
		{
			foreach(GameObject Lbtn in LevelButtons)
			{
				Lbtn.GetComponent<tk2dButton>().enabled = true;
				Lbtn.GetComponent<jelly_effect2>().enabled = true;
				Lbtn.GetComponent<SpriteRenderer>().color = ReadyUse;
			}
		}
	}
	void Start()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Camera.main.aspect = 1.5f;
		// The button group scales up to full size with an elastic ease as the screen opens.
		iTween.ScaleTo(GameObject.Find("Level_Buttons"),iTween.Hash("x",1f,"y",1f,"time",1f,"easetype",iTween.EaseType.easeOutElastic));
	}
	void Update()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel(1);
		}
	}

	void TearClick()
	{
		Application.LoadLevel("6.1CabbageTear");
	}

	void SoakingClick()
	{
		Application.LoadLevel("6.2SockCabbage");
	}

	void AddIngedClick()
	{
		Application.LoadLevel("6.3AddIngredients");
	}

	void KneadingClick()
	{
		Application.LoadLevel("6.4KneadMeat");
	}

	void WrapCabbageClick()
	{
		Application.LoadLevel("6.5WrapCabbage");
	}

	void MatchShapeClick()
	{
		Application.LoadLevel("6.6MatchShape");
	}
}
