/*
 * Sets up the steak level-select screen: Awake unlocks level buttons, Start animates the button
 * group in, and each click handler loads one step's scene.
 */
using UnityEngine;
public class SteakSelectionObj : MonoBehaviour
{

	public GameObject[] LevelButtons;
	public Color ReadyUse;
	/// <summary>
	/// Runs in Awake, so the buttons are unlocked before any Start.
	/// </summary>
	void Awake ()
	{
		if (SelectionObj.SteakMaker == true) {
			// Unlocks buttons 0 through Steak_LockNum inclusive; for example, 2 unlocks three.
			// Steak_LockNum must stay below LevelButtons.Length.
			for (int i=0; i<=SelectionObj.Steak_LockNum; i++) {

				LevelButtons [i].GetComponent<tk2dButton> ().enabled = true;
				LevelButtons [i].GetComponent<jelly_effect2> ().enabled = true;
				LevelButtons [i].GetComponent<SpriteRenderer> ().color = ReadyUse;
			}


		} else {
			foreach (GameObject LevelBtn in LevelButtons) {
				LevelBtn.GetComponent<tk2dButton> ().enabled = true;
				LevelBtn.GetComponent<jelly_effect2> ().enabled = true;
				LevelBtn.GetComponent<SpriteRenderer> ().color = ReadyUse;
			}
		}


	}

	void Start ()
	{
		Screen.orientation = ScreenOrientation.Landscape;
		Camera.main.aspect  =1.5f;

		iTween.ScaleTo (GameObject.Find ("Level_Buttons"), iTween.Hash ("x", 1f, "y", 1f, "time", 1.0f, "easetype", iTween.EaseType.easeOutElastic));

	}
	void Update ()
	{
		Screen.orientation = ScreenOrientation.Landscape;

		// Escape, which is also the Android back key, returns to scene index 1.
		if (Input.GetKey (KeyCode.Escape)) {

			Application.LoadLevel (1);

		}
	}
	void CuttingOnionClick ()
	{
		Application.LoadLevel ("4.1OnionCut");
	}

	void FryOnionClick ()
	{
		Application.LoadLevel ("4.2OnionFry");
	}

	void MinceMeatClick ()
	{
		Application.LoadLevel ("4.3MeatMince");
	}

	void KneadMeatClick ()
	{
		Application.LoadLevel ("4.4KneadMeat");
	}

	void ShapeMeatClick ()
	{
		Application.LoadLevel ("4.5ShapeMeat");
	}

	void SteakMAkeClick ()
	{
		Application.LoadLevel ("4.6MeatFry");
	}
}
