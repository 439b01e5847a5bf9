/*
 * Slides an exit confirmation in on Escape and out on No, disabling the menu's Play, RateUs and
 * PrivacyBtn buttons while it shows and flagging that state in GameManager.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour
{
	private void Update()
	{
		// GetKey is true every frame the key is held; disabling PrivacyBtn is what keeps this from
		// firing again.
		if (Input.GetKey(KeyCode.Escape) && GameObject.Find("PrivacyBtn").GetComponent<tk2dButton>().enabled)
		{
			iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0f, 0f, 0f), "easeType", iTween.EaseType.easeOutQuad, "time", 0.3f, "oncomplete", string.Empty, "oncompletetarget", gameObject));
			GameManager.Instance.b_ExitDialogEnable = true;
			GameObject.Find("Play").GetComponent<tk2dButton>().enabled = false;
			GameObject.Find("RateUs").GetComponent<tk2dButton>().enabled = false;
			GameObject.Find("PrivacyBtn").GetComponent<tk2dButton>().enabled = false;
		}
	}

	private void BtnYes()
	{
		Application.Quit();
	}

	private void BtnNo()
	{
		GameManager.Instance.b_ExitDialogEnable = false;
		// Parks the dialog at x 10 and re-enables the three buttons.
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(10f, 0f, 0f), "easeType", iTween.EaseType.easeOutQuad, "time", 0.3f, "oncomplete", string.Empty, "oncompletetarget", gameObject));
		GameObject.Find("Play").GetComponent<tk2dButton>().enabled = true;
		GameObject.Find("RateUs").GetComponent<tk2dButton>().enabled = true;
		GameObject.Find("PrivacyBtn").GetComponent<tk2dButton>().enabled = true;
	}
}
