/*
 * Rolls this object like a wheel: each frame the parent's local x moves, it spins about z at 240
 * degrees per second, in opposite directions for left and right.
 */
using UnityEngine;

public class TyreRotate : MonoBehaviour 
{
	Vector2 LastPos;
	void Start ()
	{
		LastPos = gameObject.transform.parent.gameObject.transform.localPosition;

	}
	void Update ()
	{
		if (LastPos.x > gameObject.transform.parent.gameObject.transform.localPosition.x) {

			transform.Rotate (0, 0, Time.deltaTime * 240);
			// LastPos changes only on movement, so a still parent leaves the tyre still.
			LastPos = gameObject.transform.parent.gameObject.transform.localPosition;

		}
		if (LastPos.x < gameObject.transform.parent.gameObject.transform.localPosition.x) {
			
			transform.Rotate (0, 0, -Time.deltaTime * 240);
			LastPos = gameObject.transform.parent.gameObject.transform.localPosition;
		}
	}
}
