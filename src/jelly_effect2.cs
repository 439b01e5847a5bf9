/*
 * Pulses scale forever: Shrink eases x and y to 0.95 over 0.85 seconds, Grow returns them to 1
 * over 0.65, each calling the other.
 */
using UnityEngine;

public class jelly_effect2 : MonoBehaviour
{
	private void Start()
	{
		Shrink();
	}

	private void Shrink()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 0.95f, "y", 0.95f, "time", 0.85f, "easetype", iTween.EaseType.linear, "oncomplete", "Grow", "oncompletetarget", gameObject));
	}

	private void Grow()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.65f, "easetype", iTween.EaseType.linear, "oncomplete", "Shrink", "oncompletetarget", gameObject));
	}
}
