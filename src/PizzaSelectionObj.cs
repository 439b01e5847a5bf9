/*
 * Sets up the pizza level-select screen. In PizzaMaker mode it enables only the buttons up to
 * Pizza_LockNum, and otherwise it enables every button. Each click handler loads one step's scene
 * by name.
 */
using UnityEngine;

public class PizzaSelectionObj : MonoBehaviour {
	
	public GameObject[] LevelButtons;
	public Color ReadyUse;
	
	// Use this for initialization
	
	void Awake () {
		
		if (SelectionObj.PizzaMaker) {
			
			// The bound is inclusive, so a Pizza_LockNum of 3 enables indices 0 to 3, four
			// buttons. LevelButtons therefore needs at least Pizza_LockNum + 1 entries.
			for (int i = 0; i <= SelectionObj.Pizza_LockNum; i++) {
				LevelButtons[i].GetComponent<tk2dButton>().enabled = true;
				LevelButtons[i].GetComponent<jelly_effect2>().enabled = true;
				LevelButtons[i].GetComponent<SpriteRenderer> ().color = ReadyUse;
			}
		}
		else
		{
			foreach (GameObject LevelBtn in LevelButtons) 
			{
				LevelBtn.GetComponent<tk2dButton>().enabled = true;
				LevelBtn.GetComponent<jelly_effect2>().enabled = true;
				LevelBtn.GetComponent<SpriteRenderer> ().color = ReadyUse;
			}
		}
	}

	
	void Start () {
		Screen.orientation = ScreenOrientation.Landscape;
		Camera.main.aspect = 3 / 2f;
		
		// This scales the button group to full size over 1 s with an elastic ease.
		iTween.ScaleTo(GameObject.Find("Level_Buttons"),iTween.Hash
				("x", 1f ,"y", 1f , "time" , 1f , "easetype", iTween.EaseType.easeOutElastic));
		
	}
	
	void Update()
	{
		Screen.orientation = ScreenOrientation.Landscape;
		
		// GetKey is true on every frame the key is held, so the load is requested again each frame
		// until the scene changes.
		if (Input.GetKey(KeyCode.Escape)) 
		{
			Application.LoadLevel(1);
		}	
	}
	
	void KneadDoughClick()
	{
		Application.LoadLevel ("5.1KneadDough");
	}
	void RollDoughClick ()
	{
		Application.LoadLevel ("5.2RollDough");
	}
	void PizzaSauceClick ()
	{
		Application.LoadLevel ("5.3PizzaSauce");
	}
	void PizzaCheeseClick ()
	{
		Application.LoadLevel ("5.4PizzaCheese");
	}
	void PizzaToppingClick()
	{
		Application.LoadLevel ("5.5PizzaToppings");
	}
	void PizzaMakingClick()
	{
		Application.LoadLevel ("5.6PizzaBake");
	}
	
	
}
