using UnityEngine;

public class jelly_effect2 : MonoBehaviour
{
	private void Start()
	{
		bht();
	}

	private void bht()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.95f, "y", 0.95f, "time", 0.85f, "easetype", iTween.EaseType.linear, "oncomplete", "bht2", "oncompletetarget", gameObject));
	}

	private void bht2()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.65f, "easetype", iTween.EaseType.linear, "oncomplete", "bht", "oncompletetarget", gameObject));
	}
}
