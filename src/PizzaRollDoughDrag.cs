/*
 * Never moves the object. Roll switches the bar flag and the Hand and Dough animators together, so
 * they are on only while Comp_Bool holds and the pointer moved since the last frame.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class PizzaRollDoughDrag : MonoBehaviour
{
	private void OnMouseDown()
	{
		lastPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	private void OnMouseDrag()
	{
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Roll(PizzaRollDoughObj.Comp_Bool && point != lastPos);
		lastPos = point;
	}

	private void OnMouseUp()
	{
		Roll(false);
	}

	private void Roll(bool on)
	{
		PizzaRollDoughObj.BarBool = on;
		GameObject.Find("Hand").GetComponent<Animator>().enabled = on;
		GameObject.Find("Dough").GetComponent<Animator>().enabled = on;
	}

	private Vector3 lastPos;
}
